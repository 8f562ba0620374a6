/*
 * Checks the sales grid of the pick-list proposal manager against a real sales order. It adds two
 * items, a customer and a two-line order through the DI API, then reads the proposal query through
 * the Rows helper. The first read expects only the first item's full line. An open proposal for
 * part of that line is then written straight into the proposal tables, and the next read must show
 * the remainder. For the same data, the transfer and production grids must stay empty.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Generators.PicklistProposalManagerController;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using SAPbobsCOM;
using Xunit;

namespace Fensanix.Tests.Views
{
    /// <summary>
    /// The pick-list proposal manager's views (the views its controller names), read through the proposal
    /// provider's query on a sales order added through the DI API.
    /// </summary>
    [Collection("Views")]
    public class PickListViewsTests
    {
        private readonly ViewsCompany m_company;

        public PickListViewsTests(ViewsCompany company)
        {
            m_company = company;
            // The fixture is shared by the "Views" collection; each test fails at construction
            // unless it reports RunsEnded, before any row is added.
            Assert.True(company.RunsEnded);
        }

        /// <summary>
        /// Runs the provider's query for the search and grid kind on the provider's own connection
        /// and turns each row into "ItemCode quantity" in the order the query returns them, so an
        /// assertion compares the whole list; the using disposes the recordset even when a read
        /// throws.
        /// </summary>
        private static List<string> Rows(TordeniaPickListProposalProviderBase provider, PicklistProposalManagerParams search, PicklistProposalManagerOptions option)
        {
            var rows = new List<string>();
            using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, provider.GetPicklistProposalManagerQuery(search, option), provider.Connection))
            {
                while (!rs.EoF)
                {
                    // A whole quantity such as 5.0 prints as 5, which is the form of the expected
                    // strings built as the item code plus " 5".
                    rows.Add(rs.GetTypedValue<string>("ItemCode") + " " + rs.GetTypedValue<double>("QuantityToPropose"));
                    rs.MoveNext();
                }
            }
            return rows;
        }

        [Fact]
        public void TheSalesGridListsWhatIsLeftToProposeOfTheOrderLinesOfManagedItems()
        {
            using (var connection = m_company.Open())
            {
                string managed = ViewsCompany.AddItem(connection, "VWP"), other = ViewsCompany.AddItem(connection, "VWN");
                // Setting this flag to 'N' on the second item is what keeps its 3-piece line out
                // of the first read, which lists only the first item.
                ViewsCompany.Exec(connection, "UPDATE \"OITM\" SET \"U_TORDENIA_IMBP\" = 'N' WHERE \"ItemCode\" = '" + other + "'");
                var partner = (IBusinessPartners)connection.Company.GetBusinessObject(BoObjectTypes.oBusinessPartners);
                // The customer code is built from the item code, and every search below starts its
                // customer range at it.
                partner.CardCode = "C" + managed;
                partner.CardName = "Customer";
                partner.CardType = BoCardTypes.cCustomer;
                Assert.Equal(0, partner.Add());
                var order = (IDocuments)connection.Company.GetBusinessObject(BoObjectTypes.oOrders);
                order.CardCode = partner.CardCode;
                order.DocDueDate = DateTime.Today;
                order.Lines.ItemCode = managed;
                order.Lines.Quantity = 5;
                order.Lines.WarehouseCode = "01";
                // A DI API order starts with one line; Lines.Add appends a second, and the
                // settings that follow fill that second line.
                order.Lines.Add();
                order.Lines.ItemCode = other;
                order.Lines.Quantity = 3;
                order.Lines.WarehouseCode = "01";
                // Add returns 0 on success, so a rejected order stops the test before any query
                // runs.
                Assert.Equal(0, order.Add());

                var provider = new TordeniaPickListProposalProviderBase(connection);
                var search = new PicklistProposalManagerParams { DocumentType = PicklistProposalManagerOptions.Sales, CustomerFrom = partner.CardCode };
                // Nothing is proposed yet, so the whole 5 of the order line is left.
                Assert.Equal(new[] { managed + " 5" }, Rows(provider, search, PicklistProposalManagerOptions.Sales));

                // 2 of the line on an open proposal: 3 left to propose.
                int docEntry = int.Parse(connection.Company.GetNewObjectKey());
                ViewsCompany.Exec(connection,
                    "INSERT INTO \"TORDENIA_PLPH\" (\"DocEntry\", \"Canceled\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"ObjType\", \"DocStatus\", \"CardCode\", \"DueDate\") VALUES (" + (9400 + docEntry) + ", 'N', 1, CURRENT_DATE, 0, 1, 'TORDENIA_PLPH', 'O', '" + partner.CardCode + "', CURRENT_DATE)",
                    "INSERT INTO \"TORDENIA_PLPL\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"BaseType\", \"BaseEntry\", \"BaseLine\", \"ItemCode\", \"OpenQty\", \"Quantity\", \"LineStatus\", \"Version\") VALUES (" + (9400 + docEntry) + ", " + (9400 + docEntry) + ", 0, '17', " + docEntry + ", 0, '" + managed + "', 2, 2, 'O', 1)");
                // 5 ordered less 2 on the open proposal gives 3.
                Assert.Equal(new[] { managed + " 3" }, Rows(provider, search, PicklistProposalManagerOptions.Sales));
                // Searching the same customer in the transfer grid returns nothing for this sales
                // order.
                Assert.Empty(Rows(provider, new PicklistProposalManagerParams { DocumentType = PicklistProposalManagerOptions.Transfer, CustomerFrom = partner.CardCode }, PicklistProposalManagerOptions.Transfer));
                // The production grid on the managed item is empty too, as no production order
                // uses it.
                Assert.Empty(Rows(provider, new PicklistProposalManagerParams { DocumentType = PicklistProposalManagerOptions.Production, ItemCodeFrom = managed }, PicklistProposalManagerOptions.Production));
            }
        }
    }
}
