using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Interface for exporting goods receipt into file
    /// </summary>
    public interface ISboGoodsReceiptInterface
    {
        /// <summary>
        /// Exports goods receipt to the file
        /// </summary>
        /// <param name="docEntry">Goods Receipt Doc Entry</param>
        /// <param name="fileBytes"> Out parameter - The output file in bytes</param>
        /// <param name="fileName"> Out parameter - The output file name</param>
        /// <param name="conn">Data base connection</param>
        /// <returns></returns>
        bool Export(int docEntry, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);
    }
}
