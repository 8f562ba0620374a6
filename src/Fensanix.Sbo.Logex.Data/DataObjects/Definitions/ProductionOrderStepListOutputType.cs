namespace Fensanix.Sbo.Logex.Data.DataObjects.Definitions
{
    /// <summary>
    /// Output type of a production order step line.
    /// </summary>
    public enum ProductionOrderStepListOutputType
    {
        /// <summary>
        /// The values are powers of two, so they fit into a bit mask, for example 1 | 4 = 5 for
        /// main output plus rest. Keep new values to powers of two.
        /// </summary>
        MainOutput = 1,
        Intermediate = 2,
        Rest = 4,
    }
}
