/*
 * Lets the user pick one code/name pair from a data set by typing into a text box that filters a
 * grid, then reports the choice through a reply channel. The controller sets the data set, reply
 * channel and optional extra-button settings before the screen loads. OnLoad binds the first table
 * and either shows the extra button or collapses its row. Each text change rebuilds a filtered
 * copy of the table using an escaped LIKE expression over both columns. Forward, Back and the
 * extra button each call PrepareToSendReply before invoking the matching reply-channel method.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using System.Data;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Screen for selecting a code/name pair from a filterable list.
    /// </summary>
    public class SelectCodeNameScreen : BaseScreen, ISelectCodeNameScreen, IBaseScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Must be set before the user goes forward, back or presses the extra button, because the
        /// send methods call it without a null check.
        /// </summary>
        private ISelectCodeNameScreenReply m_replyChannel;
        /// <summary>
        /// Starts as an empty DataSet so OnLoad and the filter handler can test Tables.Count
        /// without a null check. CodeNameDS replaces it.
        /// </summary>
        private DataSet m_dsCodeName = new DataSet();
        /// <summary>
        /// When this is null or empty, OnLoad hides the extra button and lets the grid take the
        /// whole panel.
        /// </summary>
        private string m_buttonKey;
        /// <summary>
        /// Chooses between ButtonClickedWithParameters, which needs a selected row, and the
        /// parameterless ButtonClicked.
        /// </summary>
        private bool m_useButtonWithParameters;
        private string m_buttonTextData;

        #region Construction

        /// <summary>
        /// Creates a new instance of the screen.
        /// </summary>
        public SelectCodeNameScreen()
        {
            InitializeComponent();
            EnableToolBarButtons((ToolBarButtons.Forward | ToolBarButtons.Back));
            // Each grid row is drawn by a CodeNameVisualizer. The mappings copy the CODE column
            // into its CodeValue property and the NAME column into NameValue.
            DataGridControlRowRenderer renderer = new DataGridControlRowRenderer(typeof(CodeNameVisualizer));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.CodeNameDataSet.Columns.CODE.Name, "CodeValue"));
            renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.CodeNameDataSet.Columns.NAME.Name, "NameValue"));
            m_dgCodeName.ControlRowRenderer = renderer;
        }
        #endregion
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // If CodeNameDS was never set, there are no tables and the grid stays unbound.
            if (m_dsCodeName.Tables.Count > 0)
            {
                m_dgCodeName.DataSource = m_dsCodeName.Tables[0];
            }
            if (string.IsNullOrEmpty(m_buttonKey))
            {
                // Row 0 holds the grid and row 1 the button, so these heights give the grid the
                // full panel height and collapse the button row.
                m_tlp1.RowStyles[0].Height = 100;
                m_tlp1.RowStyles[1].Height = 0;
                m_btn1.Visible = false;
            }
            else
            {
                // The key is also kept in Tag on the button itself.
                m_btn1.SetHideKeyAndButtonText(this, m_buttonKey, m_buttonTextData);
                m_btn1.Tag = m_buttonKey;
            }
            // Focus starts in the text box so typed or scanned input goes straight to the filter.
            // Selecting all lets the first input replace any existing text.
            m_txtCodeName.Focus();
            m_txtCodeName.SelectAll();
        }
        #region Navigation Buttons

        /// <summary>
        /// Navigates forward if a code/name pair is selected.
        /// </summary>
        protected override void Forward()
        {
            SendCodeNameSelected();
        }

        /// <summary>
        /// Navigates back to the upper level.
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }
        #endregion

        #region Upc Scan

        /// <summary>
        /// Whenever the grid gains focus, focus is handed back to the text box, so scanner input
        /// keeps reaching the filter.
        /// </summary>
        private void m_dgCodeName_Enter(object sender, EventArgs e)
        {
            m_txtCodeName.Focus();
            m_txtCodeName.SelectAll();
        }
        #endregion

        #region ISelectCodeNameScreen Members
        /// <summary>
        /// (Reference to) component that requests replies.
        /// </summary>
        public ISelectCodeNameScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// Dataset containing code name pairs.
        /// Must match the definition expected by the controller.
        /// </summary>
        public DataSet CodeNameDS
        {
            set
            {
                // The data set is checked against the expected code/name definition before it is
                // stored.
                KnownDataSets.CodeNameDataSet.ValidateMatchesDataSet(value);
                m_dsCodeName = value;
            }
        }


        /// <summary>
        /// Sets the key for the button
        /// </summary>
        public string ButtonKey
        {
            set { m_buttonKey = value; }
        }

        /// <summary>
        /// Indicates whether the additional button clicked event should also receive parameters
        /// Code and Name of the selected row.
        /// </summary>
        public bool UseButtonWithParameters
        {
            set { m_useButtonWithParameters = value; }
        }

        /// <summary>
        /// Additional data used for the text of the additional button.
        /// </summary>
        public string ButtonTextData
        {
            set { m_buttonTextData = value; }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Handles the logic for sending the backRequested event.
        /// </summary>
        private void SendBackRequested()
        {
            // PrepareToSendReply runs before each reply sent by this screen.
            PrepareToSendReply();

            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Handles the logic for sending the codeNameSelected event.
        /// </summary>
        private void SendCodeNameSelected()
        {
            // With no selected row, no reply is sent. The user instead gets the no-item message
            // and focus returns to the text box.
            if (m_dgCodeName.DataGridView.SelectedRows.Count > 0)
            {
                // ForwardValidation can veto the reply, in which case the screen stays as it is.
                if (!ForwardValidation())
                {
                    return;
                }
                PrepareToSendReply();

                // Both values are read by column name from the first selected row. The grid is
                // configured with MultiSelect false.
                m_replyChannel.CodeNameSelected(m_dgCodeName.DataGridView.SelectedRows[0].Cells[KnownDataSets.CodeNameDataSet.Columns.CODE.Name].Value.ToString(),
                                                m_dgCodeName.DataGridView.SelectedRows[0].Cells[KnownDataSets.CodeNameDataSet.Columns.NAME.Name].Value.ToString());
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_txtCodeName.Focus();
                m_txtCodeName.SelectAll();
            }
        }

        private void m_txtCodeName_TextChanged(object sender, EventArgs e)
        {
            // With no table there is nothing to filter.
            if (m_dsCodeName.Tables.Count == 0)
            {
                return;
            }
            // Clone copies only the schema, so filteredDs has the same table with no rows.
            // Matching rows are copied in through ItemArray, and the grid is rebound to this copy,
            // so the original data set is never altered and the next change filters the full list
            // again.
            DataSet filteredDs = m_dsCodeName.Clone();
            // For the text AB, the expression becomes "<code column> like '*AB*' OR <name column>
            // like '*AB*'", which matches AB anywhere in either column. The text passes through
            // StripAimIds before it is escaped.
            DataRow[] arr = m_dsCodeName.Tables[0].Select(KnownDataSets.CodeNameDataSet.Columns.CODE.Name + " like '*" + EscapeLikeValue(m_txtCodeName.Text.StripAimIds()) + "*' OR " + 
                KnownDataSets.CodeNameDataSet.Columns.NAME.Name + " like '*" + EscapeLikeValue(m_txtCodeName.Text.StripAimIds()) + "*'");
            foreach (DataRow currentRow in arr)
            {
                filteredDs.Tables[0].Rows.Add(currentRow.ItemArray);
            }
            m_dgCodeName.DataSource = filteredDs.Tables[0];
        }

        /// <summary>
        /// Escapes a value so it is matched literally inside a LIKE filter expression.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            // Null and empty values are returned unchanged.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // Inside a DataColumn LIKE pattern, brackets make a wildcard literal. For example,
                // 5*2 becomes 5[*]2 and matches only that exact text.
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    escaped.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    // Doubling the quote keeps it inside the quoted literal. For example, O'Neil
                    // becomes O''Neil.
                    escaped.Append("''");
                }
                else
                {
                    escaped.Append(c);
                }
            }
            return escaped.ToString();
        }

        private void m_btn1_Click(object sender, EventArgs e)
        {
            // A selection is required only in parameter mode. In plain mode ButtonClicked is sent
            // even when the grid shows no rows.
            if (m_useButtonWithParameters && m_dgCodeName.DataGridView.SelectedRows.Count == 0)
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_txtCodeName.Focus();
                m_txtCodeName.SelectAll();
                return;
            }
            PrepareToSendReply();

            if (m_useButtonWithParameters)
            {
                // Reads the same two columns from the first selected row as the forward reply
                // does.
                m_replyChannel.ButtonClickedWithParameters(m_dgCodeName.DataGridView.SelectedRows[0].Cells[KnownDataSets.CodeNameDataSet.Columns.CODE.Name].Value.ToString(),
                    m_dgCodeName.DataGridView.SelectedRows[0].Cells[KnownDataSets.CodeNameDataSet.Columns.NAME.Name].Value.ToString());
            }
            else
            {
                m_replyChannel.ButtonClicked();
            }
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Indicates whether this method was explicitly called.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_txtCodeName = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.m_dgCodeName = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_tlp1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_tlp1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtCodeName
            // 
            this.m_txtCodeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtCodeName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtCodeName.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtCodeName.ForeColor = System.Drawing.Color.Black;
            this.m_txtCodeName.LocalizationKey = null;
            this.m_txtCodeName.Location = new System.Drawing.Point(3, 42);
            this.m_txtCodeName.Margin = new System.Windows.Forms.Padding(2);
            this.m_txtCodeName.Name = "m_txtCodeName";
            this.m_txtCodeName.Size = new System.Drawing.Size(235, 26);
            this.m_txtCodeName.TabIndex = 26;
            this.m_txtCodeName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtCodeName.TextChanged += new System.EventHandler(this.m_txtCodeName_TextChanged);
            // 
            // m_dgCodeName
            // 
            this.m_dgCodeName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgCodeName.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgCodeName.ColumnHeadersHeight = 23;
            this.m_dgCodeName.ColumnHeadersVisible = false;
            this.m_dgCodeName.DataSource = null;
            this.m_dgCodeName.Location = new System.Drawing.Point(0, 0);
            this.m_dgCodeName.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgCodeName.MultiSelect = false;
            this.m_dgCodeName.Name = "m_dgCodeName";
            this.m_dgCodeName.RowHeight = 50;
            this.m_dgCodeName.Size = new System.Drawing.Size(240, 159);
            this.m_dgCodeName.TabIndex = 28;
            this.m_dgCodeName.Enter += new System.EventHandler(this.m_dgCodeName_Enter);
            // 
            // m_tlp1
            // 
            this.m_tlp1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlp1.ColumnCount = 1;
            this.m_tlp1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp1.Controls.Add(this.m_btn1, 0, 1);
            this.m_tlp1.Controls.Add(this.m_dgCodeName, 0, 0);
            this.m_tlp1.Location = new System.Drawing.Point(0, 73);
            this.m_tlp1.Name = "m_tlp1";
            this.m_tlp1.RowCount = 2;
            this.m_tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlp1.Size = new System.Drawing.Size(240, 210);
            this.m_tlp1.TabIndex = 29;
            // 
            // m_btn1
            // 
            this.m_btn1.AllowResizeOfFont = true;
            this.m_btn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.HideKey = null;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(23, 162);
            this.m_btn1.MinimumFontSize = 8F;
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = global::Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(194, 45);
            this.m_btn1.TabIndex = 5;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // SelectCodeNameScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlp1);
            this.Controls.Add(this.m_txtCodeName);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SelectCodeNameScreen";
            this.Controls.SetChildIndex(this.m_txtCodeName, 0);
            this.Controls.SetChildIndex(this.m_tlp1, 0);
            this.m_tlp1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region IBaseScreen Members

        /// <summary>
        /// These explicit interface setters forward to the base-class properties of the same name.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { CallingWorkflow = value; }
        }
        #endregion

        [ControlCustomization("txtCodeName", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtCodeName;
        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgCodeName;
        private System.Windows.Forms.TableLayoutPanel m_tlp1;
        [ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;
    }
}
