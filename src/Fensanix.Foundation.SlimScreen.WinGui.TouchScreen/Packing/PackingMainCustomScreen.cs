/*
 * Shows packing lines from a dataset in a touch-screen grid, lets the operator select rows and set
 * a quantity to pack per line, and hands the dataset back through a reply channel. A controller
 * fills the write-only properties (dataset, SSCC, customer, remarks, finish mode, reply channel)
 * before the screen loads. OnLoad binds the first table, localizes the labels and header, then
 * defers AfterLoad through BeginInvoke. AfterLoad restores the grid selection from the SELECTED
 * column and clears m_locked; after that, selection changes are written back to that column as
 * Y/N. Quantities change through the +/- row commands or through the numeric keyboard, which
 * InterceptKeyPress feeds.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Packing;
using Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using Button = Fensanix.Foundation.WinGui.TouchScreen.Button;
using DataGrid = Fensanix.Foundation.WinGui.TouchScreen.DataGrid;
using DataRow = System.Data.DataRow;
using DataTable = System.Data.DataTable;
using ILog = Fensanix.Foundation.Diagnostics.ILog;
using LogProvider = Fensanix.Foundation.Diagnostics.LogProvider;
using NumericKeyboard = Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard;
using RowRendererEventArgs = Fensanix.Foundation.WinGui.RowRendererEventArgs;
using StyledLabel = Fensanix.Foundation.WinGui.TouchScreen.StyledLabel;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Packing {
    public class PackingMainCustomScreen : BaseScreen, IPackingMainCustomScreen {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Only Tables[0] is read, and its row i is taken to be grid row i; DSPackingData replaces
        /// this empty default after validation.
        /// </summary>
        private DataSet m_dsPackingData = new DataSet();
        private string m_sscc;
        private string m_customerName;
        private string m_shipToAddress;
        /// <summary>
        /// Collects typed characters outside keyboard mode until Enter, then is replaced by a fresh
        /// 128-capacity builder.
        /// </summary>
        private StringBuilder m_recordedScanString = new StringBuilder(128);
        /// <summary>
        /// Holds exactly one number once PickListDocNumber is set; it is passed to the header
        /// visualizer in OnLoad.
        /// </summary>
        private Collection<int> m_pickListDocNumbers;
        /// <summary>
        /// While true, selection events leave the dataset untouched; it starts true, only AfterLoad
        /// clears it, and every reply sets it again.
        /// </summary>
        private bool m_locked = true;
        private IPackingMainCustomScreenReply m_replyChannel;
        /// <summary>
        /// Row index of the last quantity cell clicked, stored by CellClick.
        /// </summary>
        private int? rowIndex;
        /// <summary>
        /// Digits typed for the active quantity; recreated empty whenever a quantity is picked or
        /// Enter commits.
        /// </summary>
        private StringBuilder m_recordedQuantityToPack;
        /// <summary>
        /// Fore color the highlighted cell had before it turned red, restored when another quantity
        /// cell is clicked.
        /// </summary>
        private Color m_currentForeColor;
        private Color m_selectedColor = System.Drawing.Color.Red;
        private DataGridViewCell m_currentCell;
        /// <summary>
        /// Row visualizer whose quantity the numeric keyboard edits; set by RowRendererMouseClick,
        /// null until the first row click.
        /// </summary>
        private PackingDataCustomVisualizer m_currentVisualizer;
        private string m_pickPackRemarks;

        /// <summary>
        /// True gives the Finish button, single-row selection and the remaining-quantity header;
        /// false gives Add items and multi-selection.
        /// </summary>
        private bool m_isForFinish;

        #region Screen elements
        private System.ComponentModel.IContainer components;
        private DataGrid m_dgPackingMainCustom;
        private TableLayoutPanel m_tlpSSCC;
        [ControlCustomization("btnAddItems")]
        private Button m_btnAddItems;
        private PackingMainHeaderStatusVisualizer packingMainHeaderStatusVisualizer1;
        private NumericKeyboard numericKeyboard1;
        [ControlCustomization("lblProductHeader")]
        private StyledLabel m_lblProductHeader;
        [ControlCustomization("lblBatchNumberHeader")]
        private StyledLabel m_lblBatchNumberHeader;
        [ControlCustomization("lblTotalQuantity")]
        private StyledLabel m_lblTotalQuantity;
        [ControlCustomization("lblBestBeforeDateHeader")]
        private StyledLabel m_lblBestBeforeDateHeader;
        [ControlCustomization("lblSpacer")]
        private StyledLabel m_lblSpacer;
        [ControlCustomization("lblQuantityToPackHeader")]
        private StyledLabel m_lblQuantityToPackHeader;
        [ControlCustomization("btnFinish")]
        private Button m_btnFinish;
        #endregion

        public PackingMainCustomScreen()
        {
            m_locked = true;
            this.InitializeComponent();
            this.EnableToolBarButtons(ToolBarButtons.Back);
            // Each grid row is drawn by a PackingDataCustomVisualizer, which is why
            // RowRendererMouseClick can cast the renderer back to that type.
            DataGridControlRowRenderer rendererProvider = new DataGridControlRowRenderer(typeof(global::Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Packing.PackingDataCustomVisualizer));
            this.m_dgPackingMainCustom.ControlRowRenderer = rendererProvider;
        }

        private void m_btnAddItems_Click(object sender, EventArgs e)
        {
            // Locking before the reply stops grid events raised while the screen is torn down from
            // rewriting SELECTED; the whole dataset, with its Y/N marks, is handed over.
            this.PrepareToSendReply();
            this.m_locked = true;
            this.m_replyChannel.AddItems(this.m_dsPackingData);
        }

        protected override void OnLoad(EventArgs e)
        {
            this.m_locked = true;
            base.OnLoad(e);
            // The grid is bound only here, so DSPackingData must be set before load; with the
            // empty default DataSet the grid stays unbound.
            if (this.m_dsPackingData.Tables.Count > 0)
            {
                this.m_dgPackingMainCustom.DataSource = this.m_dsPackingData.Tables[0];
            }

            this.m_btnAddItems.SetHideKeyAndButtonText(this, "MSG_BUTTON_PACKING_ADD_ITEMS");
            this.m_btnFinish.SetHideKeyAndButtonText(this, "MSG_BUTTON_PACKING_FINISH");

            this.m_lblProductHeader.Text = this.GetMessage("MSG_COLUMN_PACKING_PRODUCT_DESCRIPTION");
            this.m_lblBatchNumberHeader.Text = this.GetMessage("MSG_COLUMN_PACKING_BATCH_NUMBER");
            this.m_lblBestBeforeDateHeader.Text = this.GetMessage("MSG_COLUMN_PACKING_BEST_BEFORE_DATE");
            this.m_lblTotalQuantity.Text = this.GetMessage("MSG_COLUMN_PACKING_TOTAL_QUANTITY");

            if (this.m_isForFinish)
            {
                this.m_lblQuantityToPackHeader.Text = this.GetMessage("MSG_COLUMN_PACKING_QUANTITY_REMAINING");
                this.m_dgPackingMainCustom.MultiSelect = false;
            }
            else
            {
                this.m_lblQuantityToPackHeader.Text = this.GetMessage("MSG_COLUMN_PACKING_QUANTITY_TO_PACK");
                this.m_dgPackingMainCustom.MultiSelect = true;
            }

            this.m_btnFinish.Visible = m_isForFinish;
            this.m_btnAddItems.Visible = !m_isForFinish;

            // Missing values are replaced by localized placeholders and stored back into the
            // fields, so the header never receives null or empty here.
            if (string.IsNullOrEmpty(m_sscc))
            {
                m_sscc = GetMessage("MSG_LBL_PACKING_NO_SSCC");
            }
            if (string.IsNullOrEmpty(m_customerName))
            {
                m_customerName = GetMessage("MSG_LBL_PACKING_NO_CUSTOMER");
            }
            this.packingMainHeaderStatusVisualizer1.SSCC = m_sscc;
            this.packingMainHeaderStatusVisualizer1.SSCCLabelText = this.GetMessage("MSG_LBL_SSCC");
            this.packingMainHeaderStatusVisualizer1.CustomerName = this.m_customerName;
            this.packingMainHeaderStatusVisualizer1.ShipToAddress = this.m_shipToAddress;
            // A null remarks value simply leaves the localized label text on its own.
            this.packingMainHeaderStatusVisualizer1.PickPackRemarks = this.GetMessage("MSG_LBL_PICK_PACK_REMARKS") + this.m_pickPackRemarks;
            packingMainHeaderStatusVisualizer1.DocNums = m_pickListDocNumbers;
            this.m_dgPackingMainCustom.Focus();
            // Deferring AfterLoad lets pending messages, including the grid's binding work, run
            // first, so the selection is restored onto rows that already exist.
            this.BeginInvoke(new MethodInvoker(this.AfterLoad));
        }

        protected override void Back()
        {
            this.SendBackRequested();
        }

        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            // Keyboard mode: Enter hides the keyboard and commits the buffer, Backspace drops the
            // last character, and any other key is appended. After every key the buffer is parsed;
            // a failed parse yields 0, and the value is applied only within 0..maximum. Example
            // with maximum 12: "1" applies 1, "15" is out of range so 1 stays while the buffer
            // keeps "15", and Backspace brings it back to "1".
            if (this.numericKeyboard1.Visible && this.m_currentVisualizer != null)
            {
                string newValue = "";
                if (e.KeyChar == '\r')
                {
                    this.numericKeyboard1.Visible = false;
                    this.m_currentVisualizer.SetQuantityNotSelected();
                    // The buffer is read before it is reset, so the value shown when Enter is
                    // pressed is the one that gets parsed and applied.
                    newValue = this.m_recordedQuantityToPack.ToString();

                    this.m_recordedQuantityToPack = new StringBuilder();
                }
                else if (e.KeyChar == (char)Keys.Back)
                {
                    newValue = this.m_recordedQuantityToPack.ToString();
                    if (newValue.Length > 0)
                    {
                        newValue = newValue.Remove(newValue.Length - 1);
                        this.m_recordedQuantityToPack = new StringBuilder();
                        this.m_recordedQuantityToPack.Append(newValue);
                    }
                }
                else
                {
                    this.m_recordedQuantityToPack.Append(e.KeyChar);
                    newValue = this.m_recordedQuantityToPack.ToString();
                }

                double quantity;
                double.TryParse(newValue, out quantity);
                double maxQuantity = this.m_currentVisualizer.GetMaximumQuantity();

                if (quantity >= 0 && quantity <= maxQuantity)
                {
                    this.m_currentVisualizer.SetQuantityToPack(quantity);
                }
                e.Handled = true;
                return;
            }

            if (e.KeyChar != '\r')
            {
                //all characters of the serialized code need to be recorded and not written in inputs
                m_recordedScanString.Append(e.KeyChar);
                e.Handled = true;
                return;
            }

            // On Enter, the buffered scan text is read, and the finally block always resets the
            // buffer and marks the key handled, whether the text was empty or not.
            try
            {
                string str = this.m_recordedScanString.ToString();

                if (string.IsNullOrEmpty(str))
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                s_log.Error("InterceptKeyPress -- Failed to send location: ", ex);
            }
            finally
            {
                this.m_recordedScanString = new StringBuilder(128);
                e.Handled = true;
            }
        }

        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid gets the key first, and its answer sets Handled before the base handler
            // runs.
            e.Handled = this.m_dgPackingMainCustom.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        private void m_dgPackingMainCustom_SelectionChanged(object sender, EventArgs e)
        {
            // Skipped while locked, so the ClearSelection and SetCurrentViewState calls in
            // AfterLoad do not overwrite the SELECTED values they are restoring.
            if (!m_locked)
            {
                SetButtonsEnabled();
                SetSelectionInDataSet();
            }
        }

        public bool IsForFinish
        {
            set
            {
                this.m_isForFinish = value;
            }
        }
        public IPackingMainCustomScreenReply ReplyChannel
        {
            set
            {
                this.m_replyChannel = value;
            }
        }

        public DataSet DSPackingData
        {
            set
            {
                // Checks the dataset's shape against PackingDataCustomDataSet before storing it,
                // so later column lookups by name can succeed.
                global::Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.PackingDataCustomDataSet.ValidateMatchesDataSet(value);
                this.m_dsPackingData = value;
            }
        }

        public string SSCC
        {
            set
            {
                this.m_sscc = value;
            }
        }

        public int PickListDocNumber
        {
            set
            {
                // Replaces any earlier list with a new one holding only this number.
                m_pickListDocNumbers = new Collection<int> { value };
            }
        }

        public string CustomerName
        {
            set
            {
                this.m_customerName = value;
            }
        }
        public string ShipToAddress
        {
            set
            {
                this.m_shipToAddress = value;
            }
        }

        public string PickPackRemarks
        {
            set
            {
                this.m_pickPackRemarks = value;
            }
        }

        /// <summary>
        /// The explicit IBaseScreen setters simply forward to the base screen's members.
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
        /// Copies the selection by position, grid row i to table row i, so the grid must show the
        /// table's rows in the same order and count. Example: with rows 0 and 2 of three selected,
        /// SELECTED becomes Y, N, Y.
        /// </summary>
        private new void SetSelectionInDataSet()
        {
            if (this.m_dsPackingData == null || this.m_dsPackingData.Tables.Count == 0 || this.m_locked)
            {
                return;
            }

            for (int i = 0; i < this.m_dgPackingMainCustom.DataGridView.Rows.Count; i++)
            {
                this.m_dsPackingData.Tables[0].Rows[i][PackingDataCustomDataSet.Columns.SELECTED.Name] = (this.m_dgPackingMainCustom.DataGridView.Rows[i].Selected) ? "Y" : "N";
            }
        }

        private void AfterLoad()
        {
            // The order matters: clear the selection, restore it from SELECTED, derive the button
            // state from it, and only then unlock so user changes start being recorded.
            this.m_dgPackingMainCustom.DataGridView.ClearSelection();
            this.SetCurrentViewState();
            this.SetButtonsEnabled();
            this.m_locked = false;
        }

        private void SetCurrentViewState()
        {
            // A row whose SELECTED value is anything other than "Y" stays unselected.
            if (this.m_dsPackingData == null || this.m_dsPackingData.Tables.Count == 0)
            {
                return;
            }

            for (int i = 0; i < this.m_dgPackingMainCustom.DataGridView.Rows.Count; i++)
            {
                DataRow row = this.m_dsPackingData.Tables[0].Rows[i];
                this.m_dgPackingMainCustom.DataGridView.Rows[i].Selected = (row[global::Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.PackingDataCustomDataSet.Columns.SELECTED.Name] as string).Equals("Y");
            }
        }

        /// <summary>
        /// Returns the grid column whose Tag is a DataGridRowCommand with the given name, or null
        /// if no column matches.
        /// </summary>
        private DataGridViewColumn FindRowCommandColumn(string commandName)
        {
            foreach (DataGridViewColumn column in this.m_dgPackingMainCustom.DataGridView.Columns)
            {
                DataGridRowCommand command = column.Tag as DataGridRowCommand;
                if (command != null && command.Name == commandName)
                {
                    return column;
                }
            }

            return null;
        }

        #region private static class PackingDefinitions
        /// <summary>
        /// These names are matched against DataGridRowCommand.Name in RowCommandClicked.
        /// </summary>
        private static class PackingDefinitions
        {
            /// <summary>
            /// Row command which will be invoked on click of - button
            /// </summary>
            public const string ROW_COMMAND_NAME_QUANTITY_MINUS = "QuantityMinus";
            /// <summary>
            /// Row command which will be invoked on click of + button
            /// </summary>
            public const string ROW_COMMAND_NAME_QUANTITY_PLUS = "QuantityPlus";
        }
        #endregion

        private void SendBackRequested()
        {
            // Uses the same lock-then-reply order as Add items and Finish.
            this.PrepareToSendReply();
            this.m_locked = true;
            this.m_replyChannel.BackRequested();
        }

        private void SetButtonsEnabled()
        {
            // Add items is enabled only while at least one grid row is selected.
            if (this.m_dgPackingMainCustom.DataGridView.SelectedRows.Count > 0)
            {
                this.m_btnAddItems.Enabled = true;
            }
            else
            {
                this.m_btnAddItems.Enabled = false;
            }
        }

        private void m_dgPackingMainCustom_RowCommandClicked(object sender, DataGridRowCommandEventArgs e)
        {
            // Minus and plus move QUANTITY_TO_PACK by one between 0 and QUANTITY, and the casts
            // expect both columns to hold doubles. Example: with quantity 3 and 3 to pack, plus
            // leaves 3; with 0 to pack, minus leaves 0.
            DataGridRowCommand command = e.Command;
            if (command == null)
            {
                return;
            }

            DataTable table = this.m_dsPackingData.Tables[0];
            // A command on a row index beyond the table is ignored.
            if (table.Rows.Count <= e.RowIndex)
            {
                return;
            }

            DataRow row = table.Rows[e.RowIndex];
            switch (command.Name)
            {
                case PackingDefinitions.ROW_COMMAND_NAME_QUANTITY_MINUS:
                    {
                        double quantityToPack = (double)row[PackingDataCustomDataSet.Columns.QUANTITY_TO_PACK.Name];
                        if (quantityToPack > 0)
                        {
                            quantityToPack--;
                        }
                        row[PackingDataCustomDataSet.Columns.QUANTITY_TO_PACK.Name] = quantityToPack;
                    }
                    break;
                case PackingDefinitions.ROW_COMMAND_NAME_QUANTITY_PLUS:
                    {
                        double quantityToPack = (double)row[PackingDataCustomDataSet.Columns.QUANTITY_TO_PACK.Name];
                        double quantity = (double)row[PackingDataCustomDataSet.Columns.QUANTITY.Name];
                        if (quantityToPack < quantity)
                        {
                            quantityToPack++;
                        }
                        row[PackingDataCustomDataSet.Columns.QUANTITY_TO_PACK.Name] = quantityToPack;
                    }
                    break;
                default:
                    break;
            }
        }

        private void m_dgPackingMainCustom_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only QUANTITY_TO_PACK cells react. The previous cell gets its stored color back, the
            // new cell turns red in both normal and selected state, and the keyboard opens with an
            // empty buffer.
            if (this.m_dgPackingMainCustom.DataGridView.Columns[e.ColumnIndex].Name == PackingDataCustomDataSet.Columns.QUANTITY_TO_PACK.Name)
            {
                if (this.m_currentCell != null)
                {
                    this.m_currentCell.Style.SelectionForeColor = m_currentForeColor;
                    this.m_currentCell.Style.ForeColor = m_currentForeColor;
                }
                this.m_currentCell = this.m_dgPackingMainCustom.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                this.m_currentForeColor = this.m_currentCell.Style.ForeColor;
                this.m_currentCell.Style.SelectionForeColor = m_selectedColor;
                this.m_currentCell.Style.ForeColor = m_selectedColor;
                this.rowIndex = e.RowIndex;
                this.numericKeyboard1.Visible = true;
                this.m_recordedQuantityToPack = new StringBuilder();
            }
        }

        private void m_dgPackingMainCustom_RowRendererMouseClick(object sender, RowRendererEventArgs e)
        {
            // Only one row shows its quantity as selected at a time; the cast relies on the
            // renderer type set in the constructor.
            if (this.m_currentVisualizer != null)
            {
                this.m_currentVisualizer.SetQuantityNotSelected();
            }
            this.m_currentVisualizer = e.RowRenderer as PackingDataCustomVisualizer;
            this.m_currentVisualizer.SetQuantitySelected();
            this.numericKeyboard1.Visible = true;
            this.m_recordedQuantityToPack = new StringBuilder();
        }

        private void m_btnFinish_Click(object sender, EventArgs e)
        {
            // Hands back the dataset locked, just as Add items does, through the Finish reply.
            this.PrepareToSendReply();
            this.m_locked = true;
            this.m_replyChannel.Finish(this.m_dsPackingData);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container when there is one, then lets the base
            // screen dispose itself.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// In the three-column panel, the grid spans all three columns of the 80% row, with Add
        /// items in the middle and Finish on the right of the 20% row. Each SetChildIndex(…, 0)
        /// moves a control to the front, so the column header labels end up on top, and the hidden
        /// numeric keyboard sits in front of the grid panel it overlaps.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgPackingMainCustom = new DataGrid();
            this.m_tlpSSCC = new TableLayoutPanel();
            this.m_btnAddItems = new Button();
            this.m_btnFinish = new Button();
            this.packingMainHeaderStatusVisualizer1 = new PackingMainHeaderStatusVisualizer();
            this.numericKeyboard1 = new NumericKeyboard();
            this.m_lblProductHeader = new StyledLabel();
            this.m_lblBatchNumberHeader = new StyledLabel();
            this.m_lblTotalQuantity = new StyledLabel();
            this.m_lblBestBeforeDateHeader = new StyledLabel();
            this.m_lblSpacer = new StyledLabel();
            this.m_lblQuantityToPackHeader = new StyledLabel();
            this.m_tlpSSCC.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_dgPackingMainCustom
            // 
            this.m_dgPackingMainCustom.AllowNoSelection = true;
            this.m_dgPackingMainCustom.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.m_dgPackingMainCustom.ColumnHeadersHeight = 23;
            this.m_dgPackingMainCustom.ColumnHeadersVisible = false;
            this.m_tlpSSCC.SetColumnSpan(this.m_dgPackingMainCustom, 3);
            this.m_dgPackingMainCustom.DataSource = null;
            this.m_dgPackingMainCustom.Dock = DockStyle.Fill;
            this.m_dgPackingMainCustom.Location = new System.Drawing.Point(2, 2);
            this.m_dgPackingMainCustom.Margin = new Padding(2);
            this.m_dgPackingMainCustom.Name = "m_dgPackingMainCustom";
            this.m_dgPackingMainCustom.RowHeight = 80;
            this.m_dgPackingMainCustom.Size = new System.Drawing.Size(1024, 327);
            this.m_dgPackingMainCustom.TabIndex = 26;
            this.m_dgPackingMainCustom.RowRendererMouseClick += new EventHandler<RowRendererEventArgs>(this.m_dgPackingMainCustom_RowRendererMouseClick);
            this.m_dgPackingMainCustom.RowCommandClicked += new EventHandler<DataGridRowCommandEventArgs>(this.m_dgPackingMainCustom_RowCommandClicked);
            this.m_dgPackingMainCustom.SelectionChanged += new EventHandler<EventArgs>(this.m_dgPackingMainCustom_SelectionChanged);
            this.m_dgPackingMainCustom.CellClick += new DataGridViewCellEventHandler(this.m_dgPackingMainCustom_CellClick);
            // 
            // m_tlpSSCC
            // 
            this.m_tlpSSCC.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_tlpSSCC.ColumnCount = 3;
            this.m_tlpSSCC.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.m_tlpSSCC.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.m_tlpSSCC.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.m_tlpSSCC.Controls.Add(this.m_dgPackingMainCustom, 0, 0);
            this.m_tlpSSCC.Controls.Add(this.m_btnAddItems, 1, 1);
            this.m_tlpSSCC.Controls.Add(this.m_btnFinish, 2, 1);
            this.m_tlpSSCC.Location = new System.Drawing.Point(-2, 288);
            this.m_tlpSSCC.Margin = new Padding(0);
            this.m_tlpSSCC.Name = "m_tlpSSCC";
            this.m_tlpSSCC.RowCount = 2;
            this.m_tlpSSCC.RowStyles.Add(new RowStyle(SizeType.Percent, 80F));
            this.m_tlpSSCC.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.m_tlpSSCC.Size = new System.Drawing.Size(1028, 414);
            this.m_tlpSSCC.TabIndex = 28;
            // 
            // m_btnAddItems
            // 
            this.m_btnAddItems.Anchor = AnchorStyles.None;
            this.m_btnAddItems.FlatStyle = FlatStyle.Flat;
            this.m_btnAddItems.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnAddItems.LocalizationKey = null;
            this.m_btnAddItems.Location = new System.Drawing.Point(360, 333);
            this.m_btnAddItems.Margin = new Padding(2);
            this.m_btnAddItems.Name = "m_btnAddItems";
            this.m_btnAddItems.DisabledIcon = Properties.Resources.add_items_disabled;
            this.m_btnAddItems.Icon = Properties.Resources.add_items;
            this.m_btnAddItems.Size = new System.Drawing.Size(306, 79);
            this.m_btnAddItems.TabIndex = 27;
            this.m_btnAddItems.Text = "button2";
            this.m_btnAddItems.UseVisualStyleBackColor = false;
            this.m_btnAddItems.Click += new EventHandler(this.m_btnAddItems_Click);
            // 
            // m_btnFinish
            // 
            this.m_btnFinish.Anchor = AnchorStyles.None;
            this.m_btnFinish.FlatStyle = FlatStyle.Flat;
            this.m_btnFinish.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnFinish.LocalizationKey = null;
            this.m_btnFinish.Location = new System.Drawing.Point(703, 333);
            this.m_btnFinish.Margin = new Padding(2);
            this.m_btnFinish.Name = "m_btnFinish";
            this.m_btnFinish.Icon = Properties.Resources.package_ok;
            this.m_btnFinish.Size = new System.Drawing.Size(306, 79);
            this.m_btnFinish.TabIndex = 28;
            this.m_btnFinish.Text = "button3";
            this.m_btnFinish.UseVisualStyleBackColor = false;
            this.m_btnFinish.Click += new EventHandler(this.m_btnFinish_Click);
            // 
            // packingMainHeaderStatusVisualizer1
            // 
            this.packingMainHeaderStatusVisualizer1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.packingMainHeaderStatusVisualizer1.CustomerName = null;
            this.packingMainHeaderStatusVisualizer1.Location = new System.Drawing.Point(0, 80);
            this.packingMainHeaderStatusVisualizer1.Name = "packingMainHeaderStatusVisualizer1";
            this.packingMainHeaderStatusVisualizer1.PickPackRemarks = null;
            this.packingMainHeaderStatusVisualizer1.ShipToAddress = null;
            this.packingMainHeaderStatusVisualizer1.Size = new System.Drawing.Size(1024, 158);
            this.packingMainHeaderStatusVisualizer1.SSCC = null;
            this.packingMainHeaderStatusVisualizer1.SSCCLabelText = null;
            this.packingMainHeaderStatusVisualizer1.TabIndex = 29;
            // 
            // numericKeyboard1
            // 
            this.numericKeyboard1.Location = new System.Drawing.Point(339, 296);
            this.numericKeyboard1.Name = "numericKeyboard1";
            this.numericKeyboard1.Size = new System.Drawing.Size(347, 308);
            this.numericKeyboard1.TabIndex = 30;
            this.numericKeyboard1.Visible = false;
            // 
            // m_lblProductHeader
            // 
            this.m_lblProductHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_lblProductHeader.LocalizationKey = null;
            this.m_lblProductHeader.Location = new System.Drawing.Point(0, 236);
            this.m_lblProductHeader.Name = "m_lblProductHeader";
            this.m_lblProductHeader.Size = new System.Drawing.Size(306, 54);
            this.m_lblProductHeader.Style = LabelStyle.ColumnHeader;
            this.m_lblProductHeader.TabIndex = 31;
            this.m_lblProductHeader.Text = "Product";
            this.m_lblProductHeader.TextAlign = ContentAlignment.MiddleLeft;
            this.m_lblProductHeader.UseMnemonic = false;
            // 
            // m_lblBatchNumberHeader
            // 
            this.m_lblBatchNumberHeader.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_lblBatchNumberHeader.LocalizationKey = null;
            this.m_lblBatchNumberHeader.Location = new System.Drawing.Point(302, 236);
            this.m_lblBatchNumberHeader.Name = "m_lblBatchNumberHeader";
            this.m_lblBatchNumberHeader.Size = new System.Drawing.Size(196, 27);
            this.m_lblBatchNumberHeader.Style = LabelStyle.ColumnHeader;
            this.m_lblBatchNumberHeader.TabIndex = 31;
            this.m_lblBatchNumberHeader.Text = "Batch number";
            this.m_lblBatchNumberHeader.TextAlign = ContentAlignment.MiddleLeft;
            this.m_lblBatchNumberHeader.UseMnemonic = false;
            // 
            // m_lblTotalQuantity
            // 
            this.m_lblTotalQuantity.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_lblTotalQuantity.LocalizationKey = null;
            this.m_lblTotalQuantity.Location = new System.Drawing.Point(497, 236);
            this.m_lblTotalQuantity.Name = "m_lblTotalQuantity";
            this.m_lblTotalQuantity.Size = new System.Drawing.Size(189, 54);
            this.m_lblTotalQuantity.Style = LabelStyle.ColumnHeader;
            this.m_lblTotalQuantity.TabIndex = 31;
            this.m_lblTotalQuantity.Text = "Total";
            this.m_lblTotalQuantity.TextAlign = ContentAlignment.MiddleCenter;
            this.m_lblTotalQuantity.UseMnemonic = false;
            // 
            // m_lblBestBeforeDateHeader
            // 
            this.m_lblBestBeforeDateHeader.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_lblBestBeforeDateHeader.LocalizationKey = null;
            this.m_lblBestBeforeDateHeader.Location = new System.Drawing.Point(302, 263);
            this.m_lblBestBeforeDateHeader.Name = "m_lblBestBeforeDateHeader";
            this.m_lblBestBeforeDateHeader.Size = new System.Drawing.Size(196, 27);
            this.m_lblBestBeforeDateHeader.Style = LabelStyle.ColumnHeader;
            this.m_lblBestBeforeDateHeader.TabIndex = 31;
            this.m_lblBestBeforeDateHeader.Text = "Best before";
            this.m_lblBestBeforeDateHeader.TextAlign = ContentAlignment.MiddleLeft;
            this.m_lblBestBeforeDateHeader.UseMnemonic = false;
            // 
            // m_lblSpacer
            // 
            this.m_lblSpacer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_lblSpacer.LocalizationKey = null;
            this.m_lblSpacer.Location = new System.Drawing.Point(681, 236);
            this.m_lblSpacer.Name = "m_lblSpacer";
            this.m_lblSpacer.Size = new System.Drawing.Size(343, 54);
            this.m_lblSpacer.Style = LabelStyle.ColumnHeader;
            this.m_lblSpacer.TabIndex = 31;
            this.m_lblSpacer.TextAlign = ContentAlignment.MiddleCenter;
            this.m_lblSpacer.UseMnemonic = false;
            // 
            // m_lblQuantityToPackHeader
            // 
            this.m_lblQuantityToPackHeader.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_lblQuantityToPackHeader.LocalizationKey = null;
            this.m_lblQuantityToPackHeader.Location = new System.Drawing.Point(744, 236);
            this.m_lblQuantityToPackHeader.Name = "m_lblQuantityToPackHeader";
            this.m_lblQuantityToPackHeader.Size = new System.Drawing.Size(141, 54);
            this.m_lblQuantityToPackHeader.Style = LabelStyle.ColumnHeader;
            this.m_lblQuantityToPackHeader.TabIndex = 31;
            this.m_lblQuantityToPackHeader.Text = "Te verpakken";
            this.m_lblQuantityToPackHeader.TextAlign = ContentAlignment.MiddleCenter;
            this.m_lblQuantityToPackHeader.UseMnemonic = false;
            // 
            // PackingMainCustomScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.m_lblQuantityToPackHeader);
            this.Controls.Add(this.m_lblSpacer);
            this.Controls.Add(this.m_lblTotalQuantity);
            this.Controls.Add(this.m_lblBestBeforeDateHeader);
            this.Controls.Add(this.m_lblBatchNumberHeader);
            this.Controls.Add(this.m_lblProductHeader);
            this.Controls.Add(this.numericKeyboard1);
            this.Controls.Add(this.packingMainHeaderStatusVisualizer1);
            this.Controls.Add(this.m_tlpSSCC);
            this.Margin = new Padding(2);
            this.Name = "PackingMainCustomScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_tlpSSCC, 0);
            this.Controls.SetChildIndex(this.packingMainHeaderStatusVisualizer1, 0);
            this.Controls.SetChildIndex(this.numericKeyboard1, 0);
            this.Controls.SetChildIndex(this.m_lblProductHeader, 0);
            this.Controls.SetChildIndex(this.m_lblBatchNumberHeader, 0);
            this.Controls.SetChildIndex(this.m_lblBestBeforeDateHeader, 0);
            this.Controls.SetChildIndex(this.m_lblTotalQuantity, 0);
            this.Controls.SetChildIndex(this.m_lblSpacer, 0);
            this.Controls.SetChildIndex(this.m_lblQuantityToPackHeader, 0);
            this.m_tlpSSCC.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
