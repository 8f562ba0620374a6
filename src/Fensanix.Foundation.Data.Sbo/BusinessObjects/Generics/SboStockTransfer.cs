using System;
using System.Runtime.InteropServices;
using SAP_SBO = SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	/// <summary>
	/// Base implementation of the Stock Transfer class.
	/// </summary>
	[SboObjectType(SboObjectType.StockTransfer)]
	[SboTableDefinition("OWTR")]
	public abstract class SboStockTransfer<T> : SboBusinessObject where T : SboStockTransferLine, new()
	{
		#region private fields

		private SAP_SBO.IStockTransfer m_stockTransfer;
		private SboStockTransferLineCollection<T> m_lines;
		private bool m_isNewStockTransfer;

		#endregion
		#region Constructor

		/// <summary>
		/// Creates a new business object with the provided business object provider.
		/// </summary>
		[CLSCompliant(false)]
		protected internal SboStockTransfer(SAP_SBO.IStockTransfer stockTransfer, bool isNewStockTransfer)
		{
			m_stockTransfer = stockTransfer;
			m_isNewStockTransfer = isNewStockTransfer;
			m_lines = new SboStockTransferLineCollection<T>(stockTransfer.Lines);

			// A new transfer has no lines yet; a loaded one gets one wrapper per existing DI line.
			if (!isNewStockTransfer)
			{
				AddAllItemsToCollection(stockTransfer);
			}
		}

		private void AddAllItemsToCollection(SAP_SBO.IStockTransfer pt)
		{
			SAP_SBO.StockTransfer_Lines stockTransferLines = pt.Lines;
			for (int i = 0; i < stockTransferLines.Count; ++i)
			{
				// The current line is set before each wrapper is created, so the DI cursor is at
				// row i while it binds.
				stockTransferLines.SetCurrentLine(i);
				// Use the activator to create the object from the type
				T stockTransferLine = new T();
				// Set the necessary properties of the created stock transfer line
				stockTransferLine.SetObjectAndLineNum(stockTransferLines, i, false);
				// Adds at the end, which is the only position SboStockTransferLineCollection
				// accepts.
				Lines.Add(stockTransferLine);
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
			get { return m_stockTransfer; }
		}

		/// <summary>
		/// Gets the document entry.
		/// </summary>
		[SboColumnDefinition("DocEntry", IsPrimaryKey = true)]
		public int DocEntry
		{
			get { return m_stockTransfer.DocEntry; }
		}

		/// <summary>
		/// Gets or sets the card code.
		/// </summary>
		[SboColumnDefinition("CardCode", IsPrimaryKey = true)]
		public string CardCode
		{
			get { return m_stockTransfer.CardCode; }
			set { m_stockTransfer.CardCode = value; }
		}

		/// <summary>
		/// Gets or sets the series.
		/// </summary>
		[SboColumnDefinition("Series", IsPrimaryKey = true)]
		public int Series
		{
			get { return m_stockTransfer.Series; }
			set { m_stockTransfer.Series = value; }
		}

		/// <summary>
		/// Gets or sets the from warehouse code.
		/// </summary>
		[SboColumnDefinition("Filler", IsPrimaryKey = false)]
		public string FromWareHouse
		{
			get { return m_stockTransfer.FromWarehouse; }
			set { m_stockTransfer.FromWarehouse = value; }
		}

		/// <summary>
		/// Gets or sets the to warehouse code.
		/// </summary>
		[SboColumnDefinition("ToWhsCode", IsPrimaryKey = false)]
		public string ToWarehouse
		{
			get { return m_stockTransfer.ToWarehouse; }
			set { m_stockTransfer.ToWarehouse = value; }
		}

		/// <summary>
		/// Gets the stock transfer lines.
		/// </summary>
		public SboStockTransferLineCollection<T> Lines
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
				// The name has to be a user field defined on the DI object, or the DI API throws.
				return m_stockTransfer.UserFields.Fields.Item(name).Value;
			}
			set
			{
				m_stockTransfer.UserFields.Fields.Item(name).Value = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				// The null check and reset let Dispose run more than once without releasing twice.
				if (m_stockTransfer != null)
				{
					Marshal.ReleaseComObject(m_stockTransfer);
					m_stockTransfer = null;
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
			get { return Convert.ToString((int)m_stockTransfer.DocObjectCode); }
		}
	}
}
