/*
 * Decides whether a report is printed after a logistics event by reading the customer-collect flag
 * of the shipping type behind the event's entity. The key-based PrintReport picks one of three
 * static query builders by event type, runs the SQL on the provider's Connection and prints only
 * when the first row's U_TORDENIA_CUCO equals "Y". Each builder starts from its own document, LEFT
 * JOINs the base sales order line (RDR1) and invoice line (INV1), joins OSHP once for each under
 * its own alias, and coalesces the two flags with an 'N' fallback. Unsupported event types are
 * logged and give false. The dictionary-based overload always answers false.
 */
using System;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Extensions
{
    /// <summary>
    /// Report print filter class, which indicates if the entity should be printed or not.
    /// </summary>
    public class PrintReportFilterCustomerCollect : SboProvider, IPrintReportFilter
    {
        /// <summary>
        /// Static logger typed to the declaring class and shared by all instances; it receives the
        /// unsupported-event warnings and is also handed to SboRecordsetHelper.RunQuery.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets the value that indicates whether the report has to be printed or not.
        /// </summary>
        /// <param name="eventType">The type of the event.</param>
        /// <param name="key">The key of the entity to print</param>
        /// <param name="parameterValue">Report name or related main parameter</param>
        /// <returns>
        /// True if the report has to be printed right after the document; otherwise false
        /// </returns>
        public bool PrintReport(TordeniaPrintReportEventType eventType, Int32 key, string parameterValue)
        {
            // Every supported case below assigns a query and the default case returns early, so
            // the empty check further down only matters if a builder hands back a null or empty
            // string.
            string query = null;

            // The meaning of key depends on the event: a logistic unit ID for the two
            // logistic-unit events, a TORDENIA_PLHE DocEntry for a shipped pick list, and a DLN1
            // DocEntry for a created delivery note.
            switch (eventType)
            {
                case TordeniaPrintReportEventType.WarehouseCreatedLogisticUnit:
                case TordeniaPrintReportEventType.PickingNewLogisticUnitFull:
                    // Connection.DbTool supplies the query builder, so dialect-specific pieces
                    // such as IFNULL and WITH_NOLOCK are rendered for the connected database.
                    query = GetIsCustomerCollectForLUID(key, Connection.DbTool);
                    break;
                case TordeniaPrintReportEventType.ShippingPicklistShipped:
                    query = GetIsCustomerCollectForPickList(key, Connection.DbTool);
                    break;
                case TordeniaPrintReportEventType.ShippingSalesDeliveryNoteCreated:
                    query = GetIsCustomerCollectForSalesDelivery(key, Connection.DbTool);
                    break;
                default:
                    // Any other event type, for example ProductionLogisticUnitProduced, is refused
                    // before any database access, and the refusal is only visible in the warning
                    // log.
                    s_log.WarnFormat("The event type {0} is not supported by this report filter for key '{1}' and " +
                        "value '{2}'. Therefore the report will not be printed.", eventType, key, parameterValue);
                    return false;
            }

            // Guards against running an empty statement; a missing query is treated the same as
            // "do not print".
            if (!string.IsNullOrEmpty(query))
            {
                // The using block disposes the recordset on both return paths, including when
                // reading the column throws.
                using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
                {
                    // EoF right after the query means no row matched, for example a logistic unit
                    // that is not the destination of any move line on an open TORDENIA_PLHE; this
                    // counts as not customer collect.
                    if (!recordset.EoF)
                    {
                        // Only the first row is read. Because the query uses SELECT DISTINCT, a
                        // document whose lines lead to different shipping types can return both
                        // 'Y' and 'N', and the row that comes first decides. The comparison is
                        // ordinal and case-sensitive, so a stored "y" gives false.
                        return recordset.GetTypedValue<string>("U_TORDENIA_CUCO") == "Y";
                    }

                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the value that indicates whether the report has to be printed or not (with parameters).
        /// </summary>
        /// <param name="eventType">The type of the event.</param>
        /// <param name="parameters">The parameters of the printed report (column name and value pairs).</param>
        /// <param name="parameterValue">Report name or related main parameter</param>
        /// <returns>
        /// True if the report has to be printed right after the document; otherwise false
        /// </returns>
        public bool PrintReport(TordeniaPrintReportEventType eventType, TordeniaDictionary<string, object> parameters, string parameterValue)
        {
            // Returns false for every event type and parameter set, so calls that pass a parameter
            // dictionary never print through this filter.
            return false;
        }

        ///<summary>
        ///Returns the query for the OSHP table which checks if customer collect is set to Y for the LUID's corresponding shipping type.
        /// In case of undefined custom field and not found shipping code, 'N' is returned.
        ///</summary>
        ///<return>The constructed query</return>
        public static string GetIsCustomerCollectForLUID(int luid, DbTool dbTool)
        {
            // aliases for tables, overrides tables' default name in select/from query
            string oshp1 = "OSHP1";
            string oshp2 = "OSHP2";

            // The statement is built as plain text: the key is inlined as an escaped literal
            // rather than passed as a command parameter, and the finished string is what
            // PrintReport executes.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            queryBuilder.Append("SELECT DISTINCT ");
            // Takes the sales order's shipping flag first, then the invoice's, and falls back to
            // 'N'. For example, a NULL order flag with an invoice flag of 'Y' gives 'Y'. The alias
            // keeps the column name "U_TORDENIA_CUCO", which the caller reads by name.
            queryBuilder.AppendFormat(" " + queryBuilder.IFNULL + "( {0}, " + queryBuilder.IFNULL + "({1}, 'N' )) AS {2} ",
                SqlCommandHelper.EscapeTableColumnName(oshp1, "U_TORDENIA_CUCO"),
                SqlCommandHelper.EscapeTableColumnName(oshp2, "U_TORDENIA_CUCO"),
                SqlCommandHelper.EscapeColumnName("U_TORDENIA_CUCO")
                );
            // The chain of INNER JOINs keeps only TORDENIA_PLHE rows that have TORDENIA_PLPL rows
            // (PLPL.DocEntry = PLHE.PickListProposalEntry), TORDENIA_LPLM rows for the header, and
            // a TORDENIA_MVLI move line matched on both DocEntry and LineNum.
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "PickListProposalEntry");
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LPLM", "PickListDocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "DocEntry");
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            // Only the TORDENIA_MVLI join receives the builder's WITH_NOLOCK hint; the other
            // tables in this query are read without it.
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MVLI", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LPLM", "MoveDocEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MVLI", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LPLM", "MoveLineNum");
            // LEFT JOINs keep the row when a TORDENIA_PLPL line has no order base. Matching
            // ObjType to BaseType as well as DocEntry and LineNum lets RDR1 match only order-based
            // lines and INV1 only invoice-based lines; for an order-based line the INV1 join finds
            // nothing, OSHP2 stays NULL, and IFNULL takes the OSHP1 flag.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "ObjType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            // OSHP is joined twice, so each join needs its own alias; otherwise the two references
            // to the same table could not be told apart in the SELECT and ON clauses.
            queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName(oshp1));
            // When the order line's TrnsCode is NULL or has no OSHP row, every OSHP1 column is
            // NULL and the coalescing moves on to the invoice side.
            SqlCommandHelper.AddTableColumnName(queryBuilder, oshp1, "TrnspCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "TrnsCode");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("INV1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "ObjType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName(oshp2));
            SqlCommandHelper.AddTableColumnName(queryBuilder, oshp2, "TrnspCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "TrnsCode");
            // Two filters apply: only headers whose DocStatus is 'O', and only move lines whose
            // destination logistic unit is the given ID. For luid 42, rows come only from open
            // headers whose move lines target unit 42.
            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "DocStatus");
            queryBuilder.Append(" = ");
            // Values are formatted with the invariant culture, so the literals do not depend on
            // the current thread's culture settings.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", CultureInfo.InvariantCulture));
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MVLI", "DestLogUnitIdentKey");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid, CultureInfo.InvariantCulture));

            return queryBuilder.ToString();
        }

        ///<summary>
        ///Returns the query for the OSHP table which checks if customer collect is set to Y for the sales delivery's shipping type.
        /// In case of undefined custom field and not found shipping code, 'N' is returned.
        ///</summary>
        ///<return>The constructed query</return>
        public static string GetIsCustomerCollectForSalesDelivery(int deliveryDocEntry, DbTool dbTool)
        {
            // Builds the same flag lookup as the logistic-unit query, but it starts from every
            // line of one delivery document (DLN1) instead of going through the TORDENIA tables.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            // aliases for tables, overrides tables' default name in select/from query
            string oshp1 = "OSHP1";
            string oshp2 = "OSHP2";

            queryBuilder.Append("SELECT DISTINCT ");
            // The column expression matches the logistic-unit query: the order-side flag, then the
            // invoice-side flag, then 'N', aliased to the name PrintReport reads.
            queryBuilder.AppendFormat(" " + queryBuilder.IFNULL + "( {0}, " + queryBuilder.IFNULL + "({1}, 'N' )) AS {2} ",
                SqlCommandHelper.EscapeTableColumnName(oshp1, "U_TORDENIA_CUCO"),
                SqlCommandHelper.EscapeTableColumnName(oshp2, "U_TORDENIA_CUCO"),
                SqlCommandHelper.EscapeColumnName("U_TORDENIA_CUCO")
                );
            queryBuilder.Append(" FROM ");
            // DLN1 is the only table that is not LEFT JOINed, so any delivery that has lines
            // yields at least one row, and the 'N' fallback applies when no base line or shipping
            // type is found.
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("DLN1"));
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN1", "BaseEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN1", "BaseLine");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "ObjType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN1", "BaseType");
            // OSHP1 resolves the shipping type from the base order line's TrnsCode, and OSHP2 from
            // the base invoice line's TrnsCode further down.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName(oshp1));
            SqlCommandHelper.AddTableColumnName(queryBuilder, oshp1, "TrnspCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "TrnsCode");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("INV1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN1", "BaseEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN1", "BaseLine");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "ObjType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN1", "BaseType");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName(oshp2));
            SqlCommandHelper.AddTableColumnName(queryBuilder, oshp2, "TrnspCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "TrnsCode");
            // Filters only on the delivery's DocEntry, with no status condition, so every line of
            // that delivery takes part and DISTINCT folds identical flags into one row.
            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN1", "DocEntry");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(deliveryDocEntry, CultureInfo.InvariantCulture));

            return queryBuilder.ToString();
        }

        ///<summary>
        ///Returns the query for the OSHP table which checks if customer collect is set to Y for the pick list's shipping type.
        /// In case of undefined custom field and not found shipping code, 'N' is returned.
        ///</summary>
        ///<return>The constructed query</return>
        public static string GetIsCustomerCollectForPickList(int pickListDocEntry, DbTool dbTool)
        {
            // Same approach as the logistic-unit query but keyed by a TORDENIA_PLHE DocEntry, with
            // no joins through TORDENIA_LPLM or TORDENIA_MVLI, so every TORDENIA_PLPL line linked
            // to the header counts.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            // aliases for tables, overrides tables' default name in select/from query
            string oshp1 = "OSHP1";
            string oshp2 = "OSHP2";

            queryBuilder.Append("SELECT DISTINCT ");
            queryBuilder.AppendFormat(" " + queryBuilder.IFNULL + "( {0}, " + queryBuilder.IFNULL + "({1}, 'N' )) AS {2} ",
                SqlCommandHelper.EscapeTableColumnName(oshp1, "U_TORDENIA_CUCO"),
                SqlCommandHelper.EscapeTableColumnName(oshp2, "U_TORDENIA_CUCO"),
                SqlCommandHelper.EscapeColumnName("U_TORDENIA_CUCO")
                );
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            // The INNER JOIN drops a header with no matching TORDENIA_PLPL lines, and the query
            // then returns no row, which PrintReport reads as false.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "PickListProposalEntry");
            // The order and invoice joins use the same DocEntry, LineNum and ObjType-to-BaseType
            // matching as the other two builders, so at most the side that matches the line's base
            // type yields a flag.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "ObjType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName(oshp1));
            SqlCommandHelper.AddTableColumnName(queryBuilder, oshp1, "TrnspCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "TrnsCode");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("INV1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "ObjType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName(oshp2));
            SqlCommandHelper.AddTableColumnName(queryBuilder, oshp2, "TrnspCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "TrnsCode");
            // Unlike the logistic-unit query there is no DocStatus filter here, so the header is
            // matched whatever its status.
            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "DocEntry");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, CultureInfo.InvariantCulture));

            return queryBuilder.ToString();
        }
    }
}
