/*
 * Builds SQL text for proposal quantities, proposal status, scale listings and document line
 * lists. Most methods take a fresh DbQueryBuilder from the DbTool and append clauses to it in
 * order. One method writes into a StringBuilder through SqlCommandHelper instead. The two
 * proposal-info queries follow one pattern: left join a grouped subquery that sums open
 * TORDENIA_PLPL quantities per base line, join allocated batches, and restrict to the requested
 * document lines. The line-listing method sends production orders to their own query, which adds a
 * LineNum -1 row for orders of type "D".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Builds the query for transfer request lines with their open proposal quantity. Each
        /// listed line yields one row per allocated batch, or a single row when it has none.
        /// </summary>
        public static string GetQueryGetWhsTransferRequestDocLinesInfoForProposalInfo(List<DocumentLineRef> listOfDocLines, List<int> proposalEntries, bool excludeLinesOnProposal, DbTool dbTool)
        {
            const string OWTQ = "OWTQ";
            const string WTQ1 = "WTQ1";
            const string BATCH = "BATCH";
            // TORDENIA_PLPL is both the real table read inside the subquery and the alias given to
            // the grouped subquery, so outer references to TORDENIA_PLPL.OpenQty read the summed
            // value rather than a single proposal line.
            const string TORDENIA_PLPL = "TORDENIA_PLPL";
            // Statements below append to this one builder in sequence, and the if blocks insert
            // text into the middle of the query, so the order of these statements is part of the
            // SQL and must not be rearranged.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            // Header columns come from OWTQ and line columns from WTQ1. The statement then opens
            // the derived table and stops inside its WHERE, so the optional proposal filter below
            // lands in the subquery.
            queryBuilder.Select
                .EscTableColumnNameWithAlias(OWTQ, "DocEntry", "DocEntry").Comma
                .EscTableColumnNameWithAlias(OWTQ, "DocDueDate", "DocDueDate").Comma
                .EscTableColumnNameWithAlias(OWTQ, "CardCode", "CardCode").Comma
                .EscTableColumnNameWithAlias(OWTQ, "DocNum", "DocNum").Comma
                .EscTableColumnNameWithAlias(OWTQ, "DocDueDate", "DocDueDate").Comma

                .EscTableColumnNameWithAlias(WTQ1, "LineNum", "LineNum").Comma
                .EscTableColumnNameWithAlias(WTQ1, "OpenQty", "OpenQty").Comma
                .EscTableColumnNameWithAlias(WTQ1, "ItemCode", "ItemCode").Comma
                .EscTableColumnNameWithAlias(WTQ1, "U_TORDENIA_BAC1", "U_TORDENIA_BAC1").Comma
                .EscTableColumnNameWithAlias(WTQ1, "U_TORDENIA_BAC2", "U_TORDENIA_BAC2").Comma
                .EscTableColumnNameWithAlias(WTQ1, "U_TORDENIA_BAC3", "U_TORDENIA_BAC3").Comma
                .EscTableColumnNameWithAlias(WTQ1, "U_TORDENIA_BAV1", "U_TORDENIA_BAV1").Comma
                .EscTableColumnNameWithAlias(WTQ1, "U_TORDENIA_BAV2", "U_TORDENIA_BAV2").Comma
                .EscTableColumnNameWithAlias(WTQ1, "U_TORDENIA_BAV3", "U_TORDENIA_BAV3").Comma
                .EscTableColumnNameWithAlias(WTQ1, "NumPerMsr", "NumPerMsr").Comma
                .EscTableColumnNameWithAlias(WTQ1, "FromWhsCod", "FromWhsCod").Comma
                .EscTableColumnNameWithAlias(WTQ1, "VisOrder", "VisOrder").Comma
                .EscTableColumnNameWithAlias(TORDENIA_PLPL, "OpenQty", "TORDENIA_PLPLOpenQty")
                .CRLF.From.EscTableName(OWTQ)
                .CRLF.LeftJoin.EscTableName(WTQ1)
                .On.EscTableColumnName(WTQ1, "DocEntry").Eq.EscTableColumnName(OWTQ, "DocEntry")
                .CRLF.LeftJoin.Append(" (").Select
                    .Append("SUM(").EscTableColumnName(TORDENIA_PLPL, "OpenQty").Append(") AS").EscColumnName("OpenQty").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseEntry").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseType").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseLine")
                    .CRLF.From.EscTableName(TORDENIA_PLPL)
                    .CRLF.Where.EscTableColumnName(TORDENIA_PLPL, "LineStatus").Eq.Append(queryBuilder.AsOwnType("O"));

            // When proposalEntries is null or empty, every open proposal line counts towards the
            // total. Otherwise only lines on the listed proposals count.
            if (proposalEntries != null && proposalEntries.Count > 0)
            {
                // This condition sits inside the subquery, so it limits which proposals are
                // summed, not which lines are returned. With entries 5 and 7, a line proposed for
                // 3 on proposal 5 and for 4 on proposal 9 gets a sum of 3.
                queryBuilder.And.EscTableColumnName(TORDENIA_PLPL, "DocEntry").AppendFormat(" IN ({0})", queryBuilder.AsOwnType(proposalEntries));
            }

            // Grouping by BaseEntry, BaseType and BaseLine gives at most one summed row per
            // document line, so this join never multiplies lines. The joined batch rows are
            // matched on AllocatEnt, AllocateLn and AllocateTp. Each requested pair becomes
            // "(DocEntry = x) AND (LineNum = y)" joined by OR. For lines (12,0) and (12,3) the
            // first pair is (WTQ1.DocEntry = 12) AND (WTQ1.LineNum = 0). AND binds tighter than
            // OR, and the outer parentheses keep any later AND applying to the whole group.
            queryBuilder.GroupBy
                    .EscTableColumnName(TORDENIA_PLPL, "BaseEntry").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseType").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseLine")
                    .CRLF.Append(" )  AS ").EscTableName(TORDENIA_PLPL)
                .On.EscTableColumnName(WTQ1, "DocEntry").Eq.EscTableColumnName(TORDENIA_PLPL, "BaseEntry")
                    .And.EscTableColumnName(WTQ1, "LineNum").Eq.EscTableColumnName(TORDENIA_PLPL, "BaseLine")
                    .And.EscTableColumnName(WTQ1, "ObjType").Eq.EscTableColumnName(TORDENIA_PLPL, "BaseType")
                .CRLF.Append(GetAllocatedBatchJoinSelectPart(BATCH, null, null, null, dbTool.CultureInfo))
                    .AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(BATCH, "AllocatEnt"), SqlCommandHelper.EscapeTableColumnName(WTQ1, "DocEntry"))
                    .AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(BATCH, "AllocateLn"), SqlCommandHelper.EscapeTableColumnName(WTQ1, "LineNum"))
                    .AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(BATCH, "AllocateTp"), SqlCommandHelper.EscapeTableColumnName(WTQ1, "ObjType"))
                .Where.Append("(").Append(string.Join(
                                               " OR ",
                                               listOfDocLines.Select(
                                                   line =>
                                                   " (" + SqlCommandHelper.EscapeTableColumnName(WTQ1, "DocEntry")
                                                   + " = " + line.DocEntry + ") AND ("
                                                   + SqlCommandHelper.EscapeTableColumnName(WTQ1, "LineNum")
                                                   + " = " + line.LineNum + ") "))).Append(")");

            // Lines with no open proposal get null from the left join, and IFNULL turns that into
            // 0 so they stay in the result. A line is dropped once its proposed quantity reaches
            // its open quantity. For example, with OpenQty 10, a line already proposed for 6
            // remains and one proposed for 10 is excluded.
            if (excludeLinesOnProposal)
            {
                // The comparison is appended after the closing parenthesis of the line list, so it
                // applies to every listed line alike.
                queryBuilder.CRLF.And.AppendFormat("{0}({1}, 0)", queryBuilder.IFNULL, SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLPL, "OpenQty")).Append(" < ").EscTableColumnName(WTQ1, "OpenQty");
            }

            // A line with several allocated batches appears once per batch, each row carrying the
            // same summed proposal quantity.
            return queryBuilder.ToString();
        }


        /// <summary>
        /// Builds the query for production order components with their open proposal quantity and
        /// allocated batches. It adds one header-level row per order of type "D".
        /// </summary>
        public static string GetQueryGetProductionOrderDocLinesInfoForProposalInfo(List<DocumentLineRef> listOfDocLines, List<int> proposalEntries, bool excludeLinesOnProposal, DbTool dbTool)
        {
            const string OWOR = "OWOR";
            const string WOR1 = "WOR1";
            const string BATCH = "BATCH";
            const string TORDENIA_PLPL = "TORDENIA_PLPL";
            // The builder is built in the same order-dependent way as in the transfer request
            // query, and here it also carries a UNION with a second select.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            // Unlike the transfer request query, this select also returns batch number, expiry
            // date as BestBeforeDate, and allocated quantity. Each batch row therefore carries its
            // own AllocQty.
            queryBuilder.Select
                .EscTableColumnNameWithAlias(OWOR, "DocEntry", "DocEntry").Comma
                .EscTableColumnNameWithAlias(OWOR, "CardCode", "CardCode").Comma
                .EscTableColumnNameWithAlias(OWOR, "DocNum", "DocNum").Comma
                .EscTableColumnNameWithAlias(OWOR, "Warehouse", "Warehouse").Comma
                .EscTableColumnNameWithAlias(OWOR, "DueDate", "DueDate").Comma
                .EscTableColumnNameWithAlias(OWOR, "CmpltQty", "CmpltQty").Comma
                .EscTableColumnNameWithAlias(WOR1, "PlannedQty", "PlannedQty").Comma
                .EscTableColumnNameWithAlias(WOR1, "LineNum", "LineNum").Comma
                .EscTableColumnNameWithAlias(WOR1, "ItemCode", "ItemCode").Comma
                .EscTableColumnNameWithAlias(WOR1, "VisOrder", "VisOrder").Comma
                .EscTableColumnNameWithAlias(TORDENIA_PLPL, "OpenQty", "TORDENIA_PLPLOpenQty").Comma
                .EscTableColumnNameWithAlias(WOR1, "U_TORDENIA_BAC1", "U_TORDENIA_BAC1").Comma
                .EscTableColumnNameWithAlias(WOR1, "U_TORDENIA_BAC2", "U_TORDENIA_BAC2").Comma
                .EscTableColumnNameWithAlias(WOR1, "U_TORDENIA_BAC3", "U_TORDENIA_BAC3").Comma
                .EscTableColumnNameWithAlias(WOR1, "U_TORDENIA_BAV1", "U_TORDENIA_BAV1").Comma
                .EscTableColumnNameWithAlias(WOR1, "U_TORDENIA_BAV2", "U_TORDENIA_BAV2").Comma
                .EscTableColumnNameWithAlias(WOR1, "U_TORDENIA_BAV3", "U_TORDENIA_BAV3").Comma
                .EscTableColumnNameWithAlias(BATCH, "DistNumber", "BatchNumber").Comma
                .EscTableColumnNameWithAlias(BATCH, "ExpDate", "BestBeforeDate").Comma
                .EscTableColumnNameWithAlias(BATCH, "AllocQty", "AllocQty")
                .CRLF.From.EscTableName(OWOR)
                .CRLF.LeftJoin.EscTableName(WOR1)
                .On.EscTableColumnName(OWOR, "DocEntry").Eq.EscTableColumnName(WOR1, "DocEntry")
                .CRLF.LeftJoin.Append(" (").Select
                    .Append("SUM(").EscTableColumnName(TORDENIA_PLPL, "OpenQty").Append(") AS").EscColumnName("OpenQty").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseEntry").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseType").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseLine")
                    .CRLF.From.EscTableName(TORDENIA_PLPL)
                    .CRLF.Where.EscTableColumnName(TORDENIA_PLPL, "LineStatus").Eq.Append(queryBuilder.AsOwnType("O"));
            
            // As in the transfer request query, this filter only narrows which proposals are
            // summed in the first half.
            if (proposalEntries != null && proposalEntries.Count > 0)
            {
                queryBuilder.And.EscTableColumnName(TORDENIA_PLPL, "DocEntry").AppendFormat(" IN ({0})", queryBuilder.AsOwnType(proposalEntries));
            }

            // BaseType is compared to the production order type constant rather than to a line
            // column. The batch join appends the same constant directly as AllocateTp. The final
            // condition drops orders of type "D" from this half, since the union below reports
            // those at header level.
            queryBuilder.GroupBy
                    .EscTableColumnName(TORDENIA_PLPL, "BaseEntry").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseType").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseLine")
                    .CRLF.Append(" )  AS ").EscTableName(TORDENIA_PLPL)
                .On.EscTableColumnName(WOR1, "DocEntry").Eq.EscTableColumnName(TORDENIA_PLPL, "BaseEntry")
                    .And.EscTableColumnName(WOR1, "LineNum").Eq.EscTableColumnName(TORDENIA_PLPL, "BaseLine")
                    .And.EscTableColumnName(TORDENIA_PLPL, "BaseType").Eq.Append(queryBuilder.AsOwnType(SboObjectTypes.ProductionOrder))
                .CRLF.Append(GetAllocatedBatchJoinSelectPart(BATCH, null, null, null, dbTool.CultureInfo))
                    .AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(BATCH, "AllocatEnt"), SqlCommandHelper.EscapeTableColumnName(WOR1, "DocEntry"))
                    .AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(BATCH, "AllocateLn"), SqlCommandHelper.EscapeTableColumnName(WOR1, "LineNum"))
                    .AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(BATCH, "AllocateTp"), SboObjectTypes.ProductionOrder)
                .Where.Append("(").Append(string.Join(
                                               " OR ",
                                               listOfDocLines.Select(
                                                   line =>
                                                   " (" + SqlCommandHelper.EscapeTableColumnName(WOR1, "DocEntry")
                                                   + " = " + line.DocEntry + ") AND ("
                                                   + SqlCommandHelper.EscapeTableColumnName(WOR1, "LineNum")
                                                   + " = " + line.LineNum + ") "))).Append(")")
                .And.EscTableColumnName(OWOR, "Type").NotEq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("D", dbTool.CultureInfo));

            // The same exclusion is measured against PlannedQty of the component line. With
            // PlannedQty 8, a line proposed for 8 is dropped and a line with no proposal is kept.
            if (excludeLinesOnProposal)
            {
                queryBuilder.CRLF.And.AppendFormat("{0}({1}, 0)", queryBuilder.IFNULL, SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLPL, "OpenQty")).Append(" < ").EscTableColumnName(WOR1, "PlannedQty");
            }

            // The second half of the union returns one row per order of type "D" instead of one
            // per line. Its column list must match the first select in count, order and type. That
            // is why the line-level columns are filled with -1, 0 or null placeholders. Adding or
            // moving a column in one select without doing the same in the other breaks the union.
            queryBuilder.Union
                .Select.Distinct
                    .EscTableColumnNameWithAlias(OWOR, "DocEntry", "DocEntry").Comma
                    .EscTableColumnNameWithAlias(OWOR, "CardCode", "CardCode").Comma
                    .EscTableColumnNameWithAlias(OWOR, "DocNum", "DocNum").Comma
                    .EscTableColumnNameWithAlias(OWOR, "Warehouse", "Warehouse").Comma
                    .EscTableColumnNameWithAlias(OWOR, "DueDate", "DueDate").Comma
                    .EscTableColumnNameWithAlias(OWOR, "CmpltQty", "CmpltQty").Comma
                    .EscTableColumnNameWithAlias(OWOR, "PlannedQty", "PlannedQty").Comma
                    .Append(" -1 AS ").EscColumnName("LineNum").Comma
                    .EscTableColumnNameWithAlias(OWOR, "ItemCode", "ItemCode").Comma
                    .Append(" 0 AS ").EscColumnName("VisOrder").Comma
                    .EscTableColumnNameWithAlias(TORDENIA_PLPL, "OpenQty", "TORDENIA_PLPLOpenQty").Comma
                    .Append(" null AS ").EscColumnName("U_TORDENIA_BAC1").Comma
                    .Append(" null AS ").EscColumnName("U_TORDENIA_BAC2").Comma
                    .Append(" null AS ").EscColumnName("U_TORDENIA_BAC3").Comma
                    .Append(" null AS ").EscColumnName("U_TORDENIA_BAV1").Comma
                    .Append(" null AS ").EscColumnName("U_TORDENIA_BAV2").Comma
                    .Append(" null AS ").EscColumnName("U_TORDENIA_BAV3").Comma
                    .Append(" null AS ").EscColumnName("BatchNumber").Comma
                    .Append(" null AS ").EscColumnName("BestBeforeDate").Comma
                    .Append(" 0 AS ").EscColumnName("AllocQty")
                .CRLF.From.EscTableName(OWOR)
                .CRLF.LeftJoin.Append(" (").Select
                    .Append("SUM(").EscTableColumnName(TORDENIA_PLPL, "OpenQty").Append(") AS").EscColumnName("OpenQty").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseEntry").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseType").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseLine")
                    .CRLF.From.EscTableName(TORDENIA_PLPL)
                    .CRLF.Where.EscTableColumnName(TORDENIA_PLPL, "LineStatus").Eq.Append(queryBuilder.AsOwnType("O"));

            // The second half has its own subquery, so the proposal filter is repeated here. Both
            // copies must stay identical, or header rows and line rows would sum different
            // proposals.
            if (proposalEntries != null && proposalEntries.Count > 0)
            {
                queryBuilder.And.EscTableColumnName(TORDENIA_PLPL, "DocEntry").AppendFormat(" IN ({0})", queryBuilder.AsOwnType(proposalEntries));
            }

            // Header rows match proposals whose BaseLine is -1, the same value the select gives as
            // LineNum. Proposals stored against a component line therefore never count here. The
            // WHERE tests DocEntry only, so any listed line of a type "D" order brings in that
            // order's header row. Several listed lines of the same order still produce one row,
            // because the condition is an OR on the entry.
            queryBuilder.GroupBy
                    .EscTableColumnName(TORDENIA_PLPL, "BaseEntry").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseType").Comma
                    .EscTableColumnName(TORDENIA_PLPL, "BaseLine")
                    .CRLF.Append(" )  AS ").EscTableName(TORDENIA_PLPL)
                .On.EscTableColumnName(OWOR, "DocEntry").Eq.EscTableColumnName(TORDENIA_PLPL, "BaseEntry")
                    .And.Append(" -1 ").Eq.EscTableColumnName(TORDENIA_PLPL, "BaseLine")
                    .And.EscTableColumnName(TORDENIA_PLPL, "BaseType").Eq.Append(queryBuilder.AsOwnType(SboObjectTypes.ProductionOrder))
                .CRLF.Where.Append("(").Append(string.Join(
                                               " OR ",
                                               listOfDocLines.Select(
                                                   line =>
                                                   " (" + SqlCommandHelper.EscapeTableColumnName(OWOR, "DocEntry")
                                                   + " = " + line.DocEntry + ") "))).Append(")")
                .And.EscTableColumnName(OWOR, "Type").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("D", dbTool.CultureInfo));

            // For header rows the exclusion compares against the planned quantity of the order
            // itself, not of any line.
            if (excludeLinesOnProposal)
            {
                // For example, an order planned for 100 with 40 proposed at BaseLine -1 is kept;
                // with 100 proposed it is dropped.
                queryBuilder.CRLF.And.AppendFormat("{0}({1}, 0)", queryBuilder.IFNULL, SqlCommandHelper.EscapeTableColumnName(TORDENIA_PLPL, "OpenQty")).Append(" < ").EscTableColumnName(OWOR, "PlannedQty");
            }

            return queryBuilder.ToString();
        }


        /// <summary>
        /// Returns the header and line of every open proposal line with a positive quantity that is
        /// based on the given document line. An empty result means nothing is currently proposed
        /// for that line.
        /// </summary>
        public static string GetQueryGetPickListProposalStatusFromDoc(DocumentLineRef docLineRef, CultureInfo dbCultureInfo, DbTool dbTool)
        {
            // Every value is formatted with the dbCultureInfo argument. LineStatus "O" and
            // Quantity greater than 0 keep only open, non-zero proposal lines. A document line
            // whose proposals are all closed, or all for 0, returns no rows. All columns of both
            // tables come back through the single asterisk.
            return dbTool.GetQueryBuilder().Select.Append(" * ")
                   .CRLF.From.EscTableName("TORDENIA_PLPH").CRLF.LeftJoin.EscTableName("TORDENIA_PLPL")
                   .On.EscTableColumnName("TORDENIA_PLPL", "DocEntry").Eq.EscTableColumnName("TORDENIA_PLPH", "DocEntry")
                   .CRLF.Where.EscColumnName("BaseEntry").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docLineRef.DocEntry, dbCultureInfo))
                   .And.EscColumnName("BaseLine").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docLineRef.LineNum, dbCultureInfo))
                   .And.EscColumnName("BaseType").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docLineRef.DocType, dbCultureInfo))
                   .And.EscColumnName("LineStatus").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCultureInfo))
                   .And.EscColumnName("Quantity").Gt.Append(SqlCommandHelper.FormatAndEscapeColumnValue(0, dbCultureInfo))
                   .ToString();
        }

        /// <summary>
        /// Lists scales together with their weighing room and warehouse code. Both filters are
        /// optional: a null active flag or an empty room code applies no restriction.
        /// </summary>
        public static string GetQueryGetAllScalesOfWeighingRooms(string oseTordeniaWeighingRoomCode, bool? active, CultureInfo dbCultureInfo)
        {
            // A plain StringBuilder is used here, so this query needs no DbTool, only the culture
            // used to format filter values.
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            // Code and Name come from TORDENIA_OSSC, IsActive from TORDENIA_OSSL, and
            // TordeniaWhsCode from TORDENIA_OSEL under the alias TordeniaWarehouseCode.
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OSSC", "Code", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OSSC", "Name", "Name");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OSSL", "IsActive", "IsActive"); //IsActive-Y/N
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWarehouseCode");
            sb.Append(" FROM ");
            // Both joins are inner joins. A row appears only when a TORDENIA_OSEL row has a
            // matching TORDENIA_OSSC code and a TORDENIA_OSSL row whose Code equals its
            // ParentCode.
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSC"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "Code");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSC", "Code");
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "Code");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "ParentCode");

            // This holds the keyword to put before the next condition. It starts as WHERE and
            // becomes AND once a condition has been written, so either filter can appear alone or
            // both together.
            string and = " WHERE ";

            // The filter tests TORDENIA_OSSC.IsActive, whereas the IsActive column in the result
            // is read from TORDENIA_OSSL.
            if (active.HasValue)
            {
                sb.Append(and);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSC", "IsActive");
                sb.Append(" = ");
                // The nullable flag is stored as "Y" or "N" in the column.
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(active.Value ? "Y" : "N", dbCultureInfo));
                and = " AND ";
            }

            // Null and empty strings are treated alike and add no condition. With active true and
            // code R1, both conditions are written, WHERE before the flag and AND before
            // ParentCode. With active null and code R1, only the ParentCode condition follows
            // WHERE.
            if (!String.IsNullOrEmpty(oseTordeniaWeighingRoomCode))
            {
                sb.Append(and);
                sb.Append(SqlCommandHelper.EscapeColumnName("ParentCode"));
                sb.Append(" = ");
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(oseTordeniaWeighingRoomCode, dbCultureInfo));
            }

            // There is no ORDER BY, so the row order is left to the database.
            return sb.ToString();
        }

        /// <summary>
        /// The first half returns component lines only when the line warehouse equals the order
        /// warehouse, and skips orders of type "D". The second half returns one row with LineNum -1
        /// for each order of type "D" that has at least one line, because of the inner join.
        /// </summary>
        public static string GetQueryGetDocumentLinesDocEntryLineNumByProductionOrders(Collection<DocumentRef> docRefs, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
            // In the first half, requiring OWOR.Warehouse to equal WOR1.wareHouse also drops
            // orders with no lines, because a null line warehouse never compares equal. The entry
            // list is the DocEntry values joined with ", ". In the second half, the inner join
            // yields one row per line and DISTINCT collapses them. An order 50 of type "D" with
            // three lines gives a single (50, -1) row. UNION without ALL also removes any
            // duplicate pairs across both halves.
            queryBuilder.Select.EscTableColumnNameWithAlias("OWOR", "DocEntry", "DocEntry").Comma.EscTableColumnNameWithAlias("WOR1", "LineNum", "LineNum")
                        .CRLF.From.EscTableName("OWOR")
                        .CRLF.LeftJoin.EscTableName("WOR1").On.EscTableColumnName("OWOR", "DocEntry").Eq.EscTableColumnName("WOR1", "DocEntry")
                        .CRLF.Where.EscTableColumnName("OWOR", "DocEntry").In.AppendFormat("( {0} ) ", string.Join(", ", docRefs.Select(sdr => sdr.DocEntry)))
                        .And.EscTableColumnName("OWOR", "Warehouse").Eq.EscTableColumnName("WOR1", "wareHouse")
                        .And.EscTableColumnName("OWOR", "Type").NotEq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("D", dbTool.CultureInfo))
                        .Union
                            .Select.Distinct
                                .EscTableColumnNameWithAlias("OWOR", "DocEntry", "DocEntry").Comma.Append(" -1 AS ").EscColumnName("LineNum")
                            .CRLF.From.EscTableName("OWOR")
                            .CRLF.InnerJoin.EscTableName("WOR1").On.EscTableColumnName("OWOR", "DocEntry").Eq.EscTableColumnName("WOR1", "DocEntry")
                            .CRLF.Where.EscTableColumnName("OWOR", "DocEntry").In.AppendFormat("( {0} ) ", string.Join(", ", docRefs.Select(sdr => sdr.DocEntry)))
                            .And.EscTableColumnName("OWOR", "Type").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("D", dbTool.CultureInfo));
            

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns DocEntry and LineNum for every line of the given documents. The lines table is
        /// chosen by object type, except for production orders.
        /// </summary>
        public static string GetQueryGetDocumentLinesDocEntryLineNumByDocEntries(Collection<DocumentRef> docRefs,
                                                                             SboObjectType objType, DbTool dbTool)
        {
            // Production orders need the header-level -1 rows, so they use their own query instead
            // of the generic lines table.
            if (objType == SboObjectType.ProductionOrders)
            {
                return GetQueryGetDocumentLinesDocEntryLineNumByProductionOrders(docRefs, dbTool);
            }

            // The object type decides which lines table is read and qualified in every column
            // reference below.
            string linesTable = GetLinesTableNameByObjectType(objType);

            // The builder is used only as an append target here; the SQL keywords are written as
            // literal text.
            var query = dbTool.GetQueryBuilder();

            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, linesTable, "DocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, linesTable, "LineNum");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(linesTable));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, linesTable, "DocEntry");
            query.Append(" IN ( ");
            // IN only tests membership, so a DocEntry listed twice in docRefs does not repeat its
            // lines.
            query.Append(string.Join(", ", docRefs.Select(sdr => sdr.DocEntry)));
            query.Append(" ) ");
            // The rows come back grouped by document and in the order the lines are displayed, not
            // by LineNum.
            query.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, linesTable, "DocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, linesTable, "VisOrder");

            return query.ToString();
        }


        /// <summary>
        /// Finds open transfer request lines whose U_TORDENIA_PRDE holds one of the given order
        /// entries. The builder is returned rather than text, so the caller can still extend the
        /// query.
        /// </summary>
        public static DbQueryBuilder GetInventoryTransferRequestDocEntryLineNumByProductionOrder(Collection<DocumentRef> docRefs, DbTool dbTool)
        {
            // AppendConstantValues formats both the single status "O" and the sequence of
            // production order entries. U_TORDENIA_PRDE is compared to those entries. Unlike the
            // generic line query, rows are ordered by DocEntry and then LineNum, not by VisOrder.
            return dbTool.GetQueryBuilder()
                        .Select.EscTableColumnName("WTQ1", "DocEntry").Comma.EscTableColumnName("WTQ1", "LineNum")
                        .CRLF.From.EscTableName("WTQ1")
                        .CRLF.Where.EscTableColumnName("WTQ1", "LineStatus").Eq.AppendConstantValues("O")
                        .CRLF.And.EscTableColumnName("WTQ1", "U_TORDENIA_PRDE").Append(" IN ( ").AppendConstantValues(docRefs.Select(sdr => sdr.DocEntry)).Append(" ) ")
                        .CRLF.OrderBy.EscTableColumnName("WTQ1", "DocEntry").Comma.EscTableColumnName("WTQ1", "LineNum");
        }
    }
}
