using System;
using System.Runtime.InteropServices;
using SAP_SBO = SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	/// <summary>
	/// Base implementation of the Stock Transfer Request class.
	/// </summary>
	[SboObjectType(SboObjectType.StockTransferRequest)]
	[SboTableDefinition("OWTQ")]
	public abstract class SboStockTransferRequest<T> : SboBusinessObject where T : SboStockTransferRequestLine, new()
	{
		#region private fields

		private SAP_SBO.IStockTransfer m_stockTransferRequest;
		private SboStockTransferRequestLineCollection<T> m_lines;
		private bool m_isNewStockTransferRequest;

		#endregion
		#region Constructor

		/// <summary>
		/// Creates a new business object with the provided business object provider.
		/// </summary>
		[CLSCompliant(false)]
		protected internal SboStockTransferRequest(SAP_SBO.IStockTransfer stockTransferRequest, bool isNewStockTransferRequest)
		{
			// This wrapper holds the COM object and releases it in Dispose.
			m_stockTransferRequest = stockTransferRequest;
			m_isNewStockTransferRequest = isNewStockTransferRequest;
			m_lines = new SboStockTransferRequestLineCollection<T>(stockTransferRequest.Lines);

			// A new request has no lines yet; a loaded one gets one wrapper per existing DI line.
			if (!isNewStockTransferRequest)
			{
				AddAllItemsToCollection(stockTransferRequest);
			}
		}

		private void AddAllItemsToCollection(SAP_SBO.IStockTransfer pt)
		{
			SAP_SBO.StockTransfer_Lines stockTransferLines = pt.Lines;
			for (int i = 0; i < stockTransferLines.Count; ++i)
			{
				// The current line is set before each wrapper is created, so the DI cursor is at
				// row i while the wrapper binds to it.
				stockTransferLines.SetCurrentLine(i);
				// Use the activator to create the object from the type
				T stockTransferRequestLine = new T();
				// Set the necessary properties of the created stock transfer request line
				stockTransferRequestLine.SetObjectAndLineNum(stockTransferLines, i, false);
				// Adds at the end, which is the only position the line collection accepts.
				Lines.Add(stockTransferRequestLine);
			}
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Gets the object type.
		/// </summary>
		[SboColumnDefinition("ObjType", IsPrimaryKey = true)]
		public string ObjType { get; set; }

		/// <summary>
		/// Gets the sbo object.
		/// </summary>
		[CLSCompliant(false)]
		protected internal SAP_SBO.IStockTransfer SboObject
		{
			get { return m_stockTransferRequest; }
		}

		/// <summary>
		/// Gets the document entry.
		/// </summary>
		[SboColumnDefinition("DocEntry", IsPrimaryKey = true)]
		public int DocEntry
		{
			get { return m_stockTransferRequest.DocEntry; }
		}

		/// <summary>
		/// Gets or sets the card code.
		/// </summary>
		[SboColumnDefinition("CardCode", IsPrimaryKey = true)]
		public string CardCode
		{
			get { return m_stockTransferRequest.CardCode; }
			set { m_stockTransferRequest.CardCode = value; }
		}

		/// <summary>
		/// Gets or sets the series.
		/// </summary>
		[SboColumnDefinition("Series", IsPrimaryKey = true)]
		public int Series
		{
			get { return m_stockTransferRequest.Series; }
			set { m_stockTransferRequest.Series = value; }
		}

		/// <summary>
		/// Gets or sets the from warehouse code.
		/// </summary>
		[SboColumnDefinition("Filler", IsPrimaryKey = false)]
		public string FromWareHouse
		{
			get { return m_stockTransferRequest.FromWarehouse; }
			set { m_stockTransferRequest.FromWarehouse = value; }
		}

		/// <summary>
		/// Gets or sets the to warehouse code.
		/// </summary>
		[SboColumnDefinition("ToWhsCode", IsPrimaryKey = false)]
		public string ToWarehouse
		{
			get { return m_stockTransferRequest.ToWarehouse; }
			set { m_stockTransferRequest.ToWarehouse = value; }
		}

		/// <summary>
		/// Gets the stock transfer request lines.
		/// </summary>
		public SboStockTransferRequestLineCollection<T> Lines
		{
			get { return m_lines; }
		}

		#endregion

		/// <summary>
		/// Get the User Fields which are held by this document.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public object this[string name]
		{
			get
			{
				// Item(name) uses the DI user field collection; a name that is not defined there
				// makes the DI API fail.
				return m_stockTransferRequest.UserFields.Fields.Item(name).Value;
			}
			set
			{
				m_stockTransferRequest.UserFields.Fields.Item(name).Value = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				// The null check and reset let Dispose run more than once without releasing the
				// object twice.
				if (m_stockTransferRequest != null)
				{
					Marshal.ReleaseComObject(m_stockTransferRequest);
					m_stockTransferRequest = null;
				}
			}
			finally
			{
				// In finally so the base cleanup runs even if the COM release throws.
				base.Dispose(disposing);
			}
		}

		public string DocObjectCode
		{
			// The enum is converted to its numeric value as a string, not its name.
			get { return Convert.ToString((int)m_stockTransferRequest.DocObjectCode); }
		}
	}

	/// <summary>
	/// Represents a collection of stock transfer request line implementations.
	/// </summary>
	public class SboStockTransferRequestLineCollection<T> : CollectionWithDispose<T> where T : SboStockTransferRequestLine
	{
		private SAP_SBO.IStockTransfer_Lines m_lines;

		internal SboStockTransferRequestLineCollection(SAP_SBO.IStockTransfer_Lines lines)
		{
			m_lines = lines;
		}

		/// <summary>
		/// Lines can only be appended, so each index stays equal to the DI line number given to the
		/// wrapper.
		/// </summary>
		protected override void InsertItem(int index, T item)
		{
			if (index < Count)
			{
				throw new Exception("Can only add StockTransferRequestLines at the end of the collection");
			}

			base.InsertItem(index, item);
		}

		/// <summary>
		/// Removing or clearing is refused because the matching DI lines would not be deleted.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			throw new NotSupportedException();
		}

		protected override void ClearItems()
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// Represents a collection of uom group line implementations.
	/// </summary>
	public class SboUomGroupLineCollection<T> : CollectionWithDispose<T> where T : SboUomGroupLine
	{
		private SAP_SBO.IUoMGroupDefinitionCollection m_lines;

		internal SboUomGroupLineCollection(SAP_SBO.IUoMGroupDefinitionCollection lines)
		{
			m_lines = lines;
		}

		protected override void InsertItem(int index, T item)
		{
			if (index < Count)
			{
				throw new Exception("Can only add UomGroupLines at the end of the collection");
			}

			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			throw new NotSupportedException();
		}

		protected override void ClearItems()
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// Base implementation of the Uom Group class.
	/// </summary>
	[SboObjectType(SboObjectType.UomGroup)]
	[SboTableDefinition("OUGP")]
	public abstract class SboUomGroup<T> : SboBusinessObject where T : SboUomGroupLine, new()
	{
		#region private fields

		private SAP_SBO.UnitOfMeasurementGroup m_uomGroup;
		private SboUomGroupLineCollection<T> m_lines;
		private bool m_isNewUomGroup;

		#endregion
		#region Constructor

		/// <summary>
		/// Creates a new business object with the provided business object provider.
		/// </summary>
		[CLSCompliant(false)]
		protected internal SboUomGroup(SAP_SBO.UnitOfMeasurementGroup uomGroup, bool isNewUomGroup)
		{
			m_uomGroup = uomGroup;
			m_isNewUomGroup = isNewUomGroup;
			// The line collection keeps GroupDefinitions so it stays tied to this group.
			m_lines = new SboUomGroupLineCollection<T>(uomGroup.GroupDefinitions);

			if (!isNewUomGroup)
			{
				AddAllItemsToCollection(uomGroup);
			}
		}

		private void AddAllItemsToCollection(SAP_SBO.IUnitOfMeasurementGroup uomGroup)
		{
			SAP_SBO.UoMGroupDefinitionCollection lines = uomGroup.GroupDefinitions;
			// Unlike the stock transfer loaders, no current line is set here; each line is
			// identified only by its index.
			for (int i = 0; i < lines.Count; ++i)
			{
				// Use the activator to create the object from the type
				T uomGroupLine = new T();
				// Set the necessary properties of the created uom group line
				uomGroupLine.SetObjectAndLineNum(lines, i, false);
				Lines.Add(uomGroupLine);
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the sbo object.
		/// </summary>
		[CLSCompliant(false)]
		protected internal SAP_SBO.UnitOfMeasurementGroup SboObject
		{
			get { return m_uomGroup; }
		}

		/// <summary>
		/// Gets or sets the code.
		/// </summary>
		[SboColumnDefinition("UpgCode")]
		public string Code
		{
			get { return SboObject.Code; }
			set { SboObject.Code = value; }
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		[SboColumnDefinition("UpgName")]
		public string Name
		{
			get { return SboObject.Name; }
			set { SboObject.Name = value; }
		}

		/// <summary>
		/// Gets or sets the base uom.
		/// </summary>
		[SboColumnDefinition("BaseUom")]
		public int BaseUom
		{
			get { return SboObject.BaseUoM; }
			set { SboObject.BaseUoM = value; }
		}

		/// <summary>
		/// Gets the uom group entry.
		/// </summary>
		[SboColumnDefinition("UpgEntry", IsPrimaryKey = true)]
		public int AbsEntry
		{
			get { return SboObject.AbsEntry; }
		}

		/// <summary>
		/// Gets the uom group lines.
		/// </summary>
		public SboUomGroupLineCollection<T> Lines
		{
			get { return m_lines; }
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (m_uomGroup != null)
				{
					// Only the group object is released here; the lines collection is left to the
					// base dispose.
					Marshal.ReleaseComObject(m_uomGroup);
					m_uomGroup = null;
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		#endregion
	}
}
