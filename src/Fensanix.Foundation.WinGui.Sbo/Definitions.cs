using System.Drawing;

namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// Provides common constants.
    /// </summary>
    public static class Definitions
    {
        /// <summary>
        /// Focus color name.
        /// </summary>
        public const string FOCUS_COLOR_NAME = "Khaki";
        /// <summary>
        /// Background color name.
        /// </summary>
        public const string BACK_COLOR_NAME = "White";

        /// <summary>
        /// Focus color.
        /// </summary>
        public static readonly Color FOCUS_COLOR = Color.FromName(FOCUS_COLOR_NAME);
        /// <summary>
        /// Background color.
        /// </summary>
        public static readonly Color BACK_COLOR = Color.FromName(BACK_COLOR_NAME);
        /// <summary>
        /// Grid selection color.
        /// </summary>
        public static readonly Color GRID_SELECTION_COLOR = Color.FromArgb(252, 221, 130);
        /// <summary>
        /// Grid selected cell fore color.
        /// </summary>
        public static readonly Color GRID_SELECTION_FORE_COLOR = Color.Black;
        /// <summary>
        /// Grid header backgorund color.
        /// </summary>
        public static readonly Color GRID_HEADER_BACK_COLOR = Color.FromArgb(229, 229, 229);
        /// <summary>
        /// Grid header selected cell background color.
        /// </summary>
        public static readonly Color GRID_HEADER_SELECTION_BACK_COLOR = Color.FromArgb(202, 209, 214);
        /// <summary>
        /// Grid border color.
        /// </summary>
        public static readonly Color GRID_BORDER_COLOR = Color.FromArgb(204, 204, 204);
        /// <summary>
        /// Grid read only background color.
        /// </summary>
        public static readonly Color GRID_READONLY_BACK_COLOR = Color.FromArgb(231, 231, 231);
        /// <summary>
        /// Grid backgound color.
        /// </summary>
        public static readonly Color GRID_DEFAULT_BACK_COLOR = Color.White;
        /// <summary>
        /// Static control border color.
        /// </summary>
        public static readonly Color BORDER_COLOR = Color.FromArgb(182, 185, 186);
        /// <summary>
        /// Label bottom color.
        /// </summary>
        public static readonly Color LABEL_BOTTOM_COLOR = Color.FromArgb(213, 218, 223);
    }
}
