using System;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// General Interface for Sales Delivery
    /// </summary>
    public interface ISboSalesDeliveryInterface
    {
        /// <summary>
        /// Retriefve list of files to process
        /// </summary>
        /// <param name="inputPath"></param>
        /// <returns></returns>
        string[] GetFiles(string inputPath);

        /// <summary>
        /// Import Sales Delivery
        /// </summary>
        /// <param name="filePath">Path to input file</param>
        /// <param name="conn">Connection to SAP</param>        
        int ImportSalesDelivery(string filePath, SboConnection conn);

        /// <summary>
        /// Export sales delivery
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fileBytes"></param>
        /// <param name="fileName"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        bool Export(SboSalesDeliveryData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);

        /// <summary>
        /// Export all sales deliveries
        /// </summary>
        /// <param name="deliveryDate"></param>
        /// <param name="conn"></param>
        /// <param name="fileCompleteDelegate"></param>
        bool ExportAll(DateTime deliveryDate, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate);
    }
}
