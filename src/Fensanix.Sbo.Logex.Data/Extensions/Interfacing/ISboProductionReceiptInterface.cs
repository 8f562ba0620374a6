using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// Interface for production order
    /// </summary>
    public interface ISboProductionReceiptInterface
    {
        /// <summary>
        /// Retrieve list of files to process
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        string[] GetFiles(string inputPath);

        /// <summary>
        /// Import Production Receipt
        /// </summary>
        /// <param name="filePath">Path to order</param>
        /// <param name="conn">Connection to SAP</param>         
        int ImportProductionReceipt(string filePath, SboConnection conn);
    }
}
