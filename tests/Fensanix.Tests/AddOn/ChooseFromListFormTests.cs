/*
 * Checks the add-on's choose-from-list form against three items whose codes share a fresh random
 * prefix. The constructor adds those items through the company object, and Dispose removes them
 * before disposing the add-on. Open builds the form with a query that lists only codes with that
 * prefix, ordered by code, and gives it m_chosen.Add as the callback for the chosen key. Search
 * types into the search field and then raises its key-down after-action event. Each test follows
 * the order Open, Search, then press button "1" or close the form.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.AddOn.Forms;
using SAPbouiCOM.Driver;
using Xunit;
using UI = SAPbouiCOM;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOn
{
    /// <summary>
    /// The add-on's choose-from-list form, loaded from its form XML resource on the UI API
    /// stand-in's client, listing rows of the company database of stubs/db/setup.sh.
    /// </summary>
    [Collection("SboGui")]
    public class ChooseFromListFormTests : IDisposable
    {
        private readonly User m_user = TestAddOn.StartClient();
        private readonly TestAddOn m_addOn;
        private readonly List<SAPbobsCOM.Items> m_items = new List<SAPbobsCOM.Items>();
        /// <summary>
        /// Six hex characters of a new GUID form the prefix, which keeps items left by other runs
        /// out of the form's LIKE query.
        /// </summary>
        private readonly string m_prefix = "CFL-" + Guid.NewGuid().ToString("N").Substring(0, 6);
        /// <summary>
        /// Gathers every key the form hands back through its callback, so an empty list means no
        /// choice was made.
        /// </summary>
        private readonly List<object> m_chosen = new List<object>();

        public ChooseFromListFormTests()
        {
            // The client check timers would end the process when no client window is found.
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_addOn = new TestAddOn(m_user.Application, "AddOnTest");
            // Creates the three items the grid should list, in this code order: -100, -105, -200.
            foreach (var code in new[] { "-100", "-105", "-200" })
            {
                var item = (SAPbobsCOM.Items)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = m_prefix + code;
                item.ItemName = "Choose " + code;
                // A result other than 0 from Add means the item was not created, so the test fails
                // here.
                Assert.Equal(0, item.Add());
                m_items.Add(item);
            }
        }

        public void Dispose()
        {
            foreach (var item in m_items)
                item.Remove();
            m_addOn.Dispose();
        }

        private TordeniaChooseFromListForm Open()
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            var form = new TordeniaChooseFromListForm(m_addOn, null, "Logex.AddOn.Forms.ListOfItems",
                "SELECT \"ItemCode\", \"ItemName\" FROM \"OITM\" WHERE \"ItemCode\" LIKE '" + m_prefix + "%' ORDER BY \"ItemCode\"",
                "ItemCode", m_chosen.Add, new TordeniaDictionary<string, string>());
            // The form is registered with the add-on before any test reads its UniqueID.
            m_addOn.AddUserForm(form);
            return form;
        }

        private void Search(TordeniaChooseFromListForm form, string text)
        {
            m_user.TypeValue(form.UniqueID, "EDT_SEARCH", text);
            m_user.Application.RaiseItemEvent(form.UniqueID, new UI.ItemEvent
            {
                FormUID = form.UniqueID, FormTypeEx = "TORDENIA_0071", ItemUID = "EDT_SEARCH", EventType = UI.BoEventTypes.et_KEY_DOWN, BeforeAction = false
            });
        }

        [Fact]
        public void SearchSelectsTheFirstMatchingRowAndChooseHandsItsKeyToTheCaller()
        {
            var form = Open();
            var grid = (UI.Grid)m_user.Application.Forms.Item(form.UniqueID).Items.Item("GRD_CFL").Specific;
            // The three rows are the items made in the constructor.
            Assert.Equal(3, grid.Rows.Count);

            // "-1" matches both -100 and -105, and the query's ORDER BY puts -100 first.
            Search(form, m_prefix + "-1");
            Assert.True(m_user.PressButton(form.UniqueID, "1"));

            // A closed form is no longer among the client's forms, so looking it up throws.
            Assert.Throws<ArgumentException>(() => m_user.Application.Forms.Item(form.UniqueID));
            Assert.Equal(new object[] { m_prefix + "-100" }, m_chosen);
        }

        [Fact]
        public void TypingOnUntilAnotherRowMatchesChoosesThatRow()
        {
            var form = Open();

            Search(form, m_prefix + "-1");
            // The second search narrows to "-2", which only -200 matches.
            Search(form, m_prefix + "-2");
            Assert.True(m_user.PressButton(form.UniqueID, "1"));

            Assert.Equal(new object[] { m_prefix + "-200" }, m_chosen);
        }

        [Fact]
        public void ChooseWithoutASelectedRowKeepsTheFormOpenAndHandsNothingBack()
        {
            var form = Open();

            Search(form, m_prefix + "-9");
            // With "-9" no row matches, so pressing Choose fails.
            Assert.False(m_user.PressButton(form.UniqueID, "1"));
            Assert.NotNull(m_user.Application.Forms.Item(form.UniqueID));

            // Closing without a choice gives the caller nothing.
            Assert.True(m_user.CloseForm(form.UniqueID));
            Assert.Empty(m_chosen);
        }
    }
}
