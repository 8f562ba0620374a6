/*
 * A hidden top-level form that exchanges text with another window, one character per message. Each
 * incoming MsgId message carries a code point in WParam. WndProc appends it to a buffer, and once
 * the buffer ends with KeywordLaunch it raises ReceivedMessage with the text before the keyword
 * and clears the buffer. SendResponse replies the same way, ending with KeywordResult.
 * InitializeSingleton must run before Me is used.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.WinGui.ExternalIntegration
{
    public class OthersToFensanixForm : System.Windows.Forms.Form
    {
        public const string KeywordLaunch = "TORDENIA_RUN";
        public const string KeywordResult = "TORDENIA_RESULT";
        #region windows API

        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "SendMessage")]
        public static extern Int32 SendMessage(Int32 hWnd, Int32 msg, Int32 wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "SendNotifyMessageA")]
        public static extern Int32 SendNotifyMessageA(Int32 hWnd, Int32 msg, Int32 wParam, IntPtr lParam);

        public const int MsgId = 1025;

        private string _pendingLastMessage;

        private int _handle;

        private readonly int _sapAppId;

        #endregion

        public event Action<string> ReceivedMessage;

        private OthersToFensanixForm(int sapAppId)
        {
            InitializeComponent();
            _sapAppId = sapAppId;
            this.Text = "FensanixIntegration" + _sapAppId.ToString();
            this.Visible = false;
            this.ShowInTaskbar = false;
            // Reading Handle creates the window, so messages can arrive even though the form is
            // never shown.
            _handle = (int)Handle;
        }

        public int WindowHandle => _handle;

        public static OthersToFensanixForm Me { get; private set; }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg != MsgId) return;

            long codePoint = m.WParam.ToInt64();
            // Values outside the Unicode range are dropped without touching the buffer. Values
            // above 0xFFFF are appended as a surrogate pair.
            if (codePoint < 0 || codePoint > 0x10FFFF) return;
            _pendingLastMessage += codePoint <= 0xFFFF ? ((char)codePoint).ToString() : Char.ConvertFromUtf32((int)codePoint);

            if (!_pendingLastMessage.EndsWith(KeywordLaunch)) return;

            var messageToSend = _pendingLastMessage.Substring(0, _pendingLastMessage.Length - KeywordLaunch.Length);
            ReceivedMessage?.Invoke(messageToSend);
            _pendingLastMessage = "";
        }

        public static void SendResponse(int hwndCaller, string result)
        {
            var msg = result + KeywordResult;

            // SendMessage waits for the receiver on each call. Every UTF-16 unit goes separately,
            // so a surrogate pair takes two messages.
            for (int i = 0; i < msg.Length; i++)
            {
                SendMessage(hwndCaller, MsgId, msg[i], IntPtr.Zero);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // OthersToFensanixForm
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "OthersToFensanixForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Others To Fensanix Form";
            this.Location = new System.Drawing.Point(-5000, -5000);
            this.ResumeLayout(false);

        }

        public static void InitializeSingleton(int appId)
        {
            Me = new OthersToFensanixForm(appId);

        }
    }
}
