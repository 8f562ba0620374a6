using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Definitions for document line columns.
    /// </summary>
    public class TordeniaDocumentLineColumns
    {
        /// <summary>
        /// Static class
        /// </summary>
        public static class AllowMultipleBatches
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_AMBA";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Allow multiple batches";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 1;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            /// <summary>
            /// Default value of the column
            /// </summary>
            public const string DEFAULT_VALUE = "Y";
        }
        /// <summary>
        /// Static class
        /// </summary>
        public static class BestBeforeDate
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_BBDT";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Best before date";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Memo;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 254;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class InputQuantity
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_IQTY";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Input quantity";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Float;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 0;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
        }

        /// <summary>
        /// Column for the UDF TordeniaBaseType
        /// </summary>
        public class TordeniaBaseType
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_BATY";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "The tordenia base type";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 20;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Columns for the UDF TordeniaBaseEntry
        /// </summary>
        public class TordeniaBaseEntry
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_BAEN";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "The tordenia base entry";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Numeric;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 11;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Columns for the UDF TordeniaBaseLine
        /// </summary>
        public class TordeniaBaseLine
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_BALI";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "The tordenia base line";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Numeric;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 11;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Column definition
        /// </summary>
        public class BatchAttributeCode1
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_BAC1";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Batch attribute 1";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 50;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            /// <summary>
            /// Name of the linked table
            /// </summary>
            public const string LINKED_TABLE = "@TORDENIA_BATT";
        }

        /// <summary>
        /// Column definition
        /// </summary>
        public class BatchAttributeValue1
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_BAV1";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Batch attribute value 1";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 254;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Column definition
        /// </summary>
        public class BatchAttributeCode2
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_BAC2";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Batch attribute 2";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 50;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            /// <summary>
            /// Name of the linked table
            /// </summary>
            public const string LINKED_TABLE = "@TORDENIA_BATT";
        }

        /// <summary>
        /// Column definition
        /// </summary>
        public class BatchAttributeValue2
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_BAV2";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Batch attribute value 2";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 254;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Column definition
        /// </summary>
        public class BatchAttributeCode3
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_BAC3";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Batch attribute 3";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 50;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            /// <summary>
            /// Name of the linked table
            /// </summary>
            public const string LINKED_TABLE = "@TORDENIA_BATT";
        }

        /// <summary>
        /// Column definition
        /// </summary>
        public class BatchAttributeValue3
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_BAV3";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Batch attribute value 3";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 254;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Column definition
        /// </summary>
        public class MinimumQuantityUom2Required
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_MQU2";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Minimum quantity uom 2 required?";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 1;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            /// <summary>
            /// Default value of the column
            /// </summary>
            public const string DEFAULT_VALUE = "N";
        }

        /// <summary>
        /// Column definition
        /// </summary>
        public class FreeStock
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_FREE";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "TORDENIA free stock";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Float;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 0;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
        }

        /// <summary>
        /// Column definition
        /// </summary>
        public class ShelfLife
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_SHLF";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Shelf life";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Numeric;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 11;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class TordeniaBatchNumber1
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_BATC";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "1st batch number";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Memo;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class TordeniaBatchNumber2
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_BAT2";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "2nd batch number";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Memo;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class IsLogisticCarrier
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_ISLC";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Is logistic carrier?";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 1;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            /// <summary>
            /// Default value of the column
            /// </summary>
            public const string DEFAULT_VALUE = "N";
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class LogisticUnitIdentificationKey
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_LUID";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "LUID's";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Memo;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 254;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class MasterLogisticUnitIdentificationKey
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_MLUI";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "The master LUID";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Memo;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 254;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class PackagingType
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_PATY";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Packaging type";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 20;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class PackagingTypeQuantity
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_PATQ";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Packaging type quantity";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Float;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 0;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class TordeniaQuantity
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_QUAN";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Tordenia quantity";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Memo;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 254;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class TordeniaQuantityUOM2
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_PQY2";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Tordenia quantity uom2";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Memo;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 254;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class TordeniaSerialNumber
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_SENU";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "TORDENIA Serial number";
            /// <summary>
            /// Long description of the column
            /// </summary>
            public const string LONG_DESCR = "The fensanix serial number";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Memo;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 254;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }


        /// <summary>
        /// Static class
        /// </summary>
        public static class QualityStatusCode
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_QYSC";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Quality status code";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Memo;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 254;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class QuantityUom2
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_QTY2";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Qty for uom2";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Float;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 0;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class ReasonCode
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_RSNC";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Reason code. Reference to TORDENIA_REAS.Code.";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 8;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class ReasonFreeText
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_UFTX";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "The reason's extra information";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 254;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class ReasonLocationCode
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_RLCO";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "The reason location code";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 50;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class ReturnableItemsPriceForOneItem
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_RIPI";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Ret.Items.Price";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Float;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 0;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.Price;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class SSCC
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_SSCC";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "SSCC's";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Memo;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 254;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class ShippingQualityOption
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_SQOP";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Shipping quality option";
            /// <summary>
            /// Long description of the column
            /// </summary>
            public const string LONG_DESCR = "Shipping quality option";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 50;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            /// <summary>
            /// Name of the linked table
            /// </summary>
            public const string LINKED_TABLE = "@TORDENIA_SQOP";
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class StorageLocationCode
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_LOCO";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Storage location code";
            /// <summary>
            /// Long description of the column
            /// </summary>
            public const string LONG_DESCR = "The storage location code";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Memo;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 254;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class SupplierLineRef
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_SULR";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Supplier line ref.";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 40;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class SupplierPalletNumber
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_SPNR";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Supplier pallet number";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 100;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class Uom2
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_UOM2";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Uom 2";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Alpha;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 8;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Static class
        /// </summary>
        public static class Uom2ToUomFactor
        {
            /// <summary>
            /// Name of the column
            /// </summary>
            public const string NAME = "U_TORDENIA_U2TU";
            /// <summary>
            /// Description of the column
            /// </summary>
            public const string DESCR = "Uom2 to Uom factor";
            /// <summary>
            /// Type of the column
            /// </summary>
            public const SboFieldType TYPE = SboFieldType.Float;
            /// <summary>
            /// Size of the column
            /// </summary>
            public const int SIZE = 0;
            /// <summary>
            /// Sub type of the column
            /// </summary>
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
        }       
    }
}
