/*
 * Wraps SAP Business One business-partner COM objects in SboBusinessPartner business objects for
 * the generic business-partner provider that this class closes over. The inherited provider code
 * passes each raw object to ConvertSboObjectToBO, and this class only decides how that object
 * becomes a typed wrapper.
 */
using System.Reflection;
using Fensanix.Foundation.Common.Settings;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Base;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.CrossCuttingBehaviours;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Common.Interfaces;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboBusinessPartnerProvider :
        SboBusinessPartnerProvider<SboBusinessPartner>
    {
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SboBusinessPartnerProvider()
        {
        }

        public SboBusinessPartnerProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        #region data converters

        /// <summary>
        /// A null object yields null rather than an error. Any other object must implement
        /// IBusinessPartners, or Validate.IsOfType rejects it before the cast and wrapping.
        /// </summary>
        protected override SboBusinessPartner ConvertSboObjectToBO(object obj)
        {
            if (obj == null)
                return null;
            Validate.IsNotNull(obj, "SboObject");
            Validate.IsOfType(obj, "SboObject", typeof(IBusinessPartners));
            return new SboBusinessPartner((IBusinessPartners)obj);
        }

        #endregion
    }
}
