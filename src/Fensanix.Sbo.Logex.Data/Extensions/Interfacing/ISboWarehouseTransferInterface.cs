using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Interface for exporting warehouse transfer into file
    /// </summary>
    public interface ISboWarehouseTransferInterface
    {
        /// <summary>
        /// Exports warehouse transfer to the file
        /// </summary>
        /// <param name="docEntry">Warehouse Transfer Doc Entry</param>
        /// <param name="fileBytes"> Out parameter - The output file in bytes</param>
        /// <param name="fileName"> Out parameter - The output file name</param>
        /// <param name="conn">Data base connection</param>
        /// <returns></returns>
        bool Export(int docEntry, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);
    }
}
