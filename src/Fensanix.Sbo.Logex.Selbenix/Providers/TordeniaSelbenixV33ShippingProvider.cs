/*
 * Records the outcome of a shipping run in the @EVBERA_SHIPPING user table. SetShippingResult
 * marks one shipping record as done with status "Y" and the number of its delivery note.
 * SetShippingResultOnError finds the open shipping records of a document, raises each attempt
 * count, and marks each "N" to be retried or "F" once the count passes the limit. Both methods
 * build their SQL through GetQuery_UpdateShippingResult, which picks the columns to set from
 * whether a delivery note entry is given. Each runs its SQL inside a new transaction scope on the
 * constructor's connection, and errors are logged and not rethrown.
 */
using System;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.Selbenix.Providers
{
    public class TordeniaSelbenixV33ShippingProvider : SboProvider
    {
        /// <summary>
        /// Every failure in this class is written to this one logger, which is named after the
        /// declaring type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class Definitions
        {
            /// <summary>
            /// A record whose raised attempt count exceeds this gets status "F" instead of "N". A
            /// stored count of 4 becomes 5 and stays "N", while a stored count of 5 becomes 6 and
            /// turns "F".
            /// </summary>
            public const int MAX_PROCESS_ATTEMPTS = 5;
            /// <summary>
            /// Error text longer than this is cut to fit U_EVBERA_DNFAILURE. For example, a 300
            /// character message keeps only its first 250.
            /// </summary>
            public const int ERROR_MESSAGE_MAX_LENGTH = 250;
        }

        /// <summary>
        /// The connection becomes the inherited Connection, whose DbTool and connection are used by
        /// every query in both public methods.
        /// </summary>
        public TordeniaSelbenixV33ShippingProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        public void SetShippingResult(string evbera_Key, int deliveryNoteDocEntry)
        {
            try
            {
                // If the query throws, the scope is disposed without Complete, so work enlisted in
                // it is rolled back, and the catch below only logs.
                using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // Because a delivery note entry is passed, the builder takes its U_EVBERA_DN
                    // branch, so the attempt count 0 and the null message given here are not
                    // written.
                    string sql = GetQuery_UpdateShippingResult(evbera_Key, "Y", deliveryNoteDocEntry, 0, null, Connection.DbTool);

                    SboRecordsetHelper.RunQueryNoReturn(s_log, sql, Connection);
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("TordeniaSelbenixV33ShippingProvider - SetShippingResult", ex);
            }
        }

        public void SetShippingResultOnError(int docEntry, string errMessage)
        {
            try
            {
                using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // The view is left-joined to @EVBERA_SHIPPING, so a record of the document
                    // with no shipping row, or with a null count, still comes back with a null
                    // attempt value.
                    string sql = GetQuery_ProcessAttempt(docEntry, Connection.DbTool);

                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sql, Connection, null))
                    {
                        while (!rs.EoF)
                        {
                            try
                            {
                                int? attempts = rs.GetTypedValue<int?>("U_EVBERA_PROCESSATTEMPT");
                                // A null count starts at 1; otherwise the stored count is raised
                                // by one, so 2 becomes 3.
                                int attempt = attempts.HasValue ? attempts.Value + 1 : 1;

                                // A null or empty message is stored as "???". Passing null as the
                                // delivery note entry selects the branch that writes the attempt
                                // count and the message.
                                sql = GetQuery_UpdateShippingResult(Convert.ToString(rs["Code"]), 
                                    attempt > Definitions.MAX_PROCESS_ATTEMPTS ? "F" : "N", null, attempt, 
                                    string.IsNullOrEmpty(errMessage) ? "???" : 
                                    errMessage.Substring(0, Math.Min(errMessage.Length, Definitions.ERROR_MESSAGE_MAX_LENGTH)), Connection.DbTool);

                                SboRecordsetHelper.RunQueryNoReturn(s_log, sql, Connection);
                            }
                            catch (Exception ex)
                            {
                                // A failing record is only logged, and MoveNext below still runs,
                                // so the loop goes on to the next record.
                                s_log.Error("TordeniaSelbenixV33ShippingProvider - SetShippingResultOnError (record processing) ", ex);
                            }
                            rs.MoveNext();
                        }
                    }
                    // Complete runs even when some records failed, so the updates that succeeded
                    // are committed together.
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("TordeniaSelbenixV33ShippingProvider - SetShippingResultOnError ", ex);
            }
        }

        /// <summary>
        /// The delivery note entry decides which columns are set. A value writes U_EVBERA_DN and
        /// leaves the attempts and error text as they were. Null writes the attempts and error text
        /// and leaves the delivery note as it was.
        /// </summary>
        static string GetQuery_UpdateShippingResult(string evbera_Key, string status, int? deliveryNoteDocEntry, int attempts,
            string errMsg, DbTool dbTool)
        {
            DbQueryBuilder sqlBuilder = dbTool.GetQueryBuilder();
            sqlBuilder.Update.EscTableName("@EVBERA_SHIPPING")
                .CRLF.Set.EscTableColumnName("@EVBERA_SHIPPING", "U_EVBERA_PROCESS")
                .Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(status, dbTool.CultureInfo));

            if (deliveryNoteDocEntry != null)
            {
                // U_EVBERA_DN receives the DocNum, not the DocEntry, of the ODLN row with the
                // given DocEntry, read by a TOP 1 subquery. With no such row, the subquery yields
                // NULL.
                sqlBuilder.CRLF.Comma.EscTableColumnName("@EVBERA_SHIPPING", "U_EVBERA_DN").Eq
                    .Append(" ( SELECT TOP 1 ")
                    .EscTableColumnName("ODLN", "DocNum").From.EscTableName("ODLN").CRLF.Where
                    .EscTableColumnName("ODLN", "DocEntry").Eq
                    .Append(SqlCommandHelper.FormatAndEscapeColumnValue(deliveryNoteDocEntry, dbTool.CultureInfo)).Append(")");
            }
            else
            {
                sqlBuilder.CRLF.Comma.EscTableColumnName("@EVBERA_SHIPPING", "U_EVBERA_PROCESSATTEMPT").Eq
                    .Append(SqlCommandHelper.FormatAndEscapeColumnValue(attempts, dbTool.CultureInfo))
                    .CRLF.Comma.EscTableColumnName("@EVBERA_SHIPPING", "U_EVBERA_DNFAILURE").Eq
                    .Append(SqlCommandHelper.FormatAndEscapeColumnValue(errMsg, dbTool.CultureInfo));
            }
                
            // The WHERE on Code limits the update to the one record with the given key.
            sqlBuilder.CRLF.Where.EscTableColumnName("@EVBERA_SHIPPING", "Code").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(evbera_Key, dbTool.CultureInfo));

            return sqlBuilder.ToString();
        }

        static string GetQuery_ProcessAttempt(int docEntry, DbTool dbTool)
        {
            DbQueryBuilder sqlBuilder = dbTool.GetQueryBuilder();
            sqlBuilder.Select.EscTableColumnName("TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING", "Code").Comma.EscTableColumnName("@EVBERA_SHIPPING", "U_EVBERA_PROCESSATTEMPT")
                .From.EscTableName("TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING")
                .CRLF.LeftJoin.EscTableName("@EVBERA_SHIPPING").On.EscTableColumnName("TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING", "Code").Eq.EscTableColumnName("@EVBERA_SHIPPING", "Code")                
                .CRLF.Where.EscTableColumnName("TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING", "DocEntry").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo));
            return sqlBuilder.ToString();
        }
    }
}
