/*
 * Reacts to a queued notification by reading its DocEntry key and, on a freshly opened connection,
 * having the purchase delivery note provider add a sample order for that document inside a
 * transaction run with retries. Messages whose transaction type isn't "A", or that lack the key,
 * are logged and skipped.
 */
using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;
namespace Fensanix.Sbo.Logex.SboNotification.Actions
{
    public class CreateSampleOrder : INotificationAction
	{
	    public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo)
	    {
            if (msg.TransactionType != "A")
            {
                s_log.InfoFormat("'{0}' only applies to transaction types 'A'", GetType().FullName);
                return;
            }

            int? purchaseDeliveryDocEntry = null;
            // If several keys are named DocEntry, the last one wins.
            foreach (QueueMessageKey qmk in msg.KeyColumns)
            {
                if (qmk.KeyName == "DocEntry")
                {
                    purchaseDeliveryDocEntry = Convert.ToInt32(qmk.KeyValue);
                }
            }
            if (!purchaseDeliveryDocEntry.HasValue)
            {
                s_log.ErrorFormat("Key with name 'DocEntry' is missing", msg.ToXml());
                return;
            }

	        using (SboConnection sboCon = new SboConnection(connStrSbo))
	        {
	            sboCon.Open();
                DelegateWithTordeniaDbConnection<object> method = (conn, subParameters) =>
				{
					// The lambda gets its connection from the transaction helper, not from sboCon
					// directly, so it is type-checked before the cast.
					Validate.IsOfType(conn, "Connection", typeof(SboConnection));
                    // The connection passed in is cast to SboConnection.
                    var provider = new TordeniaPurchaseDeliveryNoteProvider((SboConnection) conn);
				    provider.AddSampleOrder(purchaseDeliveryDocEntry.Value);
                    // The helper's result is not used here, so the delegate returns null.
                    return null;
				};

				sboCon.InvokeMethodInTransactionWithRetries(method);
	        }
		}

	    private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
	}
}
