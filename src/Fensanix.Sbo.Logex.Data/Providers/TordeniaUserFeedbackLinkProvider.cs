/*
 * Manages survey links in TORDENIA_UFLN and tells whether the signed-in user has answered the
 * active one. AddLink cancels every existing link before adding the new one. GetLastLink reads
 * back a link whose Canceled flag is N. DoesFeedbackRecordExist combines that lookup with the
 * answer table handled by TordeniaUserFeedbackRecordProvider.
 */
namespace Fensanix.Sbo.Logex.Data.Providers
{
#region Using Directives

using System;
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
    /// Data access for survey links in the TORDENIA_UFLN table; at most one link is meant to be
    /// active (Canceled = 'N') once added through AddLink.
    /// </summary>
    public class TordeniaUserFeedbackLinkProvider : TordeniaDataInternalKeyProvider<TordeniaUserFeedbackLink>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaUserFeedbackLinkProvider() : base() { }

        public TordeniaUserFeedbackLinkProvider(TordeniaDbConnection conn) : base() { Connection = conn; }

        /// <summary>
        /// The update has no WHERE clause, so every row in the table, including already canceled
        /// ones, gets Canceled = 'Y'.
        /// </summary>
        public void CancelAllLinks()
        {
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                DbQueryBuilder qb = Connection.DbTool.GetQueryBuilder();
                qb.Update.EscTableName("TORDENIA_UFLN").Set.EscTableColumnName("TORDENIA_UFLN", "Canceled")
                .Eq.Append(qb.AsString("Y"));

                SboRecordsetHelper.RunQueryNoReturn(s_log, qb.ToString(), Connection);

                trans.Complete();
            }            
            
        }

        /// <summary>
        /// Canceling first means the new link is the only row that can match GetLastLink's Canceled
        /// = 'N' filter afterwards. AddBO returns the key as a string, which is parsed to an int;
        /// int.Parse throws if it is not numeric.
        /// </summary>
        public int AddLink(string url)
        {
            int linkId;
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                CancelAllLinks();

                TordeniaUserFeedbackLink link = new TordeniaUserFeedbackLink();
                link.LinkUrl = url;
                linkId = int.Parse(AddBO(link));

                trans.Complete();
            }
            return linkId;
        }


        public TordeniaUserFeedbackLink GetLastLink()
        {
            TordeniaUserFeedbackLink feedbackLink = null;
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                DbQueryBuilder qb = Connection.DbTool.GetQueryBuilder();
                // TOP 1 without ORDER BY picks any uncanceled row. Right after AddLink at most one
                // such row can exist.
                qb.SelectTop1.EscTableColumnName("TORDENIA_UFLN", "InternalKey")
                    .From.EscTableName("TORDENIA_UFLN")
                    .Where.EscTableColumnName("TORDENIA_UFLN", "Canceled")
                    .Eq.Append(qb.AsString("N"));

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, qb.ToString(), this.Connection))
                {
                    // With no active link the method returns null. Otherwise the full record is
                    // loaded by the key the query found.
                    if (rs.RecordCount > 0)
                    {
                        feedbackLink = new TordeniaUserFeedbackLink();
                        int linkId = rs.GetTypedValue<int>("InternalKey");
                        feedbackLink = GetBO(linkId);
                    }
                }

                trans.Complete();
            }
            return feedbackLink;
        }

        /// <summary>
        /// Looks up the active link through feedbackLinkProvider rather than this instance, then
        /// checks for an answer by the user signature of this provider's SBO company. The action
        /// runs only when an active link exists and receives the result, the link and the record
        /// provider. With no active link the method returns false without calling it.
        /// </summary>
        public bool DoesFeedbackRecordExist(Action<bool, TordeniaUserFeedbackLink , TordeniaUserFeedbackRecordProvider> action, TordeniaUserFeedbackLinkProvider feedbackLinkProvider)
        {
            bool isRecordFound = false;
            TordeniaUserFeedbackLink link = feedbackLinkProvider.GetLastLink();
            if (link != null)
            {
                TordeniaUserFeedbackRecordProvider recordProvider = new TordeniaUserFeedbackRecordProvider(this.SboConnection);
                isRecordFound = recordProvider.IsFeedbackRecordExists(link.InternalKey, this.SboConnection.Company.UserSignature);

                if (action != null)
                    action(isRecordFound, link, recordProvider);
            }
            return isRecordFound;
        }
    }
}
