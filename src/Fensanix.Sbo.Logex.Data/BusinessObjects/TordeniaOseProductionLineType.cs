/*
 * Enumerates production line kinds; zero, the default, is WMS, and one is Beas.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    public enum TordeniaOseProductionLineType : int
    {
        WMS = 0,
        Beas = 1,
    }
}
