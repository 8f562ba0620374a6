using System;
using System.Linq;
using Fensanix.Foundation.Utilities;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.ComponentModel;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;


namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	[Serializable]
	public abstract class TordeniaUserTableMasterData : TordeniaBusinessObject, IXmlSerializable, ITordeniaVersionedObject
	{
		/// <summary>
		/// Set through OldCode. Not part of XML serialization.
		/// </summary>
		string m_oldCodeValue;
		
		string m_code;
		string m_name;
		bool m_canceled;
		int m_userSign;
		DateTime m_createDateTime;
		DateTime m_updateDateTime;
		int m_version;
		string m_versionHashed;
		
		
		private const string CANCELED_NAME = "Canceled";
		private const string NAME_NAME = "Name";
		private const string CODE_NAME = "Code";
		
		protected internal TordeniaUserTableMasterData() {}
	
		/// <summary>
		/// Code property in SBO, must be unique - primary key
		/// </summary>
		[Description("The code column value")]
		[Category("SboUserTableMasterData Properties")]
		[ReadOnly(true)]
		[SboColumnDefinition("Code", IsPrimaryKey = true)]
		public virtual string Code
		{
			get { return m_code; }
			set { m_code = value; }
		}
		/// <summary>
		/// Name of record (item, supplier, customer, prepayment etc.)
		/// </summary>
		[Description("The name column value")]
		[Category("SboUserTableMasterData Properties")]
		[SboColumnDefinition("Name")]
		public virtual string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}
		
		

		[Browsable(false)]
		protected internal string OldCode
		{
			get { return m_oldCodeValue; }
			set { m_oldCodeValue = value; }
		}
		
		/// <summary>
		/// If true record is cancelled
		/// </summary>
		[Description("Specifies whether or not the record is cancelled")]
		[SboColumnDefinition("Canceled", SboBOColumnConverterType=typeof(SboBooleanConvertor))]
		public bool Canceled
		{
			get { return m_canceled; }
			set { m_canceled = value; }
		}
		
		/// <summary>
		/// Last update UserSign
		/// </summary>
		[SboColumnDefinition("UserSign", FieldFunctionType = TordeniaFieldFunctionType.UserSign)]
		[Description("User number of the user who last updated the record.")]
		public int UserSign
		{
			get { return m_userSign; }
			protected internal set { m_userSign = value; }
		}
		
		/// <summary>
		/// Creation date of the record
		/// </summary>
		/// <remarks>
		/// Internally uses CreateDateTime
		/// </remarks>
		[SboColumnDefinition("CreateDate", CanBeUpdated = false, FieldFunctionType = TordeniaFieldFunctionType.CreateDate, UsedUpToBoStyleVersion=1)]
		[Description("Creation date of the record.")]
		public DateTime CreateDate
		{
			get { return SboHelper.ConvertDateToSboDate(m_createDateTime); }
			protected internal set { m_createDateTime = SboHelper.GetDateTimeWithSboDate(m_createDateTime, value); }
		}
	
		/// <summary>
		/// Creation time of the record
		/// </summary>
		/// <remarks>
		/// Internally uses CreateDateTime
		/// </remarks>
		[SboColumnDefinition("CreateTime", CanBeUpdated= false, FieldFunctionType = TordeniaFieldFunctionType.CreateTime, UsedUpToBoStyleVersion=1)]
		[Description("Creation time of the record.")]
		public int CreateTime
		{
			get { return SboHelper.ConvertTimeToSboTime(m_createDateTime); }
			protected internal set { m_createDateTime = SboHelper.GetDateTimeWithSboTime(m_createDateTime, value); }
		}
	
		/// <summary>
		/// Creation date and time of the record
		/// </summary>
		[SboColumnDefinition("CreateDateTime", FieldFunctionType = TordeniaFieldFunctionType.CreateDateTime, UsedFromBoStyleVersion=2)]
		public DateTime CreateDateTime
		{
			get { return m_createDateTime; }
			protected internal set { m_createDateTime = value; }
		}
		
		/// <summary>
		/// Last update date and time of the record
		/// </summary>
		[SboColumnDefinition("UpdateDateTime", FieldFunctionType = TordeniaFieldFunctionType.UpdateDateTime, UsedFromBoStyleVersion=2)]
		public DateTime UpdateDateTime
		{
			get { return m_updateDateTime; }
			protected internal set { m_updateDateTime = value; }
		}
		
		/// <summary>
		/// Last update date of the record
		/// </summary>
		/// <remarks>
		/// Internally uses UpdateDateTime
		/// </remarks>
		[SboColumnDefinition("UpdateDate", FieldFunctionType = TordeniaFieldFunctionType.UpdateDate, UsedUpToBoStyleVersion=1)]
		[Description("Last update date of the record.")]
		public DateTime UpdateDate
		{
			get { return SboHelper.ConvertDateToSboDate(m_updateDateTime); }
			protected internal set { m_updateDateTime = SboHelper.GetDateTimeWithSboDate(m_updateDateTime, value); }
		}
	
		/// <summary>
		/// Last update time of the record
		/// </summary>
		/// <remarks>
		/// Internally uses UpdateDateTime
		/// </remarks>
		[SboColumnDefinition("UpdateTime", FieldFunctionType = TordeniaFieldFunctionType.UpdateTime, UsedUpToBoStyleVersion=1)]
		[Description("Last update time of the record")]
		public int UpdateTime
		{
			get { return SboHelper.ConvertTimeToSboTime(m_updateDateTime); }
			protected internal set { m_updateDateTime = SboHelper.GetDateTimeWithSboTime(m_updateDateTime, value); }
		}
		
		/// <summary>
		/// Composite key for concurrency management
		/// </summary>
		[SboColumnDefinition("Version", CanBeNull=false,FieldFunctionType=TordeniaFieldFunctionType.Version)]
		public int Version
		{
			get { return m_version; }
			protected internal set { m_version = value; }
		}
		
		/// <summary>
		/// MD5 of Version as decimal text, cached on first read. Version 7 hashes the string "7".
		/// </summary>
		public string VersionHashed
		{
			get
			{
				// The cache is never cleared when Version changes, so a hash read before a new
				// Version is set stays stale until this property is set to null or empty.
				if (string.IsNullOrEmpty(m_versionHashed))
				{
					m_versionHashed = CryptographyHelper.GetMd5Hash(this.Version.ToString());
				}
				return m_versionHashed;
			}
			set { m_versionHashed = value; }
		}
		
		#region IXmlSerializable Members
		
		public virtual XmlSchema GetSchema()
		{
			return null;
		}
		
		/// <summary>
		/// Expects Code before Name. An element with another name, or Name before Code, leaves
		/// those fields unchanged and stops reading.
		/// </summary>
		public virtual void ReadXml(XmlReader reader)
		{
			// Steps past the wrapper start element before looking for child elements.
			bool isEmptyWrapper = reader.IsEmptyElement;
			reader.Read();
			if (isEmptyWrapper)
			{
				return;
			}
			ReadUntilElementOrEnd(reader);
			if(reader.NodeType == XmlNodeType.Element && reader.LocalName == CODE_NAME)
			{
				// Consumes the element and leaves the reader on the node after it, so the skip
				// below is needed to reach Name.
				this.m_code = reader.ReadElementContentAsString();
				ReadUntilElementOrEnd(reader);
			}
			if(reader.NodeType == XmlNodeType.Element && reader.LocalName == NAME_NAME)
			{
				this.m_name = reader.ReadElementContentAsString();
				ReadUntilElementOrEnd(reader);
			}
			if (reader.NodeType == XmlNodeType.EndElement)
			{
				reader.ReadEndElement();
			}
		}
		
		/// <summary>
		/// Writes Code then Name, the order ReadXml requires. A null value writes nothing for that
		/// element.
		/// </summary>
		public virtual void WriteXml(XmlWriter writer)
		{
			writer.WriteElementString(CODE_NAME, this.m_code);
			writer.WriteElementString(NAME_NAME, this.m_name);
		}
		
		/// <summary>
		/// Method which is used primarily to read empty attribute until it is able
		/// to read element.
		/// It is used mostly used in ReadXml method.
		/// </summary>
		/// <param name="reader">Reader from which we are reading</param>
		protected void ReadUntilNextElement(XmlReader reader)
		{
			// Checks EOF so a document with no further element ends the loop instead of reading
			// forever.
			while (!reader.EOF && reader.NodeType != XmlNodeType.Element)
			{
				reader.Read();
			}
		}
		
		private static void ReadUntilElementOrEnd(XmlReader reader)
		{
			while (!reader.EOF && reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.EndElement)
			{
				reader.Read();
			}
		}
		#endregion
	}
}
