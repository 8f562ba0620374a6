/*
 * Lists move order headers in a grid and draws each row with MOHeaderVisualizer through
 * column-to-property mappings. The MODS setter validates and stores the data set. OnLoad binds its
 * first table, and every change in the text box rebinds the grid to a filtered copy. Forward, or
 * Enter when one row is left, sends the selected row's document entry through the reply channel;
 * Back and refresh send their own requests. ReplyChannel must be set before any of these actions,
 * because each send method dereferences it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Interfaces.MoveOrder;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.MoveOrder
{
	public class SelectMOHeaderScreen : BaseScreen, ISelectMOHeaderScreen
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private ISelectMOHeaderScreenReply m_replyChannel;
		private IContainer components = null;
		private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgMO;
		[ControlCustomization("txtMO", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtMO;
		private DataSet m_dsMO = new DataSet();

		/// <summary>
		/// Default constructor
		/// </summary>
		public SelectMOHeaderScreen()
		{
			InitializeComponent();
			// Turns on every toolbar button except Stop and Settings.
			EnableToolBarButtons(ToolBarButtons.All & ~ToolBarButtons.Stop & ~ToolBarButtons.Settings);

			// The second argument of each mapping names a MOHeaderVisualizer property. Renaming
			// one of those properties means changing the matching string here.
			DataGridControlRowRenderer rowRenderer = new DataGridControlRowRenderer(typeof(MOHeaderVisualizer));
			rowRenderer.PropertyMappings.Add(
				new DataGridControlRowRendererPropertyMapping(
					KnownDataSets.MoveOrderHeaderDataSet.Columns.DUE_DATE.Name, "DueDate")
				);
			rowRenderer.PropertyMappings.Add(
				new DataGridControlRowRendererPropertyMapping(
					KnownDataSets.MoveOrderHeaderDataSet.Columns.DESTINATION_WAREHOUSE_NAME.Name, "DestinationWarehouseName")
				);
			rowRenderer.PropertyMappings.Add(
				new DataGridControlRowRendererPropertyMapping(
					KnownDataSets.MoveOrderHeaderDataSet.Columns.MO_DOC_ENTRY.Name, "DocEntry")
				);
			rowRenderer.PropertyMappings.Add(
				new DataGridControlRowRendererPropertyMapping(
					KnownDataSets.MoveOrderHeaderDataSet.Columns.REMARKS.Name, "Remarks")
				);
			rowRenderer.PropertyMappings.Add(
				new DataGridControlRowRendererPropertyMapping(
					KnownDataSets.MoveOrderHeaderDataSet.Columns.SOURCE_WAREHOUSE_NAME.Name, "SourceWarehouseName")
				);
			m_dgMO.ControlRowRenderer = rowRenderer;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// A set assigned after load is shown through the current filter by the MODS setter.
			if (m_dsMO.Tables.Count > 0)
			{
				m_dgMO.DataSource = m_dsMO.Tables[0];
			}

			// Focuses the filter box so that typed or scanned input goes straight into the filter.
			m_txtMO.Focus();
		}

		private void m_txtMO_TextChanged(object sender, EventArgs e)
		{
			// With no table loaded there is nothing to filter, and the grid keeps its current
			// source.
			if (m_dsMO.Tables.Count == 0)
			{
				return;
			}
			// Clone copies only the schema. Matching rows go into an empty table with the same
			// columns, and the full set stays intact for later filters.
			DataSet filteredDs = m_dsMO.Clone();
			try
			{
				// Strips AIM identifiers from the input, escapes it, and keeps rows where any of
				// four columns contains it. The document entry is matched through its string
				// column. For example, "A01" keeps rows whose source, destination, remarks or
				// entry text contains "A01".
				foreach (DataRow row in m_dsMO.Tables[0].Select(
					KnownDataSets.MoveOrderHeaderDataSet.Columns.DESTINATION_WAREHOUSE_NAME.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtMO.Text)) + "*' OR " +
					KnownDataSets.MoveOrderHeaderDataSet.Columns.REMARKS.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtMO.Text)) + "*' OR " +
					KnownDataSets.MoveOrderHeaderDataSet.Columns.SOURCE_WAREHOUSE_NAME.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtMO.Text)) + "*' OR " +
					KnownDataSets.MoveOrderHeaderDataSet.Columns.MO_DOC_ENTRY_AS_STRING.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtMO.Text)) + "*'"
					))
				{
					// Copies the values through ItemArray, because a DataRow can belong to only
					// one table.
					filteredDs.Tables[0].Rows.Add(row.ItemArray);
				}
			}
			finally
			{
				// Rebinds the grid even if Select throws, showing whatever rows were collected;
				// the exception still propagates.
				m_dgMO.DataSource = filteredDs.Tables[0];
			}

		}

		protected override void Forward()
		{
			SendMOSelected();
		}

		protected override void Back()
		{
			SendBackRequested();
		}

		protected override void RefreshContent()
		{
			PrepareToSendReply();
			m_replyChannel.RefreshRequested();
		}

		public override void InterceptKeyDown(KeyEventArgs e)
		{
			// The grid gets the key first, and its result sets Handled before the base handling
			// runs.
			e.Handled = m_dgMO.ProcessKey(e.KeyCode);

			base.InterceptKeyDown(e);
		}

		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			// This is a fallback mechanism to check for hardware keypress when the key event of the screen
			// has not been launched - this happens when Enter is pressed on the textbox. The Enter press should
			// work as a click on the DataGrid
			if (m_txtMO.Focused && e.KeyChar == '\r')
			{
				// Enter selects only when the filter leaves exactly one row. Otherwise it is
				// swallowed without any action.
				if (m_dgMO.DataSource is DataTable && ((DataTable)m_dgMO.DataSource).Rows.Count == 1)
				{
					SendMOSelected();
				}

				e.Handled = true;
			}

			base.InterceptKeyPress(e);
		}

		public ISelectMOHeaderScreenReply ReplyChannel
		{
			set { m_replyChannel = value; }
		}

		public DataSet MODS
		{
			set
			{
				// Validation runs before the field is replaced, so if it throws, the previously
				// held set stays.
				KnownDataSets.MoveOrderHeaderDataSet.ValidateMatchesDataSet(value);
				m_dsMO = value;
				// Before the control is created, OnLoad does the binding. After that, the filter
				// is re-run with the current text so that new data respects it.
				if (Created && m_dsMO.Tables.Count > 0)
				{
					m_txtMO_TextChanged(m_txtMO, EventArgs.Empty);
				}
			}
		}

		#region private methods

		private void SendBackRequested()
		{
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}

		private void SendMOSelected()
		{
			// When ForwardValidation fails, nothing is sent and no message is shown from here.
			if (m_dgMO.DataGridView.SelectedRows.Count > 0)
			{
				if (!ForwardValidation())
					return;

				// PrepareToSendReply runs before every reply-channel call in this class.
				PrepareToSendReply();
				m_replyChannel.MOSelected(Convert.ToInt32(m_dgMO.DataGridView.SelectedRows[0].Cells[KnownDataSets.MoveOrderHeaderDataSet.Columns.MO_DOC_ENTRY.Name].Value));
			}
			else
			{
				// With no row selected, shows a message and moves focus to the grid.
				NotifyInvalidInput(base.GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
				m_dgMO.Focus();
			}
		}

		/// <summary>
		/// Makes the input literal inside a LIKE pattern by wrapping the wildcards and brackets in
		/// brackets and doubling single quotes, so the string literal is not ended early. For
		/// example, 50%'A becomes 50[%]''A. A null or empty value is returned unchanged.
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			if (string.IsNullOrEmpty(value))
				return value;

			StringBuilder escaped = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '*' || c == '%' || c == '[' || c == ']')
					escaped.Append('[').Append(c).Append(']');
				else if (c == '\'')
					escaped.Append("''");
				else
					escaped.Append(c);
			}
			return escaped.ToString();
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region IBaseScreen Members

		/// <summary>
		/// These explicit interface members only forward to the base class properties of the same
		/// names.
		/// </summary>
		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set { this.BaseReplyChannel = value; }
		}

		TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
		{
			set { this.ListOfQuickAccessButtons = value; }
		}

		string IBaseScreen.CallingWorkflow
		{
			set { this.CallingWorkflow = value; }
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_dgMO = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
			this.m_txtMO = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
			this.SuspendLayout();
			// 
			// m_dgMO
			// 
			this.m_dgMO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_dgMO.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.m_dgMO.ColumnHeadersHeight = 23;
			this.m_dgMO.ColumnHeadersVisible = false;
			this.m_dgMO.DataSource = null;
			this.m_dgMO.Location = new System.Drawing.Point(0, 72);
			this.m_dgMO.MultiSelect = false;
			this.m_dgMO.Name = "m_dgMO";
			this.m_dgMO.RowHeight = 59;
			this.m_dgMO.Size = new System.Drawing.Size(240, 208);
			this.m_dgMO.TabIndex = 25;
			// 
			// m_txtMO
			// 
			this.m_txtMO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_txtMO.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtMO.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular);
            this.m_txtMO.ForeColor = System.Drawing.Color.Black;
			this.m_txtMO.LocalizationKey = null;
			this.m_txtMO.Location = new System.Drawing.Point(3, 40);
			this.m_txtMO.Name = "m_txtMO";
			this.m_txtMO.Size = new System.Drawing.Size(234, 26);
			this.m_txtMO.TabIndex = 26;
			this.m_txtMO.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_txtMO.TextChanged += new EventHandler(this.m_txtMO_TextChanged);
			// 
			// SelectMOHeaderScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_txtMO);
			this.Controls.Add(this.m_dgMO);
			this.Name = "SelectMOHeaderScreen";
			this.Controls.SetChildIndex(this.m_dgMO, 0);
			this.Controls.SetChildIndex(this.m_txtMO, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
  }
}
