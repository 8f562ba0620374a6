using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.SelvoRix.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.SelvoRix.Providers;
using TordeniaGeneralProvider = Fensanix.Sbo.Logex.SelvoRix.Providers.TordeniaGeneralProvider;
using log4net.Appender;
using log4net.Core;
using Xunit;

namespace Fensanix.Tests.CustomersC
{
    /// <summary>
    /// SelvoRix's carrier (TNT) export of a delivery and its notification action, on the company database
    /// that stubs/db/setup.sh makes. The four views the export reads (TORDENIA_PELSALIA_TNT_ADDRESS, _CONS,
    /// _PACK, _ARTICLE) come from SQL scripts SelvoRix's assembly embeds, in SQL Server's form (Customers/SqlServerSetUpsTests).
    /// </summary>
    public class SelvoRixTests
    {
        // the test company (FENSANIX_COMPANY_SERVER / FENSANIX_COMPANY_DB, else SBOTEST), as the other tests take it
        static readonly string ConnStr = Fensanix.Tests.ToolsJobs.ToolJob.ConnectionString;

        /// <summary>
        /// The service's dispatch of one message to the action as its config names it; returns what was logged.
        /// </summary>
        static LoggingEvent[] Dispatch(QueueMessage msg, string connStr = null)
        {
            var action = new NotificationAction
            {
                SenderType = "*", ObjectType = "15", TransactionType = "*",
                Logic = "Fensanix.Sbo.Logex.SelvoRix.SboNotification.Actions.SalesDeliveryCreateTNT, Fensanix.Sbo.Logex.SelvoRix"
            };
            var listener = (QueueListener)FormatterServices.GetUninitializedObject(typeof(QueueListener));
            typeof(QueueListener).GetField("m_settings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(listener, new Settings { Actions = new[] { action } });
            typeof(QueueListener).GetField("m_connStrSbo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(listener, connStr ?? ConnStr);
            var appender = new MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(appender);
            typeof(QueueListener).GetMethod("Execute", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(QueueMessage) }, null).Invoke(listener, new object[] { msg });
            return appender.GetEvents();
        }

        static QueueMessage Delivery(string transactionType, string keyName, string keyValue)
        {
            return new QueueMessage("SboToTordenia", "1", Fensanix.Tests.ToolsJobs.ToolJob.Company, "15", transactionType, new[] { new QueueMessageKey(keyName, keyValue) });
        }

        static LoggingEvent Failure(LoggingEvent[] events)
        {
            return events.FirstOrDefault(e => e.RenderedMessage.StartsWith("Failed to execute NotificationAction"));
        }

        /// <summary>
        /// The interface monitor's tables as the product's database update makes them, and the interface
        /// type the export writes (code 0, which no part of the tree registers).
        /// </summary>
        static void SetUpMonitor(SboConnection connection)
        {
            foreach (Type table in new[] { typeof(TordeniaInterfaceTypeTable), typeof(TordeniaInterfaceMonitorTable), typeof(TordeniaInterfaceMonitorLineTable) })
                connection.DbTool.CreateUpdateTableNotInTransaction(table);
            var types = new TordeniaInterfaceTypeProvider(connection);
            if (types.GetBO("0") == null)
            {
                var type = types.GetNewBO();
                type.Code = "0";
                type.Name = "TNT conversion";
                QualaRexTests.InTransaction(connection, () => types.AddBO(type));
            }
        }

        static int[] MonitorEntries(SboConnection connection, int docEntry)
        {
            var rs = Customers.IxneTorTests.RunQuery(connection, "SELECT \"DocEntry\" FROM \"TORDENIA_IMHE\" WHERE \"LinkedDocEntry\" = " + docEntry + " ORDER BY \"DocEntry\"");
            var entries = new System.Collections.Generic.List<int>();
            for (; !rs.EoF; rs.MoveNext())
                entries.Add(Convert.ToInt32(rs.Fields.Item(0).Value));
            return entries.ToArray();
        }

        [Fact]
        public void Export_RecordsEachCarrierFileRunInTheInterfaceMonitorAndCountsRetries()
        {
            using (var connection = Customers.IxneTorTests.OpenCompany())
            {
                SetUpMonitor(connection);
                // the views as SelvoRix's set-up makes them (Customers/SqlServerSetUpsTests)
                using (var sqlServer = SqlServer.SqlServerCompany.Open(SqlServer.SqlServerCompany.Company))
                    CustomerJobs.CustomerScriptsTests.CreateViews(sqlServer, typeof(Fensanix.Sbo.Logex.SelvoRix.BusinessObjects.PelsaliaBoxType).Assembly, "Fensanix.Sbo.Logex.SelvoRix.Scripts.Views.",
                        "TORDENIA_PELSALIA_TNT_ADDRESS", "TORDENIA_PELSALIA_TNT_ARTICLE", "TORDENIA_PELSALIA_TNT_CONS", "TORDENIA_PELSALIA_TNT_PACK");
                int docEntry = new Random().Next(1000000, int.MaxValue);

                QualaRexTests.InTransaction(connection, () => new TordeniaGeneralProvider(connection).Export(docEntry, null));

                // one entry per carrier file; the views have no rows for the document, so each run writes no file
                int[] entries = MonitorEntries(connection, docEntry);
                Assert.Equal(4, entries.Length);
                var monitor = new TordeniaInterfaceMonitorProvider(connection);
                foreach (int entry in entries)
                {
                    using (TordeniaInterfaceMonitor run = monitor.GetBO(entry))
                    {
                        Assert.Equal("0", run.InterfaceTypeCode);
                        Assert.Equal(TordeniaInterfaceMonitorDirection.Export, run.Direction);
                        Assert.Equal(TordeniaInterfaceMonitorStatus.Processed, run.InterfaceStatus);
                        Assert.Equal(TordeniaInterfaceMonitorProcessType.Processed, Assert.Single(run.Lines).ProcessType);
                    }
                }

                // a run again on an entry counts a retry and adds its line to the same entry
                QualaRexTests.InTransaction(connection, () => new TordeniaGeneralProvider(connection).Export(docEntry, TordeniaGeneralProvider.ExportType.Address, entries[0], connection));
                using (TordeniaInterfaceMonitor run = monitor.GetBO(entries[0]))
                {
                    Assert.Equal(1, run.NumberOfRetries);
                    Assert.Equal(2, run.Lines.Count);
                }
                Assert.Equal(entries, MonitorEntries(connection, docEntry));
            }
        }

        [Fact]
        public void ArticleFile_PadsEachColumnToItsWidthAndEndsEachRowWithItsNewLine()
        {
            using (var connection = Customers.IxneTorTests.OpenCompany())
            {
                using (var sqlServer = SqlServer.SqlServerCompany.Open(SqlServer.SqlServerCompany.Company))
                    CustomerJobs.CustomerScriptsTests.CreateViews(sqlServer, typeof(Fensanix.Sbo.Logex.SelvoRix.BusinessObjects.PelsaliaBoxType).Assembly, "Fensanix.Sbo.Logex.SelvoRix.Scripts.Views.", "TORDENIA_PELSALIA_TNT_ARTICLE");
                // a delivery of one line to a customer whose code fits the article file's customer id (4 characters)
                string code = "A" + new Random().Next(0x100, 0xfff).ToString("X");
                var customer = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                if (!customer.GetByKey(code))
                {
                    customer.CardCode = code;
                    Assert.Equal(0, customer.Add());
                }
                var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                if (!item.GetByKey(code))
                {
                    item.ItemCode = code;
                    item.ItemName = "Article";
                    Assert.Equal(0, item.Add());
                }
                var delivery = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oDeliveryNotes);
                delivery.CardCode = code;
                delivery.Lines.ItemCode = code;
                delivery.Lines.Quantity = 2;
                delivery.Lines.WarehouseCode = "01";
                Assert.Equal(0, delivery.Add());

                new TordeniaGeneralProvider(connection).ExportFile(int.Parse(connection.Company.GetNewObjectKey()), TordeniaGeneralProvider.ExportType.Article, out byte[] bytes, out string fileName, connection);

                // 31 columns, 596 characters, the last two the package and article sequence (30 and 8 wide), then the row's new line
                string text = new System.IO.StreamReader(new System.IO.MemoryStream(bytes)).ReadToEnd();
                Assert.Equal("tntartcl.txt", fileName);
                Assert.Equal(596 + 2 * Environment.NewLine.Length, text.Length);
                Assert.EndsWith("1".PadRight(30) + "1".PadRight(8) + Environment.NewLine + Environment.NewLine, text);
            }
        }

