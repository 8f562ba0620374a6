/*
 * Exports one business partner when a queue notification arrives. Execute reads the CardCode key
 * from the message and stops with an error log if that key is absent or empty. Otherwise it opens
 * a direct connection built from the SBO connection string and passes the code to the business
 * partner provider's Export.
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
    public class SboBusinessPartnerExportAction : INotificationAction
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo)
        {
            string businessPartnerCode = null;

            // The loop does not stop at the first match, so if the message carries CardCode twice,
            // the last value wins.
            foreach (QueueMessageKey key in msg.KeyColumns)
            {
                if (key.KeyName == "CardCode")
                    businessPartnerCode = Convert.ToString(key.KeyValue);
            }

            if (string.IsNullOrEmpty(businessPartnerCode))
            {
                s_log.ErrorFormat("Key with name 'CardCode' is missing", msg.ToXml());
                return;
            }

            // The using block disposes the connection even when Open or Export throws.
            using (TordeniaDbConnectionDirect dbConnection = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(connStrSbo)))
            {
                dbConnection.Open();

                TordeniaBusinessPartnerProvider provider = new TordeniaBusinessPartnerProvider();
                provider.Export(businessPartnerCode, null, null, dbConnection);
            }
        }
    }
}
