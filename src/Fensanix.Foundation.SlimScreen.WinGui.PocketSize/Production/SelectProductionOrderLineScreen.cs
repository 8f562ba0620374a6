using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize;
using Fensanix.Foundation.WinGui.PocketSize;
using System.Reflection;
using Convert = System.Convert;
using TextBox = Fensanix.Foundation.WinGui.TextBox;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Production
{
	/// <summary> /// Screen for select a <see cref="ProductionOrderGroupedLine" /> /// /// </summary>
	public class SelectProductionOrderLineScreen : BaseScreen, ISelectProductionOrderLineScreen, IBaseScreen
	{
		/// <summary> /// Reply channel to send events that happened on the screen /// </summary>
		private ISelectProductionOrderLineScreenReply m_replyChannel;
		/// <summary> /// Field for grouped PO lines dataset /// </summary>
		private DataSet m_dsProductionOrderLine = new DataSet();
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		// Constructor /// <summary>
		/// Constructor
		/// </summary>
		public SelectProductionOrderLineScreen()
		{
			InitializeComponent();
			// Enable back, forward and refresh buttons
			EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back | ToolBarButtons.RefreshContent);

			// Maps data set column names to the visualizer's property names for each grid row.
			Fensanix.Foundation.WinGui.DataGridControlRowRenderer dataGridRenderer = new Fensanix.Foundation.WinGui.DataGridControlRowRenderer(typeof(ProductionOrderLineVisualizer));
			dataGridRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductionOrderLineDataSet.Columns.ITEMDESCRIPTION.Name, "ItemDescription"));
			dataGridRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductionOrderLineDataSet.Columns.QUANTITY.Name, "Quantity"));
			dataGridRenderer.PropertyMappings.Add(new Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductionOrderLineDataSet.Columns.ITEMCODE.Name, "ItemCode"));
			m_dgProductionOrderLine.ControlRowRenderer = dataGridRenderer;

		}
		#region Event Handlers
		protected override /// <see cref="Control.OnLoad" />
		void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Binds only when a data set with a table has been supplied.
			if (m_dsProductionOrderLine.Tables.Count > 0)
			{
				m_dgProductionOrderLine.DataSource = m_dsProductionOrderLine.Tables[0];
			}
			m_txtProductionOrderLine.Focus();
		}

		private /// <summary>
				/// Handler executed when production order textbox content changes.
				/// Performs a search and fills the grid with the filtered result.
				/// </summary>
				/// <param name="sender"></param>
				/// <param name="e"></param>
		void m_txtProductionOrder_TextChanged(object sender, EventArgs e)
		{
			if (m_dsProductionOrderLine.Tables.Count == 0)
			{
				return;
			}
			// Clone copies only the schema. Matching rows are added by value through ItemArray
			// because a DataRow cannot belong to two tables, and the full data set stays intact
			// for the next keystroke.
			DataSet screenData = m_dsProductionOrderLine.Clone();
			//search for item code or item description
			var matchedRows =
				m_dsProductionOrderLine.Tables[0].Select(
					KnownDataSets.ProductionOrderLineDataSet.Columns.ITEMCODE.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtProductionOrderLine.Text)) +
					"*' OR " + KnownDataSets.ProductionOrderLineDataSet.Columns.ITEMDESCRIPTION.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtProductionOrderLine.Text)) + "*'");
			foreach (DataRow selectedRow in matchedRows)
			{
				screenData.Tables[0].Rows.Add(selectedRow.ItemArray);
			}
			// Rebinding on every change shows only the rows that match the current text.
			m_dgProductionOrderLine.DataSource = screenData.Tables[0];
		}
		#endregion

		/// <summary>
		/// Escapes a value so it can be used as a literal inside a LIKE filter expression.
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			// Null and empty input are returned unchanged.
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}
			StringBuilder escaped = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				switch (c)
				{
					case '[':
					case ']':
					case '%':
					case '*':
						// Wildcard and bracket characters are wrapped in brackets so they match
						// literally, e.g. "50%" becomes "50[%]". Each input character is handled
						// once, so the brackets added here are never escaped again.
						escaped.Append('[').Append(c).Append(']');
						break;
					// The value sits inside a single-quoted filter literal, so a quote is doubled,
					// e.g. "O'Neil" becomes "O''Neil".
					case '\'':
						escaped.Append("''");
						break;
					default:
						escaped.Append(c);
						break;
				}
			}
			return escaped.ToString();
		}

		#region ISelectProductionOrderLineScreen Members
		public /// <summary>
		/// Sets the reply channel this UI will sent notifications to.
		/// This is usually an UI logic.
		/// </summary>
		ISelectProductionOrderLineScreenReply ReplyChannel
		{
			set
			{
				m_replyChannel = value;
			}
		}
		///<summary>Sets the data set of  grouped PO lines display in grid.</summary>
		public DataSet ProductionOrderLineDS
		{
			set
			{
				// The data set is checked before it is stored, so one that fails the check never
				// replaces the current one.
				KnownDataSets.ProductionOrderLineDataSet.ValidateMatchesDataSet(value);
				m_dsProductionOrderLine = value;
			}
		}

		protected override /// <summary>
		/// Processes forward button operation.
		/// By default, send ProductionOrderLineSelected call to the UI logic.
		/// </summary>
		void Forward()
		{
			// production order has been selected
			SendProductionOrderLineSelected();
		}

		protected override /// <summary>
		/// Processes back button operation.
		/// By default, sends BackRequested call to the UI logic.
		/// </summary>
		void Back()
		{
			SendBackRequested();
		}

		protected override /// <summary>
		/// Processes Refresh button operation.
		/// By default, sends RefreshRequested call to the UI logic.
		/// </summary>
		void RefreshContent()
		{
			// send refreshrequested event to UI Logic
			PrepareToSendReply();
			m_replyChannel.RefreshRequested();
		}
		#endregion
		/// <summary> /// Send back request to the UI logic /// </summary>
		private void SendBackRequested()
		{
			// send backrequested event to UI Logic
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}
		private /// <summary>
				/// Sends a ProductionOrderLine Selected event to the UI Logic.
				/// If no production order line is selected, notifies invalid input.
				/// </summary>
		void SendProductionOrderLineSelected()
		{
			if (m_dgProductionOrderLine.DataGridView.SelectedRows.Count > 0)
			{
				// send po selected event to UI Logic
				if (!ForwardValidation())
				{
					return;
				}
				PrepareToSendReply();
				// MultiSelect is false, so the first selected row is the only one. The line number
				// cell is converted to an int for the reply.
				m_replyChannel.ProductionOrderLineSelected(System.Convert.ToInt32(m_dgProductionOrderLine.DataGridView.SelectedRows[0].Cells[KnownDataSets.ProductionOrderLineDataSet.Columns.PRODUCTION_ORDER_LINE_NUM.Name].Value));
			}
			else
			{
				// invalid input
				NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
				// Focusing the grid raises its Enter handler, which moves focus on to the text
				// box.
				m_dgProductionOrderLine.Focus();
			}
		}
		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
		private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgProductionOrderLine;
		[ControlCustomization("txtProductionOrderLine", false)]
		private TextBoxWithHint m_txtProductionOrderLine;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.m_dgProductionOrderLine = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
			this.m_txtProductionOrderLine = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
			this.SuspendLayout();
			// 
			// m_dgProductionOrderLine
			// 
			this.m_dgProductionOrderLine.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_dgProductionOrderLine.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.m_dgProductionOrderLine.ColumnHeadersHeight = 23;
			this.m_dgProductionOrderLine.ColumnHeadersVisible = false;
			this.m_dgProductionOrderLine.DataSource = null;
			this.m_dgProductionOrderLine.Location = new System.Drawing.Point(0, 72);
			this.m_dgProductionOrderLine.Margin = new System.Windows.Forms.Padding(2);
			this.m_dgProductionOrderLine.MultiSelect = false;
			this.m_dgProductionOrderLine.Name = "m_dgProductionOrder";
			this.m_dgProductionOrderLine.Size = new System.Drawing.Size(240, 209);
			this.m_dgProductionOrderLine.TabIndex = 25;
			this.m_dgProductionOrderLine.Enter += new System.EventHandler(this.m_dgProductionOrderLine_Enter);
			// 
			// m_txtProductionOrderLine
			// 
			this.m_txtProductionOrderLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_txtProductionOrderLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtProductionOrderLine.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_txtProductionOrderLine.ForeColor = System.Drawing.Color.Black;
			this.m_txtProductionOrderLine.LocalizationKey = null;
			this.m_txtProductionOrderLine.Location = new System.Drawing.Point(3, 42);
			this.m_txtProductionOrderLine.Margin = new System.Windows.Forms.Padding(2);
			this.m_txtProductionOrderLine.Name = "m_txtProductionOrder";
			this.m_txtProductionOrderLine.Size = new System.Drawing.Size(234, 26);
			this.m_txtProductionOrderLine.TabIndex = 26;
			this.m_txtProductionOrderLine.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_txtProductionOrderLine.TextChanged += new System.EventHandler(this.m_txtProductionOrder_TextChanged);
			// 
			// SelectProductionOrderLineScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_txtProductionOrderLine);
			this.Controls.Add(this.m_dgProductionOrderLine);
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "SelectProductionOrderLineScreen";
			this.Controls.SetChildIndex(this.m_dgProductionOrderLine, 0);
			this.Controls.SetChildIndex(this.m_txtProductionOrderLine, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		public override /// <summary>
		/// If the event notified is of type <see cref="KeyEventArgs"/>
		/// we process "special" keys like, back, forward.
		/// </summary>
		void InterceptKeyDown(KeyEventArgs e)
		{
			// Handled is set from the grid before the base runs, so the base sees whether the grid
			// used the key.
			e.Handled = m_dgProductionOrderLine.ProcessKey(e.KeyCode);
			base.InterceptKeyDown(e);
		}
		#region IBaseScreen Members
		/// <summary> /// Sets the <see cref="BaseReplyChannel" /> to listen for general screen events /// </summary>
		/// <value>The reply channel for base events.</value>
		IBaseScreenReply IBaseScreen.BaseReplyChannel { set { this.BaseReplyChannel = value; } }
		TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons { set { this.ListOfQuickAccessButtons = value; } }
		string IBaseScreen.CallingWorkflow { set { this.CallingWorkflow = value; } }
		#endregion
		private void m_dgProductionOrderLine_Enter(object sender, EventArgs e)
		{
			// Focus always goes back to the filter box, so scanner input lands there rather than
			// in the grid.
			m_txtProductionOrderLine.Focus();
		}
	}
}
