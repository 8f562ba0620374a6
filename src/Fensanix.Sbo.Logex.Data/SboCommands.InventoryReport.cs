/*
 * Builds the text of one SQL SELECT for an inventory report from a parameter object, using a query
 * builder from the DbTool so that server-specific pieces come from that builder, such as the
 * null-coalescing function name and the no-lock hint. The select list is written in a fixed column
 * order. A second builder collects the matching GROUP BY entries as it goes, so grouped columns
 * are added at the same point as their select columns. The grouping level decides, block by block,
 * whether a column holds real data or a named NULL, and whether quantities are summed. Joins, a
 * WHERE clause built from whichever filters are set, the GROUP BY and an optional ORDER BY follow,
 * and the finished string is returned without being executed.
 */
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// SBO commands class
    /// </summary>
    public static partial class SboCommands
    {
        #region SELECT methods

        /// <summary>
        /// Returns the complete query string. parameters.GroupBy sets the granularity: Detail
        /// yields raw quantities per inventory row, and every other value sums Quantity and
        /// QuantityUom2 over the grouped columns. sortFields is appended verbatim after ORDER BY
        /// when it is not null or empty, so it must already be valid SQL. With trimLongColumnsTo20
        /// the two aliases longer than 20 characters are cut, for example
        /// "ItemTransactionalInfoKey" to "ItemTransactionalInf" and "SupplierLogisticUnitID" to
        /// "SupplierLogisticUnit". Code that reads the result must expect the same names.
        /// </summary>
        internal static string GetQueryInventoryReport(InventoryReportParams parameters, string sortFields,
            DbTool dbTool, bool trimLongColumnsTo20)
        {
            // Table names are used both in FROM/JOIN and as qualifiers in column references.
            // TABLE_NAME_LMLU is only handed to GetLinkedMasterLUIDSubSelect and then used as a
            // qualifier; it is never escaped as a table in this method.
            const string TABLE_NAME_INVENTORY = "TORDENIA_INVT";
            const string TABLE_NAME_ITEM = "TORDENIA_OITM_MANAGED_BY_TORDENIA";
            const string TABLE_NAME_ITEM_REFERENCE_INFO = "TORDENIA_ITRI";
            const string TABLE_NAME_LUID = "TORDENIA_LUID";
            const string TABLE_NAME_LMLU = "TORDENIA_LMLU";
            const string TABLE_NAME_STORAGE_LOCATION = "TORDENIA_OSEL";
            const string TABLE_NAME_OPDN = "OPDN";

            const string COLUMN_NAME_DELIVERY_QUANTITY = "Quantity";
            const string COLUMN_NAME_DELIVERY_QUANTITY_UOM2 = "QuantityUom2";
            const string COLUMN_SUPPLIER_LOGISTIC_UNIT_ID = "SupplierLogisticUnitID";
            // COLUMN_NAME_LUID also serves as the alias of the joined TORDENIA_LUID table. So
            // LUID.SSCC, LUID.SupplierLogisticUnitID and LUID.IsFullPallet refer to that join, and
            // "MasterLUID" is a second alias of the same table.
            const string COLUMN_NAME_LUID = "LUID";
            const string COLUMN_NAME_SSCC = "SSCC";
            const string COLUMN_NAME_WAREHOUSE = "Warehouse";
            const string COLUMN_NAME_STORAGE_LOCATION = "StorLocCode";
            const string COLUMN_NAME_STORAGE_LOCATION_NAME = "StorLocName";

            const string COLUMN_NAME_BEST_BEFORE_DATE = "BestBeforeDate";
            const string COLUMN_NAME_ITEM_TRANSACTIONAL_INFO_KEY = "ItemTransactionalInfoKey";

            // The select/from text and the group-by list are built in parallel. The group-by list
            // starts with the item code without a leading comma, and every later entry is preceded
            // by ", ", so that first entry has to stay first.
            DbQueryBuilder queryStringBuilder = dbTool.GetQueryBuilder(false);
            StringBuilder groupByClauseBuilder = new StringBuilder();

            // In Detail mode no GROUP BY is written, so DISTINCT alone collapses identical rows.
            // In the grouped modes it is combined with GROUP BY.
            queryStringBuilder.Append("SELECT DISTINCT ");

            // ItemCode, CodeBars and ItemName are selected and grouped in every mode, so grouped
            // rows never mix items.
            SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_INVENTORY, "ItemCode",
                "ItemCode");
            SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_INVENTORY, "ItemCode");
            queryStringBuilder.Append(", ");

            SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_ITEM, "CodeBars", "CodeBars");
            groupByClauseBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_ITEM, "CodeBars");
            queryStringBuilder.Append(", ");

            SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_ITEM, "ItemName", "ItemName");
            groupByClauseBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_ITEM, "ItemName");
            queryStringBuilder.Append(", ");

            // Batch-level columns. Item, Warehouse and StorageLocation select named NULLs so the
            // result keeps the same column names. Any other GroupBy value, Batch and Detail among
            // them, selects the two batch numbers, the best-before date and the transactional info
            // key from ITRI/INVT and adds them to the grouping.
            switch (parameters.GroupBy)
            {
                case InventoryReportGroupByParameter.Item:
                case InventoryReportGroupByParameter.Warehouse:
                case InventoryReportGroupByParameter.StorageLocation:
                    SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, "BatchNumber1");
                    queryStringBuilder.Append(", ");
                    SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, "BatchNumber2");
                    queryStringBuilder.Append(", ");
                    SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, COLUMN_NAME_BEST_BEFORE_DATE);
                    queryStringBuilder.Append(", ");
                    // Even as a NULL placeholder the alias is trimmed the same way as in the data
                    // branch, so the column name does not depend on the grouping.
                    SqlCommandHelper.AddNullColumnWithName(queryStringBuilder,
                        trimLongColumnsTo20
                            ? COLUMN_NAME_ITEM_TRANSACTIONAL_INFO_KEY.Substring(0, 20)
                            : COLUMN_NAME_ITEM_TRANSACTIONAL_INFO_KEY);
                    break;

                default:
                    SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_ITEM_REFERENCE_INFO,
                        "BatchNumber", "BatchNumber1");
                    queryStringBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_ITEM_REFERENCE_INFO,
                        "InternalBatchNumber", "BatchNumber2");
                    queryStringBuilder.Append(", ");
                    // With AddIsColumnNull the best-before part comes from
                    // SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull and is appended as
                    // returned. The group-by entry added below still names only
                    // ITRI.BestBeforeDate.
                    if (parameters.AddIsColumnNull)
                    {
                        queryStringBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                            TABLE_NAME_ITEM_REFERENCE_INFO, COLUMN_NAME_BEST_BEFORE_DATE,
                            COLUMN_NAME_BEST_BEFORE_DATE));
                    }
                    else
                    {
                        SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_ITEM_REFERENCE_INFO,
                            "BestBeforeDate", COLUMN_NAME_BEST_BEFORE_DATE);
                    }

                    queryStringBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_INVENTORY,
                        "ItemTransactionalInfoKey",
                        trimLongColumnsTo20
                            ? COLUMN_NAME_ITEM_TRANSACTIONAL_INFO_KEY.Substring(0, 20)
                            : COLUMN_NAME_ITEM_TRANSACTIONAL_INFO_KEY);
                    // These four group-by entries match the four real columns just selected. The
                    // placeholder branch adds none, because it selects only constant NULLs.
                    groupByClauseBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_ITEM_REFERENCE_INFO,
                        "BatchNumber");
                    groupByClauseBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_ITEM_REFERENCE_INFO,
                        "InternalBatchNumber");
                    groupByClauseBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_ITEM_REFERENCE_INFO,
                        "BestBeforeDate");
                    groupByClauseBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_INVENTORY,
                        "ItemTransactionalInfoKey");
                    break;
            }

            // Each block ends without a trailing comma and these separator lines supply it. A new
            // block must follow the same pattern or the select list breaks.
            queryStringBuilder.Append(", ");

            // Logistic unit columns. Only GroupBy values outside Item, Warehouse, Batch and
            // StorageLocation, Detail among them, select INVT.LogUnitIdentKey as LUID and the SSCC
            // from the LUID-aliased join, and group on both. The listed modes get NULLs.
            switch (parameters.GroupBy)
            {
                case InventoryReportGroupByParameter.Item:
                case InventoryReportGroupByParameter.Warehouse:
                case InventoryReportGroupByParameter.Batch:
                case InventoryReportGroupByParameter.StorageLocation:
                    SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, COLUMN_NAME_LUID);
                    queryStringBuilder.Append(", ");
                    SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, COLUMN_NAME_SSCC);
                    break;

                default:
                    SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_INVENTORY, "LogUnitIdentKey",
                        COLUMN_NAME_LUID);
                    queryStringBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, COLUMN_NAME_LUID, COLUMN_NAME_SSCC,
                        COLUMN_NAME_SSCC);
                    groupByClauseBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_INVENTORY,
                        "LogUnitIdentKey");
                    groupByClauseBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, COLUMN_NAME_LUID, COLUMN_NAME_SSCC);
                    break;
            }

            queryStringBuilder.Append(", ");

            // The warehouse column is NULL only for Item grouping. Every other mode shows and
            // groups on the SBO warehouse code from TORDENIA_OSWH, which is reached through the
            // storage location join.
            if (parameters.GroupBy == InventoryReportGroupByParameter.Item)
            {
                SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, COLUMN_NAME_WAREHOUSE);
            }
            else
            {
                SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, "TORDENIA_OSWH",
                    "SboWhsCode", COLUMN_NAME_WAREHOUSE);
                groupByClauseBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, "TORDENIA_OSWH", "SboWhsCode");
            }

            queryStringBuilder.Append(", ");

            // The storage location code and name are real only for StorageLocation and the default
            // modes. Item, Warehouse and Batch get NULLs, so their sums span all storage
            // locations.
            switch (parameters.GroupBy)
            {
                case InventoryReportGroupByParameter.Item:
                case InventoryReportGroupByParameter.Warehouse:
                case InventoryReportGroupByParameter.Batch:
                    SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, COLUMN_NAME_STORAGE_LOCATION);
                    break;

                default:
                    SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_INVENTORY, "StorLocCode",
                        COLUMN_NAME_STORAGE_LOCATION);
                    groupByClauseBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_INVENTORY, "StorLocCode");
                    break;
            }

            queryStringBuilder.Append(", ");

            switch (parameters.GroupBy)
            {
                case InventoryReportGroupByParameter.Item:
                case InventoryReportGroupByParameter.Warehouse:
                case InventoryReportGroupByParameter.Batch:
                    SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, COLUMN_NAME_STORAGE_LOCATION_NAME);
                    break;

                default:
                    SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_STORAGE_LOCATION, "Name",
                        COLUMN_NAME_STORAGE_LOCATION_NAME);
                    groupByClauseBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_STORAGE_LOCATION, "Name");
                    break;
            }

            queryStringBuilder.Append(", ");

            // Quality status is always selected and grouped. Even Item grouping therefore splits
            // each item into one row per quality status.
            SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_INVENTORY, "QualityStatusCode",
                "QualityStatus");
            groupByClauseBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_INVENTORY, "QualityStatusCode");
            queryStringBuilder.Append(", ");

            // Detail returns the raw quantity of each inventory row. Every other mode sums it,
            // under the same escaped alias Quantity.
            if (parameters.GroupBy == InventoryReportGroupByParameter.Detail)
            {
                SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_INVENTORY,
                    COLUMN_NAME_DELIVERY_QUANTITY, COLUMN_NAME_DELIVERY_QUANTITY);
            }
            else
            {
                queryStringBuilder.Append(" SUM( ");
                SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_INVENTORY,
                    COLUMN_NAME_DELIVERY_QUANTITY);
                queryStringBuilder.Append(" ) AS ");
                queryStringBuilder.Append(SqlCommandHelper.EscapeColumnName(COLUMN_NAME_DELIVERY_QUANTITY));
            }

            queryStringBuilder.Append(", ");

            SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_ITEM, "InvntryUom", "InvntryUom");
            groupByClauseBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_ITEM, "InvntryUom");
            queryStringBuilder.Append(", ");

            // QuantityUom2 falls back to a computed value: IFNULL(INVT.QuantityUom2, INVT.Quantity
            // / NULLIF(item.U_TORDENIA_DQU2, 0.0)). For example, QuantityUom2 NULL, Quantity 120
            // and U_TORDENIA_DQU2 24 give 5. If U_TORDENIA_DQU2 is 0, NULLIF turns it into NULL,
            // so the division yields NULL instead of a divide-by-zero error. The builder's IFNULL
            // name is format argument 4.
            if (parameters.GroupBy == InventoryReportGroupByParameter.Detail)
            {
                queryStringBuilder.AppendFormat(" {4}( {0},  {1} / NULLIF( {2}, 0.0 )) AS {3}",
                    SqlCommandHelper.EscapeTableColumnName(TABLE_NAME_INVENTORY, COLUMN_NAME_DELIVERY_QUANTITY_UOM2),
                    SqlCommandHelper.EscapeTableColumnName(TABLE_NAME_INVENTORY, COLUMN_NAME_DELIVERY_QUANTITY),
                    SqlCommandHelper.EscapeTableColumnName(TABLE_NAME_ITEM, "U_TORDENIA_DQU2"),
                    SqlCommandHelper.EscapeColumnName(COLUMN_NAME_DELIVERY_QUANTITY_UOM2), queryStringBuilder.IFNULL);

                // This group-by entry is written out only when GroupBy is not Detail (see the
                // GROUP BY block near the end), so in Detail mode it does not reach the query.
                groupByClauseBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_INVENTORY,
                    COLUMN_NAME_DELIVERY_QUANTITY_UOM2);

                // With AddIsColumnNull, SboRecordsetHelper builds one more select part after
                // QuantityUom2 from the NULLIF expression on U_TORDENIA_DQU2 and the QuantityUom2
                // name. Only Detail mode gets it.
                if (parameters.AddIsColumnNull)
                {
                    queryStringBuilder.Append(", ");
                    queryStringBuilder.Append(SboRecordsetHelper.GetSelectPartIsResultNull(
                        string.Format(" NULLIF( {0}, 0.0 )",
                            SqlCommandHelper.EscapeTableColumnName(TABLE_NAME_ITEM, "U_TORDENIA_DQU2")),
                        COLUMN_NAME_DELIVERY_QUANTITY_UOM2));
                }
            }
            else
            {
                // Grouped form of the same fallback. The coalescing happens per row inside SUM, so
                // stored and computed second-unit quantities are added together. Rows where both
                // are NULL are skipped by SUM, and a group made only of such rows sums to NULL.
                // Here IFNULL is concatenated into the format string instead of passed as an
                // argument.
                queryStringBuilder.AppendFormat(
                    " SUM( " + queryStringBuilder.IFNULL + "( {0},  {1} / NULLIF( {2}, 0.0 )) ) AS {3}",
                    SqlCommandHelper.EscapeTableColumnName(TABLE_NAME_INVENTORY, COLUMN_NAME_DELIVERY_QUANTITY_UOM2),
                    SqlCommandHelper.EscapeTableColumnName(TABLE_NAME_INVENTORY, COLUMN_NAME_DELIVERY_QUANTITY),
                    SqlCommandHelper.EscapeTableColumnName(TABLE_NAME_ITEM, "U_TORDENIA_DQU2"),
                    SqlCommandHelper.EscapeColumnName(COLUMN_NAME_DELIVERY_QUANTITY_UOM2));
            }

            queryStringBuilder.Append(", ");

            SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_ITEM, "U_TORDENIA_UOM2", "Uom2");
            groupByClauseBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_ITEM, "U_TORDENIA_UOM2");
            queryStringBuilder.Append(", ");

            // InternalKey identifies a single inventory record, so it is real only in Detail mode;
            // grouped rows get a NULL under the same name. In this block the trailing separator is
            // written inside each branch.
            if (parameters.GroupBy == InventoryReportGroupByParameter.Detail)
            {
                SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_INVENTORY, "InternalKey",
                    "InternalKey");
                queryStringBuilder.Append(", ");
            }
            else
            {
                SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, "InternalKey");
                queryStringBuilder.Append(", ");
            }

            // The supplier logistic unit ID comes from the LUID-aliased join only in the default
            // modes, where it is also grouped. Its alias is trimmed to "SupplierLogisticUnit" in
            // both branches when trimLongColumnsTo20 is set.
            switch (parameters.GroupBy)
            {
                case InventoryReportGroupByParameter.Item:
                case InventoryReportGroupByParameter.Warehouse:
                case InventoryReportGroupByParameter.Batch:
                case InventoryReportGroupByParameter.StorageLocation:

                    SqlCommandHelper.AddNullColumnWithName(queryStringBuilder,
                        trimLongColumnsTo20
                            ? COLUMN_SUPPLIER_LOGISTIC_UNIT_ID.Substring(0, 20)
                            : COLUMN_SUPPLIER_LOGISTIC_UNIT_ID);
                    break;

                default:
                    SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, COLUMN_NAME_LUID,
                        COLUMN_SUPPLIER_LOGISTIC_UNIT_ID,
                        trimLongColumnsTo20
                            ? COLUMN_SUPPLIER_LOGISTIC_UNIT_ID.Substring(0, 20)
                            : COLUMN_SUPPLIER_LOGISTIC_UNIT_ID);
                    groupByClauseBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, COLUMN_NAME_LUID,
                        COLUMN_SUPPLIER_LOGISTIC_UNIT_ID);
                    break;
            }

            queryStringBuilder.Append(", ");

            // The ternary makes the test true only when IncludePurchaseDeliveryData is set and
            // GroupBy is Detail. With the flag off, Item is compared, and Item never equals
            // Detail. OPDN is joined only when the flag is set, so these columns are never
            // referenced without the join.
            if ((parameters.IncludePurchaseDeliveryData
                    ? parameters.GroupBy
                    : InventoryReportGroupByParameter.Item) ==
                InventoryReportGroupByParameter.Detail)
            {
                SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_OPDN, "DocEntry", "DocEntry");
            }
            else
            {
                SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, "DocEntry");
            }

            queryStringBuilder.Append(", ");

            // Same purchase-delivery test as for DocEntry. OPDN columns are never added to the
            // group-by list, and they are only selected in Detail mode, where no GROUP BY is
            // written.
            if ((parameters.IncludePurchaseDeliveryData
                    ? parameters.GroupBy
                    : InventoryReportGroupByParameter.Item) ==
                InventoryReportGroupByParameter.Detail)
            {
                SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_OPDN, "DocNum", "DocNum");
            }
            else
            {
                SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, "DocNum");
            }

            queryStringBuilder.Append(", ");

            if ((parameters.IncludePurchaseDeliveryData
                    ? parameters.GroupBy
                    : InventoryReportGroupByParameter.Item) ==
                InventoryReportGroupByParameter.Detail)
            {
                SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_OPDN, "DocDate", "DocDate");
            }
            else
            {
                SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, "DocDate");
            }

            queryStringBuilder.Append(", ");

            if ((parameters.IncludePurchaseDeliveryData
                    ? parameters.GroupBy
                    : InventoryReportGroupByParameter.Item) ==
                InventoryReportGroupByParameter.Detail)
            {
                SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_OPDN, "CardCode", "CardCode");
            }
            else
            {
                SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, "CardCode");
            }

            queryStringBuilder.Append(", ");

            // CardName is the last of the five OPDN columns gated by the same test. The supplier
            // filter further down also depends on the same flag.
            if ((parameters.IncludePurchaseDeliveryData
                    ? parameters.GroupBy
                    : InventoryReportGroupByParameter.Item) ==
                InventoryReportGroupByParameter.Detail)
            {
                SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_OPDN, "CardName", "CardName");
            }
            else
            {
                SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, "CardName");
            }

            queryStringBuilder.Append(", ");

            // TordeniaWarehouse follows the Warehouse rule: NULL for Item grouping, otherwise the
            // OSWH code is selected and grouped.
            if (parameters.GroupBy == InventoryReportGroupByParameter.Item)
            {
                SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, "TordeniaWarehouse");
            }
            else
            {
                SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, "TORDENIA_OSWH", "Code", "TordeniaWarehouse");
                groupByClauseBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, "TORDENIA_OSWH", "Code");
            }

            queryStringBuilder.Append(", ");

            // Master logistic unit columns come from two sources: the MasterLUID key from the LMLU
            // source and the SSCC from the second LUID-table join aliased MasterLUID. Both are
            // real and grouped only in the default modes.
            switch (parameters.GroupBy)
            {
                case InventoryReportGroupByParameter.Item:
                case InventoryReportGroupByParameter.Warehouse:
                case InventoryReportGroupByParameter.Batch:
                case InventoryReportGroupByParameter.StorageLocation:
                    SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, "MasterLUID");
                    queryStringBuilder.Append(", ");
                    SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, "MasterSSCC");
                    break;

                default:
                    SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, TABLE_NAME_LMLU, "MasterLUID",
                        "MasterLUID");
                    queryStringBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, "MasterLUID", COLUMN_NAME_SSCC,
                        "MasterSSCC");
                    groupByClauseBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, TABLE_NAME_LMLU, "MasterLUID");
                    groupByClauseBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(groupByClauseBuilder, "MasterLUID", COLUMN_NAME_SSCC);

                    break;
            }

            queryStringBuilder.Append(", ");

            // IsFullPallet is read from the LUID join only in Detail mode and is never grouped;
            // all other modes select NULL.
            if (parameters.GroupBy == InventoryReportGroupByParameter.Detail)
            {
                SqlCommandHelper.AddTableColumnNameWithAs(queryStringBuilder, COLUMN_NAME_LUID, "IsFullPallet",
                    "IsFullPallet");
            }
            else
            {
                SqlCommandHelper.AddNullColumnWithName(queryStringBuilder, "IsFullPallet");
            }

            // INVT drives the query. The item, storage location and OSWH warehouse joins are
            // INNER, so inventory rows without a matching item, storage location or warehouse row
            // are dropped in every mode. Only the item join gets the builder's WITH_NOLOCK text.
            queryStringBuilder.Append("\r\n FROM ");
            queryStringBuilder.Append(SqlCommandHelper.EscapeTableName(TABLE_NAME_INVENTORY));
            queryStringBuilder.Append("\r\n INNER JOIN ");
            queryStringBuilder.Append(SqlCommandHelper.EscapeTableName(TABLE_NAME_ITEM));
            queryStringBuilder.Append(queryStringBuilder.WITH_NOLOCK);
            queryStringBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_INVENTORY, "ItemCode");
            queryStringBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_ITEM, "ItemCode");
            queryStringBuilder.Append("\r\n INNER JOIN ");
            queryStringBuilder.Append(SqlCommandHelper.EscapeTableName(TABLE_NAME_STORAGE_LOCATION));
            queryStringBuilder.Append(" ON ");
            // COLUMN_NAME_STORAGE_LOCATION holds "StorLocCode", so this is INVT.StorLocCode
            // matched against the storage location's Code.
            SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_INVENTORY, COLUMN_NAME_STORAGE_LOCATION);
            queryStringBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_STORAGE_LOCATION, "Code");
            queryStringBuilder.Append("\r\n INNER JOIN ");
            queryStringBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            queryStringBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_STORAGE_LOCATION,
                "TordeniaWhsCode");
            queryStringBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryStringBuilder, "TORDENIA_OSWH", "Code");

            // When batch-attribute filters are given, ITRI is inner-joined, so only inventory with
            // reference info remains. Otherwise it is left-joined, and inventory without batch
            // data is kept with NULL batch columns. Both branches use the same ON condition.
            if (parameters.ListOfBatchAttributes != null && parameters.ListOfBatchAttributes.Count > 0)
            {
                queryStringBuilder.Append("\r\n INNER JOIN ");
                queryStringBuilder.Append(SqlCommandHelper.EscapeTableName(TABLE_NAME_ITEM_REFERENCE_INFO));
                queryStringBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_INVENTORY,
                    "ItemTransactionalInfoKey");
                queryStringBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_ITEM_REFERENCE_INFO, "InternalKey");
            }
            else
            {
                queryStringBuilder.Append("\r\n LEFT JOIN ");
                queryStringBuilder.Append(SqlCommandHelper.EscapeTableName(TABLE_NAME_ITEM_REFERENCE_INFO));
                queryStringBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_INVENTORY,
                    "ItemTransactionalInfoKey");
                queryStringBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_ITEM_REFERENCE_INFO,
                    "InternalKey");
            }

            // The LUID table is left-joined under the alias LUID on INVT.LogUnitIdentKey =
            // LUID.InternalKey, so inventory without a logistic unit stays in the result.
            queryStringBuilder.Append("\r\n LEFT JOIN ");
            queryStringBuilder.Append(SqlCommandHelper.EscapeTableNameWithAlias(TABLE_NAME_LUID, COLUMN_NAME_LUID));
            queryStringBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_INVENTORY, "LogUnitIdentKey");
            queryStringBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryStringBuilder, COLUMN_NAME_LUID, "InternalKey");

            // The join keyword and the alias TABLE_NAME_LMLU are handed to
            // GetLinkedMasterLUIDSubSelect, which appends to the same builder. The ON condition is
            // then written here, matching INVT.LogUnitIdentKey to TORDENIA_LMLU.LUID.
            GetLinkedMasterLUIDSubSelect("\r\n LEFT JOIN ", TABLE_NAME_LMLU, queryStringBuilder);

            queryStringBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_INVENTORY, "LogUnitIdentKey");
            queryStringBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_LMLU, "LUID");

            // A second join of the LUID table, aliased MasterLUID, turns the master key from LMLU
            // into the master unit's own row. It needs the LMLU join above to come first in the
            // FROM clause.
            queryStringBuilder.Append("\r\n LEFT JOIN ");
            queryStringBuilder.Append(SqlCommandHelper.EscapeTableNameWithAlias(TABLE_NAME_LUID, "MasterLUID"));
            queryStringBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryStringBuilder, "MasterLUID", "InternalKey");
            queryStringBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_LMLU, "MasterLUID");

            // The delivery note header OPDN is joined only with IncludePurchaseDeliveryData. On
            // HANA, its DocEntry is matched by a scalar subquery reading TMP_IntInt.Value where
            // Key equals INVT.LogUnitIdentKey. That subquery must return at most one row; if the
            // key is absent it yields NULL and the OPDN columns stay NULL. On other servers, the
            // dbo-scoped function TORDENIA_FN_GetFirstPurchaseDeliveryNoteDocEntry is called with
            // the same key.
            if (parameters.IncludePurchaseDeliveryData)
            {
                queryStringBuilder.Append("\r\n LEFT JOIN ");
                queryStringBuilder.Append(SqlCommandHelper.EscapeTableName(TABLE_NAME_OPDN));
                queryStringBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_OPDN, "DocEntry");
                queryStringBuilder.Append(" = ");
                if (dbTool.DbServerType == DbServerType.HANA)
                {
                    queryStringBuilder.Append("(");
                    queryStringBuilder.AppendFormat(
                        " SELECT {0} FROM {1} WHERE {2} = {3}",
                        SqlCommandHelper.EscapeTableColumnName("TMP_IntInt", "Value"),
                        SqlCommandHelper.EscapeTableName("TMP_IntInt"),
                        SqlCommandHelper.EscapeTableColumnName("TMP_IntInt", "Key"),
                        SqlCommandHelper.EscapeTableColumnName(TABLE_NAME_INVENTORY, "LogUnitIdentKey"));
                    queryStringBuilder.Append(")");
                }
                else
                {
                    queryStringBuilder.Append("dbo");
                    queryStringBuilder.Append(".");
                    queryStringBuilder.Append(
                        SqlCommandHelper.EscapeTableName("TORDENIA_FN_GetFirstPurchaseDeliveryNoteDocEntry"));
                    queryStringBuilder.Append("(");
                    SqlCommandHelper.AddTableColumnName(queryStringBuilder, TABLE_NAME_INVENTORY, "LogUnitIdentKey");
                    queryStringBuilder.Append(")");
                }
            }

            // ReSharper disable once TooWideLocalVariableScope
            int numberOfLimitingParameters = 0;

            // The WHERE text gets its own builder. numberOfLimitingParameters counts conditions
            // already written, and each later filter prefixes " AND " only when the count is above
            // zero. For example, with ItemCodeFrom and BarCode set, the item test moves the count
            // from 0 to 1, and the barcode test is then preceded by " AND ". New filters must keep
            // this check-then-increment pattern.
            DbQueryBuilder whereClauseBuilder = dbTool.GetQueryBuilder(false);

            // ItemCodeFrom alone gives an equality match; together with ItemCodeTo it becomes an
            // inclusive range. ItemCodeTo without ItemCodeFrom is ignored. As the first possible
            // condition it never needs " AND ".
            if (!string.IsNullOrEmpty(parameters.ItemCodeFrom))
            {
                if (!string.IsNullOrEmpty(parameters.ItemCodeTo))
                {
                    SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_INVENTORY, "ItemCode");
                    whereClauseBuilder.Append(" >= ");
                    whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.ItemCodeFrom));
                    whereClauseBuilder.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_INVENTORY, "ItemCode");
                    whereClauseBuilder.Append(" <= ");
                    whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.ItemCodeTo));
                    numberOfLimitingParameters++;
                }
                else
                {
                    SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_INVENTORY, "ItemCode");
                    whereClauseBuilder.Append(" = ");
                    whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.ItemCodeFrom));
                    numberOfLimitingParameters++;
                }
            }

            if (parameters.ItemGroups != null && parameters.ItemGroups.Count > 0)
            {
                // Here the counter is incremented before the test, so "> 1" means an earlier
                // condition exists. The effect matches the "> 0, then ++" form used elsewhere.
                // AsOwnType renders the list placed inside IN ( ).
                if (++numberOfLimitingParameters > 1)
                {
                    whereClauseBuilder.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_ITEM, "ItmsGrpCod");
                whereClauseBuilder.AppendFormat(" IN ( {0} )", whereClauseBuilder.AsOwnType(parameters.ItemGroups));
            }

            if (!string.IsNullOrEmpty(parameters.BarCode))
            {
                if (numberOfLimitingParameters > 0)
                {
                    whereClauseBuilder.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_ITEM, "CodeBars");
                whereClauseBuilder.Append(" = ");
                whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.BarCode));
                numberOfLimitingParameters++;
            }

            // Storage location, batch number and best-before date use the same From/To rule as
            // item code: From alone means equality, From plus To means an inclusive range, and To
            // alone is ignored.
            if (!string.IsNullOrEmpty(parameters.StorageLocationFrom))
            {
                if (!string.IsNullOrEmpty(parameters.StorageLocationTo))
                {

                    if (numberOfLimitingParameters > 0)
                    {
                        whereClauseBuilder.Append(" AND ");
                    }

                    SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_INVENTORY,
                        "StorLocCode");
                    whereClauseBuilder.Append(" >= ");
                    whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.StorageLocationFrom));
                    whereClauseBuilder.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_INVENTORY,
                        "StorLocCode");
                    whereClauseBuilder.Append(" <= ");
                    whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.StorageLocationTo));
                    numberOfLimitingParameters++;
                }
                else
                {

                    if (numberOfLimitingParameters > 0)
                    {
                        whereClauseBuilder.Append(" AND ");
                    }

                    SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_INVENTORY,
                        "StorLocCode");
                    whereClauseBuilder.Append(" = ");
                    whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.StorageLocationFrom));
                    numberOfLimitingParameters++;
                }
            }

            if (parameters.SboWarehouses != null && parameters.SboWarehouses.Count > 0)
            {
                // The warehouse filter uses the pre-increment form like the item groups and
                // compares OSWH.SboWhsCode, the same column shown as Warehouse.
                if (++numberOfLimitingParameters > 1)
                {
                    whereClauseBuilder.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(whereClauseBuilder, "TORDENIA_OSWH", "SboWhsCode");
                whereClauseBuilder.AppendFormat(" IN ( {0} )", whereClauseBuilder.AsOwnType(parameters.SboWarehouses));
            }

            // The batch filter compares ITRI.BatchNumber. Rows with no reference info carry NULL
            // there, so this test drops them even under the left join. It applies in every mode,
            // including those that show batch columns as NULL.
            if (!string.IsNullOrEmpty(parameters.BatchNumberFrom))
            {
                if (!string.IsNullOrEmpty(parameters.BatchNumberTo))
                {
                    if (numberOfLimitingParameters > 0)
                    {
                        whereClauseBuilder.Append(" AND ");
                    }

                    SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_ITEM_REFERENCE_INFO, "BatchNumber");
                    whereClauseBuilder.Append(" >= ");
                    whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.BatchNumberFrom));
                    whereClauseBuilder.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_ITEM_REFERENCE_INFO, "BatchNumber");
                    whereClauseBuilder.Append(" <= ");
                    whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.BatchNumberTo));
                    numberOfLimitingParameters++;
                }
                else
                {
                    if (numberOfLimitingParameters > 0)
                    {
                        whereClauseBuilder.Append(" AND ");
                    }

                    SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_ITEM_REFERENCE_INFO, "BatchNumber");
                    whereClauseBuilder.Append(" = ");
                    whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.BatchNumberFrom));
                    numberOfLimitingParameters++;
                }
            }


            // BestBeforeDateFrom and BestBeforeDateTo are nullable; their values go through
            // AsOwnType rather than AsString. A NULL ITRI.BestBeforeDate fails both the equality
            // and the range, so any date filter drops rows without reference info.
            if (parameters.BestBeforeDateFrom != null)
            {
                if (parameters.BestBeforeDateTo != null)
                {
                    if (numberOfLimitingParameters > 0)
                    {
                        whereClauseBuilder.Append(" AND ");
                    }

                    SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_ITEM_REFERENCE_INFO, "BestBeforeDate");
                    whereClauseBuilder.Append(" >= ");
                    whereClauseBuilder.Append(whereClauseBuilder.AsOwnType(parameters.BestBeforeDateFrom.Value));
                    whereClauseBuilder.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_ITEM_REFERENCE_INFO, "BestBeforeDate");
                    whereClauseBuilder.Append(" <= ");
                    whereClauseBuilder.Append(whereClauseBuilder.AsOwnType(parameters.BestBeforeDateTo.Value));
                    numberOfLimitingParameters++;
                }
                else
                {
                    if (numberOfLimitingParameters > 0)
                    {
                        whereClauseBuilder.Append(" AND ");
                    }

                    SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_ITEM_REFERENCE_INFO, "BestBeforeDate");
                    whereClauseBuilder.Append(" = ");
                    whereClauseBuilder.Append(whereClauseBuilder.AsOwnType(parameters.BestBeforeDateFrom.Value));
                    numberOfLimitingParameters++;
                }
            }

            // The SSCC filter reads the LUID-aliased join. It therefore matches the unit's own
            // SSCC, not the master unit's, which MasterSSCC handles further down.
            if (!string.IsNullOrEmpty(parameters.SSCC))
            {
                if (numberOfLimitingParameters > 0)
                {
                    whereClauseBuilder.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(whereClauseBuilder, COLUMN_NAME_LUID, COLUMN_NAME_SSCC);
                whereClauseBuilder.Append(" = ");
                whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.SSCC));
                numberOfLimitingParameters++;
            }

            if (!string.IsNullOrEmpty(parameters.LUID))
            {
                if (numberOfLimitingParameters > 0)
                {
                    whereClauseBuilder.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_INVENTORY, "LogUnitIdentKey");
                whereClauseBuilder.Append(" = ");
                whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.LUID));
                numberOfLimitingParameters++;
            }

            // The supplier pallet number is compared with LUID.SupplierLogisticUnitID, the column
            // selected under the possibly trimmed alias.
            if (!string.IsNullOrEmpty(parameters.SupplierPalletNumber))
            {
                if (numberOfLimitingParameters > 0)
                {
                    whereClauseBuilder.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(whereClauseBuilder, COLUMN_NAME_LUID, COLUMN_SUPPLIER_LOGISTIC_UNIT_ID);
                whereClauseBuilder.Append(" = ");
                whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.SupplierPalletNumber));
                numberOfLimitingParameters++;
            }

            // The supplier filter is written only with IncludePurchaseDeliveryData, because OPDN
            // is joined only then. Without the flag a Supplier value is ignored.
            if (!string.IsNullOrEmpty(parameters.Supplier) && parameters.IncludePurchaseDeliveryData)
            {
                if (numberOfLimitingParameters > 0)
                {
                    whereClauseBuilder.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_OPDN, "CardCode");
                whereClauseBuilder.Append(" = ");
                whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.Supplier));
                numberOfLimitingParameters++;
            }

            if (!string.IsNullOrEmpty(parameters.QualityStatus))
            {
                if (numberOfLimitingParameters > 0)
                {
                    whereClauseBuilder.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_INVENTORY, "QualityStatusCode");
                whereClauseBuilder.Append(" = ");
                whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.QualityStatus));
                numberOfLimitingParameters++;
            }

            if (!string.IsNullOrEmpty(parameters.ItemTransactionalInfoKey))
            {
                if (numberOfLimitingParameters > 0)
                {
                    whereClauseBuilder.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_INVENTORY, "ItemTransactionalInfoKey");
                whereClauseBuilder.Append(" = ");
                whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.ItemTransactionalInfoKey));
                numberOfLimitingParameters++;
            }

            // MasterSSCC is compared through the MasterLUID alias of the LUID table. MasterLUID
            // below compares the LMLU key instead.
            if (!string.IsNullOrEmpty(parameters.MasterSSCC))
            {
                if (numberOfLimitingParameters > 0)
                {
                    whereClauseBuilder.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(whereClauseBuilder, "MasterLUID", COLUMN_NAME_SSCC);
                whereClauseBuilder.Append(" = ");
                whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.MasterSSCC));
                numberOfLimitingParameters++;
            }

            if (!string.IsNullOrEmpty(parameters.MasterLUID))
            {
                if (numberOfLimitingParameters > 0)
                {
                    whereClauseBuilder.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(whereClauseBuilder, TABLE_NAME_LMLU, "MasterLUID");
                whereClauseBuilder.Append(" = ");
                whereClauseBuilder.Append(whereClauseBuilder.AsString(parameters.MasterLUID));
                numberOfLimitingParameters++;
            }

            // Batch attributes come last and the counter is not incremented afterwards, so any
            // filter added later has to go before this block or increment here. The conjunction is
            // passed as andPart, which is empty when no earlier condition exists. The attribute
            // conditions are tied to ITRI.InternalKey.
            if (parameters.ListOfBatchAttributes != null && parameters.ListOfBatchAttributes.Count > 0)
            {
                string andPart = "";

                if (numberOfLimitingParameters > 0)
                {
                    andPart = " AND ";
                }

                AddBatchAttributesWhereClause(whereClauseBuilder, andPart,
                    SqlCommandHelper.EscapeTableColumnName(TABLE_NAME_ITEM_REFERENCE_INFO, "InternalKey"),
                    parameters.ListOfBatchAttributes);
            }

            // WHERE is written only when some filter produced text; with no filters every joined
            // inventory row is returned. The method returns a plain string with no parameter set,
            // so the where text goes through ReplacePreparedStatementParametersToValues before it
            // is appended.
            if (whereClauseBuilder.Length > 0)
            {
                queryStringBuilder.Append("\r\n WHERE ");
                queryStringBuilder.Append(SboRecordsetHelper.ReplacePreparedStatementParametersToValues(whereClauseBuilder));
            }

            // GROUP BY is left out in Detail mode, which selects raw quantities. Every other mode
            // writes the collected list, which names the real columns selected by the branches
            // above.
            if (parameters.GroupBy != InventoryReportGroupByParameter.Detail)
            {
                queryStringBuilder.Append("\r\n GROUP BY ");
                queryStringBuilder.Append(groupByClauseBuilder);
            }

            // The sort text is appended unchanged and must refer to names valid in this query,
            // taking the trimmed aliases into account when trimLongColumnsTo20 is set.
            if (!string.IsNullOrEmpty(sortFields))
            {
                queryStringBuilder.Append("\r\n ORDER BY ");
                queryStringBuilder.Append(sortFields);
            }

            return queryStringBuilder.ToString();
        }

        #endregion SELECT methods.
    }
}
