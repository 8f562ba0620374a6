/*
 * Picking flow kinds; NormalPicking, being zero, is the default value.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public enum TordeniaPickingFlowTypes
    {
        NormalPicking = 0,
        AdHocPicking = 1,
        PickingSteps = 2
    }
}
