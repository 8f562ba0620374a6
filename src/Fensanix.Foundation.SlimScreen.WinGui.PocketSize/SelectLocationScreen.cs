/*
 * Shows a pocket-size list of locations, narrows it by typed or scanned text, and reports the
 * chosen location through a reply channel. The caller sets the data set, optional button key, Stop
 * and Refresh flags and reply channel through write-only setters, and OnLoad reads them to set the
 * toolbar, bind the grid and show or hide the extra button. Each text change builds a filtered
 * copy of the first table and rebinds the grid to it. Every reply goes through PrepareToSendReply
 * before the channel method is called.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.SlimScreen.Customization;

using Fensanix.Foundation.WinGui.PocketSize;

using Fensanix.Foundation.SlimScreen.Interfaces;
using DataGrid = Fensanix.Foundation.WinGui.PocketSize.DataGrid;
using Button = Fensanix.Foundation.WinGui.PocketSize.Button;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
public class SelectLocationScreen : BaseScreen, ISelectLocationScreen
{
    private ISelectLocationScreenReply m_replyChannel;
    /// <summary>
    /// Starts as an empty data set, so the Tables.Count checks see zero instead of null until
    /// LocationDS is assigned.
    /// </summary>
    private DataSet m_dsLocation = new DataSet();
    private string m_buttonKey;
    private bool m_showStopButton;
    private bool m_showRefreshButton;

    public SelectLocationScreen()
    {
        InitializeComponent();

        // Each grid row is drawn by a LocationVisualizer, and each mapping links a location column
        // name to the visualizer property that receives its value.
        DataGridControlRowRenderer controlRowRenderer = new DataGridControlRowRenderer(typeof(LocationVisualizer));

        controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
            KnownDataSets.LocationDataSet.Columns.CODE.Name, "Code"));

        controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
         KnownDataSets.LocationDataSet.Columns.DESCRIPTION.Name, "LocationName"));
        
        controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
           KnownDataSets.LocationDataSet.Columns.WAREHOUSECODE.Name, "WhsCode"));
        
        controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
           KnownDataSets.LocationDataSet.Columns.WAREHOUSENAME.Name, "WhsName"));
        
        controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
           KnownDataSets.LocationDataSet.Columns.ACTUALFREEQUANTITY.Name, "ActualFreeQuantity"));
        
        controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(
           KnownDataSets.LocationDataSet.Columns.UOM.Name, "UoM"));

        m_dgLocation.ControlRowRenderer = controlRowRenderer;
        m_dgLocation.DataGridView.RowHeightInfoNeeded += DataGridView_RowHeightInfoNeeded;
    }

    private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
    {
        // Rows get 18 extra pixels only when the bound table has the actual free quantity column;
        // with RowHeight 52 that gives 70. Otherwise the height is left as the event supplied it.
        if (m_dgLocation.DataGridView.Columns.Contains(KnownDataSets.LocationDataSet.Columns.ACTUALFREEQUANTITY.Name))
        {
            e.Height = m_dgLocation.RowHeight;
            e.Height += 18;
        }
    }

    /// <summary>
    /// Handles the Load event.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // Back is always enabled; Stop and Forward exclude each other, with Stop taking Forward's
        // place when ShowStopButton was set, and Refresh is added on its own flag.
        ToolBarButtons switcher = ToolBarButtons.Back;
        if (m_showStopButton)
            switcher = switcher | ToolBarButtons.Stop;
        else
            switcher = switcher | ToolBarButtons.Forward;
        
        if (m_showRefreshButton)
            switcher = switcher | ToolBarButtons.RefreshContent;
        
        EnableToolBarButtons(switcher);

        // The grid is bound only when LocationDS held at least one table, and only that first
        // table is shown.
        if (m_dsLocation.Tables.Count > 0)
        {
            m_dgLocation.DataSource = m_dsLocation.Tables[0];
        }

        if (!string.IsNullOrEmpty(m_buttonKey))
        {
            m_btn1.SetHideKeyAndButtonText(this, m_buttonKey);
            m_btn1.Visible = true;
            // The second layout row is a percent row; 25 keeps the 75/25 split from
            // InitializeComponent, and 0 below collapses it so the grid takes the space.
            m_tlpLocations.RowStyles[1].Height = 25;
        }
        else
        {
            m_tlpLocations.RowStyles[1].Height = 0;
            m_btn1.Visible = false;
        }

        m_txtLocation.Focus();
    }

    /// <summary>
    /// Sends the screen reply.
    /// </summary>
    protected override void Forward()
    {
        SendLocationSelected();
    }

    /// <summary>
    /// Handles the Back event.
    /// </summary>
    protected override void Back()
    {
        SendBackRequested();
    }

    /// <summary>
    /// Handles the RefreshContent event.
    /// </summary>
    protected override void RefreshContent()
    {
        SendRefreshRequested();
    }

    /// <summary>
    /// Handles the Stop event.
    /// </summary>
    protected override void Stop()
    {
        SendStopRequested();
    }

    /// <summary>
    /// Intercepts a keyboard events.
    /// </summary>
    public override void InterceptKeyDown(KeyEventArgs e)
    {
        // The grid gets the key first, and Handled reports whether it used it for navigation.
        e.Handled = m_dgLocation.ProcessKey(e.KeyCode);
        base.InterceptKeyDown(e);
    }

    public override void InterceptKeyPress(KeyPressEventArgs e)
    {
        Fensanix.Foundation.Validate.IsNotNull(e, "e");

        // If the enter key is received from the keyboard or honeywell recon bar code reader
        if (m_txtLocation.Focused && e.KeyChar == (char)Keys.Enter)
        {
            // Enter selects only when the filter has left exactly one row and it is selected; in
            // every case the Enter is marked handled while the text box has focus.
            if (m_dgLocation.DataGridView.SelectedRows.Count > 0 && m_dgLocation.DataGridView.RowCount == 1)
            {
                SendLocationSelected();
            }
            
            e.Handled = true;
        }

        base.OnKeyPress(e);
    }

    private void m_txtLocation_TextChanged(object sender, EventArgs e)
    {
        if (m_dsLocation.Tables.Count == 0)
        {
            return;
        }
        // Clone copies the schema without rows, so matches are added to a new table and the full
        // source table stays available for the next filter.
        DataSet resultDs = m_dsLocation.Clone();

        // AIM identifiers are stripped and the text escaped before it goes into the pattern;
        // typing A1 gives a filter of the form CODE like '*A1*' OR DESCRIPTION like '*A1*', a
        // substring match on either column.
        DataRow[] locationRows = m_dsLocation.Tables[0].Select(
          KnownDataSets.LocationDataSet.Columns.CODE.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtLocation.Text)) + "*'" 
          + " OR " + KnownDataSets.LocationDataSet.Columns.DESCRIPTION.Name + " like '*" + EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtLocation.Text)) + "*'");
        foreach (DataRow row in locationRows)
        {
            resultDs.Tables[0].Rows.Add(row.ItemArray);
        }

        m_dgLocation.DataSource = resultDs.Tables[0];
    }

    /// <summary>
    /// Escapes a value for use inside a quoted LIKE pattern of a row filter.
    /// </summary>
    private static string EscapeLikeValue(string value)
    {
        // Null and empty input are returned unchanged.
        if (string.IsNullOrEmpty(value))
            return value;

        StringBuilder builder = new StringBuilder(value.Length);
        foreach (char c in value)
        {
            switch (c)
            {
                // A single quote is doubled because the pattern sits inside a quoted literal.
                case '\'':
                    builder.Append("''");
                    break;
                case '*':
                case '%':
                case '[':
                case ']':
                    // Wildcard and bracket characters are wrapped in brackets so they match
                    // literally: 5*B becomes 5[*]B.
                    builder.Append('[').Append(c).Append(']');
                    break;
                default:
                    builder.Append(c);
                    break;
            }
        }
        return builder.ToString();
    }

    private void m_dgLocation_Enter(object sender, EventArgs e)
    {
        // Focus is kept in the text box so typing and scanning keep feeding the filter, while
        // arrow keys still reach the grid through InterceptKeyDown.
        this.m_txtLocation.Focus();
    }

    private void m_btn1_Click(object sender, EventArgs e)
    {
        // As in every Send method, PrepareToSendReply runs before the reply channel is called.
        PrepareToSendReply();
        m_replyChannel.ButtonClicked();
    }

    /// <summary>
    /// These setters are write-only and are read in OnLoad, so they take effect only when set
    /// before the screen loads.
    /// </summary>
    public string ButtonKey
    {
        set { m_buttonKey = value; }
    }

    public bool ShowStopButton
    {
        set { m_showStopButton = value; }
    }

    public bool ShowRefreshButton
    {
        set { m_showRefreshButton = value; }
    }

    public ISelectLocationScreenReply ReplyChannel
    {
        set { m_replyChannel = value; }
    }

    public DataSet LocationDS
    {
        set
        {
            // The data set is checked against the known location layout before it replaces the
            // current one.
            KnownDataSets.LocationDataSet.ValidateMatchesDataSet(value);

            //set the value
            m_dsLocation = value;
        }
    }

    private void SendStopRequested()
    {
        PrepareToSendReply();
        m_replyChannel.StopRequested();
    }

    private void SendRefreshRequested()
    {
        PrepareToSendReply();
        m_replyChannel.RefreshRequested();
    }

    private void SendBackRequested()
    {
        PrepareToSendReply();
        m_replyChannel.BackRequested();
    }
    
    private void SendLocationSelected()
    {
        // A reply needs a selected row, and ForwardValidation can still cancel it. MultiSelect is
        // off, so the first selected row is the only one, and its code and warehouse code are sent
        // as strings.
        if (m_dgLocation.DataGridView.SelectedRows.Count > 0)
        {
            if (!ForwardValidation())
            {
                return;
            }

            PrepareToSendReply();
            m_replyChannel.LocationSelected(
                m_dgLocation.DataGridView.SelectedRows[0].Cells[KnownDataSets.LocationDataSet.Columns.CODE.Name].Value.ToString(),
                m_dgLocation.DataGridView.SelectedRows[0].Cells[KnownDataSets.LocationDataSet.Columns.WAREHOUSECODE.Name].Value.ToString());
        }
        else
        {
            NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
            // Focusing the grid raises its Enter event, which sends focus back to the text box.
            m_dgLocation.Focus();
        }
    }
    
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // The designer container is released only on the explicit disposing path.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    private IContainer components;
    private DataGrid m_dgLocation;

    [ControlCustomization("txtLocation", false)]
    private TextBoxWithHint m_txtLocation;

    //logging

    private static readonly ILog s_log = LogProvider.GetLogger(
        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private TableLayoutPanel m_tlpLocations;

    [ControlCustomization("btn1", false)]
    private Button m_btn1;

    private void InitializeComponent()
    {
            this.m_dgLocation = new DataGrid();
            this.m_txtLocation = new TextBoxWithHint();
            this.m_tlpLocations = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn1 = new Button();
            this.m_tlpLocations.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_dgLocation
            // 
            this.m_dgLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgLocation.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgLocation.ColumnHeadersHeight = 23;
            this.m_dgLocation.ColumnHeadersVisible = false;
            this.m_dgLocation.DataSource = null;
            this.m_dgLocation.Location = new System.Drawing.Point(0, 0);
            this.m_dgLocation.Margin = new Padding(0);
            this.m_dgLocation.MultiSelect = false;
            this.m_dgLocation.Name = "m_dgLocation";
            this.m_dgLocation.RowHeight = 52;
            this.m_dgLocation.Size = new System.Drawing.Size(240, 155);
            this.m_dgLocation.TabIndex = 26;
            this.m_dgLocation.Enter += new EventHandler(this.m_dgLocation_Enter);
            // 
            // m_txtLocation
            // 
            this.m_txtLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtLocation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtLocation.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtLocation.ForeColor = System.Drawing.Color.Black;
            this.m_txtLocation.LocalizationKey = null;
            this.m_txtLocation.Location = new System.Drawing.Point(3, 41);
            this.m_txtLocation.Name = "m_txtLocation";
            this.m_txtLocation.Size = new System.Drawing.Size(234, 26);
            this.m_txtLocation.TabIndex = 27;
            this.m_txtLocation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtLocation.TextChanged += new System.EventHandler(this.m_txtLocation_TextChanged);
            // 
            // m_tlpLocations
            // 
            this.m_tlpLocations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpLocations.ColumnCount = 1;
            this.m_tlpLocations.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpLocations.Controls.Add(this.m_btn1, 0, 1);
            this.m_tlpLocations.Controls.Add(this.m_dgLocation, 0, 0);
            this.m_tlpLocations.Location = new System.Drawing.Point(0, 73);
            this.m_tlpLocations.Name = "m_tlpLocations";
            this.m_tlpLocations.RowCount = 2;
            this.m_tlpLocations.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.m_tlpLocations.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tlpLocations.Size = new System.Drawing.Size(240, 207);
            this.m_tlpLocations.TabIndex = 28;
            // 
            // m_btn1
            // 
            this.m_btn1.AllowResizeOfFont = true;
            this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btn1.ForeColor = System.Drawing.Color.Black;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(23, 158);
            this.m_btn1.MinimumFontSize = 8F;
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(194, 46);
            this.m_btn1.TabIndex = 27;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new EventHandler(this.m_btn1_Click);

            // 
            // SelectLocationScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlpLocations);
            this.Controls.Add(this.m_txtLocation);
            this.Name = "SelectLocationScreen";
            this.Controls.SetChildIndex(this.m_txtLocation, 0);
            this.Controls.SetChildIndex(this.m_tlpLocations, 0);
            this.m_tlpLocations.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region IBaseScreen Members

        /// <summary>
        /// The explicit IBaseScreen setters pass their values straight to the matching base class
        /// properties.
        /// </summary>
        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
        }

        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { base.BaseReplyChannel = value; }
        }

        #endregion
    }
}
