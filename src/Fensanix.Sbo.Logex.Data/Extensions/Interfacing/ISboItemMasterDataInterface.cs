using System.Collections.Generic;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Item master data comunication interface
    /// </summary>
    public interface ISboItemMasterDataInterface
    {
        /// <summary>
        /// Export master data to tmp file
        /// </summary>
        /// <param name="interfacingParameters"></param>
        /// <param name="conn"></param>
        /// <param name="fileCompleteDelegate"></param>
        bool ExportItemMasterData(
            IDictionary<string, TordeniaParameterValue> interfacingParameters,
            TordeniaDbConnection conn,
            FileCompleteDelegate fileCompleteDelegate);

        /// <summary>
        /// Retriefve list of files to process
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        string[] GetFiles(string inputPath);

        /// <summary>
        /// Import item master data
        /// </summary>
        /// <param name="filePath">Path to input file</param>
        /// <param name="conn">Connection to SAP</param>        
        void ImportItemMasterData(string filePath, SboConnection conn);
    }
}
