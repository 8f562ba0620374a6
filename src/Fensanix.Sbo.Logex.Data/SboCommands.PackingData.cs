/*
 * Builds SQL text for a picking and packing flow. It covers a where-clause fragment for wave lock
 * zones, a scalar batch-number select expression, a lookup of a multiple-batch flag from three
 * base document line tables, a customer-collect check on a pick list, a search for open
 * screen-timing log rows, and two packing-data queries. Every method is static, takes its filter
 * values as arguments and returns a string that the caller executes; no state is shared between
 * them. Two building styles are mixed. One is a plain StringBuilder whose values are formatted by
 * SqlCommandHelper with a supplied CultureInfo. The other is a DbQueryBuilder taken from a DbTool,
 * which formats values itself through AsString and AsOwnType.
 */
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using System;
using System.Globalization;
using System.Text;

namespace Fensanix.Sbo.Logex.Data {
    public static partial class SboCommands {

        #region zone selection

        /// <summary>
        /// creates where clause for get wave lock zone by user
        /// </summary>
        /// <param name="waveKey">wave key</param>
        /// <param name="user">user</param>
        /// <param name="zoneCode">zone code</param>
        /// <param name="cultureDatabase">culture info</param>
        /// <returns>where clause insert</returns>
        public static string GetWhereClauseGetWaveLockZoneByUser(int waveKey, int? user, string zoneCode, CultureInfo cultureDatabase) {
            // The 254 is only a starting capacity; the builder grows if the escaped names and
            // values run longer.
            StringBuilder bld = new StringBuilder(254);
            // WaveKey is always written first, so each optional filter below can start with " AND
            // " without checking what came before. The result has no WHERE keyword, so the caller
            // must add it. For example, waveKey 7, a null user and zone "A" give the WaveKey test
            // AND the ZoneCode test, with quoting done by the helper.
            bld.Append(SqlCommandHelper.EscapeColumnName("WaveKey"));
            bld.Append("=");
            bld.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, cultureDatabase));
            // A null user drops the user filter, so locks of every user on the wave and zone
            // match.
            if (user.HasValue) {
                bld.Append(" AND ");
                bld.Append(SqlCommandHelper.EscapeColumnName("UserSign"));
                bld.Append("=");
                bld.Append(SqlCommandHelper.FormatAndEscapeColumnValue(user.Value, cultureDatabase));
            }
            // Both null and an empty zone code skip the zone test, so an empty string cannot be
            // used to match an empty ZoneCode.
            if (!string.IsNullOrEmpty(zoneCode)) {
                bld.Append(" AND ");
                bld.Append(SqlCommandHelper.EscapeColumnName("ZoneCode"));
                bld.Append("=");
                bld.Append(SqlCommandHelper.FormatAndEscapeColumnValue(zoneCode, cultureDatabase));
            }
            return bld.ToString();
        }

        #endregion

        /// <summary>
        /// creates query for getting batch number for pick list already picked
        /// </summary>
        /// <param name="pickListDocEntry">pick list doc entry</param>
        /// <returns></returns>
        internal static string GetQueryGetBatchnumberForPickListAlreadyPicked(int pickListDocEntry) {
            // Returns a select-list expression, not a full statement: a call to a database scalar
            // function with the pick list entry and the item code column, aliased as BatchNum.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            // The schema prefix is written as plain text, while the function name that follows
            // goes through the table-name escaping.
            query.Append("dbo");
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_FN_GetBatchToPickForAdHocPicking"));
            query.Append("(");
            // The entry number is formatted with the invariant culture here, so this method takes
            // no database culture argument, unlike its neighbours.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, CultureInfo.InvariantCulture));
            query.Append(", ");
            // The returned text refers to TORDENIA_PLLI.ItemCode, so it can only run where that
            // table is in scope of the statement it is placed into.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "ItemCode");
            query.AppendFormat(" ) AS {0}", SqlCommandHelper.EscapeColumnName("BatchNum"));
            return query.ToString();
        }

        #region handle multiple batch numbers per output pallet

        /// <summary>
        /// creates query for extracting the multiple batch number flag from the base document lines (RDR1, INV1, WTQ1)
        /// </summary>
        /// <param name="pickListDocEntry">pick list that we extract this flag from (header)</param>
        /// <param name="itemCode">item code in pick list</param>
        /// <param name="pickListLineNum">pick list line num</param>
        /// <param name="dbTool">db tool</param>
        /// <returns>query for getting allow multiple batch numbers flag for pick list and item</returns>
        internal static string GetQueryGetAllowMultipleBatchNumbers(int pickListDocEntry, string itemCode, int? pickListLineNum, DbTool dbTool) {
            // The query builder comes from the given DbTool, and its AsString call below formats
            // literals for that connection. The caller owns the DbTool, and the method only reads
            // from it.
            DbQueryBuilder query = dbTool.GetQueryBuilder();
            query.Append("SELECT ");
            query.Flags(QBF.APPEND_TO_NEW_LINE);
            // The nested IFNULL returns the first non-null flag, taken in the order RDR1, INV1,
            // WTQ1. For example, no RDR1 match (null) and an INV1 value of 'Y' give 'Y'. If all
            // three are null, the result column is null.
            query.AppendFormat(" IFNULL( {0}, IFNULL({1}, {2}) ) AS {3}  ", SqlCommandHelper.EscapeTableColumnName("RDR1", "U_TORDENIA_AMBA"), SqlCommandHelper.EscapeTableColumnName("INV1", "U_TORDENIA_AMBA"), SqlCommandHelper.EscapeTableColumnName("WTQ1", "U_TORDENIA_AMBA"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_AMBA"));
            query.Flags(QBF.APPEND_TO_SAME_LINE);
            // TORDENIA_PLPL is the planning line table. The pick list lines reach it through their
            // BaseEntry and BaseLine, and the three document line tables hang off it.
            query.Append(" FROM ")
                .Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"))
                .Append(" INNER JOIN ")
                .Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"))
                .Append(" ON ");
            // Only pick list lines whose base type is the literal TORDENIA_PLPH are joined to
            // their planning line; lines with any other base type drop out of the inner join.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "BaseType");
            query.Append(" = ").Append(query.AsString("TORDENIA_PLPH"))
                .Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "BaseEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "DocEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "BaseLine");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "LineNum");
            // Left joins keep the planning row when a document table has no matching line. Each
            // table matches on its ObjType equal to the planning line's BaseType, so a line from
            // another document type contributes only nulls to the IFNULL chain.
            query.Append(" LEFT JOIN ")
                .Append(SqlCommandHelper.EscapeTableName("RDR1"))
                .Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "ObjType");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseType");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "RDR1", "LineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseLine");
            // Same join shape as above for the second document line table; the match keys are
            // ObjType, DocEntry and LineNum.
            query.Append(" LEFT JOIN ")
                .Append(SqlCommandHelper.EscapeTableName("INV1"))
                .Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "ObjType");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseType");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "INV1", "LineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseLine");
            // Same join shape for the third table, which is the last fallback in the IFNULL chain.
            query.Append(" LEFT JOIN ")
                .Append(SqlCommandHelper.EscapeTableName("WTQ1"))
                .Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "WTQ1", "ObjType");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseType");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "WTQ1", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseEntry");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "WTQ1", "LineNum");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "BaseLine");
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "DocEntry");
            // The integer is appended directly, while the item code below goes through AsString
            // for quoting, so only the string value needs formatting by the builder.
            query.Append(" = ").Append(pickListDocEntry)
                .Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "ItemCode");
            query.Append(" = ").Append(query.AsString(itemCode));

            // Without a line number, every pick list line of that item in the document matches, so
            // the query can return several rows, one per line.
            if (pickListLineNum.HasValue) {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "LineNum");
                query.Append(" = ").Append(pickListLineNum.Value);
            }

            return query.ToString();
        }

        /// <summary>
        /// creates query for getting pick list
        /// </summary>
        /// <param name="pickListDocEntry">pick list doc entry</param>
        /// <param name="cultureDatabase">database culture info for formatting fields</param>
        /// <returns>query for getting pick list docentry</returns>
        internal static string GetPickListForCustomerCollect(int pickListDocEntry, CultureInfo cultureDatabase) {
            // Selects the DocEntry only when that pick list has IsCustomerCollect equal to 'Y'. An
            // empty result therefore means the pick list either does not exist or is not a
            // customer collect one, and a caller can test for any row.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DocEntry");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DocEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "IsCustomerCollect");
            query.Append(" = ");
            // The flag literal is formatted like any other value, with the database culture, so
            // quoting follows the helper's rules for strings.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
            return query.ToString();
        }

        #endregion handle multiple batch numbers per output pallet

        #region logging screen time

        /// <summary>
        /// creates query for getting last started not stopped logging
        /// </summary>
        /// <param name="baseType">base type</param>
        /// <param name="baseEntry">base entry</param>
        /// <param name="baseLine">base line</param>
        /// <param name="operationType">operation type</param>
        /// <param name="userSign">user sign</param>
        /// <param name="cultureDatabase">culture info</param>
        /// <returns>query for getting last screen timing</returns>
        internal static string GetQueryGetLastStartedNotStoppedLogging(string baseType, int baseEntry, int? baseLine, string operationType, int? userSign, CultureInfo cultureDatabase) {
            // Finds timing rows that were started but never stopped (StopDateTime is null) for one
            // base document, line and operation, optionally narrowed to one user.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DSST", "InternalKey");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_DSST"));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DSST", "BaseType");
            query.Append(" = ");
            // The base type is compared as a formatted string value, while the entry and line
            // below are formatted as integers.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseType, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DSST", "BaseEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DSST", "BaseLine");
            // A missing line needs IS NULL rather than "= value", because a comparison with NULL
            // never matches any row in SQL. So header-level rows are matched only when no line is
            // given.
            if (baseLine.HasValue) {
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseLine.Value, cultureDatabase));
            } else {
                query.Append(" IS NULL ");
            }
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DSST", "StopDateTime");
            query.Append(" IS NULL ");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DSST", "OperationType");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(operationType, cultureDatabase));
            // With no user, open rows of every user on that document and operation are returned
            // together.
            if (userSign.HasValue) {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DSST", "UserSign");
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userSign.Value, cultureDatabase));
            }
            // Newest start first, so the first row read is the most recent open log. There is no
            // row limit, so older open rows for the same key are returned as well.
            query.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_DSST", "StartDateTime");
            query.Append(" DESC ");
            return query.ToString();
        }

        #endregion logging screen time

        #region packing

        /// <summary>
        /// Queryable Packing data
        /// </summary>
        /// <param name="pickListDocEntry">pick list doc entry</param>
        /// <param name="itemCode">item code in move line</param>
        /// <param name="destLUID">destination Luid</param>
        /// <param name="itriKey">itriKey</param>
        /// <param name="dbTool">db tool</param>
        /// <returns>query for getting packing data</returns>
        public static string GetQueryGetAllPackingData(int pickListDocEntry, string itemCode, int? destLUID, int? itriKey,
                                                       DbTool dbTool) {

            // Lists the move lines still to be packed for one open pick list. Each row carries
            // batch, best-before, item, destination location and logistic unit, quality status,
            // units of measure, barcode, images and the linked quantities to pack, aliased to the
            // PackingDataDataSet column names.
            DbQueryBuilder query = dbTool.GetQueryBuilder();
            query.Append("SELECT ");
            // The TORDENIA_ITRI columns come through the left join further down, so they can be
            // null for move lines without transactional info. They are taken through the
            // select-parts helper rather than a plain column with alias.
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BatchNumber", KnownDataSets.PackingDataDataSet.Columns.BATCHNUMBER.Name));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", KnownDataSets.PackingDataDataSet.Columns.BEST_BEFORE_DATE.Name));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "ItemTransactionalInfoKey", KnownDataSets.PackingDataDataSet.Columns.ITEMTRANSACTIONALINFOKEY.Name));
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_MVLI", "ItemCode", KnownDataSets.PackingDataDataSet.Columns.ITEMCODE.Name);
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_MVLI", "Dscription", KnownDataSets.PackingDataDataSet.Columns.ITEM_DESCRIPTION.Name);
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_MVLI", "DestStorLocCode", KnownDataSets.PackingDataDataSet.Columns.LOCATION_CODE.Name);
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "DestLogUnitIdentKey", KnownDataSets.PackingDataDataSet.Columns.LUID.Name));
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_MVLI", "DestQualityStatusCode", KnownDataSets.PackingDataDataSet.Columns.QUALITY_STATUS_CODE.Name);
            query.Append(", ");
            // The pick list entry and line come from the link table TORDENIA_LPLM, which ties each
            // move line to a pick list line.
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_LPLM", "PickListDocEntry", KnownDataSets.PackingDataDataSet.Columns.PICKLIST_DOC_ENTRY.Name);
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_LPLM", "PickListLineNum", KnownDataSets.PackingDataDataSet.Columns.PICKLIST_LINENUM.Name);
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "Uom", KnownDataSets.PackingDataDataSet.Columns.UOM.Name));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "Uom2", KnownDataSets.PackingDataDataSet.Columns.UOM2.Name));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_MVLI", "QuantityPerUom", KnownDataSets.PackingDataDataSet.Columns.QUANTITY_PER_UOM.Name));
            query.Append(", ");
            // The item table supplies the inventory unit and the two images. Its inner join
            // removes move lines whose item is not in that table.
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom", KnownDataSets.PackingDataDataSet.Columns.INVENTORY_UOM.Name));
            query.Append(", ");
            // The barcode select part is added by another member of this partial class, using the
            // sales packaging unit and the dataset's barcode column name.
            AddBarcodeUsingPackagingUnit(query, PackagingUnit.Sales, KnownDataSets.PackingDataDataSet.Columns.BARCODE.Name);
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PIMG", KnownDataSets.PackingDataDataSet.Columns.PACKING_IMAGE.Name));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OITM_MANAGED_BY_TORDENIA", "PicturName", KnownDataSets.PackingDataDataSet.Columns.ITEM_IMAGE.Name));
            query.Append(", ");
            // The quantity to pack is the linked quantity on TORDENIA_LPLM, not the picked or
            // packed totals of the pick list line that the WHERE clause compares.
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_LPLM", "Quantity", KnownDataSets.PackingDataDataSet.Columns.QUANTITY_TO_PACK.Name);
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LPLM", "QuantityUom2", KnownDataSets.PackingDataDataSet.Columns.QUANTITY_UOM2_TO_PACK.Name));
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            // The no-lock hint is appended only after the move line and item tables; the link,
            // header and line tables are joined without it.
            query.Append(query.WITH_NOLOCK);
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ")
                 .Append(query.AsIdentifier("TORDENIA_MVLI", "ItemCode"))
                 .Append(" = ")
                 .Append(query.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            // Inner joins drop every move line that has no link to a pick list line or whose item
            // is not in TORDENIA_OITM_MANAGED_BY_TORDENIA.
            query.Append(" INNER JOIN ");
            // The join matches both the move document entry and its line, so one move line row
            // pairs with each link row that points at it.
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            query.Append(" ON ")
                 .Append(query.AsIdentifier("TORDENIA_LPLM", "MoveDocEntry"))
                 .Append(" = ")
                 .Append(query.AsIdentifier("TORDENIA_MVLI", "DocEntry"))
                 .Append(" AND ")
                 .Append(query.AsIdentifier("TORDENIA_LPLM", "MoveLineNum"))
                 .Append(" = ")
                 .Append(query.AsIdentifier("TORDENIA_MVLI", "LineNum"));
            // The header join is needed for the DocStatus and DocEntry filters in the WHERE
            // clause.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            query.Append(" ON ")
                 .Append(query.AsIdentifier("TORDENIA_PLHE", "DocEntry"))
                 .Append(" = ")
                 .Append(query.AsIdentifier("TORDENIA_LPLM", "PickListDocEntry"));
            // The pick list line join on entry and line number supplies QtyPicked, QtyPacked,
            // LineStatus and the transactional key used by the optional filter.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            query.Append(" ON ")
                 .Append(query.AsIdentifier("TORDENIA_PLLI", "DocEntry"))
                 .Append(" = ")
                 .Append(query.AsIdentifier("TORDENIA_LPLM", "PickListDocEntry"))
                 .Append(" AND ")
                 .Append(query.AsIdentifier("TORDENIA_PLLI", "LineNum"))
                 .Append(" = ")
                 .Append(query.AsIdentifier("TORDENIA_LPLM", "PickListLineNum"));
            // A left join keeps move lines that have no transactional info key; their batch number
            // and best-before date then come back null.
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            query.Append(" ON ")
                 .Append(query.AsIdentifier("TORDENIA_MVLI", "ItemTransactionalInfoKey"))
                 .Append(" = ")
                 .Append(query.AsIdentifier("TORDENIA_ITRI", "InternalKey"));
            // Keeps only rows from an open header ('O') with the given entry, on open lines where
            // more was picked than packed, from move lines whose base type is the TORDENIA_PLHE
            // literal. For example, QtyPicked 10 and QtyPacked 10 drop the line, while 10 and 6
            // keep it.
            query.Append(" WHERE ")
                 .Append(query.AsIdentifier("TORDENIA_PLHE", "DocStatus"))
                 .Append(" = ")
                 .Append(query.AsOwnType('O'))
                 .Append(" AND ")
                 .Append(query.AsIdentifier("TORDENIA_PLHE", "DocEntry"))
                 .Append(" = ")
                 .Append(query.AsOwnType(pickListDocEntry))
                 .Append(" AND ")
                 .Append(query.AsIdentifier("TORDENIA_PLLI", "QtyPicked"))
                 .Append(" > ")
                 .Append(query.AsIdentifier("TORDENIA_PLLI", "QtyPacked"))
                 .Append(" AND ")
                 .Append(query.AsIdentifier("TORDENIA_PLLI", "LineStatus"))
                 .Append(" = ")
                 .Append(query.AsOwnType('O'))
                 .Append(" AND ")
                 .Append(query.AsIdentifier("TORDENIA_MVLI", "BaseType"))
                 .Append(" = ")
                 .Append(query.AsOwnType("TORDENIA_PLHE"));
            // Null or empty item codes add no filter, so every item of the pick list is returned.
            if (!string.IsNullOrEmpty(itemCode)) {
                query.Append(" AND ")
                     .Append(query.AsIdentifier("TORDENIA_MVLI", "ItemCode"))
                     .Append(" = ")
                     .Append(query.AsOwnType(itemCode));
            }
            // Narrows to one destination logistic unit; the nullable value is passed to AsOwnType
            // only after HasValue is checked.
            if (destLUID.HasValue) {
                query.Append(" AND ")
                     .Append(query.AsIdentifier("TORDENIA_MVLI", "DestLogUnitIdentKey"))
                     .Append(" = ")
                     .Append(query.AsOwnType(destLUID));
            }
            // This filters on the pick list line's transactional key, not on the move line key
            // that is selected as ITEMTRANSACTIONALINFOKEY above.
            if (itriKey.HasValue) {
                query.Append(" AND ")
                     .Append(query.AsIdentifier("TORDENIA_PLLI", "ItemTransactionalInfoKey"))
                     .Append(" = ")
                     .Append(query.AsOwnType(itriKey));
            }
            return query.ToString();
        }

        /// <summary>
        /// Reads open pick list lines that still have picked quantity left to pack, straight from
        /// TORDENIA_PLLI with no move lines. The result uses plain column names as aliases rather
        /// than the PackingDataDataSet names used by the method above.
        /// </summary>
        public static string GetQueryGetAllPackingDataNonInventory(int pickListDocEntry, string itemCode, DbTool dbTool) {
            DbQueryBuilder query = dbTool.GetQueryBuilder();
            query.Append("SELECT ");
            // Key, quantity and unit columns go through the select-parts helper, while the item
            // code and name below use a plain column with an alias.
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_PLLI", "DocEntry", "DocEntry"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_PLLI", "LineNum", "LineNum"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_PLLI", "QtyPicked", "QtyPicked"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_PLLI", "QtyPacked", "QtyPacked"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_PLLI", "QuantityPerUom", "QuantityPerUom"));
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_PLLI", "ItemCode", "ItemCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemName");
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_PLLI", "ItemCode", "ItemCode"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_PLLI", "LineNum", "LineNum"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_PLLI", "LineNum", "LineNum"));
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            // The inner join removes pick list lines whose item is not in
            // TORDENIA_OITM_MANAGED_BY_TORDENIA; only that joined table gets the no-lock hint.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ")
                 .Append(query.AsIdentifier("TORDENIA_PLLI", "ItemCode"))
                 .Append(" = ")
                 .Append(query.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            // Unlike the move-line query, there is no header DocStatus test here; only the line
            // status and picked-over-packed quantities decide which rows remain.
            query.Append(" WHERE ")
                 .Append(query.AsIdentifier("TORDENIA_PLLI", "DocEntry"))
                 .Append(" = ")
                 .Append(query.AsOwnType(pickListDocEntry))
                 .Append(" AND ")
                 .Append(query.AsIdentifier("TORDENIA_PLLI", "QtyPicked"))
                 .Append(" > ")
                 .Append(query.AsIdentifier("TORDENIA_PLLI", "QtyPacked"))
                 .Append(" AND ")
                 .Append(query.AsIdentifier("TORDENIA_PLLI", "LineStatus"))
                 .Append(" = ")
                 .Append(query.AsOwnType('O'));
            // Null or empty item codes leave all qualifying lines of the pick list in the result.
            if (!string.IsNullOrEmpty(itemCode)) {
                query.Append(" AND ")
                     .Append(query.AsIdentifier("TORDENIA_PLLI", "ItemCode"))
                     .Append(" = ")
                     .Append(query.AsOwnType(itemCode));
            }
            return query.ToString();
        }

        #endregion packing
    }
}
