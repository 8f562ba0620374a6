/*
 * Adapts the generic business-partner provider to the concrete SboBusinessPartner type. It
 * supplies the one conversion the base class calls for: a raw DI API object is checked and wrapped
 * in a new SboBusinessPartner. The two constructors differ only in whether Connection is assigned
 * when the provider is created.
 */
using SAPbobsCOM;
using System.Data.Common;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboBusinessPartnerProvider : SboBusinessPartnerProvider<SboBusinessPartner>
    {
        // ----------------------------------------------------------------------------

        #region Constructors
        /// <summary> 
        /// Public constructor.
        /// </summary> 
        public SboBusinessPartnerProvider() { }

        /// <summary>
        /// Stores the given connection so the inherited data access works against it.
        /// </summary>
        public SboBusinessPartnerProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }
        #endregion

        // ----------------------------------------------------------------------------

        #region Protected Methods

        protected override SboBusinessPartner ConvertSboObjectToBO(object obj)
        {
            // A null object yields null instead of an error, so a lookup that finds nothing passes
            // through; any other object must implement IBusinessPartners, or Validate rejects it
            // before the cast.
            if (obj == null)
                return null;
            Validate.IsNotNull(obj, "SboObject");
            Validate.IsOfType(obj, "SboObject", typeof(IBusinessPartners));
            return new SboBusinessPartner((IBusinessPartners)obj);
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
