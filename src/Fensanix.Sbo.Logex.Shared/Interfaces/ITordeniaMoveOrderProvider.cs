/*
 * Contract for move orders: creating one, reading headers and lines, and closing one order or all
 * of them. Every method takes ConnectionParams first.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;


namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    public interface ITordeniaMoveOrderProvider
    {
        void CloseMoveOrder(ConnectionParams connectionParams, CloseMoveOrderParams closeMoveOrderParams);

        /// <summary>
        /// Takes only ConnectionParams, so no parameters object narrows which orders it closes.
        /// </summary>
        void CloseAllMoveOrders(ConnectionParams connectionParams);

        GetMoveOrderHeadersResult GetMoveOrderHeaders(ConnectionParams connectionParams, GetMoveOrderHeadersParams getMoveOrderHeadersParams);

        GetMoveOrderLinesResult GetMoveOrderLines(ConnectionParams connectionParams, GetMoveOrderLinesParams getMoveOrderLinesParams);

        CreateMoveOrderResult CreateMoveOrder(ConnectionParams connectionParams, CreateMoveOrderParams createMoveOrderParams);
    }
}
