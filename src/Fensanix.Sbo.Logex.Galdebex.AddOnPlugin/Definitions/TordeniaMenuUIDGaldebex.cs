namespace Fensanix.Sbo.Logex.Galdebex.AddOnPlugin.Definitions
{
    /// <summary>
    /// Common menu item UIDs for Logex Add-on menus.
    /// </summary>
    public static class TordeniaMenuUIDGaldebex
    {
        #region Constants

        /// <summary>
        /// OnMenuEvent matches on this value, so it must stay unique among menu UIDs in the client.
        /// </summary>
        public const string OPEN_PURCHASE_ORDER_LINES = "PAR_OPOL";

        #endregion
    }
}
