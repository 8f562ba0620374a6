using System.Drawing;

namespace Fensanix.Foundation.Drawing
{
    /// <summary>
    /// Possible sets of colors.
    /// Set consists of two colors - dark and light, and two colors for boarder lines - also dark an light.
    /// Colors can be used for many drawings, focuses on basic ones.
    /// </summary>
    public static class ColorSetProvider
    {
        /// <summary>
        /// Each getter builds a new ColorSet on every call, so callers never share an instance.
        /// </summary>
        public static ColorSet Orange { get { return new ColorSet(Color.FromArgb(0xFF, 0xCC, 0x66), Color.FromArgb(0xFF, 0x99, 0x33),
                                                                  Color.FromArgb(0xFF, 0x99, 0x33), Color.FromArgb(0xFF, 0x66, 0x00)); } }

        public static ColorSet Green { get { return new ColorSet(Color.FromArgb(0xCC, 0xFF, 0xCC), Color.FromArgb(0x66, 0xFF, 0x66),
                                                                  Color.FromArgb(0x66, 0xFF, 0x66), Color.FromArgb(0x33, 0xFF, 0x33)); } }

        public static ColorSet Blue { get { return new ColorSet(Color.FromArgb(0xCC, 0xCC, 0xFF), Color.FromArgb(0x66, 0x66, 0xFF),
                                                                 Color.FromArgb(0x66, 0x66, 0xFF), Color.FromArgb(0x33, 0x33, 0xFF)); } }

        public static ColorSet Yellow { get { return new ColorSet(Color.FromArgb(0xFF, 0xFF, 0x99), Color.FromArgb(0xFF, 0xFF, 0x66),
                                                                  Color.FromArgb(0xFF, 0xFF, 0x66), Color.FromArgb(0xFF, 0xFF, 0x33)); } }

        public static ColorSet Gray { get { return new ColorSet(Color.FromArgb(0xCC, 0xCC, 0xCC), Color.FromArgb(0x99, 0x99, 0x99),
                                                                Color.FromArgb(0x99, 0x99, 0x99), Color.FromArgb(0x66, 0x66, 0x66)); } }
    }
}
