using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Purchase Return interface
    /// </summary>
    public interface ISboPurchaseReturnInterface
    {
        /// <summary>
        /// Retriefve list of files to process
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        string[] GetFiles(string inputPath);

        /// <summary>
        /// Import Purchase Return
        /// </summary>
        /// <param name="filePath">Path to input file</param>
        /// <param name="conn">Connection to SAP</param>           
        int ImportPurchaseReturn(string filePath, SboConnection conn);

        /// <summary>
        /// Export Purchase Return 
        /// </summary>
        /// <param name="docEntry">SBO Purchase Return data</param>
        /// <param name="fileBytes"> Out parameter - The output file in bytes</param>
        /// <param name="fileName"> Out parameter - The output file name</param>
        /// <param name="conn">SAP Connection</param>
        /// <returns> Report returns value status</returns>
        bool Export(SboPurchaseReturnData docEntry, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);
    }
}
