/*
 * Defines, as constants, the columns of the company settings table TORDENIA_OSCO, with one nested
 * static class per column, so code that reads or writes a column can use Columns.X.NAME instead of
 * repeating the string. Most column classes also carry a DESCR text. The system columns Code,
 * Name, Canceled, Version and the create and update stamps carry only a NAME. Many columns hold
 * codes of rows in other tables (TORDENIA_EXTE, TORDENIA_QYST, TORDENIA_RPRT, TORDENIA_OSSL,
 * OLNG), as their DESCR texts state, so their values only make sense against those tables. No
 * column here declares a field type or size.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The attribute receives the Columns type of TordeniaUserTableMasterDataV1Table rather than
    /// this class's own nested Columns class.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public static class TordeniaOseCompanyTable_OLD
    {
        /// <summary>
        /// The name is written without the "@" prefix that TordeniaScaleDefinitionTable.NAME
        /// carries, so code that combines table names from these classes cannot assume one form.
        /// </summary>
        public const string NAME = "TORDENIA_OSCO";
        public const string DESCR = "OSE - List of companies.";

        /// <summary>
        /// Each nested class groups the constants of one column. The class name is only a readable
        /// alias; the stored column name is the NAME value, which often differs, for example
        /// CompanyLogoLocation maps to "CompLogoLoc".
        /// </summary>
        public static class Columns
        {
            public static class AdditionalExpensesGeneratorCode
            {
                /// <summary>
                /// Holds a TORDENIA_EXTE code, so the value must match an existing generator row or it
                /// resolves to nothing.
                /// </summary>
                public const string NAME = "AdditionalExpensesGeneratorCode";
                public const string DESCR = "The additional expense generator that is used when creating sales deliveries. Reference to TORDENIA_EXTE.Code";
            }
            public static class AfterPickingCountColli
            {
                public const string NAME = "AfterPickingCountColli";
                public const string DESCR = "Indication if after picking of a logistic unit the operator has to count the number of collis on the logistic unit. Y - The operator has to count the number of colli on the logistic unit, N - The operator does not has to count the number of colli on a logistic unit after picking";
            }
            /// <summary>
            /// Like the other flag columns here, the allowed values "Y" and "N" appear only in the
            /// DESCR text. No constant in this class holds them, so readers compare against those
            /// letters directly.
            /// </summary>
            public static class AllowOverPicking
            {
                public const string NAME = "AllowOverPicking";
                public const string DESCR = "Indication if over picking for shipping is allowed. Y - Overpicking for shipping is allowed, N - Overpicking for shipping is not allowed";
            }
            /// <summary>
            /// As DESCR words it, "N" caps a picklist proposal line at the sales order line
            /// quantity. With 10 ordered, an entry of 12 is refused only when this column is "N".
            /// </summary>
            public static class AllowPickListProposalExceedOrderedQuantity
            {
                public const string NAME = "AllowPickListProposalExceedOrderedQuantity";
                public const string DESCR = "Indication if the quantity entered on picklist proposal line can exceed the quantity on sales order line. Y - Can exceed order quantity, N - Can not exceed order quantity";
            }
            /// <summary>
            /// NAME is "BestBeforeDateGeneratorCode", without the "Production" suffix of the class
            /// name, so the column must be looked up by that shorter name.
            /// </summary>
            public static class BestBeforeDateGeneratorCodeProduction
            {
                public const string NAME = "BestBeforeDateGeneratorCode";
                public const string DESCR = "The best before date generator used when doing production using Fensanix shop floor application. Reference to TORDENIA_EXTE.Code";
            }
            /// <summary>
            /// Canceled, Code, CreateDate, CreateTime, Name, UpdateDate, UpdateTime and Version
            /// carry only NAME and have no DESCR.
            /// </summary>
            public static class Canceled
            {
                public const string NAME = "Canceled";
            }
            public static class Code
            {
                public const string NAME = "Code";
            }
            public static class CompanyLogoLocation
            {
                public const string NAME = "CompLogoLoc";
                public const string DESCR = "The location where the company logo can be found.";
            }
            /// <summary>
            /// This is a column of its own, separate from ReportPath, whose DESCR ties that path to
            /// documents the add-on prints.
            /// </summary>
            public static class CoresuiteReportPath
            {
                public const string NAME = "CoresuiteReportPath";
                public const string DESCR = "Report path for coresuite";
            }
            public static class CreateDate
            {
                public const string NAME = "CreateDate";
            }
            public static class CreateTime
            {
                public const string NAME = "CreateTime";
            }
            /// <summary>
            /// Holds the password for the account named in DbUserName. The two columns describe one
            /// account, which the DbUserName DESCR says serves the reporting engine and direct
            /// connections to the SAP database.
            /// </summary>
            public static class DbPassword
            {
                public const string NAME = "DbPassword";
                public const string DESCR = "The database password of the account configured in the column DbUserName";
            }
            public static class DbUserName
            {
                public const string NAME = "DbUserName";
                public const string DESCR = "The database account that has access to the SAP database. This is used by the reporting engine and when Fensanix makes direct connection to the SAP database.";
            }
            public static class DefaultQualityStatusCodeCycleCounting
            {
                /// <summary>
                /// Each default quality status column holds a TORDENIA_QYST code and applies only when
                /// the item itself gives no status.
                /// </summary>
                public const string NAME = "DefaultQSCodeCycleCounting";
                public const string DESCR = "The default quality status that is assigned to an item when cycle counting is done and the system can not determ the quality status code of an item. Reference to TORDENIA_QYST.Code";
            }
            /// <summary>
            /// Production, sales return and cycle counting each have their own default. The cycle
            /// counting DESCR applies its default when the status cannot be determined, rather than
            /// when the item defines none.
            /// </summary>
            public static class DefaultQualityStatusCodeProduction
            {
                public const string NAME = "DefaultQSCodeProduction";
                public const string DESCR = "The default quality status that is assigned to an item when it is produced and the status is not defined on the item itself. Reference to  TORDENIA_QYST.Code";
            }
            public static class DefaultQualityStatusCodeSalesReturn
            {
                public const string NAME = "DefaultQSCodeSalesReturn";
                public const string DESCR = "The default quality status that is assigned to an item when it is received during a sales return and the status is not defined on the item itself. Reference to TORDENIA_QYST.Code";
            }
            /// <summary>
            /// Reception has two defaults: quarantine in DefaultQSCodeReception and released in
            /// DefaultReleasedQSCodeReception. The quarantine column has the shorter NAME, with no
            /// "Quarantined" in it, so the names alone can mislead.
            /// </summary>
            public static class DefaultQuarantinedQualityStatusCodeReception
            {
                public const string NAME = "DefaultQSCodeReception";
                public const string DESCR = "The default quarantine quality status that is assigned to an item when it is received during a purchase goods receipt and the status is not defined on the item itself. Reference to TORDENIA_QYST.Code";
            }
            public static class DefaultReleasedQualityStatusCodeReception
            {
                public const string NAME = "DefaultReleasedQSCodeReception";
                public const string DESCR = "The default released quality status that is assigned to an item when it is received during a purchase goods receipt and the status is not defined on the item itself. Reference to TORDENIA_QYST.Code";
            }
            public static class DisableItemSelectionInFlows
            {
                public const string NAME = "DisableItemSelectionInFlows";
                public const string DESCR = "Disable the selection of items in flows.";
            }
            /// <summary>
            /// The setting is phrased as a negative, so setting it means stock is not locked. Per
            /// DESCR, a picklist can then be created even with no stock available.
            /// </summary>
            public static class DoNotLockStockOnPicking
            {
                public const string NAME = "DoNotLockStockOnPicking";
                public const string DESCR = "Do not lock stock on picking. (Picklist can be created even if no stock is available)";
            }
            /// <summary>
            /// Per DESCR, "N" does not skip printing; it makes the shop floor ask the operator
            /// instead of printing item labels automatically.
            /// </summary>
            public static class GoodsReceiptAutoPrintItemLabels
            {
                public const string NAME = "GRAutoPrintItemLabels";
                public const string DESCR = "Automatically print item labels when doing a goods receipt on the shop floor. Y - Print automatically. N - Ask operator to print.";
            }
            public static class GoodsReceiptLabelCode
            {
                /// <summary>
                /// The label columns hold TORDENIA_RPRT.InternalKey values, not report paths.
                /// </summary>
                public const string NAME = "GRLblCode";
                public const string DESCR = "The default goods receipt label. Is only used when you want to manually print a goods receipt label that this label is selected by default. Reference to TORDENIA_RPRT.InternalKey";
            }
            /// <summary>
            /// Per DESCR, "Y" both shows the supplier reference and requires it. There is no value
            /// that shows the field as optional.
            /// </summary>
            public static class GoodsReceiptRequiresSupplierRef
            {
                public const string NAME = "GRReqSupplierRef";
                public const string DESCR = "Indication if a supplier reference is show and must be filled in when doing goods receipt on the shop floor. Y - Supplier reference is asked and must be filled in. N - Supplier reference is not asked to the operator when doing goods receipt on the shop floor.";
            }
            /// <summary>
            /// Unlike the goods receipt and shipping label DESCR texts, this one does not limit the
            /// default label to manual printing.
            /// </summary>
            public static class ItemLabelCode
            {
                public const string NAME = "ITMLblCode";
                public const string DESCR = "The default item label. Reference to TORDENIA_RPRT.InternalKey";
            }
            /// <summary>
            /// Per DESCR, the shop floor uses a user's own language first and falls back to this
            /// company language. The value is a code from OLNG, the SAP Business One language
            /// table.
            /// </summary>
            public static class LanguageCode
            {
                public const string NAME = "LanguageCode";
                public const string DESCR = "The language of the company. If not language is defined on a user, this language is used on the shop floor. Reference to OLNG.Code";
            }
            public static class LocationCodeWrongCountColli
            {
                /// <summary>
                /// Holds a TORDENIA_OSSL code; the target location for a logistic unit whose colli count
                /// failed after the allowed retries.
                /// </summary>
                public const string NAME = "LocationCodeWrongCountColli";
                public const string DESCR = "The storage location where the logistic unit is moved to when the operator did not entered the correct number of collis. Reference to TORDENIA_OSSL.Code";
            }
            /// <summary>
            /// Per DESCR, with "Y" the system moves to one location both the carriers not linked to
            /// a logistic unit and any logistic unit holding only a carrier; "N" leaves carriers
            /// alone. QSCodeForLogisticCarriers gives the quality status for these automatic moves.
            /// </summary>
            public static class LogisticCarriersStoredOnOneStorageLocation
            {
                public const string NAME = "LogCarOn1Loc";
                public const string DESCR = "Indication if the logistic carriers are handled by the system and are all stored on one location or if they are handled by the operator. Y - All the logistic carriers are stored on one location by the system. Logistic carriers that are not linked to a logistic unit are automatically stored on one location by the system. If a logistic unit only contains a logistic carrier, this logistic carrier is also automatically moved to the storage location. N - The system does nothing with logistic carriers.";
            }
            /// <summary>
            /// Its DESCR asks whether all logistic carriers move on reception. It is a separate
            /// flag that sits beside LogCarOn1Loc.
            /// </summary>
            public static class MoveAllLogisticCarriersToStorLocOnReception
            {
                public const string NAME = "MoveAllLogCarOnReception";
                public const string DESCR = "Move ALL log. carr. on reception?";
            }
            public static class Name
            {
                public const string NAME = "Name";
            }
            public static class NumberOfCopiesGoodsReceiptLabel
            {
                public const string NAME = "NumberOfCopiesGRLbl";
                public const string DESCR = "Is not used anymore. The number of goods receipt labels that must be printed.";
            }
            public static class NumberOfCopiesItemLabel
            {
                public const string NAME = "NumberOfCopiesITMLbl";
                public const string DESCR = "Is not used anymore. The number of item labels that must be printed.";
            }
            public static class NumberOfCopiesShippingLabel
            {
                public const string NAME = "NumberOfCopiesSHLbl";
                public const string DESCR = "Is not used anymore. The number of shipping labels that must be printed.";
            }
            /// <summary>
            /// Per DESCR, this is how many times an operator may retry a colli count. It belongs
            /// with AfterPickingCountColli, which switches the count on, and with
            /// LocationCodeWrongCountColli, the destination after a failed count.
            /// </summary>
            public static class NumberOfRetriesForCountingColli
            {
                public const string NAME = "NumberOfRetriesForCountingColli";
                public const string DESCR = "The number of times the operator can retry to count the number of collis correctly";
            }
            /// <summary>
            /// This column, PickingForProductionControllerCode, PutAwayOrderGeneratorCode,
            /// ReplenishmentGeneratorCode and BestBeforeDateGeneratorCode all hold TORDENIA_EXTE
            /// codes according to their DESCR texts.
            /// </summary>
            public static class OpenSalesOrderControllerCode
            {
                public const string NAME = "OpenSalesOrderControllerCode";
                public const string DESCR = "The open sales order controller that shows the open sales order in the open sales order screen. Reference to TORDENIA_EXTE.Code";
            }
            public static class PickListControllerCode
            {
                public const string NAME = "PickListControllerCode";
                public const string DESCR = "Is not used anymore.";
            }
            public static class PickListProposalGeneratorCode
            {
                /// <summary>
                /// Obsolete marks only NAME, so referencing NAME raises an obsolete warning at
                /// build time. OLD_NAME holds the same string and raises none.
                /// </summary>
                [System.Obsolete("Setting moved to properties")]
                public const string NAME = "PickListProposalGeneratorCode";
                public const string OLD_NAME = "PickListProposalGeneratorCode";
                public const string DESCR = "The picklist proposal generator. Reference to TORDENIA_EXTE.Code";
            }
            public static class PickingForProductionControllerCode
            {
                public const string NAME = "PickingForProductionControllerCode";
                public const string DESCR = "The picking for production controller that must be used. Reference to TORDENIA_EXTE.Code";
            }
            public static class PutAwayOrderGeneratorCode
            {
                public const string NAME = "PutAwayOrderGeneratorCode";
                public const string DESCR = "The put away generator that is used for generating put away order. Reference to TORDENIA_EXTE.Code";
            }
            public static class QualityStatusCodeForLogisticCarriers
            {
                public const string NAME = "QSCodeForLogisticCarriers";
                public const string DESCR = "The default quality status that is assigned to a logistic carrier when it is moved automatically by the system. Reference to TORDENIA_QYST.Code";
            }
            /// <summary>
            /// The class name is singular, but NAME is the plural "QSCodeForReturnableItems"; only
            /// NAME is stored.
            /// </summary>
            public static class QualityStatusCodeForReturnableItem
            {
                public const string NAME = "QSCodeForReturnableItems";
                public const string DESCR = "Quality status code for returnable items";
            }
            public static class ReplenishmentGeneratorCode
            {
                public const string NAME = "ReplenishmentGeneratorCode";
                public const string DESCR = "The replenishment generator that generates replenishment orders. Reference to TORDENIA_EXTE.Code";
            }
            public static class ReportPath
            {
                public const string NAME = "ReportPath";
                public const string DESCR = "The path where the reports can be found that are used by the addon when documents have to be printed.";
            }
            public static class SalesDeliveryNoteGeneratorCode
            {
                /// <summary>
                /// Same pattern as PickListProposalGeneratorCode: using NAME gives the obsolete
                /// warning, using OLD_NAME does not.
                /// </summary>
                [System.Obsolete("Setting moved to properties")]
                public const string NAME = "SalesDeliveryNoteGeneratorCode";
                public const string OLD_NAME = "SalesDeliveryNoteGeneratorCode";
                public const string DESCR = "The generator that creates sales deliveries from picklists/routes. Reference to TORDENIA_EXTE.Code";
            }
            public static class SboLicenseServerAddress
            {
                public const string NAME = "SboLicenseServerAddress";
                public const string DESCR = "The IP-adress of the license server";
            }
            /// <summary>
            /// Driver, license plate and trailer number are three independent loading flags. Per
            /// DESCR, "N" hides the matching screen rather than making it optional.
            /// </summary>
            public static class SelectDriverOnLoading
            {
                public const string NAME = "SelectDriverOnLoading";
                public const string DESCR = "Indication if the operator has to select/fill in a driver when doing shipping. Y - The operator has to select/fill in a driver, N - The operator does not see the screen to select/fill in a driver";
            }
            public static class SelectLicensePlateOnLoading
            {
                public const string NAME = "SelectLicensePlateOnLoading";
                public const string DESCR = "Indication if the operator has to select/fill in a license plate when doing shipping. Y - The operator has to select/fill in a license plate, N - The operator does not see the screen to select/fill in a license plate";
            }
            public static class SelectTrailerNumberOnLoading
            {
                public const string NAME = "SelectTrailerNumberOnLoading";
                public const string DESCR = "Indication if the operator has to select/fill in a trailer number when doing shipping. Y - The operator has to select/fill in a trailer number, N - The operator does not see the screen to select/fill in a trailer number";
            }
            /// <summary>
            /// SetVatGroupReturnableItems, UseInventoryReturnableItems and QSCodeForReturnableItems
            /// are the returnable item settings. Per their DESCR texts, the first two change how
            /// returnable items are added to a document.
            /// </summary>
            public static class SetVatGroupReturnableItems
            {
                public const string NAME = "SetVatGroupReturnableItems";
                public const string DESCR = "Set vat group from item master data when adding Returnable Items to document";
            }
            public static class ShippingLabelCode
            {
                public const string NAME = "SHLblCode";
                public const string DESCR = "The default shipping label. Is only used when you want to manually print a shipping label that this label is selected by default. Reference to TORDENIA_RPRT.InternalKey";
            }

            public static class UpdateDate
            {
                public const string NAME = "UpdateDate";
            }
            public static class UpdateTime
            {
                public const string NAME = "UpdateTime";
            }
            public static class UseInventoryReturnableItems
            {
                public const string NAME = "UseInventoryReturnableItems";
                public const string DESCR = "Use Inventory Items when adding Returnable Items to document";
            }
            public static class Version
            {
                public const string NAME = "Version";
            }

        }
    }
}
