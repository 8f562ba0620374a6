/*
 * Reacts to a newly added production order by reading its DocEntry from the message keys. It then
 * copies user-defined fields from the order's bill of materials onto the order inside a retried
 * SBO transaction. GetDefaultActions supplies the single subscription this needs: object type 202
 * with transaction type A.
 */
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using System;
using System.Reflection;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.SboNotification.Actions
{
    /// <summary>
    /// Copy UDFs from BOM to new Production Order
    /// </summary>
    public class NewProdOrderCopyUDFsFromBOM : INotificationAction
    {
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static NotificationAction[] GetDefaultActions()
        {
            var slotActions = new NotificationAction[] { new NotificationAction() };
            slotActions[0].ObjectType = "202"; //Production Order
            slotActions[0].TransactionType = "A"; //Adding new Production Order
            return slotActions;
        }

        public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo)
        {
            const string STRINGKEYNAME = "DocEntry";

            if (msg.TransactionType != "A")
            {
                s_log.InfoFormat("'{0}' only applies to transaction type 'A'", this.GetType().FullName);
                return;
            }

            // If several keys are named DocEntry, the last one wins. A value that Convert.ToInt32
            // cannot read throws out of Execute.
            int? prodOrderDocEntry = null;
            foreach (var key in msg.KeyColumns)
            {
                if (key.KeyName == STRINGKEYNAME)
                {
                    prodOrderDocEntry = Convert.ToInt32(key.KeyValue);
                }
            }
            if (!prodOrderDocEntry.HasValue)
            {
                s_log.ErrorFormat("Key with name '" + STRINGKEYNAME + "' is missing", msg.ToXml());
                return;
            }
            using (SboConnection conn = new SboConnection(connStrSbo))
            {
                conn.Open();
                // The copy runs through InvokeMethodInTransactionWithRetries, which hands the
                // connection back as db. The delegate returns null because the copy is only wanted
                // for its effect on the database.
                conn.InvokeMethodInTransactionWithRetries<Object>((db, _) =>
                {
                    var prodOrderProv = new TordeniaProductionOrderProvider((SboConnection)db);
                    prodOrderProv.CopyUDFsFromBOM(prodOrderDocEntry.Value, SboProductionOrderOriginTypes.BillOfMaterials);
                    return null;
                });
            }
        }
    }
}
