/*
 * A touch screen where the operator picks a production order line from a grid of generated item
 * buttons and submits a quantity for it, typed on a numeric keypad or read from a scale. The
 * caller sets the write-only properties before the screen loads. OnLoad copies them into the
 * quantity control, builds the item buttons, and in scale mode creates a hardware environment and
 * client, asks the scale to stream weights and starts a 100 ms timer that drives the environment.
 * Weight events come in through the client's message callback and are handed to the UI thread with
 * BeginInvoke. Clicking an item sends the typed or weighed quantity, with that row's item code and
 * order keys, through the reply channel; hiding the screen stops the timer, disables the scale and
 * terminates the environment.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.WinGui;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
	public partial class EnterItemQuantityCombinedScreen : BaseScreen, IEnterItemQuantityCombinedScreen, IBaseScreen
	{
		/// <summary>
		/// ScaleLostTimeoutMs is used by both timers: the hardware timer sends the weight request
		/// again after this much silence, and the animation timer clears the shown weight when no
		/// new reading arrived in that time.
		/// </summary>
		private struct Defs {
			public const int ScaleLostTimeoutMs = 3000;
		}

		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region private attributes
		/// <summary>
		/// Every reply path (item click, extra button, Back) calls this directly, so it must be set
		/// before the operator can click anything.
		/// </summary>
		private IEnterItemQuantityCombinedScreenReply m_replyChannel = null;
        private string m_buttonKey;
		private double m_initialQuantity = 0;
		/// <summary>
		/// Null means no maximum; OnLoad then blanks both maximum labels instead of showing a
		/// value.
		/// </summary>
		private double? m_maximumQuantity = null;
		private string m_uom;
		private string m_innerUom;
		private double m_innerQuantity = 0;
		private int m_numberOfDigitsAfterDecimal = 0;
		private bool m_allowNegative = false;
        /// <summary>
        /// Set through ProductionOrderLineDS; SetItemButtons reads Tables[0] and rewrites its
        /// DefaultView.RowFilter, so this must be set before OnLoad runs.
        /// </summary>
        private DataSet m_dsProductionOrderLine = null;		

		#region HW Interfacing
		private HWInterfacing.IEnvironment m_hwEnvironment;
		private HWInterfacing.Clients.InternalClient m_hwClient;
		private int m_hwReqSeq = 0;
		/// <summary>
		/// Each tick calls m_hwEnvironment.Process, so environment processing and the repeated
		/// weight requests happen on the UI thread.
		/// </summary>
		private System.Windows.Forms.Timer m_hwTimer; // requires UI thread
		/// <summary>
		/// "Scale1" for an embedded provider, otherwise the first path segment of the ScaleSettings
		/// URI; weight events for any other device name are ignored.
		/// </summary>
		private string m_hwScaleDeviceName;
		/// <summary>
		/// Only set when the settings URI has a second path segment; EnableScale adds the sub-unit
		/// attribute only when this is non-empty.
		/// </summary>
		private string m_hwScaleSubUnit;
		/// <summary>
		/// Tick of the last accepted weight event or of the last enable request; the hardware timer
		/// compares it with ScaleLostTimeoutMs.
		/// </summary>
		private int m_hwScaleLastCommTick;
		/// <summary>
		/// NaN means no current reading; since NaN &gt; 0 is false, btn_Click cannot submit a
		/// weight until a real positive value arrives.
		/// </summary>
		private double m_scaleWeight;
		private string m_scaleUom;
		/// <summary>
		/// Tick of the last reading put on screen, read by the animation timer to blank out a stale
		/// value.
		/// </summary>
		private int m_scaleWeightTick;
        /// <summary>
        /// Lets the 100 ms timer log a repeating exception once, logging again only when the
        /// message text changes.
        /// </summary>
        private string m_hwEnvironment_LastExceptionMessage;
		#endregion HW Interfacing

		#endregion private attributes

		#region Controls

		[ControlCustomization("lblDummy", false)]
        private System.Windows.Forms.Label m_lblDummy;

		private Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard m_numericKeyboard;
        [ControlCustomization("lblMaxQuantityToProduce", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblMaxQuantityToProduce;

        [ControlCustomization("lblMaxQty", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblMaxQty;
        
		#endregion Controls
        private QuantityProvider m_quantityProvider;		

		/// <summary>
		/// initializes the screen
		/// </summary>
		public EnterItemQuantityCombinedScreen()
		{
			InitializeComponent();
			// Back is the only toolbar button enabled; the Back override turns it into a
			// BackRequested reply.
			EnableToolBarButtons(ToolBarButtons.Back);

			// Overrides the default page size of 49 buttons; a missing, empty or non-integer
			// setting keeps 49.
			string numberOfButtons = ConfigurationManager.AppSettings["Fensanix.Screen.IEnterItemQuantityCombinedScreen.MaxNumberOfButtons"];
			int number;
			if (!string.IsNullOrEmpty(numberOfButtons) && int.TryParse(numberOfButtons, out number))
			{
				m_maxButtons = number;
			}
		}

        /// <summary>
        /// SetItemButtons reads the item description, item code, UOM and UOM2 columns from
        /// Tables[0], and btn_Click reads the item code, order line number and doc entry from the
        /// chosen row.
        /// </summary>
        public DataSet ProductionOrderLineDS
        {
          set
          {
            KnownDataSets.ProductionOrderLineDataSet.ValidateMatchesDataSet(value);
            m_dsProductionOrderLine = value;
          }
        }
		/// <summary>
		/// implements IEnterItemQuantityCombinedScreen.ReplyChannel
		/// </summary>
		public IEnterItemQuantityCombinedScreenReply ReplyChannel
		{
			set { m_replyChannel = value; }
		}

        /// <summary>
        /// implements IEnterItemQuantityCombinedScreen.NumberOfDigitsAfterDecimal
        /// </summary>
        public int NumberOfDigitsAfterDecimal
		{
			set { m_numberOfDigitsAfterDecimal = value; }
		}

		/// <summary>
		/// implements IEnterItemQuantityCombinedScreen.ButtonKey
		/// </summary>
		/// <childrenproperty name="ButtonKey">
		///		<comments>This is the name of the button to be displayed 
		///		in the optional IEnterItemQuantityCombinedScreen button</comments>
		/// </childrenproperty>
		public string ButtonKey
		{
			set { m_buttonKey = value;}
		}

		/// <summary>
		/// implements IEnterItemQuantityCombinedScreen.InitialQuantity
		/// </summary>
		public double InitialQuantity
		{
			set { m_initialQuantity = value; }
		}

		/// <summary>
		/// implements IEnterItemQuantityCombinedScreen.MaximumQuantity
		/// </summary>
		public double? MaximumQuantity
		{
			set { m_maximumQuantity = value; }
		}

		/// <summary>
		/// implements IEnterItemQuantityCombinedScreen.UOM
		/// </summary>
		public string UOM
		{
			set { m_uom = value; }
		}

		/// <summary>
        /// implements IEnterItemQuantityCombinedScreen.InnerUOM
		/// </summary>
		public string InnerUOM
		{
			set { m_innerUom = value; }
		}

		/// <summary>
        /// implements IEnterItemQuantityCombinedScreen.InnerQuantity
		/// </summary>
		public double InnerQuantity
		{
			set { m_innerQuantity = value; }
		}

		/// <summary>
        /// implements IEnterItemQuantityCombinedScreen.AllowNegative
		/// </summary>
		public bool AllowNegative
		{
			set { m_allowNegative = value; }
		}

		/// <summary>
		/// ScaleProviderType "-" selects manual entry; any other non-empty value starts an embedded
		/// environment for that provider; null or empty with ScaleSettings set uses a proxy built
		/// from the settings URI.
		/// </summary>
		public string ScaleProviderType { private get; set; }
		public int ScaleDecimals { private get; set; }
		public double ScaleMaxWeight { private get; set; }
		public string ScaleSettings { private get; set; }
		#region Handlers implementing UI behavior

		protected override void OnLoad(EventArgs e)
		{
			m_btnScale2Manual.Text = GetMessage("MSG_BUTTON_ENTER_WEIGHT_MANUALLY");

			// For example, a maximum of 12.5 shows "12.5" through double's ToString in the current
			// culture.
			if (m_maximumQuantity != null)
			{
                m_lblMaxQty.Text = GetMessage("MSG_LBL_MAXIMUM_QUANTITY");
                m_lblMaxQuantityToProduce.Text = m_maximumQuantity.ToString();
			}
			else
			{
                m_lblMaxQty.Text = "";
                m_lblMaxQuantityToProduce.Text = "";                
			}

            // The optional extra button keeps its key in Tag, and m_btn1_Click sends that key back
            // through ButtonClicked.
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

			// An empty filter shows all rows on page 1, and any leftover RowFilter is cleared.
			SetItemButtons("");

			m_quantityProvider.SetCurrentQuantity(m_initialQuantity, m_numberOfDigitsAfterDecimal, m_maximumQuantity);
			m_quantityProvider.UOM = m_uom;
			m_quantityProvider.InnerQuantity = m_innerQuantity;
			m_quantityProvider.InnerUOM = m_innerUom;
			m_quantityProvider.AllowNegative = m_allowNegative;
			// Zero is allowed in the control, but btn_Click only replies when the quantity is
			// greater than zero.
			m_quantityProvider.AllowZero = true;

			if (ScaleProviderType == "-") // manual entry
			{
				m_quantityProvider.Select();
				m_quantityProvider.Focus();
			}
			else // scale mode
			{
				// Scale mode hides both keyboards and the typed quantity; the manual-entry button
				// can bring them back.
				m_quantityProvider.Visible = false;
				this.pnlScaleWeight.Visible = true;
				m_numericKeyboard.Visible = false;
				m_keyboard.Visible = false;
				// Until the first event arrives the screen shows "---" and NaN, and the tick is
				// reset so the animation timer measures its 3000 ms from load.
				this.m_scaleWeight = double.NaN;
				this.m_scaleWeightTick = Environment.TickCount;
				this.m_txtScaleWeight.Text = "---";

				// If both ScaleProviderType and ScaleSettings are null or empty, no environment is
				// made: the panel keeps showing "---" and only the manual button leads to a usable
				// quantity.
				if (!string.IsNullOrEmpty(ScaleProviderType))
				{
					m_hwEnvironment = new HWInterfacing.Environment("<embedded>");
					m_hwScaleDeviceName = "Scale1";
				}
				else if (!string.IsNullOrEmpty(ScaleSettings))
				{
					m_hwEnvironment = new HWInterfacing.EnvironmentProxy(ScaleSettings);
					// Segments[0] is the root "/", so Segments[1] is the device name; for example,
					// a path "/Scale2/A" gives device "Scale2" and sub-unit "A".
					Uri uri = new Uri(ScaleSettings);
					m_hwScaleDeviceName = uri.Segments[1].TrimEnd('/');
					if (uri.Segments.Length >= 3)
						m_hwScaleSubUnit = uri.Segments[2].TrimEnd('/');
				}
				if (m_hwEnvironment != null)
				{
					m_hwClient = new HWInterfacing.Clients.InternalClient();
					m_hwClient.Environment = m_hwEnvironment;
					m_hwClient.OnMsgReceived += m_hwClient_OnMsgReceived;

					m_hwReqSeq = new Random().Next();

					if (!string.IsNullOrEmpty(ScaleProviderType))
					{
						// Registers the device under m_hwScaleDeviceName with the provider type
						// and with ScaleSettings as connection string, before EnableScale asks
						// that device for weights.
						HWInterfacing.Data.IDataBlock cmd = m_hwClient.DataParser.GetNewDataBlock("env");
						cmd.SetAttribute("cmd", "add-devices");
						HWInterfacing.Data.IDataBlock dev = cmd.GetNewChild("dev");
						dev.SetAttribute("name", m_hwScaleDeviceName);
						dev.SetAttribute("provider", ScaleProviderType);
						dev.SetAttribute("conn-str", ScaleSettings);
						dev.SetAttribute("mode", "enabled");
						m_hwClient.ProcessCommand(cmd);
					}

					// EnableScale needs m_hwClient, so it is only called once the client exists;
					// it also resets the silence clock before the timer starts.
					this.EnableScale(true);
					m_hwTimer = new System.Windows.Forms.Timer();
					m_hwTimer.Interval = 100; // 100ms
					m_hwTimer.Tick += m_hwTimer_Tick;
					m_hwTimer.Start();
				}
			}

			base.OnLoad(e);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Order matters: the timer stops first so Process is not called on an environment
			// being terminated, and the weight stream is disabled before the client closes.
			if (!this.Visible)
			{
				if (m_hwTimer != null)
				{
					m_hwTimer.Stop();
				}
				if (m_hwClient != null)
				{
					EnableScale(false);
					m_hwClient.Close();
				}
				if (m_hwEnvironment != null)
				{
					m_hwEnvironment.Terminate(true);
				}
			}
		}

		/// <summary>
		/// Handler for the generated item buttons, whose Tag holds the DataRow. The typed quantity
		/// is used when that control is visible and positive; otherwise a positive scale weight is
		/// used. Zero, negative or NaN values send nothing and show no message.
		/// </summary>
		private void btn_Click(object sender, EventArgs e)
		{
			if (sender is System.Windows.Forms.Button)
			{
	            DataRow row = (sender as System.Windows.Forms.Button).Tag as System.Data.DataRow;

	            if (row != null)
	            {
					if (m_quantityProvider.Visible && m_quantityProvider.CurrentQuantity > 0)
					{
						// Called before each reply, as in m_btn1_Click and SendBackRequested.
						PrepareToSendReply();

						string itemCode = row[KnownDataSets.ProductionOrderLineDataSet.Columns.ITEMCODE.Name] as string;
						int prodOrdLineNum = Convert.ToInt32(row[KnownDataSets.ProductionOrderLineDataSet.Columns.PRODUCTION_ORDER_LINE_NUM.Name]);
						int prodOrdDocEntry = Convert.ToInt32(row[KnownDataSets.ProductionOrderLineDataSet.Columns.PRODUCTION_ORDER_DOC_ENTRY.Name]);

						m_replyChannel.ItemQuantityEntered(m_quantityProvider.CurrentQuantity, itemCode, prodOrdLineNum, prodOrdDocEntry );
					}
					else if (pnlScaleWeight.Visible && m_scaleWeight > 0)
					{
						PrepareToSendReply();

						string itemCode = row[KnownDataSets.ProductionOrderLineDataSet.Columns.ITEMCODE.Name] as string;
						int prodOrdLineNum = Convert.ToInt32(row[KnownDataSets.ProductionOrderLineDataSet.Columns.PRODUCTION_ORDER_LINE_NUM.Name]);
						int prodOrdDocEntry = Convert.ToInt32(row[KnownDataSets.ProductionOrderLineDataSet.Columns.PRODUCTION_ORDER_DOC_ENTRY.Name]);
						
						m_replyChannel.ItemQuantityEntered(m_scaleWeight, itemCode, prodOrdLineNum, prodOrdDocEntry);
					}
	            }
			}

		}

        private void m_btn1_Click(object sender, EventArgs e)
        {
	    	PrepareToSendReply();
            m_replyChannel.ButtonClicked(Convert.ToString(((System.Windows.Forms.Button)sender).Tag));
        }

		protected override void Back()
		{
			SendBackRequested();
		}

		/// <summary>
		/// Accepts only "dev" blocks for this scale with cmd "event:cur-weight" and error 0; a
		/// missing error attribute converts to the default 0.
		/// </summary>
		private void m_hwClient_OnMsgReceived(HWInterfacing.Clients.InternalClient sender, HWInterfacing.Data.IDataBlock data)
		{
			if (data.GetName() == "dev" && data.GetAttribute("name") == m_hwScaleDeviceName)
			{
				string cmd = data.GetAttribute("cmd");
				int error = Foundation.Convertors.SystemInt32Convertor.ObjectToInt(data.GetAttribute("error"), 0);
				if (cmd == "event:cur-weight" && error == 0)
				{
					// Set before parsing, so any accepted weight event counts as contact even when
					// its net value does not parse.
					m_hwScaleLastCommTick = Environment.TickCount;

					double netWeight;
					// Invariant culture, so "12.345" reads as 12.345 on every locale; an
					// unparsable value leaves the display unchanged.
					if (double.TryParse(data.GetAttribute("net"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out netWeight))
					{
						// Field updates and the text box change run on the UI thread; the weight
						// is passed as an argument, while the unit is read from the data block
						// inside the delegate.
						this.BeginInvoke((Action<double>)((double netWeight2) =>
						{
							m_scaleUom = data.GetAttribute("uom");
							m_scaleWeight = netWeight2;
							m_scaleWeightTick = Environment.TickCount;
							UpdateScaleWeightTextBox();
						}), netWeight);
					}
				}
			}
		}

		/// <summary>
		/// After 3000 ms without a weight event the request is sent again, and EnableScale resets
		/// the clock; for example, silence from tick 10000 gives requests at 13000, 16000, and so
		/// on.
		/// </summary>
		private void m_hwTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				m_hwEnvironment.Process();
				if (Environment.TickCount - m_hwScaleLastCommTick >= Defs.ScaleLostTimeoutMs)
				{
					this.EnableScale(true);
				}
			}
			catch (Exception ex)
			{
                // Exceptions are caught here so a failing environment does not stop the timer;
                // identical messages are logged only once in a row.
                if (ex.Message != m_hwEnvironment_LastExceptionMessage) {
                    m_hwEnvironment_LastExceptionMessage = ex.Message;
                    s_log.Error("", ex);
                }				
			}
		}

        /// <summary>
        /// Builds a cur-weight request for this device: count "0" when enabling, "-1" when
        /// disabling, delay "300". Resetting the tick first gives the scale a full 3000 ms to
        /// answer.
        /// </summary>
        private void EnableScale(bool enable)
        {
            m_hwScaleLastCommTick = Environment.TickCount;
            HWInterfacing.Data.IDataBlock cmd = m_hwClient.DataParser.GetNewDataBlock("dev");
            cmd.SetAttribute("name", m_hwScaleDeviceName);
            if (!string.IsNullOrEmpty(m_hwScaleSubUnit))
            {
                cmd.SetAttribute("sub-unit", m_hwScaleSubUnit);
            }
            cmd.SetAttribute("cmd", "cur-weight");
            cmd.SetAttribute("count", enable ? "0" : "-1"); // -1: disable
            cmd.SetAttribute("delay", "300");
            m_hwClient.ProcessCommand(cmd);
        }

		private void UpdateScaleWeightTextBox()
		{
			// Formats the weight with ScaleDecimals; the stored scale unit is not part of this
			// text.
			m_txtScaleWeight.Text = Foundation.Utilities.FormattingHelper.FormatQuantity(m_scaleWeight, ScaleDecimals, "", "---");
		}
        #endregion Handlers implementing UI behavior

        /// <summary>
        /// Rebuilds the whole button grid: the search box in row 0, an optional paging row, then
        /// one page of item buttons. For example, 120 matches with 49 per page give 3 pages, 7
        /// columns (sqrt 49) and 7 + 1 + 1 = 9 grid rows; page 3 starts at index 98 and fills 22
        /// buttons.
        /// </summary>
        private void SetItemButtons(string text)
        {
            // A new filter text always returns to page 1; paging calls pass the same text and keep
            // the page.
            if (m_lastText != text) {
                m_buttonPaging = 1;
            }
            m_lastText =  text;

            // perform filtering
            if (!string.IsNullOrEmpty(text)) {
                string filterText = EscapeLikeValue(text);
                // Prefix match on description or code; the escaped text keeps wildcards and quotes
                // typed by the operator literal.
                m_dsProductionOrderLine.Tables[0].DefaultView.RowFilter = "ItemDescription LIKE '" + filterText + "*' OR ItemCode LIKE '" + filterText + "*'";
            }
            else if (m_dsProductionOrderLine.Tables[0].DefaultView.RowFilter.Length > 0) {
                m_dsProductionOrderLine.Tables[0].DefaultView.RowFilter = string.Empty;
            }

            // get number of rows to display
            int numberOfrows = m_dsProductionOrderLine.Tables[0].DefaultView.Count;
            int numberOfPages = 1;

            // if not all rows fit
            if (numberOfrows > m_maxButtons)
            {
                numberOfPages = Convert.ToInt32(Math.Ceiling(numberOfrows / (double)m_maxButtons));
                numberOfrows = m_maxButtons;

                // Brings a page number past the end back to the last page, because Next increments
                // without a limit.
                if (m_buttonPaging > numberOfPages) {
                    m_buttonPaging = numberOfPages;
                }
            }

            // calculate number of columns
            int numberOfColumns = (int)Math.Sqrt(numberOfrows);
            // With 6 or fewer items every button gets its own full-width row; with no matches this
            // also gives 1 column and a grid holding only the search box.
            if (numberOfrows <= 6) // to limit the buttons to one column for small screens
            {
                numberOfColumns = 1;
            }

            // calculate number rows
            int numberOfRows = (int)Math.Ceiling(numberOfrows / (float)numberOfColumns) + 1; // + 1 for search and paging button on top
            if (numberOfPages > 1) { numberOfRows++; }

            m_tlpButtons.Controls.Clear();
            // The search box is removed and added again below, so its handler is detached to avoid
            // re-entering this method; it is attached again after the box is placed.
            tb.TextChanged -= tb_TextChanged; // to stop reacting on change
            m_tlpButtons.RowStyles.Clear();
            m_tlpButtons.ColumnStyles.Clear();
            m_tlpButtons.ColumnCount = numberOfColumns;
            m_tlpButtons.RowCount = numberOfRows;
            int i, j;
            // create columns
            for (i = 0; i < numberOfColumns; i++)
            {
                this.m_tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            }
            // create rows
            for (i = 0; i < numberOfRows; i++)
            {
                if (i == 0) // for search inputbox on top
                {
                    m_tlpButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
                }
                else if (numberOfPages > 1 && i == 1)
                {
                    m_tlpButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 60)); // for paging buttons
                }
                else
                {
                    m_tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
                }
            }
            m_tlpButtons.Controls.Add(tb, 0, 0);
            tb.Width = 700;
            tb.Anchor = AnchorStyles.Top;

            this.m_tlpButtons.SetColumnSpan(tb, numberOfColumns);
            tb.TextChanged += tb_TextChanged;

            int startIndex;
            startIndex = 1;
            if (numberOfPages > 1) //paging buttons
            {
                startIndex++;
                var btnPrevious = new Fensanix.Foundation.WinGui.TouchScreen.Button();
                btnPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
                btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                // Font size shrinks by one point per three items, with integer division, down to
                // 9.25; 9 items give 17.25, 49 items give 9.25.
                btnPrevious.Font = new System.Drawing.Font("Verdana", Math.Max(20.25F - (numberOfrows / 3), 9.25F));
                btnPrevious.LocalizationKey = null;
                btnPrevious.Location = new System.Drawing.Point(4, 4);
                btnPrevious.Name = "m_btn_Previous";
                btnPrevious.MaximumSize = new System.Drawing.Size(60, 60);
                btnPrevious.Size = new System.Drawing.Size(60, 60);
                btnPrevious.Text = "";
                btnPrevious.UseVisualStyleBackColor = false;
                btnPrevious.Image = Properties.Resources.nav_left_blue;
                btnPrevious.Click += new System.EventHandler(this.btn_Click_Previous);

                m_tlpButtons.Controls.Add(btnPrevious, 0, 1);

                var btnNext = new Fensanix.Foundation.WinGui.TouchScreen.Button();
                btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
                btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                btnNext.Font = new System.Drawing.Font("Verdana", Math.Max(20.25F - (numberOfrows / 3), 9.25F));
                btnNext.LocalizationKey = null;
                btnNext.Location = new System.Drawing.Point(4, 4);
                btnNext.Name = "m_btn_Next";
                btnNext.MaximumSize = new System.Drawing.Size(60, 60);
                btnNext.Size = new System.Drawing.Size(60, 60);
                btnNext.Text = "";
                btnNext.UseVisualStyleBackColor = false;
                btnNext.Image = Properties.Resources.nav_right_blue;
                btnNext.Click += new System.EventHandler(this.btn_Click_Next);

                m_tlpButtons.Controls.Add(btnNext, numberOfColumns, 1);
            }

            // for buttons
            int startFrom = m_maxButtons * (m_buttonPaging - 1);
            for (i = startIndex; i < numberOfRows; i++)
            {
                for (j = 0; j < numberOfColumns; j++)
                {
                    // On the last page the view runs out before the grid does, leaving the
                    // remaining cells empty.
                    if (startFrom < m_dsProductionOrderLine.Tables[0].DefaultView.Count)
                    {
						var btn = new Fensanix.Foundation.WinGui.TouchScreen.Button();
						btn.Anchor = AnchorStyles.None;
						btn.Dock = DockStyle.Fill;
						btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
						btn.Font = new Font("Verdana", Math.Max(20.25F - (numberOfrows / 3), 9.25F));
						btn.LocalizationKey = null;
						btn.Location = new Point(4, 4);
						btn.Name = "m_btn_" + startFrom.ToString();
						btn.MaximumSize = new Size(600, 100);
						// The label uses UOM2 when it is non-empty and UOM otherwise, for example
						// "Flour (kg)".
						string uom2 = m_dsProductionOrderLine.Tables[0].DefaultView[startFrom][KnownDataSets.ProductionOrderLineDataSet.Columns.UOM2.Name] as string;
						btn.Text = string.Format("{0} ({1})", m_dsProductionOrderLine.Tables[0].DefaultView[startFrom][KnownDataSets.ProductionOrderLineDataSet.Columns.ITEMDESCRIPTION.Name] as string,
							!string.IsNullOrEmpty(uom2) ? uom2 : (m_dsProductionOrderLine.Tables[0].DefaultView[startFrom][KnownDataSets.ProductionOrderLineDataSet.Columns.UOM.Name] as string)
							);
						btn.UseVisualStyleBackColor = false;
						// The underlying DataRow, not the view row, is what btn_Click casts back
						// from Tag.
						btn.Tag = m_dsProductionOrderLine.Tables[0].DefaultView[startFrom].Row;
						btn.Click += new EventHandler(btn_Click);
						btn.AllowResizeOfFont = true;
						btn.MinimumFontSize = 8F;
                        m_tlpButtons.Controls.Add(btn, j, i);
                        startFrom++;
					}
                }
            }
        }

        /// <summary>
        /// Makes text safe inside a quoted RowFilter LIKE literal: '*', '%', '[' and ']' are
        /// wrapped in brackets and a single quote is doubled, so "50%'s" becomes "50[%]''s".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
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

        private void btn_Click_Previous(object sender, EventArgs e)
        {
            m_buttonPaging--;
            // Keeps the page at 1 or higher; the upper bound is enforced in SetItemButtons.
            if (m_buttonPaging < 1) {
                m_buttonPaging = 1;
            }
            SetItemButtons(tb.Text);
        }

        private void btn_Click_Next(object sender, EventArgs e)
        {
            m_buttonPaging++;
            SetItemButtons(tb.Text);
        }

        /// <summary>
        /// Search box created once and moved into every rebuilt grid; its text is the current
        /// filter.
        /// </summary>
        private Fensanix.Foundation.WinGui.TouchScreen.TextBox tb = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
        /// <summary>
        /// Items per page; may be replaced from configuration in the constructor.
        /// </summary>
        private int m_maxButtons = 49;
        private void tb_TextChanged(object sender, EventArgs e)
        {
            SetItemButtons(tb.Text);
            // Focus goes back to the box after the rebuild so typing can go on.
            tb.Focus();
        }

        /// <summary>
        /// One-based current page, reset to 1 whenever the filter text changes.
        /// </summary>
        private int m_buttonPaging = 1;
		private void SendBackRequested()
		{
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}

		private void DisplayMessage(string messageKey)
		{
			string message = GetMessage(messageKey);
			NotifyInvalidInput(message, false);
		}

		private void m_btnScale2Manual_Click(object sender, EventArgs e)
		{
			// Stops the weight stream if a client exists; the hardware timer and environment keep
			// running until the screen is hidden.
			if (m_hwClient != null)
			{
				this.EnableScale(false);
			}
			this.pnlScaleWeight.Visible = false;

			// With the quantity control visible, btn_Click now uses the typed quantity first.
			m_quantityProvider.Visible = true;
			this.m_numericKeyboard.Visible = true;
			m_quantityProvider.Select();
			m_quantityProvider.Focus();
		}

		private void tmrAnimation_Tick(object sender, EventArgs e)
		{
			// Runs every 500 ms; a reading older than 3000 ms is dropped so btn_Click cannot
			// submit a stale weight.
			if (Environment.TickCount - this.m_scaleWeightTick >= Defs.ScaleLostTimeoutMs)
			{
				m_scaleWeight = Double.NaN;
				this.m_txtScaleWeight.Text = "---";
			}
		}

/// <summary>
/// Starts null, so the first call with "" counts as a change and sets page 1.
/// </summary>
private string m_lastText;
	}
}
