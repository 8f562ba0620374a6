namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Lock level as passed in by the lock adjustment screen (its combo values): a lock on the
    /// logistic unit, or on the batch / best before date regardless of logistic unit.
    /// </summary>
    public enum TordeniaInventoryLockingLevelSearchParam
    {
        ItemLUID = 0,
        ItemBatchNumberBestBeforeDate = 1
    }
}
