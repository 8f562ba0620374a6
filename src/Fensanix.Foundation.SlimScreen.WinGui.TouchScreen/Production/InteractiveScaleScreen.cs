/*
 * Runs a touch-screen weighing step: a live scale weight, or one typed in by hand, is shown on a
 * full-range bar and a tolerance-zoomed bar and then handed to ReplyChannel as a partial or
 * complete weighing. The caller sets the public properties before the screen loads; OnLoad then
 * builds the target from WeighingTarget, fills the labels and the target grid, and opens a
 * ScaleClient. A 100 ms timer pumps the hardware environment, and weight events are queued onto
 * the UI thread to move both bars. The 500 ms animation timer flashes the weight text when no
 * weight has arrived for ScaleLostTimeout seconds. Hiding the screen stops the timer and closes
 * the scale.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.WinGui.TouchScreen;
using System.Drawing;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Diagnostics;
using System.Windows.Forms.VisualStyles;
using System.Globalization;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.HWInterfacing.Tools;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.HWInterfacing.Data;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    public partial class InteractiveScaleScreen : BaseScreen, IInteractiveScaleScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds constants for the screen's timing rules.
        /// </summary>
        private struct Defs
        {
            /// <summary>
            /// Seconds without a weight before the scale counts as lost. The hardware watchdog uses
            /// it to re-request weights, and the animation timer uses it to start flashing the
            /// weight text.
            /// </summary>
            public const double ScaleLostTimeout = 3.0;
        }

        /// <summary>
        /// Decimal places of the unit of measure, taken from UomDecimals in OnLoad. Quantity labels
        /// and the partial/complete checks round with this value, while the weight text box uses
        /// ScaleDecimals.
        /// </summary>
        private int m_nrOfDecimals = 0;
        /// <summary>
        /// Time of the last weight from the scale or from manual entry. The animation timer
        /// compares it with ScaleLostTimeout.
        /// </summary>
        private DateTime m_lastWeightTs = default(DateTime);

        private ScaleClient m_scaleClient = null;

        private int m_hwReqSeq = 0;

        private Timer m_hwTimer = null;
        /// <summary>
        /// Time of the last good cur-weight event, or of the last enable request. The hardware
        /// timer compares it with ScaleLostTimeout.
        /// </summary>
        private DateTime m_hwScaleLastCommTs = DateTime.MinValue;
        /// <summary>
        /// Message of the last exception logged by the hardware timer, so a repeating error is
        /// logged once instead of every 100 ms.
        /// </summary>
        private string m_hwEnvironment_LastExceptionMessage = null;

        public InteractiveScaleScreen()
        {
            InitializeComponent();
            // Only Back and the keyboard are offered in the toolbar.
            this.EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.Keyboard);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // On hide, polling stops first, then the scale is told to stop sending weights while
            // the client is still open, and only then is the client closed and its environment
            // terminated.
            if (!Visible)
            {
                if (m_hwTimer != null)
                {
                    m_hwTimer.Stop();
                }

                if (m_scaleClient != null)
                {
                    this.EnableScale(false);
                    m_scaleClient.Close();
                }

                if (m_scaleClient != null && m_scaleClient.Environment != null)
                {
                    m_scaleClient.Environment.Terminate(true);
                }
            }
        }


        protected override void OnLoad(EventArgs e)
        {
            // Everything up to base.OnLoad relies on the properties the caller set before the
            // screen is shown.
            m_lblBaseDocInfo.Text = BaseDocInfo;

            // Each grid row is drawn by an SSCCQuantityVisualizer whose SSCC, Quantity,
            // UomDecimals and Uom properties are fed from the same-named data columns.
            DataGridControlRowRenderer settings = new DataGridControlRowRenderer(typeof(SSCCQuantityVisualizer));
            settings.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping("SSCC", "SSCC"));
            settings.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping("Quantity", "Quantity"));
            settings.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping("UomDecimals", "UomDecimals"));
            settings.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping("Uom", "Uom"));
            m_dgTargetLuid.ControlRowRenderer = settings;
            m_dgTargetLuid.DataGridView.RowHeightInfoNeeded += DataGridView_RowHeightInfoNeeded;

            m_lblItemDescr.Text = FormattingHelper.BuildItemDescription(this.ItemCode, this.ItemDescr, null);

            if (!string.IsNullOrEmpty(ButtonPartialKey))
            {
                m_btnPartial.SetHideKeyAndButtonText(this, ButtonPartialKey);
                m_btnPartial.Visible = true;
            }
            if (!string.IsNullOrEmpty(ButtonCompleteKey))
            {
                m_btnComplete.SetHideKeyAndButtonText(this, ButtonCompleteKey);
                m_btnComplete.Visible = true;
            }

            // A null UomDecimals means quantities are shown and rounded with no decimals.
            m_nrOfDecimals = (UomDecimals != null ? UomDecimals.Value : 0);

            m_lblQtyPlannedValue.Text = FormattingHelper.FormatQuantity(QtyPlanned, m_nrOfDecimals, this.Uom, "-");
            // Shows "-" until a target sets the to-do quantity below.
            m_lblQtyToDoValue.Text = "-";
            m_lblQtyAvailableValue.Text = FormattingHelper.FormatQuantity(QtyAvailable, m_nrOfDecimals, this.Uom, "-");


            // TargetLuidDS must hold at least one table. Its first table lists the target units
            // that ExecuteWeighing picks from.
            m_dgTargetLuid.DataSource = TargetLuidDS.Tables[0];

            // WeighingTarget must be set before load. One value makes a target with no tolerance,
            // two values give a set point and a symmetric tolerance ([10, 0.5] gives 9.5, 10 and
            // 10.5), and three values give lower bound, set point and upper bound. Any other
            // length adds no target, which leaves to-do as "-" and lets both buttons skip the
            // tolerance checks.
            switch (WeighingTarget.Length)
            {
                case 1: m_weighingScaleBar.BarTargets.Add(new WeighingTarget(WeighingTarget[0], WeighingTarget[0], FormattingHelper.FormatQuantity(WeighingTarget[0], ScaleDecimals, this.Uom, "---"), WeighingTarget[0])); break;
                case 2: m_weighingScaleBar.BarTargets.Add(new WeighingTarget(WeighingTarget[0] - WeighingTarget[1], WeighingTarget[0], FormattingHelper.FormatQuantity(WeighingTarget[0], ScaleDecimals, this.Uom, "---"), WeighingTarget[0] + WeighingTarget[1])); break;
                case 3: m_weighingScaleBar.BarTargets.Add(new WeighingTarget(WeighingTarget[0], WeighingTarget[1], FormattingHelper.FormatQuantity(WeighingTarget[1], ScaleDecimals, this.Uom, "---"), WeighingTarget[2])); break;
            }

            // Both bars get the same targets, so the tolerance checks below and in the button
            // handlers can read either one.
            m_zoomedScaleBar.BarTargets = m_weighingScaleBar.BarTargets;

            if (m_weighingScaleBar.BarTargets.Count > 0)
            {
                // The to-do quantity shown is the target's set point.
                m_lblQtyToDoValue.Text = FormattingHelper.FormatQuantity(m_weighingScaleBar.BarTargets[0].SetPoint, m_nrOfDecimals, this.Uom, "---");

                // The full bar ends 5% above the upper tolerance, for example 10.5 * 1.05 =
                // 11.025.
                m_weighingScaleBar.BarMax = m_weighingScaleBar.BarTargets[0].UpperTolerance * 1.05;
                // The zoom range is the tolerance width, with a floor of 0.1% of the set point
                // (and never below 0.000001) so a target without tolerance still has a visible
                // range. For 9.5/10/10.5 the range is 1.0, so the zoomed bar spans 9.25 to 10.75.
                // For a single value of 10 the range is 0.01, giving 9.9975 to 10.0025.
                double zoomedMinTollRange = Math.Max(Math.Max(0.000001, m_zoomedScaleBar.BarTargets[0].SetPoint * 0.001), m_zoomedScaleBar.BarTargets[0].UpperTolerance - m_zoomedScaleBar.BarTargets[0].LowerTolerance);
                m_zoomedScaleBar.BarMin = m_zoomedScaleBar.BarTargets[0].LowerTolerance - zoomedMinTollRange * 0.25;
                m_zoomedScaleBar.BarMax = m_zoomedScaleBar.BarTargets[0].UpperTolerance + zoomedMinTollRange * 0.25;
            }

            base.OnLoad(e);

            // Bars start at zero after base.OnLoad.
            m_weighingScaleBar.BarPos = 0;
            m_zoomedScaleBar.BarPos = 0;
            // Backdating by 2 seconds against the 3-second timeout makes the weight text start
            // flashing about one second after load if no weight arrives.
            m_lastWeightTs = DateTime.Now.AddSeconds(-2);
            this.UpdateScaleWeightTextBox();

            s_log.Info($"Scale provider: {ScaleProviderType}, scale config: {ScaleSettings}");

            // setup HW-interface scale
            m_scaleClient = new ScaleClient();
            // If opening fails, or no environment is found, there is no timer and no subscription.
            // The screen then works only with typed-in weights, and Tare and Zero act locally.
            try
            {
                m_scaleClient.Open(ScaleProviderType, ScaleSettings, null, null);
                if (m_scaleClient.Environment != null)
                {
                    s_log.Info($"HW Environment found");

                    m_scaleClient.Client.OnMsgReceived += m_hwClient_OnMsgReceived;

                    // Seeds a request sequence number with a random start.
                    m_hwReqSeq = new Random().Next();

                    EnableScale(true);

                    // start timer to process messages
                    m_hwTimer = new Timer();
                    // The environment is pumped every 100 ms by m_hwTimer_Tick. Incoming messages
                    // reach m_hwClient_OnMsgReceived through it.
                    m_hwTimer.Interval = 100;
                    m_hwTimer.Tick += m_hwTimer_Tick;
                    m_hwTimer.Start();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Error enabling scale", ex);
            }
        }

        /// <summary>
        /// Gives rows with a quantity extra room: the designer's RowHeight of 50 becomes 68 when
        /// the Quantity cell has a value.
        /// </summary>
        private void DataGridView_RowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
        {
            e.Height = m_dgTargetLuid.RowHeight;

            if (!Foundation.Data.Tester.IsNullOrEmpty(m_dgTargetLuid.DataGridView.Rows[e.RowIndex].Cells["Quantity"].Value))
            {
                e.Height += 18;
            }
        }

        private void m_hwClient_OnMsgReceived(Foundation.HWInterfacing.Clients.InternalClient sender, IDataBlock data)
        {
            // Each diagnostic field is logged in its own try block, so a missing attribute only
            // costs that one log line and never stops the weight handling below.
            try
            {
                s_log.Info($"Scale package type: {data.GetName()}");
            }
            catch (Exception ex)
            {
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }
            try
            {
                s_log.Info($"Scale name: {data.GetAttribute("name")}");
            }
            catch (Exception ex)
            {
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }
            try
            {
                s_log.Info($"Local scale name: {m_scaleClient.ScaleDeviceName}");
            }
            catch (Exception ex)
            {
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }
            try
            {
                s_log.Info($"Command name: {data.GetAttribute("cmd")}");
            }
            catch (Exception ex)
            {
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }
            try
            {
                s_log.Info($"Error code: {data.GetAttribute("error")}");
            }
            catch (Exception ex)
            {
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }
            try
            {
                s_log.Info($"Weight: {data.GetAttribute("net")}");
            }
            catch (Exception ex)
            {
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }

            // Only device messages for this screen's own scale device are handled. Other devices
            // sharing the environment are ignored.
            if (data.GetName() == "dev" && data.GetAttribute("name") == m_scaleClient.ScaleDeviceName)
            {
                string cmd = data.GetAttribute("cmd");
                int errorCode = data.GetAttribute("error").ObjectToInt(0);
                // Only cur-weight events with error code 0 count as contact with the scale. Error
                // events therefore let the watchdog in m_hwTimer_Tick re-request weights after the
                // timeout.
                if (cmd == "event:cur-weight" && errorCode == 0)
                {
                    m_hwScaleLastCommTs = DateTime.Now;

                    double netWeight;
                    // The net weight is parsed with the invariant culture, so a decimal point is
                    // expected whatever the UI culture. If parsing fails, the contact time is
                    // still refreshed but the bars stay unchanged.
                    if (Double.TryParse(data.GetAttribute("net"), NumberStyles.Float, CultureInfo.InvariantCulture, out netWeight))
                    {
                        // BeginInvoke queues the bar and text update onto the control's UI thread.
                        // It runs after the current handler returns.
                        this.BeginInvoke(new UpdateScaleWeightDelegate((netWeight2) =>
                        {
                            m_lastWeightTs = DateTime.Now;
                            m_weighingScaleBar.BarPos = netWeight2;
                            m_zoomedScaleBar.BarPos = netWeight2;
                            this.UpdateScaleWeightTextBox();
                        }), new object[] { netWeight });
                    }
                }
            }
        }

        /// <summary>
        /// Runs every 100 ms. Process() lets the environment deliver queued scale messages. If no
        /// good weight has come for 3 seconds, the weight stream is requested again. EnableScale
        /// resets the contact time, so the request repeats about every 3 seconds rather than on
        /// every tick.
        /// </summary>
        private void m_hwTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                m_scaleClient.Environment.Process();

                if ((DateTime.Now - m_hwScaleLastCommTs).TotalSeconds >= Defs.ScaleLostTimeout)
                {
                    this.EnableScale(true);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed so the timer keeps running. A new message is logged
                // once and repeats are not logged.
                if (ex.Message != m_hwEnvironment_LastExceptionMessage)
                {
                    m_hwEnvironment_LastExceptionMessage = ex.Message;
                    s_log.Error("", ex);
                }
            }
        }

        private delegate void UpdateScaleWeightDelegate(double netWeight);

        /// <summary>
        /// Sends a cur-weight request for this device, with count "0" to enable and "-1" to
        /// disable, and a delay of "300". The contact time is reset first so the watchdog waits a
        /// full timeout before asking again. Failures are logged and never thrown to the caller.
        /// </summary>
        private void EnableScale(bool enable)
        {
            try
            {
                m_hwScaleLastCommTs = DateTime.Now;

                IDataBlock dataReqInf = m_scaleClient.Client.DataParser.GetNewDataBlock("dev");
                dataReqInf.SetAttribute("name", m_scaleClient.ScaleDeviceName);
                // The sub-unit attribute is added only when the client has one configured.
                if (!string.IsNullOrEmpty(m_scaleClient.ScaleSubUnit))
                {
                    dataReqInf.SetAttribute("sub-unit", m_scaleClient.ScaleSubUnit);
                }
                dataReqInf.SetAttribute("cmd", "cur-weight");
                dataReqInf.SetAttribute("count", enable ? "0" : "-1");
                dataReqInf.SetAttribute("delay", "300");
                m_scaleClient.Client.ProcessCommand(dataReqInf);
            }
            catch (Exception ex)
            {
                s_log.Error("Error enabling scale", ex);
            }
        }


        /// <summary>
        /// Reply order matters: the base back handling runs, the reply is prepared, then the caller
        /// is told.
        /// </summary>
        protected override void Back()
        {
            base.Back();
            base.PrepareToSendReply();
            ReplyChannel.BackRequested();
        }

        public override void ShowTextBoxNotificationIconIfNeeded()
        {
            // The weight box never shows the secondary notification icon.
            m_txtScaleWeight.ShowSecondaryNotification = false;
        }

        /// <summary>
        /// Opens a numeric keypad whose middle-left edge sits at the weight box's bottom-right
        /// corner. The box's position inside layCenter is shifted by layCenter's position on the
        /// screen. Focus moves to the box's editor so keypad input lands there.
        /// </summary>
        protected override void Keyboard(ref KeyboardStyle style, ref System.Drawing.ContentAlignment align, ref Point location)
        {
            style = KeyboardStyle.NumericKeyPad;
            align = System.Drawing.ContentAlignment.MiddleLeft;
            location = new Point(layCenter.Location.X + m_txtScaleWeight.Left + m_txtScaleWeight.Width, this.layCenter.Location.Y + m_txtScaleWeight.Top + m_txtScaleWeight.Height);
            this.ActiveControl = m_txtScaleWeight.EditorControl;
        }

        public IInteractiveScaleScreenReply ReplyChannel { private get; set; }

        public string BaseDocInfo { private get; set; }

        public string ItemCode { private get; set; }

        public string ItemDescr { private get; set; }

        /// <summary>
        /// Batch number and best-before date are written straight to their labels and are not
        /// stored.
        /// </summary>
        public string BatchNum { set { m_lblBatchNum.Text = value; } }
        public string BestBeforeDate { set { m_lblBestBeforeDate.Text = value; } }

        public string Uom { private get; set; }
        public int? UomDecimals { private get; set; }

        public double QtyPlanned { private get; set; }

        /// <summary>
        /// Expects one, two or three values; see OnLoad for how each count becomes a target.
        /// </summary>
        public double[] WeighingTarget { private get; set; }

        public double QtyAvailable { private get; set; }

        public string ButtonPartialKey { private get; set; }
        public string ButtonCompleteKey { private get; set; }

        public DataSet TargetLuidDS { private get; set; }

        public string ScaleProviderType { private get; set; }
        public int ScaleDecimals { private get; set; }
        public double ScaleMaxWeight { private get; set; }
        public string ScaleSettings { private get; set; }

        /// <summary>
        /// Every 500 ms while no weight has arrived for 3 seconds, the text colour toggles between
        /// red and the background colour, which makes it blink. UpdateScaleWeightTextBox sets it
        /// back to black.
        /// </summary>
        private void tmrAnimation_Tick(object sender, EventArgs e)
        {
            if ((DateTime.Now - m_lastWeightTs).TotalSeconds >= Defs.ScaleLostTimeout)
            {
                m_txtScaleWeight.ForeColor = (m_txtScaleWeight.ForeColor == Color.Red ? m_txtScaleWeight.BackColor : Color.Red);
            }
        }

        /// <summary>
        /// On focus the box switches to its editing look: a bare number without unit, all selected.
        /// </summary>
        private void m_txtScaleWeight_Enter(object sender, EventArgs e)
        {
            this.UpdateScaleWeightTextBox();
        }

        /// <summary>
        /// Leave comes before Validating. While an edit is pending the typed text is kept, so
        /// Validating can still parse it. With no edit pending the box is refreshed.
        /// </summary>
        private void m_txtScaleWeight_Leave(object sender, EventArgs e)
        {
            if (!m_txtScaleWeight.CanUndo)
            {
                this.UpdateScaleWeightTextBox();
            }
        }

        /// <summary>
        /// With no pending edit there is nothing to apply. Typed text is parsed with the current
        /// culture. Invalid text shows a message but does not cancel validation.
        /// </summary>
        private void m_txtScaleWeight_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!m_txtScaleWeight.CanUndo)
            {
                return;
            }

            if (!double.TryParse(m_txtScaleWeight.Text, out double newWeight))
            {
                this.NotifyInvalidInput(this.GetMessage("MSG_ERROR_INVALID_WEIGHT_ENTERED", m_txtScaleWeight.Text), true);
                return;
            }
            // A typed weight is rounded to the scale's decimals and then drives both bars, exactly
            // like a scale reading. Clearing undo marks the edit as applied.
            newWeight = newWeight.RoundSAPDecimal(ScaleDecimals);

            m_txtScaleWeight.ClearUndo();
            m_lastWeightTs = DateTime.Now;
            m_weighingScaleBar.BarPos = newWeight;
            m_zoomedScaleBar.BarPos = newWeight;
            this.UpdateScaleWeightTextBox();
        }

        /// <summary>
        /// Shared refresh for both display modes. Out of focus, the box shows the bar weight with
        /// unit on a window background. While editing, it shows the bare number, yellow when an
        /// edit is pending and light green otherwise, fully selected so typing replaces it.
        /// </summary>
        private void UpdateScaleWeightTextBox()
        {
            m_txtScaleWeight.ForeColor = Color.Black;

            if (this.ActiveControl != m_txtScaleWeight.EditorControl)
            {
                m_txtScaleWeight.BackColor = SystemColors.Window;
                m_txtScaleWeight.Text = FormattingHelper.FormatQuantity(m_weighingScaleBar.BarPos, ScaleDecimals, this.Uom, "---");
            }
            else
            {
                m_txtScaleWeight.BackColor = (m_txtScaleWeight.CanUndo ? Color.Yellow : Color.LightGreen);
                m_txtScaleWeight.Text = FormattingHelper.FormatQuantity(m_weighingScaleBar.BarPos, ScaleDecimals, null, 0);
                m_txtScaleWeight.SelectAll();
            }
        }

        private void m_txtScaleWeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter applies a pending edit only if validation passes. Escape undoes the typing and
            // returns to the current bar weight.
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (m_txtScaleWeight.CanUndo && this.Validate())
                {
                    m_txtScaleWeight.ClearUndo();
                    this.UpdateScaleWeightTextBox();
                }
            }
            else if (e.KeyChar == (char)Keys.Escape)
            {
                if (m_txtScaleWeight.CanUndo)
                {
                    m_txtScaleWeight.Undo();
                    m_txtScaleWeight.ClearUndo();
                    this.UpdateScaleWeightTextBox();
                }
            }
        }

        /// <summary>
        /// The first keystroke of an edit turns the box from light green to yellow.
        /// </summary>
        private void m_txtScaleWeight_TextChanged(object sender, EventArgs e)
        {
            if (m_txtScaleWeight.CanUndo && m_txtScaleWeight.BackColor == Color.LightGreen)
            {
                m_txtScaleWeight.BackColor = Color.Yellow;
            }
        }

        private void m_btnPartial_Click(object sender, EventArgs e)
        {
            // Rounded to the unit's decimals, as the quantities are.
            double netWeight = m_weighingScaleBar.BarPos.RoundSAPDecimal(m_nrOfDecimals);
            // Without a target there are no tolerance limits to check.
            if (m_weighingScaleBar.BarTargets.Count == 0)
            {
                this.ExecuteWeighing(netWeight, true);
                return;
            }
            // The difference is rounded too, so floating-point residue cannot flip the sign. With
            // a lower tolerance of 9.5, a weight of 9.5 gives 0 and is refused, while 9.4 is sent
            // as partial.
            double toleranceDiff = (netWeight - m_weighingScaleBar.BarTargets[0].LowerTolerance).RoundSAPDecimal(m_nrOfDecimals);

            if (toleranceDiff >= 0)
            {
                this.NotifyInvalidInput(this.GetMessage("MSG_ERROR_USE_COMPLETE_WEIGHING"), false);
                return;
            }

            this.ExecuteWeighing(netWeight, true);
        }

        private void m_btnComplete_Click(object sender, EventArgs e)
        {
            // Below the lower tolerance the operator must confirm an incomplete weighing. Above
            // the upper tolerance it is refused. With 9.5/10.5, 9.0 asks, 10.2 proceeds and 10.6
            // is refused.
            double netWeight = m_weighingScaleBar.BarPos.RoundSAPDecimal(m_nrOfDecimals);
            if (m_weighingScaleBar.BarTargets.Count == 0)
            {
                this.ExecuteWeighing(netWeight, false);
                return;
            }
            double tolDiff = (netWeight - m_weighingScaleBar.BarTargets[0].LowerTolerance).RoundSAPDecimal(m_nrOfDecimals);

            if (tolDiff < 0)
            {
                if (this.AskYesNoQuestion(this.GetMessage("MSG_WEIGHING_ASK_CONFIRM_INCOMPLETE")) != DialogResult.Yes)
                {
                    return;
                }
            }
            else
            {
                tolDiff = (netWeight - m_weighingScaleBar.BarTargets[0].UpperTolerance).RoundSAPDecimal(m_nrOfDecimals);
                if (tolDiff > 0)
                {
                    this.NotifyInvalidInput(this.GetMessage("MSG_ERROR_WEIGHING_ABOVE_TOLERANCE_NOT_ALLOWED"), false);
                    return;
                }
            }

            this.ExecuteWeighing(netWeight, false);
        }

        private void ExecuteWeighing(double weight, bool partial)
        {
            bool needsInventoryDocumentCreation = false;
            // Weight beyond QtyAvailable is missing stock. Up to 0.5 it is flagged for an
            // inventory document without asking. Above that the operator must agree. With 10
            // available, 10.3 is flagged silently, while 10.8 asks first.
            double missingStockQty = (weight - this.QtyAvailable).RoundSAPDecimal(m_nrOfDecimals);
            if (missingStockQty > 0)
            {
                if ((missingStockQty > 0.5) && (this.AskYesNoQuestion(this.GetMessage("MSG_WEIGHING_ASK_CREATE_MISSING_STOCK")) != DialogResult.Yes))
                {
                    return;
                }

                needsInventoryDocumentCreation = true;
            }

            int? internalKey = null;
            // The target unit is the first selected grid row's InternalKey. It is null when no row
            // is selected.
            if (m_dgTargetLuid.DataGridView.SelectedRows.Count > 0)
            {
                internalKey = (m_dgTargetLuid.DataGridView.SelectedRows[0].DataBoundItem as DataRowView).Row["InternalKey"].ObjectToIntOrNull();
            }

            base.PrepareToSendReply();
            this.ReplyChannel.WeighingDone(weight, partial, needsInventoryDocumentCreation, internalKey);

        }

        /// <summary>
        /// With a scale client, a tare command goes to the device and the new weight arrives as a
        /// later event. Without one, the displayed weight is just reset to zero.
        /// </summary>
        private void m_btnTare_Click(object sender, EventArgs e)
        {
            if (m_scaleClient != null && m_scaleClient.Client != null)
            {
                IDataBlock dataReqInf = m_scaleClient.Client.DataParser.GetNewDataBlock("dev");
                dataReqInf.SetAttribute("name", m_scaleClient.ScaleDeviceName);
                dataReqInf.SetAttribute("cmd", "tare");
                m_scaleClient.Client.ProcessCommand(dataReqInf);
            }
            else
            {
                m_weighingScaleBar.BarPos = 0;
                m_zoomedScaleBar.BarPos = 0;
                this.UpdateScaleWeightTextBox();
            }
        }

        /// <summary>
        /// Sends a zero command to the device when it has a client. Otherwise the displayed weight
        /// is reset locally, as Tare does.
        /// </summary>
        private void m_btnZero_Click(object sender, EventArgs e)
        {
            if (m_scaleClient.Client != null)
            {
                IDataBlock dataReqInf = m_scaleClient.Client.DataParser.GetNewDataBlock("dev");
                dataReqInf.SetAttribute("name", m_scaleClient.ScaleDeviceName);
                dataReqInf.SetAttribute("cmd", "zero");
                m_scaleClient.Client.ProcessCommand(dataReqInf);
            }
            else
            {
                m_weighingScaleBar.BarPos = 0;
                m_zoomedScaleBar.BarPos = 0;
                this.UpdateScaleWeightTextBox();
            }
        }


    }
}
