namespace Fensanix.Foundation.WinGui.TouchScreen
{
    /// <summary>
    /// Style set of the touch-screen platform, shared by all its controls through Me.
    /// </summary>
    public class Styles : StylesBase
    {
        /// <summary>
        /// The one style set of the platform, built on first use.
        /// </summary>
        public static Styles Me { get; } = new Styles();

        private Styles()
            : base(new Fonts())
        {
        }
    }
}
