/*
 * Single-letter string code marking a production order status as started.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions
{
    public class TordeniaProductionOrderStatus
    {
        public const string STARTED = "S";
    }
}
