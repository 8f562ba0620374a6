using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// - Should be used for CRUD operations for the object.
	/// - Should not be created directly. The <b>SboUserTableMDProvider</b> class provides methods for such operations.
	/// </summary>
	/// <seealso cref="SboUserTableMDProvider"/>
	[SboTableDefinition("OUTB")]
	[SboBusinessObject(typeof(SboUserTableMDProvider), false)]
	public class SboUserTableMD : SboBusinessObject
	{
		/// <summary>
		/// Backing DI API object for every property below; it is null after Dispose, and property
		/// access then fails.
		/// </summary>
		private IUserTablesMD m_userTableMD;

		internal SboUserTableMD(IUserTablesMD ut)
		{
			m_userTableMD = ut;
		}

		/// <summary>
		/// Internal so the provider can pass the raw COM object to DI API calls.
		/// </summary>
		internal IUserTablesMD SboObject
		{
			get
			{
				return m_userTableMD;
			}
		}

		/// <summary>
		/// Gets/Sets the table description.
		/// </summary>
		public string TableDescription
		{
			get
			{
				return m_userTableMD.TableDescription;
			}
			set
			{
				m_userTableMD.TableDescription = value;
			}
		}

		/// <summary>
		/// Gets/Sets the table name.
		/// </summary>
		public string TableName
		{
			get
			{
				return m_userTableMD.TableName;
			}
			set
			{
				m_userTableMD.TableName = value;
			}
		}

		/// <summary>
		/// Gets/Sets the type of this table.
		/// </summary>
		public Definitions.SboUserTableType TableType
		{
			get
			{
				return (Definitions.SboUserTableType)m_userTableMD.TableType;
			}
			set
			{
				m_userTableMD.TableType = (SAPbobsCOM.BoUTBTableType)value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (m_userTableMD != null)
				{
					// Releases the COM reference straight away and clears the field, so Dispose
					// can be called again without releasing twice.
					Marshal.ReleaseComObject(m_userTableMD);
					m_userTableMD = null;
				}
			}
			finally
			{
				// In finally so base disposal runs even if the release throws.
				base.Dispose(disposing);
			}
		}
	}
}
