/*
 * Defines the TORDENIA_OSCO table, which holds company-level settings, in two parallel forms that
 * must agree. TableDefXml is one XML string holding the whole definition: the base table it
 * inherits from, a new length for Code, every added column with its SQL type, length, nullability,
 * default and property name, and the foreign keys to other tables. The nested Columns classes
 * repeat each column's SQL name, description, length and default as compile-time constants, so
 * calling code can name a column without reading the XML. The two forms are written out separately
 * here, so adding, renaming or resizing a column means editing both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The attribute is given the type TordeniaUserTableMasterDataV1Table.Columns, the base class
    /// that this table's own Columns class derives from; this file only passes that type and does
    /// not use it further.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public class TordeniaOseCompanyTable
    {
        /// <summary>
        /// NAME has the same value as the name attribute on the root element of TableDefXml.
        /// Because it is a const, the compiler copies it into any assembly that uses it, so after a
        /// change those assemblies must be rebuilt to see the new value.
        /// </summary>
        public const string NAME = "TORDENIA_OSCO";
        /// <summary>
        /// DESCR is the same text as the descr attribute on the root element of TableDefXml, and
        /// the two should be changed together.
        /// </summary>
        public const string DESCR = "OSE - List of companies.";
        /// <summary>
        /// The whole concatenation is made of literals, so the compiler joins it into one constant
        /// string. The columnDef entries appear in the same order as the classes in Columns. An
        /// entry with no nullable attribute, such as LanguageCode or MoveAllLogCarOnReception,
        /// gives no nullability of its own. Each of the 18 foreignKey elements maps exactly one
        /// column of this table to one column of the referenced table. The first one ties this
        /// table's Code to TORDENIA_OSEL.Code. After it come 3 keys to TORDENIA_RPRT, 5 to
        /// TORDENIA_QYST, 8 to TORDENIA_EXTE and 1 to TORDENIA_OSSL.
        /// </summary>
        public const string TableDefXml =
          "<TableDefXml name=\"TORDENIA_OSCO\" objectName=\"TordeniaOseCompany\" descr=\"OSE - List of companies.\">" +
            "<inherits>TordeniaUserTableMasterDataV1</inherits>" +
              "<columnRedef name=\"Code\" length=\"50\" />" +
              "<columnDef name=\"ReportPath\" type=\"NVARCHAR\" length=\"254\" default=\"''\" propertyName=\"ReportPath\" descr=\"The path where the reports can be found that are used by the addon when documents have to be printed.\" />" +
              "<columnDef name=\"GRLblCode\" type=\"INTEGER\" nullable=\"true\" propertyName=\"GoodsReceiptLabelCode\" descr=\"The default goods receipt label. Is only used when you want to manually print a goods receipt label that this label is selected by default. Reference to TORDENIA_RPRT.InternalKey\" />" +
              "<columnDef name=\"NumberOfCopiesGRLbl\" type=\"INTEGER\" default=\"1\" propertyName=\"NumberOfCopiesGoodsReceiptLabel\" descr=\"Is not used anymore. The number of goods receipt labels that must be printed.\" />" +
              "<columnDef name=\"SHLblCode\" type=\"INTEGER\" nullable=\"true\" propertyName=\"ShippingLabelCode\" descr=\"The default shipping label. Is only used when you want to manually print a shipping label that this label is selected by default. Reference to TORDENIA_RPRT.InternalKey\" />" +
              "<columnDef name=\"NumberOfCopiesSHLbl\" type=\"INTEGER\" default=\"1\" propertyName=\"NumberOfCopiesShippingLabel\" descr=\"Is not used anymore. The number of shipping labels that must be printed.\" />" +
              "<columnDef name=\"ITMLblCode\" type=\"INTEGER\" nullable=\"true\" propertyName=\"ItemLabelCode\" descr=\"The default item label. Reference to TORDENIA_RPRT.InternalKey\" />" +
              "<columnDef name=\"NumberOfCopiesITMLbl\" type=\"INTEGER\" default=\"1\" propertyName=\"NumberOfCopiesItemLabel\" descr=\"Is not used anymore. The number of item labels that must be printed.\" />" +
              "<columnDef name=\"LanguageCode\" type=\"INTEGER\" propertyName=\"LanguageCode\" descr=\"The language of the company. If not language is defined on a user, this language is used on the shop floor. Reference to OLNG.CODE\" />" +
              "<columnDef name=\"LogCarOn1Loc\" type=\"CHAR\" length=\"1\" nullable=\"true\" default=\"Y\" propertyName=\"LogisticCarriersStoredOnOneStorageLocation\" descr=\"Indication if the logistic carriers are handled by the system and are all stored on one location or if they are handled by the operator. Y - All the logistic carriers are stored on one location by the system. Logistic carriers that are not linked to a logistic unit are automatically stored on one location by the system. If a logistic unit only contains a logistic carrier, this logistic carrier is also automatically moved to the storage location. N - The system does nothing with logistic carriers.\" />" +
              "<columnDef name=\"CompLogoLoc\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"CompanyLogoLocation\" descr=\"The location where the company logo can be found.\" />" +
              "<columnDef name=\"DefaultQSCodeProduction\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"DefaultQualityStatusCodeProduction\" descr=\"The default quality status that is assigned to an item when it is produced and the status is not defined on the item itself. Reference to  TORDENIA_QYST.Code\" />" +
              "<columnDef name=\"DefaultQSCodeReception\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"DefaultQuarantinedQualityStatusCodeReception\" descr=\"The default quarantine quality status that is assigned to an item when it is received during a purchase goods receipt and the status is not defined on the item itself. Reference to TORDENIA_QYST.Code\" />" +
              "<columnDef name=\"DefaultReleasedQSCodeReception\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"DefaultReleasedQualityStatusCodeReception\" descr=\"The default released quality status that is assigned to an item when it is received during a purchase goods receipt and the status is not defined on the item itself. Reference to TORDENIA_QYST.Code\" />" +
              "<columnDef name=\"DefaultQSCodeSalesReturn\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"DefaultQualityStatusCodeSalesReturn\" descr=\"The default quality status that is assigned to an item when it is received during a sales return and the status is not defined on the item itself. Reference to TORDENIA_QYST.Code\" />" +
              "<columnDef name=\"DefaultQSCodeCycleCounting\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"DefaultQualityStatusCodeCycleCounting\" descr=\"The default quality status that is assigned to an item when cycle counting is done and the system can not determ the quality status code of an item. Reference to TORDENIA_QYST.Code\" />" +
              "<columnDef name=\"PutAwayOrderGeneratorCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"PutAwayOrderGeneratorCode\" descr=\"The put away generator that is used for generating put away order. Reference to TORDENIA_EXTE.Code\" />" +
              "<columnDef name=\"QSCodeForLogisticCarriers\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"QualityStatusCodeForLogisticCarriers\" descr=\"The default quality status that is assigned to a logistic carrier when it is moved automatically by the system. Reference to TORDENIA_QYST.Code\" />" +
              "<columnDef name=\"QSCodeForReturnableItems\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"QualityStatusCodeForReturnableItem\" descr=\"Quality status code for returnable items\" />" +
              "<columnDef name=\"DbUserName\" type=\"NVARCHAR\" length=\"128\" nullable=\"true\" propertyName=\"DbUserName\" descr=\"The database account that has access to the SAP database. This is used by the reporting engine and when Fensanix makes direct connection to the SAP database.\" />" +
              "<columnDef name=\"DbPassword\" type=\"NVARCHAR\" length=\"128\" nullable=\"true\" propertyName=\"DbPassword\" descr=\"The database password of the account configured in the column DbUserName\" />" +
              "<columnDef name=\"PickingForProductionControllerCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"PickingForProductionControllerCode\" descr=\"The picking for production controller that must be used. Reference to TORDENIA_EXTE.Code\" />" +
              "<columnDef name=\"BestBeforeDateGeneratorCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"BestBeforeDateGeneratorCodeProduction\" descr=\"The best before date generator used when doing production using Fensanix shop floor application. Reference to TORDENIA_EXTE.Code\" />" +
              "<columnDef name=\"ReplenishmentGeneratorCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"ReplenishmentGeneratorCode\" descr=\"The replenishment generator that generates replenishment orders. Reference to TORDENIA_EXTE.Code\" />" +
              "<columnDef name=\"OpenSalesOrderControllerCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"OpenSalesOrderControllerCode\" descr=\"The open sales order controller that shows the open sales order in the open sales order screen. Reference to TORDENIA_EXTE.Code\" />" +
              "<columnDef name=\"PickListProposalGeneratorCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"PickListProposalGeneratorCode\" descr=\"The picklist proposal generator. Reference to TORDENIA_EXTE.Code\" />" +
              "<columnDef name=\"AdditionalExpensesGeneratorCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"AdditionalExpensesGeneratorCode\" descr=\"The additional expense generator that is used when creating sales deliveries. Reference to TORDENIA_EXTE.Code\" />" +
              "<columnDef name=\"SalesDeliveryNoteGeneratorCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"SalesDeliveryNoteGeneratorCode\" descr=\"The generator that creates sales deliveries from picklists/routes. Reference to TORDENIA_EXTE.Code\" />" +
              "<columnDef name=\"SelectLicensePlateOnLoading\" type=\"CHAR\" length=\"1\" nullable=\"true\" default=\"Y\" propertyName=\"SelectLicensePlateOnLoading\" descr=\"Indication if the operator has to select/fill in a license plate when doing shipping. Y - The operator has to select/fill in a license plate, N - The operator does not see the screen to select/fill in a license plate\" />" +
              "<columnDef name=\"SelectDriverOnLoading\" type=\"CHAR\" length=\"1\" nullable=\"true\" default=\"Y\" propertyName=\"SelectDriverOnLoading\" descr=\"Indication if the operator has to select/fill in a driver when doing shipping. Y - The operator has to select/fill in a driver, N - The operator does not see the screen to select/fill in a driver\" />" +
              "<columnDef name=\"PickListControllerCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"PickListControllerCode\" descr=\"Is not used anymore.\" />" +
              "<columnDef name=\"AfterPickingCountColli\" type=\"CHAR\" length=\"1\" nullable=\"true\" default=\"N\" propertyName=\"AfterPickingCountColli\" descr=\"Indication if after picking of a logistic unit the operator has to count the number of collis on the logistic unit. Y - The operator has to count the number of colli on the logistic unit, N - The operator does not has to count the number of colli on a logistic unit after picking\" />" +
              "<columnDef name=\"NumberOfRetriesForCountingColli\" type=\"INTEGER\" nullable=\"true\" propertyName=\"NumberOfRetriesForCountingColli\" descr=\"The number of times the operator can retry to count the number of collis correctly\" />" +
              "<columnDef name=\"LocationCodeWrongCountColli\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"LocationCodeWrongCountColli\" descr=\"The storage location where the logistic unit is moved to when the operator did not entered the correct number of collis. Reference to TORDENIA_OSSL.Code\" />" +
              "<columnDef name=\"SboLicenseServerAddress\" type=\"NVARCHAR\" length=\"40\" nullable=\"true\" propertyName=\"SboLicenseServerAddress\" descr=\"The IP-adress of the license server\" />" +
              "<columnDef name=\"AllowOverPicking\" type=\"CHAR\" length=\"1\" nullable=\"true\" default=\"N\" propertyName=\"AllowOverPicking\" descr=\"Indication if over picking for shipping is allowed. Y - Overpicking for shipping is allowed, N - Overpicking for shipping is not allowed\" />" +
              "<columnDef name=\"AllowOverPickingCustomerCollect\" type=\"CHAR\" length=\"1\" nullable=\"true\" default=\"N\" propertyName=\"AllowOverPickingCustomerCollect\" descr=\"Indication if over picking for shipping is allowed. (Customer collect) Y - Overpicking for shipping is allowed, N - Overpicking for shipping is not allowed\" />" +
              "<columnDef name=\"AllowPickListProposalExceedOrderedQuantity\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"AllowPickListProposalExceedOrderedQuantity\" descr=\"Indication if the quantity entered on picklist proposal line can exceed the quantity on sales order line. Y - Can exceed order quantity, N - Can not exceed order quantity\" />" +
              "<columnDef name=\"CoresuiteReportPath\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"CoresuiteReportPath\" descr=\"Report path for coresuite\" />" +
              "<columnDef name=\"MoveAllLogCarOnReception\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"MoveAllLogisticCarriersToStorLocOnReception\" descr=\"Move ALL log. carr. on reception?\" />" +
              "<columnDef name=\"DoNotLockStockOnPicking\" type=\"CHAR\" length=\"1\" nullable=\"true\" default=\"N\" propertyName=\"DoNotLockStockOnPicking\" descr=\"Do not lock stock on picking. (Picklist can be created even if no stock is available)\" />" +
              "<columnDef name=\"SelectTrailerNumberOnLoading\" type=\"CHAR\" length=\"1\" nullable=\"true\" default=\"N\" propertyName=\"SelectTrailerNumberOnLoading\" descr=\"Indication if the operator has to select/fill in a trailer number when doing shipping. Y - The operator has to select/fill in a trailer number, N - The operator does not see the screen to select/fill in a trailer number\" />" +
              "<columnDef name=\"UseInventoryReturnableItems\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"UseInventoryReturnableItems\" descr=\"Use Inventory Items when adding Returnable Items to document\" />" +
              "<columnDef name=\"SetVatGroupReturnableItems\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"SetVatGroupReturnableItems\" descr=\"Set vat group from item master data when adding Returnable Items to document\" />" +
              "<columnDef name=\"DisableItemSelectionInFlows\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"DisableItemSelectionInFlows\" descr=\"Disable the selection of items in flows.\" />" +
              "<columnDef name=\"GRReqSupplierRef\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"GoodsReceiptRequiresSupplierRef\" descr=\"Indication if a supplier reference is show and must be filled in when doing goods receipt on the shop floor. Y - Supplier reference is asked and must be filled in. N - Supplier reference is not asked to the operator when doing goods receipt on the shop floor.\" />" +
              "<columnDef name=\"GRAutoPrintItemLabels\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"GoodsReceiptAutoPrintItemLabels\" descr=\"Automatically print item labels when doing a goods receipt on the shop floor. Y - Print automatically. N - Ask operator to print.\" />" +
              "<columnDef name=\"EmbedNETFormsInSBOForms\" type=\"CHAR\" length=\"1\" default=\"Y\" propertyName=\"EmbedNETFormsInSBOForms\" descr=\"Embed .NET forms within SBO forms. Y - Embed. N - Don't embed.\" />" +
              "<columnDef name=\"CrystalReportConnectionName\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"CrystalReportConnectionName\" descr=\"Connection name for crystal report\" />" +
              "<columnDef name=\"CheckToAddReturnableItems\" type=\"CHAR\" length=\"1\" default=\"Y\" propertyName=\"CheckToAddReturnableItems\" descr=\"When = Y, the system will check if it needs to add returnable items.\" />" +
              "<columnDef name=\"ArchivingDatabase\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"ArchivingDatabase\" descr=\"Archiving database\" />" +
              "<columnDef name=\"ArchivingLastChangeoverDate\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"ArchivingLastChangeoverDate\" descr=\"Archiving last date of changeover\" />" +
              "<columnDef name=\"AllowDuplicatedBarcodes\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"AllowDuplicatedBarcodes\" descr=\"When = Y, the system allow to have duplicated barcodes for different item codes.\" />" +
              "<columnDef name=\"EnableIsFensanixManagedForItems\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"EnableIsFensanixManagedForItems\" descr=\"Enable Is Fensanix Managed for Items Y - Enable. N - Disable.\" />" +
              "<columnDef name=\"UseRoundingInCaseOfEnterQuantityNotBaseInventoryUoM\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"UseRoundingInCaseOfEnterQuantityNotBaseInventoryUoM\" descr=\"Enable Using the rounding in case of enter quantity; Y - Enable. N - Disable.\" />" +
              "<columnDef name=\"EnableTimeLoggingToTable\" type=\"CHAR\" length=\"1\" default=\"Y\" propertyName=\"EnableTimeLoggingToTable\" descr=\"Enable Time Logging To Table Y - Enable. N - Disable.\" />" +
              "<columnDef name=\"AutoSelectCompany\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"AutoSelectCompany\" descr=\"Auto-Select Company. Y - Select. N - Don't select.\" />" +
              "<columnDef name=\"AutoExpandCompany\" type=\"CHAR\" length=\"1\" default=\"N\" propertyName=\"AutoExpandCompany\" descr=\"Auto-Expand Company. Y - Expand. N - Don't expand.\" />" +
              "<foreignKey referencedTable=\"TORDENIA_OSEL\" flags=\"Default\">" +
              "<column from=\"Code\" to=\"Code\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_RPRT\" flags=\"Default\">" +
              "<column from=\"GRLblCode\" to=\"InternalKey\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_RPRT\" flags=\"Default\">" +
              "<column from=\"SHLblCode\" to=\"InternalKey\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_RPRT\" flags=\"Default\">" +
              "<column from=\"ITMLblCode\" to=\"InternalKey\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_QYST\" flags=\"Default\">" +
              "<column from=\"DefaultQSCodeReception\" to=\"Code\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_QYST\" flags=\"Default\">" +
              "<column from=\"DefaultQSCodeSalesReturn\" to=\"Code\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_QYST\" flags=\"Default\">" +
              "<column from=\"DefaultQSCodeCycleCounting\" to=\"Code\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_EXTE\" flags=\"Default\">" +
              "<column from=\"PutAwayOrderGeneratorCode\" to=\"Code\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_QYST\" flags=\"Default\">" +
              "<column from=\"QSCodeForLogisticCarriers\" to=\"Code\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_QYST\" flags=\"Default\">" +
              "<column from=\"QSCodeForReturnableItems\" to=\"Code\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_EXTE\" flags=\"Default\">" +
              "<column from=\"PickingForProductionControllerCode\" to=\"Code\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_EXTE\" flags=\"Default\">" +
              "<column from=\"BestBeforeDateGeneratorCode\" to=\"Code\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_EXTE\" flags=\"Default\">" +
              "<column from=\"ReplenishmentGeneratorCode\" to=\"Code\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_EXTE\" flags=\"Default\">" +
              "<column from=\"OpenSalesOrderControllerCode\" to=\"Code\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_EXTE\" flags=\"Default\">" +
              "<column from=\"PickListProposalGeneratorCode\" to=\"Code\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_EXTE\" flags=\"Default\">" +
              "<column from=\"AdditionalExpensesGeneratorCode\" to=\"Code\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_EXTE\" flags=\"Default\">" +
              "<column from=\"SalesDeliveryNoteGeneratorCode\" to=\"Code\" />" +
              "</foreignKey>" +
              "<foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\">" +
              "<column from=\"LocationCodeWrongCountColli\" to=\"Code\" />" +
              "</foreignKey>" +
          "</TableDefXml>";

        /// <summary>
        /// This holds the same base table that the inherits element of TableDefXml names. It is a
        /// static field and not a const because C# does not allow a const of type System.Type, so
        /// its value is set when the class is first initialized.
        /// </summary>
        public static System.Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        /// <summary>
        /// Columns derives from the base table's Columns, so any column class declared there, such
        /// as Code, can also be reached as TordeniaOseCompanyTable.Columns.X unless a class below
        /// hides it. In each nested class, NAME is the SQL column name from the XML name attribute,
        /// and it often differs from the class name, which follows the propertyName attribute.
        /// LENGTH appears only for NVARCHAR and CHAR columns. DEFAULT_VALUE appears only where the
        /// XML gives a default.
        /// </summary>
        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {
            /// <summary>
            /// The new modifier hides the base Code class, but since this class derives from it,
            /// every other constant the base Code declares can still be reached through this class.
            /// Only LENGTH is replaced.
            /// </summary>
            public new class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
            {
                /// <summary>
                /// This matches the columnRedef length of 50 in TableDefXml. Constants are resolved
                /// by the type named in the source. TordeniaOseCompanyTable.Columns.Code.LENGTH
                /// gives 50, while TordeniaUserTableMasterDataV1Table.Columns.Code.LENGTH still
                /// gives the base value. Code that must respect this table's limit has to use the
                /// first form.
                /// </summary>
                public new const int LENGTH = 50;
            }
            /// <summary>
            /// This is an NVARCHAR(254) column with a default and no nullable attribute in the XML.
            /// </summary>
            public class ReportPath
            {
                /// <summary>
                /// Here and in every class below, NAME and DESCR copy the XML name and descr
                /// attributes character for character. Text fixed in one place must also be fixed
                /// in the other.
                /// </summary>
                public const string NAME = "ReportPath";
                public const string DESCR = "The path where the reports can be found that are used by the addon when documents have to be printed.";
                public const int LENGTH = 254;
                /// <summary>
                /// The value is the two single-quote characters exactly as written in the XML
                /// default attribute. It is therefore a two-character string, unlike the
                /// one-character "Y", "N" and "1" defaults elsewhere, and any code that compares or
                /// parses defaults has to allow for this form.
                /// </summary>
                public const string DEFAULT_VALUE = "''";
            }
            /// <summary>
            /// This is an INTEGER column with no default, so there is no LENGTH, and it may be
            /// null. The foreign key binds it to TORDENIA_RPRT.InternalKey, so a non-null value must
            /// exist there.
            /// </summary>
            public class GoodsReceiptLabelCode
            {
                /// <summary>
                /// The SQL name GRLblCode is an abbreviation and does not match the class name, so
                /// queries must use NAME and not the class name.
                /// </summary>
                public const string NAME = "GRLblCode";
                public const string DESCR = "The default goods receipt label. Is only used when you want to manually print a goods receipt label that this label is selected by default. Reference to TORDENIA_RPRT.InternalKey";
            }
            /// <summary>
            /// This is an INTEGER column, so it has no LENGTH. The default "1" is kept as a string,
            /// like every DEFAULT_VALUE here, and must be parsed before it is used as a number.
            /// </summary>
            public class NumberOfCopiesGoodsReceiptLabel
            {
                public const string NAME = "NumberOfCopiesGRLbl";
                public const string DESCR = "Is not used anymore. The number of goods receipt labels that must be printed.";
                public const string DEFAULT_VALUE = "1";
            }
            /// <summary>
            /// This is a nullable INTEGER column with a foreign key to TORDENIA_RPRT.InternalKey.
            /// </summary>
            public class ShippingLabelCode
            {
                /// <summary>
                /// The SQL name is the abbreviation SHLblCode, which differs from the class name.
                /// </summary>
                public const string NAME = "SHLblCode";
                public const string DESCR = "The default shipping label. Is only used when you want to manually print a shipping label that this label is selected by default. Reference to TORDENIA_RPRT.InternalKey";
            }
            /// <summary>
            /// This is an INTEGER column with default 1, the same shape as
            /// NumberOfCopiesGoodsReceiptLabel. The XML gives it no nullable attribute.
            /// </summary>
            public class NumberOfCopiesShippingLabel
            {
                public const string NAME = "NumberOfCopiesSHLbl";
                public const string DESCR = "Is not used anymore. The number of shipping labels that must be printed.";
                public const string DEFAULT_VALUE = "1";
            }
            /// <summary>
            /// This is a nullable INTEGER column with a foreign key to TORDENIA_RPRT.InternalKey.
            /// </summary>
            public class ItemLabelCode
            {
                /// <summary>
                /// The SQL name is the abbreviation ITMLblCode, which differs from the class name.
                /// </summary>
                public const string NAME = "ITMLblCode";
                public const string DESCR = "The default item label. Reference to TORDENIA_RPRT.InternalKey";
            }
            /// <summary>
            /// This is an INTEGER column with default 1 and no LENGTH. Its default is the string
            /// "1", as in the other two copy-count columns.
            /// </summary>
            public class NumberOfCopiesItemLabel
            {
                public const string NAME = "NumberOfCopiesITMLbl";
                public const string DESCR = "Is not used anymore. The number of item labels that must be printed.";
                public const string DEFAULT_VALUE = "1";
            }
            /// <summary>
            /// This is an INTEGER column whose XML gives neither a nullable attribute nor a
            /// default. No foreignKey element names it, so the schema itself does not bind its
            /// value to OLNG.
            /// </summary>
            public class LanguageCode
            {
                public const string NAME = "LanguageCode";
                public const string DESCR = "The language of the company. If not language is defined on a user, this language is used on the shop floor. Reference to OLNG.CODE";
            }
            /// <summary>
            /// This is a CHAR(1) column that is nullable and defaults to Y. As a rule of SQL
            /// defaults, Y fills the column only when an insert leaves it out, so a row can still
            /// hold Y, N or null, and a reader must decide what null means.
            /// </summary>
            public class LogisticCarriersStoredOnOneStorageLocation
            {
                /// <summary>
                /// The SQL name LogCarOn1Loc is much shorter than the class name.
                /// </summary>
                public const string NAME = "LogCarOn1Loc";
                public const string DESCR = "Indication if the logistic carriers are handled by the system and are all stored on one location or if they are handled by the operator. Y - All the logistic carriers are stored on one location by the system. Logistic carriers that are not linked to a logistic unit are automatically stored on one location by the system. If a logistic unit only contains a logistic carrier, this logistic carrier is also automatically moved to the storage location. N - The system does nothing with logistic carriers.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "Y";
            }
            /// <summary>
            /// This is an NVARCHAR(254) column that is nullable and has no default, so a row may
            /// hold no logo location at all.
            /// </summary>
            public class CompanyLogoLocation
            {
                public const string NAME = "CompLogoLoc";
                public const string DESCR = "The location where the company logo can be found.";
                public const int LENGTH = 254;
            }
            /// <summary>
            /// No foreignKey entry names this column, so its value is not bound to TORDENIA_QYST by the
            /// schema.
            /// </summary>
            public class DefaultQualityStatusCodeProduction
            {
                public const string NAME = "DefaultQSCodeProduction";
                public const string DESCR = "The default quality status that is assigned to an item when it is produced and the status is not defined on the item itself. Reference to  TORDENIA_QYST.Code";
                /// <summary>
                /// The length of 8 is shared by all the quality status columns in this table,
                /// including the ones bound by a foreign key to TORDENIA_QYST.Code.
                /// </summary>
                public const int LENGTH = 8;
            }
            /// <summary>
            /// The property name says Quarantined, but the column name is DefaultQSCodeReception.
            /// Use NAME for SQL. The foreign key binds this column to TORDENIA_QYST.Code.
            /// </summary>
            public class DefaultQuarantinedQualityStatusCodeReception
            {
                public const string NAME = "DefaultQSCodeReception";
                public const string DESCR = "The default quarantine quality status that is assigned to an item when it is received during a purchase goods receipt and the status is not defined on the item itself. Reference to TORDENIA_QYST.Code";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// No foreignKey entry names this column, so its value is not bound to TORDENIA_QYST by the
            /// schema.
            /// </summary>
            public class DefaultReleasedQualityStatusCodeReception
            {
                public const string NAME = "DefaultReleasedQSCodeReception";
                public const string DESCR = "The default released quality status that is assigned to an item when it is received during a purchase goods receipt and the status is not defined on the item itself. Reference to TORDENIA_QYST.Code";
                /// <summary>
                /// This column is paired with DefaultQuarantinedQualityStatusCodeReception: both
                /// serve purchase goods receipt, one for the quarantined status and one for the
                /// released status.
                /// </summary>
                public const int LENGTH = 8;
            }
            /// <summary>
            /// The foreign key binds this column to TORDENIA_QYST.Code, so a non-null value must exist
            /// there.
            /// </summary>
            public class DefaultQualityStatusCodeSalesReturn
            {
                public const string NAME = "DefaultQSCodeSalesReturn";
                public const string DESCR = "The default quality status that is assigned to an item when it is received during a sales return and the status is not defined on the item itself. Reference to TORDENIA_QYST.Code";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// The foreign key binds this column to TORDENIA_QYST.Code, so a non-null value must exist
            /// there.
            /// </summary>
            public class DefaultQualityStatusCodeCycleCounting
            {
                public const string NAME = "DefaultQSCodeCycleCounting";
                public const string DESCR = "The default quality status that is assigned to an item when cycle counting is done and the system can not determ the quality status code of an item. Reference to TORDENIA_QYST.Code";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// The foreign key binds this column to TORDENIA_EXTE.Code. The length of 8 matches the
            /// other TORDENIA_EXTE references in this table.
            /// </summary>
            public class PutAwayOrderGeneratorCode
            {
                public const string NAME = "PutAwayOrderGeneratorCode";
                public const string DESCR = "The put away generator that is used for generating put away order. Reference to TORDENIA_EXTE.Code";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// The foreign key binds this column to TORDENIA_QYST.Code.
            /// </summary>
            public class QualityStatusCodeForLogisticCarriers
            {
                public const string NAME = "QSCodeForLogisticCarriers";
                public const string DESCR = "The default quality status that is assigned to a logistic carrier when it is moved automatically by the system. Reference to TORDENIA_QYST.Code";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// The class name is singular, while the column name is plural
            /// (QSCodeForReturnableItems). The foreign key binds the column to TORDENIA_QYST.Code.
            /// </summary>
            public class QualityStatusCodeForReturnableItem
            {
                public const string NAME = "QSCodeForReturnableItems";
                public const string DESCR = "Quality status code for returnable items";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// This is an NVARCHAR(128) column that is nullable, with no default.
            /// </summary>
            public class DbUserName
            {
                public const string NAME = "DbUserName";
                public const string DESCR = "The database account that has access to the SAP database. This is used by the reporting engine and when Fensanix makes direct connection to the SAP database.";
                public const int LENGTH = 128;
            }
            /// <summary>
            /// This is an NVARCHAR(128) column that is nullable, with no default. It is read
            /// together with DbUserName.
            /// </summary>
            public class DbPassword
            {
                public const string NAME = "DbPassword";
                public const string DESCR = "The database password of the account configured in the column DbUserName";
                public const int LENGTH = 128;
            }
            /// <summary>
            /// This is an NVARCHAR(8) column that is nullable. A foreignKey element ties it to
            /// TORDENIA_EXTE.Code, so a non-null value must exist there.
            /// </summary>
            public class PickingForProductionControllerCode
            {
                public const string NAME = "PickingForProductionControllerCode";
                public const string DESCR = "The picking for production controller that must be used. Reference to TORDENIA_EXTE.Code";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// The class name ends in Production, but the column name is
            /// BestBeforeDateGeneratorCode. The foreign key binds the column to TORDENIA_EXTE.Code.
            /// </summary>
            public class BestBeforeDateGeneratorCodeProduction
            {
                /// <summary>
                /// The SQL name has no Production suffix, so code that builds SQL from the class
                /// name would miss the column. Use NAME.
                /// </summary>
                public const string NAME = "BestBeforeDateGeneratorCode";
                public const string DESCR = "The best before date generator used when doing production using Fensanix shop floor application. Reference to TORDENIA_EXTE.Code";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// This is nullable NVARCHAR(8) and has a foreign key to TORDENIA_EXTE.Code, like the
            /// other generator and controller codes around it.
            /// </summary>
            public class ReplenishmentGeneratorCode
            {
                public const string NAME = "ReplenishmentGeneratorCode";
                public const string DESCR = "The replenishment generator that generates replenishment orders. Reference to TORDENIA_EXTE.Code";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// This is nullable NVARCHAR(8) with a foreign key to TORDENIA_EXTE.Code. A non-null
            /// value must match an existing code there.
            /// </summary>
            public class OpenSalesOrderControllerCode
            {
                public const string NAME = "OpenSalesOrderControllerCode";
                public const string DESCR = "The open sales order controller that shows the open sales order in the open sales order screen. Reference to TORDENIA_EXTE.Code";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// This is nullable NVARCHAR(8) with a foreign key to TORDENIA_EXTE.Code.
            /// </summary>
            public class PickListProposalGeneratorCode
            {
                public const string NAME = "PickListProposalGeneratorCode";
                public const string DESCR = "The picklist proposal generator. Reference to TORDENIA_EXTE.Code";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// This is nullable NVARCHAR(8) with a foreign key to TORDENIA_EXTE.Code.
            /// </summary>
            public class AdditionalExpensesGeneratorCode
            {
                public const string NAME = "AdditionalExpensesGeneratorCode";
                public const string DESCR = "The additional expense generator that is used when creating sales deliveries. Reference to TORDENIA_EXTE.Code";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// This is nullable NVARCHAR(8) with a foreign key to TORDENIA_EXTE.Code. It is the
            /// last of the 8 columns in this table bound to TORDENIA_EXTE.
            /// </summary>
            public class SalesDeliveryNoteGeneratorCode
            {
                public const string NAME = "SalesDeliveryNoteGeneratorCode";
                public const string DESCR = "The generator that creates sales deliveries from picklists/routes. Reference to TORDENIA_EXTE.Code";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// This is a CHAR(1) column that is nullable and defaults to Y, so a row may hold Y, N
            /// or null.
            /// </summary>
            public class SelectLicensePlateOnLoading
            {
                public const string NAME = "SelectLicensePlateOnLoading";
                public const string DESCR = "Indication if the operator has to select/fill in a license plate when doing shipping. Y - The operator has to select/fill in a license plate, N - The operator does not see the screen to select/fill in a license plate";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "Y";
            }
            /// <summary>
            /// This has the same shape as SelectLicensePlateOnLoading: nullable CHAR(1) with
            /// default Y.
            /// </summary>
            public class SelectDriverOnLoading
            {
                public const string NAME = "SelectDriverOnLoading";
                public const string DESCR = "Indication if the operator has to select/fill in a driver when doing shipping. Y - The operator has to select/fill in a driver, N - The operator does not see the screen to select/fill in a driver";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "Y";
            }
            /// <summary>
            /// This is NVARCHAR(8) and nullable like the generator codes, but no foreignKey element
            /// names it, so the schema does not bind its value to TORDENIA_EXTE.
            /// </summary>
            public class PickListControllerCode
            {
                public const string NAME = "PickListControllerCode";
                public const string DESCR = "Is not used anymore.";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// This is nullable CHAR(1) with default N. When it is Y, the retry count and the
            /// fallback location in the next two classes apply.
            /// </summary>
            public class AfterPickingCountColli
            {
                public const string NAME = "AfterPickingCountColli";
                public const string DESCR = "Indication if after picking of a logistic unit the operator has to count the number of collis on the logistic unit. Y - The operator has to count the number of colli on the logistic unit, N - The operator does not has to count the number of colli on a logistic unit after picking";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// This is an INTEGER column that is nullable and has no default, so it has no LENGTH
            /// and no DEFAULT_VALUE. A row can hold null as well as 0, and a reader must treat the
            /// two cases separately.
            /// </summary>
            public class NumberOfRetriesForCountingColli
            {
                public const string NAME = "NumberOfRetriesForCountingColli";
                public const string DESCR = "The number of times the operator can retry to count the number of collis correctly";
            }
            /// <summary>
            /// The foreign key binds this column to TORDENIA_OSSL.Code, and the length of 50 must fit
            /// the values of that column.
            /// </summary>
            public class LocationCodeWrongCountColli
            {
                /// <summary>
                /// The length of 50 is the same as the redefined length of Code in this table.
                /// </summary>
                public const string NAME = "LocationCodeWrongCountColli";
                public const string DESCR = "The storage location where the logistic unit is moved to when the operator did not entered the correct number of collis. Reference to TORDENIA_OSSL.Code";
                public const int LENGTH = 50;
            }
            /// <summary>
            /// This is an NVARCHAR(40) column that is nullable, with no default.
            /// </summary>
            public class SboLicenseServerAddress
            {
                public const string NAME = "SboLicenseServerAddress";
                public const string DESCR = "The IP-adress of the license server";
                public const int LENGTH = 40;
            }
            /// <summary>
            /// This is nullable CHAR(1) with default N, so a row may hold Y, N or null.
            /// </summary>
            public class AllowOverPicking
            {
                public const string NAME = "AllowOverPicking";
                public const string DESCR = "Indication if over picking for shipping is allowed. Y - Overpicking for shipping is allowed, N - Overpicking for shipping is not allowed";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// This has the same shape as AllowOverPicking, nullable CHAR(1) with default N, but it
            /// is a separate setting that readers check on their own.
            /// </summary>
            public class AllowOverPickingCustomerCollect
            {
                public const string NAME = "AllowOverPickingCustomerCollect";
                public const string DESCR = "Indication if over picking for shipping is allowed. (Customer collect) Y - Overpicking for shipping is allowed, N - Overpicking for shipping is not allowed";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// This is CHAR(1) with default N. Its XML entry has no nullable attribute, unlike the
            /// two over-picking flags above.
            /// </summary>
            public class AllowPickListProposalExceedOrderedQuantity
            {
                public const string NAME = "AllowPickListProposalExceedOrderedQuantity";
                public const string DESCR = "Indication if the quantity entered on picklist proposal line can exceed the quantity on sales order line. Y - Can exceed order quantity, N - Can not exceed order quantity";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// This is an NVARCHAR(254) column that is nullable, with no default.
            /// </summary>
            public class CoresuiteReportPath
            {
                public const string NAME = "CoresuiteReportPath";
                public const string DESCR = "Report path for coresuite";
                public const int LENGTH = 254;
            }
            /// <summary>
            /// The SQL name MoveAllLogCarOnReception is shorter than the class name. This is
            /// CHAR(1) with default N and no nullable attribute.
            /// </summary>
            public class MoveAllLogisticCarriersToStorLocOnReception
            {
                public const string NAME = "MoveAllLogCarOnReception";
                public const string DESCR = "Move ALL log. carr. on reception?";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// This is nullable CHAR(1) with default N. A Y value lets a picklist be created when
            /// no stock is available.
            /// </summary>
            public class DoNotLockStockOnPicking
            {
                public const string NAME = "DoNotLockStockOnPicking";
                public const string DESCR = "Do not lock stock on picking. (Picklist can be created even if no stock is available)";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// This is nullable CHAR(1). Unlike the license plate and driver prompts, which default
            /// to Y, it defaults to N.
            /// </summary>
            public class SelectTrailerNumberOnLoading
            {
                public const string NAME = "SelectTrailerNumberOnLoading";
                public const string DESCR = "Indication if the operator has to select/fill in a trailer number when doing shipping. Y - The operator has to select/fill in a trailer number, N - The operator does not see the screen to select/fill in a trailer number";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// This is CHAR(1) with default N and no nullable attribute in the XML.
            /// </summary>
            public class UseInventoryReturnableItems
            {
                public const string NAME = "UseInventoryReturnableItems";
                public const string DESCR = "Use Inventory Items when adding Returnable Items to document";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// This is CHAR(1) with default N and no nullable attribute. It applies when returnable
            /// items are added to a document.
            /// </summary>
            public class SetVatGroupReturnableItems
            {
                public const string NAME = "SetVatGroupReturnableItems";
                public const string DESCR = "Set vat group from item master data when adding Returnable Items to document";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// This is CHAR(1) with default N and no nullable attribute.
            /// </summary>
            public class DisableItemSelectionInFlows
            {
                public const string NAME = "DisableItemSelectionInFlows";
                public const string DESCR = "Disable the selection of items in flows.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// The SQL name is the abbreviation GRReqSupplierRef. This is CHAR(1) with default N
            /// and no nullable attribute.
            /// </summary>
            public class GoodsReceiptRequiresSupplierRef
            {
                public const string NAME = "GRReqSupplierRef";
                public const string DESCR = "Indication if a supplier reference is show and must be filled in when doing goods receipt on the shop floor. Y - Supplier reference is asked and must be filled in. N - Supplier reference is not asked to the operator when doing goods receipt on the shop floor.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// The SQL name is the abbreviation GRAutoPrintItemLabels. With N, the operator is
            /// asked whether to print instead of printing happening automatically.
            /// </summary>
            public class GoodsReceiptAutoPrintItemLabels
            {
                public const string NAME = "GRAutoPrintItemLabels";
                public const string DESCR = "Automatically print item labels when doing a goods receipt on the shop floor. Y - Print automatically. N - Ask operator to print.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// This is CHAR(1) with default Y and no nullable attribute, one of the few flags in
            /// this table that default to Y.
            /// </summary>
            public class EmbedNETFormsInSBOForms
            {
                public const string NAME = "EmbedNETFormsInSBOForms";
                public const string DESCR = "Embed .NET forms within SBO forms. Y - Embed. N - Don't embed.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "Y";
            }
            /// <summary>
            /// This is an NVARCHAR(254) column that is nullable, with no default.
            /// </summary>
            public class CrystalReportConnectionName
            {
                public const string NAME = "CrystalReportConnectionName";
                public const string DESCR = "Connection name for crystal report";
                public const int LENGTH = 254;
            }
            /// <summary>
            /// This is CHAR(1) with default Y and no nullable attribute. When it is Y, the check
            /// for returnable items takes place.
            /// </summary>
            public class CheckToAddReturnableItems
            {
                public const string NAME = "CheckToAddReturnableItems";
                public const string DESCR = "When = Y, the system will check if it needs to add returnable items.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "Y";
            }
            /// <summary>
            /// This is an NVARCHAR(254) column that is nullable, with no default.
            /// </summary>
            public class ArchivingDatabase
            {
                public const string NAME = "ArchivingDatabase";
                public const string DESCR = "Archiving database";
                public const int LENGTH = 254;
            }
            /// <summary>
            /// This is a TIMESTAMP column that is nullable, so it has neither LENGTH nor
            /// DEFAULT_VALUE. A row holds null until a date is written.
            /// </summary>
            public class ArchivingLastChangeoverDate
            {
                public const string NAME = "ArchivingLastChangeoverDate";
                public const string DESCR = "Archiving last date of changeover";
            }
            /// <summary>
            /// This is CHAR(1) with default N. With Y, the same barcode may belong to different
            /// item codes.
            /// </summary>
            public class AllowDuplicatedBarcodes
            {
                public const string NAME = "AllowDuplicatedBarcodes";
                public const string DESCR = "When = Y, the system allow to have duplicated barcodes for different item codes.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// This is CHAR(1) with default N and no nullable attribute.
            /// </summary>
            public class EnableIsFensanixManagedForItems
            {
                public const string NAME = "EnableIsFensanixManagedForItems";
                public const string DESCR = "Enable Is Fensanix Managed for Items Y - Enable. N - Disable.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// The SQL name is identical to the long class name, so it has to fit whatever length
            /// limit the database sets on column names.
            /// </summary>
            public class UseRoundingInCaseOfEnterQuantityNotBaseInventoryUoM
            {
                public const string NAME = "UseRoundingInCaseOfEnterQuantityNotBaseInventoryUoM";
                public const string DESCR = "Enable Using the rounding in case of enter quantity; Y - Enable. N - Disable.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// This is CHAR(1) with default Y and no nullable attribute.
            /// </summary>
            public class EnableTimeLoggingToTable
            {
                public const string NAME = "EnableTimeLoggingToTable";
                public const string DESCR = "Enable Time Logging To Table Y - Enable. N - Disable.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "Y";
            }
            /// <summary>
            /// This is CHAR(1) with default N and no nullable attribute.
            /// </summary>
            public class AutoSelectCompany
            {
                public const string NAME = "AutoSelectCompany";
                public const string DESCR = "Auto-Select Company. Y - Select. N - Don't select.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// This is CHAR(1) with default N and no nullable attribute. It is the last columnDef
            /// in TableDefXml, so a new column added after it belongs both there and here.
            /// </summary>
            public class AutoExpandCompany
            {
                public const string NAME = "AutoExpandCompany";
                public const string DESCR = "Auto-Expand Company. Y - Expand. N - Don't expand.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }
        }
    }
}
