using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Runtime.InteropServices;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// Provides methods CRUDL methods for User fields MD.
	/// </summary>
	[SboTableDefinition("CUFD")]
	[SboBusinessObject(typeof(SboUserFieldMDProvider), false)]
	public class SboUserFieldMD : SboBusinessObject
	{
		private IUserFieldsMD m_userFieldMD;

		internal SboUserFieldMD(IUserFieldsMD uf)
		{
			m_userFieldMD = uf;
		}

		/// <summary>
		/// New name
		/// </summary>
		public string Name
		{
			get
			{
				return m_userFieldMD.Name;
			}
			set
			{
				// The name is stored without its user-field prefix by way of SboUserMDHelper, so
				// Name may read back differently from what was assigned.
				m_userFieldMD.Name = SboUserMDHelper.GetUserFieldNameWithoutU(value);
			}
		}

		/// <summary>
		/// Gets/Sets The UserField TableName.
		/// </summary>
		public string TableName
		{
			get
			{
				return m_userFieldMD.TableName;
			}
			set
			{
				m_userFieldMD.TableName = value;
			}
		}

		/// <summary>
		/// Gets The size of this field.
		/// </summary>
		public int Size
		{
			// Read-only here; the wrapper gives no way to set the storage size, only EditSize.
			get
			{
				return m_userFieldMD.Size;
			}
		}

		/// <summary>
		/// Gets/Set The size of this field when it is shown on the screen.
		/// </summary>
		public int EditSize
		{
			get
			{
				return m_userFieldMD.EditSize;
			}
			set
			{
				m_userFieldMD.EditSize = value;
			}
		}

		/// <summary>
		/// Gets/Sets The UserField datatype
		/// </summary>
		public Definitions.SboFieldType Type
		{
			get
			{
				return (Definitions.SboFieldType)m_userFieldMD.Type;
			}
			set
			{
				m_userFieldMD.Type = (SAPbobsCOM.BoFieldTypes)value;
			}
		}

		/// <summary>
		/// Gets/Sets The UserField subtype.
		/// </summary>
		public Definitions.SboFieldSubType SubType
		{
			get
			{
				return (Definitions.SboFieldSubType)m_userFieldMD.SubType;
			}
			set
			{
				m_userFieldMD.SubType = (SAPbobsCOM.BoFldSubTypes)value;
			}
		}

		/// <summary>
		/// gets the FieldID of the UserField
		/// </summary>
		public int FieldID
		{
			get
			{
				return m_userFieldMD.FieldID;
			}
		}

		/// <summary>
		/// Gets/Sets the Description of this UserField
		/// </summary>
		public string Description
		{
			get
			{
				return m_userFieldMD.Description;
			}
			set
			{
				m_userFieldMD.Description = value;
			}
		}

		/// <summary>
		/// Gets/Sets the Default Value.
		/// </summary>
		public string DefaultValue
		{
			get
			{
				return m_userFieldMD.DefaultValue;
			}
			set
			{
				m_userFieldMD.DefaultValue = value;
			}
		}

		/// <summary>
		/// Gets/Sets the Linked Table.
		/// </summary>
		public string LinkedTable
		{
			get
			{
				return m_userFieldMD.LinkedTable;
			}
			set
			{
				m_userFieldMD.LinkedTable = value;
			}
		}

		/// <summary>
		/// Gets/Sets the Default Mandatory status
		/// </summary>
		public bool Mandatory
		{
			// Any value other than tYES reads as false.
			get
			{
				if (m_userFieldMD.Mandatory == BoYesNoEnum.tYES)
				{
					return true;
				}
				return false;
			}
			// Maps the bool to the DI API yes/no enum, since the COM property does not take a
			// bool.
			set
			{
				if (value)
				{
					m_userFieldMD.Mandatory = BoYesNoEnum.tYES;
				}
				else
				{
					m_userFieldMD.Mandatory = BoYesNoEnum.tNO;
				}
			}
		}

		/// <summary>
		/// Exposes the raw COM object to the provider in this assembly; it becomes null after
		/// Dispose.
		/// </summary>
		internal IUserFieldsMD SboObject
		{
			get
			{
				return m_userFieldMD;
			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (m_userFieldMD != null)
				{
					// Releases the metadata COM object so the DI API does not keep it held until
					// finalization.
					Marshal.ReleaseComObject(m_userFieldMD);
					m_userFieldMD = null;
					// A full collection runs after every release, which costs time each time one
					// of these wrappers is disposed.
					System.GC.Collect();
				}
			}
			finally
			{
				// Runs in finally so base cleanup still happens if the release throws.
				base.Dispose(disposing);
			}
		}
	}
}
