/*
 * Pairs a container number with an optional, nullable line count.
 */
namespace Fensanix.Sbo.Logex.BelriLor.DataObjects.Interfacing
{
    public class TordeniaReplenishmentContainerLineData
    {
        public string ContainerNr { get; set; }
        public int? LineCount { get; set; }
    }
}
