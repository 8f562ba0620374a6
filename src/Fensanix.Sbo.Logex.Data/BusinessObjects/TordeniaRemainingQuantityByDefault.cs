/*
 * Maps single-letter options to 0, 1 and 2; Y is zero, the default.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    public enum TordeniaRemainingQuantityByDefault : int
    {
        Y = 0,
        N = 1,
        C = 2,
    }
}
