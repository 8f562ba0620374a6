/*
 * Kinds of other operation tied to a cycle count, numbered 0 to 6; None, zero, is the default.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public enum TordeniaOtherOperationForCycleCountType
    {
        None = 0,
        Picking = 1,
        AdHocPickingTransport = 2,
        AdHocPickingCollect = 3,
        CycleCount = 4,
        AlternatePicking = 5,
        Receipt = 6
    }
}
