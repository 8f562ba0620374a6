/*
 * Defines the enumerations used as search options: inventory grouping levels, sort orders for base
 * documents and free stock, and traceability direction.
 */
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.SearchParams
{
    /// <summary>
    /// Values are distinct powers of two (1, 2, 4, 8), so they can be combined bitwise;
    /// ItemQualityStatus | LUID gives 5. There is no Flags attribute, so ToString on such a
    /// combined value prints the number.
    /// </summary>
    public enum InventoryGroupingLevel
    {
        ItemQualityStatus = 1,
        BatchNumberBestBeforeDate = 2,
        LUID = 4,
        Detail = 8
    }

    /// <summary>
    /// No explicit values, so DocDueDate is 0 and BusinessPartnerDeliveryDateDoorDate is 8.
    /// Inserting a member shifts every later number.
    /// </summary>
    public enum BaseDocumentOrderBy
    {
        DocDueDate,
        DocEntry,
        LineDeliveryDate_DocEntry,
        DocDueDateCardCodeDocEntry,
        CardCodeDocEntry,
        CardCodeDocDueDateDocEntry,
        BusinessPartnerDoorDate,
        BusinessPartnerCustomerDoorDate,
        BusinessPartnerDeliveryDateDoorDate
    }

    /// <summary>
    /// Only FEFO_PickLocation is given a value. The rest count up from 0, so FIFO is 3 and POSITION
    /// is 28. Inserting a member in the middle would change the meaning of any integer already
    /// stored or passed for a later member.
    /// </summary>
    public enum FreeStockOrderBy
    {
        FEFO_PickLocation = 0,
        FEFO_ITRI_PickLocation,
        FEFO,
        FIFO,
        FEFO_PickProduction,
        LUID_PickProduction,
        FEFO_LUID_PickProduction,
        FEFO_FullPallet_PickProduction,
        FEFO_FullPalletBulkPickLocation,
        LUID,
        BULK_FULL_LUID_BBD_ITRI,
        BULK_FULL_LUID_BBD_ITRI_LUID,
        FIFO_Serial_Alphanumeric,
        FIFO_Quantity_LUID,
        Customized_Code,
        BatchBasedOnFullPallets,
        BatchBasedOnNoFullPallets,
        InWhRcptDateShelfFef_ExpDate_ItemCode_BatchNum_LuIdent_SerNum,
        LogisticUnit_ItemCode_BatchNumber_SerialNumber,
        LogisticUnitASC_NonLogisticUnit,
        NonLogisticUnitASC_LogisticUnit,
        FIFO_PickLocation,
        PointOfInbound_PickLocation,
        LuidPrioritizationOrderBySerialNumberExpDate,
        FefoDistanceQuantityLuid,
        DistanceFefoQuantityLuid,
        DistanceQuantityFefoLuid,
        StorageLocation,
        POSITION
    }

    /// <summary>
    /// Backward is 0 and Forward is 1, so default(TraceabilityType) is Backward.
    /// </summary>
    public enum TraceabilityType
    {
        Backward,
        Forward
    }
}
