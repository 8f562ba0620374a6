using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Generators.ReceiveFromWHSController
{
    /// <summary>
    /// Exposes only a connection setter; no receiving members are defined here.
    /// </summary>
    public interface IReceiveFromWHSController
    {
        /// <summary>
        /// sets the connection to the DB
        /// </summary>
        TordeniaDbConnection Connection { set; }
    }
}
