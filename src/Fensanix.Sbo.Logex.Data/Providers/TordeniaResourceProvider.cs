/*
 * Supplies the resource provider base with a conversion from SAPbobsCOM.Resource objects to
 * TordeniaResource business objects. The connection can be given at construction; otherwise the
 * parameterless constructor leaves it to the base.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using System.Reflection;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaResourceProvider : SboResourceProvider<TordeniaResource>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaResourceProvider()
                : base() { }

        public TordeniaResourceProvider(TordeniaDbConnection conn)
                    : base()
        {
            // The connection is set after the base constructor has run, so the base constructor
            // does not see it.
            this.Connection = conn;
        }

        /// <summary>
        /// A null input returns null before validation. Any other object must be an
        /// SAPbobsCOM.Resource, or the check throws.
        /// </summary>
        protected override TordeniaResource ConvertSboObjectToBO(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            Validate.IsNotNull(obj, "SboObject");
            // This type check is what makes the cast on the next line succeed rather than throw an
            // invalid cast.
            Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.Resource));
            return new TordeniaResource((SAPbobsCOM.Resource)obj);
        }
    }
}
