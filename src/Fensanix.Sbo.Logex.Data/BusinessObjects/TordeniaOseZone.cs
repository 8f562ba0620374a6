/*
 * Zone kind of ose record, mapped to TORDENIA_OSZO, that adds a zone-picking flag and an owned
 * collection of zone-type links. The links live in a disposing collection that is created once in
 * the constructor and cleared with disposal when the zone is disposed. Custom XML serialization
 * writes the base fields, then a ZoneTypes wrapper with one serialized TordeniaLinkZoneZoneType
 * per link. Reading expects the same order.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Attributes;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [TordeniaOse(false, false, true)]
    [SboObjectType("TORDENIA_OSZO")]
    [SboTableDefinition("TORDENIA_OSZO")]
    [SboBusinessObject(typeof(TordeniaOseZoneProvider), true)]
    public class TordeniaOseZone : TordeniaOseBase, IXmlSerializable
    {
        /// <summary>
        /// Equals the type name, which XmlSerializer uses as the root element name when no XmlRoot
        /// is given; ReadXml checks for it.
        /// </summary>
        public const string OBJECT_NAME = "TordeniaOseZone"; 
        
        private bool m_useForZonePicking;
        private CollectionWithDispose<TordeniaLinkZoneZoneType> m_zoneTypes;
        
        private const string LINKZONETYPESOBJECT_NAME = "ZoneTypes";

        #region constructor

        public TordeniaOseZone()
        {
            // Created here and never replaced, because ZoneTypes has no setter; callers change its
            // contents, not the instance.
            m_zoneTypes = new CollectionWithDispose<TordeniaLinkZoneZoneType>();
        }

        #endregion
        #region public properties

        [System.ComponentModel.Description("The zone types collection.")]
        [TordeniaLines]
        public CollectionWithDispose<TordeniaLinkZoneZoneType> ZoneTypes
        {
            get { return m_zoneTypes; }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Clearing runs in try and base disposal in finally, so the base is still disposed
                // if disposing a link throws.
                m_zoneTypes.ClearItemsWithDispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [SboColumnDefinition("UseForZonePicking", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool UseForZonePicking
        {
            get { return m_useForZonePicking; }
            set { m_useForZonePicking = value; }
        }

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(System.Xml.XmlReader reader)
        {
            // When the reader is not on a TordeniaOseZone element, nothing is read and the
            // collection keeps its current items.
            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == OBJECT_NAME)
            {
                base.ReadXml(reader);

                // When the element after the base fields is not ZoneTypes, no links are read.
                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == LINKZONETYPESOBJECT_NAME)
                {
                    base.ReadUntilNextElement(reader);

                    // Deserialize consumes each link element, so the loop advances until the
                    // reader reaches something other than a link.
                    while (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "TordeniaLinkZoneZoneType")
                    {
                        TordeniaLinkZoneZoneType newLinkItem = null;

                        XmlSerializer s = new XmlSerializer(typeof(TordeniaLinkZoneZoneType));

                        newLinkItem = (TordeniaLinkZoneZoneType)s.Deserialize(reader);

                        // A link whose ZoneTypeCode is already present is dropped; with two links
                        // coded A, only the first one is kept.
                        if (!IsZoneTypeInZone(newLinkItem.ZoneTypeCode))
                        {
                            this.ZoneTypes.Add(newLinkItem);
                        }
                    }
                }
            }
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            base.WriteXml(writer);

            // This wrapper name must stay equal to the one ReadXml tests, or reading it back skips
            // every link.
            writer.WriteStartElement(LINKZONETYPESOBJECT_NAME);
            foreach (TordeniaLinkZoneZoneType zoneType in this.ZoneTypes)
            {
                XmlSerializer s = new XmlSerializer(typeof(TordeniaLinkZoneZoneType));
                
                s.Serialize(writer, zoneType);
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Linear scan using string ==, an ordinal, case-sensitive test, so codes A and a count as
        /// different zone types.
        /// </summary>
        private bool IsZoneTypeInZone(string zoneTypeCode)
        {
            foreach (var zoneType in this.ZoneTypes)
            {
                if (zoneType.ZoneTypeCode == zoneTypeCode)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
