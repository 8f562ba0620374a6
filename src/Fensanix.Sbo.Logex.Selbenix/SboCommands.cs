/*
 * Builds the SQL that reads the lines of a sales shipping document from a view whose name the
 * caller supplies. GetQueryGetSalesShippingLines selects line, item, storage, batch, quantity,
 * pick-list link and EVBERA shipping columns. It joins the helper tables that supply warehouse,
 * batch and pick-list data, and it filters on one DocEntry. It only returns the query text;
 * running the query and reading its columns is left to the caller.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Selbenix
{
    public static class SboCommands
    {
        #region Query

        /// <summary>
        /// viewName qualifies every view column, so the view must expose DocEntry, LineNum,
        /// StorLocCode, ItriKey, Code and the U_EVBERA columns named below. Results are ordered by
        /// DocEntry and then LineNum, so lines come back in line order.
        /// </summary>
        public static string GetQueryGetSalesShippingLines(int docEntry, string viewName, DbTool dbTool)
        {
            DbQueryBuilder sqlBuilder = dbTool.GetQueryBuilder();
            // All four joins are LEFT JOINs, so a line lacking pick-list, storage location,
            // warehouse or batch data is still returned, with nulls in those columns. The
            // warehouse is reached in two steps: StorLocCode finds the TORDENIA_OSEL row, and its
            // TordeniaWhsCode finds the TORDENIA_OSWH row that gives SboWhsCode. A line that
            // matches several TORDENIA_DLPL rows appears once per match. PickListLineLineNum is
            // wrapped in the builder's IFNULL, so a missing pick-list link reads as -1 instead of
            // null. QuantityUom2, Uom2 and Price are selected through
            // SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull rather than as plain column
            // references.
            sqlBuilder.Select
                .CRLF.EscTableColumnName(viewName, "LineNum").Comma
                .EscTableColumnName(viewName, "BaseType").Comma
                .EscTableColumnName(viewName, "BaseEntry").Comma
                .EscTableColumnName(viewName, "BaseLine").Comma
                .EscTableColumnName(viewName, "ItemCode").Comma
                .EscTableColumnName(viewName, "Dscription").Comma
                .EscTableColumnName("TORDENIA_OSWH", "SboWhsCode").Comma
                .EscTableColumnName(viewName, "StorLocCode").Comma
                .EscTableColumnName("TORDENIA_ITRI", "BestBeforeDate").Comma
                .EscTableColumnName("TORDENIA_ITRI", "BatchNumber").Comma
                .EscTableColumnName("TORDENIA_ITRI", "InternalBatchNumber").Comma
                .EscTableColumnName(viewName, "QualityStatusCode").Comma
                .EscTableColumnName(viewName, "LogUnitIdentKey").Comma
                .EscTableColumnName(viewName, "Quantity").Comma
                .EscTableColumnName(viewName, "Uom").Comma
                .EscTableColumnName(viewName, "QuantityPerUom").Comma
                .EscTableColumnName("TORDENIA_DLPL", "InternalKey").Comma
                .EscTableColumnName("TORDENIA_DLPL", "PickListLineDocEntry").Comma
                .Append(sqlBuilder.IFNULL + "( ")
                .EscTableColumnName("TORDENIA_DLPL", "PickListLineLineNum")
                .Comma
                .Append(" -1 ) ")
                .As
                .EscColumnName("PickListLineLineNum")
                .Comma
                .EscTableColumnName("TORDENIA_DLPL", "MoveLineDocEntry").Comma
                .EscTableColumnName("TORDENIA_DLPL", "MoveLineLineNum").Comma
                .EscTableColumnName(viewName, "SSCC").Comma
                .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(viewName, "QuantityUom2", "QuantityUom2")).Comma
                .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(viewName, "Uom2", "Uom2")).Comma
                .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(viewName, "Price", "Price")).Comma
                .EscTableColumnName(viewName, "Code").Comma
                .EscTableColumnName(viewName, "U_EVBERA_TRACK").Comma
                .EscTableColumnName(viewName, "U_EVBERA_CARRIER").Comma
                .EscTableColumnName(viewName, "U_EVBERA_CLASS").Comma
                .EscTableColumnName(viewName, "U_EVBERA_FREIGHT").Comma
                .EscTableColumnName(viewName, "U_EVBERA_WEIGHT").Comma
                .EscTableColumnName(viewName, "U_EVBERA_DIM").Comma
                .EscTableColumnName(viewName, "U_EVBERA_SHIPACCT")
                .CRLF.From.EscTableName(viewName)
                .CRLF.LeftJoin.EscTableName("TORDENIA_DLPL")
                .On.EscTableColumnName("TORDENIA_DLPL", "TordeniaSalesShippingDocEntry").Eq.EscTableColumnName(viewName, "DocEntry")
                .And.EscTableColumnName("TORDENIA_DLPL", "TordeniaSalesShippingLineNum").Eq.EscTableColumnName(viewName, "LineNum")
                .CRLF.LeftJoin.EscTableName("TORDENIA_OSEL")
                .On.EscTableColumnName("TORDENIA_OSEL", "Code").Eq.EscTableColumnName(viewName, "StorLocCode")
                .CRLF.LeftJoin.EscTableName("TORDENIA_OSWH")
                .On.EscTableColumnName("TORDENIA_OSWH", "Code").Eq.EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode")
                .CRLF.LeftJoin.EscTableName("TORDENIA_ITRI")
                .On.EscTableColumnName("TORDENIA_ITRI", "InternalKey").Eq.EscTableColumnName(viewName, "ItriKey")
                .CRLF.Where.EscTableColumnName(viewName, "DocEntry").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo))
                .CRLF.OrderBy.EscTableColumnName(viewName, "DocEntry").Comma.EscTableColumnName(viewName, "LineNum");

            // The returned string is plain SQL text with docEntry already formatted into it by
            // SqlCommandHelper; nothing is run here.
            return sqlBuilder.ToString();
        }

        #endregion
    }
}
