/*
 * Maps one log entry: a message tied to a base document by BaseType and BaseEntry, and through
 * BaseLine to one of its lines if that is set. The business-object attribute names
 * TordeniaLoggingProvider, and the key comes from TordeniaDataInternalKey.
 */
#region Usings


using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

#endregion

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Log entry in TORDENIA_LOGG tied to a base document and, optionally, a line.
	/// </summary>
	[SboObjectType("TORDENIA_LOGG")]
	[SboTableDefinition("TORDENIA_LOGG")]
	[SboBusinessObject(typeof(TordeniaLoggingProvider), true, TordeniaBoStyleVersion = 2)]
	public class TordeniaLogging : TordeniaDataInternalKey
	{
		#region Variables

		private string m_baseType;
		private int m_baseEntry;
		private int? m_baseLine;
		private string m_message;

		#endregion

		#region User fields

		/// <summary>
		/// Every column in this class is marked CanBeUpdated = false, so a saved entry's values are
		/// not meant to change.
		/// </summary>
		[SboColumnDefinition("BaseType", CanBeUpdated = false, CanBeNull = false)]
		public string BaseType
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

		[SboColumnDefinition("BaseEntry", CanBeUpdated = false, CanBeNull = false)]
		public int BaseEntry
		{
			get
			{
				return m_baseEntry;
			}
			set
			{
				m_baseEntry = value;
			}
		}

		[SboColumnDefinition("BaseLine", CanBeUpdated = false, CanBeNull = true)]
		public int? BaseLine
		{
			get
			{
				return m_baseLine;
			}
			set
			{
				m_baseLine = value;
			}
		}

		[SboColumnDefinition("Message", CanBeUpdated = false, CanBeNull = false)]
		public string Message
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

		#endregion

	}
}
