/*
 * Exports a sales credit note in response to a queue notification. The message's DocEntry key
 * gives the document id, and a missing key only produces an error log. Otherwise the id goes, with
 * a newly opened direct connection, to the sales credit note provider's Export.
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
    public class SboSalesCreditNoteExportAction : INotificationAction
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo)
        {
            int? transactionId = null;
            
            // Key names are compared case-sensitively, and later DocEntry keys overwrite earlier
            // ones.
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

                TordeniaSalesCreditNoteProvider provider = new TordeniaSalesCreditNoteProvider();
                // The using block closes the connection after Export returns or throws.
                provider.Export(transactionId.Value, null, dbConnection);
            }
        }
    }
}
