namespace Fensanix.Foundation.WinGui.TouchScreen
{
    /// <summary>
    /// Quantity with unit of measure and minus and plus buttons for touch-screen platform.
    /// </summary>
    public class QuantityProvider : WinGui.QuantityProvider
    {
    }
}
