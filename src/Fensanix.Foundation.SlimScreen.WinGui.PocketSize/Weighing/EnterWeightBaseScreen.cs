using System;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.HWInterfacing.Tools;
using Fensanix.Foundation.HWInterfacing.Data;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Packing;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Customization;
namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Weighing
{
	/// <summary>
	/// Enter weight base screen, used to store entered weight
	/// </summary>
    public class EnterWeightBaseScreen : BaseScreen
    {
		/// <summary>
		/// maximum number of seconds without scale readings, until scale is considered to be disconnected
		/// </summary>
        private const double SCALE_LOST_TIMEOUT = 3.0;
		
		/// <summary>
		/// currently used scale
		/// </summary>
        private ScaleClient m_scaleClient = null;
		
		/// <summary>
		/// timer for checking scale status
		/// </summary>
        private Timer m_hwTimer = null;
		
		/// <summary>
		/// last hw environment exception
		/// </summary>
        private string m_hwEnvironment_LastExceptionMessage = null;
		
		/// <summary>
		/// indicates that user has overriden the value in scaleWeightTextBox control
		/// </summary>
        bool overrideValue = false;
		
		/// <summary>
		/// weight of the package before scanning detail
		/// </summary>
        double m_weight = 0.0;

		/// <summary>
		/// Inits instance of EnterWeightBaseScreen
		/// </summary>
        public EnterWeightBaseScreen()
        {
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);
        }
        #region Properties

		/// <summary>
		/// get measured weight
		/// </summary>
		public double Weight
		{
			// Holds the last received reading or the last committed typed value, the latter
			// rounded to ScaleUomDecimals.
			get { return m_weight; }
		}	

		/// <summary>
		/// Gets or sets the UOM decimals (count of decimal point digits used for rounding the value).
		/// </summary>
		public int? ScaleUomDecimals
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the scale UOM.
		/// </summary>
		public string ScaleUom
		{
			get;
			set;
		}
		/// <summary>
		/// tare command
		/// </summary>
		public string TareCommand
		{
			get;
			set;
		}
		/// <summary>
		/// zero command
		/// </summary>
		public string ZeroCommand
		{
			get;
			set;
		}
		/// <summary>
		/// weighing command
		/// </summary>
		public string WeighCommand
		{
			get;
			set;
		}
		/// <summary>
		/// Response format produced by the weighing command.
		/// </summary>
		public string WeighResultFormat
		{
			get;
			set;
		}
		/// <summary>
		/// type of scale provider
		/// </summary>
		public string ScaleProviderType
		{
			get;
			set;
		}
		/// <summary>
		/// number of digits after the decimal point 
		/// </summary>
		public int ScaleDecimals
		{
			get;
			set;
		}
		/// <summary>
		/// maximum weight limit for scale
		/// </summary>
		public double ScaleMaxWeight { private get; set; }
		/// <summary>
		/// scale settings string
		/// </summary>
		public string ScaleSettings
		{
			get;
			set;
		}

		/// <summary>
		/// current number of scales in pairing group
		/// </summary>
		public int NumberOfScales
		{
			get;
			set;
		}

		/// <summary>
		/// current scale code
		/// </summary>
		public string CurrentScaleCode
		{
			get;
			set;
		}

        #endregion

        #region Base screen 

		/// <summary>
		/// Called when loaded, shows/hides buttons depending on settings, inits scale, etc.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Reset on every load so that Weight does not return a value from an earlier use of
			// the screen.
			m_weight = 0.0;

			//Hack: When components for some reason rewrite this settings to true, we set it back to false at start of this screen
			m_btnTare.Visible = !String.IsNullOrEmpty(TareCommand);
			m_btnZero.Visible = !String.IsNullOrEmpty(ZeroCommand);

			// show buttons for tare and zero commands only if these commands are set (when not in designing mode)
			if (!DesignMode)
			{
				m_btnTare.Visible = !String.IsNullOrEmpty(TareCommand);
				m_btnZero.Visible = !String.IsNullOrEmpty(ZeroCommand);
			}

			// if tare button is not available then the place for it will be larger for the zero button
			if (!m_btnTare.Visible)
			{
				// An absolute zero-width column leaves the remaining percent column the full panel
				// width.
				scaleCommandsLayoutPanel.ColumnStyles[1].SizeType = SizeType.Absolute;
				scaleCommandsLayoutPanel.ColumnStyles[1].Width = 0;
			}
			// if zero button is not available then the place for it will be larger for the tare button
			if (!m_btnZero.Visible)
			{
				scaleCommandsLayoutPanel.ColumnStyles[0].SizeType = SizeType.Absolute;
				scaleCommandsLayoutPanel.ColumnStyles[0].Width = 0;
			}

			// show SwitchScale button only if there are more than one scale
			if(NumberOfScales < 2)
			{
				// Zero scales also hides the button.
				m_btnSwitchScale.Visible = false;
			}

			m_btnSwitchScale.Text	= GetMessage("MSG_BUTTON_SWITCH_SCALE");
			m_btnZero.Text			= GetMessage("MSG_BUTTON_ZERO");
			m_btnTare.Text			= GetMessage("MSG_BUTTON_TARE");
			m_lblCurrentScale.Text	= GetMessage("MSG_LBL_CURRENT_SCALE");
			lblCurrentScaleCode.Text	= CurrentScaleCode;

			UpdateScaleWeightTextBox();

			// get new scale client (do not use global instance)
			m_scaleClient = new ScaleClient();
			// set initial ScaleLastWeightTime to 2 seconds ago, so that it won't blink red on opening of screen
			m_scaleClient.ScaleLastCommTime = DateTime.Now.AddSeconds(-2);

			// prepare collection of commands
			TordeniaDictionary<String, String> commands = new TordeniaDictionary<string, string>();
			commands.Add("ZeroCommand", ZeroCommand);
			commands.Add("TareCommand", TareCommand);
			commands.Add("WeighCommand", WeighCommand);
			commands.Add("WeighResultFormat", WeighResultFormat);

			// open scale based on stored device settings & commands to be used
			m_scaleClient.Open(ScaleProviderType, ScaleSettings, commands, null);

			// Without an environment, no readings or polling occur and the screen works by manual
			// entry only.
			if (m_scaleClient.Environment != null)
			{
				s_log.Info(String.Format("HW Environment found"));
				// register event
				m_scaleClient.OnWeightReceived += new EventHandler<ScaleClient.ScaleClientEventArgs>(ScaleClient_OnWeightReceived);
				// enable scale client -> start receiving weight readings
				m_scaleClient.Enable(true);

				// start hw polling timer
				m_hwTimer = new Timer();
				m_hwTimer.Interval = 100;
				m_hwTimer.Tick += new EventHandler(m_hwTimer_Tick);
				m_hwTimer.Start();
			}
		}

		/// <summary>
		/// Called when new weight is received from scale
		/// Updates screen and local weight variable
		/// </summary>
		private void ScaleClient_OnWeightReceived(object sender, ScaleClient.ScaleClientEventArgs e)
		{
			// delegate does not seem to work with "virtual" methods ...
			if (!overrideValue)
			{
				// BeginInvoke posts the update to the screen's UI thread, where m_weight and the
				// text box are changed. Readings are dropped while overrideValue is set, so a live
				// reading never overwrites a value the user is typing.
				this.BeginInvoke(new UpdateScaleWeightDelegate(netWeight =>
				{
					m_weight = netWeight;
					UpdateScaleWeightTextBox();
				}), e.Weight);
			}
		}

		/// <summary>
		/// Updates screen to show user if scale is still connected or not
		/// </summary>
		private void tmrAnimation_Tick(object sender, EventArgs e)
		{
			// Blinks every 500 ms tick once a full 3 seconds pass without a weight. For example,
			// with the last reading at 10.0 s, blinking starts at 13.0 s. Alternating the text
			// colour between red and the background colour makes the number flash.
			if ((m_scaleClient == null) || (DateTime.Now - m_scaleClient.ScaleLastWeightTime).TotalSeconds >= SCALE_LOST_TIMEOUT)
			{
				m_txtScaleWeight.ForeColor = (m_txtScaleWeight.ForeColor == Color.Red ? m_txtScaleWeight.BackColor : Color.Red);
			}
		}

		/// <summary>
		/// Sets value to textbox
		/// </summary>
		private void m_txtScaleWeight_Enter(object sender, System.EventArgs e)
		{
			UpdateScaleWeightTextBox();
		}

		/// <summary>
		/// Leaves textbox
		/// </summary>
		private void m_txtScaleWeight_Leave(object sender, EventArgs e)
		{
			if (m_txtScaleWeight.CanUndo == false)
			{
				UpdateScaleWeightTextBox();
			}
		}

		/// <summary>
		/// Validates value
		/// </summary>
		private void m_txtScaleWeight_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// CanUndo serves as the "edited since last commit" flag. Without edits there is
			// nothing to parse, and the received weight stands.
			if(!m_txtScaleWeight.CanUndo)
				return ;

			double netWeight;
			if(!Double.TryParse(m_txtScaleWeight.Text, out netWeight)) 
			{
				// e.Cancel is not set, so focus may still leave. The box is refilled with the last
				// accepted weight.
				NotifyInvalidInput(GetMessage("MSG_ERROR_INVALID_WEIGHT_ENTERED", m_txtScaleWeight.Text), true);

				UpdateScaleWeightTextBox();
			}
			else
			{
				// Typed values are rounded to ScaleUomDecimals digits, or to 0 digits when it is
				// unset.
				netWeight = FormattingHelper.RoundSAPDecimal(netWeight, (ScaleUomDecimals.HasValue ? ScaleUomDecimals.Value : 0));

				m_weight = netWeight;
				// Clearing undo marks the typed value as committed, so later Validating and Leave
				// calls treat it as unedited.
				m_txtScaleWeight.ClearUndo();
				// Counts the manual entry as a fresh reading. This delays the lost-scale blink and
				// the re-enable in m_hwTimer_Tick by 3 seconds.
				m_scaleClient.ScaleLastWeightTime = System.DateTime.Now;

				UpdateScaleWeightTextBox();
			}
		}

		/// <summary>
		/// Updates PocketSize textbox
		/// </summary>
		private void UpdateScaleWeightTextBox()
		{
			// Resetting to black stops any blinking until the next tick finds the scale silent
			// again.
			m_txtScaleWeight.ForeColor = Color.Black;

			// When unfocused, the box shows the weight with its UOM, or "---" as the empty
			// placeholder. When focused, it shows the bare number so it can be edited. Yellow
			// means unsaved edits (CanUndo) and light green means none. SelectAll lets the first
			// typed key replace the whole value.
			if (this.ActiveControl != m_txtScaleWeight.EditorControl)
			{
				m_txtScaleWeight.BackColor = SystemColors.Window;
				m_txtScaleWeight.Text = FormattingHelper.FormatQuantity(m_weight, this.ScaleUomDecimals, this.ScaleUom, "---");
			}
			else
			{
				m_txtScaleWeight.BackColor = m_txtScaleWeight.CanUndo ? Color.Yellow : Color.LightGreen;
				m_txtScaleWeight.Text = FormattingHelper.FormatQuantity(m_weight, this.ScaleUomDecimals, null, 0.0);
				m_txtScaleWeight.SelectAll();
			}
		}

		/// <summary>
		/// User has pressed a key
		/// Processes entered key,
		/// </summary>
		private void m_txtScaleWeight_KeyPress(object sender, KeyPressEventArgs e)
		{
			//Enter pressed
			if (e.KeyChar == (char)Keys.Enter)
			{
				if (m_txtScaleWeight.CanUndo)
				{
					// Validate raises m_txtScaleWeight_Validating, which parses, rounds and stores
					// the typed value.
					if (this.Validate())
					{
						m_txtScaleWeight.ClearUndo();
						UpdateScaleWeightTextBox();
					}
				}
			}
			//Esc pressed
			else if (e.KeyChar == (char)Keys.Escape)
			{
				// Escape restores the text from before editing and lets live readings update the
				// value again.
				overrideValue = false;

				if (m_txtScaleWeight.CanUndo)
				{
					m_txtScaleWeight.Undo();
					m_txtScaleWeight.ClearUndo();
					UpdateScaleWeightTextBox();
				}
			}
			//Backspace pressed && delete is enabled inside textbox
			else if (( m_txtScaleWeight.Text.Length <= 1 ) && e.KeyChar == (char)Keys.Back)
			{
				overrideValue = false;
			}
			//Something else was pressed, input is overriden
			else
			{
				// Any other key, digits included, blocks live readings until the box is emptied or
				// Escape is pressed.
				overrideValue = true;
			}
		}

		/// <summary>
		/// Text in textbox changed
		/// </summary>
		private void m_txtScaleWeight_TextChanged(object sender, EventArgs e)
		{
			// The first edit after focusing turns the green box yellow to show unsaved input.
			if (m_txtScaleWeight.CanUndo && m_txtScaleWeight.BackColor == Color.LightGreen)
			{
				m_txtScaleWeight.BackColor = Color.Yellow;
			}

			// An empty box, whether cleared by keys or by selection, resumes live readings.
			if (m_txtScaleWeight.Text.Length == 0)
			{
				overrideValue = false;
			}
		}

		/// <summary>
		/// Closes scale conenction
		/// </summary>
		private void CloseScaleConnection()
		{
			// stop hw polling timer
			if (m_hwTimer != null)
			{
				m_hwTimer.Stop();
			}

			// close Client
			if (m_scaleClient != null)
			{
				m_scaleClient.Enable(false);
				m_scaleClient.Close();

				// terminate HW environment
				if (m_scaleClient.Environment != null)
				{
					m_scaleClient.Environment.Terminate(true);
				}
			}
		}

		/// <summary>
		/// Called each 100 milliseconds if hw polling timer is not stopped
		/// </summary>
		private void m_hwTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				// perform poll on HW environment
				m_scaleClient.Environment.Process();

				// While readings stay absent for 3 s or more, the client is re-enabled on every
				// 100 ms tick until a weight arrives.
				if ((DateTime.Now - m_scaleClient.ScaleLastWeightTime).TotalSeconds >= SCALE_LOST_TIMEOUT)
				{
					m_scaleClient.Enable(true);
				}
			}
			catch(Exception exc)
			{
				// handle only new exception messages, skip previously received ones (reduces logging in many cases)
				if (exc.Message != m_hwEnvironment_LastExceptionMessage)
				{
					// Only a change of message is logged. Repeats of the same failure on every
					// tick produce one entry, while two alternating messages are each logged every
					// time.
					m_hwEnvironment_LastExceptionMessage = exc.Message;

					s_log.Error("", exc);
				}
			}
		}

		/// <summary>
		/// tare button
		/// </summary>
		private void m_btnTare_Click(object sender, EventArgs e)
		{
			if (m_scaleClient != null && m_scaleClient.Client != null)
			{
				// The command is addressed to the device by name through a "dev" data block.
				IDataBlock dataBlock = m_scaleClient.Client.DataParser.GetNewDataBlock("dev");
				dataBlock.SetAttribute("name", m_scaleClient.ScaleDeviceName);
				dataBlock.SetAttribute("cmd", "tare");

				m_scaleClient.Client.ProcessCommand(dataBlock);
			}
			else
			{
				// With no scale client, tare just clears the shown weight to 0.
				m_weight = 0.0;
				UpdateScaleWeightTextBox();
			}
		}

		/// <summary>
		/// zero button
		/// </summary>
		private void m_btnZero_Click(object sender, EventArgs e)
		{
			if (m_scaleClient.Client != null)
			{
				IDataBlock dataBlock = m_scaleClient.Client.DataParser.GetNewDataBlock("dev");
				dataBlock.SetAttribute("name", m_scaleClient.ScaleDeviceName);

				dataBlock.SetAttribute("cmd", "zero");

				m_scaleClient.Client.ProcessCommand(dataBlock);
			}
			else
			{
				m_weight = 0.0;
				UpdateScaleWeightTextBox();
			}
		}

		/// <summary>
		/// Called when screen is closing
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);

			// The timer is stopped first, so no later tick polls the environment after it has been
			// terminated.
			CloseScaleConnection();
		}

		/// <summary>
		/// Shows select scale screen
		/// </summary>
		private void btnSelectScale_Click(object sender, EventArgs e)
		{
			SelectScale();
		}

		/// <summary>
		/// selects scale 
		/// </summary>
		protected virtual void SelectScale()
		{			
		}

		#endregion
		/// <summary>
		/// Clears resources
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer
		/// <summary>
		/// inits components
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.tmrAnimation = new System.Windows.Forms.Timer(this.components);
            this.m_btnZero = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_btnTare = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_txtScaleWeight = new Fensanix.Foundation.WinGui.PocketSize.TextBox();
            this.scaleCommandsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_btnSwitchScale = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_lblCurrentScale = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.lblCurrentScaleCode = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.scaleCommandsLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tmrAnimation
            // 
            this.tmrAnimation.Enabled = true;
            this.tmrAnimation.Interval = 500;
            this.tmrAnimation.Tick += new System.EventHandler(this.tmrAnimation_Tick);
            // 
            // m_btnZero
            // 
            this.m_btnZero.AllowResizeOfFont = true;
            this.m_btnZero.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.m_btnZero.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnZero.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnZero.ForeColor = System.Drawing.Color.Black;
            this.m_btnZero.HideKey = "MSG_BUTTON_ZERO";
            this.m_btnZero.LocalizationKey = "";
            this.m_btnZero.Location = new System.Drawing.Point(10, 3);
            this.m_btnZero.MinimumFontSize = 8F;
            this.m_btnZero.Name = "m_btnZero";
            this.m_btnZero.Size = new System.Drawing.Size(80, 41);
            this.m_btnZero.TabIndex = 26;
            this.m_btnZero.Text = "ZERO";
            this.m_btnZero.UseVisualStyleBackColor = true;
            this.m_btnZero.Click += new System.EventHandler(this.m_btnZero_Click);
            this.m_btnZero.SupportsIcon = false;
            // 
            // m_btnTare
            // 
            this.m_btnTare.AllowResizeOfFont = true;
            this.m_btnTare.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.m_btnTare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnTare.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnTare.ForeColor = System.Drawing.Color.Black;
            this.m_btnTare.HideKey = "MSG_BUTTON_TARE";
            this.m_btnTare.LocalizationKey = "";
            this.m_btnTare.Location = new System.Drawing.Point(110, 3);
            this.m_btnTare.MinimumFontSize = 8F;
            this.m_btnTare.Name = "m_btnTare";
            this.m_btnTare.Size = new System.Drawing.Size(80, 41);
            this.m_btnTare.TabIndex = 25;
            this.m_btnTare.Text = "TARE";
            this.m_btnTare.UseVisualStyleBackColor = true;
            this.m_btnTare.Click += new System.EventHandler(this.m_btnTare_Click);
            this.m_btnTare.SupportsIcon = false;
            // 
            // m_txtScaleWeight
            // 
            this.m_txtScaleWeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtScaleWeight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtScaleWeight.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtScaleWeight.ForeColor = System.Drawing.Color.Black;
            this.m_txtScaleWeight.LocalizationKey = null;
            this.m_txtScaleWeight.Location = new System.Drawing.Point(20, 44);
            this.m_txtScaleWeight.Name = "m_txtScaleWeight";
            this.m_txtScaleWeight.Size = new System.Drawing.Size(200, 26);
            this.m_txtScaleWeight.TabIndex = 28;
            this.m_txtScaleWeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtScaleWeight.TextChanged += new System.EventHandler(this.m_txtScaleWeight_TextChanged);
            this.m_txtScaleWeight.Enter += new System.EventHandler(this.m_txtScaleWeight_Enter);
            this.m_txtScaleWeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtScaleWeight_KeyPress);
            this.m_txtScaleWeight.Leave += new System.EventHandler(this.m_txtScaleWeight_Leave);
            this.m_txtScaleWeight.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtScaleWeight_Validating);
            // 
            // scaleCommandsLayoutPanel
            // 
            this.scaleCommandsLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.scaleCommandsLayoutPanel.AutoSize = true;
            this.scaleCommandsLayoutPanel.ColumnCount = 2;
            this.scaleCommandsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.scaleCommandsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.scaleCommandsLayoutPanel.Controls.Add(this.m_btnZero, 0, 0);
            this.scaleCommandsLayoutPanel.Controls.Add(this.m_btnTare, 1, 0);
            this.scaleCommandsLayoutPanel.Location = new System.Drawing.Point(20, 76);
            this.scaleCommandsLayoutPanel.Name = "scaleCommandsLayoutPanel";
            this.scaleCommandsLayoutPanel.RowCount = 1;
            this.scaleCommandsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.scaleCommandsLayoutPanel.Size = new System.Drawing.Size(200, 48);
            this.scaleCommandsLayoutPanel.TabIndex = 29;
            // 
            // m_btnSwitchScale
            // 
            this.m_btnSwitchScale.AllowResizeOfFont = true;
            this.m_btnSwitchScale.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.m_btnSwitchScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnSwitchScale.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnSwitchScale.ForeColor = System.Drawing.Color.Black;
            this.m_btnSwitchScale.HideKey = "MSG_BUTTON_WEIGHING";
            this.m_btnSwitchScale.LocalizationKey = null;
            this.m_btnSwitchScale.Location = new System.Drawing.Point(59, 169);
            this.m_btnSwitchScale.MinimumFontSize = 8F;
            this.m_btnSwitchScale.Name = "m_btnSwitchScale";
            this.m_btnSwitchScale.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btnSwitchScale.Size = new System.Drawing.Size(120, 42);
            this.m_btnSwitchScale.TabIndex = 29;
            this.m_btnSwitchScale.Text = "Switch scale";
            this.m_btnSwitchScale.UseVisualStyleBackColor = false;
            this.m_btnSwitchScale.Click += new System.EventHandler(this.btnSelectScale_Click);
            // 
            // m_lblCurrentScale
            // 
            this.m_lblCurrentScale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblCurrentScale.LocalizationKey = null;
            this.m_lblCurrentScale.Location = new System.Drawing.Point(20, 127);
            this.m_lblCurrentScale.Name = "m_lblCurrentScale";
            this.m_lblCurrentScale.Size = new System.Drawing.Size(200, 18);
            this.m_lblCurrentScale.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.HeadingText;
            this.m_lblCurrentScale.TabIndex = 30;
            this.m_lblCurrentScale.Text = "Current scale:";
            this.m_lblCurrentScale.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblCurrentScale.UseMnemonic = false;
            // 
            // lblCurrentScaleCode
            // 
            this.lblCurrentScaleCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCurrentScaleCode.LocalizationKey = null;
            this.lblCurrentScaleCode.Location = new System.Drawing.Point(12, 145);
            this.lblCurrentScaleCode.Name = "lblCurrentScaleCode";
            this.lblCurrentScaleCode.Size = new System.Drawing.Size(217, 23);
            this.lblCurrentScaleCode.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.HeadingText;
            this.lblCurrentScaleCode.TabIndex = 31;
            this.lblCurrentScaleCode.Text = "Scale01";
            this.lblCurrentScaleCode.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblCurrentScaleCode.UseMnemonic = false;
            // 
            // EnterWeightBaseScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lblCurrentScaleCode);
            this.Controls.Add(this.m_lblCurrentScale);
            this.Controls.Add(this.m_btnSwitchScale);
            this.Controls.Add(this.scaleCommandsLayoutPanel);
            this.Controls.Add(this.m_txtScaleWeight);
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "EnterWeightBaseScreen";
            this.Controls.SetChildIndex(this.m_txtScaleWeight, 0);
            this.Controls.SetChildIndex(this.scaleCommandsLayoutPanel, 0);
            this.Controls.SetChildIndex(this.m_btnSwitchScale, 0);
            this.Controls.SetChildIndex(this.m_lblCurrentScale, 0);
            this.Controls.SetChildIndex(this.lblCurrentScaleCode, 0);
            this.scaleCommandsLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer tmrAnimation;
        [ControlCustomization("btnZero", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnZero;
        [ControlCustomization("btnTare", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnTare;
        [ControlCustomization("txtScaleWeight", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBox m_txtScaleWeight;
        private System.Windows.Forms.TableLayoutPanel scaleCommandsLayoutPanel;
        [ControlCustomization("btnSwitchScale", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnSwitchScale;
        [ControlCustomization("lblCurrentScale", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblCurrentScale;
        [ControlCustomization("lblCurrentScaleCode", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel lblCurrentScaleCode;
        #endregion
        private delegate void UpdateScaleWeightDelegate(double netWeight);

		/// <summary>
		/// One logger per declaring type, shared by all instances.
		/// </summary>
		private static readonly Diagnostics.ILog s_log = Diagnostics.LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
	}
}
