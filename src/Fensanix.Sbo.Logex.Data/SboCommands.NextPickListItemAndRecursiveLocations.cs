/*
 * Builds SQL text for four read queries: the step-list lines under a parent key, the open
 * pick-list lines of a wave, the route templates for a customer and ship-to code, and the
 * returnable items found anywhere in an item's bill of materials. Every value placed in the text
 * goes through SqlCommandHelper.FormatAndEscapeColumnValue, and table and column names come from
 * the file-scoped constant classes at the end. Where a query needs a recursive set of locations or
 * BoM rows, HANA gets a separate CALL statement returned through preQueryForHana, which must be
 * executed before the main query that reads the temporary table it fills. On other servers a
 * recursive WITH expression is placed in front of the same statement.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Shared;
using Fensanix.Sbo.Logex.Data.Functions.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns the InternalKey, ChildItemCode, Sequence and IsDisassembly columns of every
        /// TORDENIA_PSLL row whose ParentKey equals parentKey. An unknown key yields an empty
        /// result, not an error.
        /// </summary>
        public static string GetQueryGetAllStepListLines(int parentKey, CultureInfo dbCultureInfo)
        {
            // 254 is only the starting capacity; the builder grows as needed.
            StringBuilder sb = new StringBuilder(254);

            sb.Append(" SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, UserTables.T_PMXPSLL, SBOPSLLRows.PK_InternalKey, SBOPSLLRows.C_InternalKey);
            sb.Append(", ");
            // ChildItemCode is read back under the alias "ItemCode", so callers see the child item
            // under the same name the other queries use for an item column.
            SqlCommandHelper.AddTableColumnNameWithAs(sb, UserTables.T_PMXPSLL, SBOPSLLRows.F_ChildItemCode, "ItemCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, UserTables.T_PMXPSLL, SBOPSLLRows.F_Sequence, SBOPSLLRows.C_Sequence);
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, UserTables.T_PMXPSLL, SBOPSLLRows.F_IsDisassembly, SBOPSLLRows.C_IsDisassembly);
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName(UserTables.T_PMXPSLL));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName(SBOPSLLRows.F_ParentKey));
            sb.Append(" = ");
            // The key is written as a formatted literal in dbCultureInfo rather than as a
            // parameter, so the returned string is complete and can be run as it is.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parentKey, dbCultureInfo));

            return sb.ToString();
        }

        /// <summary>
        /// Returns the lines of one wave that are still open, optionally limited to a zone, to the
        /// caller's own WALO claims and to item pick types, in picking order. preQueryForHana is
        /// non-null only when the server is HANA and zoneCode is not empty; in that case it holds
        /// the CALL that the caller has to run first, because the main query then joins
        /// TMP_WhsLocationsSimple instead of the Locations expression.
        /// </summary>
        public static string GetQueryGetNextItemOnPickList(int waveKey, string zoneCode, int lockedBy, List<string> listOfItemPickTypes1, List<string> listOfItemPickTypes2, out string preQueryForHana, CultureInfo dbCultureInfo, DbTool dbTool)
        {
            DbQueryBuilder cmd = dbTool.GetQueryBuilder(false);
            var isHana = dbTool.DbServerType == DbServerType.HANA;
            preQueryForHana = null;
            // The same name is used in the JOIN and in the WHERE test further down, so the zone
            // filter reads the temporary table on HANA and the WITH expression elsewhere without
            // any other branch.
            var locTable = isHana ? "TMP_WhsLocationsSimple" : "Locations";

            if (!string.IsNullOrEmpty(zoneCode))
            {
                if (isHana)
                {
                    cmd.AppendFormat("CALL {0} ({1})", cmd.AsIdentifier(SBOSQLProceduresNames.TORDENIA_SP_GetLocationsForParentInTmp),
                        SqlCommandHelper.FormatAndEscapeColumnValue(zoneCode, dbCultureInfo));

                    // The CALL text is taken out here and the builder is replaced, so the SELECT
                    // built next does not start with it.
                    preQueryForHana = cmd.ToString();
                    cmd = dbTool.GetQueryBuilder(false);
                }
                else
                {
                    // The Locations WITH expression has to come before the SELECT. includeParent
                    // is true, so a line stored directly on the zone's own code also counts as
                    // being inside the zone.
                    cmd.Append(GetRecursiveLocations(zoneCode, true, dbTool.CultureInfo));
                }
            }

            // The aliases given here are the column names readers of the result look up; changing
            // a C_ constant or a literal alias renames the result column.
            cmd.Append(" SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLLI, BOPLLIRows.F_ItemCode, BOPLLIRows.C_ItemCode);
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLLI, BOPLLIRows.F_Dscription, "ItemDescription");
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLLI, BOPLLIRows.F_StorLocCode, BOPLLIRows.C_StorLocCode);
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLLI, BOPLLIRows.F_Quantity, BOPLLIRows.C_Quantity);
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLLI, BOPLLIRows.F_QtyPicked, "QuantityPicked");
            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(UserTables.T_PMXPLLI, BOPLLIRows.F_QuantityUom2, BOPLLIRows.C_QuantityUom2));
            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(UserTables.T_PMXPLLI, BOPLLIRows.F_QtyPickedUom2, "QuantityPickedUom2"));
            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(UserTables.T_PMXPLLI, BOPLLIRows.F_ItemTransactionalInfoKey, BOPLLIRows.C_ItemTransactionalInfoKey));
            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(UserTables.T_PMXITRI, ITRIRows.F_BatchNumber, ITRIRows.C_BatchNumber));
            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(UserTables.T_PMXITRI, ITRIRows.F_BestBeforeDate, ITRIRows.C_BestBeforeDate));
            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(UserTables.T_PMXPLLI, BOPLLIRows.F_LogUnitIdentKey, BOPLLIRows.C_LogisticUnitIdentKey));
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLLI, BOPLLIRows.F_QualityStatusCode, BOPLLIRows.C_QualityStatusCode);
            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(UserTables.T_PMXLUID, LUIDRows.F_SSCC, DataConsts.SSCC));
            cmd.Append(", ");
        	SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLLI, BOPLLIRows.F_Uom, BOPLLIRows.C_Uom);
        	cmd.Append(", ");
        	SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLLI, BOPLLIRows.F_Uom2, BOPLLIRows.C_Uom2);
        	cmd.Append(", ");
        	SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLLI, BOPLLIRows.F_QuantityPerUom, BOPLLIRows.C_QuantityPerUom);
        	cmd.Append(", ");
        	SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLLI, BOPLLIRows.PK_LineNum, BOPLLIRows.C_PickListLineID);
        	cmd.Append(", ");
            // Appends a barcode expression for the Sales packaging unit, under the alias
            // ItemBarcode.
            AddBarcodeUsingPackagingUnit(cmd, PackagingUnit.Sales, DataConsts.ItemBarcode);
			cmd.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_OITM_MANAGED_BY_TORDENIA, SBOItemRows.F_InvntryUom, SBOItemRows.C_InventoryUom);
            cmd.Append(", ");
            // The column name is written as a literal rather than taken from SBOItemRows.
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_OITM_MANAGED_BY_TORDENIA, "U_TORDENIA_CUDE", "CustomItemDescription");
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLHE, BOPLHERows.F_CardCode, BOPLHERows.C_CustomerCode);
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLHE, BOPLHERows.F_DueDate, BOPLHERows.C_PickListDueDate);
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLLI, BOPLLIRows.F_Sequence, BOPLLIRows.C_Sequence);
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLHE, BOPLHERows.F_DocEntry, BOPLHERows.C_DocEntry);
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLHE, BOPLHERows.F_ShipToAddress, BOPLHERows.C_ShipToAddress);
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLHE, BOPLHERows.F_MoveToWarehouse, BOPLHERows.C_MoveToWarehouse);
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_PMXPLHE, BOPLHERows.F_DestStorLocCode, BOPLHERows.C_DestinationStorLocCode);
            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(UserTables.T_PMXPLHE, BOPLHERows.F_RouteKey, StringConsts.C_RouteKey));
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(cmd, UserTables.T_OITM_MANAGED_BY_TORDENIA, SBOItemRows.F_U_TORDENIA_LOCA, ViewPickListLinesRows.C_IsLogisticCarrier);
            cmd.Append(", ");
            // MasterLUIDTable is the alias of a second TORDENIA_LUID join made further down, so
            // these two columns are the master unit's key and SSCC, not the line's own unit.
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(DataConsts.MasterLUIDTable, LUIDRows.PK_InternalKey, StringConsts.C_MasterLUID));
            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(DataConsts.MasterLUIDTable, LUIDRows.F_SSCC, DataConsts.MasterSSCC));
            cmd.Append(", ");
            
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(UserTables.T_PMXPLHE, BOPLHERows.F_PickListType, ViewPickListLinesRows.C_PickListType));
            cmd.Append(", ");
            // This is the last column, so no comma follows it and the FROM clause comes next.
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(UserTables.U_PLTY, StringConsts.F_Name, ViewPickListLinesRows.C_PickListTypeDescription));

            cmd.Append(" \r\n ");
            cmd.Append(" FROM ");
            cmd.Append(SqlCommandHelper.EscapeTableName(UserTables.T_PMXPLLI));
            cmd.Append(" \r\n ");
            cmd.Append("INNER JOIN ");
            cmd.Append(SqlCommandHelper.EscapeTableName(UserTables.T_OITM_MANAGED_BY_TORDENIA));
            // The lock hint comes from the builder, not as literal text.
            cmd.Append(cmd.WITH_NOLOCK);
            cmd.Append(" \r\n ");
            cmd.Append("ON ");
            // TORDENIA_PLLI holds the same string as T_PMXPLLI, so this ON clause refers to the
            // table named in the FROM clause.
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLLI, BOPLLIRows.F_ItemCode));
            cmd.Append(" = ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_OITM_MANAGED_BY_TORDENIA, SBOItemRows.F_ItemCode));
            cmd.Append(" \r\n ");
            // Both joins are INNER, so a line with no row in TORDENIA_OITM_MANAGED_BY_TORDENIA or
            // no header in TORDENIA_PLHE is not returned.
            cmd.Append("INNER JOIN ");
            cmd.Append(SqlCommandHelper.EscapeTableName(UserTables.T_PMXPLHE));
            cmd.Append(cmd.WITH_NOLOCK);
            cmd.Append(" \r\n ");
            cmd.Append("ON ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLLI, BOPLLIRows.F_DocEntry));
            cmd.Append(" = ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLHE, BOPLHERows.F_DocEntry));

            // With a zone, each line is LEFT JOINed to the set of zone locations. A NULL
            // StorLocCode becomes '' and matches no location code. The WHERE test below then keeps
            // a line only if it has no location or its location was found.
            if (!string.IsNullOrEmpty(zoneCode))
            {
                cmd.Append(" \r\n ");
                cmd.Append("LEFT JOIN ");
                cmd.Append(SqlCommandHelper.EscapeTableName(locTable));
                cmd.Append(" \r\n ");
                cmd.Append("ON ");
                cmd.Append(cmd.IFNULL);
                cmd.Append("(");
                cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLLI, BOPLLIRows.F_StorLocCode));
                cmd.Append(", ''");
                cmd.Append(")");
                cmd.Append(" = ");
                cmd.Append(cmd.AsIdentifier(locTable, SBOItemLocRows.F_Code));
            }

            // A LEFT JOIN, so a header with no pick-list type, or with a type that has no row in
            // @TORDENIA_PLTY, still returns its lines, with a NULL description.
            cmd.Append(" \r\n ");
            cmd.Append("LEFT JOIN ");
            cmd.Append(SqlCommandHelper.EscapeTableName(UserTables.U_PLTY));
            cmd.Append(" \r\n ");
            cmd.Append("ON ");
            cmd.Append(cmd.AsIdentifier(UserTables.U_PLTY, PickListTypesRows.C_Code));
            cmd.Append(" = ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLHE, BOPLHERows.F_PickListType));

            // Batch number and best-before date come from this LEFT JOIN; lines without an
            // ItemTransactionalInfoKey get NULL there.
            cmd.Append(" \r\n ");
            cmd.Append("LEFT JOIN ");
            cmd.Append(SqlCommandHelper.EscapeTableName(UserTables.TORDENIA_ITRI));

            cmd.Append(" \r\n ");
            cmd.Append("ON ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLLI, BOPLLIRows.F_ItemTransactionalInfoKey));
            cmd.Append(" = ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_ITRI, ITRIRows.F_InternalKey));
            // Gives the SSCC of the line's own logistic unit; lines without LogUnitIdentKey keep
            // NULL.
            cmd.Append(" \r\n ");
            cmd.Append("LEFT JOIN ");
            cmd.Append(SqlCommandHelper.EscapeTableName(UserTables.TORDENIA_LUID));
            cmd.Append(" \r\n ");
            cmd.Append("ON ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLLI, BOPLLIRows.F_LogUnitIdentKey));
            cmd.Append(" = ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_LUID, LUIDRows.F_InternalKey));

            // The ON clause below names TORDENIA_LMLU and its LUID column, so the helper has to
            // emit the joined source under that name. Its MasterLUID column links the line's unit
            // to a master unit.
            GetLinkedMasterLUIDSubSelect("\r\n LEFT JOIN ", UserTables.TORDENIA_LMLU, cmd);
            cmd.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(cmd, UserTables.TORDENIA_PLLI, BOPLLIRows.F_LogUnitIdentKey);
            cmd.Append(" = ");
            SqlCommandHelper.AddTableColumnName(cmd, DataConsts.TORDENIA_LMLU, StringConsts.F_LUID);

            cmd.Append("\r\n ");
            cmd.Append("LEFT JOIN ");
            // TORDENIA_LUID is joined a second time under the alias MasterLUIDTable, because the
            // plain table name is already used for the line's own unit. The chain runs from line
            // to TORDENIA_LMLU to master unit.
            cmd.Append(SqlCommandHelper.EscapeTableNameWithAlias(UserTables.T_PMXLUID, DataConsts.MasterLUIDTable)); 
            cmd.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(cmd, DataConsts.MasterLUIDTable, LUIDRows.PK_InternalKey);
            cmd.Append(" = ");
            SqlCommandHelper.AddTableColumnName(cmd, UserTables.TORDENIA_LMLU, LMLURows.F_MasterLUID);

            // Lines whose location appears in TORDENIA_OSWA are dropped by the IS NULL check in the
            // WHERE clause below.
            cmd.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWA"));
            // A line without a StorLocCode never matches here, so it survives the IS NULL test
            // below.
            cmd.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWA", WHSLRows.F_Code), SqlCommandHelper.EscapeTableColumnName(UserTables.TORDENIA_PLLI, BOPLLIRows.F_StorLocCode));

            // WALO rows are joined only when a zone is given. They must match the line's item, its
            // header's wave, location, quality status, logistic unit and transactional info.
            if (!string.IsNullOrEmpty(zoneCode))
            {
                cmd.Append(" \r\n ");
                cmd.Append("LEFT JOIN ");
                cmd.Append(SqlCommandHelper.EscapeTableName(UserTables.T_PMXWALO));
                cmd.Append(" \r\n ");
                cmd.Append("ON ");
                cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLLI, BOPLLIRows.F_ItemCode));
                cmd.Append(" = ");
                cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_WALO, WALORows.ItemCode));

                cmd.Append(" AND ");
                // The wave is taken from the header, because the lines are tied to a wave only
                // through their DocEntry.
                cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLHE, BOPLHERows.F_WaveKey));
                cmd.Append(" = ");
                cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_WALO, WALORows.WaveKey));

                // Both sides are wrapped in IFNULL because NULL = NULL is not true in SQL. For
                // example, a line and a WALO row that both have no location compare as '' = '' and
                // match.
                cmd.AppendFormat(" \r\n AND {0}({1}, '') = {0}( {2}, '') ", cmd.IFNULL, SqlCommandHelper.EscapeTableColumnName(UserTables.TORDENIA_PLLI, BOPLLIRows.F_StorLocCode), 
                    SqlCommandHelper.EscapeTableColumnName(UserTables.TORDENIA_WALO, "LocationCode"));

                cmd.Append(" \r\n ");
                cmd.Append("AND ");
                cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLLI, BOPLLIRows.F_QualityStatusCode));
                cmd.Append(" = ");
                cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_WALO, WALORows.QualityStatusCode));

                // Same NULL handling for numeric keys, using 0. A line without a logistic unit
                // matches a WALO row whose LUID is NULL or 0.
                cmd.AppendFormat(" \r\n AND {0}({1}, 0) = {0}( {2}, 0) ", cmd.IFNULL, SqlCommandHelper.EscapeTableColumnName(UserTables.TORDENIA_PLLI, BOPLLIRows.F_LogUnitIdentKey), 
                    SqlCommandHelper.EscapeTableColumnName(UserTables.TORDENIA_WALO, "LUID"));

                cmd.AppendFormat(" \r\n AND {0}({1}, 0) = {0}( {2}, 0) ", cmd.IFNULL, SqlCommandHelper.EscapeTableColumnName(UserTables.TORDENIA_PLLI, BOPLLIRows.F_ItemTransactionalInfoKey),
                    SqlCommandHelper.EscapeTableColumnName(UserTables.TORDENIA_WALO, "Itri"));
            }
            
            cmd.Append(" \r\n ");
            cmd.Append("WHERE ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLHE, BOPLHERows.F_WaveKey));
            cmd.Append(" = ");
            // The wave key is written with dbTool.CultureInfo, not with the dbCultureInfo
            // parameter.
            cmd.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, dbTool.CultureInfo));
            cmd.Append(" \r\n ");
            cmd.Append("AND ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLLI, BOPLLIRows.F_PickListLineStatus));
            // Lines whose status is any of these five codes are left out. A line whose status is
            // NULL is also dropped, because NOT IN on a NULL value is not true in SQL.
            cmd.Append(" NOT IN ( ");
            cmd.Append(cmd.AsOwnType('P'));
            cmd.Append(", ");
            cmd.Append(cmd.AsOwnType('T'));
            cmd.Append(", ");
            cmd.Append(cmd.AsOwnType('K'));
            cmd.Append(", ");
            cmd.Append(cmd.AsOwnType('C'));
            cmd.Append(", ");
            cmd.Append(cmd.AsOwnType('F'));
            cmd.Append(" ) ");
              
            // See the TORDENIA_OSWA join above. Only lines for which the join found no row remain.
            cmd.AppendFormat("\r\n AND {0} IS NULL", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWA", WHSLRows.F_Code));

            if (!string.IsNullOrEmpty(zoneCode))
            { 
                cmd.Append(" \r\n ");
                // For example, with zone Z holding location Z-01: a line at Z-01 stays, a line
                // with no location stays, and a line at Y-05 has a NULL location Code and is
                // dropped.
                cmd.Append("AND (");
                cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLLI, BOPLLIRows.F_StorLocCode));
                cmd.Append(" IS NULL OR ");
                cmd.Append(cmd.AsIdentifier(locTable, SBOItemLocRows.F_Code));
                cmd.Append(" IS NOT NULL ");
                cmd.Append(") ");

                cmd.Append(" \r\n ");
                cmd.Append("AND ");
                cmd.Append("(");
                // Keeps a line when no WALO row matched or when the matching row carries lockedBy.
                // For example, with lockedBy 7, UserSign NULL or 7 passes and 9 does not.
                cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_WALO, WALORows.UserSign));
                cmd.Append(" IS NULL OR ");
                cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_WALO, WALORows.UserSign));
                cmd.Append(" = ");
                // An integer is written with the invariant culture, so no group separators can get
                // into the literal.
                cmd.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lockedBy, CultureInfo.InvariantCulture));
                cmd.Append(") ");
            }

            // A null or empty list adds no filter. Otherwise an item passes if its U_TORDENIA_PITY
            // is NULL or '', or is in the list. For example, with ["A","B"], types A, B and blank
            // pass and C does not.
            if (listOfItemPickTypes1 != null && listOfItemPickTypes1.Count > 0)
            {
                cmd.AppendFormat("\r\n AND ({0}({1}, '') = '' OR {1} IN ( {2} ))", cmd.IFNULL, SqlCommandHelper.EscapeTableColumnName(UserTables.TORDENIA_OITM_MANAGED_BY_TORDENIA, SBOItemRows.F_U_TORDENIA_PITY),
                    SqlCommandHelper.FormatAndEscapeColumnValue(listOfItemPickTypes1, CultureInfo.InvariantCulture));
            }
            // Same rule as above, applied to U_TORDENIA_PTY2 with the second list. Both filters
            // are ANDed, so an item has to pass both.
            if (listOfItemPickTypes2 != null && listOfItemPickTypes2.Count > 0)
            {
                cmd.AppendFormat("\r\n AND ({0}({1}, '') = '' OR {1} IN ( {2} ))", cmd.IFNULL, SqlCommandHelper.EscapeTableColumnName(UserTables.TORDENIA_OITM_MANAGED_BY_TORDENIA, SBOItemRows.F_U_TORDENIA_PTY2),
                    SqlCommandHelper.FormatAndEscapeColumnValue(listOfItemPickTypes2, CultureInfo.InvariantCulture));
            }

            cmd.Append(" \r\n ");
            // Rows are sorted first on U_TORDENIA_LOCA, which is returned as IsLogisticCarrier,
            // then on the line's Sequence. BaseType, BaseEntry and BaseLine give a fixed order
            // when those values are equal.
            cmd.Append("ORDER BY ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_OITM_MANAGED_BY_TORDENIA, SBOItemRows.F_U_TORDENIA_LOCA));
            cmd.Append(", ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLLI, BOPLLIRows.F_Sequence));
            cmd.Append(", ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLLI, BOPLLIRows.F_BaseType));
            cmd.Append(", ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLLI, BOPLLIRows.F_BaseEntry));
            cmd.Append(", ");
            cmd.Append(cmd.AsIdentifier(UserTables.TORDENIA_PLLI, BOPLLIRows.F_BaseLine));

            return cmd.ToString();
        }

        /// <summary>
        /// Get route templates header for cardcode and shipto and optionally for weekday. Will not return any template with code in currentTemplateCode
        /// </summary>
        internal static string GetQueryGetRouteTemplatesForCardCodeShipToCodeAndWeekday(string cardCode, string shipToCode, int? weekday, string currentTemplateCode, CultureInfo dbCultureInfo)
        {
            // Lines and headers are inner joined without DISTINCT, so a header comes back once for
            // each of its lines that matches the card code and ship-to code.
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, SBORouteTemplatesHeaderRows.T_TORDENIA_RTTH, SBORouteTemplatesHeaderRows.F_Code, SBORouteTemplatesHeaderRows.F_Code);
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, SBORouteTemplatesHeaderRows.T_TORDENIA_RTTH, SBORouteTemplatesHeaderRows.F_Name, SBORouteTemplatesHeaderRows.F_Name);
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName(SBORouteTemplatesLinesRows.T_TORDENIA_RTTL));
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName(SBORouteTemplatesHeaderRows.T_TORDENIA_RTTH));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, SBORouteTemplatesLinesRows.T_TORDENIA_RTTL, SBORouteTemplatesLinesRows.F_ParentCode);
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, SBORouteTemplatesHeaderRows.T_TORDENIA_RTTH, SBORouteTemplatesHeaderRows.F_Code);
            sb.Append(" WHERE (");
            SqlCommandHelper.AddTableColumnName(sb, SBORouteTemplatesLinesRows.T_TORDENIA_RTTL, SBORouteTemplatesLinesRows.F_CardCode);
            sb.Append(" = ");
            // cardCode and shipToCode are always compared, whatever their value.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbCultureInfo));
            sb.Append(") AND (");
            SqlCommandHelper.AddTableColumnName(sb, SBORouteTemplatesLinesRows.T_TORDENIA_RTTL, SBORouteTemplatesLinesRows.F_ShipToCode);
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(shipToCode, dbCultureInfo));
            sb.Append(")");
            // A null weekday adds no condition, so templates for every weekday are returned.
            if (weekday != null)
            {
                sb.Append(" AND (");
                SqlCommandHelper.AddTableColumnName(sb, SBORouteTemplatesHeaderRows.T_TORDENIA_RTTH, SBORouteTemplatesHeaderRows.F_WeekDay);
                sb.Append(" = ");
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(weekday.Value, dbCultureInfo));
                sb.Append(" ) ");
            }

            // A null or empty currentTemplateCode leaves no template out.
            if (!string.IsNullOrEmpty(currentTemplateCode))
            {
                sb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sb, SBORouteTemplatesHeaderRows.T_TORDENIA_RTTH, SBORouteTemplatesHeaderRows.F_Code);
                sb.Append(" <> ");
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(currentTemplateCode, dbCultureInfo));
            }

            return sb.ToString();
        }
        
        /// <summary>
        /// Returns each item below itemCode in its BoM tree at any depth, with its parent, parent
        /// tree type, accumulated quantity, price, currency and VAT groups. Only items whose
        /// U_TORDENIA_RETR is 'Y' are kept. On HANA the recursion runs in a procedure whose CALL is
        /// returned through preQueryForHana and has to run before the returned query.
        /// </summary>
        internal static string GetQueryGetReturnableItemsOfItemsRecursive(string itemCode, CultureInfo dbCultureInfo, DbTool dbTool, out string preQueryForHana)
        {
	        var isHana = dbTool.DbServerType == DbServerType.HANA;
	        preQueryForHana = null;
			DbQueryBuilder cmd = dbTool.GetQueryBuilder(false);
            if (isHana)
            {
            	// The three pieces are appended in order and give CALL, the procedure name, and
            	// the item code as a quoted argument in parentheses.
            	cmd.Append("CALL ", cmd.AsIdentifier(SBOSQLProceduresNames.TORDENIA_SP_GetRecursiveBoMInTmp), "(" + SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo) + ")");
	            preQueryForHana = cmd.ToString();
	            
	            // A fresh builder is used so that the returned SELECT does not contain the CALL.
	            cmd = dbTool.GetQueryBuilder(false);
            }
            else
            {
            	// The anchor row is the item itself at Level 0, and it needs a row in OITT. Each
            	// recursive step multiplies the parent's quantity by the ITT1 quantity. For
            	// example, with 1 of the root, 2 per root and 3 per child, the grandchild has 6 at
            	// Level 2. Only children found in TORDENIA_OITM_MANAGED_BY_TORDENIA are expanded
            	// further, and an item with no OITT row gives an empty result.
            	cmd.AppendFormat(@"
                    WITH {0} (Father, Code, Quantity, Level) AS
                    (
	                    SELECT CAST(NULL as nvarchar(50)), ItemCode, OITT.Qauntity, 0
	                    FROM TORDENIA_OITM_MANAGED_BY_TORDENIA
	                    INNER JOIN OITT ON OITT.Code = TORDENIA_OITM_MANAGED_BY_TORDENIA.ItemCode
	                    WHERE ItemCode = {1}
	                    UNION ALL
	                    SELECT CAST(ITT1.Father as nvarchar(50)), ITT1.Code, CAST(RecursiveChildren.Quantity * ITT1.Quantity AS numeric(19,6)), RecursiveChildren.Level + 1
	                    FROM RecursiveChildren
	                    INNER JOIN ITT1 ON ITT1.Father = RecursiveChildren.Code
	                    INNER JOIN TORDENIA_OITM_MANAGED_BY_TORDENIA on TORDENIA_OITM_MANAGED_BY_TORDENIA.ItemCode = ITT1.Code
                    )", SqlCommandHelper.EscapeTableName("RecursiveChildren"), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));
            }
			
			// On HANA the temporary table is aliased RecursiveChildren, so every column reference
			// below can use that qualifier on both server paths.
			var recursiveChildrenTable = isHana ? cmd.AsIdentifierWithAlias(DataConsts.TMP_RecursiveBoM , "RecursiveChildren") : cmd.AsIdentifier("RecursiveChildren");

            // Price, Currency, U_TORDENIA_RETR and the two VAT group columns are written without a
            // table qualifier.
            cmd.AppendFormat(@"
SELECT {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}", SqlCommandHelper.EscapeTableColumnNameWithAlias("RecursiveChildren", "Father", "Father"), SqlCommandHelper.EscapeTableColumnName("OITT", SBOBomRows.F_TreeType),
						 SqlCommandHelper.EscapeTableColumnNameWithAlias("RecursiveChildren", "Quantity", "Quantity"), SqlCommandHelper.EscapeTableColumnNameWithAlias("RecursiveChildren", "Code", "Code"), SqlCommandHelper.EscapeColumnName(BaseEntityRows.F_Price),
						SqlCommandHelper.EscapeColumnName(BaseEntityRows.F_Currency), SqlCommandHelper.EscapeColumnName(DbConsts.COLUMN_NAME_U_TORDENIA_RETR), SqlCommandHelper.EscapeColumnName(BaseEntityRows.F_VatGroupPu),
						 SqlCommandHelper.EscapeColumnName(BaseEntityRows.F_VatGourpSa));

            cmd.AppendFormat(@"
FROM {0}", recursiveChildrenTable);

            cmd.AppendFormat(@"
INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            cmd.Append(cmd.WITH_NOLOCK);
			// This inner join supplies the U_TORDENIA_RETR flag tested at the end, for each child
			// code.
			cmd.AppendFormat(@" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("RecursiveChildren", "Code"));

            cmd.AppendFormat(@"
LEFT OUTER JOIN {0}", SqlCommandHelper.EscapeTableName("ITT1"));
			// ITT1 is joined on both Code and Father, so it matches the one BoM line under the
			// row's own parent, not any line that uses the same component.
			cmd.AppendFormat(@" ON {0} = {1} AND {2} = {3}", SqlCommandHelper.EscapeTableColumnName("ITT1", "Code"), SqlCommandHelper.EscapeTableColumnName("RecursiveChildren", "Code"),
								SqlCommandHelper.EscapeTableColumnName("ITT1", "Father"), SqlCommandHelper.EscapeTableColumnName("RecursiveChildren", "Father"));

            cmd.AppendFormat(@"
LEFT OUTER JOIN {0}", SqlCommandHelper.EscapeTableName("OITT"));
			// OITT is joined on the parent, so TreeType describes the parent's BoM, not the
			// child's.
			cmd.AppendFormat(@" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITT", "Code"), SqlCommandHelper.EscapeTableColumnName("RecursiveChildren", "Father"));

            // Level > 0 removes the starting item, so only its components at some depth are
            // returned.
            cmd.AppendFormat(@"
WHERE {0} > 0", SqlCommandHelper.EscapeTableColumnName("RecursiveChildren", "Level"));
            cmd.AppendFormat(@"
AND {0} = 'Y'", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", DbConsts.COLUMN_NAME_U_TORDENIA_RETR));

            return cmd.ToString();
        }

        /// <summary>
        /// Builds the recursive common table expression "Locations" (ParentCode, Code, Name, Level)
        /// holding every location below parentCode, at any depth. With includeParent the location
        /// parentCode itself is the Level 0 row; otherwise its direct children are.
        /// </summary>
        internal static string GetRecursiveLocations(string parentCode, bool includeParent, CultureInfo dbCultureInfo)
        {
            // The first format argument picks the anchor column. For example, with A over A1 over
            // A11: includeParent true gives A at Level 0, A1 at 1 and A11 at 2; false gives A1 at
            // 0 and A11 at 1. The text stops after the closing parenthesis, so the caller must
            // append the SELECT that uses Locations.
            return string.Format(@"WITH Locations ( [ParentCode], [Code], [Name], [Level] ) AS (
                SELECT [ParentCode], [Code], [Name], 0 AS [Level]
                FROM TORDENIA_OSEL
                WHERE {0} = {1}
                UNION ALL
                SELECT child.[ParentCode], child.[Code], child.[Name], [Level] + 1
                FROM Locations parent
                INNER JOIN TORDENIA_OSEL child ON child.[ParentCode] = parent.[Code]
                )
", includeParent ? "[Code]" : "[ParentCode]", SqlCommandHelper.FormatAndEscapeColumnValue(parentCode, dbCultureInfo));
        }
    }

    // Names of the tables and columns the queries above are built from (the product's schema:
    // BusinessObjects/Definitions/Tables). F_ is a column, C_ the name it is selected as.
    file static class UserTables
    {
        /// <summary>
        /// The T_PMX constants and the unprefixed TORDENIA_ constants below hold the same strings,
        /// so either spelling in a query refers to the same table.
        /// </summary>
        public const string T_PMXPSLL = "TORDENIA_PSLL";
        public const string T_PMXPLLI = "TORDENIA_PLLI";
        public const string T_PMXPLHE = "TORDENIA_PLHE";
        public const string T_PMXITRI = "TORDENIA_ITRI";
        public const string T_PMXLUID = "TORDENIA_LUID";
        public const string T_PMXWALO = "TORDENIA_WALO";
        public const string T_OITM_MANAGED_BY_TORDENIA = "TORDENIA_OITM_MANAGED_BY_TORDENIA";
        public const string TORDENIA_PLLI = "TORDENIA_PLLI";
        public const string TORDENIA_PLHE = "TORDENIA_PLHE";
        public const string TORDENIA_ITRI = "TORDENIA_ITRI";
        public const string TORDENIA_LUID = "TORDENIA_LUID";
        public const string TORDENIA_LMLU = "TORDENIA_LMLU";
        public const string TORDENIA_WALO = "TORDENIA_WALO";
        public const string TORDENIA_OITM_MANAGED_BY_TORDENIA = "TORDENIA_OITM_MANAGED_BY_TORDENIA";
        /// <summary>
        /// This is the only name here with a leading "@", and it goes through the same escaping
        /// helpers as the others.
        /// </summary>
        public const string U_PLTY = "@TORDENIA_PLTY";
    }
    /// <summary>
    /// Columns of TORDENIA_PSLL. Each C_ value equals its F_ value, so the aliases used in
    /// GetQueryGetAllStepListLines do not rename these columns.
    /// </summary>
    file static class SBOPSLLRows
    {
        public const string PK_InternalKey = "InternalKey";
        public const string F_ParentKey = "ParentKey";
        public const string F_ChildItemCode = "ChildItemCode";
        public const string F_Sequence = "Sequence";
        public const string F_IsDisassembly = "IsDisassembly";
        public const string C_InternalKey = "InternalKey";
        public const string C_Sequence = "Sequence";
        public const string C_IsDisassembly = "IsDisassembly";
    }
    file static class BOPLLIRows
    {
        /// <summary>
        /// LineNum is returned under the alias PickListLineID, not under its own name.
        /// </summary>
        public const string PK_LineNum = "LineNum";
        public const string F_DocEntry = "DocEntry";
        public const string F_BaseType = "BaseType";
        public const string F_BaseEntry = "BaseEntry";
        public const string F_BaseLine = "BaseLine";
        public const string F_ItemCode = "ItemCode";
        public const string F_Dscription = "Dscription";
        public const string F_StorLocCode = "StorLocCode";
        public const string F_Quantity = "Quantity";
        public const string F_QtyPicked = "QtyPicked";
        public const string F_QuantityUom2 = "QuantityUom2";
        public const string F_QtyPickedUom2 = "QtyPickedUom2";
        public const string F_ItemTransactionalInfoKey = "ItemTransactionalInfoKey";
        public const string F_LogUnitIdentKey = "LogUnitIdentKey";
        public const string F_QualityStatusCode = "QualityStatusCode";
        public const string F_Uom = "Uom";
        public const string F_Uom2 = "Uom2";
        public const string F_QuantityPerUom = "QuantityPerUom";
        public const string F_Sequence = "Sequence";
        /// <summary>
        /// Compared against the five excluded status codes in the next-item query.
        /// </summary>
        public const string F_PickListLineStatus = "PickListLineStatus";
        public const string C_ItemCode = "ItemCode";
        public const string C_StorLocCode = "StorLocCode";
        public const string C_Quantity = "Quantity";
        public const string C_QuantityUom2 = "QuantityUom2";
        public const string C_ItemTransactionalInfoKey = "ItemTransactionalInfoKey";
        public const string C_LogisticUnitIdentKey = "LogisticUnitIdentKey";
        public const string C_QualityStatusCode = "QualityStatusCode";
        public const string C_Uom = "Uom";
        public const string C_Uom2 = "Uom2";
        public const string C_QuantityPerUom = "QuantityPerUom";
        public const string C_PickListLineID = "PickListLineID";
        public const string C_Sequence = "Sequence";
    }
    file static class BOPLHERows
    {
        public const string F_DocEntry = "DocEntry";
        public const string F_CardCode = "CardCode";
        public const string F_DueDate = "DueDate";
        public const string F_ShipToAddress = "ShipToAddress";
        public const string F_MoveToWarehouse = "MoveToWarehouse";
        public const string F_DestStorLocCode = "DestStorLocCode";
        public const string F_RouteKey = "RouteKey";
        public const string F_PickListType = "PickListType";
        public const string F_WaveKey = "WaveKey";
        public const string C_DocEntry = "DocEntry";
        /// <summary>
        /// CardCode is returned as CustomerCode.
        /// </summary>
        public const string C_CustomerCode = "CustomerCode";
        public const string C_PickListDueDate = "PickListDueDate";
        public const string C_ShipToAddress = "ShipToAddress";
        public const string C_MoveToWarehouse = "MoveToWarehouse";
        public const string C_DestinationStorLocCode = "DestinationStorLocCode";
    }
    file static class ITRIRows
    {
        public const string F_InternalKey = "InternalKey";
        public const string F_BatchNumber = "BatchNumber";
        public const string F_BestBeforeDate = "BestBeforeDate";
        public const string C_BatchNumber = "BatchNumber";
        public const string C_BestBeforeDate = "BestBeforeDate";
    }
    file static class LUIDRows
    {
        public const string PK_InternalKey = "InternalKey";
        /// <summary>
        /// Both constants name the same column; the PK form is used with the MasterLUIDTable alias
        /// and the F form with the plain join.
        /// </summary>
        public const string F_InternalKey = "InternalKey";
        public const string F_SSCC = "SSCC";
    }
    file static class LMLURows
    {
        public const string F_MasterLUID = "MasterLUID";
    }
    /// <summary>
    /// These names have no F_ prefix. LUID, Itri and LocationCode are written as literals in the
    /// WALO join instead of being listed here.
    /// </summary>
    file static class WALORows
    {
        public const string WaveKey = "WaveKey";
        public const string ItemCode = "ItemCode";
        public const string QualityStatusCode = "QualityStatusCode";
        public const string UserSign = "UserSign";
    }
    file static class WHSLRows
    {
        public const string F_Code = "Code";
    }
    file static class SBOItemLocRows
    {
        public const string F_Code = "Code";
    }
    file static class PickListTypesRows
    {
        public const string C_Code = "Code";
    }
    file static class SBOItemRows
    {
        public const string F_ItemCode = "ItemCode";
        public const string F_InvntryUom = "InvntryUom";
        /// <summary>
        /// Selected as IsLogisticCarrier and used as the first ORDER BY key in the next-item query.
        /// </summary>
        public const string F_U_TORDENIA_LOCA = "U_TORDENIA_LOCA";
        /// <summary>
        /// This column and the one below are the pick-type columns filtered by listOfItemPickTypes1
        /// and listOfItemPickTypes2.
        /// </summary>
        public const string F_U_TORDENIA_PITY = "U_TORDENIA_PITY";
        public const string F_U_TORDENIA_PTY2 = "U_TORDENIA_PTY2";
        public const string C_InventoryUom = "InventoryUom";
    }
    file static class SBOBomRows
    {
        public const string F_TreeType = "TreeType";
    }
    file static class BaseEntityRows
    {
        public const string F_Price = "Price";
        public const string F_Currency = "Currency";
        public const string F_VatGroupPu = "VatGroupPu";
        public const string F_VatGourpSa = "VatGourpSa";
    }
    file static class SBORouteTemplatesHeaderRows
    {
        public const string T_TORDENIA_RTTH = "TORDENIA_RTTH";
        public const string F_Code = "Code";
        public const string F_Name = "Name";
        public const string F_WeekDay = "WeekDay";
    }
    file static class SBORouteTemplatesLinesRows
    {
        public const string T_TORDENIA_RTTL = "TORDENIA_RTTL";
        public const string F_ParentCode = "ParentCode";
        public const string F_CardCode = "CardCode";
        public const string F_ShipToCode = "ShipToCode";
    }
    file static class ViewPickListLinesRows
    {
        public const string C_IsLogisticCarrier = "IsLogisticCarrier";
        public const string C_PickListType = "PickListType";
        public const string C_PickListTypeDescription = "PickListTypeDescription";
    }
    file static class StringConsts
    {
        public const string F_Name = "Name";
        public const string F_LUID = "LUID";
        public const string C_RouteKey = "RouteKey";
        public const string C_MasterLUID = "MasterLUID";
    }
    file static class DataConsts
    {
        public const string SSCC = "SSCC";
        public const string MasterSSCC = "MasterSSCC";
        public const string ItemBarcode = "ItemBarcode";
        /// <summary>
        /// This is only an alias for the second TORDENIA_LUID join, not a table of its own.
        /// </summary>
        public const string MasterLUIDTable = "MasterLUIDTable";
        /// <summary>
        /// Has the same value as UserTables.TORDENIA_LMLU, so the ON clause after
        /// GetLinkedMasterLUIDSubSelect refers to the same name.
        /// </summary>
        public const string TORDENIA_LMLU = "TORDENIA_LMLU";
        /// <summary>
        /// The name is taken from the HANA procedure definition, so the table read by the main
        /// query has the same name as the one that procedure's constant gives.
        /// </summary>
        public const string TMP_RecursiveBoM = GetRecursiveBoMInTmpHanaProcedure.TMP_TABLE;
    }
    file static class DbConsts
    {
        public const string COLUMN_NAME_U_TORDENIA_RETR = "U_TORDENIA_RETR";
    }
    file static class SBOSQLProceduresNames
    {
        /// <summary>
        /// Both procedure names come from their definition classes, so each CALL built above uses
        /// the name those classes declare.
        /// </summary>
        public const string TORDENIA_SP_GetLocationsForParentInTmp = GetLocationsForParentInTmpHanaProcedure.NAME;
        public const string TORDENIA_SP_GetRecursiveBoMInTmp = GetRecursiveBoMInTmpHanaProcedure.NAME;
    }
}
