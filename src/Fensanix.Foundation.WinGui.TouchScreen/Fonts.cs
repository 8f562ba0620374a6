/*
 * Defines the touch-screen font set as nine fixed fonts, mostly Verdana at four sizes plus one
 * bold Arial Narrow. Each override only returns a font that was created once per instance. Styles
 * creates one instance and passes it to its base, so every control using Styles.Me shares these
 * Font objects.
 */
#region

using System.Drawing;

#endregion

namespace Fensanix.Foundation.WinGui.TouchScreen
{
    /// <summary>
    /// Fonts of the touch-screen platform; Normal is the Verdana 20.25 the screens are laid out
    /// with.
    /// </summary>
    public class Fonts : FontsBase
    {
        /// <summary>
        /// Normal is the font the grid's cell and header styles take through
        /// Styles.Me.Label.Normal.
        /// </summary>
        private readonly Font m_normal = new Font("Verdana", 20.25F);
        private readonly Font m_smallBold = new Font("Verdana", 14.25F, FontStyle.Bold);
        private readonly Font m_small = new Font("Verdana", 14.25F);
        private readonly Font m_bigBold = new Font("Verdana", 27.75F, FontStyle.Bold);
        private readonly Font m_big = new Font("Verdana", 27.75F);
        /// <summary>
        /// This is the only font that is not Verdana.
        /// </summary>
        private readonly Font m_bigCondensedBold = new Font("Arial Narrow", 27.75F, FontStyle.Bold);
        private readonly Font m_verySmallBold = new Font("Verdana", 11.25F, FontStyle.Bold);
        private readonly Font m_verySmall = new Font("Verdana", 11.25F);
        private readonly Font m_tiny = new Font("Verdana", 9.75F);

        public override Font Normal { get { return m_normal; } }
        public override Font SmallBold { get { return m_smallBold; } }
        public override Font Small { get { return m_small; } }
        public override Font BigBold { get { return m_bigBold; } }
        public override Font Big { get { return m_big; } }
        public override Font BigCondensedBold { get { return m_bigCondensedBold; } }
        public override Font VerySmallBold { get { return m_verySmallBold; } }
        public override Font VerySmall { get { return m_verySmall; } }
        public override Font Tiny { get { return m_tiny; } }
    }
}
