/*
 * Handles purchase return notifications by reading the DocEntry key of the queue message and
 * logging an error and returning when it is missing. Otherwise it exports that return document
 * through the purchase return provider over a direct connection opened from the SBO connection
 * string.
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
    public class SboPurchaseReturnExportAction : INotificationAction
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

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

            // Open must succeed before the provider runs; an exception from either leaves Execute
            // after the using block disposes the connection.
            using (TordeniaDbConnectionDirect dbConnection = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(connStrSbo)))
            {
                dbConnection.Open();

                TordeniaPurchaseReturnProvider provider = new TordeniaPurchaseReturnProvider();
                provider.Export(transactionId.Value, null, dbConnection);
            }
        }
    }
}
