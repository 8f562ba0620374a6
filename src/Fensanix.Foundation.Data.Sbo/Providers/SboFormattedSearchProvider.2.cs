/*
 * Turns raw SAP Business One formatted-search COM objects into SboFormattedSearch business objects
 * for the generic formatted-search provider. The only custom step is ConvertSboObjectToBO, which
 * the inherited code calls for each raw object.
 */
using System.Reflection;
using Fensanix.Foundation.Common.Settings;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboFormattedSearchProvider : SboFormattedSearchProvider<SboFormattedSearch>
    {
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SboFormattedSearchProvider() : base()
        {}

        /// <summary>
        /// Accepts only an SboConnection, so this constructor cannot receive another connection
        /// type.
        /// </summary>
        public SboFormattedSearchProvider(SboConnection conn)
        {
            Connection = conn;
        }

        #region data converters

        /// <summary>
        /// Null maps to null. Anything that does not implement IFormattedSearches fails validation
        /// before the cast.
        /// </summary>
        protected override SboFormattedSearch ConvertSboObjectToBO(object obj)
        {
            if (obj == null)
                return null;
            Validate.IsNotNull(obj, "SboObject");
            Validate.IsOfType(obj, "SboObject", typeof(IFormattedSearches));
            return new SboFormattedSearch((IFormattedSearches)obj);
        }

        #endregion
    }
}
