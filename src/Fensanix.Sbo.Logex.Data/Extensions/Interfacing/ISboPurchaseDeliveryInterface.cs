using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// General Interface for Purchase Delivery
    /// </summary>
    public interface ISboPurchaseDeliveryInterface
    {
        /// <summary>
        /// Export purchase delivery
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fileBytes"></param>
        /// <param name="fileName"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        bool Export(SboPurchaseDeliveryData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);

        /// <summary>
        /// Retriefve list of files to process
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        string[] GetFiles(string inputPath);

        /// <summary>
        /// Import Purchase Delivery
        /// </summary>
        /// <param name="filePath">Path to input file</param>
        /// <param name="conn">Connection to SAP</param>  
        int ImportPurchaseDelivery(string filePath, SboConnection conn);
    }
}
