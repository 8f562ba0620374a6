/*
 * Defines, as compile-time constants, the add-on item fields that this program adds to the item
 * table described by SboItemTable. Each nested static class holds one field's column NAME, DESCR,
 * TYPE, and usually SIZE and SUB_TYPE. Some also hold a DEFAULT_VALUE, a LINKED_TABLE or an
 * XMLTAGNAME. No code here runs any logic; it only provides values for other code to read. Every
 * add-on NAME is U_TORDENIA_ followed by a four-character code, while UOM carries only an existing
 * column name. VIEW_NAME sits on the outer class, beside Columns.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Extends SboItemTable with a Columns class of field constants and a view name constant. It
    /// declares no instance fields and no methods of its own, so it holds no state.
    /// </summary>
    public class TordeniaItemTable : SboItemTable
    {
        /// <summary>
        /// This hides the base Columns with "new". Fields declared in SboItemTable.Columns stay
        /// reachable through this class by inheritance, so TordeniaItemTable.Columns offers both the
        /// standard fields and the add-on fields.
        /// </summary>
        public new class Columns : SboItemTable.Columns
        {
            /// <summary>
            /// Empty public constructor. Every other member of Columns is a nested static class of
            /// const values, so code reads them by type name without ever creating a Columns
            /// instance.
            /// </summary>
            public Columns()
            {
            }

            /// <summary>
            /// Float quantity field with SIZE 0 and no DEFAULT_VALUE, unlike
            /// CatchWeightQuantityInCase below, which defaults to "0". Every Float field in this
            /// class has SIZE 0, and positive lengths appear only on Alpha and Memo fields.
            /// </summary>
            public static class BulkPickQuantity
            {
                /// <summary>
                /// Being const, this string is copied into calling assemblies when they are
                /// compiled. Changing a column name therefore means rebuilding every assembly that
                /// reads it, not only this one. The same holds for every constant in this file.
                /// </summary>
                public const string NAME = "U_TORDENIA_BUPQ";
                public const string DESCR = "Bulk pick qty";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }

            /// <summary>
            /// DEFAULT_VALUE is the string "0" even though TYPE is Float. Every default in this
            /// class is a string, whatever the field type, so code that reads it must convert it
            /// itself.
            /// </summary>
            public static class CatchWeightQuantityInCase
            {
                public const string NAME = "U_TORDENIA_CWQC";
                public const string DESCR = "Quantity in case (catch weight)";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
                public const string DEFAULT_VALUE = "0";
            }
            /// <summary>
            /// This is the only field here with the Percentage subtype. The two production
            /// percentage fields further down are Numeric and declare no SUB_TYPE at all.
            /// </summary>
            public static class CatchWeightWeightTolerancePercentage
            {
                public const string NAME = "U_TORDENIA_CWTO";
                public const string DESCR = "Tolerance (%) for catch weight";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Percentage;
                public const string DEFAULT_VALUE = "0";
            }
            /// <summary>
            /// One-character Alpha flag whose default "N" fits its SIZE of 1. Every one-character
            /// default in this class sits on a field declared with SIZE 1.
            /// </summary>
            public static class CatchWeightScanWeightForEachCase
            {
                public const string NAME = "U_TORDENIA_CWSC";
                public const string DESCR = "Scan weight for each case? (Catch weight)";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Paired with CatchWeightPriceCalculationForPurchase below. Both have the same type,
            /// SIZE 1 and default "P", and differ only in NAME and DESCR, so sales and purchase
            /// start from the same code but are stored in separate columns.
            /// </summary>
            public static class CatchWeightPriceCalculationForSales
            {
                public const string NAME = "U_TORDENIA_PCSA";
                public const string DESCR = "Price calculation for sales";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "P";
            }
            /// <summary>
            /// Purchase side of the price calculation pair; it is stored in U_TORDENIA_PCPU,
            /// separate from the sales column U_TORDENIA_PCSA.
            /// </summary>
            public static class CatchWeightPriceCalculationForPurchase
            {
                public const string NAME = "U_TORDENIA_PCPU";
                public const string DESCR = "Price calculation for purchase";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "P";
            }
            /// <summary>
            /// Alpha field of up to 50 characters with no default. Unlike the fields that declare a
            /// LINKED_TABLE, this one names no table for its value.
            /// </summary>
            public static class ItemCodeReturnableItemNotInventory
            {
                public const string NAME = "U_TORDENIA_ICRI";
                public const string DESCR = "Article code not inv.ret.item";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Numeric field that declares only NAME, DESCR and TYPE, with no SIZE, SUB_TYPE or
            /// DEFAULT_VALUE. Code that expects every field class to carry all of these constants
            /// will not find them here.
            /// </summary>
            public static class ItemLabelReportKey
            {
                public const string NAME = "U_TORDENIA_ILRP";
                public const string DESCR = "Label report key";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }
            /// <summary>
            /// Same shape as ItemLabelReportKey: Numeric, with no size, subtype or default. The two
            /// are separate columns, one for the key and one for the number of copies.
            /// </summary>
            public static class ItemLabelReportNumberOfCopies
            {
                public const string NAME = "U_TORDENIA_ILRC";
                public const string DESCR = "Label report # copies";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }

            /// <summary>
            /// Holds only a NAME, without the U_TORDENIA_ prefix, and has no description, type or
            /// size. It names an existing column rather than a field described in full here.
            /// </summary>
            public static class UOM
            {
                public const string NAME = "InvntryUom";
            }

            /// <summary>
            /// Alpha of SIZE 8, the same length as the quality status and GS1 type fields. A value
            /// longer than 8 characters exceeds the declared size.
            /// </summary>
            public static class UOM2
            {
                public const string NAME = "U_TORDENIA_UOM2";
                public const string DESCR = "Uom2";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// The five UomToUse fields follow one pattern: Alpha, SIZE 1 and default "1". Only
            /// NAME and DESCR differ between them.
            /// </summary>
            public static class UomToUseForDocuments
            {
                public const string NAME = "U_TORDENIA_UMDO";
                public const string DESCR = "*NOT USED COLUMN* Uom For documents";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "1";
            }

            /// <summary>
            /// The default "1" is a string, not a number, because TYPE is Alpha. Compare it as text
            /// when reading it back.
            /// </summary>
            public static class UomToUseForPurchase
            {
                public const string NAME = "U_TORDENIA_UMPU";
                public const string DESCR = "Uom For purchase";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "1";
            }

            /// <summary>
            /// Same shape as the other UomToUse fields; it is stored under U_TORDENIA_UMSA.
            /// </summary>
            public static class UomToUseForSales
            {
                public const string NAME = "U_TORDENIA_UMSA";
                public const string DESCR = "Uom For Sales";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "1";
            }
            /// <summary>
            /// The class name and DESCR word this differently, so match stored data by the NAME
            /// U_TORDENIA_UMIT, never by a name built from the class.
            /// </summary>
            public static class UomToUseForInventoryTransitions
            {
                public const string NAME = "U_TORDENIA_UMIT";
                public const string DESCR = "Uom For Inv. Trans.";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "1";
            }
            /// <summary>
            /// Same shape as the other UomToUse fields: Alpha, SIZE 1, default "1", stored under
            /// U_TORDENIA_UMOR.
            /// </summary>
            public static class UomToUseForOrders
            {
                public const string NAME = "U_TORDENIA_UMOR";
                public const string DESCR = "*NOT USED COLUMN* Uom For orders";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "1";
            }
            /// <summary>
            /// Reception and production weight capture are separate columns, WCRE and WCPR, each
            /// defaulting to "N". Nothing in this class ties one to the other.
            /// </summary>
            public static class WeightCaptureNeeded
            {
                public const string NAME = "U_TORDENIA_WCRE";
                public const string DESCR = "Weight capture needed during reception?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Production counterpart of WeightCaptureNeeded, with the same type, size and default,
            /// stored in its own column.
            /// </summary>
            public static class WeightCaptureNeededProduction
            {
                public const string NAME = "U_TORDENIA_WCPR";
                public const string DESCR = "Weight capture needed during production?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Same flag shape as the weight capture fields: Alpha, SIZE 1, default "N". The DESCR
            /// text is kept exactly as written.
            /// </summary>
            public static class AutoLineUpSelection
            {
                public const string NAME = "U_TORDENIA_ALUS";
                public const string DESCR = "Auto. oplijning selectie";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            public static class ItemStorageLocationType
            {
                public const string NAME = "U_TORDENIA_ISLT";
                public const string DESCR = "Item location type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string LINKED_TABLE = "@TORDENIA_ISLT";
            }
            public static class PickType
            {
                public const string NAME = "U_TORDENIA_PITY";
                public const string DESCR = "Pick Type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string LINKED_TABLE = "@TORDENIA_IPIT";
            }
            /// <summary>
            /// Second pick type column, stored under U_TORDENIA_PTY2, with the same type, size and
            /// linked table as PickType.
            /// </summary>
            public static class PickType2
            {
                public const string NAME = "U_TORDENIA_PTY2";
                public const string DESCR = "Pick Type 2";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string LINKED_TABLE = "@TORDENIA_IPIT";
            }
            /// <summary>
            /// One-character code with default "G", the same default as SalesBarcodeType and
            /// PurchaseBarcodeType in the barcode region below.
            /// </summary>
            public static class BarcodeType
            {
                public const string NAME = "U_TORDENIA_BCTY";
                public const string DESCR = "Barcode type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "G";
            }
            /// <summary>
            /// Reception and production each get their own expiry definition code of up to 50
            /// characters, with no default and no LINKED_TABLE.
            /// </summary>
            public static class ExpiryDefinitionCodeForReception
            {
                public const string NAME = "U_TORDENIA_EXDR";
                public const string DESCR = "Expiry def. for reception";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Production counterpart of ExpiryDefinitionCodeForReception, stored under
            /// U_TORDENIA_EXDP.
            /// </summary>
            public static class ExpiryDefinitionCodeForProduction
            {
                public const string NAME = "U_TORDENIA_EXDP";
                public const string DESCR = "Expiry def. for production";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Quality status codes in this class are Alpha of SIZE 8 with no default. The sales
            /// return, production, quarantined and released variants below share that shape.
            /// </summary>
            public static class QualityStatusCodeReceptionController
            {
                public const string NAME = "U_TORDENIA_QSRC";
                public const string DESCR = "Quality status reception controller";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Quality status for sales returns, stored under U_TORDENIA_QSSR, with the same
            /// 8-character shape.
            /// </summary>
            public static class QualityStatusCodeSalesReturn
            {
                public const string NAME = "U_TORDENIA_QSSR";
                public const string DESCR = "Quality stat. sal.return";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Quality status for production, stored under U_TORDENIA_QSPR, with the same
            /// 8-character shape.
            /// </summary>
            public static class QualityStatusCodeProduction
            {
                public const string NAME = "U_TORDENIA_QSPR";
                public const string DESCR = "Quality status Production";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// One of three field classes that also declare XMLTAGNAME, here equal to the class
            /// name. Its default is "Y", while most flags in this class default to "N".
            /// </summary>
            public static class CreateSsccOnReception
            {
                public const string NAME = "U_TORDENIA_CSOR";
                /// <summary>
                /// The tag name is kept apart from NAME, so the XML naming and the column name can
                /// each change without touching the other.
                /// </summary>
                public const string XMLTAGNAME = "CreateSsccOnReception";
                public const string DESCR = "Requires creation SSSC on reception?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "Y";
            }
            /// <summary>
            /// Quarantined and released reception statuses are two separate 8-character columns,
            /// QSCR and RQSR, neither with a default.
            /// </summary>
            public static class QuarantinedQualityStatusCodeReception
            {
                public const string NAME = "U_TORDENIA_QSCR";
                public const string DESCR = "Quarantined quality status reception";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Released counterpart of QuarantinedQualityStatusCodeReception, with the same type
            /// and size.
            /// </summary>
            public static class ReleasedQualityStatusCodeReception
            {
                public const string NAME = "U_TORDENIA_RQSR";
                public const string DESCR = "Released quality status reception";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Numeric with the string default "0" and no SIZE. UomDecimals and Uom2Decimals mirror
            /// each other for the UOM and UOM2 units.
            /// </summary>
            public static class UomDecimals
            {
                public const string NAME = "U_TORDENIA_UOMD";
                public const string DESCR = "Uom decimals";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const string DEFAULT_VALUE = "0";
            }

            /// <summary>
            /// Decimal count for UOM2, stored separately from UomDecimals under U_TORDENIA_UM2D.
            /// </summary>
            public static class Uom2Decimals
            {
                public const string NAME = "U_TORDENIA_UM2D";
                public const string DESCR = "Uom2 decimals";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const string DEFAULT_VALUE = "0";
            }

            /// <summary>
            /// Alpha of SIZE 8 whose default "37" is held as text. Uom2GS1MeasureType below has the
            /// same shape with the default "31".
            /// </summary>
            public static class UomGS1MeasureType
            {
                public const string NAME = "U_TORDENIA_UMMT";
                public const string DESCR = "GS1 Type for uom";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "37";
            }
            /// <summary>
            /// UOM2 counterpart of UomGS1MeasureType. Its default "31" is two characters, well
            /// within SIZE 8.
            /// </summary>
            public static class Uom2GS1MeasureType
            {
                public const string NAME = "U_TORDENIA_U2MT";
                public const string DESCR = "GS1 Type for uom2";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "31";
            }
            /// <summary>
            /// Declares XMLTAGNAME equal to the class name, like CreateSsccOnReception and
            /// HasBestBeforeDate, while the column itself is U_TORDENIA_HBN2.
            /// </summary>
            public static class HasSecondBatchNumber
            {
                public const string NAME = "U_TORDENIA_HBN2";
                public const string XMLTAGNAME = "HasSecondBatchNumber";
                public const string DESCR = "Has second batch number?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Alpha of SIZE 8 with no default and no LINKED_TABLE.
            /// </summary>
            public static class SevesoClassCode
            {
                public const string NAME = "U_TORDENIA_SEVE";
                public const string DESCR = "Seveso class code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            public static class SerialNumberFormat
            {
                public const string NAME = "U_TORDENIA_SNFO";
                public const string DESCR = "Serial number format";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string LINKED_TABLE = "@TORDENIA_ISFT";
            }

            /// <summary>
            /// Catch weight flag kept apart from the CatchWeight fields above. Each of those has
            /// its own default, and nothing in this class links their values to this one.
            /// </summary>
            public static class IsCatchWeightItem
            {
                public const string NAME = "U_TORDENIA_ICAW";
                public const string DESCR = "Is catch weight item?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Logistic carrier and logistic unit are two separate one-character flags, LOCA and
            /// LOUN, both defaulting to "N".
            /// </summary>
            public static class IsLogisticCarrier
            {
                public const string NAME = "U_TORDENIA_LOCA";
                public const string DESCR = "Is article logistic carrier?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Logistic unit flag, with the same shape as IsLogisticCarrier.
            /// </summary>
            public static class IsLogisticUnit
            {
                public const string NAME = "U_TORDENIA_LOUN";
                public const string DESCR = "Is article logistic unit?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Serial number flag, stored under U_TORDENIA_HSER. It is separate from
            /// SerialNumberFormat, which holds the linked format code.
            /// </summary>
            public static class HasTordeniaSerialNumber
            {
                public const string NAME = "U_TORDENIA_HSER";
                public const string DESCR = "Article with serial number?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Third field with an XMLTAGNAME. The tag equals the class name, while the column is
            /// U_TORDENIA_HBBD.
            /// </summary>
            public static class HasBestBeforeDate
            {
                public const string NAME = "U_TORDENIA_HBBD";
                public const string XMLTAGNAME = "HasBestBeforeDate";
                public const string DESCR = "Article with Best Before Date?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// Defaults to "Y", one of the few flags here that does. The class name differs from
            /// the prefix in NAME, so address the column only through the NAME constant.
            /// </summary>
            public static class IsManagedByFensanix
            {
                public const string NAME = "U_TORDENIA_IMBP";
                public const string DESCR = "Is Fensanix Managed Item?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "Y";
            }

            /// <summary>
            /// Float quantity with the Quantity subtype and the string default "0".
            /// </summary>
            public static class ReplenishmentQuantityOnPickLocations
            {
                public const string NAME = "U_TORDENIA_RQPL";
                public const string DESCR = "The quantity on pick locations (replenishment)";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
                public const string DEFAULT_VALUE = "0";
            }
            /// <summary>
            /// Float quantity with no DEFAULT_VALUE, unlike RemainingQuantityByDefault and
            /// ReplenishmentQuantityOnPickLocations.
            /// </summary>
            public static class DefaultQuantityUom2ToUom
            {
                public const string NAME = "U_TORDENIA_DQU2";
                public const string DESCR = "Def qty in Uom2";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }
            /// <summary>
            /// NAME ends in DQUM even though the class is DefaultWeightForPiece, and it sits next
            /// to DQU2. Always use the constant rather than a code guessed from the class name.
            /// </summary>
            public static class DefaultWeightForPiece
            {
                public const string NAME = "U_TORDENIA_DQUM";
                public const string DESCR = "Def weight for piece";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }

            /// <summary>
            /// One-character code with the default "C", held as text within SIZE 1.
            /// </summary>
            public static class RemainingQuantityByDefault
            {
                public const string NAME = "U_TORDENIA_RQBD";
                public const string DESCR = "Remaining quantity by default";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "C";
            }
            /// <summary>
            /// Numeric shelf life with the default "0". ShelfLifeInDaysReception further down is a
            /// separate column, SLDR, with the same shape.
            /// </summary>
            public static class ShelfLifeInDays
            {
                public const string NAME = "U_TORDENIA_SLID";
                public const string DESCR = "Shelf life of article in days";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const string DEFAULT_VALUE = "0";
            }
            /// <summary>
            /// Numeric with the default "0" and no subtype, even though DESCR speaks of a
            /// percentage. Only CatchWeightWeightTolerancePercentage carries the Percentage
            /// subtype.
            /// </summary>
            public static class AllowedProductionDeviationPercentage
            {
                public const string NAME = "U_TORDENIA_APDP";
                public const string DESCR = "The allowed deviation for production (Percentage)";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const string DEFAULT_VALUE = "0";
            }
            /// <summary>
            /// Same shape as AllowedProductionDeviationPercentage: Numeric, default "0", no SIZE or
            /// SUB_TYPE.
            /// </summary>
            public static class AdditionalPickForProductionPercentage
            {
                public const string NAME = "U_TORDENIA_APPP";
                public const string DESCR = "The additional quantity picking for production (Percentage)";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const string DEFAULT_VALUE = "0";
            }
            /// <summary>
            /// Float quantity with the Quantity subtype and the default "0".
            /// </summary>
            public static class DefaultProductionQuantity
            {
                public const string NAME = "U_TORDENIA_DPQT";
                public const string DESCR = "The default production quantity";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
                public const string DEFAULT_VALUE = "0";
            }
            /// <summary>
            /// Float quantity with the Quantity subtype and the default "0", stored under
            /// U_TORDENIA_ESQM.
            /// </summary>
            public static class EstimatedSalesQuantityByMonth
            {
                public const string NAME = "U_TORDENIA_ESQM";
                public const string DESCR = "The estimated sales quantity by month (replenishment)";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
                public const string DEFAULT_VALUE = "0";
            }

            /// <summary>
            /// One-character flag defaulting to "N".
            /// </summary>
            public static class AskQtyOnItemLabelPrinting
            {
                public const string NAME = "U_TORDENIA_AQIL";
                public const string DESCR = "Ask quantity on item label printing?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Float quantity with no default, like DefaultQuantityUom2ToUom and SampleQuantity.
            /// </summary>
            public static class DefaultQuantityOnLogUnit
            {
                public const string NAME = "U_TORDENIA_DQLU";
                public const string DESCR = "Default qty on log. unit";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }
            /// <summary>
            /// Picking and production each have their own default carrier column of up to 50
            /// characters, DLCS and DLCP. Neither declares a default or a LINKED_TABLE.
            /// </summary>
            public static class DefaultLogisticCarrierPicking
            {
                public const string NAME = "U_TORDENIA_DLCS";
                public const string DESCR = "Default logistic carrier picking";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Production counterpart of DefaultLogisticCarrierPicking, stored under
            /// U_TORDENIA_DLCP.
            /// </summary>
            public static class DefaultLogisticCarrierProduction
            {
                public const string NAME = "U_TORDENIA_DLCP";
                public const string DESCR = "Default logistic carrier production";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// One-character flag defaulting to "N".
            /// </summary>
            public static class UseForTimeRegistration
            {
                public const string NAME = "U_TORDENIA_UFTR";
                public const string DESCR = "Use for time registration?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// One-character flag defaulting to "N", stored under U_TORDENIA_HNVA.
            /// </summary>
            public static class HasNoValue
            {
                public const string NAME = "U_TORDENIA_HNVA";
                public const string DESCR = "Does the item have no value?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// One-character flag defaulting to "N".
            /// </summary>
            public static class ScanBaseComponent
            {
                public const string NAME = "U_TORDENIA_SBCP";
                public const string DESCR = "Scan base component?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// One-character flag defaulting to "N", stored under U_TORDENIA_ASLA.
            /// </summary>
            public static class AllowToLockStockInAdvance
            {
                public const string NAME = "U_TORDENIA_ASLA";
                public const string DESCR = "Allow stock to be locked in advance?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// One-character flag defaulting to "N", stored under U_TORDENIA_PRWD.
            /// </summary>
            public static class PickingRecordsWeightDetails
            {
                public const string NAME = "U_TORDENIA_PRWD";
                public const string DESCR = "Record weight details during picking?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// One-character flag defaulting to "N", stored under U_TORDENIA_UWAF.
            /// </summary>
            public static class UseInWarehouseAutomationFunctionality
            {
                public const string NAME = "U_TORDENIA_UWAF";
                public const string DESCR = "Use in WA functionality?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// One-character code with the default "O", unlike the "N" or "Y" used by the yes/no
            /// flags.
            /// </summary>
            public static class WeighOrderStrategy
            {
                public const string NAME = "U_TORDENIA_WOST";
                public const string DESCR = "Weigh Order Strategy";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "O";
            }

            #region "Barcodes & Packaging"

            /// <summary>
            /// Barcode values may hold at most 16 characters, the declared SIZE. The sales and
            /// purchase barcodes are separate columns with the same length.
            /// </summary>
            public static class SalesBarcode
            {
                public const string NAME = "U_TORDENIA_SBCO";
                public const string DESCR = "Sales barcode";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 16;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Same shape and default "G" as BarcodeType, but stored in its own column for the
            /// sales barcode.
            /// </summary>
            public static class SalesBarcodeType
            {
                public const string NAME = "U_TORDENIA_SBCT";
                public const string DESCR = "Sales barcode type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "G";
            }
            /// <summary>
            /// Purchase counterpart of SalesBarcode, also limited to 16 characters.
            /// </summary>
            public static class PurchaseBarcode
            {
                public const string NAME = "U_TORDENIA_PBCO";
                public const string DESCR = "Purchase barcode";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 16;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Type code for the purchase barcode, defaulting to "G" like the sales one.
            /// </summary>
            public static class PurchaseBarcodeType
            {
                public const string NAME = "U_TORDENIA_PBCT";
                public const string DESCR = "Purchase barcode type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "G";
            }

            /// <summary>
            /// The only field here with the Link subtype. It is an Alpha of SIZE 200, second in
            /// length only to CustomItemDescr at 254.
            /// </summary>
            public static class PackingImage
            {
                public const string NAME = "U_TORDENIA_PIMG";
                public const string DESCR = "Packing image";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 200;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Link;
            }
            /// <summary>
            /// Memo field declared with SIZE 10, while the other Memo fields in this class use 254.
            /// </summary>
            public static class PackingRemarks
            {
                public const string NAME = "U_TORDENIA_PREM";
                public const string DESCR = "Packing remarks";
                public const SboFieldType TYPE = SboFieldType.Memo;
                public const int SIZE = 10;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Alpha of SIZE 8 with no default.
            /// </summary>
            public static class LowestSellablePackagingType
            {
                public const string NAME = "U_TORDENIA_LSPT";
                public const string DESCR = "Lowest sellable packaging type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 8;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            #endregion

            /// <summary>
            /// Separate flags for UOM and UOM2, CSUM and CSU2, each defaulting to "N".
            /// </summary>
            public static class CorrectStockForUOM
            {
                public const string NAME = "U_TORDENIA_CSUM";
                public const string DESCR = "Correct stock uom?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// UOM2 counterpart of CorrectStockForUOM, with the same type, size and default.
            /// </summary>
            public static class CorrectStockForUOM2
            {
                public const string NAME = "U_TORDENIA_CSU2";
                public const string DESCR = "Correct stock uom2?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// One-character flag defaulting to "N".
            /// </summary>
            public static class TrackLocationSerialNumber
            {
                public const string NAME = "U_TORDENIA_TLSN";
                public const string DESCR = "Track location serial number?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// Picking, reception and by-packaging-type label printing are three independent flags,
            /// each defaulting to "N".
            /// </summary>
            public static class PrintItemLabelPicking
            {
                public const string NAME = "U_TORDENIA_PILP";
                public const string DESCR = "Print label during picking?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Reception label flag, stored under U_TORDENIA_PILR.
            /// </summary>
            public static class PrintItemLabelReception
            {
                public const string NAME = "U_TORDENIA_PILR";
                public const string DESCR = "Print label at reception?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Label printing by packaging type, stored under U_TORDENIA_PIBP.
            /// </summary>
            public static class PrintItemLabelsByPackagingType
            {
                public const string NAME = "U_TORDENIA_PIBP";
                public const string DESCR = "Print item labels by packaging type?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// One-character flag defaulting to "N". It is stored apart from
            /// ItemCodeReturnableItemNotInventory, which holds an item code instead.
            /// </summary>
            public static class IsReturnableItem
            {
                public const string NAME = "U_TORDENIA_RETR";
                public const string DESCR = "Is article returnable item?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Float quantity with the Quantity subtype and no default.
            /// </summary>
            public static class SampleQuantity
            {
                public const string NAME = "U_TORDENIA_SQTY";
                public const string DESCR = "Sample quantity";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }
            /// <summary>
            /// Defaults to "Y", like CreateSsccOnReception and IsManagedByFensanix.
            /// </summary>
            public static class AllowMultipleBatchesOnSalesDocument
            {
                public const string NAME = "U_TORDENIA_AMBS";
                public const string DESCR = "Allow multiple batches on sales document";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "Y";
            }
            /// <summary>
            /// Alpha of up to 100 characters with no default.
            /// </summary>
            public static class VendorItemDescr
            {
                public const string NAME = "U_TORDENIA_VIDE";
                public const string DESCR = "Vendor item descr.";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 100;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// The longest Alpha field here, at SIZE 254, with no default.
            /// </summary>
            public static class CustomItemDescr
            {
                public const string NAME = "U_TORDENIA_CUDE";
                public const string DESCR = "Custom item descr. Updated automatically!";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 254;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// One-character flag defaulting to "N".
            /// </summary>
            public static class ForceSerialNumberCycleCount
            {
                public const string NAME = "U_TORDENIA_FSNC";
                public const string DESCR = "Force serial number scanning during cycle count?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// One-character flag with no DEFAULT_VALUE, unlike most flags here. SalesRemarkPopup
            /// has the same shape, and each pop-up flag sits next to its Memo remark column.
            /// </summary>
            public static class PurchaseRemarkPopup
            {
                public const string NAME = "U_TORDENIA_PURP";
                public const string DESCR = "Show purchase remark pop-up";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Memo field of SIZE 254 that holds the purchase remark, paired with the
            /// PurchaseRemarkPopup flag above.
            /// </summary>
            public static class PurchaseRemark
            {
                public const string NAME = "U_TORDENIA_PURM";
                public const string DESCR = "Purchase remark";
                public const SboFieldType TYPE = SboFieldType.Memo;
                public const int SIZE = 254;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Sales counterpart of PurchaseRemarkPopup, also without a default.
            /// </summary>
            public static class SalesRemarkPopup
            {
                public const string NAME = "U_TORDENIA_SARP";
                public const string DESCR = "Show sales remark pop-up";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Memo field of SIZE 254 that holds the sales remark, paired with SalesRemarkPopup.
            /// </summary>
            public static class SalesRemark
            {
                public const string NAME = "U_TORDENIA_SARM";
                public const string DESCR = "Sales remark";
                public const SboFieldType TYPE = SboFieldType.Memo;
                public const int SIZE = 254;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Memo field of SIZE 254 with no matching pop-up flag in this class.
            /// </summary>
            public static class ProductionRemarks
            {
                public const string NAME = "U_TORDENIA_PRMR";
                public const string DESCR = "Production remarks";
                public const SboFieldType TYPE = SboFieldType.Memo;
                public const int SIZE = 254;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
            /// <summary>
            /// Same Numeric shape and default "0" as ShelfLifeInDays, but stored in its own column,
            /// SLDR.
            /// </summary>
            public static class ShelfLifeInDaysReception
            {
                public const string NAME = "U_TORDENIA_SLDR";
                public const string DESCR = "Reception: Shelf life of article in days";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const string DEFAULT_VALUE = "0";
            }

            /// <summary>
            /// Sales and purchase return reasons are separate flags, NRSR and NRSN, both defaulting
            /// to "N".
            /// </summary>
            public static class NeedsReasonForSalesReturn
            {
                public const string NAME = "U_TORDENIA_NRSR";
                public const string DESCR = "Needs reason for sales return?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// The class name says purchase return while NAME ends in NRSN. Address the column by
            /// NAME.
            /// </summary>
            public static class NeedsReasonForPurchaseReturn
            {
                public const string NAME = "U_TORDENIA_NRSN";
                public const string DESCR = "Needs reason for return?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// One-character flag defaulting to "N".
            /// </summary>
            public static class AddNonInventoryItemOnPickList
            {
                public const string NAME = "U_TORDENIA_NIOP";
                public const string DESCR = "Add non inventory item on pick list?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
            /// <summary>
            /// Float with the Price subtype, a subtype shared only with ThreePLInboundPrice. NAME
            /// follows the prefix with a digit, as U_TORDENIA_3POP shows.
            /// </summary>
            public static class ThreePLOutboundPrice
            {
                public const string NAME = "U_TORDENIA_3POP";
                public const string DESCR = "3PL outbound price per inventory unit";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Price;
                public const string DEFAULT_VALUE = "0";
            }
            /// <summary>
            /// Inbound counterpart of ThreePLOutboundPrice, with the same type, subtype and default
            /// "0".
            /// </summary>
            public static class ThreePLInboundPrice
            {
                public const string NAME = "U_TORDENIA_3PIP";
                public const string DESCR = "3PL inbound price per inventory unit";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Price;
                public const string DEFAULT_VALUE = "0";
            }
        }

        /// <summary>
        /// Declared on TordeniaItemTable itself rather than in Columns, so callers read it as
        /// TordeniaItemTable.VIEW_NAME. Like the column names, it is copied into callers when they
        /// are compiled.
        /// </summary>
        public const string VIEW_NAME = "TORDENIA_OITM_MANAGED_BY_TORDENIA";
    }
}
