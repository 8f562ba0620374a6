namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects
{
    /// <summary>
    /// The member order mirrors TordeniaOrderTypePLColumnValues (EMPTY, PROMO, EMPTY_CARTRIDGE), so
    /// keep both in step when adding or reordering types.
    /// </summary>
    public enum TordeniaOrderTypePL
    { 
        Empty,
        /// <summary>
        /// Promo and EmptyCartridge map by name to the PROMO and EMPTY_CARTRIDGE column values; the
        /// enum holds no stored text itself.
        /// </summary>
        Promo,
        EmptyCartridge
    }
}
