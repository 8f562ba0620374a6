/*
 * Lets the user set a time of day on a TimeProvider control and returns it through a reply
 * channel, or sends a back request. The host sets the reply channel, an optional default time, an
 * information message key and toolbar settings before load. OnLoad sets the static
 * DateTimeHelper.CultureToUse to the localizer's default culture, and the Disposed handler resets
 * it to null, so the setting lasts as long as the screen. Forward or Enter calls SendTime, which
 * rejects an empty time and otherwise runs ForwardValidation before replying.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	public class EnterTimeScreen : BaseScreen, IEnterTimeScreen
	{
		private IEnterTimeScreenReply m_replyChannel;
		private TimeSpan? m_defaultTime;
		private string m_information;
		private bool m_allowToGoBack;
        private ToolBarButtons m_enabledToolBarButtons;

		private System.ComponentModel.IContainer components;
		[ControlCustomization("lblInformation", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblInformation;
		private TimeProvider m_timeProvider;
		private System.Windows.Forms.TableLayoutPanel m_tlp;
		[ControlCustomization("btn1", false)]
		private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;

		public EnterTimeScreen()
		{
			InitializeComponent();
			this.Disposed += new EventHandler(EnterTimeScreen_Disposed);
		}

		/// <summary>
		/// Clears the static culture set in OnLoad, so it does not outlive this screen.
		/// </summary>
		private void EnterTimeScreen_Disposed(object sender, EventArgs e)
		{
			DateTimeHelper.CultureToUse = null;
		}

		public IEnterTimeScreenReply ReplyChannel
		{
			set { m_replyChannel = value; }
		}

		public string Information
		{
			set { m_information = value; }
		}

		public TimeSpan? DefaultTime
		{
			set { m_defaultTime = value; }
		}

		public bool AllowToGoBack
		{
			set { m_allowToGoBack = value; }
		}

        public int EnabledToolBarButtons
        {
            set { m_enabledToolBarButtons = (ToolBarButtons)value; }
        }

		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			// Enter submits no matter which control has focus, and this override never calls the
			// base handler for any key.
			if (e.KeyChar == '\r')
			{
				SendTime();
				e.Handled = true;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			DateTimeHelper.CultureToUse = ScreenLocalizer.ResourceStore.DefaultCulture;
			
            // Uses the same rule as the other screens: explicit buttons win, otherwise Forward,
            // plus Back when going back is allowed.
            ToolBarButtons toolbarButtons = m_enabledToolBarButtons != ToolBarButtons.None ? m_enabledToolBarButtons : m_allowToGoBack ? ToolBarButtons.Forward | ToolBarButtons.Back : ToolBarButtons.Forward;
			EnableToolBarButtons(toolbarButtons);

			// The label is filled only when both a default time and a message key are set. For
			// example, a default of 08:30:00 with a key shows the message, a line break, then
			// 08:30:00. With no default time, the control starts at the current time of day.
			if (m_defaultTime.HasValue)
			{
				if (!string.IsNullOrEmpty(m_information))
				{
					this.m_lblInformation.Text = GetMessage(m_information) + Environment.NewLine + m_defaultTime.Value.ToString();
				}
				else
				{
					this.m_lblInformation.Text = "";
				}
				m_timeProvider.Time = m_defaultTime.Value;
			}
			else
			{
				this.m_lblInformation.Text = "";
				m_timeProvider.Time = System.DateTime.Now.TimeOfDay;
			}

			// Prompt texts are set before base.OnLoad, and focus is given only after it.
			m_timeProvider.EnterHours = GetMessage("MSG_LBL_ENTER_DATE_INFO_HOUR");
			m_timeProvider.EnterMinutes = GetMessage("MSG_LBL_ENTER_DATE_INFO_MINUTES");
			m_timeProvider.EnterSeconds = GetMessage("MSG_LBL_ENTER_DATE_INFO_SECONDS");

			base.OnLoad(e);

			this.m_timeProvider.Focus();
		}

		protected override void Forward()
		{
			SendTime();
		}

		protected override void Back()
		{
			SendBackRequested();
		}

		private void SendTime()
		{      
			// A null Time is reported as incorrect input and focus returns to the control. A value
			// goes through ForwardValidation and then PrepareToSendReply before TimeEntered.
			if (m_timeProvider.Time != null)
			{
				if (!ForwardValidation())
				{
					return;
				}
				PrepareToSendReply();
				m_replyChannel.TimeEntered(m_timeProvider.Time.Value);
			}
			else
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_ENTERED_TIME_INCORRECT"), false);
				this.m_timeProvider.Focus();
			}
		}

		private void SendBackRequested()
		{
			PrepareToSendReply();
			m_replyChannel.BackRequested();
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
		/// Only the information label goes into the one-row table; the table and the time control
		/// are added to the screen directly.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_lblInformation = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_timeProvider = new TimeProvider();
			this.m_tlp = new System.Windows.Forms.TableLayoutPanel();
			this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
			this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
			this.m_tlp.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_lblInformation
			// 
			this.m_lblInformation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lblInformation.LocalizationKey = null;
			this.m_lblInformation.Location = new System.Drawing.Point(3, 0);
			this.m_lblInformation.Name = "m_lblInformation";
			this.m_lblInformation.Size = new System.Drawing.Size(234, 107);
			this.m_lblInformation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
			this.m_lblInformation.TabIndex = 30;
			this.m_lblInformation.Text = "Information Comes Here";
			this.m_lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_lblInformation.UseMnemonic = false;
			// 
			// m_timeProvider
			// 
			this.m_timeProvider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_timeProvider.Time = new System.TimeSpan(0, 0, 0);
			this.m_timeProvider.Location = new System.Drawing.Point(0, 35);
			this.m_timeProvider.Name = "m_timeProvider";
			this.m_timeProvider.Size = new System.Drawing.Size(240, 88);
			this.m_timeProvider.TabIndex = 31;
			// 
			// m_tlp
			// 
			this.m_tlp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_tlp.ColumnCount = 1;
			this.m_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlp.Controls.Add(this.m_lblInformation, 0, 0);
			this.m_tlp.Location = new System.Drawing.Point(0, 123);
			this.m_tlp.Name = "m_tlp";
			this.m_tlp.RowCount = 1;
			this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlp.Size = new System.Drawing.Size(240, 160);
			this.m_tlp.TabIndex = 32;
			// 
			// EnterTimeScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_tlp);
			this.Controls.Add(this.m_timeProvider);
			this.Name = "EnterDateScreen";
			this.Controls.SetChildIndex(this.m_timeProvider, 0);
			this.Controls.SetChildIndex(this.m_tlp, 0);
			this.m_tlp.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#region IBaseScreen Members

		/// <summary>
		/// These explicit IBaseScreen setters pass values straight to the base screen's properties.
		/// </summary>
		IBaseScreenReply IBaseScreen.BaseReplyChannel
		{
			set { base.BaseReplyChannel = value; }
		}

		Foundation.Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
		{
			set { base.ListOfQuickAccessButtons = value; }
		}

		string IBaseScreen.CallingWorkflow
		{
			set { base.CallingWorkflow = value; }
		}

		#endregion
	}
}
