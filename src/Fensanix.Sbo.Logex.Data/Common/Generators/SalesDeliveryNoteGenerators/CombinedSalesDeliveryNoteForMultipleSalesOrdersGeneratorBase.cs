namespace Fensanix.Sbo.Logex.Data.Common.Generators.SalesDeliveryNoteGenerators
{
    /// <summary>
    /// What the combined sales delivery note generators (the product's and the customers') share.
    /// </summary>
    public abstract class CombinedSalesDeliveryNoteForMultipleSalesOrdersGeneratorBase
    {
        /// <summary>
        /// Ids referencing master data; each generator's IDs class derives from it.
        /// </summary>
        public class IDsBase
        {
        }
    }
}
