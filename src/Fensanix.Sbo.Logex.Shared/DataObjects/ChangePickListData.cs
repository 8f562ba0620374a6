/*
 * Editable pick list header values sent as JSON; both fields are optional strings that may stay
 * null.
 */
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class ChangePickListData
    {
        public string DestinationStorageLocationCode { get; set; }
        public string PickPackRemarks { get; set; }
    }
}
