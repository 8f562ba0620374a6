/*
 * Request to move part of one stock line, named by InventoryKey, to a destination location with
 * Required move details.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class MovePartialStockLineWithBaseDocParams : ParamsBase
    {
        [Required]
        public string DestinationLocationCode { get; set; }

        [Required]
        public int InventoryKey { get; set; }

        [Required]
        public MoveItemInfoForMovePartialStockLine MoveItemInfoForPartialStockLine { get; set; }

        /// <summary>
        /// Nullable, so it stays null when no lock key is sent.
        /// </summary>
        public int? BeasLockInternalKey { get; set; }
    }
}
