using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// - Represents Fensanix Audit Log business object.
	/// - Should be used for CRUD operations for the object.
	/// - Should not be created directly. The <b>TordeniaAuditLogProvider</b> class provides methods for such operations.
	/// </summary>
	/// <seealso cref="SboBusinessObject" />
	/// <seealso cref="TordeniaAuditLogProvider"/>
	[SboObjectType("TORDENIA_AUDI")]
	[SboTableDefinition("TORDENIA_AUDI")]
	[SboBusinessObject(typeof(TordeniaAuditLogProvider), false)]
	public class TordeniaAuditLog : TordeniaDataInternalKey
	{
		/// <summary>
		/// Unlike the COM-backed wrappers, this record keeps its column values in plain fields that
		/// are mapped through the SboColumnDefinition attributes below.
		/// </summary>
		private String m_message;
		private TordeniaAuditLogType m_auditLogType;
		private String m_baseType;
		private String m_baseKey;
		/// <summary>
		/// BaseType, BaseKey and BaseSubKey have no CanBeNull setting, while AuditType and Message
		/// are marked CanBeNull = false.
		/// </summary>
		private String m_baseSubKey;

		/// <summary>
		/// The base sub key column value
		/// </summary>
		[SboColumnDefinition("BaseSubKey")]
		public String BaseSubKey
		{
			get
			{
				return m_baseSubKey;
			}
			set
			{
				m_baseSubKey = value;
			}
		}

		/// <summary>
		/// The base key column value
		/// </summary>
		[SboColumnDefinition("BaseKey")]
		public String BaseKey
		{
			get
			{
				return m_baseKey;
			}
			set
			{
				m_baseKey = value;
			}
		}

		/// <summary>
		/// The base type column value
		/// </summary>
		[SboColumnDefinition("BaseType")]
		public String BaseType
		{
			get
			{
				return m_baseType;
			}
			set
			{
				m_baseType = value;
			}
		}

		/// <summary>
		/// The audit log type column value
		/// </summary>
		[SboColumnDefinition("AuditType", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaAuditLogTypeConvertor))]
		public TordeniaAuditLogType AuditLogType
		{
			get
			{
				return m_auditLogType;
			}
			set
			{
				m_auditLogType = value;
			}
		}

		/// <summary>
		/// The message column value
		/// </summary>
		[SboColumnDefinition("Message", CanBeNull = false)]
		public String Message
		{
			get
			{
				return m_message;
			}
			set
			{
				m_message = value;
			}
		}
	}
}
