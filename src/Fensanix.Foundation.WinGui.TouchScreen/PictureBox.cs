namespace Fensanix.Foundation.WinGui.TouchScreen
{
    /// <summary>
    /// Picture box with a localization key for touch-screen platform.
    /// </summary>
    public class PictureBox : WinGui.PictureBox
    {
    }
}
