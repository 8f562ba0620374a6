/*
 * Decommissions serial numbers for the document named in a queue notification. The DocEntry key
 * gives its id, and a missing key is logged as an error and ends the call. Otherwise a direct
 * connection is opened and the track-and-trace provider's DecommissionSerialNumbers runs with that
 * id.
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
    public class TordeniaDecommissionSerialNumbersExportAction : INotificationAction
    {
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
            // The connection is held in a TordeniaDbConnection variable and given both to the
            // provider's constructor and to DecommissionSerialNumbers; the using block disposes it
            // afterwards.
            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(connStrSbo)))
            {
                dbConnection.Open();
                TordeniaTrackAndTraceProvider provider = new TordeniaTrackAndTraceProvider(dbConnection);
                provider.DecommissionSerialNumbers(transactionId.Value, null, dbConnection);
            }
        }
    }
}
