/*
 * Contract for stock moves and quality status changes. It covers moving a whole Luid, partial
 * moves of an item or a Luid to a location or to a Luid, variants tied to a base document, and
 * moves carried out from a move order, from one of its lines, or as a warehouse transfer. Every
 * method takes ConnectionParams first. The partial moves and the full Luid move return their own
 * result types, while ChangeQualityStatus and the move-order calls return nothing.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;


namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    public interface ITordeniaMoveProvider
    {
        void ChangeQualityStatus(ConnectionParams connectionParams, ChangeQualityStatusParams changeQualityStatusParams);

        ChangeQualityPartialStockLineResult ChangeQualityPartialStockLine(ConnectionParams connectionParams, ChangeQualityPartialStockLineParams changeQualityPartialStockLineParams);
       
        /// <summary>
        /// Returns the same ChangeQualityPartialStockLineResult type as
        /// ChangeQualityPartialStockLine, so callers can handle both results in one way.
        /// </summary>
        ChangeQualityPartialStockLineResult ChangeQualityPartialStockLineWithBaseDoc(ConnectionParams connectionParams, ChangeQualityPartialStockLineWithBaseDocParams changeQualityPartialStockLineWithBaseDocParams);

        MoveFullLuidResult MoveFullLuid(ConnectionParams connectionParams, MoveFullLuidParams moveFullLuidsParams);
        
        MovePartialItemToLocationResult MovePartialItemToLocation(ConnectionParams connectionParams, MovePartialItemToLocationParams movePartialItemToLocationParams);

        MovePartialItemToLuidResult MovePartialItemToLuid(ConnectionParams connectionParams, MovePartialItemToLuidParams movePartialItemToLuidParams);

        MovePartialLuidToLocationResult MovePartialLuidToLocation(ConnectionParams connectionParams, MovePartialLuidToLocationParams movePartialLuidToLocationParams);

        MovePartialItemToLocationWithBaseDocResult MovePartialItemToLocationWithBaseDoc(ConnectionParams connectionParams, MovePartialItemToLocationWithBaseDocParams movePartialItemToLocationWithBaseDocParams);

        MovePartialLuidToLocationWithBaseDocResult MovePartialLuidToLocationWithBaseDoc(ConnectionParams connectionParams, MovePartialLuidToLocationWithBaseDocParams movePartialLuidToLocationWithBaseDocParams);

        MovePartialStockLineWithBaseDocResult MovePartialStockLineWithBaseDoc(ConnectionParams connectionParams, MovePartialStockLineWithBaseDocParams movePartialStockLineWithBaseDocParams);

        /// <summary>
        /// MakeMoveFromMoveOrder works on a whole move order, while MakeMoveFromMoveOrderLine takes
        /// a single line of one.
        /// </summary>
        void MakeMoveFromMoveOrder(ConnectionParams connectionParams, MakeMoveFromMoveOrderParams makeMoveFromMoveOrderParams);

        void MakeMoveFromMoveOrderLine(ConnectionParams connectionParams, MakeMoveFromMoveOrderLineParams makeMoveFromMoveOrderLineParams);

        void MakeWarehouseTransferFromMoveOrder(ConnectionParams connectionParams, MakeWarehouseTransferFromMoveOrderParams makeWarehouseTransferFromMoveOrderParams);
    }
}
