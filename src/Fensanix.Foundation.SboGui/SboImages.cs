/*
 * Names built-in UI images by upper-case string keys for places that take an image name. The
 * values are keys, not file paths, and carry no extension.
 */
using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui
{
    public static class SboImages
    {
        public const string CHOOSE_FROM_LIST = "CHOOSE_ICON";
        public const string GO_BACK_BUTTON = "GO_BACK_ICON";
        public const string BUTTON_UP = "BUTTONUP";
        public const string BUTTON_DOWN = "BUTTONDOWN";
        public const string BUTTON_PLAY = "BUTTONPLAY";
        public const string BUTTON_PLAY_BACK = "BUTTONPLAYBACK";
        public const string BUTTON_DOCK_LEFT = "BUTTONDOCKLEFT";
        public const string BUTTON_DOCK_RIGHT = "BUTTONDOCKRIGHT";
    }
}
