using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// General Interface for Sales Invoice
    /// </summary>
    public interface ISboSalesInvoiceInterface
    {
        /// <summary>
        /// Retriefve list of files to process
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        string[] GetFiles(string inputPath);

        /// <summary>
        /// Import Sales Invoice
        /// </summary>
        /// <param name="filePath">Path to Sales Invoice</param>
        /// <param name="conn">Connection to SAP</param>        
        int ImportSalesInvoice(string filePath, SboConnection conn);

        /// <summary>
        /// Export sales invoice
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fileBytes"></param>
        /// <param name="fileName"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        bool Export(SboSalesInvoiceData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);
    }
}
