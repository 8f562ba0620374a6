/*
 * Declares adding an incoming payment against a base document given by entry, optional line and
 * type.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.IncomingPaymentGenerators
{
    public interface IIncomingPaymentGenerator
    {
        TordeniaDbConnection Connection { set; }

        /// <summary>
        /// The result is nullable, so handle the case with no value.
        /// </summary>
        int? AddIncomingPayment(TordeniaDictionary<string, TordeniaParameterValue> parameters, int baseEntry, int? baseLine, string baseType);
    }
}
