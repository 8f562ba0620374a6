namespace Fensanix.Foundation.WinGui.PocketSize
{
    /// <summary>
    /// Text box for pocket-size platform, with font and colour from the style set.
    /// </summary>
    public class TextBox : WinGui.TextBox
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TextBox()
        {
            Font = Styles.Me.TextBox.Font;
            ForeColor = Styles.Me.TextBox.ForeColor;
        }
    }
}
