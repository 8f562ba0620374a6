/*
 * Request to move part of a logistic unit to a location with a base document; the destination code
 * is Required, and the move details object is optional.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class MovePartialLuidToLocationWithBaseDocParams : ParamsBase
    {
        [Required]
        public string DestinationLocationCode { get; set; }

        public MoveItemInfoForMovePartialLuidToLocationWithBaseDoc MoveItemInfosForMovePartialLuidToLocationWithBaseDoc { get; set; }
    }
}
