/*
 * Holds shared constants for the slim-screen Windows Forms layer: control characters and arrow
 * keys for keyboard handling, display text such as the expiration prefix and date pattern, the
 * placeholder shown for missing values, dotted key names, and the Y/N encoding of boolean columns.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui {
  /// <summary>
  /// Slim screens constants.
  /// </summary>
  public static class Definitions {
    /// <summary>
    /// Carriage return (ASCII 13), which a Windows Forms KeyPress event reports as KeyChar for the
    /// Enter key; escape is 27 and backspace 8.
    /// </summary>
    public const char ENTER_CHAR = (char)13;
    public const char ESCAPE_CHAR = (char)27;
    public const char BACK_CHAR = (char)8;

    public const Keys KEY_UP = System.Windows.Forms.Keys.Up;
    public const Keys KEY_DOWN = System.Windows.Forms.Keys.Down;

    /// <summary>
    /// Expiration date prefix to indicate the label expiration date.
    /// </summary>
    public const String EXPIRATION_DATE_PREFIX = "Exp: ";

    /// <summary>
    /// For displaying dates.
    /// </summary>
    public const String DATE_DISPLAY_FORMAT = "dd/MM/yyyy";

    /// <summary>
    /// FormattingHelper.DefaultEmptyStringSurrogate returns this for database values that are not
    /// of the expected type.
    /// </summary>
    public const string EMPTY_STRING_SURROGATE = "---";

    public const String ERROR_BACK_COLOR = "Fensanix.Error.BackColor";
    public const String MESSAGE_BACK_COLOR = "Fensanix.Message.BackColor";
    public const String SCREEN_MENU_BACK_COLOR = "Fensanix.Screen.Menu.BackColor";

    public const String ERROR_BACK_COLOR_HTML = "Fensanix.Error.BackColorHtml";
    public const String MESSAGE_BACK_COLOR_HTML = "Fensanix.Message.BackColorHtml";
    public const String SCREEN_MENU_BACK_COLOR_HTML = "Fensanix.Screen.Menu.BackColorHtml";

    /// <summary>
    /// Each nested class pairs the one-letter value stored in a column with its display text, so
    /// Y.VALUE "Y" goes with Y.DESCR "True".
    /// </summary>
    public static class BooleanColumnValues {
      public static class N {
        public const String VALUE = "N";
        public const String DESCR = "False";
      }
      public static class Y {
        public const String VALUE = "Y";
        public const String DESCR = "True";
      }
    }

    public const String USE_ALT_MODE_FOR_BARCODE = "Fensanix.Barcode.UseAltModeForBarcode";
    public const String GRID_NAVIGATION_BY_PAGE = "Fensanix.Grid.NavigationByPage";

    /// <summary>
    /// Holds exactly two characters, Enter (13) and space, copied from a new array when the type
    /// initializes.
    /// </summary>
    public static readonly Collection<char> CONFIRM_SELECTION_KEYS = new Collection<char>(new char[] { Definitions.ENTER_CHAR, ' ' });
  }
}
