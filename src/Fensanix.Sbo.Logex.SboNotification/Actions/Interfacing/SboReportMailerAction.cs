/*
 * Mails a report for the document behind a queue notification. Execute reads the document id from
 * the DocEntry key and stops with an error log if it is missing. It then copies each parameter
 * configured on the notification action into a dictionary keyed by the parameter name with a "P:"
 * prefix. Last, it opens a direct connection from the SBO connection string, gives it to a report
 * provider, and calls MailReport with the message's object type, the document id and those
 * parameters.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Reflection;

namespace Fensanix.Sbo.Logex.SboNotification.Actions.Interfacing
{
    public class SboReportMailerAction : INotificationAction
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
            TordeniaDictionary<string, TordeniaParameterValue> parameters = new TordeniaDictionary<string, TordeniaParameterValue>();
            foreach (NotificationActionParameter ap in action.Parameters)
            {
                TordeniaParameterValue tordeniaParameter = new TordeniaParameterValue();
                // For example, an action parameter named Copies with value 2 is stored under the
                // key "P:Copies" with that value.
                tordeniaParameter.ParameterCode = "P:" + ap.Name;
                tordeniaParameter.ParameterValue = ap.Value;
                parameters.Add(tordeniaParameter.ParameterCode, tordeniaParameter);
            }
            using (TordeniaDbConnectionDirect dbConnection = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(connStrSbo)))
            {
                dbConnection.Open();
                TordeniaReportProvider provider = new TordeniaReportProvider(dbConnection);
                provider.MailReport(msg.ObjectType, transactionId.Value, null, parameters, dbConnection);
            }
        }
    }
}
