/*
 * Builds SQL text for quality-status transitions, settings lookups, warehouse mapping, stock rows
 * by key, expiry terms, production receipts and replenish orders. Every method is static and keeps
 * no state: it renders one statement from its arguments, and every one returns a string except the
 * void replenish query, which returns its builder. Methods that take a CultureInfo write into a
 * plain StringBuilder. Methods that take a DbTool use its DbQueryBuilder, which supplies the
 * IFNULL and WITH_NOLOCK text. Values are written into the text as literals through
 * FormatAndEscapeColumnValue or the builder's own helpers, and the file-local Params classes at
 * the end hold the table and column names the queries share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data {
    public static partial class SboCommands {

        #region Quality Status Transition command

        /// <summary>
        /// Lists the quality statuses reachable from qualityStatusCode, with their names and
        /// whether a reason must be asked for.
        /// </summary>
        internal static string GetQueryGetQualityStatusTransitions(string qualityStatusCode, int? userSign, CultureInfo cultureDatabase) {
            // A plain StringBuilder is used here, so the culture passed in is the only thing that
            // formats the literal values, and no lock hint is added to any table.
            StringBuilder sbGetQualityStatusTransitions = new StringBuilder();

            sbGetQualityStatusTransitions.Append("SELECT ");

            // Each transition's target status code comes back under the alias Code, and the Name
            // column beside it is read from the quality status table joined below.
            SqlCommandHelper.AddTableColumnNameWithAs(sbGetQualityStatusTransitions, QualityStatusTransitionParams.TableName, QualityStatusTransitionParams.ColumnGoToQualityStatusCode, "Code");
            sbGetQualityStatusTransitions.Append(", ");

            SqlCommandHelper.AddTableColumnNameWithAs(sbGetQualityStatusTransitions, QualityStatusParams.TableName, "Name", "Name");
            sbGetQualityStatusTransitions.Append(", ");
            
            // The ask-for-reason flag keeps its own column name as its alias, so callers read it
            // by the same constant that names the column.
            SqlCommandHelper.AddTableColumnNameWithAs(sbGetQualityStatusTransitions, QualityStatusTransitionParams.TableName, QualityStatusTransitionParams.ColumnAskForReason, QualityStatusTransitionParams.ColumnAskForReason);

            sbGetQualityStatusTransitions.Append(" FROM ");
            sbGetQualityStatusTransitions.Append(SqlCommandHelper.EscapeTableName(QualityStatusTransitionParams.TableName));
            // Inner join: a transition whose target code has no row in the quality status table is
            // dropped, so every returned Code also has a Name.
            sbGetQualityStatusTransitions.Append(" INNER JOIN ");
            sbGetQualityStatusTransitions.Append(SqlCommandHelper.EscapeTableName(QualityStatusParams.TableName));
            sbGetQualityStatusTransitions.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbGetQualityStatusTransitions, QualityStatusParams.TableName, QualityStatusParams.ColumnCode);
            sbGetQualityStatusTransitions.Append(" = ");
            // The join text ends without a line break, and the optional user join below begins
            // with its own line break and spacing.
            SqlCommandHelper.AddTableColumnName(sbGetQualityStatusTransitions, QualityStatusTransitionParams.TableName, QualityStatusTransitionParams.ColumnGoToQualityStatusCode);

            // A null userSign skips the user join entirely and returns every transition from this
            // status regardless of user group.
            if (userSign != null)
            {
                // The user-group match accepts a null group on the transition, so a transition
                // without a group is offered to every user.
                sbGetQualityStatusTransitions.AppendFormat("\r\n INNER JOIN {0} ON ({1} = {2} OR {2} IS NULL) ",
                    SqlCommandHelper.EscapeColumnName("OUSR"),
                    SqlCommandHelper.EscapeTableColumnName("OUSR", "U_TORDENIA_USGR"),
                    SqlCommandHelper.EscapeTableColumnName(QualityStatusTransitionParams.TableName, QualityStatusTransitionParams.ColumnUserGroup));

                // This condition sits in the ON clause, so the join keeps only the one user row
                // with this internal key; with no such user, no transitions are returned.
                sbGetQualityStatusTransitions.AppendFormat("\r\n AND {0} = {1} ",
                    SqlCommandHelper.EscapeTableColumnName("OUSR", "INTERNAL_K"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(userSign.Value, cultureDatabase));
            }

            // The parent code column is left unqualified, so it must stay unique across the joined
            // tables, including OUSR when userSign is given.
            sbGetQualityStatusTransitions.Append(" WHERE ");
            // Only transitions that start from the current status are kept. For example, with
            // status A and transitions A to B and A to C, two rows come back before any user-group
            // filtering.
            sbGetQualityStatusTransitions.Append(SqlCommandHelper.EscapeColumnName(QualityStatusTransitionParams.ColumnParentCode));
            sbGetQualityStatusTransitions.Append(" = ");
            sbGetQualityStatusTransitions.Append(SqlCommandHelper.FormatAndEscapeColumnValue(qualityStatusCode, cultureDatabase));

            return sbGetQualityStatusTransitions.ToString();
        }

		#endregion

        #region System Control Object commands

        /// <summary>
        /// Reads the report path from the settings table; every row of that table is returned.
        /// </summary>
        internal static string GetQueryGetReportPath() {
            // The three settings readers here select one column from the same settings table with
            // no WHERE clause, so the caller gets one row per row in that table and must pick
            // which one to use.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, SystemControlObjectParams.TableName, SystemControlObjectParams.ColumnReportPath);
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(SystemControlObjectParams.TableName));

            return query.ToString();
        }

        /// <summary>
        /// This has the same shape as the report path query but reads the connection name column.
        /// </summary>
        internal static string GetQueryGetCrystalReportConnectionName()
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, SystemControlObjectParams.TableName, SystemControlObjectParams.ColumnCrystalReportConnectionName);
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(SystemControlObjectParams.TableName));

            return query.ToString();
        }

        /// <summary>
        /// This has the same shape again but reads the second report path column.
        /// </summary>
        internal static string GetQueryGetCoresuiteReportPath()
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, SystemControlObjectParams.TableName, SystemControlObjectParams.ColumnCoresuiteReportPath);
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(SystemControlObjectParams.TableName));

            return query.ToString();
        }

        #endregion

        #region WarehouseMapping commands

        /// <summary>
        /// Returns the warehouse mapped to the given code; an unknown code returns no rows.
        /// </summary>
        internal static string GetQueryGetWarehouseForOseCode(string oseCode, CultureInfo cultureDatabase) {
            // This is the same OSEL table that the bulk-location query joins to reach a warehouse;
            // here one code is looked up directly.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWhsCode");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            query.Append(" WHERE ");
            // Code is left unqualified, which resolves because only one table is in the FROM
            // clause.
            query.Append(SqlCommandHelper.EscapeColumnName("Code"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(oseCode, cultureDatabase));
            return query.ToString();
        }

        #endregion

        #region ItemTransactionalInfo commands

        /// <summary>
        /// Reads stock rows by internal key together with batch, best-before date, item name, units
        /// and master logistic unit.
        /// </summary>
        public static string GetQueryGetInventoryForKey(IList<int> inventoryKeyList, DbTool dbTool) {
			// The DbQueryBuilder from the DbTool supplies the IFNULL and WITH_NOLOCK text used
			// below, so the rendered SQL follows that tool's dialect.
			DbQueryBuilder query = dbTool.GetQueryBuilder(false);
			query.Append("SELECT ");
			// Every value column except the final InternalKey goes through
			// GetSelectPartsColumnAndIsColumnNull with its own name as the alias, so callers read
			// the results by the bare column names.
			query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(ItemTransactionalInfoParams.TableName, ItemTransactionalInfoParams.ColumnBatchNumber,
				ItemTransactionalInfoParams.ColumnBatchNumber));
			query.Append(", ");
			query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(ItemTransactionalInfoParams.TableName, ItemTransactionalInfoParams.ColumnBestBeforeDate,
				ItemTransactionalInfoParams.ColumnBestBeforeDate));
			query.Append(", ");
			query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(InventoryParams.TableName, InventoryParams.ColumnItemCode, InventoryParams.ColumnItemCode));
			query.Append(", ");
			query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(InventoryParams.TableName, InventoryParams.ColumnItemTransactionalInfoKey,
				InventoryParams.ColumnItemTransactionalInfoKey));
			query.Append(", ");
			query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(InventoryParams.TableName, InventoryParams.ColumnLogUnitIdentKey,
				InventoryParams.ColumnLogUnitIdentKey));
			query.Append(", ");
			query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(InventoryParams.TableName, InventoryParams.ColumnQualityStatusCode,
				InventoryParams.ColumnQualityStatusCode));
			query.Append(", ");
			query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(InventoryParams.TableName, InventoryParams.ColumnQuantity, InventoryParams.ColumnQuantity));
			query.Append(", ");
			query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(InventoryParams.TableName, InventoryParams.ColumnStorLocCode,
				InventoryParams.ColumnStorLocCode));
			query.Append(", ");
			// The item name comes from the item view, which is inner-joined below, so a stock row
			// whose item is missing from that view is not returned even when its key is in the
			// list.
			query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(ItemParams.ViewOITMManagedByAppForTableNameOnly, ItemParams.ColumnItemName,
				ItemParams.ColumnItemName));
			// Falls back to the item's inventory unit code when no unit-of-measure row joins, for
			// example when the item's entry is -1.
			query.AppendFormat(", " + query.IFNULL + "({0}, {1}) AS {2} ",
				SqlCommandHelper.EscapeTableColumnName(UnitOfMesureParams.ViewOUOMColumnNamesOnly.OUOMAsName, UnitOfMesureParams.ColumnUomCode),
				SqlCommandHelper.EscapeTableColumnName(ItemParams.ViewOITMManagedByAppForTableNameOnly, ItemParams.ColumnInvntryUom),
				SqlCommandHelper.EscapeColumnName(ItemParams.ColumnInvntryUom));
			query.Append(", ");
			query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LMLU",
				LogUnitIdentParams.ColumnMasterLUID, LogUnitIdentParams.ColumnMasterLUID));
            query.Append(", ");
            // The second quantity from the stock row and the item's U_TORDENIA_UOM2 column are
            // returned next to each other.
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(InventoryParams.TableName, InventoryParams.ColumnQuantityUom2, InventoryParams.ColumnQuantityUom2));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(ItemParams.ViewOITMManagedByAppForTableNameOnly, "U_TORDENIA_UOM2", "U_TORDENIA_UOM2"));
            query.Append(", ");
            // InternalKey is added as a plain qualified column without the helper used above, and
            // it is also the column the WHERE clause filters on.
            SqlCommandHelper.AddTableColumnName(query, InventoryParams.TableName, InventoryParams.ColumnInternalKey);
            query.Append("\r\n FROM ");
			query.Append(SqlCommandHelper.EscapeTableName(InventoryParams.TableName));
			query.Append("\r\n INNER JOIN ");
			// The item view is read with a no-lock hint, as in the other builder-based queries
			// here, so uncommitted item changes can show up.
			query.Append(SqlCommandHelper.EscapeTableName(ItemParams.ViewOITMManagedByAppForTableNameOnly));
			query.Append(query.WITH_NOLOCK);
			query.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(query, InventoryParams.TableName, InventoryParams.ColumnItemCode);
			query.Append(" = ");
			SqlCommandHelper.AddTableColumnName(query, ItemParams.ViewOITMManagedByAppForTableNameOnly, ItemParams.ColumnItemCode);
			// Left join so stock rows without batch information are still returned, with those
			// columns null.
			query.Append("\r\n LEFT JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName(ItemTransactionalInfoParams.TableName));
			query.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(query, InventoryParams.TableName, InventoryParams.ColumnItemTransactionalInfoKey);
			query.Append(" = ");
			SqlCommandHelper.AddTableColumnName(query, ItemTransactionalInfoParams.TableName, ItemTransactionalInfoParams.ColumnInternalKey);

			// Links each logistic unit to its master logistic unit; a left join keeps stock rows
			// without a logistic unit or master.
			GetLinkedMasterLUIDSubSelect("\r\n LEFT JOIN ", "TORDENIA_LMLU", query);
			// This ON clause completes the join text that GetLinkedMasterLUIDSubSelect writes, so
			// the two must stay together and in this order, and the TORDENIA_LMLU alias must match
			// the one used in the SELECT list.
			query.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(query, InventoryParams.TableName, InventoryParams.ColumnLogUnitIdentKey);
			query.Append(" = ");
			SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LMLU", LogUnitIdentParams.ColumnLUID);

			query.Append("\r\n LEFT JOIN ");
			// Unit-of-measure rows are matched through the item's inventory unit entry and not
			// through anything on the stock row.
			query.Append(SqlCommandHelper.EscapeTableName(UnitOfMesureParams.ViewOUOMColumnNamesOnly.OUOMAsName));
			query.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(query, UnitOfMesureParams.ViewOUOMColumnNamesOnly.OUOMAsName, UnitOfMesureParams.ColumnUomEntry);
			query.Append(" = ");
			SqlCommandHelper.AddTableColumnName(query, ItemParams.ViewOITMManagedByAppForTableNameOnly, ItemParams.ColumnIUoMEntry);
			query.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(query, UnitOfMesureParams.ViewOUOMColumnNamesOnly.OUOMAsName, UnitOfMesureParams.ColumnUomEntry);
			// Entry -1 is excluded so it never joins to a unit row, leaving the IFNULL above to
			// supply the item's own unit code.
			query.Append(" <> -1 ");
			query.Append("\r\n WHERE ");
			// Rows are chosen only by stock internal key, and with no ORDER BY their order is left
			// to the database.
			SqlCommandHelper.AddTableColumnName(query, InventoryParams.TableName, InventoryParams.ColumnInternalKey);
			// An empty key list yields "IN (  )", which is not valid SQL, so callers must pass at
			// least one key.
			query.Append(" IN ( ", inventoryKeyList, " ) ");

			return query.ToString();
		}

		#endregion

		#region ExpiryTerms command

		/// <summary>
		/// Reads the expiry terms linked to the item through its U_TORDENIA_EXDP field.
		/// </summary>
		internal static string GetQueryGetExpiryDefinitionForProduction(string itemCode, DbTool dbTool) {
			// This is builder-based, so IFNULL below renders in the dialect of the connected
			// database.
			DbQueryBuilder query = dbTool.GetQueryBuilder(false);
			query.Append("SELECT ");
			// Missing day, month and year parts read as 0 and end-of-month as 'N', so callers
			// always get numbers, for example 0 days, 6 months, 0 years.
			query.Append(query.IFNULL).Append("(");
			SqlCommandHelper.AddTableColumnName(query, ExpiryTermsParams.TableName, ExpiryTermsParams.ColumnDays);
			query.Append(",0) AS ");
			query.Append(SqlCommandHelper.EscapeColumnName(ExpiryTermsParams.ColumnDays));
			query.Append(", ");
			query.Append(query.IFNULL).Append("(");
			SqlCommandHelper.AddTableColumnName(query, ExpiryTermsParams.TableName, ExpiryTermsParams.ColumnMonths);
			query.Append(",0) AS ");
			query.Append(SqlCommandHelper.EscapeColumnName(ExpiryTermsParams.ColumnMonths));
			query.Append(", ");
			query.Append(query.IFNULL).Append("(");
			SqlCommandHelper.AddTableColumnName(query, ExpiryTermsParams.TableName, ExpiryTermsParams.ColumnYears);
			query.Append(",0) AS ");
			query.Append(SqlCommandHelper.EscapeColumnName(ExpiryTermsParams.ColumnYears));
			query.Append(", ");
			query.Append(query.IFNULL).Append("(");
			SqlCommandHelper.AddTableColumnName(query, ExpiryTermsParams.TableName, ExpiryTermsParams.ColumnEndOfMonth);
			query.Append(",'N') AS ");
			query.Append(SqlCommandHelper.EscapeColumnName(ExpiryTermsParams.ColumnEndOfMonth));

			query.Append(" FROM ");
			query.Append(SqlCommandHelper.EscapeTableName(ExpiryTermsParams.TableName));
			// Inner join, so an item with no expiry term linked returns no row at all rather than
			// a row of defaults.
			query.Append(" INNER JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName(ItemParams.ViewOITMManagedByAppForTableNameOnly));
			query.Append(query.WITH_NOLOCK);
			query.Append(" ON ");
			// The link runs from the item's U_TORDENIA_EXDP value to the expiry term Code, so if
			// several terms share a code, one row per term comes back.
			SqlCommandHelper.AddTableColumnName(query, ItemParams.ViewOITMManagedByAppForTableNameOnly, "U_TORDENIA_EXDP");
			query.Append(" = ");
			SqlCommandHelper.AddTableColumnName(query, ExpiryTermsParams.TableName, ExpiryTermsParams.ColumnCode);

			query.Append(" WHERE ");
			// Item code is left unqualified and must resolve to the item view, as the expiry table
			// must not carry a column of the same name.
			query.Append(SqlCommandHelper.EscapeColumnName(ItemParams.ColumnItemCode));
			// The item code is written with the builder's AsString instead of
			// FormatAndEscapeColumnValue, which the other methods use.
			query.Append(" = ", query.AsString(itemCode));

			return query.ToString();
		}

		#endregion

		#region Production Receipt command

		/// <summary>
		/// Lists the batch and best-before data of goods-receipt lines based on the given
		/// production order.
		/// </summary>
		internal static string GetQueryGetProductionReceiptsForProductionOrder(int productionOrderDocEntry,
			CultureInfo cultureDatabase) {
			// A plain StringBuilder is used, and the integer entry and object type texts are
			// formatted with the culture passed in.
			StringBuilder sbGetProductionReceiptsForProductionOrder = new StringBuilder();
			sbGetProductionReceiptsForProductionOrder.Append("SELECT ");
			// BestBeforeDate is written here as a literal alias, and it equals
			// ColumnBestBeforeDate, so callers see the same column names as in the stock query.
			sbGetProductionReceiptsForProductionOrder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(ItemTransactionalInfoParams.TableName,
				ItemTransactionalInfoParams.ColumnBestBeforeDate, "BestBeforeDate"));
			sbGetProductionReceiptsForProductionOrder.Append(", ");
			sbGetProductionReceiptsForProductionOrder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(ItemTransactionalInfoParams.TableName,
				ItemTransactionalInfoParams.ColumnBatchNumber, ItemTransactionalInfoParams.ColumnBatchNumber));
			sbGetProductionReceiptsForProductionOrder.Append(", ");
			sbGetProductionReceiptsForProductionOrder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(ItemTransactionalInfoParams.TableName,
				ItemTransactionalInfoParams.ColumnInternalBatchNumber, ItemTransactionalInfoParams.ColumnInternalBatchNumber));
			sbGetProductionReceiptsForProductionOrder.Append(" FROM ");
			// The query starts from inventory document rows and inner-joins both their batch info
			// and the goods-receipt line, so a receipt line without a batch row is not listed.
			sbGetProductionReceiptsForProductionOrder.Append(SqlCommandHelper.EscapeTableName(InventoryDocumentParams.TableName));
			sbGetProductionReceiptsForProductionOrder.Append(" INNER JOIN ");
			sbGetProductionReceiptsForProductionOrder.Append(SqlCommandHelper.EscapeTableName(ItemTransactionalInfoParams.TableName));
			sbGetProductionReceiptsForProductionOrder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(sbGetProductionReceiptsForProductionOrder, ItemTransactionalInfoParams.TableName, ItemTransactionalInfoParams.ColumnInternalKey);
			sbGetProductionReceiptsForProductionOrder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sbGetProductionReceiptsForProductionOrder, InventoryDocumentParams.TableName, InventoryDocumentParams.ColumnItemTransactionalInfoKey);
			sbGetProductionReceiptsForProductionOrder.Append(" INNER JOIN ");
			// Receipt lines are matched on document entry and line number together; entry alone
			// would pair every movement with every line of the document.
			sbGetProductionReceiptsForProductionOrder.Append(SqlCommandHelper.EscapeTableName("IGN1"));
			sbGetProductionReceiptsForProductionOrder.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(sbGetProductionReceiptsForProductionOrder, "IGN1", "DocEntry");
			sbGetProductionReceiptsForProductionOrder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sbGetProductionReceiptsForProductionOrder, InventoryDocumentParams.TableName, InventoryDocumentParams.ColumnDocEntry);
			sbGetProductionReceiptsForProductionOrder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(sbGetProductionReceiptsForProductionOrder, "IGN1", "LineNum");
			sbGetProductionReceiptsForProductionOrder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(sbGetProductionReceiptsForProductionOrder, InventoryDocumentParams.TableName, InventoryDocumentParams.ColumnDocLineNum);
			// Matching the transaction type to goods receipt keeps lines of other document types
			// that share the same entry and line number out of the join.
			sbGetProductionReceiptsForProductionOrder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(sbGetProductionReceiptsForProductionOrder, InventoryDocumentParams.TableName, InventoryDocumentParams.ColumnTransType);
			sbGetProductionReceiptsForProductionOrder.Append(" = ");
			// The goods-receipt object type is converted to its integer text, so the comparison
			// against TransType uses a string literal.
			string strBoObjectTypesfiOpenPwhGRPO = ((int)BoObjectTypes.oInventoryGenEntry).ToString();
			sbGetProductionReceiptsForProductionOrder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(strBoObjectTypesfiOpenPwhGRPO, cultureDatabase));
			sbGetProductionReceiptsForProductionOrder.Append(" WHERE ");
			// The base entry and base type pair selects receipt lines created from the given
			// production order; a receipt of several lines with batches gives one row per batch
			// movement.
			SqlCommandHelper.AddTableColumnName(sbGetProductionReceiptsForProductionOrder, "IGN1", "BaseEntry");
			sbGetProductionReceiptsForProductionOrder.Append(" = ");
			sbGetProductionReceiptsForProductionOrder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionOrderDocEntry, cultureDatabase));
			sbGetProductionReceiptsForProductionOrder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(sbGetProductionReceiptsForProductionOrder, "IGN1", "BaseType");
			sbGetProductionReceiptsForProductionOrder.Append(" = ");
			// Base type must be the production order object type, since base entry alone may
			// belong to another document type.
			string strDocObjectCode = ((int)BoObjectTypes.oProductionOrders).ToString();
			sbGetProductionReceiptsForProductionOrder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(strDocObjectCode, cultureDatabase));
			return sbGetProductionReceiptsForProductionOrder.ToString();
		}

		#endregion

		#region Get Replenish Orders

		/// <summary>
		/// Lists open replenish order lines that still have quantity to move, optionally narrowed
		/// to one item and one destination.
		/// </summary>
		internal static string GetQueryGetNotPickedReplenishOrders(string itemCode, string destinationLocation, CultureInfo cultureDatabase) {
			// A plain StringBuilder is used, and the status and type flags are char values
			// formatted through FormatAndEscapeColumnValue with the culture passed in.
			StringBuilder query = new StringBuilder();

			query.Append("SELECT ");
			// DocEntry and OpenQty go through the select helper that also handles nulls, while the
			// line number and both statuses use plain aliases.
			query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(MoveOrderHeaderParams.TableName, MoveOrderHeaderParams.ColumnDocEntry, MoveOrderHeaderParams.ColumnDocEntry));
			query.Append(", ");
			query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnOpenQty, MoveOrderLineParams.ColumnOpenQty));
			query.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(query, MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnLineNum, MoveOrderLineParams.ColumnLineNum);
			query.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(query, MoveOrderHeaderParams.TableName, MoveOrderHeaderParams.ColumnMoveOrderStatus, MoveOrderHeaderParams.ColumnMoveOrderStatus);
			query.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(query, MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnMoveOrderLineStatus, MoveOrderLineParams.ColumnMoveOrderLineStatus);

			query.Append(" FROM ");
			query.Append(SqlCommandHelper.EscapeTableName(MoveOrderHeaderParams.TableName));
			query.Append(" INNER JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName(MoveOrderLineParams.TableName));
			query.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(query, MoveOrderHeaderParams.TableName, MoveOrderHeaderParams.ColumnDocEntry);
			query.Append(" = ");
			SqlCommandHelper.AddTableColumnName(query, MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnDocEntry);

			// Both the header MoveOrderStatus and the line status must be N, so a header with
			// another status hides all its lines, even those that still have open quantity.
			query.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(query, MoveOrderHeaderParams.TableName, MoveOrderHeaderParams.ColumnMoveOrderStatus);
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue('N', cultureDatabase));
			query.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(query, MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnMoveOrderLineStatus);
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue('N', cultureDatabase));
			query.Append(" AND ");
			// Only lines with a positive open quantity count as not picked.
			SqlCommandHelper.AddTableColumnName(query, MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnOpenQty);
			query.Append(" > 0 ");

			query.Append(" AND ");
			// Type R is the filter that all three replenish queries in this region share.
			SqlCommandHelper.AddTableColumnName(query, MoveOrderHeaderParams.TableName, MoveOrderHeaderParams.ColumnMoveOrderType);
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue('R', cultureDatabase));
			// A null or empty item code adds no filter, so all items are returned; the destination
			// works the same way.
			if (!string.IsNullOrEmpty(itemCode)) {
				query.Append(" AND ");
				SqlCommandHelper.AddTableColumnName(query, MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnItemCode);
				query.Append(" = ");
				query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
			}
			if (!string.IsNullOrEmpty(destinationLocation)) {
				query.Append(" AND ");
				SqlCommandHelper.AddTableColumnName(query, MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnDestStorLocCode);
				query.Append(" = ");
				query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(destinationLocation, cultureDatabase));
			}

			// With neither optional filter, the result covers every open replenish line of every
			// item and destination.
			return query.ToString();
		}

		/// <summary>
		/// Builds the query for open replenish order headers with a line that cannot be served from
		/// its source: no matching stock row, an open quantity above the stock quantity, or no
		/// TORDENIA_SLIT row for the item at its destination. Stock is matched on item, batch key,
		/// logistic unit, quality status and source location, and IFNULL maps null keys to 0 and
		/// null codes to empty text, so null on both sides counts as equal; for example, a line and
		/// a stock row both without a batch compare as 0 = 0. With no DISTINCT, a header appears
		/// once per qualifying row.
		/// </summary>
		internal static DbQueryBuilder GetQueryGetVoidReplenishOrders(DbTool dbTool)
		{
			// Returns the builder rather than a string so callers can append further clauses
			// before rendering.
			return dbTool.GetQueryBuilder(false)
				.Select.CRLF.EscTableColumnName(MoveOrderHeaderParams.TableName, MoveOrderHeaderParams.ColumnDocEntry)
				.CRLF.From.CRLF.EscTableName(MoveOrderHeaderParams.TableName)
				.CRLF.InnerJoin.EscTableName(MoveOrderLineParams.TableName).On.CRLF.EscTableColumnName(MoveOrderHeaderParams.TableName, MoveOrderHeaderParams.ColumnDocEntry).Eq.EscTableColumnName(MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnDocEntry)
				.CRLF.LeftJoin.EscTableName(InventoryParams.TableName).On.CRLF.EscTableColumnName(InventoryParams.TableName, InventoryParams.ColumnItemCode).Eq.EscTableColumnName(MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnItemCode)
				.CRLF.And.If_Null.Append("(").EscTableColumnName(InventoryParams.TableName, InventoryParams.ColumnItemTransactionalInfoKey).Comma.AppendConstantValues(0).Append(")").CRLF.Eq.If_Null.Append("(").EscTableColumnName(MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnItemTransactionalInfoKey).Comma.AppendConstantValues(0).Append(")")
				.CRLF.And.If_Null.Append("(").EscTableColumnName(InventoryParams.TableName, InventoryParams.ColumnLogUnitIdentKey).Comma.AppendConstantValues(0).Append(")").CRLF.Eq.If_Null.Append("(").EscTableColumnName(MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnSrcLogUnitIdentKey).Comma.AppendConstantValues(0).Append(")")
				.CRLF.And.If_Null.Append("(").EscTableColumnName(InventoryParams.TableName, InventoryParams.ColumnQualityStatusCode).Comma.AppendConstantValues("").Append(")").CRLF.Eq.If_Null.Append("(").EscTableColumnName(MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnQualityStatusCode).Comma.AppendConstantValues("").Append(")")
				.CRLF.And.If_Null.Append("(").EscTableColumnName(InventoryParams.TableName, InventoryParams.ColumnStorLocCode).Comma.AppendConstantValues("").Append(")").CRLF.Eq.If_Null.Append("(").EscTableColumnName(MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnSrcStorLocCode).Comma.AppendConstantValues("").Append(")")
				.CRLF.LeftJoin.EscTableName("TORDENIA_SLIT").On.CRLF.EscTableColumnName("TORDENIA_SLIT", "ItemCode").Eq.EscTableColumnName(MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnItemCode)
				.CRLF.And.EscTableColumnName("TORDENIA_SLIT", "ParentCode").Eq.EscTableColumnName(MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnDestStorLocCode)
				.CRLF.Where.CRLF.EscTableColumnName(MoveOrderHeaderParams.TableName, MoveOrderHeaderParams.ColumnDocStatus).Eq.AppendConstantValues("O")
				.CRLF.And.EscTableColumnName(MoveOrderHeaderParams.TableName, MoveOrderHeaderParams.ColumnMoveOrderType).Eq.AppendConstantValues('R')
				.CRLF.And.Append("(").EscTableColumnName(InventoryParams.TableName, InventoryParams.ColumnItemCode).IsNull.CRLF.Or.EscTableColumnName(MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnOpenQty).Gt.EscTableColumnName(InventoryParams.TableName, InventoryParams.ColumnQuantity).CRLF.Or.EscTableColumnName("TORDENIA_SLIT", "ParentCode").IsNull.Append(")");
		}


		/// <summary>
		/// Returns each open replenish order, once per document, that still has at least one open
		/// line, optionally limited to a set of destinations.
		/// </summary>
		internal static string GetQueryGetAllOpenNotMovedReplenishOrders(List<string> locationCodes, CultureInfo cultureDatabase)
		{
			// A plain StringBuilder is used, with the culture passed in for the literal values.
			StringBuilder query = new StringBuilder();
			// DISTINCT is needed because one order with several matching lines would otherwise
			// appear once per line.
			query.Append("SELECT DISTINCT");
			SqlCommandHelper.AddTableColumnNameWithAs(query, MoveOrderHeaderParams.TableName, MoveOrderHeaderParams.ColumnDocEntry, MoveOrderHeaderParams.ColumnDocEntry);

			query.Append(" FROM ");
			// Header and lines are inner-joined on DocEntry, so a header with no lines is never
			// returned.
			query.Append(SqlCommandHelper.EscapeTableName(MoveOrderHeaderParams.TableName));
			query.Append(" INNER JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName(MoveOrderLineParams.TableName));
			query.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(query, MoveOrderHeaderParams.TableName, MoveOrderHeaderParams.ColumnDocEntry);
			query.Append(" = ");
			SqlCommandHelper.AddTableColumnName(query, MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnDocEntry);
			// This left join adds no condition to the WHERE clause, so it never removes rows here.
			query.Append(" LEFT JOIN ");
			query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SLIT"));
			query.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SLIT", "ItemCode");
			query.Append(" = ");
			SqlCommandHelper.AddTableColumnName(query, MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnItemCode);
			query.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SLIT", "ParentCode");
			query.Append(" = ");
			SqlCommandHelper.AddTableColumnName(query, MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnDestStorLocCode);

			query.Append(" WHERE ");
			// Header DocStatus must be O and the line status N. Unlike the not-picked query, open
			// quantity is not checked, so a line with zero open quantity still keeps its order in
			// the result.
			SqlCommandHelper.AddTableColumnName(query, MoveOrderHeaderParams.TableName, MoveOrderHeaderParams.ColumnDocStatus);
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureDatabase));

			query.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(query, MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnMoveOrderLineStatus);
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue('N', cultureDatabase));

			query.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(query, MoveOrderHeaderParams.TableName, MoveOrderHeaderParams.ColumnMoveOrderType);
			query.Append(" = ");
			query.Append(SqlCommandHelper.FormatAndEscapeColumnValue('R', cultureDatabase));

			// A null or empty list adds no destination filter, so orders for every location are
			// returned.
			if (locationCodes != null && locationCodes.Count > 0) {
				query.Append(" AND ");
				SqlCommandHelper.AddTableColumnName(query, MoveOrderLineParams.TableName, MoveOrderLineParams.ColumnDestStorLocCode);
				query.Append(" IN ( ");
				// The whole list is passed to FormatAndEscapeColumnValue as one value, which
				// writes it into the IN parentheses, as GetFirstPutAwayZone does with its
				// collection.
				query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCodes, cultureDatabase));
				query.Append(" ) ");
			}
			// The result holds only distinct DocEntry values, and with no ORDER BY their order is
			// left to the database.
			return query.ToString();
		}
        #endregion
	}

    // Names of the tables and columns the queries above are built from.
    file static class ExpiryTermsParams
    {
        /// <summary>
        /// Code is the key matched against the item's U_TORDENIA_EXDP value; the other four columns
        /// are the term parts that are read with defaults.
        /// </summary>
        public const string ColumnCode = "Code";
        public const string ColumnDays = "U_TORDENIA_DAYS";
        public const string ColumnEndOfMonth = "U_TORDENIA_ENDM";
        public const string ColumnMonths = "U_TORDENIA_MONT";
        public const string ColumnYears = "U_TORDENIA_YEAR";
        /// <summary>
        /// The table name keeps its leading @ character, and it is passed unchanged to
        /// EscapeTableName.
        /// </summary>
        public const string TableName = "@TORDENIA_EXDE";
    }
    /// <summary>
    /// OUOMAsName serves both as the table name and as the qualifier for its columns, since the
    /// join above gives the table no alias.
    /// </summary>
    file static class UnitOfMesureParams
    {
        public const string ColumnUomCode = "UomCode";
        public const string ColumnUomEntry = "UomEntry";
        public static class ViewOUOMColumnNamesOnly
        {
            public const string OUOMAsName = "OUOM";
        }
    }
    /// <summary>
    /// The view name here is the same one that the production info queries in the put-away file
    /// write out as a literal.
    /// </summary>
    file static class ItemParams
    {
        public const string ColumnIUoMEntry = "IUoMEntry";
        public const string ColumnInvntryUom = "InvntryUom";
        public const string ColumnItemCode = "ItemCode";
        public const string ColumnItemName = "ItemName";
        public const string ViewOITMManagedByAppForTableNameOnly = "TORDENIA_OITM_MANAGED_BY_TORDENIA";
    }
    /// <summary>
    /// LUID is the join key on the TORDENIA_LMLU alias, and MasterLUID is the column the stock
    /// query reads from it.
    /// </summary>
    file static class LogUnitIdentParams
    {
        public const string ColumnLUID = "LUID";
        public const string ColumnMasterLUID = "MasterLUID";
    }
    /// <summary>
    /// All three report settings queries read this one table, each taking a single column from it.
    /// </summary>
    file static class SystemControlObjectParams
    {
        public const string ColumnCoresuiteReportPath = "CoresuiteReportPath";
        public const string ColumnCrystalReportConnectionName = "CrystalReportConnectionName";
        public const string ColumnReportPath = "ReportPath";
        public const string TableName = "TORDENIA_OSCO";
    }
    /// <summary>
    /// ParentCode holds the status a transition starts from, GoToQualityStatusCode the status it
    /// leads to, and a null UserGroup offers the transition to every user.
    /// </summary>
    file static class QualityStatusTransitionParams
    {
        public const string ColumnAskForReason = "AskForReason";
        public const string ColumnGoToQualityStatusCode = "GoToQualityStatusCode";
        public const string ColumnParentCode = "ParentCode";
        public const string ColumnUserGroup = "UserGroup";
        public const string TableName = "TORDENIA_QSTT";
    }
    file static class QualityStatusParams
    {
        public const string ColumnCode = "Code";
        public const string TableName = "TORDENIA_QYST";
    }
    /// <summary>
    /// Headers and lines share DocEntry as the join key in all three replenish queries.
    /// </summary>
    file static class MoveOrderHeaderParams
    {
        public const string ColumnDocEntry = "DocEntry";
        public const string ColumnDocStatus = "DocStatus";
        public const string ColumnMoveOrderStatus = "MoveOrderStatus";
        public const string ColumnMoveOrderType = "MoveOrderType";
        public const string TableName = "TORDENIA_MOHE";
    }
    /// <summary>
    /// The Src columns are compared with stock columns in the void query, and DestStorLocCode
    /// drives both the TORDENIA_SLIT join and the destination filters.
    /// </summary>
    file static class MoveOrderLineParams
    {
        public const string ColumnDestStorLocCode = "DestStorLocCode";
        public const string ColumnDocEntry = "DocEntry";
        public const string ColumnItemCode = "ItemCode";
        public const string ColumnItemTransactionalInfoKey = "ItemTransactionalInfoKey";
        public const string ColumnLineNum = "LineNum";
        public const string ColumnMoveOrderLineStatus = "MoveOrderLineStatus";
        public const string ColumnOpenQty = "OpenQty";
        public const string ColumnQualityStatusCode = "QualityStatusCode";
        public const string ColumnSrcLogUnitIdentKey = "SrcLogUnitIdentKey";
        public const string ColumnSrcStorLocCode = "SrcStorLocCode";
        public const string TableName = "TORDENIA_MOLI";
    }
    /// <summary>
    /// This is the same TORDENIA_INVT table that the bulk-location query in the put-away file joins
    /// by literal name.
    /// </summary>
    file static class InventoryParams
    {
        public const string ColumnInternalKey = "InternalKey";
        public const string ColumnItemCode = "ItemCode";
        public const string ColumnItemTransactionalInfoKey = "ItemTransactionalInfoKey";
        public const string ColumnLogUnitIdentKey = "LogUnitIdentKey";
        public const string ColumnQualityStatusCode = "QualityStatusCode";
        public const string ColumnQuantity = "Quantity";
        public const string ColumnQuantityUom2 = "QuantityUom2";
        public const string ColumnStorLocCode = "StorLocCode";
        public const string TableName = "TORDENIA_INVT";
    }
    /// <summary>
    /// DocEntry, DocLineNum and TransType together tie an inventory movement to one goods-receipt
    /// line in the production receipt query.
    /// </summary>
    file static class InventoryDocumentParams
    {
        public const string ColumnDocEntry = "DocEntry";
        public const string ColumnDocLineNum = "DocLineNum";
        public const string ColumnItemTransactionalInfoKey = "ItemTransactionalInfoKey";
        public const string ColumnTransType = "TransType";
        public const string TableName = "TORDENIA_INVD";
    }
    /// <summary>
    /// This is the same TORDENIA_ITRI batch table as in the put-away queries, and InternalKey is
    /// the value that stock and document rows point to through ItemTransactionalInfoKey.
    /// </summary>
    file static class ItemTransactionalInfoParams
    {
        public const string ColumnBatchNumber = "BatchNumber";
        public const string ColumnBestBeforeDate = "BestBeforeDate";
        public const string ColumnInternalBatchNumber = "InternalBatchNumber";
        public const string ColumnInternalKey = "InternalKey";
        public const string TableName = "TORDENIA_ITRI";
    }
}
