using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Interface for production order
    /// </summary>
    public interface ISboProductionIssueInterface
    {
        /// <summary>
        /// Gets value informing framework if file processing should be done by extension or framework - in general default for custom extensions must be true.
        /// </summary>
        bool CustomFileProcessing { get; }

        /// <summary>
        /// Retrieve list of files to process
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        string[] GetFiles(string inputPath);

        /// <summary>
        /// Import Production Issue
        /// </summary>
        /// <param name="filePath">Path to order</param>
        /// <param name="conn">Connection to SAP</param>
        /// <param name="callback"> Callback implementation </param>   
        int ImportProductionIssue(string filePath, SboConnection conn, ISboProductionIssueInterfaceImportState callback);
    }

    /// <summary>
    /// Interface for extension state report method
    /// </summary>
    public interface ISboProductionIssueInterfaceImportState
    {
        /// <summary>
        /// Call this when work on a file begins. It pairs with StopProcessing, which records the
        /// outcome.
        /// </summary>
        void StartProcessing(string fileName);

        /// <summary>
        /// Pass linkedDocEntry as null when no document was created, for example when the import
        /// failed.
        /// </summary>
        void StopProcessing(TordeniaInterfaceMonitorProcessType processType, string message, int? linkedDocEntry);
    }
}
