/*
 * Turns SAPbobsCOM payment objects into SboIncomingPayment business objects for the generic
 * incoming payment provider. Conversion goes through the overload that carries a new-object flag.
 * The single-argument override returns null for any input.
 */
#region UsedNamespaces

using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Type-specific provider class for SboIncomingPayment BO.
    /// </summary>
    public class SboIncomingPaymentProvider : Generics.SboIncomingPaymentProvider<SboIncomingPayment>
    {
        #region logging
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SboIncomingPaymentProvider()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conn">Database connection to database with SboIncomingPayment object.</param>
        public SboIncomingPaymentProvider(SboConnection conn)
        {
            this.Connection = conn;
        }
        #endregion

        /// <summary>
        /// Returns null whatever is passed in. A usable object comes only from the overload that
        /// takes isNewObject.
        /// </summary>
        protected override SboIncomingPayment ConvertSboObjectToBO(object obj)
        {
            return null;
        }

        protected override SboIncomingPayment ConvertSboObjectToBO(object obj, bool isNewObject)
        {
            // A null input gives a null result before any validation runs, so the IsNotNull check
            // below only ever sees non-null objects.
            if (obj == null)
            {
                return null;
            }

            Validate.IsNotNull(obj, "SboObject");
            // Anything that does not implement IPayments is rejected here, before the cast on the
            // next line can throw.
            Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.IPayments));

            return new SboIncomingPayment((SAPbobsCOM.IPayments)obj, isNewObject);
        }
    }
}
