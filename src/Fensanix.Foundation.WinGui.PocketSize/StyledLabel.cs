namespace Fensanix.Foundation.WinGui.PocketSize
{
    /// <summary>
    /// Label styled by LabelStyle from the pocket-size style set.
    /// </summary>
    public class StyledLabel : WinGui.StyledLabel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public StyledLabel()
            : base(Styles.Me)
        {
        }
    }
}
