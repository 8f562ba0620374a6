/*
 * Contract for pluggable notification logic: QueueListener creates the class named by an action's
 * Logic attribute through its parameterless constructor. It then calls Execute with the matched
 * action, the dequeued message and the SBO connection string.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;

namespace Fensanix.Foundation.SboNotification
{
   /////////////////////////////////////////////////////////////////
   ///// Interface
   /////////////////////////////////////////////////////////////////
   public interface INotificationAction
   {
      void Execute(NotificationAction action,
                   QueueMessage msg,
                   string connStrSbo);
   }
}
