using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using log4net.Appender;
using Xunit;

namespace Fensanix.Tests.Notification
{
    /// <summary>
    /// The notification service's queue listener on the company database (stubs/db, company SBOTEST or
    /// FENSANIX_COMPANY_DB): it reads TORDENIA_NOTQ over the direct connection, oldest row first, runs the
    /// matching actions of each row and deletes it.
    /// </summary>
    public class QueueListenerTests
    {
        internal const string LogAction = "Fensanix.Foundation.SboNotification.Actions.NotificationActionLog, Fensanix.Foundation.SboNotification";

        internal static string Setting(string name, string fallback)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        /// <summary>The service host's connection string, for the test company.</summary>
        internal static string ConnectionString
        {
            get
            {
                string company = Setting("FENSANIX_COMPANY_DB", "SBOTEST");
                return "Server=" + Setting("FENSANIX_COMPANY_SERVER", "127.0.0.1:5432") + ";CompanyDB=" + company + ";DbUserName=" + company +
                    ";DbPassword=FIXED_" + Setting("FENSANIX_DB_PASSWORD", "fensanix") + ";UserName=" + Setting("FENSANIX_SBO_USER", "manager") +
                    ";Password=FIXED_" + Setting("FENSANIX_SBO_PASSWORD", "manager") + ";ServerType=HANA";
            }
        }

        /// <summary>
        /// A listener as the host builds it from its config (the constructor itself reads the host's
        /// .exe.config, which the test runner has not): its actions, the company and its signed-in user, and
        /// no pause between polls.
        /// </summary>
        internal static QueueListener Listener(params NotificationAction[] actions)
        {
            return Listener(ConnectionString, actions);
        }

        /// <summary>A listener on the company of the given connection string.</summary>
        internal static QueueListener Listener(string connectionString, params NotificationAction[] actions)
        {
            TordeniaDbConnectionMgr.GI.SetConnectionSource(connectionString);
            using (SboConnection conn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                SboHelper.SboUsername = conn.SboUserName;
            }
            var listener = (QueueListener)FormatterServices.GetUninitializedObject(typeof(QueueListener));
            typeof(QueueListener).GetField("m_settings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(listener, new Settings { Actions = actions });
            typeof(QueueListener).GetField("m_connStrSbo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(listener, connectionString);
            return listener;
        }

        /// <summary>The company with the product's queue table (it comes with the product's database update).</summary>
        internal static SboConnection OpenCompany()
        {
            SboConnection connection = Customers.IxneTorTests.OpenCompany();
            connection.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaNotificationQueueTable));
            return connection;
        }

        [Fact]
        public void Listener_TakesTheQueuedRowsOldestFirst_RunsTheMatchingActionsOfEachAndDeletesIt()
        {
            string tag = "N" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (SboConnection connection = OpenCompany())
            {
                connection.InvokeMethodInTransactionWithRetries<object>((conn, parameters) =>
                {
                    var queue = new TordeniaNotificationQueueProvider(conn);
                    queue.Enqueue(TordeniaNotificationQueueAction.Add, tag + "B", "7", TordeniaNotificationQueueSource.BusinessObjectProvider, "");
                    queue.Enqueue(TordeniaNotificationQueueAction.Update, tag + "A", "3", TordeniaNotificationQueueSource.BusinessObjectProvider, "E");
                    queue.Enqueue(TordeniaNotificationQueueAction.Close, tag + "B", "5", TordeniaNotificationQueueSource.BusinessObjectProvider, "");
                    return null;
                });
            }
            var appender = new MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(appender);

            // a provider's row carries no sender type: its source letter stands for it
            Listener(
                new NotificationAction { SenderType = "P", ObjectType = tag + "B", TransactionType = "*", Logic = LogAction },
                new NotificationAction { SenderType = "*", ObjectType = tag + "A", TransactionType = "U", Logic = LogAction },
                new NotificationAction { SenderType = "*", ObjectType = tag + "A", TransactionType = "A", Logic = LogAction }).Execute();

            Assert.Equal(new[] {
                "senderType P, objectType " + tag + "B, transactionType A, KeyColumns( ='7' )",
                "senderType P, objectType " + tag + "A, transactionType U, KeyColumns( ='3' )",
                "senderType P, objectType " + tag + "B, transactionType L, KeyColumns( ='5' )" },
                appender.GetEvents().Select(e => e.RenderedMessage).Where(m => m.Contains(tag))
                    .Select(m => m.Substring("Execute(?) with ".Length, m.IndexOf(", Parameters") - "Execute(?) with ".Length)).ToArray());
            using (SboConnection connection = OpenCompany())
            using (var rs = SboRecordsetHelper.RunQuery(Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(typeof(QueueListenerTests)), "SELECT COUNT(*) AS \"Left\" FROM \"TORDENIA_NOTQ\" WHERE \"ObjectType\" LIKE @1", connection,
                new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>("@1", tag + "%") }))
            {
                Assert.Equal(0, rs.GetTypedValue<int>("Left"));
            }
        }
    }
}
