/*
 * Lets the user pick one code/name pair from a dataset while details of the current item are shown
 * in an ItemInfoVisualizer panel. The caller sets the dataset, default value and item fields
 * through the interface setters, which only store values; OnLoad then binds the table and copies
 * those values into the panel. Setting them after load leaves the panel unchanged. Typing in the
 * text box refilters the grid into a fresh copy of the table. Forward reports the selected row's
 * code and name through the reply channel, and Back reports a back request.
 */
#region

using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.QC;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.QC
{
    /// <summary>
    /// Represents a screen where user can select any code and name property.
    /// </summary>
    public class SelectCodeNameWithItemInfoScreen : BaseScreen, ISelectCodeNameWithItemInfoScreen
    {
        #region Private fields

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private ISelectCodeNameWithItemInfoScreenReply m_replyChannel;
        private string m_batchNumber;

        /// <summary>
        /// Holds the full, unfiltered list. It starts as an empty DataSet so the Tables.Count
        /// checks work even if CodeNameDS is never set. Filtering reads it but never changes it.
        /// </summary>
        private DataSet m_dsCodeName = new DataSet();
        private int m_docNum;
        private string m_itemCode;
        private string m_itemDescription;
        /// <summary>
        /// Compared with the CODE column in AfterLoad to choose the row that is preselected.
        /// </summary>
        private string m_defaultValue;
        private System.ComponentModel.IContainer components = null;
        private ItemInfoVisualizer m_itemInfoVisualizer;
        private Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtCodeName;
        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgCodeName;
        private TableLayoutPanel m_tlpMain;

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectCodeNameWithItemInfoScreen"/> class.
        /// </summary>
        public SelectCodeNameWithItemInfoScreen()
        {
            InitializeComponent();

            // Only these two buttons are enabled; they lead to the Forward and Back overrides
            // below.
            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);

            // Each grid row is drawn by a CodeNameVisualizer. The mappings pair the dataset's CODE
            // and NAME columns with the property names "CodeValue" and "NameValue".
            var rowRenderer = new DataGridControlRowRenderer(typeof(CodeNameVisualizer));

            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(CodeNameDataSet.Columns.CODE.Name, "CodeValue"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(CodeNameDataSet.Columns.NAME.Name, "NameValue"));

            m_dgCodeName.ControlRowRenderer = rowRenderer;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.UserControl.Load" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Without a table the grid keeps the null DataSource set by the designer.
            if (m_dsCodeName.Tables.Count > 0)
            {
                this.m_dgCodeName.DataSource = m_dsCodeName.Tables[0];
            }

            this.m_itemInfoVisualizer.Focus();

            //this is needed to display correct language
            m_itemInfoVisualizer.BatchNumberLabelText = GetMessage("MSG_LBL_QUALITY_INFO_VISUALIZER_BATCH_NUMBER");
            // ItemCode must be set before ItemDescription, because the visualizer builds its label
            // text inside the ItemDescription setter from the values it holds at that moment. Its
            // ItemBarcode is never set here, so the barcode passed to that build stays null.
            m_itemInfoVisualizer.ItemCode = m_itemCode;
            m_itemInfoVisualizer.ItemDescription = m_itemDescription;
            // The visualizer hides its batch caption when this value is null or empty.
            m_itemInfoVisualizer.BatchNumber = m_batchNumber;
            m_itemInfoVisualizer.DocNum = m_docNum;

            // The panel is hidden when there is no item code, but the other values are still
            // copied into it.
            if (string.IsNullOrEmpty(m_itemCode))
            {
                this.m_itemInfoVisualizer.Visible = false;
            }

            this.m_txtCodeName.Focus();
            this.m_txtCodeName.SelectAll();

            // Queues AfterLoad on the UI thread so it runs after OnLoad returns, once the grid
            // rows are bound.
            BeginInvoke(new MethodInvoker(AfterLoad));
        }

        private void AfterLoad()
        {
            //only select default value if it is present in list
            if (!string.IsNullOrEmpty(m_defaultValue))
            {
                // Only the first row whose CODE equals the default is selected. For example, with
                // rows A1 and B2 and default "B2", row B2 is selected. Nothing is selected when no
                // row matches.
                foreach (DataGridViewRow row in this.m_dgCodeName.DataGridView.Rows)
                {
                    if (row.Cells[CodeNameDataSet.Columns.CODE.Name].Value.ToString() == m_defaultValue)
                    {
                        row.Selected = true;

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// This method is responsible for handling FW activity
        /// </summary>
        protected override void Forward()
        {
            SendCodeNameSelected();
        }

        /// <summary>
        /// This method is responsible for handling BACK activity
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        #endregion

        /// <summary>
        /// When the grid gets focus, focus goes back to the text box with its text selected. The
        /// next key then replaces the filter text.
        /// </summary>
        private void m_dgCodeName_Enter(object sender, EventArgs e)
        {
            this.m_txtCodeName.Focus();
            this.m_txtCodeName.SelectAll();
        }

        private void m_txtCodeName_TextChanged(object sender, EventArgs e)
        {
            // With no table there is nothing to filter, and the grid is left as it is.
            if (m_dsCodeName.Tables.Count == 0)
            {
                return;
            }
            // Clone copies the schema but not the rows, so Tables[0] exists and is empty. Matches
            // are added to it by value, which leaves the source table untouched.
            DataSet dsResult = m_dsCodeName.Clone();

            // The typed text is passed through BarcodeHelper.StripAimIds, escaped, and wrapped in
            // '*' wildcards. The same pattern is tested against both CODE and NAME. For example,
            // "ab" gives "CODE like '*ab*' OR NAME like '*ab*'", and a row matches if either
            // column contains "ab".
            foreach (DataRow row in m_dsCodeName.Tables[0].Select(CodeNameDataSet.Columns.CODE.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtCodeName.Text)) + "*' OR " + CodeNameDataSet.Columns.NAME.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtCodeName.Text)) + "*'"))
            {
                dsResult.Tables[0].Rows.Add(row.ItemArray);
            }

            m_dgCodeName.DataSource = dsResult.Tables[0];
        }

        /// <summary>
        /// Makes user text literal inside a DataTable LIKE string. Wildcard and bracket characters
        /// are wrapped in brackets, and a single quote is doubled so it cannot end the string
        /// literal. For example, "5%'x" becomes "5[%]''x". Null or empty input is returned
        /// unchanged.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            var sb = new StringBuilder(value.Length);

            foreach (char c in value)
            {
                switch (c)
                {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }

            return sb.ToString();
        }

        #region ISelectCodeNameWithItemInfoScreen Members

        /// <summary>
        /// Sets the reply channel.
        /// </summary>
        /// <value>
        /// The reply channel.
        /// </value>
        public ISelectCodeNameWithItemInfoScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// Sets the code name ds.
        /// </summary>
        /// <value>
        /// The code name ds.
        /// </value>
        public DataSet CodeNameDS
        {
            set
            {
                // The dataset is validated before it is stored. It is read at load time and again
                // on every text change.
                CodeNameDataSet.ValidateMatchesDataSet(value);

                m_dsCodeName = value;
            }
        }

        /// <summary>
        /// default value (if it is in the list, it is selected)
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        public string DefaultValue
        {
            set { m_defaultValue = value; }
        }

        /// <summary>
        /// Set document number.
        /// </summary>
        /// <value>
        /// The doc num.
        /// </value>
        public int DocNum
        {
            set { m_docNum = value; }
        }

        /// <summary>
        /// Set item code field.
        /// </summary>
        /// <value>
        /// The item code.
        /// </value>
        public string ItemCode
        {
            set { m_itemCode = value; }
        }

        /// <summary>
        /// Set item description field.
        /// </summary>
        /// <value>
        /// The item description.
        /// </value>
        public string ItemDescription
        {
            set
            {
                m_itemDescription = value;
            }
        }

        /// <summary>
        /// Sets batch number.
        /// </summary>
        /// <value>
        /// The batch number.
        /// </value>
        public string BatchNumber
        {
            set
            {
                m_batchNumber = value;
            }
        }

        #endregion

        #region ISelectCodeNameWithItemInfoScreenReply Members

        #region Outgoing messages (Screen to ReplyChannel)

        /// <summary>
        /// PrepareToSendReply is called before each reply to the channel.
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();

            m_replyChannel.BackRequested();
        }

        private void SendCodeNameSelected()
        {
            // The designer sets MultiSelect to false, so at most one row is selected and index 0
            // is that row. With no selection nothing is sent; the user gets an error message and
            // focus returns to the text box.
            if (m_dgCodeName.DataGridView.SelectedRows.Count > 0)
            {
                PrepareToSendReply();

                m_replyChannel.CodeNameSelected(
                    m_dgCodeName.DataGridView.SelectedRows[0].Cells[CodeNameDataSet.Columns.CODE.Name].Value.ToString(),
                    m_dgCodeName.DataGridView.SelectedRows[0].Cells[CodeNameDataSet.Columns.NAME.Name].Value.ToString());
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);

                this.m_txtCodeName.Focus();
                this.m_txtCodeName.SelectAll();
            }
        }

        #endregion

        #endregion

        #region IBaseScreen Members

        /// <summary>
        /// These explicit interface members forward the values to the base class's own members.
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
            set
            {
                CallingWorkflow = value;
            }
        }

        #endregion
        
        #region Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_txtCodeName = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.m_dgCodeName = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_itemInfoVisualizer = new ItemInfoVisualizer();
            this.m_tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.m_tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtCodeName
            // 
            this.m_txtCodeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtCodeName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtCodeName.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtCodeName.ForeColor = System.Drawing.Color.Black;
            this.m_txtCodeName.LocalizationKey = null;
            this.m_txtCodeName.Location = new System.Drawing.Point(2, 2);
            this.m_txtCodeName.Margin = new System.Windows.Forms.Padding(2);
            this.m_txtCodeName.Name = "m_txtCodeName";
            this.m_txtCodeName.Size = new System.Drawing.Size(1020, 40);
            this.m_txtCodeName.TabIndex = 26;
            this.m_txtCodeName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtCodeName.TextChanged += new System.EventHandler(this.m_txtCodeName_TextChanged);
            // 
            // m_dgCodeName
            // 
            this.m_dgCodeName.ActiveAlternateBackGroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.m_dgCodeName.ActiveBackGroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.m_dgCodeName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgCodeName.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgCodeName.ColumnHeadersHeight = 23;
            this.m_dgCodeName.ColumnHeadersVisible = false;
            this.m_dgCodeName.DataSource = null;
            this.m_dgCodeName.Location = new System.Drawing.Point(0, 20);
            this.m_dgCodeName.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgCodeName.MultiSelect = false;
            this.m_dgCodeName.Name = "m_dgCodeName";
            this.m_dgCodeName.RowHeight = 50;
            this.m_dgCodeName.Size = new System.Drawing.Size(1024, 400);
            this.m_dgCodeName.TabIndex = 28;
            this.m_dgCodeName.Enter += new System.EventHandler(this.m_dgCodeName_Enter);
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_itemInfoVisualizer.BackColor = System.Drawing.Color.Silver;
            this.m_itemInfoVisualizer.Location = new System.Drawing.Point(3, 469);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new System.Drawing.Size(1024, 150);
            this.m_itemInfoVisualizer.TabIndex = 27;
            // 
            // m_tlpMain
            // 
            this.m_tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpMain.ColumnCount = 1;
            this.m_tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.Controls.Add(this.m_txtCodeName, 0, 0);
            this.m_tlpMain.Controls.Add(this.m_dgCodeName, 0, 1);
            this.m_tlpMain.Controls.Add(this.m_itemInfoVisualizer, 0, 2);
            this.m_tlpMain.Location = new System.Drawing.Point(0, 83);
            this.m_tlpMain.Name = "m_tlpMain";
            this.m_tlpMain.RowCount = 3;
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlpMain.Size = new System.Drawing.Size(1024, 622);
            this.m_tlpMain.TabIndex = 31;
            // 
            // SelectCodeNameWithItemInfoScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpMain);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SelectCodeNameWithItemInfoScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_tlpMain, 0);
            this.m_tlpMain.ResumeLayout(false);
            this.m_tlpMain.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
