/*
 * Exports a stock transfer for each queue notification it receives and also offers a default
 * action definition. Execute takes the document id from the DocEntry key and logs an error and
 * stops if none is present. Otherwise it hands the id and an opened direct connection to the stock
 * transfer provider's Export.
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
    public class SboWarehouseTransferExportAction : INotificationAction
    {
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Builds a new one-element array on every call, whose single action has ObjectType "67"
        /// and TransactionType "A". No other fields are set, so they keep NotificationAction's
        /// defaults.
        /// </summary>
        public static NotificationAction[] GetDefaultActions()
        {
            NotificationAction[] defaultActions = new NotificationAction[1];
            defaultActions[0] = new NotificationAction();
            defaultActions[0].ObjectType = "67";
            defaultActions[0].TransactionType = "A";
            return defaultActions;
        }

        public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo)
        {
            int? transactionId = null;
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
                TordeniaStockTransferProvider provider = new TordeniaStockTransferProvider();
                provider.Export(transactionId.Value, null, dbConnection);
            }
        }
    }
}
