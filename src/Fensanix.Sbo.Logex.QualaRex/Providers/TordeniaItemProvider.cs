/*
 * Provider that loads items as TordeniaItem, wrapping each SBO items object it receives.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Sbo.Logex.QualaRex.BusinessObjects;
using SAPbobsCOM;
using Validate = Fensanix.Foundation.Validate;

namespace Fensanix.Sbo.Logex.QualaRex.Providers
{
    public class TordeniaItemProvider : SboItemProvider<TordeniaItem>
    {
        public TordeniaItemProvider(SboConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Null input returns null before any validation; a non-null object is checked to be IItems
        /// first, so a wrong type fails in Validate and not at the cast.
        /// </summary>
        protected override TordeniaItem ConvertSboObjectToBO(object obj)
        {
            if (obj == null)
                return null;
            Validate.IsNotNull(obj, "SboObject");
            Validate.IsOfType(obj, "SboObject", typeof(IItems));
            return new TordeniaItem((IItems)obj);
        }
    }
}
