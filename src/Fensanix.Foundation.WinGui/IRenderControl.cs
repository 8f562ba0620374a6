/*
 * Lets a render control report whether it is currently active.
 */
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui
{
    public interface IRenderControl
    {
        bool IsActive();
    }
}
