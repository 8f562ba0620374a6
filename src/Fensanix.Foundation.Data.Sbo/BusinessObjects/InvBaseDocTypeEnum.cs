namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Base document types of an inventory document.
    /// </summary>
    public enum InvBaseDocTypeEnum
    {
        /// <summary>
        /// Numbers line up one to one with SboInventoryLinkType, so the two can be cast between
        /// each other.
        /// </summary>
        Default = 0,
        Empty = 1,
        PurchaseDeliveryNotes = 2,
        InventoryGeneralEntry = 3,
        WarehouseTransfers = 4,
        InventoryTransferRequest = 5
    }
}
