/*
 * Describes the columns expected in the first table of a move-order-line DataSet and checks a
 * DataSet against one of two column lists. The static constructor of Columns builds 26 definitions
 * and groups 18 of them into ALL and 22 into ALL_WITH_WHS. The one-argument validate method
 * forwards ALL to the two-argument one. That overload hands table index 0 and the given list to
 * DataSetValidator.CheckExpectedColumns. Four declared columns belong to neither list.
 */
using System;
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    public static class MoveOrderDataSet
    {
        public const int TABLE_INDEX_IN_DATASET = 0;
        /// <summary>
        /// The data set name is "MoveOrderLine", not the class name.
        /// </summary>
        public const string NAME = "MoveOrderLine";

        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Routes through the overload below, so both paths share one call into
            // DataSetValidator. Replacing ALL here with ALL_WITH_WHS would add the warehouse and
            // master columns to what every caller of this overload is checked against.
            ValidateMatchesDataSet(dataSet, Columns.ALL);
        }
        /// <summary>
        /// Callers that need the warehouse and master columns pass Columns.ALL_WITH_WHS. colDefs
        /// goes through as given, with no null or empty check here.
        /// </summary>
        public static void ValidateMatchesDataSet(DataSet dataSet, ColumnDefinition[] colDefs)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, colDefs);
        }
        public static class Columns
        {
            /// <summary>
            /// holds all column definitions
            /// </summary>
            static Columns()
            {
                // Assignments come first because the two arrays at the end read these fields.
                // Built any earlier, the arrays would hold null entries.
                MO_DOC_ENTRY = new ColumnDefinition("DocEntry", ColumnTypes.INT_COLUMN_TYPES);
                SOURCE_STORAGE_LOCATION = new ColumnDefinition("SourceStorageLocation", typeof(string));
                SOURCE_QUALITY_STATUS_CODE = new ColumnDefinition("SourceQualityStatusCode", typeof(string));
                // DestinationStorageLocation is declared but left out of both ALL and
                // ALL_WITH_WHS, as are OpenQtyUom2, MoveLUIDIn1Time and StockLevel.
                DESTINATION_STORAGE_LOCATION = new ColumnDefinition("DestinationStorageLocation", typeof(string));
                SSCC = new ColumnDefinition("SSCC", typeof(string));
                MASTER_SSCC = new ColumnDefinition("MasterSSCC", typeof(string));
                GTIN = new ColumnDefinition("GTIN", typeof(string));
                ITEMCODE = new ColumnDefinition("ItemCode", typeof(string));
                ITEMDESCRIPTION = new ColumnDefinition("ItemDescription", typeof(string));
                // The quantity columns OpenQty, OpenQtyUom2 and QuantityPerUom take the
                // DECIMAL_COLUMN_TYPES set. The entry, line, carrier and key columns take
                // INT_COLUMN_TYPES.
                OPENQTY = new ColumnDefinition("OpenQty", ColumnTypes.DECIMAL_COLUMN_TYPES);
                OPENQTYUOM2 = new ColumnDefinition("OpenQtyUom2", ColumnTypes.DECIMAL_COLUMN_TYPES);
                LINEID = new ColumnDefinition("LineID", ColumnTypes.INT_COLUMN_TYPES);
                LUID = new ColumnDefinition("LUID", ColumnTypes.INT_COLUMN_TYPES);
                MASTER_LUID = new ColumnDefinition("MasterLUID", ColumnTypes.INT_COLUMN_TYPES);
                BATCHNUMBER = new ColumnDefinition("BatchNumber", typeof(string));
                BATCHNUMBER2 = new ColumnDefinition("BatchNumber2", typeof(string));
                BESTBEFOREDATE = new ColumnDefinition("BestBeforeDate", typeof(DateTime));
                ITEMTRANSACTIONALINFOKEY = new ColumnDefinition("ItemTransactionalInfoKey", ColumnTypes.INT_COLUMN_TYPES);
                // MoveLUIDIn1Time is typed as string, not as a boolean or integer.
                MOVELUIDIN1TIME = new ColumnDefinition("MoveLUIDIn1Time", typeof(string));
                UOM = new ColumnDefinition("Uom", typeof(string));
                QUANTITY_PER_UOM = new ColumnDefinition("QuantityPerUom", ColumnTypes.DECIMAL_COLUMN_TYPES);
                INVENTORY_UOM = new ColumnDefinition("InventoryUom", typeof(string));
                STOCKLEVEL = new ColumnDefinition("StockLevel", typeof(string));
                DESTINATION_LUID = new ColumnDefinition("DestinationLUID", ColumnTypes.INT_COLUMN_TYPES);
                // SourceWhs and DestinationWhs, together with MasterLUID and MasterSSCC, are the
                // four columns that ALL_WITH_WHS adds on top of ALL.
                SOURCE_WHS = new ColumnDefinition("SourceWhs", typeof(string));
                DESTINATION_WHS = new ColumnDefinition("DestinationWhs", typeof(string));

                // Eighteen columns. SourceQualityStatusCode and GTIN come after the batch columns
                // here rather than in declaration order.
                ALL = new ColumnDefinition[]
                {
                MO_DOC_ENTRY, SOURCE_STORAGE_LOCATION, SSCC, ITEMCODE, ITEMDESCRIPTION, OPENQTY, LINEID, LUID, BATCHNUMBER, BATCHNUMBER2, BESTBEFOREDATE, SOURCE_QUALITY_STATUS_CODE, GTIN,
                UOM, QUANTITY_PER_UOM, INVENTORY_UOM, ITEMTRANSACTIONALINFOKEY, DESTINATION_LUID
                };
                // The first eighteen entries repeat ALL in the same order. DestinationWhs,
                // SourceWhs, MasterLUID and MasterSSCC follow, twenty-two in all. Editing ALL does
                // not change this list, so both must be edited together to stay aligned.
                ALL_WITH_WHS = new ColumnDefinition[]
                {
                MO_DOC_ENTRY, SOURCE_STORAGE_LOCATION, SSCC, ITEMCODE, ITEMDESCRIPTION, OPENQTY, LINEID, LUID, BATCHNUMBER, BATCHNUMBER2, BESTBEFOREDATE, SOURCE_QUALITY_STATUS_CODE, GTIN,
                UOM, QUANTITY_PER_UOM, INVENTORY_UOM, ITEMTRANSACTIONALINFOKEY, DESTINATION_LUID, DESTINATION_WHS, SOURCE_WHS, MASTER_LUID, MASTER_SSCC
                };
            }

            public static readonly ColumnDefinition[] ALL;
            public static readonly ColumnDefinition[] ALL_WITH_WHS;
            public static readonly ColumnDefinition MO_DOC_ENTRY;
            public static readonly ColumnDefinition SOURCE_STORAGE_LOCATION;
            public static readonly ColumnDefinition SOURCE_QUALITY_STATUS_CODE;
            public static readonly ColumnDefinition DESTINATION_STORAGE_LOCATION;
            public static readonly ColumnDefinition SSCC;
            public static readonly ColumnDefinition MASTER_SSCC;
            public static readonly ColumnDefinition GTIN;
            public static readonly ColumnDefinition ITEMCODE;
            public static readonly ColumnDefinition ITEMDESCRIPTION;
            public static readonly ColumnDefinition OPENQTY;
            public static readonly ColumnDefinition OPENQTYUOM2;
            public static readonly ColumnDefinition LINEID;
            public static readonly ColumnDefinition LUID;
            public static readonly ColumnDefinition MASTER_LUID;
            public static readonly ColumnDefinition BATCHNUMBER;
            public static readonly ColumnDefinition BATCHNUMBER2;
            public static readonly ColumnDefinition BESTBEFOREDATE;
            public static readonly ColumnDefinition ITEMTRANSACTIONALINFOKEY;
            public static readonly ColumnDefinition MOVELUIDIN1TIME;
            public static readonly ColumnDefinition UOM;
            public static readonly ColumnDefinition QUANTITY_PER_UOM;
            public static readonly ColumnDefinition INVENTORY_UOM;
            public static readonly ColumnDefinition STOCKLEVEL;
            public static readonly ColumnDefinition DESTINATION_LUID;
            public static readonly ColumnDefinition SOURCE_WHS;
            public static readonly ColumnDefinition DESTINATION_WHS;
        }
    }
}
