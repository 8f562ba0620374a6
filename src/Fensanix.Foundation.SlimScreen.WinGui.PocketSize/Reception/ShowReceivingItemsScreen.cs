namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
  using System;
  using System.Data;
  using System.Windows.Forms;
  using Fensanix.Foundation.Collections;
  using Fensanix.Foundation.Diagnostics;
  using Fensanix.Foundation.Globalization;
  using Fensanix.Foundation.SlimScreen.Interfaces;
  using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
  using Fensanix.Foundation.SlimScreen.Interfaces.Reception;
  using Fensanix.Foundation.WinGui;
  using Fensanix.Foundation.WinGui.PocketSize;

  /// <summary>
  /// Tordenia SlimScreen.WinGui receiving items screen.
  /// </summary>
  public partial class ShowReceivingItemsScreen : BaseScreen, IShowReceivingItemsScreen, IBaseScreen
  {
    /// <summary>
    /// Define log4net logger instance
    /// </summary>
    private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Member variable for replying back to the process from the screens.
    /// </summary>
    private IShowReceivingItemsScreenReply m_replyChannel;

    /// <summary>
    /// Member variable for storing the products into the datagrid before showing.
    /// </summary>
    private DataSet m_dsProducts;

    /// <summary>
    /// Member variable for ButtonKey.
    /// It is used to know which visual elements and behavior corresponds with this instance.
    /// </summary>
    private string m_buttonKey;

    /// <summary>
    /// Initializes a new instance of the ShowReceivingItemsScreen class.
    /// </summary>
    public ShowReceivingItemsScreen()
    {
      this.InitializeComponent();

      this.EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Forward);

      this.m_dsProducts = new DataSet();

      var listViewRowRenderer = new DataGridControlRowRenderer(typeof(ReceivingItemVisualizer));
      listViewRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.DOC_NUM.Name, "DocNum"));
      listViewRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.LINE_NUMBER.Name, "LineNr"));
      listViewRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.PRODUCT_CODE.Name, "ItemCode"));
      listViewRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.PRODUCT_DESCRIPTION.Name, "ItemName"));
      listViewRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.QUANTITY.Name, "Quantity"));
      listViewRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.UOM.Name, "Uom"));
      listViewRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.BATCH1.Name, "Batch1"));
      listViewRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.BATCH2.Name, "Batch2"));
      listViewRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.BEST_BEFORE_DATE.Name, "BestBeforeDate"));
      listViewRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.USER_INFO.Name, "UserInfo"));
      listViewRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(ProductDataSet.Columns.USER_INFO2.Name, "UserInfo2"));
      this.m_dgReceivingItems.ControlRowRenderer = listViewRowRenderer;

      // Row heights come from this handler row by row instead of from one fixed height for all
      // rows.
      this.m_dgReceivingItems.DataGridView.RowHeightInfoNeeded += new DataGridViewRowHeightInfoNeededEventHandler(this.DataGridView_RowHeightInfoNeeded);
    }

    #region Public properties

    /// <summary>
    /// Setter for the reply channel.
    /// </summary>
    public IShowReceivingItemsScreenReply ReplyChannel
    {
      set
      {
        this.m_replyChannel = value;
      }
    }

    /// <summary>
    /// Setter for the Product DataSet
    /// </summary>
    public DataSet ProductDS
    {
      set
      {
        // Validation runs before the assignment, so a DataSet that fails validation does not
        // replace the current one.
        ProductDataSet.ValidateMatchesDataSetForReceivingItems(value);
        this.m_dsProducts = value;
      }
    }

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
    /// OnLoad method, filling data table and setting up the customizable button.
    /// </summary>
    /// <param name="e">EventArgs for override.</param>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // The DataSet made in the constructor has no tables, so the grid stays unbound when
      // ProductDS was never set.
      if (this.m_dsProducts.Tables.Count > 0)
      {
        this.m_dgReceivingItems.DataSource = this.m_dsProducts.Tables[0];
      }

      // Without a button key the button is hidden. With one, the key sets its text and hide key
      // and is also the value returned on click.
      if (string.IsNullOrEmpty(this.m_buttonKey))
      {
        this.m_btn1.Visible = false;
      }
      else
      {
        this.m_btn1.Visible = true;
        this.m_btn1.SetHideKeyAndButtonText(this, this.m_buttonKey);
      }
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
    /// Method sending reply with forward request.
    /// </summary>
    private void SendForwardRequested()
    {
      // Unlike the zone type screen, forward needs no selected row here; only ForwardValidation
      // can stop the reply.
      if (!base.ForwardValidation())
      {
        return;
      }

      this.PrepareToSendReply();
      this.m_replyChannel.ForwardRequested();
    }

    /// <summary>
    /// Dynamically set the row height based on the contents
    /// </summary>
    /// <param name="sender">Data Source of the event</param>
    ///<param name="e">Event variable, holds the row index and height</param>
    private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
    {
      // Worked example with the designer RowHeight of 135: no batches and no best-before date
      // gives 135 - 48 = 87. An empty UserInfo2 as well gives 87 - 15 = 72. Only UserInfo2 empty
      // gives 120.
      e.Height = this.m_dgReceivingItems.RowHeight;

      // "as string" turns DBNull, or any non-string value, into null, so these count as empty. The
      // best-before date is tested only against DBNull, so any stored date keeps the full height.
      if (string.IsNullOrEmpty(this.m_dgReceivingItems.DataGridView[ProductDataSet.Columns.BATCH1.Name, e.RowIndex].Value as string) &&
          string.IsNullOrEmpty(this.m_dgReceivingItems.DataGridView[ProductDataSet.Columns.BATCH2.Name, e.RowIndex].Value as string) &&
          this.m_dgReceivingItems.DataGridView[ProductDataSet.Columns.BEST_BEFORE_DATE.Name, e.RowIndex].Value == DBNull.Value)
      {
        // Batch1, Batch2 and the best-before date must all be empty for the 48 to be taken off.
        e.Height -= 48;
      }

      // This test is independent of the one above, so both reductions can apply to the same row.
      if (string.IsNullOrEmpty(this.m_dgReceivingItems.DataGridView[ProductDataSet.Columns.USER_INFO2.Name, e.RowIndex].Value as string))
      {
        e.Height -= 15;
      }
    }

    /// <summary>
    /// Handles Customizable screen button click
    /// </summary>
    /// <param name="sender">reference to sender</param>
    /// <param name="e">arguments</param>
    private void m_btn1_Click(object sender, EventArgs e)
    {
      this.PrepareToSendReply();
      // The reply carries the configured key, so this one handler serves whichever key the screen
      // was given.
      this.m_replyChannel.ButtonClicked(this.m_buttonKey);
    }

    #endregion
  }
}
