/*
 * Result carrying the pick list headers that a header query returned.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class GetPickListHeaderInfoResult : ResultBase
    {
        public Collection<PickListObject> PickLists { get; set; }
    }
}
