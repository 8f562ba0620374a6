/*
 * Shows a weight read from a scale on a touch screen, lets the user overwrite it by typing, and
 * passes the final value to ReplyChannel. OnLoad opens a ScaleClient with the configured provider,
 * settings and command strings. When a hardware environment is found, it subscribes to weight
 * events and starts a 100 ms timer that pumps that environment. m_weight is the one value shared
 * by scale events, the text box handlers, the tare/zero fallbacks and Forward/Back, and
 * UpdateScaleWeightTextBox redraws it. Typing sets overrideValue, which makes incoming scale
 * readings be dropped, and destroying the handle shuts the scale connection down.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Fensanix.Foundation.HWInterfacing.Tools;
using Fensanix.Foundation.WinGui.TouchScreen;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Weighing;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Weighing
{
    public class EnterWeightWithInfoScreen : BaseScreen, IEnterWeightWithInfoScreen, IBaseScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Used by both the blink check in tmrAnimation_Tick and the re-enable check in
        /// m_hwTimer_Tick.
        /// </summary>
        private const double SCALE_LOST_TIMEOUT = 3.0; //*seconds
        public string Label1 { get; set; }
        public string Info1 { get; set; }
        public string Label2 { get; set; }
        public string Info2 { get; set; }
        public string Label3 { get; set; }
        public string Info3 { get; set; }

        /// <summary>
        /// Decimals used when formatting m_weight and when rounding typed input; when null, typed
        /// input is rounded to 0 decimals.
        /// </summary>
        public int? ScaleUomDecimals { get; set; }

        public string ScaleUom { get; set; }

        private ScaleClient m_scaleClient;
        private System.Windows.Forms.Timer m_hwTimer;
        /// <summary>
        /// Last logged exception message, so an error that repeats on every 100 ms tick is logged
        /// only once.
        /// </summary>
        private string m_hwEnvironment_LastExceptionMessage;

        //the user could overridr the weight value
        private bool overrideValue = false;
        /// <summary>
        /// Current weight, written by scale events, accepted typed input and the tare/zero
        /// fallbacks, and read by Forward.
        /// </summary>
        private double m_weight;
        System.ComponentModel.IContainer components;

        [ControlCustomization("btnTare")]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnTare;
        [ControlCustomization("btnZero")]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnZero;
        [ControlCustomization("txtScaleWeight")]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBox m_txtScaleWeight;
        private Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard numericKeyboard1;
        private InfoVisualizer m_infoVisualizer;
        [ControlCustomization("btnSWitchScale")]
        private Fensanix.Foundation.WinGui.TouchScreen.Button btnSitchScaleScale;
        /// <summary>
        /// Created enabled with a 500 ms interval in InitializeComponent, so the blink check runs
        /// from construction on.
        /// </summary>
        private System.Windows.Forms.Timer tmrAnimation;
        [ControlCustomization("lblScaleCode")]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel lblScaleCode;
        [ControlCustomization("lblCurrentScale")]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel lblCurrentScale;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private TableLayoutPanel scaleCommandsLayoutPanel;


        public string TareCommand { get; set; }
        public string ZeroCommand { get; set; }
        public string WeighCommand { get; set; }
        public string WeighResultFormat { get; set; }  

        /// <summary>
        /// Scale settings for the device initialization
        /// The line should start with a command and either params parsed/none (OPTIONAL)
        /// </summary> 
        public string ScaleProviderType { get; set; }

        public int ScaleDecimals { get; set; }

        public double ScaleMaxWeight { private get; set; }

        public string ScaleSettings { get; set; }

        public int NumberOfScales { get; set; }

        public string CurrentScaleCode { get; set; }
        public IEnterWeightWithInfoScreenReply ReplyChannel { get; set; }

        public EnterWeightWithInfoScreen()
        {
            InitializeComponent();
            // Only Back and Forward are enabled; both route through RunButtonReqestWithValidation.
            EnableToolBarButtons(ToolBarButtons.Back
                             | ToolBarButtons.Forward);
          
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);


            // Each load starts from zero until a reading arrives or the user types.
            m_weight = 0;

            m_btnTare.Visible = !string.IsNullOrEmpty(TareCommand);
            m_btnZero.Visible = !string.IsNullOrEmpty(ZeroCommand);

            // Tare sits in column 1 and Zero in column 0 (see InitializeComponent); setting a
            // hidden button's column to absolute width 0 lets the remaining 50% column take the
            // whole row.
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


            // Labels are resolved through GetMessage, while the Info values are shown exactly as
            // supplied.
            m_infoVisualizer.Label1 = GetMessage(Label1);
            m_infoVisualizer.Label2 = GetMessage(Label2);
            m_infoVisualizer.Label3 = GetMessage(Label3);
            m_infoVisualizer.Info1 = Info1;
            m_infoVisualizer.Info2 = Info2;
            m_infoVisualizer.Info3 = Info3;
            UpdateScaleWeightTextBox();

            lblCurrentScale.Text = CurrentScaleCode;

            m_infoVisualizer.Focus();

            m_scaleClient = new ScaleClient();
            m_scaleClient.ScaleLastCommTime = DateTime.Now.AddSeconds(-2);

            // All four command strings are passed by name even when null or empty; only Tare and
            // Zero visibility depends on them here.
            TordeniaDictionary<string, string> optionalParams = new TordeniaDictionary<string, string>();

            optionalParams.Add("ZeroCommand", ZeroCommand);
            optionalParams.Add("TareCommand", TareCommand);
            optionalParams.Add("WeighCommand", WeighCommand);
            optionalParams.Add("WeighResultFormat", WeighResultFormat);



            m_scaleClient.Open(ScaleProviderType, ScaleSettings, optionalParams, null);

            // Without an environment there is no event subscription and no polling timer, so the
            // weight changes only by typing or the tare/zero fallbacks.
            if (m_scaleClient.Environment != null)
            {
                s_log.Info($"HW Environment found");
                m_scaleClient.OnWeightReceived += ScaleClient_OnWeightReceived;
                m_scaleClient.Enable(true);

                m_hwTimer = new System.Windows.Forms.Timer();
                // Each 100 ms tick calls Environment.Process, which is where readings are pumped.
                m_hwTimer.Interval = 100;
                m_hwTimer.Tick += m_hwTimer_Tick;
                m_hwTimer.Start();
            }
        }

        private void ScaleClient_OnWeightReceived(object sender, ScaleClient.ScaleClientEventArgs e)
        {
            // While the user is overriding, readings are dropped here before they reach the UI
            // thread, so they cannot replace the typed text.
            if (!overrideValue)
            {
                // BeginInvoke posts the update to the form's thread, so m_weight and the text box
                // are changed there and not on the caller's thread.
                BeginInvoke(new UpdateScaleWeightDelegate((double netWeight) =>
                    {
                        m_weight = netWeight;
                        UpdateScaleWeightTextBox();
                    }),
                    e.Weight
                );
            }
        }

        protected override void Forward()
        {
            // If the base validation fails, no reply is sent and the weight is left as is.
            if (!ForwardValidation())
            {
                return;
            }

            // The reply is sent only after the text box content has been accepted as m_weight.
            RunButtonReqestWithValidation(()=>
                {
                    PrepareToSendReply();
                    ReplyChannel.WeightEntered(m_weight);
                });              
        }

        protected override void Back()
        {
            RunButtonReqestWithValidation(()=>
                {
                    PrepareToSendReply();
                    ReplyChannel.BackRequested();
                });       
        }

        /// <summary>
        /// Decides whether the text box still shows m_weight; if not, it takes the typed text as
        /// the new weight before running the request. The three checks cover the first
        /// space-separated token (e.g. "7.5 kg" gives 7.5), the unfocused display format and the
        /// focused editing format.
        /// </summary>
        private void RunButtonReqestWithValidation(Action requestMethod)
        {
            double outWeight;
            bool isEqual = (double.TryParse(m_txtScaleWeight.Text.Split(' ')[0], out outWeight) && outWeight == m_weight)
                           || m_txtScaleWeight.Text == FormattingHelper.FormatQuantity(m_weight, ScaleUomDecimals, ScaleUom, "---")
                           || m_txtScaleWeight.Text == FormattingHelper.FormatQuantity(m_weight, ScaleUomDecimals, null, 0);


            if(isEqual)
            {
                requestMethod.Invoke();
                return;
            }

            // The whole text is parsed here, so text with a unit suffix that failed every check
            // above is rejected, the display is restored and the request is not run.
            if (!double.TryParse(m_txtScaleWeight.Text, out outWeight))
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_INVALID_WEIGHT_ENTERED", m_txtScaleWeight.Text), true);
                UpdateScaleWeightTextBox();
                return;
            }

            // Rounded to ScaleUomDecimals, or to 0 decimals when that is null, so the reply
            // carries the same precision as Validating would store.
            m_weight = FormattingHelper.RoundSAPDecimal(outWeight, ScaleUomDecimals.HasValue ? ScaleUomDecimals.Value : 0);

            requestMethod.Invoke();
        }

        private void tmrAnimation_Tick(object sender, EventArgs e)
        {
            // When there is no client, or no weight for 3 s or more (e.g. last reading 4 s ago),
            // the text flips between red and its background color every 500 ms.
            // UpdateScaleWeightTextBox resets it to black.
            if (m_scaleClient == null || (DateTime.Now - m_scaleClient.ScaleLastWeightTime).TotalSeconds >= SCALE_LOST_TIMEOUT)
            {
                m_txtScaleWeight.ForeColor = m_txtScaleWeight.ForeColor == Color.Red ? m_txtScaleWeight.BackColor : Color.Red;
            }
        }

        private void m_txtScaleWeight_Enter(object sender, EventArgs e)
        {
            UpdateScaleWeightTextBox();
        }

        private void m_txtScaleWeight_Leave(object sender, EventArgs e)
        {
            // With no pending edit the text is reformatted to the unfocused display; a pending
            // edit is left for Validating to accept or reject.
            if (!m_txtScaleWeight.CanUndo)
            {
                UpdateScaleWeightTextBox();
            }
        }

        private void m_txtScaleWeight_Validating(object sender, CancelEventArgs e)
        {
            // Do nothing if the data was not changed.
            if (!m_txtScaleWeight.CanUndo)
            {
                return;
            }

            double outWeight;

            if (!double.TryParse(m_txtScaleWeight.Text, out outWeight))
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_INVALID_WEIGHT_ENTERED", m_txtScaleWeight.Text), true); 
                UpdateScaleWeightTextBox();
                return;
            }

            // Same rounding rule as RunButtonReqestWithValidation.
            outWeight = FormattingHelper.RoundSAPDecimal(outWeight, ScaleUomDecimals.HasValue ? ScaleUomDecimals.Value : 0);

            m_weight = outWeight;

            // Clearing undo marks the edit as committed, so later Enter/Leave/Validating calls
            // treat the text as unchanged and the box shows green, not yellow.
            m_txtScaleWeight.ClearUndo();

            // Change the time when user changes the data to prevent change of the color to red
            m_scaleClient.ScaleLastWeightTime = DateTime.Now;

            UpdateScaleWeightTextBox();
        }

        /// <summary>
        /// Renders m_weight in one of two forms. When another control is active, it shows the unit
        /// with "---" as the last FormatQuantity argument. While editing, it shows the bare number,
        /// yellow if an edit is pending or green otherwise, and selects it all so the next keypress
        /// replaces it.
        /// </summary>
        private void UpdateScaleWeightTextBox()
        {
            m_txtScaleWeight.ForeColor = System.Drawing.Color.Black;

            // Focus is compared against the inner EditorControl, not the TextBox wrapper itself.
            if (ActiveControl != m_txtScaleWeight.EditorControl)
            {
                // If the control does not have focus and does not represent editable data, 
                // the background color of the field is "transparent", no true transparency required.
                // It means it uses the back colour of its parent.
                m_txtScaleWeight.BackColor = SystemColors.Window;
                m_txtScaleWeight.Text = FormattingHelper.FormatQuantity(m_weight, ScaleUomDecimals, ScaleUom, "---");
                return;
            }

            m_txtScaleWeight.BackColor = (m_txtScaleWeight.CanUndo)
                                            ? Color.Yellow
                                            : Color.LightGreen;

            m_txtScaleWeight.Text = FormattingHelper.FormatQuantity(m_weight, ScaleUomDecimals, null, 0);

            m_txtScaleWeight.SelectAll();
        }

        private void m_txtScaleWeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            // User pressed Enter.
            if (e.KeyChar == '\r')
            {
                // Validate() raises the Validating handler; the edit is committed only when there
                // is one pending and validation succeeds.
                if (m_txtScaleWeight.CanUndo && Validate())
                {
                    m_txtScaleWeight.ClearUndo();
                    UpdateScaleWeightTextBox();
                }
            }

            // User pressed Escape
            else if (e.KeyChar == '\x1B')
            {
                // Escape always resumes scale readings, and rolls back a pending edit to the text
                // before it.
                overrideValue = false;

                if (m_txtScaleWeight.CanUndo)
                {
                    m_txtScaleWeight.Undo();
                    m_txtScaleWeight.ClearUndo();
                    UpdateScaleWeightTextBox();
                }
            }

       
            else
            {
                // A backspace on a text of at most one character (e.g. "5") empties the box, so
                // scale readings are allowed again; any other key starts an override.
                if (m_txtScaleWeight.Text.Length <= 1 && e.KeyChar == '\b')
                {
                    overrideValue = false;
                    return;
                }
                overrideValue = true;
            }
        }

        /// <summary>
        /// Is called when the data of the textbox has been changed. 
        /// -> User has pressed a key which inserted some character of invalidated something
        /// </summary>
        private void m_txtScaleWeight_TextChanged(object sender, EventArgs e)
        {
            // The first change to an unmodified (green) edit turns the box yellow to show an
            // uncommitted value.
            if (m_txtScaleWeight.CanUndo && m_txtScaleWeight.BackColor == System.Drawing.Color.LightGreen)
            {
                m_txtScaleWeight.BackColor = System.Drawing.Color.Yellow;
            }
            // An empty box ends the override so the next scale reading fills it.
            if (m_txtScaleWeight.Text.Length == 0)
            {
                overrideValue = false;
            }
        }

        /// <summary>
        /// The timer is stopped first so that Process is not called on an environment that is being
        /// closed, then the client is disabled, closed and its environment terminated.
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
                    m_scaleClient.Environment.Terminate(true);
            }
        }

        private void m_hwTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // After pumping, Enable(true) is re-sent on every tick until a weight has arrived
                // within the last 3 s.
                m_scaleClient.Environment.Process();

                // the weight is not received, lets refresh the weight
                if ((DateTime.Now - m_scaleClient.ScaleLastWeightTime).TotalSeconds >= SCALE_LOST_TIMEOUT)
                {
                    m_scaleClient.Enable(true);
                }
            }
            catch (Exception ex)
            {
                // The same message repeated on every tick is logged once; a different message is
                // logged and becomes the new one to compare against.
                if (ex.Message != m_hwEnvironment_LastExceptionMessage)
                {
                    // the m_hwEnvironment_LastExceptionMessage is removed soon, but the log should contain the message 
                    m_hwEnvironment_LastExceptionMessage = ex.Message;
                    s_log.Error("", ex);
                }
            }
        }

        private void m_btnTare_Click(object sender, EventArgs e)
        {
            // Builds a "dev" data block naming the scale device with cmd "tare"; the new reading
            // comes back through the weight event. Without a client, tare just resets the local
            // weight to 0.
            if (m_scaleClient != null && m_scaleClient.Client != null)
            {
                var tareCommand = m_scaleClient.Client.DataParser.GetNewDataBlock("dev");

                tareCommand.SetAttribute("name", m_scaleClient.ScaleDeviceName);
                tareCommand.SetAttribute("cmd", "tare");

                   m_scaleClient.Client.ProcessCommand(tareCommand);
              }
            else
            {
                m_weight = 0;
                UpdateScaleWeightTextBox();
            }
        }

        /// <summary>
        /// Same as tare but with cmd "zero"; the local fallback likewise sets the weight to 0.
        /// </summary>
        private void m_btnZero_Click(object sender, EventArgs e)
        {
            if (m_scaleClient.Client != null)
            {
                var zeroCommand = m_scaleClient.Client.DataParser.GetNewDataBlock("dev");

                zeroCommand.SetAttribute("name", m_scaleClient.ScaleDeviceName);
                zeroCommand.SetAttribute("cmd", "zero");

                m_scaleClient.Client.ProcessCommand(zeroCommand);
            }
            else
            {
                m_weight = 0;
                UpdateScaleWeightTextBox();  
            }
        }

        /// <summary>
        /// Tied to handle destruction so the scale connection is shut down when the form's window
        /// goes away.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            CloseScaleConnection();
        }

        /// <summary>
        /// Asks the workflow for another scale without the text-box check that Forward and Back
        /// run.
        /// </summary>
        private void btnSelectScale_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            ReplyChannel.SelectScale();
        }

        /// <summary>
        /// components owns tmrAnimation, so disposing it stops the blink timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring; OnLoad relies on Zero being in column 0 and Tare in
        /// column 1 of scaleCommandsLayoutPanel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_btnTare = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btnZero = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_txtScaleWeight = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
            this.numericKeyboard1 = new Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard();
            this.m_infoVisualizer = new Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.InfoVisualizer();
            this.btnSitchScaleScale = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.tmrAnimation = new System.Windows.Forms.Timer(this.components);
            this.lblScaleCode = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.lblCurrentScale = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.scaleCommandsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.scaleCommandsLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_btnTare
            // 
            this.m_btnTare.AllowResizeOfFont = false;
            this.m_btnTare.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.m_btnTare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnTare.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_btnTare.HideKey = null;
            this.m_btnTare.LocalizationKey = null;
            this.m_btnTare.Location = new System.Drawing.Point(353, 3);
            this.m_btnTare.MinimumFontSize = 8F;
            this.m_btnTare.Name = "m_btnTare";
            this.m_btnTare.Icon = global::Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btnTare.Size = new System.Drawing.Size(190, 53);
            this.m_btnTare.TabIndex = 31;
            this.m_btnTare.Text = "Tare";
            this.m_btnTare.UseVisualStyleBackColor = false;
            this.m_btnTare.Click += new System.EventHandler(this.m_btnTare_Click);
            // 
            // m_btnZero
            // 
            this.m_btnZero.AllowResizeOfFont = false;
            this.m_btnZero.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.m_btnZero.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnZero.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.m_btnZero.HideKey = null;
            this.m_btnZero.LocalizationKey = null;
            this.m_btnZero.Location = new System.Drawing.Point(54, 3);
            this.m_btnZero.MinimumFontSize = 8F;
            this.m_btnZero.Name = "m_btnZero";
            this.m_btnZero.Icon = global::Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btnZero.Size = new System.Drawing.Size(190, 53);
            this.m_btnZero.TabIndex = 32;
            this.m_btnZero.Text = "Zero";
            this.m_btnZero.UseVisualStyleBackColor = false;
            this.m_btnZero.Click += new System.EventHandler(this.m_btnZero_Click);
            // 
            // m_txtScaleWeight
            // 
            this.m_txtScaleWeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtScaleWeight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtScaleWeight.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtScaleWeight.ForeColor = System.Drawing.Color.Black;
            this.m_txtScaleWeight.LocalizationKey = null;
            this.m_txtScaleWeight.Location = new System.Drawing.Point(232, 128);
            this.m_txtScaleWeight.Name = "m_txtScaleWeight";
            this.m_txtScaleWeight.Size = new System.Drawing.Size(598, 40);
            this.m_txtScaleWeight.TabIndex = 33;
            this.m_txtScaleWeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtScaleWeight.UseWaitCursor = true;
            this.m_txtScaleWeight.TextChanged += new System.EventHandler(this.m_txtScaleWeight_TextChanged);
            this.m_txtScaleWeight.Enter += new System.EventHandler(this.m_txtScaleWeight_Enter);
            this.m_txtScaleWeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtScaleWeight_KeyPress);
            this.m_txtScaleWeight.Leave += new System.EventHandler(this.m_txtScaleWeight_Leave);
            this.m_txtScaleWeight.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtScaleWeight_Validating);
            // 
            // numericKeyboard1
            // 
            this.numericKeyboard1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.numericKeyboard1.Location = new System.Drawing.Point(667, 278);
            this.numericKeyboard1.Name = "numericKeyboard1";
            this.numericKeyboard1.Size = new System.Drawing.Size(323, 321);
            this.numericKeyboard1.TabIndex = 34;
            // 
            // m_infoVisualizer
            // 
            this.m_infoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_infoVisualizer.Location = new System.Drawing.Point(0, 605);
            this.m_infoVisualizer.Name = "m_infoVisualizer";
            this.m_infoVisualizer.Size = new System.Drawing.Size(1024, 105);
            this.m_infoVisualizer.TabIndex = 35;
            // 
            // btnSitchScaleScale
            // 
            this.btnSitchScaleScale.AllowResizeOfFont = false;
            this.btnSitchScaleScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSitchScaleScale.Font = new System.Drawing.Font("Verdana", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.btnSitchScaleScale.HideKey = null;
            this.btnSitchScaleScale.LocalizationKey = null;
            this.btnSitchScaleScale.Location = new System.Drawing.Point(304, 3);
            this.btnSitchScaleScale.MinimumFontSize = 8F;
            this.btnSitchScaleScale.Name = "btnSitchScaleScale";
            this.btnSitchScaleScale.Size = new System.Drawing.Size(200, 49);
            this.btnSitchScaleScale.TabIndex = 36;
            this.btnSitchScaleScale.Text = "Switch scale";
            this.btnSitchScaleScale.UseVisualStyleBackColor = false;
            this.btnSitchScaleScale.Click += new System.EventHandler(this.btnSelectScale_Click);
            // 
            // tmrAnimation
            // 
            this.tmrAnimation.Enabled = true;
            this.tmrAnimation.Interval = 500;
            this.tmrAnimation.Tick += new System.EventHandler(this.tmrAnimation_Tick);
            // 
            // lblScaleCode
            // 
            this.lblScaleCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left))); 
            this.lblScaleCode.AutoSize = true;
            this.lblScaleCode.LocalizationKey = null;
            this.lblScaleCode.Location = new System.Drawing.Point(3, 11);
            this.lblScaleCode.Name = "lblScaleCode";
            this.lblScaleCode.Size = new System.Drawing.Size(170, 32);
            this.lblScaleCode.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.lblScaleCode.TabIndex = 37;
            this.lblScaleCode.Text = "Scale code:";
            this.lblScaleCode.UseMnemonic = false;
            // 
            // lblCurrentScale
            // 
            this.lblCurrentScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.lblCurrentScale.AutoSize = true;
            this.lblCurrentScale.LocalizationKey = null;
            this.lblCurrentScale.Location = new System.Drawing.Point(179, 11);
            this.lblCurrentScale.Name = "lblCurrentScale";
            this.lblCurrentScale.Size = new System.Drawing.Size(119, 32);
            this.lblCurrentScale.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.lblCurrentScale.TabIndex = 38;
            this.lblCurrentScale.Text = "Scale01";
            this.lblCurrentScale.UseMnemonic = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this.lblScaleCode);
            this.flowLayoutPanel1.Controls.Add(this.lblCurrentScale);
            this.flowLayoutPanel1.Controls.Add(this.btnSitchScaleScale);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(35, 547);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(599, 52);
            this.flowLayoutPanel1.TabIndex = 39;
            // 
            // scaleCommandsLayoutPanel
            // 
            this.scaleCommandsLayoutPanel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.scaleCommandsLayoutPanel.ColumnCount = 2;
            this.scaleCommandsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.scaleCommandsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.scaleCommandsLayoutPanel.Controls.Add(this.m_btnZero, 0, 0);
            this.scaleCommandsLayoutPanel.Controls.Add(this.m_btnTare, 1, 0);
            this.scaleCommandsLayoutPanel.Location = new System.Drawing.Point(232, 186);
            this.scaleCommandsLayoutPanel.Name = "scaleCommandsLayoutPanel";
            this.scaleCommandsLayoutPanel.RowCount = 1;
            this.scaleCommandsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.scaleCommandsLayoutPanel.Size = new System.Drawing.Size(598, 59);
            this.scaleCommandsLayoutPanel.TabIndex = 40;
            // 
            // EnterWeightWithInfoScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scaleCommandsLayoutPanel);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.m_infoVisualizer);
            this.Controls.Add(this.numericKeyboard1);
            this.Controls.Add(this.m_txtScaleWeight);
            this.Name = "EnterWeightWithInfoScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_txtScaleWeight, 0);
            this.Controls.SetChildIndex(this.numericKeyboard1, 0);
            this.Controls.SetChildIndex(this.m_infoVisualizer, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.scaleCommandsLayoutPanel, 0);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.scaleCommandsLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region IBaseScreen

        /// <summary>
        /// Explicit interface setters forward straight to the base class members of the same name.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel { set { BaseReplyChannel = value; } }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons { set { ListOfQuickAccessButtons = value; } }

        string IBaseScreen.CallingWorkflow { set { CallingWorkflow = value; } }

        /// <summary>
        /// Signature used by ScaleClient_OnWeightReceived to marshal a reading through BeginInvoke.
        /// </summary>
        private delegate void UpdateScaleWeightDelegate(double netWeight);
        #endregion
    }
}
