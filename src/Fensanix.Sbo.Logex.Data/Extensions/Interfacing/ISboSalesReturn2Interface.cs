using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Interface for exporting sales return into file
    /// </summary>
    public interface ISboSalesReturn2Interface
    {
        /// <summary>
        /// Exports sales return to the file
        /// </summary>
        /// <param name="docEntry">Sales Return Doc Entry</param>
        /// <param name="fileBytes"> Out parameter - The output file in bytes</param>
        /// <param name="fileName"> Out parameter - The output file name</param>
        /// <param name="conn">Data base connection</param>
        /// <returns></returns>
        bool Export(int docEntry, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);
    }
}
