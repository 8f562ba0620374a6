/*
 * Binds the generic special prices provider to SboSpecialPrices and supplies the step that wraps a
 * SAPbobsCOM ISpecialPrices object in it. The connection constructor sets the inherited Connection
 * property after the base constructor runs.
 */
using System.Reflection;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboSpecialPricesProvider : SboSpecialPricesProvider<SboSpecialPrices>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SboSpecialPricesProvider()
            : base()
        {
        }

        public SboSpecialPricesProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// A null input returns null at once. Otherwise IsOfType checks that the object is an
        /// ISpecialPrices before the cast, so a wrong type is caught by the check rather than at
        /// the cast.
        /// </summary>
        protected override SboSpecialPrices ConvertSboObjectToBO(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            else
            {
                Validate.IsNotNull(obj, "SboObject");
                Validate.IsOfType(obj, "SboObject", typeof(ISpecialPrices));

                return new SboSpecialPrices((ISpecialPrices)obj);
            }
        }
    }
}
