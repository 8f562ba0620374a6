/*
 * Draws a solid one-color border over a control's whole window area, but only when the message
 * code is one of three specific values. DrawBorder gets a device context for the entire window
 * through the native helpers, wraps it in a Graphics, and passes it to PaintControlBorder, which
 * outlines a rectangle the size of the control.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using Fensanix.Foundation.Win32;

namespace Fensanix.Foundation.Drawing
{
    /// <summary>
    /// Provides functionality of a border for controls.
    /// </summary>
    public static class BorderProvider
    {
        public static void DrawBorder(ref Message message, int width, int height, Color borderColor,
          Color backColor, System.Windows.Forms.Control ctrl)
        {
            // Any other message code leaves the control untouched and the message unchanged.
            if (message.Msg == 133 || message.Msg == 20 || message.Msg == 15)
            {
                IntPtr hDC = System.IntPtr.Zero;
                Graphics g = null;
                // A window DC includes the non-client area, so drawing from (0,0) lands on the
                // control's outer edge.
                hDC = Fensanix.Foundation.Win32.NativeMethods.GetWindowDC(ctrl.Handle);
                g = System.Drawing.Graphics.FromHdc(hDC);
                PaintControlBorder(ctrl, g, borderColor);
                Fensanix.Foundation.Win32.NativeMethods.ReleaseDC(message.HWnd, hDC);
                g.Dispose();            
            }
        }

        private static void PaintControlBorder(Control control, Graphics graphics, Color borderColor)
        {
            Rectangle borderRectangle = new Rectangle(0, 0, control.Width, control.Height);
            ControlPaint.DrawBorder(graphics, borderRectangle, borderColor, ButtonBorderStyle.Solid);
        }
    }
}
