namespace Fensanix.Foundation.WinGui.TouchScreen
{
    /// <summary>
    /// Label styled by LabelStyle from the touch-screen style set.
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
