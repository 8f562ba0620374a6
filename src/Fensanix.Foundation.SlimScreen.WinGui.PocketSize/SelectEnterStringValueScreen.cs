/*
 * A pocket-size screen lets the user either type a string value or pick one from a grid bound to a
 * string-value data set, then reports the result through a reply channel. Callers set the data
 * set, flags and reply channel through write-only properties before the screen loads. OnLoad binds
 * the first table, chooses toolbar buttons and focuses the text box. In select-only mode, typing
 * filters the grid with a LIKE pattern and the submitted value comes from the selected row;
 * otherwise grid navigation or taps copy a row's value into the text box, and the typed text is
 * submitted. The Enter key and Forward lead to SendStringValueSelected, Back leads to
 * SendBackRequested, and both call PrepareToSendReply before calling the reply channel.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Collections;
using TransparentStyledLabel = Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Implements the ISelectEnterStringValueScreen interface
    /// </summary>
    public class SelectEnterStringValueScreen : BaseScreen, ISelectEnterStringValueScreen
    {
        #region Members

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Receives StringValueSelected and BackRequested; it must be set before any submit or back
        /// request, because the send methods call it without a null check.
        /// </summary>
        private ISelectEnterStringValueScreenReply m_replyChannel;
        /// <summary>
        /// Starts with no tables, so OnLoad and the text filter skip binding until StringValueDS
        /// supplies a data set.
        /// </summary>
        private DataSet m_dsStringValue = new DataSet();
        /// <summary>
        /// When true, a submit with no selected row (select-only) or with empty text still sends a
        /// reply, and the grid is allowed to have no selection.
        /// </summary>
        private bool m_allowEmptyStringValue = false;
        /// <summary>
        /// Chooses between select-only mode (the text box filters rows and the value comes from the
        /// grid) and free-entry mode (grid rows fill the text box and its text is sent).
        /// </summary>
        private bool m_onlySelectStringValue = false;
        private bool m_allowToGoBack = false;
        private bool m_isItemDescription = false;
        /// <summary>
        /// A value equal to None means unconfigured, and OnLoad then derives the buttons from
        /// m_allowToGoBack.
        /// </summary>
        private ToolBarButtons m_enabledToolBarButtons = ToolBarButtons.None;
        #endregion

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public SelectEnterStringValueScreen()
            : base()
        {
            InitializeComponent();

            // Each grid row is drawn by a StringValueVisualizer whose StringValue property is fed
            // from the STRING_VALUE column.
            DataGridControlRowRenderer cRow = new DataGridControlRowRenderer(typeof(StringValueVisualizer));
            cRow.PropertyMappings.Add(
                new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.StringValueDataSet.Columns.STRING_VALUE.Name, "StringValue"));

            m_dgStringValue.ControlRowRenderer = cRow;
        }

        #region Event Handlers

        #region Screen

        protected override void OnLoad(EventArgs e)
        {
            // Example: with EnabledToolBarButtons never set and AllowToGoBack true, finalButtons
            // becomes Back | Forward; with AllowToGoBack false it is Forward only; any other value
            // set by the caller is used as given.
            const ToolBarButtons toolBarDefaultValue = ToolBarButtons.None;
            ToolBarButtons finalButtons = m_enabledToolBarButtons;
            if (toolBarDefaultValue == m_enabledToolBarButtons)
            {
                finalButtons |= m_allowToGoBack ? ToolBarButtons.Back | ToolBarButtons.Forward : ToolBarButtons.Forward;
            }
            base.OnLoad(e);
            // Only table 0 of the supplied data set is shown.
            if (m_dsStringValue.Tables.Count > 0)
            {
                m_dgStringValue.DataSource = m_dsStringValue.Tables[0];
            }
            EnableToolBarButtons(finalButtons);
            m_dgStringValue.AllowNoSelection = m_allowEmptyStringValue;

            m_txtStringValue.Focus();
            m_txtStringValue.SelectAll();
            // Queuing AfterLoad makes the selection clear run after the load and binding steps
            // above have completed.
            BeginInvoke(new MethodInvoker(AfterLoad));
        }

        /// <summary>
        /// Runs once, queued from OnLoad, so that when empty values are allowed the screen starts
        /// with no row selected.
        /// </summary>
        private void AfterLoad()
        {
            if (m_allowEmptyStringValue)
            {
                m_dgStringValue.DataGridView.ClearSelection();
            }
        }

        /// <summary>
        /// Enter in the text box submits and marks the key handled, but every key is still passed
        /// on to OnKeyPress.
        /// </summary>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");
            if (m_txtStringValue.Focused && e.KeyChar == '\r')
            {
                SendStringValueSelected();
                e.Handled = true;
            }
            OnKeyPress(e);
        }

        protected override void Forward()
        {
            SendStringValueSelected();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid gets the key first; if it consumes it in free-entry mode, the selected
            // row's value is copied into the text box and selected so further typing replaces it.
            // A consumed key must leave a selected row, because SelectedRows[0] is read without a
            // count check.
            e.Handled = m_dgStringValue.ProcessKey(e.KeyCode);
            if (e.Handled && !m_onlySelectStringValue)
            {
                m_txtStringValue.Text = m_dgStringValue.DataGridView.SelectedRows[0].Cells[KnownDataSets.StringValueDataSet.Columns.STRING_VALUE.Name].Value.ToString();
                m_txtStringValue.Focus();
                m_txtStringValue.SelectAll();
            }

            base.InterceptKeyDown(e);
        }

        #endregion

        #region Barcodes/Dgs

        /// <summary>
        /// Focus goes back to the text box whenever the grid is entered, so the Enter-key check in
        /// InterceptKeyPress, which requires the text box to be focused, keeps working.
        /// </summary>
        private void m_dgStringValue_Enter(object sender, EventArgs e)
        {
            m_txtStringValue.Focus();
            m_txtStringValue.SelectAll();
        }

        /// <summary>
        /// In select-only mode the grid selection itself is the value, so nothing is copied to the
        /// text box.
        /// </summary>
        private void m_dgStringValue_MouseDown(object sender, MouseEventArgs e)
        {
            if (!m_onlySelectStringValue && m_dgStringValue.DataGridView.SelectedRows.Count > 0)
            {   

                m_txtStringValue.Text = m_dgStringValue.DataGridView.SelectedRows[0].Cells[KnownDataSets.StringValueDataSet.Columns.STRING_VALUE.Name].Value.ToString();
                m_txtStringValue.Focus();
                m_txtStringValue.SelectAll();
            }
        }

        #endregion

        /// <summary>
        /// Filtering happens only in select-only mode; in free-entry mode typing leaves the grid as
        /// it is.
        /// </summary>
        private void m_txtStringValue_TextChanged(object sender, EventArgs e)
        {
            if (m_dsStringValue.Tables.Count == 0)
            {
                return;
            }
            if (m_onlySelectStringValue)
            {
                // Clone copies the schema without rows, so matches go into a fresh table and the
                // stored data set keeps every row for the next keystroke.
                DataSet m = m_dsStringValue.Clone();
                // Example: typing ab* produces the filter "<column> like '*ab[*]*'", which matches
                // any value containing the literal text ab*.
                DataRow[] rows = m_dsStringValue.Tables[0].Select(KnownDataSets.StringValueDataSet.Columns.STRING_VALUE.Name
                    + " like '*" + EscapeLikeValue(m_txtStringValue.Text) + "*'");
                foreach (DataRow row in rows)
                    m.Tables[0].Rows.Add(row.ItemArray);

                m_dgStringValue.DataSource = m.Tables[0];
            }
        }
        
        #region Item info

        /// <summary>
        /// Row 1 of the layout holds the item info panel; it is auto-sized when an item description
        /// was set, and otherwise collapsed to zero height. Batch or serial labels set on their own
        /// therefore stay hidden, because only this handler shows the panel.
        /// </summary>
        private void SelectEnterStringValueScreen_Enter(object sender, EventArgs e)
        {
            if (m_isItemDescription)
            {
                m_pnlItemInfo.Visible = true;
                m_tblpMain.RowStyles[1] = new System.Windows.Forms.RowStyle();
            }
            else
            {
                m_tblpMain.RowStyles[1] = new System.Windows.Forms.RowStyle(SizeType.Absolute, 0.0F);
            }
        }

        #endregion

        #endregion

        #region Public

        #region Properties

        /// <summary>
        /// Sets the reply channel.
        /// </summary>
        /// <value>The reply channel.</value>
        public ISelectEnterStringValueScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }


        /// <summary>
        /// Sets the string value DS.
        /// </summary>
        /// <value>The string value DS.</value>
        public DataSet StringValueDS
        {
            set
            {
                // OnLoad binds the stored data set; if it is set after loading, it affects the
                // grid only through the select-only filter on the next text change.
                KnownDataSets.StringValueDataSet.ValidateMatchesDataSet(value);
                m_dsStringValue = value;
            }
        }

        /// <summary>
        /// Sets the allow empty string value.
        /// </summary>
        /// <value>The allow empty string value.</value>
        public bool AllowEmptyStringValue
        {
            set { m_allowEmptyStringValue = value; }
        }

        /// <summary>
        /// Sets the only select string value.
        /// </summary>
        /// <value>The only select string value.</value>
        public bool OnlySelectStringValue
        {
            set { m_onlySelectStringValue = value; }
        }

        /// <summary>
        /// Sets a value indicating whether [allow to go back].
        /// </summary>
        /// <value><c>true</c> if [allow to go back]; otherwise, <c>false</c>.</value>
        public bool AllowToGoBack
        {
            set { m_allowToGoBack = value; }
        }

        /// <summary>
        /// Sets the item description.
        /// </summary>
        /// <value>The item description.</value>
        public string ItemDescription
        {
            set
            {
                // Null or empty input leaves the label and flag unchanged, and once the flag is
                // true nothing clears it.
                if (!string.IsNullOrEmpty(value))
                {
                    m_lblItem.Text = value;
                    m_isItemDescription = true;
                }
            }
        }

        /// <summary>
        /// Sets the batch number.
        /// </summary>
        /// <value>The batch number.</value>
        public string BatchNumber
        {
            set
            {
                // Batch and serial share one value label at the same position, so whichever setter
                // runs last supplies the text, and both caption labels stay visible if both
                // setters are used.
                if (!string.IsNullOrEmpty(value))
                {
                    m_lblBatchNumber_lbl.Visible = true;
                    m_lblBatchOrSerial.Visible = true;
                    m_lblBatchOrSerial.Text = value;
                }
            }
        }

        /// <summary>
        /// Sets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        public string SerialNumber
        {
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    m_lblSerialNumber_lbl.Visible = true;
                    m_lblBatchOrSerial.Visible = true;
                    m_lblBatchOrSerial.Text = value;
                }
            }
        }

        /// <summary>
        /// Sets the enabled tool bar buttons.
        /// </summary>
        /// <value>The enabled tool bar buttons.</value>
        public int EnabledToolBarButtons
        {
            set
            {
                // The int is cast straight to ToolBarButtons flags; OnLoad reads it, so it must be
                // set before loading.
                m_enabledToolBarButtons = (ToolBarButtons)value;
            }
        }

        
        #endregion
        #endregion

        #region Private
        /// <summary>
        /// These explicit interface setters only forward to the base class properties.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set
            {
                base.BaseReplyChannel = value;
            }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set
            {
                base.ListOfQuickAccessButtons = value;
            }
        }

        string IBaseScreen.CallingWorkflow
        {
            set
            {
                base.CallingWorkflow = value;
            }
        }

        /// <summary>
        /// Escapes a value for use inside a LIKE pattern of a row filter expression.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // Wildcard and bracket characters are wrapped in brackets so they match literally,
                // and a quote is doubled because the pattern sits inside single quotes. Example:
                // a'b[c becomes a''b[[]c.
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Sends the back requested.
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Sends the string value selected.
        /// </summary>
        private void SendStringValueSelected()
        {
            // Select-only mode sends the selected row's value, or null when nothing is selected
            // and empty values are allowed; otherwise it shows an error.
            if (m_onlySelectStringValue)
            {
                if (m_dgStringValue.DataGridView.SelectedRows.Count > 0)
                {
                    // A failed ForwardValidation aborts without any reply.
                    if (!ForwardValidation())
                    {
                        return;
                    }
                    PrepareToSendReply();
                    m_replyChannel.StringValueSelected(
                        m_dgStringValue.DataGridView.SelectedRows[0].Cells[KnownDataSets.StringValueDataSet.Columns.STRING_VALUE.Name].Value.ToString());
                }
                else if (m_allowEmptyStringValue)
                {
                    if (!ForwardValidation())
                    {
                        return;
                    }

                    PrepareToSendReply();
                    // Null, not an empty string, tells the receiver that no row was chosen.
                    m_replyChannel.StringValueSelected(null);
                }
                else
                {
                    NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                    m_txtStringValue.Focus();
                    m_txtStringValue.SelectAll();
                }
            }
            else
            {
                // Both the emptiness test and the sent value use the text after
                // BarcodeHelper.StripAimIds. With empty values allowed, an empty stripped string
                // is sent, unlike null in select-only mode.
                if (!String.IsNullOrEmpty(BarcodeHelper.StripAimIds(m_txtStringValue.Text)) || m_allowEmptyStringValue)
                {
                    if (!ForwardValidation())
                    {
                        return;
                    }
                    PrepareToSendReply();
                    m_replyChannel.StringValueSelected(BarcodeHelper.StripAimIds(m_txtStringValue.Text));
                }
                else
                {
                    // The text is reselected so that the next input replaces the rejected value.
                    NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                    m_txtStringValue.Focus();
                    m_txtStringValue.SelectAll();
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

        #region Designed Code

        /// <summary>
        /// Places the text box on top and, below it, a one-column table whose row 0 holds the grid
        /// and whose row 1 holds the item info panel, which starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_txtStringValue = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.m_dgStringValue = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_tblpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_pnlItemInfo = new System.Windows.Forms.Panel();
            this.m_lblSerialNumber_lbl = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblBatchOrSerial = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblBatchNumber_lbl = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_lblItem = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_pnlInfoSeparator = new System.Windows.Forms.Panel();
            this.m_tblpMain.SuspendLayout();
            this.m_pnlItemInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtStringValue
            // 
            this.m_txtStringValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtStringValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtStringValue.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtStringValue.ForeColor = System.Drawing.Color.Black;
            this.m_txtStringValue.LocalizationKey = null;
            this.m_txtStringValue.Location = new System.Drawing.Point(3, 44);
            this.m_txtStringValue.Name = "m_txtStringValue";
            this.m_txtStringValue.Size = new System.Drawing.Size(234, 26);
            this.m_txtStringValue.TabIndex = 26;
            this.m_txtStringValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtStringValue.TextChanged += new System.EventHandler(this.m_txtStringValue_TextChanged);
            // 
            // m_dgStringValue
            // 
            this.m_dgStringValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgStringValue.AutoSize = true;
            this.m_dgStringValue.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_dgStringValue.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgStringValue.ColumnHeadersHeight = 23;
            this.m_dgStringValue.ColumnHeadersVisible = false;
            this.m_dgStringValue.DataSource = null;
            this.m_dgStringValue.Location = new System.Drawing.Point(0, 0);
            this.m_dgStringValue.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgStringValue.MultiSelect = false;
            this.m_dgStringValue.Name = "m_dgStringValue";
            this.m_dgStringValue.RowHeight = 50;
            this.m_dgStringValue.Size = new System.Drawing.Size(240, 150);
            this.m_dgStringValue.TabIndex = 28;
            this.m_dgStringValue.Enter += new System.EventHandler(this.m_dgStringValue_Enter);
            this.m_dgStringValue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_dgStringValue_MouseDown);
            // 
            // m_tblpMain
            // 
            this.m_tblpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tblpMain.ColumnCount = 1;
            this.m_tblpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tblpMain.Controls.Add(this.m_dgStringValue, 0, 0);
            this.m_tblpMain.Controls.Add(this.m_pnlItemInfo, 0, 1);
            this.m_tblpMain.Location = new System.Drawing.Point(0, 73);
            this.m_tblpMain.Name = "m_tblpMain";
            this.m_tblpMain.RowCount = 2;
            this.m_tblpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tblpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tblpMain.Size = new System.Drawing.Size(240, 205);
            this.m_tblpMain.TabIndex = 29;
            // 
            // m_pnlItemInfo
            // 
            this.m_pnlItemInfo.AutoSize = true;
            this.m_pnlItemInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_pnlItemInfo.Controls.Add(this.m_lblSerialNumber_lbl);
            this.m_pnlItemInfo.Controls.Add(this.m_lblBatchOrSerial);
            this.m_pnlItemInfo.Controls.Add(this.m_lblBatchNumber_lbl);
            this.m_pnlItemInfo.Controls.Add(this.m_lblItem);
            this.m_pnlItemInfo.Controls.Add(this.m_pnlInfoSeparator);
            this.m_pnlItemInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlItemInfo.Location = new System.Drawing.Point(0, 150);
            this.m_pnlItemInfo.Margin = new System.Windows.Forms.Padding(0);
            this.m_pnlItemInfo.Name = "m_pnlItemInfo";
            this.m_pnlItemInfo.Size = new System.Drawing.Size(240, 55);
            this.m_pnlItemInfo.TabIndex = 29;
            this.m_pnlItemInfo.Visible = false;
            // 
            // m_lblSerialNumber_lbl
            // 
            this.m_lblSerialNumber_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblSerialNumber_lbl.LocalizationKey = "SlimScreen.ItemInfoVisualizer.LblSerialNumber";
            this.m_lblSerialNumber_lbl.Location = new System.Drawing.Point(0, 37);
            this.m_lblSerialNumber_lbl.Name = "m_lblSerialNumber_lbl";
            this.m_lblSerialNumber_lbl.Size = new System.Drawing.Size(110, 18);
            this.m_lblSerialNumber_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LabelMedium;
            this.m_lblSerialNumber_lbl.TabIndex = 4;
            this.m_lblSerialNumber_lbl.Text = "Serial number:";
            this.m_lblSerialNumber_lbl.UseMnemonic = false;
            this.m_lblSerialNumber_lbl.Visible = false;
            // 
            // m_lblBatchOrSerial
            // 
            this.m_lblBatchOrSerial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBatchOrSerial.LocalizationKey = null;
            this.m_lblBatchOrSerial.Location = new System.Drawing.Point(110, 37);
            this.m_lblBatchOrSerial.Name = "m_lblBatchOrSerial";
            this.m_lblBatchOrSerial.Size = new System.Drawing.Size(130, 18);
            this.m_lblBatchOrSerial.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LabelBoldMedium;
            this.m_lblBatchOrSerial.TabIndex = 3;
            this.m_lblBatchOrSerial.Text = "P988973883";
            this.m_lblBatchOrSerial.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblBatchOrSerial.UseMnemonic = false;
            this.m_lblBatchOrSerial.Visible = false;
            // 
            // m_lblBatchNumber_lbl
            // 
            this.m_lblBatchNumber_lbl.LocalizationKey = "SlimScreen.ItemInfoVisualizer.LblBatchNumber";
            this.m_lblBatchNumber_lbl.Location = new System.Drawing.Point(0, 37);
            this.m_lblBatchNumber_lbl.Name = "m_lblBatchNumber_lbl";
            this.m_lblBatchNumber_lbl.Size = new System.Drawing.Size(110, 18);
            this.m_lblBatchNumber_lbl.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LabelMedium;
            this.m_lblBatchNumber_lbl.TabIndex = 2;
            this.m_lblBatchNumber_lbl.Text = "Batchnumber:";
            this.m_lblBatchNumber_lbl.UseMnemonic = false;
            this.m_lblBatchNumber_lbl.Visible = false;
            // 
            // m_lblItem
            // 
            this.m_lblItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblItem.LocalizationKey = null;
            this.m_lblItem.Location = new System.Drawing.Point(0, 2);
            this.m_lblItem.Name = "m_lblItem";
            this.m_lblItem.Size = new System.Drawing.Size(240, 35);
            this.m_lblItem.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LabelBoldMedium;
            this.m_lblItem.TabIndex = 1;
            this.m_lblItem.Text = "Item Barcode - Item name, Item descr";
            this.m_lblItem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblItem.UseMnemonic = false;
            // 
            // m_pnlInfoSeparator
            // 
            this.m_pnlInfoSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlInfoSeparator.BackColor = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");
            this.m_pnlInfoSeparator.Location = new System.Drawing.Point(0, 0);
            this.m_pnlInfoSeparator.Name = "m_pnlInfoSeparator";
            this.m_pnlInfoSeparator.Size = new System.Drawing.Size(240, 1);
            this.m_pnlInfoSeparator.TabIndex = 0;
            // 
            // SelectEnterStringValueScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tblpMain);
            this.Controls.Add(this.m_txtStringValue);
            this.Name = "SelectEnterStringValueScreen";
            this.Enter += new System.EventHandler(this.SelectEnterStringValueScreen_Enter);
            this.Controls.SetChildIndex(this.m_txtStringValue, 0);
            this.Controls.SetChildIndex(this.m_tblpMain, 0);
            this.m_tblpMain.ResumeLayout(false);
            this.m_tblpMain.PerformLayout();
            this.m_pnlItemInfo.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private IContainer components;
        [ControlCustomization("txtStringValue")]
        private TextBoxWithHint m_txtStringValue;
        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgStringValue;
        private System.Windows.Forms.TableLayoutPanel m_tblpMain;
        private System.Windows.Forms.Panel m_pnlItemInfo;
        private System.Windows.Forms.Panel m_pnlInfoSeparator;
        [ControlCustomization("lblItem")]
        private TransparentStyledLabel m_lblItem;
        [ControlCustomization("lblBatchNumber_lbl")]
        private TransparentStyledLabel m_lblBatchNumber_lbl;
        [ControlCustomization("lblBatchOrSerial")]
        private TransparentStyledLabel m_lblBatchOrSerial;
        [ControlCustomization("lblSerialNumber_lbl")]
        private TransparentStyledLabel m_lblSerialNumber_lbl;

        #endregion

        #endregion
    }
}
