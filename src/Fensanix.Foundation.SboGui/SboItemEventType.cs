/*
 * Names the UI item event types, most of them by copying BoEventTypes values, so a cast between
 * the two enums keeps the event. A few members are fixed numbers instead, and a cast of one of
 * those to BoEventTypes carries the number over unchanged.
 */
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui
{
    public enum SboItemEventType
    {
        /// <summary>
        /// ALL_EVENTS is one value among the others, not a combination of flags, since the enum has
        /// no Flags attribute.
        /// </summary>
        ALL_EVENTS = BoEventTypes.et_ALL_EVENTS,
        ITEM_PRESSED = BoEventTypes.et_ITEM_PRESSED,
        KEY_DOWN = BoEventTypes.et_KEY_DOWN,
        GOT_FOCUS = BoEventTypes.et_GOT_FOCUS,
        LOST_FOCUS = BoEventTypes.et_LOST_FOCUS,
        COMBO_SELECT = BoEventTypes.et_COMBO_SELECT,
        CLICK = BoEventTypes.et_CLICK,
        DOUBLE_CLICK = BoEventTypes.et_DOUBLE_CLICK,
        MATRIX_LINK_PRESSED = BoEventTypes.et_MATRIX_LINK_PRESSED,
        MATRIX_COLLAPSE_PRESSED = BoEventTypes.et_MATRIX_COLLAPSE_PRESSED,
        VALIDATE = BoEventTypes.et_VALIDATE,
        MATRIX_LOAD = BoEventTypes.et_MATRIX_LOAD,
        DATASOURCE_LOAD = BoEventTypes.et_DATASOURCE_LOAD,
        FORM_LOAD = BoEventTypes.et_FORM_LOAD,
        FORM_UNLOAD = BoEventTypes.et_FORM_UNLOAD,
        FORM_ACTIVATE = BoEventTypes.et_FORM_ACTIVATE,
        FORM_DEACTIVATE = BoEventTypes.et_FORM_DEACTIVATE,
        FORM_CLOSE = BoEventTypes.et_FORM_CLOSE,
        FORM_RESIZE = BoEventTypes.et_FORM_RESIZE,
        FORM_KEY_DOWN = BoEventTypes.et_FORM_KEY_DOWN,
        FORM_MENU_HILIGHT = BoEventTypes.et_FORM_MENU_HILIGHT,
        /// <summary>
        /// PRINT is fixed at 24, while PRINT_DATA below takes its value from BoEventTypes.
        /// </summary>
        PRINT = 24,
        PRINT_DATA = BoEventTypes.et_PRINT_DATA,
        CHOOSE_FROM_LIST = BoEventTypes.et_CHOOSE_FROM_LIST,
        RIGHT_CLICK = BoEventTypes.et_RIGHT_CLICK,
        MENU_CLICK = BoEventTypes.et_MENU_CLICK,
        FORM_DATA_ADD = BoEventTypes.et_FORM_DATA_ADD,
        FORM_DATA_UPDATE = BoEventTypes.et_FORM_DATA_UPDATE,
        FORM_DATA_DELETE = BoEventTypes.et_FORM_DATA_DELETE,
        FORM_DATA_LOAD = BoEventTypes.et_FORM_DATA_LOAD,
        /// <summary>
        /// FORM_VISIBLE, PICKER_CLICKED and DROP are fixed numbers. Member order does not follow
        /// value, since these sit after both higher and lower numbers.
        /// </summary>
        FORM_VISIBLE = 97,
        PICKER_CLICKED = 37,
        DROP = 39,
        /// <summary>
        /// A change of the form's mode. The UI API enum holds no member for it, so it is given as a
        /// fixed number like PRINT and FORM_VISIBLE; the UI API stand-in raises none.
        /// </summary>
        FormModeSet = 98
    }
}
