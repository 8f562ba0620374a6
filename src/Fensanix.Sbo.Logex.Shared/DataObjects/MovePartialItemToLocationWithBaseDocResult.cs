/*
 * Result of a partial item move to a location with a base document, returning one document
 * reference.
 */
using Newtonsoft.Json;
using Fensanix.Sbo.Logex.Shared.Enums;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class MovePartialItemToLocationWithBaseDocResult : ResultBase
    {
        public DocumentRef Document { get; set; }
    }
}
