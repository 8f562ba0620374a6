using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Sales credit note interface
    /// </summary>
    public interface ISboSalesCreditNoteInterface
    {
        /// <summary>
        /// Retriefve list of files to process
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        string[] GetFiles(string inputPath);

        /// <summary>
        /// Import Sales Credit Note
        /// </summary>
        /// <param name="filePath">Path to input file</param>
        /// <param name="conn">Connection to SAP</param>           
        int ImportSalesCreditNote(string filePath, SboConnection conn);

        /// <summary>
        /// Sales credit note
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fileBytes"></param>
        /// <param name="fileName"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        bool Export(SboSalesCreditNoteData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);
    }
}
