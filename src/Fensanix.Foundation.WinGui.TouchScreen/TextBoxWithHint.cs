namespace Fensanix.Foundation.WinGui.TouchScreen
{
    /// <summary>
    /// Text box for touch-screen platform, with font and typed-text colour from the style set's
    /// TextBoxWithHint entry.
    /// </summary>
    public class TextBoxWithHint : WinGui.TextBox
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TextBoxWithHint()
        {
            Font = Styles.Me.TextBoxWithHint.Font;
            ForeColor = Styles.Me.TextBoxWithHint.ForeColorTextTyped;
        }
    }
}
