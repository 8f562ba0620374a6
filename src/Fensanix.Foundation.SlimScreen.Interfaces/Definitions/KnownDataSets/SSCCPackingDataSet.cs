/*
 * Describes the columns expected in table 0 of an SSCC packing DataSet: SSCC and master SSCC,
 * customer, ship-to address, LUIDs, location and move-to warehouse. ValidateMatchesDataSet hands
 * Columns.ALL and index 0 to DataSetValidator. The nested Columns class creates each definition
 * once in its static constructor, and ALL contains all ten.
 */
using Fensanix.Foundation.Data;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    public static class SSCCPackingDataSet
    {
        /// <summary>
        /// Not used as a column name; the SSCC column is named with a literal further down.
        /// </summary>
        public const string NAME = "SSCCPacking";

        public const int TABLE_INDEX_IN_DATASET = 0;

        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        public static class Columns
        {
            public static readonly ColumnDefinition[] ALL;
            public static readonly ColumnDefinition SSCC;
            public static readonly ColumnDefinition MASTER_SSCC;
            public static readonly ColumnDefinition MASTER_LUID;
            public static readonly ColumnDefinition CARD_CODE;
            public static readonly ColumnDefinition CARD_NAME;
            public static readonly ColumnDefinition SHIP_TO_ADDRESS;
            public static readonly ColumnDefinition SHIP_TO_ADDRESS_CODE;
            public static readonly ColumnDefinition LUID;
            public static readonly ColumnDefinition LOCATION_CODE;
            public static readonly ColumnDefinition MOVE_TO_WAREHOUSE;

            static Columns()
            {
                // Named with the literal "SSCC" rather than NAME, which here would give
                // "SSCCPacking".
                SSCC = new ColumnDefinition("SSCC", typeof(string));
                MASTER_SSCC = new ColumnDefinition("MasterSSCC", typeof(string));
                // The master LUID column is expected as "MasterLUID", as in the shipping table.
                MASTER_LUID = new ColumnDefinition("MasterLUID", ColumnTypes.INT_COLUMN_TYPES);
                CARD_CODE = new ColumnDefinition("CardCode", typeof(string));
                CARD_NAME = new ColumnDefinition("CardName", typeof(string));
                // The ship-to address code is a string here, whereas the customer table's
                // AddressCode takes the short/int pair.
                SHIP_TO_ADDRESS = new ColumnDefinition("ShipToAddress", typeof(string));
                SHIP_TO_ADDRESS_CODE = new ColumnDefinition("ShipToAddressCode", typeof(string));
                LUID = new ColumnDefinition("LUID", ColumnTypes.INT_COLUMN_TYPES);
                LOCATION_CODE = new ColumnDefinition("LocationCode", typeof(string));
                MOVE_TO_WAREHOUSE = new ColumnDefinition("MoveToWarehouse", typeof(string));
                // The master columns come last, after move-to-warehouse, with master SSCC before
                // master LUID.
                ALL = new[]
                      {
                          SSCC,
                          CARD_CODE,
                          CARD_NAME,
                          SHIP_TO_ADDRESS,
                          SHIP_TO_ADDRESS_CODE,
                          LUID,
                          LOCATION_CODE,
                          MOVE_TO_WAREHOUSE,
                          MASTER_SSCC,
                          MASTER_LUID
                      };
            }
        }
    }
}
