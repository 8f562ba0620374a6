/*
 * Registers the pane combo box control type, which behaves exactly like SboComboBox.
 */
namespace Fensanix.Foundation.SboGui.Controls.ComboBox
{
    using Fensanix.Foundation.SboGui.Attributes;

    [SboControl(SboControlType.PaneComboBox)]
    public class SboPaneComboBox : SboComboBox
    {
        public SboPaneComboBox()
        {
        }
    }
}
