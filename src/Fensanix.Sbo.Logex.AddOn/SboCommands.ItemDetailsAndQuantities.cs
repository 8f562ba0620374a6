/*
 * Builds SQL text for item master details, item packaging, and locked or shippable inventory
 * quantities; every method only returns a query string and runs nothing. Two styles of assembly
 * are mixed. Some methods append to a StringBuilder through the static SqlCommandHelper escaping
 * helpers. Others use the query builder from a DbTool, whose AsIdentifier, AsString and
 * WITH_NOLOCK members decide quoting and hints for that tool's server. Item codes and other values
 * go into the text as literals, not as parameters. GetQueryGetPackagingQuantity embeds
 * GetQueryGetTransactionalPackagingQuantity twice, and GetShippableItemQuantityPerWarehouse
 * returns a separate pre-query on HANA that has to run before the query it returns.
 */
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.AddOn
{
#pragma warning disable S101
    public static partial class SboCommands
    {
        #region MatDetails queries

        // NOTE: I purposely return "LineNum" (AS LineNum) because the callers use IDataReaderTableLoader
        //  and InMemoryDataTable.Fill(IDataReader, ...) does a message/underlying provider check, and
        //  IDataReaderTableLoader has a constant mapping of language key
        //  LogexBusM_ERR_ADORowMustContainValueForXXXColumn !
        internal static string GetQueryGetAllUdfAvailabilitiesOfItem(string itemCode, CultureInfo cultureInfo)
        {
            // Starts a plain StringBuilder with room for 254 characters, which grows if needed;
            // names and the item value are quoted by the static SqlCommandHelper methods rather
            // than by a server-specific builder.
            var query = new StringBuilder(254);
            // ROW_NUMBER numbers the rows 1..n by TORDENIA_ITUL.InternalKey, and the CAST makes
            // LineNum an INT column; e.g. keys 17, 4 and 9 get LineNum 3, 1 and 2.
            query.Append("SELECT "
                + "CAST ( ROW_NUMBER() OVER( ORDER BY "); SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITUL", "InternalKey"); query.Append(" ) AS INT ) AS LineNum, "
                );
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITUL", "UDFName");
            query.Append(", ");
            // Each flag column is appended and then followed by its comma on the same line;
            // Reception is last and gets no comma, because FROM follows directly.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITUL", "AdHocMoves"); query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITUL", "CycleCount"); query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITUL", "Picking"); query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITUL", "PutAway"); query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITUL", "Reception");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITUL"));
            query.Append(" WHERE ");
            query.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            query.Append(" = ");
            // The item code is written as a literal formatted with the given culture; an item with
            // no TORDENIA_ITUL rows yields an empty result, not an error.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
            return query.ToString();
        }
        internal static string GetQueryGetAllPackagingTypesOfItem(string itemCode, Foundation.Data.Sbo.TordeniaDbConnection dbConn)
        {
            // Takes the query builder of the connection's DbTool, so identifier quoting and string
            // literals follow that tool's server type.
            var builder = dbConn.DbTool.GetQueryBuilder();
            // LineNum ranks by Quantity with PackagingTypeCode as tie-break, the same keys as the
            // final ORDER BY, so LineNum 1..n matches the returned order; e.g. PC with 1, BOX with
            // 6 and CRT with 6 come back as PC 1, BOX 2, CRT 3.
            builder.Append("SELECT CAST ( ROW_NUMBER() OVER ( ORDER BY ", builder.AsIdentifier("TORDENIA_IPTY", "Quantity")
                , ", ", builder.AsIdentifier("TORDENIA_IPTY", "PackagingTypeCode"), " ) AS INT ) AS LineNum, ");
            // UomName is the only column taken from OUOM; all others come from TORDENIA_IPTY.
            builder.Append(builder.AsIdentifier("TORDENIA_IPTY", "PackagingTypeCode"), ", ", builder.AsIdentifier("TORDENIA_IPTY", "InternalKey")
                , ", ", builder.AsIdentifier("TORDENIA_IPTY", "Quantity")
                , ", ", builder.AsIdentifier("TORDENIA_IPTY", "AskDuringReception")
                , ", ", builder.AsIdentifier("TORDENIA_IPTY", "Barcode")
                , ", ", builder.AsIdentifier("TORDENIA_IPTY", "BarcodeType")
                , ", ", builder.AsIdentifier("TORDENIA_IPTY", "HideDuringEnteringQuantity")
                , ", ", builder.AsIdentifier("TORDENIA_IPTY", "ItemLabelReportNumberOfCopies")
                , ", ", builder.AsIdentifier("TORDENIA_IPTY", "ItemLabelReportKey")
                , ", ", builder.AsIdentifier("OUOM", "UomName"));
            builder.Append("\r\n FROM ", builder.AsIdentifier("TORDENIA_IPTY"));
            // The INNER JOIN matches PackagingTypeCode against OUOM.UomCode, so a packaging type
            // without an OUOM row of that code is left out of the result.
            builder.Append("\r\n INNER JOIN ", builder.AsIdentifier("OUOM")
                , " ON ", builder.AsIdentifier("TORDENIA_IPTY", "PackagingTypeCode")
                , " = ", builder.AsIdentifier("OUOM", "UomCode"));
            // The item code is embedded as a string literal through AsString.
            builder.Append("\r\n WHERE ", builder.AsIdentifier("ItemCode")
                , " = ", builder.AsString(itemCode));
            builder.Append("\r\n ORDER BY ", builder.AsIdentifier("TORDENIA_IPTY", "Quantity"), ", "
                , builder.AsIdentifier("TORDENIA_IPTY", "PackagingTypeCode"));
            return builder.ToString();
        }

        internal static string GetQueryGetEvalSystemOfItem(string itemCode, Foundation.Data.DbClient.DbTool dbTool)
        {
            // Reads one column for one item; the result has no row when the item code is absent
            // from TORDENIA_OITM_MANAGED_BY_TORDENIA.
            var builder = dbTool.GetQueryBuilder();
            builder.Append("SELECT ", builder.AsIdentifier("EvalSystem"));
            builder.Append("\r\n FROM ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // WITH_NOLOCK is appended directly after the table name, so the hint text the builder
            // supplies attaches to this table before the WHERE clause.
            builder.Append(builder.WITH_NOLOCK);
            builder.Append("\r\n WHERE ", builder.AsIdentifier("ItemCode")
                , " = ", builder.AsString(itemCode));
            return builder.ToString();
        }

        /// <summary>
        /// Gets the query for determining the item catch weight field of given item
        /// </summary>
        /// <param name="itemCode">Sap item code</param>
        /// <param name="dbTool">Db tool instance</param>
        internal static string GetQueryGetIsCatchWeightItem(string itemCode, Foundation.Data.DbClient.DbTool dbTool)
        {
            var builder = dbTool.GetQueryBuilder();
            // Only U_TORDENIA_ICAW is selected; the caller decides what its value means.
            builder.Append("SELECT ", builder.AsIdentifier("U_TORDENIA_ICAW"));
            builder.Append("\r\n FROM ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // Same table, hint placement and filter as GetQueryGetEvalSystemOfItem; only the
            // selected column differs.
            builder.Append(builder.WITH_NOLOCK);
            builder.Append("\r\n WHERE ", builder.AsIdentifier("ItemCode")
                , " = ", builder.AsString(itemCode));
            return builder.ToString();
        }
        #region TORDENIA-26046 Optimize performance

        /// <summary>
        /// Gets the query for selecting item codes with batch variances.
        /// Caution: the <c>select TOP N DISTINCT ItemCode from TORDENIA_CWBV where Quantity &lt;&gt; 0 and DocStatus = 'O'</c>
        /// could be faster if we had an index of these three columns, but that would degrade DB performance
        /// on INSERT and DELETE statements for this table (1.2 million records for now)
        /// </summary>
        /// <param name="dbTool">Db tool instance</param>
        internal static string GetQueryGetItemsWithCatchWeightBatchVariance(Foundation.Data.DbClient.DbTool dbTool)
        {
            // The query uses neither DISTINCT nor TOP, so it returns one row per matching
            // TORDENIA_CWBV row, and an item code repeats as often as it has such rows.
            var builder = dbTool.GetQueryBuilder();
            builder.Append("SELECT ", builder.AsIdentifier("ItemCode"));
            builder.Append("\r\n FROM ", builder.AsIdentifier("TORDENIA_CWBV"));
            // '<> 0' keeps negative as well as positive quantities; DocStatus is compared against
            // the literal 'O', which is written straight into the text.
            builder.Append("\r\n WHERE ", builder.AsIdentifier("Quantity"), " <> 0");
            builder.Append("\r\n AND ", builder.AsIdentifier("DocStatus"), " = 'O'");
            return builder.ToString();
        }
        #endregion TORDENIA-26046 Optimize performance

        internal static string GetQueryGetAllBatchAttributesOfItem(string itemCode, Foundation.Data.Sbo.TordeniaDbConnection dbConn)
        {
            var builder = dbConn.DbTool.GetQueryBuilder();
            // LineNumBA ranks by BatchAttributeCode, the same key as the ORDER BY below, so the
            // numbering follows the returned order.
            builder.Append("SELECT CAST ( ROW_NUMBER() OVER ( ORDER BY ", builder.AsIdentifier("TORDENIA_IBAT", "BatchAttributeCode"), " ) AS INT ) AS LineNumBA, ");
            // Name comes from the @TORDENIA_BATT row; the other columns, including
            // ValueEntryOption and IsLinkedToBatch, come from the item's TORDENIA_IBAT row.
            builder.Append(builder.AsIdentifier("TORDENIA_IBAT", "BatchAttributeCode"), ", ", builder.AsIdentifier("TORDENIA_IBAT", "InternalKey"), ", ", builder.AsIdentifier("TORDENIA_IBAT", "ValueEntryOption")
                , ", ", builder.AsIdentifier("@TORDENIA_BATT", "Name"), ", ", builder.AsIdentifier("TORDENIA_IBAT", "IsLinkedToBatch"));
            builder.Append("\r\n FROM ", builder.AsIdentifier("TORDENIA_IBAT"));
            // An INNER JOIN is used, so only batch attributes that have a matching @TORDENIA_BATT row
            // are returned.
            builder.Append("\r\n INNER JOIN ", builder.AsIdentifier("@TORDENIA_BATT"), " ON ", builder.AsIdentifier("TORDENIA_IBAT", "BatchAttributeCode"), " = ", builder.AsIdentifier("@TORDENIA_BATT", "Code"));
            // The item code becomes a string literal through AsString.
            builder.Append("\r\n WHERE ", builder.AsIdentifier("ItemCode"), " = ", builder.AsString(itemCode));
            builder.Append("\r\n ORDER BY ", builder.AsIdentifier("TORDENIA_IBAT", "BatchAttributeCode"));
            return builder.ToString();
        }

        internal static string GetQueryGetAllAllergensOfItem(string itemCode, Foundation.Data.Sbo.TordeniaDbConnection dbConn)
        {
            var builder = dbConn.DbTool.GetQueryBuilder();
            // The row number column is named LineNumAL, and the caller reads it under this name.
            // Allergens without a matching @TORDENIA_ALLE row are dropped by the INNER JOIN below.
            builder.Append("SELECT CAST ( ROW_NUMBER() OVER ( ORDER BY ", builder.AsIdentifier("TORDENIA_ITAL", "AllergenCode"), " ) AS INT ) AS LineNumAL, ");
            // CanContainAllergen is returned per item row, next to the allergen's Name from
            // @TORDENIA_ALLE.
            builder.Append(builder.AsIdentifier("TORDENIA_ITAL", "AllergenCode"), ", ", builder.AsIdentifier("TORDENIA_ITAL", "InternalKey")
                , ", ", builder.AsIdentifier("@TORDENIA_ALLE", "Name"), ", ", builder.AsIdentifier("TORDENIA_ITAL", "CanContainAllergen"));
            builder.Append("\r\n FROM ", builder.AsIdentifier("TORDENIA_ITAL"));
            builder.Append("\r\n INNER JOIN ", builder.AsIdentifier("@TORDENIA_ALLE"), " ON ", builder.AsIdentifier("TORDENIA_ITAL", "AllergenCode"), " = ", builder.AsIdentifier("@TORDENIA_ALLE", "Code"));
            builder.Append("\r\n WHERE ", builder.AsIdentifier("ItemCode"), " = ", builder.AsString(itemCode));
            // Ordering by AllergenCode matches the ROW_NUMBER key, so LineNumAL counts up in the
            // returned order.
            builder.Append("\r\n ORDER BY ", builder.AsIdentifier("TORDENIA_ITAL", "AllergenCode"));
            return builder.ToString();
        }

        internal static string GetQueryGetAllPackagingTypes()
        {
            // Lists every OUOM row with no filter and no ORDER BY, so row order is whatever the
            // server returns.
            var query = new StringBuilder(254);
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "OUOM", "UomCode"); query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "OUOM", "UomName");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("OUOM"));
            return query.ToString();
        }

        internal static string GetQueryGetAllBatchAttributeTypes()
        {
            var query = new StringBuilder(254);
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_BATT", "Code");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_BATT", "Name");
            query.Append(", ");
            // U_TranslationKey is returned alongside Code and Name.
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_BATT", "U_TranslationKey");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_BATT"));
            // Sorts by U_Sequence, a column that is not in the select list; SQL allows this here
            // because the query has no DISTINCT or UNION.
            query.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_BATT", "U_Sequence");
            return query.ToString();
        }

        internal static string GetQueryGetAllAllergenTypes()
        {
            // Returns Code and Name of every @TORDENIA_ALLE row, unfiltered and unsorted.
            var query = new StringBuilder(254);
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_ALLE", "Code");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_ALLE", "Name");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_ALLE"));
            return query.ToString();
        }
        #endregion MatDetails queries

        /// <summary>
        /// Gets the query for selecting the locked quantity of (possibly certain) item
        /// </summary>
        /// <param name="itemCode">Sap item code</param>
        /// <param name="baseType">Base object type</param>
        /// <param name="baseEntry">Base object key / entry</param>
        /// <param name="dbTool">Db tool instance</param>
        internal static string GetQueryGetLockedQuantity(string itemCode, string baseType
            , int? baseEntry, Foundation.Data.DbClient.DbTool dbTool)
        {
            // Every filter argument is optional, so the same column list and joins serve a lookup
            // by item, by base document, or both.
            var builder = dbTool.GetQueryBuilder();
            // Quantity and QuantityUom2 are selected together with the item's InvntryUom and
            // U_TORDENIA_UOM2, so each locked quantity comes with its unit columns.
            builder.Append("SELECT ", builder.AsIdentifier("TORDENIA_INLD", "ItemCode")
                , ", ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName")
                , ", ", builder.AsIdentifier("TORDENIA_ITRI", "BatchNumber")
                , ", ", builder.AsIdentifier("TORDENIA_ITRI", "InternalBatchNumber")
                , ", ", builder.AsIdentifier("TORDENIA_ITRI", "BestBeforeDate")
                , ", ", builder.AsIdentifier("TORDENIA_INLD", "ItemTransactionalInfoKey")
                , ", ", builder.AsIdentifier("TORDENIA_INLD", "QualityStatusCode")
                , ", ", builder.AsIdentifier("TORDENIA_INLD", "LogUnitIdentKey")
                , ", ", builder.AsIdentifier("TORDENIA_LUID", "SSCC")
                , ", ", builder.AsIdentifier("TORDENIA_OSWH", "SboWhsCode")
                , ", ", builder.AsIdentifier("TORDENIA_INLD", "Quantity")
                , ", ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom")
                , ", ", builder.AsIdentifier("TORDENIA_INLD", "QuantityUom2")
                , ", ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOM2")
                , ", ", builder.AsIdentifier("TORDENIA_INLD", "CardCode")
                , ", ", builder.AsIdentifier("TORDENIA_INLD", "CardName")
                , ", ", builder.AsIdentifier("TORDENIA_INLD", "InternalKey")
                , ", ", builder.AsIdentifier("TORDENIA_INLD", "BaseType")
                , ", ", builder.AsIdentifier("TORDENIA_INLD", "BaseEntry")
                , ", ", builder.AsIdentifier("TORDENIA_INLD", "BaseLine"));
            // COALESCE takes the first non-null DocNum from ORDR, OINV and OWOR, in that order,
            // and falls back to the raw BaseEntry. For example, a row whose BaseType and BaseEntry
            // match an OINV row gets that row's DocNum, and a row matching none of the three gets
            // its own BaseEntry.
            builder.Append(string.Format(", COALESCE( {0}, {1}, {2}, {3} ) AS {4}"
                , builder.AsIdentifier("ORDR", "DocNum")
                , builder.AsIdentifier("OINV", "DocNum")
                , builder.AsIdentifier("OWOR", "DocNum")
                , builder.AsIdentifier("TORDENIA_INLD", "BaseEntry")
                , builder.AsIdentifier("DocNum")));
            builder.Append(", "
                , builder.AsIdentifier("TORDENIA_INLD", "InvLockLevel")
                , ", ", builder.AsIdentifier("TORDENIA_INLD", "StorLocCode")
                , ", ", builder.AsIdentifier("TORDENIA_INLD", "IsSystem"));
            builder.Append("\r\n FROM ", builder.AsIdentifier("TORDENIA_INLD"));
            // The INNER JOIN drops lock rows whose ItemCode has no row in
            // TORDENIA_OITM_MANAGED_BY_TORDENIA; WITH_NOLOCK sits between the table name and ON,
            // where a table hint belongs.
            builder.Append("\r\n INNER JOIN ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA")
                , builder.WITH_NOLOCK, " ON ", builder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode")
                , " = ", builder.AsIdentifier("TORDENIA_INLD", "ItemCode"));
            // The warehouse is resolved through TordeniaWhsCode = TORDENIA_OSWH.Code, and a lock
            // row without a matching TORDENIA_OSWH row is dropped too; SboWhsCode in the select
            // list comes from this join.
            builder.Append("\r\n INNER JOIN ", builder.AsIdentifier("TORDENIA_OSWH")
                , " ON ", builder.AsIdentifier("TORDENIA_OSWH", "Code")
                , " = ", builder.AsIdentifier("TORDENIA_INLD", "TordeniaWhsCode"));
            // The LEFT JOINs keep lock rows whose ItemTransactionalInfoKey or LogUnitIdentKey
            // finds no match; BatchNumber, InternalBatchNumber, BestBeforeDate or SSCC then come
            // back NULL.
            builder.Append("\r\n LEFT JOIN ", builder.AsIdentifier("TORDENIA_ITRI")
                , " ON ", builder.AsIdentifier("TORDENIA_ITRI", "InternalKey")
                , " = ", builder.AsIdentifier("TORDENIA_INLD", "ItemTransactionalInfoKey"));
            builder.Append("\r\n LEFT JOIN ", builder.AsIdentifier("TORDENIA_LUID")
                , " ON ", builder.AsIdentifier("TORDENIA_LUID", "InternalKey")
                , " = ", builder.AsIdentifier("TORDENIA_INLD", "LogUnitIdentKey"));
            // Each document join requires ObjType = BaseType as well as DocEntry = BaseEntry, so a
            // table contributes only when the row's BaseType equals that table's ObjType; a
            // DocEntry that happens to exist in another document table is not picked up.
            builder.Append("\r\n LEFT JOIN ", builder.AsIdentifier("ORDR")
                , " ON ", builder.AsIdentifier("ORDR", "DocEntry")
                , " = ", builder.AsIdentifier("TORDENIA_INLD", "BaseEntry")
                , " AND ", builder.AsIdentifier("ORDR", "ObjType")
                , " = ", builder.AsIdentifier("TORDENIA_INLD", "BaseType"));
            builder.Append("\r\n LEFT JOIN ", builder.AsIdentifier("OINV")
                , " ON ", builder.AsIdentifier("OINV", "DocEntry")
                , " = ", builder.AsIdentifier("TORDENIA_INLD", "BaseEntry")
                , " AND ", builder.AsIdentifier("OINV", "ObjType")
                , " = ", builder.AsIdentifier("TORDENIA_INLD", "BaseType"));
            builder.Append("\r\n LEFT JOIN ", builder.AsIdentifier("OWOR")
                , " ON ", builder.AsIdentifier("OWOR", "DocEntry")
                , " = ", builder.AsIdentifier("TORDENIA_INLD", "BaseEntry")
                , " AND ", builder.AsIdentifier("OWOR", "ObjType")
                , " = ", builder.AsIdentifier("TORDENIA_INLD", "BaseType"));
            // conditions
            var seperator = " WHERE ";
            // seperator starts as ' WHERE ' and becomes ' AND ' after the first condition, so any
            // subset of the three filters forms a valid clause; e.g. itemCode 'A', baseType null
            // and baseEntry 7 give WHERE ItemCode = 'A' AND BaseEntry = 7 on TORDENIA_INLD.
            if (!string.IsNullOrEmpty(itemCode))
            {
                builder.Append("\r\n ", seperator, builder.AsIdentifier("TORDENIA_INLD", "ItemCode")
                    , " = ", builder.AsString(itemCode));
                seperator = " AND ";
            }
            // A null or empty baseType adds no condition; otherwise BaseType is compared to it as
            // a string literal.
            if (!string.IsNullOrEmpty(baseType))
            {
                builder.Append("\r\n ", seperator, builder.AsIdentifier("TORDENIA_INLD", "BaseType")
                    , " = ", builder.AsString(baseType));
                seperator = " AND ";
            }
            // expression checking for "not null" is enough, because the base entry has to be > 0 for every base type
            if (baseEntry != null)
            {
                // AsOwnType writes the int in the builder's own literal format; a baseEntry of 0
                // is still added, because only null is skipped.
                builder.Append("\r\n ", seperator, builder.AsIdentifier("TORDENIA_INLD", "BaseEntry")
                    , " = ", builder.AsOwnType(baseEntry.Value));
                seperator = " AND ";
            }
            // When all three filters are empty or null, no WHERE is written, and every lock row
            // that survives the INNER JOINs is returned.
            return builder.ToString();
        }

        internal static string GetQueryGetMaxQuantityForItem(string itemCode, Foundation.Data.DbClient.DbTool dbTool)
        {
            // Delegates to Data.SboCommands with unchanged arguments; this method adds nothing to
            // the query.
            return Data.SboCommands.GetQueryGetMaxQuantityForItem(itemCode, dbTool);
        }

        internal static string GetQueryGetPackagingQuantity(int itriKey, string itemCode, CultureInfo cultureDatabase
            , Foundation.Data.DbClient.DbTool dbTool)
        {
            // The result is the transactional packaging query, then UNION, then a fallback from
            // the item's TORDENIA_IPTY packaging types built with the same column positions.
            var builder = dbTool.GetQueryBuilder();
            builder.Append(GetQueryGetTransactionalPackagingQuantity(itriKey, cultureDatabase, dbTool));
            // UNION pairs columns by position. The fallback lists ItemCode first and uses NULL,
            // NULL, 1 for the positions the transactional query fills with ItriKey and the
            // GetSelectPartsColumnAndIsColumnNull output, then the same PackagingTypeCode,
            // Quantity and InvntryUom. UNION, unlike UNION ALL, also drops exact duplicate rows.
            builder.Append(" UNION SELECT ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_IPTY", "ItemCode");
            builder.Append(", NULL, NULL, 1, ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_IPTY", "PackagingTypeCode"); builder.Append(", ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_IPTY", "Quantity"); builder.Append(", ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom");
            builder.Append(" FROM ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_IPTY"));
            builder.Append(" INNER JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // WITH_NOLOCK follows the table name and comes before ON, as in the other joins to
            // this table.
            builder.Append(builder.WITH_NOLOCK);
            builder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"); builder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_IPTY", "ItemCode");
            builder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_IPTY", "ItemCode");
            builder.Append(" = ");
            // The item code filter chooses which TORDENIA_IPTY rows make up the fallback.
            builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            // The NOT EXISTS subquery does not refer to the outer row, so it is true or false for
            // the whole fallback. If the transactional query returns any rows for itriKey, e.g.
            // two rows for key 42, only those come back. If it returns none, all TORDENIA_IPTY
            // rows of itemCode are returned instead.
            builder.AppendFormat(" AND NOT EXISTS ({0}) ", GetQueryGetTransactionalPackagingQuantity(itriKey
                , cultureDatabase, dbTool));

            return builder.ToString();
        }

        // performance of IssueNotify in manual packing
        /// <summary>
        /// Show sum shippable quantity across all containing warehouse levels for an item in a specific warehouse
        /// </summary>
        internal static string GetShippableItemQuantityPerWarehouse(string itemCode, CultureInfo dbCulture, Foundation.Data.DbClient.DbTool dbTool
                                                                   , out string preQueryForHana)
        {
            // The server type decides between a stored-procedure pre-query and an inline recursive
            // CTE for the warehouse location tree.
            bool isHana = dbTool.DbServerType == Foundation.Data.DbClient.DbServerType.HANA;
            // preQueryForHana stays null on other servers; a null out value means there is nothing
            // to run first.
            preQueryForHana = null;

            var builder = dbTool.GetQueryBuilder();
            if (isHana)
            {
                // On HANA the CALL text is captured as preQueryForHana and a fresh builder is
                // started, so the returned query does not contain the CALL; the pre-query has to
                // run before the returned query, which reads TMP_WhsLocations.
                builder.Append("CALL ", builder.AsIdentifier("TORDENIA_SP_GetWhsLocationsInTmp"), "()");
                preQueryForHana = builder.ToString();
                builder = dbTool.GetQueryBuilder();
            }
            else
            {
                // The CTE WhsLocations tags every storage location under a warehouse with that
                // warehouse's SboWhsCode and Code (as WhsCode), plus its depth in Level.
                builder.AppendFormat("WITH {0} ( {1}, {2}, {3}, {4}, {5}, {6} ) AS ("
                    , SqlCommandHelper.EscapeTableName("WhsLocations")
                    , SqlCommandHelper.EscapeColumnName("SboWhsCode")
                    , SqlCommandHelper.EscapeColumnName("WhsCode")
                    , SqlCommandHelper.EscapeColumnName("ParentCode")
                    , SqlCommandHelper.EscapeColumnName("Code")
                    , SqlCommandHelper.EscapeColumnName("Name")
                    , SqlCommandHelper.EscapeColumnName("Level"));
                // Anchor rows: each TORDENIA_OSWH row joined to the TORDENIA_OSEL row with the
                // same Code, at Level 0.
                builder.AppendFormat("\r\n   SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"));
                builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"));
                builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "ParentCode"));
                builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"));
                builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Name"));
                builder.Append(", 0");
                builder.AppendFormat("\r\n   FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
                builder.AppendFormat("\r\n   INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code")
                    , SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"));
                // Recursive part: any TORDENIA_OSEL row whose ParentCode equals the Code of a row
                // already in WhsLocations is added with the parent's SboWhsCode and WhsCode and
                // Level + 1; e.g. W1 at level 0, child L2 at 1 and grandchild L3 at 2 all carry
                // W1's codes.
                builder.AppendFormat("\r\n   UNION ALL SELECT {0}", SqlCommandHelper.EscapeTableColumnName("parent", "SboWhsCode"));
                builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("parent", "WhsCode"));
                builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("child", "ParentCode"));
                builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("child", "Code"));
                builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("child", "Name"));
                builder.AppendFormat(", {0} + 1", SqlCommandHelper.EscapeTableColumnName("parent", "Level"));
                builder.AppendFormat("\r\n   FROM {0} {1}", SqlCommandHelper.EscapeTableName("WhsLocations"), SqlCommandHelper.EscapeTableName("parent"));
                builder.AppendFormat("\r\n   INNER JOIN {0} {1}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"), SqlCommandHelper.EscapeTableName("child"));
                builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("child", "ParentCode")
                    , SqlCommandHelper.EscapeTableColumnName("parent", "Code"));
                builder.Append("\r\n)");
            }
            // On HANA the temporary table is aliased WhsLocations, so the WhsLocations-qualified
            // columns below work on both server types.
            string whsLvlsTableName = isHana ? builder.AsIdentifierWithAlias("TMP_WhsLocations", "WhsLocations")
                : builder.AsIdentifier("WhsLocations");
            // Sums TORDENIA_INVT.Quantity per warehouse over all its levels; continuing the
            // example, 5 at L2 and 3 at L3 in shippable statuses give one row for W1 with Quantity
            // 8.
            builder.AppendFormat("\r\nSELECT {0}", SqlCommandHelper.EscapeTableColumnName("WhsLocations", "SboWhsCode"));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("WhsLocations", "WhsCode"));
            builder.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity")
                , SqlCommandHelper.EscapeColumnName("Quantity"));
            builder.AppendFormat("\r\nFROM {0}", whsLvlsTableName);
            // Because of the INNER JOINs, locations without stock rows add nothing, and neither
            // does stock whose QualityStatusCode has no TORDENIA_QYST row; a warehouse with no
            // matching stock gets no row at all, not a row with 0.
            builder.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode")
                , SqlCommandHelper.EscapeTableColumnName("WhsLocations", "Code"));
            builder.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_QYST"));
            builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_QYST", "Code")
                , SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "QualityStatusCode"));
            builder.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemCode")
                , SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCulture));
            // Only quality statuses with CanBeShipped = 'Y' count; 'Y' is formatted with the same
            // culture as the item code.
            builder.AppendFormat("\r\nAND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_QYST", "CanBeShipped")
                , SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCulture));
            // Grouping on both warehouse codes gives one row per warehouse; Level, Name and
            // ParentCode from the CTE serve only to build the tree.
            builder.AppendFormat("\r\nGROUP BY {0}", SqlCommandHelper.EscapeTableColumnName("WhsLocations", "SboWhsCode"));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("WhsLocations", "WhsCode"));

            return builder.ToString();
        }

        // ItemIn - transaction quantity when packaging contains subquery
        internal static string GetQueryGetTransactionalPackagingQuantity(int itriKey, CultureInfo cultureDatabase
            , Foundation.Data.DbClient.DbTool dbTool)
        {
            // Returns one row per TORDENIA_ITPT row whose ItriKey equals itriKey;
            // GetQueryGetPackagingQuantity uses this text both as its first UNION branch and as
            // its NOT EXISTS subquery.
            var builder = dbTool.GetQueryBuilder();
            builder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_ITRI", "ItemCode");
            builder.Append(", ");
            // TORDENIA_ITRI.InternalKey is aliased ItriKey, so it is not confused with the
            // TORDENIA_ITPT InternalKey that follows under the name InternalKey.
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_ITRI", "InternalKey", "ItriKey");
            builder.Append(", ");
            // Adds the select parts for TORDENIA_ITPT.InternalKey, named InternalKey; the fallback
            // branch of GetQueryGetPackagingQuantity has to keep the same number of columns at
            // these positions.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(builder, "TORDENIA_ITPT", "InternalKey", "InternalKey");
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_ITPT", "PackagingTypeCode"); builder.Append(", ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_ITPT", "Quantity"); builder.Append(", ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom");
            builder.Append(" FROM ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            builder.Append(" INNER JOIN ");
            // With these INNER JOINs, an ITRI key that has no TORDENIA_ITPT rows, or whose
            // ItemCode is missing from TORDENIA_OITM_MANAGED_BY_TORDENIA, yields no rows; that
            // empty result is what lets the fallback in GetQueryGetPackagingQuantity apply.
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITPT"));
            builder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_ITPT", "ItriKey"); builder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_ITRI", "InternalKey");
            builder.Append(" INNER JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            builder.Append(builder.WITH_NOLOCK);
            builder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"); builder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_ITRI", "ItemCode");
            builder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(builder, "TORDENIA_ITRI", "InternalKey");
            builder.Append(" = ");
            // itriKey is formatted as a literal with cultureDatabase, not passed as a parameter.
            builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itriKey, cultureDatabase));
            return builder.ToString();
        }
    }
#pragma warning restore S101 // Rename class 'SboCommands' to match pascal case naming rules, consider using 'PascalCase'.
}
