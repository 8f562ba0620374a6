/*
 * Declares a single parameterless callback, RefreshAll_ThreadSafe, which implementing callers must
 * provide.
 */
namespace Fensanix.Sbo.Logex.Gui.Controls.ProductionClient
{
    public interface IProductionLineDetailCaller
    {
        void RefreshAll_ThreadSafe();
    }
}
