/*
 * Handles a queued notification by reading an item code, batch and quality status code from the
 * message keys, then changing that batch's quality status through the inventory provider over a
 * direct database connection. Keys match by exact name, unknown keys are ignored, and a later
 * duplicate overwrites an earlier one. Without an item code the message is logged and dropped
 * before any connection is opened.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Sbo.Logex.Data.Providers;
using System.Reflection;

namespace Fensanix.Sbo.Logex.SboNotification.Actions
{
    /// <summary>
    /// Keeps no per-call state beyond the shared static logger, so one instance can serve many
    /// messages.
    /// </summary>
    public class TordeniaQCChangeQualityStatus : INotificationAction
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        
        public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo)
        {
            // Each stays null unless its key appears in the message.
            string itemCode = null;
            string batch = null;
            string qualityStatusCode = null;
            
            //get key values from message
            foreach (QueueMessageKey messageKey in msg.KeyColumns)
            {
                switch (messageKey.KeyName)
                {
                    case "ItemCode":
                        itemCode = messageKey.KeyValue;
                        break;
                    case "Batch":
                        batch = messageKey.KeyValue;
                        break;
                    case "QualityStatusCode":
                        qualityStatusCode = messageKey.KeyValue;
                        break;
                }
            }
            
            //required key check
            if (string.IsNullOrEmpty(itemCode))
            {
                s_log.ErrorFormat("Key with name 'ItemCode' is missing", msg.ToXml());
                return;
            }

            //NOTE: this suppose to run without transaction scope (based on required objects)
            SboConnectionString sboConnStr = SboConnectionString.ParseStringToObject(connStrSbo, true);
            // The using block disposes the connection even if the status change throws.
            using (TordeniaDbConnectionDirect p_loDIConnection = TordeniaDbConnectionMgr.GetDirectConnection(sboConnStr))
            {
                p_loDIConnection.Open();
                var inventoryProvider = new TordeniaInventoryProvider(p_loDIConnection);
                // Batch and quality status code are passed as read, possibly null.
                inventoryProvider.ChangeQualityStatusForBatchQC(itemCode, batch, qualityStatusCode, null);
            }
        }
    }
}
