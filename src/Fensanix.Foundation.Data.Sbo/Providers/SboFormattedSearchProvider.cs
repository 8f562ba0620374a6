/*
 * Binds the generic formatted-search provider to the concrete SboFormattedSearch type. It supplies
 * the conversion the base class uses to turn a raw DI API object into a business object. Unlike
 * some sibling providers, the connection-taking constructor accepts only an SboConnection.
 */
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using SAPbobsCOM;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboFormattedSearchProvider : SboFormattedSearchProvider<SboFormattedSearch>
    {
        // ----------------------------------------------------------------------------

        #region Constructors
        /// <summary> 
        /// Public constructor.
        /// </summary> 
        public SboFormattedSearchProvider() { }

        /// <summary>
        /// Assigns the connection used by the inherited data access; this constructor accepts only
        /// an SboConnection.
        /// </summary>
        public SboFormattedSearchProvider(SboConnection conn)
        {
            Connection = conn;
        }
        #endregion

        // ----------------------------------------------------------------------------

        #region Protected Methods

        protected override SboFormattedSearch ConvertSboObjectToBO(object obj)
        {
            // Null input returns null; any other object must implement IFormattedSearches before
            // it is wrapped in a new SboFormattedSearch.
            if (obj == null)
                return null;
            Validate.IsNotNull(obj, "SboObject");
            Validate.IsOfType(obj, "SboObject", typeof(IFormattedSearches));
            return new SboFormattedSearch((IFormattedSearches)obj);
        }

        #endregion

        // ----------------------------------------------------------------------------

        #region Private Methods & Fields

        /// <summary>
        /// Internal logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);


        #endregion

        // ----------------------------------------------------------------------------
    }
}
