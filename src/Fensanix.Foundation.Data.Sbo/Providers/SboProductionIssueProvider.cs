using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the SboProductionIssue business object. 
    /// </summary>
    public class SboProductionIssueProvider : Generics.SboProductionIssueProvider<SboProductionIssue, SboProductionIssueLine>
    {
        #region Constructors
        /// <summary>
        /// Create a new instance of a SboProductionIssueProvider.
        /// </summary>
        public SboProductionIssueProvider()
        {
        }

        /// <summary>
        /// Create a new instance of a SboProductionIssueProvider.
        /// </summary>
        public SboProductionIssueProvider(SboConnection conn)
        {
            // Takes an SboConnection, unlike the production order provider, which accepts any
            // TordeniaDbConnection.
            Connection = conn;
        }
        #endregion Constructors

    }

    
}
