/*
 * Internal contract for types that supply an Image through a parameterless GetIcon.
 */
using System.Drawing;

namespace Fensanix.Sbo.Logex.Gui.Icons
{
    interface ITraceabilityIconType
    {
        Image GetIcon();
    }
}
