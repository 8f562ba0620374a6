/*
 * Tests two lookup editors through small subclasses that expose their protected members. The first
 * test reads the SQL where clause that the business partner lookup builds from its card type
 * flags. The second adds a customer, an item and a one-line sales order to the company through the
 * DI API, then runs the line lookup against a started add-on. That test swaps the add-on into the
 * shared GUI data singleton and restores the previous one in finally, so later tests in the
 * collection start from the earlier state.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Sbo.Logex.Gui.Controls.LookUp;
using Fensanix.Tests.ToolsJobs;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.LogexGui
{
    /// <summary>
    /// The add-on's lookup editors: the business partner lookup's card type filter, and a document line
    /// lookup on the test company (FENSANIX_COMPANY_DB) through the add-on's search screen.
    /// </summary>
    [Collection("SboGui")]
    public class LookUpEditorTests
    {
        /// <summary>
        /// Where calls SetWhereClause before reading m_whereClause, so each read reflects the flags
        /// as they are set at that moment.
        /// </summary>
        private sealed class PartnerLookup : BusinessPartnerLookupEditor
        {
            public string Where()
            {
                SetWhereClause();
                return m_whereClause;
            }
        }

        /// <summary>
        /// Search returns what LookUp gives for the arguments true and false. LeaveControl raises
        /// the leave event with empty arguments, as a loss of focus would.
        /// </summary>
        private sealed class LineLookup : DocumentLineLookUpEditor
        {
            public bool Search() => LookUp(true, false);

            public void LeaveControl() => OnLeave(EventArgs.Empty);
        }

        [Fact]
        public void BusinessPartnerLookupFiltersOnlyOnTheCardTypesSetTrue()
        {
            // Builds each expected term with the SQL escaping helpers under invariant culture, so
            // the assertions follow the helpers' quoting rather than a hard-coded one.
            Func<string, string> cardType = type => SqlCommandHelper.EscapeColumnName("CardType") + " = "
                + SqlCommandHelper.FormatAndEscapeColumnValue(type, CultureInfo.InvariantCulture);
            using (var lookup = new PartnerLookup())
            {
                // With no flag set the clause is an empty string, not an empty pair of
                // parentheses.
                Assert.Equal("", lookup.Where());
                lookup.IsCustomers = true;
                Assert.Equal("(" + cardType("C") + ")", lookup.Where());
                lookup.IsSupplier = true;
                // Two flags are joined with OR inside one pair of parentheses, with the customer
                // term first.
                Assert.Equal("(" + cardType("C") + " OR " + cardType("S") + ")", lookup.Where());
                // false leaves that card type out of the filter
                lookup.IsCustomers = false;
                Assert.Equal("(" + cardType("S") + ")", lookup.Where());
                lookup.IsSupplier = false;
                Assert.Equal("", lookup.Where());
            }
        }

        [Fact]
        public void LineChosenInTheLineLookupStaysWhenTheFocusLeaves()
        {
            // A fresh code is "L" followed by the first seven hex digits of a new GUID in upper
            // case, eight characters in all. It keeps the partner and the item unique on each run,
            // because both are added to the company and not removed.
            string code = "L" + Guid.NewGuid().ToString("N").Substring(0, 7).ToUpperInvariant();
            int docEntry;
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            {
                SAPbobsCOM.Company sbo = connection.Company;
                var partner = (SAPbobsCOM.BusinessPartners)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                partner.CardCode = code;
                partner.CardType = SAPbobsCOM.BoCardTypes.cCustomer;
                // Add returns 0 on success. Asserting it here stops the test before the order
                // refers to a partner that was never created.
                Assert.Equal(0, partner.Add());
                var item = (SAPbobsCOM.Items)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = code;
                Assert.Equal(0, item.Add());
                var order = (SAPbobsCOM.Documents)sbo.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                order.CardCode = code;
                order.DocDueDate = DateTime.Today;
                order.Lines.ItemCode = code;
                order.Lines.Quantity = 1;
                Assert.Equal(0, order.Add());
                // GetNewObjectKey gives the key of the last added object as a string, here the
                // order's DocEntry. It is read before the connection is disposed.
                docEntry = int.Parse(sbo.GetNewObjectKey());
            }

            var user = TestAddOn.StartClient();
            var addOn = Fensanix.Tests.AddOnForms.AddOnFormJobsTests.StartAddOn(user);
            // The current add-on is kept so that finally can put it back even when an assertion
            // fails.
            var before = LogexGuiData.GI.SboAddOn;
            LogexGuiData.GI.Initialize(addOn);
            try
            {
                using (var lookup = new LineLookup { ItemCode = code })
                {
                    // the order's one line is found without the search screen
                    Assert.True(lookup.Search());
                    Assert.Equal(docEntry, lookup.DocEntry);
                    // The order has a single line, so its LineNum is 0.
                    Assert.Equal(0, lookup.LineNum);

                    // nothing changed since the choice: leaving keeps it
                    lookup.LeaveControl();
                    Assert.Equal(docEntry, lookup.DocEntry);
                    Assert.Equal(0, lookup.LineNum);
                }
            }
            finally
            {
                // The singleton is restored before the test add-on is stopped.
                LogexGuiData.GI.Initialize(before);
                Fensanix.Tests.AddOnForms.AddOnFormJobsTests.StopAddOn(addOn);
            }
        }
    }
}
