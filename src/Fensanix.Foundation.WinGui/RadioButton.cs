/*
 * Records the button's Name in Utilities.ControlToFocus, then performs the base Select.
 */
namespace Fensanix.Foundation.WinGui
{
    public class RadioButton : System.Windows.Forms.RadioButton
    {
        public new void Select()
        {
            Utilities.ControlToFocus = Name;
            base.Select();
        }
    }
}
