using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Class that represents a Fensanix Incoming Payment object.
    /// </summary>
    [SboBusinessObject(typeof(TordeniaIncomingPaymentProvider), false)]
    public class TordeniaIncomingPayment : SboIncomingPayment
    {
        /// <summary>
        /// Creates a new Fensanix Incoming Payment business object.
        /// </summary>
        /// <param name="payment">Payment object.</param>
        /// <param name="isNewObject">Is this a new object to be added?</param>
        [System.CLSCompliant(false)]
        protected internal TordeniaIncomingPayment(IPayments payment, bool isNewObject)
            : base(payment, isNewObject) { }
    }
}
