/*
 * Builds SQL statement text for the SAP Business One add-on tables and returns it as strings; no
 * method here runs a query, so the caller executes each result. Most methods use the query builder
 * from DbTool, which escapes table and column names, and pass literal values through
 * SqlCommandHelper.FormatAndEscapeColumnValue with the tool's culture; one method instead uses a
 * plain StringBuilder with the invariant culture. The methods cover marking serial numbers out of
 * stock, filters for batch attributes and hidden buttons, lookups of open picklist proposals, the
 * open sales order screen, and sales invoice or order lines together with the open quantity
 * already on picklist proposals. The methods share no state and can be called in any order.
 */
namespace Fensanix.Sbo.Logex.Data {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using Foundation.Data.DbClient;
    using Foundation.Data.SqlClient;
    using Fensanix.Foundation.Data.Sbo.DataObjects;
    using SAPbobsCOM;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

    /// <summary>
    /// Database related methods.
    /// </summary>
    public static partial class SboCommands {
        #region Public methods

        /// <summary>
        /// Sets serial numbers as not in stock (InStock = N) for serial numbers 
        /// which belong to a first release pick only list row and which are not linked to an open pick list.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        /// <param name="userSign">The user sign.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <param name="warehouse">The warehouse.</param>
        /// <param name="luid">The user assortment id.</param>
        /// <returns>The query.</returns>
        public static string SetAllSerialNumbersOutOfStockForOnReleaseOnlyNotLinkedToOpenPickList(string itemCode, int userSign, DbTool dbTool, string warehouse, int? luid) {
            // The statement has the UPDATE ... SET ... FROM ... LEFT JOIN form, so the rows that
            // are updated are chosen by the joins and the WHERE clause that follow.
            var dbQueryBuilder = dbTool.GetQueryBuilder();
            dbQueryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));
            dbQueryBuilder.Append(" SET ");
            dbQueryBuilder.AddTableColumnName("TORDENIA_SENU", "InStock");
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", dbTool.CultureInfo));
            dbQueryBuilder.Append(", ");
            // Version is written as its own current value plus one rather than as a fixed number,
            // so each row that matches goes up by exactly one step.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "Version"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "Version"));
            dbQueryBuilder.Append(" + 1 ");
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "UpdateDateTime"));
            dbQueryBuilder.Append(" = ");
            // DateTime.Now is formatted into the text as a literal when the string is built, so
            // the stored time is the local time of the building machine and not the time the query
            // runs.
            dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(DateTime.Now, dbTool.CultureInfo));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "UserSign"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userSign, dbTool.CultureInfo));
            dbQueryBuilder.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));
            // Joins the serial link rows to each serial number by SerialKey = InternalKey, and
            // keeps serials that have no link rows.
            dbQueryBuilder.Append("\r\n LEFT JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SELD"));
            dbQueryBuilder.Append(" ON ");
            dbQueryBuilder.AddTableColumnName("TORDENIA_SELD", "SerialKey");
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.AddTableColumnName("TORDENIA_SENU", "InternalKey");
            // The BaseType and open LineStatus conditions sit in the ON clause and not in WHERE,
            // so a link to a closed line or to another base type gives NULL pick list columns
            // instead of removing the serial row.
            dbQueryBuilder.Append("\r\n LEFT JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            dbQueryBuilder.Append(" ON ");
            dbQueryBuilder.AddTableColumnName("TORDENIA_PLLI", "DocEntry");
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.AddTableColumnName("TORDENIA_SELD", "BaseEntry");
            dbQueryBuilder.Append(" AND ");
            dbQueryBuilder.AddTableColumnName("TORDENIA_PLLI", "LineNum");
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.AddTableColumnName("TORDENIA_SELD", "BaseLine");
            dbQueryBuilder.Append(" AND ");
            dbQueryBuilder.AddTableColumnName("TORDENIA_SELD", "BaseType");
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLHE", dbTool.CultureInfo));
            dbQueryBuilder.Append(" AND ");
            dbQueryBuilder.AddTableColumnName("TORDENIA_PLLI", "LineStatus");
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));
            // LineStatus IS NULL works as an anti-join: only serials for which the join above
            // found no open pick list line pass this filter.
            dbQueryBuilder.Append(" WHERE ");
            dbQueryBuilder.AddTableColumnName("TORDENIA_PLLI", "LineStatus");
            dbQueryBuilder.Append(" IS NULL ");
            dbQueryBuilder.Append(" AND ");
            dbQueryBuilder.AddTableColumnName("TORDENIA_SENU", "ItemCode");
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));
            dbQueryBuilder.Append(" AND ");
            dbQueryBuilder.AddTableColumnName("TORDENIA_SENU", "InStock");
            dbQueryBuilder.Append(" = ");
            // Restricting to InStock = Y means a second run leaves rows already set to N
            // untouched, so their Version and UpdateDateTime do not change again.
            dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));
            
            // A null or empty warehouse adds no filter, so serials of the item in every warehouse
            // are affected.
            if (!string.IsNullOrEmpty(warehouse)) {
                dbQueryBuilder.Append(" AND ");
                dbQueryBuilder.AddTableColumnName("TORDENIA_SENU", "TordeniaWhsCode");
                dbQueryBuilder.Append(" = ");
                dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(warehouse, dbTool.CultureInfo));
            }

            // Without a luid value, serials for every LUID are included.
            if (luid.HasValue) {
                dbQueryBuilder.Append(" AND ");
                dbQueryBuilder.AddTableColumnName("TORDENIA_SENU", "LUID");
                dbQueryBuilder.Append(" = ");
                dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid, dbTool.CultureInfo));
            }

            return dbQueryBuilder.ToString();
        }

        /// <summary>
        /// Gets the WHERE clause of the item transactional batch attribute query.
        /// </summary>
        /// <param name="itriKey">The item transaction key (table INT1).</param>
        /// <param name="batchAttributeCode">The batch attribute code of the batch attribute to be selected.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>The WHERE clause of the query.</returns>
        internal static string GetWhereClauseGetItemTransactionalBatchAttribute(int itriKey, string batchAttributeCode, CultureInfo cultureInfo) {
            // 254 is only the starting capacity, and the builder grows if the text is longer. The
            // fragment has no WHERE keyword, so the caller adds it.
            var sb = new StringBuilder(254);
            sb.AddTableColumnName("TORDENIA_ITBA", "ItriKey");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itriKey, cultureInfo));
            // Adding the char to the string gives " AND " followed by one more space, which SQL
            // ignores.
            sb.Append(" AND " + ' ');
            sb.AddTableColumnName("TORDENIA_ITBA", "BatchAttributeCode");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchAttributeCode, cultureInfo));
            return sb.ToString();
        }
        /// <summary>
        /// Gets GetQueryForTestSZZS_RecordsetXML.
        /// </summary>
        /// <param name="dbTool">The database tool.</param>
        /// <param name="recordCount">The record count.</param>
        /// <param name="moreColumns">Use more columns in SELECT.</param>
        /// <returns>The query.</returns>
        public static string GetQueryForTestSZZS_RecordsetXMLTest(DbTool dbTool, int recordCount, bool moreColumns) {
            var dbQueryBuilder = dbTool.GetQueryBuilder();
            // A zero or negative count is raised to 1, so -5 becomes TOP 1 and the query never
            // asks for TOP 0.
            if (recordCount <= 0) {
                recordCount = 1;
            }

            if (!moreColumns) {
                // TOP n is SQL Server syntax. This short form selects only DocCode from RITM.
                return dbQueryBuilder.Select.Append($"TOP {recordCount} DocCode").CRLF.From.EscTableName("RITM").CRLF.ToString();
            }
            // The wider form selects ten RITM columns for the same TOP n rows.
            return dbQueryBuilder.Select
                .Append($"TOP {recordCount} DocCode").Comma.Append("ItemId").Comma.Append("Container").Comma.Append("Type")
                .Comma.Append("ItemLeft").Comma.Append("ItemTop").Comma.Append("Width").Comma.Append("Height").Comma.Append("BGRed")
                .Comma.Append("ItemStr")
                .CRLF.From.EscTableName("RITM").CRLF.ToString();
        }


        /// <summary>
        /// Gets to obtain which buttons are inactive for fat client.
        /// </summary>
        /// <param name="userCode">User code.</param>
        /// <param name="dbTool">Database tool object.</param>
        /// <returns>The query.</returns>
        public static string GetQueryFatClientHiddenButtons(int userCode, DbTool dbTool) {
            // Returns the active hidden-button rows that apply to the user. A row with no user
            // group passes the IS NULL test and is joined to no user, so it appears once. A row
            // with a group is joined to every user of that group, and the second test keeps only
            // the joined row whose INTERNAL_K equals userCode. Example: user 5 in group G1 gets
            // the rows with no group and the G1 rows, but not the G2 rows. The last equality
            // repeats the join condition inside the nested brackets, and the two closing brackets
            // balance the two opening ones.
            return dbTool.GetQueryBuilder()
                //query
                .Select.EscTableColumnName("@TORDENIA_HFCB", "U_TORDENIA_Workflow").Comma.EscTableColumnName("@TORDENIA_HFCB", "U_TORDENIA_TitleKey").Comma.EscTableColumnName("@TORDENIA_HFCB", "U_TORDENIA_ButtonKey").CRLF.
                From.EscTableName("@TORDENIA_HFCB").CRLF.
                LeftJoin.EscTableName("OUSR").On.EscTableColumnName("OUSR", "U_TORDENIA_USGR").Eq.EscTableColumnName("@TORDENIA_HFCB", "U_TORDENIA_USGR").CRLF.
                Where.EscTableColumnName("@TORDENIA_HFCB", "U_Active").Eq.String_("Y").And.CRLF.
                //criteria 1
                Append(" ( ").EscTableColumnName("@TORDENIA_HFCB", "U_TORDENIA_USGR").IsNull.Or.
                //criteria 2
                CRLF.Append(" ( ").EscTableColumnName("OUSR", "INTERNAL_K").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userCode, dbTool.CultureInfo)).And.
                //join
                EscTableColumnName("@TORDENIA_HFCB", "U_TORDENIA_USGR").Eq.EscTableColumnName("OUSR", "U_TORDENIA_USGR").Append(" ) ").Append(" ) ")
                .ToString();
        }

        /// <summary>
        /// Gets the open picklist proposals linked to a warehouse transfer request, other than the given proposal.
        /// </summary>
        /// <param name="whsTransferDocEntry">The warehouse transfer request doc entry.</param>
        /// <param name="proposalDocEntry">The doc entry of the proposal to exclude.</param>
        /// <returns>The query.</returns>
        public static string GetAllPicklistProposalsLinkedToWhsTransfer(int? whsTransferDocEntry, int? proposalDocEntry) {
            // Uses a plain StringBuilder and the static escape helpers, with the invariant culture
            // for every value, and does not depend on DbTool.
            var query = new StringBuilder();

            query.AppendFormat("SELECT {0} FROM {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"), SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            // The inner JOIN on WTQ1 keeps only proposals whose BaseEntry matches a transfer
            // request line. A request with several lines repeats the same proposal once per line.
            query.AppendFormat("\r\nJOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("WTQ1"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"), SqlCommandHelper.EscapeTableColumnName("WTQ1", "DocEntry"));
            // BaseType must equal the inventory transfer request object type, so proposals based
            // on other documents with the same entry number are ignored.
            query.AppendFormat("\r\nWHERE {0} = {1} AND {2} = {3}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(whsTransferDocEntry, CultureInfo.InvariantCulture), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue(SboObjectTypes.InventoryTransferRequest, CultureInfo.InvariantCulture));
            // Keeps only open proposals ('O') and removes the proposal given by the caller.
            query.AppendFormat("\r\nAND {0} = {1} AND {2} <> {3}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue('O', CultureInfo.InvariantCulture), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(proposalDocEntry, CultureInfo.InvariantCulture));
            // Grouping by DocEntry turns the line-level duplicates from the join back into one row
            // per proposal.
            query.AppendFormat("\r\nGROUP BY {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"));

            return query.ToString();
        }

        /// <summary>
        /// Gets the logex open sales orders query.
        /// </summary>
        /// <param name="viewName">The name of the view.</param>
        /// <param name="orderBy">The order by part.</param>
        /// <param name="warehouse">The warehouse.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>The query.</returns>
        public static string GetOpenSalesOrdersScreenQuery(string viewName, string orderBy, string warehouse, DbTool dbTool) {
            // On SQL Server the result is two statements: a stored procedure call that fills
            // temporary data, then the SELECT. Other server types get only the SELECT.
            var isMsSql = dbTool.DbServerType == DbServerType.MSSQL;
            var query = dbTool.GetQueryBuilder();

            if (isMsSql) {
                query.Append("EXEC ", query.AsIdentifier("TORDENIA_SP_GetOpenSalesOrdersWithStockStatusInTmp"));
                // GO is a batch separator that SQL Server client tools understand, not the server
                // itself, so the EXEC and the SELECT are meant to run as separate batches.
                query.Append("\r\nGO\r\n");
            }

            string viewNameFinal;

            // A view name from the caller always takes precedence. Otherwise SQL Server reads
            // TMP_GOSOWSS_1 with the view name as its alias, and other servers read the view
            // directly.
            if (!String.IsNullOrEmpty(viewName)) {
                viewNameFinal = viewName;
            } else {
                viewNameFinal = isMsSql ? query.AsIdentifierWithAlias("TMP_GOSOWSS_1", "TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS") : query.AsIdentifier("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS");
            }
            
            query.AppendFormat("SELECT * FROM {0}", viewNameFinal);
            
            // The column name is not qualified, so it refers to TordeniaWhsCode of whichever
            // source was chosen above. An empty warehouse returns every row.
            if (!String.IsNullOrEmpty(warehouse)) {
                query.Append("\r\n WHERE ");

                query.EscColumnName("TordeniaWhsCode");

                query.Append(" = ");

                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(warehouse, dbTool.CultureInfo));
            }
            
            if (!String.IsNullOrEmpty(orderBy)) {
                // orderBy is added exactly as given, so it must already be a valid list of ORDER
                // BY expressions.
                query.Append("\r\n ORDER BY ", orderBy); 
            }
            
            return query.ToString();
        }

        /// <summary>
        /// Returns header and line fields of the given sales invoice lines, limited to inventory
        /// items in the managed-item table, together with the summed open quantity of open picklist
        /// proposals per base line. The derived table sums OpenQty grouped by BaseEntry, BaseType
        /// and BaseLine, and is then joined to each line by DocEntry, LineNum and ObjType.
        /// </summary>
        public static string GetQueryGetSalesInvoiceDocLinesInfoForProposalInfo(List<DocumentLineRef> listOfDocLines, List<int> proposalEntries, bool excludeLinesOnProposal, DbTool dbTool) {
            var sb = dbTool.GetQueryBuilder();

            sb.
                #region SELECT

                Select.EscTableColumnNameWithAlias("OINV", "DocEntry", "DocEntry").Comma.
                    EscTableColumnNameWithAlias("OINV", "DocDueDate", "DocDueDate").Comma.
                    EscTableColumnNameWithAlias("OINV", "CardCode", "CardCode").Comma.
                    EscTableColumnNameWithAlias("OINV", "DocNum", "DocNum").Comma.
                    EscTableColumnNameWithAlias("INV1", "LineNum", "LineNum").Comma.
                    EscTableColumnNameWithAlias("INV1", "OpenQty", "OpenQty").Comma.
                    EscTableColumnNameWithAlias("INV1", "ItemCode", "ItemCode").Comma.
                    EscTableColumnNameWithAlias("INV1", "NumPerMsr", "NumPerMsr").Comma.
                    EscTableColumnNameWithAlias("INV1", "WhsCode", "WhsCode").Comma.
                    EscTableColumnNameWithAlias("INV1", "U_TORDENIA_BAC1", "U_TORDENIA_BAC1").Comma.
                    EscTableColumnNameWithAlias("INV1", "U_TORDENIA_BAC2", "U_TORDENIA_BAC2").Comma.
                    EscTableColumnNameWithAlias("INV1", "U_TORDENIA_BAC3", "U_TORDENIA_BAC3").Comma.
                    EscTableColumnNameWithAlias("INV1", "U_TORDENIA_BAV1", "U_TORDENIA_BAV1").Comma.
                    EscTableColumnNameWithAlias("INV1", "U_TORDENIA_BAV2", "U_TORDENIA_BAV2").Comma.
                    EscTableColumnNameWithAlias("INV1", "U_TORDENIA_BAV3", "U_TORDENIA_BAV3").Comma.
                    EscTableColumnNameWithAlias("INV1", "U_TORDENIA_SPNR", "U_TORDENIA_SPNR").Comma.
                    EscTableColumnNameWithAlias("INV1", "VisOrder", "VisOrder").Comma.
                    EscTableColumnNameWithAlias("TORDENIA_PLPL", "OpenQty", "TORDENIA_PLPLOpenQty")
                    #endregion

                #region FROM

                .CRLF.From.EscTableName("OINV")
                #endregion

                #region LEFT JOIN

                .CRLF.LeftJoin.EscTableName("INV1").On.EscTableColumnName("INV1", "DocEntry").Eq.EscTableColumnName("OINV", "DocEntry")

                .CRLF.LeftJoin.EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA").WithNoLock.On.EscTableColumnName("INV1", "ItemCode").Eq.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode")

                .CRLF.LeftJoin.Append(" (").Select.Append("SUM(").EscTableColumnName("TORDENIA_PLPL", "OpenQty").Append(") AS").EscColumnName("OpenQty")
                .Comma.EscTableColumnName("TORDENIA_PLPL", "BaseEntry")
                .Comma.EscTableColumnName("TORDENIA_PLPL", "BaseType")
                .Comma.EscTableColumnName("TORDENIA_PLPL", "BaseLine")
                .CRLF.From.EscTableName("TORDENIA_PLPL")
                .CRLF.Where.EscTableColumnName("TORDENIA_PLPL", "LineStatus").Eq.Append(sb.AsOwnType("O"));

                // A null or empty proposal list adds no DocEntry filter, so the sum covers every
                // open proposal.
                if (proposalEntries != null && proposalEntries.Count > 0) {
                    sb.And.EscTableColumnName("TORDENIA_PLPL", "DocEntry").AppendFormat(" IN ({0})", sb.AsOwnType(proposalEntries));
                }

                // The derived table takes the alias TORDENIA_PLPL, the same name as the table, so
                // the outer SELECT and the exclusion test read the summed OpenQty and not single
                // rows.
                sb.GroupBy.EscTableColumnName("TORDENIA_PLPL", "BaseEntry")
                .Comma.EscTableColumnName("TORDENIA_PLPL", "BaseType")
                .Comma.EscTableColumnName("TORDENIA_PLPL", "BaseLine")
                .CRLF.Append(" )  AS ").EscTableName("TORDENIA_PLPL").On

                .EscTableColumnName("INV1", "DocEntry").Eq.EscTableColumnName("TORDENIA_PLPL", "BaseEntry")
                .And.EscTableColumnName("INV1", "LineNum").Eq.EscTableColumnName("TORDENIA_PLPL", "BaseLine")
                .And.EscTableColumnName("INV1", "ObjType").Eq.EscTableColumnName("TORDENIA_PLPL", "BaseType")
                #endregion

                #region WHERE
                .CRLF.Where.Append("(")
                .Append(string.Join(" OR ",
                 listOfDocLines.Select(
                     line => " (" + SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry") + " = " + line.DocEntry + ") AND (" + SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum") + " = " + line.LineNum + ") "))
                 )
                .Append(")")
                .CRLF.And.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem").Append(" = ").Append(sb.AsOwnType("Y"));

            // With exclusion on, a line is kept only while its proposed quantity is below its open
            // quantity. IFNULL makes a line with no proposal count as 0. Example: OpenQty 10 with
            // 10 proposed is dropped, with 6 proposed it is kept, and with none it is kept.
            if (excludeLinesOnProposal) {
                sb.CRLF.And.AppendFormat("{0}({1}, 0)",
                 sb.IFNULL, SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty")).Append(" < ").EscTableColumnName("INV1", "OpenQty");
            }

            #endregion

            // The WHERE clause chains one "(DocEntry = d) AND (LineNum = n)" pair per requested
            // line with OR. AND binds tighter than OR, so each pair matches as a unit: lines
            // (12,0) and (12,3) select only those two lines of document 12.
            return sb.ToString();
        }

        /// <summary>
        /// Works like the sales invoice query but reads ORDR and RDR1, and also joins the batches
        /// allocated to each order line, returning the batch number, expiry date and allocated
        /// quantity.
        /// </summary>
        public static string GetQueryGetSalesOrderDocLinesInfoForProposalInfo(List<DocumentLineRef> listOfDocLines, List<int> proposalEntries, bool excludeLinesOnProposal, DbTool dbTool) {
            var sb = dbTool.GetQueryBuilder();

            sb.
                #region SELECT

                Select.
                    EscTableColumnNameWithAlias("ORDR", "DocEntry", "DocEntry").Comma.
                    EscTableColumnNameWithAlias("ORDR", "DocDueDate", "DocDueDate").Comma.
                    EscTableColumnNameWithAlias("ORDR", "CardCode", "CardCode").Comma.
                    EscTableColumnNameWithAlias("ORDR", "DocNum", "DocNum").Comma.
                    EscTableColumnNameWithAlias("RDR1", "LineNum", "LineNum").Comma.
                    EscTableColumnNameWithAlias("RDR1", "OpenQty", "OpenQty").Comma.
                    EscTableColumnNameWithAlias("RDR1", "ItemCode", "ItemCode").Comma.
                    EscTableColumnNameWithAlias("RDR1", "NumPerMsr", "NumPerMsr").Comma.
                    EscTableColumnNameWithAlias("RDR1", "WhsCode", "WhsCode").Comma.
                    EscTableColumnNameWithAlias("RDR1", "U_TORDENIA_BAC1", "U_TORDENIA_BAC1").Comma.
                    EscTableColumnNameWithAlias("RDR1", "U_TORDENIA_BAC2", "U_TORDENIA_BAC2").Comma.
                    EscTableColumnNameWithAlias("RDR1", "U_TORDENIA_BAC3", "U_TORDENIA_BAC3").Comma.
                    EscTableColumnNameWithAlias("RDR1", "U_TORDENIA_BAV1", "U_TORDENIA_BAV1").Comma.
                    EscTableColumnNameWithAlias("RDR1", "U_TORDENIA_BAV2", "U_TORDENIA_BAV2").Comma.
                    EscTableColumnNameWithAlias("RDR1", "U_TORDENIA_BAV3", "U_TORDENIA_BAV3").Comma.
                    EscTableColumnNameWithAlias("RDR1", "U_TORDENIA_SPNR", "U_TORDENIA_SPNR").Comma.
                    EscTableColumnNameWithAlias("RDR1", "VisOrder", "VisOrder").Comma.
                    EscTableColumnNameWithAlias("TORDENIA_PLPL", "OpenQty", "TORDENIA_PLPLOpenQty").Comma.
                    EscTableColumnNameWithAlias("BATCH", "DistNumber", "BatchNumber").Comma.
                    EscTableColumnNameWithAlias("BATCH", "ExpDate", "BestBeforeDate").Comma.
                    EscTableColumnNameWithAlias("BATCH", "AllocQty", "AllocQty")
                    #endregion

                #region FROM

                .CRLF.From.EscTableName("ORDR")
                #endregion

                #region LEFT JOIN

                .CRLF.LeftJoin.EscTableName("RDR1").On.EscTableColumnName("RDR1", "DocEntry").Eq.EscTableColumnName("ORDR", "DocEntry")

                .CRLF.LeftJoin.EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA").WithNoLock.On.EscTableColumnName("RDR1", "ItemCode").Eq.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode")

                .CRLF.LeftJoin.Append(" (").Select.Append("SUM(").EscTableColumnName("TORDENIA_PLPL", "OpenQty").Append(") AS").EscColumnName("OpenQty")
                .Comma.EscTableColumnName("TORDENIA_PLPL", "BaseEntry")
                .Comma.EscTableColumnName("TORDENIA_PLPL", "BaseType")
                .Comma.EscTableColumnName("TORDENIA_PLPL", "BaseLine")
                .CRLF.From.EscTableName("TORDENIA_PLPL")
                .CRLF.Where.EscTableColumnName("TORDENIA_PLPL", "LineStatus").Eq.Append(sb.AsOwnType("O"));

            // A null or empty proposal list leaves the sum over every open proposal.
            if (proposalEntries != null && proposalEntries.Count > 0) {
                sb.And.EscTableColumnName("TORDENIA_PLPL", "DocEntry").AppendFormat(" IN ({0})", sb.AsOwnType(proposalEntries));
            }

            // The summed derived table is again aliased TORDENIA_PLPL and matched to the order
            // line by entry, line number and object type. After it comes the batch join: the text
            // built for alias BATCH is completed with an ON clause on the allocation entry, line
            // and the sales order object type. A line that matches several batch rows gives one
            // result row for each.
            sb.GroupBy.EscTableColumnName("TORDENIA_PLPL", "BaseEntry")
            .Comma.EscTableColumnName("TORDENIA_PLPL", "BaseType")
            .Comma.EscTableColumnName("TORDENIA_PLPL", "BaseLine")
            .CRLF.Append(" )  AS ").EscTableName("TORDENIA_PLPL").On

            .EscTableColumnName("RDR1", "DocEntry").Eq.EscTableColumnName("TORDENIA_PLPL", "BaseEntry")
            .And.EscTableColumnName("RDR1", "LineNum").Eq.EscTableColumnName("TORDENIA_PLPL", "BaseLine")
            .And.EscTableColumnName("RDR1", "ObjType").Eq.EscTableColumnName("TORDENIA_PLPL", "BaseType")

            // get allocated batch numbers -------------------------
            .CRLF.Append(GetAllocatedBatchJoinSelectPart("BATCH", default(int?), null, null, dbTool.CultureInfo))
            .AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocatEnt"), SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"))
            .AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateLn"), SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"))
            .AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateTp"), SboObjectTypes.SalesOrder)
            // end get allocated batch numbers ---------------------

            #endregion

            #region WHERE
            .Where.Append("(")
            .Append(string.Join(" OR ",
                    listOfDocLines.Select(
                        line => " (" + SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry") + " = " + line.DocEntry + ") AND (" + SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum") + " = " + line.LineNum + ") "))
             )
            .Append(")")
            .CRLF.And.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem").Append(" = ").Append(sb.AsOwnType("Y"));

            // Same rule as for invoices: keep the line only when IFNULL(summed proposal quantity,
            // 0) is below the line's OpenQty.
            if (excludeLinesOnProposal) {
                sb.CRLF.And.AppendFormat("{0}({1}, 0)",
                 sb.IFNULL, SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "OpenQty")).Append(" < ").EscTableColumnName("RDR1", "OpenQty");
            }

            #endregion

            // The WHERE clause uses the same OR-joined DocEntry/LineNum pairs as the invoice
            // query, here on RDR1.
            return sb.ToString();
        }
        #endregion
    }
}
