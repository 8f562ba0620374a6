using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Purchase Order Interface
    /// </summary>
    public interface ISboPurchaseOrderInterface
    {
        /// <summary>
        /// Export all
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="fileCompleteDelegate"></param>
        /// <returns></returns>
        bool ExportAll(TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate);

        /// <summary>
        /// Export Purchase Order
        /// </summary>
        bool Export(SboPurchaseOrderData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);        

        /// <summary>
        /// Retriefve list of files to process
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        string[] GetFiles(string inputPath);

        /// <summary>
        /// Import Purchase Order
        /// </summary>
        /// <param name="filePath">Path to input file</param>
        /// <param name="conn">Connection to SAP</param>        
        int ImportPurchaseOrder(string filePath, SboConnection conn);        
    }
}
