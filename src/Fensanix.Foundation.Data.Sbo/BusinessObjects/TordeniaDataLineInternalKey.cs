/*
 * Base for line rows that hang off a parent row: it holds the parent link and a canceled flag, and
 * supplies the XML handling of that flag. TordeniaLocalizationProperty and
 * TordeniaLocalizationValue check their own wrapper element, call ReadXml here to step inside it
 * and read an optional Canceled child, then read their own children with ReadUntilNextElement.
 * WriteXml likewise writes Canceled ahead of their fields.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;

using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// Description of TordeniaDataLineInternalKey.
	/// </summary>
	[Serializable]
	public abstract class TordeniaDataLineInternalKey : TordeniaBusinessObjectLine, IXmlSerializable
	{
		private int m_parentKey;
		private bool m_canceled;
		private const string CANCELED_NAME = "Canceled";
		
		protected internal TordeniaDataLineInternalKey() : base()
		{
		}
		
		#region Properties (Database)

		[SboColumnDefinition("ParentKey", CanBeUpdated = false, CanBeNull = false,
		                     FieldFunctionType = TordeniaFieldFunctionType.LinkToParent)]
		public int ParentKey
		{
			get
			{
				return m_parentKey;
			}
			protected internal set
			{
				m_parentKey = value;
			}
		}

		/// <summary>
		/// Determines if this line is canceled.
		/// </summary>
		[SboColumnDefinition("Canceled", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool Canceled
		{
			get
			{
				return m_canceled;
			}
			protected internal set
			{
				m_canceled = value;
			}
		}
		
		#endregion

		#region Methods

		public virtual XmlSchema GetSchema()
		{
			return null;
		}

		public virtual void ReadXml(XmlReader reader)
		{
			reader.Read(); // read main 'Data' tag
			ReadUntilNextElement(reader);

			if (reader.NodeType == XmlNodeType.Element && reader.LocalName == CANCELED_NAME)
			{
				string val = reader.ReadElementContentAsString();
				// WriteXml emits bool.ToString(), so a true flag is written as "True";
				// lower-casing lets that read back as true, and "1" is accepted too, while any
				// other text gives false.
				m_canceled = (val == "1") || (val.ToLower() == "true");
				ReadUntilNextElement(reader);
			}
		}

		public virtual void WriteXml(XmlWriter writer)
		{
			writer.WriteElementString(CANCELED_NAME, m_canceled.ToString());
		}
		
		#endregion
		
		#region Helpers

		/// <summary>
		/// Skips text, whitespace and end tags until the reader stands on a start element or
		/// reaches EOF, so each field read can test NodeType and LocalName directly.
		/// </summary>
		protected void ReadUntilNextElement(XmlReader reader)
		{
			while (!reader.EOF && reader.NodeType != XmlNodeType.Element)
			{
				reader.Read();
			}
		}

		#endregion
	}
}
