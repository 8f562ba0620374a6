/*
 * Result carrying the pick list lines that a line query returned.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class GetPickListLineInfoResult : ResultBase
    {
        public Collection<PickListLineObject> PickListLines { get; set; }
    }
}
