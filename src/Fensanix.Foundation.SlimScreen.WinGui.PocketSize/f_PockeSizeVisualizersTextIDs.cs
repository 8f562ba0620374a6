namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Texts the pocket-size visualizers show as they are (a "{0}" in a text is replaced by the
    /// document reference).
    /// </summary>
    public static class f_PockeSizeVisualizersTextIDs
    {
        public const string SlimScreen_BeasLockedItemVisualizer_LblFreeStock = "Free stock";
        public const string SlimScreen_BeasLockedItemVisualizer_LblReservationForSalesOrder = "Reserved for sales order";
        public const string SlimScreen_BeasLockedItemVisualizer_LblReservationForBeasWorkOrder = "Reserved for work order";
    }
}
