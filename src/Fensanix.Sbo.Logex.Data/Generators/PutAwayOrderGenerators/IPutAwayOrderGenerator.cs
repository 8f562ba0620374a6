/*
 * Contract for creating put-away orders from a purchase delivery note, taking a priority, an
 * optional due date, an existing-check flag and the current location.
 */
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Generators.PutAwayOrderGenerators
{
    public interface IPutAwayOrderGenerator
    {
        void GeneratePutAwayOrdersUsingPurchaseDeliveryNote(int purchaseDeliveryNoteDocEntry, int priority, System.DateTime? dueDate, bool checkForExisting, string currentLocation);
        TordeniaDbConnection Connection { set; }
    }
}
