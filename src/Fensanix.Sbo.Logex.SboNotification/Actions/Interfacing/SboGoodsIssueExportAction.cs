/*
 * Runs when a queue notification names a goods issue. The message's DocEntry key is converted to
 * an integer, and a missing key ends the call after an error log. Otherwise a direct connection is
 * opened from the SBO connection string and the production issue provider exports that document.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Reflection;

namespace Fensanix.Sbo.Logex.SboNotification.Actions.Interfacing
{
    public class SboGoodsIssueExportAction : INotificationAction
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo)
        {
            int? transactionId = null;

            // Each DocEntry key overwrites the previous one, so the last match is used; a value
            // that Convert.ToInt32 cannot convert throws out of Execute.
            foreach (QueueMessageKey key in msg.KeyColumns)
            {
                if (key.KeyName == "DocEntry")
                    transactionId = Convert.ToInt32(key.KeyValue);
            }

            if (!transactionId.HasValue)
            {
                s_log.ErrorFormat("Key with name 'DocEntry' is missing", msg.ToXml());
                return;
            }

            using (TordeniaDbConnectionDirect dbConnection = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(connStrSbo)))
            {
                dbConnection.Open();

                TordeniaProductionIssueProvider provider = new TordeniaProductionIssueProvider();
                provider.Export(transactionId.Value, null, dbConnection);
            }
        }
    }
}
