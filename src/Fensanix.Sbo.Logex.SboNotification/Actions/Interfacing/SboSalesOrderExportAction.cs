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
    /// <summary>
    /// Represents a notification action that exports sales orders.
    /// This uses direct connection to SBO.
    /// </summary>
    public class SboSalesOrderExportAction : INotificationAction
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Executes notification action for specified message and action type.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="msg">The message.</param>
        /// <param name="connStrSbo">The SBO connection string.</param>
        public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo)
        {
            int? docEntry = null;
            // The last key named "DocEntry" wins if the message carries it more than once; a
            // non-numeric value throws from Convert.ToInt32.
            foreach (var key in msg.KeyColumns)
            {
                if (key.KeyName == "DocEntry")
                {
                    docEntry = Convert.ToInt32(key.KeyValue);
                }
            }

            // Without a DocEntry key nothing is exported; the message is only logged.
            if (docEntry == null)
            {
                // The format string has no placeholder, so the message XML passed here does not
                // appear in the logged text.
                s_log.ErrorFormat("Key with name 'DocEntry' is missing", msg.ToXml());

                return;
            }

            using (TordeniaDbConnectionDirect directConnection = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(connStrSbo, true)))
            {
                // The direct connection must be opened before the provider uses it, and the using
                // block disposes it even if the export throws.
                directConnection.Open();
                TordeniaSalesOrderProvider tordeniaSalesOrderProvider = new TordeniaSalesOrderProvider();
                tordeniaSalesOrderProvider.Export(docEntry.Value, null, directConnection);
            }
        }
    }
}
