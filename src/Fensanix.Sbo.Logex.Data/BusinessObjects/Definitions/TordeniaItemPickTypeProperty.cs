namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    /// <summary>
    /// Values start at 1, so default(TordeniaItemPickTypeProperty), which is 0, is not a defined member.
    /// </summary>
    public enum TordeniaItemPickTypeProperty
    {
        ItemPickType1 = 1,
        ItemPickType2 = 2
    }
}
