/*
 * Which unit of measure to use; using both together is 4.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public enum TordeniaUomToUse
    {
        UOM1 = 1,
        UOM2 = 2,
        UOM1AndUOM2 = 4
    }
}
