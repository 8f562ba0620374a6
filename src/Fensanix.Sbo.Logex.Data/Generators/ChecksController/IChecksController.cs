using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Generators.ChecksController
{
    /// <summary>
    /// generates checks before, in time or after creating certain document
    /// </summary>
    public interface IChecksController
    {
        /// <summary>
        /// Exposes only a connection setter; no check members are defined here.
        /// </summary>
        TordeniaDbConnection Connection { set; }
    }
}
