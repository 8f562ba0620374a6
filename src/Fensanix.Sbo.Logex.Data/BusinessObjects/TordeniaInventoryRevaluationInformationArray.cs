using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// Implements line level information in Inventory Revaluation MRV1 table
    /// </summary>
    [SboTableDefinitionAttribute("MRV1")]
    public class TordeniaInventoryRevaluationInformationArray : Fensanix.Foundation.Data.Sbo.BusinessObjects.SboBusinessObject
    {
        /// <summary>
        /// Only the framework within this assembly creates instances, mapping the line rows of the
        /// MRV1 revaluation table.
        /// </summary>
        [CLSCompliant(false)]
        protected internal TordeniaInventoryRevaluationInformationArray()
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
