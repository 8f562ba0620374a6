/*
 * Sends one purchase order to export per queue notification. The order's id comes from the
 * message's DocEntry key, and absence of that key is logged as an error and ends processing.
 * Otherwise a direct connection is built from the SBO connection string, opened, and used by the
 * purchase order provider's Export.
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
    public class SboPurchaseOrderExportAction : INotificationAction
    {
        /// <summary>
        /// The logger comes from LogProviderCommon rather than LogProvider and is keyed to this
        /// class through reflection on the current method.
        /// </summary>
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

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
                TordeniaPurchaseOrderProvider provider = new TordeniaPurchaseOrderProvider();
                provider.Export(transactionId.Value, null, dbConnection);
            }
        }
    }
}
