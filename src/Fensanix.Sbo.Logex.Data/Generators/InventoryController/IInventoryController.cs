using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Generators.InventoryController
{
    /// <summary>
    /// Only exposes the connection; no inventory operations are part of this contract.
    /// </summary>
    public interface IInventoryController
    {
        TordeniaDbConnection Connection { set; }
    }
}
