using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider for units of measure.
    /// </summary>
    public interface ISboUomProvider
    {
        /// <summary>
        /// Gets the coefficient for the unit of measure.
        /// </summary>
        /// <param name="toUomEntry">The entry of the target unit of measure.</param>
        /// <param name="fromUomInMiligrams">The source unit of measure in miligrams.</param>
        /// <param name="uomCoefficients">The coefficients of the units of measure.</param>
        /// <returns></returns>
        double? GetCoefficientForUom(int toUomEntry, double fromUomInMiligrams, TordeniaDictionary<int, double> uomCoefficients);
    }
}
