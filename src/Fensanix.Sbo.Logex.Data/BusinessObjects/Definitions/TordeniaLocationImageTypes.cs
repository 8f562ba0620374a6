/*
 * Image kinds for a location; values are distinct powers of two, like bit flags.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public enum TordeniaLocationImageTypes
    {
        Background = 1,
        ProductionLine = 2,
        Silo25 = 4,
        Silo50 = 8,
        Silo75 = 16,
        Silo100 = 32
    }
}
