/*
 * Contract for generating a batch number for a sales return from an item code and a card code. It
 * returns a GeneratedBatchAndBestBeforeDateInfo, and Connection is set-only.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.BatchNumberGenerators
{
    public interface IBatchNumberGeneratorSalesReturn
    {
        GeneratedBatchAndBestBeforeDateInfo GenerateBatchNumberForSalesReturn(
            TordeniaDictionary<string, TordeniaParameterValue> parameters,
            string itemCode, string cardCode);

        TordeniaDbConnection Connection { set; }
    }
}
