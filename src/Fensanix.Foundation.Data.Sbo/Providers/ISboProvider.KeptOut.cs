namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Base interface of the sbo providers.
    /// </summary>
    public interface ISboProvider
    {
        /// <summary>
        /// Gets/Sets the connection.
        /// </summary>
        TordeniaDbConnection Connection
        {
            // Each provider works through the connection set here; it must be set before any
            // provider call.
            get;
            set;
        }
    }
}
