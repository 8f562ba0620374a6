/*
 * Declares adding a sample order from parameters and a purchase delivery document entry, with a
 * write-only connection.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;


namespace Fensanix.Sbo.Logex.Data.Generators.SampleGenerators
{
    public interface ISampleGenerator
    {
        TordeniaDbConnection Connection { set; }       

        void AddSampleOrder(TordeniaDictionary<string, TordeniaParameterValue> parameters, int purchaseDeliveryDocEntry);
    }
}
