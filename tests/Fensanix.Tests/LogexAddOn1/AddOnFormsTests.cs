/*
 * Opens the add-on's own forms on a client session and drives them as a user would, checking form
 * types, data source values, status bar messages and whether a form stays open. Every test gets
 * its own client and its own TestAddOn from the constructor, and Dispose ends that add-on
 * afterwards. Tests that change company data undo the change in a finally block: the item they
 * add, or the database version row they lower. The version test also clears a handler on the
 * shared connection manager so that later tests are not affected.
 */
using System;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Sbo.Logex.AddOnPlugin;
using SAPbouiCOM.Driver;
using Xunit;
using UI = SAPbouiCOM;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.LogexAddOn1
{
    /// <summary>
    /// Add-on forms opened through the form factory or as their callers open them, on the UI API
    /// stand-in's client with the company database of stubs/db/setup.sh.
    /// </summary>
    [Collection("SboGui")]
    public class AddOnFormsTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the client already exists when
        /// the add-on is built on its Application.
        /// </summary>
        private readonly User m_user = TestAddOn.StartClient();
        private readonly TestAddOn m_addOn;

        public AddOnFormsTests()
        {
            // The client check timers would end the process when no client window is found.
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_addOn = new TestAddOn(m_user.Application, "AddOnTest");
            // Clears whatever synchronization context the test runner set on this thread, so the
            // code under test runs here without one.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
        }

        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so each test ends
        /// its own add-on.
        /// </summary>
        public void Dispose()
        {
            m_addOn.Dispose();
        }

        [Fact]
        public void FactoryOpensTheManualInterfacingFormAndTheChosenItemFillsTheExportField()
        {
            // A fresh code on each run, e.g. "MIF-" plus the first six hex digits of a new GUID,
            // keeps the item from clashing with rows left behind by earlier runs.
            string code = "MIF-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var item = (SAPbobsCOM.Items)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            item.ItemCode = code;
            item.ItemName = "Manual interfacing";
            // The DI API's Add returns 0 on success, so any other value fails the test before the
            // try block is entered and nothing is left to remove.
            Assert.Equal(0, item.Add());
            try
            {
                // The factory's Me is only usable after InitializeSingleton, which binds it to
                // this test's add-on.
                TordeniaFormFactory.InitializeSingleton(m_addOn);
                var form = TordeniaFormFactory.Me.CreateTordeniaManualInterfacingForm();
                var clientForm = m_user.Application.Forms.Item(form.UniqueID);
                Assert.Equal("TORDENIA_0034", clientForm.TypeEx);

                // Lets the user's choose-from-list read rows for object type "4" from the OITM
                // table.
                m_user.ObjectTables["4"] = "OITM";
                // Picks the row whose ItemCode is the new code and returns false if no such row is
                // offered.
                Assert.True(m_user.ChooseFromList(form.UniqueID, "TORDENIA_LBL002", row => (string)row["ItemCode"] == code));
                Assert.Equal(code, clientForm.DataSources.UserDataSources.Item("TORDENIA_DS002").ValueEx);
            }
            finally
            {
                // Runs even when an assertion fails, so the added item does not stay in the
                // company database.
                item.Remove();
            }
        }

        [Fact]
        public void BestBeforeDateOfTodayIsRefusedAndTheFormStaysOpen()
        {
            // The form starts with a best-before date ten days ahead, so typing today's date below
            // is a change the form must refuse.
            var form = new TordeniaChangeBBDOnBatchForm(m_addOn, null)
            {
                ItemCode = "A1", ItemDescription = "Item", BatchNumber = "B1", BatchNumber2 = "B2",
                BestBeforeDate = DateTime.Today.AddDays(10), ItriKey = 1
            };
            m_addOn.AddUserForm(form);

            // The date is typed in the yyyyMMdd form, so today's date comes out as eight digits
            // with no separators.
            Assert.True(m_user.TypeValue(form.UniqueID, "TORDENIA_1008", DateTime.Today.ToString("yyyyMMdd")));
            m_user.PressButton(form.UniqueID, "1");

            Assert.Equal(UI.BoStatusBarMessageType.smt_Error, m_user.Application.StatusBar.LastType);
            Assert.Contains("BBDTodayOrEarlier", m_user.Application.StatusBar.LastText);
            // The refusal must leave the form open, so the client can still find it by its
            // UniqueID.
            Assert.NotNull(m_user.Application.Forms.Item(form.UniqueID));
        }

        [Fact]
        public void PlugInRefusesACompanyWhoseDatabaseIsNotAtItsVersion()
        {
            // The update tool brought the company to the add-on's version: its version row is put one
            // version back for the plug-in's start, and forward again afterwards.
            var rs = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            // Lowers the version for the 'Logex' row by one, so the company looks one version
            // behind the add-on while the plug-in starts.
            rs.DoQuery("UPDATE \"TORDENIA_DBVE\" SET \"DbVersion\" = \"DbVersion\" - 1 WHERE \"Code\" = 'Logex'");
            try
            {
                // The refusal comes from the plug-in's constructor, so no plug-in instance is ever
                // returned.
                var e = Assert.Throws<FensanixException>(() => new TordeniaLogexAddOnPlugin(m_addOn));
                Assert.Equal(41084, e.Error.ErrorCode);
            }
            finally
            {
                // Raises the version again even when the assertions fail, so later tests see the
                // company at its version.
                rs.DoQuery("UPDATE \"TORDENIA_DBVE\" SET \"DbVersion\" = \"DbVersion\" + 1 WHERE \"Code\" = 'Logex'");
                // The plug-in hooked itself into the shared connection manager before it refused; unhook it
                // so later tests' direct connections do not ask the refused plug-in.
                typeof(TordeniaDbConnectionMgr).GetField("OnGetSboConnectionStringForDirectConnection", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(TordeniaDbConnectionMgr.GI, null);
            }
        }

        [Fact]
        public void ProposalForAProductionOrderNeedsWarehouseThenProductionLine()
        {
            var form = new TordeniaCommunicationForm(m_addOn, null);
            m_addOn.AddUserForm(form);
            // The form reads its parameters from the UDS_PAR user data source, so the test writes
            // them there before each press.
            var parameters = m_user.Application.Forms.Item(form.UniqueID).DataSources.UserDataSources.Item("UDS_PAR");

            // Split at "=||=", this value gives "42", an empty middle part and "L1"; here the
            // warehouse message is expected.
            parameters.ValueEx = "42=||==||=L1";
            m_user.PressButton(form.UniqueID, "BTN_PLPB");
            Assert.Contains("warehouse", m_user.Application.StatusBar.LastText);

            // Now the middle part is "01" and the last part is empty, and the message names the
            // production line instead.
            parameters.ValueEx = "42=||=01=||=";
            m_user.PressButton(form.UniqueID, "BTN_PLPB");
            Assert.Contains("production line", m_user.Application.StatusBar.LastText);
        }
    }
}
