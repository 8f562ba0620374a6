/*
 * Reads printer names through System.Drawing.Printing. A new PrinterSettings reports the default
 * printer's name, and InstalledPrinters lists the names of all installed printers.
 */
using System.Collections;
using System.Drawing.Printing;

namespace Fensanix.Foundation.Utilities
{
    public class PrinterHelper
    {
        public static string GetDefaultWindowsPrinter()
        {
            PrinterSettings printerSettings = new PrinterSettings();
            return printerSettings.PrinterName;
        }

        public static ICollection GetInstalledPrinters()
        {
            return PrinterSettings.InstalledPrinters;
        }
    }
}
