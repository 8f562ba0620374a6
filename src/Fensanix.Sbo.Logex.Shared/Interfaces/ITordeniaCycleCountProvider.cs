/*
 * Contract for direct cycle counts, either of one stock record or of an item on a location. Both
 * methods take ConnectionParams and return nothing.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;


namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    public interface ITordeniaCycleCountProvider
    {
        void DirectCycleCountStockRecord(ConnectionParams connectionParams, DirectCycleCountStockRecordParams directCycleCountStockRecordParams);

        void DirectCycleCountItemOnLocation(ConnectionParams connectionParams, DirectCycleCountItemOnLocationParams directCycleCountItemOnLocationParams);
    }
}
