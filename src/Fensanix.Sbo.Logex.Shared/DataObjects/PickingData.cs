/*
 * Quantities and targets recorded for one pick: QtyPicked is a Required double, while the
 * second-unit quantity, serial numbers, target logistic unit, moveable location and carrier code
 * are optional.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Fensanix.Sbo.Logex.Shared.Enums;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class PickingData
    {
        /// <summary>
        /// A JSON body without QtyPicked leaves it at 0.
        /// </summary>
        [Required]
        public double QtyPicked { get; set; }

        public double? QtyPickedUom2 { get; set; }

        public Collection<string> ListOfPickedSerialNumbers { get; set; }

        public int? TargetLUID { get; set; }

        public string TargetMoveableLocation { get; set; }

        public string LogisticCarrierCode { get; set; }
    }
}
