using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

/// <summary>
/// Contains the SBO extension specific enumerations.
/// </summary>
namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Types of database connection
    /// </summary>
    public enum TordeniaDbConnectionType
    {
        /// <summary>
        /// Connection for SBO operations only
        /// </summary>
        Sbo,

        /// <summary>
        /// Database connection for other regular transactions
        /// </summary>
        Direct,

        /// <summary>
        /// Use default DB connection.
        /// </summary>
        Default
    }
}
