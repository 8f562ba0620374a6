/*
 * Builds SQL command text as strings for an import that matches incoming lines against documents
 * of object types "22" and "18", looks up logistic unit keys, and closes TORDENIA_ASND rows. The
 * two document methods take a dictionary keyed by object type, map each key to a header or line
 * table through a switch, and join one SELECT per key with UNION. Table and column names and each
 * value go through SqlCommandHelper with the caller's culture. The methods share no state, and
 * none of them runs the SQL; the caller runs the returned text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;


namespace Fensanix.Sbo.Logex.IXVIVAN
{
    /// <summary>
    /// Static and stateless, so any method can be called in any order and from any thread without
    /// setup.
    /// </summary>
    public static class SboCommands
    {
        #region Purchase Order

        /// <summary>
        /// Builds a query that returns DocNum, ObjType and DocEntry for the given document numbers,
        /// so the caller can turn numbers into entries. For example, {"22": ["100", "101"], "18":
        /// ["7"]} gives a SELECT on OPOR with both numbers in its IN list, then UNION, then a
        /// SELECT on OPCH for 7. An empty dictionary returns an empty string.
        /// </summary>
        internal static String GetPurchaseOrderDocNumFromDocEntry(Dictionary<string, List<string>> docNumByObjectType, global::System.Globalization.CultureInfo cultureInfo)
        {
            //select po.DocNum AS [DocNum], po.ObjType [ObjType], po.DocEntry [DocEntry] -- po is opor
            // from opor po where po.DocNum in (qq1, qq2, qq3)
            //union all
            //select pc.DocNum AS [DocNum], pc.ObjType [ObjType], pc.DocEntry [DocEntry] -- pc is opch
            // from opch pc where pc.DocNum in (qq1, qq2, qq3)

            StringBuilder sb = new StringBuilder();
            // Empty on the first pass so the first SELECT has no leading UNION; it is set at the
            // end of each pass so every later block is joined to the one before.
            string union = "";
            foreach (string o in docNumByObjectType.Keys)
            {
                sb.AppendFormat("\n\r  {0} ", union);
                // This starting value is always replaced by the switch, or the switch throws.
                string tableName = "OPOR";
                switch (o)
                {
                    case "22":
                        tableName = "OPOR";
                        break;
                    case "18":
                        tableName = "OPCH";
                        break;
                    default:
                        // Any key other than "22" or "18" aborts the whole command, so a single
                        // unsupported type means no query is returned.
                        throw new FensanixException(String.Format("Object type {0} is not supported for ASN import", o));
                }
                // Every block selects the same three columns in the same order, which UNION needs
                // to stack the rows.
                sb.AppendFormat("\n\r  SELECT {0}, {1}, {2} "
                    , SqlCommandHelper.EscapeTableColumnName(tableName, "DocNum")
                    , SqlCommandHelper.EscapeTableColumnName(tableName, "ObjType")
                    , SqlCommandHelper.EscapeTableColumnName(tableName, "DocEntry"));
                sb.AppendFormat("\n\r FROM {0} ", SqlCommandHelper.EscapeTableName(tableName));
                sb.AppendFormat("\n\r WHERE {0} IN ( ", SqlCommandHelper.EscapeTableColumnName(tableName, "DocNum"));

                string separator = "";
                // The separator is empty before the first value and ", " after it, so the values
                // are joined with no trailing comma.
                for (int i = 0; i < docNumByObjectType[o].Count; i++)
                {
                    sb.Append(separator);
                    sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docNumByObjectType[o][i], cultureInfo));
                    separator = ", ";
                }
                sb.Append(")");
                // UNION, unlike UNION ALL, drops duplicate rows from the combined result.
                union = " UNION ";
            }

            return sb.ToString();
        }
        
        /// <summary>
        ///     Returns lines from the <paramref name="docEntriesByObjectType" /> of a Purchase Order document.
        /// </summary>
        /// <param name="docEntriesByObjectType">Purchase Order document entries</param>
        /// <param name="cultureInfo">Current culture info</param>
        /// <returns>SQL command</returns>
        internal static String GetPurchaseOrderLinesOnDocumentLineRefs(Dictionary<string, List<int>> docEntriesByObjectType, global::System.Globalization.CultureInfo cultureInfo)
        {
            // SELECT [POR1].[DocEntry], [POR1].[LineNum], [POR1].[ItemCode], [POR1].[Quantity], [POR1].[NumPerMsr], [POR1].[ObjType] 
            //-- [POR1] is POR1 or PCH1
            // FROM [POR1] LEFT JOIN [TORDENIA_ASND] ON [POR1].[DocEntry] = [TORDENIA_ASND].[BaseEntry] AND [POR1].[LineNum] = [TORDENIA_ASND].[BaseLine] AND [POR1].[ObjType] = [TORDENIA_ASND].[BaseType]
            // WHERE [POR1].[DocEntry] in ('1', '2', '3' )

            StringBuilder sb = new StringBuilder();
            string union = "";
            foreach (string o in docEntriesByObjectType.Keys)
            {
                sb.AppendFormat("\n\r  {0} ", union);
                string tableName = "OPOR";
                switch (o)
                {
                    case "22":
                        tableName = "POR1";
                        break;
                    case "18":
                        tableName = "PCH1";
                        break;
                    default:
                        throw new FensanixException(String.Format("Object type {0} is not supported for ASN import", o));
                }
                // The six columns are the same for both line tables, so the UNION of blocks from
                // different types lines up.
                sb.AppendFormat("SELECT {0}, {1}, {2}, {3}, {4}, {5}", SqlCommandHelper.EscapeTableColumnName(tableName, "DocEntry"),
                                    SqlCommandHelper.EscapeTableColumnName(tableName, "LineNum"),
                                    SqlCommandHelper.EscapeTableColumnName(tableName, "ItemCode"),
                                    SqlCommandHelper.EscapeTableColumnName(tableName, "Quantity"),
                                    SqlCommandHelper.EscapeTableColumnName(tableName, "NumPerMsr"),
                                    SqlCommandHelper.EscapeTableColumnName(tableName, "ObjType"));
                sb.AppendFormat(" FROM {0} ", SqlCommandHelper.EscapeTableName(tableName));
                // The LEFT JOIN matches on entry, line number and object type. Because no
                // TORDENIA_ASND column is selected, it filters nothing: lines without a match
                // still appear. A line with several matches repeats, and UNION collapses those
                // repeats only when more than one key is given.
                sb.AppendFormat("LEFT JOIN {0} ON {1} = {2} AND {3} = {4} AND {5} = {6}"
                                    , SqlCommandHelper.EscapeTableName("TORDENIA_ASND")
                                    , SqlCommandHelper.EscapeTableColumnName(tableName, "DocEntry"),
                                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND",
                                                                            "BaseEntry"),
                                    SqlCommandHelper.EscapeTableColumnName(tableName, "LineNum"),
                                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND",
                                                                            "BaseLine"),
                                    SqlCommandHelper.EscapeTableColumnName(tableName, "ObjType"),
                                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND",
                                                                            "BaseType"));

                // Only DocEntry filters the rows. The entries come from the list under the current
                // key, so each table is searched only for its own type's entries.
                sb.AppendFormat("WHERE {0} IN (", SqlCommandHelper.EscapeTableColumnName(tableName, "DocEntry"));

                String separator = "";
                foreach (var docEntry in docEntriesByObjectType[o])
                {
                    sb.Append(separator);
                    // Each int entry is formatted with the given culture before it is placed in
                    // the IN list.
                    sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
                    separator = ", ";
                }
                sb.Append(" )");
                union = " UNION ";
            }
            
            return sb.ToString();
        }

        #endregion

        #region LUID

        /// <summary>
        /// Selects the InternalKey of every TORDENIA_INVT row whose LogUnitIdentKey equals luid.
        /// The SQL has no COUNT, so the result is a set of rows, and any count comes from how many
        /// rows the caller reads.
        /// </summary>
        internal static String GetCountStockOnLuid(int luid, global::System.Globalization.CultureInfo cultureInfo)
        {
            // SELECT TORDENIA_INVT.InternalKey
            //FROM TORDENIA_INVT
            //WHERE TORDENIA_INVT.LogUnitIdentKey = @Luid

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT",
                                                                                    "InternalKey"));
            sb.AppendFormat("\n\r FROM {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sb.AppendFormat("\n\r WHERE {0} = {1} ",
                                                                                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT",
                                                                                        "LogUnitIdentKey"),
                                                                                    SqlCommandHelper.FormatAndEscapeColumnValue(luid, cultureInfo));
            return sb.ToString();
        }

        /// <summary>
        /// Selects the InternalKey of every TORDENIA_LUID row whose SupplierLogisticUnitID equals
        /// the given string. Several matching rows give several keys.
        /// </summary>
        internal static String GetLUIDonSupplierLogisticUnitID(string supplierLogisticUnitID, global::System.Globalization.CultureInfo cultureInfo)
        {
            // SELECT TORDENIA_LUID.InternalKey
            //FROM TORDENIA_LUID
            //WHERE TORDENIA_LUID.SupplierLogisticUnitID = @SuppllierLUID
            
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID",
                                                                                    "InternalKey"));
            sb.AppendFormat("\n\r FROM {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            sb.AppendFormat("\n\r WHERE {0} = {1} ",
                                                                                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID",
                                                                                        "SupplierLogisticUnitID"),
                                                                                    SqlCommandHelper.FormatAndEscapeColumnValue(supplierLogisticUnitID, cultureInfo));
            return sb.ToString();
        }

        #endregion

        #region Update

        /// <summary>
        /// Builds an UPDATE through the query builder from dbTool, and formats values with
        /// dbTool.CultureInfo rather than a passed-in culture. It sets LineStatus to "C",
        /// increments Version, and stamps the time and user on every TORDENIA_ASND row whose
        /// InternalKey is in asnInternalKeys.
        /// </summary>
        internal static String CloseASN(List<int> asnInternalKeys, int? userSign, DbTool dbTool)
        {
            // UPDATE TORDENIA_ASND 
            //            SET [LineStatus] = 'C', 
            //                [Version] = [Version]+ 1, 
            //                [UpdateDateTime] = @UpdateDate, 
            //                [UserSign] = @UserSign 
            //           WHERE TORDENIA_ASND.InternalKey IN ('1') 

            DbQueryBuilder sb = dbTool.GetQueryBuilder();

            sb.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ASND"));
            sb.Append(" SET ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ASND", "LineStatus");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("C", dbTool.CultureInfo));
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ASND", "Version");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ASND", "Version");
            // The database evaluates Version + 1 per row, so each row goes up by one from its own
            // current version. For example, rows at versions 3 and 5 become 4 and 6.
            sb.Append(" + 1 ");
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeColumnName("UpdateDateTime"));
            sb.Append(" = ");
            // DateTime.Now is local time taken when the text is built, not when the statement
            // runs.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(DateTime.Now, dbTool.CultureInfo));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeColumnName("UserSign"));
            sb.Append(" = ");
            // userSign is nullable and is passed through unchanged, so a null value goes to the
            // formatter as null.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userSign, dbTool.CultureInfo));
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ASND", "InternalKey");
            sb.Append(" IN (");
            // The whole key list is handed to a single format call whose output sits inside the IN
            // parentheses.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(asnInternalKeys, dbTool.CultureInfo));
            sb.Append(") ");

            return sb.ToString();
        }
        #endregion
    }
}
