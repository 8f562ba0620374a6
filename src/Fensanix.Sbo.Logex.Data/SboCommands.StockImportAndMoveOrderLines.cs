/*
 * Builds SQL command text as strings for the stock import, a unit-of-measure check, price lists,
 * payment groups, pick list delivery data and move order lines. Each method appends escaped table
 * and column names and formatted literal values into a StringBuilder or a DbQueryBuilder from the
 * DbTool, then returns the text without running it. Values are written into the text as literals
 * formatted with the database culture, not passed as parameters. The pick list insert takes a
 * different shape on HANA. The two move order queries return the same seventeen aliased columns in
 * the same order: one reads stored move order lines and the other builds lines from stock rows.
 */
namespace Fensanix.Sbo.Logex.Data
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Text;
    using Fensanix.Foundation.Data;
    using Fensanix.Foundation.Data.DbClient;
    using Fensanix.Foundation.Data.SqlClient;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    #endregion


    public static partial class SboCommands
    {
        /// <summary>
        /// Gets the query to get the inventory for the stock import, optionally filtered on quality status.
        /// </summary>
        public static string GetQueryGetInventoryForStockImport(string qualityStatusCode, CultureInfo cultureDatabase)
        {
            // Builds one SELECT over stock rows; the order of the appends below is the column
            // order of the result set, so moving a block moves that column.
            StringBuilder commandText = new StringBuilder();
            commandText.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(commandText, "TORDENIA_INVT", "ItemCode");
            commandText.Append(", ");
            SqlCommandHelper.AddTableColumnName(commandText, "TORDENIA_INVT", "QualityStatusCode");
            commandText.Append(", ");
            SqlCommandHelper.AddTableColumnName(commandText, "TORDENIA_INVT", "Quantity");
            commandText.Append(", ");
            SqlCommandHelper.AddTableColumnName(commandText, "TORDENIA_INVT", "StorLocCode");
            commandText.Append(", ");
            // SboWhsCode is reached through the join chain below: INVT.StorLocCode to OSEL.Code,
            // then OSEL.TordeniaWhsCode to OSWH.Code.
            SqlCommandHelper.AddTableColumnName(commandText, "TORDENIA_OSWH", "SboWhsCode");
            commandText.Append(", ");
            // From here on the columns go through GetSelectPartsColumnAndIsColumnNull instead of
            // AddTableColumnName, each passing the column name twice, once as source and once as
            // result name.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(commandText, "TORDENIA_INVT", "Uom", "Uom");
            commandText.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(commandText, "TORDENIA_INVT", "Uom2", "Uom2");
            commandText.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(commandText, "TORDENIA_INVT", "QuantityUom2", "QuantityUom2");
            commandText.Append(", ");

            // LogUnitIdentKey is read from the stock row itself and is also the key of the
            // TORDENIA_LUID join further down.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(commandText, "TORDENIA_INVT", "LogUnitIdentKey", "LogUnitIdentKey");
            commandText.Append(", ");

            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(commandText, "TORDENIA_INVT", "SSCC", "SSCC");
            commandText.Append(", ");
            // SupplierLogisticUnitID comes from TORDENIA_LUID through a LEFT JOIN, so stock
            // without a logistic unit row is still returned.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(commandText, "TORDENIA_LUID", "SupplierLogisticUnitID", "SupplierLogisticUnitID");

            commandText.Append(", ");
            // The batch columns come from TORDENIA_ITRI through a LEFT JOIN on
            // ItemTransactionalInfoKey, so stock without a transactional info row is kept and
            // these columns are empty for it.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(commandText, "TORDENIA_ITRI", "BatchNumber", "BatchNumber");
            commandText.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(commandText, "TORDENIA_ITRI", "InternalBatchNumber", "InternalBatchNumber");
            commandText.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(commandText, "TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");

            commandText.Append(" FROM ");
            commandText.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            commandText.Append(" LEFT JOIN ");
            commandText.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            commandText.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(commandText, "TORDENIA_ITRI", "InternalKey");
            commandText.Append(" = ");
            SqlCommandHelper.AddTableColumnName(commandText, "TORDENIA_INVT", "ItemTransactionalInfoKey");
            // These are INNER JOINs, so stock on a location without a matching TORDENIA_OSEL row, or
            // whose warehouse has no TORDENIA_OSWH row, is left out of the import.
            commandText.Append(" INNER JOIN ");
            commandText.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            commandText.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(commandText, "TORDENIA_INVT", "StorLocCode");
            commandText.Append(" = ");
            SqlCommandHelper.AddTableColumnName(commandText, "TORDENIA_OSEL", "Code");
            // The OSWH join condition refers to TORDENIA_OSEL, so it has to stay after the OSEL
            // join in the text.
            commandText.Append(" INNER JOIN ");
            commandText.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            commandText.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(commandText, "TORDENIA_OSEL", "TordeniaWhsCode");
            commandText.Append(" = ");
            SqlCommandHelper.AddTableColumnName(commandText, "TORDENIA_OSWH", "Code");
            commandText.Append(" LEFT JOIN ");
            commandText.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            commandText.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(commandText, "TORDENIA_LUID", "InternalKey");
            commandText.Append(" = ");
            SqlCommandHelper.AddTableColumnName(commandText, "TORDENIA_INVT", "LogUnitIdentKey");


            // Null and empty string both skip the filter and return stock of every quality status;
            // any other code adds a single WHERE equality on QualityStatusCode.
            if (!String.IsNullOrEmpty(qualityStatusCode))
            {
                commandText.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(commandText, "TORDENIA_INVT", "QualityStatusCode");
                commandText.Append(" = ");
                // The code is written into the text as a literal formatted with cultureDatabase,
                // not bound as a parameter.
                commandText.Append(SqlCommandHelper.FormatAndEscapeColumnValue(qualityStatusCode, cultureDatabase));
            }

            return commandText.ToString();
        }
        /// <summary>
        /// Gets the query get UOM for packaging type.
        /// </summary>
        /// <param name="packagingTypeCode">The packaging type code.</param>
        /// <param name="itemCode">The item code.</param>
        /// <param name="cultureDatabase">The culture database.</param>
        /// <param name="dbTool">The database tool.</param>
        public static string GetQueryGetUomForPackagingType(string packagingTypeCode, string itemCode, CultureInfo cultureDatabase, DbTool dbTool)
        {
            // The query returns the ItemCode only when that item's InvntryUom equals
            // packagingTypeCode, so whether a row comes back tells whether the packaging type is
            // the item's inventory unit; no match yields no rows.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode", "ItemCode");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The lock hint text comes from the builder and is appended right after the table
            // name, the same way as in the move order queries.
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(packagingTypeCode, cultureDatabase));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Get query get all price lists
        /// </summary>
        public static string GetQueryGetPriceList()
        {
            StringBuilder commandText = new StringBuilder();
            commandText.Append("SELECT ");
            // Every row of OPLN is returned as ListName and ListNum, with no filter and no
            // ordering.
            SqlCommandHelper.AddTableColumnNameWithAs(commandText, "OPLN", "ListName", "ListName");
            commandText.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(commandText, "OPLN", "ListNum", "ListNum");
            commandText.Append(" FROM ");
            commandText.Append(SqlCommandHelper.EscapeTableName("OPLN"));
            return commandText.ToString();
        }

        /// <summary>
        /// Gets the payment group code.
        /// </summary>
        /// <param name="groupName">Name of the group.</param>
        /// <param name="dbCulture">The database culture.</param>
        internal static string GetPaymentGroupCode(string groupName, CultureInfo dbCulture)
        {
            // 255 is only the starting capacity; the builder grows if the escaped names and the
            // value make the text longer.
            StringBuilder commandBuilder = new StringBuilder(255);
            commandBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OCTG", "GroupNum"));
            // The "\r\n" breaks only split the text over lines. The statement selects GroupNum for
            // each row whose PymntGroup equals groupName, so several rows come back if several
            // groups share that name.
            commandBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("OCTG"));
            commandBuilder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCTG", "PymntGroup"), SqlCommandHelper.FormatAndEscapeColumnValue(groupName, dbCulture));
            return commandBuilder.ToString();
        }

        /// <summary>
        /// Gets the delete command for pick list delivery data
        /// </summary>
        /// <param name="pickListDocEntry">The pick list document entry.</param>
        /// <param name="deliveryData">The delivery data.</param>
        /// <param name="cultureInfo">The database culture information.</param>
        internal static string DeletePickListDeliveryData(int pickListDocEntry, IDictionary<string, object> deliveryData, CultureInfo cultureInfo)
        {
            StringBuilder commandString = new StringBuilder();

            // Rows are always limited to the given pick list DocEntry; deliveryData can only
            // narrow which names within it are removed.
            commandString.AppendFormat("DELETE FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLDD"));

            commandString.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLDD", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, cultureInfo));

            // With null deliveryData no name filter is added, so every TORDENIA_PLDD row of that
            // pick list is deleted.
            if (deliveryData != null)
            {
                commandString.AppendFormat("\r\n AND {0} IN ( ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLDD", "Name"));

                string paramterSeparator = "";
                // Only the dictionary keys are used, matched against the Name column, and the
                // values are ignored. The separator starts empty so the first key has no leading
                // comma, and two keys give the two formatted values joined by ", ".
                foreach (var item in deliveryData)
                {
                    commandString.Append(paramterSeparator);
                    commandString.Append(SqlCommandHelper.FormatAndEscapeColumnValue(item.Key, cultureInfo));
                    paramterSeparator = ", ";
                }

                // The list is closed here, so the DELETE removes rows that match the DocEntry and
                // one of the listed names.
                commandString.Append(" )");
            }

            return commandString.ToString();
        }

        /// <summary>
        /// Creates a query for creating a new pick list delivery data record.
        /// </summary>
        /// <param name="deliveryData">The delivery data for creation.</param>
        /// <param name="cultureInfo">The database culture information.</param>
        /// <param name="dbTool">The database tool.</param>
        internal static string InsertPickListDeliveryData(BusinessObjects.TordeniaPickListDeliveryData deliveryData, CultureInfo cultureInfo, DbTool dbTool)
        {
            // isHana decides both the column list and the shape of the values part below.
            bool isHana = dbTool.DbServerType == DbServerType.HANA;

            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("INSERT INTO ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLDD"));
            queryBuilder.Append(" ( ");
            if (isHana)
            {
                // The column list names InternalKey only on HANA; on other servers the statement
                // gives no value for that column.
                queryBuilder.AppendFormat("{0}, ", SqlCommandHelper.EscapeColumnName("InternalKey"));
            }
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("Name"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("Value"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ConvertorCode"));
            if (!isHana)
            {
                queryBuilder.Append(" ) VALUES ( ");
            }
            else
            {
                queryBuilder.Append(" ) SELECT ");
                // On HANA the insert is written as INSERT ... SELECT so that the next value of the
                // TORDENIA_PLDD_S sequence can fill InternalKey. The column list above opens with
                // InternalKey only in that case, so the two HANA branches must change together.
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLDD_S") + ".NEXTVAL, ");
            }
            // The four values must follow the column order DocEntry, Name, Value, ConvertorCode,
            // because they are matched to the columns by position.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(deliveryData.DocEntry, cultureInfo));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(deliveryData.Name, cultureInfo));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(deliveryData.Value, cultureInfo));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(deliveryData.ConvertorCode, cultureInfo));
            if (!isHana)
            {
                queryBuilder.Append(" )");
            }
            else
            {
                // DUMMY is HANA's one-row system table, so the SELECT yields exactly one row and
                // exactly one record is inserted.
                queryBuilder.Append(" FROM DUMMY ");
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query get all Move Order lines.
        /// </summary>
        /// <param name="moveEntry">The Move Order Document Entry.</param>
        /// <param name="dbCultureInfo">The database culture information.</param>
        /// <param name="dbTool">The database tool.</param>
        internal static string GetQueryGetAllMoveOrderLines(int? moveEntry, CultureInfo dbCultureInfo, DbTool dbTool)
        {
            // The columns are built in the same order and under the same aliases as in
            // GetQueryGetAllMoveOrderLinesFromInventory, so a change to one column list needs the
            // matching change in the other.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT ");
            // LineNum is cast to NVARCHAR(11), and the inventory query casts its constant 0 to the
            // same type, so LineNum has one type in both result sets.
            queryBuilder.AppendFormat("CAST ({0} AS NVARCHAR (11)) AS {1} ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOLI", "LineNum"), SqlCommandHelper.EscapeTableName("LineNum"));
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_MOLI", "ItemCode", "ItemCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_MOLI", "Dscription", "Dscription");
            queryBuilder.Append(", ");
            // CodeBars comes from the item table through a LEFT JOIN, so a line whose item has no
            // row there is still returned, with an empty CodeBars.
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars", "CodeBars");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_MOLI", "OpenQty", "OpenQty");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_MOLI", "Quantity", "Quantity");
            queryBuilder.Append(", ");
            // Batch number and best-before date come from TORDENIA_ITRI through a LEFT JOIN on the
            // line's ItemTransactionalInfoKey, so they are empty where no matching row exists.
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_ITRI", "BatchNumber", "BatchNumber");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_MOLI", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_MOLI", "SrcStorLocCode", "SrcStorLocCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_MOLI", "SrcLogUnitIdentKey", "SrcLogUnitIdentKey");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_MOLI", "SrcMasterLogUnitIdentKey", "SrcMasterLogUnitIdentKey");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_MOLI", "DestStorLocCode", "DestStorLocCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_MOLI", "DestLogUnitIdentKey", "DestLogUnitIdentKey");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_MOLI", "QualityStatusCode", "QualityStatusCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_MOLI", "StockLevel", "StockLevel");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_MOLI", "Uom", "Uom");

            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MOLI"));
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MOLI", "ItemTransactionalInfoKey");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ITRI", "InternalKey");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MOLI", "ItemCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");

            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MOLI", "DocEntry");
            queryBuilder.Append(" = ");
            // A null moveEntry is written as 0, so the query still runs and then matches only
            // lines whose DocEntry is 0.
            if (moveEntry.HasValue)
            {
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveEntry.Value, dbCultureInfo));
            }
            else
            {
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(0, dbCultureInfo));
            }

            // The ORDER BY is qualified with TORDENIA_MOLI, so it sorts on the stored column and
            // not on the NVARCHAR alias selected above.
            queryBuilder.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MOLI", "LineNum");

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query get all move order lines from inventory.
        /// </summary>
        /// <param name="inventoryKeys">The inventory keys.</param>
        /// <param name="dbCultureInfo">The Database culture information.</param>
        /// <param name="dbTool">The database tool.</param>
        internal static string GetQueryGetAllMoveOrderLinesFromInventory(Collection<int> inventoryKeys, CultureInfo dbCultureInfo, DbTool dbTool)
        {
            // Builds move-order-shaped lines straight from stock rows: one row for each listed
            // inventory key that exists, with source fields taken from the stock and destination
            // fields set to null.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT ");
            // Every returned row carries LineNum 0 because TORDENIA_INVT has no line number; the
            // cast keeps the column type equal to the one in the move order query.
            queryBuilder.AppendFormat("CAST ( 0 AS NVARCHAR (11)) AS {0} ",
                SqlCommandHelper.EscapeTableName("LineNum")); 
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_INVT", "ItemCode", "ItemCode");
            queryBuilder.Append(", ");
            // ItemName is returned under the alias Dscription to match the column name used by the
            // move order query.
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "Dscription");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars", "CodeBars");
            queryBuilder.Append(", ");
            // Quantity is selected twice, as OpenQty and as Quantity, so each line starts with its
            // whole stock quantity open; a stock row of 12 gives OpenQty 12 and Quantity 12.
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_INVT", "Quantity", "OpenQty");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_INVT", "Quantity", "Quantity");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_ITRI", "BatchNumber", "BatchNumber");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_INVT", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey");
            queryBuilder.Append(", ");
            //STORE LOCATION
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_INVT", "StorLocCode", "SrcStorLocCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_INVT", "LogUnitIdentKey", "SrcLogUnitIdentKey");
            queryBuilder.Append(", ");
            // No master logistic unit is read from stock; the column is a null with the type int
            // passed here, so it matches SrcMasterLogUnitIdentKey in the move order query.
            SqlCommandHelper.AddNullColumnCastedWithName(queryBuilder, "SrcMasterLogUnitIdentKey", "int");
            queryBuilder.Append(", ");
            
            //DESTINATION STORE LOCATION 
            SqlCommandHelper.AddStringNullColumnWithName(queryBuilder, "DestStorLocCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddNullColumnCastedWithName(queryBuilder, "DestLogUnitIdentKey", "int");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_INVT", "QualityStatusCode", "QualityStatusCode");
            queryBuilder.Append(", ");
            // StockLevel is the fixed character 'D' on every row, written as a literal formatted
            // with dbCultureInfo.
            queryBuilder.AppendFormat(" {0} AS {1} ",
                SqlCommandHelper.FormatAndEscapeColumnValue('D', dbCultureInfo), SqlCommandHelper.EscapeColumnName("StockLevel"));
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_INVT", "Uom", "Uom");

            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            // This is an INNER JOIN, so stock for items without a row in TORDENIA_OITM_MANAGED_BY_TORDENIA
            // is left out. The move order query uses a LEFT JOIN here instead.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "ItemCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "ItemTransactionalInfoKey");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ITRI", "InternalKey");

            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "InternalKey");
            queryBuilder.Append(" IN ( ");
            // inventoryKeys must not be null, since foreach over a null collection throws
            // NullReferenceException. Keys are joined by a single comma without spaces, and a
            // duplicate key adds no extra row because IN matches each stock row once.
            string delimiter = "";
            foreach (int inventoryItemKey in inventoryKeys)
            {
                queryBuilder.Append(delimiter);
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(inventoryItemKey, dbCultureInfo));
                delimiter = ",";
            }
            queryBuilder.Append(" ) ");

            // Rows come back by ascending InternalKey, not in the order of inventoryKeys; keys
            // given as 7 then 3 return row 3 first.
            queryBuilder.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "InternalKey");
            return queryBuilder.ToString();
        }   
    }
}
