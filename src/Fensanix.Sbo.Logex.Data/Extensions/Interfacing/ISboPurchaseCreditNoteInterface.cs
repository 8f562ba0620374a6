using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// General Interface for Purchase Credit Note
    /// </summary>
    public interface ISboPurchaseCreditNoteInterface
    {
        /// <summary>
        /// Retriefve list of files to process
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        string[] GetFiles(string inputPath);

        /// <summary>
        /// Import Purchase Credit Note
        /// </summary>
        /// <param name="filePath">Path to input file</param>
        /// <param name="conn">Connection to SAP</param>   
        int ImportPurchaseCreditNote(string filePath, SboConnection conn);

        /// <summary>
        /// Unlike the goods-issue exporters, this one takes the full credit-note data, not a doc
        /// entry. The file content and name come back through the out parameters.
        /// </summary>
        bool Export(SboPurchaseCreditNoteData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);
    }
}
