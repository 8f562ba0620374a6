/*
 * Describes one stop of a route template: the business partner card code, the stop's position in
 * the route and the ship-to address code. Each value is kept in a plain backing field mapped to a
 * column.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// TORDENIA Route Template Line class.
    /// </summary>
    [SboTableDefinition("TORDENIA_RTTL")]
    public class TordeniaRouteTemplateLine : TordeniaUserTableMasterDataLine
    {
        private string m_cardCode;

        private int m_sequence;

        private string m_addressCode;

        [SboColumnDefinition("CardCode")]
        public string CardCode
        {
            get { return m_cardCode; }
            set { m_cardCode = value; }
        }

        [SboColumnDefinition("Sequence")]
        public int Sequence
        {
            get { return m_sequence; }
            set { m_sequence = value; }
        }

        [SboColumnDefinition("ShipToCode")]
        public string ShipToCode
        {
            // Backed by m_addressCode even though the column is named ShipToCode; both names refer
            // to the same value.
            get { return m_addressCode; }
            set { m_addressCode = value; }
        }
    }
}
