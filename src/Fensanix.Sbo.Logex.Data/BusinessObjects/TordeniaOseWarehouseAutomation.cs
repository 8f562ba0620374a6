/*
 * Represents a warehouse automation storage location (table TORDENIA_OSWA) with input,
 * input-with-box and output location codes, a replenishment flag, and an owned collection of
 * storage items. Besides the column mapping it implements IXmlSerializable. WriteXml writes the
 * base fields, then the three codes and the flag, then a WAItems wrapper holding one
 * TordeniaOseStorageItem element per item, and ReadXml reads them back in that same order. Items
 * read from XML are merged by item code into the existing collection. Dispose clears and disposes
 * the items before the base class disposes.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    ///     TORDENIA_OSWA
    ///     object warehouse automation
    /// </summary>
    [SboObjectType("TORDENIA_OSWA")]
    [SboTableDefinition("TORDENIA_OSWA")]
    [SboBusinessObject(typeof(TordeniaOseWarehouseAutomationProvider), logHistoryAllowed: true)]
    public class TordeniaOseWarehouseAutomation : TordeniaOseStorageLocationBase, IXmlSerializable
    {
        #region Fields
        /// <summary>
        /// Created in the constructor and never replaced, because Items has no setter, so callers
        /// never see it null. Its items are disposed together with this object.
        /// </summary>
        private CollectionWithDispose<TordeniaOseStorageItem> m_items;
        private bool m_canBeReplenished;
        private string m_inputLocationCode;
        private string m_inputWithBoxLocationCode;
        private string m_outputLocationCode;
        #endregion


        #region Constructors
        public TordeniaOseWarehouseAutomation()
        {
            m_items = new CollectionWithDispose<TordeniaOseStorageItem>();
        }
        #endregion

        #region Public Properties
        [Description("Indicates whether this bin can be replenished.")]
        [SboColumnDefinition("CanBeReplenished", CanBeNull = false,
                             SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool CanBeReplenished
        {
            get { return m_canBeReplenished; }
            set { m_canBeReplenished = value; }
        }

        [Description("Defines the input location")]
        [SboColumnDefinition("InputLocationCode", CanBeNull = true)]
        public string InputLocationCode
        {
            get { return m_inputLocationCode; }
            set { m_inputLocationCode = value; }
        }

        [Description("Defines the input location with box location.")]
        [SboColumnDefinition("InputWithBoxLocationCode", CanBeNull = true)]
        public string InputWithBoxLocationCode
        {
            get { return m_inputWithBoxLocationCode; }
            set { m_inputWithBoxLocationCode = value; }
        }

        [Description("Defines the output location")]
        [SboColumnDefinition("OutputLocationCode", CanBeNull = true)]
        public string OutputLocationCode
        {
            get { return m_outputLocationCode; }
            set { m_outputLocationCode = value; }
        }

        /// <summary>
        /// Callers add or remove items on the returned collection but cannot assign a new one.
        /// </summary>
        [Description("The warehouse automation items collection.")]
        [TordeniaLinesAttribute()]
        public CollectionWithDispose<TordeniaOseStorageItem> Items
        {
            get { return m_items; }
        }

        #endregion 

        #region Protected Methods
        /// <summary>
        /// Clearing runs in try and base.Dispose in finally, so the base class is still disposed if
        /// disposing an item throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                m_items.ClearItemsWithDispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion


        #region IXmlSerializable methods

        /// <summary>
        /// Returning null is the usual IXmlSerializable answer, and no schema is offered.
        /// </summary>
        public override XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Does nothing unless the first content element is named OBJECT_NAME. After base.ReadXml,
        /// the optional elements are checked one by one in the order WriteXml writes them, so an
        /// element out of that order is not matched by any later check. The collection is not
        /// cleared first, so reading into an object that already has items updates or extends them.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == OBJECT_NAME)
            {
                base.ReadXml(reader);
                if(reader.NodeType == XmlNodeType.Element)
                {

                    if (reader.LocalName == INPUTLOCATIONCODE_NAME)
                    {
                        m_inputLocationCode = reader.ReadElementContentAsString();
                        ReadUntilNextElement(reader);
                    }

                    if (reader.LocalName == INPUTWITHBOXLOCATIONCODE_NAME)
                    {
                        m_inputWithBoxLocationCode = reader.ReadElementContentAsString();
                        ReadUntilNextElement(reader);
                    }

                    if (reader.LocalName == OUTPUTLOCATIONCODE_NAME)
                    {
                        m_outputLocationCode = reader.ReadElementContentAsString();
                        ReadUntilNextElement(reader);
                    }

                    if (reader.NodeType == XmlNodeType.Element && reader.LocalName == CANBEREPLENISHED_NAME)
                    {
                        // Accepts "1" or any casing of "true". WriteXml writes bool.ToString(),
                        // for example "True", which lowers to "true" and reads back as true.
                        // "False" or any other text gives false.
                        string s = reader.ReadElementContentAsString();
                        m_canBeReplenished = s == "1" || s.ToLower() == "true";
                        ReadUntilNextElement(reader);
                    }

                    if (reader.NodeType == XmlNodeType.Element && reader.LocalName == ITEMSOBJECT_NAME)
                    {
                        // Read steps into the WAItems element. The loop then runs while the
                        // current node is a TordeniaOseStorageItem element, so an empty wrapper
                        // yields no items.
                        reader.Read();
                        ReadUntilNextElement(reader);
                        while (reader.NodeType == XmlNodeType.Element && reader.LocalName == nameof(TordeniaOseStorageItem))
                        {
                            TordeniaOseStorageItem item = null;
                            XmlSerializer ser = new XmlSerializer(typeof(TordeniaOseStorageItem));
                            item = (TordeniaOseStorageItem)ser.Deserialize(reader);
                            // MoveToContent skips whitespace between items, so the loop condition
                            // sees the next element or the wrapper's end.
                            reader.MoveToContent();
                            // Duplicate item codes are merged: if Items already holds that code,
                            // only its minimum, maximum and replenish counts are overwritten. For
                            // example, two entries for code A with maximum 5 and then 8 leave one
                            // item A with maximum 8.
                            TordeniaOseStorageItem wai = GetWAItemInWA(item.ItemCode);
                            if (wai == null)
                            {
                                Items.Add(item);
                            }
                            else
                            {
                                wai.MinimumNumberOfItems = item.MinimumNumberOfItems;
                                wai.MaximumNumberOfItems = item.MaximumNumberOfItems;
                                wai.NumberOfItemsToReplenish = item.NumberOfItemsToReplenish;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear search that returns the first item whose ItemCode equals the given code, using
        /// case-sensitive ordinal string comparison, or null when none matches.
        /// </summary>
        private TordeniaOseStorageItem GetWAItemInWA(string itemCode)
        {
            foreach (TordeniaOseStorageItem item in Items)
            {
                if (item.ItemCode == itemCode)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes elements in the exact order that ReadXml checks them, so changing the order here
        /// breaks reading.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            writer.WriteElementString(INPUTLOCATIONCODE_NAME, m_inputLocationCode);
            writer.WriteElementString(INPUTWITHBOXLOCATIONCODE_NAME, m_inputWithBoxLocationCode);
            writer.WriteElementString(OUTPUTLOCATIONCODE_NAME, m_outputLocationCode);
            writer.WriteElementString(CANBEREPLENISHED_NAME, m_canBeReplenished.ToString());
            // All items go inside one WAItems element, which WriteEndElement closes after the
            // loop.
            writer.WriteStartElement(ITEMSOBJECT_NAME);
            foreach (var item in Items)
            {
                // A new serializer per item; each item is written as its own
                // TordeniaOseStorageItem element, the name the read loop matches.
                XmlSerializer ser = new XmlSerializer(typeof(TordeniaOseStorageItem));
                ser.Serialize(writer, item);
            }
            writer.WriteEndElement();
        }

        #endregion

        #region Constants
        /// <summary>
        /// Public and built with nameof, so renaming the class changes the root element name that
        /// ReadXml requires.
        /// </summary>
        public const String OBJECT_NAME = nameof(TordeniaOseWarehouseAutomation);
        private const String INPUTLOCATIONCODE_NAME = "InputLocationCode";
        private const String INPUTWITHBOXLOCATIONCODE_NAME = "InputWithBoxLocationCode";
        private const String OUTPUTLOCATIONCODE_NAME = "OutputLocationCode";
        private const String CANBEREPLENISHED_NAME = "CanBeReplenished";
        /// <summary>
        /// The wrapper element is WAItems, not the property name Items.
        /// </summary>
        private const String ITEMSOBJECT_NAME = "WAItems";
        #endregion
    }
}
