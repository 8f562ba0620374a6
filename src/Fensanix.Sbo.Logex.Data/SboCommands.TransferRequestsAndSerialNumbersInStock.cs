/*
 * Builds SQL text for warehouse logistics lookups over SBO tables such as WTQ1, OWOR and OSRN and
 * the TORDENIA_* tables, covering transfer request lines, production orders, serial numbers, pick
 * lists, variable GTIN settings and sales document lines. Most methods get a DbQueryBuilder from
 * the DbTool and append escaped table and column names through SqlCommandHelper. They add values
 * formatted with the database culture and return the text for the caller to run. The methods share
 * no state and need no call order. GetAllSerialNumbersInStock instead writes into a plain
 * StringBuilder using the connection's culture, and the sales document method returns a builder
 * rather than a string.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Globalization;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        #region Inventory Transfer Request
        
        /// <summary>
        /// Returns at most one U_TORDENIA_LOCO value from the lines of one transfer request. The
        /// location must be a dock table row flagged as an unloading dock and tied to the given
        /// warehouse code. When no line qualifies, the query yields no rows, so the caller has to
        /// handle an empty result.
        /// </summary>
        public static string GetQueryGetFirstDestinationLocationForInventoryTransferRequest(int inventoryTransferRequestDocEntry, string tordeniaWhsCode, DbTool dbTool)
        {
            DbQueryBuilder sql = dbTool.GetQueryBuilder(false);
            sql.Append("SELECT TOP 1 ");
            SqlCommandHelper.AddTableColumnName(sql, "WTQ1", "U_TORDENIA_LOCO");
            sql.Append("\r\n FROM ");
            sql.Append(SqlCommandHelper.EscapeTableName("WTQ1"));
            sql.Append("\r\n INNER JOIN ");
            sql.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSDO"));
            // The location column is cast to nvarchar so the join compares text with the text Code
            // of the dock table. Only locations flagged as unloading docks, and belonging to the
            // given warehouse through TORDENIA_OSEL, can be returned.
            sql.Append(" ON CAST (");
            SqlCommandHelper.AddTableColumnName(sql, "WTQ1", "U_TORDENIA_LOCO");
            sql.Append(" AS nvarchar) = ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_OSDO", "Code");
            sql.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_OSDO", "IsUnloadingDock");
            sql.Append(" = ");
            // The flag value goes through FormatAndEscapeColumnValue with the DbTool culture, like
            // every parameter in this method, rather than being written into the text as a raw
            // literal.
            sql.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));
            sql.Append("\r\n INNER JOIN ");
            sql.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sql.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_OSEL", "Code");
            sql.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_OSDO", "Code");
            sql.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_OSEL", "TordeniaWhsCode");
            sql.Append(" = ");
            // The warehouse code is a caller-supplied string, so it is formatted and escaped
            // before being placed in the join condition.
            sql.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWhsCode, dbTool.CultureInfo));
            sql.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(sql, "WTQ1", "DocEntry");
            sql.Append(" = ");
            sql.Append(SqlCommandHelper.FormatAndEscapeColumnValue(inventoryTransferRequestDocEntry, dbTool.CultureInfo));
            sql.Append(" AND ");
            // Only lines that carry a location take part, so lines without a destination location
            // can never supply the result.
            SqlCommandHelper.AddTableColumnName(sql, "WTQ1", "U_TORDENIA_LOCO");
            sql.Append(" IS NOT NULL ");
            return sql.ToString();
        }
        
        #endregion
        
        #region LUID

        /// <summary>
        /// Reads the production line code stored on one production order. DocEntry identifies a
        /// single OWOR row, so TOP 1 returns that order's value. An unknown entry returns no rows,
        /// and an order with no line code returns a null value.
        /// </summary>
        public static string GetQueryGetProductionLineCodeForProductionOrderDocEntry(int productionOrderDocEntry, DbTool dbTool)
        {
            DbQueryBuilder sql = dbTool.GetQueryBuilder(false);
            sql.Append("SELECT TOP 1 ");
            SqlCommandHelper.AddTableColumnName(sql, "OWOR", "U_TORDENIA_PLCD");
            sql.Append("\r\n FROM ");
            sql.Append(SqlCommandHelper.EscapeTableName("OWOR"));
            sql.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(sql, "OWOR", "DocEntry");
            sql.Append(" = ");
            sql.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionOrderDocEntry, dbTool.CultureInfo));
            
            return sql.ToString();
        }
        
        /// <summary>
        /// Finds the transfer requests whose lines point back to one production order line through
        /// U_TORDENIA_PRDE and U_TORDENIA_PRDL. DISTINCT folds several matching lines of the same
        /// request into one DocEntry. Lines of two different requests still give two rows.
        /// </summary>
        public static string GetQueryGetInventoryTransferRequestForProductionLinePicking(int productionOrderDocEntry, int productionOrderLineNum, DbTool dbTool)
        {
            DbQueryBuilder sql = dbTool.GetQueryBuilder(false);
            sql.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(sql, "WTQ1", "DocEntry");
            sql.Append("\r\n FROM ");
            sql.Append(SqlCommandHelper.EscapeTableName("WTQ1"));
            sql.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(sql, "WTQ1", "U_TORDENIA_PRDE");
            sql.Append(" = ");
            sql.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionOrderDocEntry, dbTool.CultureInfo));
            sql.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sql, "WTQ1", "U_TORDENIA_PRDL");
            sql.Append(" = ");
            sql.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionOrderLineNum, dbTool.CultureInfo));
            sql.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sql, "WTQ1", "LineStatus");
            // Only open lines ('O') qualify. Here the literal is produced by the builder's
            // AsString instead of FormatAndEscapeColumnValue, and both parts are passed in a
            // single Append call.
            sql.Append(" = ", sql.AsString("O"));

            return sql.ToString();
        }
        
        #endregion
		
		/// <summary>
		/// Lists every distinct source warehouse used by the lines of one transfer request. For
		/// example, lines drawing from two warehouses give two rows, and a request with no lines
		/// gives none.
		/// </summary>
		public static string GetQueryGetFromWarehouseCodesFromInventoryTransferRequest(int inventoryTrasnferRequestDocEntry, DbTool dbTool)
        {
            DbQueryBuilder sql = dbTool.GetQueryBuilder(false);
            sql.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(sql, "WTQ1", "FromWhsCod");
            sql.Append("\r\n FROM ");
            sql.Append(SqlCommandHelper.EscapeTableName("WTQ1"));
            sql.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(sql, "WTQ1", "DocEntry");
            sql.Append(" = ");
            sql.Append(SqlCommandHelper.FormatAndEscapeColumnValue(inventoryTrasnferRequestDocEntry, dbTool.CultureInfo));
            return sql.ToString();
        }

        #region Serial Not Used

        /// <summary>
        /// Lists in-stock serial numbers of one item from TORDENIA_SENU, ordered by serial number.
        /// ItriKey filters whenever itri is given. LUID takes precedence over the warehouse code:
        /// when luid is set, tordeniaWhsCode is ignored. For example, luid null, itri null and an
        /// empty warehouse code leave only the InStock and ItemCode conditions.
        /// </summary>
        public static string GetAllSerialNumbersInStock(string itemCode, int? luid, int? itri, string tordeniaWhsCode, TordeniaDbConnection conn)
        {
            // Values are formatted with the connection's DbCultureInfo, not with a DbTool culture
            // as in the other builders here.
            CultureInfo cultureDatabase = conn.DbCultureInfo;
            // 254 is only the starting capacity. The builder grows as the column list and optional
            // conditions are appended.
            StringBuilder sbQuery = new StringBuilder(254);

            sbQuery.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_SENU", "SerialNumber",
                "SerialNumber");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_SENU",
                "Information1", "Information1");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_SENU",
                "Information2", "Information2");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_SENU", "ItriKey",
                "ItriKey");
            sbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbQuery, "TORDENIA_SENU", "LUID",
                "LUID");
            sbQuery.Append(" FROM ");
            sbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));
            sbQuery.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_SENU", "InStock");
            sbQuery.Append(" = ");
            sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
            sbQuery.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_SENU", "ItemCode");
            sbQuery.Append(" = ");
            sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            // This condition is independent of the LUID and warehouse branch below, so it can be
            // combined with either of them.
            if (itri != null)
            {
                sbQuery.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_SENU", "ItriKey");
                sbQuery.Append(" = ");
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itri.Value, cultureDatabase));
            }

            // A given LUID pins the result to one unit. The warehouse filter is therefore only
            // applied when no LUID is supplied and the code is not null or empty.
            if (luid != null)
            {
                sbQuery.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_SENU", "LUID");
                sbQuery.Append(" = ");
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, cultureDatabase));
            }
            else if (!string.IsNullOrEmpty(tordeniaWhsCode))
            {
                sbQuery.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_SENU", "TordeniaWhsCode");
                sbQuery.Append(" = ");
                sbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWhsCode, cultureDatabase));
            }

            // Sorting by SerialNumber gives a stable, text-ordered list.
            sbQuery.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sbQuery, "TORDENIA_SENU", "SerialNumber");

            return sbQuery.ToString();
        }

        /// <summary>
        /// Returns serials linked to the unit through TORDENIA_SELD, whereas the lost variant below
        /// returns serials the stock table still places in stock on that unit.
        /// </summary>
        public static string GetNewSerialNumbersForLostAndFoundLUID(int luid, DbTool dbTool)
        {
            // Joins from TORDENIA_SENU through the link table to TORDENIA_LUID, so a serial
            // appears once for each link row that ties it to the requested unit.
            DbQueryBuilder sql = dbTool.GetQueryBuilder(false);
            sql.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SENU", "InternalKey");
            sql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SENU", "SerialNumber");
            // The builder's fluent members (Comma, LeftJoin, On, Eq, And) are mixed with
            // SqlCommandHelper calls. Both write into the same builder in sequence.
            sql.Comma.EscTableColumnName("OSRN", "SysNumber");
            sql.Append(" FROM ");
            SqlCommandHelper.AddTableName(sql, "TORDENIA_SENU");
            // OSRN is left joined on item code and serial text. A serial without an OSRN record is
            // still returned, with SysNumber null.
            sql.CRLF.LeftJoin.EscTableName("OSRN").On.EscTableColumnName("OSRN", "ItemCode")
                .Eq.EscTableColumnName("TORDENIA_SENU", "ItemCode").CRLF.And.EscTableColumnName("OSRN", "DistNumber")
                .Eq.EscTableColumnName("TORDENIA_SENU", "SerialNumber");
            sql.Append(" INNER JOIN ");
            SqlCommandHelper.AddTableName(sql, "TORDENIA_SELD");
            sql.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SELD", "SerialKey");
            sql.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SENU", "InternalKey");
            sql.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SELD", "BaseType");
            // Only links whose base type is TORDENIA_LUID tie a serial to the logistic unit in
            // BaseEntry.
            sql.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_LUID", dbTool.CultureInfo));
            sql.Append(" INNER JOIN ");
            SqlCommandHelper.AddTableName(sql, "TORDENIA_LUID");
            sql.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_LUID", "InternalKey");
            sql.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SELD", "BaseEntry");
            sql.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_LUID", "InternalKey");
            sql.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(luid, dbTool.CultureInfo));
            
            return sql.ToString();
        }

        /// <summary>
        /// Reads serials that TORDENIA_SENU itself still places on the unit, through its LUID
        /// column and InStock = 'Y', with no link-table join. A serial moved off the unit or out of
        /// stock is not returned.
        /// </summary>
        public static string GetLostSerialNumbersForLostAndFoundLUID(int luid, DbTool dbTool)
        {
            DbQueryBuilder sql = dbTool.GetQueryBuilder(false);
            sql.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SENU", "InternalKey");
            sql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SENU", "SerialNumber");
            sql.Comma.EscTableColumnName("OSRN", "SysNumber");
            sql.Append(" FROM ");
            SqlCommandHelper.AddTableName(sql, "TORDENIA_SENU");
            // The same OSRN left join as in the other serial queries keeps serials that have no
            // OSRN record and leaves SysNumber null for them.
            sql.CRLF.LeftJoin.EscTableName("OSRN").On.EscTableColumnName("OSRN", "ItemCode")
                .Eq.EscTableColumnName("TORDENIA_SENU", "ItemCode").CRLF.And.EscTableColumnName("OSRN", "DistNumber")
                .Eq.EscTableColumnName("TORDENIA_SENU", "SerialNumber");
            sql.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SENU", "LUID");
            sql.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(luid, dbTool.CultureInfo));
            sql.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SENU", "InStock");
            sql.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));

            return sql.ToString();
        }
        
        /// <summary>
        /// Returns the serials linked to a registration through TORDENIA_SELD. The query starts
        /// from the link table and inner joins the serial table, so a link whose SerialKey has no
        /// serial row is dropped. A serial linked twice appears twice, because there is no
        /// DISTINCT.
        /// </summary>
        public static string GetSerialNumbersForRegistrationKey(int registrationKey, DbTool dbTool)
        {
            DbQueryBuilder sql = dbTool.GetQueryBuilder(false);
            sql.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SENU", "InternalKey");
            sql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SENU", "SerialNumber");
            sql.Comma.EscTableColumnName("OSRN", "SysNumber");
            sql.Append(" FROM ");
            SqlCommandHelper.AddTableName(sql, "TORDENIA_SELD");
            sql.Append(" INNER JOIN ");
            SqlCommandHelper.AddTableName(sql, "TORDENIA_SENU");
            sql.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SELD", "SerialKey");
            sql.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SENU", "InternalKey");
            // The OSRN join is a left join, so serials unknown to OSRN keep a null SysNumber
            // instead of dropping out.
            sql.CRLF.LeftJoin.EscTableName("OSRN").On.EscTableColumnName("OSRN", "ItemCode")
                .Eq.EscTableColumnName("TORDENIA_SENU", "ItemCode").CRLF.And.EscTableColumnName("OSRN", "DistNumber")
                .Eq.EscTableColumnName("TORDENIA_SENU", "SerialNumber");
            sql.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SELD", "BaseEntry");
            sql.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(registrationKey, dbTool.CultureInfo));
            sql.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SELD", "BaseType");
            // Links are restricted to base type TORDENIA_CCRE, so a BaseEntry equal to the key but of
            // another type does not match.
            sql.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_CCRE", dbTool.CultureInfo));
            return sql.ToString();
        }

        /// <summary>
        /// Finds the highest number used after a dummy serial prefix. It strips the prefix with
        /// SUBSTRING starting one past its length, casts up to 36 remaining characters to INT, and
        /// sorts descending with TOP 1. For example, prefix "DUMMY" (5 characters) reads from
        /// position 6, so "DUMMY42" yields 42 and beats "DUMMY7". No match returns no rows.
        /// </summary>
        public static string GetLastDummySerialNumberForCycleCount(string dummySerialNumberFormat, string itemCode, DbTool dbTool)
        {
            DbQueryBuilder sql = dbTool.GetQueryBuilder(false);
            sql.Append("SELECT TOP 1 ");
            // The start position is the prefix length plus one, and it is formatted as a value. A
            // null format string throws here when Length is read.
            sql.AppendFormat(" CAST(SUBSTRING({0}, {1}, 36) AS INT) ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "SerialNumber"), SqlCommandHelper.FormatAndEscapeColumnValue((dummySerialNumberFormat.Length + 1), dbTool.CultureInfo));
            sql.Append(" AS LastNumber ");
            sql.Append(" FROM ");
            SqlCommandHelper.AddTableName(sql, "TORDENIA_SENU");
            sql.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SENU", "SerialNumber");
            // The prefix is followed by the wildcard '%', and any '%' or '_' inside the format
            // also acts as a LIKE wildcard. A matching serial whose remainder is not an integer
            // can make the server-side cast raise an error.
            sql.AppendFormat(" LIKE {0}", SqlCommandHelper.FormatAndEscapeColumnValue(dummySerialNumberFormat + "%", dbTool.CultureInfo));
            // With a null or empty item code, the search spans the serials of every item.
            if (!string.IsNullOrEmpty(itemCode))
            {
                sql.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_SENU", "ItemCode");
                sql.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));
            }
            sql.Append(" ORDER BY ");
            // The ORDER BY repeats the same SUBSTRING and CAST expression, so sorting is numeric
            // rather than textual. For example, 42 sorts above 7, where text order would put "7"
            // first.
            sql.AppendFormat(" CAST(SUBSTRING({0}, {1}, 36) AS INT) ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "SerialNumber"), SqlCommandHelper.FormatAndEscapeColumnValue((dummySerialNumberFormat.Length + 1), dbTool.CultureInfo));
            sql.Append(" DESC ");

            return sql.ToString();
        }

        /// <summary>
        /// Returns only the condition text, without the WHERE keyword, for a caller to embed. It
        /// matches the filter in GetSerialNumbersForRegistrationKey, so changing one without the
        /// other would make them select different links.
        /// </summary>
        public static string GetWhereClauseGetSerialNumberLinksForRegistrationKey(int registrationKey, DbTool dbTool)
        {
            DbQueryBuilder whereClause = dbTool.GetQueryBuilder(false);
            SqlCommandHelper.AddTableColumnName(whereClause, "TORDENIA_SELD", "BaseEntry");
            whereClause.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(registrationKey, dbTool.CultureInfo));
            whereClause.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(whereClause, "TORDENIA_SELD", "BaseType");
            whereClause.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_CCRE", dbTool.CultureInfo));
            return whereClause.ToString();
        }
        #endregion
        
        #region Pick List
        
        /// <summary>
        /// Lists open pick list lines of one wave, restricted to items present in
        /// TORDENIA_OITM_MANAGED_BY_TORDENIA. Rows are ordered by sequence, storage location,
        /// logistic unit and base document reference. Values in this method are formatted with the
        /// cultureDatabase argument, while the DbTool only supplies the builder.
        /// </summary>
        public static string GetQueryGetItemsOrderedByLocationCodeForPickList(int waveKey, System.Globalization.CultureInfo cultureDatabase, DbTool dbTool)
        {
            DbQueryBuilder sql = dbTool.GetQueryBuilder(false);
            // DISTINCT collapses identical result rows, including any duplicates the inner joins
            // could produce.
            sql.Append(" SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sql, "TORDENIA_PLLI", "ItemCode", "ItemCode");
            sql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLLI", "Sequence");
            sql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLLI", "BaseType");
            sql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLLI", "BaseEntry");
            sql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLLI", "BaseLine");
            sql.Append(", ");
            // Lines without a logistic unit get the highest existing TORDENIA_LUID key plus one. For
            // example, if the maximum key is 500, they get 501, so they sort after every real
            // unit. If TORDENIA_LUID is empty, the subquery is null and the value stays null.
            sql.AppendFormat(" COALESCE({0}, (SELECT TOP 1 {1} FROM {2} ORDER BY {1} DESC)+1) AS {3}", 
               SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LogUnitIdentKey"),
               SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", "InternalKey"),
               SqlCommandHelper.EscapeTableName("TORDENIA_LUID"),
               SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
            sql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLLI", "StorLocCode");
            sql.Append(" FROM ");
            sql.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            sql.Append(" INNER JOIN ");
            sql.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The builder's WITH_NOLOCK text is appended after the item table only. The pick list
            // tables are read without it.
            sql.Append(sql.WITH_NOLOCK);
            sql.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLLI", "ItemCode");
            sql.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            sql.Append(" INNER JOIN ");
            sql.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            sql.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLLI", "DocEntry");
            sql.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLHE", "DocEntry");
            sql.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLHE", "WaveKey");
            sql.Append(" = ");
            // Lines are selected by the wave key on the pick list header, so every open line of
            // every pick list in that wave is included.
            sql.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, cultureDatabase));
            sql.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLLI", "LineStatus");
            sql.Append(" = ");
            sql.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureDatabase));
            sql.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLLI", "Sequence");
            sql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLLI", "StorLocCode");
            sql.Append(", ");
            // Ordering uses the computed LogUnitIdentKey alias. Within the same sequence and
            // location, lines without a unit therefore come after lines that have one.
            sql.AppendFormat("{0}", SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
            sql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLLI", "BaseType");
            sql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLLI", "BaseEntry");
            sql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sql, "TORDENIA_PLLI", "BaseLine");
            
            return sql.ToString();
        }
        #endregion

        #region Commands

        #region All Workplaces

        /// <summary>
        /// Reads the non-canceled variable GTIN settings. A null prefix is turned into an empty
        /// string, and rows are sorted by that prefix descending. For prefixes sharing a start, the
        /// longer one comes first, for example '12' before '1', and the empty prefix comes last.
        /// </summary>
        public static string GetVariableGTINConfiguration(DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            query.Append(" SELECT DISTINCT ");
            // If_Null with the '' argument makes a missing prefix read as an empty string, both in
            // the result and in the sort key below.
            query.If_Null.Append("(").EscTableColumnName("@TORDENIA_VGTC", "U_Prefix").Comma.Append("'')")
                .As.EscColumnName("U_Prefix");

            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_VGTC", "U_StartIndex");

            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_VGTC", "U_Length");

            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_VGTC", "U_Decimals");

            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_VGTC", "U_ValuePurpose");
            
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_VGTC"));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_VGTC", "Canceled");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", dbTool.CultureInfo));
            // The ORDER BY repeats the same null-replacing expression, so rows with a null prefix
            // sort as empty strings.
            query.OrderBy. If_Null.
                Append("(").
                EscTableColumnName("@TORDENIA_VGTC",
                    "U_Prefix").Comma.
                Append("'')")
                .Desc.Append();
            

            return query.ToString();
        }

        #endregion

        #region Linehaul (PreDeliveryProcess)

        /// <summary>
        /// Creates a query which selects those document lines from the given sales document entries.
        /// </summary>
        /// <param name="salesDocRefs">Sales document entries for those the lines will be searched.</param>
        /// <param name="lineNumbers">Document lines</param>
        /// <param name="sboWarehouseCode">SBO warehouse code of the document.</param>
        /// <param name="updateLock">If set, the used tables will be locked in the database.</param>
        /// <param name="getMissingLinesForNonPartialDelivery">
        /// If set, lines of non partial delivery base documents (sales invoices and orders) 
        /// will be selected even if they are already delivered fully.
        /// </param>
        /// <param name="getMissingLinesForSalesBoms">
        /// If set, lines of sales and delivery documents which contain bom of type sales bom
        /// will be selected even if they are already delivered fully.
        /// </param>
        /// <param name="dbTool">DbTool for creating a sql command.</param>
        /// <returns>The created query builder.</returns>
        public static DbQueryBuilder GetQueryGetSelectedSalesDocLinesForSalesDocEntries(Collection<DocumentRef> salesDocRefs, List<DocumentLineRef> lineNumbers, 
            BaseDocumentOrderBy baseDocumentOrderBy, string sboWarehouseCode, bool updateLock, 
            bool getMissingLinesForNonPartialDelivery, bool getMissingLinesForSalesBoms, DbTool dbTool)
        {
            // Set to true only when invoices are present and no orders are, and then passed to the
            // invoice query builder.
            bool processOnlyOrderDocs = false;

            // Splits the references by type. For example, [order 10, invoice 20, another type 30]
            // gives orders {10} and invoices {20}. References of any other type are dropped
            // without error.
            Collection<Int32> sqOrderDocEntries = new Collection<Int32>();
            Collection<Int32> sqInvoiceDocEntries = new Collection<Int32>();
            foreach (DocumentRef docRef in salesDocRefs)
            {
                if (docRef.DocType == SboObjectTypes.SalesOrder)
                {
                    sqOrderDocEntries.Add(docRef.DocEntry);
                }
                else if (docRef.DocType == SboObjectTypes.SalesInvoice)
                {
                    sqInvoiceDocEntries.Add(docRef.DocEntry);
                }
            }
            
            // Process sales invoice lines first
            DbQueryBuilder cmd = dbTool.GetQueryBuilder(false);

            // Both helpers append into the same cmd, the invoice part first and then the order
            // part. How the two parts are joined is up to those helpers. The same lineNumbers list
            // is handed to both.
            if (sqInvoiceDocEntries.Count > 0)
            {
                if (sqOrderDocEntries.Count <= 0)
                {
                    processOnlyOrderDocs = true;
                }

                GetQueryGetSelectedSalesInvoiceLinesForSalesInvoiceDocEntries(cmd, sqInvoiceDocEntries, lineNumbers, processOnlyOrderDocs, baseDocumentOrderBy, sboWarehouseCode, updateLock, 
                    getMissingLinesForNonPartialDelivery, getMissingLinesForSalesBoms, dbTool);
            }

            if (sqOrderDocEntries.Count > 0)
            {
                // Runs whenever any order reference exists, whether or not invoices were processed
                // before it.
                GetQueryGetSelectedSalesOrderLinesForSalesOrderDocEntries(cmd, sqOrderDocEntries, lineNumbers, baseDocumentOrderBy, sboWarehouseCode, updateLock, 
                    getMissingLinesForNonPartialDelivery, getMissingLinesForSalesBoms, dbTool);
            }

            // If neither invoices nor orders were found, cmd stays empty but still passes through
            // the workaround. The caller receives whatever builder
            // SapHanaWorkaroundNoSubplanSharing returns.
            return SapHanaWorkaroundNoSubplanSharing(cmd, dbTool);
        }

        #endregion
        #endregion
    }
}
