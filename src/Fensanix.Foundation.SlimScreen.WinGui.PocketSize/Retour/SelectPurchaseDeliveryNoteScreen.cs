namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Retour
{
  using System;
  using System.ComponentModel;
  using System.Reflection;
  using System.Data;
  using System.Text;
  using System.Windows.Forms;

  using Fensanix.Foundation.Diagnostics;
  using Fensanix.Foundation.Barcode;
  using Fensanix.Foundation.WinGui.PocketSize;
  using SlimScreen.Interfaces.Retour;
  using SlimScreen.Interfaces.Definitions.KnownDataSets;
  using SlimScreen.Customization;
  using Collections;
  using DataGridControlRowRenderer = Fensanix.Foundation.WinGui.DataGridControlRowRenderer;
  using DataGridControlRowRendererPropertyMapping = Fensanix.Foundation.WinGui.DataGridControlRowRendererPropertyMapping;

	/// <summary>
	/// This class defines a screen that is able to let the user select a purchase delivery note
	/// </summary>
	public class SelectPurchaseDeliveryNoteScreen : BaseScreen, ISelectPurchaseDeliveryNoteScreen
  {
    #region private fields

    private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgPurchaseDeliveryNote;
    [ControlCustomizationAttribute("txtPurchaseDeliveryNoteCode", false)]
    private TextBoxWithHint m_txtPurchaseDeliveryNoteCode;
		private readonly static ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private ISelectPurchaseDeliveryNoteScreenReply m_replyChannel;
    private DataSet m_dsPurchaseDeliveryNotes = new DataSet();
    private System.ComponentModel.IContainer components = null;
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectPurchaseDeliveryNoteScreen"/> class.
    /// </summary>
    public SelectPurchaseDeliveryNoteScreen()
    {
      InitializeComponent();

      EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);

      // The mappings link column names to visualizer property names by string. Renaming a property
      // on PurchaseDeliveryNoteVisualizer silently breaks its mapping. DOC_DUE_DATE is shown as
      // DocDate.
      DataGridControlRowRenderer renderer = new DataGridControlRowRenderer(typeof(PurchaseDeliveryNoteVisualizer));
      renderer.PropertyMappings.Add(
        new DataGridControlRowRendererPropertyMapping(PurchaseDeliveryNoteDataSet.Columns.VENDOR_CODE.Name, "VendorCode"));
      renderer.PropertyMappings.Add(
        new DataGridControlRowRendererPropertyMapping(PurchaseDeliveryNoteDataSet.Columns.VENDOR_NAME.Name, "VendorName"));
      renderer.PropertyMappings.Add(
        new DataGridControlRowRendererPropertyMapping(PurchaseDeliveryNoteDataSet.Columns.DOC_DUE_DATE.Name, "DocDate"));
      renderer.PropertyMappings.Add(
        new DataGridControlRowRendererPropertyMapping(PurchaseDeliveryNoteDataSet.Columns.DOC_NUM.Name, "DocNum"));

      m_dgPurchaseDeliveryNote.ControlRowRenderer = renderer;
    }

    /// <summary>
    /// Invoked when a key is pressed.
    /// </summary>
    /// <param name="e">The <see cref="KeyPressEventArgs"/>.</param>
    public override void InterceptKeyPress(KeyPressEventArgs e)
    {
      Fensanix.Foundation.Validate.IsNotNull(e, "e");

      // Enter in the search box is always marked handled. It moves forward only when the filter
      // has left exactly one row and that row is selected.
      if ((m_txtPurchaseDeliveryNoteCode.Focused) && (e.KeyChar == '\r'))
      {
        if (m_dgPurchaseDeliveryNote.DataGridView.SelectedRows.Count > 0 && m_dgPurchaseDeliveryNote.DataGridView.RowCount == 1)
        {
          SendPurchaseDeliveryNoteSelected();
        }

        e.Handled = true;
      }

      base.OnKeyPress(e);
    }

    /// <summary>
    /// Called when the form is loaded.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // The grid is bound here only if a data set with a table was assigned before load. Otherwise
      // it stays empty until the text changes.
      if (m_dsPurchaseDeliveryNotes.Tables.Count > 0)
      {
        m_dgPurchaseDeliveryNote.DataSource = m_dsPurchaseDeliveryNotes.Tables[0];
      }
      
      m_txtPurchaseDeliveryNoteCode.Focus();
    }

    /// <summary>
    /// Purchase delivery note code text changed event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void m_PurchaseDeliveryNoteCode_TextChanged(object sender, EventArgs e)
    {
        if (m_dsPurchaseDeliveryNotes.Tables.Count == 0)
        {
            return;
        }
        // Clone copies only the schema. The filtered rows go into this new table so the full set
        // stays intact for the next keystroke.
        var tempData = m_dsPurchaseDeliveryNotes.Clone();
        // Only the filter text is escaped. The number check below uses the raw stripped text.
        var searchText = EscapeLikeValue(BarcodeHelper.StripAimIds(m_txtPurchaseDeliveryNoteCode.Text));
        var filter = PurchaseDeliveryNoteDataSet.Columns.VENDOR_CODE.Name + " like '*" +
                     searchText + "*' OR " +
                     PurchaseDeliveryNoteDataSet.Columns.VENDOR_NAME.Name + " like '*" +
                     searchText + "*' ";

        // check if we have a number then we also add the option to filter on document number
        int number;
        // Digits-only input also matches document numbers as substrings, e.g. "712" finds
        // 2090600712. Input beyond Int32.MaxValue (2147483647), such as "12345678901", fails to
        // parse, so no document-number match is added.
        if (Int32.TryParse(BarcodeHelper.StripAimIds(m_txtPurchaseDeliveryNoteCode.Text), out number))
        {
            filter += string.Format(" OR CONVERT({0},'System.String') like '*{1}*'", PurchaseDeliveryNoteDataSet.Columns.DOC_NUM.Name,
                searchText);
        }

        // The check at the top has returned if there is no table at index 0.
        var rows = m_dsPurchaseDeliveryNotes.Tables[0].Select(filter);

        foreach (var dataRow in rows)
        {
            // ItemArray keeps the column order because the clone has the same schema.
            tempData.Tables[0].Rows.Add(dataRow.ItemArray);
        }
      
      // From here on the grid shows the copy, and the selected DOC_ENTRY is read from it.
      m_dgPurchaseDeliveryNote.DataSource = tempData.Tables[0];
    }

    /// <summary>
    /// Escapes a value so that it can be used literally inside a LIKE filter expression.
    /// </summary>
    /// <param name="value">The value to escape.</param>
    /// <returns>The escaped value.</returns>
    private static string EscapeLikeValue(string value)
    {
      // Null and empty input come back unchanged.
      if (string.IsNullOrEmpty(value))
      {
        return value;
      }

      var builder = new StringBuilder(value.Length);
      foreach (char c in value)
      {
        switch (c)
        {
          // Wildcard and bracket characters are wrapped in brackets so they match literally, e.g.
          // "50%" becomes "50[%]".
          case '[':
          case ']':
          case '*':
          case '%':
            builder.Append('[').Append(c).Append(']');
            break;
          // A quote is doubled because the value sits inside single quotes in the filter, e.g.
          // "O'Neil" becomes "O''Neil".
          case '\'':
            builder.Append("''");
            break;
          default:
            builder.Append(c);
            break;
        }
      }

      return builder.ToString();
    }

    #region ISelectPurchaseDeliveryNoteScreen Members

    /// <summary>
    /// Forward button click handler.
    /// </summary>
    protected override void Forward()
    {
      SendPurchaseDeliveryNoteSelected();
    }

    /// <summary>
    /// Backward button click handler.
    /// </summary>
    protected override void Back()
    {
      SendBackRequested();
    }

    /// <summary>
    /// Grid enter handler; moves the focus back to the code text box.
    /// </summary>
    /// <param name="sender">The sender object.</param>
    /// <param name="e">The <see cref="EventArgs"/> parameter.</param>
    private void m_dgPurchaseDeliveryNote_Enter(object sender, EventArgs e)
    {
      // The grid never keeps focus, so typed and scanned input always reaches the text box. Keys
      // reach the grid through InterceptKeyDown instead.
      m_txtPurchaseDeliveryNoteCode.Focus();
    }

    /// <summary>
    /// Invoked when a certain <typeparamref name="System.Windows.Forms.KeyEventArgs"/> are pressed.
    /// </summary>
    /// <param name="e">The <typeparamref name="System.Windows.Forms.KeyEventArgs"/>.</param>
    public override void InterceptKeyDown(KeyEventArgs e)
    {
      // A key the grid consumes is marked handled before the base class sees it.
      e.Handled = m_dgPurchaseDeliveryNote.ProcessKey(e.KeyCode);
      base.InterceptKeyDown(e);
    }

    #endregion

    #region ISelectPurchaseDeliveryNoteScreen members

    /// <summary>
    /// These explicit interface members only forward to the base screen.
    /// </summary>
    Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreenReply SlimScreen.Interfaces.IBaseScreen.BaseReplyChannel
    {
      set { base.BaseReplyChannel = value; }
    }

    /// <summary>
    /// Sets additional quick access buttons.
    /// </summary>
    /// Value - Dictionary containing button definitions and localization keys.
    Fensanix.Foundation.Collections.TordeniaDictionary<String, String[]> SlimScreen.Interfaces.IBaseScreen.ListOfQuickAccessButtons
    {
      set { base.ListOfQuickAccessButtons = value; }
    }

    String SlimScreen.Interfaces.IBaseScreen.CallingWorkflow
    {
      set { base.CallingWorkflow = value; }
    }

    public ISelectPurchaseDeliveryNoteScreenReply ReplyChannel
    {
      set { m_replyChannel = value; }
    }

    public DataSet PurchaseDeliveryNoteDS
    {
      set
      {

        // The value is checked before it is stored. Assigning after load does not refresh the grid
        // by itself.
        PurchaseDeliveryNoteDataSet.ValidateMatchesDataSet(value);
        m_dsPurchaseDeliveryNotes = value;
      }
      
    }

    #endregion

    /// <summary>
    /// Sends the BackRequested event.
    /// </summary>
    private void SendBackRequested()
    {
      PrepareToSendReply();

      // ReplyChannel must be set before the user can go back or forward.
      m_replyChannel.BackRequested();
    }

    /// <summary>
    /// Sends the PurchaseDeliveryNoteSelected event.
    /// </summary>
    private void SendPurchaseDeliveryNoteSelected()
    {
      // With no selection the user gets an error. Focusing the grid sends focus straight back to
      // the search box through the Enter handler.
      if (m_dgPurchaseDeliveryNote.DataGridView.SelectedRows.Count > 0)
      {
        // ForwardValidation can cancel before any reply is prepared.
        if (!ForwardValidation())
        {
          return;
        }

        PrepareToSendReply();

        // The reply carries the DOC_ENTRY of the row, not the DOC_NUM that is displayed.
        m_replyChannel.PurchaseDeliveryNoteSelected(Convert.ToInt32(m_dgPurchaseDeliveryNote.DataGridView.SelectedRows[0].Cells[PurchaseDeliveryNoteDataSet.Columns.DOC_ENTRY.Name].Value.ToString()));
      }
      else
      {
        NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
        m_dgPurchaseDeliveryNote.Focus();
      }
    }

    #region Base class implementation

    /// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

    #endregion

    #region Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_dgPurchaseDeliveryNote = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
      this.m_txtPurchaseDeliveryNoteCode = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
      this.SuspendLayout();
      // 
      // m_dgPurchaseDeliveryNote
      // 
      this.m_dgPurchaseDeliveryNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_dgPurchaseDeliveryNote.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.m_dgPurchaseDeliveryNote.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
      this.m_dgPurchaseDeliveryNote.ColumnHeadersHeight = 23;
      this.m_dgPurchaseDeliveryNote.ColumnHeadersVisible = false;
      this.m_dgPurchaseDeliveryNote.DataSource = null;
      this.m_dgPurchaseDeliveryNote.Location = new System.Drawing.Point(0, 81);
      this.m_dgPurchaseDeliveryNote.Margin = new System.Windows.Forms.Padding(6);
      this.m_dgPurchaseDeliveryNote.MultiSelect = false;
      this.m_dgPurchaseDeliveryNote.Name = "m_dgPurchaseDeliveryNote";
      this.m_dgPurchaseDeliveryNote.RowHeight = 50;
      this.m_dgPurchaseDeliveryNote.Size = new System.Drawing.Size(240, 202);
      this.m_dgPurchaseDeliveryNote.TabIndex = 25;
      this.m_dgPurchaseDeliveryNote.Enter += new System.EventHandler(this.m_dgPurchaseDeliveryNote_Enter);
      // 
      // m_txtPurchaseDeliveryNoteCode
      // 
      this.m_txtPurchaseDeliveryNoteCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_txtPurchaseDeliveryNoteCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_txtPurchaseDeliveryNoteCode.Font = new System.Drawing.Font("Verdana", 11.25F);
      this.m_txtPurchaseDeliveryNoteCode.ForeColor = System.Drawing.Color.Black;
      this.m_txtPurchaseDeliveryNoteCode.LocalizationKey = null;
      this.m_txtPurchaseDeliveryNoteCode.Location = new System.Drawing.Point(3, 46);
      this.m_txtPurchaseDeliveryNoteCode.Name = "m_txtPurchaseDeliveryNoteCode";
      this.m_txtPurchaseDeliveryNoteCode.Size = new System.Drawing.Size(234, 26);
      this.m_txtPurchaseDeliveryNoteCode.TabIndex = 26;
      this.m_txtPurchaseDeliveryNoteCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.m_txtPurchaseDeliveryNoteCode.TextChanged += new System.EventHandler(this.m_PurchaseDeliveryNoteCode_TextChanged);
      // 
      // SelectPurchaseDeliveryNoteScreen
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Controls.Add(this.m_txtPurchaseDeliveryNoteCode);
      this.Controls.Add(this.m_dgPurchaseDeliveryNote);
      this.Name = "SelectPurchaseDeliveryNoteScreen";
      this.Controls.SetChildIndex(this.m_dgPurchaseDeliveryNote, 0);
      this.Controls.SetChildIndex(this.m_txtPurchaseDeliveryNoteCode, 0);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
