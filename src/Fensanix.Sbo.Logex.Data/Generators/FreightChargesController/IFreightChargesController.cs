/*
 * Declares a freight charge lookup from a customer code, shipping type, country code and document
 * price. It returns a collection of charge entries.
 */
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.FreightChargesController
{
    public interface IFreightChargesController
    {
        TordeniaDbConnection Connection { set; }

        Collection<FreightChargesInfo> GetFreightCharges(TordeniaDictionary<string, TordeniaParameterValue> parameters, string cardCode, int shippingType, string countryCode, double documentPrice);
    }
}
