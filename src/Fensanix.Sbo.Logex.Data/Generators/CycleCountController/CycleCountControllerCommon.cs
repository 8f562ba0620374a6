namespace Fensanix.Sbo.Logex.Data.Generators.CycleCountController
{
    /// <summary>
    /// What the cycle count controllers (the product's and the customers') share.
    /// </summary>
    public static class CycleCountControllerCommon
    {
        /// <summary>
        /// Ids referencing master data; each controller's IDs class derives from it.
        /// </summary>
        public class IDsCommon
        {
        }
    }
}
