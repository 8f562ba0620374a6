/*
 * Names the interfacing directions and types as string constants. The command-line values are
 * matched against them to choose a job. Program compares the interfacing type case-sensitively, so
 * a value must match a constant exactly. The directions are matched against their own lowercase
 * literals in Program rather than against EXPORT and IMPORT.
 */
namespace Fensanix.Sbo.Logex.Tools.InterfacingTool
{
    public static class InterfacingDefinitions
    {
        public const string EXPORT = "export";
        public const string IMPORT = "import";
        public const string ITEM_MASTER_DATA = "itemmasterdata";
        public const string SALESORDER = "salesorder";
        public const string SALESDELIVERY = "salesdelivery";
        public const string SALESINVOICE = "salesinvoice";
        public const string SALESCREDITNOTE = "salescreditnote";
        public const string SALESRETURN = "salesreturn";
        public const string STOCK = "stock";
        public const string STOCK_QS_CHANGE = "stockqschange";
        public const string PURCHASEORDER = "purchaseorder";
        public const string MOVEORDER = "moveorder";
        public const string MOVE = "move";
        public const string CUSTOMER = "customer";
        public const string SUPPLIER = "supplier";
        public const string INCOMING_PAYMENT = "incomingpayment";
        public const string PURCHASEDELIVERY = "purchasedelivery";
        public const string PURCHASEINVOICE = "purchaseinvoice";
        public const string PURCHASECREDITNOTE = "purchasecreditnote";
        public const string PURCHASERETURN = "purchasereturn";
        public const string PRODUCTION_ISSUE = "productionissue";
        public const string PRODUCTION_RECEIPT = "productionreceipt";
        public const string WAREHOUSE_AUTOMATION_MESSAGE = "warehouseautomation";
        public const string ADVANCE_SHIPPING_NOTICE = "advanceshippingnotice";
        /// <summary>
        /// This is the only uppercase value, so the command line must pass exactly "POD" for proof
        /// of delivery. Neither "pod" nor "Pod" matches.
        /// </summary>
        public const string PROOF_OF_DELIVERY = "POD";
        public const string BP_MASTER_DATA = "businesspartnermasterdata";
    }
}
