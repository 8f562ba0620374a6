/*
 * Records the panel's Name in Utilities.ControlToFocus before the base Focus call.
 */
namespace Fensanix.Foundation.WinGui
{
    public class Panel : System.Windows.Forms.Panel
    {
        public new bool Focus()
        {
            Utilities.ControlToFocus = Name;
            return base.Focus();
        }
    }
}
