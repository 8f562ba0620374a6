/*
 * Binds the generic incoming-payment provider to SboIncomingPayment and converts SAPbobsCOM
 * IPayments objects into it, passing on whether the object is new. The single-argument conversion
 * override returns null for every input, so only the two-argument overload builds a business
 * object.
 */
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboIncomingPaymentProvider : SboIncomingPaymentProvider<SboIncomingPayment>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SboIncomingPaymentProvider()
            : base()
        {
        }

        public SboIncomingPaymentProvider(SboConnection conn)
            : base()
        {
            Connection = conn;
        }

        protected override SboIncomingPayment ConvertSboObjectToBO(object obj)
        {
            return null;
        }

        /// <summary>
        /// A null input returns null. Otherwise the object must be an IPayments, and isNewObject is
        /// passed unchanged to the SboIncomingPayment constructor.
        /// </summary>
        protected override SboIncomingPayment ConvertSboObjectToBO(object obj, bool isNewObject)
        {
            if (obj == null)
            {
                return null;
            }
            else
            {
                Validate.IsNotNull(obj, "SboObject");
                Validate.IsOfType(obj, "SboObject", typeof(IPayments));

                return new SboIncomingPayment((IPayments)obj, isNewObject);
            }
        }
    }
}
