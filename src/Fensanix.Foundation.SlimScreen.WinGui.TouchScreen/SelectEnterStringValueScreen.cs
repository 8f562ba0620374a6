/*
 * Lets the user pick a string value from a touch grid or type one into a text box, and reports the
 * result through a reply channel. The presenter sets the write-only properties (data set, reply
 * channel, flags, toolbar mask) before the form loads. OnLoad then binds the first table, enables
 * toolbar buttons and focuses the text box. With OnlySelectStringValue set, typing filters the
 * grid and only a selected row can be sent. Otherwise, picking a row copies its value into the
 * text box, and the text is what gets sent. The Enter key and Forward go to
 * SendStringValueSelected, and Back goes to SendBackRequested; both call PrepareToSendReply before
 * the reply channel.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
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
  public class SelectEnterStringValueScreen : BaseScreen, ISelectEnterStringValueScreen
  {
    #region Fields

    private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private ISelectEnterStringValueScreenReply m_replyChannel;
    private bool m_allowEmptyStringValue;
    private bool m_onlySelectStringValue;
    private bool m_allowToGoBack;
    /// <summary>
    /// Mask supplied by the presenter; None means OnLoad picks its own default set.
    /// </summary>
    private ToolBarButtons m_enabledToolBarButtons;
    #endregion

    #region Constructors

    public SelectEnterStringValueScreen()
    {
      InitializeComponent();
      // Each row is drawn by StringValueVisualizer, with the STRING_VALUE column mapped onto its
      // "StringValue" property.
      var drr = new DataGridControlRowRenderer(typeof(StringValueVisualizer));
      drr.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.StringValueDataSet.Columns.STRING_VALUE.Name, "StringValue"));
      m_dgStringValue.ControlRowRenderer = drr;
    }

    #endregion

    #region Base overrides

    protected override void OnLoad(EventArgs e)
    {
      ToolBarButtons toolBarButtonsToEnable = m_enabledToolBarButtons;
      // Only a None mask gets the default: with AllowToGoBack true this gives Back|Forward, with
      // false just Forward; a nonzero mask is used as given.
      if (toolBarButtonsToEnable == ToolBarButtons.None)
      {
        toolBarButtonsToEnable |= (m_allowToGoBack ? ToolBarButtons.Back : ToolBarButtons.None) | ToolBarButtons.Forward;
      }

      base.OnLoad(e);
      // The default empty DataSet has no tables, so the grid stays unbound until a data set with a
      // table is supplied.
      if (m_dsStringValue.Tables.Count > 0)
      {
        m_dgStringValue.DataSource = m_dsStringValue.Tables[0];
      }
      EnableToolBarButtons(toolBarButtonsToEnable);

      // Lets the grid hold no selected row, which SendStringValueSelected sends as null when empty
      // values are allowed.
      m_dgStringValue.AllowNoSelection = m_allowEmptyStringValue;

      m_txtStringValue.Focus();
      m_txtStringValue.SelectAll();
      // Posted through the message queue so the selection is cleared only after OnLoad has
      // returned.
      this.BeginInvoke((MethodInvoker)AfterLoad);
    }

    private void AfterLoad()
    {
      if (m_allowEmptyStringValue)
      {
        m_dgStringValue.DataGridView.ClearSelection();
      }
    }

    public override void InterceptKeyPress(KeyPressEventArgs e)
    {
      Fensanix.Foundation.Validate.IsNotNull(e, "e");
      KeyPressEventArgs eventArgsToBaseClass = e;

      // Enter in the text box submits the value and is marked handled.
      if (m_txtStringValue.Focused && (e.KeyChar == '\r'))
      {
        SendStringValueSelected();
        e.Handled = true;
      }

      base.OnKeyPress(eventArgsToBaseClass);
    }

    protected override void Forward()
    {
      SendStringValueSelected();
    }

    protected override void Back()
    {
      SendBackRequested();
    }

    public override void InterceptKeyDown(KeyEventArgs e)
    {
      // In free-entry mode, a key the grid consumed (row navigation) copies the newly selected row
      // into the text box so Forward sends it; in select-only mode the text box is the filter and
      // is left alone.
      e.Handled = m_dgStringValue.ProcessKey(e.KeyCode);
      if (e.Handled && !m_onlySelectStringValue)
      {
        m_txtStringValue.Text = m_dgStringValue.DataGridView.SelectedRows[0].Cells[KnownDataSets.StringValueDataSet.Columns.STRING_VALUE.Name].Value.ToString();
        m_txtStringValue.Focus();
        m_txtStringValue.SelectAll();
      }

      base.InterceptKeyDown(e);
    }
    #endregion

    #region Private methods

    private void m_dgStringValue_Enter(object sender, EventArgs e)
    {
      // Focus is sent back to the text box whenever the grid gets it, so typed or scanned input
      // always lands in the text box.
      m_txtStringValue.Focus();
      m_txtStringValue.SelectAll();
    }

    private void m_dgStringValue_MouseDown(object sender, MouseEventArgs e)
    {
      // The row count check guards SelectedRows[0] when a tap selects nothing.
      if (!m_onlySelectStringValue && m_dgStringValue.DataGridView.SelectedRows.Count > 0)
      {
        m_txtStringValue.Text = m_dgStringValue.DataGridView.SelectedRows[0].Cells[KnownDataSets.StringValueDataSet.Columns.STRING_VALUE.Name].Value.ToString();
        m_txtStringValue.Focus();
        m_txtStringValue.SelectAll();
      }
    }

    private void m_txtStringValue_TextChanged(object sender, EventArgs e)
    {
      if (m_dsStringValue.Tables.Count == 0)
      {
        return;
      }
      if (m_onlySelectStringValue)
      {
        // Clone copies the schema without rows, so the original data stays intact and shorter
        // filter text brings rows back; e.g. text "ab" selects rows where STRING_VALUE like
        // '*ab*'.
        DataSet filteredDs = m_dsStringValue.Clone();
        foreach (DataRow row in m_dsStringValue.Tables[0].Select(KnownDataSets.StringValueDataSet.Columns.STRING_VALUE.Name + " like '*" + EscapeLikeValue(m_txtStringValue.Text) + "*'"))
        {
          filteredDs.Tables[0].Rows.Add(row.ItemArray);
        }
        m_dgStringValue.DataSource = filteredDs.Tables[0];
      }
    }

    /// <summary>
    /// Wraps the LIKE wildcards * % [ ] in brackets and doubles single quotes so typed text matches
    /// literally in the Select expression; e.g. "50%'x" becomes "50[%]''x". Null or empty input is
    /// returned unchanged.
    /// </summary>
    private static string EscapeLikeValue(string value)
    {
      if (string.IsNullOrEmpty(value))
      {
        return value;
      }

      StringBuilder sb = new StringBuilder(value.Length);
      foreach (char c in value)
      {
        if (c == '*' || c == '%' || c == '[' || c == ']')
        {
          sb.Append('[').Append(c).Append(']');
        }
        else if (c == '\'')
        {
          sb.Append("''");
        }
        else
        {
          sb.Append(c);
        }
      }
      return sb.ToString();
    }
    #endregion

    #region ISelectEnterStringValueScreen

    public int EnabledToolBarButtons
    {
      // The int from the interface is cast straight to the ToolBarButtons flags.
      set { m_enabledToolBarButtons = (ToolBarButtons)value; }
    }

    public ISelectEnterStringValueScreenReply ReplyChannel
    {
      set { m_replyChannel = value; }
    }

    /// <summary>
    /// Starts as an empty DataSet rather than null so the table-count checks in OnLoad and
    /// TextChanged can run before any data is supplied.
    /// </summary>
    private DataSet m_dsStringValue = new DataSet();
    public DataSet StringValueDS
    {
      set
      {
        // The schema check runs before the field is replaced.
        KnownDataSets.StringValueDataSet.ValidateMatchesDataSet(value);
        m_dsStringValue = value;
      }
    }

    public bool AllowEmptyStringValue
    {
      set { m_allowEmptyStringValue = value; }
    }

    public bool OnlySelectStringValue
    {
      set { m_onlySelectStringValue = value; }
    }

    public bool AllowToGoBack
    {
      set { m_allowToGoBack = value; }
    }

    public string ItemDescription { set { } }

    public string BatchNumber { set { } }

    public string SerialNumber { set { } }
    #endregion

    #region ISelectScreenReply

    private void SendBackRequested()
    {
      PrepareToSendReply();
      m_replyChannel.BackRequested();
    }

    /// <summary>
    /// Select-only mode sends the selected row's value, or null when no row is selected and empty
    /// values are allowed. Free-entry mode sends the text box text passed through
    /// BarcodeHelper.StripAimIds; empty text is accepted only with AllowEmptyStringValue. Every
    /// sending path stops if ForwardValidation returns false. Rejected input shows
    /// MSG_ERROR_NO_ITEM_SELECTED and refocuses the text box for another try.
    /// </summary>
    private void SendStringValueSelected()
    {
      if (m_onlySelectStringValue)
      {
        if (m_dgStringValue.DataGridView.SelectedRows.Count > 0)
        {
          if (!ForwardValidation())
          {
            return;
          }

          PrepareToSendReply();
          m_replyChannel.StringValueSelected(m_dgStringValue.DataGridView.SelectedRows[0].Cells[KnownDataSets.StringValueDataSet.Columns.STRING_VALUE.Name].Value.ToString());
        }
        else
        {
          if (m_allowEmptyStringValue)
          {
            if (!ForwardValidation())
            {
              return;
            }

            PrepareToSendReply();
            m_replyChannel.StringValueSelected(null);
            return;
          }

          NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
          m_txtStringValue.Focus();
          m_txtStringValue.SelectAll();
        }
      }
      else
      {
        if (!string.IsNullOrEmpty(m_txtStringValue.Text) || m_allowEmptyStringValue)
        {
          if (!ForwardValidation())
          {
            return;
          }

          PrepareToSendReply();
          m_replyChannel.StringValueSelected(BarcodeHelper.StripAimIds(m_txtStringValue.Text));
        }
        else
        {
          NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
          m_txtStringValue.Focus();
          m_txtStringValue.SelectAll();
        }
      }
    }
    #endregion

    #region Components generated by designer
    // System.ComponentModel.IContainer
    private IContainer components = null;
    [ControlCustomization("txtStringValue", false)]
    private TextBoxWithHint m_txtStringValue;
    private DataGrid m_dgStringValue;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Each SetChildIndex(..., 0) moves a control to the front, so after the three calls the grid
    /// is frontmost, then the text box, then the base screen's keyboard.
    /// </summary>
    private void InitializeComponent()
    {
      m_txtStringValue = new TextBoxWithHint();
      m_dgStringValue = new DataGrid();
      SuspendLayout();
      // 
      // m_txtStringValue
      // 
      m_txtStringValue.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
      m_txtStringValue.BorderStyle = BorderStyle.FixedSingle;
      m_txtStringValue.Font = new Font("Verdana", 20.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      m_txtStringValue.ForeColor = Color.Black;
      m_txtStringValue.LocalizationKey = null;
      m_txtStringValue.Location = new Point(14, 95);
      m_txtStringValue.Margin = new Padding(2);
      m_txtStringValue.Name = "m_txtStringValue";
      m_txtStringValue.Size = new Size(997, 40);
      m_txtStringValue.TabIndex = 26;
      m_txtStringValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      m_txtStringValue.TextChanged += new EventHandler(m_txtStringValue_TextChanged);
      // 
      // m_dgStringValue
      // 
      m_dgStringValue.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom)
                  | AnchorStyles.Left)
                  | AnchorStyles.Right));
      m_dgStringValue.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
      m_dgStringValue.ColumnHeadersHeight = 23;
      m_dgStringValue.ColumnHeadersVisible = false;
      m_dgStringValue.DataSource = null;
      m_dgStringValue.Location = new Point(0, 150);
      m_dgStringValue.Margin = new Padding(0);
      m_dgStringValue.MultiSelect = false;
      m_dgStringValue.Name = "m_dgStringValue";
      m_dgStringValue.RowHeight = 50;
      m_dgStringValue.Size = new Size(1024, 558);
      m_dgStringValue.TabIndex = 28;
      m_dgStringValue.Enter += new EventHandler(m_dgStringValue_Enter);
      m_dgStringValue.MouseDown += new MouseEventHandler(m_dgStringValue_MouseDown);
      // 
      // SelectEnterStringValueScreen
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.None;
      Controls.Add(m_dgStringValue);
      Controls.Add(m_txtStringValue);
      Margin = new Padding(2);
      Name = "SelectEnterStringValueScreen";
      Controls.SetChildIndex(m_keyboard, 0);
      Controls.SetChildIndex(m_txtStringValue, 0);
      Controls.SetChildIndex(m_dgStringValue, 0);
      ResumeLayout(false);
      PerformLayout();
    }
    #endregion
  }
}
