/*
 * Result of a partial logistic unit move to a location, returning one document reference.
 */
using Newtonsoft.Json;
using Fensanix.Sbo.Logex.Shared.Enums;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class MovePartialLuidToLocationResult : ResultBase
    {
        public DocumentRef Document { get; set; }
    }
}
