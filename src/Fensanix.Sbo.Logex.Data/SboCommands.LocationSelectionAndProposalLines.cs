/*
 * Builds SQL statement text for location, user-defined-field, user, unit-of-measure,
 * quality-status, move and pick-list link, lock, proposal-line and stock-limit lookups. Each
 * method is static and keeps no state between calls. It assembles one statement in a StringBuilder
 * or a DbQueryBuilder, writes table and column names and values mostly through SqlCommandHelper,
 * and returns the text. Nothing here runs a statement, so the methods need no call order among
 * themselves. When the proposal-line delete statements are run is left to the caller.
 */
using System.Text;
using System.Globalization;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        #region TORDENIA_OSEL

        /// <summary>
        /// Lists storage locations whose SBO warehouse is flagged U_TORDENIA_IMBP = 'Y', sorted by code.
        /// When onlyActiveLocations is false, inactive locations are included.
        /// </summary>
        internal static string GetQuerySelectLocation(bool onlyActiveLocations)
        {
            // Selects Code, Name and TordeniaWhsCode of TORDENIA_OSEL with the table name in front
            // of each column, because TORDENIA_OSWH and TORDENIA_OSSL also have a Code column and
            // an unqualified Code would be ambiguous.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSEL"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("Code"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSEL"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("Name"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSEL"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSEL"));
            // The join chain goes from element to Tordenia warehouse (TordeniaWhsCode =
            // OSWH.Code), then from element to storage-location row, then from Tordenia warehouse
            // to the SBO warehouse OWHS through SboWhsCode.
            query.Append("\r\n INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "TordeniaWhsCode"); query.Append(" = "); SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSWH", "Code");
            query.Append("\r\n INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            query.Append(" ON ");
            // The inner join with TORDENIA_OSSL keeps only elements that also have a storage location
            // row.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "Code"); query.Append(" = "); SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Code");
            query.Append("\r\n INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OWHS"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query,"OWHS", "WhsCode"); query.Append(" = "); SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSWH", "SboWhsCode");
            // The U_TORDENIA_IMBP test sits in the ON clause of an inner join, which filters rows
            // just as the WHERE clause would: a warehouse with any other value, or NULL, drops all
            // of its locations.
            query.Append("\r\n AND ");
            SqlCommandHelper.AddTableColumnName(query, "OWHS", "U_TORDENIA_IMBP"); query.Append(" = "); query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            query.Append(" WHERE ");
            // IsStorageLocation and IsActive have no table prefix, so each must exist in exactly
            // one of the joined tables for the database to resolve it.
            query.Append(SqlCommandHelper.EscapeColumnName("IsStorageLocation")); // add to where
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));

            // When onlyActiveLocations is false, no IsActive condition is added at all, so active
            // and inactive rows both come back; the flag never narrows the list to inactive rows
            // only.
            if(onlyActiveLocations)
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("IsActive"));
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            }

            // The 'Y' literals here are formatted with the invariant culture, while the
            // warehouse-bound variants below use the database culture passed in.
            query.Append(" ORDER BY ");
            query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSEL"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("Code"));

            return query.ToString();
        }



        /// <summary>
        /// gets the query which select the UDF`s on the OITM which value can be calculated as packaging quantity or price
        /// </summary>
        internal static string GetQuerySelectPriceAndQuantityUDFsOnOITM()
        {
            // The text is a fixed literal with hand-quoted identifiers and no parameters. It reads
            // CUFD rows for table OITM that match the listed TypeID and EditType codes, sorted by
            // AliasID.
            return "SELECT \"AliasID\", \"Descr\" FROM \"CUFD\"\r\n"
                + " WHERE \"TableID\" = 'OITM' AND \"TypeID\" = 'B' AND \"EditType\" IN ( 'P', 'Q' )\r\n"
                + " ORDER BY \"AliasID\"";
        }



        /// <summary>
        /// gets the query which select the date, alphanumeric and memo UDF`s on the OITM
        /// </summary>
        internal static string GetQuerySelectDateAlphaAndMemoUDFsOnOITM()
        {
            // This is the same CUFD lookup as the price and quantity variant, but it filters only
            // on TypeID, so a field of these types is returned whatever its EditType.
            return "SELECT \"AliasID\", \"Descr\" FROM \"CUFD\"\r\n"
                + " WHERE \"TableID\" = 'OITM' AND \"TypeID\" IN ( 'D', 'A', 'M' )\r\n"
                + " ORDER BY \"AliasID\"";
        }

        /// <summary>
        /// Returns Code and Name of active TORDENIA_OSSL locations whose Tordenia warehouse maps to
        /// the SBO warehouse named by a $[refTable.refColumn] reference. The path goes from OSSL to
        /// OSEL by Code, then from OSEL to OSWH by TordeniaWhsCode, and the match is made on
        /// OSWH.SboWhsCode. No ORDER BY is added, unlike in the global variant.
        /// </summary>
        internal static string GetQuerySelectLocationForWarehouse(string refTable, string refColumn, CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();

            query.Append("\r\nSELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Code"); query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Name");
            query.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            query.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            query.AppendFormat(" ON {0}.{1} = {2}.{3}",
                SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"),
                SqlCommandHelper.EscapeColumnName("Code"),
                SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"),
                SqlCommandHelper.EscapeColumnName("Code"));
            query.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            query.AppendFormat(" ON {0}.{1} = {2}.{3}",
                SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"),
                SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"),
                SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"),
                SqlCommandHelper.EscapeColumnName("Code"));
            query.AppendFormat("\r\nWHERE {0}.{1} = {2}",
                SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"),
                SqlCommandHelper.EscapeColumnName("IsActive"),
                SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));
            // refTable and refColumn are written verbatim inside $[ ], neither escaped nor quoted,
            // so the returned text carries that reference in place of a warehouse code literal.
            query.AppendFormat(" AND {0}.{1} = $[{2}.{3}]",
                SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"),
                SqlCommandHelper.EscapeColumnName("SboWhsCode"),
                refTable,
                refColumn);
       
            return query.ToString();
        }



        /// <summary>
        /// Builds the same active-location lookup as GetQuerySelectLocationForWarehouse, but
        /// compares SboWhsCode with refControl as given and sorts the rows by location code.
        /// </summary>
        public static string GetQuerySelectLocationForWarehouseGlobal(string refControl, CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();

            query.Append("\r\nSELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Code"); query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSSL", "Name");
            query.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            query.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            query.AppendFormat(" ON {0}.{1} = {2}.{3}",
                SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"),
                SqlCommandHelper.EscapeColumnName("Code"),
                SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"),
                SqlCommandHelper.EscapeColumnName("Code"));
            query.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            query.AppendFormat(" ON {0}.{1} = {2}.{3}",
                SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"),
                SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"),
                SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"),
                SqlCommandHelper.EscapeColumnName("Code"));
            query.AppendFormat("\r\nWHERE {0}.{1} = {2}",
                SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"),
                SqlCommandHelper.EscapeColumnName("IsActive"),
                SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));
            // refControl is appended exactly as passed, with no escaping or quoting, so the
            // caller's text becomes the right-hand side of the comparison. For example, a
            // refControl of 'W01' including its quotes yields SboWhsCode = 'W01'.
            query.AppendFormat(" AND {0}.{1} = {2}",
                SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"),
                SqlCommandHelper.EscapeColumnName("SboWhsCode"),
                refControl);
            query.AppendFormat("\r\nORDER BY {0}.{1}",
                SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"),
                SqlCommandHelper.EscapeColumnName("Code"));

            return query.ToString();
        }

        #endregion


        /// <summary>
        /// Returns USER_CODE and INTERNAL_K for every OUSR row, since there is no WHERE clause,
        /// ordered by INTERNAL_K.
        /// </summary>
        internal static string GetQuerySelectUsers()
        {
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");
            query.Append(SqlCommandHelper.EscapeColumnName("OUSR"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("USER_CODE"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeColumnName("OUSR"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("INTERNAL_K"));
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeColumnName("OUSR"));
            query.Append("ORDER BY");
            query.Append(SqlCommandHelper.EscapeColumnName("OUSR"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("INTERNAL_K"));

            return query.ToString();
        }

        /// <summary>
        /// Returns UomCode and UomName from OUOM ordered by UomEntry, which is not in the select
        /// list, so rows come back in entry order rather than by code or name.
        /// </summary>
        internal static string GetQuerySelectUom()
        {
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");
            query.Append(SqlCommandHelper.EscapeColumnName("OUOM"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("UomCode"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeColumnName("OUOM"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("UomName"));
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeColumnName("OUOM"));
            query.Append("ORDER BY");
            query.Append(SqlCommandHelper.EscapeColumnName("OUOM"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("UomEntry"));

            return query.ToString();
        }

        /// <summary>
        /// Gets the query for getting quality statuses.
        /// Fields fetched by the qurey are: TORDENIA_QYST.Code.
        /// </summary>
        public static string GetUserQueryGetQualityStatuses()
        {
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_QYST", "Code");
            query.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_QYST"));
            // The CASE maps the code RELEASED to the text '0' and leaves every other code as it
            // is, so RELEASED sorts ahead of codes that start with a letter while the rest keep
            // their own order. For example, BLOCKED, RELEASED and SCRAP come back as RELEASED,
            // BLOCKED, SCRAP.
            query.AppendFormat("\r\nORDER BY CASE {0}.{1}", SqlCommandHelper.EscapeTableName("TORDENIA_QYST"), SqlCommandHelper.EscapeColumnName("Code"));
            // The RELEASED literal is formatted with a null culture rather than a database
            // culture.
            query.AppendFormat(" WHEN {0} THEN '0' ELSE {1}.{2} END",
                SqlCommandHelper.FormatAndEscapeColumnValue("RELEASED", null),
                SqlCommandHelper.EscapeTableName("TORDENIA_QYST"),
                SqlCommandHelper.EscapeColumnName("Code"));

            return query.ToString();
        }

        /// <summary>
        /// Gets a query for getting the moves and pick lists for the given <see cref="moveDocEntry"/>.
        /// </summary>
        /// <remarks>
        /// Fields fetched by the qurey are:
        /// <list type="bullet">
        /// <item><description>TORDENIA_LPLM.MoveDocEntry</description></item>
        /// <item><description>TORDENIA_LPLM.MoveLineNum</description></item>
        /// <item><description>TORDENIA_LPLM.PickListDocEntry</description></item>
        /// <item><description>TORDENIA_LPLM.PickListLineNum</description></item>
        /// </list>
        /// </remarks>
        public static string GetMoveAndPickData(int moveDocEntry, CultureInfo dbCultureInfo)
        {
            // Returns every TORDENIA_LPLM row whose MoveDocEntry equals moveDocEntry, in no set
            // order.
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveDocEntry"); query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveLineNum"); query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry"); query.Append(", ");
            // Only PickListLineNum goes through
            // SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull instead of
            // AddTableColumnName, so its part of the select list is whatever that helper writes.
            // The pick-list overload builds the list the same way, so both overloads return rows
            // of the same shape.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, "TORDENIA_LPLM", "PickListLineNum", "PickListLineNum");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveDocEntry"); query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveDocEntry, dbCultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Gets a query for getting the moves and pick lists for the given <see cref="pickListDocEntry"/> and <see cref="pickListLineNum"/>.
        /// </summary>
        /// <remarks>
        /// Fields fetched by the qurey are:
        /// <list type="bullet">
        /// <item><description>TORDENIA_LPLM.MoveDocEntry</description></item>
        /// <item><description>TORDENIA_LPLM.MoveLineNum</description></item>
        /// <item><description>TORDENIA_LPLM.PickListDocEntry</description></item>
        /// <item><description>TORDENIA_LPLM.PickListLineNum</description></item>
        /// </list>
        /// </remarks>
        public static string GetMoveAndPickData(int pickListDocEntry, int pickListLineNum, CultureInfo dbCultureInfo)
        {
            // Uses the same select list as the move-entry overload, but filters on the pick-list
            // side: PickListDocEntry and PickListLineNum must both match, so only the links of one
            // pick-list line come back.
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveDocEntry"); query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "MoveLineNum"); query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry"); query.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, "TORDENIA_LPLM", "PickListLineNum", "PickListLineNum");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListDocEntry"); query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, dbCultureInfo));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LPLM", "PickListLineNum"); query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListLineNum, dbCultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Deletes the TORDENIA_LIUP rows of one production line whose LinedUpLocationCode is a
        /// storage location with at least one TORDENIA_INVT row for itemCode. The EXISTS subquery
        /// is tied to the outer row through LinedUpLocationCode = StorLocCode. Example: line PL1
        /// has lined-up locations L1 and L2, and INVT holds the item only in L1, so only the PL1/L1
        /// row is removed.
        /// </summary>
        internal static string GetQueryDeleteLinedUpLocationsForProductionLineAndItem(string productionLineCode, string itemCode, CultureInfo cultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.AppendFormat("DELETE FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"));
            query.AppendFormat(" WHERE {0}.{1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"), SqlCommandHelper.EscapeColumnName("ProductionLineCode"), SqlCommandHelper.FormatAndEscapeColumnValue(productionLineCode, cultureInfo));
            query.Append("AND EXISTS (");
            query.AppendFormat(" SELECT * FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            query.AppendFormat(" WHERE {0}.{1} = {2}.{3}",
                SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"), SqlCommandHelper.EscapeColumnName("LinedUpLocationCode"),
                SqlCommandHelper.EscapeTableName("TORDENIA_INVT"), SqlCommandHelper.EscapeColumnName("StorLocCode"));
            query.AppendFormat(" AND {0}.{1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"), SqlCommandHelper.EscapeColumnName("ItemCode"), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
            query.Append(" )");
            return query.ToString();
        }

        /// <summary>
        /// Gets the SQL query for getting language out of USER_CODE. Returns U_TORDENIA_LANG and Language.
        /// </summary>
        /// <param name="userCode">The user code to get the language of.</param>
        /// <returns>The string of the SQL query.</returns>
        public static string GetQueryGetUserLanguageByUserCode(string userCode)
        {
            // Matches either userCode or SboHelper.SboUsername, so the result can hold two rows,
            // or one when both codes are equal or only one exists; choosing between them is left
            // to the caller. The 255 is only the builder's starting capacity.
            StringBuilder query = new StringBuilder(255);
            query.Append("SELECT "); SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, "OUSR", "U_TORDENIA_LANG", "U_TORDENIA_LANG"); query.Append(", "); SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, "OUSR", "Language", "Language");
            query.AppendFormat(" FROM {0} WHERE {1} = {2} OR {1} = {3}",
                SqlCommandHelper.EscapeTableName("OUSR"),
                SqlCommandHelper.EscapeColumnName("USER_CODE"),
                SqlCommandHelper.FormatAndEscapeColumnValue(userCode, CultureInfo.InvariantCulture),
                SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.SboUsername, CultureInfo.InvariantCulture));
            return query.ToString();
        }

        /// <summary>
        /// Deletes the locks in TORDENIA_INLD held by the given proposal lines. BaseLine must be
        /// one of the lines' LineNum values, BaseEntry must be the proposal DocEntry, and BaseType
        /// must be the literal TORDENIA_PLPH. Example: DocEntry 42 with lines numbered 1 and 3
        /// gives a BaseLine list of 1, 3 and BaseEntry 42.
        /// </summary>
        public static string GetQueryDeleteLockingFromProposalLines(
        int pickListProposalDocEntry,
        global::System.Collections.ObjectModel.Collection<TordeniaPickListProposalLine> lines,
        global::System.Globalization.CultureInfo cultureInfo)
        {
            global::System.Text.StringBuilder query = new global::System.Text.StringBuilder();
            // from TORDENIA_INLD
            query.Append("DELETE FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            query.Append(" WHERE ");

            // TORDENIA_INLD.BaseLine
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INLD", "BaseLine");
            query.AppendFormat(" IN ( ");

            // prefix starts empty and becomes a comma after the first value, so the values come
            // out without a leading or trailing comma. With an empty collection nothing is written
            // and the IN list has no values, so at least one line is needed.
            string prefix = string.Empty;
            foreach (TordeniaPickListProposalLine line in lines)
            {
                query.Append(prefix);
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(line.LineNum, cultureInfo));
                // second and the rest of the loop only
                prefix = ", ";
            }

            query.Append(" ) ");
            query.Append(" AND ");

            // Without the BaseEntry and BaseType conditions, the LineNum list would also match
            // locks of any other base document that uses the same line numbers.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INLD", "BaseEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalDocEntry, cultureInfo));
            query.Append(" AND ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INLD", "BaseType");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Same pattern as GetQueryDeleteLockingFromProposalLines, but for the temporary locks in
        /// TORDENIA_TINL. It needs a non-empty lines collection for the same reason.
        /// </summary>
        public static string GetQueryDeleteTempLockingFromProposalLines(
            int pickListProposalDocEntry,
            global::System.Collections.ObjectModel.Collection<TordeniaPickListProposalLine> lines,
            global::System.Globalization.CultureInfo cultureInfo)
        {
            global::System.Text.StringBuilder query = new global::System.Text.StringBuilder();
            // from TORDENIA_TINL
            query.Append("DELETE FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_TINL"));
            query.Append(" WHERE ");

            // TORDENIA_TINL.LockedByLine
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_TINL", "LockedByLine");
            query.AppendFormat(" IN ( ");

            string prefix = string.Empty;
            foreach (TordeniaPickListProposalLine line in lines)
            {
                query.Append(prefix);
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(line.LineNum, cultureInfo));
                // second and the rest of the loop only
                prefix = ", ";
            }

            query.Append(" ) ");
            query.Append(" AND ");

            // LockedByEntry and LockedByType do for TORDENIA_TINL what BaseEntry and BaseType do
            // for TORDENIA_INLD: they limit the LockedByLine list to this proposal.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_TINL", "LockedByEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalDocEntry, cultureInfo));
            query.Append(" AND ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_TINL", "LockedByType");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Deletes TORDENIA_PLPL rows by InternalKey alone, with no DocEntry condition, so each key
        /// must identify its row by itself. As in the lock deletes, an empty collection leaves the
        /// IN list empty.
        /// </summary>
        public static string GetQueryDeleteProposalLines(
            global::System.Collections.ObjectModel.Collection<TordeniaPickListProposalLine> lines,
            global::System.Globalization.CultureInfo cultureInfo)
        {
            global::System.Text.StringBuilder query = new global::System.Text.StringBuilder();
            // from TORDENIA_PLPL
            query.Append("DELETE FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));

            // where
            query.Append(" WHERE ");

            // TORDENIA_PLPL.InternalKey
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLPL", "InternalKey");
            query.AppendFormat(" IN ( ");

            string prefix = string.Empty;
            foreach (TordeniaPickListProposalLine line in lines)
            {
                query.Append(prefix);
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(line.InternalKey, cultureInfo));
                // second and the rest of the loop only
                prefix = ", ";
            }
            query.Append(" ) ");

            return query.ToString();
        }

        /// <summary>
        /// Gets the SQL query for the total stock of all items sharing the SEV code of the given item,
        /// together with the SEV maximum quantity.
        /// The fields returned: Quantity, U_TORDENIA_MQTY
        /// </summary>
        /// <param name="itemCode">ItemCode for data.</param>
        /// <param name="dbTool">Database tool.</param>
        /// <returns>SQL string.</returns>
        public static string GetQueryGetMaxQuantityForItem(string itemCode, DbTool dbTool)
        {
            // The builder's IFNULL and WITH_NOLOCK members are written into the text instead of
            // fixed keywords, so their spelling comes from the builder that dbTool returns.
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);

            // IFNULL around SUM turns the NULL that SUM gives when no TORDENIA_INVT row joined
            // into 0. The maximum is likewise reported as 0 when U_TORDENIA_MQTY is NULL.
            query.Append("SELECT ", query.IFNULL, "( SUM("); SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "Quantity"); query.Append("),0) AS "); query.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
            query.Append(", ", query.IFNULL, "("); SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_SEVE", "U_TORDENIA_MQTY"); query.Append(", 0) AS "); query.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_MQTY"));

            query.Append(" FROM "); query.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_SEVE"));
            query.Append(" INNER JOIN "); query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")); query.Append(query.WITH_NOLOCK);
            query.Append(" ON "); SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_SEVE", "Code"); query.Append(" = "); SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_SEVE");
            // The LEFT JOIN keeps items of the SEV code that have no stock rows; SUM ignores their
            // NULL quantities.
            query.Append(" LEFT JOIN "); query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            query.Append(" ON "); SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"); query.Append(" = "); SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "ItemCode");

            // The subquery finds the U_TORDENIA_SEVE code of itemCode in the managed-item table.
            // If the item is missing there or its code is NULL, nothing matches and the query
            // returns no rows at all rather than a row of zeros.
            query.Append(" WHERE "); SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_SEVE", "Code"); query.Append(" IN (");
            query.Append("SELECT "); SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_SEVE"); query.Append(" FROM "); query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")); query.Append(query.WITH_NOLOCK);
                                                                     query.Append(" WHERE "); SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"); query.Append(" = "); query.Append(query.AsString(itemCode));
            // Grouping by the SEV Code and its maximum gives one row per code, and the sum covers
            // every managed item that shares that code. Example: items A and B both carry code S1
            // with maximum 10, and TORDENIA_INVT holds 5 of A and 3 of B, so the row is Quantity
            // 8, U_TORDENIA_MQTY 10.
            query.Append(") GROUP BY "); SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_SEVE", "U_TORDENIA_MQTY"); query.Append(", "); SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_SEVE", "Code");

            return query.ToString();
        }
    }
}
