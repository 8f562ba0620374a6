/*
 * Runs one touch-screen weighing step. OnLoad fills the labels from properties the caller set
 * beforehand, scales order quantities by UomCoefficient for display, and builds the tolerance
 * targets shared by a full-range bar and a zoomed bar. It then opens a ScaleClient. When that
 * client has an Environment, weight events reach the UI thread through BeginInvoke, and a 100 ms
 * timer pumps the environment. The operator can also type a weight, which Validating turns into
 * the bars' position. m_weighingScaleBar.BarPos holds the current weight for every button. Each
 * button divides it back into order units and answers through ReplyChannel after
 * PrepareToSendReply.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using static Fensanix.Foundation.Globalization.Localizer;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces.Weighing;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Weighing
{
  /// <summary>
  /// Screen with scale bar.
  /// </summary>
  public class WeighCaptureWeighOrderScreen : BaseScreen, IWeighCaptureWeighOrderScreen, IBaseScreen
  {
    /// <summary>
    /// Decimal count for the planned, to-do and available labels. OnLoad copies it from
    /// UomDecimals, or uses 0 when that is null.
    /// </summary>
    private int m_nrOfDecimals;

    #region Defs

    private struct Defs
    {
      /// <summary>
      /// Checked against two timestamps. m_hwTimer_Tick compares it with ScaleLastCommTime to
      /// re-enable the client. tmrAnimation_Tick compares it with ScaleLastWeightTime to start
      /// blinking the weight text.
      /// </summary>
      public const double ScaleLostTimeout = 3.0;     // Show 3s since last scale msg came and turn-on/off foreground color 
    }
    /// <summary>
    /// Carries the received net weight into the BeginInvoke call in ScaleClient_OnWeightReceived.
    /// </summary>
    private delegate void UpdateScaleWeightDelegate(double netWeight);

    #endregion Defs

    #region Statics

    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    #endregion Statics


    #region Fields (135) 

    /// <summary>
    /// Created in OnLoad and null before that, which is why tmrAnimation_Tick and m_btnTare_Click
    /// test it.
    /// </summary>
    private Fensanix.Foundation.HWInterfacing.Tools.ScaleClient m_scaleClient;
    /// <summary>
    /// Seeded with a random number in OnLoad, only when the hardware environment exists.
    /// </summary>
    private int m_hwReqSeq;
    /// <summary>
    /// Created only when the scale client has an Environment, so CloseScaleConnection must allow it
    /// to be null.
    /// </summary>
    private System.Windows.Forms.Timer m_hwTimer;
    /// <summary>
    /// Message of the last exception logged by m_hwTimer_Tick. A failure that repeats on every tick
    /// is therefore logged once, not ten times a second.
    /// </summary>
    private string m_hwEnvironment_LastExceptionMessage;
    /// <summary>
    /// Owns tmrAnimation and is disposed in Dispose.
    /// </summary>
    private IContainer components;
    /// <summary>
    /// Enabled in InitializeComponent with a 500 ms interval, so it ticks from construction, even
    /// before OnLoad creates the scale client.
    /// </summary>
    private System.Windows.Forms.Timer tmrAnimation;
    private System.Windows.Forms.TableLayoutPanel m_tlp2;
    private System.Windows.Forms.TableLayoutPanel layItemInfo;
    #endregion Fields 

    #region Constructors (1) 

    /// <summary>
    /// Initialization
    /// </summary>
    public WeighCaptureWeighOrderScreen()
    {
      InitializeComponent();

      // Only Back and Keyboard are enabled; the Back and Keyboard overrides below answer them.
      EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Keyboard);
    }

    #endregion Constructors 

    #region Methods (36) 
    [ControlCustomization("btnFinish", false)]
    Fensanix.Foundation.WinGui.TouchScreen.Button m_btnFinish;

    [ControlCustomization("btnWeigh", false)]
    Fensanix.Foundation.WinGui.TouchScreen.Button m_btnWeigh;

    /// <summary>
    /// Bound to TargetLuidDS.Tables[0] in OnLoad. Its selected row supplies the LUID from the
    /// InternalKey column and, in m_btnWeigh_Click, the Quantity already booked on it.
    /// </summary>
    Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgTargetLuid;

    /// <summary>
    /// Shares the BarTargets list of m_weighingScaleBar, but OnLoad narrows its range to the
    /// tolerance band plus a margin on each side.
    /// </summary>
    Fensanix.Foundation.WinGui.WeighingScaleBarGraph m_zoomedScaleBar;
    [ControlCustomization("lblBaseDocInfo", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblBaseDocInfo;
    /// <summary>
    /// Stops the poll timer before closing, so no tick calls Environment.Process on a client that
    /// is being torn down. It then disables and closes the client and terminates its environment.
    /// OnHandleDestroyed calls it.
    /// </summary>
    private void CloseScaleConnection()
    {
      if (m_hwTimer != null)
      {
        m_hwTimer.Stop();
      }

      if (m_scaleClient != null)
      {
        m_scaleClient.Enable(false);
        m_scaleClient.Close();
        if (m_scaleClient.Environment != null)
        {
          m_scaleClient.Environment.Terminate(true);
        }
      }
    }
    /// <summary>
    /// Every property read here, such as WeighingTarget, TargetLuidDS and the scale settings, must
    /// be set before the screen loads. The steps run in order: labels, targets, bar ranges, base
    /// load, bar reset, then the scale connection.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      // Display values are multiplied by this factor and the button handlers divide by it. A null
      // coefficient counts as 1 here, and the handlers then skip the division.
      double coeficient = UomCoefficient.HasValue ? UomCoefficient.Value : 1.0;

      m_lblBaseDocInfo.Text = BaseDocInfo;

      // Each mapping pairs a column and a property of the same name for the visualizer that draws
      // each target row.
      DataGridControlRowRenderer renderer = new DataGridControlRowRenderer(typeof(WinGui.TouchScreen.Production.SSCCQuantityVisualizer));
      renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping("SSCC", "SSCC"));
      renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping("Quantity", "Quantity"));
      renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping("UomDecimals", "UomDecimals"));
      renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping("Uom", "Uom"));
      renderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping("Coeficient", "Coeficient"));
      m_dgTargetLuid.ControlRowRenderer = renderer;
      // The row height depends on whether the row's Quantity cell has a value; see
      // DataGridView_RowHeightInfoNeeded.
      m_dgTargetLuid.DataGridView.RowHeightInfoNeeded += DataGridView_RowHeightInfoNeeded;

      string strProdOrderDocNum = GUILocalizer.ResourceStore.GetValue<string>("LBL_TEXT_PRODUCTION");
      string strWeighOrderDocNum = GUILocalizer.ResourceStore.GetValue<string>("LBL_TEXT_WEIGH_ORDER");
      GUILocalizer.ResourceStore.GetValue<string>("LBL_TEXT_TO_DO");
      string strProductionItemCode = GUILocalizer.ResourceStore.GetValue<string>("LBL_TEXT_ITEM_TO_PRODUCE");
      string strOrderLineItemCode = GUILocalizer.ResourceStore.GetValue<string>("LBL_TEXT_ITEM_TO_WEIGH");
      string strBatchNumber = GUILocalizer.ResourceStore.GetValue<string>("LBL_TEXT_BATCH");
      string strBatchNumber2 = GUILocalizer.ResourceStore.GetValue<string>("LBL_TEXT_BATCH2");
      string strTargetSSCC = GUILocalizer.ResourceStore.GetValue<string>("LBL_TEXT_SSCC");
      string strBestBeforeDate = GUILocalizer.ResourceStore.GetValue<string>("LBL_TEXT_BBD");

      string mb = GUILocalizer.ResourceStore.GetValue<string>("MSG_BUTTON_WEIGH");
      string mf = GUILocalizer.ResourceStore.GetValue<string>("MSG_BUTTON_FINISH");
      string mo = GUILocalizer.ResourceStore.GetValue<string>("MSG_BUTTON_OTHER_STOCK");
      string ms = GUILocalizer.ResourceStore.GetValue<string>("MSG_BUTTON_SWITCH_SCALE");
      string mt = GUILocalizer.ResourceStore.GetValue<string>("MSG_BUTTON_TARE");
      string mz = GUILocalizer.ResourceStore.GetValue<string>("MSG_BUTTON_ZERO");

      m_lblProductionOrder.Text = String.Format("{0} {1}", strProdOrderDocNum, ProdOrderDocNum);
      m_lblWeighOrder.Text = String.Format("{0} {1}", strWeighOrderDocNum, WeighOrderNum);
      m_lblItemToProduce.Text = strProductionItemCode + " " + ProductionItemCode;
      m_lblItemToWeigh.Text = strOrderLineItemCode + " " + OrderLineItemCode;
      m_lblSSCC.Text = strTargetSSCC + " " + StockSSCC;
      m_lblBatch.Text = strBatchNumber + " " + BatchNum;
      m_lblBatch2.Text = strBatchNumber2 + " " + BatchNum2;
      m_lblBestBeforeDate.Text = strBestBeforeDate + " " + BestBeforeDate;
      m_lblScaleName.Text = ScaleName;
      m_btnWeigh.Text = mb;
      m_btnFinish.Text = mf;
      m_btnChooseStock.Text = mo;
      m_btnSwitchScale.Text = ms;
      // Tare and Zero captions are wrapped in angle brackets around the localized text.
      m_btnTare.Text = "<" + mt + ">";
      m_btnZero.Text = "<" + mz + ">";

      m_nrOfDecimals = UomDecimals.HasValue ? UomDecimals.Value : 0;
      // All three figures are in order units scaled to display units. For example, a QtyPlanned of
      // 2 with coefficient 1000 shows as 2000 with m_nrOfDecimals decimals, or "-" as the
      // fallback.
      m_lblQtyPlannedValue.Text = FormattingHelper.FormatQuantity(QtyPlanned * coeficient, m_nrOfDecimals, Uom, "-");
      m_lblQtyToDoValue.Text = FormattingHelper.FormatQuantity(QtyToDo * coeficient, m_nrOfDecimals, Uom, "-");
      m_lblQtyAvailableValue.Text = FormattingHelper.FormatQuantity(QtyAvailable * coeficient, m_nrOfDecimals, Uom, "-");

      // Tare and Zero are shown only when a command string is configured, and Switch scale only
      // when there is more than one scale.
      m_btnTare.Visible = !String.IsNullOrEmpty(TareCommand);
      m_btnZero.Visible = !String.IsNullOrEmpty(ZeroCommand);
      m_btnSwitchScale.Visible = (NumberOfScales > 1);

      // TargetLuidDS must hold at least one table; its first table feeds the grid.
      m_dgTargetLuid.DataSource = TargetLuidDS.Tables[0];

      // The scaled values are written back into the array the property holds, so later reads of
      // WeighingTarget return display units.
      for (int i = 0; i < WeighingTarget.Length; i++)
      {
        WeighingTarget[i] = WeighingTarget[i] * coeficient;
      }

      // One value gives a target with no band: lower, set point and upper are all equal. Two
      // values are a set point and a tolerance, so {10, 0.5} gives 9.5, 10 and 10.5. Three values
      // are lower, set point and upper as given. Any other length adds no target. Labels use
      // ScaleDecimals.
      switch (WeighingTarget.Length)
      {
        case 1:
          m_weighingScaleBar.BarTargets.Add(new WeighingTarget(WeighingTarget[0], WeighingTarget[0], FormattingHelper.FormatQuantity(WeighingTarget[0], ScaleDecimals, Uom, "---"), WeighingTarget[0]));
          break;
        case 2:
          m_weighingScaleBar.BarTargets.Add(new WeighingTarget(WeighingTarget[0] - WeighingTarget[1], WeighingTarget[0], FormattingHelper.FormatQuantity(WeighingTarget[0], ScaleDecimals, Uom, "---"), WeighingTarget[0] + WeighingTarget[1]));
          break;
        case 3:
          m_weighingScaleBar.BarTargets.Add(new WeighingTarget(WeighingTarget[0], WeighingTarget[1], FormattingHelper.FormatQuantity(WeighingTarget[1], ScaleDecimals, Uom, "---"), WeighingTarget[2]));
          break;
      }
      // The same list object is assigned, so both bars always show identical targets.
      m_zoomedScaleBar.BarTargets = m_weighingScaleBar.BarTargets;

      // With a target, the To-do label is replaced by its set point. The full bar tops out 5%
      // above the upper bound, so an upper bound of 10.5 gives a BarMax of 11.025. The zoomed
      // range is the largest of 1e-6, 0.1% of the set point and the band width. For the band 9.5
      // to 10.5 the range is 1.0, so the zoomed bar spans 9.25 to 10.75. A single-value target of
      // 10 gets a range of 0.01, giving 9.9975 to 10.0025.
      if (m_weighingScaleBar.BarTargets.Count > 0)
      {
        m_lblQtyToDoValue.Text = FormattingHelper.FormatQuantity(m_weighingScaleBar.BarTargets[0].SetPoint, m_nrOfDecimals, Uom, "-");
        m_weighingScaleBar.BarMax = m_weighingScaleBar.BarTargets[0].UpperTolerance * 1.05;
        double range = Math.Max(Math.Max(1e-6, m_zoomedScaleBar.BarTargets[0].SetPoint * 0.001), m_zoomedScaleBar.BarTargets[0].UpperTolerance - m_zoomedScaleBar.BarTargets[0].LowerTolerance);
        m_zoomedScaleBar.BarMin = m_zoomedScaleBar.BarTargets[0].LowerTolerance - (range * 0.25);
        m_zoomedScaleBar.BarMax = m_zoomedScaleBar.BarTargets[0].UpperTolerance + (range * 0.25);
      }

      base.OnLoad(e);

      // InitializeComponent leaves both bars at 50, so they are reset to zero before the first
      // weight arrives.
      m_weighingScaleBar.BarPos = 0.0;
      m_zoomedScaleBar.BarPos = 0.0;
      UpdateScaleWeightTextBox();


      s_log.Info($"Scale provider: {ScaleProviderType}, scale config: {ScaleSettings}");

      m_scaleClient = new Foundation.HWInterfacing.Tools.ScaleClient();
      // Backdated by 2 s against the 3 s timeout. If nothing arrives, the first forced
      // Enable(true) in m_hwTimer_Tick comes about 1 s after load.
      m_scaleClient.ScaleLastCommTime = DateTime.Now.AddSeconds(-2.0);
      // The four command strings travel to the client by key. Values can be null or empty when not
      // configured.
      TordeniaDictionary<string, string> optionalParameters = new TordeniaDictionary<string, string>();
      optionalParameters.Add("ZeroCommand", ZeroCommand);
      optionalParameters.Add("TareCommand", TareCommand);
      optionalParameters.Add("WeighCommand", WeighCommand);
      optionalParameters.Add("WeighResultFormat", WeighResultFormat);
      m_scaleClient.Open(ScaleProviderType, ScaleSettings, optionalParameters, ScaleName);

      // Without an Environment no weight handler or poll timer is attached. The weight then
      // changes only through typed input or the local fallback in Tare and Zero.
      if (m_scaleClient.Environment != null)   // connection to server exists?
      {
        s_log.Info("HW Environment found");

        m_scaleClient.OnWeightReceived += ScaleClient_OnWeightReceived;
        
        m_hwReqSeq = new Random().Next();
        m_scaleClient.Enable(true);

        // A 100 ms interval drives Environment.Process and the timeout check.
        m_hwTimer = new System.Windows.Forms.Timer();
        m_hwTimer.Interval = 100;
        m_hwTimer.Tick += new EventHandler(m_hwTimer_Tick);
        m_hwTimer.Start();
      }
    }

    /// <summary>
    /// BeginInvoke queues the update on the thread that owns the control and returns at once, so
    /// the event source is not held up. The weight is applied as received and is not multiplied by
    /// UomCoefficient.
    /// </summary>
    private void ScaleClient_OnWeightReceived(object sender, Fensanix.Foundation.HWInterfacing.Tools.ScaleClient.ScaleClientEventArgs e)
    {
      BeginInvoke(new UpdateScaleWeightDelegate((netWeight) =>
      {
        m_weighingScaleBar.BarPos = netWeight;
        m_zoomedScaleBar.BarPos = netWeight;
        UpdateScaleWeightTextBox();
      }), e.Weight);
    }

    /// <summary>
    /// The base RowHeight is 50 in the designer. Rows whose Quantity cell is neither null nor empty
    /// get 18 more, which makes 68.
    /// </summary>
    private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
    {
      e.Height = m_dgTargetLuid.RowHeight;
      if (!Fensanix.Foundation.Data.Tester.IsNullOrEmpty(m_dgTargetLuid.DataGridView["Quantity", e.RowIndex].Value))
      {
        e.Height += 18;
      }
    }

    /// <summary>
    /// Pumps the hardware environment, then re-enables the client once no communication has been
    /// seen for ScaleLostTimeout seconds. An exception is caught so the timer keeps running, and it
    /// is logged only when its message differs from the previous one.
    /// </summary>
    private void m_hwTimer_Tick(object sender, EventArgs e)
    {
      try
      {
        m_scaleClient.Environment.Process();

        // check if weight is not received longer than N seconds, then make enable for forcing to re/connect
        if ((DateTime.Now - m_scaleClient.ScaleLastCommTime).TotalSeconds >= Defs.ScaleLostTimeout)
        {
          m_scaleClient.Enable(true);
        }
      }
      catch (Exception ex)
      {
        if (ex.Message != m_hwEnvironment_LastExceptionMessage)
        {
          m_hwEnvironment_LastExceptionMessage = ex.Message;
          s_log.Error(String.Empty, ex);
        }
      }
    }

    /// <summary>
    /// The base handling runs first, and PrepareToSendReply always comes before the ReplyChannel
    /// call, the same order the button handlers use.
    /// </summary>
    protected override void Back()
    {
      base.Back();
      PrepareToSendReply();
      ReplyChannel.BackRequested();
    }

    /// <summary>
    /// This screen never shows the secondary notification on the weight box.
    /// </summary>
    public override void ShowTextBoxNotificationIconIfNeeded()
    {
      m_txtScaleWeight.ShowSecondaryNotification = false;
    }

    /// <summary>
    /// Requests the full keyboard anchored at the bottom-right corner of the weight box, offset by
    /// layCenter's position. Focus moves to the box's editor so typed keys land there.
    /// </summary>
    protected override void Keyboard(ref KeyboardStyle style, ref ContentAlignment align, ref Point location)
    {
      style = KeyboardStyle.CompleteKeyboard;
      align = ContentAlignment.MiddleLeft;
      location = new Point(layCenter.Location.X + m_txtScaleWeight.Left + m_txtScaleWeight.Width, layCenter.Location.Y + m_txtScaleWeight.Top + m_txtScaleWeight.Height);
      ActiveControl = m_txtScaleWeight.EditorControl;
    }

    /// <summary>
    /// Every 500 ms, once no weight has come for ScaleLostTimeout seconds, the text color swaps
    /// between red and the background color, so the figure blinks. UpdateScaleWeightTextBox sets it
    /// back to black.
    /// </summary>
    private void tmrAnimation_Tick(object sender, EventArgs e)
    {
      if (m_scaleClient != null)
      {
        if ((DateTime.Now - m_scaleClient.ScaleLastWeightTime).TotalSeconds >= Defs.ScaleLostTimeout)
        {
          m_txtScaleWeight.ForeColor = (m_txtScaleWeight.ForeColor != Color.Red ? Color.Red : m_txtScaleWeight.BackColor);
        }
      }
    }

    /// <summary>
    /// Switches the box to edit mode: the number without unit, all selected, on a green background.
    /// </summary>
    private void m_txtScaleWeight_Enter(object sender, EventArgs e)
    {
      UpdateScaleWeightTextBox();
    }

    /// <summary>
    /// A pending edit, shown by CanUndo, is left for Validating to apply. Otherwise the display
    /// format is restored.
    /// </summary>
    private void m_txtScaleWeight_Leave(object sender, EventArgs e)
    {
      if (!m_txtScaleWeight.CanUndo)
      {
        UpdateScaleWeightTextBox();
      }
    }

    /// <summary>
    /// Runs only while there is a pending edit. Unparseable text raises a notification and leaves
    /// the bars unchanged; the event is not cancelled. A parsed value is rounded to UomDecimals and
    /// taken as display units. It then counts as a fresh weight, which stops the blinking for
    /// ScaleLostTimeout seconds.
    /// </summary>
    private void m_txtScaleWeight_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (!m_txtScaleWeight.CanUndo)
      {
        return;
      }

      double newVal;
      if (!double.TryParse(m_txtScaleWeight.Text, out newVal))
      {
        NotifyInvalidInput(GetMessage("MSG_ERROR_INVALID_WEIGHT_ENTERED", m_txtScaleWeight.Text), true);
        return;
      }
      newVal = FormattingHelper.RoundSAPDecimal(newVal, UomDecimals.HasValue ? UomDecimals.Value : 0);
      m_txtScaleWeight.ClearUndo();

      m_scaleClient.ScaleLastWeightTime = DateTime.Now;
      m_weighingScaleBar.BarPos = newVal;
      m_zoomedScaleBar.BarPos = newVal;
      UpdateScaleWeightTextBox();
    }

    /// <summary>
    /// Renders BarPos in one of two modes. When the editor lacks focus, it shows the value with
    /// unit on a white background, or "---" as the fallback. When focused, it shows the bare
    /// number, yellow if an edit is pending and green if not, with the text selected so the next
    /// key replaces it. Either way the color goes back to black, which ends a blink.
    /// </summary>
    private void UpdateScaleWeightTextBox()
    {
      m_txtScaleWeight.ForeColor = Color.Black;
      if (ActiveControl != m_txtScaleWeight.EditorControl)
      {
        m_txtScaleWeight.BackColor = SystemColors.Window;
        m_txtScaleWeight.Text = FormattingHelper.FormatQuantity(m_weighingScaleBar.BarPos, UomDecimals, Uom, "---");
      }
      else
      {
        m_txtScaleWeight.BackColor = (m_txtScaleWeight.CanUndo ? Color.Yellow : Color.LightGreen);
        m_txtScaleWeight.Text = FormattingHelper.FormatQuantity(m_weighingScaleBar.BarPos, UomDecimals, null, 0.0);
        m_txtScaleWeight.SelectAll();
      }
    }

    /// <summary>
    /// Enter commits through Validate(), which raises Validating, and only when an edit is pending.
    /// Escape undoes the edit and redraws from BarPos, so the bars keep their previous weight.
    /// </summary>
    private void m_txtScaleWeight_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == '\r')
      {
        // ApplyNewInputScaleValue
        if (m_txtScaleWeight.CanUndo && Validate())
        {
          m_txtScaleWeight.ClearUndo();
          UpdateScaleWeightTextBox();
        }
      }
      else if (e.KeyChar == (char)Keys.Escape)
      {
        // Undo
        if (m_txtScaleWeight.CanUndo)
        {
          m_txtScaleWeight.Undo();
          m_txtScaleWeight.ClearUndo();
          UpdateScaleWeightTextBox();
        }
      }
    }

    /// <summary>
    /// Turns the green unedited color yellow once an edit makes CanUndo true.
    /// </summary>
    private void m_txtScaleWeight_TextChanged(object sender, EventArgs e)
    {
      if (m_txtScaleWeight.CanUndo && m_txtScaleWeight.BackColor == Color.LightGreen)
      {
        m_txtScaleWeight.BackColor = Color.Yellow;
      }
    }
    
    /// <summary>
    /// Converts the displayed weight back to order units. With a selected target row, that row's
    /// Quantity, converted to 0 when empty, is subtracted after the division, so only the increment
    /// is sent. For example, BarPos 12.5 with no coefficient and row Quantity 10 sends 2.5.
    /// </summary>
    private void m_btnWeigh_Click(object sender, EventArgs e)
    {
      double quantity = m_weighingScaleBar.BarPos;
      if (UomCoefficient != null)
      {
        quantity /= UomCoefficient.Value;
      }

      int? luid = GetSelectedTargetLuid();
      if (luid != null)
      {
        double q = SystemDoubleConvertor.ObjectToDouble(((DataRowView)m_dgTargetLuid.DataGridView.SelectedRows[0].DataBoundItem).Row["Quantity"], 0.0, 0.0);
        quantity -= q;
      }

      PrepareToSendReply();
      ReplyChannel.Weigh(quantity, luid);
    }

    /// <summary>
    /// Same conversion as Weigh but without subtracting the row quantity. The LUID may be null when
    /// no row is selected.
    /// </summary>
    private void m_btnComplete_Click(object sender, EventArgs e)
    {
      double quantity = m_weighingScaleBar.BarPos;
      if (UomCoefficient != null)
      {
        quantity /= UomCoefficient.Value;
      }

      var luid = GetSelectedTargetLuid();

      PrepareToSendReply();
      ReplyChannel.Finish(quantity, luid);
    }

    /// <summary>
    /// With a live client, a "dev" data block naming the scale device with cmd "tare" goes through
    /// ProcessCommand. Without one, both bars drop to zero locally and the box is redrawn.
    /// </summary>
    private void m_btnTare_Click(object sender, EventArgs e)
    {
      if (m_scaleClient != null && m_scaleClient.Client != null)
      {
        Foundation.HWInterfacing.Data.IDataBlock data2 = m_scaleClient.Client.DataParser.GetNewDataBlock("dev");
        data2.SetAttribute("name", m_scaleClient.ScaleDeviceName);
        data2.SetAttribute("cmd", "tare");
        m_scaleClient.Client.ProcessCommand(data2);
      }
      else
      {
        // in fake mode simulate change of value
        m_weighingScaleBar.BarPos = 0.0;
        m_zoomedScaleBar.BarPos = 0.0;
        UpdateScaleWeightTextBox();
      }
    }

    /// <summary>
    /// Same pattern as Tare, but with cmd "zero"; this branch tests only Client.
    /// </summary>
    private void m_btnZero_Click(object sender, EventArgs e)
    {
      if (m_scaleClient.Client != null)
      {
        Foundation.HWInterfacing.Data.IDataBlock data2 = m_scaleClient.Client.DataParser.GetNewDataBlock("dev");
        data2.SetAttribute("name", m_scaleClient.ScaleDeviceName);
        data2.SetAttribute("cmd", "zero");
        m_scaleClient.Client.ProcessCommand(data2);
      }
      else
      {
        // in fake mode simulate change of value
        m_weighingScaleBar.BarPos = 0.0;
        m_zoomedScaleBar.BarPos = 0.0;
        UpdateScaleWeightTextBox();
      }
    }

    /// <summary>
    /// otherStock clicked
    /// </summary>
    private void m_btnChooseStock_Click(object sender, EventArgs e)
    {
      // Starts in display units, so the first question shows the figure on the scale as the
      // operator sees it.
      var consumedQty = m_weighingScaleBar.BarPos;
      var availableQty = QtyAvailable - consumedQty;

      // When something is on the scale and the operator does not answer Yes, nothing is sent.
      if (consumedQty > 0 &&
        AskYesNoQuestion(GetMessage("MSG_STOCK_WILL_BE_USED_DO_YOU_WANT_TO_CONTINUE", consumedQty, Uom, OrderLineItemCode, BatchNum, BestBeforeDate)) != DialogResult.Yes)
        return;

      // With a coefficient, the consumed amount goes to order units, availability is recomputed,
      // then scaled back and rounded for the question. For example, QtyAvailable 5, coefficient
      // 1000 and BarPos 2000 give consumed 2, available 3, shown as 3000.
      if (UomCoefficient != null)
      {
        consumedQty /= UomCoefficient.Value;
        availableQty = QtyAvailable - consumedQty;
        availableQty = FormattingHelper.RoundSAPDecimal(availableQty * UomCoefficient.Value, (UomDecimals ?? 0));
      }

      var luid = GetSelectedTargetLuid();
      var removeOldStock = false;

      // The removal question appears only when stock would remain, and only Yes sets the flag.
      if (availableQty > 0 &&
        AskYesNoQuestion(GetMessage("MSG_USE_OTHER_STOCK_STOCK_WILL_BE_REMOVED", OrderLineItemCode, BatchNum, BestBeforeDate, availableQty, Uom)) == DialogResult.Yes)
      {
        removeOldStock = true;
      }

      PrepareToSendReply();
      // consumedQty is in order units here when a coefficient is set.
      ReplyChannel.SelectStock(consumedQty, luid, removeOldStock);
    }

    /// <summary>
    /// Switches between scales
    /// </summary>
    private void btnSwitchScale_Click(object sender, EventArgs e)
    {
      // Only the selected LUID travels with the scale switch; no weight is sent.
      var luid = GetSelectedTargetLuid();

      PrepareToSendReply();
      ReplyChannel.SelectScale(luid);
    }

    /// <summary>
    /// Get currently selected luid
    /// </summary>
    /// <returns></returns>
    private int? GetSelectedTargetLuid()
    {
      // Reads InternalKey from the first selected row (MultiSelect is false). Returns null when no
      // row is selected or the value does not convert to an int.
      int? luid = null;
      if (m_dgTargetLuid.DataGridView.SelectedRows.Count > 0)
      {
        luid = SystemInt32Convertor.ObjectToIntOrNull(((DataRowView)m_dgTargetLuid.DataGridView.SelectedRows[0].DataBoundItem).Row["InternalKey"]);
      }
      return luid;
    }

    /// <summary>
    /// Selects pre-selected target luid
    /// </summary>
    protected override void OnBindingContextChanged(EventArgs e)
    {
      // When SelectedLuid is set, the loop scans every row and keeps the index of the last row
      // whose InternalKey equals it. If none match, row 0 is selected.
      base.OnBindingContextChanged(e);

      var selected = SelectedLuid;
      if (selected != null)
      {
        int i = 0;
        for (int j = 0; j < TargetLuidDS.Tables[0].Rows.Count; j++)
        {
          selected = SystemInt32Convertor.ObjectToIntOrNull(TargetLuidDS.Tables[0].Rows[j]["InternalKey"]);
          if (selected == SelectedLuid)
          {
            i = j;
          }
        }
        m_dgTargetLuid.SelectRow(i);
      }
    }

    /// <summary>
    /// On closing
    /// </summary>
    protected override void OnHandleDestroyed(EventArgs e)
    {
      // Closing the scale connection is tied to handle destruction, not to Dispose.
      base.OnHandleDestroyed(e);
      CloseScaleConnection();
    }

    #endregion Methods 

    /// <summary>
    /// Disposes the designer components, including tmrAnimation; the scale connection is closed in
    /// OnHandleDestroyed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Designer
    #region Design
    
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.tmrAnimation = new System.Windows.Forms.Timer(this.components);
      this.m_tlp2 = new System.Windows.Forms.TableLayoutPanel();
      this.m_btnFinish = new Fensanix.Foundation.WinGui.TouchScreen.Button();
      this.m_btnWeigh = new Fensanix.Foundation.WinGui.TouchScreen.Button();
      this.m_dgTargetLuid = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
      this.m_zoomedScaleBar = new Fensanix.Foundation.WinGui.WeighingScaleBarGraph();
      this.layItemInfo = new System.Windows.Forms.TableLayoutPanel();
      this.m_itemDescrPanel = new System.Windows.Forms.Panel();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.m_lblProductionOrder = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_lblWeighOrder = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_lblItemToProduce = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_lblItemToWeigh = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_itemDescrPanel2 = new System.Windows.Forms.Panel();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.m_lblBatch = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_lblSSCC = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_lblBatch2 = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_lblBestBeforeDate = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_btnChooseStock = new Fensanix.Foundation.WinGui.TouchScreen.Button();
      this.m_lblQtyPlannedValue = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_lblQtyToDoValue = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_lblQtyPlanned = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_lblQtyToDo = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_btnTare = new Fensanix.Foundation.WinGui.TouchScreen.Button();
      this.m_btnZero = new Fensanix.Foundation.WinGui.TouchScreen.Button();
      this.m_lblQtyAvailable = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_lblQtyAvailableValue = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_lblBatchNum = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_txtScaleWeight = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
      this.transparentStyledLabel1 = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
      this.m_flowLayout = new System.Windows.Forms.FlowLayoutPanel();
      this.lblCurrentScale = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_lblScaleName = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.m_btnSwitchScale = new Fensanix.Foundation.WinGui.TouchScreen.Button();
      this.m_weighingScaleBar = new Fensanix.Foundation.WinGui.WeighingScaleBarGraph();
      this.m_lblBaseDocInfo = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
      this.layCenter = new System.Windows.Forms.TableLayoutPanel();
      this.m_tlp2.SuspendLayout();
      this.layItemInfo.SuspendLayout();
      this.m_itemDescrPanel.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.m_itemDescrPanel2.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.m_flowLayout.SuspendLayout();
      this.layCenter.SuspendLayout();
      this.SuspendLayout();
      // 
      // tmrAnimation
      // 
      this.tmrAnimation.Enabled = true;
      this.tmrAnimation.Interval = 500;
      this.tmrAnimation.Tick += new System.EventHandler(this.tmrAnimation_Tick);
      // 
      // m_tlp2
      // 
      this.m_tlp2.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right);
      this.m_tlp2.ColumnCount = 2;
      this.m_tlp2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.m_tlp2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.m_tlp2.Controls.Add(this.m_btnFinish, 1, 2);
      this.m_tlp2.Controls.Add(this.m_btnWeigh, 0, 2);
      this.m_tlp2.Controls.Add(this.m_dgTargetLuid, 0, 0);
      this.m_tlp2.Location = new System.Drawing.Point(515, 35);
      this.m_tlp2.Name = "m_tlp2";
      this.m_tlp2.RowCount = 3;
      this.m_tlp2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.m_tlp2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.m_tlp2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.m_tlp2.Size = new System.Drawing.Size(506, 315);
      this.m_tlp2.TabIndex = 5;
      // 
      // m_btnFinish
      // 
      this.m_btnFinish.AllowResizeOfFont = false;
      this.m_btnFinish.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.m_btnFinish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_btnFinish.Font = new System.Drawing.Font("Verdana", 20.25F);
      this.m_btnFinish.HideKey = null;
      this.m_btnFinish.LocalizationKey = "";
      this.m_btnFinish.Location = new System.Drawing.Point(256, 212);
      this.m_btnFinish.MinimumFontSize = 8F;
      this.m_btnFinish.Name = "m_btnFinish";
      this.m_btnFinish.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
      this.m_btnFinish.Size = new System.Drawing.Size(247, 100);
      this.m_btnFinish.TabIndex = 2;
      this.m_btnFinish.Text = "Finish";
      this.m_btnFinish.UseVisualStyleBackColor = true;
      this.m_btnFinish.Click += new System.EventHandler(this.m_btnComplete_Click);
      // 
      // m_btnWeigh
      // 
      this.m_btnWeigh.AllowResizeOfFont = false;
      this.m_btnWeigh.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.m_btnWeigh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_btnWeigh.Font = new System.Drawing.Font("Verdana", 20.25F);
      this.m_btnWeigh.HideKey = null;
      this.m_btnWeigh.LocalizationKey = "";
      this.m_btnWeigh.Location = new System.Drawing.Point(3, 212);
      this.m_btnWeigh.MinimumFontSize = 8F;
      this.m_btnWeigh.Name = "m_btnWeigh";
      this.m_btnWeigh.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
      this.m_btnWeigh.Size = new System.Drawing.Size(247, 100);
      this.m_btnWeigh.TabIndex = 1;
      this.m_btnWeigh.Text = "Weigh";
      this.m_btnWeigh.UseVisualStyleBackColor = true;
      this.m_btnWeigh.Click += new System.EventHandler(this.m_btnWeigh_Click);
      // 
      // m_dgTargetLuid
      // 
      this.m_dgTargetLuid.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.m_dgTargetLuid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
      this.m_dgTargetLuid.ColumnHeadersHeight = 23;
      this.m_dgTargetLuid.ColumnHeadersVisible = false;
      this.m_tlp2.SetColumnSpan(this.m_dgTargetLuid, 2);
      this.m_dgTargetLuid.DataSource = null;
      this.m_dgTargetLuid.Location = new System.Drawing.Point(3, 3);
      this.m_dgTargetLuid.MultiSelect = false;
      this.m_dgTargetLuid.Name = "m_dgTargetLuid";
      this.m_dgTargetLuid.RowHeight = 50;
      this.m_dgTargetLuid.Size = new System.Drawing.Size(500, 183);
      this.m_dgTargetLuid.TabIndex = 1;
      // 
      // m_zoomedScaleBar
      // 
      this.m_zoomedScaleBar.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.m_zoomedScaleBar.BarPos = 50D;
      this.m_zoomedScaleBar.Location = new System.Drawing.Point(515, 356);
      this.m_zoomedScaleBar.Name = "m_zoomedScaleBar";
      this.m_zoomedScaleBar.Size = new System.Drawing.Size(506, 100);
      this.m_zoomedScaleBar.TabIndex = 0;
      // 
      // layItemInfo
      // 
      this.layItemInfo.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right);
      this.layItemInfo.ColumnCount = 2;
      this.layItemInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.layItemInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.layItemInfo.Controls.Add(this.m_itemDescrPanel, 0, 0);
      this.layItemInfo.Controls.Add(this.m_itemDescrPanel2, 0, 1);
      this.layItemInfo.Controls.Add(this.m_lblQtyPlannedValue, 1, 3);
      this.layItemInfo.Controls.Add(this.m_lblQtyToDoValue, 1, 4);
      this.layItemInfo.Controls.Add(this.m_lblQtyPlanned, 0, 3);
      this.layItemInfo.Controls.Add(this.m_lblQtyToDo, 0, 4);
      this.layItemInfo.Controls.Add(this.m_btnTare, 0, 7);
      this.layItemInfo.Controls.Add(this.m_btnZero, 1, 7);
      this.layItemInfo.Controls.Add(this.m_lblQtyAvailable, 0, 5);
      this.layItemInfo.Controls.Add(this.m_lblQtyAvailableValue, 1, 5);
      this.layItemInfo.Location = new System.Drawing.Point(3, 3);
      this.layItemInfo.Name = "layItemInfo";
      this.layItemInfo.RowCount = 8;
      this.layCenter.SetRowSpan(this.layItemInfo, 2);
      this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.layItemInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.layItemInfo.Size = new System.Drawing.Size(506, 347);
      this.layItemInfo.TabIndex = 3;
      // 
      // m_itemDescrPanel
      // 
      this.m_itemDescrPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.layItemInfo.SetColumnSpan(this.m_itemDescrPanel, 2);
      this.m_itemDescrPanel.Controls.Add(this.tableLayoutPanel1);
      this.m_itemDescrPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_itemDescrPanel.Location = new System.Drawing.Point(3, 3);
      this.m_itemDescrPanel.MaximumSize = new System.Drawing.Size(100000, 200);
      this.m_itemDescrPanel.Name = "m_itemDescrPanel";
      this.m_itemDescrPanel.Size = new System.Drawing.Size(500, 50);
      this.m_itemDescrPanel.TabIndex = 0;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.AutoSize = true;
      this.tableLayoutPanel1.ColumnCount = 2;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel1.Controls.Add(this.m_lblProductionOrder, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.m_lblWeighOrder, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.m_lblItemToProduce, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.m_lblItemToWeigh, 1, 1);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(498, 48);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // m_lblProductionOrder
      // 
      this.m_lblProductionOrder.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.m_lblProductionOrder.AutoSize = true;
      this.m_lblProductionOrder.LocalizationKey = null;
      this.m_lblProductionOrder.Location = new System.Drawing.Point(3, 0);
      this.m_lblProductionOrder.Name = "m_lblProductionOrder";
      this.m_lblProductionOrder.Size = new System.Drawing.Size(80, 16);
      this.m_lblProductionOrder.Style = Fensanix.Foundation.WinGui.LabelStyle.TitleOne;
      this.m_lblProductionOrder.TabIndex = 0;
      this.m_lblProductionOrder.Text = "Prod: 1234";
      this.m_lblProductionOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_lblProductionOrder.UseMnemonic = false;
      // 
      // m_lblWeighOrder
      // 
      this.m_lblWeighOrder.AutoSize = true;
      this.m_lblWeighOrder.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_lblWeighOrder.LocalizationKey = null;
      this.m_lblWeighOrder.Location = new System.Drawing.Point(252, 0);
      this.m_lblWeighOrder.Name = "m_lblWeighOrder";
      this.m_lblWeighOrder.Size = new System.Drawing.Size(243, 16);
      this.m_lblWeighOrder.Style = Fensanix.Foundation.WinGui.LabelStyle.TitleOne;
      this.m_lblWeighOrder.TabIndex = 1;
      this.m_lblWeighOrder.Text = "Weigh order: 5678567/2";
      this.m_lblWeighOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_lblWeighOrder.UseMnemonic = false;
      // 
      // m_lblItemToProduce
      // 
      this.m_lblItemToProduce.AutoSize = true;
      this.m_lblItemToProduce.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_lblItemToProduce.LocalizationKey = null;
      this.m_lblItemToProduce.Location = new System.Drawing.Point(3, 16);
      this.m_lblItemToProduce.Name = "m_lblItemToProduce";
      this.m_lblItemToProduce.Size = new System.Drawing.Size(243, 32);
      this.m_lblItemToProduce.Style = Fensanix.Foundation.WinGui.LabelStyle.TitleOne;
      this.m_lblItemToProduce.TabIndex = 2;
      this.m_lblItemToProduce.Text = "Item to produce: Item TOProduce01";
      this.m_lblItemToProduce.UseMnemonic = false;
      // 
      // m_lblItemToWeigh
      // 
      this.m_lblItemToWeigh.AutoSize = true;
      this.m_lblItemToWeigh.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_lblItemToWeigh.LocalizationKey = null;
      this.m_lblItemToWeigh.Location = new System.Drawing.Point(252, 16);
      this.m_lblItemToWeigh.Name = "m_lblItemToWeigh";
      this.m_lblItemToWeigh.Size = new System.Drawing.Size(243, 32);
      this.m_lblItemToWeigh.Style = Fensanix.Foundation.WinGui.LabelStyle.TitleOne;
      this.m_lblItemToWeigh.TabIndex = 3;
      this.m_lblItemToWeigh.Text = "Item to weigh: item565758";
      this.m_lblItemToWeigh.UseMnemonic = false;
      // 
      // m_itemDescrPanel2
      // 
      this.m_itemDescrPanel2.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.m_itemDescrPanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.layItemInfo.SetColumnSpan(this.m_itemDescrPanel2, 2);
      this.m_itemDescrPanel2.Controls.Add(this.tableLayoutPanel2);
      this.m_itemDescrPanel2.Location = new System.Drawing.Point(3, 59);
      this.m_itemDescrPanel2.MaximumSize = new System.Drawing.Size(100000, 96);
      this.m_itemDescrPanel2.Name = "m_itemDescrPanel2";
      this.m_itemDescrPanel2.Size = new System.Drawing.Size(499, 70);
      this.m_itemDescrPanel2.TabIndex = 0;
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.ColumnCount = 2;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.Controls.Add(this.m_lblBatch, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.m_lblSSCC, 1, 0);
      this.tableLayoutPanel2.Controls.Add(this.m_lblBatch2, 0, 1);
      this.tableLayoutPanel2.Controls.Add(this.m_lblBestBeforeDate, 0, 2);
      this.tableLayoutPanel2.Controls.Add(this.m_btnChooseStock, 1, 1);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 3;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(497, 68);
      this.tableLayoutPanel2.TabIndex = 0;
      // 
      // m_lblBatch
      // 
      this.m_lblBatch.AutoSize = true;
      this.m_lblBatch.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_lblBatch.LocalizationKey = null;
      this.m_lblBatch.Location = new System.Drawing.Point(3, 0);
      this.m_lblBatch.Name = "m_lblBatch";
      this.m_lblBatch.Size = new System.Drawing.Size(242, 22);
      this.m_lblBatch.Style = Fensanix.Foundation.WinGui.LabelStyle.TitleOne;
      this.m_lblBatch.TabIndex = 0;
      this.m_lblBatch.Text = "Batch: abcdgrg";
      this.m_lblBatch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_lblBatch.UseMnemonic = false;
      // 
      // m_lblSSCC
      // 
      this.m_lblSSCC.AutoSize = true;
      this.m_lblSSCC.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_lblSSCC.LocalizationKey = null;
      this.m_lblSSCC.Location = new System.Drawing.Point(251, 0);
      this.m_lblSSCC.Name = "m_lblSSCC";
      this.m_lblSSCC.Size = new System.Drawing.Size(243, 22);
      this.m_lblSSCC.Style = Fensanix.Foundation.WinGui.LabelStyle.TitleOne;
      this.m_lblSSCC.TabIndex = 1;
      this.m_lblSSCC.Text = "SSCC: 123456789012345678";
      this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_lblSSCC.UseMnemonic = false;
      // 
      // m_lblBatch2
      // 
      this.m_lblBatch2.AutoSize = true;
      this.m_lblBatch2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_lblBatch2.LocalizationKey = null;
      this.m_lblBatch2.Location = new System.Drawing.Point(3, 22);
      this.m_lblBatch2.Name = "m_lblBatch2";
      this.m_lblBatch2.Size = new System.Drawing.Size(242, 22);
      this.m_lblBatch2.Style = Fensanix.Foundation.WinGui.LabelStyle.TitleOne;
      this.m_lblBatch2.TabIndex = 2;
      this.m_lblBatch2.Text = "Batch2: 454gsds";
      this.m_lblBatch2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_lblBatch2.UseMnemonic = false;
      // 
      // m_lblBestBeforeDate
      // 
      this.m_lblBestBeforeDate.AutoSize = true;
      this.m_lblBestBeforeDate.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_lblBestBeforeDate.LocalizationKey = null;
      this.m_lblBestBeforeDate.Location = new System.Drawing.Point(3, 44);
      this.m_lblBestBeforeDate.Name = "m_lblBestBeforeDate";
      this.m_lblBestBeforeDate.Size = new System.Drawing.Size(242, 24);
      this.m_lblBestBeforeDate.Style = Fensanix.Foundation.WinGui.LabelStyle.TitleOne;
      this.m_lblBestBeforeDate.TabIndex = 3;
      this.m_lblBestBeforeDate.Text = "BBD: 28/12/8888";
      this.m_lblBestBeforeDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_lblBestBeforeDate.UseMnemonic = false;
      // 
      // m_btnChooseStock
      // 
      this.m_btnChooseStock.AllowResizeOfFont = false;
      this.m_btnChooseStock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_btnChooseStock.Font = new System.Drawing.Font("Verdana", 20.25F);
      this.m_btnChooseStock.HideKey = null;
      this.m_btnChooseStock.LocalizationKey = null;
      this.m_btnChooseStock.Location = new System.Drawing.Point(251, 25);
      this.m_btnChooseStock.MinimumFontSize = 8F;
      this.m_btnChooseStock.Name = "m_btnChooseStock";
      this.m_btnChooseStock.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
      this.tableLayoutPanel2.SetRowSpan(this.m_btnChooseStock, 2);
      this.m_btnChooseStock.Size = new System.Drawing.Size(243, 40);
      this.m_btnChooseStock.TabIndex = 4;
      this.m_btnChooseStock.Text = "Other stock";
      this.m_btnChooseStock.UseVisualStyleBackColor = false;
      this.m_btnChooseStock.Click += new System.EventHandler(this.m_btnChooseStock_Click);
      // 
      // m_lblQtyPlannedValue
      // 
      this.m_lblQtyPlannedValue.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.m_lblQtyPlannedValue.AutoSize = true;
      this.m_lblQtyPlannedValue.LocalizationKey = null;
      this.m_lblQtyPlannedValue.Location = new System.Drawing.Point(367, 152);
      this.m_lblQtyPlannedValue.Name = "m_lblQtyPlannedValue";
      this.m_lblQtyPlannedValue.Size = new System.Drawing.Size(136, 32);
      this.m_lblQtyPlannedValue.Style = Fensanix.Foundation.WinGui.LabelStyle.Data;
      this.m_lblQtyPlannedValue.TabIndex = 0;
      this.m_lblQtyPlannedValue.Text = "0,000 kg";
      this.m_lblQtyPlannedValue.UseMnemonic = false;
      // 
      // m_lblQtyToDoValue
      // 
      this.m_lblQtyToDoValue.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.m_lblQtyToDoValue.AutoSize = true;
      this.m_lblQtyToDoValue.LocalizationKey = null;
      this.m_lblQtyToDoValue.Location = new System.Drawing.Point(328, 184);
      this.m_lblQtyToDoValue.Name = "m_lblQtyToDoValue";
      this.m_lblQtyToDoValue.Size = new System.Drawing.Size(175, 38);
      this.m_lblQtyToDoValue.Style = Fensanix.Foundation.WinGui.LabelStyle.DataLarge;
      this.m_lblQtyToDoValue.TabIndex = 0;
      this.m_lblQtyToDoValue.Text = "0,000 kg";
      this.m_lblQtyToDoValue.UseMnemonic = false;
      // 
      // m_lblQtyPlanned
      // 
      this.m_lblQtyPlanned.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.m_lblQtyPlanned.AutoSize = true;
      this.m_lblQtyPlanned.LocalizationKey = "SlimScreen.InteractiveScaleScreen.LblQtyPlanned";
      this.m_lblQtyPlanned.Location = new System.Drawing.Point(3, 152);
      this.m_lblQtyPlanned.Name = "m_lblQtyPlanned";
      this.m_lblQtyPlanned.Size = new System.Drawing.Size(133, 32);
      this.m_lblQtyPlanned.Style = Fensanix.Foundation.WinGui.LabelStyle.Data;
      this.m_lblQtyPlanned.TabIndex = 0;
      this.m_lblQtyPlanned.Text = "Planned:";
      this.m_lblQtyPlanned.UseMnemonic = false;
      // 
      // m_lblQtyToDo
      // 
      this.m_lblQtyToDo.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.m_lblQtyToDo.AutoSize = true;
      this.m_lblQtyToDo.LocalizationKey = "SlimScreen.InteractiveScaleScreen.LblQtyToDo";
      this.m_lblQtyToDo.Location = new System.Drawing.Point(3, 187);
      this.m_lblQtyToDo.Name = "m_lblQtyToDo";
      this.m_lblQtyToDo.Size = new System.Drawing.Size(105, 32);
      this.m_lblQtyToDo.Style = Fensanix.Foundation.WinGui.LabelStyle.Data;
      this.m_lblQtyToDo.TabIndex = 0;
      this.m_lblQtyToDo.Text = "To-do:";
      this.m_lblQtyToDo.UseMnemonic = false;
      // 
      // m_btnTare
      // 
      this.m_btnTare.AllowResizeOfFont = false;
      this.m_btnTare.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.m_btnTare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_btnTare.Font = new System.Drawing.Font("Verdana", 20.25F);
      this.m_btnTare.HideKey = null;
      this.m_btnTare.LocalizationKey = null;
      this.m_btnTare.Location = new System.Drawing.Point(3, 294);
      this.m_btnTare.MinimumFontSize = 8F;
      this.m_btnTare.Name = "m_btnTare";
      this.m_btnTare.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
      this.m_btnTare.Size = new System.Drawing.Size(247, 50);
      this.m_btnTare.TabIndex = 1;
      this.m_btnTare.Text = "<Tare>";
      this.m_btnTare.UseVisualStyleBackColor = true;
      this.m_btnTare.Click += new System.EventHandler(this.m_btnTare_Click);
      // 
      // m_btnZero
      // 
      this.m_btnZero.AllowResizeOfFont = false;
      this.m_btnZero.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.m_btnZero.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_btnZero.Font = new System.Drawing.Font("Verdana", 20.25F);
      this.m_btnZero.HideKey = null;
      this.m_btnZero.LocalizationKey = null;
      this.m_btnZero.Location = new System.Drawing.Point(256, 294);
      this.m_btnZero.MinimumFontSize = 8F;
      this.m_btnZero.Name = "m_btnZero";
      this.m_btnZero.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
      this.m_btnZero.Size = new System.Drawing.Size(247, 50);
      this.m_btnZero.TabIndex = 2;
      this.m_btnZero.Text = "<Zero>";
      this.m_btnZero.UseVisualStyleBackColor = true;
      this.m_btnZero.Click += new System.EventHandler(this.m_btnZero_Click);
      // 
      // m_lblQtyAvailable
      // 
      this.m_lblQtyAvailable.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.m_lblQtyAvailable.AutoSize = true;
      this.m_lblQtyAvailable.LocalizationKey = "SlimScreen.InteractiveScaleScreen.LblQtyAvailable";
      this.m_lblQtyAvailable.Location = new System.Drawing.Point(3, 222);
      this.m_lblQtyAvailable.Name = "m_lblQtyAvailable";
      this.m_lblQtyAvailable.Size = new System.Drawing.Size(147, 32);
      this.m_lblQtyAvailable.Style = Fensanix.Foundation.WinGui.LabelStyle.Data;
      this.m_lblQtyAvailable.TabIndex = 0;
      this.m_lblQtyAvailable.Text = "Available:";
      this.m_lblQtyAvailable.UseMnemonic = false;
      // 
      // m_lblQtyAvailableValue
      // 
      this.m_lblQtyAvailableValue.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.m_lblQtyAvailableValue.AutoSize = true;
      this.m_lblQtyAvailableValue.LocalizationKey = null;
      this.m_lblQtyAvailableValue.Location = new System.Drawing.Point(367, 222);
      this.m_lblQtyAvailableValue.Name = "m_lblQtyAvailableValue";
      this.m_lblQtyAvailableValue.Size = new System.Drawing.Size(136, 32);
      this.m_lblQtyAvailableValue.Style = Fensanix.Foundation.WinGui.LabelStyle.Data;
      this.m_lblQtyAvailableValue.TabIndex = 0;
      this.m_lblQtyAvailableValue.Text = "0,000 kg";
      this.m_lblQtyAvailableValue.UseMnemonic = false;
      // 
      // m_lblBatchNum
      // 
      this.m_lblBatchNum.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.m_lblBatchNum.AutoSize = true;
      this.m_lblBatchNum.LocalizationKey = null;
      this.m_lblBatchNum.Location = new System.Drawing.Point(3, 56);
      this.m_lblBatchNum.Name = "m_lblBatchNum";
      this.m_lblBatchNum.Size = new System.Drawing.Size(229, 32);
      this.m_lblBatchNum.Style = Fensanix.Foundation.WinGui.LabelStyle.Data;
      this.m_lblBatchNum.TabIndex = 0;
      this.m_lblBatchNum.Text = "m_lblBatchNum";
      this.m_lblBatchNum.UseMnemonic = false;
      // 
      // m_txtScaleWeight
      // 
      this.m_txtScaleWeight.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.m_txtScaleWeight.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.m_txtScaleWeight.Font = new System.Drawing.Font("Verdana", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.m_txtScaleWeight.ForeColor = System.Drawing.Color.Black;
      this.m_txtScaleWeight.LocalizationKey = null;
      this.m_txtScaleWeight.Location = new System.Drawing.Point(106, 383);
      this.m_txtScaleWeight.Name = "m_txtScaleWeight";
      this.m_txtScaleWeight.Size = new System.Drawing.Size(300, 45);
      this.m_txtScaleWeight.TabIndex = 4;
      this.m_txtScaleWeight.Text = "1234,123 kg";
      this.m_txtScaleWeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.m_txtScaleWeight.TextChanged += new System.EventHandler(this.m_txtScaleWeight_TextChanged);
      this.m_txtScaleWeight.Enter += new System.EventHandler(this.m_txtScaleWeight_Enter);
      this.m_txtScaleWeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtScaleWeight_KeyPress);
      this.m_txtScaleWeight.Leave += new System.EventHandler(this.m_txtScaleWeight_Leave);
      this.m_txtScaleWeight.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtScaleWeight_Validating);
      // 
      // transparentStyledLabel1
      // 
      this.transparentStyledLabel1.AutoSize = true;
      this.transparentStyledLabel1.LocalizationKey = "SlimScreen.InteractiveScaleScreen.LblTargetSSCC";
      this.transparentStyledLabel1.Location = new System.Drawing.Point(515, 0);
      this.transparentStyledLabel1.Name = "transparentStyledLabel1";
      this.transparentStyledLabel1.Size = new System.Drawing.Size(200, 32);
      this.transparentStyledLabel1.Style = TransparentLabelStyle.HeaderOne;
      this.transparentStyledLabel1.TabIndex = 2;
      this.transparentStyledLabel1.Text = "Target SSCC:";
      this.transparentStyledLabel1.UseMnemonic = false;
      // 
      // m_flowLayout
      // 
      this.m_flowLayout.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.layCenter.SetColumnSpan(this.m_flowLayout, 2);
      this.m_flowLayout.Controls.Add(this.lblCurrentScale);
      this.m_flowLayout.Controls.Add(this.m_lblScaleName);
      this.m_flowLayout.Controls.Add(this.m_btnSwitchScale);
      this.m_flowLayout.Location = new System.Drawing.Point(3, 568);
      this.m_flowLayout.Name = "m_flowLayout";
      this.m_flowLayout.Size = new System.Drawing.Size(1018, 51);
      this.m_flowLayout.TabIndex = 0;
      // 
      // lblCurrentScale
      // 
      this.lblCurrentScale.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.lblCurrentScale.AutoSize = true;
      this.lblCurrentScale.LocalizationKey = "SlimScreen.InteractiveScaleScreen.LblCurrentScale";
      this.lblCurrentScale.Location = new System.Drawing.Point(3, 14);
      this.lblCurrentScale.Name = "lblCurrentScale";
      this.lblCurrentScale.Size = new System.Drawing.Size(163, 25);
      this.lblCurrentScale.Style = Fensanix.Foundation.WinGui.LabelStyle.TitleTwo;
      this.lblCurrentScale.TabIndex = 0;
      this.lblCurrentScale.Text = "Current scale:";
      this.lblCurrentScale.UseMnemonic = false;
      // 
      // m_lblScaleName
      // 
      this.m_lblScaleName.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.m_lblScaleName.AutoSize = true;
      this.m_lblScaleName.LocalizationKey = null;
      this.m_lblScaleName.Location = new System.Drawing.Point(172, 14);
      this.m_lblScaleName.Name = "m_lblScaleName";
      this.m_lblScaleName.Size = new System.Drawing.Size(135, 25);
      this.m_lblScaleName.Style = Fensanix.Foundation.WinGui.LabelStyle.TitleTwo;
      this.m_lblScaleName.TabIndex = 1;
      this.m_lblScaleName.Text = "Scale name";
      this.m_lblScaleName.UseMnemonic = false;
      // 
      // m_btnSwitchScale
      // 
      this.m_btnSwitchScale.AllowResizeOfFont = false;
      this.m_btnSwitchScale.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.m_btnSwitchScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_btnSwitchScale.Font = new System.Drawing.Font("Verdana", 20.25F);
      this.m_btnSwitchScale.HideKey = null;
      this.m_btnSwitchScale.LocalizationKey = null;
      this.m_btnSwitchScale.Location = new System.Drawing.Point(313, 3);
      this.m_btnSwitchScale.MinimumFontSize = 8F;
      this.m_btnSwitchScale.Name = "m_btnSwitchScale";
      this.m_btnSwitchScale.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
      this.m_btnSwitchScale.Size = new System.Drawing.Size(248, 48);
      this.m_btnSwitchScale.TabIndex = 2;
      this.m_btnSwitchScale.Text = "Switch scale";
      this.m_btnSwitchScale.UseVisualStyleBackColor = false;
      this.m_btnSwitchScale.Click += new System.EventHandler(this.btnSwitchScale_Click);
      // 
      // m_weighingScaleBar
      // 
      this.m_weighingScaleBar.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.m_weighingScaleBar.BarPos = 50D;
      this.layCenter.SetColumnSpan(this.m_weighingScaleBar, 2);
      this.m_weighingScaleBar.Location = new System.Drawing.Point(3, 462);
      this.m_weighingScaleBar.Name = "m_weighingScaleBar";
      this.m_weighingScaleBar.Size = new System.Drawing.Size(1018, 100);
      this.m_weighingScaleBar.TabIndex = 0;
      // 
      // m_lblBaseDocInfo
      // 
      this.m_lblBaseDocInfo.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.m_lblBaseDocInfo.AutoSize = true;
      this.m_lblBaseDocInfo.LocalizationKey = null;
      this.m_lblBaseDocInfo.Location = new System.Drawing.Point(515, 0);
      this.m_lblBaseDocInfo.Name = "m_lblBaseDocInfo";
      this.m_lblBaseDocInfo.Size = new System.Drawing.Size(506, 38);
      this.m_lblBaseDocInfo.Style = Fensanix.Foundation.WinGui.LabelStyle.DataLarge;
      this.m_lblBaseDocInfo.TabIndex = 0;
      this.m_lblBaseDocInfo.Text = "m_lblBaseDocInfo";
      this.m_lblBaseDocInfo.UseMnemonic = false;
      // 
      // layCenter
      // 
      this.layCenter.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.layCenter.ColumnCount = 2;
      this.layCenter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.layCenter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.layCenter.Controls.Add(this.m_weighingScaleBar, 0, 3);
      this.layCenter.Controls.Add(this.m_flowLayout, 0, 4);
      this.layCenter.Controls.Add(this.transparentStyledLabel1, 1, 0);
      this.layCenter.Controls.Add(this.m_txtScaleWeight, 0, 2);
      this.layCenter.Controls.Add(this.layItemInfo, 0, 0);
      this.layCenter.Controls.Add(this.m_zoomedScaleBar, 1, 2);
      this.layCenter.Controls.Add(this.m_tlp2, 1, 1);
      this.layCenter.Location = new System.Drawing.Point(0, 83);
      this.layCenter.Name = "layCenter";
      this.layCenter.RowCount = 5;
      this.layCenter.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.layCenter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.layCenter.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.layCenter.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.layCenter.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.layCenter.Size = new System.Drawing.Size(1024, 622);
      this.layCenter.TabIndex = 28;
      // 
      // WeighCaptureWeighOrderScreen
      // 
      this.Controls.Add(this.layCenter);
      this.Name = "WeighCaptureWeighOrderScreen";
      this.Controls.SetChildIndex(this.m_keyboard, 0);
      this.Controls.SetChildIndex(this.layCenter, 0);
      this.m_tlp2.ResumeLayout(false);
      this.layItemInfo.ResumeLayout(false);
      this.layItemInfo.PerformLayout();
      this.m_itemDescrPanel.ResumeLayout(false);
      this.m_itemDescrPanel.PerformLayout();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.m_itemDescrPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.m_flowLayout.ResumeLayout(false);
      this.m_flowLayout.PerformLayout();
      this.layCenter.ResumeLayout(false);
      this.layCenter.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion Design

    #endregion Designer

    /// <summary>
    /// Its BarPos is the current weight in display units. Weight events, typed input and the Tare
    /// and Zero fallback write it; the text box and every reply handler read it.
    /// </summary>
    Fensanix.Foundation.WinGui.WeighingScaleBarGraph m_weighingScaleBar;
    #region Delegated members (1)
    // Support code to explicit implement IBaseScreen Members

    IBaseScreenReply IBaseScreen.BaseReplyChannel { set { base.BaseReplyChannel = value; } }
    /// <summary>
    /// Explicit interface setters forward straight to the base screen's members.
    /// </summary>
    TordeniaDictionary<string, String[]> IBaseScreen.ListOfQuickAccessButtons { set { base.ListOfQuickAccessButtons = value; } }
    string IBaseScreen.CallingWorkflow { set { base.CallingWorkflow = value; } }
    #endregion Delegated members (1)

    [ControlCustomization("lblCurrentScale", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel lblCurrentScale;
    [ControlCustomization("lblScaleName", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblScaleName;

    [ControlCustomization("btnSwitchScale", false)]
    Fensanix.Foundation.WinGui.TouchScreen.Button m_btnSwitchScale;

    System.Windows.Forms.Panel m_itemDescrPanel;
    System.Windows.Forms.Panel m_itemDescrPanel2;

    System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

    [ControlCustomization("lblProductionOrder", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblProductionOrder;
    [ControlCustomization("lblWeighOrder", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblWeighOrder;
    [ControlCustomization("lblItemToProduce", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblItemToProduce;
    [ControlCustomization("lblItemToWeigh", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblItemToWeigh;
    System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    [ControlCustomization("lblBatch", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblBatch;
    [ControlCustomization("lblSSCC", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblSSCC;
    [ControlCustomization("lblBatch2", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblBatch2;
    [ControlCustomization("lblBestBeforeDate", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblBestBeforeDate;
    [ControlCustomization("lblQtyPlannedValue", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblQtyPlannedValue;
    [ControlCustomization("lblQtyToDoValue", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblQtyToDoValue;
    [ControlCustomization("lblQtyPlanned", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblQtyPlanned;
    [ControlCustomization("lblQtyToDo", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblQtyToDo;

    [ControlCustomization("btnTare", false)]
    Fensanix.Foundation.WinGui.TouchScreen.Button m_btnTare;
    [ControlCustomization("btnZero", false)]
    Fensanix.Foundation.WinGui.TouchScreen.Button m_btnZero;

    [ControlCustomization("lblQtyAvailable", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblQtyAvailable;
    [ControlCustomization("lblQtyAvailableValue", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblQtyAvailableValue;
    [ControlCustomization("btnChooseStock", false)]
    Fensanix.Foundation.WinGui.TouchScreen.Button m_btnChooseStock;
    [ControlCustomization("lblBatchNum", false)]
    Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblBatchNum;
    /// <summary>
    /// Shows the live weight and also accepts a typed weight; its event handlers switch between the
    /// two modes.
    /// </summary>
    [ControlCustomization("txtScaleWeight", false)]
    Fensanix.Foundation.WinGui.TouchScreen.TextBox m_txtScaleWeight;

    [ControlCustomization("transparentStyledLabel1", false)]
    Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel transparentStyledLabel1;

    System.Windows.Forms.FlowLayoutPanel m_flowLayout;

    /// <summary>
    /// Keyboard uses its Location to place the on-screen keyboard.
    /// </summary>
    System.Windows.Forms.TableLayoutPanel layCenter;
    
    /// <summary>
    /// Reply channel
    /// </summary>
    public IWeighingScreenReply ReplyChannel
    {
      // Set-only from outside. It must be assigned before any button or Back is used, because the
      // handlers call it without a null check.
      private get;
      set;
    }

    /// <summary>
    /// BaseDocInfo: productionOrder - docNum/lineNum. or stockTransferOrder - docNum
    /// </summary>
    public string BaseDocInfo
    {
      // Shown as is in m_lblBaseDocInfo during OnLoad.
      private get;
      set;
    }

    /// <summary>
    /// Weighed item code
    /// </summary>
    public string ItemCode
    {
      private get;
      set;
    }

    /// <summary>
    /// Weighed item name
    /// </summary>
    public string ItemDescr
    {
      private get;
      set;
    }


    /// <summary>
    /// Selected batch num
    /// </summary>
    public string BatchNum
    {
      get;
      set;
    }

    /// <summary>
    /// Selected stock BestBeforeDate
    /// </summary>
    public string BestBeforeDate
    {
      get;
      set;
    }

    /// <summary>
    /// UoM of item
    /// </summary>
    public string Uom
    {
      private get;
      set;
    }

    /// <summary>
    /// UomDecimals of item 
    /// </summary>
    public int? UomDecimals
    {
      // Null counts as 0 for the quantity labels and for rounding typed input, but goes to
      // FormatQuantity unchanged for the weight box.
      private get;
      set;
    }

    /// <summary>
    /// Quantity planned (order line or prod order)
    /// </summary>
    public double QtyPlanned
    {
      private get;
      set;
    }

    /// <summary>
    /// Weighing target
    /// </summary>
    public double[] WeighingTarget
    {
      // Holds one, two or three values in order units; OnLoad rescales them in place to display
      // units.
      private get;
      set;
    }

    /// <summary>
    /// Quantity available @ stock
    /// </summary>
    public double QtyAvailable
    {
      // In order units. OnLoad scales it for display, and m_btnChooseStock_Click subtracts the
      // consumed weight from it.
      private get;
      set;
    }

    /// <summary>
    /// Target LUIDs data set
    /// </summary>
    public DataSet TargetLuidDS
    {
      // Its first table needs InternalKey and Quantity columns for selection, row height and
      // Weigh, plus the columns the row renderer maps.
      private get;
      set;
    }

    /// <summary>
    /// Scale driver official name
    /// </summary>
    public string ScaleProviderType
    {
      // Passed to ScaleClient.Open and written to the log in OnLoad.
      private get;
      set;
    }

    /// <summary>
    /// Scale decimals
    /// </summary>
    public int ScaleDecimals
    {
      // Used only for the decimal places of the target labels on the bars.
      private get;
      set;
    }

    /// <summary>
    /// Scale capacity
    /// </summary>
    public double ScaleMaxWeight
    {
      private get;
      set;
    }

    /// <summary>
    /// Scale driver settings (COM port or IP address and port)
    /// </summary>
    public string ScaleSettings
    {
      // Passed to ScaleClient.Open and logged alongside the provider type.
      private get;
      set;
    }


    /// <summary>
    /// Production Doc.Num
    /// </summary>
    public int ProdOrderDocNum
    {
      get;
      set;
    }

    /// <summary>
    /// Production order line item code
    /// </summary>
    public string ProductionItemCode
    {
      get;
      set;
    }

    /// <summary>
    /// Production order line item description
    /// </summary>
    public string ProductionItemDescr
    {
      get;
      set;
    }

    /// <summary>
    /// Order line item code
    /// </summary>
    public string OrderLineItemCode
    {
      get;
      set;
    }

    /// <summary>
    /// Order line item description
    /// </summary>
    public string OrderLineItemDescr
    {
      get;
      set;
    }

    /// <summary>
    /// Weigh Order Doc.Num
    /// </summary>
    public int WeighOrderNum
    {
      get;
      set;
    }

    /// <summary>
    /// Weigh Order Line Num
    /// </summary>
    public int WeighOrderLineNum
    {
      get;
      set;
    }

    /// <summary>
    /// Selected second batch num
    /// </summary>
    public string BatchNum2
    {
      get;
      set;
    }

    /// <summary>
    /// StockSSCC 
    /// </summary>
    public string StockSSCC
    {
      get;
      set;
    }

    /// <summary>
    /// Quantity not processed
    /// </summary>
    public double QtyToDo
    {
      get;
      set;
    }

    /// <summary>
    /// LUID for target license plate/SSCC
    /// </summary>
    public int? SelectedLuid
    {
      // OnBindingContextChanged uses it to pre-select the matching grid row.
      get;
      set;
    }

    #region HWInterfacing members

    /// <summary>
    /// The weigh button key which is used for Key button
    /// </summary>
    public string ButtonWeighKey
    {
      get;
      set;
    }

    #endregion HWInterfacing members



    /// <summary>
    /// The finish button key which is used for Key button
    /// </summary>
    public string ButtonFinishKey
    {
      get;
      set;
    }
    /// <summary>
    /// The stock change button key which is used for Key button
    /// </summary>
    public string ButtonOtherStockKey
    {
      get;
      set;
    }
    /// <summary>
    /// The stock switch scale button key which is used for Key button
    /// </summary>
    public string ButtonSwitchScaleKey
    {
      get;
      set;
    }
    /// <summary>
    /// The scale tare button key which is used for Key button
    /// </summary>
    public string ButtonTareKey
    {
      get;
      set;
    }
    /// <summary>
    /// The scale zero button key which is used for Key button
    /// </summary>
    public string ButtonZeroKey
    {
      get;
      set;
    }
    /// <summary>
    /// The number of scales. If there is more than 1 scale, than switch scale button is visible
    /// </summary>
    public int NumberOfScales
    {
      // A value above 1 makes the Switch scale button visible.
      get;
      set;
    }
    /// <summary>
    /// scale tare command string
    /// </summary>
    public String TareCommand
    {
      // A non-empty value makes the Tare button visible; the string is also handed to the scale
      // client under the key TareCommand.
      get;
      set;
    }
    /// <summary>
    /// scale zero command string
    /// </summary>
    public String ZeroCommand
    {
      // A non-empty value makes the Zero button visible; it is also passed to the client as
      // ZeroCommand.
      get;
      set;
    }
    /// <summary>
    /// scale weigh command string
    /// </summary>
    public String WeighCommand
    {
      get;
      set;
    }
    /// <summary>
    /// Handed to the scale client under the key WeighResultFormat when the connection opens.
    /// </summary>
    public String WeighResultFormat
    {
      get;
      set;
    }

    /// <summary>
    /// The current scale name
    /// </summary>
    public String ScaleName
    {
      // Displayed in m_lblScaleName and passed as the name argument of ScaleClient.Open.
      get;
      set;
    }
    /// <summary>
    /// The uom coefficient
    /// </summary>
    public double? UomCoefficient
    {
      // Display quantity is order quantity times this value, and replies divide by it. Null means
      // no scaling in either direction.
      get;
      set;
    }
  }
}
