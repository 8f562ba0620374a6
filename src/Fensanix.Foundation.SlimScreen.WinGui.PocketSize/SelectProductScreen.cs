/*
 * Lets the user pick one product from a product data set by typing a filter, and reports the
 * choice, a back request or an extra button press to a reply channel. The caller sets ProductDS,
 * ReplyChannel, ButtonKey, FlowType and AllowNoSelection before the form loads, and OnLoad then
 * binds the first table and sets up the extra button. Each text change builds a new filtered copy
 * of that table and binds the grid to it. Each selection change asks the static GetUdfFields
 * delegate for detail fields, which drive a details button that opens a modal ListWindow. Every
 * call to the reply channel comes after PrepareToSendReply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	/// <summary>
	/// The IBaseScreen members near the end are explicit and only pass values on to the base-class
	/// properties of the same name.
	/// </summary>
	public class SelectProductScreen : BaseScreen, ISelectProductScreen, IBaseScreen
	{
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

	    /// <summary>
	    /// Used without a null check by every reply path, so it must be set before the user can
	    /// press Back, Forward, Enter or a button.
	    /// </summary>
	    private ISelectProductScreenReply m_replyChannel;
		private bool m_allowNoSelection;
		/// <summary>
		/// Starts with no tables, so loading and filtering do nothing until ProductDS supplies a
		/// real set.
		/// </summary>
		private DataSet m_dsProduct = new DataSet();
	    private string m_buttonKey;
	    private string m_flowType;
	    /// <summary>
	    /// Replaced on every selection change and may become null when GetUdfFields is unset; the
	    /// details dialog lists whatever it holds at click time.
	    /// </summary>
	    private List<KeyValuePair<string, string>> m_udfs = new List<KeyValuePair<string, string>>();
	    private ListWindow listWindow;
	    /// <summary>
	    /// Holds the item code of the last selection that had detail fields and is used as the
	    /// dialog title.
	    /// </summary>
	    private string m_itemCode;
	    private Image m_aboutImage;
	    

		public SelectProductScreen()
		{
			InitializeComponent();

            // The designer image is kept so it can be restored after a single-field item has
            // cleared it.
            m_aboutImage = btnAbout.Image;

            this.EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
            
            // Each row is drawn by ProductVisualizer, with the description column mapped to its
            // ItemName property.
            var rowRenderer = new DataGridControlRowRenderer(typeof(ProductVisualizer));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ProductDataSet.Columns.PRODUCT_DESCRIPTION.Name, "ItemName"));
            m_dgProduct.ControlRowRenderer = rowRenderer;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

            // With no tables the grid stays unbound.
            if (m_dsProduct.Tables.Count > 0)
            {
                // The unfiltered table is bound first, so every product shows before anything is
                // typed.
                m_dgProduct.DataSource = m_dsProduct.Tables[0];
            }

            if (String.IsNullOrEmpty(m_buttonKey))
            {
                m_btn1.Visible = false;
            }
            else
            {
                m_btn1.SetHideKeyAndButtonText(this, m_buttonKey);
                // The key is also kept in Tag next to the hide-key and text setup.
                m_btn1.Tag = m_buttonKey;
            }

			// Called directly so the about button matches the initial selection once the grid is
			// bound.
			m_dgProduct_SelectionChanged(null, null);
		    // Focus starts in the filter box so typing or scanning filters at once.
		    m_txtProduct.Focus();

		}

	    public override void InterceptKeyPress(KeyPressEventArgs e)
	    {
	        Fensanix.Foundation.Validate.IsNotNull(e, "e");

	        if (m_txtProduct.Focused)
	        {
	            // Keys.Enter converts to the carriage-return character (code 13), which is the
	            // KeyChar Enter produces.
	            if (e.KeyChar == Convert.ToChar(Keys.Enter))
	            {
	                // Enter picks a product only when the filter leaves exactly one row. With more
	                // or fewer rows the key is swallowed.
	                if (m_dgProduct.DataSource is DataTable && ((DataTable)m_dgProduct.DataSource).Rows.Count == 1)
	                {
	                    SendProductSelected();
	                }

	                e.Handled = true;
	            }
	        }
	        // Runs for every key, including an Enter already marked handled above.
	        base.OnKeyPress(e);
	    }

        /// <summary>
        /// This and the following setters are write-only inputs read later by OnLoad and the event
        /// handlers.
        /// </summary>
        public bool AllowNoSelection 
        {
            set 
            { 
                m_allowNoSelection = value;
            }
        }

        public ISelectProductScreenReply ReplyChannel 
        {
            set 
            { 
                m_replyChannel = value;
            }
        }

        public DataSet ProductDS
        {
            set 
            { 
                // Validated before assigning, so a mismatched data set leaves the previous one in
                // place.
                KnownDataSets.ProductDataSet.ValidateMatchesDataSet(value);
                m_dsProduct = value;
            }
        }

        public string ButtonKey
	    {
            set { m_buttonKey = value; }
	    }

	    public string FlowType
	    {
            get { return m_flowType; }
            set { m_flowType = value; }
	    }

        /// <summary>
        /// Static, so it is shared by every instance. It takes the item code and the flow type.
        /// </summary>
        public static Func<string,string, List<KeyValuePair<string, string>>> GetUdfFields { get; set; }

	    /// <summary>
	    /// Searches product code, description and GTIN. For example, typing "12" keeps any row
	    /// whose code, description or GTIN contains "12".
	    /// </summary>
	    private void m_txtProduct_TextChanged(object sender, EventArgs e)
		{
			if (m_dsProduct.Tables.Count == 0)
			{
				return;
			}
			// The typed text is wrapped in wildcards so it matches anywhere in a column, e.g. "ab"
			// becomes "*ab*", and then escaped for the filter expression. AIM identifiers are
			// stripped first so a scanned barcode matches the stored GTIN.
			var searchValue = DataSetCommandHelper.FormatAndEscapeColumnValue("*" + BarcodeHelper.StripAimIds(m_txtProduct.Text) + "*", System.Globalization.CultureInfo.InvariantCulture);
			// Clone copies only the schema, so every keystroke rebuilds the filtered table from
			// the full set rather than narrowing the previous result.
			var filteredProducts = m_dsProduct.Clone();
		    
            // The check at the top has returned if ProductDS holds no table.
            var filteredRows = m_dsProduct.Tables[0].Select(KnownDataSets.ProductDataSet.Columns.PRODUCT_CODE.Name + " like " + searchValue
                + " OR " + KnownDataSets.ProductDataSet.Columns.PRODUCT_DESCRIPTION.Name + " like " + searchValue
                + " OR " + KnownDataSets.ProductDataSet.Columns.GTIN.Name + " like " + searchValue);

            foreach (var row in filteredRows)
			{
				// Rows are copied by value because a DataRow cannot belong to two tables.
				filteredProducts.Tables[0].Rows.Add(row.ItemArray);
			}

			// An empty result still binds an empty table, so Enter then finds zero rows and
			// selects nothing.
			m_dgProduct.DataSource = filteredProducts.Tables[0];
		}

		/// <summary>
		/// Goes back without checking the selection or calling ForwardValidation.
		/// </summary>
		private void SendBackRequested()
		{
			this.PrepareToSendReply();

            m_replyChannel.BackRequested();
		}

		/// <summary>
		/// Takes the same path as Enter with exactly one match in the text box.
		/// </summary>
		protected override void Forward()
		{
			SendProductSelected();
		}

	    protected override void Back()
	    {
	        SendBackRequested();
	    }

		private void SendProductSelected()
		{
			// A selected row takes priority. Null is sent only when no row is selected and
			// AllowNoSelection is set.
			if (m_dgProduct.DataGridView.SelectedRows.Count > 0)
			{
			    // ForwardValidation can cancel the step; it then returns with no reply and the
			    // screen stays open.
			    if (!ForwardValidation())
			    {
			        return;
			    }

                this.PrepareToSendReply();

                // MultiSelect is off, so the first selected row is the only one. The product code
                // cell is sent as a string.
                m_replyChannel.ProductSelected(m_dgProduct.DataGridView.SelectedRows[0].Cells[KnownDataSets.ProductDataSet.Columns.PRODUCT_CODE.Name].Value.ToString());
			}
			else if (m_allowNoSelection)
			{
			    if (!ForwardValidation())
			    {
			        return;
			    }

                this.PrepareToSendReply();

                m_replyChannel.ProductSelected(null);
			}
			else
			{
				// Shows the localized message and moves focus to the grid, which its Enter handler
				// sends straight back to the text box.
				this.NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"));
                m_dgProduct.Focus();
			}
		}

		/// <summary>
		/// Reachable only when ButtonKey was set, since OnLoad hides the button otherwise.
		/// </summary>
		private void btn_Click(object sender, EventArgs e)
		{
			this.PrepareToSendReply();

			m_replyChannel.ButtonClicked();
		}

	    /// <summary>
	    /// Focus always goes back to the text box, so typing keeps filtering and grid navigation
	    /// arrives through InterceptKeyDown.
	    /// </summary>
	    private void m_dgProduct_Enter(object sender, EventArgs e)
	    {
	        m_txtProduct.Focus();
	    }

        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid gets first chance at each key, and it reports whether it used it.
            e.Handled = m_dgProduct.ProcessKey(e.KeyCode);

            // The base handler sees Handled already set when the grid used the key.
            base.InterceptKeyDown(e);
        }

		private void m_dgProduct_SelectionChanged(object sender, EventArgs e)
		{
            try
			{
			    // With no selection the details button keeps its previous text, image and
			    // visibility.
			    if (m_dgProduct.DataGridView.SelectedRows.Count == 0) return;

			    // The product code of the row is the key passed to GetUdfFields along with the
			    // flow type.
			    var selectedItemCode = m_dgProduct.DataGridView.SelectedRows[0].Cells[KnownDataSets.ProductDataSet.Columns.PRODUCT_CODE.Name].Value.ToString();

			    // The result is null when GetUdfFields is unset, and the button is then hidden.
			    m_udfs = GetUdfFields?.Invoke(selectedItemCode, m_flowType);

                if (m_udfs != null && m_udfs.Count > 0)
                {
                    // A single field shows only its value as text. With more fields the about
                    // image marks that further details exist.
                    if (m_udfs.Count == 1)
                    {
                        btnAbout.Image = null;
                    }
                    else
                    {
                        btnAbout.Image = m_aboutImage;
                    }
                   
                    // In both cases the button text is the value of the first field.
                    btnAbout.Text = m_udfs[0].Value;
                    // m_itemCode changes only when fields exist, so the dialog title always
                    // belongs to the listed fields.
                    m_itemCode = selectedItemCode;
                    btnAbout.Visible = true;
                }
                else
                {
                    btnAbout.Visible = false;
                }

			}
			catch (Exception exc)
			{
				// Errors are stored instead of thrown because this handler also runs from OnLoad.
				SetInitialErrorKey(exc.Message);
			}
		}

	    private void btnAbout_Click(object sender, EventArgs e)
	    {
	        // The screen is disabled and the cog hidden while the dialog is modal. The finally
	        // block restores both even if the dialog throws.
	        this.Enabled = false;
	        bool wasVisibleCog = VisibleCog;
	        try
	        {

	            VisibleCog = false;

	            // A new dialog is built on every click, sized to this screen and positioned by
	            // SetMessageWindowLocation.
	            listWindow = new ListWindow(WorkflowId, ScreenId, Size);
	            listWindow.ListItems = m_udfs;
	            listWindow.SetTitle(m_itemCode);
	            SetMessageWindowLocation(listWindow);

	            listWindow.ShowDialog(this);
         }
	        finally 
	        {
	            VisibleCog = wasVisibleCog;
	            this.Enabled = true;
                // The field is cleared so it refers to a window only while the dialog is open.
                listWindow = null;
	            this.Focus();
	        }


	    }

        #region IBaseScreen Members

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Releases the designer container when disposing, then lets the base class release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The filter box sits above a one-column table whose first row (100%) holds the grid and
        /// whose next two rows, in default size mode, hold the details button and the extra button,
        /// so the grid takes the remaining height.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgProduct = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_txtProduct = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.tlpProduct = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.btnAbout = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.tlpProduct.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_dgProduct
            // 
            this.m_dgProduct.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_dgProduct.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgProduct.ColumnHeadersHeight = 23;
            this.m_dgProduct.ColumnHeadersVisible = false;
            this.m_dgProduct.DataSource = null;
            this.m_dgProduct.Location = new System.Drawing.Point(0, 0);
            this.m_dgProduct.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgProduct.MultiSelect = false;
            this.m_dgProduct.Name = "m_dgProduct";
            this.m_dgProduct.RowHeight = 50;
            this.m_dgProduct.Size = new System.Drawing.Size(240, 108);
            this.m_dgProduct.TabIndex = 25;
            this.m_dgProduct.SelectionChanged += new System.EventHandler<System.EventArgs>(this.m_dgProduct_SelectionChanged);
            this.m_dgProduct.Enter += new System.EventHandler(this.m_dgProduct_Enter);
            // 
            // m_txtProduct
            // 
            this.m_txtProduct.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtProduct.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtProduct.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.m_txtProduct.Lines = new string[0];
            this.m_txtProduct.LocalizationKey = null;
            this.m_txtProduct.Location = new System.Drawing.Point(3, 41);
            this.m_txtProduct.MaxLength = 32767;
            this.m_txtProduct.Multiline = false;
            this.m_txtProduct.Name = "m_txtProduct";
            this.m_txtProduct.PasswordChar = '\0';
            this.m_txtProduct.ReadOnly = false;
            this.m_txtProduct.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.m_txtProduct.SelectedText = "";
            this.m_txtProduct.SelectionLength = 0;
            this.m_txtProduct.SelectionStart = 0;
            this.m_txtProduct.ShowNotification = false;
            this.m_txtProduct.Size = new System.Drawing.Size(234, 26);
            this.m_txtProduct.TabIndex = 26;
            this.m_txtProduct.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtProduct.WordWrap = true;
            this.m_txtProduct.TextChanged += new System.EventHandler(this.m_txtProduct_TextChanged);
            // 
            // tlpProduct
            // 
            this.tlpProduct.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tlpProduct.ColumnCount = 1;
            this.tlpProduct.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpProduct.Controls.Add(this.m_btn1, 0, 2);
            this.tlpProduct.Controls.Add(this.btnAbout, 0, 1);
            this.tlpProduct.Controls.Add(this.m_dgProduct, 0, 0);
            this.tlpProduct.Location = new System.Drawing.Point(0, 73);
            this.tlpProduct.Name = "tlpProduct";
            this.tlpProduct.RowCount = 3;
            this.tlpProduct.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpProduct.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpProduct.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpProduct.Size = new System.Drawing.Size(240, 210);
            this.tlpProduct.TabIndex = 27;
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
            this.m_btn1.Location = new System.Drawing.Point(23, 162);
            this.m_btn1.MinimumFontSize = 8F;
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(194, 45);
            this.m_btn1.TabIndex = 5;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnAbout
            // 
            this.btnAbout.AllowResizeOfFont = true;
            this.btnAbout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAbout.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnAbout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAbout.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnAbout.ForeColor = System.Drawing.Color.Black;
            this.btnAbout.HideKey = null;
            this.btnAbout.Image = Properties.Resources.about32;
            this.btnAbout.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAbout.LocalizationKey = null;
            this.btnAbout.Location = new System.Drawing.Point(3, 111);
            this.btnAbout.MinimumFontSize = 8F;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(234, 45);
            this.btnAbout.TabIndex = 27;
            this.btnAbout.Text = "button1";
            this.btnAbout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAbout.UseVisualStyleBackColor = false;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // SelectProductScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tlpProduct);
            this.Controls.Add(this.m_txtProduct);
            this.Name = "SelectProductScreen";
            this.Controls.SetChildIndex(this.m_txtProduct, 0);
            this.Controls.SetChildIndex(this.tlpProduct, 0);
            this.tlpProduct.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private IContainer components;
        [ControlCustomization("txtProduct", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtProduct;
        private TableLayoutPanel tlpProduct;
        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgProduct;
        [ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;
        [ControlCustomization("btnAbout", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button btnAbout;
    }
}
