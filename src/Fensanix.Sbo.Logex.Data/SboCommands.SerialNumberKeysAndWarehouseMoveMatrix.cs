using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns the newest serial numbers first, ordered by InternalKey descending, and limits
        /// the result to top rows. The value of top is formatted straight into the SQL text.
        /// </summary>
        internal static string QueryLatestSerialNumbers(int top, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.AppendFormat("SELECT TOP {0} ", top);
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_SENU", "InternalKey");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_SENU", "SerialNumber");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));
            queryBuilder.AppendFormat(" ORDER BY {0} DESC", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "InternalKey"));
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns the highest InternalKey of the given table. On an empty table MAX gives NULL, so
        /// the caller has to handle a null result.
        /// </summary>
        internal static string QueryMaxInternalKey(string tableName, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.Append("SELECT MAX(");
            SqlCommandHelper.AddTableColumnName(queryBuilder, tableName, "InternalKey");
            queryBuilder.Append(") ");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(tableName));
            return queryBuilder.ToString();
        }

        /// <summary>
        ///     Creates a query which searches for serialnumber internal keys of a given itemcode and have specific ItriKey but
        ///     not the one given as parameter
        /// </summary>
        /// <param name="serialNumbers">List of serial numbers to get serialnumber internal keys of</param>
        /// <param name="itriKey">ItriKey which is not searched for (eg. skip HUIDs of the currently selected HUIDS)</param>
        /// <param name="forceSpecificItri">Beside different ItriKey condition defined in previous parameter this parameter forces the query to search only for specific (not empty) ItriKey - this has to be used to prevent changing ItriKeys (HUIDs) for serial numbers that have empty ItriKey due to item based decoupling setting</param>
        /// <param name="inStock">Indicates if the serial number is in stock or not, when set to null selects records regardless of the state</param>
        /// <param name="itemCode">Item code, null or empty string - ignored, otherwise applied as filter criteria</param>
        /// <param name="cultureDatabase">Culture of the database</param>
        /// <returns>Query which one can execute via FillObjectList method of the DbTool class to get the results</returns>
        public static string GetQueryGetSerialNumberKeyWithDifferentItri(Collection<string> serialNumbers, int? itriKey, bool forceSpecificItri, bool? inStock, string itemCode, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(200);
            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_SENU", "InternalKey", "InternalKey");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_SENU", "SerialNumber", "SerialNumber");
            sb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));
            string separator = " WHERE ";
            // Search by serial numbers
            if (serialNumbers != null && serialNumbers.Count > 0)
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SENU", "SerialNumber");
                sb.Append(" IN (");
                string current_separator = "";
                foreach (string serialNumber in serialNumbers)
                {
                    // Null or empty serial numbers are skipped, so the commas come only between
                    // the values that are kept.
                    if (!String.IsNullOrEmpty(serialNumber))
                    {
                        sb.AppendFormat(" {0} {1} ", current_separator, SqlCommandHelper.FormatAndEscapeColumnValue(serialNumber, cultureDatabase));
                        current_separator = ", ";
                    }
                }
                sb.Append(" )");
                separator = " AND ";
            }
            // Search by ITRI
            if (itriKey.HasValue)
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SENU", "ItriKey");
                sb.AppendFormat(" <> {0}", SqlCommandHelper.FormatAndEscapeColumnValue(itriKey, cultureDatabase));
                separator = " AND ";
            }
            else if (forceSpecificItri)
            {
                // if no itri key is given -> do not allow to take over empty itri serial number even when searching by serial number
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SENU", "ItriKey");
                sb.Append(" IS NOT NULL ");
            }
            // Search by InStock
            if (inStock.HasValue)
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SENU", "InStock");
                sb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(inStock.Value ? "Y" : "N", cultureDatabase));
                separator = " AND ";
            }
            else
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SENU", "InStock");
                sb.Append(" IS NOT NULL ");
                separator = " AND ";
            }
            // search by ItemCode
            if (!String.IsNullOrEmpty(itemCode))
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SENU", "ItemCode");
                sb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            }
            return sb.ToString();
        }

        /// <summary>
        ///     Creates a query which searches for serialnumber internal keys of a given itemcode and ItriKey which are attached
        ///     to another logical unit than the one given as parameter
        /// </summary>
        /// <param name="serialNumbers">List of serial numbers to get serialnumber internal keys of</param>
        /// <param name="itriKey">ItriKey the serial numbers must have</param>
        /// <param name="forceSpecificItri">When no ItriKey is given, restricts the search to serial numbers without ItriKey</param>
        /// <param name="inStock">Indicates if the serial number is in stock or not, when set to null selects records regardless of the state</param>
        /// <param name="itemCode">Item code, null or empty string - ignored, otherwise applied as filter criteria</param>
        /// <param name="luid">Logical unit id to which the serial numbers must not be attached</param>
        /// <param name="cultureDatabase">Culture of the database</param>
        /// <returns>Query which one can execute via FillObjectList method of the DbTool class to get the results</returns>
        public static string GetQueryGetSerialNumberKeyWithDifferentLUID(Collection<string> serialNumbers, int? itriKey, bool forceSpecificItri, bool? inStock, string itemCode, int? luid,
            CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(200);
            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_SENU", "InternalKey", "InternalKey");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_SENU", "SerialNumber", "SerialNumber");
            sb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));
            string separator = " WHERE ";
            // Search by serial numbers
            if (serialNumbers != null && serialNumbers.Count > 0)
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SENU", "SerialNumber");
                sb.Append(" IN (");
                string current_separator = "";
                foreach (string serialNumber in serialNumbers)
                {
                    if (!String.IsNullOrEmpty(serialNumber))
                    {
                        sb.AppendFormat(" {0} {1} ", current_separator, SqlCommandHelper.FormatAndEscapeColumnValue(serialNumber, cultureDatabase));
                        current_separator = ", ";
                    }
                }
                sb.Append(" )");
                separator = " AND ";
            }
            // Search by ITRI
            if (itriKey.HasValue)
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SENU", "ItriKey");
                sb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(itriKey, cultureDatabase));
                separator = " AND ";
            }
            else if (forceSpecificItri)
            {
                // if no itri key is given -> only take serial numbers without itri key
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SENU", "ItriKey");
                sb.Append(" IS NULL ");
            }
            // Search by InStock
            if (inStock.HasValue)
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SENU", "InStock");
                sb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(inStock.Value ? "Y" : "N", cultureDatabase));
                separator = " AND ";
            }
            else
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SENU", "InStock");
                sb.Append(" IS NOT NULL ");
                separator = " AND ";
            }

            // search by ItemCode
            if (!String.IsNullOrEmpty(itemCode))
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SENU", "ItemCode");
                sb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
                separator = " AND ";
            }

            // search by LUID
            if (luid.HasValue)
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SENU", "LUID");
                sb.AppendFormat(" <> {0}", SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, cultureDatabase));
            }
            return sb.ToString();
        }


        /// <summary>
        ///     Creates a query which selects the from warehouse, to warehouse and ask serial number setting of all warehouse
        ///     move matrix entries
        /// </summary>
        /// <returns>Query which one can execute via FillObjectList method of the DbTool class to get the results</returns>
        public static string GetQueryGetWarehouseSerialMove()
        {
            // No WHERE clause is added, so every warehouse move matrix entry is returned.
            StringBuilder sb = new StringBuilder(200);

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "@TORDENIA_WSMM", "U_TORDENIA_FWHS", "U_TORDENIA_FWHS");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "@TORDENIA_WSMM", "U_TORDENIA_TWHS", "U_TORDENIA_TWHS");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "@TORDENIA_WSMM", "U_TORDENIA_ASER", "U_TORDENIA_ASER");
            sb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_WSMM"));
            return sb.ToString();
        }

        /// <summary>
        ///     Creates a query which searches for the batch numbers allocated for the specified DocEntry and LineNum
        /// </summary>
        /// <param name="docEntry">DocEntry of the PL</param>
        /// <param name="lineNum">LineNum of the PL</param>
        /// <param name="cultureDatabase">Culture of the database</param>
        /// <returns>Query which one can execute via FillObjectList method of the DbTool class to get the results</returns>
        /// <remarks>
        ///     Aggregates the allocated quantity per batch number where OITL.StockEff = 2 and returns only batches with a
        ///     positive quantity
        /// </remarks>
        public static string GetQueryGetBatchNumbersForPickList(int docEntry, int lineNum, CultureInfo cultureDatabase)
        {
            const int NOTES_LENGTH = 4000;
            StringBuilder sb = new StringBuilder(255);
            sb.AppendFormat("\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("OBTN", "InDate", "InDate"));
            sb.AppendFormat(", {0} AS {1}", SqlCommandHelper.EscapeTableColumnName("OITL", "ApplyLine"), SqlCommandHelper.EscapeColumnName("BaseLinNum"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("OBTN", "DistNumber", "BatchNum"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("OBTN", "ItemCode", "ItemCode"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("OBTN", "ExpDate", "ExpDate"));
            // SuppSerial and IntrSerial are provided as null
            sb.AppendFormat(",  CAST(NULL AS NVARCHAR(100)) AS {0}", SqlCommandHelper.EscapeColumnName("SuppSerial"));
            sb.AppendFormat(",  CAST(NULL AS NVARCHAR(100))  AS {0}", SqlCommandHelper.EscapeColumnName("IntrSerial"));
            
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("OBTN", "Location", "Located"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("OBTN", "CreateDate", "PrdDate"));
            // Notes is cast to a fixed NVARCHAR length so it can be grouped on. The GROUP BY below
            // has to repeat the same expression with the same NOTES_LENGTH, or the query fails
            // because the column is neither grouped nor aggregated.
            sb.AppendFormat(", CAST( {0} AS NVARCHAR({1}) ) AS {2} ", SqlCommandHelper.EscapeTableColumnName("OBTN", "Notes"), NOTES_LENGTH, SqlCommandHelper.EscapeColumnName("Notes"));
            // The quantities are summed per batch and per pick list source line, so every other
            // selected column must also appear in the GROUP BY list below.
            sb.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"), SqlCommandHelper.EscapeColumnName("Quantity"));
            sb.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            sb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            // A pick list line is matched to its proposal line only when its BaseType equals the
            // literal shown, so lines based on any other document type are never returned.
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseLine"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "LineNum"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureDatabase));
            sb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OITL"));
            // The proposal line's base document keys lead to the inventory transaction log
            // entries, which are joined to their batch detail through LogEntry and then to the
            // batch master through ItemCode and SysNumber.
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITL", "ApplyEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITL", "ApplyLine"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseLine"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITL", "ApplyType"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType"));
            sb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ITL1"));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "LogEntry"), SqlCommandHelper.EscapeTableColumnName("OITL", "LogEntry"));
            sb.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OBTN"));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("ITL1", "ItemCode"));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "SysNumber"), SqlCommandHelper.EscapeTableColumnName("ITL1", "SysNumber"));
            sb.Append(" WHERE ");
            // Only transaction log rows with StockEff 2 are counted, and the HAVING clause further
            // down drops batches whose summed allocation is zero or negative. For example, an
            // allocation of 5 followed by a release of 5 sums to 0 and the batch is left out.
            sb.AppendFormat(" {0} = 2", SqlCommandHelper.EscapeTableColumnName("OITL", "StockEff"));
            // The integer keys are formatted with the invariant culture, so the literal does not
            // depend on the database culture.
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, CultureInfo.InvariantCulture));
            sb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(lineNum, CultureInfo.InvariantCulture));
            // Group by all non-aggregated columns
            sb.AppendFormat("\r\n   GROUP BY {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "InDate"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "ApplyLine"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "DistNumber"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ExpDate"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "Location"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "CreateDate"));
            sb.AppendFormat(", CAST( {0} AS NVARCHAR({1}) )", SqlCommandHelper.EscapeTableColumnName("OBTN", "Notes"), NOTES_LENGTH);
            sb.AppendFormat(" HAVING SUM( {0} ) > 0", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"));
            return sb.ToString();
        }

        /// <summary>
        ///     Creates a query which searches for warehouse move matrixes for the given from location code and to location code.
        /// </summary>
        /// <param name="fromLocationCode">From WHS code we want to get the warehouse move matrix </param>
        /// <param name="toLocationCode">To WHS code we want to get the warehouse move matrix </param>
        /// <param name="askSerialNumber">Ask serial number setting to filter on, null - ignored</param>
        /// <param name="printDocument">Print document setting to filter on, null - ignored</param>
        /// <param name="cultureDatabase">Culture of the database</param>
        /// <returns>Query which one can execute via FillObjectList method of the DbTool class to get the results</returns>
        public static string GetQueryGetWarehouseMoveMatrix(string fromLocationCode, string toLocationCode, bool? askSerialNumber, bool? printDocument,
            CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(200);

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "@TORDENIA_WSMM", "U_TORDENIA_ASER", "U_TORDENIA_ASER");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "@TORDENIA_WSMM", "U_TORDENIA_PRDO", "U_TORDENIA_PRDO");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "@TORDENIA_WSMM", "U_TORDENIA_FWHS", "U_TORDENIA_FWHS");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "@TORDENIA_WSMM", "U_TORDENIA_TWHS", "U_TORDENIA_TWHS");
            sb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_WSMM"));
            string separator = " WHERE ";

            // The location codes are translated to warehouse codes through the storage location
            // table, because the matrix is stored per warehouse. An unknown location code makes
            // the subquery return NULL, so no matrix row matches.
            if (!String.IsNullOrEmpty(fromLocationCode))
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "@TORDENIA_WSMM", "U_TORDENIA_FWHS");
                sb.Append(" =  (SELECT TOP 1 ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "TordeniaWhsCode");
                sb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                // The location code is formatted with the invariant culture, while the Y/N flags
                // below use the database culture.
                sb.AppendFormat(" WHERE {0} = {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(fromLocationCode, CultureInfo.InvariantCulture));
                separator = " AND ";
            }

            if (!String.IsNullOrEmpty(toLocationCode))
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "@TORDENIA_WSMM", "U_TORDENIA_TWHS");
                sb.Append(" =  (SELECT TOP 1 ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "TordeniaWhsCode");
                sb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                sb.AppendFormat(" WHERE {0} = {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(toLocationCode, CultureInfo.InvariantCulture));
                separator = " AND ";
            }

            // The boolean filters are stored as the strings "Y" and "N", and a null value adds no
            // condition.
            if (askSerialNumber.HasValue)
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "@TORDENIA_WSMM", "U_TORDENIA_ASER");
                sb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(askSerialNumber.Value ? "Y" : "N", cultureDatabase));
                separator = " AND ";
            }

            if (printDocument.HasValue)
            {
                sb.Append(separator);
                SqlCommandHelper.AddTableColumnName(sb, "@TORDENIA_WSMM", "U_TORDENIA_PRDO");
                sb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(printDocument.Value ? "Y" : "N", cultureDatabase));
            }
            return sb.ToString();
        }


        /// <summary>
        ///     Creates a query which searches for the warehouse move matrix of the warehouses involved in the given stock transfer.
        /// </summary>
        /// <param name="docEntry">DocEntry of the stock transfer</param>
        /// <param name="askSerialNumber">Ask serial number setting to filter on, null - ignored</param>
        /// <param name="printDocument">Print document setting to filter on, null - ignored</param>
        /// <param name="dbTool">Database tool used to create the query builder</param>
        /// <returns>Query which one can execute via FillObjectList method of the DbTool class to get the results</returns>
        public static DbQueryBuilder GetQueryGetWarehouseMoveMatrixByStockTransfer(int docEntry, bool? askSerialNumber, bool? printDocument, DbTool dbTool)
        {
            DbQueryBuilder sb = dbTool.GetQueryBuilder(false);

            // The from warehouse comes first from the inventory detail line of this document with
            // a negative quantity, and only when that gives no row from the first transfer line's
            // from warehouse; the to warehouse has no such fallback and comes from the detail line
            // with a positive quantity.
            sb.Select.CRLF
                .EscTableColumnName("@TORDENIA_WSMM", "U_TORDENIA_ASER").CRLF
                .Comma.EscTableColumnName("@TORDENIA_WSMM", "U_TORDENIA_PRDO")
                .CRLF.Comma.EscTableColumnName("@TORDENIA_WSMM", "U_TORDENIA_FWHS").CRLF
                .Comma.EscTableColumnName("@TORDENIA_WSMM", "U_TORDENIA_TWHS").CRLF
                .From.CRLF.EscTableName("@TORDENIA_WSMM")
                .CRLF.Where.CRLF.EscTableColumnName("@TORDENIA_WSMM", "U_TORDENIA_FWHS").Eq.If_Null.Append("(").Append("(").CRLF
                .SelectTop1.CRLF.EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode").CRLF.From.CRLF.EscTableName("TORDENIA_OSEL")
                .CRLF.InnerJoin.EscTableName("TORDENIA_INVD").On.CRLF.EscTableColumnName("TORDENIA_INVD", "StorLocCode").Eq.EscTableColumnName("TORDENIA_OSEL", "Code").CRLF
                .Where.CRLF.EscTableColumnName("TORDENIA_INVD", "DocEntry").Eq.ParameterWithValue(docEntry).CRLF
                .And.EscTableColumnName("TORDENIA_INVD", "TransType").Eq.AppendConstantValues(SboObjectTypes.StockTransfer).CRLF
                .And.EscTableColumnName("TORDENIA_INVD", "Quantity").Lt.AppendConstantValues(0).Append(")")
                .Comma.Append("(").CRLF.SelectTop1.CRLF.EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode").CRLF
                .From.CRLF.EscTableName("TORDENIA_OSEL").CRLF.InnerJoin.EscTableName("WTR1").On.CRLF
                .EscTableColumnName("WTR1", "FromWhsCod").Eq.EscTableColumnName("TORDENIA_OSEL", "Code").CRLF
                .Where.CRLF.EscTableColumnName("WTR1", "DocEntry").Eq.ParameterWithValue(docEntry).Append(")")
                .Append(" )").CRLF.And.EscTableColumnName("@TORDENIA_WSMM", "U_TORDENIA_TWHS").Eq.Append("(").CRLF.SelectTop1.CRLF
                .EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode").CRLF.From.CRLF.EscTableName("TORDENIA_OSEL").CRLF.InnerJoin
                .EscTableName("TORDENIA_INVD").On.CRLF.EscTableColumnName("TORDENIA_INVD", "StorLocCode").Eq
                .EscTableColumnName("TORDENIA_OSEL", "Code").CRLF.Where.CRLF.EscTableColumnName("TORDENIA_INVD", "DocEntry").Eq
                .ParameterWithValue(docEntry).CRLF.And.EscTableColumnName("TORDENIA_INVD", "TransType").Eq
                .AppendConstantValues(SboObjectTypes.StockTransfer).CRLF.And.EscTableColumnName("TORDENIA_INVD", "Quantity").Gt
                .AppendConstantValues(0).Append(")");



            // The setting filters are appended after the to warehouse condition, so they are ANDed
            // to the whole WHERE clause and do not apply only to the last subquery.
            if (askSerialNumber.HasValue)
            {
                sb.CRLF.And.EscTableColumnName("@TORDENIA_WSMM", "U_TORDENIA_ASER").Eq
                    .AppendConstantValues(askSerialNumber.Value ? "Y" : "N");
            }

            if (printDocument.HasValue)
            {
                sb.CRLF.And.EscTableColumnName("@TORDENIA_WSMM", "U_TORDENIA_PRDO").Eq
                    .AppendConstantValues(printDocument.Value ? "Y" : "N");
            }

            return sb;
        }

        /// <summary>
        ///     Creates a query which searches for the packaging type information of the given item and packaging type
        /// </summary>
        /// <param name="itemCode">ItemCode of the Item to get the packaging type</param>
        /// <param name="packagingTypeCode">Packaging type code of the item</param>
        /// <param name="cultureDatabase">Culture of the database</param>
        /// <returns>Query which one can execute via FillObjectList method of the DbTool class to get the results</returns>
        public static string GetAllPackgingTypeInfoForItemCodeAndPackagingType(string itemCode, string packagingTypeCode, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_IPTY", "ItemCode", "ItemCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_IPTY", "PackagingTypeCode", "PackagingTypeCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_IPTY", "Barcode", "Barcode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_IPTY", "BarcodeType", "BarcodeType");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_IPTY", "Quantity", "Quantity");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_IPTY", "AskDuringReception", "AskDuringReception");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_IPTY", "HideDuringEnteringQuantity", "HideDuringEnteringQuantity");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_IPTY", "InternalKey", "InternalKey");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_IPTY"));
            sb.Append(" WHERE ");
            // The table qualifier is written with EscapeColumnName followed by a separate dot, and
            // it must produce the same name as EscapeTableName used in the FROM clause.
            sb.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_IPTY"));
            sb.Append(".");
            sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            sb.Append(" = ");
            // Both item code and packaging type code are always filtered on. Unlike the other
            // queries, an empty value here is not ignored but compared as given.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            sb.Append(" AND  ");
            sb.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_IPTY"));
            sb.Append(".");
            sb.Append(SqlCommandHelper.EscapeColumnName("PackagingTypeCode"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(packagingTypeCode, cultureDatabase));
            return sb.ToString();
        }
    }
}
