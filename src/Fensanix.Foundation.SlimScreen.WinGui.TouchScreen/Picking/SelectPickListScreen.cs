/*
 * Shows the pickable pick lists in a touch-screen grid, lets the user narrow them by typing or
 * scanning into a text box, and reports the outcome through a reply channel. The caller sets
 * PickListDS, ButtonKey and ReplyChannel; OnLoad binds table 0 of the data set to the grid and
 * shows or hides the extra button, so the first two must be set before the form loads. Each grid
 * row is drawn by a PickListVisualizer, fed from the pick list columns by the row renderer built
 * in the constructor. Each text change rebuilds a filtered copy of table 0 and binds it to the
 * grid. Enter with exactly one match, or Forward, sends the selected row's DOC_ENTRY; Back,
 * refresh and the extra button send their own replies, each after PrepareToSendReply.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Picking;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using Button = Fensanix.Foundation.WinGui.TouchScreen.Button;
using DataGrid = Fensanix.Foundation.WinGui.TouchScreen.DataGrid;
using Label = System.Windows.Forms.Label;
using TextBox = Fensanix.Foundation.WinGui.TouchScreen.TextBox;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Picking
{
    /// <summary>
    /// Its state is the pick list data set, the optional button key and the reply channel, all
    /// supplied through write-only properties.
    /// </summary>
    public class SelectPickListScreen : BaseScreen, ISelectPickListScreen
    {
        #region private fields

        /// <summary>
        /// Class-wide logger keyed by the declaring type, found by reflection on the current
        /// method.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The <see cref="DataSet"/> that holds the pickable Pick Lists.
        /// </summary>
        private DataSet m_dsPickList = new DataSet();
        private bool m_showDestinationLocation = false;
        /// <summary>
        /// Receives every reply of this screen; it must be set before any reply is sent, because
        /// each Send method calls it directly.
        /// </summary>
        private ISelectPickListScreenReply m_replyChannel;

        /// <summary>
        /// Localization key of the optional extra button; when it is null or empty the button is
        /// hidden at load, otherwise it supplies both the button's caption and its Tag.
        /// </summary>
        private string m_buttonKey;

        #endregion

        /// <summary>
        /// Designers
        /// </summary>
        #region Designers

        /// <summary>
        /// List of pickList
        /// </summary>
        private DataGrid m_dgPickList;

        /// <summary>
        ///  Pick list input
        /// </summary>
        [ControlCustomization("txtPickList", false)]
        private TextBoxWithHint m_txtPickList;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Single column: the grid fills row 0 at 100 percent and the extra button sits in the
        /// auto-sized row 1 below it.
        /// </summary>
        private TableLayoutPanel tlpPickList;

        [ControlCustomization("btn1", false)]
        private Button m_btn1;

        #endregion

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public SelectPickListScreen()
        {
            // The controls must exist before the renderer setup below assigns to m_dgPickList.
            this.InitializeComponent();

            // The two toolbar buttons are combined as flags in one call.
            this.EnableToolBarButtons((ToolBarButtons.RefreshContent | ToolBarButtons.Forward));

            //Setup the DataGridControlRowRenderer for the pick list data grid
            DataGridControlRowRenderer cellRenderer = new DataGridControlRowRenderer(typeof(PickListVisualizer));
            // Each mapping copies a column of the bound row into the named PickListVisualizer
            // property, whose setter redraws its labels; the property names are plain strings, so
            // a misspelled name is not caught by the compiler.
            cellRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.PickListDataSet.Columns.CUSTOMER_DELIVERY_ADDRESS.Name, "CustomerDeliveryAddress"));
            cellRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.PickListDataSet.Columns.CUSTOMER_NAME.Name, "CustomerName"));
            cellRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.PickListDataSet.Columns.DOC_ENTRY.Name, "PickListNumber"));
            cellRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.PickListDataSet.Columns.PICK_PACK_REMARKS.Name, "PickPackRemarks"));
            cellRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
                KnownDataSets.PickListDataSet.Columns.MOVE_TO_WAREHOUSE_NAME.Name, "MoveToWarehouseName"));

            // From here on the grid draws every row with a PickListVisualizer instead of plain
            // cells.
            m_dgPickList.ControlRowRenderer = cellRenderer;
        }

        #region public properties

        /// <summary>
        /// Sets <see cref="ReplyChannel"/>
        /// </summary>
        public ISelectPickListScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }


        /// <summary>
        /// List of pick list
        /// </summary>
        public DataSet PickListDS
        {
            set
            {
                // The incoming data set is checked against the known pick list definition before
                // it is stored; the filter, the renderer and the selection all read columns by
                // those known names.
                KnownDataSets.PickListDataSet.ValidateMatchesDataSetWithoutLocking(value);

                // Only stored here; the grid is bound from it in OnLoad and again on each text
                // change.
                m_dsPickList = value;
            }
        }


        /// <summary>
        /// Sets the button key
        /// </summary>
        public string ButtonKey
        {
            set
            {
                m_buttonKey = value;
            }
        }

        public bool ShowDestinationLocation
        {
            set { m_showDestinationLocation = value; }
        }

        #endregion

        #region protected members

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // With no tables the grid keeps the null source set by the designer.
            if (m_dsPickList.Tables.Count > 0)
            {
                m_dgPickList.DataSource = m_dsPickList.Tables[0];
            }

            if (!string.IsNullOrEmpty(m_buttonKey))
            {
                // The caption is looked up as a message by key, while the Tag keeps the raw key
                // for the click reply.
                m_btn1.Text = this.GetMessage(m_buttonKey);
                m_btn1.Visible = true;
                m_btn1.Tag = m_buttonKey;
            }
            else
            {
                m_btn1.Visible = false;
            }

            // Focus starts in the text box so typed or scanned input goes straight into the
            // filter.
            this.m_txtPickList.Focus();
        }

        /// <summary>
        /// Override this when you want to handle the <see cref="KeyPressEventArgs"/> in the form.
        /// </summary>
        /// <param name="e">A <see cref="KeyPressEventArgs"/> that contains the event data.</param>
        public override void InterceptKeyPress(KeyPressEventArgs e)
        {
            Fensanix.Foundation.Validate.IsNotNull(e, "e");

            // Enter in the text box is swallowed whether or not it sends a reply.
            if (m_txtPickList.Focused && e.KeyChar == (char)Keys.Enter)
            {
                // The grid source may still be null when the data set had no tables, hence the
                // type test; a selection is sent only when the filter has narrowed the table to
                // exactly one row.
                if (m_dgPickList.DataSource is DataTable &&
                    ((DataTable)m_dgPickList.DataSource).Rows.Count == 1)
                {
                    this.SendPickListSelected();
                }

                e.Handled = true;
            }

            // The base key press handling runs even after Enter was handled here.
            base.OnKeyPress(e);
        }
        
        private void m_txtPickList_TextChanged(object sender, EventArgs e)
        {
            // Without a table there is nothing to filter or copy into.
            if (m_dsPickList.Tables.Count == 0)
            {
                return;
            }
            // Clone copies only the schema, giving empty tables with the same columns to receive
            // the matches.
            DataSet searchDataSet = m_dsPickList.Clone();

            //force quoting of value, formatting could be different for numerics and strings
            string value = DataSetCommandHelper.FormatAndEscapeColumnValue("*" + BarcodeHelper.StripAimIds(m_txtPickList.Text) + "*", CultureInfo.InvariantCulture);
            // The text, with barcode AIM identifiers stripped, is wrapped in * wildcards and
            // quoted, so typing 123 keeps rows whose customer name, delivery address or doc entry
            // text contains 123; the doc entry is matched through its string column because LIKE
            // compares text.
            string rowFilter = KnownDataSets.PickListDataSet.Columns.CUSTOMER_NAME.Name + " LIKE " + value + " OR " +
                               KnownDataSets.PickListDataSet.Columns.CUSTOMER_DELIVERY_ADDRESS.Name + " LIKE " + value + " OR " +
                               KnownDataSets.PickListDataSet.Columns.DOC_ENTRY_AS_STRING.Name + " LIKE " + value;

            // Configuration can limit the search to the pick list number, replacing the
            // three-column filter.
            if (ConfigMgr.GI.SearchForOnlyPicklistNumberOnSelectPicklistScreens)
            {
                rowFilter = KnownDataSets.PickListDataSet.Columns.DOC_ENTRY_AS_STRING.Name + " LIKE " + value;
            }

            // Rows are copied by value through ItemArray because a DataRow belongs to one table
            // and cannot be added to another.
            foreach (DataRow dr in m_dsPickList.Tables[0].Select(rowFilter))
            {
                searchDataSet.Tables[0].Rows.Add(dr.ItemArray);
            }
            // The grid now shows the filtered copy; table 0 of m_dsPickList is left untouched, so
            // every keystroke filters the full list again.
            m_dgPickList.DataSource = searchDataSet.Tables[0];
        }

        /// <summary>
        /// Overriden forward entry point
        /// </summary>
        protected override void Forward()
        {
            this.SendPickListSelected();
        }

        /// <summary>
        /// Overriden refresh entry point
        /// </summary>
        protected override void RefreshContent()
        {
            this.SendRefreshRequested();
        }

        /// <summary>
        /// Overriden key intercept entry point.
        /// </summary>
        /// <param name="e">Key data.</param>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid gets the first chance at each key; its result marks the event handled
            // before the base handler runs.
            e.Handled = this.m_dgPickList.ProcessKey(e.KeyCode);
            base.InterceptKeyDown(e);
        }

        /// <summary>
        /// Overriden back entry point
        /// </summary>
        protected override void Back()
        {
            this.SendBackRequested();
        }

        /// <summary>
        /// OnEnter of datagrid focus text
        /// </summary> 
        private void m_dgPickList_Enter(object sender, EventArgs e)
        {
            // Entering the grid hands focus back to the text box, so keyboard and scanner input
            // keeps landing in the filter.
            m_txtPickList.Focus();
        }

        #endregion

        /// <summary>
        /// Notifies the calling workflow that a refresh action was requested
        /// </summary>
        private void SendRefreshRequested()
        {
            this.PrepareToSendReply();
            m_replyChannel.RefreshRequested();
        }

        /// <summary>
        /// Notifies the calling workflow that a back action was requested
        /// </summary>
        private void SendBackRequested()
        {
            this.PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Notifies the calling workflow that a pick list was selected
        /// </summary>
        private void SendPickListSelected()
        {
            // A selected row is required; with none, an error message is shown and the grid takes
            // focus, and nothing is sent.
            if (m_dgPickList.DataGridView.SelectedRows.Count > 0)
            {
                //Check if the forward validation succeeds
                //If the forward validation fails, we don't want to send the selected result to the calling workflow
                if (!ForwardValidation())
                    return;

                this.PrepareToSendReply();
                // MultiSelect is off, so row 0 is the only selected row; its DOC_ENTRY cell is
                // converted to int for the reply, and Convert.ToInt32 throws if that cell holds
                // DBNull.
                this.m_replyChannel.PickListSelected(Convert.ToInt32(this.m_dgPickList.DataGridView.SelectedRows[0].Cells[KnownDataSets.PickListDataSet.Columns.DOC_ENTRY.Name].Value));
            }
            else
            {
                this.NotifyInvalidInput(
                    this.GetMessage("MSG_ERROR_NO_ITEM_SELECTED"),
                    false);
                this.m_dgPickList.Focus();
            }
        }

        /// <summary>
        /// Notifies the calling workflow that the extra button was clicked
        /// </summary>
        private void m_btn1_Click(object sender, EventArgs e)
        {
            this.PrepareToSendReply();
            // The Tag set in OnLoad carries the button key, so the workflow receives the key
            // rather than the localized caption.
            m_replyChannel.ButtonClicked(Convert.ToString(((Control)sender).Tag));
        }

        #region IBaseScreen and ISelectPickListScreen implementation

        ///<see cref="IBaseScreen.BaseReplyChannel"/>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            // These explicit interface setters pass their values on to the base screen's members.
            set { base.BaseReplyChannel = value; }
        }

        ///<see cref="IBaseScreen.ListOfQuickAccessButtons"/>
        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        ///<see cref="IBaseScreen.CallingWorkflow"/>
        string IBaseScreen.CallingWorkflow
        {
            set { this.CallingWorkflow = value; }
        }

        #endregion

        /// <summary>
        /// Releases resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal, then lets the base
            // release the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated Code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgPickList = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_txtPickList = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.tlpPickList = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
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
            this.m_dgPickList.RowHeight = 70;
            this.m_dgPickList.Size = new System.Drawing.Size(1024, 495);
            this.m_dgPickList.TabIndex = 26;
            this.m_dgPickList.Enter += new System.EventHandler(this.m_dgPickList_Enter);
            // 
            // m_txtPickList
            // 
            this.m_txtPickList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtPickList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtPickList.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtPickList.ForeColor = System.Drawing.Color.Black;
            this.m_txtPickList.LocalizationKey = null;
            this.m_txtPickList.Location = new System.Drawing.Point(4, 91);
            this.m_txtPickList.Margin = new System.Windows.Forms.Padding(2);
            this.m_txtPickList.Name = "m_txtPickList";
            this.m_txtPickList.Size = new System.Drawing.Size(1016, 40);
            this.m_txtPickList.TabIndex = 27;
            this.m_txtPickList.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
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
            this.tlpPickList.Location = new System.Drawing.Point(0, 150);
            this.tlpPickList.Margin = new System.Windows.Forms.Padding(2);
            this.tlpPickList.Name = "tlpPickList";
            this.tlpPickList.RowCount = 2;
            this.tlpPickList.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPickList.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpPickList.Size = new System.Drawing.Size(1024, 557);
            this.tlpPickList.TabIndex = 31;
            // 
            // m_btn1
            // 
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btn1.HideKey = null;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(314, 498);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(395, 56);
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
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SelectPickListScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_txtPickList, 0);
            this.Controls.SetChildIndex(this.tlpPickList, 0);
            this.tlpPickList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
