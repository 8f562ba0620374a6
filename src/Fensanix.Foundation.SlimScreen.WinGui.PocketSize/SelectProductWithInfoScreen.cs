/*
 * Lets a handheld user pick a product from a grid in one of three ways: typing text that narrows
 * the grid, scanning a GS1 barcode whose GTIN is looked up in the product table, or confirming the
 * highlighted row. Callers set the screen up through write-only properties, mainly ProductDS and
 * ReplyChannel, before it loads. OnLoad then binds the grid to the first table and shows or hides
 * the extra button. Typed text is filtered into a copied table, Enter or Forward sends the chosen
 * row or product code, and scans arrive through BarCodeScanned. Each reply goes out on
 * m_replyChannel and is always preceded by PrepareToSendReply.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	/// <summary>
	/// Screen that contains a barcode text box, a product datagrid and two buttons OK and CANCEL. The text box filters the products shown in the datagrid.
	/// </summary>
	public class SelectProductWithInfoScreen : BarcodeBaseScreen, ISelectProductWithInfoScreen
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private ISelectProductWithInfoScreenReply m_replyChannel;
		private bool m_allowNoSelection;
		private string m_buttonKey;
		private bool m_allowToSendEnteredText;

        /// <summary>
        /// Starts as an empty DataSet with no tables, which is why each reader checks Tables.Count
        /// before touching Tables[0].
        /// </summary>
        private DataSet m_dsProduct = new DataSet();
        /// <summary>
        /// When true, selection replies carry the whole DataRow instead of only its product code.
        /// </summary>
        private bool m_sendSelectedRow;
		private Container components;

		private TableLayoutPanel tlpProduct;

		[ControlCustomization("btn1", false)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;

		private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgProduct;

        /// <summary>
        /// Handed to the barcode container in OnLoad; several paths later replace the container's
        /// object with a fresh GS1Data, so this field holds only the first one.
        /// </summary>
        private GS1Data m_gs1DataObject = new GS1Data();

		public SelectProductWithInfoScreen()
		{
			InitializeComponent();
			EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
		    // Each mapping links a product data set column to a property of the visualizer that
		    // draws one grid row.
		    DataGridControlRowRenderer controlRowRenderer = new DataGridControlRowRenderer(typeof(ProductWithInfoVisualizer));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductDataSet.Columns.PRODUCT_DESCRIPTION.Name, "ItemDescription"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductDataSet.Columns.PRODUCT_CODE.Name, "ItemCode"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductDataSet.Columns.LOCATION_CODES.Name, "StorageLocations"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductDataSet.Columns.PACKAGING_TYPE_QUANTITY.Name, "ItemPackagingTypes"));
            m_dgProduct.ControlRowRenderer = controlRowRenderer;
        }

		protected override void OnLoad(EventArgs e)
		{
			// Set before base.OnLoad, so the container already holds a GS1 object whose GTIN the
			// key handler can read.
			BarcodeContainerObject.GS1DataObject = this.m_gs1DataObject;

            m_showErrorAsync = false;

            base.OnLoad(e);

			// If ProductDS was never set, the grid stays unbound, and filtering and GTIN lookup find
			// nothing.
			if (m_dsProduct.Tables.Count > 0)
			{
				m_dgProduct.DataSource = m_dsProduct.Tables[0];
			}

			// A non-empty button key shows m_btn1 and gives its layout row a height of 25;
			// otherwise the row collapses to 0 so the grid fills the panel.
			if (!string.IsNullOrEmpty(m_buttonKey))
			{
                m_btn1.SetHideKeyAndButtonText(this, m_buttonKey);
				m_btn1.Visible = true;
				tlpProduct.RowStyles[1].Height = 25;
			}
			else
			{
				tlpProduct.RowStyles[1].Height = 0;
				m_btn1.Visible = false;
			}

			m_txtBarCode.Focus();
		}
		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			Fensanix.Foundation.Validate.IsNotNull(e, "e");

			// Only keys typed while the barcode box has focus are examined here; base.OnKeyPress
			// runs for every key either way.
			if (m_txtBarCode.Focused)
			{
				// Text holding a GS1 FNC character is a scan being assembled, so the key also goes
				// to the base barcode handling.
				if (BarcodeHelper.HasGS1FncCharacter(m_txtBarCode.Text))
				{
					base.InterceptKeyPress(e);
				}

				if (e.KeyChar == '\r')
				{
					// Enter with no parsed GTIN counts as manual input. If exactly one row is left
					// in the bound, possibly filtered, table, it is selected. Otherwise the
					// stripped text is sent when that is allowed.
					if (string.IsNullOrWhiteSpace(BarcodeContainerObject.GS1DataObject.GTIN))
					{
					    BarcodeContainerObject.GS1DataObject = new GS1Data();
						if (m_dgProduct.DataSource is DataTable && ((DataTable) m_dgProduct.DataSource).Rows.Count == 1)
						{
							SendProductSelected();
						}
						else if (m_allowToSendEnteredText && !string.IsNullOrEmpty(BarcodeHelper.StripAimIds(m_txtBarCode.Text)))
						{
							SendEnteredText();
						}

						e.Handled = true;
					}
					// Clearing the box raises TextChanged, which re-runs the filter on the emptied
					// text.
					m_txtBarCode.Text = String.Empty;
				}
			}
			base.OnKeyPress(e);
		}

		protected override void BarCodeScanned()
		{
			SendSSCCScanned();
		}

		private void SendSSCCScanned()
		{
			GS1Data gs1Data = this.BarcodeContainerObject.GS1DataObject;
		    // GTINLU stands in for a missing GTIN. The lookup compares the GTIN column with the
		    // value stripped of AIM identifiers and replies with the first matching row.
		    if (!string.IsNullOrWhiteSpace(gs1Data.GTIN) || !string.IsNullOrWhiteSpace(gs1Data.GTINLU))
			{
			    if (string.IsNullOrWhiteSpace(gs1Data.GTIN))
			    {
			        gs1Data.GTIN = gs1Data.GTINLU;
			    }

				DataRow[] rows = m_dsProduct.Tables.Count == 0 ? new DataRow[0] : m_dsProduct.Tables[0].Select(KnownDataSets.ProductDataSet.Columns.GTIN.Name + " = " + BarcodeHelper.StripAimIds(gs1Data.GTIN));

				// No match reports an error and resets the GS1 data, so the next scan starts
				// clean.
				if (rows == null || rows.Length == 0)
				{
					NotifyInvalidInput(GetMessage("MSG_ERROR_INCORRECT_PRODUCT"), false);
				    this.BarcodeContainerObject.GS1DataObject = new GS1Data();
				}
				else
				{
					PrepareToSendReply();
					m_replyChannel.RowSelected(rows[0], this.BarcodeContainerObject);
				}
			}
            else if (string.IsNullOrEmpty(gs1Data.Sscc))
            {
                // With neither a GTIN nor an SSCC, the product is required and an error is shown;
                // a scan that carries only an SSCC gets no reply here.
                this.NotifyInvalidInput(this.GetMessage("MSG_ERROR_PRODUCT_NOT_OPTIONAL"), false);
                this.BarcodeContainerObject.GS1DataObject = new GS1Data();
            }
		}
            
		private void m_txtProduct_TextChanged(object sender, EventArgs e)
		{
			if (m_dsProduct.Tables.Count == 0)
			{
				return;
			}
			// Skipped while the text holds an FNC character, so a scan in progress does not
			// refilter the grid.
			if (!BarcodeHelper.HasGS1FncCharacter(m_txtBarCode.Text))
			{
				// Matches are copied by value into a schema clone, leaving m_dsProduct untouched.
				// The grid then shows rows of the clone, so RowSelected from the grid returns a
				// row of that copy, not of ProductDS.
				DataSet tempDatasetForFilteredRows = m_dsProduct.Clone();
				// Typing ab tests the code, description and GTIN columns each with like '*ab*',
				// joined by OR, so a row matches if any of the three contains the text.
				string filterText = EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtBarCode.Text));

				//get the filtered rows
				DataRow[] filteredRows = m_dsProduct.Tables[0].Select(
					KnownDataSets.ProductDataSet.Columns.PRODUCT_CODE.Name + " like '*" + filterText + "*'" +
					" OR " +
					KnownDataSets.ProductDataSet.Columns.PRODUCT_DESCRIPTION.Name + " like '*" + filterText + "*'" +
					" OR " +
					KnownDataSets.ProductDataSet.Columns.GTIN.Name + " like '*" + filterText + "*'");

				foreach (DataRow dr in filteredRows)
				{
					tempDatasetForFilteredRows.Tables[0].Rows.Add(dr.ItemArray);	
				}

				this.m_dgProduct.DataSource = tempDatasetForFilteredRows.Tables[0];

			}
		}

		/// <summary>
		/// Makes user text literal inside a DataTable LIKE pattern. Wildcard and bracket characters
		/// are wrapped in brackets and single quotes are doubled, so 50%'s becomes 50[%]''s. Null
		/// or empty input is returned unchanged.
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}

			StringBuilder escaped = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '*' || c == '%' || c == '[' || c == ']')
				{
					escaped.Append('[').Append(c).Append(']');
				}
				else if (c == '\'')
				{
					escaped.Append("''");
				}
				else
				{
					escaped.Append(c);
				}
			}
			return escaped.ToString();
		}

		protected override void Forward()
		{
		    // Clearing the GS1 data first keeps an earlier scan's values out of a manual
		    // confirmation.
		    BarcodeContainerObject.GS1DataObject = new GS1Data();
			SendProductSelected();
		}

		protected override void Back()
		{
			SendBackRequested();
		}

		private void btn_Click(object sender, EventArgs e)
		{
			PrepareToSendReply();
			m_replyChannel.ButtonClicked();
		}

		private void m_dgProduct_Enter(object sender, EventArgs e)
		{
			// Focus always goes back to the barcode box, so typing and scanning keep reaching it.
			m_txtBarCode.Focus();
		}

		public override void InterceptKeyDown(KeyEventArgs e)
		{
			// The grid gets first pick of each key, so navigation keys can move the selection
			// while focus stays in the barcode box; the base handler still runs, with Handled set
			// from the grid's result.
			e.Handled = m_dgProduct.ProcessKey(e.KeyCode);
			base.InterceptKeyDown(e);
		}


        #region ISelectProductWithInfoScreen Members

	    private void SendBackRequested()
		{
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}

		private void SendProductSelected()
		{
			// ForwardValidation gates both sending branches. With no selected row,
			// AllowNoSelection sends a null product code; otherwise an error is shown.
			if (m_dgProduct.DataGridView.SelectedRows.Count > 0)
			{
				if (ForwardValidation())
				{
					PrepareToSendReply();
				
					// Without m_sendSelectedRow only the product code cell is sent. Otherwise the
					// whole row is sent, and its DataBoundItem is a DataRowView because the grid
					// is bound to a DataTable.
					if (!m_sendSelectedRow)
					{
						//the row was not requested so send just the selected product code
						m_replyChannel.ProductSelected(m_dgProduct.DataGridView.SelectedRows[0].Cells[KnownDataSets.ProductDataSet.Columns.PRODUCT_CODE.Name].Value.ToString(), this.BarcodeContainerObject);
					}
					else
					{
						//the grid row itself was requested, so send back the whole row
						m_replyChannel.RowSelected(((DataRowView) m_dgProduct.DataGridView.SelectedRows[0].DataBoundItem).Row, this.BarcodeContainerObject);
					}
				}
			}
			else if (m_allowNoSelection)
			{
				if (ForwardValidation())
				{
					PrepareToSendReply();
					m_replyChannel.ProductSelected(null, this.BarcodeContainerObject);
				}
			}
			else
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
				// Focusing the grid raises its Enter handler, which moves focus straight back to
				// the barcode box.
				m_dgProduct.Focus();
			}
		}

		private void SendEnteredText()
		{
			// Repeats the caller's check, so entered text is sent only when that is allowed.
			if (m_allowToSendEnteredText)
			{
				PrepareToSendReply();
				m_replyChannel.TextEntered(BarcodeHelper.StripAimIds(m_txtBarCode.Text));
			}
		}

		#endregion


		/// <summary>
		/// These explicit interface setters forward to the base screen's own members.
		/// </summary>
		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set { base.BaseReplyChannel = value; }
		}

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { this.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { this.CallingWorkflow = value; }
        }

		public bool AllowNoSelection
		{
			set { m_allowNoSelection = value; }
		}

		public bool AllowToSendEnteredText
		{
			set { m_allowToSendEnteredText = value; }
		}
		public ISelectProductWithInfoScreenReply ReplyChannel
		{
			set { m_replyChannel = value; }
		}


		public DataSet ProductDS
		{
			// Rejects a data set that lacks the picking-info columns before storing it. The grid
			// is bound only in OnLoad, so a data set set after load reaches the grid only on the
			// next text change, while the GTIN lookup uses it at once.
			set
			{
				//validate dataset
				KnownDataSets.ProductDataSet.ValidateMatchesDataSet(value, KnownDataSets.ProductDataSet.Columns.ALL_PICKING_INFO);

				m_dsProduct = value;
			}
		}

		public string ButtonKey
		{
			set { m_buttonKey = value; }
		}

        public bool SendBackSelectedRow
        {
            set { this.m_sendSelectedRow = value; }
        }

		#region Dispose & Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// The grid sits in row 0 at 75 percent and m_btn1 in row 1 at 25 percent, which OnLoad
		/// resizes; the barcode box's TextChanged is wired to the filter here.
		/// </summary>
		private void InitializeComponent()
        {
            this.tlpProduct = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_dgProduct = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.tlpProduct.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtBarCode
            // 
            this.m_txtBarCode.Location = new System.Drawing.Point(3, 42);
            this.m_txtBarCode.TextChanged += new System.EventHandler(this.m_txtProduct_TextChanged);
            // 
            // tlpProduct
            // 
            this.tlpProduct.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpProduct.ColumnCount = 1;
            this.tlpProduct.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpProduct.Controls.Add(this.m_btn1, 0, 1);
            this.tlpProduct.Controls.Add(this.m_dgProduct, 0, 0);
            this.tlpProduct.Location = new System.Drawing.Point(2, 73);
            this.tlpProduct.Name = "tlpProduct";
            this.tlpProduct.RowCount = 2;
            this.tlpProduct.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tlpProduct.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpProduct.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpProduct.Size = new System.Drawing.Size(237, 207);
            this.tlpProduct.TabIndex = 28;
            // 
            // m_btn1
            // 
            this.m_btn1.AllowResizeOfFont = true;
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.HideKey = null;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(21, 158);
            this.m_btn1.MinimumFontSize = 8F;
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(194, 46);
            this.m_btn1.TabIndex = 4;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.btn_Click);
            // 
            // m_dgProduct
            // 
            this.m_dgProduct.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgProduct.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgProduct.ColumnHeadersHeight = 23;
            this.m_dgProduct.ColumnHeadersVisible = false;
            this.m_dgProduct.DataSource = null;
            this.m_dgProduct.Location = new System.Drawing.Point(0, 0);
            this.m_dgProduct.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgProduct.MultiSelect = false;
            this.m_dgProduct.Name = "m_dgProduct";
            this.m_dgProduct.RowHeight = 90;
            this.m_dgProduct.Size = new System.Drawing.Size(237, 155);
            this.m_dgProduct.TabIndex = 26;
            this.m_dgProduct.TabStop = false;
            this.m_dgProduct.Enter += new System.EventHandler(this.m_dgProduct_Enter);
            // 
            // SelectProductWithInfoScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tlpProduct);
            this.Name = "SelectProductWithInfoScreen";
            this.Controls.SetChildIndex(this.m_txtBarCode, 0);
            this.Controls.SetChildIndex(this.tlpProduct, 0);
            this.tlpProduct.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
