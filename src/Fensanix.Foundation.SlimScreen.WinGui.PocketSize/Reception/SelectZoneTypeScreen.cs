namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
  using System;
  using System.Data;
  using System.Windows.Forms;
  using Fensanix.Foundation.Barcode;
  using Fensanix.Foundation.Collections;
  using Fensanix.Foundation.Data.DataSetClient;
  using Fensanix.Foundation.Diagnostics;
  using Fensanix.Foundation.Globalization;
  using Fensanix.Foundation.SlimScreen.Interfaces;
  using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
  using Fensanix.Foundation.SlimScreen.Interfaces.Reception;
  using Fensanix.Foundation.WinGui;
  using Fensanix.Foundation.WinGui.PocketSize;

  /// <summary>
  /// Tordenia SlimScreen.WinGui ZoneType request screen.
  /// </summary>
  public partial class SelectZoneTypeScreen : BaseScreen, ISelectZoneTypeScreen, IBaseScreen
  {
    /// <summary>
    /// Define log4net logger instance
    /// </summary>
    private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Member variable for replying back to the process from the screens.
    /// </summary>
    private ISelectZoneTypeScreenReply m_replyChannel;

    /// <summary>
    /// Member variable for storing the zone types into the datagrid before showing.
    /// </summary>
    private DataSet m_dsZoneTypes;

    /// <summary>
    /// Property determining if stop or close buttons should be shown
    /// </summary>
    private bool m_showStopButton;

    /// <summary>
    /// Member variable for ButtonKey.
    /// It is used to know which visual elements and behavior corresponds with this instance.
    /// </summary>
    private string m_buttonKey;

    /// <summary>
    /// Initializes a new instance of the SelectZoneTypeScreen class.
    /// </summary>
    public SelectZoneTypeScreen()
    {
      this.InitializeComponent();

      this.m_dsZoneTypes = new DataSet();

      var grdZoneTypesRowRenderer = new DataGridControlRowRenderer(typeof(ZoneTypeVisualizer));
      grdZoneTypesRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ZoneTypeDataSet.Columns.ZONETYPE_CODE.Name, "ZoneTypeCode"));
      grdZoneTypesRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ZoneTypeDataSet.Columns.ZONETYPE_NAME.Name, "ZoneTypeName"));
      grdZoneTypesRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ZoneTypeDataSet.Columns.REASON_CODE.Name, "ReasonCode"));
      grdZoneTypesRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ZoneTypeDataSet.Columns.REASON_NAME.Name, "ReasonName"));
      grdZoneTypesRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ZoneTypeDataSet.Columns.NEEDS_REASON.Name, "NeedsReason"));
      this.m_dgZoneTypes.ControlRowRenderer = grdZoneTypesRowRenderer;
    }

    #region Public properties

    /// <summary>
    /// Setter for the button key.
    /// </summary>
    public string ButtonKey
    {
      set
      {
        this.m_buttonKey = value;
      }
    }

    /// <summary>
    /// Setter for the ZoneType DataSet
    /// </summary>
    public DataSet ZoneTypeDS
    {
      set
      {
        // Validation runs before the assignment, so a DataSet that fails validation does not
        // replace the current one.
        ZoneTypeDataSet.ValidateMatchesDataSet(value);
        this.m_dsZoneTypes = value;
      }
    }

    /// <summary>
    /// Setter for the reply channel.
    /// </summary>
    public ISelectZoneTypeScreenReply ReplyChannel
    {
      set
      {
        this.m_replyChannel = value;
      }
    }

    /// <summary>
    /// Sets a value indicating whether stop button should be shown
    /// </summary>
    public bool ShowStopButton
    {
      set
      {
        this.m_showStopButton = value;
      }
    }

    #endregion

    #region IBaseScreen Members

    /// <summary>
    /// Sets the base reply channel.
    /// </summary>
    IBaseScreenReply IBaseScreen.BaseReplyChannel
    {
      set
      {
        base.BaseReplyChannel = value;
      }
    }

    /// <summary>
    /// Sets the list of quick access buttons.
    /// </summary>
    TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
    {
      set
      {
        base.ListOfQuickAccessButtons = value;
      }
    }

    /// <summary>
    /// Sets the calling workflow.
    /// </summary>
    string IBaseScreen.CallingWorkflow
    {
      set
      {
        base.CallingWorkflow = value;
      }
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// OnLoad method, setting toolbar buttons, filling data table.
    /// </summary>
    /// <param name="e">EventArgs for override.</param>
    protected override void OnLoad(EventArgs e)
    {
      // ShowStopButton must be set before load; setting it afterwards has no effect on the
      // toolbar.
      if (this.m_showStopButton)
      {
        this.EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward | ToolBarButtons.Stop);
      }
      else
      {
        this.EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);
      }

      base.OnLoad(e);

      // The DataSet made in the constructor has no tables, so the grid stays unbound when
      // ZoneTypeDS was never set.
      if (this.m_dsZoneTypes.Tables.Count > 0)
      {
        this.m_dgZoneTypes.DataSource = this.m_dsZoneTypes.Tables[0];

        // Only the exact value "Y" enables Enter Reason; any other flag value disables it. The
        // first row decides the initial state.
        if (this.m_dgZoneTypes.DataGridView.Rows.Count > 0)
        {
          var needsReason = this.m_dgZoneTypes.DataGridView.Rows[0].Cells[ZoneTypeDataSet.Columns.NEEDS_REASON.Name].Value.ToString();
          this.m_btnEnterReason.Enabled = needsReason == "Y" ? true : false;
        }
      }

      // This runs after the flag check so that a missing button key overrides it: without a key
      // the button stays disabled whatever the flag says.
      if (!string.IsNullOrEmpty(this.m_buttonKey))
      {
        this.m_btnEnterReason.SetHideKeyAndButtonText(this, this.m_buttonKey);
      }
      else
      {
        this.m_btnEnterReason.Enabled = false;
      }

      this.m_txtZoneTypes.Focus();
    }

    /// <summary>
    /// Refresh current screen.
    /// </summary>
    protected override void RefreshContent()
    {
      this.SendRefreshRequested();
    }

    /// <summary>
    /// Go to next screen without scanning.
    /// </summary>
    protected override void Forward()
    {
      this.SendForwardRequested();
    }

    /// <summary>
    /// Go back to the previous screen.
    /// </summary>
    protected override void Back()
    {
      this.SendBackRequested();
    }

    /// <summary>
    /// Intercepted key pressing event.
    /// </summary>
    /// <param name="e">The event arguments.</param>
    public override void InterceptKeyPress(KeyPressEventArgs e)
    {
      Fensanix.Foundation.Validate.IsNotNull(e, "e");

      if (this.m_dgZoneTypes.Focused || this.m_txtZoneTypes.Focused)
      {
        if (e.KeyChar == (char)Keys.Enter)
        {
          // Enter forwards only when the grid shows exactly one row. SendForwardRequested still
          // requires that row to be selected.
          if (this.m_dgZoneTypes.DataSource is DataTable && ((DataTable)this.m_dgZoneTypes.DataSource).Rows.Count == 1)
          {
            this.SendForwardRequested();
          }

          // Enter is marked handled whether or not it forwarded, so with zero or several rows it
          // does nothing further.
          e.Handled = true;
        }
      }

      base.OnKeyPress(e);
    }

    /// <summary>
    /// Intercepted key down event.
    /// </summary>
    /// <param name="e">The event argumnets.</param>
    public override void InterceptKeyDown(KeyEventArgs e)
    {
      // The grid gets the key first, and Handled records whether the grid used it.
      e.Handled = this.m_dgZoneTypes.ProcessKey(e.KeyCode);

      base.InterceptKeyDown(e);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Method sending reply back.
    /// </summary>
    private void SendBackRequested()
    {
      this.PrepareToSendReply();
      this.m_replyChannel.BackRequested();
    }

    /// <summary>
    /// Method sending refresh request.
    /// </summary>
    private void SendRefreshRequested()
    {
      this.PrepareToSendReply();
      this.m_replyChannel.RefreshRequested();
    }

    /// <summary>
    /// Method sending reply with forward request.
    /// </summary>
    private void SendForwardRequested()
    {
      // Forward needs a selected row, and ForwardValidation can still stop the reply.
      if (this.m_dgZoneTypes.DataGridView.SelectedRows.Count > 0)
      {
        if (!base.ForwardValidation())
        {
          return;
        }

        this.PrepareToSendReply();
        this.m_replyChannel.ForwardRequested();
      }
      else
      {
        this.NotifyInvalidInput(this.GetMessage("MSG_ERROR_NO_ITEM_SELECTED"));
        this.m_dgZoneTypes.Focus();
      }
    }

    /// <summary>
    /// Button Enter Reason clicked. Sends the selected zone type, or notifies when none is selected.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">Event args changed</param>
    private void m_btnEnterReason_Click(object sender, EventArgs e)
    {
      if (this.m_dgZoneTypes.DataGridView.SelectedRows.Count > 0)
      {
        this.PrepareToSendReply();
        // Only the first selected row's zone type code is sent; the designer sets MultiSelect
        // false.
        this.m_replyChannel.ButtonClicked(this.m_dgZoneTypes.DataGridView.SelectedRows[0].Cells[ZoneTypeDataSet.Columns.ZONETYPE_CODE.Name].Value.ToString());
      }
      else
      {
        this.NotifyInvalidInput(this.GetMessage("MSG_ERROR_NO_ITEM_SELECTED"));
        this.m_dgZoneTypes.Focus();
      }
    }

    /// <summary>
    /// Editing a row in grid. Enter Reason button will be enabled or not depending on the NeedsReason flag
    /// of the selected ZoneType.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">The event arguments.</param>
    private void m_dgZoneTypes_SelectionChangedClick(object sender, DataGridRowClickedEventArgs e)
    {
      if (sender is Fensanix.Foundation.WinGui.PocketSize.DataGrid)
      {
        var needsReason = this.m_dgZoneTypes.DataGridView.SelectedRows[0].Cells[ZoneTypeDataSet.Columns.NEEDS_REASON.Name].Value.ToString();
        this.m_btnEnterReason.Enabled = needsReason == "Y" ? true : false;
      }
    }

    /// <summary>
    /// Handling the wedge barcode scanning event
    /// </summary>
    /// <param name="sender">Data Source of the event</param>
    ///<param name="e">The event arguments.</param>
    private void m_txtZoneTypes_TextChanged(object sender, EventArgs e)
    {
      if (this.m_dsZoneTypes.Tables.Count == 0)
      {
        return;
      }
      // The leading and trailing "*" make each LIKE a contains-match: typing "AB" filters with
      // "*AB*", which matches a code such as "XABY". AIM identifiers are stripped first so a wedge
      // scan filters the same way as typed text.
      var filterValue = DataSetCommandHelper.FormatAndEscapeColumnValue("*" + BarcodeHelper.StripAimIds(this.m_txtZoneTypes.Text) + "*", System.Globalization.CultureInfo.InvariantCulture);

      // All five columns are OR'ed, so text matching any one field keeps the row. This includes
      // the NeedsReason flag value.
      string filterExpression =
        ZoneTypeDataSet.Columns.ZONETYPE_CODE.Name + " like " + filterValue + " OR " +
        ZoneTypeDataSet.Columns.ZONETYPE_NAME.Name + " like " + filterValue + " OR " +
        ZoneTypeDataSet.Columns.REASON_CODE.Name + " like " + filterValue + " OR " +
        ZoneTypeDataSet.Columns.REASON_NAME.Name + " like " + filterValue + " OR " +
        ZoneTypeDataSet.Columns.NEEDS_REASON.Name + " like " + filterValue;
      // Clone copies only the schema, never the rows. m_dsZoneTypes itself is never changed here,
      // so every keystroke filters from the full list and clearing the text brings all rows back.
      DataSet tempDataSet = this.m_dsZoneTypes.Clone();

      DataRow[] result = this.m_dsZoneTypes.Tables[0].Select(filterExpression);
      foreach (DataRow row in result)
      {
        // ItemArray copies the values into new rows, so the grid rows are not the rows of
        // m_dsZoneTypes.
        tempDataSet.Tables[0].Rows.Add(row.ItemArray);
      }

      // The grid is rebound to the filtered table, and InterceptKeyPress counts this table's rows
      // when Enter is pressed.
      this.m_dgZoneTypes.DataSource = tempDataSet.Tables[0];
    }

    #endregion
  }
}
