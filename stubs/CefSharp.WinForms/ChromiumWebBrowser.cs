// Stand-in for CefSharp.WinForms' ChromiumWebBrowser and CefSettings, with the members the Logex
// GUI calls. Nothing is rendered: the control keeps the address it was last told to load and shows
// it as its text, and raises AddressChanged when it changes.
using System;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class CefSettings : CefSettingsBase
    {
    }

    public class ChromiumWebBrowser : Control
    {
        public ChromiumWebBrowser()
        {
        }

        public ChromiumWebBrowser(string address)
        {
            Address = address;
            Text = address;
        }

        /// <summary>
        /// The address last loaded, null before the first load.
        /// </summary>
        public string Address { get; private set; }

        public event EventHandler AddressChanged;

        public void LoadUrl(string url)
        {
            if (url == null)
            {
                throw new ArgumentNullException(nameof(url));
            }
            if (url == Address)
            {
                return;
            }
            Address = url;
            Text = url;
            AddressChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Load(string url)
        {
            LoadUrl(url);
        }
    }
}
