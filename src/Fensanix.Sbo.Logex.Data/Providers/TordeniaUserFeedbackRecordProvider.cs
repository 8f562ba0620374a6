/*
 * Stores and queries answers in TORDENIA_UFRC, keyed by link id and user sign. AddRecord writes
 * one row for a link and user inside a transaction scope. IsFeedbackRecordExists counts matching
 * rows to decide whether that user has already answered the link.
 */
namespace Fensanix.Sbo.Logex.Data.Providers
{
#region Using Directives

using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

    #endregion

    /// <summary>
    /// Data access for TORDENIA_UFRC, which records which user answered which feedback link.
    /// </summary>
    public class TordeniaUserFeedbackRecordProvider : TordeniaDataInternalKeyProvider<TordeniaUserFeedbackRecord>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaUserFeedbackRecordProvider() : base() {}
        public TordeniaUserFeedbackRecordProvider(TordeniaDbConnection conn) : base() { Connection = conn; }

        /// <summary>
        /// No check for an existing row is made here, so calling this twice for the same link and
        /// user adds two rows. IsFeedbackRecordExists still reports true for them.
        /// </summary>
        public void AddRecord(int linkId, int userId)
        {
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaUserFeedbackRecord record = new TordeniaUserFeedbackRecord();
                record.LinkUserSign = userId;
                record.LinkId = linkId;
                AddBO(record);

                trans.Complete();
            }
        }

        public bool IsFeedbackRecordExists(int feedbackLinkId, int userId)
        {
            bool result = false;
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                DbQueryBuilder qb = Connection.DbTool.GetQueryBuilder();
                // Counts rows matching both the link id and the user sign into a single column
                // named Count. Any count above zero, duplicates included, gives true; zero gives
                // false.
                qb.Select.Count.As.EscColumnName("Count").From.EscTableName("TORDENIA_UFRC")
                    .Where.EscTableColumnName("TORDENIA_UFRC", "LinkId").Eq.AppendConstantValues(feedbackLinkId)
                    .And.EscTableColumnName("TORDENIA_UFRC", "UserSign").Eq.AppendConstantValues(userId);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, qb.ToString(), this.Connection))
                {
                    result = rs.GetTypedValue<int>("Count") > 0;
                }

                trans.Complete();
            }

            return result;
        }
    }
}
