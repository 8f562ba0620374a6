/*
 * Contract for creating put-away orders for stock received from another warehouse, identified by
 * the stock transfer's document entry. Unlike the other two put-away contracts, it also takes a
 * parameter dictionary.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.PutAwayReceiveFromWhsGenerator
{
    public interface IPutAwayReceiveFromWhsGenerator
    {
        void GeneratePutAwayForReceiveFromWhs(TordeniaDictionary<string, TordeniaParameterValue> parameters, int stockTransferDocEntry, int priority, System.DateTime? dueDate, bool checkForExisting, string currentLocation);

        TordeniaDbConnection Connection { set; }
    }
}
