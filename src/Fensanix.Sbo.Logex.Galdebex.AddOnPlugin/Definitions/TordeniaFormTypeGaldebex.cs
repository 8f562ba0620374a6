/*
 * Defines the form type string for the open purchase order lines form; it equals the menu UID.
 */
namespace Fensanix.Sbo.Logex.Galdebex.AddOnPlugin.Definitions
{
    /// <summary>
    /// Form types.
    /// </summary>
    public static class TordeniaFormTypeGaldebex
    {
        #region Constants

        public const string OPEN_PURCHASE_ORDER_LINES = "PAR_OPOL";

        #endregion
    }
}
