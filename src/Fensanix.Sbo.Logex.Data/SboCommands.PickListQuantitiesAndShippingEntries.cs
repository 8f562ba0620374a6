/*
 * Builds SQL text, and in one case a query builder, for pick lists, shipping, lined-up production
 * locations, company settings, purchase delivery notes, containers, item-label printing and
 * production orders. Every method is static and keeps no state. Each one appends escaped table and
 * column names and formatted literal values through SqlCommandHelper, onto either a plain
 * StringBuilder or a DbTool query builder, and hands the result to the caller. Methods that take a
 * DbTool adapt the SQL to the server type, for example date addition or string concatenation on
 * HANA versus other servers. Only GetIsProdOrderDisassembly returns the builder itself, with its
 * key bound as a parameter instead of written into the text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        #region Simple SQL commands

        /// <summary>S_A3HPE0147 Kiszállítás.kiszállítási lista beolvasása.all_picklist_quantities_by_item_due_date_and_storloc D1</summary>
        public static string GetAllPickListQuantitiesByItemNoLocation(int dueDateRange, CultureInfo cultureInfo, DbTool dbTool, string tordeniaWarehouse)
        {
            // The server type matters only for the due-date test further down, which uses ADD_DAYS
            // on HANA and plain addition elsewhere.
            bool isHanaDb = dbTool.DbServerType == DbServerType.HANA;

            // using new query builder
            var query = dbTool.GetQueryBuilder(false);

            // SELECT 
            query.Append("SELECT ");
            // ItemCode is the only grouping key, so the result has one row per item, summed across
            // every qualifying pick list and destination location.
            query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "ItemCode"));
            // Each line's quantity is multiplied by the item's NumInSale before summing. For
            // example, two lines of 2 and 3 for an item with NumInSale 6 give (2 + 3) * 6 = 30 in
            // the Quantity column.
            query.AppendFormat(", SUM({0}  * {1}) AS {2}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "Quantity"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "NumInSale"), SqlCommandHelper.EscapeColumnName("Quantity"));
            
            // FROM
            query.Append(" \r\n  FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            
            // INNER JOIN
            query.Append(" \r\n  INNER JOIN ");
            // The pick-list header is joined to its lines on DocEntry, so header status and due
            // date can filter the lines.
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            query.Append(" ON ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
            
            query.Append(" \r\n  INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            query.Append(" ON ( ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DestStorLocCode"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"));
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));
            query.Append(" = ");
            // The warehouse filter sits in the join condition, not the WHERE clause. Because the
            // join is INNER, only pick lists whose destination location belongs to tordeniaWarehouse
            // are summed either way.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouse, System.Globalization.CultureInfo.InvariantCulture));
            query.Append(" ) ");

            // The item table is joined with INNER JOIN, so lines for items that have no row in
            // TORDENIA_OITM_MANAGED_BY_TORDENIA drop out of the sum entirely.
            query.Append(" \r\n  INNER JOIN");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            query.Append(" ON ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "ItemCode"));

            // There is only an upper bound on the due date. With dueDateRange 3, headers due at
            // most three days after the current date-time qualify, and so do all overdue ones. A
            // negative range moves the limit into the past.
            query.AppendFormat(isHanaDb ? " \r\n WHERE {0} <= ADD_DAYS({1}, {2})" : " \r\n WHERE {0} <= ({1} + {2})",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DueDate"), query.DateTimeCurrent(), SqlCommandHelper.FormatAndEscapeColumnValue(dueDateRange, cultureInfo));

            // All three status tests must hold together: the pick line status must be 'N', the
            // line status 'O' and the header DocStatus 'O'.
            query.AppendFormat(" \r\n AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "PickListLineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue('N', cultureInfo));
            query.AppendFormat(" \r\n AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
            query.AppendFormat(" \r\n AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));

            // GROUP BY 
            query.Append(" \r\n  GROUP BY ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "ItemCode"));


            // The text is returned for the caller to run; nothing is executed here.
            return query.ToString();
        }

        /// <summary>S_A3HPE0153 Kiszállítás.kiszállítási lista generálása.select_pick_id_list_by_fields_for_shipping G1</summary>
        public static string GetPickListEntriesForShipping(
            int priority,
            DateTime dueDate,
            string cardCode,
            string shipToAddress,
            string destinationLocationCode,
            int? waveKey,
            bool allowLoadingLogUnitsOnNotFullPackedPicklists,
            string shipToCode,
            string moveToWarehouse,
            DbTool dbTool)
        {
            // The query selects only distinct header DocEntry values, so callers get a plain list
            // of pick-list keys.
            var query = dbTool.GetQueryBuilder(false);
            query.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DocEntry");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            query.Append(query.WITH_NOLOCK);
            if (allowLoadingLogUnitsOnNotFullPackedPicklists)
            {
                // When loading log units on not fully packed pick lists is allowed, the lines,
                // their move links and the destination log units are joined in as one nested
                // block. Only open lines with pick line status 'K' take part, so
                // TORDENIA_LUID.ReadyForShipping can be tested in the WHERE clause below.
                query.AppendFormat("\r\n LEFT JOIN (  {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
                query.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
                query.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "PickListDocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
                query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "PickListLineNum"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineNum"));
                query.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
                query.Append(query.WITH_NOLOCK);
                query.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "MoveDocEntry"));
                query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "LineNum"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_LPLM", "MoveLineNum"));
                query.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
                query.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_MVLI", "DestLogUnitIdentKey"));
                // The whole nested block is attached to the header with a LEFT JOIN. Pick lists
                // without matching lines still come through, with nulls in the joined columns, and
                // can still pass the 'K'/'E' branch of the WHERE clause.
                query.AppendFormat("\r\n ) ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));
                // These two line tests sit in the ON clause, not in WHERE. They limit which lines
                // join in rather than removing pick lists from the result.
                query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue('O', CultureInfo.InvariantCulture));
                query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "PickListLineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue('K', CultureInfo.InvariantCulture));
            }


            query.Append(" WHERE ( ");

            // PickListStatus is left unqualified. It names the TORDENIA_PLHE column only as long as
            // none of the optionally joined tables has a column with the same name.
            query.Append(SqlCommandHelper.EscapeColumnName("PickListStatus"));
            query.Append(" IN( ");
            // Headers with PickListStatus 'K' or 'E' qualify whether or not the nested join was
            // added.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue('K', CultureInfo.InvariantCulture)); // K
            query.Append(" , ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue('E', CultureInfo.InvariantCulture)); // E
            query.Append(" ) ");

            if (allowLoadingLogUnitsOnNotFullPackedPicklists)
            {
                // Pick lists with status 'I' or 'T' also qualify, but only through a log unit
                // marked ready for shipping. Because of the join, such a pick list can match once
                // per line; DISTINCT returns it only once.
                query.AppendFormat(" OR ( {0} IN ( {1}, {2} )", // OR ( A.pickStatus IN ('I', 'T' )
                                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "PickListStatus"),
                                   SqlCommandHelper.FormatAndEscapeColumnValue('I', CultureInfo.InvariantCulture),
                                   SqlCommandHelper.FormatAndEscapeColumnValue('T', CultureInfo.InvariantCulture));
                // For an 'I' or 'T' header that has no joined line, ReadyForShipping is null, the
                // equality is not true, and that branch does not match.
                query.AppendFormat(" AND {0}  = {1} )",
                                   SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", "ReadyForShipping"),
                                   SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            }
            // This closes the parenthesis opened after WHERE, so the OR branch stays grouped with
            // the status test and every AND filter below applies to both branches.
            query.Append(" )");

            query.Append(" AND ");
            // Only rows whose RouteKey is null are returned.
            query.Append(SqlCommandHelper.EscapeColumnName("RouteKey"));
            query.Append(" IS NULL ");

            // When a wave key is given, the wave alone selects the pick lists, and destination,
            // priority, due date, card code, ship-to code, ship-to address and moveToWarehouse are
            // not used at all. Without a wave key, all of them must match exactly.
            if (!waveKey.HasValue)
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DestStorLocCode"));
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(destinationLocationCode, CultureInfo.InvariantCulture));

                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("Priority"));
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(priority, CultureInfo.InvariantCulture));

                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("DueDate"));
                query.Append(" = ");
                // The due date is compared for exact equality with the formatted DateTime,
                // including any time part it carries.
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(dueDate, CultureInfo.InvariantCulture));

                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("CardCode"));
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, CultureInfo.InvariantCulture));

                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("ShipToCode"));
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(shipToCode, CultureInfo.InvariantCulture));

                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("ShipToAddress"));
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(shipToAddress, CultureInfo.InvariantCulture));

                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("MoveToWarehouse"));

                // A null or empty moveToWarehouse becomes IS NULL rather than a comparison, so
                // both request pick lists with no MoveToWarehouse set. An empty-string column
                // value would not match.
                if (string.IsNullOrEmpty(moveToWarehouse))
                {
                    query.Append(" IS NULL ");
                }
                else
                {
                    query.Append(" = ");
                    query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveToWarehouse, CultureInfo.InvariantCulture));
                }
            }
            else
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("WaveKey"));
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey.Value, CultureInfo.InvariantCulture));
            }

            // The result is sorted by DocEntry, so repeated calls list pick lists in ascending key
            // order.
            query.Append(" ORDER BY ");
            query.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            return query.ToString();
        }

        /// <summary>
        /// Lists the lined-up location codes of a production line together with the production
        /// order line and entry they belong to. A null prodOrderDocEntry returns the entries of
        /// every production order on that line. The rows are sorted by ProductionOrderLineNum only,
        /// so lines of different orders may interleave.
        /// </summary>
        public static string GetLinedUpLocations(string productionLineCode, int? prodOrderDocEntry)
        {
            // A plain StringBuilder is used here, so the SQL does not depend on the server type.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LIUP", "LinedUpLocationCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LIUP", "ProductionOrderLineNum");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LIUP", "ProductionOrderDocEntry");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"));
            query.Append(" WHERE ");
            query.Append(SqlCommandHelper.EscapeColumnName("ProductionLineCode"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionLineCode, CultureInfo.InvariantCulture));

            if (prodOrderDocEntry.HasValue)
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("ProductionOrderDocEntry"));
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry.Value, CultureInfo.InvariantCulture));
            }

            query.Append(" ORDER BY ");
            query.Append(SqlCommandHelper.EscapeColumnName("ProductionOrderLineNum"));

            return query.ToString();
        }
        #endregion Simple SQL commands 

        #region Procedures

        /// <summary>
        /// TORDENIA_OSCO is read without a filter; the caller gets one row per row in that table.
        /// </summary>
        internal static string GetUseInventoryReturnableItems()
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSCO", "UseInventoryReturnableItems");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSCO"));
            return query.ToString();
        }

        /// <summary>
        /// Like the method above, this reads one column of TORDENIA_OSCO without a filter, here
        /// SetVatGroupReturnableItems, and returns one row per row of that table.
        /// </summary>
        internal static string GetSetVatGroupReturnableItems()
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSCO", "SetVatGroupReturnableItems");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSCO"));
            return query.ToString();
        }

        /// <summary>
        /// Looks up the DocNum of OPDN rows whose DocEntry equals docEntry. The key is formatted
        /// with the culture the caller passes in, not with the invariant culture.
        /// </summary>
        internal static string GetQueryGetPurchaseDeliveryNote(int docEntry, CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");

            SqlCommandHelper.AddTableColumnNameWithAs(query, "OPDN", "DocNum", "DocNum");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("OPDN"));

            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "OPDN", "DocEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Produces a query template, not runnable SQL. The $[$TORDENIA_E_...] tokens are form-field
        /// placeholders that are substituted before execution.
        /// </summary>
        internal static string GetContainerFromDocEntry(DbTool dbTool)
        {
            // The text that appends a trailing '%' to each pattern is chosen by server type: HANA
            // concatenates strings with ||, other servers use +.
            string percentSignInSql = (dbTool.DbServerType == DbServerType.HANA ? " || '%' " : " + '%' ");

            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_COHE", "DocEntry", "DocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_COHE", "ContainerCode", "ContainerCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_COHE", "ContainerDescription", "ContainerDescription");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_COHE"));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_COHE", "ContainerCode");
            // Any '*' typed in the field becomes the SQL wildcard '%', and a '%' is always
            // appended. For example, AB*1 becomes AB%1% and matches codes that begin with AB and
            // contain a 1 further on. An empty field becomes just '%' and matches every non-null
            // code.
            query.Append(" LIKE REPLACE( $[$TORDENIA_E_004.0.0] , '*', '%')" + percentSignInSql);
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_COHE", "ContainerDescription");
            query.Append(" LIKE REPLACE( $[$TORDENIA_E_005.0.0] , '*', '%')" + percentSignInSql);
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_COHE", "ContainerType");
            // The container type is matched exactly, with no wildcard handling.
            query.Append(" = $[$TORDENIA_E_007.0.0] ");

            return query.ToString();
        }

        /// <summary>
        /// Sums pick line quantities of the given wave for items flagged U_TORDENIA_PILP = 'Y'. Rows are
        /// produced only while the wave's ItemLabelsPrinted is still 'N', so after that flag is set
        /// the result is empty.
        /// </summary>
        internal static string GetItemsForPrintingItemLabelsByWave(int waveKey, CultureInfo dbCultureInfo, DbTool dbTool)
        {
            // Quantities are summed as stored, without the NumInSale factor used in
            // GetAllPickListQuantitiesByItemNoLocation.
            var query = dbTool.GetQueryBuilder(false);

            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_PLLI", "ItemCode", "ItemCode");
            query.AppendFormat(", SUM({0}) AS {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "Quantity"), SqlCommandHelper.EscapeColumnName("Quantity"));
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_PLHE", "DestStorLocCode", "DestStorLocCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITRI", "BatchNumber", "BatchNumber");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITRI", "InternalBatchNumber", "InternalBatchNumber");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_WAVE"));
            query.Append(query.WITH_NOLOCK);
            // The joins go from the wave to its pick-list headers through WaveKey, then to their
            // lines through DocEntry, then to the item settings through ItemCode. Each is an INNER
            // JOIN, so a wave with no lines or no managed items returns nothing.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "WaveKey");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_WAVE", "InternalKey");
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DocEntry");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "DocEntry");
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "ItemCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            // The transactional info is LEFT JOINed, so lines without an ItemTransactionalInfoKey
            // match are still counted, with null batch and best-before values.
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "ItemTransactionalInfoKey");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "InternalKey");
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PILP");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_WAVE", "ItemLabelsPrinted");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", dbCultureInfo));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_WAVE", "InternalKey");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, dbCultureInfo));
            // There is one output row per item, destination location, batch number, internal batch
            // number and best-before date. For example, two lines of item A to the same location
            // with no transactional info, quantities 5 and 3, give one row with Quantity 8 and
            // null batch columns.
            query.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLLI", "ItemCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DestStorLocCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "BatchNumber");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "InternalBatchNumber");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "BestBeforeDate");
            return query.ToString();
        }

        #endregion Procedures

        #region SBO commands

        /// <summary>
        /// Returns the builder rather than SQL text, so the caller runs it through the builder's
        /// own execution path. The document key is bound with ParameterWithValue and is not written
        /// into the text as a literal. The query reads the Type column of the OWOR row with that
        /// DocEntry.
        /// </summary>
        public static DbQueryBuilder GetIsProdOrderDisassembly(int docEntry, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            query.Select.EscTableColumnName("OWOR", "Type")
                .From.EscTableName("OWOR").WithNoLock
                .Where.EscTableColumnName("OWOR", "DocEntry").Eq.ParameterWithValue(docEntry);
            return query;
        }

        /// <summary>
        /// Reads the produced item of a production order together with its TORDENIA item settings. The
        /// INNER JOIN means no row is returned if the item has no entry in TORDENIA_OITM_MANAGED_BY_TORDENIA.
        /// </summary>
        public static string GetQueryGetProductionIngredientsForDisassembly(int productionOrderDocEntry, DbTool dbTool)
        {
            var query = dbTool.GetQueryBuilder(false);
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OWOR", "DocEntry", "DocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OWOR", "ItemCode", "ItemCode");
            query.Append(", ");
            // U_TORDENIA_PLCD is selected through the recordset helper together with a null indicator,
            // so the caller can tell a missing value apart from an empty one.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, "OWOR", "U_TORDENIA_PLCD", "U_TORDENIA_PLCD");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD", "U_TORDENIA_UOMD");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem", "InvntItem");
            // Line breaks are added before FROM, JOIN and WHERE, so the generated text is easier
            // to read; they do not affect how the SQL runs.
            query.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("OWOR"));
            query.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));

            query.Append(query.WITH_NOLOCK);
            query.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("OWOR", "ItemCode"));
            query.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "OWOR", "DocEntry");
            // The key is formatted with the invariant culture, so the integer literal does not
            // depend on the caller's culture.
            query.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(productionOrderDocEntry, CultureInfo.InvariantCulture));

            return query.ToString();
        }

        #endregion SBO commands

    }
}
