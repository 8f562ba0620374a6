/*
 * Result of a partial logistic unit move with a base document, returning one document reference.
 */
using Newtonsoft.Json;
using Fensanix.Sbo.Logex.Shared.Enums;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class MovePartialLuidToLocationWithBaseDocResult : ResultBase
    {
        public DocumentRef Document { get; set; }
    }
}
