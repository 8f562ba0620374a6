/*
 * Base for lines of a user table master data record, mapping a ParentCode column that links each
 * line to its parent and a Canceled flag stored through SboBooleanConvertor. Its XML serialization
 * writes nothing and reads no values.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	[Serializable]
	public abstract class TordeniaUserTableMasterDataLine : TordeniaBusinessObjectLine, IXmlSerializable
	{
		private string m_parentCode;
		private bool m_canceled;
		
		private const string CANCELED_NAME = "Canceled";
		
		[SboColumnDefinition("ParentCode", FieldFunctionType = TordeniaFieldFunctionType.LinkToParent)]
		public string ParentCode
		{
			get { return m_parentCode; }
			protected internal set { m_parentCode = value; }
		}
		
		/// <summary>
		/// If true record is cancelled
		/// </summary>
		[Description("Specifies whether or not the record is cancelled")]
		[SboColumnDefinition("Canceled", SboBOColumnConverterType=typeof(SboBooleanConvertor))]
		public bool Canceled
		{
			get { return m_canceled; }
			protected internal set { m_canceled = value; }
		}
		
		#region IXmlSerializable Members
		
		public virtual XmlSchema GetSchema()
		{
			return null;
		}
		
		public virtual void ReadXml(XmlReader reader)
		{
			// Steps off the current node, then skips ahead to the next element start or the end of
			// input, leaving ParentCode and Canceled unchanged.
			reader.Read();
			ReadUntilNextElement(reader);
		}
		
		public virtual void WriteXml(XmlWriter writer)
		{
		}
		
		/// <summary>
		/// Stops only at an element start or at EOF; end elements and text are skipped over.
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
