using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// Description of TordeniaLocalization.
	/// </summary>
	[SboTableDefinition("TORDENIA_LOVL")]
	public class TordeniaLocalizationValue : TordeniaDataLineInternalKey,
    IXmlSerializable
	{
        private string m_localizationValue;
        private int m_languageCode;
        private const string LANGUAGECODE_NAME = "LanguageCode";        
        private const string LOCALIZATIONVALUE_NAME = "LocalizationValue";
        public const string OBJECT_NAME = "TordeniaLocalizationValue";
		
		/// <summary>
		/// Creates an instance of the TordeniaLocalizationValue class.
		/// </summary>
		public TordeniaLocalizationValue() : base()
		{
		}
		
		#region Properties

		/// <summary>
		/// Gets/sets the localization value.
		/// </summary>
		[SboColumnDefinition("Value", CanBeNull = false)]
		public string LocalizationValue
		{
			get
			{
				return m_localizationValue;
			}
			set
			{
				m_localizationValue = value;
			}
		}
		
		/// <summary>
		/// Gets/sets the language code.
		/// </summary>
		[SboColumnDefinition("LangCode", CanBeNull = false)]
		public int LanguageCode
		{
			get
			{
				return m_languageCode;
			}
			set
			{
				m_languageCode = value;
			}
		}
        
		#endregion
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
            // The element is read only when the reader sits on TordeniaLocalizationValue. The children
            // must follow the order LocalizationValue, then LanguageCode.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == OBJECT_NAME)
            {
                base.ReadXml(reader);

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == LOCALIZATIONVALUE_NAME)
                {
                    m_localizationValue = reader.ReadElementContentAsString();
                    ReadUntilNextElement(reader);
                }

                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == LANGUAGECODE_NAME)
                {
                    // The content is parsed as an int. Non-numeric text throws instead of
                    // defaulting to 0.
                    m_languageCode = reader.ReadElementContentAsInt();
                    ReadUntilNextElement(reader);
                }
            }
        }

		/// <summary>
		/// Writes the XML representation.
		/// </summary>
		/// <param name="writer">The XML writer.</param>
		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(OBJECT_NAME);
			base.WriteXml(writer);
			
			writer.WriteElementString(LOCALIZATIONVALUE_NAME, m_localizationValue);
			// Written with the current culture's int formatting, then read back by
			// ReadElementContentAsInt.
			writer.WriteElementString(LANGUAGECODE_NAME, m_languageCode.ToString());

			writer.WriteEndElement();
		}
		
		#endregion
	}
}
