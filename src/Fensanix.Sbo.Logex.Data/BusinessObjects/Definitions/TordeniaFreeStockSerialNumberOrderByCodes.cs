/*
 * Names the order-by codes for choosing serial numbers from free stock.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public static class TordeniaFreeStockSerialNumberOrderByCodes
    {
        public const string DEFAULT = "DEFAULT";
        public const string FIFO_SERIAL_ALPHA = "FIFO_SNAL";
    }
}
