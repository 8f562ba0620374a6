/*
 * Handles a queue notification for a newly added sales delivery. It reads the DocEntry key from
 * the message, opens a direct database connection from the given connection string, and exports
 * that document inside a transaction. Messages of other transaction types are logged and ignored.
 * A failed attempt is retried with a fresh connection, up to three attempts, and the last failure
 * is rethrown.
 */
using System;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Foundation.Diagnostics; 
using Fensanix.Sbo.Logex.SelvoRix.Providers;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation;
using System.Reflection;

namespace Fensanix.Sbo.Logex.SelvoRix.SboNotification.Actions
{
    public class SalesDeliveryCreateTNT : INotificationAction
    {
        #region Members

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Members


        #region Public Methods
        
        public void Execute(NotificationAction action, QueueMessage msg, String connStrSbo)
        {
            // Any other transaction type returns after an info log, without throwing.
            if (msg.TransactionType != "A")
            {
                s_log.InfoFormat("'{0}' only applies to transaction types 'A'", GetType().FullName);
                return;
            }
            
            Int32? salesDeliveryDocEntry = null;
            foreach (QueueMessageKey key in msg.KeyColumns)
            {
                // If several keys are named DocEntry, the last one read wins.
                if (key.KeyName == "DocEntry")
                {
                    salesDeliveryDocEntry = Convert.ToInt32(key.KeyValue);
                }
            }
            if (salesDeliveryDocEntry == null)
            {
                throw new FensanixException(String.Format("Key with name 'DocEntry' is missing", msg.ToXml()));
            }

            int retryCount = 3;
            // Example: attempts 1 and 2 throw, are logged and loop on; a throw on attempt 3
            // reaches the rethrow. A success on any attempt reaches the break.
            for (int attemptCount = 1; attemptCount <= retryCount; attemptCount++)
            {
                try
                {
                    // The using block disposes the connection at the end of each attempt, so every
                    // retry opens a new one.
                    using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(connStrSbo)))
                    {
                        conn.Open();
                        conn.InvokeMethodInTransactionWithRetries(
                            (TordeniaDbConnection conn1, Object[] subParameters) => {
                                TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(conn1);
                                generalProvider.Export(salesDeliveryDocEntry.Value, null);
                                return true;
                            });
                    }
                }
                catch (Exception ex)
                {
                    s_log.Warn($"Unexpected exception on attempt {attemptCount}", ex);
                    if (attemptCount == retryCount)
                    {
                        throw;
                    }
                    continue;
                }
                // Reached only when the attempt did not throw, so no further attempts run.
                break;
            }
        }
    }
    #endregion Public Methods
}
