using Fensanix.Foundation.Data;
using System;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>Holds names of columns of DataSet as constants for easier and more robust access.</summary>
    public static class ProductionOrderDataSet
    {
        /// <summary>Valid name.</summary>
        public const string NAME = "ProductionOrder";
        /// <summary>Index of the table in dataset.</summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>Validates that dataset matches expected columns.</summary>
        /// <param name="dataSet">DataSet to api check.</param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Only the columns in ALL are checked. INPUT_LOCATION_CODE and TORDENIA_PRODUCTION_STATUS
            // are declared but not required by this check.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);            
        }

        /// <summary>Names of columns and their variables.</summary>
        public static class Columns
        {
            /// <summary>All columns.</summary>
            public static readonly ColumnDefinition[] ALL;
            /// <summary>Doc entry.</summary>
            public static readonly ColumnDefinition PRODUCTION_ORDER_DOC_ENTRY = new ColumnDefinition("DocEntry", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>Doc entry as string.</summary>
            public static readonly ColumnDefinition PRODUCTION_ORDER_DOC_ENTRY_AS_STRING = new ColumnDefinition("DocEntryAsString", typeof(String));
            /// <summary>Doc num as string.</summary>
            public static readonly ColumnDefinition PRODUCTION_ORDER_DOC_NUM_AS_STRING = new ColumnDefinition("DocNumAsString", typeof(String));
            /// <summary>Production line.</summary>
            public static readonly ColumnDefinition PRODUCTION_LINE_CODE = new ColumnDefinition("ProductionLineCode", typeof(String));
            /// <summary>Item code.</summary>
            public static readonly ColumnDefinition ITEMCODE = new ColumnDefinition("ItemCode", typeof(String));
            /// <summary>Comments.</summary>
            public static readonly ColumnDefinition COMMENTS = new ColumnDefinition("Comments", typeof(String));
            /// <summary>Item description.</summary>
            public static readonly ColumnDefinition ITEMDESCRIPTION = new ColumnDefinition("ItemDescription", typeof(String));
            /// <summary>Doc num.</summary>
            public static readonly ColumnDefinition DOC_NUM = new ColumnDefinition("DocNum", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>Customer code.</summary>
            public static readonly ColumnDefinition CUSTOMER_CODE = new ColumnDefinition("CustomerCode", typeof(String));
            /// <summary>Customer description.</summary>
            public static readonly ColumnDefinition CUSTOMER_DESCRIPTION = new ColumnDefinition("CustomerDescription", typeof(String));
            /// <summary>Due date.</summary>
            public static readonly ColumnDefinition DUE_DATE = new ColumnDefinition("DueDate", typeof(DateTime));
            /// <summary>Open quantity.</summary>
            public static readonly ColumnDefinition OPEN_QUANTITY = new ColumnDefinition("OpenQuantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>Step list key.</summary>
            public static readonly ColumnDefinition STEP_LIST_KEY = new ColumnDefinition("StepListKey", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>Input location code.</summary>
            public static readonly ColumnDefinition INPUT_LOCATION_CODE = new ColumnDefinition("InputLocationCode", typeof(String));
            /// <summary>Unit of measure.</summary>
            public static readonly ColumnDefinition UOM = new ColumnDefinition("Uom", typeof(String));
            /// <summary>Production order type.</summary>
            public static readonly ColumnDefinition PRODUCTION_ORDER_TYPE = new ColumnDefinition("ProductionType", typeof(String));
            /// <summary>Fensanix production status.</summary>
            public static readonly ColumnDefinition TORDENIA_PRODUCTION_STATUS = new ColumnDefinition("TordeniaProductionStatus", typeof(String));
            /// <summary>TORDENIA_BATCH_NUM.</summary>
            public static readonly ColumnDefinition TORDENIA_BATCH_NUM = new ColumnDefinition("TordeniaBatchNum", typeof(String));            

            /// <summary>
            /// C# runs the field initializers above before this constructor. That ordering lets ALL
            /// reference them without getting nulls.
            /// </summary>
            static Columns()
            {
                // This list is the set checked by ValidateMatchesDataSet, and its order differs
                // from the declarations. DocEntry and DocNum appear both as int columns and as
                // string columns, so a received table must carry all four. INPUT_LOCATION_CODE and
                // TORDENIA_PRODUCTION_STATUS are not listed.
                ALL = new ColumnDefinition[] {
                    PRODUCTION_ORDER_DOC_ENTRY,
                    PRODUCTION_LINE_CODE,
                    ITEMCODE,
                    ITEMDESCRIPTION,
                    DUE_DATE,
                    CUSTOMER_CODE,
                    CUSTOMER_DESCRIPTION,
                    OPEN_QUANTITY,
                    COMMENTS,
                    DOC_NUM,
                    STEP_LIST_KEY,
                    UOM,
                    PRODUCTION_ORDER_DOC_ENTRY_AS_STRING,
                    PRODUCTION_ORDER_DOC_NUM_AS_STRING,
                    PRODUCTION_ORDER_TYPE,
                    TORDENIA_BATCH_NUM
                };
            }
        }
    }
}
