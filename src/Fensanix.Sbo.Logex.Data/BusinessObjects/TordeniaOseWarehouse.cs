/*
 * Maps one warehouse's settings to columns, with SboWarehouseCode declared non-nullable and the
 * storage location codes optional, and gives it an IXmlSerializable form. WriteXml emits the base
 * content and then the warehouse code and two storage location codes. ReadXml checks for those
 * elements in the same order and turns an empty storage location code back into null. The
 * lost-and-found code and UseLocationSuggestions exist only as columns, so XML reading leaves them
 * as they were.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

using Fensanix.Sbo.Logex.Data.Attributes;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Per-warehouse record in TORDENIA_OSWH, keyed by warehouse code. It holds the special storage
	/// locations used for logistic carriers, returnable items and lost-and-found.
	/// </summary>
	[SboObjectType("TORDENIA_OSWH")]
	[SboTableDefinition("TORDENIA_OSWH")]
	[SboBusinessObject(typeof(TordeniaOseWarehouseProvider), true)]
	[TordeniaOse(false, true, false)]
	public class TordeniaOseWarehouse : TordeniaOseBase, IXmlSerializable
	{
		private string m_sboWarehouseCode;
		private string m_storageLocationCodeLogisticCarriers;
		private string m_storageLocationCodeReturnableItem;
		private string m_storageLocationCodeLostAndFound;
		public const string OBJECT_NAME = "TordeniaOseWarehouse";
		private const string SBOWAREHOUSECODE_NAME = "SBOWarehouseCode";
		private const string STORAGELOCATIONCODELOGISTICCARRIERS_NAME = "StorageLocationCodeLogisticCarriers";
		/// <summary>
		/// The element name ends in "Items" while the property is
		/// StorageLocationCodeReturnableItem. Both XML methods use this constant, so they stay
		/// consistent with each other.
		/// </summary>
		private const string STORAGELOCATIONCODERETURNABLEITEMS_NAME = "StorageLocationCodeReturnableItems";

		[SboColumnDefinition("SboWhsCode", CanBeNull = false)]
		public string SboWarehouseCode
		{
			get
			{
				return m_sboWarehouseCode;
			}
			set
			{
				m_sboWarehouseCode = value;
			}
		}

		[SboColumnDefinition("StorLocLogCar")]
		public string StorageLocationCodeLogisticCarriers
		{
			get { return m_storageLocationCodeLogisticCarriers; }
			set { m_storageLocationCodeLogisticCarriers = value; }
		}

		[SboColumnDefinition("StorLocRetItem")]
		public string StorageLocationCodeReturnableItem
		{
			get { return m_storageLocationCodeReturnableItem; }
			set { m_storageLocationCodeReturnableItem = value; }
		}

		[SboColumnDefinition("StorLocLostAndFound")]
		public string StorageLocationCodeLostAndFound
		{
			get { return m_storageLocationCodeLostAndFound; }
			set { m_storageLocationCodeLostAndFound = value; }
		}

		[SboColumnDefinition("UseLocationSuggestions", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool UseLocationSuggestions { get; set; }

		public override XmlSchema GetSchema()
		{
			return null;
		}

		public override void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() != System.Xml.XmlNodeType.Element || reader.LocalName != OBJECT_NAME)
			{
				return;
			}

			base.ReadXml(reader);

			if (reader.NodeType == System.Xml.XmlNodeType.Element && (reader.LocalName == SBOWAREHOUSECODE_NAME))
			{
				// Unlike the two codes below, an empty warehouse code stays an empty string
				// instead of becoming null.
				m_sboWarehouseCode = reader.ReadElementContentAsString();
				ReadUntilNextElement(reader);
			}

			if (reader.NodeType == System.Xml.XmlNodeType.Element && (reader.LocalName == STORAGELOCATIONCODELOGISTICCARRIERS_NAME))
			{
				string storageLocationCodeLogisticCarriersString = reader.ReadElementContentAsString();
				// Mapping "" to null undoes what WriteXml does to a null code, which it writes as
				// an empty element. A warehouse without this code therefore reads back null rather
				// than "".
				m_storageLocationCodeLogisticCarriers = string.IsNullOrEmpty(storageLocationCodeLogisticCarriersString) ? null : storageLocationCodeLogisticCarriersString;
				ReadUntilNextElement(reader);
			}

			if (reader.NodeType == System.Xml.XmlNodeType.Element && (reader.LocalName == STORAGELOCATIONCODERETURNABLEITEMS_NAME))
			{
				string storageLocationCodeReturnableItemString = reader.ReadElementContentAsString();
				m_storageLocationCodeReturnableItem = string.IsNullOrEmpty(storageLocationCodeReturnableItemString) ? null : storageLocationCodeReturnableItemString;
				ReadUntilNextElement(reader);
			}
		}

		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);

			// Written in the order ReadXml checks. A null warehouse code is written as an empty
			// element and read back as "", because ReadXml does not map this one to null.
			writer.WriteElementString(SBOWAREHOUSECODE_NAME, m_sboWarehouseCode);
			writer.WriteElementString(STORAGELOCATIONCODELOGISTICCARRIERS_NAME, m_storageLocationCodeLogisticCarriers);
			writer.WriteElementString(STORAGELOCATIONCODERETURNABLEITEMS_NAME, m_storageLocationCodeReturnableItem);
		}
	}
}
