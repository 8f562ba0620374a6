using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Defines item, quantity and unit of measure for what has to be weighed.
    /// Line data of the weigh order document.
    /// </summary>
    [SboTableDefinition("TORDENIA_WOLI", TableDefType = typeof(TordeniaWeighOrderLineTable))]
    public class TordeniaWeighOrderLine : TordeniaDocumentLine
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        public TordeniaWeighOrderLine()
        {
        }

        /// <summary>
        /// Nullable; lines that have no batch sequence store null rather than zero.
        /// </summary>
        [SboColumnDefinition("BatchSequence", CanBeNull = true)]
        public int? BatchSequence { get; set; }

        /// <summary>
        /// Quantity weighed, expressed in BASE UoM.
        /// </summary>
        [SboColumnDefinition("QuantityWeighed", CanBeNull = false)]
        public double QuantityWeighed { get; set; }
    }
}
