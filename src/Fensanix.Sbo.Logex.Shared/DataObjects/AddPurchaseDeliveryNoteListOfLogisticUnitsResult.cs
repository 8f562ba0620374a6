/*
 * Result of adding delivery notes, returning references to the created deliveries and a collection
 * of logistic unit IDs.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class AddPurchaseDeliveryNoteListOfLogisticUnitsResult : ResultBase
    {
        public Collection<DocumentRef> CreatedDeliveries { get; set; }

        public Collection<int> ListOfLUIDs { get; set; }
    }
}
