using System;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.QC;
using Fensanix.Foundation.WinGui.PocketSize;
using Button = System.Windows.Forms.Button;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC
{
  /// <summary>
  /// Visual part of <see cref="Fensanix.Foundation.SlimScreen.Interfaces.QC.IEnterStringValueWithItemInfoScreen"/>
  /// implementation. It serves as an implementation of an UI for workflow to ask the
  /// user to enter string value.
  /// </summary>
  public partial class EnterStringValueWithItemInfoScreen : BaseScreen, IEnterStringValueWithItemInfoScreen
  {
    private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    private IEnterStringValueWithItemInfoScreenReply m_replyChannel;
    private string m_information;
    private string m_messageAddendum;
    private bool m_forceDataEntry;
    private bool m_allowToGoBack;
    private bool m_forceUppercase;
    private string m_defaultValue;
    private bool m_allowMultiLine;
    private int m_minimumNumberOfCharacters;
    private string m_batchNumber;
    private int m_docNum;
    private string m_itemCode;
    private string m_itemDescription;
    private object[] m_parameters = new object[] { };
    private ToolBarButtons m_enabledToolBarButtons;

    /// <summary>
    /// Initializes a new instance of the <see cref="EnterStringValueWithItemInfoScreen"/> class.
    /// </summary>
    public EnterStringValueWithItemInfoScreen()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Sets the reply channel into the implementation. This needs to be set before the screen is
    /// shown because otherwise the reply channel would remain uninitialized and the screen would
    /// be unable to notify the workflow of the user's actions.
    /// </summary>
    public IEnterStringValueWithItemInfoScreenReply ReplyChannel
    {
      set { m_replyChannel = value; }
    }

    /// <summary>
    /// Sets the text to display to the user.
    /// </summary>
    public string Information
    {
      set { m_information = value; }
    }

    /// <summary>
    /// Sets a flag telling the screen whether the user must enter a value before going forward.
    /// </summary>
    public bool ForceDataEntry
    {
      set { m_forceDataEntry = value; }
    }

    /// <summary>
    /// Sets the force uppercase.
    /// </summary>
    public bool ForceUppercase
    {
      set { m_forceUppercase = value; }
    }

    /// <summary>
    /// Sets the additional part of the text displayed to the user.
    /// </summary>
    public string MessageAddendum
    {
      set { m_messageAddendum = value; }
    }

    /// <summary>
    /// Sets the flag determining whether the user can request to return to initialization
    /// screen a go one step back in the workflow.
    /// </summary>
    public bool AllowToGoBack
    {
      set { m_allowToGoBack = value; }
    }

    /// <summary>
    /// Optionally sets a default value for the textbox after the screen is loaded.
    /// </summary>
    public string DefaultValue
    {
      set { m_defaultValue = value; }
    }

    /// <summary>
    /// Optionally sets the flag for multiple lines in the textbox during load.
    /// </summary>
    public bool AllowMultiLine
    {
      set { m_allowMultiLine = value; }
    }

    /// <summary>
    /// Optionally sets the minimum number of characters in the textbox during OK button click.
    /// </summary>
    public int MinimumNumberOfCharacters
    {
      set { m_minimumNumberOfCharacters = value; }
    }

    /// <summary>
    /// Sets an array of parameters which are used to format the message text.
    /// </summary>
    public object[] Parameters
    {
      set { m_parameters = value; }
    }

    /// <summary>
    /// Decides about toolbar buttons.
    /// </summary>
    public int EnabledToolBarButtons
    {
      set { m_enabledToolBarButtons = (ToolBarButtons)value; }
    }

    /// <summary>
    /// Sets the doc number
    /// </summary>
    public int DocNum
    {
      set { m_docNum = value; }
    }

    /// <summary>
    /// Sets the item cod
    /// </summary>
    public string ItemCode
    {
      set { m_itemCode = value; }
    }

    /// <summary>
    /// Sets the item description
    /// </summary>
    public string ItemDescription
    {
      set { m_itemDescription = value; }
    }

    /// <summary>
    /// Sets the batch number
    /// </summary>
    public string BatchNumber
    {
      set { m_batchNumber = value; }
    }

    /// <summary>
    /// Initialize screen after it is displayed.
    /// </summary>
    /// <param name="e">Event args.</param>
    protected override void OnLoad(EventArgs e)
    {
      //Otherwise it endless loop during Forward key 
      m_showErrorAsync = false;

      // Set value of ForceUpperCase CharacterCasing of textbox
      if (m_forceUppercase)
      {
        m_txtValue.CharacterCasing = CharacterCasing.Upper;
      }
      else
      {
        m_txtValue.CharacterCasing = CharacterCasing.Normal;
      }


      // When the workflow enables no toolbar buttons, exactly one of Back or Quit is offered,
      // chosen by AllowToGoBack, so the user always has a way to leave the screen.
      ToolBarButtons desiredToolBarButtons = m_enabledToolBarButtons;
      if (desiredToolBarButtons == ToolBarButtons.None)
      {
        desiredToolBarButtons |= m_allowToGoBack ? ToolBarButtons.Back : ToolBarButtons.Stop;
      }
      EnableToolBarButtons(desiredToolBarButtons);

      // The message is formatted with Parameters and the addendum is appended on a new line. With
      // an empty information key and addendum, the text is only a newline, which IsNullOrEmpty
      // below does not treat as empty.
      m_lblInformation.Text = base.GetMessage(m_information, m_parameters) + Environment.NewLine + m_messageAddendum;

      // this needs to be done before OnLoad is called because otherwise the message
      // won't be localized correctly (all parameters need to be filled in place)
      base.OnLoad(e);

      // After base.OnLoad txtCustomString is set with proper GUI language
      m_txtValue.Text = m_defaultValue;

      //set focus to the m_itemInfoVisualizer; after this you have to set the focus back to the m_txtValue
      m_itemInfoVisualizer.Focus();
      // These values are pushed into the visualizer only after base.OnLoad, so they overwrite
      // whatever the visualizer's own initialization put there.
      m_itemInfoVisualizer.BatchNumberLabelText = GetMessage("MSG_LBL_QUALITY_INFO_VISUALIZER_BATCH_NUMBER");
      m_itemInfoVisualizer.ItemCode = m_itemCode;
      m_itemInfoVisualizer.ItemDescription = m_itemDescription;
      m_itemInfoVisualizer.BatchNumber = m_batchNumber;
      m_itemInfoVisualizer.DocNum = m_docNum;

      // Collapsing the information row to zero height leaves the remaining space to the text box
      // and item panel rows.
      if (string.IsNullOrEmpty(m_lblInformation.Text))
      {
        m_tlpMain.RowStyles[1].Height = 0;
      }
      if (m_allowMultiLine)
      {
        m_txtValue.Multiline = true;
        // Row 0 is a percent row, so 60 gives the multiline text box a much larger share than its
        // designer value of about 10.9.
        m_tlpMain.RowStyles[0].Height = 60;
      }
      // Without an item code there is nothing meaningful to show, so the whole item panel is
      // hidden, even if a batch or document number was set.
      if (string.IsNullOrEmpty(m_itemCode))
      {
        m_itemInfoVisualizer.Visible = false;
      }

      // set the focus back to the m_txtValue; we do not need any other focus behind;
      //set focus to the text box
      m_txtValue.Focus();

      // Selecting the default value lets the next scan or keystroke replace it instead of
      // appending to it.
      m_txtValue.SelectAll();
    }

    /// <summary>
    /// Reacts to forward button press.
    /// </summary>
    protected override void Forward()
    {
      SendDataEntered();
    }

    /// <summary>
    /// Reacts to back button press.
    /// </summary>
    protected override void Back()
    {
      SendBackRequested();
    }

    /// <summary>
    /// Reacts to time button press.
    /// </summary>
    protected override void Time()
    {
      // PrepareToSendReply runs before every reply on this screen. Keep that order in any new
      // reply path.
      PrepareToSendReply();
      m_replyChannel.TimeRequested();
    }

    /// <summary>
    /// Occurs when a key is pressed while the control has focus.
    /// </summary>
    /// <param name="e">Keypress arguments</param>
    public override void InterceptKeyPress(KeyPressEventArgs e)
    {
      Fensanix.Foundation.Validate.IsNotNull(e, "e");

      // Enter submits only from the text box and only in single-line mode. In multiline mode,
      // Enter stays in the text as a line break.
      if (m_txtValue.Focused && e.KeyChar == '\r' && !m_allowMultiLine)
      {
        SendDataEntered();
        // The key is marked handled so the carriage return is not passed on to the text box after
        // the reply has been sent.
        e.Handled = true;
      }

      base.OnKeyPress(e);
    }

    /// <summary>
    /// Occurs when a button 1 is clicked.
    /// </summary>
    /// <param name="sender">Clicked button.</param>
    /// <param name="e">Event arguments.</param>
    private void m_btn1_Click(object sender, EventArgs e)
    {
      PrepareToSendReply();
      // The button's Tag is converted to a string, so a null Tag is sent as an empty string rather
      // than throwing.
      m_replyChannel.ButtonClicked(Convert.ToString(((Button)(sender)).Tag));
    }

    /// <summary>
    /// Sends back requested signal.
    /// </summary>
    private void SendBackRequested()
    {
      PrepareToSendReply();
      m_replyChannel.BackRequested();
    }

    /// <summary>
    /// Sends data entered signal.
    /// </summary>
    private void SendDataEntered()
    {
      // When entry is not forced, any text, including an empty one, goes to the workflow without a
      // length check.
      if (m_forceDataEntry)
      {
        //if data entry is forced it means that we do not allow skip this screen by pressing forward
        if (string.IsNullOrEmpty(BarcodeHelper.StripAimIds(m_txtValue.Text)))
        {
          NotifyInvalidInput(base.GetMessage("MSG_ERROR_NO_VALUE_ENTERED"), false);
          m_txtValue.Focus();
          m_txtValue.SelectAll();
          return;
        }
        else
        {
          // The minimum length is checked against the stripped text, the value that is sent. A
          // minimum of 0 or less always passes.
          if (BarcodeHelper.StripAimIds(m_txtValue.Text).Length >= m_minimumNumberOfCharacters)
          {
            PrepareToSendReply();
            m_replyChannel.StringEntered(BarcodeHelper.StripAimIds(m_txtValue.Text));
          }
          else
          {
            // On a failed check, focus and selection go back to the text box so a rescan replaces
            // the rejected value.
            NotifyInvalidInput(base.GetMessage("MSG_ERROR_VALUE_ENTERED_DOES_NOT_MEET_MINIMUM_REQUIREMENT", new object[] { m_minimumNumberOfCharacters }), false);
            m_txtValue.Focus();
            m_txtValue.SelectAll();
            return;
          }
        }
      }
      else
      {
        PrepareToSendReply();
        m_replyChannel.StringEntered(BarcodeHelper.StripAimIds(m_txtValue.Text));
      }
    }

    #region IBaseScreen Member

    /// <summary>
    /// Sets the base reply channel. The user screen receives this channel from shell.
    /// </summary>
    IBaseScreenReply IBaseScreen.BaseReplyChannel
    {
      set { base.BaseReplyChannel = value; }
    }

    /// <summary>
    /// Sets a list of actions available in action menu screen on user terminal.
    /// </summary>
    TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
    {
      set { base.ListOfQuickAccessButtons = value; }
    }

    /// <summary>
    /// Sets information which workflow starts on back (i.e. "Go one step back in workflow")
    /// </summary>
    string IBaseScreen.CallingWorkflow
    {
      set { base.CallingWorkflow = value; }
    }

    #endregion
  }
}
