/*
 * Writes one info log entry that describes an incoming queue message and the parameters of the
 * action that handled it. GetDefaultActions returns a single wildcard action that matches every
 * object and transaction type. Execute builds comma-separated key and parameter lists and passes
 * them to a static logger.
 */
using System.Reflection;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.SboNotification.Actions
{
    public class NotificationActionLog : INotificationAction
    {
        /// <summary>
        /// Log logger element for static methods.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static NotificationAction[] GetDefaultActions()
        {
            return new NotificationAction[1]
            {
                new NotificationAction() { ObjectType = "*", TransactionType = "*" }
            };
        }

        public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo)
        {
            string sKeys = string.Empty;
            // With no keys the string is set to ", " so that trimming two characters later gives
            // an empty list instead of throwing.
            if (msg.KeyColumns != null && msg.KeyColumns.Length > 0)
            {
                for (int i = 0; i < msg.KeyColumns.Length; i++)
                {
                    // Each pair carries a leading ", ", so keys A=1 and B=2 give ", A='1', B='2'".
                    sKeys += ", " + msg.KeyColumns[i].KeyName + "='" + msg.KeyColumns[i].KeyValue + "'";
                }
            }
            else sKeys = ", ";

            string sParams = string.Empty;
            if (action.Parameters != null && action.Parameters.Length > 0)
            {
                for (int i = 0; i < action.Parameters.Length; i++)
                {
                    sParams += ", " + action.Parameters[i].Name + "='" + action.Parameters[i].Value + "'";
                }
            }
            else sParams = ", ";

            // Substring(2) removes the leading separator from both lists, turning ", A='1', B='2'"
            // into "A='1', B='2'".
            s_log.InfoFormat("Execute(?) with senderType {0}, objectType {1}, transactionType {2}, KeyColumns( {3} ), Parameters( {4} )", msg.SenderType, msg.ObjectType, msg.TransactionType, sKeys.Substring(2), sParams.Substring(2));
        }
    }
}
