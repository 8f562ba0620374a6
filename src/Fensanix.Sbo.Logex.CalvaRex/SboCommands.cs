/*
 * Builds SQL text for warehouse picking, replenishment and pick list proposal handling, and
 * returns it as strings or query builders for callers to run. Most methods start from
 * dbTool.GetQueryBuilder and choose the SQL Server or HANA form by checking for HanaQueryBuilder
 * or reading DbServerType. The sales order, reserve invoice and production order line queries
 * share private helpers for the SELECT list, the not-locked quantity expression and a derived
 * batch allocation join, so they expose the same column names to one reader. Other methods update
 * proposal and pick list headers, most of them raising Version, or delete proposal lines and their
 * lock rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;

namespace Fensanix.Sbo.Logex.CalvaRex
{
    /// <summary>
    /// Holds no fields, and every method creates its own builder or StringBuilder, so calls share
    /// no state and can be made in any order. Nothing is executed here. Callers run the returned
    /// text or builder on a connection and in a transaction of their choosing. Several queries
    /// build their WHERE and ORDER BY from fragments that must come in a fixed order, so a change
    /// to one helper can affect several public queries.
    /// </summary>
    public static class SboCommands
    {
        /// <summary>
        /// Wraps the escaped view name in SELECT * FROM and adds no WHERE or ORDER BY. The view
        /// alone decides which move orders come back and which columns they have, and rows arrive
        /// in whatever order the server returns them.
        /// </summary>
        internal static string GetQueryGetMoveOrdersToClose(string viewName, DbTool dbTool)
        {
            return dbTool.GetQueryBuilder().Select.Append(" * ").From.Append(SqlCommandHelper.EscapeTableName(viewName)).ToString();
        }

        /// <summary>
        /// Has the same SELECT * shape as the move-order reader. Any filtering of rack-pick stock
        /// headed for production has to live in the view whose name is passed in, because this
        /// method adds no condition of its own.
        /// </summary>
        internal static string GetStockToMoveFromRackPickToProduction(string viewName, DbTool dbTool)
        {
            return dbTool.GetQueryBuilder().Select.Append(" * ").From.Append(SqlCommandHelper.EscapeTableName(viewName)).ToString();
        }

        /// <summary>
        /// Again only SELECT * over the escaped view name. The view defines both the consignment
        /// stock rows and their columns, so a caller that needs a new column changes the view, not
        /// this method.
        /// </summary>
        internal static string GetStockToMoveFromConsignment(string viewName, DbTool dbTool)
        {
            return dbTool.GetQueryBuilder().Select.Append(" * ").From.Append(SqlCommandHelper.EscapeTableName(viewName)).ToString();
        }

        /// <summary>
        /// Returns Code and LocationType for each storage location whose LocationType is not NULL.
        /// Callers can therefore map codes to types without null checks. The aliases keep the
        /// output names equal to the source column names, so readers can address the columns by
        /// their plain names.
        /// </summary>
        public static string GetLocationsWithLocationTypes(DbTool dbTool)
        {
            return dbTool.GetQueryBuilder().Select
                .EscTableColumnNameWithAlias("TORDENIA_OSSL", "LocationType", "LocationType")
                .Comma.EscTableColumnNameWithAlias("TORDENIA_OSSL", "Code", "Code")
                .CRLF.From.EscTableName("TORDENIA_OSSL").WithNoLock
                .CRLF.Where.EscTableColumnName("TORDENIA_OSSL", "LocationType").IsNotNull.ToString();
        }

        /// <summary>
        /// Works like the other view readers, but the name goes through the builder's EscTableName
        /// instead of SqlCommandHelper.EscapeTableName. The result is still every row and every
        /// column of the view, with no filter and no sort.
        /// </summary>
        internal static string GetQueryGetLocationsToReplenish(string viewName, DbTool dbTool)
        {
            return dbTool.GetQueryBuilder().Select.Append(" * ").From.EscTableName(viewName).ToString();
        }

        /// <summary>
        /// Returns, per item in storage locations of the given type, the quantity still to
        /// replenish after subtracting the open move order quantity heading to that location. For
        /// example, 50 to replenish with 20 open gives 30. Only active locations are included.
        /// itemCodes must not be empty.
        /// </summary>
        internal static string GetStorageLocationItems(Collection<string> itemCodes,
            string locationType, DbTool dbTool)
        {
            // The builder is held in a variable because the chain below needs its IFNULL member
            // for the dialect's null function. It also needs its AsOwnType member to format the
            // item code list and the "O", "Y" and locationType literals.
            var qryBuilder = dbTool.GetQueryBuilder();

            // The open move-order subquery is left joined on item and destination location. An
            // item with no open move line therefore keeps its full NumberOfItemsToReplenish,
            // because IFNULL turns the missing OpenQty into 0. The subquery adds up OpenQty over
            // lines with LineStatus "O", per ItemCode and DestStorLocCode. For example, two open
            // lines of 5 and 15 for the same item and location count as 20. The inner join to
            // TORDENIA_OSSL supplies the IsActive and LocationType columns that the WHERE clause
            // filters on.
            qryBuilder = qryBuilder.Select
                .EscTableColumnNameWithAlias("TORDENIA_SLIT", "ItemCode", "ItemCode").Comma
                .EscTableColumnName("TORDENIA_SLIT", "NumberOfItemsToReplenish")
                .AppendFormat(" - {0}(", qryBuilder.IFNULL).EscTableColumnName("TORDENIA_MOLI", "OpenQty")
                .Append(", 0)").As.EscColumnName("NumberOfItemsToReplenish").Comma
                .EscTableColumnNameWithAlias("TORDENIA_SLIT", "ParentCode", "ParentCode")
                .CRLF.From.EscTableName("TORDENIA_SLIT").WithNoLock
                .CRLF.InnerJoin.EscTableName("TORDENIA_OSSL").WithNoLock.On.EscTableColumnName("TORDENIA_OSSL", "Code")
                .Eq.EscTableColumnName("TORDENIA_SLIT", "ParentCode")
                .CRLF.LeftJoin.Append(" ( ").CRLF.Select
                .EscTableColumnNameWithAlias("TORDENIA_MOLI", "ItemCode", "ItemCode").Comma
                .EscTableColumnNameWithAlias("TORDENIA_MOLI", "DestStorLocCode", "DestStorLocCode").Comma
                .Append("SUM(").EscTableColumnName("TORDENIA_MOLI", "OpenQty").Append(")").As.EscColumnName("OpenQty")
                .CRLF.From.EscTableName("TORDENIA_MOLI").WithNoLock
                .Where.EscTableColumnName("TORDENIA_MOLI", "LineStatus").Eq.Append(qryBuilder.AsOwnType("O"))
                .CRLF.GroupBy
                .EscTableColumnName("TORDENIA_MOLI", "ItemCode").Comma
                .EscTableColumnName("TORDENIA_MOLI", "DestStorLocCode").Append(") ").As.EscTableName("TORDENIA_MOLI")
                .On.EscTableColumnName("TORDENIA_MOLI", "ItemCode").Eq.EscTableColumnName("TORDENIA_SLIT", "ItemCode").And
                .CRLF.EscTableColumnName("TORDENIA_MOLI", "DestStorLocCode").Eq.EscTableColumnName("TORDENIA_SLIT", "ParentCode")
                .CRLF.Where.EscTableColumnName("TORDENIA_SLIT", "ItemCode").In.AppendFormat("({0}) ", qryBuilder.AsOwnType(itemCodes))
                .CRLF.And.EscTableColumnName("TORDENIA_OSSL", "IsActive").Eq.Append(qryBuilder.AsOwnType("Y")).And
                .EscTableColumnName("TORDENIA_OSSL", "LocationType").Eq.Append(qryBuilder.AsOwnType(locationType));

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Rows are ordered by DocEntry, so rows that share a DocEntry arrive next to each other
        /// and the caller can handle them in one pass. The view decides which columns are present.
        /// </summary>
        internal static string GetPickListProposalsForSplitUp(string viewName, DbTool dbTool)
        {
            var qryBuilder = dbTool.GetQueryBuilder();

            qryBuilder.Select.Append("*").CRLF.From.EscTableName(viewName).OrderBy.EscColumnName("DocEntry");

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Takes the item pick type and shipping type from the first proposal line (LineNum 0) of
        /// open proposals with type "S".
        /// </summary>
        internal static string GetPickListProposalTypes(DbTool dbTool)
        {
            var qryBuilder = dbTool.GetQueryBuilder();

            qryBuilder.Select
                .EscTableColumnName("TORDENIA_PLPH", "DocEntry").Comma
                .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY").Comma
                .EscTableColumnName("OSHP", "U_TORDENIA_PL_CUPS")
                .From.EscTableName("TORDENIA_PLPH")
                .LeftJoin.EscTableName("TORDENIA_PLPL")
                .On.EscTableColumnName("TORDENIA_PLPL", "DocEntry").Eq.EscTableColumnName("TORDENIA_PLPH", "DocEntry")
                .And.EscTableColumnName("TORDENIA_PLPL", "LineNum").Eq.Append(SqlCommandHelper.FormatColumnValue(0, CultureInfo.InvariantCulture))
                .LeftJoin.EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")
                .On.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode").Eq.EscTableColumnName("TORDENIA_PLPL", "ItemCode")
                .LeftJoin.EscTableName("ORDR")
                .On.EscTableColumnName("ORDR", "ObjType").Eq.EscTableColumnName("TORDENIA_PLPL", "BaseType")
                .And.EscTableColumnName("ORDR", "DocEntry").Eq.EscTableColumnName("TORDENIA_PLPL", "BaseEntry")
                .LeftJoin.EscTableName("RDR1")
                .On.EscTableColumnName("ORDR", "DocEntry").Eq.EscTableColumnName("RDR1", "DocEntry")
                .And.EscTableColumnName("RDR1", "LineNum").Eq.EscTableColumnName("TORDENIA_PLPL", "BaseLine")
                .LeftJoin.EscTableName("OSHP")
                .On.EscTableColumnName("OSHP", "TrnspCode").Eq.EscTableColumnName("RDR1", "TrnsCode")
                .Where.EscTableColumnName("TORDENIA_PLPH", "PickListType").Eq.Append(SqlCommandHelper.FormatColumnValue('S', CultureInfo.InvariantCulture))
                .And.EscTableColumnName("TORDENIA_PLPH", "DocStatus").Eq.Append(SqlCommandHelper.FormatColumnValue("O", CultureInfo.InvariantCulture));

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Version is raised by one, and the update date is stored without its time part, with the
        /// time stored separately as HHMM. For example, 14:05 is stored as 1405.
        /// </summary>
        internal static string UpdatePickListHeaderUdfs(int bigBoxes, int smallBoxes, int bigEnvelopes, int smallEnvelopes, int pickListDocEntry, DbTool dbTool)
        {
            // The four box and envelope counts and the DocEntry all go through FormatColumnValue
            // with dbTool.CultureInfo. They are written into the text as literals in the
            // database's culture, not as parameters.
            var qryBuilder = dbTool.GetQueryBuilder();

            // The date and time expressions depend on the builder type. HANA gets TO_TIMESTAMP and
            // TO_VARCHAR, and any other builder gets SQL Server CONVERT and DATEPART. CONVERT
            // style 112 produces yyyymmdd, which converts back to a DATETIME at midnight, so the
            // time part is dropped. UpdateTime is a plain integer, so 09:07 is stored as 907 with
            // no leading zero.
            qryBuilder.Update.EscTableName("TORDENIA_PLHE").CRLF.Set
                .EscTableColumnName("TORDENIA_PLHE", "Version").Eq.EscTableColumnName("TORDENIA_PLHE", "Version").Append(" + 1 ").Comma.CRLF
                .EscTableColumnName("TORDENIA_PLHE", "UpdateDate")
                .Eq.Append(qryBuilder is HanaQueryBuilder
                ? "TO_TIMESTAMP( TO_VARCHAR( CURRENT_TIMESTAMP, 'YYYY-MM-DD' ), 'YYYY-MM-DD' )"
                : "CONVERT(DATETIME, CONVERT(VARCHAR(10), CURRENT_TIMESTAMP, 112) , 112)").Comma.CRLF
                .EscTableColumnName("TORDENIA_PLHE", "UpdateTime")
                .Eq.Append(qryBuilder is HanaQueryBuilder
                ? "TO_INT( TO_VARCHAR( CURRENT_TIMESTAMP, 'HH24MI' ) )"
                : "DATEPART( hh, CURRENT_TIMESTAMP ) * 100 + DATEPART( mi, CURRENT_TIMESTAMP )").Comma.CRLF
                .EscTableColumnName("TORDENIA_PLHE", "U_PL_BigBoxes").Eq.Append(SqlCommandHelper.FormatColumnValue(bigBoxes, dbTool.CultureInfo)).Comma.CRLF
                .EscTableColumnName("TORDENIA_PLHE", "U_PL_SmallBoxes").Eq.Append(SqlCommandHelper.FormatColumnValue(smallBoxes, dbTool.CultureInfo)).Comma.CRLF
                .EscTableColumnName("TORDENIA_PLHE", "U_PL_BigEnvelopes").Eq.Append(SqlCommandHelper.FormatColumnValue(bigEnvelopes, dbTool.CultureInfo)).Comma.CRLF
                .EscTableColumnName("TORDENIA_PLHE", "U_PL_SmallEnvelopes").Eq.Append(SqlCommandHelper.FormatColumnValue(smallEnvelopes, dbTool.CultureInfo))
                .CRLF.Where.EscTableColumnName("TORDENIA_PLHE", "DocEntry").Eq.Append(SqlCommandHelper.FormatColumnValue(pickListDocEntry, dbTool.CultureInfo));

            return qryBuilder.ToString();
        }

        /// <summary>
        /// The pick list type is only overwritten when a non-empty value is given.
        /// </summary>
        internal static string UpdateProposalForSplitUp(bool splittedUpByRobot, string pickListType, int proposalDocEntry, DbTool dbTool)
        {
            // Built with plain AppendFormat and Append calls instead of the fluent keywords.
            // SqlCommandHelper escapes the names, AsIdentifier supplies the qualified column
            // names, and AsString writes the string literals for the current dialect.
            var qryBuilder = dbTool.GetQueryBuilder();

            qryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            // Version is raised in the same UPDATE as the other fields. A reader that compares
            // versions therefore sees the whole change as a single step, never a partial one.
            qryBuilder.AppendFormat("\r\n SET {0} = {0} + 1", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "Version"));
            // Uses the same date and time stamping as UpdatePickListHeaderUdfs, here on
            // TORDENIA_PLPH. The HANA branch is chosen by builder type, not by DbServerType, so it
            // follows whichever builder dbTool hands out.
            if (qryBuilder is HanaQueryBuilder)
            {
                qryBuilder.Append(", ", qryBuilder.AsIdentifier("TORDENIA_PLPH", "UpdateDate"), " = TO_TIMESTAMP( TO_VARCHAR( CURRENT_TIMESTAMP, 'YYYY-MM-DD' ), 'YYYY-MM-DD' )");
                qryBuilder.Append(", ", qryBuilder.AsIdentifier("TORDENIA_PLPH", "UpdateTime"), " = TO_INT( TO_VARCHAR( CURRENT_TIMESTAMP, 'HH24MI' ) )");
            }
            else
            {
                qryBuilder.Append(", ", qryBuilder.AsIdentifier("TORDENIA_PLPH", "UpdateDate"), " = CONVERT(DATETIME, CONVERT(VARCHAR(10), CURRENT_TIMESTAMP, 112) , 112)");
                qryBuilder.Append(", ", qryBuilder.AsIdentifier("TORDENIA_PLPH", "UpdateTime"), " = DATEPART( hh, CURRENT_TIMESTAMP ) * 100 + DATEPART( mi, CURRENT_TIMESTAMP )");
            }
            // The robot flag is written on every call, as "Y" when splittedUpByRobot is true and
            // "N" otherwise. A later call with false therefore clears an earlier "Y".
            qryBuilder.AppendFormat(", {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "U_PL_SplitUpByRobot"), qryBuilder.AsString(splittedUpByRobot ? "Y" : "N"));
            if (!string.IsNullOrEmpty(pickListType))
                qryBuilder.AppendFormat(", {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "PickListType"), qryBuilder.AsString(pickListType));
            // Only the proposal with this DocEntry is changed. AsOwnType formats the int for the
            // dialect, and the trailing space lets further text be appended safely.
            qryBuilder.AppendFormat("\r\n WHERE {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "DocEntry"), qryBuilder.AsOwnType(proposalDocEntry));

            return qryBuilder.ToString();
        }

        /// <summary>
        /// The location type and warehouse filters are only added when the values are non-empty.
        /// </summary>
        internal static string GetMoveOrderLinesForItems(Collection<string> itemCodes, string sourceLocationType, string sourceTordeniaWhs, DbTool dbTool)
        {
            // The inner joins to TORDENIA_OSSL and TORDENIA_OSEL are present whether or not the
            // filters are used. A move line whose source location has no OSSL row, or no OSEL row
            // under the same code, is therefore never returned. For example, with
            // sourceLocationType "RACK" and an empty warehouse code, the WHERE clause ends with
            // ItemCode IN (...) AND LocationType = 'RACK'.
            return dbTool.GetQueryBuilder().Select.EscTableColumnName("TORDENIA_MOLI", "ItemCode").Comma.EscTableColumnName("TORDENIA_MOLI", "SrcStorLocCode").Comma
                .EscTableColumnName("TORDENIA_MOLI", "OpenQty").From.EscTableName("TORDENIA_MOLI").WithNoLock.CRLF.InnerJoin.EscTableName("TORDENIA_OSSL").WithNoLock.On
                .EscTableColumnName("TORDENIA_MOLI", "SrcStorLocCode").Eq.EscTableColumnName("TORDENIA_OSSL", "Code").CRLF.InnerJoin.EscTableName("TORDENIA_OSEL").WithNoLock.On
                .EscTableColumnName("TORDENIA_OSEL", "Code").Eq.EscTableColumnName("TORDENIA_OSSL", "Code").CRLF.Where.EscTableColumnName("TORDENIA_MOLI", "ItemCode").In.Append("(")
                .Append(SqlCommandHelper.FormatColumnValue(itemCodes, dbTool.CultureInfo)).Append(")").If_(!String.IsNullOrEmpty(sourceLocationType)).And
                .EscTableColumnName("TORDENIA_OSSL", "LocationType").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(sourceLocationType, dbTool.CultureInfo)).EndIf_.If_(!String.IsNullOrEmpty(sourceTordeniaWhs)).And
                .EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(sourceTordeniaWhs, dbTool.CultureInfo)).EndIf_.ToString();
        }

        /// <summary>
        /// Returns only pick list types whose U_NumOfPlPerWave is above zero. Types with 0 in that
        /// column are excluded, and so are types with NULL, because NULL &gt; 0 is not true. The
        /// zero literal is formatted with dbTool.CultureInfo.
        /// </summary>
        internal static string GetPickListTypesWithGrouping(CultureInfo cultureInfo, DbTool dbTool)
        {
            return dbTool.GetQueryBuilder().Select.EscTableColumnName("@TORDENIA_PLTY", "Code").Comma
                .EscTableColumnName("@TORDENIA_PLTY", "U_NumOfPlPerWave").From.EscTableName("@TORDENIA_PLTY").CRLF.Where
                .EscTableColumnName("@TORDENIA_PLTY", "U_NumOfPlPerWave").Gt.Append(SqlCommandHelper.FormatColumnValue(0, dbTool.CultureInfo)).ToString();
        }

        /// <summary>
        /// Selects open reserve invoice lines (isIns = "Y", open inventory status) for one customer
        /// and ship-to address that still have a positive not-locked quantity. There can be one row
        /// per allocated batch. The ORDER BY keys group the lines for splitting into pick lists;
        /// changing them changes how the lines are grouped.
        /// </summary>
        internal static string GetQueryGetAllSalesInvoiceLinesForBusinessPartnerAndShipToAddress(
            string cardCode, string shipToAddress, DbTool dbTool)
        {
            // The statement is built fragment by fragment in call order. Each join's ON clause
            // must follow its table straight away, because neither the helpers nor the builder
            // check the structure of the text.
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();

            // "13" makes the shared SELECT list use OINV, INV1 and INV12. The joins below must
            // provide every table that list refers to.
            GetSelectPartForTordeniaSalesDocLinesWithNotLockedQuantityView(qryBuilder, "13", "BATCH");
            // INV1 drives the query. OINV is joined on DocEntry to reach the header fields used
            // later in the WHERE clause: CardCode, InvntSttus, isIns and Address2.
            qryBuilder.Append("\r\n FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("INV1"));
            qryBuilder.Append(" \r\n INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("OINV"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "DocEntry");
            // This inner join on item code drops any line whose item has no row in
            // TORDENIA_OITM_MANAGED_BY_TORDENIA. The same table supplies InvntryUom and the two
            // item pick type columns that the SELECT list and the ORDER BY read.
            qryBuilder.Append("\r\n INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            qryBuilder.Append(qryBuilder.WITH_NOLOCK);
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "ItemCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            // OCRD is inner joined on the document's CardCode. It supplies U_TORDENIA_PLTY for the
            // pick list type fallback and the PickListTypeOnBusinessPartner column.
            qryBuilder.Append("\r\n INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "CardCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OCRD", "CardCode");
            // INV12 is joined on DocEntry alone, and the SELECT list reads its CountryS as the
            // fallback ship-to country. Because this is an inner join, an invoice with no INV12
            // row drops out of the result.
            qryBuilder.Append(" \r\n INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("INV12"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV12", "DocEntry");
            // CRD1 is matched to the customer's address whose Address equals the line's ShipToCode
            // and whose AdresType is "S". The LEFT JOIN keeps the line when no such address
            // exists, and ShipToCountryCode then falls back to the INV12 country.
            qryBuilder.Append(@" LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("CRD1"));
            qryBuilder.Append(" ON ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "CardCode"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OINV", "CardCode"));
            qryBuilder.Append(" AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "Address"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "ShipToCode"));
            qryBuilder.Append(" AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "AdresType"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", dbTool.CultureInfo));

            // Each line yields one row per allocated batch, or a single row with NULL batch
            // columns when there is no allocation.
            qryBuilder.Append(GetAllocatedBatchJoinSelectPart("BATCH", null, null, "INV1", dbTool.CultureInfo));

            // This ON clause closes the derived BATCH table that GetAllocatedBatchJoinSelectPart
            // opened. It matches allocation entry, line and object type to the invoice line, so
            // each allocated batch of the line becomes its own row.
            qryBuilder.AppendFormat("\r\n ON {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocatEnt"), SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
            qryBuilder.AppendFormat(" AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateLn"), SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"));
            qryBuilder.AppendFormat(" AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateTp"), SqlCommandHelper.EscapeTableColumnName("INV1", "ObjType"));

            // A lock row matches the batch row's batch number. A lock without a batch number
            // matches any batch of the line, and a line without a batch matches only locks whose
            // batch number is empty or NULL.
            qryBuilder.Append("\r\n LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "DocEntry");

            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LineNum");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "LineNum");
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "ObjType");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "ObjType");
            // Worked cases: a lock with BatchNum "B1" matches the batch row "B1". A lock with a
            // NULL BatchNum becomes IFNULL(NULL, "B2") = "B2", so it matches the batch row "B2".
            // When there is no batch row, both sides fall back to "" and only locks with an empty
            // or NULL BatchNum match.
            qryBuilder.Append(" AND " + qryBuilder.IFNULL + "(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "BatchNum");
            qryBuilder.Append(" , " + qryBuilder.IFNULL + "(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", "DistNumber");
            qryBuilder.Append(",'') ) = " + qryBuilder.IFNULL + "( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", "DistNumber");
            qryBuilder.Append(",'') ");

            // The pick list type comes from the document, then from the business partner, and
            // defaults to "S". Empty strings count as missing, through NULLIF.
            qryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            // For example, an OINV value of "" and an OCRD value of "EXP" give NULLIF("") = NULL
            // and then "EXP". If both are empty or NULL, the result is "S". The LEFT JOIN keeps
            // the line with NULL type columns when @TORDENIA_PLTY has no row with that Code.
            qryBuilder.AppendFormat(" ON {0} = " + qryBuilder.IFNULL + "( " + qryBuilder.IFNULL + "( NULLIF( {1}, '' ), NULLIF( {2}, '' )), {3} )",
                SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"),
                SqlCommandHelper.EscapeTableColumnName("OINV", "U_TORDENIA_PLTY"),
                SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_PLTY"),
                qryBuilder.AsString("S"));
            // OSHP is matched on the line's shipping type code. It feeds AutomaticShipping and
            // IsCustomerCollect, which come back NULL when no shipping type matches.
            qryBuilder.Append("\r\n LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OSHP", "TrnspCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "TrnsCode");
            // Stock items are always included. Non-inventory items are included only when
            // U_TORDENIA_NIOP is "Y" and the line is not a sales BOM header (TreeType N or I).
            qryBuilder.Append("\r\n WHERE ( ");
            // InvntItem and U_TORDENIA_NIOP are written without a table prefix, so each must
            // resolve to exactly one of the joined tables. Joining another table that has a column
            // of the same name would make the reference ambiguous.
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("InvntItem"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString("Y"));
            qryBuilder.Append(" OR ( ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_NIOP"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString("Y"));
            qryBuilder.Append(" AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "TreeType"));
            qryBuilder.Append(" IN ( ");
            qryBuilder.Append(qryBuilder.AsString("N"));
            qryBuilder.Append(", ");
            qryBuilder.Append(qryBuilder.AsString("I"));
            qryBuilder.Append(" ) ");
            qryBuilder.Append(" )) ");
            qryBuilder.Append("  AND ( ");
            // The NotLockedQty expression from the SELECT list is written out again here, because
            // a SELECT alias cannot be referenced in WHERE. A batch row whose quantity is fully
            // locked, for example 5 allocated and 5 locked, gives 0 and is dropped.
            GetQuantityPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityView(qryBuilder, "BATCH");
            qryBuilder.Append(" ) > 0  ");
            // The line status and the document's inventory status must both be "O". The isIns test
            // that follows limits the rows to reserve invoices, so ordinary invoices never appear.
            qryBuilder.Append("AND ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "LineStatus");
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString('O'));
            qryBuilder.Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "InvntSttus");
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString('O'));
            qryBuilder.Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "isIns");
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString("Y"));
            // AsString turns cardCode into a literal, and only that one customer's documents are
            // read. The caller picks the customer and address pair.
            qryBuilder.Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "CardCode");
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString(cardCode));
            qryBuilder.Append(" ) AND ( ");

            // Outside MSSQL2012, line feeds and carriage returns are stripped from both sides
            // before the address is compared, so addresses that differ only by line breaks still
            // match.
            if (dbTool.DbServerType == DbServerType.MSSQL)
            {
                // On MSSQL, Address2 must equal shipToAddress exactly as stored, line breaks
                // included.
                SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "Address2");
                qryBuilder.Append(" = ");
                qryBuilder.Append(qryBuilder.AsString(shipToAddress));
            }
            else
            {
                // Both sides pass through two REPLACE calls, which remove char(10) and then
                // char(13). For example, "Main St\r\nTown" and "Main StTown" compare equal.
                qryBuilder.AppendFormat("REPLACE(REPLACE({0}, char(10), ''), char(13), '')", SqlCommandHelper.EscapeTableColumnName("OINV", "Address2"));
                qryBuilder.Append(" = ");
                qryBuilder.AppendFormat("REPLACE(REPLACE({0}, char(10), ''), char(13), '')", qryBuilder.AsString(shipToAddress));                
            }
            
            // The sort puts shipping type, the stored document pick list type and both item pick
            // types ahead of due date, DocEntry and LineNum. It sorts on the header DocDueDate,
            // while the DocDueDate output column holds the line's ShipDate. It also uses the
            // stored OINV.U_TORDENIA_PLTY, not the code resolved for the @TORDENIA_PLTY join.
            qryBuilder.Append(" ) ORDER BY ");


            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "TrnsCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "U_TORDENIA_PLTY");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "DocDueDate");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OINV", "DocEntry");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "LineNum");

            return qryBuilder.ToString();
        }

        private static void GetSelectPartForTordeniaSalesDocLinesWithNotLockedQuantityView(
            DbQueryBuilder qryBuilder, string objType, string batchesTableName)
        {
            var docTableName = objType == "17" ? "ORDR" : "OINV";
            var linesTableName = objType == "17" ? "RDR1" : "INV1";
            var linesSubTableName = objType == "17" ? "RDR12" : "INV12";

            qryBuilder.Append(@"SELECT ");
            // NotLockedQty is the first column. It is computed by whichever quantity helper
            // matches objType, so the caller's WHERE filter must use that same helper.
            if (objType == "17")
                GetQuantityPartForTordeniaSalesOrderLinesWithNotLockedQuantityView(qryBuilder, batchesTableName);
            else
                GetQuantityPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityView(qryBuilder, batchesTableName);

            qryBuilder.Append(" AS ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("NotLockedQty"));
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, docTableName, "ObjType", "ObjType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, docTableName, "DocEntry", "DocEntry");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, docTableName, "DocNum", "DocNum");
            qryBuilder.Append(", ");
            // DocDueDate holds the line's ShipDate, not the header due date. Lines of one document
            // can therefore carry different dates.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "ShipDate", "DocDueDate");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, docTableName, "U_TORDENIA_DDTH", "DocDueDateHour");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, docTableName, "U_TORDENIA_DDTM", "DocDueDateMinute");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, docTableName, "U_TORDENIA_DDTA", "DocDueDateAMPM");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, docTableName, "CardCode", "CardCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, docTableName, "CardName", "CardName");
            qryBuilder.Append(", ");
            // Both branches of the conditional name PickRmrk, so orders and invoices read the same
            // column into PickPackRemarks.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, docTableName, objType == "17" ? "PickRmrk" : "PickRmrk", "PickPackRemarks");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "LineNum", "LineNum");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "ItemCode", "ItemCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "Dscription", "Dscription");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "TreeType", "TreeType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "ShipToCode", "ShipToCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "ShipToDesc", "ShipToAddress");
            // The opening parenthesis starts a scalar subquery over a second copy of the lines
            // table, aliased lookup_RDR1 or lookup_INV1. Its single value becomes TreeRootLineNum.
            qryBuilder.Append(", (");

            // find the first line of tree item that will be used as TreeRootLineNum
            var treeRootAlias = "lookup_" + linesTableName;
            // TreeRootLineNum is the LineNum of the nearest earlier line, by VisOrder, whose
            // TreeType is "S". It is only filled when the current line has TreeType "I"; for any
            // other line the subquery finds nothing and yields NULL. For example, with lines at
            // VisOrder 0 (S), 1 (I), 2 (S), 3 (I), the line at VisOrder 3 gets the LineNum of
            // VisOrder 2.
            if (qryBuilder is HanaQueryBuilder)
            {
                // In the HANA variant, the inner query takes MAX(VisOrder) over earlier "S" lines
                // of the same document, and the outer query returns the LineNum found at that
                // VisOrder. The check that the current line has TreeType "I" sits inside the inner
                // query. For any other line MAX has no input and returns NULL, and comparing with
                // NULL matches nothing, so the column is NULL.
                qryBuilder.Append("\r\n    SELECT ", qryBuilder.AsIdentifier(treeRootAlias, "LineNum"),
        "\r\n    FROM ", qryBuilder.AsIdentifier(linesTableName), " ", qryBuilder.AsIdentifier(treeRootAlias),
        "\r\n    WHERE ", qryBuilder.AsIdentifier(treeRootAlias, "DocEntry"), " = ", qryBuilder.AsIdentifier(linesTableName, "DocEntry"),
        " AND ", qryBuilder.AsIdentifier(treeRootAlias, "VisOrder"), " = ( ",
       "\r\n       SELECT MAX( ", qryBuilder.AsIdentifier(treeRootAlias, "VisOrder"), " )",
       "\r\n       FROM ", qryBuilder.AsIdentifier(linesTableName), " ", qryBuilder.AsIdentifier(treeRootAlias),
       "\r\n       WHERE ", qryBuilder.AsIdentifier(treeRootAlias, "DocEntry"), " = ", qryBuilder.AsIdentifier(linesTableName, "DocEntry"),
       " AND ", qryBuilder.AsIdentifier(treeRootAlias, "VisOrder"), " < ", qryBuilder.AsIdentifier(linesTableName, "VisOrder"),
       " AND ", qryBuilder.AsIdentifier(treeRootAlias, "TreeType"), " = ", qryBuilder.AsString("S"),
       " AND ", qryBuilder.AsIdentifier(linesTableName, "TreeType"), " = ", qryBuilder.AsString("I"),
       "\r\n    )");
            }
            else
            {
                // The SQL Server variant uses TOP 1 with ORDER BY VisOrder DESC. It returns the
                // closest earlier "S" line, the same line the HANA MAX form picks.
                qryBuilder.AppendFormat(" SELECT TOP 1 {0}",
                    SqlCommandHelper.EscapeTableColumnName(treeRootAlias, "LineNum"));
                qryBuilder.AppendFormat(" FROM {0} {1}",
                    SqlCommandHelper.EscapeTableName(linesTableName),
                    SqlCommandHelper.EscapeTableName(treeRootAlias));
                qryBuilder.AppendFormat(" WHERE {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName(treeRootAlias, "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName(linesTableName, "DocEntry"));
                qryBuilder.AppendFormat(" AND {0} < {1}",
                    SqlCommandHelper.EscapeTableColumnName(treeRootAlias, "VisOrder"),
                    SqlCommandHelper.EscapeTableColumnName(linesTableName, "VisOrder"));
                qryBuilder.AppendFormat(" AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName(treeRootAlias, "TreeType"),
                    SqlCommandHelper.FormatAndEscapeColumnValue("S", CultureInfo.InvariantCulture));
                qryBuilder.AppendFormat(" AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName(linesTableName, "TreeType"),
                    SqlCommandHelper.FormatAndEscapeColumnValue("I", CultureInfo.InvariantCulture));
                qryBuilder.AppendFormat(" ORDER BY {0} DESC",
                    SqlCommandHelper.EscapeTableColumnName(treeRootAlias, "VisOrder"));
            }

            // The closing parenthesis ends the scalar subquery. A subquery that finds nothing
            // yields NULL for the column and does not remove the row.
            qryBuilder.AppendFormat("\r\n ) AS {0}", SqlCommandHelper.EscapeColumnName("TreeRootLineNum"));
            // The line's Quantity is returned as TreeItemQuantity in sales units, without dividing
            // by NumPerMsr.
            qryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias(linesTableName, "Quantity", "TreeItemQuantity"));

            qryBuilder.Append(", ");
            qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                linesTableName, "U_TORDENIA_SPNR", "SupplierPalletNumber"));

            qryBuilder.Append(", ");
            // BatchNumber is taken from the DistNumber of the derived batch table. It is NULL for
            // lines without a batch allocation, because that table is left joined.
            qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                batchesTableName, "DistNumber", "BatchNumber"));

            // The flags are set around this raw CASE, which writes IFNULL directly. They are
            // cleared again at ALIAS_NAME_END at the end of the method, so every column appended
            // between the two calls falls under them.
            qryBuilder.Flags(QBF.Push | QBF.QBF_CAST_AS_NVARCHAR);
            // When UomEntry is -1 the line has no UoM entry, so the unit falls back from unitMsr
            // to the item's inventory UoM. Otherwise UomCode is used, with unitMsr as the
            // fallback.
            qryBuilder.AppendFormat(@", CASE WHEN {0} = -1 THEN IFNULL({2}, {3}) ELSE  IFNULL({1}, {2}) END AS {4} ",
                SqlCommandHelper.EscapeTableColumnName(linesTableName, "UomEntry"),
                SqlCommandHelper.EscapeTableColumnName(linesTableName, "UomCode"),
                SqlCommandHelper.EscapeTableColumnName(linesTableName, "unitMsr"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"),
                SqlCommandHelper.EscapeColumnName("Uom"));
            qryBuilder.Append(", ");
            // NumPerMsr is returned as QuantityPerUom. The quantity helpers divide AllocQty by
            // this same value, so multiplying NotLockedQty by it reverses that step. For example,
            // 2 sales units with NumPerMsr 12 are 24 inventory units.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "NumPerMsr", "QuantityPerUom");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "TrnsCode", "TrnsCode");
            qryBuilder.Append(", ");
            // The OSHP columns are NULL when the line has no matching shipping type, because OSHP
            // is left joined.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OSHP", "U_TORDENIA_AUSH", "AutomaticShipping");
            qryBuilder.Append(", ");
            // NULL flags default to "Y", so lines with no AMBA, BackOrdr or PartSupply value allow
            // multiple batches and part supply.
            qryBuilder.Append(qryBuilder.IFNULL).Append("( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, linesTableName, "U_TORDENIA_AMBA");
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            qryBuilder.Append(" ) AS ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("AllowMultipleBatches"));
            qryBuilder.Append(", ");
            qryBuilder.Append(qryBuilder.IFNULL).Append("( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, linesTableName, "BackOrdr");
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            qryBuilder.Append(" ) AS ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("PartSupplyOnLine"));
            qryBuilder.Append(", ");
            qryBuilder.Append(qryBuilder.IFNULL).Append("( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, docTableName, "PartSupply");
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            qryBuilder.Append(" ) AS ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("PartSupplyOnHeader"));
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "WhsCode", "SboWhsCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OSHP", "U_TORDENIA_CUCO", "IsCustomerCollect");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, docTableName, "U_TORDENIA_ISMP", "IsSampleOrder");
            qryBuilder.Append(", ");
            // PickListType is the document's stored value, not the code resolved for the
            // @TORDENIA_PLTY join. It is NULL or empty whenever the join fell back to the business
            // partner's type or to "S".
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, docTableName, "U_TORDENIA_PLTY", "PickListType");
            qryBuilder.Append(", ");
            // The split flags and the follow-up pick list types come from the resolved
            // @TORDENIA_PLTY row. They are NULL when no row has the resolved Code.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASUP", "SplitOnItemPickType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY", "ItemPickType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASU2", "SplitOnItemPickType2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2", "ItemPickType2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_FullPalletPLTY", "FullPalletPickListType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ItemPickPLTY", "ItemPickPickListType");
            qryBuilder.Append(", ");
            // With no pick list type on the business partner, this column defaults to "S". This
            // matches the fallback in the @TORDENIA_PLTY join.
            qryBuilder.Append(qryBuilder.IFNULL).Append("( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OCRD", "U_TORDENIA_PLTY");
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", CultureInfo.InvariantCulture));
            qryBuilder.Append(" ) AS ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("PickListTypeOnBusinessPartner"));
            qryBuilder.Append(", ");
            // The shipping quality option, packaging type, packaging quantity and the three batch
            // attribute pairs are copied from the line as stored, with no defaults applied.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "U_TORDENIA_SQOP", "ShippingQualityOption");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "U_TORDENIA_PATY", "PackagingType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "U_TORDENIA_PATQ", "PackagingTypeQuantity");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "U_TORDENIA_BAC1", "BatchAttributeCode1");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "U_TORDENIA_BAV1", "BatchAttributeValue1");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "U_TORDENIA_BAC2", "BatchAttributeCode2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "U_TORDENIA_BAV2", "BatchAttributeValue2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "U_TORDENIA_BAC3", "BatchAttributeCode3");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "U_TORDENIA_BAV3", "BatchAttributeValue3");
            qryBuilder.Append(", ");

            // Only order lines carry U_TORDENIA_MQU2. Invoice lines get a constant "N" so both variants
            // return the same column set.
            if (objType == "17")
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "U_TORDENIA_MQU2", "MinimumQuantityUom2Required");
            else
                // marketing document line doesn't have this value
                SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "MinimumQuantityUom2Required", "N");

            // Country
            qryBuilder.AppendFormat(", IFNULL({0}, {1}) AS {2}",
                    SqlCommandHelper.EscapeTableColumnName("CRD1", "Country"),
                    SqlCommandHelper.EscapeTableColumnName(linesSubTableName, "CountryS"),
                    SqlCommandHelper.EscapeColumnName("ShipToCountryCode"));

            // The ShipToCountryCode column written just above prefers the CRD1 ship-to address
            // country. It falls back to CountryS from the document's address extension table.
            // ShelfLifeOverride then follows as the line's own stored value.
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, linesTableName, "U_TORDENIA_SHLF", "ShelfLifeOverride");

            // Pop restores the flag state saved by the earlier Push. The NVARCHAR cast flag
            // therefore does not carry over into the FROM and WHERE text the caller appends next.
            qryBuilder.Flags(QBF.Pop);
        }

        /// <summary>
        /// NotLockedQty for a sales order line is the open quantity left after locked quantity is
        /// taken off. When a batch allocation exists, the allocated quantity converted to sales
        /// units (AllocQty / NumPerMsr) replaces OpenQty. For example, AllocQty 24 with NumPerMsr
        /// 12 and LockedQuantity 1 gives 24 / 12 - 1 = 1. NULLIF turns a zero result into NULL so
        /// that a zero allocation falls back to OpenQty.
        /// </summary>
        private static void GetQuantityPartForTordeniaSalesOrderLinesWithNotLockedQuantityView(DbQueryBuilder qryBuilder, string batchesTableName)
        {
            // Example without an allocation: AllocQty is NULL, so the division and NULLIF are NULL
            // and IFNULL falls back to OpenQty. An OpenQty of 10 with no lock row gives 10 - 0 =
            // 10. The result goes negative when more is locked than is open, and the callers' ">
            // 0" filter then drops the row.
            qryBuilder.Append(" ");
            qryBuilder.Append(qryBuilder.IFNULL);
            qryBuilder.Append("( NULLIF( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, batchesTableName, "AllocQty");
            qryBuilder.Append(" / ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "NumPerMsr");
            qryBuilder.Append(" ,0), ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "OpenQty");
            qryBuilder.Append(") - ");
            qryBuilder.Append(qryBuilder.IFNULL);
            qryBuilder.Append("( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LockedQuantity");
            qryBuilder.Append(", 0) ");
        }

        /// <summary>
        /// Same calculation as the order variant, but on INV1. Keep the two in step, because both
        /// the SELECT list and the WHERE "&gt; 0" filter use it.
        /// </summary>
        private static void GetQuantityPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityView(DbQueryBuilder qryBuilder, string batchesTableName)
        {
            // Example with NumPerMsr 1: AllocQty 5 and LockedQuantity 2 give 5 / 1 - 2 = 3. A line
            // with no lock row subtracts IFNULL(NULL, 0) = 0, so nothing is taken off.
            qryBuilder.Append(" ");
            qryBuilder.Append(qryBuilder.IFNULL);
            qryBuilder.Append("(NULLIF( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, batchesTableName, "AllocQty");
            qryBuilder.Append(" / ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "NumPerMsr");
            qryBuilder.Append(", 0), ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "OpenQty");
            qryBuilder.Append(") - ");
            qryBuilder.Append(qryBuilder.IFNULL);
            qryBuilder.Append("( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LockedQuantity");
            qryBuilder.Append(", 0) ");
        }

        /// <summary>
        /// Builds a LEFT JOIN to a derived table named batchesTableName, holding batch allocations
        /// per document line: one row per line, batch, expiry date and item, with the summed
        /// AllocQty. Groups whose total is not above zero are dropped, so fully released
        /// allocations do not appear. The caller must append the ON clause right after the returned
        /// text.
        /// </summary>
        private static string GetAllocatedBatchJoinSelectPart(
            string batchesTableName, int? docEntry, string objType,
            string linkedLineTableName, CultureInfo dbCultureInfo)
        {
            // The text is built in a plain StringBuilder with no dialect branches.
            // SqlCommandHelper escapes the names, and the values are formatted with dbCultureInfo.
            var stb = new StringBuilder();

            // The fragment starts with LEFT JOIN. Once the caller adds the ON clause, lines
            // without any allocation stay in the result with NULL batch columns.
            stb.Append("\r\n LEFT JOIN (");
            stb.AppendFormat("\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "AllocatEnt"));
            stb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "AllocateLn"));
            stb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "AllocateTp"));
            stb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "DistNumber"));
            stb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ExpDate"));
            stb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"));
            // SUM over the ITL1 rows nets all allocation log entries for one line and batch into a
            // single AllocQty. For example, entries of 10 and -4 give 6.
            stb.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"), SqlCommandHelper.EscapeColumnName("AllocQty"));
            stb.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("OITL"));
            // ITL1 rows are tied to their OITL log header by LogEntry. OBTN supplies the batch
            // number and expiry date through ItemCode together with SysNumber.
            stb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ITL1"));
            stb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "LogEntry"), SqlCommandHelper.EscapeTableColumnName("OITL", "LogEntry"));
            stb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OBTN"));
            stb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("ITL1", "ItemCode"));
            stb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "SysNumber"), SqlCommandHelper.EscapeTableColumnName("ITL1", "SysNumber"));

            // Restricting to the linked line table keeps only allocations of open lines. For
            // invoice lines, this is narrowed further to headers with isIns = "Y".
            if (!string.IsNullOrEmpty(linkedLineTableName))
            {
                stb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName(linkedLineTableName));
                stb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(linkedLineTableName, "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OITL", "AllocatEnt"));
                stb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(linkedLineTableName, "LineNum"), SqlCommandHelper.EscapeTableColumnName("OITL", "AllocateLn"));
                stb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(linkedLineTableName, "ObjType"), SqlCommandHelper.EscapeTableColumnName("OITL", "AllocateTp"));
                // Convert.ToChar turns "O" into the char 'O' before it is formatted with
                // dbCultureInfo. Only allocations of open lines in the linked table are kept.
                stb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(linkedLineTableName, "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue(Convert.ToChar("O"), dbCultureInfo));

                // extra dependency if we are referencing invoice lines
                if (linkedLineTableName == "INV1")
                {
                    stb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OINV"));
                    stb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(linkedLineTableName, "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OINV", "DocEntry"));
                    stb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OINV", "isIns"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));
                }
            }

            // optional filters
            string where = " WHERE ";
            // The filters are chained with a changing keyword: the first filter present opens
            // WHERE, and any later one uses AND. With docEntry 5 and an objType, both conditions
            // appear, joined by AND. With only objType, that condition gets the WHERE. With
            // neither, there is no WHERE clause.
            if (docEntry != null)
            {
                stb.AppendFormat("\r\n    {0} {1} = {2}", where, SqlCommandHelper.EscapeTableColumnName("OITL", "AllocatEnt"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));
                where = " AND ";
            }
            if (!string.IsNullOrEmpty(objType))
            {
                stb.AppendFormat("\r\n    {0} {1} = {2}", where, SqlCommandHelper.EscapeTableColumnName("OITL", "AllocateTp"), SqlCommandHelper.FormatAndEscapeColumnValue(objType, dbCultureInfo));
            }

            // The grouping repeats every selected column except the SUM. This gives one row per
            // allocation entry, line, object type, batch number, expiry date and item.
            stb.AppendFormat("\r\n    GROUP BY {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "AllocatEnt"));
            stb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "AllocateLn"));
            stb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "AllocateTp"));
            stb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DistNumber"));
            stb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("ExpDate"));
            stb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"));
            // HAVING repeats the SUM from the select list. For example, a line allocated 10 and
            // then released 10 nets to 0 and disappears, while 10 minus 4 stays as a row of 6.
            stb.AppendFormat(" HAVING SUM( {0} ) > 0 ", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"));

            // The closing parenthesis and the alias finish the derived table. The ON clause is
            // left to the caller, because each caller matches a different line table and object
            // type.
            stb.AppendFormat("\r\n ) {0} ", SqlCommandHelper.EscapeTableName(batchesTableName));

            return stb.ToString();
        }

        /// <summary>
        /// Same selection as the invoice variant, for confirmed and open sales orders. The ORDER BY
        /// keys are the same and must stay in step with it.
        /// </summary>
        internal static string GetQueryGetAllSalesOrderLinesForBusinessPartnerAndShipToAddress(
            string cardCode, string shipToAddress, DbTool dbTool)
        {
            // Mirrors the invoice query on ORDR and RDR1. The SELECT list, the batch join and the
            // lock matching are shared, and only the document filters and the status column
            // differ.
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();

            // Passing "17" makes the shared SELECT list use ORDR, RDR1 and RDR12. Each of those
            // tables must be joined below under its own name.
            GetSelectPartForTordeniaSalesDocLinesWithNotLockedQuantityView(qryBuilder, "17", "BATCH");

            qryBuilder.Append(" FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            qryBuilder.Append(" INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("ORDR"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "DocEntry");
            qryBuilder.Append(" INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            qryBuilder.Append(qryBuilder.WITH_NOLOCK);
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "ItemCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            qryBuilder.Append(" INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "CardCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OCRD", "CardCode");
            // RDR12 is inner joined on DocEntry and supplies CountryS as the fallback ship-to
            // country. An order with no RDR12 row is dropped from the result.
            qryBuilder.Append(" \r\n INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR12"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR12", "DocEntry");
            qryBuilder.Append(" LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("CRD1"));
            qryBuilder.Append(" ON ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "CardCode"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"));
            qryBuilder.Append(" AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "Address"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "ShipToCode"));
            qryBuilder.Append(" AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("CRD1", "AdresType"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", dbTool.CultureInfo));
            // One row per allocated batch of the line, as in the invoice query. The lock join
            // below matches locks by batch number in the same way.
            qryBuilder.Append(GetAllocatedBatchJoinSelectPart("BATCH", null, null, "RDR1", dbTool.CultureInfo));

            // Matches the derived BATCH rows to the order line by allocation entry, line number
            // and object type, giving one row per allocated batch.
            qryBuilder.AppendFormat("\r\n ON {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocatEnt"), SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
            qryBuilder.AppendFormat(" AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateLn"), SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));
            qryBuilder.AppendFormat(" AND {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateTp"), SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"));

            // Lock rows are matched with the same batch-aware IFNULL comparison as in the invoice
            // query. A lock without a batch number therefore reduces every batch row of its line.
            qryBuilder.Append(" LEFT OUTER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "DocEntry");
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LineNum");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "LineNum");
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "ObjType");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "ObjType");
            qryBuilder.Append(" AND " + qryBuilder.IFNULL + "(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "BatchNum");
            qryBuilder.Append(" , " + qryBuilder.IFNULL + "(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", "DistNumber");
            qryBuilder.Append(",'') ) = " + qryBuilder.IFNULL + "( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", "DistNumber");
            qryBuilder.Append(",'') ");

            qryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            qryBuilder.AppendFormat(" ON {0} = " + qryBuilder.IFNULL + "( " + qryBuilder.IFNULL + "( NULLIF( {1}, '' ), NULLIF( {2}, '' )), {3} )",
                SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"),
                SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_PLTY"),
                SqlCommandHelper.EscapeTableColumnName("OCRD", "U_TORDENIA_PLTY"),
                qryBuilder.AsString("S"));

            qryBuilder.Append(" LEFT OUTER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OSHP", "TrnspCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "TrnsCode");
            // Orders must be confirmed. This test comes on top of the item, quantity, status,
            // customer and address conditions shared with the invoice query.
            qryBuilder.Append(" WHERE ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "Confirmed");
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString("Y"));
            qryBuilder.Append(") AND ( ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("InvntItem"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString("Y"));
            qryBuilder.Append(" OR ( ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_NIOP"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString("Y"));
            qryBuilder.Append(" AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "TreeType"));
            qryBuilder.Append(" IN ( ");
            qryBuilder.Append(qryBuilder.AsString("N"));
            qryBuilder.Append(", ");
            qryBuilder.Append(qryBuilder.AsString("I"));
            qryBuilder.Append(" ) ");
            qryBuilder.Append(" )) ");
            qryBuilder.Append(" AND ( ");

            GetQuantityPartForTordeniaSalesOrderLinesWithNotLockedQuantityView(qryBuilder, "BATCH");
            qryBuilder.Append(" ) > 0  AND ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "LineStatus");
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString('O'));
            qryBuilder.Append(" ) AND ( ");
            // Orders are checked on header DocStatus "O", where the invoice query checks
            // InvntSttus and isIns instead.
            SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "DocStatus");
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString('O'));
            qryBuilder.Append(" ) AND ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "CardCode");
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString(cardCode));
            qryBuilder.Append(" ) AND ( ");

            // Uses the same address rule as the invoice query: MSSQL compares Address2 as stored,
            // and any other server type strips char(10) and char(13) from both sides first.
            if (dbTool.DbServerType == DbServerType.MSSQL)
            {
                SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "Address2");
                qryBuilder.Append(" = ");
                qryBuilder.Append(qryBuilder.AsString(shipToAddress));
            }
            else
            {
                qryBuilder.AppendFormat("REPLACE(REPLACE({0}, char(10), ''), char(13), '')", SqlCommandHelper.EscapeTableColumnName("ORDR", "Address2"));
                qryBuilder.Append(" = ");
                qryBuilder.AppendFormat("REPLACE(REPLACE({0}, char(10), ''), char(13), '')", qryBuilder.AsString(shipToAddress));
            }

            qryBuilder.Append(" ) ORDER BY ");

            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "TrnsCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "U_TORDENIA_PLTY");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "DocDueDate");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "ORDR", "DocEntry");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "LineNum");

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Returns each ItriKey whose TORDENIA_ITPT row has the given packaging type and quantity,
        /// and whose TORDENIA_ITRI row, joined on InternalKey, holds the item. DISTINCT removes
        /// repeats when one key has several matching rows. The quantity is compared for exact
        /// equality after AsOwnType formats the double.
        /// </summary>
        internal static string GetItriKeysForPackagingTypeQuantityInStock(string itemCode,
            string packagingTypeCode, double packagingQuantity, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();

            qryBuilder.Append(@"SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITPT", "ItriKey");
            qryBuilder.Append("\r\n FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITPT"));
            qryBuilder.Append("\r\n INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "InternalKey");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITPT", "ItriKey");
            qryBuilder.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "ItemCode");
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString(itemCode));
            qryBuilder.Append("\r\n AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITPT", "PackagingTypeCode");
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString(packagingTypeCode));
            qryBuilder.Append("\r\n AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITPT", "Quantity");
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsOwnType(packagingQuantity));


            return qryBuilder.ToString();
        }

        /// <summary>
        /// Sets the ShippingID of each proposal using a CASE on DocEntry. The dictionary must not
        /// be empty, because both the CASE and the IN list would be empty.
        /// </summary>
        internal static string UpdatePickListProposalsSetShippingIDForSplit(
            IDictionary<int, int> shippingIDsByProposalDocEntry, bool updateMetaData, DbTool dbTool)
        {
            // Builds a single UPDATE for many proposals. For example, {101: 7, 102: 8} gives SET
            // ShippingID = CASE DocEntry WHEN 101 THEN 7 WHEN 102 THEN 8 END ... WHERE DocEntry IN
            // (101, 102). The IN list limits the update to the dictionary's keys. Because the CASE
            // has no ELSE, that limit is what stops other rows from getting a NULL ShippingID.
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();

            qryBuilder.Append("UPDATE ", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"),
                "\r\n SET ", qryBuilder.AsIdentifier("ShippingID"), " = CASE ", qryBuilder.AsIdentifier("DocEntry"));

            foreach (var pair in shippingIDsByProposalDocEntry)
                qryBuilder.Append("\r\n WHEN ", pair.Key, " THEN ", pair.Value);

            qryBuilder.Append(" END");

            // With updateMetaData, the usual Version increment and date and time stamping are
            // added, chosen by builder type as in UpdateProposalForSplitUp. Without it, only
            // ShippingID changes.
            if (updateMetaData)
            {
                qryBuilder.AppendFormat(", {0} = {0} + 1", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "Version"));
                if (qryBuilder is HanaQueryBuilder)
                {
                    qryBuilder.Append(", ", qryBuilder.AsIdentifier("TORDENIA_PLPH", "UpdateDate"), @" = TO_TIMESTAMP( TO_VARCHAR( CURRENT_TIMESTAMP, 'YYYY-MM-DD' ), 'YYYY-MM-DD' )");
                    qryBuilder.Append(", ", qryBuilder.AsIdentifier("TORDENIA_PLPH", "UpdateTime"), @" = TO_INT( TO_VARCHAR( CURRENT_TIMESTAMP, 'HH24MI' ) )");
                }
                else
                {
                    qryBuilder.Append(", ", qryBuilder.AsIdentifier("TORDENIA_PLPH", "UpdateDate"), @" = CONVERT(DATETIME, CONVERT(VARCHAR(10), CURRENT_TIMESTAMP, 112) , 112)");
                    qryBuilder.Append(", ", qryBuilder.AsIdentifier("TORDENIA_PLPH", "UpdateTime"), @" = DATEPART( hh, CURRENT_TIMESTAMP ) * 100 + DATEPART( mi, CURRENT_TIMESTAMP )");
                }
            }

            // The key collection is passed to Append as one argument, and the builder writes it
            // out as the IN list between the parentheses.
            qryBuilder.Append(
                "\r\n WHERE ", qryBuilder.AsIdentifier("DocEntry"), " IN ( ",
                shippingIDsByProposalDocEntry.Keys,
                " )");

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Maps pick lists to the ShippingID of their proposal through PickListProposalEntry. The
        /// inner join drops pick lists that have no proposal. Rows are ordered by pick list
        /// DocEntry, and FormatAndEscapeColumnValue formats the whole collection as the IN list.
        /// </summary>
        internal static string GetPickListsShippingIDs(Collection<int> pickListList, CultureInfo dbCulture)
        {
            var stb = new StringBuilder();

            stb.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));
            stb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "ShippingID"));
            stb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            stb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            stb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "PickListProposalEntry"));
            stb.AppendFormat("\r\n WHERE {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(pickListList, dbCulture));
            stb.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));

            return stb.ToString();
        }

        /// <summary>
        /// Lists every pick list type with its name and U_NumberOfPallets, sorted by Code. Unlike
        /// GetPickListTypesWithGrouping, it applies no filter.
        /// </summary>
        internal static string GetAllPickListTypes(DbTool dbTool)
        {
            var qryBuilder = dbTool.GetQueryBuilder();

            qryBuilder.AppendFormat(@"SELECT {0}",
                SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"));
            qryBuilder.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Name"));
            qryBuilder.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "U_NumberOfPallets"));
            qryBuilder.AppendFormat("\r\n FROM {0}",
                SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            qryBuilder.AppendFormat("\r\n ORDER BY {0}",
                SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"));

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Reads Beas work order lines from the BEASV_WMS_PROPOSAL_PICKING view.
        /// beasWorkOrderPositionLines must not be empty, because "IN ( )" is invalid SQL.
        /// </summary>
        internal static string GetQueryGetAllProductionOrderLinesForProductionDocEntriesForBeas(Collection<int> beasWorkOrderPositionLines,
            string sboWarehouseCode, BaseDocumentOrderBy baseDocumentOrderBy, DbTool dbTool)
        {
            // The Beas view already provides most of the column names used here. The select helper
            // passes those through and adds constant or NULL columns for the rest.
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();

            GetSelectGetAllProductionOrderLinesForProductionDocEntriesForBeas(qryBuilder);

            // The DocEntry IN list is formed by appending the collection itself to the builder,
            // between the parentheses.
            qryBuilder
                .From.EscTableName("BEASV_WMS_PROPOSAL_PICKING")
                .CRLF.Where.EscColumnName("DocEntry").In.Append(" ( ").Append(beasWorkOrderPositionLines).Append(" ) "); 

            // The warehouse filter is added only for a non-empty code, with String_ writing the
            // literal. Otherwise lines of every warehouse are read.
            if (!string.IsNullOrEmpty(sboWarehouseCode))
                qryBuilder.CRLF.And.EscColumnName("SboWhsCode").Eq.String_(sboWarehouseCode);

            // SboWhsCode is always the first sort key. The switch adds further keys for the three
            // listed orderings. Any other BaseDocumentOrderBy value leaves the sort on SboWhsCode
            // alone.
            qryBuilder.CRLF.OrderBy.EscColumnName("SboWhsCode");

            // The CardCodeDocDueDateDocEntry case does not sort by DocDueDate. It orders the same
            // way as CardCodeDocEntry.
            switch (baseDocumentOrderBy)
            {
                case BaseDocumentOrderBy.DocDueDateCardCodeDocEntry:
                    qryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("CardCode"));
                    qryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("DocDueDate"));
                    qryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("DocEntry"));
                    qryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("LineNum"));
                    break;
                case BaseDocumentOrderBy.CardCodeDocEntry:
                    qryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("CardCode"));
                    qryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("DocEntry"));
                    qryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("LineNum"));
                    break;
                case BaseDocumentOrderBy.CardCodeDocDueDateDocEntry:
                    qryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("CardCode"));
                    qryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("DocEntry"));
                    qryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("LineNum"));
                    break;
            }

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Produces the same column names as the sales and production SELECT lists, filled with
        /// constants or NULLs where the view has no data, so the results can be read through one
        /// mapping. ObjType is a fixed string.
        /// </summary>
        private static void GetSelectGetAllProductionOrderLinesForProductionDocEntriesForBeas(DbQueryBuilder qryBuilder)
        {
            // Each output name here matches a column of the sales SELECT list. A column added to
            // that list needs a constant or NULL column with the same name here.
            qryBuilder.Append("SELECT ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("NotLockedQty"));
            qryBuilder.Append(", ");
            // ObjType is a fixed string constant rather than a view column, which marks every row
            // as coming from this source.
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "ObjType", "2147483000");
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            // DocNum is filled from the view's DocEntry, so both output columns hold the same
            // value.
            qryBuilder.AppendFormat(", {1} AS {0} ,", SqlCommandHelper.EscapeColumnName("DocNum"), SqlCommandHelper.EscapeColumnName("DocEntry"));
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("DocDueDate"));
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "BatchAttributeCode1");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "BatchAttributeValue1");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "BatchAttributeCode2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "BatchAttributeValue2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "BatchAttributeCode3");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "BatchAttributeValue3");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "BatchNumber");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "BestBeforeDate");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "DocDueDateHour");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "DocDueDateMinute");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "DocDueDateAMPM");
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("CardCode"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("CardName"));
            qryBuilder.Append(", ");
            SqlCommandHelper.AddNullColumnWithName(qryBuilder, "ShipToCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddNullColumnWithName(qryBuilder, "ShipToAddress");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "PickPackRemarks");
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Dscription"));
            qryBuilder.Append(", ");
            // TreeType "N" and a NULL TreeRootLineNum make each Beas line a plain line with no
            // tree root.
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "TreeType", "N");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddNullColumnWithName(qryBuilder, "TreeRootLineNum");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "SupplierPalletNumber");
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Uom"));
            qryBuilder.Append(", ");
            // QuantityPerUom is the constant 1, so no unit conversion applies to Beas quantities.
            SqlCommandHelper.AddDoubleQuantityColumnWithName(qryBuilder, "QuantityPerUom", 1);
            qryBuilder.Append(", ");
            SqlCommandHelper.AddNullColumnWithName(qryBuilder, "TrnsCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "AutomaticShipping", "N");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "AllowMultipleBatches", "Y");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "PartSupplyOnHeader", "Y");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "PartSupplyOnLine", "Y");
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("SboWhsCode"));
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "IsCustomerCollect", "N"); // Non-calculated, marketing document level data only
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "IsSampleOrder", "N"); // normal order can not be sample order
            qryBuilder.Append(", ");
            // PickListType is the constant "PRD", the same default the manual production query
            // falls back to.
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "PickListType", "PRD");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "SplitOnItemPickType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "ItemPickType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "SplitOnItemPickType2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "ItemPickType2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "FullPalletPickListType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "ItemPickPickListType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "PickListTypeOnBusinessPartner");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "ShippingQualityOption");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "PackagingType");
            qryBuilder.Append(", ");
            // PackagingTypeQuantity is a double zero rather than NULL, so readers of that column
            // always get a number.
            SqlCommandHelper.AddDoubleZeroColumnWithName(qryBuilder, "PackagingTypeQuantity");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "MinimumQuantityUom2Required", "N"); // Non-calculated, marketing document line level data only
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LineNum"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("TreeItemQuantity"));
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "ShipToCountryCode");
            qryBuilder.Append(", ");
            // ShelfLifeOverride is a NULL cast to int, so the column has a type even though it
            // carries no value.
            SqlCommandHelper.AddNullColumnCastedWithName(qryBuilder, "ShelfLifeOverride", "int");
        }

        /// <summary>
        /// Combines component lines (forDisassembly false) and disassembly headers (forDisassembly
        /// true) with UNION. Both halves must therefore return the same columns in the same order.
        /// UNION also removes duplicate rows. ORDER BY applies to the whole union, which is why it
        /// can only use output column names.
        /// </summary>
        internal static string GetQueryGetAllManualProductionOrderLinesForProductionDocEntries(
            Collection<int> productionOrderDocEntries, BaseDocumentOrderBy baseDocumentOrderBy,
            string sboWarehouseCode, DbTool dbTool)
        {
            // Both halves are built by the overload below with the same entries and warehouse.
            // They differ only in forDisassembly.
            var stb = new StringBuilder();

            stb.Append(GetQueryGetAllManualProductionOrderLinesForProductionDocEntries(productionOrderDocEntries, sboWarehouseCode, false, dbTool));

            stb.Append("\r\n UNION \r\n");

            stb.Append(GetQueryGetAllManualProductionOrderLinesForProductionDocEntries(productionOrderDocEntries, sboWarehouseCode, true, dbTool));

            // Warehouse is the first key in every case. As in the Beas query, a
            // BaseDocumentOrderBy value not listed in the switch sorts on SboWhsCode alone.
            stb.Append("\r\n ORDER BY ");
            stb.Append(SqlCommandHelper.EscapeColumnName("SboWhsCode"));
            
            // The three orderings differ in where PickListType, DocDueDate and the item pick types
            // fall. For CardCodeDocEntry the keys are SboWhsCode, CardCode, PickListType,
            // DocEntry, LineNum, ItemPickType and ItemPickType2, so the item pick types only order
            // rows that share a line, such as several batch rows.
            switch (baseDocumentOrderBy)
            {
                case BaseDocumentOrderBy.DocDueDateCardCodeDocEntry:
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("CardCode"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("PickListType"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("DocDueDate"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("DocEntry"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("ItemPickType"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("ItemPickType2"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("LineNum"));                    
                    break;
                case BaseDocumentOrderBy.CardCodeDocEntry:
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("CardCode"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("PickListType"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("DocEntry"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("LineNum"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("ItemPickType"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("ItemPickType2"));
                    break;
                case BaseDocumentOrderBy.CardCodeDocDueDateDocEntry:
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("CardCode"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("DocEntry"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("PickListType"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("ItemPickType"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("ItemPickType2"));
                    stb.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("LineNum"));
                    break;
            }

            return stb.ToString();
        }

        /// <summary>
        /// Builds one half of the union. For disassembly, the OWOR header itself is the line to
        /// pick, with LineNum -1 and the header item and PlannedQty. Otherwise each WOR1 component
        /// line is used, and only lines with IssueType "M" are kept.
        /// </summary>
        internal static string GetQueryGetAllManualProductionOrderLinesForProductionDocEntries(
            Collection<int> productionOrderDocEntries, string sboWarehouseCode, bool forDisassembly, DbTool dbTool)
        {
            // Builds one half of the union. All text goes into one builder and is returned as a
            // string, and the caller joins the two halves with UNION.
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();

            // PickedLines and QtyPicked are the alias and column names of the derived table built
            // further down. Both the SELECT list and the WHERE quantity test refer to those names.
            GetSelectPartForProductionOrderLinesWithNotLockedQuantityView(qryBuilder, "PickedLines", "QtyPicked", forDisassembly, dbTool.CultureInfo);

            qryBuilder.Append("\r\n FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("OWOR"));
            // TableUpdateLock is placed on OWOR, so the production orders read here are locked for
            // update.
            qryBuilder.Append(qryBuilder.TableUpdateLock);
            // Only the component half joins WOR1. The disassembly half reads the header item
            // straight from OWOR.
            if (!forDisassembly)
            {
                qryBuilder.Append("\r\n INNER JOIN ");
                qryBuilder.Append(SqlCommandHelper.EscapeTableName("WOR1"));
                qryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "WOR1", "DocEntry");
                qryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "OWOR", "DocEntry");
            }
            qryBuilder.Append("\r\n INNER JOIN ");
            // Inner joins the managed item table on the header item for disassembly and on the
            // component item otherwise. Items not in that table are dropped.
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            qryBuilder.Append(qryBuilder.WITH_NOLOCK);
            qryBuilder.Append(" ON ");
            if (forDisassembly)
                SqlCommandHelper.AddTableColumnName(qryBuilder, "OWOR", "ItemCode");
            else
                SqlCommandHelper.AddTableColumnName(qryBuilder, "WOR1", "ItemCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            // The fully qualified name calls the SboCommands class in Fensanix.Sbo.Logex.Data, not
            // this class. It is passed "AND" because its text is appended straight after the item
            // join's ON condition.
            Fensanix.Sbo.Logex.Data.SboCommands.GetFrozenItemFilterSQLWherePart(qryBuilder, "AND");
            qryBuilder.Append("\r\n LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("OUOM"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OUOM", "UomEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "IUoMEntry");
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OUOM", "UomEntry");
            // Inventory UoM entry -1 finds no OUOM row, so Uom falls back to the item's
            // InvntryUom.
            qryBuilder.Append(" <> -1 ");
            // OCRD is a LEFT JOIN, so an order whose CardCode is NULL or unknown keeps its row
            // with a NULL CardName.
            qryBuilder.Append("\r\n LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OWOR", "CardCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OCRD", "CardCode");
            // The pick list type is the order's U_TORDENIA_PLTY, or "PRD" when that is empty or NULL.
            qryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            // For example, a U_TORDENIA_PLTY of "" or NULL becomes "PRD". Orders without a type
            // then use the "PRD" row of @TORDENIA_PLTY, the same value the SELECT list writes as
            // PickListType.
            qryBuilder.AppendFormat(" ON {0} = " + qryBuilder.IFNULL + "( NULLIF( {1}, '' ), {2} )",
                SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"),
                SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLTY"),
                qryBuilder.AsString("PRD"));
            // PickedLines carries the quantity already picked (U_TORDENIA_QTYP) per order line.
            // Disassembly rows use LineNum -1 so they can join back to the header row.
            qryBuilder.Append("\r\n LEFT JOIN (");
            // The subquery builds the picked quantity per order and line over every production
            // order with status P or R. It then joins back on DocEntry and the line number. It is
            // not limited to productionOrderDocEntries; the outer WHERE applies that limit.
            qryBuilder.Append("\r\n SELECT ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OWOR", "DocEntry");
            qryBuilder.Append(", ");
            if (forDisassembly)
            {
                // Disassembly rows get the constant LineNum -1 and the header's U_TORDENIA_QTYP,
                // one row per order.
                SqlCommandHelper.AddIntQuantityColumnWithName(qryBuilder, "LineNum", -1);
                qryBuilder.AppendFormat(", {0} AS {1} ",
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_QTYP"),
                    SqlCommandHelper.EscapeColumnName("QtyPicked"));
            }
            else
            {
                SqlCommandHelper.AddTableColumnName(qryBuilder, "WOR1", "LineNum");
                qryBuilder.AppendFormat(", {0} AS {1} ",
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_QTYP"),
                    SqlCommandHelper.EscapeColumnName("QtyPicked"));
            }
            qryBuilder.Append("\r\n FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("OWOR"));

            // For components, WOR1 is left joined inside the subquery. An order with no component
            // lines still yields one row, with a NULL LineNum.
            if (!forDisassembly)
            {
                qryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("WOR1"));
                qryBuilder.AppendFormat(" ON {0} = {1} ",
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
            }
            qryBuilder.Append("\r\n WHERE ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "Status"));
            qryBuilder.AppendFormat(" IN ({0}, {1} ) ",
                qryBuilder.AsString("P"),
                qryBuilder.AsString("R"));
            qryBuilder.Append("\r\n AND ");
            // This Type filter inside the subquery repeats the outer one: "D" for disassembly, "P"
            // or "S" otherwise.
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Type"));
            if (forDisassembly)
                qryBuilder.AppendFormat(" = {0} ", qryBuilder.AsString("D"));
            else
                qryBuilder.AppendFormat(" IN ({0}, {1} ) ",
                    qryBuilder.AsString("P"),
                    qryBuilder.AsString("S"));

            qryBuilder.AppendFormat(")");
            qryBuilder.AppendFormat("\r\n AS {0}", SqlCommandHelper.EscapeTableName("PickedLines"));

            // The disassembly join matches the derived row by DocEntry and the constant -1. The
            // component join matches DocEntry and LineNum to WOR1.
            if (forDisassembly)
            {
                qryBuilder.AppendFormat(" ON {0} = {1} ",
                    SqlCommandHelper.EscapeTableColumnName("PickedLines", "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
                qryBuilder.AppendFormat(" AND {0} = -1 ",
                    SqlCommandHelper.EscapeTableColumnName("PickedLines", "LineNum"));
            }
            else
            {
                qryBuilder.AppendFormat(" ON {0} = {1} ",
                    SqlCommandHelper.EscapeTableColumnName("PickedLines", "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
                qryBuilder.AppendFormat(" AND {0} = {1} ",
                    SqlCommandHelper.EscapeTableColumnName("PickedLines", "LineNum"),
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"));
                // Component batch allocations are matched through AllocateTp 202, the production
                // order object type, which is also used for ObjType.
                qryBuilder.Append(GetAllocatedBatchJoinSelectPart("BATCH", null, null, null, dbTool.CultureInfo));
                // No linked line table was passed, so the derived batch table covers allocations
                // of every document. This ON clause narrows it to the component line with
                // AllocateTp 202.
                qryBuilder.AppendFormat("\r\n ON {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocatEnt"),
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
                qryBuilder.AppendFormat(" AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateLn"),
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "LineNum"));
                qryBuilder.AppendFormat(" AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocateTp"),
                    "202");
            }

            // Disassembly locks are stored against LineNum -1 with no batch match. Component locks
            // match by batch in the same way as the sales queries.
            if (forDisassembly)
            {
                qryBuilder.Append("\r\n LEFT JOIN ");
                qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
                qryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "DocEntry");
                qryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "OWOR", "DocEntry");
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LineNum");
                qryBuilder.Append(" = -1 ");
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "ObjType");
                qryBuilder.Append(" = ", qryBuilder.AsString("202"));
            }
            else
            {
                // Component locks use the same batch-aware comparison as the sales queries. A lock
                // without a BatchNum therefore reduces each batch row of the component.
                qryBuilder.Append("\r\n LEFT JOIN ");
                qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
                qryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "DocEntry");
                qryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "WOR1", "DocEntry");
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LineNum");
                qryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "WOR1", "LineNum");
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "ObjType");
                qryBuilder.Append(" = ", qryBuilder.AsString("202"));
                qryBuilder.Append(" AND " + qryBuilder.IFNULL + "(");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "BatchNum");
                qryBuilder.Append(" , " + qryBuilder.IFNULL + "(");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", "DistNumber");
                qryBuilder.Append(",'') ) = " + qryBuilder.IFNULL + "( ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "BATCH", "DistNumber");
                qryBuilder.Append(",'') ");
            }
            // Only inventory items pass. Unlike the sales queries, no U_TORDENIA_NIOP rule lets
            // non-inventory items through here.
            qryBuilder.Append("\r\n WHERE ( ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("InvntItem"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(qryBuilder.AsString("Y"));
            qryBuilder.Append(" ) ");
            // U_TORDENIA_UFTR must be "N" or NULL.
            qryBuilder.AppendFormat("\r\n AND " + qryBuilder.IFNULL + "({0}, {1}) = {1} ",
                SqlCommandHelper.EscapeColumnName("U_TORDENIA_UFTR"),
                SqlCommandHelper.FormatAndEscapeColumnValue("N", dbTool.CultureInfo));

            // Examples: U_TORDENIA_HBLU "Y" with U_TORDENIA_APLU "N" or NULL drops the component.
            // "Y" with "Y" keeps it. An HBLU of "N" or NULL keeps it whatever U_TORDENIA_APLU
            // holds.
            if (!forDisassembly)
            {
                // Component lines pass when U_TORDENIA_HBLU is "N" or NULL, or when both U_TORDENIA_HBLU and
                // U_TORDENIA_APLU are "Y".
                qryBuilder.AppendFormat(@" AND ( {0} = {1} OR {0} IS NULL OR ( {0} = {2} AND {3} = {2} ) )",
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_HBLU"),
                    SqlCommandHelper.FormatAndEscapeColumnValue("N", CultureInfo.InvariantCulture),
                    SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture),
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_APLU"));
            }

            // The warehouse filter checks the header warehouse OWOR.Warehouse in both halves,
            // while SboWhsCode for components reports WOR1.wareHouse.
            if (!string.IsNullOrEmpty(sboWarehouseCode))
            {
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "OWOR", "Warehouse");
                qryBuilder.Append(" = " + qryBuilder.AsString(sboWarehouseCode));
            }
            if (!forDisassembly)
            {
                qryBuilder.Append("\r\n AND ");
                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IssueType"));
                qryBuilder.AppendFormat(" = {0}", qryBuilder.AsString("M"));
            }                
            // The not-locked expression is repeated because the NotLockedQty alias cannot be used
            // in WHERE. For example, planned 10, picked 10 and no lock give 0, and the row is
            // dropped.
            qryBuilder.Append("  AND ( ");
            GetQuantityPartForProductionOrderLinesWithNotLockedQuantityView(qryBuilder, "PickedLines", "QtyPicked", forDisassembly);
            qryBuilder.Append(" ) > 0  AND ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OWOR", "Status");
            qryBuilder.Append(" IN ( " + qryBuilder.AsString("P"));
            qryBuilder.Append(" , " + qryBuilder.AsString("R"));
            qryBuilder.Append(" ) ) AND ( ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OWOR", "DocEntry");
            qryBuilder.Append(" IN (");
            // productionOrderDocEntries must not be empty, because "IN ( )" is invalid SQL.
            string separator = "";
            // The entries are written as plain integers with ", " between them. For example, 5 and
            // 9 produce "IN (5, 9 ) )".
            foreach (int i in productionOrderDocEntries)
            {
                qryBuilder.Append(separator, i);
                separator = ", ";
            }
            qryBuilder.Append(" ) ) ");
            // The outer Type filter mirrors the one inside PickedLines, so the derived table and
            // the outer rows cover the same kinds of order.
            qryBuilder.Append("\r\n AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Type"));
            if (forDisassembly)
                qryBuilder.AppendFormat(" = {0} ", qryBuilder.AsString("D"));
            else
                qryBuilder.AppendFormat(" IN ({0}, {1} ) ",
                    qryBuilder.AsString("P"),
                    qryBuilder.AsString("S"));

            return qryBuilder.ToString();
        }

        /// <summary>
        /// The disassembly and component variants must emit the same columns in the same order,
        /// because their results are combined with UNION.
        /// </summary>
        private static void GetSelectPartForProductionOrderLinesWithNotLockedQuantityView(
            DbQueryBuilder qryBuilder, string tableNamePickedLines, string columnNamePickedLinesQuantity,
            bool forDisassembly, CultureInfo cultureDatabase)
        {
            qryBuilder.Append("SELECT ");
            GetQuantityPartForProductionOrderLinesWithNotLockedQuantityView(qryBuilder, tableNamePickedLines, columnNamePickedLinesQuantity, forDisassembly);
            qryBuilder.Append(" AS ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("NotLockedQty"));
            qryBuilder.Append(", ");
            // ObjType is the string "202" in both halves, the same code used to match batch
            // AllocateTp and lock ObjType.
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "ObjType", "202");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "DocEntry", "DocEntry");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "DocNum", "DocNum");
            if (!forDisassembly)
            {
                // The NVARCHAR cast flag is pushed around the raw CASE and popped right after it,
                // so it covers only DocDueDate. For example, U_TORDENIA_BBDO "B" with a NULL
                // U_TORDENIA_BBDT gives DueDate.
                qryBuilder.Flags(QBF.Push | QBF.QBF_CAST_AS_NVARCHAR);
                // The due date depends on U_TORDENIA_BBDO: "P" gives the current timestamp, "B" gives
                // U_TORDENIA_BBDT falling back to DueDate, and any other value gives DueDate.
                qryBuilder.AppendFormat(@", CASE WHEN {0} = {1} THEN current_timestamp WHEN {0} = {2} THEN " + qryBuilder.IFNULL + "( {3}, {4} ) ELSE {4} END AS {5}",
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_BBDO"),
                    SqlCommandHelper.FormatAndEscapeColumnValue("P", cultureDatabase),
                    SqlCommandHelper.FormatAndEscapeColumnValue("B", cultureDatabase),
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_BBDT"),
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "DueDate"),
                    SqlCommandHelper.EscapeColumnName("DocDueDate"));
                qryBuilder.Flags(QBF.Pop);

                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "U_TORDENIA_BAC1", "BatchAttributeCode1");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "U_TORDENIA_BAV1", "BatchAttributeValue1");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "U_TORDENIA_BAC2", "BatchAttributeCode2");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "U_TORDENIA_BAV2", "BatchAttributeValue2");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "U_TORDENIA_BAC3", "BatchAttributeCode3");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "U_TORDENIA_BAV3", "BatchAttributeValue3");
                qryBuilder.Append(", ");
                // The batch number and expiry date come from the derived BATCH table. Component
                // rows without an allocation get NULL for both.
                qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                    "BATCH", "DistNumber", "BatchNumber"));
                qryBuilder.Append(", ");
                qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                    "BATCH", "ExpDate", "BestBeforeDate"));
            }
            else
            {
                // Disassembly rows take DueDate directly. They fill the batch attribute, batch
                // number and expiry columns with NULL, under the same names as in the component
                // branch.
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "DueDate", "DocDueDate");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithName(qryBuilder, "BatchAttributeCode1");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithName(qryBuilder, "BatchAttributeValue1");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithName(qryBuilder, "BatchAttributeCode2");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithName(qryBuilder, "BatchAttributeValue2");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithName(qryBuilder, "BatchAttributeCode3");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithName(qryBuilder, "BatchAttributeValue3");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "BatchNumber");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "BestBeforeDate");
            }

            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "DocDueDateHour");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "DocDueDateMinute");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "DocDueDateAMPM");
            qryBuilder.Append(", ");
            // This overload takes the builder and appends to it. The call form used for the batch
            // columns returns text that is then appended.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(qryBuilder,
                "OWOR", "CardCode", "CardCode");
            qryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(qryBuilder,
                "OCRD", "CardName", "CardName");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "ShipToCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "ShipToAddress");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "PickRmrk", "PickPackRemarks");
            qryBuilder.Append(", ");
            // The description is the item name from the managed item table, not a line
            // description.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "Dscription");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "TreeType", "N");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddNullColumnWithName(qryBuilder, "TreeRootLineNum");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "SupplierPalletNumber");
            // Uom is the OUOM code when the inventory UoM entry matched a row, and otherwise the
            // item's InvntryUom text.
            qryBuilder.AppendFormat(", " + qryBuilder.IFNULL + "({0}, {1}) AS {2} ",
                SqlCommandHelper.EscapeTableColumnName("OUOM", "UomCode"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"),
                SqlCommandHelper.EscapeColumnName("Uom"));
            qryBuilder.Append(", ");
            SqlCommandHelper.AddDoubleQuantityColumnWithName(qryBuilder, "QuantityPerUom", 1);
            qryBuilder.Append(", ");
            SqlCommandHelper.AddNullColumnWithName(qryBuilder, "TrnsCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "AutomaticShipping", "N");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "AllowMultipleBatches", "Y");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "PartSupplyOnHeader", "Y");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "PartSupplyOnLine", "Y");
            qryBuilder.Append(", ");
            // The reported warehouse is the header's for disassembly and the component line's
            // otherwise.
            if (forDisassembly)
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "Warehouse", "SboWhsCode");
            else
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "wareHouse", "SboWhsCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "IsCustomerCollect", "N"); // Non-calculated, marketing document level data only
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "IsSampleOrder", "N"); // normal order can not be sample order
            // Resolved the same way as the @TORDENIA_PLTY join, so the PickListType column and the
            // joined type row agree. For example, NULL becomes "PRD".
            qryBuilder.AppendFormat(", " + qryBuilder.IFNULL + "( NULLIF( {0}, '' ), {1} ) AS {2} ",
                SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLTY"),
                SqlCommandHelper.FormatAndEscapeColumnValue("PRD", cultureDatabase),
                SqlCommandHelper.EscapeColumnName("PickListType"));
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASUP", "SplitOnItemPickType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY", "ItemPickType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ASU2", "SplitOnItemPickType2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2", "ItemPickType2");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_FullPalletPLTY", "FullPalletPickListType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "@TORDENIA_PLTY", "U_TORDENIA_ItemPickPLTY", "ItemPickPickListType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "PickListTypeOnBusinessPartner");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "ShippingQualityOption");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "PackagingType");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddDoubleZeroColumnWithName(qryBuilder, "PackagingTypeQuantity");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringValueColumnWithName(qryBuilder, "MinimumQuantityUom2Required", "N"); // Non-calculated, marketing document line level data only
            // Disassembly reports the header item with LineNum -1 and PlannedQty. Components
            // report their own line number, item and planned quantity.
            if (forDisassembly)
            {
                qryBuilder.Append(", ");
                SqlCommandHelper.AddIntQuantityColumnWithName(qryBuilder, "LineNum", -1);
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "ItemCode", "ItemCode");
                qryBuilder.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnNameWithAlias("OWOR", "PlannedQty", "TreeItemQuantity"));
            }
            else
            {
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "LineNum", "LineNum");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "ItemCode", "ItemCode");
                qryBuilder.AppendFormat(", {0}",
                SqlCommandHelper.EscapeTableColumnNameWithAlias("WOR1", "PlannedQty", "TreeItemQuantity"));
            }
            qryBuilder.Append(", ");
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull(qryBuilder, "ShipToCountryCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddNullColumnCastedWithName(qryBuilder, "ShelfLifeOverride", "int");
        }

        /// <summary>
        /// NotLockedQty is the planned quantity minus the picked quantity minus the locked
        /// quantity, with NULL counted as 0. For components, an allocated batch's AllocQty replaces
        /// PlannedQty. For example, AllocQty 10, picked 3 and locked 2 gives 5.
        /// </summary>
        private static void GetQuantityPartForProductionOrderLinesWithNotLockedQuantityView(
            DbQueryBuilder qryBuilder, string tableNamePickedLines, string columnNamePickedLinesQuantity, bool forDisassembly)
        {
            // Disassembly example: PlannedQty 20, QtyPicked NULL and LockedQuantity 5 give (20 -
            // 0) - 5 = 15. For components, IFNULL(AllocQty, PlannedQty) comes first. A line with
            // no batch row therefore uses PlannedQty, and a batch row uses its own AllocQty.
            if (forDisassembly)
            {
                qryBuilder.AppendFormat(" (" + qryBuilder.IFNULL + "( {0}, 0) - " + qryBuilder.IFNULL + "( {1}, 0) ) - " + qryBuilder.IFNULL + "( {2}, 0) ",
                    SqlCommandHelper.EscapeTableColumnName("OWOR", "PlannedQty"),
                    SqlCommandHelper.EscapeTableColumnName(tableNamePickedLines, columnNamePickedLinesQuantity),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "LockedQuantity"));
            }
            else
            {
                qryBuilder.AppendFormat(" (" + qryBuilder.IFNULL + "( " + qryBuilder.IFNULL + "({3},{0}), 0) - " + qryBuilder.IFNULL + "( {1}, 0) ) - " + qryBuilder.IFNULL + "( {2}, 0) ",
                    SqlCommandHelper.EscapeTableColumnName("WOR1", "PlannedQty"),
                    SqlCommandHelper.EscapeTableColumnName(tableNamePickedLines, columnNamePickedLinesQuantity),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "LockedQuantity"),
                    SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocQty"));
            }
        }

        /// <summary>
        /// Finds open, unrouted proposals of a warehouse that do not yet have a pick list and are
        /// based on any of the given documents. The references are sorted so that each DocType
        /// forms a single "BaseType = x AND BaseEntry IN (...)" group, joined by OR. An empty
        /// docRefs collection adds no group.
        /// </summary>
        internal static string GetQueryGetPickListProposalsForDocRef(
            Collection<DocumentRef> docRefs, string tordeniaWarehouseCode,
            CultureInfo dbCultureInfo)
        {
            // Built in a plain StringBuilder, with dbCultureInfo formatting the literals, so no
            // builder dialect logic applies.
            StringBuilder stb = new StringBuilder();

            // DISTINCT is needed because the join to proposal lines gives one row per matching
            // line, while only proposal entries are wanted.
            stb.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "DocEntry");
            stb.Append("\r\nFROM ");
            stb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            stb.Append("\r\nINNER JOIN ");
            stb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            stb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "DocEntry");
            stb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPL", "DocEntry");
            // The destination location is joined to TORDENIA_OSEL to read its Tordenia warehouse
            // code for the filter below. This is an inner join, so proposals whose location has no
            // OSEL row are excluded.
            stb.Append("\r\nINNER JOIN ");
            stb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            stb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_OSEL", "Code");
            stb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "DestStorLocCode");
            stb.Append("\r\nLEFT JOIN ");
            stb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            stb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "DocEntry");
            stb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLHE", "PickListProposalEntry");
            stb.Append("\r\nWHERE ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "DocStatus");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(Convert.ToChar("O"), dbCultureInfo));
            stb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_OSEL", "TordeniaWhsCode");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, dbCultureInfo));
            stb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "RouteLineDocEntry");
            stb.Append(" IS NULL AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLHE", "DocEntry");
            stb.Append(" IS NULL");

            // The list is copied before sorting, so the caller's collection keeps its order.
            List<DocumentRef> docRefList = new List<DocumentRef>(docRefs);
            docRefList.Sort();
            // docTypeValue tracks the group being written. docEntryInSeparator is empty before the
            // first entry of each group. openedBracketSeparator opens the first group with AND and
            // every later group with OR.
            string docTypeValue = "";
            string docEntryInSeparator = "";
            string openedBracketSeparator = "\r\nAND ( ( ";
            foreach (DocumentRef docRef in docRefList)
            {
                // A new group opens whenever DocType changes. This relies on the sort placing
                // equal DocTypes next to each other.
                if (docTypeValue != docRef.DocType)
                {
                    docTypeValue = docRef.DocType;
                    stb.Append(openedBracketSeparator);
                    stb.AppendFormat("{0} = {1} AND {2} IN ( ",
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue(docTypeValue, dbCultureInfo),
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"));
                    openedBracketSeparator = " ) )\r\n   OR ( ";
                    docEntryInSeparator = "";
                }

                // Example: type 13 with entry 2 and type 17 with entries 5 and 9 produce AND ( (
                // BaseType = 13 AND BaseEntry IN ( 2 ) ) OR ( BaseType = 17 AND BaseEntry IN ( 5,
                // 9 ) ) ). The literals appear as FormatAndEscapeColumnValue writes them, and the
                // sort sets the group order.
                stb.Append(docEntryInSeparator);
                stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docRef.DocEntry, dbCultureInfo));
                docEntryInSeparator = ", ";
            }
            // The final " ) )" closes the last IN list and group, and ")" closes the AND bracket.
            // With no references nothing was opened, so nothing is closed.
            if (docRefList.Count > 0)
            {
                stb.Append(" ) )\r\n)");
            }

            return stb.ToString();
        }

        /// <summary>
        /// The join starts from the proposal lines, so an open pick list of the proposal is
        /// returned once for each proposal line.
        /// </summary>
        internal static string GetQueryGetTheOpenedPicklistInPicklistProposal(int key, CultureInfo cultureDatabase)
        {
            StringBuilder stb = new StringBuilder();

            stb.Append("SELECT ");
            stb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            stb.Append(".* ");
            stb.Append(" FROM ");
            stb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            stb.Append(" INNER JOIN ");
            stb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            stb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLHE", "PickListProposalEntry");
            stb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPL", "DocEntry");
            stb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPL", "DocEntry");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(key, cultureDatabase));
            stb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLHE", "DocStatus");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('O', cultureDatabase));

            return stb.ToString();
        }

        /// <summary>
        /// Without routeLineNum, every proposal on the route is returned, whatever its line. With
        /// it, only that route line's proposals are returned.
        /// </summary>
        internal static string GetQueryGetPickListProposalsOfRouteLine(int routeDocEntry,
            int? routeLineNum, CultureInfo dbCultureInfo)
        {
            StringBuilder stb = new StringBuilder();

            stb.Append("SELECT * ");
            stb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            stb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "RouteLineDocEntry");
            stb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(routeDocEntry, dbCultureInfo));
            if (routeLineNum != null)
            {
                stb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "RouteLineLineNum");
                stb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(routeLineNum.Value, dbCultureInfo));
            }
            
            return stb.ToString();
        }

        /// <summary>
        /// Appends the status filter to the route-line query, which always ends with a WHERE
        /// clause, so " AND " is valid here.
        /// </summary>
        internal static string GetQueryGetOpenPickListProposalsOfRouteLine(int routeDocEntry,
            int? routeLineNum, CultureInfo dbCultureInfo)
        {
            // The status condition is appended after the route query, so it applies both with and
            // without the line filter.
            StringBuilder stb = new StringBuilder();

            stb.Append(GetQueryGetPickListProposalsOfRouteLine(routeDocEntry, routeLineNum, dbCultureInfo));
            stb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "DocStatus");
            stb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCultureInfo));

            return stb.ToString();
        }

        /// <summary>
        /// Matches proposals on the route by customer and ShipToCode, with no status or pick list
        /// filter, so closed proposals are returned too.
        /// </summary>
        internal static string GetQueryGetPickListProposalOfRouteForCustomerOnAddress(
            int routeEntry, string cardCode, string shipToCode, CultureInfo dbCultureInfo)
        {
            StringBuilder stb = new StringBuilder();

            stb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "DocEntry");
            stb.Append(" FROM ");
            stb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            stb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "RouteLineDocEntry");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeEntry, dbCultureInfo));
            stb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "CardCode");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbCultureInfo));
            stb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "ShipToCode");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(shipToCode, dbCultureInfo));

            return stb.ToString();
        }

        /// <summary>
        /// Finds open proposals that are not on a route and have no pick list, for one customer and
        /// one ShipToAddress text. The address is compared exactly as stored.
        /// </summary>
        internal static string GetQueryGetPickListProposalForCustomerAndShipToAddress(string customer,
            string shipToAddress, CultureInfo dbCultureInfo)
        {
            StringBuilder stb = new StringBuilder();

            stb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "DocEntry");
            stb.Append(" FROM ");
            stb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            stb.Append(" LEFT JOIN ");
            stb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            stb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "DocEntry");
            stb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLHE", "PickListProposalEntry");
            stb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "RouteLineDocEntry");
            stb.Append(" IS NULL AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLHE", "DocEntry");
            stb.Append(" IS NULL AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "CardCode");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(customer, dbCultureInfo));
            stb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "ShipToAddress");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(shipToAddress, dbCultureInfo));
            stb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "DocStatus");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCultureInfo));

            return stb.ToString();
        }

        /// <summary>
        /// Returns the open quantity, minus locked quantity, per sales order and/or reserve invoice
        /// line of the given proposal lines. When no invoice lines are present, the order branch is
        /// always produced, even if nothing in the list is an order, so the query stays valid.
        /// </summary>
        internal static string GetQueryGetOpenQuantityBySalesDocLines(Collection<TordeniaPickListProposalLinePL> list, DbTool dbTool)
        {
            // The loop only sets the two flags. BaseType values other than "17" and "13" are
            // skipped and have no effect.
            bool hasSalesOrderLineSource = false;
            bool hasSalesInvoiceLineSource = false;
            foreach (TordeniaPickListProposalLinePL item in list)
            {
                if (item.BaseType == "17")
                {
                    hasSalesOrderLineSource = true;
                    continue;
                }

                if (item.BaseType == "13")
                {
                    hasSalesInvoiceLineSource = true;
                    continue;
                }
            }

            // if source is unknown the query result is Sales Order Line
            if (!hasSalesInvoiceLineSource)
                hasSalesOrderLineSource = true;

            // With both flags set, the order branch and the invoice branch are joined by UNION.
            // Each branch groups on ObjType, DocEntry and LineNum.
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();

            if (hasSalesOrderLineSource)
            {
                qryBuilder.Append("SELECT ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "ObjType");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "DocEntry");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "LineNum");
                // OpenQty and LockedQuantity are each summed over the joined lock rows and then
                // subtracted. For example, OpenQty 8 with one lock of 3 gives 5.
                qryBuilder.Append(", SUM( ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "OpenQty");
                qryBuilder.Append(" ) - SUM( " + qryBuilder.IFNULL +"( ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LockedQuantity");
                qryBuilder.Append(", 0 ) ) AS ");
                qryBuilder.Append(SqlCommandHelper.EscapeTableName("OpenQty"));
                qryBuilder.Append("\r\n FROM ");
                qryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
                qryBuilder.Append("\r\n LEFT JOIN ");
                qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
                qryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "ObjType");
                qryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "ObjType");
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "DocEntry");
                qryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "DocEntry");
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LineNum");
                qryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "LineNum");
                qryBuilder.Append("\r\n WHERE ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "LineStatus");
                // Order lines are limited to LineStatus "O" before the line filter is added.
                qryBuilder.Append(" = " + qryBuilder.AsString("O"));

                // If the list holds no order lines, no line filter is added, and every open order
                // line is returned.
                string where = "\r\n AND ( ( ";
                // Each order line adds one condition. For example, two lines give AND ( ( ...
                // DocEntry = 10 AND LineNum = 0 ) OR ( ... DocEntry = 10 AND LineNum = 1 ) ).
                // BaseEntry and BaseLine are concatenated into the text as they are.
                foreach (TordeniaPickListProposalLinePL item in list)
                {
                    if (item.BaseType == "17")
                    {
                        qryBuilder.Append(where);
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "ObjType");
                        qryBuilder.Append(" = " + qryBuilder.AsString(item.BaseType));
                        qryBuilder.Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "DocEntry");
                        qryBuilder.Append(" = " + item.BaseEntry);
                        qryBuilder.Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "LineNum");
                        qryBuilder.Append(" = " + item.BaseLine);
                        qryBuilder.Append(" ) ");
                        where = "\r\n OR ( ";
                    }
                }
                // The where variable switches to the OR form only after a first condition has been
                // written. This test uses that to add the closing parenthesis of the outer bracket
                // only in that case.
                if (where == "\r\n OR ( ")
                    qryBuilder.Append(" ) ");
                qryBuilder.Append("\r\n GROUP BY ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "ObjType");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "DocEntry");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "LineNum");
            }

            if (hasSalesInvoiceLineSource)
            {
                // UNION combines the two branches. Both selects return the same three key columns
                // plus OpenQty, so their column lists must stay aligned.
                if (hasSalesOrderLineSource)
                    qryBuilder.Append("\r\n UNION ");

                qryBuilder.Append("SELECT ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "ObjType");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "DocEntry");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "LineNum");
                qryBuilder.Append(", SUM( ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "OpenQty");
                qryBuilder.Append(" ) - SUM( " + qryBuilder.IFNULL +"( ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LockedQuantity");
                qryBuilder.Append(", 0 ) ) AS ");
                qryBuilder.Append(SqlCommandHelper.EscapeTableName("OpenQty"));
                qryBuilder.Append("\r\n FROM ");
                qryBuilder.Append(SqlCommandHelper.EscapeTableName("INV1"));
                qryBuilder.Append("\r\n LEFT JOIN ");
                qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DOLL"));
                qryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "ObjType");
                qryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "ObjType");
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "DocEntry");
                qryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "DocEntry");
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LineNum");
                qryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "LineNum");

                // Invoice lines are not filtered on LineStatus.
                string where = "\r\n WHERE ( ";
                // Invoice conditions are joined by OR under one WHERE, with no outer bracket,
                // because no other condition follows. At least one "13" line exists here, since
                // hasSalesInvoiceLineSource was set.
                foreach (TordeniaPickListProposalLinePL item in list)
                {
                    if (item.BaseType == "13")
                    {
                        qryBuilder.Append(where);
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "ObjType");
                        qryBuilder.Append(" = " + qryBuilder.AsString(item.BaseType));
                        qryBuilder.Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "DocEntry");
                        qryBuilder.Append(" = " + item.BaseEntry);
                        qryBuilder.Append(" AND ");
                        SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "LineNum");
                        qryBuilder.Append(" = " + item.BaseLine);
                        qryBuilder.Append(" ) ");
                        where = "\r\n OR ( ";
                    }
                }
                qryBuilder.Append("\r\n GROUP BY ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "ObjType");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "DocEntry");
                qryBuilder.Append(", ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "LineNum");
            }

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Passing a null route clears the route fields. The location is kept when locationCode is
        /// empty. Version is raised by one so that concurrent editors detect the change.
        /// </summary>
        internal static string GetQueryUpdateRouteLineOfPickListProposal(int docEntry,
            int? routeDocEntry, int? routeLineNum, string locationCode, CultureInfo dbCultureInfo)
        {
            StringBuilder stb = new StringBuilder();

            stb.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            stb.Append(" SET ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "RouteLineDocEntry");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeDocEntry, dbCultureInfo));
            stb.Append(", ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "RouteLineLineNum");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeLineNum, dbCultureInfo));
            // DestStorLocCode is written only for a non-empty locationCode. RouteLineDocEntry,
            // RouteLineLineNum and Version are written on every call.
            if (!String.IsNullOrEmpty(locationCode))
            {
                stb.Append(", ");
                SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "DestStorLocCode");
                stb.Append(" = ");
                stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));
            }
            stb.Append(", ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "Version");
            stb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "Version");
            stb.Append(" + 1 ");
            stb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPH", "DocEntry");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));

            return stb.ToString();
        }

        /// <summary>
        /// Sets RouteKey on every pick list of the proposal at once, because pick lists are found
        /// by PickListProposalEntry. Each one's Version is raised as well.
        /// </summary>
        internal static string GetQueryUpdateRouteOfPickListsOnProposal(int proposalDocEntry,
            int? routeDocEntry, CultureInfo dbCultureInfo)
        {
            StringBuilder stb = new StringBuilder();

            stb.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            stb.Append(" SET ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLHE", "RouteKey");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeDocEntry, dbCultureInfo));
            stb.Append(", ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLHE", "Version");
            stb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLHE", "Version");
            stb.Append(" + 1 ");
            stb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLHE", "PickListProposalEntry");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(proposalDocEntry, dbCultureInfo));

            return stb.ToString();
        }

        /// <summary>
        /// TOP 1 with DocEntry and LineNum picks a single sales order line. An unknown line gives
        /// no row.
        /// </summary>
        internal static string GetShelfLifeOverrideForSalesOrderLine(int docEntry,
            int lineNumber, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();

            qryBuilder.Append(@"SELECT TOP 1 ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "U_TORDENIA_SHLF");
            qryBuilder.Append(@" FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            qryBuilder.Append(@" WHERE ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
            qryBuilder.Append(" AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LineNum"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lineNumber, cultureInfo));

            return qryBuilder.ToString();
        }

        /// <summary>
        /// The shelf-life override comes from the invoice line, or from its base sales order line
        /// when the invoice value is NULL.
        /// </summary>
        internal static string GetShelfLifeOverrideForARReserveInvoice(int docEntry,
            int lineNumber, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();

            qryBuilder.Append(@"SELECT TOP 1 ");
            // The flags wrap the raw IFNULL text so that the cast flag covers only this column.
            // Pop follows right after it.
            qryBuilder.Flags(QBF.Push | QBF.QBF_CAST_AS_NVARCHAR);
            qryBuilder.AppendFormat(@" IFNULL({0}, {1}) AS {2} ",
                SqlCommandHelper.EscapeTableColumnName("INV1", "U_TORDENIA_SHLF"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "U_TORDENIA_SHLF"),
                SqlCommandHelper.EscapeColumnName("U_TORDENIA_SHLF"));
            qryBuilder.Flags(QBF.Pop);
            qryBuilder.Append(@" FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("INV1"));
            // RDR1 is matched on the invoice line's BaseEntry, BaseLine and BaseType. Only a line
            // copied from a sales order finds a fallback; for any other line the RDR1 value is
            // NULL.
            qryBuilder.Append(@" LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            qryBuilder.Append(@" ON ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "BaseEntry"));
            qryBuilder.Append(" AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "BaseLine"));
            qryBuilder.Append(" AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "BaseType"));
            qryBuilder.Append(" WHERE ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
            qryBuilder.Append(" AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lineNumber, cultureInfo));

            return qryBuilder.ToString();
        }

        /// <summary>
        /// TOP 1 with ORDER BY LineNum returns the base reference of the lowest-numbered proposal
        /// line.
        /// </summary>
        internal static string GetQueryGetPickListProposalBaseDocument(int pickListProposalDocEntry,
            CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();

            qryBuilder.Append(@"SELECT TOP 1 ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"));
            qryBuilder.Append(@" FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            qryBuilder.Append(@" WHERE ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalDocEntry, cultureInfo));
            qryBuilder.Append(@" ORDER BY ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "LineNum"));                        

            return qryBuilder.ToString();
        }

        /// <summary>
        /// The lines collection must not be empty, because "IN ( )" is invalid SQL.
        /// </summary>
        internal static string GetQueryDeleteProposalLines(Collection<TordeniaPickListProposalLinePL> lines, CultureInfo cultureInfo)
        {
            // Each line is cast to TordeniaBusinessObjectLine to read InternalKey. The keys are
            // written with ", " between them.
            StringBuilder stb = new StringBuilder();

            stb.Append("DELETE FROM ");
            stb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            stb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_PLPL", "InternalKey");
            stb.Append(" IN ( ");
            string separator = "";
            foreach (TordeniaPickListProposalLinePL line in lines)
            {
                stb.Append(separator);
                stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(((TordeniaBusinessObjectLine)line).InternalKey, cultureInfo));
                separator = ", ";
            }
            stb.Append(" ) ");

            return stb.ToString();
        }

        /// <summary>
        /// Locks are matched on the proposal's line numbers plus the proposal entry and the type
        /// "TORDENIA_PLPH". The lines collection must not be empty.
        /// </summary>
        internal static string GetQueryDeleteLockingFromProposalLines(int pickListProposalDocEntry,
            Collection<TordeniaPickListProposalLinePL> lines, CultureInfo cultureInfo)
        {
            // TORDENIA_INLD lock rows are keyed by the proposal. BaseLine is the proposal line
            // number, BaseEntry is the proposal entry, and BaseType is the text "TORDENIA_PLPH".
            StringBuilder stb = new StringBuilder();

            stb.Append("DELETE FROM ");
            stb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            stb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_INLD", "BaseLine");
            stb.Append(" IN ( ");
            string separator = "";
            foreach (TordeniaPickListProposalLinePL line in lines)
            {
                stb.Append(separator);
                stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(line.LineNum, cultureInfo));
                separator = ", ";
            }
            stb.Append(" ) ");
            stb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_INLD", "BaseEntry");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalDocEntry, cultureInfo));
            stb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_INLD", "BaseType");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureInfo));

            return stb.ToString();
        }

        /// <summary>
        /// Removes the temporary locks for the same lines. The key is the same as for permanent
        /// locks, stored in the LockedBy columns.
        /// </summary>
        internal static string GetQueryDeleteTempLockingFromProposalLines(int pickListProposalDocEntry,
            Collection<TordeniaPickListProposalLinePL> lines, CultureInfo cultureInfo)
        {
            StringBuilder stb = new StringBuilder();

            stb.Append("DELETE FROM ");
            stb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_TINL"));
            stb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_TINL", "LockedByLine");
            stb.Append(" IN ( ");
            string separator = "";
            foreach (TordeniaPickListProposalLinePL line in lines)
            {
                stb.Append(separator);
                stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(line.LineNum, cultureInfo));
                separator = ", ";
            }
            stb.Append(" ) ");
            stb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_TINL", "LockedByEntry");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalDocEntry, cultureInfo));
            stb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(stb, "TORDENIA_TINL", "LockedByType");
            stb.Append(" = ");
            stb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureInfo));

            return stb.ToString();
        }

        /// <summary>
        /// TORDENIA_OSEL is left joined on Code. Storage locations without a matching OSEL row are
        /// still listed, with NULL TypeCode and TordeniaWhsCode.
        /// </summary>
        internal static string GetQueryGetStorageLocations(DbTool dbTool)
        {
            return dbTool.GetQueryBuilder().Select.EscTableColumnName("TORDENIA_OSSL", "Code").Comma.CRLF
                .EscTableColumnName("TORDENIA_OSSL", "Sequence").Comma.CRLF
                .EscTableColumnName("TORDENIA_OSSL", "IsPickLoc").Comma.CRLF
                .EscTableColumnName("TORDENIA_OSSL", "LocationType").Comma.CRLF
                .EscTableColumnName("TORDENIA_OSEL", "TypeCode").Comma.CRLF
                .EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode")
                .From.EscTableName("TORDENIA_OSSL").LeftJoin.EscTableName("TORDENIA_OSEL").On
                .EscTableColumnName("TORDENIA_OSSL", "Code").Eq.EscTableColumnName("TORDENIA_OSEL", "Code").ToString();
        }

        /// <summary>
        /// The values go in through ParameterWithValue rather than as formatted literals, and the
        /// builder itself is returned, not its text. The joins run from the type table, to sales
        /// orders that use it, to proposal lines based on type "17", to the proposal.
        /// </summary>
        internal static DbQueryBuilder GetQueryGetItemPickTypeOfSalesOrder(int pickListProposalDocEntry, string pickListType, DbTool dbTool)
        {
            return dbTool.GetQueryBuilder()
                .Select.EscTableColumnName("@TORDENIA_PLTY", "U_TORDENIA_ItemPickPLTY").CRLF.From.EscTableName("@TORDENIA_PLTY").CRLF
                .InnerJoin.EscTableName("ORDR").On.CRLF.EscTableColumnName("ORDR", "U_TORDENIA_PLTY").Eq
                .EscTableColumnName("@TORDENIA_PLTY", "Code").CRLF.InnerJoin.EscTableName("TORDENIA_PLPL").On.CRLF
                .EscTableColumnName("TORDENIA_PLPL", "BaseEntry").Eq.EscTableColumnName("ORDR", "DocEntry").CRLF.And
                .EscTableColumnName("TORDENIA_PLPL", "BaseType").Eq.String_("17").CRLF
                .InnerJoin.EscTableName("TORDENIA_PLPH").On.CRLF.EscTableColumnName("TORDENIA_PLPH", "DocEntry").Eq
                .EscTableColumnName("TORDENIA_PLPL", "DocEntry").CRLF
                .Where.EscTableColumnName("TORDENIA_PLPH", "DocEntry").Eq.ParameterWithValue(pickListProposalDocEntry).CRLF.And
                .EscTableColumnName("TORDENIA_PLPH", "PickListType").Eq.ParameterWithValue(pickListType);
        }

        /// <summary>
        /// Also returns the builder with a ParameterWithValue value. The result is the PickListType
        /// of the proposal with that DocEntry.
        /// </summary>
        internal static DbQueryBuilder GetQueryGetItemPickTypeOfProposal(int pickListProposalDocEntry, DbTool dbTool)
        {
            return dbTool.GetQueryBuilder().Select.EscTableColumnName("TORDENIA_PLPH", "PickListType").CRLF.From
                .EscTableName("TORDENIA_PLPH").CRLF.Where.EscTableColumnName("TORDENIA_PLPH", "DocEntry").Eq
                .ParameterWithValue(pickListProposalDocEntry);
        }
    }
}
