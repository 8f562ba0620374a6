/*
 * Result of a partial item move to a logistic unit, returning one document reference.
 */
using Newtonsoft.Json;
using Fensanix.Sbo.Logex.Shared.Enums;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class MovePartialItemToLuidResult : ResultBase
    {
        public DocumentRef Document { get; set; }
    }
}
