namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions
{
    /// <summary>
    /// Typ zleceń produkcyjnych: demontaż, produkcja/rozbiórka BEAS
    /// </summary>
    public class ProductionOrderType
    {
        /// <summary>
        /// One-letter order type codes; changing either value breaks matching against stored order
        /// type data.
        /// </summary>
        public const string DISASSEMBLY = "D";
        public const string BEAS_PRODUCTION = "B";
    }
}
