using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	/// <summary>
	/// Provider for links between a master logistic unit and its logistic units.
	/// </summary>
	public class TordeniaLinkMasterLUIDProvider : TordeniaDataInternalKeyProvider<TordeniaLinkMasterLUID>
	{
        #region Public r-tors

        /// <summary>
        ///     Initializes a new instance of the TordeniaLinkMasterLUIDProvider class.
        /// </summary>
        public TordeniaLinkMasterLUIDProvider()
        {
        }

	    /// <summary>
	    /// Parameterized c-tor
	    /// </summary>
	    /// <param name="conn"></param>
	    public TordeniaLinkMasterLUIDProvider(TordeniaDbConnection conn)
	    {
	        Connection = conn;
	    }

	    #endregion

	    #region Override methods

	    protected override void CheckBO(Collection<FensanixError> errors, TordeniaLinkMasterLUID bo, bool baseDocumentIsClosing)
		{
			base.CheckBO(errors, bo, baseDocumentIsClosing);

			// The master LUID check is delegated to the logistic unit provider; its errors are
			// merged into the ones from the base check instead of throwing.
			Collection<FensanixError> luidErrors = new TordeniaLogisticUnitIDProvider(Connection).ValidateMasterLuid(bo.MasterLUID);

            if (luidErrors != null && luidErrors.Count > 0)
            {
                FensanixErrorHelper.MergeErrors(errors, luidErrors);
            }
		}
		#endregion

        /// <summary>
        /// Gets all of the LUIDs from the database
        /// </summary>
        /// <param name="masterLuid">The master LUID</param>
        /// <param name="luid">The LUID</param>
        /// <returns>
        /// A collection containing the LUIDs
        /// </returns>
        public CollectionWithDispose<TordeniaLinkMasterLUID> GetLink(int masterLuid, int luid)
        {
            // Both values are ints, so formatting them straight into the clause injects only
            // digits.
            var whereclause = string.Format("{0} = {1} AND {2} = {3}",
                SqlCommandHelper.EscapeColumnName("MasterLUID"), masterLuid,
                SqlCommandHelper.EscapeColumnName("LUID"), luid);

            // The collection owns the loaded objects and should be disposed by the caller; it is
            // empty when no link matches.
            var lst = new CollectionWithDispose<TordeniaLinkMasterLUID>();
            GetBOsByWhereClause(s_log, whereclause, null, 0, false, lst, false);
            
            return lst;
        }

        /// <summary>
        /// Gets all of the LUIDs from the database
        /// </summary>
        /// <param name="masterLuid">The master LUID</param>
        /// <returns>
        /// A collection containing the LUIDs
        /// </returns>
        public CollectionWithDispose<TordeniaLinkMasterLUID> GetLink(int masterLuid)
        {
            // Returns every link for the master LUID, whatever its logistic unit.
            var whereclause = string.Format("{0} = {1}",
                SqlCommandHelper.EscapeColumnName("MasterLUID"), masterLuid);

            var lst = new CollectionWithDispose<TordeniaLinkMasterLUID>();
            GetBOsByWhereClause(s_log, whereclause, null, 0, false, lst, false);

            return lst;
        }

        #region Local logger

        /// <summary>
        /// Local trace object.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
	 }
}
