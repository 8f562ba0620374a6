namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Specifies the inventory link type when transfering a base document line to an inventory document line.
    /// </summary>
    public enum SboInventoryLinkType
    {
        /// <summary>
        /// Uses the default inventory document based on base document
        /// </summary>
        Default = 0,

        /// <summary>
        /// No base document type
        /// </summary>
        Empty = 1,

        /// <summary>
        /// Inventory general entry
        /// </summary>
        InventoryGeneralEntry = 3,

        /// <summary>
        /// Inventory transfer request
        /// </summary>
        InventoryTransferRequest = 5,

        /// <summary>
        /// Purchase delivery notes
        /// </summary>
        PurchaseDeliveryNotes = 2,

        /// <summary>
        /// Warehouse transfers
        /// </summary>
        WarehouseTransfers = 4
    }
}
