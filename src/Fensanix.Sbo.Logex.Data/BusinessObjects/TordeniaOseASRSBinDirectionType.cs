/*
 * Enumerates bin direction as input (zero, the default) or output.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    public enum TordeniaOseASRSBinDirectionType : int
    {
        INPUT = 0,
        OUTPUT = 1,
    }
}
