using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Gives an item's logistic settings, cached per item code.
    /// </summary>
    public interface ITordeniaItemProvider
    {
        TordeniaItemInfo GetCachedItemInfo(string itemCode);
    }
}
