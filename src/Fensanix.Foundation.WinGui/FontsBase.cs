/*
 * Abstract font set that subclasses supply; StylesBase reads these getters once, when it builds
 * its text box, button and label styles.
 */
using System.Drawing;

namespace Fensanix.Foundation.WinGui
{
    public abstract class FontsBase
    {
        public abstract Font Normal { get; }
        public abstract Font SmallBold { get; }
        public abstract Font Small { get; }
        public abstract Font BigBold { get; }
        public abstract Font Big { get; }
        public abstract Font BigCondensedBold { get; }
        public abstract Font VerySmallBold { get; }
        public abstract Font VerySmall { get; }
        public abstract Font Tiny { get; }
    }
}
