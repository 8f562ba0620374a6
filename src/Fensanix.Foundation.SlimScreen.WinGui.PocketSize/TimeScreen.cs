/*
 * Shows a caption and a clock label that a WinForms timer refreshes every 500 ms. The caption
 * comes from GetMessage on the key set through MessageKey. It is set on load and again whenever
 * ScreenInitEnd reports a language change. The timer starts on the first load and is stopped and
 * disposed when the control's Disposed event fires. Clicking the time label calls TimeClicked on
 * the reply channel.
 */
using Fensanix.Foundation.Common;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Screen visualizer which shows current time in HH:mm:ss format. Refreshes
    /// every 500 ms. Notifies the reply channel when clicked on time.
    /// </summary>
    public class TimeScreen : BaseScreen, ITimeScreen
    {
        private ITimeScreenReply m_replyChannel;
        /// <summary>
        /// Not added to components, so it is released through TimeScreen_Disposed instead of
        /// Dispose(bool).
        /// </summary>
        private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();

        private string m_messageKey;
        private System.ComponentModel.IContainer components;
        [ControlCustomization("lblMessage", false)]
        private Fensanix.Foundation.WinGui.PocketSize.StyledLabel m_lblMessage;
        private System.Windows.Forms.TableLayoutPanel m_tlp;
        [ControlCustomization("lblTime", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Label m_lblTime;

        /// <summary>
        /// Initializes an instance.
        /// </summary>
        public TimeScreen()
        {
            InitializeComponent();
            m_timer.Interval = 500;
            m_timer.Tick += this.m_timer_Tick;
            // Hooking Disposed ensures the timer stops ticking once the control is gone.
            this.Disposed += TimeScreen_Disposed;
        }

        private void TimeScreen_Disposed(Object sender, EventArgs e)
        {
            if (m_timer != null)
            {
                m_timer.Stop();
                m_timer.Dispose();
            }
        }


        private void m_timer_Tick(object sender, EventArgs e)
        {
            // Each tick overwrites the label with the current local time, replacing the designer
            // placeholder text.
            m_lblTime.Text = DateTime.Now.ToString("HH:mmm:ss");
        }

        #region Screen visualizer callback implementation

        /// <summary>
        /// The caption text on the top of the screen.
        /// </summary>
        public string MessageKey
        {
            set { m_messageKey = value; }
        }

        /// <summary>
        /// Channel for bouncing back to screen logic.
        /// </summary>
        public ITimeScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        #endregion

        #region Base screen implementation

        /// <summary>
        /// Overriden in order to set the label text.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // The caption is set from the key before base loading, so MessageKey must be assigned
            // first.
            m_lblMessage.Text = GetMessage(m_messageKey);

            // The guard keeps a repeated load from restarting a timer that is already running.
            if (!m_timer.Enabled)
            {
                m_timer.Enabled = true;
                m_timer.Start();
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Invokes the ScreenInitEnd method as well.
        /// </summary>
        /// <param name="reason"></param>
        public override void ScreenInitEnd(ScreenInitializeReason reason)
        {
            // Calls from another thread are re-run on the UI thread with the same reason, and this
            // call then returns, so the body below runs only on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new ScreenInitDelegate(ScreenInitEnd), new object[] { reason });
                return;
            }
            // Only a language change refreshes the caption and Back button. Every reason is still
            // passed on to the base.
            if (reason == ScreenInitializeReason.LanguageChanged)
            {
                m_lblMessage.Text = GetMessage(m_messageKey);
                this.EnableToolBarButtons(ToolBarButtons.Back);
            }
            base.ScreenInitEnd(reason);
        }

        private void m_lblTime_Click(object sender, EventArgs e)
        {
            // Throws if ReplyChannel was never set.
            m_replyChannel.TimeClicked();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A two-row table in which the caption row sizes to its content and the time label fills
        /// the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblMessage = new Fensanix.Foundation.WinGui.PocketSize.StyledLabel();
            this.m_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblTime = new Fensanix.Foundation.WinGui.PocketSize.Label();
            this.m_tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblMessage
            // 
            this.m_lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblMessage.LocalizationKey = null;
            this.m_lblMessage.Location = new System.Drawing.Point(3, 0);
            this.m_lblMessage.Name = "m_lblMessage";
            this.m_lblMessage.Size = new System.Drawing.Size(246, 23);
            this.m_lblMessage.Style = Fensanix.Foundation.WinGui.LabelStyle.Title;
            this.m_lblMessage.TabIndex = 0;
            this.m_lblMessage.Text = "Time";
            this.m_lblMessage.UseMnemonic = false;
            // 
            // m_tlp
            // 
            this.m_tlp.ColumnCount = 1;
            this.m_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp.Controls.Add(this.m_lblMessage, 0, 0);
            this.m_tlp.Controls.Add(this.m_lblTime, 0, 1);
            this.m_tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tlp.Location = new System.Drawing.Point(0, 0);
            this.m_tlp.Name = "m_tlp";
            this.m_tlp.RowCount = 2;
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlp.Size = new System.Drawing.Size(252, 57);
            this.m_tlp.TabIndex = 1;
            // 
            // m_lblTime
            // 
            this.m_lblTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblTime.Font = new System.Drawing.Font("Lucida Console", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblTime.LocalizationKey = null;
            this.m_lblTime.Location = new System.Drawing.Point(3, 23);
            this.m_lblTime.Name = "m_lblTime";
            this.m_lblTime.Size = new System.Drawing.Size(246, 34);
            this.m_lblTime.TabIndex = 1;
            this.m_lblTime.Text = "10:12";
            this.m_lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblTime.Click += new System.EventHandler(this.m_lblTime_Click);
            // 
            // TimeScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tlp);
            this.Name = "TimeScreen";
            this.Size = new System.Drawing.Size(252, 57);
            this.m_tlp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }

}
