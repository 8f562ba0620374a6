/*
 * Exports a stock movement when a queue notification arrives. The document id is read from the
 * DocEntry key, and a missing key only produces an error log. Otherwise an inventory provider
 * bound to a newly opened direct connection runs ExportStockMove for that id.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Sbo.Logex.Data.Providers;
using System.Reflection;

namespace Fensanix.Sbo.Logex.SboNotification.Actions.Interfacing
{
    public class TordeniaStockUpdateExportAction : INotificationAction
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
            using (TordeniaDbConnectionDirect dbConnection = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(connStrSbo)))
            {
                dbConnection.Open();
                // The provider is given the connection at construction and ExportStockMove
                // receives none, so the connection must be opened before the provider is used.
                TordeniaInventoryProvider provider = new TordeniaInventoryProvider(dbConnection);
                provider.ExportStockMove(transactionId.Value, null);
            }
        }
    }
}
