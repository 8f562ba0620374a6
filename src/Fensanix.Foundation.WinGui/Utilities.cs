using System;
using System.Windows.Forms;
using Fensanix.Foundation.Win32;

namespace Fensanix.Foundation.WinGui
{
    public class Utilities
    {
        /// <summary>
        /// Name last recorded by TextBox.Focus. It is static, so one value is shared by the whole
        /// application.
        /// </summary>
        public static string ControlToFocus = string.Empty;

        public static void SetForeground(Form form)
        {
            // The user32 calls below stand only on Windows; elsewhere (Mono) the form is shown as it is.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            // Application was not getting focused.
            // Temporarily disable the foreground lock timeout to force the application to get the focus.
            uint nAffectedTimeout = 20000;
            // Saves the current timeout so it can be put back afterwards.
            NativeMethods.SystemParametersInfoGet((uint)NativeMethods.SPI.SPI_GETFOREGROUNDLOCKTIMEOUT, 0, ref nAffectedTimeout, 0U);
            NativeMethods.SystemParametersInfoSet((uint)NativeMethods.SPI.SPI_SETFOREGROUNDLOCKTIMEOUT, 0, 0, (uint)(NativeMethods.SPIF.SPIF_UPDATEINIFILE | NativeMethods.SPIF.SPIF_SENDCHANGE));
            NativeMethods.SetForegroundWindow(form.Handle);
            // Puts the saved timeout back. Both set calls update the user profile and broadcast
            // the change, so without this the timeout would stay at zero.
            NativeMethods.SystemParametersInfoSet((uint)NativeMethods.SPI.SPI_SETFOREGROUNDLOCKTIMEOUT, 0, nAffectedTimeout, (uint)(NativeMethods.SPIF.SPIF_UPDATEINIFILE | NativeMethods.SPIF.SPIF_SENDCHANGE));
        }
    }
}
