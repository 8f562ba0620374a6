/*
 * Routes a queued notification message to a warehouse-automation or proof-of-delivery export,
 * chosen by the message's object type. GetDefaultActions supplies one action whose object and
 * transaction types are both "*". Execute first sets the shared connection manager to the given
 * SBO connection string. It then opens one connection, which is handed to the chosen provider and
 * disposed when the call ends. Messages whose BlockEffects list contains "E" do nothing, as do
 * object types not handled by the switch.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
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
    /// Notification queue interface
    /// </summary>
    public class NotificationQueue : INotificationAction
    {
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets the default actions.
        /// </summary>
        /// <returns>List of default notification actions</returns>
        public static NotificationAction[] GetDefaultActions()
        {
            NotificationAction[] actions = new NotificationAction[1];
            actions[0] = new NotificationAction();
            actions[0].ObjectType = "*";
            actions[0].TransactionType = "*";

            return actions;
        }

        /// <summary>
        /// Executes notification action for specified message and action type.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="msg">The message.</param>
        /// <param name="connStrSbo">The SBO connection string.</param>
        public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo)
        {
            // The source must be set before the connection is requested, because
            // GetOpenDbConnection below reads it from the same shared manager instance.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(connStrSbo);

            using (TordeniaDbConnection connSbo = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
            {
                // BlockEffects is split on commas and compared exactly: "A,E" yields "E" and skips
                // the export, but "A, E" yields " E", which does not match, so the export runs.
                if (Array.IndexOf(msg.BlockEffects.Split(','), "E") < 0)
                {
                    TordeniaDictionary<DocumentRef, string> docRefs;

                    switch (msg.ObjectType)
                    {
                        case "WA.MVHE":
                            {
                                TordeniaOseWarehouseAutomationProvider provider = new TordeniaOseWarehouseAutomationProvider(connSbo);

                                docRefs = new TordeniaDictionary<DocumentRef, string>(1);
                                // Only the first key column is used, converted to an int document
                                // number; the one-entry dictionary pairs that document with the
                                // message's transaction type.
                                docRefs.Add(new DocumentRef(msg.ObjectType, Convert.ToInt32(msg.KeyColumns[0].KeyValue)), msg.TransactionType);

                                provider.ExportMoves(docRefs, false, connSbo);
                            }
                            break;

                        case "WA.PLHE":
                            {
                                TordeniaOseWarehouseAutomationProvider provider = new TordeniaOseWarehouseAutomationProvider(connSbo);
                                // Pick lists are exported by key alone, so the transaction type is
                                // not passed on.
                                provider.ExportPickList(Convert.ToInt32(msg.KeyColumns[0].KeyValue), null, false);

                                break;
                            }

                        case "TORDENIA_MOHE_TORDENIA_OSWA":
                            {
                                TordeniaOseWarehouseAutomationProvider provider = new TordeniaOseWarehouseAutomationProvider(connSbo);
                                docRefs = new TordeniaDictionary<DocumentRef, string>(1);
                                docRefs.Add(new DocumentRef(msg.ObjectType, Convert.ToInt32(msg.KeyColumns[0].KeyValue)), msg.TransactionType);

                                provider.ExportMoveOrders(docRefs, false, connSbo);

                                break;
                            }

                        case "POD_RTHE":
                            {
                                TordeniaPODProvider provider = new TordeniaPODProvider(connSbo);
                                // The same open connection goes to both the provider constructor
                                // and Export.
                                provider.Export(Convert.ToInt32(msg.KeyColumns[0].KeyValue), null, connSbo);
                                break;
                            }

                        default:
                            // Unhandled object types return quietly; leaving the using block still
                            // disposes the open connection.
                            return;
                    }
                }
            }
        }
    }
}
