using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.WinGui.Sbo;

namespace Fensanix.Sbo.Logex.Gui
{
	/// <summary>
	/// Hosts a ChromiumWebBrowser that fills the control and loads the given url. The title comes
	/// from the given localization key.
	/// </summary>
	public class GenericBrowser : BaseUserControl
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private Rectangle m_dragStartRect = Rectangle.Empty;

		private readonly ChromiumWebBrowser m_browser;

		private readonly string m_titleKey;

		private IContainer components;

		/// <summary>
		/// <inheritdoc />
		/// </summary>
		public override Localizer ScreenLocalizer
		{
			set
			{
				base.ScreenLocalizer = value;
				// The title key is applied only when the control is hosted in a
				// TordeniaStandardControlForm.
				if (Parent is TordeniaStandardControlForm)
				{
					((TordeniaStandardControlForm)Parent).LocalizationKey = m_titleKey;
				}
			}
		}

		public GenericBrowser(string titleKey, string url)
		{
			m_titleKey = titleKey;

			// One-time CEF initialization
			CefBrowserInitializer.EnsureInitialized();

			// CEF has to be initialized before the first ChromiumWebBrowser is created.
			m_browser = new ChromiumWebBrowser();
			Controls.Add(m_browser);
			m_browser.Dock = DockStyle.Fill;

			InitializeComponent();
			Location = new Point(400, 100);
			// The page is loaded last, after the browser is docked and the control is laid out.
			m_browser.LoadUrl(url);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "GenericBrowser";
			this.Size = new System.Drawing.Size(1355, 520);
		}

		#endregion
	}
}
