/*
 * Checks the open documents report by building its SQL as the add-on does and reading back the
 * DocEntry values it returns. DocEntries resolves the view name for a document type, calls the
 * add-on's non-public query builder through reflection and collects DocEntry values in result
 * order. Each test first inserts headers, lines or lock rows directly with SQL into the shared
 * company of the Views collection, using DocEntry values in ranges of its own. It then asserts
 * which documents appear, in what order, or what the pick list provider reports.
 */
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.OpenDocumentsScreenController;
using Fensanix.Sbo.Logex.Data.Providers;
using Xunit;

namespace Fensanix.Tests.Views
{
    /// <summary>
    /// The open documents report's views (as its controller names them), read through the report's query
    /// (the add-on's command) on pick lists and move orders of the test.
    /// </summary>
    [Collection("Views")]
    public class DocumentViewsTests
    {
        /// <summary>
        /// The collection fixture shared by the test classes of the Views collection.
        /// </summary>
        private readonly ViewsCompany m_company;

        public DocumentViewsTests(ViewsCompany company)
        {
            m_company = company;
            // Every test here needs the collection's updater runs to have ended; this assertion
            // fails each test otherwise.
            Assert.True(company.RunsEnded);
        }

        private static List<int> DocEntries(SboConnection connection, OpenDocumentsScreenDocumentType type, string itemCode, string orderBy = null, IList<string> warehouses = null)
        {
            // The view name comes from the general provider for the type, so the query reads the
            // same view the controller names.
            string view = new TordeniaGeneralProvider(connection).GetOpenDocumentScreenViewName(type);
            // Looked up by name as a static non-public method. If the method is renamed, report is
            // null and the Invoke below throws.
            MethodInfo report = typeof(Fensanix.Sbo.Logex.AddOn.SboCommands).GetMethod("GetOpenDocumentsReportQuery", BindingFlags.Static | BindingFlags.NonPublic);
            // Arguments go by position: type, view, ordering, database tool, an unset argument,
            // item code, warehouse list and false. A change to the method's parameters breaks this
            // call at run time, not at compile time.
            var query = (string)report.Invoke(null, new object[] { type, view, orderBy, connection.DbTool, null, itemCode, warehouses, false });
            var entries = new List<int>();
            using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, query, connection))
            {
                while (!rs.EoF)
                {
                    // Entries keep the query's row order, which the sorting test relies on.
                    entries.Add(rs.GetTypedValue<int>("DocEntry"));
                    rs.MoveNext();
                }
            }
            return entries;
        }

        [Fact]
        public void TheReportShowsTheOpenPickListsAndMoveOrdersNarrowedByAnItemOfTheirLines()
        {
            using (var connection = m_company.Open())
            {
                string item = ViewsCompany.AddItem(connection, "VWD");
                ViewsCompany.AddLocations(connection, "VWW4");
                ViewsCompany.AddLocations(connection, "VWW5");
                // 9501 is open with a line of the new item, 9502 is open with no lines, and 9503
                // is closed with a line of the item. Move order 9601 is open and 9602 is closed,
                // both going from VWW4 to VWW5.
                ViewsCompany.Exec(connection,
                    "INSERT INTO \"TORDENIA_PLHE\" (\"DocEntry\", \"Version\", \"DueDate\", \"DocStatus\") VALUES (9501, 1, CURRENT_DATE, 'O')",
                    "INSERT INTO \"TORDENIA_PLHE\" (\"DocEntry\", \"Version\", \"DueDate\", \"DocStatus\") VALUES (9502, 1, CURRENT_DATE, 'O')",
                    "INSERT INTO \"TORDENIA_PLHE\" (\"DocEntry\", \"Version\", \"DueDate\", \"DocStatus\") VALUES (9503, 1, CURRENT_DATE, 'C')",
                    "INSERT INTO \"TORDENIA_PLLI\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"Version\", \"ItemCode\", \"LineStatus\") VALUES (9501, 9501, 0, 1, '" + item + "', 'O')",
                    "INSERT INTO \"TORDENIA_PLLI\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"Version\", \"ItemCode\", \"LineStatus\") VALUES (9503, 9503, 0, 1, '" + item + "', 'O')",
                    "INSERT INTO \"TORDENIA_MOHE\" (\"DocEntry\", \"Version\", \"FromTordeniaWhsCode\", \"ToTordeniaWhsCode\", \"DocStatus\") VALUES (9601, 1, 'VWW4', 'VWW5', 'O')",
                    "INSERT INTO \"TORDENIA_MOHE\" (\"DocEntry\", \"Version\", \"FromTordeniaWhsCode\", \"ToTordeniaWhsCode\", \"DocStatus\") VALUES (9602, 1, 'VWW4', 'VWW5', 'C')");

                // With no item code the report is not narrowed by lines, so the open 9502 appears
                // though it has none, while the closed 9503 does not.
                List<int> pickLists = DocEntries(connection, OpenDocumentsScreenDocumentType.PickList, null);
                Assert.Contains(9501, pickLists);
                Assert.Contains(9502, pickLists);
                Assert.DoesNotContain(9503, pickLists);
                // With the item only 9501 remains, since 9502 has no line of it and 9503 is
                // closed. Comparing the whole list also requires that no other open pick list of
                // the shared company has a line of this item.
                Assert.Equal(new[] { 9501 }, DocEntries(connection, OpenDocumentsScreenDocumentType.PickList, item));

                List<int> moveOrders = DocEntries(connection, OpenDocumentsScreenDocumentType.MoveOrder, null);
                Assert.Contains(9601, moveOrders);
                Assert.DoesNotContain(9602, moveOrders);
                // both its warehouses among the user's (on the company's warehouse 01): listed once
                Assert.Single(DocEntries(connection, OpenDocumentsScreenDocumentType.MoveOrder, null, null, new[] { "01" }), e => e == 9601);
                // None of these document types has rows of the new item, so each narrowed query
                // must come back empty.
                foreach (OpenDocumentsScreenDocumentType other in new[] { OpenDocumentsScreenDocumentType.Route, OpenDocumentsScreenDocumentType.PickListProposal, OpenDocumentsScreenDocumentType.Container, OpenDocumentsScreenDocumentType.WeighOrder })
                {
                    Assert.Empty(DocEntries(connection, other, item));
                }
            }
        }

        [Fact]
        public void TheRouteGridIsSortedByTheGivenFieldsElseByDocEntry()
        {
            using (var connection = m_company.Open())
            {
                ViewsCompany.AddLocations(connection, "VWW6", "VWD6");
                // Inserted out of order (9702, 9701, 9703), so the result order can only come from
                // the query's sorting.
                ViewsCompany.Exec(connection,
                    "INSERT INTO \"TORDENIA_RTHE\" (\"DocEntry\", \"Version\", \"LoadingDock\", \"DocStatus\") VALUES (9702, 1, 'VWD6', 'O')",
                    "INSERT INTO \"TORDENIA_RTHE\" (\"DocEntry\", \"Version\", \"LoadingDock\", \"DocStatus\") VALUES (9701, 1, 'VWD6', 'O')",
                    "INSERT INTO \"TORDENIA_RTHE\" (\"DocEntry\", \"Version\", \"LoadingDock\", \"DocStatus\") VALUES (9703, 1, 'VWD6', 'O')");

                // Both checks keep only 9701 to 9703 and ignore routes other tests add to the
                // shared company. Without an ordering the result is ascending by DocEntry; with
                // "\"DocEntry\" DESC" passed as the ordering it is reversed.
                Assert.Equal(new[] { 9701, 9702, 9703 }, DocEntries(connection, OpenDocumentsScreenDocumentType.Route, null).FindAll(e => e > 9700 && e < 9704));
                Assert.Equal(new[] { 9703, 9702, 9701 }, DocEntries(connection, OpenDocumentsScreenDocumentType.Route, null, "\"DocEntry\" DESC").FindAll(e => e > 9700 && e < 9704));
            }
        }

        [Fact]
        public void APickListIsLockedWhileItsHeaderOrALockRowNamesAUser()
        {
            using (var connection = m_company.Open())
            {
                // 9511 has LockedBy set on its header, 9512 has a lock row with Canceled 'N', and
                // 9513 has only a lock row with Canceled 'Y'.
                ViewsCompany.Exec(connection,
                    "INSERT INTO \"TORDENIA_PLHE\" (\"DocEntry\", \"Version\", \"DueDate\", \"DocStatus\", \"LockedBy\") VALUES (9511, 1, CURRENT_DATE, 'O', 1)",
                    "INSERT INTO \"TORDENIA_PLHE\" (\"DocEntry\", \"Version\", \"DueDate\", \"DocStatus\") VALUES (9512, 1, CURRENT_DATE, 'O')",
                    "INSERT INTO \"TORDENIA_PLHE\" (\"DocEntry\", \"Version\", \"DueDate\", \"DocStatus\") VALUES (9513, 1, CURRENT_DATE, 'O')",
                    "INSERT INTO \"TORDENIA_PLLO\" (\"InternalKey\", \"Canceled\", \"UserSign\", \"CreateDateTime\", \"Version\", \"PickListDocEntry\") VALUES (9512, 'N', 1, CURRENT_TIMESTAMP, 1, 9512)",
                    "INSERT INTO \"TORDENIA_PLLO\" (\"InternalKey\", \"Canceled\", \"UserSign\", \"CreateDateTime\", \"Version\", \"PickListDocEntry\") VALUES (9513, 'Y', 1, CURRENT_TIMESTAMP, 1, 9513)");

                var provider = new TordeniaPickListProvider(connection);
                // A canceled lock row does not lock, so only 9513 is reported as unlocked.
                Assert.Equal(new[] { true, true, false }, new[] { provider.IsPickListLocked(9511), provider.IsPickListLocked(9512), provider.IsPickListLocked(9513) });
            }
        }

        [Fact]
        public void APickListGivesItsPickObjectType()
        {
            using (var connection = m_company.Open())
            {
                // PickObjType is stored as the name of the enum member it maps to.
                ViewsCompany.Exec(connection,
                    "INSERT INTO \"TORDENIA_PLHE\" (\"DocEntry\", \"Version\", \"DueDate\", \"DocStatus\", \"PickListStatus\", \"PickObjType\") VALUES (9521, 1, CURRENT_DATE, 'O', 'O', 'Production')",
                    "INSERT INTO \"TORDENIA_PLHE\" (\"DocEntry\", \"Version\", \"DueDate\", \"DocStatus\", \"PickListStatus\", \"PickObjType\") VALUES (9522, 1, CURRENT_DATE, 'O', 'O', 'WhsTransfer')");

                var provider = new TordeniaPickListProvider(connection);
                // 9529 has no header, so the provider returns null for it.
                Assert.Equal(new TordeniaPickObjectType?[] { TordeniaPickObjectType.Production, TordeniaPickObjectType.WhsTransfer, null },
                    new[] { provider.GetPickObjectTypeByDocEntry(9521), provider.GetPickObjectTypeByDocEntry(9522), provider.GetPickObjectTypeByDocEntry(9529) });
            }
        }
    }
}
