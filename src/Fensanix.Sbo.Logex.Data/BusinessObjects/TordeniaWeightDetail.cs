/*
 * Records one weight detail as a TORDENIA_WDET row: the document it refers to by object type and
 * entry, the item, a quantity with its weight, and an optional ItriKey.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Stores identification and references for a weight detail. 
    /// </summary>
    [SboObjectType("TORDENIA_WDET")]
    [SboTableDefinition("TORDENIA_WDET")]
    [SboBusinessObject(typeof(TordeniaWeightDetailProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaWeightDetail : TordeniaDataInternalKey
    {
        /// <summary>
        /// ObjType is a string while DocEntry is a non-nullable int, so an unset entry reads as 0.
        /// </summary>
        [SboColumnDefinition("ObjType")]
        public string ObjType { get; set; }

        [SboColumnDefinition("DocEntry")]
        public int DocEntry { get; set; }

        [SboColumnDefinition("Quantity")]
        public double Quantity { get; set; }

        [SboColumnDefinition("Weight")]
        public double Weight { get; set; }

        [SboColumnDefinition("ItemCode")]
        public string ItemCode { get; set; }

        [SboColumnDefinition("ItriKey")]
        public int? ItriKey { get; set; }
    }
}
