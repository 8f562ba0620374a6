namespace Fensanix.Foundation.WinGui.PocketSize
{
    /// <summary>
    /// Picture box with a localization key for pocket-size platform.
    /// </summary>
    public class PictureBox : WinGui.PictureBox
    {
    }
}
