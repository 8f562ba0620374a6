/*
 * Lets the user pick a production order from a list by typing or scanning into a filter box above
 * the grid. The caller sets ProductionOrderDS and ReplyChannel, and optionally
 * ReferenceFieldOnScan and EnabledToolBarButtons, before the screen loads. OnLoad maps data set
 * columns onto ProductionOrderVisualizer properties, binds the first table and focuses the text
 * box. Typing narrows the grid to a copy of the matching rows, and Enter chooses an order from
 * what is visible or by an exact match. Every reply calls PrepareToSendReply first, and a chosen
 * order is sent as its DocEntry converted to an int.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Production
{
	public class SelectProductionOrderByDocEntryScreen : BaseScreen, ISelectProductionOrderByDocEntryScreen
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private ISelectProductionOrderByDocEntryScreenReply m_replyChannel;
		/// <summary>
		/// Starts as an empty data set, so the Tables.Count checks in OnLoad and the text handler
		/// work before ProductionOrderDS is set.
		/// </summary>
		private DataSet m_dsProductionOrder = new DataSet();
		/// <summary>
		/// Null means ReferenceFieldOnScan falls back to the doc-num-as-string column.
		/// </summary>
		private string m_referenceFieldOnScan;
		/// <summary>
		/// None (never set) makes OnLoad substitute a default button set.
		/// </summary>
		private ToolBarButtons m_enabledToolBarButtons;
		private IContainer components;

		#region IBaseScreen implementation

		/// <summary>
		/// These explicit interface members only forward to the base class setters.
		/// </summary>
		IBaseScreenReply IBaseScreen.BaseReplyChannel 
		{
			set { base.BaseReplyChannel = value; }
		}

		TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
		{
			set { base.ListOfQuickAccessButtons = value; }
		}

		string IBaseScreen.CallingWorkflow
		{
			set { base.CallingWorkflow = value; }
		}

		#endregion

		public SelectProductionOrderByDocEntryScreen()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			DataGridControlRowRenderer controlRendererInitializer = new DataGridControlRowRenderer(typeof(ProductionOrderVisualizer));
			controlRendererInitializer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductionOrderDataSet.Columns.DUE_DATE.Name, "DueDate"));
			controlRendererInitializer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductionOrderDataSet.Columns.CUSTOMER_DESCRIPTION.Name, "Customer"));
			controlRendererInitializer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductionOrderDataSet.Columns.ITEMDESCRIPTION.Name, "ItemDescription"));
			// The visualizer's DocNum is fed from ReferenceFieldOnScan, so changing that field
			// changes both the number shown and the column used for matching.
			controlRendererInitializer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ReferenceFieldOnScan, "DocNum"));
			controlRendererInitializer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductionOrderDataSet.Columns.PRODUCTION_ORDER_TYPE.Name, "ProductionOrderType"));
			controlRendererInitializer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductionOrderDataSet.Columns.TORDENIA_PRODUCTION_STATUS.Name, "TordeniaProductionStatus"));
			controlRendererInitializer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductionOrderDataSet.Columns.TORDENIA_BATCH_NUM.Name, "TordeniaBatchNum"));
			controlRendererInitializer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductionOrderDataSet.Columns.PRODUCTION_LINE_CODE.Name, "ProductionLine"));
			m_dgProductionOrder.ControlRowRenderer = controlRendererInitializer;

			m_dgProductionOrder.DataGridView.RowHeightInfoNeeded += DataGridView_RowHeightInfoNeeded;

			// A local copy is used, so the field itself keeps the caller's value.
			var enabledToolBarButtons = m_enabledToolBarButtons;
			if (enabledToolBarButtons == ToolBarButtons.None)
			{
				// If caller has probably (shouldn't) forgotten to set EnabledToolBarButtons, let's set them to what we require.
				enabledToolBarButtons = ToolBarButtons.Back | ToolBarButtons.RefreshContent | ToolBarButtons.TimeRegistration
					| ToolBarButtons.Forward;
			}
			EnableToolBarButtons(enabledToolBarButtons);

			base.OnLoad(e);

			// If no data set was supplied, the grid stays unbound and the text handler filters
			// nothing. The Enter handler reads the grid's DataTable, so it needs one.
			if (m_dsProductionOrder.Tables.Count > 0)
				m_dgProductionOrder.DataSource = m_dsProductionOrder.Tables[0];

			m_txtProductionOrder.Focus();
		}

		/// <summary>
		/// Once a row's Tag holds its visualizer, that visualizer's PreferredHeight is used. Before
		/// that, the height is estimated from the bound row: 90 when the batch number has a value,
		/// and 75 when it is null or empty.
		/// </summary>
		void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
		{
			var row = m_dgProductionOrder.DataGridView.Rows[e.RowIndex];
			var visualizer = row.Tag as ProductionOrderVisualizer;
			if (visualizer != null)
			{
				e.Height = visualizer.PreferredHeight;
				return;
			}

			e.Height = Tester.IsNullOrEmpty(((DataRowView)row.DataBoundItem)[ProductionOrderDataSet.Columns.TORDENIA_BATCH_NUM.Name]) ? 75 : 90;
		}

		/// <summary>
		/// Nothing is filtered until a data set is present. Text that is empty after StripAimIds
		/// rebinds the full table. Otherwise the LIKE filter covers the reference field, customer,
		/// item description and doc number. For example, "12" matches any row with "12" anywhere in
		/// those columns. Clone copies only the schema, and the matching rows are copied in by
		/// value, so the source table is never changed.
		/// </summary>
		private void m_txtProductionOrder_TextChanged(object sender, EventArgs e)
		{
			if (m_dsProductionOrder.Tables.Count == 0)
			{
				return;
			}
			if (string.IsNullOrEmpty(BarcodeHelper.StripAimIds(m_txtProductionOrder.Text)))
			{
				m_dgProductionOrder.DataSource = m_dsProductionOrder.Tables[0];
			}
			else
			{
				var likeCondition = ReferenceFieldOnScan + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtProductionOrder.Text)) + "*' "
					+ "OR " + ProductionOrderDataSet.Columns.CUSTOMER_DESCRIPTION.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtProductionOrder.Text)) + "*' "
					+ "OR " + ProductionOrderDataSet.Columns.ITEMDESCRIPTION.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtProductionOrder.Text)) + "*' "
					+ "OR " + ProductionOrderDataSet.Columns.PRODUCTION_ORDER_DOC_NUM_AS_STRING.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtProductionOrder.Text)) + "*'";

				var filteredDataSource = m_dsProductionOrder.Tables[0].Clone();

				foreach (DataRow dataRow in m_dsProductionOrder.Tables[0].Select(likeCondition))
					filteredDataSource.Rows.Add(dataRow.ItemArray);

				m_dgProductionOrder.DataSource = filteredDataSource;
			}
		}

		/// <summary>
		/// In a DataColumn LIKE expression, *, %, [ and ] are wrapped in brackets so each matches
		/// literally, and a single quote is doubled so the value stays inside its quoted literal.
		/// For example, "A*B's" becomes "A[*]B''s". Null gives an empty string.
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			if (value == null)
				return string.Empty;

			var builder = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '*' || c == '%' || c == '[' || c == ']')
					builder.Append('[').Append(c).Append(']');
				else if (c == '\'')
					builder.Append("''");
				else
					builder.Append(c);
			}
			return builder.ToString();
		}

		/// <summary>
		/// Only quotes are escaped here, because this is used with "=" comparisons, where wildcards
		/// have no meaning.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			return value == null ? string.Empty : value.Replace("'", "''");
		}

		protected override void Forward()
		{
			SendProductionOrderSelected();
		}

		protected override void Back()
		{
			SendBackRequested();
		}

		/// <summary>
		/// Needs a selected grid row. Without one it shows an error and returns focus to the text
		/// box with its text selected, so the next scan replaces it.
		/// </summary>
		protected override void Time()
		{
			if (m_dgProductionOrder.DataGridView.SelectedRows.Count > 0)
			{
				PrepareToSendReply();
				m_replyChannel.TimeRequested(Convert.ToInt32(m_dgProductionOrder.DataGridView.SelectedRows[0].Cells[ProductionOrderDataSet.Columns.PRODUCTION_ORDER_DOC_ENTRY.Name].Value));
			}
			else
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
				m_txtProductionOrder.Focus();
				m_txtProductionOrder.SelectAll();
			}
		}

		protected override void RefreshContent()
		{
			PrepareToSendReply();
			m_replyChannel.RefreshRequested();
		}

		/// <summary>
		/// The grid gets the key first, and its result decides Handled before the base class sees
		/// the event.
		/// </summary>
		public override void InterceptKeyDown(KeyEventArgs e)
		{
			e.Handled = m_dgProductionOrder.ProcessKey(e.KeyCode);
			base.InterceptKeyDown(e);
		}

		#region ISelectProductionOrderByDocEntryScreen implementation

		public ISelectProductionOrderByDocEntryScreenReply ReplyChannel
		{
			set { m_replyChannel = value; }
		}

		/// <summary>
		/// ValidateMatchesDataSet runs before the assignment, so if it throws, the previous data
		/// set is kept.
		/// </summary>
		public DataSet ProductionOrderDS
		{
			set
			{
				ProductionOrderDataSet.ValidateMatchesDataSet(value);
				m_dsProductionOrder = value;
			}
		}

		public string ReferenceFieldOnScan
		{
			get { return m_referenceFieldOnScan ?? ProductionOrderDataSet.Columns.PRODUCTION_ORDER_DOC_NUM_AS_STRING.Name; }
			set { m_referenceFieldOnScan = value; }
		}

		/// <summary>
		/// The int is cast straight to the ToolBarButtons flags, and 0 means None.
		/// </summary>
		public int EnabledToolBarButtons
		{
			set { m_enabledToolBarButtons = (ToolBarButtons)value; }
		}

		#endregion

		private void SendBackRequested()
		{
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}

		/// <summary>
		/// Requires a selected row, then ForwardValidation, before the DocEntry of the first
		/// selected row is sent.
		/// </summary>
		private void SendProductionOrderSelected()
		{
			if (m_dgProductionOrder.DataGridView.SelectedRows.Count > 0)
			{
				if (!ForwardValidation())
					return;

				PrepareToSendReply();
				m_replyChannel.ProductionOrderSelected(Convert.ToInt32(m_dgProductionOrder.DataGridView.SelectedRows[0].Cells[ProductionOrderDataSet.Columns.PRODUCTION_ORDER_DOC_ENTRY.Name].Value));
			}
			else
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
				m_txtProductionOrder.Focus();
				m_txtProductionOrder.SelectAll();
			}
		}

		/// <summary>
		/// Focus always returns to the text box, so typed or scanned input keeps landing in the
		/// filter.
		/// </summary>
		private void m_dgProductionOrder_Enter(object sender, EventArgs e)
		{
			m_txtProductionOrder.Focus();
		}

		/// <summary>
		/// Only Enter ('\r') is handled. The row count of the grid's current table, full or
		/// filtered, picks the outcome: one row forwards, no rows reports nothing selected, and
		/// more than one row tries an exact match.
		/// </summary>
		private void m_txtProductionOrder_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				var dt = (DataTable)m_dgProductionOrder.DataSource;
				if (dt.Rows.Count == 1)
				{
					// Forward still needs that single row to be selected in the grid.
					Forward();
				}
				else if (dt.Rows.Count < 1)
				{
					NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), true);
					m_txtProductionOrder.Focus();
					m_txtProductionOrder.SelectAll();
				}
				else if (m_dsProductionOrder.Tables[0].Select(ReferenceFieldOnScan + " = '" + EscapeFilterValue(m_txtProductionOrder.Text) + "'").Length == 1)
				{
					// Several rows passed the LIKE filter, but exactly one row in the full table
					// equals the typed text on the reference field. For example, "12" shows rows
					// 12, 123 and 412, but "= '12'" finds only one of them.
					PrepareToSendReply();
					m_replyChannel.ProductionOrderSelected(Convert.ToInt32(m_dsProductionOrder.Tables[0].Select(ReferenceFieldOnScan + " = '" + EscapeFilterValue(m_txtProductionOrder.Text) + "'")[0][ProductionOrderDataSet.Columns.PRODUCTION_ORDER_DOC_ENTRY.Name]));
				}
				else
				{
					// Reached when several rows are visible and there is no unique exact match.
					NotifyInvalidInput(GetMessage("MSG_ERROR_MULTIPLE_ITEMS_SELECT_FROM_LIST"), true);
					m_txtProductionOrder.Focus();
					m_txtProductionOrder.SelectAll();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			m_dgProductionOrder = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
			m_txtProductionOrder = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
			SuspendLayout();
			// 
			// dgProductionOrder
			// 
			m_dgProductionOrder.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			m_dgProductionOrder.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			m_dgProductionOrder.ColumnHeadersHeight = 23;
			m_dgProductionOrder.ColumnHeadersVisible = false;
			m_dgProductionOrder.DataSource = null;
			m_dgProductionOrder.Location = new System.Drawing.Point(0, 72);
			m_dgProductionOrder.Margin = new Padding(2);
			m_dgProductionOrder.MultiSelect = false;
			m_dgProductionOrder.Name = "m_dgProductionOrder";
			m_dgProductionOrder.RowHeight = 65;
			m_dgProductionOrder.Size = new System.Drawing.Size(240, 209);
			m_dgProductionOrder.TabIndex = 25;
			m_dgProductionOrder.Enter += m_dgProductionOrder_Enter;
			// 
			// m_txtProductionOrder
			// 
			m_txtProductionOrder.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			m_txtProductionOrder.BorderStyle = BorderStyle.FixedSingle;
			m_txtProductionOrder.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			m_txtProductionOrder.ForeColor = System.Drawing.Color.Black;
			m_txtProductionOrder.LocalizationKey = null;
			m_txtProductionOrder.Location = new System.Drawing.Point(3, 42);
			m_txtProductionOrder.Margin = new Padding(2);
			m_txtProductionOrder.Name = "m_txtProductionOrder";
			m_txtProductionOrder.Size = new System.Drawing.Size(234, 26);
			m_txtProductionOrder.TabIndex = 26;
			m_txtProductionOrder.TextAlign = HorizontalAlignment.Center;
			m_txtProductionOrder.TextChanged += m_txtProductionOrder_TextChanged;
			m_txtProductionOrder.KeyPress += m_txtProductionOrder_KeyPress;
			// 
			// SelectProductionOrderByDocEntryScreen
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(m_txtProductionOrder);
			Controls.Add(m_dgProductionOrder);
			Margin = new Padding(2);
			Name = "SelectProductionOrderByDocEntryScreen";
			Controls.SetChildIndex(m_dgProductionOrder, 0);
			Controls.SetChildIndex(m_txtProductionOrder, 0);
			ResumeLayout(false);
			PerformLayout();
		}

		#region Form elements declaration

		[ControlCustomization("txtProductionOrder", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtProductionOrder;
		private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgProductionOrder;

		#endregion
    }
}
