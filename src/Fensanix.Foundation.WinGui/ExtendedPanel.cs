using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Fensanix.Foundation.Win32;

namespace Fensanix.Foundation.WinGui
{
    /// <summary>
    /// Panel clipped to a rounded rectangle by a window region. A corner size of 0 gives square
    /// corners.
    /// </summary>
    public class ExtendedPanel : System.Windows.Forms.Panel
    {        
        private int  m_cornerSize;
    
        public ExtendedPanel()
        {
            this.Resize += new EventHandler(ExtendedPanel_Resize);
            // Builds the region at the initial size with corner size 0. Resize rebuilds it,
            // because the region does not follow the control's bounds.
            SetRegion();
        }

        private void ExtendedPanel_Resize(object sender, EventArgs e)
        {
            SetRegion();
        }

        private void SetRegion()
        {
            if (m_cornerSize >= 0)
            {
                // The corner size is the corner's diameter; the region is built from a managed path,
                // so it works where gdi32 is not at hand.
                using (System.Drawing.Drawing2D.GraphicsPath path = RoundedRectanglePainter.CreatePath(new Rectangle(0, 0, this.Width, this.Height), m_cornerSize / 2, m_cornerSize > 0 ? RoundedCorners.All : RoundedCorners.None))
                {
                    this.Region = new Region(path);
                }
            }
        }
            
        /// <summary>
        /// Determines the size of the corners. 0 means no corner and 1 is the smallest positive value.
        /// </summary>
        [Category("Appearance"), Description("The size of the corner. 0 means no corner.")]
        public int CornerSize
        {
            set
            {
                // Negative values are ignored and the previous size is kept.
                if (value >= 0)
                {
                    m_cornerSize = value;
                    SetRegion();
                }
            } 

            get
            {
                return m_cornerSize;
            }
        }

        public void SetOpacity(int opacity)
        {
            try
            {
                // Values outside 0..255 are ignored. Only alpha changes; the current RGB of
                // BackColor is kept.
                if (opacity >= 0 && opacity <= 255)
                {
                    this.BackColor = System.Drawing.Color.FromArgb(opacity, this.BackColor.R, this.BackColor.G, this.BackColor.B);                    
                }
            }
            catch
            {}
        }
    }
}
