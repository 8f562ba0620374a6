/*
 * Contract for closing purchase orders, either one named by the DocEntry in
 * ClosePurchaseOrderParams or all of them.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;


namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    public interface ITordeniaPurchaseOrderProvider
    {
        void ClosePurchaseOrder(ConnectionParams connectionParams, ClosePurchaseOrderParams closePurchaseOrderParams);

        void CloseAllPurchaseOrders(ConnectionParams connectionParams);
    }
}
