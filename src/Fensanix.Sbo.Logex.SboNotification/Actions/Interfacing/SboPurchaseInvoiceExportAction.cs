/*
 * Exports a purchase invoice when its notification is processed. Execute finds the DocEntry key in
 * the queue message and logs an error and stops if none is present. Otherwise it opens a direct
 * connection parsed from the SBO connection string and hands the document id to the purchase
 * invoice provider.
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
    public class SboPurchaseInvoiceExportAction : INotificationAction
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

            // Only a missing key fails this test; any key that converts, including one converting
            // to 0, goes on to the export.
            if (!transactionId.HasValue)
            {
                s_log.ErrorFormat("Key with name 'DocEntry' is missing", msg.ToXml());
                return;
            }

            using (TordeniaDbConnectionDirect dbConnection = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(connStrSbo)))
            {
                dbConnection.Open();

                TordeniaPurchaseInvoiceProvider provider = new TordeniaPurchaseInvoiceProvider();
                provider.Export(transactionId.Value, null, dbConnection);
            }
        }
    }
}
