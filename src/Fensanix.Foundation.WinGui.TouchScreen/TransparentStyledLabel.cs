namespace Fensanix.Foundation.WinGui.TouchScreen
{
    /// <summary>
    /// Transparent label styled by TransparentLabelStyle from the touch-screen style set.
    /// </summary>
    public class TransparentStyledLabel : WinGui.TransparentStyledLabel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TransparentStyledLabel()
            : base(Styles.Me)
        {
        }
    }
}
