/*
 * Base class for a document made of header columns plus a disposable collection of lines of type
 * T. Each public property carries an SboColumnDefinition attribute that describes its column, and
 * the version attributes mark which columns belong to which BoStyleVersion. Creation and update
 * moments are each held in a single DateTime field, which is exposed both whole and as split date
 * and time columns. A string indexer reads and writes any public instance field or property by
 * name through reflection, and DocLines hands out the same lines as a non-generic list. Disposing
 * the document disposes and clears its lines before the base class disposes.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	public abstract class TordeniaBasicDocument<T> : TordeniaBusinessObject, ITordeniaDocument, ITordeniaVersionedObject where T : TordeniaBasicDocumentLine, new()
	{
		#region Members
		/// <summary>
		/// Null until a key is assigned, as on a document not yet stored; the attribute marks the
		/// column as an auto-incremented primary key.
		/// </summary>
		private int? m_docEntry;
		private bool m_canceled;
		private int m_userSign;
		private int m_version;
		private DateTime m_createDateTime;
		private DateTime m_updateDateTime;
		private string m_objType;
		/// <summary>
		/// Assigned only in the constructor, so Lines and DocLines never return null; its items are
		/// disposed by Dispose.
		/// </summary>
		private CollectionWithDispose<T> m_lines = null;
		private TordeniaDocumentStatus m_docStatus;
		private int m_createdBy;
		/// <summary>
		/// Cache for VersionHashed; a null or empty value makes the next read recompute it from
		/// Version.
		/// </summary>
		private string m_versionHashed;
		#endregion

		#region Constructor(s)
		protected internal TordeniaBasicDocument()
		{
			m_lines = new CollectionWithDispose<T>();
		}
		#endregion
		
		#region Properties
		
		#region ITordeniaCappedObject Members

		[SboColumnDefinition("DocEntry", IsPrimaryKey = true, IsAutoIncrement = true, CanBeNull = false)]
		public int? DocEntry
		{
			get { return m_docEntry; }
			protected internal set { m_docEntry = value; }
		}
		
		[SboColumnDefinition("DocStatus", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaDocumentStatusConvertor))]
		public TordeniaDocumentStatus DocStatus
		{
			get { return m_docStatus; }
			protected internal set { m_docStatus = value; }
		}

		[SboColumnDefinition("Canceled", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool Canceled
		{
			get { return m_canceled; }
			protected internal set { m_canceled = value; }
		}
		
		/// <summary>
		/// This class keeps ObjType mapped through BoStyleVersion 2, while TordeniaDocument stops
		/// after version 1.
		/// </summary>
		[SboColumnDefinition("ObjType", CanBeNull = false, CanBeUpdated = false, UsedUpToBoStyleVersion = 2)]
		public string ObjType
		{
			get { return m_objType; }
			protected internal set { m_objType = value; }
		}
		
		[SboColumnDefinition("UserSign", CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.UserSign)]
		public int UserSign
		{
			get { return m_userSign; }
			protected internal set { m_userSign = value; }
		}
		
		[SboColumnDefinition("CreatedBy", CanBeNull = false, CanBeUpdated = false, FieldFunctionType = TordeniaFieldFunctionType.CreateBy)]
		public int CreatedBy
		{
			get { return m_createdBy; }
			protected internal set { m_createdBy = value; }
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
		
		public string VersionHashed
		{
			get
			{
				if (string.IsNullOrEmpty(m_versionHashed))
				{
					// The hash is cached, so changing Version later does not change the result
					// until the setter puts null or empty back.
					m_versionHashed = CryptographyHelper.GetMd5Hash(this.Version.ToString());
				}
				return m_versionHashed;
			}
			set { m_versionHashed = value; }
		}

		/// <summary>
		/// CreateDate and CreateTime are the split columns up to BoStyleVersion 1 and
		/// CreateDateTime is the single column from version 2; all three read and write
		/// m_createDateTime.
		/// </summary>
		[SboColumnDefinition("CreateDate", CanBeUpdated = false, CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.CreateDate, UsedUpToBoStyleVersion=1)]
		public DateTime CreateDate
		{
			get { return SboHelper.ConvertDateToSboDate(m_createDateTime); }
			// The current field value is handed to the helper together with the new date, so the
			// result is built from both rather than replacing the whole moment.
			protected internal set{ m_createDateTime = SboHelper.GetDateTimeWithSboDate(m_createDateTime, value); }
		}
		
		[SboColumnDefinition("CreateTime", CanBeUpdated= false, CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.CreateTime, UsedUpToBoStyleVersion=1)]
		public int CreateTime
		{
			get { return SboHelper.ConvertTimeToSboTime(m_createDateTime); }
			protected internal set{ m_createDateTime = SboHelper.GetDateTimeWithSboTime(m_createDateTime, value); }
		}
		
		/// <summary>
		/// Uses SboDateTimeConvertor, which the matching CreateDateTime and UpdateDateTime columns
		/// of TordeniaDocument do not declare.
		/// </summary>
		[SboColumnDefinition("CreateDateTime", CanBeUpdated = false, CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.CreateDateTime, SboBOColumnConverterType=typeof(SboDateTimeConvertor), UsedFromBoStyleVersion=2)]
		public DateTime CreateDateTime
		{
			get { return m_createDateTime; }
			protected internal set { m_createDateTime = value; }
		}
		
		/// <summary>
		/// UpdateDate, UpdateTime and UpdateDateTime share m_updateDateTime the same way the
		/// creation columns share m_createDateTime.
		/// </summary>
		[SboColumnDefinition("UpdateDate",FieldFunctionType = TordeniaFieldFunctionType.UpdateDate, UsedUpToBoStyleVersion=1)]
		public DateTime UpdateDate
		{
			get { return SboHelper.ConvertDateToSboDate(m_updateDateTime); }
			protected internal	set{ m_updateDateTime = SboHelper.GetDateTimeWithSboDate(m_updateDateTime, value); }
		}
		
		[SboColumnDefinition("UpdateTime", FieldFunctionType = TordeniaFieldFunctionType.UpdateTime, UsedUpToBoStyleVersion=1)]
		public int UpdateTime
		{
			get	{ return SboHelper.ConvertTimeToSboTime(m_updateDateTime); }
			protected internal set{ m_updateDateTime = SboHelper.GetDateTimeWithSboTime(m_updateDateTime, value); }
		}
		
		[SboColumnDefinition("UpdateDateTime", FieldFunctionType = TordeniaFieldFunctionType.UpdateDateTime, SboBOColumnConverterType=typeof(SboDateTimeConvertor), UsedFromBoStyleVersion=2)]
		public DateTime UpdateDateTime
		{
			get	{ return m_updateDateTime; }
			protected internal set { m_updateDateTime = value; }
		}
		
		#endregion

		#region ITordeniaMasterDataObject Members

		[TordeniaLines()]
		public CollectionWithDispose<T> Lines
		{
			get { return m_lines; }
		}

		#endregion

		#region ITordeniaDocument Members

		public object this[string name]
		{
			get
			{
				// The lookup is case-sensitive and limited to public instance fields and
				// properties; if several members match, the first one returned is used.
				var mi = this.GetType().GetMember(name, MemberTypes.Field | MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public);
				if (mi.Length < 1)
				{
					// An unknown name throws instead of returning null, so a null result means the
					// member's value really is null.
					throw new MissingMemberException(this.GetType().Name, name);
				}
				switch (mi[0].MemberType)
				{
					case MemberTypes.Field:
						return ((FieldInfo)mi[0]).GetValue(this);
					case MemberTypes.Property:
						return ((PropertyInfo)mi[0]).GetValue(this, null);
					default:
						return null;
				}
			}
			set
			{
				// Same lookup as the getter; the value must fit the member's type, or reflection
				// throws.
				var mi = this.GetType().GetMember(name, MemberTypes.Field | MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public);
				if (mi.Length < 1)
				{
					throw new MissingMemberException(this.GetType().Name, name);
				}
				switch (mi[0].MemberType)
				{
					case MemberTypes.Field:
						((FieldInfo)mi[0]).SetValue(this, value);
						break;

					case MemberTypes.Property:
						((PropertyInfo)mi[0]).SetValue(this, value, null);
						break;
				}
			}
		}

		public System.Collections.IList DocLines
		{
			// Returns the very collection that Lines returns, so a change made through either one
			// shows in both.
			get { return this.Lines; }
		}

		#endregion
		
		#endregion

		#region IDisposable Members

		protected override void Dispose(bool disposing)
		{
			try
			{
				// Placed in try so that base.Dispose in the finally block still runs if disposing
				// one of the lines throws.
				m_lines.ClearItemsWithDispose();
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		#endregion
	}
}
