/*
 * Stores a dock as a storage location with two independent bool flags, each mapped to a
 * non-nullable column through SboBooleanConvertor. ReadXml and WriteXml extend the storage
 * location base's XML form: base content first, then IsLoadingDock and then IsUnloadingDock. Each
 * flag is written with bool.ToString() and read back as true only for "1" or any casing of "true".
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Dock record in TORDENIA_OSDO. It inherits its storage location fields from
	/// TordeniaOseStorageLocationBase. A dock may be flagged for loading, unloading, both or neither.
	/// </summary>
	[SboObjectType("TORDENIA_OSDO")]
	[SboTableDefinition("TORDENIA_OSDO")]
	[SboBusinessObject(typeof(TordeniaOseDockProvider), true)]
	public class TordeniaOseDock : TordeniaOseStorageLocationBase, IXmlSerializable
	{
		private bool m_isLoadingDock;
		private bool m_isUnloadingDock;
		/// <summary>
		/// Root element name that ReadXml requires. WriteXml leaves writing this root element to
		/// its caller.
		/// </summary>
		public const string OBJECT_NAME = "TordeniaOseDock";
		private const string ISLOADINGDOCK_NAME = "IsLoadingDock";
		private const string ISUNLOADINGDOCK_NAME = "IsUnloadingDock";

		[SboColumnDefinition("IsLoadingDock", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool IsLoadingDock
		{
			get
			{
				return m_isLoadingDock;
			}
			set
			{
				m_isLoadingDock = value;
			}
		}

		[SboColumnDefinition("IsUnloadingDock", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool IsUnloadingDock
		{
			get
			{
				return m_isUnloadingDock;
			}
			set
			{
				m_isUnloadingDock = value;
			}
		}

		public override XmlSchema GetSchema()
		{
			return null;
		}

		public override void ReadXml(XmlReader reader)
		{
			// A root other than TordeniaOseDock leaves the reader and both flags untouched.
			if (reader.MoveToContent() != System.Xml.XmlNodeType.Element || reader.LocalName != OBJECT_NAME)
			{
				return;
			}

			base.ReadXml(reader);

			if (reader.NodeType == System.Xml.XmlNodeType.Element && (reader.LocalName == ISLOADINGDOCK_NAME))
			{
				string isLoadingDock = reader.ReadElementContentAsString();
				// An empty element reads as "" and so sets the flag to false rather than keeping
				// its prior value.
				m_isLoadingDock = isLoadingDock == "1" || isLoadingDock.ToLower() == "true";
				ReadUntilNextElement(reader);
			}

			// Checked after IsLoadingDock, so if IsUnloadingDock came first it would be read here
			// and a later IsLoadingDock would never be read.
			if (reader.NodeType == System.Xml.XmlNodeType.Element && (reader.LocalName == ISUNLOADINGDOCK_NAME))
			{
				string isUnloadingDock = reader.ReadElementContentAsString();
				m_isUnloadingDock = isUnloadingDock == "1" || isUnloadingDock.ToLower() == "true";
				ReadUntilNextElement(reader);
			}
		}

		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);

			writer.WriteElementString(ISLOADINGDOCK_NAME, m_isLoadingDock.ToString());
			writer.WriteElementString(ISUNLOADINGDOCK_NAME, m_isUnloadingDock.ToString());
		}

	}
}
