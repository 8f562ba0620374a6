/*
 * Describes the columns of the first table of a location DataSet and checks a DataSet against them
 * with DataSetValidator.CheckExpectedColumns. Eight definitions are built, but the validation list
 * ALL holds only the code, description and two warehouse columns. The other four are declared for
 * callers to reference and are never passed to the validator.
 */
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    public static class LocationDataSet
    {
        public const int TABLE_INDEX_IN_DATASET = 0;
        public const string NAME = "Location";

        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }
        public static class Columns
        {
            static Columns()
            {
                CODE = new ColumnDefinition("Code", typeof(string));
                DESCRIPTION = new ColumnDefinition("Description", typeof(string));
                WAREHOUSECODE = new ColumnDefinition("WarehouseCode", typeof(string));
                WAREHOUSENAME = new ColumnDefinition("WarehouseName", typeof(string));
                // From here on the columns are outside ALL. ValidateMatchesDataSet therefore does
                // not hand IsEmpty, FreeSpaceForLogUnits, ActualFreeQuantity or UoM to the
                // validator.
                IS_EMPTY = new ColumnDefinition("IsEmpty", typeof(bool));
                FREE_SPACE_FOR_LOG_UNITS = new ColumnDefinition("FreeSpaceForLogUnits", ColumnTypes.INT_COLUMN_TYPES);
                // Decimal quantity taking the DECIMAL_COLUMN_TYPES set. Free space for logistic
                // units is an integer column taking INT_COLUMN_TYPES.
                ACTUALFREEQUANTITY = new ColumnDefinition("ActualFreeQuantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
                // Spelled "UoM" here, whereas AlternateItemDataSet and MoveOrderDataSet spell it
                // "Uom".
                UOM = new ColumnDefinition("UoM", typeof(string));

                // Four of the eight declared columns.
                ALL = new ColumnDefinition[]
                {
                    CODE, DESCRIPTION, WAREHOUSECODE, WAREHOUSENAME
                };
            }

            public static readonly ColumnDefinition[] ALL;
            public static readonly ColumnDefinition CODE;
            public static readonly ColumnDefinition DESCRIPTION;
            public static readonly ColumnDefinition WAREHOUSECODE;
            public static readonly ColumnDefinition WAREHOUSENAME;
            public static readonly ColumnDefinition IS_EMPTY;
            public static readonly ColumnDefinition FREE_SPACE_FOR_LOG_UNITS;
            public static readonly ColumnDefinition ACTUALFREEQUANTITY; //in UOM
            public static readonly ColumnDefinition UOM; //unit of measurement of actual free quantity

        }
    }
}
