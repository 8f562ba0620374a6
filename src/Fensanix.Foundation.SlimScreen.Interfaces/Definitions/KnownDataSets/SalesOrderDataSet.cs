using Fensanix.Foundation.Data;
using System;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>
    /// Contains standard names for the SalesOrder data-set and the columns it may contain.
    /// </summary>
    public static class SalesOrderDataSet
    {
        /// <summary>
        /// The system name of this data-set.
        /// </summary>
        public const string NAME = "SalesOrder";
        /// <summary>
        /// The index of the data-set containing this data as specified in the complete data-set as returned
        /// by the interface-engine.
        /// </summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>
        /// Validates whether the SalesOrder data-set is understood by the slim-screen and
        /// throws an exception if it doesn't.
        /// </summary>
        /// <param name="dataSet"></param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Requires every column in ALL, including NumAtCard, PickListType and PickPackRemarks,
            // on table 0. Queries that only return one of the optional columns must use the
            // narrower validators below.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        /// <summary>
        /// Checks table 0 against ALL_NUM_AT_CARD instead of ALL. This lets a result set with no
        /// PickListType or PickPackRemarks column be accepted when only the customer reference is
        /// needed.
        /// </summary>
        public static void ValidateMatchesDataSet_NumAtCard(DataSet dataSet)
        {
            // Only the first table of the returned data-set is inspected. Extra tables after index
            // 0 are not checked.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL_NUM_AT_CARD);
        }

        /// <summary>
        /// Checks table 0 against ALL_PICKLISTTYPE instead of ALL. A result set without NumAtCard
        /// or PickPackRemarks is accepted here but would be rejected by ValidateMatchesDataSet.
        /// </summary>
        public static void ValidateMatchesDataSet_PickListType(DataSet dataSet)
        {
            // Only the first table of the returned data-set is inspected, the same as the other
            // validators in this class.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL_PICKLISTTYPE);
        }


        /// <summary>
        /// The standard column names for this data-set.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// String containing the name of the customer for this order.
            /// </summary>
            public static readonly ColumnDefinition CUSTOMER_NAME = new ColumnDefinition("CustomerName", typeof(string));
            /// <summary>
            /// String containing the code of the customer for this order.
            /// </summary>
            public static readonly ColumnDefinition CUSTOMER_CODE = new ColumnDefinition("CustomerCode", typeof(string));
            /// <summary>
            /// Date containing the due date of this order.
            /// </summary>
            public static readonly ColumnDefinition DOC_DUE_DATE = new ColumnDefinition("DocDueDate", typeof(DateTime));
            /// <summary>
            /// Integer containing the primary key of the order.
            /// </summary>
            public static readonly ColumnDefinition DOC_ENTRY = new ColumnDefinition("DocEntry", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>
            /// Integer containing the representative number of the order.
            /// </summary>
            public static readonly ColumnDefinition DOC_NUM = new ColumnDefinition("DocNum", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>
            /// String containing the customer reference number of the document in SAP.
            /// </summary>
            public static readonly ColumnDefinition NUM_AT_CARD = new ColumnDefinition("NumAtCard", typeof(string));

            /// <summary>
            /// String containing the Pickpack remarks of the document and its lines from SAP.
            /// </summary>
            public static readonly ColumnDefinition PICK_PACK_REMARKS = new ColumnDefinition("PickPackRemarks", typeof(string));

            /// <summary>
            /// String column holding the pick list type of the order. It is part of both ALL and
            /// ALL_PICKLISTTYPE, so renaming it changes what both validators demand.
            /// </summary>
            public static readonly ColumnDefinition PICK_LIST_TYPE = new ColumnDefinition("PickListType", typeof(string));

            /// <summary>
            /// All columns this data-set may contain.
            /// </summary>
            /// <seealso cref="System.Data.IDataReader"/>
            public static readonly ColumnDefinition[] ALL = new ColumnDefinition[]
            {
                CUSTOMER_CODE,
                CUSTOMER_NAME,
                DOC_DUE_DATE,
                DOC_ENTRY,
                DOC_NUM,
                NUM_AT_CARD,
                PICK_LIST_TYPE,
                PICK_PACK_REMARKS,
            };


            /// <summary>
            /// A narrower set than ALL for queries that supply NumAtCard but neither PickListType
            /// nor PickPackRemarks. Any column added to ALL is not added here, so keep the two
            /// lists aligned by hand where both should require it.
            /// </summary>
            public static readonly ColumnDefinition[] ALL_NUM_AT_CARD = new ColumnDefinition[]
            {
            CUSTOMER_CODE,
            CUSTOMER_NAME,
            DOC_DUE_DATE,
            DOC_ENTRY,
            DOC_NUM,
            NUM_AT_CARD
            };

            /// <summary>
            /// A narrower set than ALL for queries that supply PickListType but neither NumAtCard
            /// nor PickPackRemarks. Changing a column here affects only callers of
            /// ValidateMatchesDataSet_PickListType.
            /// </summary>
            public static readonly ColumnDefinition[] ALL_PICKLISTTYPE = new ColumnDefinition[]
            {
                CUSTOMER_CODE,
                CUSTOMER_NAME,
                DOC_DUE_DATE,
                DOC_ENTRY,
                DOC_NUM,
                PICK_LIST_TYPE
            };

        }
    }

    /// <summary>
    /// Contains standard names for the ZoneType data-set and the columns it may contain.
    /// </summary>
    public static class ZoneTypeDataSet
    {
        /// <summary>
        /// The system name of this data-set.
        /// </summary>
        public const string NAME = "Zonetypes";
        /// <summary>
        /// The index of the data-set containing this data as specified in the complete data-set as returned
        /// by the interface-engine.
        /// </summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>
        /// Validates whether the Zonetypes data-set is understood by the slim-screen and
        /// throws an exception if it doesn't.
        /// </summary>
        /// <param name="dataSet"></param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Validates against all five zone-type columns, so a result set without the reason
            // columns is rejected.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }


        /// <summary>
        /// The standard column names for this data-set.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// String containing the name of the zone type.
            /// </summary>
            public static readonly ColumnDefinition ZONETYPE_NAME = new ColumnDefinition("ZoneTypeName", typeof(string));

            /// <summary>
            /// String containing the code of the zone type.
            /// </summary>
            public static readonly ColumnDefinition ZONETYPE_CODE = new ColumnDefinition("ZoneTypeCode", typeof(string));

            /// <summary>
            /// String containing the code of the reason for this data type.
            /// </summary>
            public static readonly ColumnDefinition REASON_CODE = new ColumnDefinition("ReasonCode", typeof(string));

            /// <summary>
            /// String containing the name of the reason for this data type.
            /// </summary>
            public static readonly ColumnDefinition REASON_NAME = new ColumnDefinition("ReasonName", typeof(string));

            /// <summary>
            /// String containing the boolean indicator whether a reason is needed.
            /// </summary>
            public static readonly ColumnDefinition NEEDS_REASON = new ColumnDefinition("NeedsReason", typeof(string));

            /// <summary>
            /// All columns this data-set may contain.
            /// </summary>
            public static readonly ColumnDefinition[] ALL = new ColumnDefinition[]
            {
                 ZONETYPE_NAME,
                ZONETYPE_CODE,
                REASON_CODE,
                REASON_NAME,
                NEEDS_REASON
            };
        }
    }

    /// <summary>
    /// Contains standard names for the Container master data set and the columns it may contain.
    /// </summary>
    public static class ContainerDataSet
    {
        /// <summary>
        /// The system name of this data-set.
        /// </summary>
        public const string NAME = "Container";
        /// <summary>
        /// The index of the data-set containing this data as specified in the complete data-set as returned
        /// by the interface-engine.
        /// </summary>
        public const int TABLE_INDEX_IN_DATASET = 0;
        /// <summary>
        /// Validates whether the Container master data-set is understood by the slim-screen and
        /// throws an exception if it doesn't.
        /// </summary>
        /// <param name="dataSet"></param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Validates against BASIC, which is the only column list this class defines. It
            // requires both DocEntry and its string copy DocEntryAsString to be present.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.BASIC);
        }

        /// <summary>
        /// The standard column names for this data-set.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// Container master data primary key (docEntry)
            /// </summary>
            public static readonly ColumnDefinition DOC_ENTRY = new ColumnDefinition("DocEntry", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>
            /// Container master data primary key (docEntry) as a string value is needed (e.g. RepetitiveItemSelect screen)
            /// </summary>
            public static readonly ColumnDefinition DOC_ENTRY_AS_STRING = new ColumnDefinition("DocEntryAsString", typeof(string));
            /// <summary>
            /// Container code
            /// </summary>
            public static readonly ColumnDefinition CONTAINER_CODE = new ColumnDefinition("ContainerCode", typeof(string));
            /// <summary>
            /// Container description
            /// </summary>
            public static readonly ColumnDefinition DESCRIPTION = new ColumnDefinition("Description", typeof(string));
            /// <summary>
            /// Expected arrival time at (deliver to etc.)
            /// </summary>
            public static readonly ColumnDefinition ETA = new ColumnDefinition("Eta", typeof(DateTime));

            /// <summary>
            /// Basic minimal columns for using Container information.
            /// </summary>
            public static readonly ColumnDefinition[] BASIC = new ColumnDefinition[]
            {
                DOC_ENTRY,
                DOC_ENTRY_AS_STRING,
                CONTAINER_CODE,
                DESCRIPTION,
                ETA,
            };
        }
    }

    /// <summary>
    /// Holds only column definitions for the item-to-prepare rows. Unlike the other data-set
    /// classes here, it has no NAME, no table index, no ALL list and no validator, so nothing in
    /// this class checks these columns.
    /// </summary>
    public class SelectItemToPrepareDataSet
    {
        /// <summary>
        /// An instance carries no state, since every column definition is static.
        /// </summary>
        public SelectItemToPrepareDataSet()
        {

        }

        /// <summary>
        /// Every field is static, so an instance of this class gives access to nothing.
        /// </summary>
        public class Columns
        {
            /// <summary>
            /// An instance carries no state.
            /// </summary>
            public Columns()
            {

            }
            /// <summary>
            /// Integer line number. It accepts any type in ColumnTypes.INT_COLUMN_TYPES rather than
            /// one fixed integer type.
            /// </summary>
            public static readonly ColumnDefinition LINE_NUM = new ColumnDefinition("LineNum", ColumnTypes.INT_COLUMN_TYPES);

            /// <summary>
            /// Item code, kept as a string.
            /// </summary>
            public static readonly ColumnDefinition ITEM_CODE = new ColumnDefinition("ItemCode", typeof(string));

            /// <summary>
            /// The column name is "ItemDescr". This is not the "ItemDescription" name used by the
            /// sales order line data-set.
            /// </summary>
            public static readonly ColumnDefinition ITEM_DESCR = new ColumnDefinition("ItemDescr", typeof(string));

            /// <summary>
            /// Integer key named ItriKey. It accepts any type in INT_COLUMN_TYPES.
            /// </summary>
            public static readonly ColumnDefinition ITRI_KEY = new ColumnDefinition("ItriKey", ColumnTypes.INT_COLUMN_TYPES);

            /// <summary>
            /// First batch number column.
            /// </summary>
            public static readonly ColumnDefinition BATCH_NUMBER = new ColumnDefinition("BatchNumber", typeof(string));

            /// <summary>
            /// Second batch number column, kept separate from BatchNumber.
            /// </summary>
            public static readonly ColumnDefinition BATCH_NUMBER2 = new ColumnDefinition("BatchNumber2", typeof(string));

            /// <summary>
            /// Typed as DateTime, so a string-typed date column would not match this definition.
            /// </summary>
            public static readonly ColumnDefinition BEST_BEFORE_DATE = new ColumnDefinition("BestBeforeDate", typeof(DateTime));

            /// <summary>
            /// Unit of measure code, kept as a string.
            /// </summary>
            public static readonly ColumnDefinition UOM = new ColumnDefinition("Uom", typeof(string));

            /// <summary>
            /// Number of decimals for the unit of measure, as an integer type.
            /// </summary>
            public static readonly ColumnDefinition UOM_DECIMALS = new ColumnDefinition("UomDecimals", ColumnTypes.INT_COLUMN_TYPES);

            /// <summary>
            /// Planned quantity. It accepts any type in DECIMAL_COLUMN_TYPES.
            /// </summary>
            public static readonly ColumnDefinition QTY_PLANNED = new ColumnDefinition("QtyPlanned", ColumnTypes.DECIMAL_COLUMN_TYPES);

            /// <summary>
            /// Tolerance percentage. It accepts any type in DECIMAL_COLUMN_TYPES.
            /// </summary>
            public static readonly ColumnDefinition TOLERANCE_PCT = new ColumnDefinition("TolerancePct", ColumnTypes.DECIMAL_COLUMN_TYPES);

            /// <summary>
            /// Issued quantity, kept separate from QtyPlanned and Quantity.
            /// </summary>
            public static readonly ColumnDefinition QTY_ISSUED = new ColumnDefinition("QtyIssued", ColumnTypes.DECIMAL_COLUMN_TYPES);

            /// <summary>
            /// Quantity column. It accepts any type in DECIMAL_COLUMN_TYPES.
            /// </summary>
            public static readonly ColumnDefinition QUANTITY = new ColumnDefinition("Quantity", ColumnTypes.DECIMAL_COLUMN_TYPES);

            /// <summary>
            /// The column name is upper case "LUID". Name lookups that are case-sensitive must use
            /// it exactly as written.
            /// </summary>
            public static readonly ColumnDefinition LUID = new ColumnDefinition("LUID", ColumnTypes.INT_COLUMN_TYPES);

            /// <summary>
            /// SSCC value, kept as a string.
            /// </summary>
            public static readonly ColumnDefinition SSCC = new ColumnDefinition("SSCC", typeof(string));

            /// <summary>
            /// Production batch sequence number, as an integer type.
            /// </summary>
            public static readonly ColumnDefinition PROD_BATCH_SEQ_NR = new ColumnDefinition("ProdBatchSeqNr", ColumnTypes.INT_COLUMN_TYPES);

            /// <summary>
            /// The field is named QUALITY_STATUS, but the column name is "QualityStatusCode".
            /// </summary>
            public static readonly ColumnDefinition QUALITY_STATUS = new ColumnDefinition("QualityStatusCode", typeof(string));

            /// <summary>
            /// Total prepared quantity over all batches. Compare it with TotalPreparedQtyByBatch,
            /// which is the per-batch value.
            /// </summary>
            public static readonly ColumnDefinition TOTAL_PREPARED_QTY = new ColumnDefinition("TotalPreparedQty", ColumnTypes.DECIMAL_COLUMN_TYPES);

            /// <summary>
            /// Typed as string, not bool. Any flag value arrives as text.
            /// </summary>
            public static readonly ColumnDefinition INCOMPLETE_WEIGHING = new ColumnDefinition("IncompleteWeighing", typeof(string));

            /// <summary>
            /// Prepared quantity for a single batch, paired with QtyPlannedByBatch.
            /// </summary>
            public static readonly ColumnDefinition TOTAL_PREPARED_QTY_BY_BATCH = new ColumnDefinition("TotalPreparedQtyByBatch", ColumnTypes.DECIMAL_COLUMN_TYPES);

            /// <summary>
            /// Planned quantity for a single batch, paired with TotalPreparedQtyByBatch.
            /// </summary>
            public static readonly ColumnDefinition QTY_PLANNED_BY_BATCH = new ColumnDefinition("QtyPlannedByBatch", ColumnTypes.DECIMAL_COLUMN_TYPES);

            /// <summary>
            /// Storage location, kept as a string.
            /// </summary>
            public static readonly ColumnDefinition STORAGE_LOCATION = new ColumnDefinition("StorageLocation", typeof(string));

        }
    }
    /// <summary>
    /// Contains standard names for the StringValueList data-set and the columns it may contain.
    /// </summary>
    public static class StringValueDataSet
    {
        /// <summary>
        /// The system name of this data-set.
        /// </summary>
        public const string NAME = "StringValueList";
        /// <summary>
        /// The index of the data-set containing this data as specified in the complete data-set as returned
        /// by the interface-engine.
        /// </summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>
        /// Validates whether the StringValueList data-set is understood by the slim-screen and
        /// throws an exception if it doesn't.
        /// </summary>
        /// <param name="dataSet"></param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Requires only the StringValue column on table 0.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }


        /// <summary>
        /// The standard column names for this data-set.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// String value.
            /// </summary>
            public static readonly ColumnDefinition STRING_VALUE = new ColumnDefinition("StringValue", typeof(string));

            /// <summary>
            /// StringValue
            /// </summary>
            /// <seealso cref="System.Data.IDataReader"/>
            public static readonly ColumnDefinition[] ALL = new ColumnDefinition[]
            {
                STRING_VALUE,
            };
        }
    }

    /// <summary>
    /// Contains standard names for the Text data-set and the columns it may contain.
    /// </summary>
    public static class TextDataSet
    {
        /// <summary>
        /// The system name of this data-set.
        /// </summary>
        public const string NAME = "String";
        /// <summary>
        /// The index of the data-set containing this data as specified in the complete data-set as returned
        /// by the interface-engine.
        /// </summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>
        /// Validates whether the Text data-set is understood by the slim-screen and
        /// throws an exception if it doesn't.
        /// </summary>
        /// <param name="dataSet"></param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Requires only the Text column on table 0. Note that the data-set's system name is
            // "String", not "Text".
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }


        /// <summary>
        /// The standard column names for this data-set.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// Texts.
            /// </summary>
            public static readonly ColumnDefinition TEXT = new ColumnDefinition("Text", typeof(string));

            /// <summary>
            /// Text
            /// </summary>
            /// <seealso cref="System.Data.IDataReader"/>
            public static readonly ColumnDefinition[] ALL = new ColumnDefinition[]
            {
                TEXT,
            };
        }
    }

    /// <summary>
    /// Contains standard names for the Scale data-set and the columns it may contain.
    /// </summary>
    public static class ScaleDataSet
    {
        /// <summary>
        /// The system name of this data-set.
        /// </summary>
        public const string NAME = "Scale";
        /// <summary>
        /// The index of the data-set containing this data as specified in the complete data-set as returned
        /// by the interface-engine.
        /// </summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>
        /// Validates whether the Scale data-set is understood by the slim-screen and
        /// throws an exception if it doesn't.
        /// </summary>
        /// <param name="dataSet"></param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Requires all four scale columns, including Settings and InstanceID, on table 0.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }


        /// <summary>
        /// The standard column names for this data-set.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// Scale code.
            /// </summary>
            public static readonly ColumnDefinition CODE = new ColumnDefinition("Code", typeof(string));
            /// <summary>
            /// Scale description.
            /// </summary>
            public static readonly ColumnDefinition DESCRIPTION = new ColumnDefinition("Description", typeof(string));
            /// <summary>
            /// Settings.
            /// </summary>
            public static readonly ColumnDefinition SETTINGS = new ColumnDefinition("Settings", typeof(string));
            /// <summary>
            /// Instance ID.
            /// </summary>
            public static readonly ColumnDefinition INSTANCE_ID = new ColumnDefinition("InstanceID", typeof(string));

            /// <summary>
            /// All standard columns.
            /// </summary>
            /// <seealso cref="System.Data.IDataReader"/>
            public static readonly ColumnDefinition[] ALL = new ColumnDefinition[]
            {
                CODE,
                DESCRIPTION,
                SETTINGS,
                INSTANCE_ID
            };
        }
    }

    /// <summary>
    /// Contains standard names for the WeightRegistration data-set and the columns it may contain.
    /// </summary>
    public static class WeightRegistrationDataSet
    {
        /// <summary>
        /// The system name of this data-set.
        /// </summary>
        public const string NAME = "WeightRegistration";
        /// <summary>
        /// The index of the data-set containing this data as specified in the complete data-set as returned
        /// by the interface-engine.
        /// </summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>
        /// Validates whether the WeightRegistration data-set is understood by the slim-screen and
        /// throws an exception if it doesn't.
        /// </summary>
        /// <param name="dataSet"></param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Requires all nine weight-registration columns. The order in ALL differs from the
            // declaration order, which does not matter for a check by name.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }


        /// <summary>
        /// The standard column names for this data-set.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// Internal key of the weight registration.
            /// </summary>
            public static readonly ColumnDefinition INTERNAL_KEY = new ColumnDefinition("InternalKey", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>
            /// Returned weight is in this UoM Code.
            /// </summary>
            public static readonly ColumnDefinition UOM = new ColumnDefinition("Uom", typeof(string));
            /// <summary>
            /// Weight registration for this item code.
            /// </summary>
            public static readonly ColumnDefinition ITEM_CODE = new ColumnDefinition("ItemCode", typeof(string));
            /// <summary>
            /// When the weight was registered.
            /// </summary>
            public static readonly ColumnDefinition WEIGHT_DATE = new ColumnDefinition("WeightDate", typeof(DateTime));
            /// <summary>
            /// Net weight.
            /// </summary>
            public static readonly ColumnDefinition NET_QUANTITY = new ColumnDefinition("NetQuantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>
            /// Tare weight.
            /// </summary>
            public static readonly ColumnDefinition TARE_QUANTITY = new ColumnDefinition("TareQuantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>
            /// Gross weight.
            /// </summary>
            public static readonly ColumnDefinition GROSS_QUANTITY = new ColumnDefinition("GrossQuantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>
            /// Code of the scale used.
            /// </summary>
            public static readonly ColumnDefinition SCALE_CODE = new ColumnDefinition("ScaleCode", typeof(string));
            /// <summary>
            /// Name of the scale used.
            /// </summary>
            public static readonly ColumnDefinition SCALE_NAME = new ColumnDefinition("ScaleName", typeof(string));

            /// <summary>
            /// All columns.
            /// </summary>
            /// <seealso cref="System.Data.IDataReader"/>
            public static readonly ColumnDefinition[] ALL = new ColumnDefinition[]
            {
                UOM,
                ITEM_CODE,
                WEIGHT_DATE,
                NET_QUANTITY,
                GROSS_QUANTITY,
                TARE_QUANTITY,
                SCALE_CODE,
                INTERNAL_KEY,
                SCALE_NAME
            };
        }
    }

    /// <summary>
    /// Contains standard names for the Serial number STandard data-set and the columns it may contain.
    /// </summary>
    public static class SerialNumberDataSet
    {
        /// <summary>
        /// The system name of this data-set.
        /// </summary>
        public const string NAME = "SerialNumber";
        /// <summary>
        /// The index of the data-set containing this data as specified in the complete data-set as returned
        /// by the interface-engine.
        /// </summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>
        /// Validates whether the Serial number Standard data-set is understood by the slim-screen and
        /// throws an exception if it doesn't.
        /// </summary>
        /// <param name="dataSet"></param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Requires the column named after NAME plus Info1, Info2 and IsScanned on table 0.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }
        /// <summary>
        /// The standard column names for this data-set.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// Serial Number.
            /// </summary>
            public static readonly ColumnDefinition SERIALNUMBER = new ColumnDefinition(NAME, typeof(string));
            /// <summary>
            /// Info 1.
            /// </summary>
            public static readonly ColumnDefinition INFO1 = new ColumnDefinition("Info1", typeof(string));
            /// <summary>
            /// Info 2.
            /// </summary>
            public static readonly ColumnDefinition INFO2 = new ColumnDefinition("Info2", typeof(string));
            /// <summary>
            /// IsScanned.
            /// </summary>
            public static readonly ColumnDefinition IS_SCANNED = new ColumnDefinition("IsScanned", typeof(string));
            /// <summary>
            /// All columns.
            /// </summary>
            /// <seealso cref="System.Data.IDataReader"/>
            public static readonly ColumnDefinition[] ALL = new ColumnDefinition[]
            {
                SERIALNUMBER,
                INFO1,
                INFO2,
                IS_SCANNED
            };
        }
    }

    /// <summary>
    /// Contains standard names for the MoveOrderHeader data-set as well as all columns contained therein.
    /// </summary>
    public static class MoveOrderHeaderDataSet
    {
        /// <summary>
        /// The system name of this data-set.
        /// </summary>
        public const string NAME = "MoveOrder";

        /// <summary>
        /// The index of the data-set containing this data as specified in the complete data-set as returned
        /// by the interface-engine.
        /// </summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>
        /// Validates whether the MoveOrder data-set is understood by the slim-screen and
        /// throws an exception if it doesn't.
        /// </summary>
        /// <param name="dataSet"></param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Requires both the integer DocEntry and its string copy DocEntryAsString on table 0,
            // together with warehouse codes, names, remarks and due date.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        /// <summary>
        /// The standard column names for this data-set.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// Integer containing the moveOrder document primary key (DocEntry).
            /// </summary>
            public static readonly ColumnDefinition MO_DOC_ENTRY = new ColumnDefinition("DocEntry", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>
            /// Integer containing the moveOrder document primary key (DocEntry) as a string value is needed (e.g. internalKey parameter for Data.BackflushHandler.GetBackflushInfo)
            /// </summary>
            public static readonly ColumnDefinition MO_DOC_ENTRY_AS_STRING = new ColumnDefinition("DocEntryAsString", typeof(string));
            /// <summary>
            /// Source warehouse code as strings
            /// </summary>
            public static readonly ColumnDefinition SOURCE_WAREHOUSE_CODE = new ColumnDefinition("SourceWarehouseCode", typeof(string));
            /// <summary>
            /// Destination warehouse code as strings
            /// </summary>
            public static readonly ColumnDefinition DESTINATION_WAREHOUSE_CODE = new ColumnDefinition("DestinationWarehouseCode", typeof(string));
            /// <summary>
            /// Source warehouse name as strings
            /// </summary>
            public static readonly ColumnDefinition SOURCE_WAREHOUSE_NAME = new ColumnDefinition("SourceWarehouseName", typeof(string));
            /// <summary>
            /// Destination warehouse name as strings
            /// </summary>
            public static readonly ColumnDefinition DESTINATION_WAREHOUSE_NAME = new ColumnDefinition("DestinationWarehouseName", typeof(string));
            /// <summary>
            /// Remarks for move order as a string
            /// </summary>
            public static readonly ColumnDefinition REMARKS = new ColumnDefinition("Remarks", typeof(string));
            /// <summary>
            /// Due date for move order as a dateTime
            /// </summary>
            public static readonly ColumnDefinition DUE_DATE = new ColumnDefinition("DueDate", typeof(DateTime));

            /// <summary>
            /// All columns in this data-set.
            /// </summary>
            /// <seealso cref="System.Data.IDataReader"/>
            public static readonly ColumnDefinition[] ALL = new ColumnDefinition[]
            {
                MO_DOC_ENTRY,
                MO_DOC_ENTRY_AS_STRING,
                SOURCE_WAREHOUSE_CODE,
                DESTINATION_WAREHOUSE_CODE,
                SOURCE_WAREHOUSE_NAME,
                DESTINATION_WAREHOUSE_NAME,
                REMARKS,
                DUE_DATE,
            };
        }
    }

    /// <summary>
    /// Contains standard names for the sales order lines WR-100 data-set.
    /// </summary>
    public static class SalesOrderLineDataSet
    {
        /// <summary>
        /// The system name of this data-set.
        /// </summary>
        public const string NAME = "SalesOrderLine";
        /// <summary>
        /// The index of the data-set containing this data as specified in the complete data-set as returned
        /// by the interface-engine.
        /// </summary>
        public const int TABLE_INDEX_IN_DATASET = 0;
        /// <summary>
        /// Validates whether the SalesOrderLine data-set is understood by the slim-screen and
        /// throws an exception if it doesn't.
        /// </summary>
        /// <param name="dataSet"></param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Uses ALL, which requires price, currency and Uom but not DocEntry, DocNum, the card
            // fields or QuantityPerUom. Code reading those columns after this check gets no
            // guarantee that they exist.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        /// <summary>
        /// Validates whether the SalesOrderLine data-set for bulk shipping is understood by the slim-screen and
        /// throws an exception if it doesn't.
        /// </summary>
        /// <param name="dataSet"></param>
        public static void ValidateMatchesDataSetForBulkShipping(DataSet dataSet)
        {
            // Uses ALL_INFO_FOR_BULK_SHIPPING, which requires DocEntry, DocNum, CardCode, CardName
            // and QuantityPerUom. It does not require Price, Currency or Uom, so a bulk-shipping
            // result set can pass here and still fail ValidateMatchesDataSet.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL_INFO_FOR_BULK_SHIPPING);
        }

        /// <summary>
        /// The standard column names for this data-set.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// Order primary key
            /// </summary>
            public static readonly ColumnDefinition DOCENTRY = new ColumnDefinition("DocEntry", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>
            /// Order document number
            /// </summary>
            public static readonly ColumnDefinition DOCNUM = new ColumnDefinition("DocNum", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>
            /// Sales Order line primary key
            /// </summary>
            public static readonly ColumnDefinition INTERNAL_KEY = new ColumnDefinition("InternalKey", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>
            /// Line price
            /// </summary>
            public static readonly ColumnDefinition PRICE = new ColumnDefinition("Price", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>
            /// Item code.
            /// </summary>
            public static readonly ColumnDefinition ITEMCODE = new ColumnDefinition("ItemCode", typeof(string));
            /// <summary>
            /// Item description.
            /// </summary>
            public static readonly ColumnDefinition ITEMDESCRIPTION = new ColumnDefinition("ItemDescription", typeof(string));
            /// <summary>
            /// Sales ItemUom Code (Us).
            /// </summary>
            public static readonly ColumnDefinition UOM = new ColumnDefinition("Uom", typeof(string));
            /// <summary>
            /// Quantity (in BSOU)
            /// </summary>
            public static readonly ColumnDefinition QUANTITY = new ColumnDefinition("Quantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>
            /// Quantity per unit of measure
            /// </summary>
            public static readonly ColumnDefinition QUANTITYPERUOM = new ColumnDefinition("QuantityPerUom", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>
            /// Currency of the order (SalesOrder.OrderCurrencyCode)
            /// </summary>
            public static readonly ColumnDefinition CURRENCY = new ColumnDefinition("Currency", typeof(string));
            /// <summary>
            /// CardCode of the uploaded sales order
            /// </summary>
            public static readonly ColumnDefinition CARDCODE = new ColumnDefinition("CardCode", typeof(string));
            /// <summary>
            /// CardName of the uploaded sales order
            /// </summary>
            public static readonly ColumnDefinition CARDNAME = new ColumnDefinition("CardName", typeof(string));

            /// <summary>
            /// All standard columns.
            /// </summary>
            /// <seealso cref="System.Data.IDataReader"/>
            public static readonly ColumnDefinition[] ALL = new ColumnDefinition[]
            {
                INTERNAL_KEY,
                PRICE,
                ITEMCODE,
                ITEMDESCRIPTION,
                QUANTITY,
                CURRENCY,
                UOM,
            };

            /// <summary>
            /// Columns needed for bulk shipping.
            /// </summary>
            /// <seealso cref="System.Data.IDataReader"/>
            public static readonly ColumnDefinition[] ALL_INFO_FOR_BULK_SHIPPING = new ColumnDefinition[]
            {
                DOCENTRY,
                DOCNUM,
                CARDCODE,
                CARDNAME,
                INTERNAL_KEY,
                ITEMCODE,
                ITEMDESCRIPTION,
                QUANTITY,
                QUANTITYPERUOM
            };
        }
    }

    /// <summary>
    /// Contains standard names for the User data-set and the columns it may contain.
    /// </summary>
    public static class UserDataSet
    {
        /// <summary>
        /// The system name of this data-set.
        /// </summary>
        public const string NAME = "User";
        /// <summary>
        /// The index of the data-set containing this data as specified in the complete data-set as returned
        /// by the interface-engine.
        /// </summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>
        /// Validates whether the User data-set is understood by the slim-screen and
        /// throws an exception if it doesn't.
        /// </summary>
        /// <param name="dataSet"></param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Requires both UserName and the integer UserSign on table 0.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }


        /// <summary>
        /// The standard column names for this data-set.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// User name.
            /// </summary>
            public static readonly ColumnDefinition USER_NAME = new ColumnDefinition("UserName", typeof(string));
            /// <summary>
            /// User sign - key.
            /// </summary>
            public static readonly ColumnDefinition USER_SIGN = new ColumnDefinition("UserSign", ColumnTypes.INT_COLUMN_TYPES);

            /// <summary>
            /// All columns this data-set may contain.
            /// </summary>
            public static readonly ColumnDefinition[] ALL = new ColumnDefinition[]
            {
                USER_NAME,
                USER_SIGN
            };
        }
    }
}
