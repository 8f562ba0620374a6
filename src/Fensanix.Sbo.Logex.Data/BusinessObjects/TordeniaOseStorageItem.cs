/*
 * Holds one item line of a storage location: an item code, minimum, maximum and replenish
 * quantities, and an input location. Each property setter sets IsChanged when the new value
 * differs from the stored one. No setter clears it. ReadXml and WriteXml handle the item code and
 * the three quantities in a fixed order. Numbers are written with the invariant culture, so they
 * read back the same on any machine.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System.Xml.Serialization;
using Fensanix.Sbo.Logex.Shared;
using System.Xml.Schema;
using System.Xml;
using System.ComponentModel;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("TORDENIA_SLIT")]
    public class TordeniaOseStorageItem : TordeniaUserTableMasterDataLine, IXmlSerializable
    {
        public const string OBJECT_NAME = "TordeniaOseStorageItem";

        private const string ITEMCODE_NAME = "ItemCode";
        private const string MINNUMBEROFITEMS_NAME = "MinimumNumberOfItems";
        private const string MAXNUMBEROFITEMS_NAME = "MaximumNumberOfItems";
        private const string NUMBEROFITEMSTOREPLENISH_NAME = "NumberOfItemsToReplenish";

        string m_itemCode;
        double m_minNumberOfItems;
        double m_maxNumberOfItems;
        double m_numberOfItemsToReplenish;

        #region Constructor
        public TordeniaOseStorageItem() : base() { }
        #endregion

        /// <summary>
        /// The code of the item that is assigned to this storage location.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The code of the item that is assigned to this storage location.")]
        [SboColumnDefinitionAttribute("ItemCode")]
        public string ItemCode
        {
            get { return m_itemCode; }
            set
            {
                // The flag is only raised here, never cleared: setting "A" to "B" and then back to
                // "A" leaves IsChanged true.
                if (m_itemCode != value)
                {
                    IsChanged = true;
                }
                m_itemCode = value;
            }
        }

        /// <summary>
        /// The minimum number of items that must be stored for this storage item.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The minimum number of items that must be stored for this storage item.")]
        [SboColumnDefinitionAttribute("MinNumberOfItems")]
        [DisplayName("Min Qty")]
        public double MinimumNumberOfItems
        {
            get { return m_minNumberOfItems; }
            set
            {
                // Doubles are compared exactly, so assigning 5 to a quantity that already holds 5
                // leaves IsChanged as it was.
                if (m_minNumberOfItems != value)
                {
                    IsChanged = true;
                }
                m_minNumberOfItems = value;
            }
        }

        /// <summary>
        /// The maximum number of items that can be stored for this storage item.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The maximum number of items that can be stored for this storage item.")]
        [SboColumnDefinitionAttribute("MaxNumberOfItems")]
        [DisplayName("Max Qty")]
        public double MaximumNumberOfItems
        {
            get { return m_maxNumberOfItems; }
            set
            {
                if (m_maxNumberOfItems != value)
                {
                    IsChanged = true;
                }
                m_maxNumberOfItems = value;
            }
        }

        /// <summary>
        /// The number of items to be replenished for this storage item.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The number of items to be replenished for this storage item.")]
        [SboColumnDefinitionAttribute("NumberOfItemsToReplenish")]
        [DisplayName("Qty to replenish")]
        public double NumberOfItemsToReplenish
        {
            get { return m_numberOfItemsToReplenish; }
            set
            {
                if (m_numberOfItemsToReplenish != value)
                {
                    IsChanged = true;
                }
                m_numberOfItemsToReplenish = value;
            }
        }

        /// <summary>
        /// Raised by the other property setters; this class's ReadXml and WriteXml neither read nor
        /// write it.
        /// </summary>
        [SboColumnDefinitionAttribute("IsChanged", FieldFunctionType = TordeniaFieldFunctionType.IsChanged)]
        public bool IsChanged { get; set; }

        /// <summary>
        /// InputLocation is not part of this class's XML, so reading a line through ReadXml leaves
        /// it as it was, null for a new line.
        /// </summary>
        string m_inputLocation;
        /// <summary>
        /// The code of the location that is assigned to this replenishment item.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("The code of the location that is assigned to this replenishment item.")]
        [SboColumnDefinitionAttribute("InputLocation")]
        public string InputLocation
        {
            get { return m_inputLocation; }
            set
            {
                if (m_inputLocation != value)
                {
                    IsChanged = true;
                }
                m_inputLocation = value;
            }
        }

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            // Nothing is read unless the content starts at a TordeniaOseStorageItem element. Each
            // field element is then optional but must follow the order ItemCode,
            // MinimumNumberOfItems, MaximumNumberOfItems, NumberOfItemsToReplenish, the same order
            // WriteXml uses.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == OBJECT_NAME)
            {
                base.ReadXml(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == ITEMCODE_NAME)
                {
                    // Assigning the field instead of the ItemCode property bypasses the change
                    // check, so a freshly loaded line does not report IsChanged.
                    m_itemCode = reader.ReadElementContentAsString();
                    base.ReadUntilNextElement(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == MINNUMBEROFITEMS_NAME)
                {
                    m_minNumberOfItems = Convert.ToDouble(reader.ReadElementContentAsString(), CultureInfo.InvariantCulture);
                    base.ReadUntilNextElement(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == MAXNUMBEROFITEMS_NAME)
                {
                    m_maxNumberOfItems = Convert.ToDouble(reader.ReadElementContentAsString(), CultureInfo.InvariantCulture);
                    base.ReadUntilNextElement(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == NUMBEROFITEMSTOREPLENISH_NAME)
                {
                    m_numberOfItemsToReplenish = Convert.ToDouble(reader.ReadElementContentAsString(), CultureInfo.InvariantCulture);
                    base.ReadUntilNextElement(reader);
                }
            }
        }
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            writer.WriteElementString(ITEMCODE_NAME, m_itemCode);
            // Invariant formatting writes 2.5 as "2.5" rather than a culture form such as "2,5",
            // matching the invariant parse in ReadXml.
            writer.WriteElementString(MINNUMBEROFITEMS_NAME, m_minNumberOfItems.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString(MAXNUMBEROFITEMS_NAME, m_maxNumberOfItems.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString(NUMBEROFITEMSTOREPLENISH_NAME, m_numberOfItemsToReplenish.ToString(CultureInfo.InvariantCulture));
        }
    }
}
