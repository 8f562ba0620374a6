using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// Implements Serial/Batch level information in Inventory Revaluation MRV3 table
    /// </summary>
    [SboTableDefinitionAttribute("MRV3")]
    public class TordeniaInventoryRevaluationSnbLine : Fensanix.Foundation.Data.Sbo.BusinessObjects.SboBusinessObject
    {
        /// <summary>
        /// Only the framework within this assembly creates instances, mapping the serial and batch
        /// rows of the MRV3 revaluation table.
        /// </summary>
        [CLSCompliant(false)]
        protected internal TordeniaInventoryRevaluationSnbLine()
        {
        }

        /// <summary>
        /// Gets or sets price by weight.
        /// </summary>
        /// <value>
        /// The price by weight.
        /// </value>
        [SboColumnDefinitionAttribute("U_TORDENIA_PRPW", "Price by weight", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Float, 0, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.Price)]
        public double PriceByWeight { get; set; }
    }
}
