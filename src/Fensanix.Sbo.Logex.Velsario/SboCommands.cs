/*
 * Builds SQL query text as plain strings for two jobs: looking up document series by object code
 * and item code, and the pick list robot's queries over open sales orders, pick list proposals,
 * pick lists and waves. Each method appends escaped table and column names from SqlCommandHelper
 * to a StringBuilder and returns the finished text without running it. Caller values are inlined
 * as literals formatted by FormatAndEscapeColumnValue. The methods share no state and need no call
 * order. The robot queries split lines with "\r\n", which only affects how the text reads.
 */
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Velsario
{
    /// <summary>
    /// Stateless static class. Every method returns a new query string, so calls can run in any
    /// order and on any thread.
    /// </summary>
    public static class SboCommands
    {
        public static string GetDocumentSeriesSFAndItemTableOnObjectCodeAndItemCode (string docObjectCodeEx, string itemCode)
        {
            // The 255 is only the starting capacity; the builder grows when the query is longer.
            StringBuilder sb = new StringBuilder (255);
            sb.Append ("SELECT ");
            SqlCommandHelper.AddTableColumnName (sb, "@TORDENIA_SF_DOSE", "Code");
            sb.Append (", ");
            SqlCommandHelper.AddTableColumnName (sb, "@TORDENIA_SF_DOSE", "Name");
            sb.Append (", ");
            SqlCommandHelper.AddTableColumnName (sb, "@TORDENIA_SF_DOSE", "U_CardCode");
            sb.Append (", ");
            SqlCommandHelper.AddTableColumnName (sb, "@TORDENIA_SF_DOSE", "U_Series");
            sb.Append (", ");
            SqlCommandHelper.AddTableColumnName (sb, "@TORDENIA_SF_DOSE", "U_ObjectCode");
            sb.Append (", ");
            SqlCommandHelper.AddTableColumnName (sb, "OITM", "ItemCode");
            sb.Append (" FROM ");
            sb.Append (SqlCommandHelper.EscapeColumnName ("@TORDENIA_SF_DOSE"));
            sb.Append (" INNER JOIN ");
            sb.Append (SqlCommandHelper.EscapeColumnName ("OITM"));
            sb.Append (" ON ");
            SqlCommandHelper.AddTableColumnName (sb, "@TORDENIA_SF_DOSE", "U_CardCode");
            sb.Append (" = ");
            SqlCommandHelper.AddTableColumnName (sb, "OITM", "CardCode");
            sb.Append (" WHERE ");
            sb.Append (SqlCommandHelper.EscapeTableColumnName ("@TORDENIA_SF_DOSE", "U_ObjectCode"));
            sb.Append (" = ");
            // Both literals here are formatted with CultureInfo.CurrentCulture, not a culture from
            // the caller as in the other methods.
            sb.Append (SqlCommandHelper.FormatAndEscapeColumnValue (docObjectCodeEx, CultureInfo.CurrentCulture));
            sb.Append (" AND ");
            sb.Append (SqlCommandHelper.EscapeTableColumnName ("OITM", "ItemCode"));
            sb.Append (" = ");
            sb.Append (SqlCommandHelper.FormatAndEscapeColumnValue (itemCode, CultureInfo.CurrentCulture));
            return sb.ToString ();
        }

        /// <summary>
        /// Selects the sales orders flagged for automatic pick list creation. The open-orders
        /// source is joined to its lines (RDR1) and header (ORDR), and only headers with
        /// U_TORDENIA_SF_APWA = 'Y' are kept.
        /// </summary>
        public static string GetAllOpenSalesOrdersThatShouldBeGeneratedByPickListRobot (CultureInfo cultureInfo)
        {
            StringBuilder sb = new StringBuilder ();
            // DISTINCT is needed because the RDR1 join yields one row per order line. With it, an
            // order whose three lines sit in warehouses mapped to codes A, A and B returns two
            // rows, one per code.
            sb.Append ("SELECT DISTINCT ");
            sb.Append (SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "DocEntry"));
            sb.Append (", ");
            sb.Append (SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "ObjType"));
            sb.Append (", ");
            sb.Append (SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OSWH", "Code"));
            sb.Append (", ");
            sb.Append (SqlCommandHelper.EscapeTableColumnName ("ORDR", "U_TORDENIA_SF_APWA"));
            sb.Append (" \r\n FROM ");
            sb.Append (SqlCommandHelper.EscapeTableName ("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS"));
            sb.AppendFormat ("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName ("RDR1"));
            sb.AppendFormat (" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName ("RDR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "DocEntry"));
            // Lines are matched on both DocEntry and ObjType, so an entry number reused by another
            // object type does not join.
            sb.AppendFormat (" AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName ("RDR1", "ObjType"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "ObjType"));
            sb.AppendFormat ("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName ("ORDR"));
            sb.AppendFormat (" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName ("ORDR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "DocEntry"));
            // A left join keeps lines whose SBO warehouse has no TORDENIA_OSWH mapping; for those
            // lines the selected Code is NULL.
            sb.AppendFormat ("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName ("TORDENIA_OSWH"));
            sb.AppendFormat (" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OSWH", "SboWhsCode"), SqlCommandHelper.EscapeTableColumnName ("RDR1", "WhsCode"));
            sb.AppendFormat (" \r\n LEFT JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName ("TORDENIA_DOLL"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_DOLL", "DocEntry"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "DocEntry"));
            sb.AppendFormat (" AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_DOLL", "ObjType"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "ObjType"));
            sb.AppendFormat (" \r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName ("ORDR", "U_TORDENIA_SF_APWA"), SqlCommandHelper.FormatAndEscapeColumnValue ("Y", cultureInfo));
            return sb.ToString ();
        }

        /// <summary>
        /// Lists open pick list proposals that no open pick list references. Each row holds the
        /// proposal's computed value, the highest order-line target entry, its due date and the
        /// warehouse of its destination storage location.
        /// </summary>
        public static string GetAllProposalsNotLinkedToPickListForAutoCreationOfPickList (string tordeniaWarehouseCode, CultureInfo cultureInfo)
        {
            StringBuilder sb = new StringBuilder ();

            sb.Append ("SELECT ");
            sb.Append (SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLPH", "DocEntry"));
            // Each proposal line is valued at the order line's price per inventory unit times the
            // proposed quantity, and the results are summed per proposal. Example: LineTotal 100,
            // Quantity 5, NumPerMsr 2 gives 100 / 10 = 10 per unit; a proposal quantity of 3 adds
            // 30 to DocTotal.
            sb.AppendFormat (", SUM( ({0} / ({1} * {2} )) * {3}  ) AS {4}",
                             SqlCommandHelper.EscapeTableColumnName ("RDR1", "LineTotal"), SqlCommandHelper.EscapeTableColumnName ("RDR1", "Quantity"), SqlCommandHelper.EscapeTableColumnName ("RDR1", "NumPerMsr"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLPL", "Quantity"),
                             SqlCommandHelper.EscapeColumnName ("DocTotal"));
            // TrgetEntry must be aggregated because rows are grouped per proposal. MAX picks the
            // largest target entry among the proposal's order lines.
            sb.AppendFormat (", MAX({0}) AS {1}", SqlCommandHelper.EscapeTableColumnName ("RDR1", "TrgetEntry"), SqlCommandHelper.EscapeColumnName ("TrgetEntry"));
            sb.AppendFormat (", {0} ", SqlCommandHelper.EscapeTableColumnNameWithAlias ("TORDENIA_PLPH", "DueDate", "DueDate"));
            sb.AppendFormat (", {0} ", SqlCommandHelper.EscapeTableColumnNameWithAlias ("TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWhsCode"));
            sb.Append (" \r\n FROM ");
            sb.Append (SqlCommandHelper.EscapeTableName ("TORDENIA_PLPH"));
            sb.AppendFormat (" \r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName ("TORDENIA_PLPL"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLPH", "DocEntry"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLPL", "DocEntry"));
            sb.AppendFormat (" \r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName ("TORDENIA_OSEL"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLPH", "DestStorLocCode"),
                             SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OSEL", "Code"));
            // Proposal lines reach their sales order through BaseEntry and BaseType. The RDR1 join
            // below then picks the exact order line through BaseLine, so each proposal line maps
            // to at most one order line.
            sb.AppendFormat (" \r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName ("ORDR"), SqlCommandHelper.EscapeTableColumnName ("ORDR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLPL", "BaseEntry"));
            sb.AppendFormat (" AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName ("ORDR", "ObjType"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLPL", "BaseType"));
            sb.AppendFormat (" \r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName ("RDR1"), SqlCommandHelper.EscapeTableColumnName ("ORDR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName ("RDR1", "DocEntry"));
            sb.AppendFormat (" AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName ("RDR1", "LineNum"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLPL", "BaseLine"));
            sb.AppendFormat (" \r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLPH", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue ("O", cultureInfo));
            // A null or empty warehouse code adds no warehouse filter, so proposals for every
            // warehouse are returned.
            if (!string.IsNullOrEmpty (tordeniaWarehouseCode))
            {
                sb.AppendFormat (" \r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OSEL", "TordeniaWhsCode"), SqlCommandHelper.FormatAndEscapeColumnValue (tordeniaWarehouseCode, cultureInfo));
            }

            // This exclusion is appended whether or not the warehouse filter was added. Only open
            // pick list headers count, so a proposal whose pick lists are all closed is listed
            // again.
            sb.AppendFormat (" AND {0} NOT IN ( ", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLPH", "DocEntry"));
            sb.Append (" \r\n SELECT DISTINCT ");
            sb.Append (SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLHE", "PickListProposalEntry"));
            sb.Append (" \r\n FROM ");
            sb.Append (SqlCommandHelper.EscapeTableName ("TORDENIA_PLHE"));
            sb.AppendFormat (" \r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLHE", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue ("O", cultureInfo));
            sb.Append (" ) ");
            // Every selected column that is not aggregated appears in the GROUP BY, which the SUM
            // and MAX above require.
            sb.Append (" \r\n GROUP BY ");
            sb.Append (SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLPH", "DocEntry"));
            sb.AppendFormat (", {0} ", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLPH", "DueDate"));
            sb.AppendFormat (", {0} ", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OSEL", "TordeniaWhsCode"));
            // Rows come sorted by warehouse, then proposal entry, so the caller can process each
            // warehouse's proposals as one consecutive block.
            sb.Append (" \r\n ORDER BY ");
            sb.AppendFormat (" {0} ", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OSEL", "TordeniaWhsCode"));
            sb.AppendFormat (", {0} ", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLPH", "DocEntry"));

            return sb.ToString ();
        }

        /// <summary>
        /// Lists open pick list headers whose wave is not locked, with each header's wave key and
        /// the warehouse of its destination storage location.
        /// </summary>
        public static string GetAllPickListToGroup (string tordeniaWarehouseCode, CultureInfo cultureInfo)
        {
            StringBuilder sb = new StringBuilder ();

            sb.Append ("SELECT ");
            sb.Append (SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLHE", "DocEntry"));
            sb.AppendFormat (", {0} ", SqlCommandHelper.EscapeTableColumnNameWithAlias ("TORDENIA_PLHE", "WaveKey", "WaveKey"));
            sb.AppendFormat (", {0} ", SqlCommandHelper.EscapeTableColumnNameWithAlias ("TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWhsCode"));
            sb.Append (" \r\n FROM ");
            sb.Append (SqlCommandHelper.EscapeTableName ("TORDENIA_PLHE"));
            sb.AppendFormat (" \r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName ("TORDENIA_OSEL"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLHE", "DestStorLocCode"),
                             SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OSEL", "Code"));
            // Inner joins drop headers that have no matching storage location or no matching wave.
            sb.AppendFormat (" \r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName ("TORDENIA_WAVE"), SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLHE", "WaveKey"),
                             SqlCommandHelper.EscapeTableColumnName ("TORDENIA_WAVE", "InternalKey"));
            // Only waves with no LockedBy value qualify, so pick lists in a wave held by someone
            // are skipped.
            sb.AppendFormat (" \r\n WHERE {0} IS NULL ", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_WAVE", "LockedBy"));
            sb.AppendFormat (" \r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLHE", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue ("O", cultureInfo));
            // As in the proposal query, a null or empty warehouse code leaves out the warehouse
            // filter.
            if (!string.IsNullOrEmpty (tordeniaWarehouseCode))
            {
                sb.AppendFormat (" \r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OSEL", "TordeniaWhsCode"), SqlCommandHelper.FormatAndEscapeColumnValue (tordeniaWarehouseCode, cultureInfo));
            }

            // Sorting by warehouse, then wave, then entry puts all pick lists of one wave next to
            // each other within their warehouse.
            sb.Append (" \r\n ORDER BY ");
            sb.AppendFormat (" {0} ", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_OSEL", "TordeniaWhsCode"));
            sb.AppendFormat (", {0} ", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLHE", "WaveKey"));
            sb.AppendFormat (", {0} ", SqlCommandHelper.EscapeTableColumnName ("TORDENIA_PLHE", "DocEntry"));

            return sb.ToString ();
        }
        
        /// <summary>
        /// Returns one value: the lowest wave key among open pick lists whose destination storage
        /// location belongs to the given warehouse. With no matching rows, MIN yields NULL.
        /// </summary>
        public static string GetWaveKeyOnWarehouseOnReadyPicklist(string warehouseCode, CultureInfo cultureInfo)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SELECT MIN ({0})", SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"));
            sb.Append(" \r\n FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            sb.AppendFormat(" \r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DestStorLocCode"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"));
            sb.AppendFormat(" \r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName("TORDENIA_WAVE"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_WAVE", "InternalKey"));
            sb.AppendFormat(" \r\n WHERE {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DestStorLocCode"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"));
            // This warehouse filter is applied even when warehouseCode is empty, unlike the two
            // listing queries above, so an empty code only matches rows whose TordeniaWhsCode
            // equals that empty literal.
            sb.AppendFormat(" \r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"),
                            SqlCommandHelper.FormatAndEscapeColumnValue(warehouseCode, cultureInfo));
            // The open status is passed here as the char 'O' rather than the string "O" used in
            // the other methods.
            sb.AppendFormat(" \r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocStatus"),
                            SqlCommandHelper.FormatAndEscapeColumnValue('O', cultureInfo));

            return sb.ToString();
        }
    }
}
