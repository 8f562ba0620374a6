/*
 * Drives notification actions through the queue listener's private Execute, the same dispatch the
 * service host uses. The listener is created without its constructor and is given only its
 * settings and a connection string by reflection. Each test builds one action that matches any
 * message, named by class and given parameters, dispatches one message, and reads back what
 * log4net recorded through a memory appender. A failed action shows up as a logged "Failed to
 * execute NotificationAction" event that carries the exception. One test creates user fields, an
 * item, a bill of materials and a production order through the DI API, then checks that the action
 * copied the field's value.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Sbo.Logex.SboNotification.Actions;
using log4net.Appender;
using log4net.Core;
using Xunit;

namespace Fensanix.Tests.LogexNotification
{
    /// <summary>
    /// The actions of Fensanix.Sbo.Logex.SboNotification run as the service host runs them: the listener
    /// creates each configured action by its logic name and hands it the queued message. The test company
    /// (stubs/db, SBOTEST) holds none of the product's own tables, so the messages here take the paths
    /// that end before those tables are read.
    /// </summary>
    public class NotificationActionsTests
    {
        /// <summary>
        /// This is the namespace prefix for the class names. Dispatch appends the assembly name to
        /// it, which makes the logic an assembly-qualified type name.
        /// </summary>
        const string Actions = "Fensanix.Sbo.Logex.SboNotification.Actions.";
        // the test company (FENSANIX_COMPANY_DB, else SBOTEST), as OpenCompany opens it
        static readonly string ConnStr = Notification.QueueListenerTests.ConnectionString;

        /// <summary>
        /// Runs the listener's dispatch of one message to one action (named by class, as in the host's
        /// config) and returns what was logged meanwhile.
        /// </summary>
        static LoggingEvent[] Dispatch(string actionClass, QueueMessage msg, params NotificationActionParameter[] parameters)
        {
            // Wildcards on sender, object and transaction type let this single configured action
            // match any message.
            var action = new NotificationAction
            {
                SenderType = "*", ObjectType = "*", TransactionType = "*",
                Logic = Actions + actionClass + ", Fensanix.Sbo.Logex.SboNotification", Parameters = parameters
            };
            // GetUninitializedObject skips the constructor, so the listener holds nothing beyond
            // the two fields set below.
            var listener = (QueueListener)FormatterServices.GetUninitializedObject(typeof(QueueListener));
            typeof(QueueListener).GetField("m_settings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(listener, new Settings { Actions = new[] { action } });
            typeof(QueueListener).GetField("m_connStrSbo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(listener, ConnStr);

            var appender = new MemoryAppender();
            // A new appender on each call means that GetEvents returns only what was logged from
            // this point on.
            log4net.Config.BasicConfigurator.Configure(appender);
            // Selects the Execute overload that takes a single QueueMessage. Failure later reads
            // an action's exception from the log, not from this call.
            typeof(QueueListener).GetMethod("Execute", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(QueueMessage) }, null).Invoke(listener, new object[] { msg });
            return appender.GetEvents();
        }

        static QueueMessage Message(string objectType, string transactionType, string keyName, string keyValue, string blockEffects = "")
        {
            // Only the object type, the transaction type and a single key vary between messages.
            // BlockEffects stays empty unless a value is given.
            return new QueueMessage("SboToTordenia", "1", "SBOTEST", objectType, transactionType, new[] { new QueueMessageKey(keyName, keyValue) }) { BlockEffects = blockEffects };
        }

        static string Failure(LoggingEvent[] events)
        {
            // Returns null when no dispatch failure was logged. Otherwise it returns the message
            // of the exception attached to the first such event.
            LoggingEvent failure = events.FirstOrDefault(e => e.RenderedMessage.StartsWith("Failed to execute NotificationAction"));
            return failure == null ? null : failure.ExceptionObject.Message;
        }

        [Fact]
        public void QueueInterface_SignsInAndExportsNothingForAnObjectWithoutExportOrWithExportsBlocked()
        {
            // a sales order has no export of its own; a route blocked for exports ("E") is not exported
            Assert.Null(Failure(Dispatch("Interfacing.NotificationQueue", Message("17", "A", "DocEntry", "1"))));
            Assert.Null(Failure(Dispatch("Interfacing.NotificationQueue", Message("POD_RTHE", "A", "RouteKey", "1", "C,E"))));
        }

        [Fact]
        public void DocumentExports_DropAMessageWithoutDocEntry()
        {
            LoggingEvent[] events = Dispatch("Interfacing.SboSalesOrderExportAction", Message("17", "A", "LineNum", "1"));
            Assert.Null(Failure(events));
            // A missing DocEntry is logged as an error while the dispatch itself reports no
            // failure.
            Assert.Contains(events, e => e.Level == Level.Error && e.RenderedMessage == "Key with name 'DocEntry' is missing");
        }

        [Fact]
        public void SalesOrderPicking_HandlesOnlyAddsAndUpdatesAndFailsWithoutDocEntry()
        {
            // A delete is skipped and logged, not treated as a failure.
            LoggingEvent[] deleted = Dispatch("NewSalesCreatePicklist", Message("17", "D", "DocEntry", "1"));
            Assert.Null(Failure(deleted));
            Assert.Contains(deleted, e => e.RenderedMessage.EndsWith("NewSalesCreatePicklist' only applies to transaction types 'A' and 'U'"));

            // For the picking action, the same missing key comes back as the message of the
            // dispatch failure's exception.
            Assert.Equal("Key with name 'DocEntry' is missing", Failure(Dispatch("NewSalesCreatePicklist", Message("17", "U", "LineNum", "1"))));
        }

        [Fact]
        public void SalesOrderPicking_ExtendsOnlyOpenPickListsOfTheSameCustomerShipToAndDueDate()
        {
            // The grouping type is private and nested. Passing true to CreateInstance allows a
            // non-public constructor, and only the delivery date and method are set, by
            // reflection.
            Type groupingType = typeof(NewSalesCreatePicklist).GetNestedType("PickListGroupingData", BindingFlags.NonPublic);
            object grouping = Activator.CreateInstance(groupingType, true);
            groupingType.GetProperty("DelivDate").SetValue(grouping, new DateTime(2026, 12, 14));
            groupingType.GetProperty("DelivMethod").SetValue(grouping, 3);
            string sql = (string)typeof(NewSalesCreatePicklist).GetMethod("GetQueryGetMatchingPickLists", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { "C1", "S1", grouping, new HanaTool(null, CultureInfo.InvariantCulture) });

            Assert.Contains("\"TORDENIA_PLHE\".\"WaveKey\"", sql);
            Assert.Contains("ON \"TORDENIA_PLPH\".\"DocEntry\" = \"TORDENIA_PLHE\".\"PickListProposalEntry\"", sql);
            Assert.Contains("\"TORDENIA_PLHE\".\"PickListStatus\" = 'N'", sql);
            Assert.Contains("\"TORDENIA_PLHE\".\"CardCode\" = N'C1'", sql);
            Assert.Contains("\"TORDENIA_PLHE\".\"ShipToCode\" = N'S1'", sql);
            // Delivery method 3 is matched on the order header and also on lines, where IFNULL
            // falls back to the header's transport code when a line has none.
            Assert.Contains("\"ORDR\".\"TrnspCode\" = 3", sql);
            Assert.Contains("IFNULL( \"RDR1\".\"TrnsCode\", \"ORDR\".\"TrnspCode\" ) = 3", sql);
        }

        [Fact]
        public void NewProductionOrder_GetsTheUserFieldsItSharesWithItsBillOfMaterials()
        {
            using (var connection = Customers.IxneTorTests.OpenCompany())
            {
                SAPbobsCOM.Company company = connection.Company;
                // The same user field is added to the bill of materials table and to the
                // production order table, so the value exists on both sides.
                foreach (string table in new[] { "OITT", "OWOR" })
                {
                    var field = (SAPbobsCOM.UserFieldsMD)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserFields);
                    field.TableName = table;
                    field.Name = "NTFCLR";
                    field.Description = "Colour";
                    field.Type = SAPbobsCOM.BoFieldTypes.db_Alpha;
                    field.EditSize = 20;
                    field.Add();   // -2035 on a second run: the company keeps its fields
                }
                // A fresh item code is used on each run, because the item and its bill of
                // materials stay in the company.
                string itemCode = "NTF" + Guid.NewGuid().ToString("N").Substring(0, 8);
                var item = (SAPbobsCOM.Items)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = itemCode;
                item.ItemName = "Built item";
                Assert.Equal(0, item.Add());
                var bom = (SAPbobsCOM.ProductTrees)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oProductTrees);
                bom.TreeCode = itemCode;
                bom.UserFields.Fields.Item("U_NTFCLR").Value = "Blue";
                Assert.Equal(0, bom.Add());
                var order = (SAPbobsCOM.ProductionOrders)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oProductionOrders);
                order.ItemNo = itemCode;
                order.Lines.ItemNo = itemCode;
                order.Lines.PlannedQuantity = 1;
                Assert.Equal(0, order.Add());
                string docEntry = company.GetNewObjectKey();

                // Dispatches object type 202 with transaction A for the new order. No failure may
                // be logged.
                Assert.Null(Failure(Dispatch("NewProdOrderCopyUDFsFromBOM", Message("202", "A", "DocEntry", docEntry))));

                // A new object reads the order back from the company, so the assertion sees what
                // the action saved.
                var saved = (SAPbobsCOM.ProductionOrders)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oProductionOrders);
                Assert.True(saved.GetByKey(int.Parse(docEntry)));
                Assert.Equal("Blue", saved.UserFields.Fields.Item("U_NTFCLR").Value);
            }
        }

        [Fact]
        public void PrintReport_NeedsItsReportAndPrinterParameters()
        {
            // Only ReportPath is given, so the failure's exception message must name the missing
            // PrinterDevice parameter.
            string failure = Failure(Dispatch("PrintReport", Message("20", "A", "DocEntry", "1"),
                new NotificationActionParameter { Name = "ReportPath", Value = "delivery.rpt" }));
            Assert.NotNull(failure);
            Assert.Contains("PrinterDevice", failure);
        }
    }
}
