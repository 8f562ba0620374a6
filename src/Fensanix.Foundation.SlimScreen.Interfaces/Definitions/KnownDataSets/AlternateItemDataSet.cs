/*
 * Describes the column layout expected in the first table of an alternate-item DataSet and checks
 * a DataSet against it. The nested Columns class builds one ColumnDefinition per column in its
 * static constructor. It then groups them into ALL and three screen-specific lists. The outer
 * methods hand table index 0 and one of these lists to DataSetValidator.CheckExpectedColumns. A
 * caller passes Columns.ALL implicitly through the one-argument method, or any other list through
 * the two-argument overload.
 */
using System;
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    public static class AlternateItemDataSet
    {
        /// <summary>
        /// Both validate overloads pass this index, so the checks target the first table of the
        /// DataSet, index 0.
        /// </summary>
        public const int TABLE_INDEX_IN_DATASET = 0;
        public const string NAME = "AlternateItem";

        /// <summary>
        /// Checks against ALL. ALL includes IsFullPallet but none of BeasReservedQuantity,
        /// HideQuantity or ActiveRecount. To check for those, pass a list such as
        /// Columns.CYCLE_COUNT_RECOUNT to the overload below.
        /// </summary>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }
        /// <summary>
        /// expectedColumns goes through as given, so any array works, including one built outside
        /// Columns. Nothing here checks it for null or emptiness.
        /// </summary>
        public static void ValidateMatchesDataSet(DataSet dataSet, ColumnDefinition[] expectedColumns)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, expectedColumns);
        }
        public static class Columns
        {
            static Columns()
            {
                // The single definitions must be assigned before the arrays below are built.
                // Static readonly fields start as null, so building an array before its members
                // would store null entries in it.
                INTERNAL_KEY = new ColumnDefinition("InternalKey", ColumnTypes.INT_COLUMN_TYPES);
                // The field is STORAGE_LOCATION, but the column it expects is named
                // "SourceStorageLocation".
                STORAGE_LOCATION = new ColumnDefinition("SourceStorageLocation", typeof(string));
                ITEMCODE = new ColumnDefinition("ItemCode", typeof(string));
                ITEM_DESCRIPTION = new ColumnDefinition("ItemDescription", typeof(string));
                ITEM_BARCODE = new ColumnDefinition("ItemBarcode", typeof(string));
                UOM = new ColumnDefinition("Uom", typeof(string));
                UOM2 = new ColumnDefinition("Uom2", typeof(string));
                // Integer and decimal columns take a set of types (INT_COLUMN_TYPES or
                // DECIMAL_COLUMN_TYPES), while text and date columns name a single Type.
                QUANTITY = new ColumnDefinition("Quantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
                QUANTITY_UOM2 = new ColumnDefinition("QuantityUom2", ColumnTypes.DECIMAL_COLUMN_TYPES);
                BATCHNUMBER = new ColumnDefinition("BatchNumber", typeof(string));
                BATCHNUMBER2 = new ColumnDefinition("BatchNumber2", typeof(string));
                BESTBEFOREDATE = new ColumnDefinition("BestBeforeDate", typeof(DateTime));
                SSCC = new ColumnDefinition("SSCC", typeof(string));
                MASTER_SSCC = new ColumnDefinition("MasterSSCC", typeof(string));
                // IsFullPallet is typed as string, not bool, and appears only in ALL.
                IS_FULL_PALLET = new ColumnDefinition("IsFullPallet", typeof(string));
                // This column and the two below are not in ALL. BeasReservedQuantity is only in
                // PICKING_FOR_PRODUCTION, and HideQuantity and ActiveRecount are only in
                // CYCLE_COUNT_RECOUNT.
                BEAS_RESERVED_QUANTITY = new ColumnDefinition("BeasReservedQuantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
                HIDE_QUANTITY = new ColumnDefinition("HideQuantity", ColumnTypes.INT_COLUMN_TYPES);
                ACTIVE_RECOUNT = new ColumnDefinition("ActiveRecount", ColumnTypes.INT_COLUMN_TYPES);

                // Fifteen columns. The order differs from the declaration order: Uom follows
                // BestBeforeDate, and Uom2 follows SSCC.
                ALL = new ColumnDefinition[]
                {
                INTERNAL_KEY, STORAGE_LOCATION, ITEMCODE, ITEM_DESCRIPTION, ITEM_BARCODE, QUANTITY, BATCHNUMBER, BESTBEFOREDATE, UOM, SSCC, UOM2, QUANTITY_UOM2, BATCHNUMBER2, MASTER_SSCC, IS_FULL_PALLET
                };
                // ALL without IsFullPallet, fourteen columns in the same order. The next two lists
                // each extend it.
                CYCLE_COUNT = new ColumnDefinition[]
                {
                INTERNAL_KEY, STORAGE_LOCATION, ITEMCODE, ITEM_DESCRIPTION, ITEM_BARCODE, QUANTITY, BATCHNUMBER, BESTBEFOREDATE, UOM, SSCC, UOM2, QUANTITY_UOM2, BATCHNUMBER2, MASTER_SSCC
                };
                // CYCLE_COUNT plus HideQuantity and ActiveRecount, sixteen columns.
                CYCLE_COUNT_RECOUNT = new ColumnDefinition[]
                {
                INTERNAL_KEY, STORAGE_LOCATION, ITEMCODE, ITEM_DESCRIPTION, ITEM_BARCODE, QUANTITY, BATCHNUMBER, BESTBEFOREDATE, UOM, SSCC, UOM2, QUANTITY_UOM2, BATCHNUMBER2, MASTER_SSCC,
                HIDE_QUANTITY, ACTIVE_RECOUNT
                };
                // CYCLE_COUNT plus BeasReservedQuantity, fifteen columns. It matches ALL in count,
                // but holds BeasReservedQuantity where ALL holds IsFullPallet.
                PICKING_FOR_PRODUCTION = new ColumnDefinition[]
                {
                INTERNAL_KEY, STORAGE_LOCATION, ITEMCODE, ITEM_DESCRIPTION, ITEM_BARCODE, QUANTITY, BATCHNUMBER, BESTBEFOREDATE, UOM, SSCC, UOM2, QUANTITY_UOM2, BATCHNUMBER2, MASTER_SSCC,
                BEAS_RESERVED_QUANTITY
                };
            }

            public static readonly ColumnDefinition[] ALL;
            public static readonly ColumnDefinition[] CYCLE_COUNT;
            public static readonly ColumnDefinition[] CYCLE_COUNT_RECOUNT;
            public static readonly ColumnDefinition[] PICKING_FOR_PRODUCTION;
            public static readonly ColumnDefinition INTERNAL_KEY;
            public static readonly ColumnDefinition STORAGE_LOCATION;
            public static readonly ColumnDefinition ITEMCODE;
            public static readonly ColumnDefinition ITEM_DESCRIPTION;
            public static readonly ColumnDefinition ITEM_BARCODE;
            public static readonly ColumnDefinition UOM;
            public static readonly ColumnDefinition UOM2;
            public static readonly ColumnDefinition QUANTITY;
            public static readonly ColumnDefinition QUANTITY_UOM2;
            public static readonly ColumnDefinition BATCHNUMBER;
            public static readonly ColumnDefinition BATCHNUMBER2;
            public static readonly ColumnDefinition BESTBEFOREDATE;
            public static readonly ColumnDefinition SSCC;
            public static readonly ColumnDefinition MASTER_SSCC;
            public static readonly ColumnDefinition IS_FULL_PALLET;
            public static readonly ColumnDefinition BEAS_RESERVED_QUANTITY;
            public static readonly ColumnDefinition HIDE_QUANTITY;
            public static readonly ColumnDefinition ACTIVE_RECOUNT;
        }
    }
}
