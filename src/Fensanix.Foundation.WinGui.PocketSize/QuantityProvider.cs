namespace Fensanix.Foundation.WinGui.PocketSize
{
    /// <summary>
    /// Quantity with unit of measure and minus and plus buttons for pocket-size platform.
    /// </summary>
    public class QuantityProvider : WinGui.QuantityProvider
    {
    }
}
