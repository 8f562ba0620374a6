/*
 * Describes the columns expected in the first table of the consume-items-for-production data set
 * and checks a received DataSet against them. Each column is a ColumnDefinition pairing a column
 * name with either one CLR type or one of the type groups from ColumnTypes, for the decimal and
 * integer columns. The nested Columns class holds these definitions, and its static constructor
 * gathers the checked ones into ALL. ValidateMatchesDataSet is the single entry point: it hands
 * table index 0 and ALL to DataSetValidator.CheckExpectedColumns. Callers otherwise read the
 * definitions directly, for example Columns.QUANTITYUSED, to address a column by its agreed name
 * instead of a literal string.
 */
using Fensanix.Foundation.Data;
using System;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>Holds names of columns of DataSet as constants for easier and more robust access.</summary>
    public static class ConsumeItemsForProductionDataSet
    {
        /// <summary>Valid name.</summary>
        public const string NAME = "ConsumeItemsForProduction";
        /// <summary>Index of the table in dataset.</summary>
        public const int TABLE_INDEX_IN_DATASET = 0;

        /// <summary>Validates that dataset matches expected columns.</summary>
        /// <param name="dataSet">DataSet to api check.</param>
        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            // Reading Columns.ALL here makes the runtime run the Columns type initializer first,
            // so ALL is filled before it reaches the validator. Only the definitions listed in ALL
            // are passed on. QTYTOLPERCENTAGE, IS_PREPARED and LINENUM are declared but not
            // listed, so this call does not require them. The table is always looked up at
            // TABLE_INDEX_IN_DATASET, which is 0.
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        /// <summary>Names of columns and their variables.</summary>
        public static class Columns
        {
            /// <summary>All columns.</summary>
            public static readonly ColumnDefinition[] ALL;
            /// <summary>Item code</summary>
            public static readonly ColumnDefinition ITEMCODE = new ColumnDefinition("ItemCode", typeof(String));
            /// <summary>UoM 2</summary>
            public static readonly ColumnDefinition UOM2 = new ColumnDefinition("Uom2", typeof(String));
            /// <summary>UoM</summary>
            public static readonly ColumnDefinition UOM = new ColumnDefinition("Uom", typeof(String));
            /// <summary>Quantity</summary>
            public static readonly ColumnDefinition QUANTITY = new ColumnDefinition("Quantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>QuantityUom2</summary>
            public static readonly ColumnDefinition QUANTITY_UOM2 = new ColumnDefinition("QuantityUom2", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>Item description</summary>
            public static readonly ColumnDefinition ITEMDESCRIPTION = new ColumnDefinition("ItemDescription", typeof(String));
            /// <summary>Base quantity</summary>
            public static readonly ColumnDefinition BASEQUANTITY = new ColumnDefinition("BaseQuantity", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>Batch number</summary>
            public static readonly ColumnDefinition BATCHNUMBER = new ColumnDefinition("BatchNumber", typeof(String));
            /// <summary>Batch number 2</summary>
            public static readonly ColumnDefinition BATCHNUMBER2 = new ColumnDefinition("BatchNumber2", typeof(String));
            /// <summary>BBD</summary>
            public static readonly ColumnDefinition BESTBEFOREDATE = new ColumnDefinition("BestBeforeDate", typeof(DateTime));
            /// <summary>Logistic unit identifier</summary>
            public static readonly ColumnDefinition LUID = new ColumnDefinition("LUID", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>QualityStatusCode</summary>
            public static readonly ColumnDefinition QUALITYSTATUSCODE = new ColumnDefinition("QualityStatusCode", typeof(String));
            /// <summary>Location code</summary>
            public static readonly ColumnDefinition LOCATIONCODE = new ColumnDefinition("LocationCode", typeof(String));
            /// <summary>SSCC code.</summary>
            public static readonly ColumnDefinition SSCC = new ColumnDefinition("SSCC", typeof(String));
            /// <summary>Quantity used</summary>
            public static readonly ColumnDefinition QUANTITYUSED = new ColumnDefinition("QuantityUsed", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>Quantity waste</summary>
            public static readonly ColumnDefinition QUANTITYWASTE = new ColumnDefinition("QuantityWaste", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>Rest quantity</summary>
            public static readonly ColumnDefinition QUANTITYREST = new ColumnDefinition("QuantityRest", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>Quantity used UOM2</summary>
            public static readonly ColumnDefinition QUANTITYUSED_UOM2 = new ColumnDefinition("QuantityUsedUom2", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>Quantity waste UOM2</summary>
            public static readonly ColumnDefinition QUANTITYWASTE_UOM2 = new ColumnDefinition("QuantityWasteUom2", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>Rest quantity UOM2</summary>
            public static readonly ColumnDefinition QUANTITYREST_UOM2 = new ColumnDefinition("QuantityRestUom2", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>Internal key for current transaction</summary>            
            public static readonly ColumnDefinition INTERNALKEY = new ColumnDefinition("InternalKey", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>Optional indicator</summary>
            public static readonly ColumnDefinition OPTIONAL = new ColumnDefinition("Optional", typeof(String));
            /// <summary>IsLogisticCarrier indicator</summary>
            public static readonly ColumnDefinition ISLOGISTICCARRIER = new ColumnDefinition("IsLogisticCarrier", typeof(String));
            /// <summary>Internal key for the transactional information or possible distribution record to be updated</summary>            
            public static readonly ColumnDefinition ITEMTRANSACTIONALINFOKEY = new ColumnDefinition("ItemTransactionalInfoKey", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>Quantity tolerance percentage</summary>
            public static readonly ColumnDefinition QTYTOLPERCENTAGE = new ColumnDefinition("QtyTolPercentage", ColumnTypes.DECIMAL_COLUMN_TYPES);
            /// <summary>IsPrepared flag</summary>
            public static readonly ColumnDefinition IS_PREPARED = new ColumnDefinition("IsPrepared", ColumnTypes.INT_COLUMN_TYPES);
            /// <summary>LineNum</summary>
            public static readonly ColumnDefinition LINENUM = new ColumnDefinition("LineNum", ColumnTypes.INT_COLUMN_TYPES);

            /// <summary>
            /// Static field initializers run in text order before the body of the static
            /// constructor. By the time ALL is built, all 27 definitions above already hold their
            /// objects. If ALL were built in an initializer placed above them, it would capture
            /// null entries. New columns can therefore be declared anywhere in the class, but they
            /// are checked only if they are also added to the list below.
            /// </summary>
            static Columns()
            {
                // The list holds 24 of the 27 definitions, and its order differs from the order of
                // the declarations. A received table must carry each listed name, from ItemCode
                // through Uom, including the Uom2 variants of used, waste and rest quantity.
                // Adding an entry here makes every later validation demand that column. Removing
                // one drops the check for it but leaves the field usable for reading rows.
                ALL = new ColumnDefinition[] {
                    ITEMCODE,
                    ITEMDESCRIPTION,
                    QUANTITY,
                    BASEQUANTITY,
                    BATCHNUMBER,
                    BATCHNUMBER2,
                    BESTBEFOREDATE,
                    LUID,
                    QUALITYSTATUSCODE,
                    LOCATIONCODE,
                    SSCC,
                    QUANTITYUSED,
                    QUANTITYWASTE,
                    QUANTITYREST,
                    QUANTITYUSED_UOM2,
                    QUANTITYWASTE_UOM2,
                    QUANTITYREST_UOM2,
                    INTERNALKEY,
                    OPTIONAL,
                    ISLOGISTICCARRIER,
                    ITEMTRANSACTIONALINFOKEY,
                    QUANTITY_UOM2,
                    UOM2,
                    UOM
                };
            }
        }
    }
}
