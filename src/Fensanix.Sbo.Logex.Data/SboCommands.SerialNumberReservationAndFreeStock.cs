/*
 * Builds SQL text for the add-on's serial number, stock, barcode, location and purchase document
 * lookups, and each method returns that text for a caller to run. Most methods chain calls on the
 * DbQueryBuilder from DbTool, which escapes table and column names and formats values; a few build
 * the text with a StringBuilder and SqlCommandHelper instead. The serial number methods work on
 * the status in TORDENIA_SENU: GetQueryReserveSerialNumbersForDocument sets free numbers to "R"
 * with the reserving document's type and entry, and ReleaseReservedSerialNumbers sets "R" rows
 * back to "F" and clears both reservation columns. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Shared;
using SAPbobsCOM;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        #region Internal methods

        /// <summary>
        /// This queries the count of the serial numbers inside pool with pool code. If it not a given the count is from all pools.
        /// Always filter the result by doc status open. Because only the open batch count matters.
        /// </summary>
        /// <param name="poolCode">The pool code.</param>
        /// <param name="dbCultureInfo">The database culture information.</param>
        /// <param name="dbTool"> </param>
        /// <returns>
        /// The query string.
        /// </returns>
        internal static string GetQueryGetSerialNumberCount(string poolCode, CultureInfo dbCultureInfo, DbTool dbTool)
        {
            // The COUNT joins each serial number to its pool, so only serial numbers whose pool
            // row is open ('O') are counted; serial numbers in a pool with any other status are
            // left out.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
            queryBuilder = queryBuilder.Select
                                        .Append(" COUNT(*) AS \"Count\" ")
                                    .CRLF.From
                                        .EscTableName("TORDENIA_SENU")
                                    .CRLF.InnerJoin
                                        .EscTableName("TORDENIA_SNPL")
                                        .On
                                        .EscTableColumnName("TORDENIA_SENU", "PoolCode")
                                        .Eq
                                        .EscTableColumnName("TORDENIA_SNPL", "Code")
                                    .Where
                                        .EscTableColumnName("TORDENIA_SNPL", "DocStatus")
                                        .Eq
                                        .Append(SqlCommandHelper.FormatColumnValue('O', dbCultureInfo));

            // A null or empty pool code adds no filter, so the count covers every open pool;
            // otherwise the AND narrows it to the one pool code.
            if (!string.IsNullOrEmpty(poolCode))
            {
                queryBuilder = queryBuilder.And
                                           .EscTableColumnName("TORDENIA_SNPL", "Code")
                                           .Eq
                                           .String_(poolCode);
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds an UPDATE that reserves up to numberOfSerialNumbers free serial numbers of one
        /// item for one document. The rows to change come from the subquery built by
        /// GetQueryGetFreeSerialNumbers with the same count, pool and item code, and each chosen
        /// row gets status "R" plus the document type and entry so that
        /// ReleaseReservedSerialNumbers and the reservation check can find it later.
        /// </summary>
        internal static string GetQueryReserveSerialNumbersForDocument(int numberOfSerialNumbers, string poolCode, string itemCode, string documentType, int docEntry, int userSign, CultureInfo dbCultureInfo, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
            // The trailing space keeps the last assignment apart from whatever
            // GetQueryUpdateBOClause appends next.
            queryBuilder = queryBuilder.Update
                                        .EscTableName("TORDENIA_SENU")
                                        .Set
                                        .EscColumnName("Status").Eq.String_("R")
                                        .Comma.EscColumnName("ReservationBaseType").Eq.String_(documentType)
                                        .Comma.EscColumnName("ReservationBaseEntry").Eq.Append(docEntry)
                                        .Append(" ");

            // Called after the SET list and before WHERE, so anything it appends for userSign
            // lands inside the SET part of this UPDATE; moving it after the WHERE would break the
            // statement.
            GetQueryUpdateBOClause(userSign, dbCultureInfo, queryBuilder, true);

            // The IN test matches on SerialNumber alone, so the extra ItemCode condition is what
            // stops a serial number that also exists under another item from being reserved with
            // it.
            queryBuilder = queryBuilder.Where.CRLF
                .EscTableColumnName("TORDENIA_SENU", "SerialNumber")
                .In.Append("( ").Append(GetQueryGetFreeSerialNumbers(numberOfSerialNumbers, poolCode, itemCode, dbTool)).Append(" )")
                .And.CRLF
                .EscTableColumnName("TORDENIA_SENU", "ItemCode")
                .Eq.String_(itemCode);

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the delete ASN lines query.
        /// </summary>
        /// <param name="asnIdentifiers">The list of asns to be deleted.</param>
        /// <param name="dbTool"> </param>
        /// <returns>The query.</returns>
        internal static string GetQueryDeleteASNLines(List<int> asnIdentifiers, DbTool dbTool)
        {
            // Deletes every TORDENIA_ASND row whose InternalKey is in asnIdentifiers, in one
            // statement.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            queryBuilder.AppendFormat("DELETE FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ASND"));
            queryBuilder.AppendFormat("\r\n  WHERE {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "InternalKey"));
            queryBuilder.Append(" IN ( ");
            // The whole list is formatted as one comma-separated value list with the database
            // culture of dbTool, and it becomes the contents of the IN parentheses.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(asnIdentifiers, dbTool.CultureInfo));
            queryBuilder.Append(" ) ");

            return queryBuilder.ToString();
        }

        #endregion Internal methods

        #region Public methods

        /// <summary>
        /// Gets the query check serial number is reserved for another document.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="docEntry">The document entry.</param>
        /// <param name="serialNumbers">The serial numbers.</param>
        /// <param name="itemCode">The item code.</param>
        /// <param name="poolCode">The pool code.</param>
        /// <param name="cultureDatabase">The culture database.</param>
        /// <returns>The query string.</returns>
        public static string GetQueryCheckSerialNumberKeyIsReservedForAnotherDocument(
            string objectType, int? docEntry, Collection<string> serialNumbers, string itemCode,
            string poolCode, CultureInfo cultureDatabase)
        {
            // The StringBuilder starts with room for 200 characters and grows as the conditions
            // are added.
            StringBuilder queryBuilder = new StringBuilder(200);

            queryBuilder.AppendFormat(
                "SELECT {0}, {1}, {2} FROM {3} ",
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_SENU", "InternalKey", "InternalKey"),
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_SENU", "SerialNumber", "SerialNumber"),
                SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_SENU", "Status", "Status"),
                SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));

            // Holds the word that joins the next condition: it starts as WHERE and becomes AND
            // once a condition is written. With no serial numbers and no item code, the pool
            // condition itself opens the WHERE clause.
            string logicalConnective = "\r\n WHERE ";

            // A null or empty collection adds no serial number filter, and the query then covers
            // every serial number that passes the later conditions.
            if (serialNumbers != null && serialNumbers.Count > 0)
            {
                queryBuilder.Append(logicalConnective);
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_SENU", "SerialNumber");
                queryBuilder.Append(" IN (");

                string sep = String.Empty;
                // Null and empty entries are skipped, and the separator only becomes a comma after
                // the first value is written, so skipped entries leave no stray commas. Example:
                // ["A", "", "B"] gives IN ( 'A' , 'B' ).
                foreach (var serialNumber in serialNumbers)
                {
                    if (!String.IsNullOrEmpty(serialNumber))
                    {
                        queryBuilder.AppendFormat(" {0} {1} ", sep, SqlCommandHelper.FormatAndEscapeColumnValue(serialNumber, cultureDatabase));

                        sep = ", ";
                    }
                }

                queryBuilder.Append(" )");
                logicalConnective = " AND ";
            }

            // The item code filter is added only when one is given; otherwise rows of every item
            // are included.
            if (!String.IsNullOrEmpty(itemCode))
            {
                queryBuilder.Append(logicalConnective);
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_SENU", "ItemCode");
                queryBuilder.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));

                logicalConnective = " AND ";
            }

            // This opens a parenthesis that is closed at the end, so the pool test and the
            // optional reservation tests are grouped together under one AND. With a pool code the
            // row must be in that pool; without one it only needs to have any pool.
            if (!String.IsNullOrEmpty(poolCode))
            {
                queryBuilder.AppendFormat(
                    "\r\n {0} ({1} = {2}",
                    logicalConnective,
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "PoolCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(poolCode, cultureDatabase));
            }
            else
            {
                queryBuilder.AppendFormat(
                    "\r\n {0} ({1} IS NOT NULL",
                    logicalConnective,
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "PoolCode"));
            }

            // The reservation tests are added only when both the object type and the entry are
            // known. They widen the group with OR, so a row also matches when it is reserved for a
            // different type or a different entry. Example: type "X", entry 5, serial "S1", item
            // "I", pool "P" gives WHERE SerialNumber IN ('S1') AND ItemCode = 'I' AND (PoolCode =
            // 'P' OR ReservationBaseType <> 'X' OR ReservationBaseEntry <> 5).
            if (!String.IsNullOrEmpty(objectType) && docEntry.HasValue)
            {
                queryBuilder.AppendFormat(
                    " OR {0} <> {1} OR {2} <> {3}",
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "ReservationBaseType"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(objectType, cultureDatabase),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "ReservationBaseEntry"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(docEntry.Value, cultureDatabase));
            }

            // Closes the parenthesis opened by the pool condition; this is needed on both branches
            // above.
            queryBuilder.Append(")");

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the duplicated serial numbers query.
        /// </summary>
        /// <param name="dbTool"> </param>
        /// <returns>The duplicated serial numbers query.</returns>
        public static string GetQueryGetSerialNumbersDuplications(DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            // Groups by both SerialNumber and ItemCode, so the same serial number under two
            // different items is not a duplicate. Only a pair stored more than once is returned,
            // with its row count; for example, serial "S" stored twice for item "I" gives one row:
            // S, I, 2.
            queryBuilder.Select.EscColumnName("SerialNumber").Comma.EscColumnName("ItemCode").Comma.Append("COUNT(*)")
                .From.EscTableName("TORDENIA_SENU")
                .GroupBy.EscColumnName("SerialNumber").Comma.EscColumnName("ItemCode")
                .Append("HAVING COUNT(*) > 1");

            return queryBuilder.ToString();

        }

        /// <summary>
        /// Gets the consumption algorithm from silo tank.
        /// </summary>
        /// <param name="locationCode">The code of the silo tank.</param>
        /// <param name="dbTool"> </param>
        /// <returns>The consumption algorithm.</returns>
        internal static string GetConsumptionAlgorithmFromSiloTank(string locationCode, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
            // Reads the ConsummationAlgorithm column of the TORDENIA_OSST row whose Code equals
            // locationCode. The value is written through AsOwnType of the builder rather than as a
            // raw string.
            queryBuilder = queryBuilder.Select
                .EscColumnName("ConsummationAlgorithm").From.EscTableName("TORDENIA_OSST")
                .Where.EscColumnName("Code").Eq.Append(queryBuilder.AsOwnType(locationCode));
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the locked quantity per base.
        /// </summary>
        /// <param name="listOfBaseEntriesByBaseType">The dictionary of base types with the corresponding list of base entries.</param>
        /// <param name="dbTool"> </param>
        /// <returns>The locked quantity per base.</returns>
        /// <example> [3, [DocEntry1, DocEntry2]], [4, [DocEntry3, DocEntry4]]</example>
        public static string GetLockedQuantityPerBase(TordeniaDictionary<string, List<int>> listOfBaseEntriesByBaseType, DbTool dbTool)
        {
            var queryBuilder = dbTool.GetQueryBuilder();

            // Sums the locked quantity in TORDENIA_INLD for each base line. The WHERE clause is
            // filled by the loop below, one group per base type.
            queryBuilder = queryBuilder
                .Select
                .Append("SUM( ").EscTableColumnName("TORDENIA_INLD", "Quantity").Append(") AS ").EscColumnName("Quantity")
                   .Comma
                   .EscTableColumnName("TORDENIA_INLD", "BaseType")
                   .Comma
                   .EscTableColumnName("TORDENIA_INLD", "BaseLine")
                   .Comma
                   .EscTableColumnName("TORDENIA_INLD", "BaseEntry")
                .From
                   .EscTableName("TORDENIA_INLD")
                .Where;

            string separator = String.Empty;

            // Each base type adds one group that requires that type and one of its entries, and
            // the groups are joined by OR. Example: {"3": [10, 11], "4": [20]} gives ( BaseType =
            // '3' AND BaseEntry IN ( 10, 11 ) ) OR ( BaseType = '4' AND BaseEntry IN ( 20 ) ).
            foreach (var baseType in listOfBaseEntriesByBaseType.Keys)
            {
                queryBuilder = queryBuilder
                    .Append(separator)
                    .Append(" ( ")
                    .EscTableColumnName("TORDENIA_INLD", "BaseType").Eq.String_(baseType)
                    .And
                    .EscTableColumnName("TORDENIA_INLD", "BaseEntry")
                        .In
                        .Append(" ( ")
                        .Append(queryBuilder.AsOwnType(listOfBaseEntriesByBaseType[baseType]))
                        .Append(" ) )");

                // The separator stays empty for the first group and is OR for every later one, so
                // the clause never starts with OR.
                separator = " OR ";
            }

            // Grouping by type, line and entry returns one summed quantity per base document line,
            // so two lock rows on the same line are added together.
            queryBuilder = queryBuilder.GroupBy
                  .EscTableColumnName("TORDENIA_INLD", "BaseType")
                  .Comma
                  .EscTableColumnName("TORDENIA_INLD", "BaseLine")
                  .Comma
                  .EscTableColumnName("TORDENIA_INLD", "BaseEntry");
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the locked quantity per base for move.
        /// </summary>
        /// <param name="listOfBaseEntriesForMoves">The list of base entries for moves.</param>
        /// <param name="dbTool"> </param>
        /// <returns>The locked quantity for each move.</returns>
        public static string GetLockedQuantityPerBaseForMove(List<int> listOfBaseEntriesForMoves, DbTool dbTool)
        {
            var queryBuilder = dbTool.GetQueryBuilder();

            // The lock rows are tied to moves through TORDENIA_LPLM: a lock row counts only when
            // its base entry and line match a pick list line that belongs to a move and its
            // BaseType is the pick list type string. The quantities are then summed per move line.
            queryBuilder = queryBuilder
                .Select
                .Append("SUM( ").EscTableColumnName("TORDENIA_INLD", "Quantity").Append(") AS ").EscColumnName("Quantity")
                   .Comma
                   .EscTableColumnName("TORDENIA_LPLM", "MoveDocEntry")
                   .Comma
                   .EscTableColumnName("TORDENIA_LPLM", "MoveLineNum")
                .From
                   .EscTableName("TORDENIA_INLD")
                   .InnerJoin
                   .EscTableName("TORDENIA_LPLM")
                   .On
                   .EscTableColumnName("TORDENIA_LPLM", "PickListDocEntry")
                   .Eq
                   .EscTableColumnName("TORDENIA_INLD", "BaseEntry")
                   .And
                   .EscTableColumnName("TORDENIA_LPLM", "PickListLineNum")
                   .Eq
                   .EscTableColumnName("TORDENIA_INLD", "BaseLine")
                   .And
                   .EscTableColumnName("TORDENIA_INLD", "BaseType")
                   .Eq
                   .Append(queryBuilder.AsOwnType("TORDENIA_PLHE")) // Picklist
                .Where
                   .EscTableColumnName("TORDENIA_LPLM", "MoveDocEntry")
                   .In
                   .Append(" ( ")
                   .Append(queryBuilder.AsOwnType(listOfBaseEntriesForMoves))
                   .Append(" ) ");

            // Grouping by move entry and line gives one locked total per move line, even when
            // several pick list lines feed the same move line.
            queryBuilder = queryBuilder.GroupBy
                  .EscTableColumnName("TORDENIA_LPLM", "MoveDocEntry")
                  .Comma
                  .EscTableColumnName("TORDENIA_LPLM", "MoveLineNum");
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds a query that reads the free, inventory and locked quantities at detail, logistic
        /// unit, batch and item level from TORDENIA_FREE_STOCK for one exact combination of item,
        /// warehouse, storage location, logistic unit, transactional info key and quality status.
        /// All values are formatted with the invariant culture, not the culture of dbTool.
        /// </summary>
        public static string GetFreeStockFromViewForMove(string itemCode, string warehouseCode, string storageLocationCode, int? LUID, int? itriKey, string qualityStatusCode, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            queryBuilder.Append("SELECT  ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_FREE_STOCK", "FreeQuantityDetail");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_FREE_STOCK", "FreeQuantityLUID");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_FREE_STOCK", "InventoryQuantityLUID");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_FREE_STOCK", "LockedQuantityLUID");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_FREE_STOCK", "FreeQuantityBatch");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_FREE_STOCK", "FreeQuantityItem");

            queryBuilder.Append("\r\n FROM ");

            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_FREE_STOCK"));

            // The warehouse is not a column of the stock row, so the storage location is joined to
            // TORDENIA_OSEL to test the warehouse the location belongs to.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            // The builder's WITH_NOLOCK text is placed right after the joined table name, where a
            // table hint has to go.
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_FREE_STOCK", "StorLocCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "Code");

            queryBuilder.Append("\r\n WHERE ");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_FREE_STOCK", "ItemCode");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, CultureInfo.InvariantCulture));

            queryBuilder.Append(" AND ");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "TordeniaWhsCode");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(warehouseCode, CultureInfo.InvariantCulture));

            queryBuilder.Append(" AND ");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_FREE_STOCK", "StorLocCode");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storageLocationCode, CultureInfo.InvariantCulture));

            queryBuilder.Append(" AND ");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_FREE_STOCK", "LogUnitIdentKey");

            // With no logistic unit the test becomes IS NULL, because a comparison with NULL using
            // = matches no row in SQL; this way stock held outside any logistic unit is the row
            // found.
            if (LUID.HasValue)
            {
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(LUID, CultureInfo.InvariantCulture));
            }
            else
            {
                queryBuilder.Append(" IS NULL ");
            }

            queryBuilder.Append(" AND ");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_FREE_STOCK", "ItemTransactionalInfoKey");

            // The same NULL rule applies to the transactional info key: no key selects only the
            // rows that have none.
            if (itriKey.HasValue)
            {
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itriKey, CultureInfo.InvariantCulture));
            }
            else
            {
                queryBuilder.Append(" IS NULL ");
            }

            queryBuilder.Append(" AND ");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_FREE_STOCK", "QualityStatusCode");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(qualityStatusCode, CultureInfo.InvariantCulture));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query to get Minimum Stock Levels for queried item
        /// </summary>
        /// <param name="itemCode">Item code</param>
        /// <param name="dbTool"></param>
        /// <returns>Query</returns>
        public static string GetQueryGetMinimumStockLevelForItem(string itemCode, DbTool dbTool)
        {
            // ROW_NUMBER ordered by CardCode numbers the result rows 1, 2, 3 and so on, and the
            // CAST returns that number as INT in the LineNum column. The inner join to OCRD drops
            // minimum stock rows whose CardCode has no business partner row, and OCRD supplies the
            // CardName column.
            return dbTool.GetQueryBuilder()
            .Select.Append("CAST(ROW_NUMBER() OVER(ORDER BY ").EscTableColumnName("TORDENIA_ICMS", "CardCode").Append(") AS INT) AS LineNum")
                   .Comma.EscTableColumnName("TORDENIA_ICMS", "InternalKey")
                   .Comma.EscTableColumnName("TORDENIA_ICMS", "CardCode")
                   .Comma.EscTableColumnName("OCRD", "CardName")
                   .Comma.EscTableColumnName("TORDENIA_ICMS", "SboWhsCode")
                   .Comma.EscTableColumnName("TORDENIA_ICMS", "Quantity")
                .From.EscTableName("TORDENIA_ICMS")
                .InnerJoin.EscTableName("OCRD")
                .On.EscTableColumnName("TORDENIA_ICMS", "CardCode")
                   .Eq.EscTableColumnName("OCRD", "CardCode")
                .Where.EscColumnName("ItemCode").Eq.String_(itemCode).ToString();
        }

        /// <summary>
        /// Gets the luids of list o ssc c.
        /// </summary>
        /// <param name="listOfSSCC">The list o ssc c.</param>
        /// <param name="dbTool"> </param>
        /// <returns></returns>
        public static string GetLuidsOfListOfSSCC(List<string> listOfSSCC, DbTool dbTool)
        {
            // Returns each distinct SSCC and InternalKey pair from TORDENIA_LUID for the given
            // SSCCs. SSCCs that are not found simply give no row.
            return dbTool.GetQueryBuilder()
                .Select.Distinct.EscTableColumnName("TORDENIA_LUID", "SSCC")
                   .Comma.EscTableColumnName("TORDENIA_LUID", "InternalKey")
                .From.EscTableName("TORDENIA_LUID").WithNoLock
                .CRLF.Where.EscTableColumnName("TORDENIA_LUID", "SSCC")
                            .In.AppendFormat("( {0} ) ", SqlCommandHelper.FormatAndEscapeColumnValue(listOfSSCC, dbTool.CultureInfo)).ToString();
        }

        /// <summary>
        /// Gets the item codes for a given GTIN
        /// </summary>
        /// <param name="listOfGTIN">List of GTIN</param>
        /// <param name="dbTool"></param>
        /// <returns>Query getting the item codes for a given GTIN</returns>
        public static string GetItemCodesFromGTIN(List<string> listOfGTIN, DbTool dbTool)
        {
            // An item matches when its own CodeBars or any of its OBCD barcodes is in the list.
            // COALESCE returns the item's own CodeBars whenever it has one, so the returned
            // barcode can differ from the GTIN that matched through OBCD. Example: an item with
            // CodeBars "A" and an OBCD code "C", searched with ["C"], comes back as that item with
            // "A". The left join keeps items that have no OBCD rows.
            return dbTool.GetQueryBuilder()
                .Select.Distinct.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode")
                  .Comma.AppendFormat(" COALESCE ({0},{1}) as {2} ",
                                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars"),
                                SqlCommandHelper.EscapeTableColumnName("OBCD", "BcdCode"),
                                SqlCommandHelper.EscapeColumnName("CodeBars"))
                .From.EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA").WithNoLock
                .CRLF.LeftJoin
                .EscTableName("OBCD")
                .On.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode")
                    .Eq.EscTableColumnName("OBCD", "ItemCode")
                .CRLF.Where.EscColumnName("CodeBars").In.AppendFormat("( {0} ) ", SqlCommandHelper.FormatAndEscapeColumnValue(listOfGTIN, dbTool.CultureInfo))
                            .Or.EscTableColumnName("OBCD", "BcdCode").In.AppendFormat("( {0} ) ", SqlCommandHelper.FormatAndEscapeColumnValue(listOfGTIN, dbTool.CultureInfo)).ToString();
        }

        /// <summary>
        /// Gets the wh sand the default locations from GLN
        /// </summary>
        /// <param name="GLN">The GLN</param>
        /// <param name="typeCode">Type code</param>
        /// <param name="dbTool"></param>
        /// <returns>Query getting the warehouse and the location for a given GLN</returns>
        public static string GetWhsAndLocationFromGLN(string GLN, string typeCode, DbTool dbTool)
        {
            // TOP 1 together with ORDER BY on the location Name picks the location with the first
            // name in sort order. The left joins mean that a warehouse with the given GLN still
            // returns a row, with null Tordenia warehouse and location columns, when there is no
            // linked Tordenia warehouse or no location of typeCode.
            return dbTool.GetQueryBuilder()
                .SelectTop1.EscTableColumnName("OWHS", "WhsCode")
                    .Comma.EscTableColumnNameWithAlias("TORDENIA_OSWH", "Code", "Warehouse")
                    .Comma.EscTableColumnName("TORDENIA_OSEL", "Code")
                .From.EscTableName("OWHS").WithNoLock
                .CRLF.LeftJoin
                .EscTableName("TORDENIA_OSWH")
                .On.EscTableColumnName("OWHS", "WhsCode")
                    .Eq.EscTableColumnName("TORDENIA_OSWH", "SboWhsCode")
                .CRLF.LeftJoin
                .EscTableName("TORDENIA_OSEL")
                .On.EscTableColumnName("TORDENIA_OSWH", "Code")
                        .Eq.EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode")
                    .And
                    .EscTableColumnName("TORDENIA_OSEL", "TypeCode")
                    .Eq.Append(SqlCommandHelper.FormatColumnValue(typeCode, dbTool.CultureInfo))
                .CRLF.Where.EscColumnName("GlblLocNum")
                .Eq.Append(SqlCommandHelper.FormatColumnValue(GLN, dbTool.CultureInfo))
                .OrderBy.EscTableColumnName("TORDENIA_OSEL", "Name").ToString();
        }

        /// <summary>
        /// Gets the query of release reservation for serial numbers
        /// </summary>
        /// <param name="dbTool"></param>
        /// <param name="userSign">User that is doing the operation</param>
        /// <param name="serialNumbers">List of serial numbers for which to remove the reservation</param>
        /// <returns>The sql query</returns>
        public static string ReleaseReservedSerialNumbers(DbTool dbTool, int userSign, List<String> serialNumbers)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            // Release is the reverse of reservation: status goes back to "F" and both reservation
            // columns are set to NULL, so the serial number no longer points at any document.
            queryBuilder = queryBuilder
                .Update.EscTableName("TORDENIA_SENU")
                .Set.EscColumnName("Status").Eq.String_("F")
                    .Comma.EscColumnName("ReservationBaseType").Eq.NULL
                    .Comma.EscColumnName("ReservationBaseEntry").Eq.NULL;

            // As in the reservation query, this sits between the SET list and WHERE, so what it
            // appends for userSign is part of the SET part of the UPDATE.
            GetQueryUpdateBOClause(userSign, dbTool.CultureInfo, queryBuilder, true);

            // Only rows still in status "R" are changed, so serial numbers in the list that are
            // free or in another status stay as they are. The filter is on SerialNumber alone, so
            // a matching reserved serial number is released under every item that has it.
            queryBuilder = queryBuilder
                .Where.EscColumnName("Status").Eq.String_("R")
                      .And.EscColumnName("SerialNumber").In.AppendFormat("( {0} ) ", SqlCommandHelper.FormatAndEscapeColumnValue(serialNumbers, dbTool.CultureInfo));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Maps the object type to its document header table and returns DocEntry, DocNum, CardCode
        /// and CardName for every document whose DocNum is in the list. Purchase orders read OPOR
        /// and purchase invoices read OPCH; any other type throws a FensanixException before any
        /// SQL is built.
        /// </summary>
        public static string GetDocEntriesCardCodesCardNamesByObjTypeAndDocNums(DbTool dbTool, List<int> docNums, string objType)
        {
            string objTypeString;

            switch (objType)
            {
                case SboObjectTypes.PurchaseOrder:
                    objTypeString = "OPOR";
                    break;

                case SboObjectTypes.PurchaseInvoice:
                    objTypeString = "OPCH";
                    break;

                default:
                    throw new Fensanix.Foundation.FensanixException("GetDocEntriesByObjTypeAndDocNums() for the objType \"" + objType + "\" is not supported.");
            }

            // The chain ends on the builder itself, not on ToString, so the method relies on
            // DbQueryBuilder converting to string when it is returned.
            return dbTool.GetQueryBuilder()
                .Select.EscColumnName("DocEntry").Comma.EscColumnName("DocNum")
                       .Comma.EscColumnName("CardCode").Comma.EscColumnName("CardName")
                .From.EscTableName(objTypeString).WithNoLock
                .Where.EscColumnName("DocNum").In.Append(" ( ").Append(docNums).Append(" ) ");
        }

        /// <summary>
        /// Finds the line numbers of given items on given purchase order lines (POR1) or purchase
        /// invoice lines (PCH1); any other object type throws a FensanixException. The dictionary
        /// maps each DocEntry to the item codes to look for in that document.
        /// </summary>
        public static string GetLineNumsByObjTypeAndDocEntriesAndItemCodes(DbTool dbTool, string objType, TordeniaDictionary<int, List<string>> itemCodesByDocEntries)
        {
            string objTypeString;

            switch (objType)
            {
                case SboObjectTypes.PurchaseOrder:
                    objTypeString = "POR1";
                    break;

                case SboObjectTypes.PurchaseInvoice:
                    objTypeString = "PCH1";
                    break;

                default:
                    throw new Fensanix.Foundation.FensanixException("GetLineNumsByObjTypeAndDocEntriesAndItemCodes() for the objType \"" + objType + "\" is not supported.");
            }

            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder()
                        .Select.EscColumnName("DocEntry").Comma.EscColumnName("ItemCode").Comma.EscColumnName("LineNum")
                        .From.EscTableName(objTypeString).WithNoLock
                        .Where;

            var isFirstWhereCondition = true;

            // Each DocEntry adds one group, and the groups are joined by OR, with no OR before the
            // first one. No parentheses are needed because SQL applies AND before OR. Example: {5:
            // ["A", "B"], 7: ["C"]} gives DocEntry = 5 AND ItemCode IN (A, B) OR DocEntry = 7 AND
            // ItemCode IN (C).
            foreach (KeyValuePair<int, List<string>> kvp in itemCodesByDocEntries)
            {
                queryBuilder
                    .If_(!isFirstWhereCondition)
                        .Or
                    .EndIf_.EscColumnName("DocEntry").Eq.Append(kvp.Key).And.EscColumnName("ItemCode")
                        .In.Append(" ( ").Append(kvp.Value).Append(" ) ");

                isFirstWhereCondition = false;
            }

            return queryBuilder;
        }

        /// <summary>
        /// Reverse lookup of the method above: it takes line numbers per DocEntry and returns the
        /// item code of each line, from POR1 for purchase orders or PCH1 for purchase invoices; any
        /// other type throws a FensanixException.
        /// </summary>
        public static string GetItemCodesByObjTypeAndDocEntriesAndLineNums(DbTool dbTool, string objType, TordeniaDictionary<int, List<int>> lineNumsByDocEntries)
        {
            string objTypeString;

            switch (objType)
            {
                case SboObjectTypes.PurchaseOrder:
                    objTypeString = "POR1";
                    break;

                case SboObjectTypes.PurchaseInvoice:
                    objTypeString = "PCH1";
                    break;

                default:
                    throw new Fensanix.Foundation.FensanixException("GetItemCodesByObjTypeAndDocEntriesAndLineNums() for the objType \"" + objType + "\" is not supported.");
            }

            var queryBuilder = dbTool.GetQueryBuilder()
                        .Select.EscColumnName("DocEntry").Comma.EscColumnName("ItemCode").Comma.EscColumnName("LineNum")
                        .From.EscTableName(objTypeString).WithNoLock
                        .Where;

            var isFirstWhereCondition = true;

            // Builds the same OR-joined groups as above, with LineNum IN in place of ItemCode IN;
            // an empty dictionary adds no group after WHERE.
            foreach (KeyValuePair<int, List<int>> kvp in lineNumsByDocEntries)
            {
                queryBuilder
                    .If_(!isFirstWhereCondition)
                        .Or
                    .EndIf_.EscColumnName("DocEntry").Eq.Append(kvp.Key).And.EscColumnName("LineNum")
                        .In.Append(" ( ").Append(kvp.Value).Append(" ) ");

                isFirstWhereCondition = false;
            }

            return queryBuilder;
        }

        /// <summary>
        /// Gets the query of location code from scanned value
        /// </summary>
        /// <param name="scannedValue">Scanned value</param>
        /// <param name="dbTool"></param>
        /// <returns>Query</returns>
        public static string GetLocationCodeFromScannedValue(string scannedValue, DbTool dbTool)
        {
            // The parentheses around the Code and VerificationCode tests are needed because SQL
            // applies AND before OR. Without them, a location matched by Code would pass even when
            // IsActive is not "Y". With them, a scan matches a location by either code and the
            // location must be active.
            return dbTool.GetQueryBuilder()
                .Select
                    .EscTableColumnName("TORDENIA_OSSL", "Code")
                .From
                    .EscTableName("TORDENIA_OSSL").WithNoLock
                .CRLF.Where
                    .Append("(").EscColumnName("Code")
                    .Eq.Append(SqlCommandHelper.FormatColumnValue(scannedValue, dbTool.CultureInfo))
                    .Or.EscColumnName("VerificationCode")
                    .Eq.Append(SqlCommandHelper.FormatColumnValue(scannedValue, dbTool.CultureInfo)).Append(")")
                    .And.EscColumnName("IsActive")
                    .Eq.Append(SqlCommandHelper.FormatColumnValue("Y", dbTool.CultureInfo))
                .OrderBy.EscTableColumnName("TORDENIA_OSSL", "Code").ToString();
        }

        /// <summary>
        /// Finds the in-stock serial numbers behind the lines of the given pick lists. Left joins
        /// follow a pick list line to its source line in TORDENIA_PLPL, then to the sales order
        /// line (RDR1), then to the purchase order line based on it (POR1), then to the goods
        /// receipt line based on that (PDN1), and finally through the serial links in TORDENIA_SELD
        /// to the serial number rows in TORDENIA_SENU.
        /// </summary>
        public static string GetSerialNumbersFromPicklist(List<int> listOfPicklists, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            // The last condition, InStock = 'Y', is on the far end of the left join chain. A pick
            // list line whose chain stops early has NULL there and is dropped, so only lines with
            // a full chain to an in-stock serial number are returned, one row per serial number.
            return queryBuilder.Select
                                .EscTableColumnName("TORDENIA_PLLI", "DocEntry")
                                .Comma.EscTableColumnName("TORDENIA_PLLI", "LineNum")
                                .Comma.EscTableColumnName("TORDENIA_PLLI", "ItemCode")
                                .Comma.EscTableColumnName("TORDENIA_SENU", "SerialNumber")
                .From.EscTableName("TORDENIA_PLLI").WithNoLock
                    .CRLF.LeftJoin.EscTableName("TORDENIA_PLPL").WithNoLock
                    .On.EscTableColumnName("TORDENIA_PLPL", "DocEntry").Eq.EscTableColumnName("TORDENIA_PLLI", "BaseEntry")
                        .And.EscTableColumnName("TORDENIA_PLPL", "LineNum").Eq.EscTableColumnName("TORDENIA_PLLI", "BaseLine")
                    .LeftJoin.EscTableName("RDR1").WithNoLock
                    .On.EscTableColumnName("RDR1", "DocEntry").Eq.EscTableColumnName("TORDENIA_PLPL", "BaseEntry")
                        .And.EscTableColumnName("RDR1", "LineNum").Eq.EscTableColumnName("TORDENIA_PLPL", "BaseLine")
                    .LeftJoin.EscTableName("POR1").WithNoLock
                    .On.EscTableColumnName("POR1", "BaseEntry").Eq.EscTableColumnName("RDR1", "DocEntry")
                        .And.EscTableColumnName("POR1", "BaseLine").Eq.EscTableColumnName("RDR1", "LineNum")
                    .LeftJoin.EscTableName("PDN1").WithNoLock
                    .On.EscTableColumnName("PDN1", "BaseEntry").Eq.EscTableColumnName("POR1", "DocEntry")
                        .And.EscTableColumnName("PDN1", "BaseLine").Eq.EscTableColumnName("POR1", "LineNum")
                    .LeftJoin.EscTableName("TORDENIA_SELD").WithNoLock
                    .On.EscTableColumnName("TORDENIA_SELD", "BaseEntry").Eq.EscTableColumnName("PDN1", "DocEntry")
                        .And.EscTableColumnName("TORDENIA_SELD", "BaseLine").Eq.EscTableColumnName("PDN1", "LineNum")
                        .And.EscTableColumnName("TORDENIA_SELD", "BaseType").Eq.EscTableColumnName("PDN1", "ObjType")
                    .LeftJoin.EscTableName("TORDENIA_SENU").WithNoLock
                    .On.EscTableColumnName("TORDENIA_SENU", "InternalKey").Eq.EscTableColumnName("TORDENIA_SELD", "SerialKey")
                .Where.EscTableColumnName("TORDENIA_PLLI", "DocEntry").In.AppendFormat("( {0} ) ", queryBuilder.AsOwnType(listOfPicklists))
                       .And.EscTableColumnName("TORDENIA_SENU", "InStock").Eq.String_("Y").ToString();
        }

        /// <summary>
        /// Gets the luid by sscc.
        /// </summary>
        /// <param name="sscc">The SSCC.</param>
        /// <param name="cultInfo"> </param>
        /// <returns>The SBO query string.</returns>
        public static string GetLuidbySSCC(string sscc, CultureInfo cultInfo)
        {
            // Returns every column of the TORDENIA_INVT rows whose SSCC equals the given value.
            // The value is formatted with the culture passed in, because this method does not use
            // a DbTool.
            StringBuilder queryBuilder = new StringBuilder();
            queryBuilder.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            queryBuilder.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            queryBuilder.AppendFormat("\r\n WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "SSCC"),
                SqlCommandHelper.FormatAndEscapeColumnValue(sscc, cultInfo));

            return queryBuilder.ToString();
        }
        #endregion Public methods
    }
}
