/*
 * Contract for sales orders: closing one by DocEntry or all of them, adding one and getting back
 * its DocEntry, and adding or updating an inventory lock, whose result carries an Error text.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;


namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    public interface ITordeniaSalesOrderProvider
    {
        void CloseSalesOrder(ConnectionParams connectionParams, CloseSalesOrderParams closeSalesOrderParams);

        void CloseAllSalesOrders(ConnectionParams connectionParams);

        AddSalesOrderResult AddSalesOrder(ConnectionParams connectionParams, AddSalesOrderParams addSalesOrderParams);

        AddOrUpdateInventoryLockingResult AddOrUpdateInventoryLocking(ConnectionParams connectionParams, AddOrUpdateInventoryLockingParams addOrUpdateInventoryLockingParams);
    }
}
