using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// General Interface for Sales Return
    /// </summary>
    public interface ISboSalesReturnInterface
    {
        /// <summary>
        /// Retriefve list of files to process
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        string[] GetFiles(string inputPath);

        /// <summary>
        /// Import Sales Return
        /// </summary>
        /// <param name="filePath">Path to input file</param>
        /// <param name="conn">Connection to SAP</param>       
        int ImportSalesReturn(string filePath, SboConnection conn);

        /// <summary>
        /// Export Sales Return
        /// </summary>
        /// <param name="docEntry"></param>
        /// <param name="fileBytes"></param>
        /// <param name="fileName"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        bool Export(SboSalesReturnData docEntry, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);
    }
}
