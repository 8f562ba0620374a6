/*
 * Contract for closing production orders, either one described by CloseProductionOrderParams or
 * all of them.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;


namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    public interface ITordeniaProductionOrderProvider
    {
        void CloseProductionOrder(ConnectionParams connectionParams, CloseProductionOrderParams closeProductionOrderParams);

        void CloseAllProductionOrders(ConnectionParams connectionParams);
    }
}
