/*
 * Runs a configured notification action on a document added through the DI API and checks what the
 * action made in the company. Listen builds one addition action and runs the shared queue listener
 * with it. The test creates a customer, a supplier linked to it, a sampled item and a purchase
 * delivery, then looks for the resulting sales order.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.Notification
{
    /// <summary>
    /// The notification service's document actions on a company the update tool has brought up to date:
    /// a document added through the DI API is queued by the product's transaction notification and the
    /// listener runs the configured action on it.
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class NotificationDocumentActionTests
    {
        /// <summary>
        /// Namespace prefix of the action classes; Listen appends the class and assembly names to
        /// form an assembly-qualified type name for Logic.
        /// </summary>
        const string Actions = "Fensanix.Sbo.Logex.SboNotification.Actions.";

        /// <summary>Runs the listener on the company with the one action for the object type's additions.</summary>
        internal static void Listen(string company, string objectType, string actionClass, params NotificationActionParameter[] parameters)
        {
            // Transaction type A with the given object type selects additions of that object. The
            // finally points the shared connection manager back at the queue listener tests'
            // connection string, even when the listener throws.
            try
            {
                QueueListenerTests.Listener(ToolJob.ConnectionStringOf(company),
                    new NotificationAction { SenderType = "SboToTordenia", ObjectType = objectType, TransactionType = "A",
                        Logic = Actions + actionClass + ", Fensanix.Sbo.Logex.SboNotification", Parameters = parameters }).Execute();
            }
            finally
            {
                TordeniaDbConnectionMgr.GI.SetConnectionSource(QueueListenerTests.ConnectionString);
            }
        }

        [Fact]
        public void NewPurchaseDelivery_GetsASampleOrderOfItsSampledItemsForTheSuppliersLinkedCustomer()
        {
            string company = ToolJob.UpToDateCompany;
            // Six hex characters from a GUID make the card and item codes unique, so the test can
            // run again on the same company.
            string code = Guid.NewGuid().ToString("N").Substring(0, 6);
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                SAPbobsCOM.Company sbo = connection.Company;
                var customer = (SAPbobsCOM.BusinessPartners)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                customer.CardCode = "SC" + code;
                customer.CardName = "Sample customer";
                Assert.Equal(0, customer.Add());
                var supplier = (SAPbobsCOM.BusinessPartners)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                supplier.CardCode = "SS" + code;
                supplier.CardType = SAPbobsCOM.BoCardTypes.cSupplier;
                // The supplier's user field names the customer card, which is where the sample
                // order is expected to go.
                supplier.UserFields.Fields.Item("U_TORDENIA_LBPA").Value = "SC" + code;
                Assert.Equal(0, supplier.Add());
                var item = (SAPbobsCOM.Items)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = "SI" + code;
                // The item's sample quantity is 2, and the order line is expected to carry 2
                // rather than the delivery's 10.
                item.UserFields.Fields.Item("U_TORDENIA_SQTY").Value = 2;
                Assert.Equal(0, item.Add());
                var delivery = (SAPbobsCOM.Documents)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oPurchaseDeliveryNotes);
                delivery.CardCode = "SS" + code;
                delivery.Lines.ItemCode = "SI" + code;
                delivery.Lines.Quantity = 10;
                delivery.Lines.WarehouseCode = "01";
                Assert.Equal(0, delivery.Add());
            }

            // Runs CreateSampleOrder on additions of object type 20, the type passed for the
            // purchase delivery.
            Listen(company, "20", "CreateSampleOrder");

            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                SAPbobsCOM.Recordset rs = ToolJob.Query(connection, "SELECT \"RDR1\".\"ItemCode\", \"RDR1\".\"Quantity\" FROM \"ORDR\" INNER JOIN \"RDR1\" ON \"RDR1\".\"DocEntry\" = \"ORDR\".\"DocEntry\" WHERE \"ORDR\".\"CardCode\" = 'SC" + code + "'");
                // Exactly one order line for the customer: one order, one line, for the one
                // sampled item.
                Assert.Equal(1, rs.RecordCount);
                Assert.Equal("SI" + code, rs.Fields.Item("ItemCode").Value);
                Assert.Equal(2d, Convert.ToDouble(rs.Fields.Item("Quantity").Value));
            }
        }
    }
}
