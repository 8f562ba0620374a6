/*
 * Draws one-pixel separator lines at the control's top and bottom edges and keeps both spanning
 * the full width whenever the control is resized.
 */
#region - NameSpaces

using System;
using Fensanix.Foundation.SlimScreen.WinGui.TouchScreen;
using Fensanix.Foundation.WinGui.TouchScreen;
using System.Windows.Forms;

#endregion
namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class StatusVisualizer : VisualizerBase
    {
        #region - Constructor
        public StatusVisualizer() :
            base()
        {
        }
        #endregion

        #region - Helper Methods

        protected override void Init()
        {
            InitializeComponent();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Keeps the bottom line on the bottom edge: a height of 137 puts it at 136; Math.Max
            // keeps it at 0 when the control is shorter than the line.
            m_pnlBottom.Top = Math.Max(this.Height - m_pnlTop.Height, 0);
            m_pnlBottom.Width = this.Width;
            m_pnlTop.Width = Width;
        }

        #endregion
    }
}
