/*
 * Maps the TORDENIA_ASND table onto a business object that extends the base advance shipping
 * notice with an IXVIVAN unit price and received quantity. Each property is bound to its column
 * through SboColumnDefinition, taking the column name from the extended table's Columns class.
 * Persistence is handled by the provider named in the SboBusinessObject attribute.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.IXVIVAN.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;


namespace Fensanix.Sbo.Logex.IXVIVAN.BusinessObjects.Definitions
{
    /// <summary>
    /// Represents advance shipping notice entity
    /// </summary>
    [SboObjectType("TORDENIA_ASND")]
    [SboTableDefinition("TORDENIA_ASND")]
    [SboBusinessObject(typeof(TordeniaAdvanceShippingNoticeIXVIVANProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaAdvanceShippingNoticeIXVIVAN : TordeniaAdvanceShippingNotice
    {
        /// <summary>
        /// This defaults to 0, so a notice whose price was never set reads as zero.
        /// </summary>
        private double m_unitPriceIXVIVAN;
        /// <summary>
        /// This is nullable so that a quantity that was never received (null) can be told apart
        /// from a received quantity of 0.
        /// </summary>
        private double? m_receivedQtyIXVIVAN;

        /// <summary>
        /// Advance shipping notice item unit price
        /// </summary>
        ///<value>Item unit price</value>        
        [SboColumnDefinition(Tables.TordeniaAdvanceShippingNoticeIXVIVANTable.Columns.IXVIVAN_unitPrice.NAME)]
        public double UnitPriceIXVIVAN
        {
            get
            {
                return m_unitPriceIXVIVAN;
            }
            set
            {
                m_unitPriceIXVIVAN = value;
            }
        }

        /// <summary>
        /// Advance shipping notice item received quantity
        /// </summary>
        ///<value>Received quantity</value>
        [SboColumnDefinition(Tables.TordeniaAdvanceShippingNoticeIXVIVANTable.Columns.IXVIVAN_receivedQuantity.NAME)]
        public double? ReceivedQtyIXVIVAN
        {
            get
            {
                return m_receivedQtyIXVIVAN;
            }
            set
            {
                m_receivedQtyIXVIVAN = value;
            }
        }

    }
}
