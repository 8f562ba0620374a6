/*
 * Builds SQL text for warehouse processes: open picklists of a proposal, open routes with their
 * load unit counts, open quantities of sales lines, picklists and pick/pack remarks of a wave,
 * bill of materials components, closed proposals, moved quantities per picklist, and a frozen-item
 * filter. Every method returns finished text or appends to a given builder; nothing is executed
 * here. Some methods use a plain StringBuilder with SqlCommandHelper, others a DbQueryBuilder from
 * the DbTool, and several mix both on the same builder. Values are written into the text as
 * escaped literals, formatted with the database culture. The file-local classes at the end supply
 * the table and column names the methods use.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        #region Picklists

        /// <summary>
        /// Returns all header columns of the open picklists that belong to the given picklist
        /// proposal.
        /// </summary>
        internal static String GetQueryGetTheOpenedPicklistInPicklistProposal(Int32 key, CultureInfo cultureDatabase)
        {
            // Plain StringBuilder, with no DbQueryBuilder involved. The key and status are inlined
            // as literals formatted with cultureDatabase.
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");

            query.Append(SqlCommandHelper.EscapeTableName(TordeniaPickListHeader.TordeniaPickListHeaderTable));
            // Only the picklist header columns are returned, not the proposal columns used for the
            // join.
            query.Append(".* ");

            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));

            // Because this is an inner join, a proposal without open picklists returns no rows at
            // all.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaPickListHeader.TordeniaPickListHeaderTable));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListHeader.TordeniaPickListHeaderTable, TordeniaPickListHeader.ColumnNames.PickListProposalEntry);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", TordeniaPickListProposalHeader.ColumnNames.DocEntry);

            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", TordeniaPickListProposalHeader.ColumnNames.DocEntry);
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(key, cultureDatabase));
            query.Append(" AND ");
            // DocumentStatus.IS_OPEN is "O".
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListHeader.TordeniaPickListHeaderTable, TordeniaPickListHeader.ColumnNames.DocStatus);//StatusIsOpen= yes
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(DocumentStatus.IS_OPEN, cultureDatabase));
            return query.ToString();
        }

        #endregion

        #region Ovis 32

        /// <summary>
        /// Lists open routes whose RouteStatus is 'N', with a count of distinct destination load
        /// units reached through picklist, poll matrix and move lines.
        /// </summary>
        internal static string GetQueryGetOpenRoutes(IList<string> sboWarehouses, CultureInfo cultureDatabase, DbTool dbTool)
        {
            // The route query is assembled on a DbQueryBuilder but mostly through SqlCommandHelper
            // calls, and is returned as plain text.
            DbQueryBuilder query = dbTool.GetQueryBuilder();

            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, TordeniaRouteHeader.TordeniaRouteHeaderTable, TordeniaRouteHeader.ColumnNames.DocEntry, "DocEntry");
            query.Append(",");
            SqlCommandHelper.AddTableColumnNameWithAs(query, TordeniaRouteHeader.TordeniaRouteHeaderTable, TordeniaRouteHeader.ColumnNames.Description, "Description");
            query.Append(",");
            SqlCommandHelper.AddTableColumnNameWithAs(query, TordeniaRouteHeader.TordeniaRouteHeaderTable, TordeniaRouteHeader.ColumnNames.RouteDate, "RouteDate");
            query.Append(",");
            // COUNT DISTINCT counts each destination load unit once, even when several move lines
            // lead to it. For example, three move lines onto two load units give NrOfLogUnits = 2.
            query.Append("COUNT( DISTINCT ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaMoveLine.TordeniaMoveLineTable, TordeniaMoveLine.ColumnNames.DestLogUnitIdentKey);
            query.AppendFormat(") AS {0}", SqlCommandHelper.EscapeColumnName("NrOfLogUnits"));

            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaRouteHeader.TordeniaRouteHeaderTable));

            // The warehouse joins are added only when a filter is given; they turn into inner
            // joins, so routes without a loading dock or warehouse then drop out. A null or empty
            // list returns routes of all warehouses.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                // The loading dock is joined on its Code against the route's LoadingDock column.
                query.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaWmsLoadingDock.TordeniaWmsLoadingDockTable));
                query.AppendFormat(" ON {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName(TordeniaWmsLoadingDock.TordeniaWmsLoadingDockTable, TordeniaWmsLoadingDock.ColumnNames.Code),
                    SqlCommandHelper.EscapeTableColumnName(TordeniaRouteHeader.TordeniaRouteHeaderTable, TordeniaRouteHeader.ColumnNames.LoadingDock));

                // The warehouse is joined on its Code against the dock's TordeniaWhsCode. The
                // later IN filter uses this table's SboWhsCode column.
                query.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaWmsWarehouse.TordeniaWmsWarehouseTable));
                query.AppendFormat(" ON {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName(TordeniaWmsWarehouse.TordeniaWmsWarehouseTable, TordeniaWmsWarehouse.ColumnNames.Code),
                    SqlCommandHelper.EscapeTableColumnName(TordeniaWmsLoadingDock.TordeniaWmsLoadingDockTable, TordeniaWmsLoadingDock.ColumnNames.TordeniaWhsCode));
            }

            // The chain from picklists to move lines uses left joins so a route without picklists
            // or moves still appears with a count of 0, since COUNT DISTINCT skips NULL.
            query.AppendFormat(" LEFT JOIN {0} ON ", SqlCommandHelper.EscapeTableName(TordeniaPickListHeader.TordeniaPickListHeaderTable));
            SqlCommandHelper.AddTableColumnName(query, TordeniaRouteHeader.TordeniaRouteHeaderTable, TordeniaRouteHeader.ColumnNames.DocEntry);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListHeader.TordeniaPickListHeaderTable, TordeniaPickListHeader.ColumnNames.RouteKey);

            query.AppendFormat(" LEFT JOIN {0} ON ", SqlCommandHelper.EscapeTableName(TordeniaPickListLine.TordeniaPickListLineTable));
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListHeader.TordeniaPickListHeaderTable, TordeniaPickListHeader.ColumnNames.DocEntry);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListLine.TordeniaPickListLineTable, TordeniaPickListLine.ColumnNames.DocEntry);
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListLine.TordeniaPickListLineTable, TordeniaPickListLine.ColumnNames.LineStatus);
            // The open-status test sits in the join condition, not in WHERE, so closed picklist
            // lines only stop adding to the count instead of removing the route.
            query.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(DocumentStatus.IS_OPEN, cultureDatabase));

            // A picklist line is matched to poll matrix rows by picklist DocEntry and LineNum.
            query.AppendFormat(" LEFT JOIN {0} ON ", SqlCommandHelper.EscapeTableName(TordeniaLogisticsPollMatrix.TordeniaLogisticsPollMatrixTable));
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListLine.TordeniaPickListLineTable, TordeniaPickListLine.ColumnNames.DocEntry);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaLogisticsPollMatrix.TordeniaLogisticsPollMatrixTable, TordeniaLogisticsPollMatrix.ColumnNames.PickListDocEntry);
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListLine.TordeniaPickListLineTable, TordeniaPickListLine.ColumnNames.LineNum);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaLogisticsPollMatrix.TordeniaLogisticsPollMatrixTable, TordeniaLogisticsPollMatrix.ColumnNames.PickListLineNum);

            query.AppendFormat(" LEFT JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaMoveLine.TordeniaMoveLineTable));
            // The builder's WITH_NOLOCK text follows the move line table name, before the ON
            // clause.
            query.Append(query.WITH_NOLOCK, " ON ");
            // A poll matrix row points to its move line through MoveDocEntry and MoveLineNum.
            SqlCommandHelper.AddTableColumnName(query, TordeniaLogisticsPollMatrix.TordeniaLogisticsPollMatrixTable, TordeniaLogisticsPollMatrix.ColumnNames.MoveDocEntry);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaMoveLine.TordeniaMoveLineTable, TordeniaMoveLine.ColumnNames.DocEntry);
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaLogisticsPollMatrix.TordeniaLogisticsPollMatrixTable, TordeniaLogisticsPollMatrix.ColumnNames.MoveLineNum);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaMoveLine.TordeniaMoveLineTable, TordeniaMoveLine.ColumnNames.LineNum);

            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaRouteHeader.TordeniaRouteHeaderTable, TordeniaRouteHeader.ColumnNames.RouteStatus);
            // The route status is compared with the character literal 'N', formatted for the
            // database culture.
            query.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue('N', cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaRouteHeader.TordeniaRouteHeaderTable, TordeniaRouteHeader.ColumnNames.DocStatus);
            query.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(DocumentStatus.IS_OPEN, cultureDatabase));

            // Must test the same condition as the join block above; otherwise the IN clause would
            // refer to a table that is not joined.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                // FormatAndEscapeColumnValue turns the whole list into one comma-separated run of
                // literals inside the parentheses.
                query.AppendFormat(" AND {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName(TordeniaWmsWarehouse.TordeniaWmsWarehouseTable, TordeniaWmsWarehouse.ColumnNames.SboWhsCode), SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, cultureDatabase));
            }

            // Every non-aggregated select column must be listed here for the COUNT to be valid.
            query.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaRouteHeader.TordeniaRouteHeaderTable, TordeniaRouteHeader.ColumnNames.DocEntry);
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, TordeniaRouteHeader.TordeniaRouteHeaderTable, TordeniaRouteHeader.ColumnNames.Description);
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, TordeniaRouteHeader.TordeniaRouteHeaderTable, TordeniaRouteHeader.ColumnNames.RouteDate);

            query.AppendFormat(" ORDER BY ");
            // Rows come back in route DocEntry order.
            SqlCommandHelper.AddTableColumnName(query, TordeniaRouteHeader.TordeniaRouteHeaderTable, TordeniaRouteHeader.ColumnNames.DocEntry);

            return query.ToString();
        }

        #endregion
        #region GetOpenQuantityBySalesDocLines()
        /// <summary>
        /// Builds one query that returns ObjType, DocEntry, LineNum and OpenQty for the sales lines
        /// referenced by the proposal lines, split by base document type.
        /// </summary>
        internal static String GetQueryGetOpenQuantityBySalesDocLines(Collection<TordeniaPickListProposalLine> list, DbTool dbTool)
        {
            // Two flags record which base document types occur among the proposal lines. They
            // decide which SELECT parts are built and whether a UNION joins them.
            Boolean hasDelivery = false;
            Boolean hasInvoice = false;

            // Lines with any other BaseType set neither flag and are left out of both parts.
            foreach (TordeniaPickListProposalLine line in list)
            {
                // BaseType is held as text, so the enum value is turned into its number as text
                // before comparing. DocType.delivery becomes "17" and DocType.invoice becomes
                // "13".
                if (line.BaseType == ((Int32)DocType.delivery).ToString())
                {
                    hasDelivery = true;
                }
                else if (line.BaseType == ((Int32)DocType.invoice).ToString())
                {
                    hasInvoice = true;
                }
            }

            // With no invoice lines the delivery branch is always built, so the result is never
            // empty text; an empty list yields a delivery query with only the open-line filter.
            if (!hasInvoice)
            {
                hasDelivery = true;
            }

            // A single builder receives the delivery part, then the UNION keyword, then the
            // invoice part, in that order.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
            //DLNs
            if (hasDelivery)
            {
                // Lines with BaseType "17" are looked up in RDR1 by ObjType, DocEntry and LineNum.
                queryBuilder.Append("SELECT ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", TordeniaPickListProposalLineColumnNames.ObjType);
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", TordeniaPickListProposalLineColumnNames.DocEntry);
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", TordeniaPickListProposalLineColumnNames.LineNum);
                queryBuilder.Append(", SUM( ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", TordeniaPickListProposalLineColumnNames.OpenQty);
                // Open quantity minus locked quantity per sales line. The lock join can return
                // several rows per line, so SUM of OpenQty repeats the line's open quantity once
                // per lock row; IFNULL turns a missing lock into 0, e.g. one unlocked line with
                // OpenQty 10 gives 10 - 0 = 10.
                queryBuilder.Append(" ) - SUM( ", queryBuilder.IFNULL, "( ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_DOLL", TordeniaDocumentLineLock.ColumnNames.LockedQuantity);
                queryBuilder.Append(", 0 ) ) AS ");
                // The result column is named OpenQty, the same name the invoice part uses.
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("OpenQty"));

                queryBuilder.Append("\r\n FROM ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));

                // The lock join matches on ObjType, DocEntry and LineNum, so locks of other
                // documents or other lines do not count.
                queryBuilder.Append("\r\n LEFT JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
                queryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, TordeniaDocumentLineLock.TordeniaDocumentLineLockTable, TordeniaDocumentLineLock.ColumnNames.ObjType);
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", TordeniaPickListProposalLineColumnNames.ObjType);
                queryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, TordeniaDocumentLineLock.TordeniaDocumentLineLockTable, TordeniaDocumentLineLock.ColumnNames.DocEntry);
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", TordeniaPickListProposalLineColumnNames.DocEntry);
                queryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, TordeniaDocumentLineLock.TordeniaDocumentLineLockTable, TordeniaDocumentLineLock.ColumnNames.LineNum);
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", TordeniaPickListProposalLineColumnNames.LineNum);

                queryBuilder.Append("\r\n WHERE ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", TordeniaPickListProposalLineColumnNames.LineStatus);
                // AsString writes "O" as a string literal.
                queryBuilder.Append(" = ", queryBuilder.AsString("O"));
                // The first matching proposal line opens an outer bracket with AND and later ones
                // join it with OR, so each proposal line adds one ObjType/DocEntry/LineNum triple to
                // the filter, all under the open-line filter.
                String separator = "\r\n AND ( ( ";
                foreach (TordeniaPickListProposalLine proposalLine in list)
                {
                    if (proposalLine.BaseType == ((Int32)DocType.delivery).ToString())
                    {
                        // The first matching line writes "AND ( ( ", and later ones write " OR (
                        // ". For example, two delivery lines produce "AND ( ( a ) OR ( b ) )" once
                        // the closing bracket below is added.
                        queryBuilder.Append(separator);
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", TordeniaPickListProposalLineColumnNames.ObjType);
                        // ObjType is compared with the proposal's BaseType as a string literal,
                        // which here is always "17".
                        queryBuilder.Append(" = " + queryBuilder.AsString(proposalLine.BaseType));
                        queryBuilder.Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", TordeniaPickListProposalLineColumnNames.DocEntry);
                        // BaseEntry and BaseLine are appended as raw text, so they must hold plain
                        // integer text for the statement to parse.
                        queryBuilder.Append(" = " + proposalLine.BaseEntry);
                        queryBuilder.Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", TordeniaPickListProposalLineColumnNames.LineNum);
                        queryBuilder.Append(" = " + proposalLine.BaseLine);
                        queryBuilder.Append(" ) ");
                        separator = "\r\n OR ( ";
                    }
                }
                // The separator changes only after a triple has been written, so the outer bracket
                // is closed only when it was opened. With no delivery triples, the WHERE keeps
                // just the open-line test.
                if (separator == "\r\n OR ( ")
                    queryBuilder.Append(" ) ");

                // Grouping by the three key columns gives one row per sales line, which the two
                // SUMs in the select list need.
                queryBuilder.Append("\r\n GROUP BY ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", TordeniaPickListProposalLineColumnNames.ObjType);
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", TordeniaPickListProposalLineColumnNames.DocEntry);
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", TordeniaPickListProposalLineColumnNames.LineNum);
            }

            if (hasInvoice)
            {
                // hasDelivery is true here only when a proposal line had BaseType "17", because
                // the forced setting above applies only when there were no invoice lines.
                if (hasDelivery)
                {
                    // UNION joins the delivery and invoice result sets; both selects must keep the
                    // same column count and order.
                    queryBuilder.Append("\r\n UNION ");
                }
                //Invoices
                queryBuilder.Append("SELECT ");
                // Lines with BaseType "13" are looked up in INV1, and the columns are in the same
                // order as the delivery part.
                SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", TordeniaPickListProposalLineColumnNames.ObjType);
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", TordeniaPickListProposalLineColumnNames.DocEntry);
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", TordeniaPickListProposalLineColumnNames.LineNum);
                queryBuilder.Append(", SUM( ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", TordeniaPickListProposalLineColumnNames.OpenQty);
                // The arithmetic is the same as in the delivery part. For example, a line with
                // OpenQty 10 and one lock row of 4 gives 6.
                queryBuilder.Append(" ) - SUM( ", queryBuilder.IFNULL, "( ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_DOLL", TordeniaDocumentLineLock.ColumnNames.LockedQuantity);
                queryBuilder.Append(", 0 ) ) AS ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("OpenQty"));

                queryBuilder.Append("\r\n FROM ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("INV1"));

                queryBuilder.Append("\r\n LEFT JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
                queryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, TordeniaDocumentLineLock.TordeniaDocumentLineLockTable, TordeniaDocumentLineLock.ColumnNames.ObjType);
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", TordeniaPickListProposalLineColumnNames.ObjType);
                queryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, TordeniaDocumentLineLock.TordeniaDocumentLineLockTable, TordeniaDocumentLineLock.ColumnNames.DocEntry);
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", TordeniaPickListProposalLineColumnNames.DocEntry);
                queryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, TordeniaDocumentLineLock.TordeniaDocumentLineLockTable, TordeniaDocumentLineLock.ColumnNames.LineNum);
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", TordeniaPickListProposalLineColumnNames.LineNum);

                // The invoice part has no line status filter, so its WHERE starts with the first
                // invoice triple; at least one invoice line exists here, because hasInvoice is set
                // only when one was found.
                String separator = "\r\n WHERE ( ";
                // Only invoice lines add triples here; delivery lines were written in the part
                // above.
                foreach (TordeniaPickListProposalLine proposalLine in list)
                {
                    if (proposalLine.BaseType == ((Int32)DocType.invoice).ToString())
                    {
                        queryBuilder.Append(separator);
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", TordeniaPickListProposalLineColumnNames.ObjType);
                        queryBuilder.Append(" = " + queryBuilder.AsString(proposalLine.BaseType));
                        queryBuilder.Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", TordeniaPickListProposalLineColumnNames.DocEntry);
                        queryBuilder.Append(" = " + proposalLine.BaseEntry);
                        queryBuilder.Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", TordeniaPickListProposalLineColumnNames.LineNum);
                        queryBuilder.Append(" = " + proposalLine.BaseLine);
                        queryBuilder.Append(" ) ");
                        separator = "\r\n OR ( ";
                    }
                }

                queryBuilder.Append("\r\n GROUP BY ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", TordeniaPickListProposalLineColumnNames.ObjType);
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", TordeniaPickListProposalLineColumnNames.DocEntry);
                queryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", TordeniaPickListProposalLineColumnNames.LineNum);
            }
            // The result is the text of the statement, built from one part or from two parts
            // joined by UNION.
            return queryBuilder.ToString();
        }
        #endregion
        #region
        /// <summary>
        /// Returns only query text without any assinged parameters.
        /// </summary>
        /// <param name="waveKey"></param>
        /// <returns></returns>
        public static String GetQueryGetPickListsForWave(Int32 waveKey, DbTool dbTool)
        {
            // The column references use the literal "TORDENIA_PLHE", which equals
            // TordeniaPickListHeaderTable; the two must stay the same.
            DbQueryBuilder query = dbTool.GetQueryBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DocEntry");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaPickListHeader.TordeniaPickListHeaderTable));
            // The builder's TableUpdateLock text is placed right after the table name, where a
            // table hint goes.
            query.Append(query.TableUpdateLock);
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "WaveKey");
            query.Append(" = ");
            // The wave key is inlined as a literal formatted with the DbTool's culture, so the
            // text needs no parameters.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, dbTool.CultureInfo));
            return query.ToString();
        }

        /// <summary>
        /// An empty collection yields "IN (  )", which is not valid SQL; callers must pass at least
        /// one entry.
        /// </summary>
        public static String GetQueryGetPickPackRemarksForPickList(Collection<Int32> pickListDocEntries, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListHeader.TordeniaPickListHeaderTable, TordeniaPickListHeader.ColumnNames.PickPackRemarks);
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaPickListHeader.TordeniaPickListHeaderTable));
            // The builder's WITH_NOLOCK text follows the table name.
            query.Append(query.WITH_NOLOCK);
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListHeader.TordeniaPickListHeaderTable, TordeniaPickListHeader.ColumnNames.DocEntry);
            query.Append(" IN ( ");
            // The separator starts empty and becomes a comma after the first entry. For example,
            // entries 4 and 7 give "IN ( 4,7 )".
            String separator = "";
            foreach (Int32 pickListDocEntry in pickListDocEntries)
            {
                query.Append(separator);
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, dbTool.CultureInfo));
                separator = ",";
            }
            query.Append(" ) ");

            return query.ToString();
        }

        /// <summary>
        /// Only open picklists of the wave contribute remarks.
        /// </summary>
        public static String GetQueryGetPickPackRemarksForWave(Int32 waveKey, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListHeader.TordeniaPickListHeaderTable, TordeniaPickListHeader.ColumnNames.PickPackRemarks);
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaPickListHeader.TordeniaPickListHeaderTable));
            // The builder's WITH_NOLOCK text follows the table name.
            query.Append(query.WITH_NOLOCK);
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListHeader.TordeniaPickListHeaderTable, TordeniaPickListHeader.ColumnNames.WaveKey);
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, dbTool.CultureInfo));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListHeader.TordeniaPickListHeaderTable, TordeniaPickListHeader.ColumnNames.DocStatus);
            query.Append(" = ");
            // The literal "O" has the same value as DocumentStatus.IS_OPEN.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Returns the component codes flagged with U_TORDENIA_BCMP = 'Y' for the given parent
        /// item.
        /// </summary>
        public static string GetQueryGetBaseComponent(string parentItemCode, CultureInfo dbCulture)
        {
            // Plain StringBuilder; both values are inlined as literals formatted with dbCulture.
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");

            SqlCommandHelper.AddTableColumnName(query, "ITT1", "Code");

            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("ITT1"));
            query.Append(" WHERE ");
            // Only component rows whose U_TORDENIA_BCMP is 'Y' are returned.
            SqlCommandHelper.AddTableColumnName(query, "ITT1", "U_TORDENIA_BCMP");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCulture));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "ITT1", "Father");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parentItemCode, dbCulture));

            return query.ToString();
        }

        /// <summary>
        /// Returns all component rows of the parent item in VisOrder, the display order of the bill
        /// of materials.
        /// </summary>
        public static string GetQueryGetBomComponents(string parentItemCode, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder();

            // The fluent builder writes the whole statement in one chain. CRLF only adds line
            // breaks to the text, and the select list holds seven ITT1 columns.
            query.Select
                .EscTableColumnName("ITT1", "Code").CRLF.Comma
                .EscTableColumnName("ITT1", "Quantity").CRLF.Comma
                .EscTableColumnName("ITT1", "U_TORDENIA_BCMP").CRLF.Comma
                .EscTableColumnName("ITT1", "U_TORDENIA_HBLU").CRLF.Comma
                .EscTableColumnName("ITT1", "U_TORDENIA_QTYTOLPCT").CRLF.Comma
                .EscTableColumnName("ITT1", "U_TORDENIA_OWORSTARTCOND").CRLF.Comma
                .EscTableColumnName("ITT1", "Type").CRLF
            .From.EscTableName("ITT1").CRLF
            .Where.EscTableColumnName("ITT1", "Father").Eq.String_(parentItemCode)
            .OrderBy.EscTableColumnName("ITT1", "VisOrder");
            // The result is the text of the statement; nothing is executed here.
            return query.ToString();
        }
        #endregion
        #region
        /// <summary>
        /// Returns the proposal header only when it is closed; an open proposal gives no rows.
        /// </summary>
        internal static String GetQueryGetClosedPicklistProposal(Int32 proposalEntry, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();

            // SELECT * returns every column of the proposal header table.
            query.Append("SELECT *");

            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaPickListProposalHeader.TordeniaPickListProposalHeaderTable));

            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListProposalHeader.TordeniaPickListProposalHeaderTable, TordeniaPickListProposalHeader.ColumnNames.DocEntry);
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(proposalEntry, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListProposalHeader.TordeniaPickListProposalHeaderTable, TordeniaPickListProposalHeader.ColumnNames.DocStatus);
            query.Append(" = ");
            // DocumentStatus.IS_CLOSED is "C".
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(DocumentStatus.IS_CLOSED, cultureDatabase));

            return query.ToString();
        }

        /// <summary>
        /// Sums moved quantities per picklist. Each null filter is left out, and with both null the
        /// query covers all picklists.
        /// </summary>
        internal static String GetQueryGetColliForPickList(Int32? pickListDocEntry, Int32? luid, CultureInfo cultureDatabase, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder();

            // Each picklist's moved quantity is summed over its lines, through the poll matrix,
            // into the move lines.
            query.Append("SELECT SUM (");
            SqlCommandHelper.AddTableColumnName(query, TordeniaMoveLine.TordeniaMoveLineTable, TordeniaMoveLine.ColumnNames.Quantity);
            query.Append(" ) AS ");
            query.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListLine.TordeniaPickListLineTable, TordeniaPickListLine.ColumnNames.DocEntry);
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaPickListLine.TordeniaPickListLineTable));
            // These are inner joins, so a picklist line without poll matrix rows or move lines
            // adds nothing. A picklist with no moves at all gets no row rather than a row with 0.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaLogisticsPollMatrix.TordeniaLogisticsPollMatrixTable));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaLogisticsPollMatrix.TordeniaLogisticsPollMatrixTable, TordeniaLogisticsPollMatrix.ColumnNames.PickListDocEntry);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListLine.TordeniaPickListLineTable, TordeniaPickListLine.ColumnNames.DocEntry);
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaLogisticsPollMatrix.TordeniaLogisticsPollMatrixTable, TordeniaLogisticsPollMatrix.ColumnNames.PickListLineNum);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListLine.TordeniaPickListLineTable, TordeniaPickListLine.ColumnNames.LineNum);

            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName(TordeniaMoveLine.TordeniaMoveLineTable));
            // The builder's WITH_NOLOCK text follows the move line table name.
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaMoveLine.TordeniaMoveLineTable, TordeniaMoveLine.ColumnNames.DocEntry);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaLogisticsPollMatrix.TordeniaLogisticsPollMatrixTable, TordeniaLogisticsPollMatrix.ColumnNames.MoveDocEntry);
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaMoveLine.TordeniaMoveLineTable, TordeniaMoveLine.ColumnNames.LineNum);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaLogisticsPollMatrix.TordeniaLogisticsPollMatrixTable, TordeniaLogisticsPollMatrix.ColumnNames.MoveLineNum);

            // The prefix turns to AND after the first condition so that either filter can stand
            // alone.
            string wherePrefix = " WHERE ";
            if (pickListDocEntry != null)
            {
                query.Append(wherePrefix);
                SqlCommandHelper.AddTableColumnName(query, TordeniaPickListLine.TordeniaPickListLineTable, TordeniaPickListLine.ColumnNames.DocEntry);
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry.Value, cultureDatabase));
                wherePrefix = " AND ";
            }
            if (luid != null)
            {
                query.Append(wherePrefix);
                // The load unit filter tests the destination load unit of the move line.
                SqlCommandHelper.AddTableColumnName(query, TordeniaMoveLine.TordeniaMoveLineTable, TordeniaMoveLine.ColumnNames.DestLogUnitIdentKey);
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, cultureDatabase));
            }

            // Grouping by picklist DocEntry gives one Quantity row per picklist. For example,
            // moves of 5 and 3 on one picklist give 8.
            query.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(query, TordeniaPickListLine.TordeniaPickListLineTable, TordeniaPickListLine.ColumnNames.DocEntry);
            return query.ToString();
        }
        #endregion

        /// <summary>
        /// Appends a condition that drops items frozen at the current time; operand is the joining
        /// keyword, such as AND or WHERE, and is written as given.
        /// </summary>
        public static void GetFrozenItemFilterSQLWherePart(DbQueryBuilder qb, string operand)
        {
            // qb is checked before anything is appended to it.
            Validate.IsNotNull(qb, "DbQueryBuilder");

            // An item counts as frozen when frozenFor is 'Y' and now lies inside the window. A
            // null start or end leaves that side open, and the end is moved one day on, so
            // frozenTo acts as the last frozen day inclusive, e.g. frozenTo of the 10th still
            // freezes all day on the 10th.
            qb.Append("\r\n ", operand, " NOT ( ",
                qb.AsIdentifier(TordeniaOITM.Name, TordeniaOITM.ColumnNames.frozenFor), " = ", qb.AsString("Y"), " AND ( ( ",
                qb.AsIdentifier(TordeniaOITM.Name, TordeniaOITM.ColumnNames.frozenFrom),
                " IS NULL", " OR ", qb.DateTimeCurrent(), " >= ", qb.AsIdentifier(TordeniaOITM.Name, TordeniaOITM.ColumnNames.frozenFrom), " ) AND ( ",
                qb.AsIdentifier(TordeniaOITM.Name, TordeniaOITM.ColumnNames.frozenTo),
                " IS NULL", " OR ", qb.DateTimeCurrent(), " < ", qb.DateTimeAtOffset(1, qb.AsIdentifier(TordeniaOITM.Name, TordeniaOITM.ColumnNames.frozenTo)), " ) )", " )");
        }
    }

    // Names of the tables and columns the queries above are built from.
    file static class TordeniaRouteHeader
    {
        public static class ColumnNames
        {
            public const string Description = "Description";
            public const string DocEntry = "DocEntry";
            public const string DocStatus = "DocStatus";
            public const string LoadingDock = "LoadingDock";
            public const string RouteDate = "RouteDate";
            public const string RouteStatus = "RouteStatus";
        }
        /// <summary>
        /// The route header table name, used in the route query.
        /// </summary>
        public const string TordeniaRouteHeaderTable = "TORDENIA_RTHE";
    }
    file static class TordeniaPickListHeader
    {
        public static class ColumnNames
        {
            public const string DocEntry = "DocEntry";
            public const string DocStatus = "DocStatus";
            public const string PickListProposalEntry = "PickListProposalEntry";
            public const string PickPackRemarks = "PickPackRemarks";
            public const string RouteKey = "RouteKey";
            public const string WaveKey = "WaveKey";
        }
        /// <summary>
        /// Some queries write the literal "TORDENIA_PLHE" instead of this constant, so both must
        /// keep the same value.
        /// </summary>
        public const string TordeniaPickListHeaderTable = "TORDENIA_PLHE";
    }
    file static class TordeniaPickListProposalHeader
    {
        public static class ColumnNames
        {
            public const string DocEntry = "DocEntry";
            public const string DocStatus = "DocStatus";
        }
        /// <summary>
        /// The proposal header table name, read by the closed proposal query.
        /// </summary>
        public const string TordeniaPickListProposalHeaderTable = "TORDENIA_PLPH";
    }
    file static class TordeniaLogisticsPollMatrix
    {
        public static class ColumnNames
        {
            public const string MoveDocEntry = "MoveDocEntry";
            public const string MoveLineNum = "MoveLineNum";
            public const string PickListDocEntry = "PickListDocEntry";
            public const string PickListLineNum = "PickListLineNum";
        }
        /// <summary>
        /// The poll matrix table name; its columns link picklist lines to move lines.
        /// </summary>
        public const string TordeniaLogisticsPollMatrixTable = "TORDENIA_LPLM";
    }
    file static class TordeniaWmsLoadingDock
    {
        public static class ColumnNames
        {
            public const string Code = "Code";
            public const string TordeniaWhsCode = "TordeniaWhsCode";
        }
        /// <summary>
        /// The loading dock table name, joined only when a warehouse filter is given.
        /// </summary>
        public const string TordeniaWmsLoadingDockTable = "TORDENIA_OSEL";
    }
    file static class TordeniaWmsWarehouse
    {
        public static class ColumnNames
        {
            public const string Code = "Code";
            public const string SboWhsCode = "SboWhsCode";
        }
        /// <summary>
        /// The warehouse table name; its SboWhsCode column carries the warehouse filter.
        /// </summary>
        public const string TordeniaWmsWarehouseTable = "TORDENIA_OSWH";
    }
    file static class TordeniaOITM
    {
        public static class ColumnNames
        {
            public const string frozenFor = "frozenFor";
            public const string frozenFrom = "frozenFrom";
            public const string frozenTo = "frozenTo";
        }
        /// <summary>
        /// The table name that the frozen-item filter places before the frozen columns.
        /// </summary>
        public const string Name = "TORDENIA_OITM_MANAGED_BY_TORDENIA";
    }
    file static class TordeniaPickListLine
    {
        public static class ColumnNames
        {
            public const string DocEntry = "DocEntry";
            public const string LineNum = "LineNum";
            public const string LineStatus = "LineStatus";
        }
        /// <summary>
        /// The picklist line table name, used in the route and moved-quantity queries.
        /// </summary>
        public const string TordeniaPickListLineTable = "TORDENIA_PLLI";
    }
    file static class TordeniaMoveLine
    {
        public static class ColumnNames
        {
            public const string DestLogUnitIdentKey = "DestLogUnitIdentKey";
            public const string DocEntry = "DocEntry";
            public const string LineNum = "LineNum";
            public const string Quantity = "Quantity";
        }
        /// <summary>
        /// The move line table name; its DestLogUnitIdentKey is counted per route and filtered per
        /// load unit.
        /// </summary>
        public const string TordeniaMoveLineTable = "TORDENIA_MVLI";
    }
    file static class TordeniaDocumentLineLock
    {
        public static class ColumnNames
        {
            public const string DocEntry = "DocEntry";
            public const string LineNum = "LineNum";
            public const string LockedQuantity = "LockedQuantity";
            public const string ObjType = "ObjType";
        }
        /// <summary>
        /// The open quantity query also writes the literal "TORDENIA_DOLL" for this table, so both
        /// must keep the same value.
        /// </summary>
        public const string TordeniaDocumentLineLockTable = "TORDENIA_DOLL";
    }
    /// <summary>
    /// These column names are used for both RDR1 and INV1 in the open quantity query.
    /// </summary>
    file static class TordeniaPickListProposalLineColumnNames
    {
        public const string DocEntry = "DocEntry";
        public const string LineNum = "LineNum";
        public const string LineStatus = "LineStatus";
        public const string ObjType = "ObjType";
        public const string OpenQty = "OpenQty";
    }
    /// <summary>
    /// The status codes written as literals into the picklist, route and proposal queries.
    /// </summary>
    file static class DocumentStatus
    {
        public const string IS_CLOSED = "C";
        public const string IS_OPEN = "O";
    }
    /// <summary>
    /// Each value is turned into its number as text and compared with a proposal line's BaseType;
    /// 17 selects the RDR1 part and 13 the INV1 part.
    /// </summary>
    file enum DocType
    {
        invoice = 13,
        delivery = 17
    }
}
