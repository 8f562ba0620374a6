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
    /// Represents a notification action that exports sales deliveries.
    /// This uses direct connection to SBO.
    /// </summary>
    public class SboSalesDeliveryExportAction : INotificationAction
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
            // If several keys are named "DocEntry", the last one is used; a value that is not
            // numeric makes Convert.ToInt32 throw.
            foreach (var key in msg.KeyColumns)
            {
                if (key.KeyName == "DocEntry")
                {
                    docEntry = Convert.ToInt32(key.KeyValue);
                }
            }

            if (docEntry == null)
            {
                // The message XML is given as an argument but the format string has no
                // placeholder, so it is not written to the log.
                s_log.ErrorFormat("Key with name 'DocEntry' is missing", msg.ToXml());

                return;
            }

            using (TordeniaDbConnectionDirect directConnection = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(connStrSbo, true)))
            {
                // Opened before the export; disposal at the end of the using block closes it even
                // when the export fails.
                directConnection.Open();
                TordeniaSalesDeliveryNoteProvider.Export(docEntry.Value, null, directConnection);
            }
        }
    }
}
