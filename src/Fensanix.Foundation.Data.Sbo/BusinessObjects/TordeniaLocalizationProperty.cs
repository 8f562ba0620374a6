using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// Description of TordeniaLocalization.
	/// </summary>
	[SboTableDefinition("TORDENIA_LOPR")]
	public class TordeniaLocalizationProperty : TordeniaDataLineInternalKey,
		IXmlSerializable
	{
		/// <summary>
		/// The code of the extension that owns this property. The column cannot be updated after
		/// insert.
		/// </summary>
		private string m_extensionCode;
		private string m_localizationProperty;
		/// <summary>
		/// This collection owns its values, and Dispose clears and disposes them.
		/// </summary>
		private CollectionWithDispose<TordeniaLocalizationValue> m_localizationValues;
		
        private const string EXTENSIONCODE_NAME = "ExtensionCode";
        private const string LOCALIZATIONPROPERTY_NAME = "LocalizationProperty";        
        private const string LOCALIZATIONVALUES_NAME = "LocalizationValues";
        public const string OBJECT_NAME = "TordeniaLocalizationProperty";

		/// <summary>
		/// Creates an instance of the TordeniaLocalizationProperty class.
		/// </summary>
		public TordeniaLocalizationProperty() : base()
		{
			m_localizationValues = new CollectionWithDispose<TordeniaLocalizationValue>();
        }
		
		#region Properties

		/// <summary>
		/// Gets/sets the localization property.
		/// </summary>
		[SboColumnDefinition("Property", CanBeNull = false)]
		public string LocalizationProperty
		{
			get
			{
				return m_localizationProperty;
			}
			set
			{
				m_localizationProperty = value;
			}
		}
		
		/// <summary>
		/// Gets/sets the extension code.
		/// </summary>
		[SboColumnDefinition("ExtensionCode", CanBeNull = false, CanBeUpdated = false)]
		public string ExtensionCode
		{
			get
			{
				return m_extensionCode;
			}
			set
			{
				m_extensionCode = value;
			}
		}
		
		/// <summary>
		/// Gets the localization values.
		/// </summary>
		[TordeniaLines()]
		public CollectionWithDispose<TordeniaLocalizationValue> LocalizationValues
		{
			get
			{
				return m_localizationValues;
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
                // Children are disposed first, inside try, so that base.Dispose still runs if a
                // child throws.
                m_localizationValues.ClearItemsWithDispose();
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
            // When the element is not TordeniaLocalizationProperty, this is a no-op. The outer loop in
            // TordeniaLocalizationKey then steps over it.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == OBJECT_NAME)
            {
                base.ReadXml(reader);

                // The reader expects LocalizationProperty before ExtensionCode, which is the same
                // order WriteXml uses. If the order is swapped, ExtensionCode is skipped.
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == LOCALIZATIONPROPERTY_NAME)
                {
                    m_localizationProperty = reader.ReadElementContentAsString();
                    ReadUntilNextElement(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == EXTENSIONCODE_NAME)
                {
                    m_extensionCode = reader.ReadElementContentAsString();
                    ReadUntilNextElement(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == LOCALIZATIONVALUES_NAME)
                {
                    // The loop also stops at TordeniaLocalizationKey. Without that check, a property
                    // with no closing tag of its own would consume the key's end tag and run to
                    // EOF.
                    while (!reader.EOF && reader.LocalName != OBJECT_NAME && reader.LocalName != TordeniaLocalizationKey.OBJECT_NAME)
                    {
                        if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == TordeniaLocalizationValue.OBJECT_NAME)
                        {
                            TordeniaLocalizationValue localizationValue = null;

                            // xml serialize properties
                            XmlSerializer serializer = new XmlSerializer(typeof(TordeniaLocalizationValue));
                            // Each value is read through XmlSerializer, and
                            // TordeniaLocalizationValue.ReadXml does the parsing.
                            localizationValue = (TordeniaLocalizationValue)serializer.Deserialize(reader);

                            this.LocalizationValues.Add(localizationValue);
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
			// Each property writes its own wrapper, which is why the key's loop can call WriteXml
			// on it directly.
			writer.WriteStartElement(OBJECT_NAME);
			base.WriteXml(writer);
			
			writer.WriteElementString(LOCALIZATIONPROPERTY_NAME, m_localizationProperty);
            writer.WriteElementString(EXTENSIONCODE_NAME, m_extensionCode);


            // The values container is written even when empty, to keep the layout fixed for
            // ReadXml.
            writer.WriteStartElement(LOCALIZATIONVALUES_NAME);
            for (int i = 0; i < LocalizationValues.Count; i++)
            {
                LocalizationValues[i].WriteXml(writer);
            }
            writer.WriteEndElement();

			writer.WriteEndElement();
		}
		
		#endregion
	}
}
