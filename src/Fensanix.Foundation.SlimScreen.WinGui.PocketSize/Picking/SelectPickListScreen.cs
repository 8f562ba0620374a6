using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.Interfaces.Picking;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Collections;
using System.Reflection;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    /// <summary>
    /// Class for PocketSize <see cref="SelectPickListScreen"/> which displays a list of picking orders.
    /// </summary>
    public class SelectPickListScreen : BaseScreen, ISelectPickListScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Dataset containing the picking orders.
        /// </summary>
        private DataSet m_dsPickList = new DataSet();

        /// <summary>
        /// Determines whether destination location should be show.
        /// </summary>
        private bool m_showDestinationLocation;

        /// <summary>
        /// Reply channel used for sending replies to the logic.
        /// </summary>
        private ISelectPickListScreenReply m_replyChannel;

        /// <summary>
        /// Localization key of the button's caption.
        /// </summary>
        private string m_buttonKey;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Defines picking order data grid.
        /// </summary>
        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgPickList;

        /// <summary>
        /// Defines text field for filtering picking orders by some criteria such as name, delivery address etc.
        /// </summary>
        [ControlCustomizationAttribute("txtPickList", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtPickList;

        /// <summary>
        /// Table layout panel for content.
        /// </summary>
        private TableLayoutPanel tlpPickList;

        /// <summary>
        /// This button is rendered below the picking orders and it it usually used for multi-function purposes.
        /// </summary>
        [ControlCustomizationAttribute("btn1", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;

        #region IBaseScreen members

        /// <summary>
        /// Sets a channel where to send back replies.
        /// </summary>
        public ISelectPickListScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        /// <summary>
        /// Sets a Pick List Header dataset to the SelectPickListScreen.
        /// </summary>
        public DataSet PickListDS
        {
            set
            {
                // The dataset's shape is checked before it is stored, so the column names used by
                // the filter and the renderer are expected to exist.
                KnownDataSets.PickListDataSet.ValidateMatchesDataSetWithoutLocking(value);
                m_dsPickList = value;
            }
        }

        /// <summary>
        /// Sets the button's caption in a way so it shows a localized text.
        /// </summary>
        public string ButtonKey
        {
            set
            {
                m_buttonKey = value;
            }
        }

        /// <summary>
        /// Sets the value of <see cref="m_showDestinationLocation"/>
        /// </summary>
        public bool ShowDestinationLocation
        {
            set { m_showDestinationLocation = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Constructor.
        /// </summary>
        public SelectPickListScreen()
        {
            InitializeComponent();

            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.RefreshContent | ToolBarButtons.Forward);

            DataGridControlRowRenderer controlRowRenderer = new DataGridControlRowRenderer(typeof(PickListVisualizer));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.PickListDataSet.Columns.CUSTOMER_DELIVERY_ADDRESS.Name, "CustomerDeliveryAddress"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.PickListDataSet.Columns.CUSTOMER_NAME.Name, "CustomerName"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.PickListDataSet.Columns.DOC_ENTRY.Name, "PickListNumber"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.PickListDataSet.Columns.DEST_STORLOC_CODE.Name, "DestinationStorageLocation"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.PickListDataSet.Columns.SHIPPING_ID.Name, "ShippingID"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.PickListDataSet.Columns.MOVE_TO_WAREHOUSE_NAME.Name, "MoveToWarehouseName"));

            m_dgPickList.ControlRowRenderer = controlRowRenderer;

            // Row heights come from this handler, so they follow m_showDestinationLocation rather
            // than a fixed height.
            m_dgPickList.DataGridView.RowHeightInfoNeeded += new DataGridViewRowHeightInfoNeededEventHandler(DataGridView_RowHeightInfoNeeded);
        }

        /// <summary>
        /// Initialization after all controls and attributes are loaded
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (m_dsPickList.Tables.Count > 0)
            {
                m_dgPickList.DataSource = m_dsPickList.Tables[0];

                if (!m_showDestinationLocation)
                {
                    // remove dest. storloc column because its not needed
                    foreach (DataGridControlRowRendererPropertyMapping map in m_dgPickList.ControlRowRenderer.PropertyMappings)
                    {
                        if (map.GridColumnName == KnownDataSets.PickListDataSet.Columns.DEST_STORLOC_CODE.Name && map.ControlPropertyName == "DestinationStorageLocation")
                        {
                            // Stops right after Remove, so the foreach never moves on over the
                            // changed collection. The mapping is removed once, at load. Setting
                            // ShowDestinationLocation after the screen has loaded does not bring
                            // it back.
                            m_dgPickList.ControlRowRenderer.PropertyMappings.Remove(map);
                            break;
                        }
                    }
                }
            }

            if (!String.IsNullOrEmpty(m_buttonKey))
            {
                m_btn1.Text = GetMessage(m_buttonKey);
                m_btn1.Visible = true;
                // The Tag holds the localization key, not the translated caption, so the click
                // reply carries a language-independent value.
                m_btn1.Tag = m_buttonKey;
            }
            else
            {
                m_btn1.Visible = false;
            }
            // Focus starts in the filter box so scanned or typed text filters the list straight
            // away.
            m_txtPickList.Focus();
        }

        /// <summary>
        /// Updates the row height of data grid control rows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            e.Height = m_dgPickList.RowHeight;

            if (m_showDestinationLocation)
            {
                // Adds room for the destination line only when it is rendered. With the designer
                // RowHeight of 50 that gives 65.
                e.Height += 15;
            }
        }

        /// <summary>
        /// Intercept key press to prevent the Enter beep
        /// </summary>
        /// <param name="e">Event arguments</param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            if (m_txtPickList.Focused && e.KeyChar == '\r')
            {
                // Handles both source types, since the grid holds the raw DataTable until the
                // first text change. Only the BindingSource count reflects the filter; the
                // DataTable count is all rows.
                int nRowCount = m_dgPickList.DataSource is DataTable ? ((DataTable)m_dgPickList.DataSource).Rows.Count : m_dgPickList.DataSource is BindingSource ? ((BindingSource)m_dgPickList.DataSource).Count : 0;

                // Enter picks an order only when exactly one row is left. With zero or several
                // rows the key is just swallowed.
                if (nRowCount == 1)
                {
                    SendPickListSelected();
                }

                // Marked handled whatever the row count, so Enter in the filter box never beeps.
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }

        /// <summary>
        /// Triggered when text of the filtering field changed.
        /// </summary>
        /// <param name="sender">Sender parameter</param>
        /// <param name="e">Click event parameter</param>
        private void m_txtPickList_TextChanged(object sender, EventArgs e)
        {
            if (m_dsPickList.Tables.Count == 0)
            {
                return;
            }
            //Search words from the beginning and, not only start of the string.
            string stripedBarcode = DataSetCommandHelper.FormatAndEscapeColumnValue("*" + BarcodeHelper.StripAimIds(m_txtPickList.Text) + "*", CultureInfo.InvariantCulture);
            // Builds a LIKE filter over the row text. For input "123" each column is matched
            // against the wildcard value "*123*", so a hit anywhere in the value counts.
            // SHIPPING_ID is converted and DOC_ENTRY_AS_STRING is used because LIKE compares
            // strings. StripAimIds runs first so scanned input compares the same as typed input.
            string filter = KnownDataSets.PickListDataSet.Columns.CUSTOMER_NAME.Name + " LIKE " + stripedBarcode +
                " OR " + KnownDataSets.PickListDataSet.Columns.CUSTOMER_DELIVERY_ADDRESS.Name + " LIKE " + stripedBarcode +
                " OR " + KnownDataSets.PickListDataSet.Columns.DEST_STORLOC_CODE.Name + " LIKE " + stripedBarcode +
                " OR " + KnownDataSets.PickListDataSet.Columns.DOC_ENTRY_AS_STRING.Name + " LIKE " + stripedBarcode +
                " OR CONVERT(" + KnownDataSets.PickListDataSet.Columns.SHIPPING_ID.Name + ",System.String) LIKE " + stripedBarcode;

            if (m_dsPickList.Tables[0].Columns.Contains(KnownDataSets.PickListDataSet.Columns.CUSTOM_DESCR.Name))
            {
                filter += " OR " + KnownDataSets.WaveDataSet.Columns.CUSTOM_DESCR.Name + " LIKE " + stripedBarcode;
            }

            // This setting replaces the whole filter built above, including the optional
            // CUSTOM_DESCR clause, so only the order number is searched.
            if (ConfigMgr.GI.SearchForOnlyPicklistNumberOnSelectPicklistScreens)
            {
                filter = KnownDataSets.PickListDataSet.Columns.DOC_ENTRY_AS_STRING.Name + " LIKE " + stripedBarcode;
            }

            // The first text change swaps the grid's DataTable source for a BindingSource. Later
            // changes only update Filter on that same binding, so the grid is not re-bound on
            // every keystroke.
            if (m_dgPickList.DataSource is BindingSource)
            {
                ((BindingSource)m_dgPickList.DataSource).Filter = filter;
            }
            else
            {
                var dataView = new BindingSource(m_dsPickList.Tables[0], null)
                {
                    Filter = filter,
                };

                m_dgPickList.DataSource = dataView;
            }
        }

        /// <summary>
        /// Sends the selected pick list.
        /// </summary>
        protected override void Forward()
        {
            SendPickListSelected();
        }

        /// <summary>
        /// Sends the refresh requested.
        /// </summary>
        protected override void RefreshContent()
        {
            SendRefreshRequested();
        }

        /// <summary>
        /// Called to intercept key down before other controls get it.
        /// </summary>
        /// <param name="e">Event arguments</param>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // Keys the grid uses for navigation are marked handled so other controls do not also
            // act on them.
            e.Handled = m_dgPickList.ProcessKey(e.KeyCode);

            base.InterceptKeyDown(e);
        }

        /// <summary>
        /// Back pressed
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Sets the focus on the filter text field.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void m_dgPickList_Enter(object sender, EventArgs e)
        {
            // The grid never keeps focus; it is handed back to the filter box. Grid navigation
            // still works because InterceptKeyDown passes keys to the grid.
            m_txtPickList.Focus();
        }

        #endregion

        #region Sending methods

        /// <summary>
        /// Sends back that refresh is requested.
        /// </summary>
        private void SendRefreshRequested()
        {
            // ReplyChannel must be set before any reply is sent; m_replyChannel is used without a
            // null check.
            PrepareToSendReply();
            m_replyChannel.RefreshRequested();
        }

        /// <summary>
        /// Sends back that back was requested
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Sends back that a pick list was selected by the user.
        /// </summary>
        private void SendPickListSelected()
        {
            // An empty selection shows an error instead of calling ForwardValidation or replying.
            // Focusing the grid then returns focus to the filter box through m_dgPickList_Enter.
            if (m_dgPickList.DataGridView.SelectedRows.Count > 0)
            {
                if (ForwardValidation())
                {
                    PrepareToSendReply();
                    // MultiSelect is off, so the first selected row is the only one. Its DOC_ENTRY
                    // is the order number sent back.
                    m_replyChannel.PickListSelected(Convert.ToInt32(m_dgPickList.DataGridView.SelectedRows[0].Cells[KnownDataSets.PickListDataSet.Columns.DOC_ENTRY.Name].Value));
                }
            }
            else
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_dgPickList.Focus();
            }
        }
        #endregion

        /// <summary>
        /// Button which provides additional functionality. It has a caption and key for localization.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void m_btn1_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            // Sends the key stored in Tag at load. The button is only visible when a key was set.
            m_replyChannel.ButtonClicked(Convert.ToString(((Control)sender).Tag));
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Dispose flag</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgPickList = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.m_txtPickList = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.tlpPickList = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.tlpPickList.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_dgPickList
            // 
            this.m_dgPickList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgPickList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgPickList.ColumnHeadersHeight = 23;
            this.m_dgPickList.ColumnHeadersVisible = false;
            this.m_dgPickList.DataSource = null;
            this.m_dgPickList.Location = new System.Drawing.Point(0, 0);
            this.m_dgPickList.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgPickList.MultiSelect = false;
            this.m_dgPickList.Name = "m_dgPickList";
            this.m_dgPickList.RowHeight = 50;
            this.m_dgPickList.Size = new System.Drawing.Size(240, 159);
            this.m_dgPickList.TabIndex = 26;
            this.m_dgPickList.Enter += new System.EventHandler(this.m_dgPickList_Enter);
            // 
            // m_txtPickList
            // 
            this.m_txtPickList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtPickList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtPickList.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtPickList.ForeColor = System.Drawing.Color.Black;
            this.m_txtPickList.LocalizationKey = null;
            this.m_txtPickList.Location = new System.Drawing.Point(3, 43);
            this.m_txtPickList.Name = "m_txtPickList";
            this.m_txtPickList.Size = new System.Drawing.Size(234, 26);
            this.m_txtPickList.TabIndex = 27;
            this.m_txtPickList.TextAlign = HorizontalAlignment.Center;
            this.m_txtPickList.TextChanged += new System.EventHandler(this.m_txtPickList_TextChanged);
            // 
            // tlpPickList
            // 
            this.tlpPickList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpPickList.ColumnCount = 1;
            this.tlpPickList.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPickList.Controls.Add(this.m_btn1, 0, 1);
            this.tlpPickList.Controls.Add(this.m_dgPickList, 0, 0);
            this.tlpPickList.Location = new System.Drawing.Point(0, 72);
            this.tlpPickList.Name = "tlpPickList";
            this.tlpPickList.RowCount = 2;
            this.tlpPickList.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPickList.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPickList.Size = new System.Drawing.Size(240, 210);
            this.tlpPickList.TabIndex = 28;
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
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            // 
            // SelectPickListScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tlpPickList);
            this.Controls.Add(this.m_txtPickList);
            this.Name = "SelectPickListScreen";
            this.Controls.SetChildIndex(this.m_txtPickList, 0);
            this.Controls.SetChildIndex(this.tlpPickList, 0);
            this.tlpPickList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
