using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Generators.ProofOfDeliveryController
{
    /// <summary>
    /// Exports and imports proof-of-delivery files for routes.
    /// </summary>
    public interface IProofOfDeliveryController
    {

        /// <summary>
        /// Sets the connection.
        /// </summary>
        TordeniaDbConnection Connection { set; }


        /// <summary>
        /// On success, fileBytes and fileName hold the exported file for the route.
        /// </summary>
        bool Export(int routeKey, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn);

        string[] GetFiles(string inputPath);

        /// <summary>
        /// Takes an SboConnection, not the TordeniaDbConnection the other members use.
        /// </summary>
        int Import(string filePath, SboConnection conn);
    }
}
