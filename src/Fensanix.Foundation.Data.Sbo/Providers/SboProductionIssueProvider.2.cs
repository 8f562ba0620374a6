namespace Fensanix.Foundation.Data.Sbo.Providers
{
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;

    /// <summary>
    /// This class provides business logic and data access for SboProductionIssue business object.
    /// </summary>
    public class SboProductionIssueProvider : SboProductionIssueProvider<BusinessObjects.SboProductionIssue, BusinessObjects.SboProductionIssueLine>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SboProductionIssueProvider" /> class.
        /// </summary>
        public SboProductionIssueProvider()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SboProductionIssueProvider" /> class.
        /// </summary>
        /// <param name="conn">Assigned SboConnection.</param>
        public SboProductionIssueProvider(SboConnection conn)
        {
            // This overload takes an SboConnection, so production issues go through the DI API
            // connection.
            Connection = conn;
        }
    }
}
