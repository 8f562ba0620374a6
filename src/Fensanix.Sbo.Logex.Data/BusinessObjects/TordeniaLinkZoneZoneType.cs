/*
 * Represents a TORDENIA_LZZT user table line that ties a zone type code and a locked flag to a
 * zone, and gives it a hand-written XML form. WriteXml emits the base class content and then a
 * ZoneTypeCode element. ReadXml reads the base content first and then expects ZoneTypeCode as the
 * very next element, so the two methods must keep the same order.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;


namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Links zone type to zone.
    /// </summary>
    [SboObjectType("TORDENIA_LZZT")]
    [SboTableDefinition("TORDENIA_LZZT")]
    public class TordeniaLinkZoneZoneType : TordeniaUserTableMasterDataLine, IXmlSerializable
    {
        public const string OBJECT_NAME = "TordeniaLinkZoneZoneType";

        /// <summary>
        /// Shared by ReadXml and WriteXml so that the element name written is the same one read
        /// back.
        /// </summary>
        private const String ZONETYPECODE_NAME = "ZoneTypeCode";

        private string m_zoneTypeCode;
        /// <summary>
        /// Zone type code.
        /// </summary>
        [SboColumnDefinition("ZoneTypeCode", CanBeUpdated = true, CanBeNull = false)]
        public string ZoneTypeCode
        {
            get
            {
                return m_zoneTypeCode;
            }
            set
            {
                m_zoneTypeCode = value;
            }
        }

        private bool m_locked;
        /// <summary>
        /// SboBooleanConvertor converts between the stored column value and the bool property.
        /// </summary>
        [SboColumnDefinition("Locked", CanBeUpdated = true, CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Locked
        {
            get
            {
                return m_locked;
            }
            set
            {
                m_locked = value;
            }
        }

        /// <summary>
        /// Returns Schema
        /// </summary>
        /// <returns></returns>
        public override XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads XML
        /// </summary>
        /// <param name="reader">reader</param>
        public override void ReadXml(XmlReader reader)
        {
            // Nothing is read unless the reader is on an element named OBJECT_NAME, so any other
            // content is left for the caller.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == OBJECT_NAME)
            {
                base.ReadXml(reader);

                // If the element after the base content is not ZoneTypeCode, the field keeps its
                // current value.
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == ZONETYPECODE_NAME)
                {
                    m_zoneTypeCode = reader.ReadElementContentAsString();
                    base.ReadUntilNextElement(reader);
                }
            }
        }

        /// <summary>
        /// Writes XML
        /// </summary>
        /// <param name="writer">writer</param>
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            // A null code is written as an empty element, which ReadXml reads back as an empty
            // string.
            writer.WriteElementString(ZONETYPECODE_NAME, m_zoneTypeCode);
        }
    }
}
