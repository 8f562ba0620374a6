/*
 * Shows a touch-screen list of items to prepare and filters it live from a search box that also
 * takes scanned barcodes. It sends the chosen row's item code, ITRI_KEY, LUID and line number to
 * the reply channel. DisableButton and AlwaysEnableNext are read in OnLoad to build the toolbar,
 * and ItemsDS is read on every change of the search text, so these must be set beforehand. Each
 * change of grid selection turns Forward on or off from that row's quantities. Every reply to the
 * channel is preceded by PrepareToSendReply.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.SlimScreen.WinGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using Fensanix.Foundation.Data.DataSetClient;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    public class SelectItemToPrepareScreen : BaseScreen, ISelectItemToPrepareScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ISelectItemToPrepareScreenReply m_replyChannel;
        private string m_buttonKey;
        private string m_disableButton;
        /// <summary>
        /// Full item set, never changed here; filtering copies matching rows into a clone so the
        /// grid can be rebuilt from this data on every keystroke.
        /// </summary>
        private DataSet m_dsItems;

        /// <summary>
        /// Set in OnLoad and reused by the selection handler, which adds Forward on top of these
        /// buttons or drops back to them.
        /// </summary>
        private ToolBarButtons m_defaultButtons;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgItems;

        [ControlCustomization("txtItem", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint m_txtItem;

        [ControlCustomization("btn1", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btn1;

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

        public SelectItemToPrepareScreen()
        {
            InitializeComponent();
            // Passed to BarcodeHelper.ParseElementString when the search text is checked for an
            // SSCC.
            m_forceGS1_128 = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Only the exact value "BTN_TIME" removes TimeRegistration; null or any other value
            // keeps it.
            if (m_disableButton != null && m_disableButton == "BTN_TIME")
            {
                m_defaultButtons = (ToolBarButtons.Back | ToolBarButtons.RefreshContent) |
                                   ToolBarButtons.Stop;
            }
            else
            {
                m_defaultButtons = (ToolBarButtons.Back | ToolBarButtons.RefreshContent) |
                                   ToolBarButtons.TimeRegistration |
                                   ToolBarButtons.Stop;
            }

            // With AlwaysEnableNext, Forward is on from the start, before any row is selected.
            if (AlwaysEnableNext)
            {
                EnableToolBarButtons(m_defaultButtons | ToolBarButtons.Forward);
            }
            else
            {
                EnableToolBarButtons(m_defaultButtons);
            }

            // Queued on the message loop, so the search box gets focus after the load handling has
            // finished rather than during it.
            BeginInvoke(new MethodInvoker(AfterLoad));
        }

        private void AfterLoad()
        {
            m_txtItem.Focus();
        }

        protected override void Back()
        {
            base.Back();
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Unlike Back and RefreshContent, base.Time is not called before replying.
        /// </summary>
        protected override void Time()
        {
            PrepareToSendReply();
            m_replyChannel.TimeRequested();
        }

        protected override void RefreshContent()
        {
            base.RefreshContent();
            PrepareToSendReply();
            m_replyChannel.RefreshRequested();
        }

        protected override void Forward()
        {
            SendItemSelected();
        }

        private void SendItemSelected()
        {
            // With no selected row nothing happens, not even base.Forward.
            if (m_dgItems.DataGridView.SelectedRows.Count < 1) return;
            var cells = m_dgItems.DataGridView.SelectedRows[0].Cells;

            // base.Forward runs before validation; if ForwardValidation fails, no reply is sent.
            base.Forward();

            if (!ForwardValidation())
            {
                return;
            }

            PrepareToSendReply();
            // The item code goes through Convert.ToString, while the three numeric columns go
            // through ObjectToIntOrNull and are sent as nullable ints.
            m_replyChannel.ItemSelected(Convert.ToString(cells[SelectItemToPrepareDataSet.Columns.ITEM_CODE.Name].Value),
                                       SystemInt32Convertor.ObjectToIntOrNull(cells[SelectItemToPrepareDataSet.Columns.ITRI_KEY.Name].Value),
                                       SystemInt32Convertor.ObjectToIntOrNull(cells[SelectItemToPrepareDataSet.Columns.LUID.Name].Value),
                                       SystemInt32Convertor.ObjectToIntOrNull(cells[SelectItemToPrepareDataSet.Columns.LINE_NUM.Name].Value));
        }

        public string ButtonKey
        {
            set { m_buttonKey = value; }
        }

        public DataSet ItemsDS
        {
            set { m_dsItems = value; }
        }

        public ISelectItemToPrepareScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public string DisableButton
        {
            set { m_disableButton = value; }
        }

        public bool AlwaysEnableNext { get; set; }

        /// <summary>
        /// Decides whether Forward is offered for the newly selected row; every path ends in
        /// exactly one EnableToolBarButtons call.
        /// </summary>
        private void m_dgItems_SelectionChanged(object sender, EventArgs e)
        {
            if (m_dgItems.DataGridView.SelectedRows.Count > 0)
            {
                var row = ((DataRowView) m_dgItems.DataGridView.SelectedRows[0].DataBoundItem).Row;
                var decimals = SystemInt32Convertor.ObjectToInt(
                    row[SelectItemToPrepareDataSet.Columns.UOM_DECIMALS.Name], 0,
                    0);
                var weighedTotal = SystemDoubleConvertor.ObjectToDouble(
                    row[SelectItemToPrepareDataSet.Columns.QUANTITY.Name], 0d,
                    0d);
                // Quantity already used counts both issued and prepared amounts.
                var alreadyIssued = SystemDoubleConvertor.ObjectToDouble(
                                        row[SelectItemToPrepareDataSet.Columns.QTY_ISSUED.Name], 0d,
                                        0d) +
                                    SystemDoubleConvertor.ObjectToDouble(
                                        row[SelectItemToPrepareDataSet.Columns.TOTAL_PREPARED_QTY.Name],
                                        0d, 0d);

                // Planned quantity reduced by the tolerance percentage, e.g. planned 100 with
                // tolerance 5 gives 100 * 95 / 100 = 95.
                var planned = SystemDoubleConvertor.ObjectToDouble(
                                  row[SelectItemToPrepareDataSet.Columns.QTY_PLANNED.Name], 0d,
                                  0d) *
                              (100 - SystemDoubleConvertor.ObjectToDouble(
                                  row[SelectItemToPrepareDataSet.Columns.TOLERANCE_PCT.Name], 0d,
                                  0d)) / 100;
                // Forward needs a positive weighed total (rounded to UOM_DECIMALS, above 5e-07)
                // and either positive remaining quantity or INCOMPLETE_WEIGHING "Y". Example:
                // planned 95 after tolerance, issued 60, prepared 35 gives remaining 0, so Forward
                // is offered only if the row is flagged incomplete.
                if (AlwaysEnableNext ||
                    (FormattingHelper.RoundSAPDecimal(weighedTotal, decimals) > 5e-07 &&
                     (FormattingHelper.RoundSAPDecimal(planned - alreadyIssued, decimals) > 5e-07 ||
                      Convert.ToString(row[SelectItemToPrepareDataSet.Columns.INCOMPLETE_WEIGHING.Name]) == "Y")))
                {
                    EnableToolBarButtons(m_defaultButtons | ToolBarButtons.Forward);
                    return;
                }
            }

            // Reached with no selection or when the checks fail, which removes Forward if it was
            // on.
            EnableToolBarButtons(m_defaultButtons);
        }


        private void m_btn1_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            // The stored button key is what reaches the workflow as the clicked key.
            m_replyChannel.ButtonClicked(m_buttonKey);
        }

        private void m_txtItem_TextChanged(object sender, EventArgs e)
        {
            // Scanner AIM identifiers are stripped so a scanned code matches the same way as typed
            // text.
            var preparedFilter = BarcodeHelper.StripAimIds(m_txtItem.Text);
            // Wrapped in wildcards for a contains match in DataTable.Select, e.g. "ABC" becomes
            // the pattern *ABC*.
            var escapedFilter = DataSetCommandHelper.FormatAndEscapeColumnValue("*" + preparedFilter + "*", CultureInfo.InvariantCulture);
            string strDatasetFilter = $"{SelectItemToPrepareDataSet.Columns.ITEM_CODE.Name} like {escapedFilter}" +
                                      $" OR {SelectItemToPrepareDataSet.Columns.ITEM_DESCR.Name} like {escapedFilter}" +
                                      $" OR {SelectItemToPrepareDataSet.Columns.BATCH_NUMBER.Name} like {escapedFilter}";

            // The SSCC clause uses the SSCC taken from a parsed GS1 barcode when one is found, and
            // otherwise the same text as the other columns.
            try
            {
                var parsedBarcode = new BarcodeContainer();
                BarcodeHelper.ParseElementString(preparedFilter, m_forceGS1_128, parsedBarcode);
                if (parsedBarcode.GS1DataObject != null &&
                    !string.IsNullOrWhiteSpace(parsedBarcode.GS1DataObject.Sscc))
                {
                    strDatasetFilter += $" OR  {SelectItemToPrepareDataSet.Columns.SSCC.Name} like " +
                                        DataSetCommandHelper.FormatAndEscapeColumnValue("*" + parsedBarcode.GS1DataObject.Sscc + "*", CultureInfo.InvariantCulture);
                }
                else
                {
                    strDatasetFilter += $" OR  {SelectItemToPrepareDataSet.Columns.SSCC.Name} like {escapedFilter}";
                }
            }
            catch
            {
                /// if parsing throws an exception, we risk breaking other workflows, so just add it to the
                /// query string same as without GS1 parsing
                strDatasetFilter +=
                        $" OR  {SelectItemToPrepareDataSet.Columns.SSCC.Name} like {escapedFilter}";
            }

            // Clone copies only the schema, so just the rows matching the filter are added, by
            // value through ItemArray, and the grid is bound to this new table.
            var tmpDs = m_dsItems.Clone();
            foreach (var dr in m_dsItems.Tables[0].Select(strDatasetFilter))
            {
                tmpDs.Tables[0].Rows.Add(dr.ItemArray);
            }

            m_dgItems.DataSource = tmpDs.Tables[0];
        }

        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Enter in the search box sends the selection only when exactly one row is selected.
            // It is marked handled either way.
            if (m_txtItem.Focused)
            {
                if (e.KeyChar == '\r')
                {
                    if (m_dgItems.DataGridView.SelectedRows.Count == 1)
                    {
                        SendItemSelected();
                    }

                    e.Handled = true;
                }
            }

            // base.OnKeyPress runs for every intercepted key, including an Enter already marked
            // handled.
            base.OnKeyPress(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a three-row layout with the search box on top, the grid filling the middle and
        /// the button at the bottom. It also wires the text and selection handlers and places the
        /// layout panel in front of m_keyboard.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_dgItems = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_txtItem = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.m_btn1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.m_dgItems, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_txtItem, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_btn1, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 80);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1024, 628);
            this.tableLayoutPanel1.TabIndex = 28;
            // 
            // m_dgItems
            // 
            this.m_dgItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgItems.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.m_dgItems.ColumnHeadersHeight = 5;
            this.m_dgItems.ColumnHeadersVisible = true;
            this.m_dgItems.DataSource = null;
            this.m_dgItems.Location = new System.Drawing.Point(0, 60);
            this.m_dgItems.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgItems.MultiSelect = false;
            this.m_dgItems.Name = "m_dgItems";
            this.m_dgItems.RowHeight = 50;
            this.m_dgItems.Size = new System.Drawing.Size(1024, 473);
            this.m_dgItems.TabIndex = 27;
            this.m_dgItems.SelectionChanged += new System.EventHandler<System.EventArgs>(this.m_dgItems_SelectionChanged);
            // 
            // m_txtItem
            // 
            this.m_txtItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtItem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtItem.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtItem.ForeColor = System.Drawing.Color.Black;
            this.m_txtItem.LocalizationKey = null;
            this.m_txtItem.Location = new System.Drawing.Point(10, 10);
            this.m_txtItem.Margin = new System.Windows.Forms.Padding(10);
            this.m_txtItem.Name = "m_txtItem";
            this.m_txtItem.Size = new System.Drawing.Size(1004, 40);
            this.m_txtItem.TabIndex = 28;
            this.m_txtItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtItem.TextChanged += new System.EventHandler(this.m_txtItem_TextChanged);
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(282, 543);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(10);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(460, 75);
            this.m_btn1.TabIndex = 29;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // SelectItemToPrepareScreen
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SelectItemToPrepareScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
