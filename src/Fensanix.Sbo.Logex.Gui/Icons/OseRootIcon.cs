using System.Drawing;

namespace Fensanix.Sbo.Logex.Gui.Icons
{
    /// <summary>
    /// Icon of the root node of the organizational structure tree; its art is a blank placeholder.
    /// </summary>
    public class OseRootIcon : IOseIconType
    {
        public Image GetIcon()
        {
            return new Bitmap(16, 16);
        }
    }
}
