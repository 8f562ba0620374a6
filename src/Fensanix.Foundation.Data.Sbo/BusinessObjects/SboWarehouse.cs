using System;
using SAPbobsCOM;

using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// - Represents SAP B1 Warehouse business object.
	/// - Should be used for CRUD operations for the object.
	/// - Should not be created directly. The <b>SboWarehouseProvider</b> class provides methods for such operations.
	/// </summary>
	/// <seealso cref="SboBusinessObject" />
	/// <seealso cref="SboWarehouseProvider"/>
	[SboObjectType(SboObjectType.oWarehouses)]
	[SboTableDefinition("OWHS")]
	[SboBusinessObject(typeof(SboWarehouseProvider), false)]
	public class SboWarehouse : SboBusinessObject
	{
		/// <summary>
		/// Holds the DI API COM object that every property reads from and writes to; it stays set
		/// until Dispose releases it and sets it to null.
		/// </summary>
		private IWarehouses m_warehouse;

		[CLSCompliant(false)]
		protected internal SboWarehouse(IWarehouses warehouse)
		{
			m_warehouse = warehouse;
		}

		[CLSCompliant(false)]
		protected internal IWarehouses SboObject
		{
			get
			{
				return this.m_warehouse;
			}
		}

		/// <summary>
		/// The Warehouse Code column value
		/// </summary>
		public String WarehouseCode
		{
			get
			{
				return this.SboObject.WarehouseCode;
			}
			set
			{
				this.SboObject.WarehouseCode = value;
			}
		}

		/// <summary>
		/// The Warehouse Name column value
		/// </summary>
		public String WarehouseName
		{
			get
			{
				return this.SboObject.WarehouseName;
			}
			set
			{
				this.SboObject.WarehouseName = value;
			}
		}

		/// <summary>
		/// The user field value for a specified user field
		/// </summary>
		/// <param name="name"></param>
		/// <returns>The value of the field</returns>
		public object this[string name]
		{
			get
			{
				// Item(name) looks the field up by name on the wrapped COM object, so the name
				// must match a user field defined on the warehouse table.
				return this.m_warehouse.UserFields.Fields.Item(name).Value;
			}
			set
			{
				this.m_warehouse.UserFields.Fields.Item(name).Value = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (m_warehouse != null)
				{
					// The COM reference is released explicitly so the DI API object does not wait
					// for finalization; the field is then cleared so a second Dispose skips the
					// release.
					Marshal.ReleaseComObject(m_warehouse);
					m_warehouse = null;
				}
			}
			finally
			{
				// Runs in finally so the base class still cleans up even if releasing the COM
				// object throws.
				base.Dispose(disposing);
			}
		}
	}
}
