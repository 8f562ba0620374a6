/*
 * Request to move part of a logistic unit to a location; only the destination code is Required,
 * and the move details may be null.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class MovePartialLuidToLocationParams : ParamsBase
    {
        [Required]
        public string DestinationLocationCode { get; set; }

        public MoveItemInfoForMovePartialLuidToLocation MoveItemInfoForMovePartialLuidToLocation { get; set; }
    }
}
