/*
 * Contract returning a quality status code for received goods from parameters, item info, a batch
 * number and a card code. Connection is set-only.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.QualityStatusReceptionController
{
    public interface IQualityStatusReceptionController
    {
        string GetQualityStatusCodeForReception(TordeniaDictionary<string, TordeniaParameterValue> parameters, TordeniaItemInfo itemInfo,
            string batchNumber, string cardCode);

        TordeniaDbConnection Connection { set; }
    }
}
