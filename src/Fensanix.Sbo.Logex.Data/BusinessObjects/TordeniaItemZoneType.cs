/*
 * Links one item to one zone type as a row of TORDENIA_ITZT, with TordeniaItemZoneTypeProvider
 * named as its provider.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.Providers;
    using SAPbobsCOM;

    /// <summary>
    /// Class for Item and Zone association record.
    /// </summary>
    [SboObjectType("TORDENIA_ITZT")]
    [SboTableDefinition("TORDENIA_ITZT")]
    [SboBusinessObject(typeof(TordeniaItemZoneTypeProvider), true)]
    public class TordeniaItemZoneType : TordeniaDataInternalKey
    {
        /// <summary>
        /// Both codes are plain fields with no check that the item or zone type exists. The only
        /// rule declared on their columns is CanBeNull = false.
        /// </summary>
        private string m_itemCode;
        private string m_zoneTypeCode;

        /// <summary>
        /// Zone type code.
        /// </summary>
        [SboColumnDefinition("ZoneTypeCode", CanBeNull = false)]
        public string ZoneTypeCode
        {
            get { return m_zoneTypeCode; }
            set { m_zoneTypeCode = value; }
        }

        /// <summary>
        /// Item code.
        /// </summary>
        [SboColumnDefinition("ItemCode", CanBeNull = false)]
        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }
    }
}
