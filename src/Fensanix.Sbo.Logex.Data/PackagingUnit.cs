namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// The unit an item is counted in, which decides the barcode a query returns for it: the
    /// purchasing and sales units have their own packaging barcode next to the item barcode,
    /// the inventory unit only has the item barcode.
    /// </summary>
    public enum PackagingUnit
    {
        Inventory,
        Purchasing,
        Sales
    }
}
