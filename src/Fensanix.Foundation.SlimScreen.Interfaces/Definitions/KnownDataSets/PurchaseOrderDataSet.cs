/*
 * Defines the eight columns that the first table of a purchase order dataset must have, building
 * them once in a static constructor. A single method passes table index 0 and that array to
 * DataSetValidator.CheckExpectedColumns. Every column defined here is listed in ALL, so none is
 * left outside the check.
 */
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>
    /// Expected layout of the purchase order list of the reception: the document (object type, id
    /// and number) and its supplier with the supplier's references.
    /// </summary>
    public static class PurchaseOrderDataSet
    {
        public const string NAME = "PurchaseOrder";
        public const int TABLE_INDEX_IN_DATASET = 0;

        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }

        public static class Columns
        {
            public static readonly ColumnDefinition DOC_OBJ_TYPE;
            public static readonly ColumnDefinition PO_ID;
            public static readonly ColumnDefinition PO_NUMBER;
            public static readonly ColumnDefinition PO_NUMBER_ASSTRING;
            public static readonly ColumnDefinition SUPPLIER_CODE;
            public static readonly ColumnDefinition SUPPLIER_NAME;
            public static readonly ColumnDefinition SUPPLIER_REFERENCE;
            public static readonly ColumnDefinition SUPPLIER_LINE_REF;
            public static readonly ColumnDefinition[] ALL;

            static Columns()
            {
                DOC_OBJ_TYPE = new ColumnDefinition("DocObjType", typeof(string));
                // DocEntry and DocNum both take the integer type list from ColumnTypes, while
                // DocNumAsString is declared as a string column.
                PO_ID = new ColumnDefinition("DocEntry", ColumnTypes.INT_COLUMN_TYPES);
                PO_NUMBER = new ColumnDefinition("DocNum", ColumnTypes.INT_COLUMN_TYPES);
                PO_NUMBER_ASSTRING = new ColumnDefinition("DocNumAsString", typeof(string));
                SUPPLIER_CODE = new ColumnDefinition("SupplierCode", typeof(string));
                SUPPLIER_NAME = new ColumnDefinition("SupplierName", typeof(string));
                SUPPLIER_REFERENCE = new ColumnDefinition("SupplierReference", typeof(string));
                SUPPLIER_LINE_REF = new ColumnDefinition("SupplierLineRef", typeof(string));
                // The array is built last because it reads the fields assigned above; built
                // earlier, it would hold null entries.
                ALL = new[] { DOC_OBJ_TYPE, PO_ID, PO_NUMBER, PO_NUMBER_ASSTRING, SUPPLIER_CODE, SUPPLIER_NAME, SUPPLIER_REFERENCE, SUPPLIER_LINE_REF };
            }
        }
    }
}
