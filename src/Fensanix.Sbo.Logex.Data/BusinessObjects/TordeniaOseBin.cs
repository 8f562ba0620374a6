/*
 * Holds a bin: two flags stored in this class and a collection of storage item lines, on top of
 * the location data of its base class. ReadXml reads the base content, then the optional elements
 * IsPickLocation, Sequence, IsFixedItem, CanBeReplenished and BinItems in that fixed order. It
 * merges each deserialized TordeniaOseStorageItem into Items by ItemCode. WriteXml writes the same
 * elements in the same order. The item collection is created in the constructor, and its items are
 * disposed before the base class is disposed.
 */
using System;

using System.ComponentModel;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Shared;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Data shell class for logex bin
    /// </summary>
    [SboObjectTypeAttribute("TORDENIA_OSBI")]
    [SboTableDefinitionAttribute("TORDENIA_OSBI")]
    [SboBusinessObjectAttribute(typeof(TordeniaOseBinProvider), true)]
    public class TordeniaOseBin : TordeniaOseStorageLocationBase, IXmlSerializable
    {
        #region Constructor

        public TordeniaOseBin()
            : base()
        {
            // Created here so Items is never null for reads, writes, lookups or disposal.
            this.m_items = new CollectionWithDispose<TordeniaOseStorageItem>();
        }

        #endregion
        public const string OBJECT_NAME = "TordeniaOseBin";

        private const string ISFIXEDITEM_NAME = "IsFixedItem";
        private const string CANBEREPLENISHED_NAME = "CanBeReplenished";
        private const string BINITEMSOBJECT_NAME = "BinItems";
        private const string ISPICKLOCATION_NAME = "IsPickLocation";
        private const string SEQUENCE_NAME = "Sequence";

        private CollectionWithDispose<TordeniaOseStorageItem> m_items;

        private bool m_isFixed;
        private bool m_canBeReplenished;

        /// <summary>
        /// Indicates whether this bin stores only pre-defined items or randomly selected items.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Indicates whether this bin stores only pre-defined items or randomly selected items.")]
        [SboColumnDefinitionAttribute("IsFixedItem", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsFixedItem
        {
            get { return m_isFixed; }
            set { m_isFixed = value; }

        }

        /// <summary>
        /// Indicates whether this bin can be replenished.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Indicates whether this bin can be replenished.")]
        [SboColumnDefinitionAttribute("CanBeReplenished", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool CanBeReplenished
        {
            get { return m_canBeReplenished; }
            set { m_canBeReplenished = value; }
        }

        /// <summary>
        /// The bin items collection.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The bin items collection.")]
        [TordeniaLinesAttribute]
        public CollectionWithDispose<TordeniaOseStorageItem> Items
        {
            get { return m_items; }
        }

        #region Disposing

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Clearing with disposal releases every storage item line; the finally block still
                // disposes the base class if this throws.
                m_items.ClearItemsWithDispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        public override XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Nothing is read unless the reader's content starts at a TordeniaOseBin element; any other
        /// content leaves the object unchanged.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            // Each following block tests the current node by name, so elements are only read when
            // they come in the order WriteXml writes them. For example, an IsFixedItem element
            // placed before Sequence is read, but a Sequence element after it is then skipped.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == OBJECT_NAME)
            {
                base.ReadXml(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == ISPICKLOCATION_NAME)
                {
                    string isDefaultReceptionTemp = reader.ReadElementContentAsString();
                    // Accepts "1" or any casing of "true". WriteXml writes bool.ToString(), so
                    // "True" lowercases to "true" and reads back as true, while any other text
                    // gives false.
                    IsPickLocation = isDefaultReceptionTemp == "1" || isDefaultReceptionTemp.ToLower() == "true";

                    base.ReadUntilNextElement(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == SEQUENCE_NAME)
                {
                    string sequenceTemp = reader.ReadElementContentAsString();

                    // An empty Sequence element leaves the current Sequence unchanged; non-numeric
                    // text makes Convert.ToInt32 throw.
                    if (!string.IsNullOrEmpty(sequenceTemp))
                    {
                        Sequence = Convert.ToInt32(sequenceTemp);
                    }
                    base.ReadUntilNextElement(reader);

                }

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == ISFIXEDITEM_NAME)
                {
                    string isFixed = reader.ReadElementContentAsString();
                    m_isFixed = isFixed == "1" || isFixed.ToLower() == "true";

                    base.ReadUntilNextElement(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == CANBEREPLENISHED_NAME)
                {
                    string canBeRreplenished = reader.ReadElementContentAsString();
                    m_canBeReplenished = canBeRreplenished == "1" || canBeRreplenished.ToLower() == "true";

                    base.ReadUntilNextElement(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == BINITEMSOBJECT_NAME)
                {
                    // Read moves off the BinItems start tag onto its content before the item loop
                    // tests for item elements.
                    reader.Read();
                    base.ReadUntilNextElement(reader);

                    // The loop ends at the first node that is not a TordeniaOseStorageItem element.
                    while (reader.NodeType == XmlNodeType.Element && reader.LocalName == "TordeniaOseStorageItem")
                    {
                        TordeniaOseStorageItem binItem = null;

                        XmlSerializer oSer = new XmlSerializer(typeof(TordeniaOseStorageItem));
                        // XmlSerializer hands the element to TordeniaOseStorageItem.ReadXml, since
                        // that type implements IXmlSerializable.
                        binItem = (TordeniaOseStorageItem)oSer.Deserialize(reader);

                        // Items are merged by ItemCode: for a duplicate code only the three
                        // quantities are copied onto the existing line, through its setters, which
                        // set IsChanged when a value differs. For example, a bin holding item A
                        // with maximum 10 that reads A with maximum 12 keeps one A line, now with
                        // maximum 12 and IsChanged true.
                        TordeniaOseStorageItem existingBinItem = this.GetBinItemInBin(binItem.ItemCode);

                        if (existingBinItem == null)
                        {
                            m_items.Add(binItem);
                        }
                        else
                        {
                            existingBinItem.MinimumNumberOfItems = binItem.MinimumNumberOfItems;
                            existingBinItem.MaximumNumberOfItems = binItem.MaximumNumberOfItems;
                            existingBinItem.NumberOfItemsToReplenish = binItem.NumberOfItemsToReplenish;
                        }
                    }
                }
            }
        }
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            writer.WriteElementString(ISPICKLOCATION_NAME, IsPickLocation.ToString());
            writer.WriteElementString(SEQUENCE_NAME, Sequence.ToString());
            writer.WriteElementString(ISFIXEDITEM_NAME, m_isFixed.ToString());
            writer.WriteElementString(CANBEREPLENISHED_NAME, m_canBeReplenished.ToString());

            writer.WriteStartElement(BINITEMSOBJECT_NAME);
            // A new serializer is built for each item; each item writes its own
            // TordeniaOseStorageItem element, the element name the read loop tests for.
            foreach (TordeniaOseStorageItem item in Items)
            {
                XmlSerializer oSer = new XmlSerializer(typeof(TordeniaOseStorageItem));
                oSer.Serialize(writer, item);
            }
            writer.WriteEndElement();
        }

        private TordeniaOseStorageItem GetBinItemInBin(string itemCode)
        {
            // Linear scan that returns the first line whose ItemCode equals the given code by
            // ordinal comparison, or null when none matches; a null code matches a line with a
            // null ItemCode.
            foreach (TordeniaOseStorageItem item in this.Items)
            {
                if (item.ItemCode == itemCode)
                {
                    return item;
                }
            }

            return null;
        }
    }
}
