/*
 * Lets the user confirm a full pallet by scanning its master SSCC, while it shows that SSCC, the
 * pick location and the list of sub-items. The constructor sets up the grid to draw each row of
 * the sub-item table as an item visualizer, with dataset columns mapped to visualizer properties.
 * OnLoad turns on GS1-128 parsing, binds the first table of DSSubItems, sizes each row to its
 * content and shows the one optional button. Forward and a scan both read the parsed GS1 data and
 * reply only with its SSCC. Back and the button reply through the same channel.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Picking;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.Barcode;
using Button=Fensanix.Foundation.WinGui.PocketSize.Button;
using DataGrid = Fensanix.Foundation.WinGui.PocketSize.DataGrid;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    /// <exclude/>
    public class IdentifyFullMasterSSCCPickingScreen : BarcodeBaseScreen, IIdentifyFullMasterSSCCPickingScreen
    {
        #region  [ Static Readonly ]
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region [ Fields ]

        /// <summary>
        /// Must be assigned before user input, because the reply methods call it without checking
        /// it.
        /// </summary>
        IIdentifyFullMasterSSCCPickingScreenReply m_replyChannel;
        string[] m_allowedButtons;
        Button[] m_listOfButtons = null;
        /// <summary>
        /// Only Tables[0] is shown, and OnLoad reads Tables without a null check, so this must be
        /// assigned before the screen loads.
        /// </summary>
        DataSet m_dsSubItems; //table of items we're going to pick
        string m_masterSSCC;
        string m_locationCode;
        #endregion

        #region [ Constructors ]

        public IdentifyFullMasterSSCCPickingScreen()
        {
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Keyboard | ToolBarButtons.Back);
            LoadListOfButtons();

            // Each row is drawn as an AlternateItemVisualizer. Every mapping copies the named
            // AlternateItemDataSet column into the visualizer property of the given name, so a
            // renamed column or property breaks only that field.
            DataGridControlRowRenderer rowRenderer = new DataGridControlRowRenderer(typeof(AlternateItemVisualizer));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.AlternateItemDataSet.Columns.ITEMCODE.Name, "ItemCode"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.AlternateItemDataSet.Columns.ITEM_DESCRIPTION.Name, "ItemDescription"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.AlternateItemDataSet.Columns.ITEM_BARCODE.Name, "ItemBarcode"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.AlternateItemDataSet.Columns.BATCHNUMBER.Name, "BatchNumber"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.AlternateItemDataSet.Columns.STORAGE_LOCATION.Name, "StorageLocation"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.AlternateItemDataSet.Columns.QUANTITY.Name, "Quantity"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.AlternateItemDataSet.Columns.UOM.Name, "Uom"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.AlternateItemDataSet.Columns.SSCC.Name, "SSCC"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.AlternateItemDataSet.Columns.BESTBEFOREDATE.Name, "BestBeforeDate"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.AlternateItemDataSet.Columns.BATCHNUMBER2.Name, "BatchNumber2"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.AlternateItemDataSet.Columns.UOM2.Name, "Uom2"));
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.AlternateItemDataSet.Columns.QUANTITY_UOM2.Name, "QuantityUom2"));
            // The renderer is attached in the constructor, before OnLoad sets the DataSource.
            m_dgAlternateItem.ControlRowRenderer = rowRenderer;
        }

        #endregion

        #region [ Properties ]

        #region [ IIdentifyFullMasterSSCCPickingScreen ]

        public IIdentifyFullMasterSSCCPickingScreenReply ReplyChannel
        {
            // The setters in this region only store values; OnLoad reads them, so they must be set
            // before the screen loads.
            set { m_replyChannel = value; }
        }

        public string[] AllowedButtons
        {
            set { m_allowedButtons = value; }
        }

        public string MasterSSCC
        {
            set { m_masterSSCC = value; }
        }

        public string LocationCode
        {
            set { m_locationCode = value; }
        }

        public DataSet DSSubItems
        {
            set { m_dsSubItems = value; }
        }
        #endregion
               
        #region [ IBaseScreen Implementation ]

        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { ListOfQuickAccessButtons = value; }
        }

        /// <summary>
        /// Callback method used for getting the name of the workflow
        /// which called the current screen Example: PICK_ITEM_DIRECT
        /// </summary>
        string IBaseScreen.CallingWorkflow
        {
            set { CallingWorkflow = value; }
        }

        #endregion
        #endregion

        #region [ Methods ]

        #region [ Event Handlers ]

        /// <devdoc>
        /// <para>Handles the <see cref="E:System.Windows.Forms.ButtonBase.Click"/> event for a button.</para>
        /// </devdoc>
        private void btn_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
        }

        /// <summary>
        /// Raising the <see cref="E:System.Windows.Forms.Control.Load"/> event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // ForceGS1_128 is set after the base load, before any barcode can be entered on the
            // loaded screen, so that SendGS1DataEntered can read parsed GS1 data.
            base.OnLoad(e);
            ForceGS1_128 = true;

            nextItemVisualizer1.SSCC = m_masterSSCC;
            nextItemVisualizer1.StorageLocation = m_locationCode;
            nextItemVisualizer1.Visible = true;

            SetButtonVisibility();

            // With no tables, the grid keeps a null DataSource and no row-height handler is
            // attached.
            if (m_dsSubItems.Tables.Count > 0)
            {
                m_dgAlternateItem.DataSource = m_dsSubItems.Tables[0];
                m_dgAlternateItem.DataGridView.RowHeightInfoNeeded += DataGridView_RowHeightInfoNeeded;
            }

            // BeginInvoke queues AfterLoad on the UI thread, so the selection is cleared only
            // after OnLoad and the binding it started have finished; AllowNoSelection lets the
            // grid stay with no row selected.
            BeginInvoke(new MethodInvoker(AfterLoad));
        }

        private void AfterLoad()
        {
            m_dgAlternateItem.DataGridView.ClearSelection();
        }

        void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            // Starts from the grid's base RowHeight of 72 and adds 16 for each extra visualizer
            // line that has content. For example, a row with a batch number and a best-before date
            // gets 72 + 16 + 16 = 104, and a row with neither gets 72.
            e.Height = m_dgAlternateItem.RowHeight;

            // The batch columns are read with "as string", so a DBNull or non-string value counts
            // as empty; one extra line covers either batch number or both.
            if (!String.IsNullOrEmpty(m_dgAlternateItem.DataGridView[KnownDataSets.AlternateItemDataSet.Columns.BATCHNUMBER.Name, e.RowIndex].Value as string) ||
                !String.IsNullOrEmpty(m_dgAlternateItem.DataGridView[KnownDataSets.AlternateItemDataSet.Columns.BATCHNUMBER2.Name, e.RowIndex].Value as string))
            {
                e.Height += 16;
            }

            // Convert.ToString turns DBNull into an empty string, so a missing date adds no
            // height, while any date value adds one line.
            if (!String.IsNullOrEmpty(Convert.ToString(m_dgAlternateItem.DataGridView[KnownDataSets.AlternateItemDataSet.Columns.BESTBEFOREDATE.Name, e.RowIndex].Value)))
            {
                e.Height += 16;
            }
        }

        /// <summary>
        /// Method used by Barcode to indicate user entered barcode
        /// </summary>
        protected override void Forward()
        {
            SendGS1DataEntered();
        }

        /// <summary>
        /// Method used by Barcode to indicate user wishes to go back on previous sceen
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        protected override void BarCodeScanned()
        {
            SendGS1DataEntered();
        }
        #endregion

        #region [ Private Methods ]

        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        private void SendGS1DataEntered()
        {
            // The SSCC comes from the GS1 data that the barcode container parsed, not from the raw
            // text, so a barcode without that element is rejected below.
            GS1Data gs1Data = BarcodeContainerObject.GS1DataObject;

            // A barcode with no SSCC shows a localized error, refocuses and selects the barcode
            // text for a rescan, and sends nothing.
            if (gs1Data.Sscc == null)
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_SSCC_ON_BARCODE"), true);
                m_txtBarCode.Focus();
                m_txtBarCode.SelectAll();
                return;
            }
            
            // Only input that has an SSCC reaches validation; when validation fails, no reply is
            // prepared or sent.
            if (!ForwardValidation())
                return;

            PrepareToSendReply();
            m_replyChannel.SSCCEntered(gs1Data.Sscc);
        }

        /// <summary>
        /// Update the buttons visibility, text, icon and set the current tag property to correspond to the button key
        /// </summary>
        private void SetButtonVisibility()
        {
            // Unlike the other picking screen, this loop changes no table row heights; a hidden
            // button's row is auto-sized, so it collapses.
            for (Int32 i = 0; i < m_listOfButtons.Length; i++)
            {
                if (m_allowedButtons != null && m_allowedButtons.Length > i)
                {
                    m_listOfButtons[i].Visible = true;
                    m_listOfButtons[i].Tag = m_allowedButtons[i];
                    ButtonExtensions.SetHideKeyAndButtonText(m_listOfButtons[i], this, m_allowedButtons[i]);
                }
                else
                {
                    m_listOfButtons[i].Visible = false;
                }
            }
        }

        private void LoadListOfButtons()
        {
            // Only one configurable button exists, so only the first AllowedButtons key is ever
            // used.
            m_listOfButtons = new Button[] { m_btn1 };
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose, then defers to the
            // base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region [ Windows Designer Region ]

        private IContainer components;
        private TableLayoutPanel tlpButtons;
        [ControlCustomization("btn1")]
        private Button m_btn1;
        private NextItemFullPalletStatusVisualizer nextItemVisualizer1;
        private DataGrid m_dgAlternateItem;

        /// <summary>
        /// tlpButtons holds the button in an auto-sized row 0 and the grid in row 1, which takes
        /// all the remaining height. The full-pallet visualizer is anchored along the bottom, and
        /// the grid starts with no data source, which OnLoad supplies.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_dgAlternateItem = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.nextItemVisualizer1 = new Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking.NextItemFullPalletStatusVisualizer();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtBarCode
            // 
            this.m_txtBarCode.Location = new System.Drawing.Point(3, 38);
            // 
            // tlpButtons
            // 
            this.tlpButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpButtons.BackColor = System.Drawing.Color.Transparent;
            this.tlpButtons.ColumnCount = 1;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Controls.Add(this.m_dgAlternateItem, 0, 1);
            this.tlpButtons.Controls.Add(this.m_btn1, 0, 0);
            this.tlpButtons.Location = new System.Drawing.Point(0, 64);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 2;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Size = new System.Drawing.Size(240, 178);
            this.tlpButtons.TabIndex = 31;
            // 
            // m_dgAlternateItem
            // 
            this.m_dgAlternateItem.AllowNoSelection = true;
            this.m_dgAlternateItem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgAlternateItem.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgAlternateItem.ColumnHeadersHeight = 23;
            this.m_dgAlternateItem.ColumnHeadersVisible = false;
            this.m_dgAlternateItem.DataSource = null;
            this.m_dgAlternateItem.Location = new System.Drawing.Point(0, 42);
            this.m_dgAlternateItem.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgAlternateItem.MultiSelect = false;
            this.m_dgAlternateItem.Name = "m_dgAlternateItem";
            this.m_dgAlternateItem.RowHeight = 72;
            this.m_dgAlternateItem.Size = new System.Drawing.Size(240, 136);
            this.m_dgAlternateItem.TabIndex = 33;
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(23, 3);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(194, 36);
            this.m_btn1.TabIndex = 4;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.btn_Click);
            // 
            // nextItemVisualizer1
            // 
            this.nextItemVisualizer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nextItemVisualizer1.Location = new System.Drawing.Point(0, 242);
            this.nextItemVisualizer1.Name = "nextItemVisualizer1";
            this.nextItemVisualizer1.Size = new System.Drawing.Size(240, 41);
            this.nextItemVisualizer1.TabIndex = 32;
            // 
            // IdentifyFullMasterSSCCPickingScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.nextItemVisualizer1);
            this.Controls.Add(this.tlpButtons);
            this.Name = "IdentifyFullMasterSSCCPickingScreen";
            this.Controls.SetChildIndex(this.tlpButtons, 0);
            this.Controls.SetChildIndex(this.nextItemVisualizer1, 0);
            this.Controls.SetChildIndex(this.m_txtBarCode, 0);
            this.tlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
