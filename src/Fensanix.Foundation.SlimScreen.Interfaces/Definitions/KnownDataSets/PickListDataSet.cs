/*
 * Describes the columns expected in the first table of a pick-list DataSet and offers two checks
 * against it. ValidateMatchesDataSet passes table index 0 and the thirteen-column ALL list to
 * DataSetValidator.CheckExpectedColumns. ValidateMatchesDataSetWithoutLocking passes
 * ALL_WITHOUT_LOCKING, which is the first eight columns of ALL. MoveToWarehouseName is declared
 * but belongs to neither list.
 */
using System;
using System.Data;
using Fensanix.Foundation.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    public static class PickListDataSet
    {
        public const int TABLE_INDEX_IN_DATASET = 0;
        public const string NAME = "PickList";

        public static void ValidateMatchesDataSet(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL);
        }
        /// <summary>
        /// Uses the shorter list, which leaves out LockedBy, PickListStatus, CustomDescr,
        /// ShippingID and MoveToWarehouseCode. Those columns are therefore not handed to the
        /// validator by this method.
        /// </summary>
        public static void ValidateMatchesDataSetWithoutLocking(DataSet dataSet)
        {
            DataSetValidator.CheckExpectedColumns(dataSet, TABLE_INDEX_IN_DATASET, Columns.ALL_WITHOUT_LOCKING);
        }

        public static class Columns
        {
            static Columns()
            {
                CUSTOMER_NAME = new ColumnDefinition("CustomerName", typeof(string));
                CUSTOMER_DELIVERY_ADDRESS = new ColumnDefinition("CustomerDeliveryAddress", typeof(string));
                CUSTOMER_CODE = new ColumnDefinition("CustomerCode", typeof(string));
                CUSTOM_DESCR = new ColumnDefinition("CustomDescr", typeof(string));
                DUE_DATE = new ColumnDefinition("DueDate", typeof(DateTime));
                // The document entry appears twice: as an integer column taking the
                // INT_COLUMN_TYPES set, and as the string column DocEntryAsString. Both are in
                // each list.
                DOC_ENTRY = new ColumnDefinition("DocEntry", ColumnTypes.INT_COLUMN_TYPES);
                DOC_ENTRY_AS_STRING = new ColumnDefinition("DocEntryAsString", typeof(string));
                DEST_STORLOC_CODE = new ColumnDefinition("DestStorLocCode", typeof(string));
                PICK_PACK_REMARKS = new ColumnDefinition("PickPackRemarks", typeof(string));
                LOCKED_BY = new ColumnDefinition("LockedBy", typeof(string));
                PICK_LIST_STATUS = new ColumnDefinition("PickListStatus", typeof(string));
                // ShippingID names the single type int, instead of the INT_COLUMN_TYPES set used
                // by DocEntry.
                SHIPPING_ID = new ColumnDefinition("ShippingID", typeof(int));
                MOVE_TO_WAREHOUSE_CODE = new ColumnDefinition("MoveToWarehouseCode", typeof(string));
                // MoveToWarehouseName appears in neither ALL nor ALL_WITHOUT_LOCKING, so neither
                // validate method passes it on.
                MOVE_TO_WAREHOUSE_NAME = new ColumnDefinition("MoveToWarehouseName", typeof(string));


                // Thirteen columns: the eight of ALL_WITHOUT_LOCKING in the same order, then
                // LockedBy, PickListStatus, CustomDescr, ShippingID and MoveToWarehouseCode.
                ALL = new ColumnDefinition[]
                {
                CUSTOMER_CODE, CUSTOMER_NAME, CUSTOMER_DELIVERY_ADDRESS, DUE_DATE, DOC_ENTRY, DEST_STORLOC_CODE, DOC_ENTRY_AS_STRING, PICK_PACK_REMARKS, LOCKED_BY, PICK_LIST_STATUS,
                CUSTOM_DESCR, SHIPPING_ID, MOVE_TO_WAREHOUSE_CODE
                };

                // Eight columns, identical in order to the start of ALL. Adding a column to ALL
                // does not add it here.
                ALL_WITHOUT_LOCKING = new ColumnDefinition[]
                {
                CUSTOMER_CODE, CUSTOMER_NAME, CUSTOMER_DELIVERY_ADDRESS, DUE_DATE, DOC_ENTRY, DEST_STORLOC_CODE, DOC_ENTRY_AS_STRING, PICK_PACK_REMARKS
                };
            }

            public static readonly ColumnDefinition[] ALL;
            public static readonly ColumnDefinition[] ALL_WITHOUT_LOCKING;
            public static readonly ColumnDefinition CUSTOMER_NAME;
            public static readonly ColumnDefinition CUSTOMER_DELIVERY_ADDRESS;
            public static readonly ColumnDefinition CUSTOMER_CODE;
            public static readonly ColumnDefinition CUSTOM_DESCR;
            public static readonly ColumnDefinition DUE_DATE;
            public static readonly ColumnDefinition DOC_ENTRY;
            public static readonly ColumnDefinition DOC_ENTRY_AS_STRING;
            public static readonly ColumnDefinition DEST_STORLOC_CODE;
            public static readonly ColumnDefinition PICK_PACK_REMARKS;
            public static readonly ColumnDefinition LOCKED_BY;
            public static readonly ColumnDefinition PICK_LIST_STATUS;
            public static readonly ColumnDefinition SHIPPING_ID;
            public static readonly ColumnDefinition MOVE_TO_WAREHOUSE_CODE;
            public static readonly ColumnDefinition MOVE_TO_WAREHOUSE_NAME;
        }
    }
}
