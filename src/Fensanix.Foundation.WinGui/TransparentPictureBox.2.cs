/*
 * A PictureBox that supports a transparent back color, adds an extra extended window style bit and
 * skips painting its own background.
 */
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui
{
    public class TransparentPictureBox : PictureBox
    {
        /// <summary>
        /// Defaults to true; nothing in this class reads it.
        /// </summary>
        public bool Customizable { get; set; } = true;

        public TransparentPictureBox()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, false);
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

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
    }
}
