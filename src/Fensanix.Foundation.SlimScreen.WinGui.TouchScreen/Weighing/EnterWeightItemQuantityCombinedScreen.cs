/*
 * Runs one weighing step: on load it opens a scale connection, shows each incoming reading in the
 * weight box, and lets the operator type a weight instead. It also builds a filtered, paged grid
 * of order-line buttons from the data set. Readings arrive through the ScaleClient event and are
 * marshalled to the UI thread. A 100 ms timer calls the hardware environment and re-enables the
 * scale after three silent seconds, while a 500 ms animation timer makes the weight blink
 * meanwhile. m_weight is the shared state: readings, typed input, tare/zero fallback and
 * validation write it, and UpdateScaleWeightTextBox renders it. The data set, settings and
 * ReplyChannel must be assigned before the screen loads, because OnLoad and the reply paths read
 * them.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.HWInterfacing.Data;
using Fensanix.Foundation.HWInterfacing.Tools;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Interfaces.Weighing;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Button = Fensanix.Foundation.WinGui.TouchScreen.Button;
using TextBox = Fensanix.Foundation.WinGui.TouchScreen.TextBox;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

    namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Weighing
{
	/// <summary>
	/// Weighing step that shows the live scale weight, lets the operator override it on the touch
	/// keypad, and lists the order lines as filtered, paged buttons; picking a line replies with
	/// the weight and that line.
	/// </summary>
	public class EnterWeightItemQuantityCombinedScreen : BaseScreen, IEnterWeightItemQuantityCombinedScreen
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Seconds without a weight after which the scale counts as lost. The animation tick blinks
		/// the weight, and the hardware tick re-enables the scale.
		/// </summary>
		private const double SCALE_LOST_TIMEOUT = 3.0;
		/// <summary>
		/// Stays null until OnLoad. tmrAnimation is already enabled by InitializeComponent and can
		/// tick before OnLoad, which is why its handler checks for null.
		/// </summary>
		private ScaleClient m_scaleClient;
		/// <summary>
		/// Only created when OnLoad finds a hardware environment, so CloseScaleConnection has to
		/// test it for null.
		/// </summary>
		private Timer m_hwTimer;
		/// <summary>
		/// Message of the last logged hardware exception, compared on each failing tick.
		/// </summary>
		private string m_hwEnvironment_LastExceptionMessage;
		/// <summary>
		/// True while the operator is typing, which blocks scale readings. KeyPress sets it;
		/// Escape, backspace on one character and empty text clear it.
		/// </summary>
		private bool overrideValue;
		private DataSet m_dsProductionOrderLine;
		private string m_buttonKey;
		/// <summary>
		/// The weight sent by every reply. A typed weight is rounded to ScaleUomDecimals before it
		/// is stored here.
		/// </summary>
		private double m_weight;
		/// <summary>
		/// Buttons per page. The constructor overwrites this default from the application settings.
		/// </summary>
		private int m_maxButtons = 49;
		/// <summary>
		/// Search box that is created once and reused across grid rebuilds. ClearItemButtons spares
		/// it from disposal.
		/// </summary>
		private TextBox tb = new TextBox();
		/// <summary>
		/// One-based page number; SetItemButtons clamps it to the available pages.
		/// </summary>
		private int m_buttonPaging = 1;
		/// <summary>
		/// Filter text of the previous rebuild. It starts as null, so the first call with an empty
		/// string resets the page to 1.
		/// </summary>
		private string m_lastText;

		/// <summary>
		/// Holds tmrAnimation and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		[ControlCustomization("btnTare", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnTare;
		[ControlCustomization("btnZero", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnZero;
		[ControlCustomization("txtScaleWeight", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.TextBox m_txtScaleWeight;
		private Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard numericKeyboard1;
		[ControlCustomization("btnSWitchScale", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnSwitchScale;
		private System.Windows.Forms.Timer tmrAnimation;
		[ControlCustomization("lblScaleCode", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel lblScaleCode;
		[ControlCustomization("lblCurrentScale", false)]
		private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel lblCurrentScale;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel scaleCommandsLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel m_tlpButtons;
		private Fensanix.Foundation.WinGui.TouchScreen.Button m_btn1;

		/// <summary>
		/// BeginInvoke needs a concrete delegate type for the lambda in
		/// ScaleClient_OnWeightReceived.
		/// </summary>
		private delegate void UpdateScaleWeightDelegate(double netWeight);

		public string BatchNumber { get; set; }
		public DateTime? BestBeforeDate { get; set; }
		public string DocumentNumber { get; set; }
		public string ItemDescription { get; set; }
		/// <summary>
		/// Write-only; SetItemButtons and btn_Click read the stored data set, so this must be set
		/// before load.
		/// </summary>
		public DataSet ProductionOrderLineDS
		{
			set
			{
				// The data set's shape is checked on assignment, before the grid reads its
				// columns.
				KnownDataSets.ProductionOrderLineDataSet.ValidateMatchesDataSet(value);
				m_dsProductionOrderLine = value;
			}
		}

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
		/// <summary>
		/// Write-only. OnLoad uses it to show m_btn1, and the key comes back through that button's
		/// Tag.
		/// </summary>
		public string ButtonKey
		{
			set
			{
				m_buttonKey = value;
			}
		}

		public int ScaleDecimals { get; set; }
		public double ScaleMaxWeight { private get; set; }
		public string ScaleSettings { get; set; }
		public int NumberOfScales { get; set; }
		public string CurrentScaleCode { get; set; }
		/// <summary>
		/// Every reply path calls PrepareToSendReply and then a method on this channel, so it must
		/// be set before any button is pressed.
		/// </summary>
		public IEnterWeightItemQuantityCombinedScreenReply ReplyChannel { get; set; }

		public EnterWeightItemQuantityCombinedScreen()
		{
            // A missing or unparsable setting keeps the default of 49 buttons.
            string tempNElementCountSetting = System.Configuration.ConfigurationManager.AppSettings["Fensanix.Screen.IEnterWeightItemQuantityCombinedScreen.MaxNumberOfButtons"];
            // For example, a setting of "30" gives 30 buttons per page. A setting such as "abc"
            // fails TryParse and leaves 49.
            int tempNElementCount;
            if (!String.IsNullOrEmpty(tempNElementCountSetting) &&
                int.TryParse(tempNElementCountSetting, out tempNElementCount))
                m_maxButtons = tempNElementCount;

            InitializeComponent();
			EnableToolBarButtons(ToolBarButtons.Back);
		}

		/// <summary>
		/// Order matters: the command buttons and display are set up first, then the scale is
		/// opened, then the grid is built, and finally the optional button is configured.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Each load starts from zero, whatever weight was shown before.
			m_weight = 0;

			// When tare or zero is not configured, its button is hidden and its column collapsed
			// to zero width, so the other button gets the whole row (column 0 is zero, column 1 is
			// tare).
			m_btnTare.Visible = !string.IsNullOrEmpty(TareCommand);
			m_btnZero.Visible = !string.IsNullOrEmpty(ZeroCommand);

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

			// The switch-scale button only makes sense with two or more scales.
			if (NumberOfScales < 2)
			{
				m_btnSwitchScale.Visible = false;
			}

			// Shows the zero weight before any reading arrives.
			UpdateScaleWeightTextBox();

			lblCurrentScale.Text = CurrentScaleCode;

			// ScaleClient
			this.m_scaleClient = new ScaleClient();
			this.m_scaleClient.ScaleLastCommTime = DateTime.Now.AddSeconds(-2);
			// The four command strings go to Open together with the provider type and the settings
			// string. Unconfigured commands are passed as null or empty.
			TordeniaDictionary<string, string> hwSettings = new TordeniaDictionary<string, string>();
			hwSettings.Add("ZeroCommand", ZeroCommand);
			hwSettings.Add("TareCommand", TareCommand);
			hwSettings.Add("WeighCommand", WeighCommand);
			hwSettings.Add("WeighResultFormat", WeighResultFormat);
			this.m_scaleClient.Open(ScaleProviderType, ScaleSettings, hwSettings);

			// Readings and the polling timer are only set up when a hardware environment was
			// found. Otherwise the weight stays at 0 and blinks.
			if (this.m_scaleClient.Environment != null)
			{
				s_log.Info(string.Format("HW Environment found"));

				this.m_scaleClient.OnWeightReceived += this.ScaleClient_OnWeightReceived;
				this.m_scaleClient.Enable(true);
				this.m_hwTimer = new Timer();
				this.m_hwTimer.Interval = 100;
				this.m_hwTimer.Tick += this.m_hwTimer_Tick;
				this.m_hwTimer.Start();
			}

			// Builds the initial, unfiltered grid. m_dsProductionOrderLine must already be
			// assigned here.
			SetItemButtons(string.Empty);

			// m_btn1 is shown only when a key was given. Its Tag carries the key back in
			// m_btn1_Click.
			if (!string.IsNullOrEmpty(m_buttonKey))
			{
				m_btn1.Tag = m_buttonKey;
				m_btn1.Visible = true;
				m_btn1.SetHideKeyAndButtonText(this, m_buttonKey);
			}
			else
			{
				m_btn1.Visible = false;
			}
		}

		/// <summary>
		/// May be raised off the UI thread. m_weight is therefore only written inside the queued
		/// delegate, never here.
		/// </summary>
		private void ScaleClient_OnWeightReceived(object sender, ScaleClient.ScaleClientEventArgs e)
		{
			// While the operator is typing, incoming scale readings are dropped so they don't
			// overwrite the input. BeginInvoke queues the update on the UI thread, whichever
			// thread raises the event.
			if (!overrideValue)
			{
				this.BeginInvoke(new UpdateScaleWeightDelegate(netWeight =>
				{
					m_weight = netWeight;
					UpdateScaleWeightTextBox();
				}), e.Weight);
			}
		}

		/// <summary>
		/// The screen has no forward step; replies go out only through the buttons and Back.
		/// </summary>
		protected override void Forward()
		{
			//ignored
		}

		/// <summary>
		/// Validation runs first, so a typed weight is stored in m_weight before BackRequested.
		/// Unparsable text cancels going back.
		/// </summary>
		protected override void Back()
		{
			RunButtonReqestWithValidation(() =>
			{
				PrepareToSendReply();
				ReplyChannel.BackRequested();
			});
		}

		/// <summary>
		/// Example: with m_weight 3 and the operator typing "3", the first test passes and the
		/// request runs unchanged. Typing "3.5" fails every test, so the text is parsed, rounded
		/// and stored as the new weight. TryParse uses the current culture, so the decimal
		/// separator follows the machine settings.
		/// </summary>
		private void RunButtonReqestWithValidation(Action requestMethod)
		{
			double tempScaleWeight;
			// The unedited display reads as "number unit", so the first word parsing back to
			// m_weight, or the text being m_weight as shown (rounded to ScaleUomDecimals, with or
			// without the unit), means nothing was typed and the weight is sent as it is. Otherwise
			// the text is typed input without a unit: it is parsed whole, rounded to
			// ScaleUomDecimals (0 when null), and stored before the request runs.
			if ((double.TryParse(m_txtScaleWeight.Text.Split(' ')[0], out tempScaleWeight) && tempScaleWeight == m_weight)
				|| m_txtScaleWeight.Text == m_weight.FormatQuantity(ScaleUomDecimals, ScaleUom, "---")
				|| m_txtScaleWeight.Text == m_weight.FormatQuantity(ScaleUomDecimals, null, 0))
			{
				requestMethod();
			}
			else
			{
				if (!double.TryParse(m_txtScaleWeight.Text, out tempScaleWeight))
				{
					// On unparsable input the request is not run and the display goes back to the
					// last accepted weight.
					NotifyInvalidInput(GetMessage("MSG_ERROR_INVALID_WEIGHT_ENTERED", m_txtScaleWeight.Text), true);
					UpdateScaleWeightTextBox();
					return;
				}
				tempScaleWeight = Fensanix.Foundation.Utilities.FormattingHelper.RoundSAPDecimal(tempScaleWeight, ScaleUomDecimals != null ? ScaleUomDecimals.Value : 0);
				m_weight = tempScaleWeight;
				requestMethod();
			}
		}

		/// <summary>
		/// tmrAnimation is enabled by InitializeComponent with a 500 ms interval, so it runs for
		/// the whole life of the screen.
		/// </summary>
		private void tmrAnimation_Tick(object sender, EventArgs e)
		{
			// Every 500 ms, once no weight has arrived for SCALE_LOST_TIMEOUT seconds, the text
			// colour toggles between red and the background so the weight blinks.
			// UpdateScaleWeightTextBox sets it back to black.
			if (m_scaleClient == null || (DateTime.Now - m_scaleClient.ScaleLastWeightTime).TotalSeconds >= SCALE_LOST_TIMEOUT)
			{
				// make scale weight text red
				m_txtScaleWeight.ForeColor = m_txtScaleWeight.ForeColor == Color.Red ? m_txtScaleWeight.BackColor : Color.Red;
			}
		}

		/// <summary>
		/// Entering the box switches it to the unit-less, fully selected form, ready for keypad
		/// input.
		/// </summary>
		private void m_txtScaleWeight_Enter(object sender, EventArgs e)
		{
			this.UpdateScaleWeightTextBox();
		}

		/// <summary>
		/// Unedited text gets the unit back on leaving. Edited text is left in place for Validating
		/// to parse.
		/// </summary>
		private void m_txtScaleWeight_Leave(object sender, EventArgs e)
		{
			if (!this.m_txtScaleWeight.CanUndo)
			{
				this.UpdateScaleWeightTextBox();
			}
		}

		/// <summary>
		/// e.Cancel is never set, so focus always moves on. Invalid input is reported and the
		/// display is reset to the last accepted weight.
		/// </summary>
		private void m_txtScaleWeight_Validating(object sender, CancelEventArgs e)
		{
			// CanUndo marks typed-but-unaccepted text; ClearUndo after accepting makes the box
			// count as unedited again.
			if (!this.m_txtScaleWeight.CanUndo)
			{
				return;
			}

			double tempScaleWeight;
			if (!double.TryParse(m_txtScaleWeight.Text, out tempScaleWeight))
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_INVALID_WEIGHT_ENTERED", m_txtScaleWeight.Text), true);
				UpdateScaleWeightTextBox();
				return;
			}

			tempScaleWeight = FormattingHelper.RoundSAPDecimal(tempScaleWeight, ScaleUomDecimals != null ? ScaleUomDecimals.Value : 0);

			m_weight = tempScaleWeight;

			this.m_txtScaleWeight.ClearUndo();
			// A typed weight counts as a fresh reading, so blinking and re-enabling stay off for
			// the next 3 s.
			this.m_scaleClient.ScaleLastWeightTime = DateTime.Now;
			this.UpdateScaleWeightTextBox();
		}

		/// <summary>
		/// Renders m_weight and is called after each change to it. Resetting the colour to black
		/// ends a blink phase until the next animation tick turns it red again.
		/// </summary>
		private void UpdateScaleWeightTextBox()
		{
			m_txtScaleWeight.ForeColor = Color.Black;

			// not focused
			if (this.ActiveControl != this.m_txtScaleWeight.EditorControl)
			{
				m_txtScaleWeight.BackColor = SystemColors.Window;
				// Unfocused, the weight is shown with the unit. Focused, it is shown without it
				// and fully selected, so typing replaces it and the text parses as a plain number.
				this.m_txtScaleWeight.Text = m_weight.FormatQuantity(ScaleUomDecimals, ScaleUom, "---");
			}
			else
			{
				// Yellow means edited and not yet accepted; light green means focused and
				// unchanged.
				m_txtScaleWeight.BackColor = this.m_txtScaleWeight.CanUndo ? Color.Yellow : Color.LightGreen;
				this.m_txtScaleWeight.Text = m_weight.FormatQuantity(ScaleUomDecimals, null, 0);
				this.m_txtScaleWeight.SelectAll();
			}
		}

		/// <summary>
		/// Enter with pending edits calls Validate, which runs m_txtScaleWeight_Validating to parse
		/// and store the weight. The refresh that follows shows the accepted value.
		/// </summary>
		private void m_txtScaleWeight_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// Validate first!
				if (this.m_txtScaleWeight.CanUndo && this.Validate())
				{
					this.m_txtScaleWeight.ClearUndo();
					this.UpdateScaleWeightTextBox();
				}
			}
			else if (e.KeyChar == '\u001b')
			{
				// Escape reverts the typed text and lets scale readings through again.
				this.overrideValue = false;
				if (this.m_txtScaleWeight.CanUndo)
				{
					this.m_txtScaleWeight.Undo();
					m_txtScaleWeight.ClearUndo();
					this.UpdateScaleWeightTextBox();
				}
			}
			else if (m_txtScaleWeight.Text.Length <= 1 && e.KeyChar == '\b')
			{
				this.overrideValue = false;
			}
			else
			{
				// Any other key, digits included, marks the text as operator input. From then on,
				// scale readings no longer replace it.
				this.overrideValue = true;
			}
		}

		private void m_txtScaleWeight_TextChanged(object sender, EventArgs e)
		{
			// when back color is green we know that it is the initial state and probably scale value is displayed
			// when changing to yellow we know that someone edited the text
			if (m_txtScaleWeight.CanUndo && m_txtScaleWeight.BackColor == Color.LightGreen)
			{
				m_txtScaleWeight.BackColor = Color.Yellow;
			}

			// Clearing the box, for example with select-all and delete, also hands control back to
			// the scale.
			if (m_txtScaleWeight.Text.Length == 0)
			{
				this.overrideValue = false;
			}
		}

		/// <summary>
		/// The timer is stopped first so no tick calls Process on an environment that is being
		/// terminated. Each step is guarded, so this is harmless when OnLoad found no environment.
		/// </summary>
		private void CloseScaleConnection()
		{
			if (m_hwTimer != null)
				m_hwTimer.Stop();
			if (m_scaleClient != null)
			{
				m_scaleClient.Enable(false);
				m_scaleClient.Close();

				if (this.m_scaleClient.Environment != null)
					this.m_scaleClient.Environment.Terminate(true);
			}
		}

		/// <summary>
		/// Only started when Environment is not null. Process runs on every 100 ms tick.
		/// </summary>
		private void m_hwTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				m_scaleClient.Environment.Process();
				// While no weight has come for 3 s, the scale is enabled again on every 100 ms
				// tick until readings resume.
				if (DateTime.Now.Subtract(m_scaleClient.ScaleLastWeightTime).TotalSeconds >= SCALE_LOST_TIMEOUT)
				{
					m_scaleClient.Enable(true);
				}
			}
			catch (Exception ex)
			{
				// Logs a repeating error only once until its message changes; otherwise the 100 ms
				// timer would log it ten times a second.
				if (ex.Message != m_hwEnvironment_LastExceptionMessage)
				{
					m_hwEnvironment_LastExceptionMessage = ex.Message;
					s_log.Error("", ex);
				}
			}
		}

		/// <summary>
		/// With a connected client, this sends a "dev" data block naming the scale device with the
		/// command "tare". Without one, the weight is simply reset to 0 on screen.
		/// </summary>
		private void m_btnTare_Click(object sender, EventArgs e)
		{
			if (m_scaleClient.Client != null)
			{
				IDataBlock db = m_scaleClient.Client.DataParser.GetNewDataBlock("dev");
				db.SetAttribute("name", m_scaleClient.ScaleDeviceName);
				db.SetAttribute("cmd", "tare");
				m_scaleClient.Client.ProcessCommand(db);
			}
			else
			{
				m_weight = 0;
				UpdateScaleWeightTextBox();
			}
		}

		/// <summary>
		/// Same as tare, but sends the command "zero" and has the same local fallback to 0.
		/// </summary>
		private void m_btnZero_Click(object sender, EventArgs e)
		{
			if (m_scaleClient.Client != null)
			{
				IDataBlock db = m_scaleClient.Client.DataParser.GetNewDataBlock("dev");
				db.SetAttribute("name", m_scaleClient.ScaleDeviceName);
				db.SetAttribute("cmd", "zero");
				m_scaleClient.Client.ProcessCommand(db);
			}
			else
			{
				m_weight = 0;
				UpdateScaleWeightTextBox();
			}
		}

		/// <summary>
		/// The scale connection is tied to the handle's lifetime, not to Dispose.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			// The timer is stopped and the scale disabled and closed when the screen's handle goes
			// away.
			CloseScaleConnection();
		}

		/// <summary>
		/// Unlike Back and item selection, this does not validate the weight box; typed but
		/// unaccepted text is not stored first.
		/// </summary>
		private void btnSelectScale_Click(object sender, EventArgs e)
		{
			PrepareToSendReply();
			this.ReplyChannel.SelectScale();
		}

		/// <summary>
		/// Example with 10 matching lines and 49 buttons: one page, 3 columns from the integer
		/// square root of 10, and 4 button rows plus the search row, 5 rows in all. With 120 lines:
		/// 7 columns, 7 button rows, a search row and an arrow row, so buttons start at row 2
		/// (shift = 2). Page 3 then shows indices 98 to 119, which is 22 buttons.
		/// </summary>
		private void SetItemButtons(string text)
		{
			// A new filter text starts again at page 1.
			if (m_lastText != text) m_buttonPaging = 1;
			m_lastText = text;
			if (!string.IsNullOrEmpty(text))
			{
				// In a DataView LIKE, * and % are wildcards and [ ] are brackets, so each is
				// wrapped in brackets; a quote is doubled. The match is a substring match on
				// description or code.
				string filterText = EscapeLikeValue(text);
				m_dsProductionOrderLine.Tables[0].DefaultView.RowFilter =
				"ItemDescription LIKE '*" + filterText + "*' OR " +
				"ItemCode LIKE '*" + filterText + "*'";
			}
			else if (m_dsProductionOrderLine.Tables[0].DefaultView.RowFilter.Length > 0)
			{
				m_dsProductionOrderLine.Tables[0].DefaultView.RowFilter = string.Empty;
			}
			int noOfElements = m_dsProductionOrderLine.Tables[0].DefaultView.Count;
			int noOfPages = 1;
			if (noOfElements > m_maxButtons)
			{
				// For example, 120 matching lines with 49 buttons give ceil(2.45) = 3 pages. The
				// page is clamped when a narrower filter leaves fewer pages.
				noOfPages = Convert.ToInt32(Math.Ceiling((noOfElements / (double)m_maxButtons)));
				noOfElements = m_maxButtons;
				if (m_buttonPaging > noOfPages) m_buttonPaging = noOfPages;
			}
			// Grid is about square: 49 buttons give 7 columns and 7 rows, plus one row for the
			// search box and one for the page arrows. Up to 6 buttons use one column, which also
			// keeps the column count from being 0 when nothing matches.
			int columnCount = (int)Math.Sqrt(noOfElements);
			if (noOfElements <= 6) columnCount = 1;
			int rowCount = (int)Math.Ceiling((noOfElements / (float)columnCount)) + 1;
			if (noOfPages > 1) rowCount++;
			// Old buttons and their fonts are disposed before the new layout is built.
			ClearItemButtons();
			// tb is re-added on every rebuild, and this method runs from its own TextChanged.
			// Detaching first keeps exactly one handler attached.
			tb.TextChanged -= tb_TextChanged;
			m_tlpButtons.RowStyles.Clear();
			m_tlpButtons.ColumnStyles.Clear();
			m_tlpButtons.ColumnCount = columnCount;
			m_tlpButtons.RowCount = rowCount;
			for (int i = 0; i < columnCount; ++i) m_tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0f));
			for (int i = 0; i < rowCount; ++i)
			{
				if (i == 0) m_tlpButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 50.0f));
				else if (noOfPages > 1 && i == 1) m_tlpButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 60.0f));
				else m_tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f));
			}
			// Row 0 always holds the search box across all columns.
			m_tlpButtons.Controls.Add(tb, 0, 0);
			tb.Width = 700;
			tb.Anchor = AnchorStyles.Top;
			m_tlpButtons.SetColumnSpan(tb, columnCount);
			tb.TextChanged += tb_TextChanged;
			int shift = 1;
			if (noOfPages > 1)
			{
				shift++;
				var pageLeft = new Button
				{
					Anchor = AnchorStyles.Left,
					FlatStyle = FlatStyle.Flat,
					Font = new System.Drawing.Font("Verdana", Math.Max(20.25F - noOfElements / 3, 9.25F)),
					LocalizationKey = null,
					Location = new System.Drawing.Point(4, 4),
					Name = "m_btn_Previous",
					MaximumSize = new System.Drawing.Size(60, 60),
					Size = new System.Drawing.Size(60, 60),
					Text = "",
					UseVisualStyleBackColor = false,
					Image = Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.nav_left_blue
				};
				pageLeft.Click += btn_Click_Previous;
				m_tlpButtons.Controls.Add(pageLeft, 0, 1);

				var pageRight = new Button
				{
					Anchor = AnchorStyles.Right,
					FlatStyle = FlatStyle.Flat,
					Font = new System.Drawing.Font("Verdana", Math.Max(20.25F - noOfElements / 3, 9.25F)),
					LocalizationKey = null,
					Location = new System.Drawing.Point(4, 4),
					Name = "m_btn_Next",
					MaximumSize = new System.Drawing.Size(60, 60),
					Size = new System.Drawing.Size(60, 60),
					Text = "",
					UseVisualStyleBackColor = false,
					Image = Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Properties.Resources.nav_right_blue
				};
				pageRight.Click += btn_Click_Next;
				m_tlpButtons.Controls.Add(pageRight, columnCount, 1);
			}
			// First view index of the current page, e.g. page 2 with 49 buttons starts at 49. The
			// loop stops adding once the view runs out, so the last page may be partly filled.
			int TableRowIndex = m_maxButtons * (m_buttonPaging - 1);
			for (int i = shift; i < rowCount; ++i)
			{
				for (int j = 0; j < columnCount; ++j)
				{
					if (TableRowIndex < m_dsProductionOrderLine.Tables[0].DefaultView.Count)
					{
						var b = new Button
						{
							Anchor = AnchorStyles.None,
							Dock = DockStyle.Fill,
							FlatStyle = FlatStyle.Flat,
							Font = new System.Drawing.Font("Verdana", Math.Max(20.25F - noOfElements / 3, 9.25F)),
							LocalizationKey = null,
							Location = new System.Drawing.Point(4, 4),
							Name = "m_btn_" + TableRowIndex.ToString(),
							MaximumSize = new System.Drawing.Size(600, 100),
							Text = (m_dsProductionOrderLine.Tables[0].DefaultView[TableRowIndex][KnownDataSets.ProductionOrderLineDataSet.Columns.ITEMDESCRIPTION.Name] as string) + " (" + (m_dsProductionOrderLine.Tables[0].DefaultView[TableRowIndex][KnownDataSets.ProductionOrderLineDataSet.Columns.UOM2.Name] as string is string u && !string.IsNullOrEmpty(u) ? u : m_dsProductionOrderLine.Tables[0].DefaultView[TableRowIndex][KnownDataSets.ProductionOrderLineDataSet.Columns.UOM.Name] as string) + ")",
							UseVisualStyleBackColor = false,
							Tag = m_dsProductionOrderLine.Tables[0].DefaultView[TableRowIndex].Row
						};
						b.Click += btn_Click;
						b.AllowResizeOfFont = true;
						b.MinimumFontSize = 8F;
						m_tlpButtons.Controls.Add(b, j, i);
						TableRowIndex++;
					}
				}
			}
		}

		/// <summary>
		/// The list is copied before Clear, which also removes tb, and tb is re-added by
		/// SetItemButtons. Each disposed control gets its font disposed too, since every generated
		/// button was given its own Font instance.
		/// </summary>
		private void ClearItemButtons()
		{
			var old = m_tlpButtons.Controls.Cast<Control>().Where(c => c != tb).ToList();
			m_tlpButtons.Controls.Clear();
			foreach (Control c in old)
			{
				Font f = c.Font;
				c.Dispose();
				f.Dispose();
			}
		}

		/// <summary>
		/// Example: 50%'s becomes 50[%]''s, where the percent sign is bracketed and the quote
		/// doubled.
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			var sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '*' || c == '%' || c == '[' || c == ']') sb.Append('[').Append(c).Append(']');
				else if (c == '\'') sb.Append("''");
				else sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Clamped at 1, so pressing Previous on the first page just rebuilds that page.
		/// </summary>
		private void btn_Click_Previous(object sender, EventArgs e)
		{
			m_buttonPaging--;
			if (m_buttonPaging < 1) m_buttonPaging = 1;
			SetItemButtons(tb.Text);
		}

		private void btn_Click_Next(object sender, EventArgs e)
		{
			// No upper bound here; SetItemButtons clamps the page.
			m_buttonPaging++;
			SetItemButtons(tb.Text);
		}

		/// <summary>
		/// Each keystroke rebuilds the grid with the current text as the filter.
		/// </summary>
		private void tb_TextChanged(object sender, EventArgs e)
		{
			SetItemButtons(tb.Text);
			// Rebuilding the grid re-adds the search box, so focus is put back for further typing.
			tb.Focus();
		}

		/// <summary>
		/// Item code, line number and document entry are read from the tagged row before validation
		/// runs. Invalid weight input therefore still reads the row but sends nothing.
		/// </summary>
		private void btn_Click(object sender, EventArgs e)
		{
			if (sender is System.Windows.Forms.Button)
			{
				if (((System.Windows.Forms.Button)sender).Tag is System.Data.DataRow row)
				{
					string itemCode = row[KnownDataSets.ProductionOrderLineDataSet.Columns.ITEMCODE.Name] as string;
					int lineNum = Convert.ToInt32(row[KnownDataSets.ProductionOrderLineDataSet.Columns.PRODUCTION_ORDER_LINE_NUM.Name]);
					int docEntry = Convert.ToInt32(row[KnownDataSets.ProductionOrderLineDataSet.Columns.PRODUCTION_ORDER_DOC_ENTRY.Name]);
					RunButtonReqestWithValidation(() =>
					{
						PrepareToSendReply();
						ReplyChannel.WeightEntered(
							m_weight,
							itemCode,
							lineNum,
							docEntry
						);
					});
				}
			}
		}

		/// <summary>
		/// Sends the stored key as text, without validating the weight box.
		/// </summary>
		private void m_btn1_Click(object sender, EventArgs e)
		{
			PrepareToSendReply();
			ReplyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout of the fixed controls. tmrAnimation is created enabled here, while the item
		/// buttons are built later by SetItemButtons.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_btnTare = new Fensanix.Foundation.WinGui.TouchScreen.Button();
			this.m_btnZero = new Fensanix.Foundation.WinGui.TouchScreen.Button();
			this.m_txtScaleWeight = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
			this.numericKeyboard1 = new Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard();
			this.m_btnSwitchScale = new Fensanix.Foundation.WinGui.TouchScreen.Button();
			this.tmrAnimation = new System.Windows.Forms.Timer(this.components);
			this.lblScaleCode = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.lblCurrentScale = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.scaleCommandsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_tlpButtons = new System.Windows.Forms.TableLayoutPanel();
			this.m_btn1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
			this.flowLayoutPanel1.SuspendLayout();
			this.scaleCommandsLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_btnTare
			// 
			this.m_btnTare.AllowResizeOfFont = false;
			this.m_btnTare.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.m_btnTare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btnTare.Font = new System.Drawing.Font("Verdana", 20.25F);
			this.m_btnTare.HideKey = null;
			this.m_btnTare.LocalizationKey = null;
			this.m_btnTare.Location = new System.Drawing.Point(353, 3);
			this.m_btnTare.MinimumFontSize = 8F;
			this.m_btnTare.Name = "m_btnTare";
			this.m_btnTare.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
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
			this.m_btnZero.Font = new System.Drawing.Font("Verdana", 20.25F);
			this.m_btnZero.HideKey = null;
			this.m_btnZero.LocalizationKey = null;
			this.m_btnZero.Location = new System.Drawing.Point(54, 3);
			this.m_btnZero.MinimumFontSize = 8F;
			this.m_btnZero.Name = "m_btnZero";
			this.m_btnZero.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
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
			this.m_txtScaleWeight.Location = new System.Drawing.Point(243, 88);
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
			this.numericKeyboard1.Location = new System.Drawing.Point(667, 251);
			this.numericKeyboard1.Name = "numericKeyboard1";
			this.numericKeyboard1.Size = new System.Drawing.Size(326, 252);
			this.numericKeyboard1.TabIndex = 34;
			// 
			// m_btnSwitchScale
			// 
			this.m_btnSwitchScale.AllowResizeOfFont = false;
			this.m_btnSwitchScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btnSwitchScale.Font = new System.Drawing.Font("Verdana", 20.25F);
			this.m_btnSwitchScale.HideKey = null;
			this.m_btnSwitchScale.LocalizationKey = null;
			this.m_btnSwitchScale.Location = new System.Drawing.Point(304, 3);
			this.m_btnSwitchScale.MinimumFontSize = 8F;
			this.m_btnSwitchScale.Name = "m_btnSwitchScale";
			this.m_btnSwitchScale.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
			this.m_btnSwitchScale.Size = new System.Drawing.Size(200, 49);
			this.m_btnSwitchScale.TabIndex = 36;
			this.m_btnSwitchScale.Text = "Switch scale";
			this.m_btnSwitchScale.UseVisualStyleBackColor = false;
			this.m_btnSwitchScale.Click += new System.EventHandler(this.btnSelectScale_Click);
			// 
			// tmrAnimation
			// 
			this.tmrAnimation.Enabled = true;
			this.tmrAnimation.Interval = 500;
			this.tmrAnimation.Tick += new System.EventHandler(this.tmrAnimation_Tick);
			// 
			// lblScaleCode
			// 
			this.lblScaleCode.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblScaleCode.AutoSize = true;
			this.lblScaleCode.LocalizationKey = null;
			this.lblScaleCode.Location = new System.Drawing.Point(3, 11);
			this.lblScaleCode.Name = "lblScaleCode";
			this.lblScaleCode.Size = new System.Drawing.Size(170, 32);
			this.lblScaleCode.Style = default(Fensanix.Foundation.WinGui.TransparentLabelStyle);
			this.lblScaleCode.TabIndex = 37;
			this.lblScaleCode.Text = "Scale code:";
			this.lblScaleCode.UseMnemonic = false;
			// 
			// lblCurrentScale
			// 
			this.lblCurrentScale.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblCurrentScale.AutoSize = true;
			this.lblCurrentScale.LocalizationKey = null;
			this.lblCurrentScale.Location = new System.Drawing.Point(179, 11);
			this.lblCurrentScale.Name = "lblCurrentScale";
			this.lblCurrentScale.Size = new System.Drawing.Size(119, 32);
			this.lblCurrentScale.Style = default(Fensanix.Foundation.WinGui.TransparentLabelStyle);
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
			this.flowLayoutPanel1.Controls.Add(this.m_btnSwitchScale);
			this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 199);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(599, 52);
			this.flowLayoutPanel1.TabIndex = 39;
			// 
			// scaleCommandsLayoutPanel
			// 
			this.scaleCommandsLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.scaleCommandsLayoutPanel.ColumnCount = 2;
			this.scaleCommandsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.scaleCommandsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.scaleCommandsLayoutPanel.Controls.Add(this.m_btnZero, 0, 0);
			this.scaleCommandsLayoutPanel.Controls.Add(this.m_btnTare, 1, 0);
			this.scaleCommandsLayoutPanel.Location = new System.Drawing.Point(243, 134);
			this.scaleCommandsLayoutPanel.Name = "scaleCommandsLayoutPanel";
			this.scaleCommandsLayoutPanel.RowCount = 1;
			this.scaleCommandsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.scaleCommandsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 59F));
			this.scaleCommandsLayoutPanel.Size = new System.Drawing.Size(598, 59);
			this.scaleCommandsLayoutPanel.TabIndex = 40;
			// 
			// m_tlpButtons
			// 
			this.m_tlpButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_tlpButtons.ColumnCount = 1;
			this.m_tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.m_tlpButtons.Location = new System.Drawing.Point(12, 257);
			this.m_tlpButtons.Name = "m_tlpButtons";
			this.m_tlpButtons.RowCount = 1;
			this.m_tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.m_tlpButtons.Size = new System.Drawing.Size(649, 445);
			this.m_tlpButtons.TabIndex = 41;
			// 
			// m_btn1
			// 
			this.m_btn1.AllowResizeOfFont = false;
			this.m_btn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_btn1.Font = new System.Drawing.Font("Verdana", 20.25F);
			this.m_btn1.HideKey = null;
			this.m_btn1.LocalizationKey = null;
			this.m_btn1.Location = new System.Drawing.Point(722, 613);
			this.m_btn1.Margin = new System.Windows.Forms.Padding(20);
			this.m_btn1.MinimumFontSize = 8F;
			this.m_btn1.Name = "m_btn1";
			this.m_btn1.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
			this.m_btn1.Size = new System.Drawing.Size(294, 77);
			this.m_btn1.TabIndex = 42;
			this.m_btn1.Text = "button1";
			this.m_btn1.UseVisualStyleBackColor = false;
			this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
			// 
			// EnterWeightItemQuantityCombinedScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_btn1);
			this.Controls.Add(this.m_tlpButtons);
			this.Controls.Add(this.numericKeyboard1);
			this.Controls.Add(this.scaleCommandsLayoutPanel);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.m_txtScaleWeight);
			this.Name = "EnterWeightItemQuantityCombinedScreen";
			this.Controls.SetChildIndex(this.m_txtScaleWeight, 0);
			this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
			this.Controls.SetChildIndex(this.scaleCommandsLayoutPanel, 0);
			this.Controls.SetChildIndex(this.numericKeyboard1, 0);
			this.Controls.SetChildIndex(this.m_tlpButtons, 0);
			this.Controls.SetChildIndex(this.m_keyboard, 0);
			this.Controls.SetChildIndex(this.m_btn1, 0);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.scaleCommandsLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
