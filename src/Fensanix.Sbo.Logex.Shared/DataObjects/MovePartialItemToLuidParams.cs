/*
 * Request to move part of an item onto a destination logistic unit; the key is nullable but
 * Required, so null fails DataAnnotations validation, and the move details are optional.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class MovePartialItemToLuidParams : ParamsBase
    {
        [Required]
        public int? DestinationLogisticUnitIdentKey { get; set; }

        public MoveItemInfoForMovePartialItemToLuid MoveItemInfoForMovePartialItemToLuid { get; set; }
    }
}
