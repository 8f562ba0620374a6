using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Business partner interface for import and export of business partners
    /// </summary>
    public interface ISboBusinessPartnerInterface
    {
        /// <summary>
        /// Export Business Partner information to file
        /// </summary>
        /// <param name="cardCode"> Sbo business partner code</param>
        /// <param name="cardType">Card Type</param>
        /// <param name="conn">SBO connection</param>
        /// <param name="fileCompleteDelegate"></param>
        /// <returns></returns>
        bool Export(string cardCode, string cardType, TordeniaDbConnection conn, MultipleFileCompleteDelegate fileCompleteDelegate);

        /// <summary>
        /// Retriefve list of files to process
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        string[] GetFiles(string inputPath);

        /// <summary>
        /// Import Business Partner
        /// </summary>
        /// <param name="filePath">Path to input file</param>
        /// <param name="conn">Connection to SAP Business One</param>        
        void ImportBusinessPartner(string filePath, SboConnection conn);
    }
}
