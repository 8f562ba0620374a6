using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// Class for localization keys.
	/// </summary>
	[SboObjectType("TORDENIA_LOKY")]
	[SboTableDefinition("TORDENIA_LOKY")]
	[SboBusinessObject(typeof(TordeniaLocalizationKeyProvider), true)]
	public class TordeniaLocalizationKey : TordeniaDataInternalKey, IXmlSerializable
	{
		/// <summary>
		/// The text key itself. Each TordeniaLocalizationProperty in LocalizationProperties hangs off
		/// this header row.
		/// </summary>
		private string m_localizationKey;
		private string m_applicationTypeCode;
		private const string LOCALIZATIONKEY_NAME = "LocalizationKey";
		private const string APPLICATIONTYPECODE_NAME = "ApplicationTypeCode";
		public const string OBJECT_NAME = "TordeniaLocalizationKey";

		private const string LOCALIZATIONPROPERTIES_NAME = "LocalizationProperties";

		/// <summary>
		/// This collection owns its items. Dispose clears it and disposes every property, which in
		/// turn disposes its values.
		/// </summary>
		private CollectionWithDispose<TordeniaLocalizationProperty> m_localizationProperties;
		
		/// <summary>
		/// Creates an instance of the TordeniaLocalizationKey class.
		/// </summary>
		public TordeniaLocalizationKey() : base()
		{
			// Localization
			m_localizationProperties = new CollectionWithDispose<TordeniaLocalizationProperty>();
		}

		#region Properties (Databases)

		/// <summary>
		/// Gets/sets the localization key.
		/// </summary>
		[SboColumnDefinition("LocKey", CanBeNull = false)]
		public string LocalizationKey
		{
			get
			{
				return m_localizationKey;
			}
			set
			{
				m_localizationKey = value;
			}
		}
		
		/// <summary>
		/// Gets/sets the application type code.
		/// </summary>
		[SboColumnDefinition("AppTypeCode", CanBeNull = false)]
		public string ApplicationTypeCode
		{
			get
			{
				return m_applicationTypeCode;
			}
			set
			{
				m_applicationTypeCode = value;
			}
		}
		
		#endregion
		
		#region Properties (Line Associations)
		
		/// <summary>
		/// Gets the localization properties.
		/// </summary>
		[TordeniaLines()]
		public CollectionWithDispose<TordeniaLocalizationProperty> LocalizationProperties
		{
			get
			{
				return m_localizationProperties;
			}
		}

		#endregion

		/// <summary>
		/// Disposes allocated ressources.
		/// </summary>
		/// <param name="disposing">Flag indicating to dispose managed ressources.</param>
		protected override void Dispose(bool disposing)
		{
			try
			{
				// The items are cleared in try, so that base.Dispose still runs if disposing a
				// child throws.
				m_localizationProperties.ClearItemsWithDispose();
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		#region Methods
		
		/// <summary>
		/// Provides an XML schema.
		/// </summary>
		/// <returns>The XML schema.</returns>
		public override XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads the XML representation.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		public override void ReadXml(XmlReader reader)
		{
			// Nothing is read unless the reader sits on a TordeniaLocalizationKey element; otherwise
			// the object stays unchanged.
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == OBJECT_NAME)
			{
				// The base reads the wrapper tag and the optional Canceled child, and leaves the
				// reader on the next element.
				base.ReadXml(reader);

				// Each child is optional, but they must come in the order LocalizationKey,
				// ApplicationTypeCode, LocalizationProperties. A child out of that order is
				// skipped.
				if (reader.NodeType == XmlNodeType.Element && reader.LocalName == LOCALIZATIONKEY_NAME)
				{
					m_localizationKey = reader.ReadElementContentAsString();
					ReadUntilNextElement(reader);
				}

				if (reader.NodeType == XmlNodeType.Element && reader.LocalName == APPLICATIONTYPECODE_NAME)
				{
					m_applicationTypeCode = reader.ReadElementContentAsString();
					ReadUntilNextElement(reader);
                }
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == LOCALIZATIONPROPERTIES_NAME)
                {
                    // Loops until the closing TordeniaLocalizationKey tag is reached, or EOF. Each
                    // TordeniaLocalizationProperty is deserialized in turn, and any other node is
                    // stepped over.
                    while (!reader.EOF && reader.LocalName != OBJECT_NAME)
                    {
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == TordeniaLocalizationProperty.OBJECT_NAME)
                        {
                            TordeniaLocalizationProperty localizationProperty = null;

                            // xml serialize properties
                            XmlSerializer serializer = new XmlSerializer(typeof(TordeniaLocalizationProperty));
                            // Deserialize consumes the whole property subtree, so the loop goes on
                            // after it. Through the IXmlSerializable interface this ends up in
                            // TordeniaLocalizationProperty.ReadXml.
                            localizationProperty = (TordeniaLocalizationProperty)serializer.Deserialize(reader);

                            this.LocalizationProperties.Add(localizationProperty);
                        }
                        else
                        {
                            reader.Read();
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Writes the XML representation.
		/// </summary>
		/// <param name="writer">The XML writer.</param>
		public override void WriteXml(XmlWriter writer)
		{
            // No start element is written here; the surrounding serializer supplies the
            // TordeniaLocalizationKey wrapper. The properties, by contrast, write their own wrappers.
            base.WriteXml(writer);
			
			writer.WriteElementString(LOCALIZATIONKEY_NAME, m_localizationKey);
			writer.WriteElementString(APPLICATIONTYPECODE_NAME, m_applicationTypeCode);
            
            #region Write Localization Properties

            // The container element is always written, even when there are no properties, so
            // ReadXml finds it in both cases.
            writer.WriteStartElement(LOCALIZATIONPROPERTIES_NAME);
            for (int i = 0; i < LocalizationProperties.Count; i++)
            {
                LocalizationProperties[i].WriteXml(writer);
            }
            writer.WriteEndElement();
            #endregion
		}
		
		#endregion
	}
}
