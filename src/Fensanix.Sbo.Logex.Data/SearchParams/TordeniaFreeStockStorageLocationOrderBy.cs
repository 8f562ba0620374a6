/*
 * Defines two search enums: the serial number order for free stock and the grouping of the
 * inventory report.
 */
namespace Fensanix.Sbo.Logex.Data.SearchParams
{
    /// <summary>
    /// Default is explicitly 0, so an unset field of this type reads as Default.
    /// </summary>
    public enum FreeStockSerialNumberOrderBy
    {
        Default = 0,
        FIFO_Serial_Alphanumeric,
        UseSerialNumber,
        ExactSerialNumberByOrderLine,
        ItemNoPalletID,
        LuidPrioritizationOrderBySerialNumber
    }

    public enum InventoryReportGroupByParameter
    {
        Item,
        Warehouse,
        Batch,
        StorageLocation,
        Detail
    }
}
