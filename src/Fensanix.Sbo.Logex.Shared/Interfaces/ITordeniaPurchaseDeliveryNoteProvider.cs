/*
 * Contract with one method, which adds a purchase delivery note from a list of logistic units and
 * returns its result.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;


namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    public interface ITordeniaPurchaseDeliveryNoteProvider
    {
        AddPurchaseDeliveryNoteListOfLogisticUnitsResult AddPurchaseDeliveryNoteListOfLogisticUnits(ConnectionParams connectionParams, AddPurchaseDeliveryNoteListOfLogisticUnitsParams addPurchaseDeliveryNoteListOfLogisticUnitsParams);
    }
}
