/*
 * Lists suppliers from a workflow-supplied DataSet and narrows the list as the user types or scans
 * into the code box. On each text change, the text is matched against supplier code and name with
 * a substring LIKE filter. If the text parses as a barcode carrying a supplier code, that code is
 * matched instead. Matching rows are copied into a schema clone that is rebound to the grid. Enter
 * in the box sends the supplier when exactly one row remains, and Forward sends the selected row.
 * Back and the optional Stop reply directly.
 */
using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Interfaces.Reception;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
	/// <summary>
	/// Screen for showing suppliers.
	/// </summary>
	public class SelectSupplierScreen : BaseScreen, ISelectSupplierScreen, IBaseScreen
	{
		#region Class Variables

		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private ISelectSupplierScreenReply m_replyChannel;

		private System.ComponentModel.IContainer components;

		private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgSupplier;

		[ControlCustomization("txtSupplierCode", false)]
		private TextBoxWithHint m_txtSupplierCode;

		/// <summary>
		/// Starts empty, so text changes before SupplierDS is set return without filtering.
		/// </summary>
		private DataSet m_dsSuppliers = new DataSet();
		private bool m_showStopButton;
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public SelectSupplierScreen() : base()
		{
			InitializeComponent();

			DataGridControlRowRenderer rowRenderer = new DataGridControlRowRenderer(typeof(SupplierVisualizer));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SupplierDataSet.Columns.SUPPLIER_CODE.Name, "SupplierCode"));
			rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.SupplierDataSet.Columns.SUPPLIER_NAME.Name, "SupplierName"));
			m_dgSupplier.ControlRowRenderer = rowRenderer;
		}

		#endregion

		#region Public Methods

		protected override void OnLoad(EventArgs e)
		{
			// The Stop button appears only if ShowStopButton was set to true before the screen
			// loads.
			if (m_showStopButton)
			{
				this.EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward | ToolBarButtons.Stop);
			}
			else
			{
				this.EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
			}

			base.OnLoad(e);

			if (m_dsSuppliers.Tables.Count > 0)
			{
				// The grid starts with the full, unfiltered first table.
				m_dgSupplier.DataSource = m_dsSuppliers.Tables[0];
			}

			m_txtSupplierCode.Focus();
		}


		/// <summary>
		/// Filters data based on the input code.
		/// </summary>
		private void m_SupplierCode_TextChanged(object sender, EventArgs e)
		{
			if (m_dsSuppliers.Tables.Count == 0)
			{
				return;
			}
			// Clone copies the schema without rows, so filtering never alters the source table.
			DataSet dataSet = m_dsSuppliers.Clone();

			string currentText = this.m_txtSupplierCode.Text;

			if (m_barcodeController != null)
			{
				try
				{
					// The previous container is passed in and replaced by the result of parsing
					// the current text.
					m_barcodeContainer = m_barcodeController.GetScannedData(currentText, false, m_barcodeContainer);

					if (m_barcodeContainer != null && !string.IsNullOrEmpty(m_barcodeContainer.SupplierCode))
					{
						currentText = m_barcodeContainer.SupplierCode;
					}
				}
				catch (Exception ex)
				{
					// On a parse failure the raw text is still used for filtering.
					s_log.Error("Error during barcode parsing", ex);
				}
			}

			// The text is escaped before it goes into the filter. For example, typing a'b produces
			// "<code column> like '*a''b*' OR <name column> like '*a''b*'".
			foreach (DataRow row in m_dsSuppliers.Tables[0].Select(KnownDataSets.SupplierDataSet.Columns.SUPPLIER_CODE.Name
				+ " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(currentText)) + "*'" + " OR "
				+ KnownDataSets.SupplierDataSet.Columns.SUPPLIER_NAME.Name
				+ " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(currentText)) + "*'"
				))
			{
				// ItemArray copies the row's values into a new row of the cloned table.
				dataSet.Tables[0].Rows.Add(row.ItemArray);
			}

			m_dgSupplier.DataSource = dataSet.Tables[0];
		}



		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			Fensanix.Foundation.Validate.IsNotNull(e, nameof(e));

			// Return is marked handled whether or not a supplier is sent. It still reaches
			// base.OnKeyPress below.
			if (m_txtSupplierCode.Focused && e.KeyChar == (char)Keys.Return)
			{
				// The auto-select applies only when the current filter leaves exactly one row.
				if (m_dgSupplier.DataSource is DataTable && ((DataTable)m_dgSupplier.DataSource).Rows.Count == 1)
				{
					SendSupplierSelected();
				}

				e.Handled = true;
			}

			base.OnKeyPress(e);
		}



		/// <summary>
		/// called when the Forward button is clicked
		/// </summary>
		protected override void Forward()
		{
			SendSupplierSelected();
		}


		/// <summary>
		/// called when the Back button is clicked
		/// </summary>
		protected override void Back()
		{
			SendBackRequested();
		}

		protected override void Stop()
		{
			this.PrepareToSendReply();
			this.m_replyChannel.StopRequested();
		}

		private void m_dgSupplier_Enter(object sender, EventArgs e)
		{
			// Focus goes back to the text box so that further typing keeps filtering the list.
			m_txtSupplierCode.Focus();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// sends back reply
		/// </summary>
		private void SendBackRequested()
		{
			this.PrepareToSendReply();
			this.m_replyChannel.BackRequested();
		}

		/// <summary>
		/// sends forward reply
		/// </summary>
		private void SendSupplierSelected()
		{
			// Without a selected row, an error message is shown and focus moves to the grid.
			if (m_dgSupplier.DataGridView.SelectedRows.Count > 0)
			{
				if (!this.ForwardValidation())
				{
					return;
				}

				PrepareToSendReply();
				this.m_replyChannel.SupplierSelected(m_dgSupplier.DataGridView.SelectedRows[0].Cells[KnownDataSets.SupplierDataSet.Columns.SUPPLIER_CODE.Name].Value.ToString());
			}
			else
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
				m_dgSupplier.Focus();
			}
		}

		/// <summary>
		/// Escapes a value for use inside a LIKE pattern of a data table filter.
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			// Null or empty input is returned unchanged.
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}

			StringBuilder builder = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				switch (c)
				{
					case '[':
					case ']':
					case '*':
					case '%':
						// Brackets make wildcard and bracket characters literal; for example,
						// "50%" becomes "50[%]".
						builder.Append('[').Append(c).Append(']');
						break;
					case '\'':
						// A single quote is doubled because the pattern sits inside single quotes
						// in the filter: "a'b" becomes "a''b".
						builder.Append("''");
						break;
					default:
						builder.Append(c);
						break;
				}
			}

			return builder.ToString();
		}

		#endregion

		#region Designer code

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

		private void InitializeComponent()
		{
			this.m_dgSupplier = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
			this.m_txtSupplierCode = new TextBoxWithHint();
			this.SuspendLayout();
			// 
			// m_dgSupplier
			// 
			this.m_dgSupplier.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.m_dgSupplier.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.m_dgSupplier.DataSource = null;
			this.m_dgSupplier.Location = new System.Drawing.Point(0, 81);
			this.m_dgSupplier.Margin = new System.Windows.Forms.Padding(6);
			this.m_dgSupplier.MultiSelect = false;
			this.m_dgSupplier.Name = "m_dgSupplier";
			this.m_dgSupplier.Size = new System.Drawing.Size(240, 202);
			this.m_dgSupplier.TabIndex = 25;
			this.m_dgSupplier.Enter += new EventHandler(this.m_dgSupplier_Enter);
			// 
			// m_txtSupplierCode
			// 
			this.m_txtSupplierCode.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.m_txtSupplierCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_txtSupplierCode.Font = new System.Drawing.Font("Verdana", 11.25F);
			this.m_txtSupplierCode.ForeColor = System.Drawing.Color.Black;
			this.m_txtSupplierCode.LocalizationKey = null;
			this.m_txtSupplierCode.Location = new System.Drawing.Point(3, 46);
			this.m_txtSupplierCode.Name = "m_txtSupplierCode";
			this.m_txtSupplierCode.Size = new System.Drawing.Size(234, 26);
			this.m_txtSupplierCode.TabIndex = 26;
			this.m_txtSupplierCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_txtSupplierCode.TextChanged += new EventHandler(this.m_SupplierCode_TextChanged);
			// 
			// SelectSupplierScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_txtSupplierCode);
			this.Controls.Add(this.m_dgSupplier);
			this.Name = "SelectSupplierScreen";
			this.Controls.SetChildIndex(this.m_dgSupplier, 0);
			this.Controls.SetChildIndex(this.m_txtSupplierCode, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		public override void InterceptKeyDown(KeyEventArgs e)
		{
			// Keys go to the grid first, and Handled records whether the grid consumed the key.
			// The base handler runs either way.
			e.Handled = m_dgSupplier.ProcessKey(e.KeyCode);

			base.InterceptKeyDown(e);
		}

		#region ISelectSupplierScreen Members

		public ISelectSupplierScreenReply ReplyChannel
		{
			set
			{
				m_replyChannel = value;
			}
		}

		public DataSet SupplierDS
		{
			set
			{
				KnownDataSets.SupplierDataSet.ValidateMatchesDataSet(value);
				// The incoming DataSet is validated against the supplier definition before it
				// replaces the current one.
				m_dsSuppliers = value;
			}
		}

		public bool ShowStopButton
		{
			set
			{
				m_showStopButton = value;
			}
		}
		#endregion

		#region IBaseScreen Members

		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set
			{
				BaseReplyChannel = value;
			}
		}

		TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
		{
			set
			{
				ListOfQuickAccessButtons = value;
			}
		}


		string IBaseScreen.CallingWorkflow
		{
			set
			{
				CallingWorkflow = value;
			}
		}

		#endregion
	}
}
