using System.Diagnostics.CodeAnalysis;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// The DB connection type specifies which database connection should be used.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames", Justification = "This is meant to be an enumeration")]
    public enum TordeniaDbConnectionType
    {
        /// <summary>
        /// Return a SBO connection
        /// </summary>
        Sbo,

        /// <summary>
        /// Return a Direct connection to the database
        /// </summary>
        Direct,

        /// <summary>
        /// Return the default connection type depending on the database connection
        /// </summary>
        Default
    }
}
