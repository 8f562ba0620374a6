/*
 * Contract for generating a batch number for a purchase document line, given the document
 * reference, an optional line number, the item code and the card code. The result comes back as a
 * GeneratedBatchNumberReception object, and Connection is set-only.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.BatchNumberGenerators
{
    public interface IBatchNumberGeneratorReception
    {
        GeneratedBatchNumberReception GenerateBatchNumberForReception(
            TordeniaDictionary<string, TordeniaParameterValue> parameters,
            DocumentRef purchaseDocRef, int? lineNum, string itemCode, string cardCode);

        TordeniaDbConnection Connection { set; }
    }
}
