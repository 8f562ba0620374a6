/*
 * Screen for choosing a licence plate, either by typing or scanning into a text box or by picking
 * a row from a touch grid. Picking a row, by key or by tap, always copies its value into the text
 * box, so the text is the single source of the reply. The presenter sets the data set, reply
 * channel, flags and toolbar mask before load; OnLoad binds the first table, enables toolbar
 * buttons and focuses the text box. Enter and Forward validate and send the text with AIM
 * identifiers stripped; Back sends a back request. Both reply paths call PrepareToSendReply before
 * using the reply channel.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;

using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.WinGui;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using DataGrid = Fensanix.Foundation.WinGui.TouchScreen.DataGrid;


namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
  public class SelectLicencePlateScreen : BaseScreen, ISelectLicensePlateScreen
  {
    #region Fields

    private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private ISelectLicensePlateScreenReply m_replyChannel;
    private bool m_allowEmptyLicensePlate;
    private bool m_allowToGoBack;
    /// <summary>
    /// When left None, OnLoad falls back to Forward, plus Back if AllowToGoBack is set.
    /// </summary>
    private ToolBarButtons m_enabledToolBarButtons;

    #endregion

    #region Constructors

    public SelectLicencePlateScreen()
    {
      InitializeComponent();
      // Rows are drawn by LicensePlateVisualizer, with the LICENSEPLATE column mapped onto its
      // "LicensePlate" property.
      var drr = new DataGridControlRowRenderer(typeof(LicensePlateVisualizer));
      drr.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.LicensePlateDataSet.Columns.LICENSEPLATE.Name, "LicensePlate"));
      m_dgLicensePlate.ControlRowRenderer = drr;
    }

    #endregion

    #region Base overrides

    protected override void OnLoad(EventArgs e)
    {
      ToolBarButtons toolBarButtonsToEnable = m_enabledToolBarButtons;
      // Example: mask None and AllowToGoBack false gives only Forward; a nonzero mask is used as
      // given.
      if (toolBarButtonsToEnable == ToolBarButtons.None)
      {
        toolBarButtonsToEnable |= (m_allowToGoBack ? ToolBarButtons.Back : ToolBarButtons.None) | ToolBarButtons.Forward;
      }

      base.OnLoad(e);
      // With the default empty DataSet there is no table, so the grid stays unbound.
      if (m_dsLicensePlate.Tables.Count > 0)
      {
        m_dgLicensePlate.DataSource = m_dsLicensePlate.Tables[0];
      }
      EnableToolBarButtons(toolBarButtonsToEnable);

      m_txtLicencePlate.Focus();
      m_txtLicencePlate.SelectAll();
    }

    public override void InterceptKeyPress(KeyPressEventArgs e)
    {
      Fensanix.Foundation.Validate.IsNotNull(e, "e");
      KeyPressEventArgs eventArgsToBaseClass = e;

      // Enter while the text box has focus submits the plate and marks the key handled.
      if (m_txtLicencePlate.Focused && (e.KeyChar == '\r'))
      {
        SendLicensePlateSelected();
        e.Handled = true;
      }

      base.OnKeyPress(eventArgsToBaseClass);
    }

    protected override void Forward()
    {
      SendLicensePlateSelected();
    }

    protected override void Back()
    {
      SendBackRequested();
    }

    public override void InterceptKeyDown(KeyEventArgs e)
    {
      // When the grid consumed a navigation key, the newly selected plate is copied into the text
      // box and fully selected so further typing replaces it.
      e.Handled = m_dgLicensePlate.ProcessKey(e.KeyCode);
      if (e.Handled)
      {
        m_txtLicencePlate.Text = m_dgLicensePlate.DataGridView.SelectedRows[0].Cells[KnownDataSets.LicensePlateDataSet.Columns.LICENSEPLATE.Name].Value.ToString();
        m_txtLicencePlate.Focus();
        m_txtLicencePlate.SelectAll();
      }

      base.InterceptKeyDown(e);
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Focus is sent back to the text box whenever the grid gets it, keeping keyboard and scanner
    /// input in the text box.
    /// </summary>
    private void m_dgLicensePlate_Enter(object sender, EventArgs e)
    {
      m_txtLicencePlate.Focus();
      m_txtLicencePlate.SelectAll();
    }

    private void m_dgLicensePlate_MouseDown(object sender, MouseEventArgs e)
    {
      m_txtLicencePlate.Text = m_dgLicensePlate.DataGridView.SelectedRows[0].Cells[KnownDataSets.LicensePlateDataSet.Columns.LICENSEPLATE.Name].Value.ToString();
      m_txtLicencePlate.Focus();
      m_txtLicencePlate.SelectAll();
    }
    #endregion

    #region ISelectLicensePlateScreen

    public int EnabledToolBarButtons
    {
      set { m_enabledToolBarButtons = (ToolBarButtons)value; }
    }

    public ISelectLicensePlateScreenReply ReplyChannel
    {
      set { m_replyChannel = value; }
    }

    /// <summary>
    /// Starts as an empty DataSet so OnLoad's table-count check works before the presenter supplies
    /// data.
    /// </summary>
    private DataSet m_dsLicensePlate = new DataSet();
    public DataSet LicensePlateDS
    {
      set
      {
        // The schema is checked against LicensePlateDataSet before the field is replaced.
        KnownDataSets.LicensePlateDataSet.ValidateMatchesDataSet(value);
        m_dsLicensePlate = value;
      }
    }

    public bool AllowEmptyLicensePlate
    {
      set { m_allowEmptyLicensePlate = value; }
    }

    public bool AllowToGoBack
    {
      set { m_allowToGoBack = value; }
    }
    #endregion

    #region ISelectScreenReply

    private void SendBackRequested()
    {
      PrepareToSendReply();
      m_replyChannel.BackRequested();
    }

    /// <summary>
    /// Non-empty text, or empty text when AllowEmptyLicensePlate is set, is sent after
    /// ForwardValidation passes. A false result stops without replying. Otherwise
    /// MSG_ERROR_NO_ITEM_SELECTED is shown and the text box is refocused.
    /// </summary>
    private void SendLicensePlateSelected()
    {
      if (!string.IsNullOrEmpty(m_txtLicencePlate.Text) || m_allowEmptyLicensePlate)
      {
        if (!ForwardValidation())
        {
          return;
        }

        PrepareToSendReply();
        m_replyChannel.LicensePlateSelected(BarcodeHelper.StripAimIds(m_txtLicencePlate.Text));
      }
      else
      {
        NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
        m_txtLicencePlate.Focus();
        m_txtLicencePlate.SelectAll();
      }
    }
    #endregion

    #region Components generated by designer
    // System.ComponentModel.IContainer
    private IContainer components = null;
    [ControlCustomization("txtLicencePlate", false)]
    private TextBoxWithHint m_txtLicencePlate;
    private DataGrid m_dgLicensePlate;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The three SetChildIndex(..., 0) calls each move a control to the front, leaving the grid
    /// frontmost, then the text box, then the keyboard.
    /// </summary>
    private void InitializeComponent()
    {
      m_txtLicencePlate = new TextBoxWithHint();
      m_dgLicensePlate = new DataGrid();
      SuspendLayout();
      // 
      // m_txtLicencePlate
      // 
      m_txtLicencePlate.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
      m_txtLicencePlate.BorderStyle = BorderStyle.FixedSingle;
      m_txtLicencePlate.Font = new Font("Verdana", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      m_txtLicencePlate.ForeColor = Color.Black;
      m_txtLicencePlate.LocalizationKey = null;
      m_txtLicencePlate.Location = new Point(13, 97);
      m_txtLicencePlate.Margin = new Padding(2, 2, 2, 2);
      m_txtLicencePlate.Name = "m_txtLicencePlate";
      m_txtLicencePlate.Size = new Size(999, 40);
      m_txtLicencePlate.TabIndex = 26;
      m_txtLicencePlate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      // 
      // m_dgLicensePlate
      // 
      m_dgLicensePlate.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom)
                  | AnchorStyles.Left)
                  | AnchorStyles.Right));
      m_dgLicensePlate.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
      m_dgLicensePlate.ColumnHeadersHeight = 23;
      m_dgLicensePlate.ColumnHeadersVisible = false;
      m_dgLicensePlate.DataSource = null;
      m_dgLicensePlate.Location = new Point(0, 150);
      m_dgLicensePlate.Margin = new Padding(0);
      m_dgLicensePlate.MultiSelect = false;
      m_dgLicensePlate.Name = "m_dgLicensePlate";
      m_dgLicensePlate.RowHeight = 50;
      m_dgLicensePlate.Size = new Size(1024, 558);
      m_dgLicensePlate.TabIndex = 28;
      m_dgLicensePlate.Enter += new EventHandler(m_dgLicensePlate_Enter);
      m_dgLicensePlate.MouseDown += new MouseEventHandler(m_dgLicensePlate_MouseDown);
      // 
      // SelectLicencePlateScreen
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.None;
      Controls.Add(m_dgLicensePlate);
      Controls.Add(m_txtLicencePlate);
      Margin = new Padding(2, 2, 2, 2);
      Name = "SelectLicencePlateScreen";
      Controls.SetChildIndex(m_keyboard, 0);
      Controls.SetChildIndex(m_txtLicencePlate, 0);
      Controls.SetChildIndex(m_dgLicensePlate, 0);
      ResumeLayout(false);
      PerformLayout();
    }
    #endregion
  }
}
