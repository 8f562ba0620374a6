using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Tools.SupportTool
{
    /// <summary>
    /// Small helpers for the support tool's windows.
    /// </summary>
    public static class WinGuiHelper
    {
        /// <summary>
        /// Makes the given text boxes single-line.
        /// </summary>
        public static void NoMultiLineTextBoxes(List<Fensanix.Foundation.WinGui.Sbo.TextBox> textBoxes)
        {
            foreach (var textBox in textBoxes)
            {
                textBox.Multiline = false;
            }
        }
    }
}
