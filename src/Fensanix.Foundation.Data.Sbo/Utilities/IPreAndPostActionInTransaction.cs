using System;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    /// <summary>
    /// PreAction runs before the action and PostAction after it, so work in PostAction can rely on
    /// what PreAction did. The connection passed in must be of RequiredConnectionType.
    /// </summary>
    public interface IPreAndPostActionInTransaction
    {
        /// <summary>
        /// Defines the type of connection that is required to call the Pre/Post function
        /// DBConnection or SBOConnection
        /// </summary>
        Type RequiredConnectionType { get; }

        /// <summary>
        /// Actions to be done before the (potentially) transactioned action
        /// </summary>
        /// <param name="dbConn">Database connection</param>
        void PreAction(TordeniaDbConnection dbConn);

        /// <summary>
        /// Actions to be done after the (potentially) transactioned action
        /// </summary>
        /// <param name="dbConn">Database connection</param>
        void PostAction(TordeniaDbConnection dbConn);
    }
}