        [Fact]
        public void BoxTypeLink_KeepsTheBoxTypeAndQuantityOfALogisticUnit()
        {
            using (var connection = Customers.IxneTorTests.OpenCompany())
            {
                // the link table as SelvoRix's set-up (AddUpdateScript.SelvoRix) makes it, beside the product's
                // logistic units it refers to; the set-up's box type user table is not made here: its name
                // (TORDENIA_CYTATOR_BXTY, 21 characters) does not fit the company's 20-character table names
                connection.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaLogisticUnitIDTable));
                connection.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaLinkLuidBoxTypeTable));

                var provider = new TordeniaLinkLuidBoxTypeProvider(connection);
                var link = provider.GetNewBO();
                link.BoxCode = "BOX" + new Random().Next(10000, 99999);
                link.Quantity = 3;
                string key = null;
                QualaRexTests.InTransaction(connection, () => key = provider.AddBO(link));

                using (var saved = provider.GetBO(int.Parse(key)))
                {
                    Assert.Equal(link.BoxCode, saved.BoxCode);
                    Assert.Equal(3d, saved.Quantity);
                    Assert.Null(saved.LogisticUnitIdentKey);
                }
            }
        }

        [Fact]
        public void DeliveryAction_ExportsOnlyAddedDeliveriesAndNeedsTheirDocEntry()
        {
            LoggingEvent[] updated = Dispatch(Delivery("U", "DocEntry", "1"));
            Assert.Null(Failure(updated));
            Assert.Contains(updated, e => e.RenderedMessage.EndsWith("SalesDeliveryCreateTNT' only applies to transaction types 'A'"));

            Assert.Equal("Key with name 'DocEntry' is missing", Failure(Dispatch(Delivery("A", "LineNum", "1"))).ExceptionObject.Message);
        }

        [Fact]
        public void DeliveryAction_TriesTheExportThreeTimesThenFails()
        {
            // the company refuses the sign-in, so every attempt fails
            LoggingEvent[] events = Dispatch(Delivery("A", "DocEntry", "1"), ConnStr.Replace("DbPassword=FIXED_", "DbPassword=FIXED_wrong"));

            Assert.Equal(new[] { "Unexpected exception on attempt 1", "Unexpected exception on attempt 2", "Unexpected exception on attempt 3" },
                events.Where(e => e.Level == Level.Warn && e.RenderedMessage.StartsWith("Unexpected exception")).Select(e => e.RenderedMessage));
            Assert.NotNull(Failure(events));
        }
    }
}
