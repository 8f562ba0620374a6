namespace Fensanix.Foundation.WinGui.PocketSize
{
    /// <summary>
    /// Text box for pocket-size platform, with font and typed-text colour from the style set's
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
