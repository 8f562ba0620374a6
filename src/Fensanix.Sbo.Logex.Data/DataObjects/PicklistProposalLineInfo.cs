using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// Holds information about a line of a picklist proposal.
    /// </summary>
    [Serializable]
    public class PicklistProposalLineInfo
    {
        /// <summary>
        /// Quantity is in the item's base UOM. QuantityUom2 is null when the item has no second
        /// unit.
        /// </summary>
        private double m_quantity;
        private Int32 m_internalKey;

        /// <summary>
        /// Gets or sets a key unique within a picklist proposal.
        /// </summary>        
        public Int32 InternalKey
        {
            // Unique only within one picklist proposal, not across proposals.
            get { return m_internalKey; }
            set { m_internalKey = value; }
        }

        /// <summary>
        /// Gets or sets quantity that can be obtained from the line.
        /// </summary>
        public double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

        /// <summary>
        /// Gets or sets quantity in UOM2 that can be obtained from the line.
        /// </summary>
        public double? QuantityUom2 { get; set; }
    }
}
