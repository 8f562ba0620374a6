/*
 * Defines the column layouts that the first table of a product dataset must match. There is one
 * static method per layout, and each passes table index 0 and the chosen column array to
 * DataSetValidator.CheckExpectedColumns. The nested Columns class creates each column once in its
 * static constructor and reuses those same instances across the five layout arrays, so a column
 * such as ItemCode is one shared object in every layout.
 */
using System;
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>
    /// Expected layout of the product list shown by the product screens: the plain list (code,
    /// description, barcode), the list with picking info or quantities, the purchase order lines of
    /// the reception and the items received.
    /// </summary>
    public static class ProductDataSet
    {
        public const string NAME = "Product";
        /// <summary>
        /// Every validation method below passes this index, so all five layouts are checked against
        /// the same first table of the dataset.
        /// </summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>
        /// Checks table 0 against the plain product list in Columns.ALL.
        /// </summary>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        /// <summary>
        /// Checks table 0 against one of the wider layouts, such as ALL_PICKING_INFO or
        /// PRODUCT_QUANTITY_INFO.
        /// </summary>
        public static void ValidateMatchesDataSet(DataSet dataSet, ColumnDefinition[] expectedColumns)
        {
            // Passing Columns.ALL here has the same effect as the one-argument overload; the
            // caller decides which layout the table must match.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, expectedColumns);
        }

        /// <summary>
        /// Uses PO_LINES, the eight-column layout that starts with LineNum and is the only one
        /// carrying SerialNumberInfo.
        /// </summary>
        public static void ValidateMatchesDataSetForPoLines(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.PO_LINES);
        }

        /// <summary>
        /// Uses RECEIVING_ITEMS, the widest layout at eleven columns, and the only one with DocNum,
        /// UserInfo and UserInfo2 but no GTIN.
        /// </summary>
        public static void ValidateMatchesDataSetForReceivingItems(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.RECEIVING_ITEMS);
        }

        public static class Columns
        {
            public static readonly ColumnDefinition PRODUCT_CODE;
            public static readonly ColumnDefinition PRODUCT_DESCRIPTION;
            public static readonly ColumnDefinition GTIN;
            public static readonly ColumnDefinition LOCATION_CODES;
            public static readonly ColumnDefinition PACKAGING_TYPE_QUANTITY;
            public static readonly ColumnDefinition QUANTITY;
            public static readonly ColumnDefinition UOM;
            public static readonly ColumnDefinition DOC_NUM;
            public static readonly ColumnDefinition LINE_NUMBER;
            public static readonly ColumnDefinition BATCH1;
            public static readonly ColumnDefinition BATCH2;
            public static readonly ColumnDefinition BEST_BEFORE_DATE;
            public static readonly ColumnDefinition SERIAL_NUMBER_INFO;
            public static readonly ColumnDefinition USER_INFO;
            public static readonly ColumnDefinition USER_INFO2;

            public static readonly ColumnDefinition[] ALL;
            public static readonly ColumnDefinition[] ALL_PICKING_INFO;
            public static readonly ColumnDefinition[] PRODUCT_QUANTITY_INFO;
            public static readonly ColumnDefinition[] PO_LINES;
            public static readonly ColumnDefinition[] RECEIVING_ITEMS;

            static Columns()
            {
                // The single columns are created before the layouts that list them.
                PRODUCT_CODE = new ColumnDefinition("ItemCode", typeof(string));
                PRODUCT_DESCRIPTION = new ColumnDefinition("ItemName", typeof(string));
                GTIN = new ColumnDefinition("GTIN", typeof(string));
                LOCATION_CODES = new ColumnDefinition("LocationCodes", typeof(string));
                PACKAGING_TYPE_QUANTITY = new ColumnDefinition("PackagingTypeQuantity", typeof(string));
                // Quantity, DocNum and LineNum take a list of accepted types from ColumnTypes,
                // where most columns name a single type; Quantity is shared by
                // PRODUCT_QUANTITY_INFO and RECEIVING_ITEMS.
                QUANTITY = new ColumnDefinition("Quantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
                UOM = new ColumnDefinition("Uom", typeof(string));
                DOC_NUM = new ColumnDefinition("DocNum", ColumnTypes.INT_COLUMN_TYPES);
                LINE_NUMBER = new ColumnDefinition("LineNum", ColumnTypes.INT_COLUMN_TYPES);
                BATCH1 = new ColumnDefinition("Batch1", typeof(string));
                BATCH2 = new ColumnDefinition("Batch2", typeof(string));
                // Built from an explicit two-type array, so this column may be typed either as
                // string or as DateTime.
                BEST_BEFORE_DATE = new ColumnDefinition("BestBeforeDate", new[] { typeof(string), typeof(DateTime) });
                SERIAL_NUMBER_INFO = new ColumnDefinition("SerialNumberInfo", typeof(string));
                USER_INFO = new ColumnDefinition("UserInfo", typeof(string));
                USER_INFO2 = new ColumnDefinition("UserInfo2", typeof(string));

                ALL = new[] { PRODUCT_CODE, PRODUCT_DESCRIPTION, GTIN };
                // ALL_PICKING_INFO repeats the three ALL columns in the same order and adds
                // LocationCodes and PackagingTypeQuantity, giving five.
                ALL_PICKING_INFO = new[] { PRODUCT_CODE, PRODUCT_DESCRIPTION, GTIN, LOCATION_CODES, PACKAGING_TYPE_QUANTITY };
                // PRODUCT_QUANTITY_INFO keeps code and description but swaps GTIN for Quantity and
                // Uom.
                PRODUCT_QUANTITY_INFO = new[] { PRODUCT_CODE, PRODUCT_DESCRIPTION, QUANTITY, UOM };
                PO_LINES = new[] { LINE_NUMBER, PRODUCT_CODE, PRODUCT_DESCRIPTION, GTIN, BATCH1, BATCH2, BEST_BEFORE_DATE, SERIAL_NUMBER_INFO };
                RECEIVING_ITEMS = new[] { DOC_NUM, LINE_NUMBER, PRODUCT_CODE, PRODUCT_DESCRIPTION, QUANTITY, UOM, BATCH1, BATCH2, BEST_BEFORE_DATE, USER_INFO, USER_INFO2 };
            }
        }
    }
}
