/*
 * A PictureBox set up for see-through display. It allows a transparent back color, turns off
 * double buffering, adds 0x20 to its extended window style and paints no background.
 */
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui
{
    public class TransparentPictureBox : PictureBox
    {
        public bool Customizable { get; set; } = true;

        public TransparentPictureBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, false);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        /// <summary>
        /// Skipping the base call leaves the pixels behind the control in place instead of filling
        /// them.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            return;
        }
    }
}
