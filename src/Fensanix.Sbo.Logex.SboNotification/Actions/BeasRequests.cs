/*
 * Handles queue notifications for the object types PLP, PLP+PL and PLP+PL+MR. It pulls one integer
 * DocEntry out of the message keys and passes it, with the object type, to
 * BeasIntegrationProvider.ProcessBeasRequest over a direct connection. Before that, it points the
 * shared connection manager at the given SBO connection string and runs startup tasks while the
 * client startup values still report zero quantity decimals. Messages with any other object type,
 * or with a transaction type other than A, are only logged.
 */
#region

using System;
using System.Reflection;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;

#endregion

namespace Fensanix.Sbo.Logex.SboNotification.Actions
{
    public class BeasRequests : INotificationAction
    {
        #region fields

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo)
        {
            // This must come first, because both the startup connection and the later direct
            // connection are taken from this shared manager.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(connStrSbo);

            // When the client startup values report zero quantity decimals, startup tasks run over
            // a short-lived SBO connection before the request is handled.
            if (StartUpValues.GetStartUpValuesForClient().QuantityDecimals == 0)
            {
                using (TordeniaDbConnection startUpConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
                {
                    new TordeniaStartUpProvider(startUpConn).PerformStartupTasks();
                }
            }

            if (msg.ObjectType == "PLP" ||
                msg.ObjectType == "PLP+PL" ||
                msg.ObjectType == "PLP+PL+MR")
            {
                if (msg.TransactionType != "A")
                {
                    s_log.Error($"'{GetType().FullName}' only applies to transaction types 'A', but it gets '{msg.TransactionType}'");
                    return;
                }

                string docEntry = null;
                int intDocEntry = -1;

                // The key's name text, not its value, is read as the DocEntry, and blank names are
                // ignored. For keys named "12", " 12 " and "15", 12 is kept, the trimmed repeat is
                // skipped, and 15 is logged as a warning before the loop stops.
                foreach (QueueMessageKey key in msg.KeyColumns)
                {
                    if (!string.IsNullOrWhiteSpace(key.KeyName))
                    {
                        if (!string.IsNullOrEmpty(docEntry))
                        {
                            if (key.KeyName.Trim() == docEntry) continue;
                            s_log.Warn($"Only one DocEntry can be specified at a time. {docEntry} will be processed, but {key.KeyName} not.");
                            break;
                        }

                        docEntry = key.KeyName.Trim();
                        if (!int.TryParse(docEntry, out intDocEntry))
                        {
                            s_log.Error($"The specified DocEntry '{key.KeyName}' is not an integer!");
                            return;
                        }
                    }
                }

                // -1 serves as the not-found marker, so a key named "-1" is also reported as
                // missing.
                if (intDocEntry == -1)
                {
                    s_log.Error($"'{GetType().FullName}' - There wasn't any DocEntry in the notification message");
                    return;
                }

                using (TordeniaDbConnectionDirect conn = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection(false))
                {
                    var p = new BeasIntegrationProvider(conn);
                    p.ProcessBeasRequest(msg.ObjectType, intDocEntry, false);
                }
            }
            else
            {
                s_log.Error($"'{GetType().FullName}' Unknown object type: '{msg.ObjectType}'");
            }
        }
    }
}
