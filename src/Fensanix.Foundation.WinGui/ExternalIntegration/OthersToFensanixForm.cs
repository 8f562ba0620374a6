using System.Windows.Forms;
using System;
using System.Runtime.InteropServices;

namespace Fensanix.Foundation.WinGui.ExternalIntegration
{
	public class OthersToFensanixForm : Form
	{
		public const string KeywordLaunch = "TORDENIA_RUN";

		public const string KeywordResult = "TORDENIA_RESULT";

		readonly int _sapAppId;

		public const int MsgId = 1025;

		private string _pendingLastMessage;

		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		public static extern int SendMessage(int hWnd, int msg, int wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "SendNotifyMessageA", CharSet = CharSet.Auto)]
		public static extern int SendNotifyMessageA(int hWnd, int msg, int wParam, IntPtr lParam);

		public event Action<string> ReceivedMessage;

		OthersToFensanixForm(int sapAppId)
		{
			InitializeComponent();
			_sapAppId = sapAppId;
			Text = "FensanixIntegration" + _sapAppId;
			Visible = false;
			ShowInTaskbar = false;
			_handle = (int)Handle;
		}

		int _handle;
		public int WindowHandle { get { return _handle; } }

		public static OthersToFensanixForm Me { get; private set; }

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg != MsgId) return;

			// Each message carries one character code in wParam; single UTF-16 units (surrogate halves
			// included) are appended as they are, and values that are no code point are skipped.
			long code = m.WParam.ToInt64();
			if (code < 0 || code > 0x10FFFF) return;
			_pendingLastMessage += code <= 0xFFFF ? ((char)code).ToString() : char.ConvertFromUtf32((int)code);

			// The buffer keeps growing until it ends with TORDENIA_RUN; the keyword is cut off before
			// the event fires, so "abcTORDENIA_RUN" yields "abc".
			if (!_pendingLastMessage.EndsWith(KeywordLaunch)) return;

			string message = _pendingLastMessage.Substring(0, _pendingLastMessage.Length - KeywordLaunch.Length);
			ReceivedMessage?.Invoke(message);
			_pendingLastMessage = "";
		}

		public static void SendResponse(int hwndCaller, string result)
		{
			var fullMessage = result + KeywordResult;

			// Each UTF-16 unit goes out as its own blocking message, with TORDENIA_RESULT last.
			for (var i = 0; i < fullMessage.Length; i++)
				SendMessage(hwndCaller, MsgId, fullMessage[i], IntPtr.Zero);
		}
		
		void InitializeComponent()
		{
			SuspendLayout();
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Name = "OthersToFensanixForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Text = "Others To Fensanix Form";
			Location = new System.Drawing.Point(-5000, -5000);// by default the form would be in the upper left corner so we move it away
			ResumeLayout(false);
		}
		
		public static void InitializeSingleton(int appId)
		{
			OthersToFensanixForm.Me = new OthersToFensanixForm(appId);
		}
	}
}
