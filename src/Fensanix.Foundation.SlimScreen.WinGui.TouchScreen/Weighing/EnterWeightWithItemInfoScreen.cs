/*
 * Lets a touch-screen user capture an item's weight, either read live from a scale or typed in,
 * while item details are shown below. OnLoad copies the item properties into the visualizer and
 * hides the tare, zero and switch-scale controls that don't apply. It then opens a ScaleClient
 * and, if a hardware environment is found, subscribes to weight events and starts a 100 ms timer
 * that pumps that environment. Readings and typed input both end up in m_weight, which Forward
 * sends through ReplyChannel after PrepareToSendReply. The scale connection is closed when the
 * window handle is destroyed.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.HWInterfacing.Tools;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Weighing;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Weighing
{
    public partial class EnterWeightWithItemInfoScreen : BaseScreen, IEnterWeightWithItemInfoScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Seconds without a weight reading before tmrAnimation_Tick starts blinking the weight
        /// text.
        /// </summary>
        private const double SCALE_LOST_TIMEOUT = 3;

        public string BatchNumber { get; set; }
        public DateTime? BestBeforeDate { get; set; }
        public string DocumentNumber { get; set; }
        public string ItemDescription { get; set; }
        public int? UomDecimals { get; set; }
        public double? StillToReceiveQuantity { get; set; }
        public string MessageKeyStillQuantity { get; set; }
        public string Uom { get; set; }
        public int? ScaleUomDecimals { get; set; }
        public string ScaleUom { get; set; }

        public string TareCommand { get; set; }
        public string ZeroCommand { get; set; }
        public string WeighCommand { get; set; }
        public string WeighResultFormat { get; set; }
        public string ScaleProviderType { get; set; }
        public int ScaleDecimals { get; set; }
        public double ScaleMaxWeight { private get; set; }
        public string ScaleSettings { get; set; }
        public int NumberOfScales { get; set; }
        public string CurrentScaleCode { get; set; }

        public IEnterWeightWithItemInfoScreenReply ReplyChannel { get; set; }

        public EnterWeightWithItemInfoScreen()
        {
            InitializeComponent();
            // Forward and Back are handled by the overrides below.
            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Each load starts from zero until a reading or typed value replaces it.
            m_weight = 0;
            m_btnTare.Visible = !string.IsNullOrEmpty(TareCommand);
            m_btnZero.Visible = !string.IsNullOrEmpty(ZeroCommand);
            // Hiding a button leaves its 50% column empty, so the column is collapsed to an
            // absolute width of 0. The remaining percent column then takes the whole panel width.
            if (!m_btnTare.Visible)
            {
                scaleCommandsLayoutPanel.ColumnStyles[1].SizeType = SizeType.Absolute;
                scaleCommandsLayoutPanel.ColumnStyles[1].Width = 0;
            }
            if (!m_btnZero.Visible)
            {
                scaleCommandsLayoutPanel.ColumnStyles[0].SizeType = SizeType.Absolute;
                scaleCommandsLayoutPanel.ColumnStyles[0].Width = 0;
            }
            // Switching only makes sense with two or more scales.
            if (NumberOfScales < 2)
            {
                m_btnSwitchScale.Visible = false;
            }
            m_itemInfoVisualizer.MessageQuantity = GetMessage(MessageKeyStillQuantity);
            m_itemInfoVisualizer.DocNum = DocumentNumber;
            // With no remaining quantity, -1 is passed to the visualizer in place of a value.
            if (StillToReceiveQuantity != null)
            {
                m_itemInfoVisualizer.MessageQuantity = GetMessage(MessageKeyStillQuantity);
                m_itemInfoVisualizer.Quantity = StillToReceiveQuantity.Value;
            }
            else 
            {
                m_itemInfoVisualizer.Quantity = -1;                
            }
            m_itemInfoVisualizer.ItemDescription = ItemDescription;
            m_itemInfoVisualizer.ItemUOM = Uom;
            m_itemInfoVisualizer.BatchNumber = BatchNumber;
            m_itemInfoVisualizer.BestBeforeDate = BestBeforeDate;
            m_itemInfoVisualizer.SSCC = null;

            UpdateScaleWeightTextBox();

            lblCurrentScale.Text = CurrentScaleCode;

            m_itemInfoVisualizer.Focus();

            m_scaleClient = new ScaleClient();
            m_scaleClient.ScaleLastCommTime = DateTime.Now.AddSeconds(-2); // to require immediate ping to establish connection  

            #region HW Environment
            
            // The four command strings go to Open as a dictionary, next to the raw ScaleSettings
            // string.
            var scaleSettings = new Fensanix.Foundation.Collections.TordeniaDictionary<string, string>(); 
            scaleSettings.Add("ZeroCommand",ZeroCommand);
            scaleSettings.Add("TareCommand", TareCommand);
            scaleSettings.Add("WeighCommand", WeighCommand);
            scaleSettings.Add("WeighResultFormat", WeighResultFormat);

            m_scaleClient.Open(ScaleProviderType, ScaleSettings, scaleSettings, null);

            // Without an environment, no weight events arrive and m_hwTimer stays null. The weight
            // can then only be typed, or reset by the tare and zero fallbacks.
            if (m_scaleClient.Environment != null)
            {
                s_log.InfoFormat("HW Environment found");

                m_scaleClient.OnWeightReceived += ScaleClient_OnWeightReceived;

                m_scaleClient.Enable(true);
                m_hwTimer = new Timer();
                m_hwTimer.Interval = 100;
                m_hwTimer.Tick += m_hwTimer_Tick;
                m_hwTimer.Start();
            }
            #endregion
        }

        private void ScaleClient_OnWeightReceived(object sender, ScaleClient.ScaleClientEventArgs e)
        {
            // While the user is typing, overrideValue is true and live readings are dropped, so
            // they don't overwrite the typed text.
            if (!overrideValue)
            {
                // forward to ui thread
                this.BeginInvoke(new UpdateScaleWeightDelegate((double netWeight) =>
                    {
                        m_weight = netWeight;
                        UpdateScaleWeightTextBox();
                    }), new object[] { e.Weight });
            }
        }

        private delegate void UpdateScaleWeightDelegate(double netWeight);

        protected override void Forward()
        {
            // The base-class validation runs first; if it fails, nothing is sent.
            if (!ForwardValidation())
            {
                return;
            }
            RunButtonReqestWithValidation(() =>
            {
                PrepareToSendReply();
                ReplyChannel.WeightEntered(m_weight);
            });
        }

        protected override void Back()
        {
            RunButtonReqestWithValidation(() =>
            {
                PrepareToSendReply();
                ReplyChannel.BackRequested();
            });
        }

        private void RunButtonReqestWithValidation(Action requestMethod)
        {
            double result;
            // The shown text may carry a unit after a space, so only its first token is compared;
            // if it still equals m_weight, or is m_weight as shown (rounded to ScaleUomDecimals,
            // with or without the unit), the live or already accepted value is sent unchanged.
            // Otherwise the whole text is treated as a typed weight and must parse without a unit.
            if ((double.TryParse(m_txtScaleWeight.Text.Split(new char[]{' '})[0], out result) && result == m_weight)
                || m_txtScaleWeight.Text == m_weight.FormatQuantity(ScaleUomDecimals, ScaleUom, "---")
                || m_txtScaleWeight.Text == m_weight.FormatQuantity(ScaleUomDecimals, null, 0))
            {
                requestMethod();
                return;
            }
            else if (!double.TryParse(m_txtScaleWeight.Text, out result))
            {
                // Text that doesn't parse is reported, the box is reset to the current m_weight,
                // and the request is not run.
                NotifyInvalidInput(GetMessage("MSG_ERROR_INVALID_WEIGHT_ENTERED", m_txtScaleWeight.Text), true);
                UpdateScaleWeightTextBox();
                return;
            }
            // Typed values are rounded to ScaleUomDecimals places, or to 0 places when that is
            // unset, before they replace m_weight.
            result = FormattingHelper.RoundSAPDecimal(result, ScaleUomDecimals.HasValue ? ScaleUomDecimals.Value : 0);
            m_weight = result;
            requestMethod();

        }

        /// <summary>
        /// The timer is enabled in InitializeComponent, so this also runs before OnLoad creates
        /// m_scaleClient. Each 500 ms tick swaps the text colour between red and the background
        /// colour, making stale weights blink. UpdateScaleWeightTextBox sets the colour back to
        /// black.
        /// </summary>
        private void tmrAnimation_Tick(object sender, EventArgs e)
        {
            if (m_scaleClient == null || (DateTime.Now - m_scaleClient.ScaleLastWeightTime).TotalSeconds >= SCALE_LOST_TIMEOUT)
            {
                m_txtScaleWeight.ForeColor = (m_txtScaleWeight.ForeColor == System.Drawing.Color.Red ? m_txtScaleWeight.BackColor : System.Drawing.Color.Red);
            }
        }

        private void m_txtScaleWeight_Enter(object sender, EventArgs e)
        {
            // On focus the box switches to the editable, unit-free format.
            UpdateScaleWeightTextBox();

        }

        private void m_txtScaleWeight_Leave(object sender, EventArgs e)
        {
            // CanUndo serves as the "user has edited" flag here. Unedited text is put back into
            // display format with its unit when focus leaves.
            if (!m_txtScaleWeight.CanUndo)
            {
                UpdateScaleWeightTextBox();
            }
        }

        private void m_txtScaleWeight_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only edited text is parsed. Invalid input is reported and reverted instead of
            // cancelling the focus change.
            if (m_txtScaleWeight.CanUndo)
            {
                double result;
                if (!double.TryParse(m_txtScaleWeight.Text, out result))
                {
                    NotifyInvalidInput(GetMessage("MSG_ERROR_INVALID_WEIGHT_ENTERED", m_txtScaleWeight.Text), true);
                    UpdateScaleWeightTextBox();
                    return;
                }
                result = FormattingHelper.RoundSAPDecimal(result, ScaleUomDecimals.HasValue ? ScaleUomDecimals.Value : 0);
                m_weight = result;
                // Clearing the undo buffer marks the value as accepted, so Leave, Enter-key and
                // Validating handling treat the text as unedited afterwards.
                m_txtScaleWeight.ClearUndo();
		        m_scaleClient.ScaleLastWeightTime = DateTime.Now; //to prevent blinking when user enters weight
                UpdateScaleWeightTextBox();
            }
        }

        /// <summary>
        /// Two formats are used. When the box is not focused, it shows the weight with ScaleUom and
        /// "---" as the last FormatQuantity argument, on a window background. When focused, it
        /// shows the bare number, all selected so the next keystroke replaces it. Yellow means
        /// edited; light green means unedited.
        /// </summary>
        private void UpdateScaleWeightTextBox()
        {
// ReSharper disable once PossibleNullReferenceException
            m_txtScaleWeight.ForeColor = System.Drawing.Color.Black;
            // The check compares against the wrapper's EditorControl, not the wrapper itself.
            if (ActiveControl != m_txtScaleWeight.EditorControl)
            {
                m_txtScaleWeight.BackColor = System.Drawing.SystemColors.Window;
                m_txtScaleWeight.Text = m_weight.FormatQuantity(ScaleUomDecimals, ScaleUom, "---");
            }
            else
            {
                m_txtScaleWeight.BackColor = m_txtScaleWeight.CanUndo ? System.Drawing.Color.Yellow : System.Drawing.Color.LightGreen;
                m_txtScaleWeight.Text = m_weight.FormatQuantity(ScaleUomDecimals, null, 0);
                m_txtScaleWeight.SelectAll();
            }
        }

        private void m_txtScaleWeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Pressing Enter runs the form's validation, which raises the Validating handler
                // above to commit the typed value.
                if (m_txtScaleWeight.CanUndo  && Validate())
                {
                    m_txtScaleWeight.ClearUndo();
                    UpdateScaleWeightTextBox();
                }
            }
            else if (e.KeyChar == '\x1b') // ESC
            {
                // Escape restores the text from before the edit and lets live readings resume.
                overrideValue = false;
                if (m_txtScaleWeight.CanUndo)
                {
                    m_txtScaleWeight.Undo();
                    m_txtScaleWeight.ClearUndo();
                    UpdateScaleWeightTextBox();
                }
            }
            else if ((m_txtScaleWeight.Text.Length <= 1 && e.KeyChar == (char)Keys.Back))
            {
                overrideValue = false;
            }
            else
            {
                overrideValue = true;
            }
        }

        private void m_txtScaleWeight_TextChanged(object sender, EventArgs e)
        {
            // The first change after focusing turns the green background yellow to flag an edit.
            if (m_txtScaleWeight.CanUndo && m_txtScaleWeight.BackColor == System.Drawing.Color.LightGreen)
            {
                m_txtScaleWeight.BackColor = System.Drawing.Color.Yellow;
            }
            var scaletext = m_txtScaleWeight.Text;
            if (scaletext.Length == 0)
            {
                // Clearing the box hands control back to the scale.
                overrideValue = false;
            }
        }
        
        #region HW clients support

        /// <summary>
        /// The one weight sent by Forward. It is written by scale events, by accepted typed input,
        /// and by the tare and zero fallbacks.
        /// </summary>
        double m_weight;

        ScaleClient m_scaleClient;
        Timer m_hwTimer;
        /// <summary>
        /// A fault that repeats on every tick is logged only once, until its message changes.
        /// </summary>
        string m_hwEnvironment_LastExceptionMessage;
        private bool overrideValue;

        /// <summary>
        /// The timer is stopped first so that no later tick calls Process on a closed environment.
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
        /// Runs every 100 ms while an environment exists. After 3 seconds without a weight reading,
        /// the scale is enabled again.
        /// </summary>
        private void m_hwTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                m_scaleClient.Environment.Process();

                // re-enable the scale if the scale is off.
                if ((DateTime.Now - m_scaleClient.ScaleLastWeightTime).TotalSeconds >= 3)
                {
                    m_scaleClient.Enable(true);
                }
            }
            catch (Exception ex)
            {
                if (ex.Message != m_hwEnvironment_LastExceptionMessage)
                {
                    m_hwEnvironment_LastExceptionMessage = ex.Message;
                    s_log.Error("", ex);
                }
            }
        }

        private void m_btnTare_Click(object sender, EventArgs e)
        {
            // With a connected client, a "dev" data block naming the scale device with cmd "tare"
            // is handed to the client. Without one, the weight is simply reset to zero.
            if (m_scaleClient != null && m_scaleClient.Client != null)
            {
                var receipt = m_scaleClient.Client.DataParser.GetNewDataBlock("dev");
                receipt.SetAttribute("name", m_scaleClient.ScaleDeviceName);
                receipt.SetAttribute("cmd", "tare");
                m_scaleClient.Client.ProcessCommand(receipt);
            }
            else
            {
                m_weight = 0;
                UpdateScaleWeightTextBox();
            }
        }

        private void m_btnZero_Click(object sender, EventArgs e)
        {
            // Same as tare, but with cmd "zero".
            if (m_scaleClient.Client != null)
            {
                var receipt = m_scaleClient.Client.DataParser.GetNewDataBlock("dev");
                receipt.SetAttribute("name", m_scaleClient.ScaleDeviceName);
                receipt.SetAttribute("cmd", "zero");
                m_scaleClient.Client.ProcessCommand(receipt);
            }
            else
            {
                m_weight = 0;
                UpdateScaleWeightTextBox();
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Destroying the handle ends the screen's use of the scale, so the connection and
            // environment are released here.
            CloseScaleConnection();
        }


        #endregion

        private void btnSelectScale_Click(object sender, EventArgs e)
        {
            // Asks the workflow for another scale; the current weight is not part of this reply.
            PrepareToSendReply();
            ReplyChannel.SelectScale();
        }
    }
}
