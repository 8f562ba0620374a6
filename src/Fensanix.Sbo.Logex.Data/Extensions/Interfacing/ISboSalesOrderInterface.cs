using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// General Interface for Order Sales
    /// </summary>
    public interface ISboSalesOrderInterface
    {
        /// <summary>
        /// Retriefve list of files to process
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        string[] GetFiles(string inputPath);

        /// <summary>
        /// Order Sales
        /// </summary>
        /// <param name="filePath">Path to Order Sales</param>
        /// <param name="conn">Connection to SAP</param>        
        int ImportSalesOrder(string filePath, SboConnection conn);

        /// <summary>
        /// Export Sales Oder
        /// </summary>
        bool Export(SboSalesOrderData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);
    }
}
