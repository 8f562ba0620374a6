using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Interface for exporting goods issue into file
    /// </summary>
    public interface ISboGoodsIssueInterface
    {
        /// <summary>
        /// Exports goods issue to the file
        /// </summary>
        /// <param name="docEntry">Goods Issue Doc Entry</param>
        /// <param name="fileBytes"> Out parameter - The output file in bytes</param>
        /// <param name="fileName"> Out parameter - The output file name</param>
        /// <param name="conn">Data base connection</param>
        /// <returns></returns>
        bool Export(int docEntry, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);
    }
}
