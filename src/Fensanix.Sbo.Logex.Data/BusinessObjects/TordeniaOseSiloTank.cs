using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Represents a silotank storage location in tordenia omni scanning.
    /// </summary>
    [SboObjectType("TORDENIA_OSST")]
    [SboTableDefinition("TORDENIA_OSST")]
    [SboBusinessObject(typeof(TordeniaOseSiloTankProvider), true)]
    public class TordeniaOseSiloTank : TordeniaOseStorageLocationBase, IXmlSerializable
    {
        #region Public properties

        /// <summary>
        /// The business object name.
        /// </summary>
        public const String OBJECT_NAME = "TordeniaOseSiloTank";

        /// <summary>
        /// Specifies whether this is a fixed or 'random' silotank.
        /// </summary>
        [Description("Indicates whether this silotank stores only pre-defined items or randomly selected items.")]
        [SboColumnDefinition("IsFixedItem", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public Boolean IsFixedItem
        {
            get
            {
                return m_isFixed;
            }
            set
            {
                m_isFixed = value;
            }
        }

        /// <summary>
        /// Specifies the consumption algorithm for this silotank
        /// </summary>
        [Description("Defines the consummation algorithm")]
        [SboColumnDefinition("ConsummationAlgorithm", CanBeNull = false)]
        public String ConsummationAlgorithm
        {
            get
            {
                return m_consumptionAlgorithm;
            }
            set
            {
                m_consumptionAlgorithm = value;
            }
        }

        /// <summary>
        /// Silo tank items.
        /// </summary>
        [Description("The silo tank items collection.")]
        [TordeniaLines]
        public CollectionWithDispose<TordeniaOseStorageItem> Items
        {
            get
            {
                return m_items;
            }
        }
        #endregion Public properties

        #region Private fields

        /// <summary>
        /// Silo tank items.
        /// </summary>
        private CollectionWithDispose<TordeniaOseStorageItem> m_items;

        /// <summary>
        /// Whether there are fixed or random silo tank items in this silo tank.
        /// </summary>
        private Boolean m_isFixed;

        private const String ISFIXEDITEM_NAME = "IsFixedItem";
        private const String SILOTANKITEMSOBJECT_NAME = "SiloTankItems";
        private const String ISPICKLOCATION_NAME = "IsPickLocation";
        private const String SEQUENCE_NAME = "Sequence";
        private String m_consumptionAlgorithm;

        #endregion Private fields

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TordeniaOseSiloTank()
            : base()
        {
            // Created here so Items, Dispose and ReadXml never see a null collection.
            m_items = new CollectionWithDispose<TordeniaOseStorageItem>();
        }
        #endregion Constructors

        #region Protected methods

        /// <summary>
        /// Also disposes the TordeniaOseSiloTankItem collection.
        /// </summary>
        /// <param name="disposing">True if managed objects should also be disposed.</param>
        protected override void Dispose(Boolean disposing)
        {
            try
            {
                // Items are disposed before the base class in a finally, so a failure clearing
                // them still lets the base dispose run.
                m_items.ClearItemsWithDispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion Protected methods

        #region IXmlSerializable Members

        /// <summary>
        /// This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should return 
        /// null (Nothing in Visual Basic) from this method, and instead, if specifying a custom schema is required, apply 
        /// the XmlSchemaProviderAttribute to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema"/> that describes the XML representation of the object
        /// that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/>
        /// method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.
        /// </returns>
        public override XmlSchema GetSchema()
        {
            // Returning null is what the IXmlSerializable contract asks for.
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> stream from which the object is deserialized.</param>
        public override void ReadXml(XmlReader reader)
        {
            // Nothing is read unless the reader sits on a TordeniaOseSiloTank element; any other
            // element leaves the object unchanged.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == OBJECT_NAME)
            {
                base.ReadXml(reader);

                // The optional elements are checked in the order WriteXml writes them:
                // IsPickLocation, Sequence, IsFixedItem, SiloTankItems. A reordered element is
                // skipped.
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == ISPICKLOCATION_NAME)
                {
                    String isPickLocation = reader.ReadElementContentAsString();
                    // Accepts "1" or any case of "true"; WriteXml writes bool.ToString(), e.g.
                    // "True", which lower-cases to "true".
                    base.IsPickLocation = isPickLocation == "1" || isPickLocation.ToLower() == "true";
                    base.ReadUntilNextElement(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == SEQUENCE_NAME)
                {
                    String sequence = reader.ReadElementContentAsString();
                    // An empty Sequence element keeps the current value; non-numeric text makes
                    // Convert.ToInt32 throw.
                    if (!String.IsNullOrEmpty(sequence))
                    {
                        base.Sequence = Convert.ToInt32(sequence);
                    }
                    base.ReadUntilNextElement(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == ISFIXEDITEM_NAME)
                {
                    String isFixed = reader.ReadElementContentAsString();
                    m_isFixed = isFixed == "1" || isFixed.ToLower() == "true";
                    base.ReadUntilNextElement(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == SILOTANKITEMSOBJECT_NAME)
                {
                    // Steps past the SiloTankItems start tag so the loop starts at the first
                    // TordeniaOseStorageItem child.
                    reader.Read();
                    base.ReadUntilNextElement(reader);

                    // Stops at the first node that is not a TordeniaOseStorageItem element, such as the
                    // closing SiloTankItems tag.
                    while (reader.NodeType == XmlNodeType.Element && reader.LocalName == "TordeniaOseStorageItem")
                    {
                        TordeniaOseStorageItem item = null;
                        XmlSerializer serializer = new XmlSerializer(typeof(TordeniaOseStorageItem));

                        item = (TordeniaOseStorageItem)serializer.Deserialize(reader);

                        // Items are matched by ItemCode, so a duplicate code updates the existing
                        // entry instead of adding a second.
                        var existing = GetSiloTankItemInSiloTank(item.ItemCode);
                        if (existing == null)
                        {
                            m_items.Add(item);
                        }
                        else
                        {
                            // Only the minimum and maximum counts are merged; other fields of the
                            // duplicate item are dropped.
                            existing.MinimumNumberOfItems = item.MinimumNumberOfItems;
                            existing.MaximumNumberOfItems = item.MaximumNumberOfItems;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            // Written as "True"/"False", which ReadXml accepts through its case-insensitive
            // comparison.
            writer.WriteElementString(ISPICKLOCATION_NAME, base.IsPickLocation.ToString());
            writer.WriteElementString(SEQUENCE_NAME, base.Sequence.ToString());
            writer.WriteElementString(ISFIXEDITEM_NAME, m_isFixed.ToString());

            writer.WriteStartElement(SILOTANKITEMSOBJECT_NAME);
            {
                foreach (TordeniaOseStorageItem item in Items)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(TordeniaOseStorageItem));
                    serializer.Serialize(writer, item);
                }
            }

            // Closes SiloTankItems; an empty tank still writes the wrapper element, which ReadXml
            // expects.
            writer.WriteEndElement();
        }
        #endregion IXmlSerializable Members

        #region Private methods

        /// <summary>
        /// Returns specified silo tank item.
        /// </summary>
        /// <param name="itemCode">Item code.</param>
        /// <returns>Silo tank item or null if not defined.</returns>
        private TordeniaOseStorageItem GetSiloTankItemInSiloTank(String itemCode)
        {
            foreach (TordeniaOseStorageItem item in Items)
            {
                // Ordinal, case-sensitive comparison; returns the first match only.
                if (item.ItemCode == itemCode)
                {
                    return item;
                }
            }

            return null;
        }
        #endregion Private methods
    }
}
