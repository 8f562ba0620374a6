/*
 * Defines the columns expected in table 0 of a packing DataSet, in two sizes.
 * ValidateMatchesDataSet checks the base set ALL. ValidateMatchesDataSetWithPackingInfo checks
 * ALL_WITH_PACKING_INFO, which repeats ALL in the same order and adds packing-image, remark and
 * sales-item columns. Both methods pass table index 0 and their array to DataSetValidator. The
 * nested Columns class creates every definition once in its static constructor, so both arrays
 * share the same ColumnDefinition instances.
 */
using Fensanix.Foundation.Data;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    public static class PackingDataDataSet
    {
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>
        /// For a table without the packing-info columns; it checks the 20 entries of ALL only.
        /// </summary>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        /// <summary>
        /// Checks all 28 entries of ALL_WITH_PACKING_INFO. A table that passes here also holds
        /// every base column, since this set contains each entry of ALL.
        /// </summary>
        public static void ValidateMatchesDataSetWithPackingInfo(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL_WITH_PACKING_INFO);
        }


        public static class Columns
        {
            public static readonly ColumnDefinition[] ALL;
            /// <summary>
            /// A superset of ALL. Its first 20 entries match ALL one for one, followed by 8 packing
            /// and sales-item columns.
            /// </summary>
            public static readonly ColumnDefinition[] ALL_WITH_PACKING_INFO;
            public static readonly ColumnDefinition ITEMCODE;
            public static readonly ColumnDefinition ITEM_DESCRIPTION;
            public static readonly ColumnDefinition BATCHNUMBER;
            public static readonly ColumnDefinition QUALITY_STATUS_CODE;
            public static readonly ColumnDefinition BEST_BEFORE_DATE;
            public static readonly ColumnDefinition LUID;
            public static readonly ColumnDefinition QUANTITY_TO_PACK;
            /// <summary>
            /// Unlike QUANTITY_UOM2, this definition is in neither validated array.
            /// </summary>
            public static readonly ColumnDefinition QUANTITY_UOM2_TO_PACK;
            public static readonly ColumnDefinition QUANTITY;
            public static readonly ColumnDefinition QUANTITY_UOM2;
            public static readonly ColumnDefinition SELECTED;
            public static readonly ColumnDefinition LOCATION_CODE;
            public static readonly ColumnDefinition PICKLIST_DOC_ENTRY;
            /// <summary>
            /// Not part of ALL or ALL_WITH_PACKING_INFO, so neither validator call checks for a
            /// PicklistLineNum column.
            /// </summary>
            public static readonly ColumnDefinition PICKLIST_LINENUM;
            public static readonly ColumnDefinition ROW_NUMBER;
            public static readonly ColumnDefinition UOM;
            public static readonly ColumnDefinition UOMDECIMAL;
            public static readonly ColumnDefinition UOM2;
            public static readonly ColumnDefinition QUANTITY_PER_UOM;
            public static readonly ColumnDefinition BARCODE;
            public static readonly ColumnDefinition INVENTORY_UOM;
            public static readonly ColumnDefinition ITEMTRANSACTIONALINFOKEY;
            public static readonly ColumnDefinition PACKING_REMARKS;
            public static readonly ColumnDefinition PACKING_IMAGE;
            public static readonly ColumnDefinition IMAGE_PATH;
            public static readonly ColumnDefinition ITEM_IMAGE;

            public static readonly ColumnDefinition SALES_ITEM_ITEM_CODE;
            public static readonly ColumnDefinition SALES_ITEM_ITEM_NAME;
            public static readonly ColumnDefinition SALES_ITEM_DOC_ENTRY;
            public static readonly ColumnDefinition SALES_ITEM_VIS_ORDER;
            public static readonly ColumnDefinition SALES_ITEM_OBJ_TYPE;
            public static readonly ColumnDefinition SALES_ITEM_LINE_NUM;
            public static readonly ColumnDefinition CARD_CODE;
            /// <summary>
            /// The column behind this field is named "DueDate", not a name derived from the field,
            /// so lookups by column name must use "DueDate". Like CARD_CODE, SALES_ITEM_VIS_ORDER
            /// and SALES_ITEM_LINE_NUM, it is outside both validated arrays.
            /// </summary>
            public static readonly ColumnDefinition PICKLIST_DUE_DATE;

            /// <summary>
            /// Assigns every single definition before building the two arrays. The arrays copy the
            /// field values when created, so moving either array above these assignments would fill
            /// it with nulls.
            /// </summary>
            static Columns()
            {
                ITEMCODE = new ColumnDefinition("ItemCode", typeof(string));
                ITEM_DESCRIPTION = new ColumnDefinition("ItemDescription", typeof(string));
                BATCHNUMBER = new ColumnDefinition("BatchNumber", typeof(string));
                QUALITY_STATUS_CODE = new ColumnDefinition("QualityStatusCode", typeof(string));
                BEST_BEFORE_DATE = new ColumnDefinition("BestBeforeDate", typeof(System.DateTime));
                LUID = new ColumnDefinition("LUID", ColumnTypes.INT_COLUMN_TYPES);
                QUANTITY_TO_PACK = new ColumnDefinition("QuantityToPack", ColumnTypes.DECIMAL_COLUMN_TYPES);
                QUANTITY_UOM2_TO_PACK = new ColumnDefinition("QuantityUom2ToPack", ColumnTypes.DECIMAL_COLUMN_TYPES);
                QUANTITY = new ColumnDefinition("Quantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
                QUANTITY_UOM2 = new ColumnDefinition("QuantityUom2", ColumnTypes.DECIMAL_COLUMN_TYPES);
                SELECTED = new ColumnDefinition("Selected", typeof(string));
                LOCATION_CODE = new ColumnDefinition("LocationCode", typeof(string));
                // Picklist doc entry, picklist line number and row number accept int alone. LUID,
                // UOMDECIMAL and the sales-item keys take the short/int pair from ColumnTypes.
                PICKLIST_DOC_ENTRY = new ColumnDefinition("PicklistDocEntry", typeof(int));
                PICKLIST_LINENUM = new ColumnDefinition("PicklistLineNum", typeof(int));
                ROW_NUMBER = new ColumnDefinition("RowNumber", typeof(int));
                UOM = new ColumnDefinition("Uom", typeof(string));
                UOMDECIMAL = new ColumnDefinition("UomDecimal", ColumnTypes.INT_COLUMN_TYPES);
                UOM2 = new ColumnDefinition("Uom2", typeof(string));
                QUANTITY_PER_UOM = new ColumnDefinition("QuantityPerUom", ColumnTypes.DECIMAL_COLUMN_TYPES);
                BARCODE = new ColumnDefinition("BarCode", typeof(string));
                INVENTORY_UOM = new ColumnDefinition("InventoryUom", typeof(string));
                ITEMTRANSACTIONALINFOKEY = new ColumnDefinition("ItemTransactionalInfoKey", ColumnTypes.INT_COLUMN_TYPES);
                PACKING_REMARKS = new ColumnDefinition("PackingRemarks", typeof(string));
                PACKING_IMAGE = new ColumnDefinition("PackingImage", typeof(string));
                IMAGE_PATH = new ColumnDefinition("ImagePath", typeof(string));
                ITEM_IMAGE = new ColumnDefinition("ItemImage", typeof(string));

                SALES_ITEM_ITEM_CODE = new ColumnDefinition("SalesItemItemCode", typeof(string));
                SALES_ITEM_ITEM_NAME = new ColumnDefinition("SalesItemItemName", typeof(string));
                // The sales item's doc entry, visual order and line number use the short/int pair.
                // Its item code, name and object type are plain strings.
                SALES_ITEM_DOC_ENTRY = new ColumnDefinition("SalesItemDocEntry", ColumnTypes.INT_COLUMN_TYPES);
                SALES_ITEM_VIS_ORDER = new ColumnDefinition("SalesItemVisOrder", ColumnTypes.INT_COLUMN_TYPES);
                SALES_ITEM_OBJ_TYPE = new ColumnDefinition("SalesItemObjType", typeof(string));
                SALES_ITEM_LINE_NUM = new ColumnDefinition("SalesItemLineNum", ColumnTypes.INT_COLUMN_TYPES);
                CARD_CODE = new ColumnDefinition("CardCode", typeof(string));
                PICKLIST_DUE_DATE = new ColumnDefinition("DueDate", typeof(System.DateTime));

                // Holds 20 definitions. QUANTITY_UOM2 is listed but QUANTITY_UOM2_TO_PACK is not.
                // The other declared columns left out are PICKLIST_LINENUM, the packing image and
                // remark columns, and the sales-item, card and due-date columns.
                ALL = new[]
                      {
                          ITEMCODE,
                          ITEM_DESCRIPTION,
                          QUANTITY_TO_PACK,
                          QUANTITY_UOM2,
                          QUANTITY,
                          BATCHNUMBER,
                          QUALITY_STATUS_CODE,
                          BEST_BEFORE_DATE,
                          LUID,
                          SELECTED,
                          LOCATION_CODE,
                          PICKLIST_DOC_ENTRY,
                          ROW_NUMBER,
                          UOM,
                          UOMDECIMAL,
                          UOM2,
                          QUANTITY_PER_UOM,
                          BARCODE,
                          INVENTORY_UOM,
                          ITEMTRANSACTIONALINFOKEY
                      };


                // After the 20 base entries it adds, in this order: PACKING_IMAGE,
                // PACKING_REMARKS, IMAGE_PATH, ITEM_IMAGE, then sales item code, name, object type
                // and doc entry. The two lists are written out separately, so a column added to
                // ALL must also be added here.
                ALL_WITH_PACKING_INFO = new[]
                                        {
                                            ITEMCODE,
                                            ITEM_DESCRIPTION,
                                            QUANTITY_TO_PACK,
                                            QUANTITY_UOM2,
                                            QUANTITY,
                                            BATCHNUMBER,
                                            QUALITY_STATUS_CODE,
                                            BEST_BEFORE_DATE,
                                            LUID,
                                            SELECTED,
                                            LOCATION_CODE,
                                            PICKLIST_DOC_ENTRY,
                                            ROW_NUMBER,
                                            UOM,
                                            UOMDECIMAL,
                                            UOM2,
                                            QUANTITY_PER_UOM,
                                            BARCODE,
                                            INVENTORY_UOM,
                                            ITEMTRANSACTIONALINFOKEY,
                                            PACKING_IMAGE,
                                            PACKING_REMARKS,
                                            IMAGE_PATH,
                                            ITEM_IMAGE,
                                            SALES_ITEM_ITEM_CODE,
                                            SALES_ITEM_ITEM_NAME,
                                            SALES_ITEM_OBJ_TYPE,
                                            SALES_ITEM_DOC_ENTRY
                                        };
            }
        }
    }
}
