using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// The values start at 1, not 0, so default(TordeniaBlockOnDifferentItemOrBatch) is not a named
    /// value.
    /// </summary>
    public enum TordeniaBlockOnDifferentItemOrBatch
    {
        None = 1,
        Warn = 2,
        Block = 3
    }
}
