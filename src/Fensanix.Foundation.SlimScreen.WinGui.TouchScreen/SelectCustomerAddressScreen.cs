/*
 * A touch screen lists customer addresses in a grid, drawing each row with a
 * CustomerAddressVisualizer, and filters the rows as the user types in the text box above. The
 * caller supplies the reply channel and the data set through CustomerAddressDS, which is checked
 * against the known customer address layout. OnLoad binds the first table to the grid, and every
 * text change binds a filtered copy instead. Forward, or Enter in the text box when exactly one
 * row remains, sends the selected row's five column values through CustomerAddressSelected. Back
 * sends BackRequested.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public class SelectCustomerAddressScreen : BaseScreen, ISelectCustomerAddressScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private ISelectCustomerAddressScreenReply m_replyChannel;
        /// <summary>
        /// The data set starts empty, so OnLoad and the filter do nothing until a data set with a
        /// table is supplied.
        /// </summary>
        private DataSet m_dsCustomerAddress = new DataSet();
        private IContainer components;
        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgCustomerAddress;
        [ControlCustomization("txtCustomerAddress", false)]
        private TextBoxWithHint m_txtCustomerAddress;

        public SelectCustomerAddressScreen()
        {
            InitializeComponent();

            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);

            // Maps the code, name and address columns onto the visualizer's CardCode, CardName and
            // Address properties. Each of those setters rebuilds the visualizer's labels.
            var renderer = new DataGridControlRowRenderer(typeof(CustomerAddressVisualizer));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.CustomerAddressDataSet.Columns.CUSTOMER_CODE.Name, "CardCode"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.CustomerAddressDataSet.Columns.CUSTOMER_NAME.Name, "CardName"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.CustomerAddressDataSet.Columns.ADDRESS.Name, "Address"));
            m_dgCustomerAddress.ControlRowRenderer = renderer;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // With no table, the grid keeps the null DataSource set at design time.
            if (m_dsCustomerAddress.Tables.Count > 0)
            {
                m_dgCustomerAddress.DataSource = m_dsCustomerAddress.Tables[0];
            }

            m_txtCustomerAddress.Focus();
        }

        protected override void Forward()
        {
            SendCustomerAddressSelected();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// The grid gets the first chance at each key, and its answer sets Handled. The base
        /// handling still runs afterwards.
        /// </summary>
        public override void InterceptKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            e.Handled = m_dgCustomerAddress.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Enter in the filter box sends a reply only when exactly one row remains. In every
            // case the key is marked handled, so Enter never falls through.
            if (m_txtCustomerAddress.Focused && e.KeyChar == '\r')
            {
                if (m_dgCustomerAddress.DataSource is DataTable && ((DataTable)m_dgCustomerAddress.DataSource).Rows.Count == 1)
                {
                    SendCustomerAddressSelected();
                }
            
                e.Handled = true;
            }

            // The event is passed on to the control's own key-press handling whether or not it was
            // handled.
            base.OnKeyPress(e);
        }

        #region ISelectCustomerAddressScreen Members

        public ISelectCustomerAddressScreenReply ReplyChannel
        {
            set
            {
                this.m_replyChannel = value;
            }
        }

        public DataSet CustomerAddressDS
        {
            set
            {
                // The value is checked before it is stored, because the filter and
                // SendCustomerAddressSelected read columns by these names. The setter does not
                // rebind the grid; that happens in OnLoad and on text changes.
                KnownDataSets.CustomerAddressDataSet.ValidateMatchesDataSet(value);
                this.m_dsCustomerAddress = value;
            }
        }

        #endregion

        #region Private methods

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// All values come from the first selected row. Code, name and address go through ToString,
        /// so a DBNull gives an empty string. Address code and move-to-warehouse use "as string",
        /// so a DBNull or any other non-string value becomes null.
        /// </summary>
        private void SendCustomerAddressSelected()
        {
            // With no row selected, the screen shows MSG_ERROR_NO_ITEM_SELECTED, moves focus to
            // the grid and sends no reply.
            if (m_dgCustomerAddress.DataGridView.SelectedRows.Count > 0)
            {
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();

                this.m_replyChannel.CustomerAddressSelected(
                        m_dgCustomerAddress.DataGridView.SelectedRows[0].Cells[KnownDataSets.CustomerAddressDataSet.Columns.CUSTOMER_CODE.Name].Value.ToString(),
                        m_dgCustomerAddress.DataGridView.SelectedRows[0].Cells[KnownDataSets.CustomerAddressDataSet.Columns.CUSTOMER_NAME.Name].Value.ToString(),
                        m_dgCustomerAddress.DataGridView.SelectedRows[0].Cells[KnownDataSets.CustomerAddressDataSet.Columns.ADDRESS.Name].Value.ToString(),
                        m_dgCustomerAddress.DataGridView.SelectedRows[0].Cells[KnownDataSets.CustomerAddressDataSet.Columns.ADDRESS_CODE.Name].Value as string,
                        m_dgCustomerAddress.DataGridView.SelectedRows[0].Cells[KnownDataSets.CustomerAddressDataSet.Columns.MOVE_TO_WAREHOUSE.Name].Value as string);
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_dgCustomerAddress.Focus();
            }
        }

        /// <summary>
        /// The typed text goes through BarcodeHelper.StripAimIds, is wrapped in wildcards, and is
        /// escaped as a literal for DataTable.Select. For example, typing "mill" gives the pattern
        /// *mill* and keeps the rows whose code, name or address contains "mill".
        /// </summary>
        private void m_txtCustomerAddress_TextChanged(object sender, EventArgs e)
        {
            if (m_dsCustomerAddress.Tables.Count == 0)
            {
                return;
            }
            var filterValue = m_txtCustomerAddress.Text;
            var formattedAndEscapedFilterValue = DataSetCommandHelper.FormatAndEscapeColumnValue("*" + BarcodeHelper.StripAimIds(filterValue) + "*", System.Globalization.CultureInfo.InvariantCulture);

            // Clone copies only the schema, so the original table is never changed. Each keystroke
            // therefore filters the full data again rather than the previous result.
            var resultDS = m_dsCustomerAddress.Clone();
            foreach (var row in m_dsCustomerAddress.Tables[0].Select(KnownDataSets.CustomerAddressDataSet.Columns.CUSTOMER_CODE.Name + " like " + formattedAndEscapedFilterValue + " OR " + KnownDataSets.CustomerAddressDataSet.Columns.CUSTOMER_NAME.Name + " like " + formattedAndEscapedFilterValue + " OR " + KnownDataSets.CustomerAddressDataSet.Columns.ADDRESS.Name + " like " + formattedAndEscapedFilterValue))
            {
                // A DataRow can belong to only one table, so the values are copied into a new row
                // instead of adding the original row.
                resultDS.Tables[0].Rows.Add(row.ItemArray);
            }

            m_dgCustomerAddress.DataSource = resultDS.Tables[0];
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The inherited on-screen keyboard is moved and made visible so the user can type into the
        /// filter box. The SetChildIndex sequence leaves the text box frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            m_dgCustomerAddress = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            m_txtCustomerAddress = new TextBoxWithHint();
            SuspendLayout();
            // 
            // m_keyboard
            // 
            m_keyboard.Location = new System.Drawing.Point(35, 405);
            m_keyboard.Size = new System.Drawing.Size(955, 300);
            m_keyboard.Visible = true;
            // 
            // m_dgCustomerAddress
            // 
            m_dgCustomerAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            m_dgCustomerAddress.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            m_dgCustomerAddress.ColumnHeadersHeight = 23;
            m_dgCustomerAddress.ColumnHeadersVisible = false;
            m_dgCustomerAddress.DataSource = null;
            m_dgCustomerAddress.Location = new System.Drawing.Point(0, 147);
            m_dgCustomerAddress.Margin = new System.Windows.Forms.Padding(2);
            m_dgCustomerAddress.MultiSelect = false;
            m_dgCustomerAddress.Name = "m_dgCustomerAddress";
            m_dgCustomerAddress.RowHeight = 64;
            m_dgCustomerAddress.Size = new System.Drawing.Size(1024, 244);
            m_dgCustomerAddress.TabIndex = 26;
            // 
            // m_txtCustomerAddress
            // 
            m_txtCustomerAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            m_txtCustomerAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            m_txtCustomerAddress.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_txtCustomerAddress.ForeColor = System.Drawing.Color.Black;
            m_txtCustomerAddress.LocalizationKey = null;
            m_txtCustomerAddress.Location = new System.Drawing.Point(31, 95);
            m_txtCustomerAddress.Margin = new System.Windows.Forms.Padding(2);
            m_txtCustomerAddress.Name = "m_txtCustomerAddress";
            m_txtCustomerAddress.Size = new System.Drawing.Size(962, 40);
            m_txtCustomerAddress.TabIndex = 31;
            m_txtCustomerAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            m_txtCustomerAddress.TextChanged += new System.EventHandler(m_txtCustomerAddress_TextChanged);
            // 
            // SelectCustomerAddressScreen
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            Controls.Add(m_txtCustomerAddress);
            Controls.Add(m_dgCustomerAddress);
            Margin = new System.Windows.Forms.Padding(2);
            Name = "SelectCustomerAddressScreen";
            Controls.SetChildIndex(m_keyboard, 0);
            Controls.SetChildIndex(m_dgCustomerAddress, 0);
            Controls.SetChildIndex(m_txtCustomerAddress, 0);
            ResumeLayout(false);
            PerformLayout();
        }

        #region ISelectCustomerAddressScreen Members

        /// <summary>
        /// These explicit IBaseScreen members only pass each value on to the base class property.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { base.BaseReplyChannel = value; }
        }

        Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
        }

        #endregion
    }
}
