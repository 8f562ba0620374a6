/*
 * Adds extension methods that turn a RichTextBox's repainting off and back on by sending the Win32
 * redraw message to its window handle. Each SuspendDrawing call must be followed by ResumeDrawing,
 * or the control stays unpainted.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    public static class RichTextBoxExtensions
    {
        private const int WM_SETREDRAW = 11;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        public static void SuspendDrawing(this RichTextBox richTextBox)
        {
            SendMessage(richTextBox.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }

        public static void ResumeDrawing(this RichTextBox richTextBox)
        {
            SendMessage(richTextBox.Handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            // Turning redraw back on does not repaint by itself, so Invalidate forces the changes
            // made while drawing was off to appear.
            richTextBox.Invalidate();
        }
    }

}
