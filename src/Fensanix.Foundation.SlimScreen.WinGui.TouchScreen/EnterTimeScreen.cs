/*
 * A touch-screen Windows Forms screen that lets the user enter a time of day with a time field and
 * an on-screen numeric keypad, then answers through a reply channel. The caller sets the
 * write-only properties before the screen loads, and OnLoad reads them to set up the toolbar, the
 * information label and the starting time. The Enter key and Forward both go through SendTime,
 * which checks the entry and calls TimeEntered, while Back calls BackRequested. The DateTimeHelper
 * culture is shared static state: it is set on load and cleared on dispose.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
	public class EnterTimeScreen : BaseScreen,
		IEnterTimeScreen,
		IBaseScreen
	{
		/// <summary>
		/// Receives exactly one of TimeEntered or BackRequested for each reply the screen sends.
		/// </summary>
		private IEnterTimeScreenReply m_replyChannel;
		private TimeSpan? m_defaultTime;
		private string m_information;
		private bool m_allowToGoBack;

		/// <summary>
		/// Stays None unless the caller sets it, which lets OnLoad fall back to the default chosen
		/// from m_allowToGoBack.
		/// </summary>
		private ToolBarButtons m_enabledToolBarButtons;

		private IContainer components;

		[ControlCustomization("lblInformation", false)]
		private TransparentStyledLabel m_lblInformation;

		private TimeProvider m_timeProvider;

		private TableLayoutPanel m_tlp;

		private NumericKeyboard numericKeyboard1;

		public EnterTimeScreen()
		{
			InitializeComponent();
			Disposed += EnterTimeScreen_Disposed;
		}

		/// <summary>
		/// OnLoad sets the shared DateTimeHelper culture; resetting it on dispose keeps it from
		/// applying after this screen is gone.
		/// </summary>
		void EnterTimeScreen_Disposed(object sender, EventArgs e)
		{
			DateTimeHelper.CultureToUse = null;
		}

		public IEnterTimeScreenReply ReplyChannel
		{
			set
			{
				m_replyChannel = value;
			}
		}
		
		public string Information
		{
			set
			{
				m_information = value;
			}
		}

		public TimeSpan? DefaultTime
		{
			set
			{
				m_defaultTime = value;
			}
		}
		public bool AllowToGoBack
		{
			set
			{
				m_allowToGoBack = value;
			}
		}

		/// <summary>
		/// The int is cast straight to the ToolBarButtons enum, so it is not checked against the
		/// defined values.
		/// </summary>
		public int EnabledToolBarButtons
		{
			set { m_enabledToolBarButtons = (ToolBarButtons)value; }
		}

		/// <summary>
		/// Other keys leave e.Handled false, so they keep their normal handling.
		/// </summary>
		public override void InterceptKeyPress(KeyPressEventArgs e)
		{
			// The Enter key confirms just like Forward.
			if (e.KeyChar == (char)Keys.Enter)
			{
				SendTime();
				e.Handled = true;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			DateTimeHelper.CultureToUse = ScreenLocalizer.ResourceStore.DefaultCulture;
			// set toolbar buttons
			ToolBarButtons defaultButtons = m_enabledToolBarButtons;
			// Explicitly enabled buttons replace the default; only with none set does the screen
			// pick the back arrow if going back is allowed, else backspace.
			if(defaultButtons == ToolBarButtons.None)
			{
				defaultButtons |= m_allowToGoBack ? ToolBarButtons.Back : ToolBarButtons.None; 
			}
			EnableToolBarButtons(defaultButtons);


			if (m_defaultTime != null)
			{
				// The information line shows the message and the default time only when both are
				// given; otherwise it is blanked, including the designer's placeholder text.
				if (!string.IsNullOrEmpty(m_information))
				{
					StringBuilder builder = new StringBuilder();
					builder.Append(GetMessage(m_information));
					builder.Append(Environment.NewLine);
					// TimeSpan's default format is used; for example, 1 hour 30 minutes prints as
					// 01:30:00.
					builder.Append(m_defaultTime.Value.ToString());
					m_lblInformation.Text = builder.ToString();
				}
				else
				{
					m_lblInformation.Text = "";
				}

				// Both branches overwrite the 00:00:00 that the designer puts in the field.
				m_timeProvider.Time = m_defaultTime.Value;
			}
			else
			{
				m_lblInformation.Text = "";
				// Without a default the field is prefilled with the current time of day, e.g.
				// 14:05:30.
				m_timeProvider.Time = DateTime.Now.TimeOfDay;
			}

			// The prompts for each part of the time come from localized messages, so the culture
			// that was just set applies here.
			m_timeProvider.EnterHours = GetMessage("MSG_LBL_ENTER_DATE_INFO_HOUR");
			m_timeProvider.EnterMinutes = GetMessage("MSG_LBL_ENTER_DATE_INFO_MINUTES");
			m_timeProvider.EnterSeconds = GetMessage("MSG_LBL_ENTER_DATE_INFO_SECONDS");

			base.OnLoad(e);
			// Focus the time field last so keypad entry goes to it.
			m_timeProvider.Focus();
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
			// A null time means no valid entry: the user is warned and no reply is sent.
			if (m_timeProvider.Time != null)
			{
				// When validation fails, the method returns without a reply, and the screen stays
				// open with the entry kept.
				if (!this.ForwardValidation())
				{
					return;
				}

				// m_replyChannel must be set before the user can confirm or go back.
				PrepareToSendReply();
				// PrepareToSendReply is called right before each reply, both here and in
				// SendBackRequested.
				m_replyChannel.TimeEntered(m_timeProvider.Time);
			}
			else
			{
				NotifyInvalidInput(GetMessage("MSG_ERROR_ENTERED_TIME_INCORRECT"), false);
				m_timeProvider.Focus();
			}
		}

		private void SendBackRequested()
		{
			PrepareToSendReply();
			m_replyChannel.BackRequested();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The label sits in a one-cell table layout that fills a 1024x170 area. Each SetChildIndex
		/// call moves a control to index 0, so the keypad ends up in front, then the table, then
		/// the time field.
		/// </summary>
		private void InitializeComponent()
		{
			m_lblInformation = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            m_timeProvider = new TimeProvider();
            this.numericKeyboard1 = new NumericKeyboard();
            this.m_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.m_tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInformation
            // 
            this.m_lblInformation.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right));
            this.m_lblInformation.LocalizationKey = null;
            this.m_lblInformation.Location = new System.Drawing.Point(29, 225);
            this.m_lblInformation.Name = "m_lblInformation";
            this.m_lblInformation.Size = new System.Drawing.Size(1024, 100);
            this.m_lblInformation.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Yellow30;
            this.m_lblInformation.TabIndex = 30;
            this.m_lblInformation.Text = "Information Comes Here";
            this.m_lblInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblInformation.UseMnemonic = false;
            // 
            // timeProvider
            // 
            this.m_timeProvider.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.m_timeProvider.Time = new System.TimeSpan(0, 0, 0);
            this.m_timeProvider.Location = new System.Drawing.Point(0, 81);
            this.m_timeProvider.Name = "m_timeProvider";
            this.m_timeProvider.Size = new System.Drawing.Size(1024, 88);
            this.m_timeProvider.TabIndex = 31;
            // 
            // numericKeyboard1
            // 
            this.numericKeyboard1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.numericKeyboard1.Location = new System.Drawing.Point(351, 371);
            this.numericKeyboard1.Name = "numericKeyboard1";
            this.numericKeyboard1.Size = new System.Drawing.Size(323, 321);
            this.numericKeyboard1.TabIndex = 32;
            // 
            // m_tlp
            // 
            this.m_tlp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlp.ColumnCount = 1;
            this.m_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp.Controls.Add(this.m_lblInformation, 0, 0);
            this.m_tlp.Location = new System.Drawing.Point(0, 170);
            this.m_tlp.Name = "m_tlp";
            this.m_tlp.RowCount = 1;
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp.Size = new System.Drawing.Size(1024, 170);
            this.m_tlp.TabIndex = 32;
            // 
            // EnterTimeScreen
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.m_tlp);
            this.Controls.Add(this.m_timeProvider);
            this.Controls.Add(this.numericKeyboard1);
            this.Name = "EnterTimeScreen";
            this.Controls.SetChildIndex(this.m_timeProvider, 0);
            this.Controls.SetChildIndex(this.m_tlp, 0);
            this.Controls.SetChildIndex(this.numericKeyboard1, 0);
            this.m_tlp.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        /// <summary>
        /// These explicit interface setters pass the values to the base class, so a caller holding
        /// only IBaseScreen can still set them.
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { base.BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
        }
    }
}
