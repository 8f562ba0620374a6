/*
 * Holds one shared string constant for a GS1 measure type code.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public static class GS1MeasureTypeCodes
    {
        public const string COUNT = "Count";
    }
}
