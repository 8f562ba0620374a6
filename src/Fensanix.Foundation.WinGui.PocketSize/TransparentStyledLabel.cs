namespace Fensanix.Foundation.WinGui.PocketSize
{
    /// <summary>
    /// Transparent label styled by TransparentLabelStyle from the pocket-size style set.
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
