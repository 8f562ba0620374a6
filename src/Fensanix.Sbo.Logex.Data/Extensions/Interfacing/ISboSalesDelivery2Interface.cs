using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
    /// <summary>
    /// General Interface for Sales Delivery
    /// </summary>
    public interface ISboSalesDelivery2Interface
    {
        /// <summary>
        /// Export sales delivery
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fileBytes"></param>
        /// <param name="fileName"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        bool Export(SboSalesDeliveryData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);
    }
}
