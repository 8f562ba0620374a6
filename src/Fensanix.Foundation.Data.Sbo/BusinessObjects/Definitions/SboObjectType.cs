/*
 * Names the business object types the library works with and ties each one to the numeric object
 * type code of the DI API. A member can therefore be cast to int to get that code, and an int code
 * can be cast back to the member.
 */
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
    /// <summary>
    /// Object type of a business object. SboObjectTypeAttribute keeps the member name, which is
    /// parsed back to the member; the value is the DI API object type code (a number where the
    /// DI API object is reached through a service).
    /// </summary>
    public enum SboObjectType
    {
        /// <summary>
        /// Since SboObjectTypeAttribute keeps the member name, renaming a member (with or without
        /// its "o" prefix) changes the text that is parsed back.
        /// </summary>
        SalesInvoice = BoObjectTypes.oInvoices,
        SalesCreditNote = BoObjectTypes.oCreditNotes,
        SalesDelivery = BoObjectTypes.oDeliveryNotes,
        SalesReturn = BoObjectTypes.oReturns,
        SalesOrder = BoObjectTypes.oOrders,
        PurchaseInvoice = BoObjectTypes.oPurchaseInvoices,
        PurchaseCreditNote = BoObjectTypes.oPurchaseCreditNotes,
        PurchaseDelivery = BoObjectTypes.oPurchaseDeliveryNotes,
        PurchaseReturn = BoObjectTypes.oPurchaseReturns,
        PurchaseOrder = BoObjectTypes.oPurchaseOrders,
        oInventoryGenEntry = BoObjectTypes.oInventoryGenEntry,
        oInventoryGenExit = BoObjectTypes.oInventoryGenExit,
        StockTransfer = BoObjectTypes.oStockTransfer,
        StockTransferRequest = BoObjectTypes.oInventoryTransferRequest,
        /// <summary>
        /// This member and the others that take a literal number use it unchanged, because no
        /// BoObjectTypes member supplies their value.
        /// </summary>
        SalesReturnRequest = 234000031,
        ProductionOrders = BoObjectTypes.oProductionOrders,
        oProductTrees = BoObjectTypes.oProductTrees,
        oItems = BoObjectTypes.oItems,
        BusinessPartner = BoObjectTypes.oBusinessPartners,
        AlternateItems = BoObjectTypes.oAlternateCatNum,
        oBarCode = 1470000062,
        oPriceLists = BoObjectTypes.oPriceLists,
        otSpecialPrices = BoObjectTypes.oSpecialPrices,
        otIncomingPayments = BoObjectTypes.oIncomingPayments,
        oShippingTypes = BoObjectTypes.oShippingTypes,
        oWarehouses = BoObjectTypes.oWarehouses,
        oStockTaking = BoObjectTypes.oStockTaking,
        oUnitOfMeasures = 10000199,
        UomGroup = 10000197,
        Users = BoObjectTypes.oUsers,
        UserPermissionTree = BoObjectTypes.oUserPermissionTree,
        Queries = BoObjectTypes.oUserQueries,
        LanguageType = BoObjectTypes.oUserLanguages,
        oCompanyService = BoObjectTypes.oFormattedSearches,
        /// <summary>
        /// The underlying type is int, so a literal must stay at or below int.MaxValue, 2147483647.
        /// This one is 2147483000, which is 647 below that limit.
        /// </summary>
        BeasWorkOrder = 2147483000,
        SalesQuotation = BoObjectTypes.oQuotations
    }
}
