/*
 * Names the UI form item kinds, each member holding the matching BoFormItemTypes value, so a cast
 * in either direction keeps the item kind. Member names stand as written; Rectagle, for example,
 * is bound to it_RECTANGLE.
 */
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui.Controls
{
    public enum SboControlType
    {
        Button = BoFormItemTypes.it_BUTTON,
        StaticText = BoFormItemTypes.it_STATIC,
        EditText = BoFormItemTypes.it_EDIT,
        TabControl = BoFormItemTypes.it_FOLDER,
        Rectagle = BoFormItemTypes.it_RECTANGLE,
        ActiveX = BoFormItemTypes.it_ACTIVE_X,
        PaneComboBox = BoFormItemTypes.it_PANE_COMBO_BOX,
        ComboBox = BoFormItemTypes.it_COMBO_BOX,
        LinkedButton = BoFormItemTypes.it_LINKED_BUTTON,
        Picture = BoFormItemTypes.it_PICTURE,
        ExtendedEdit = BoFormItemTypes.it_EXTEDIT,
        CheckBox = BoFormItemTypes.it_CHECK_BOX,
        OptionButton = BoFormItemTypes.it_OPTION_BUTTON,
        Matrix = BoFormItemTypes.it_MATRIX,
        Grid = BoFormItemTypes.it_GRID,
        ButtonCombo = BoFormItemTypes.it_BUTTON_COMBO
    }
}
