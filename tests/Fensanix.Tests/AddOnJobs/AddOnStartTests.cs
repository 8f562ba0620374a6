using System;
using System.Linq;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.AddOn.Forms;
using SAPbouiCOM.Driver;
using Xunit;
using UI = SAPbouiCOM;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;
using WinForms = System.Windows.Forms;

namespace Fensanix.Tests.AddOnJobs
{
    /// <summary>
    /// The add-on as the loader starts it (Program.ExecuteAddOn with the client's application) on the
    /// up-to-date test company (FENSANIX_COMPANY_DB), its user played by the UI API stand-in's driver
    /// inside the add-on's message loop.
    /// </summary>
    [Collection("SboGui")]
    public class AddOnStartTests
    {
        private readonly User m_user = TestAddOn.StartClient();

        /// <summary>Starts the add-on, runs the user's steps once its message loop runs, then ends the loop.</summary>
        private void RunAddOn(Action steps)
        {
            // The client check timers would end the process when no client window is found.
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            // A company element that other tests on this company added has the company's database login stored, as
            // the credentials form stores it; without it the add-on's direct connection logs on with none.
            string[] login = StoreLogin(new[] { Fensanix.Tests.ToolsJobs.ToolJob.Company, Environment.GetEnvironmentVariable("FENSANIX_DB_PASSWORD") ?? "fensanix" });
            Exception failure = null;
            var done = new System.Threading.ManualResetEvent(false);
            System.Threading.Thread loop = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                if (System.Threading.Thread.CurrentThread != loop)
                    return;
                WinForms.Application.Idle -= idle;
                try { steps(); }
                catch (Exception ex) { failure = ex; }
                finally { done.Set(); }
            };
            var addOn = new AddOnThread(m_user.Application, TestAddOn.ConnectionString, () =>
            {
                loop = System.Threading.Thread.CurrentThread;
                WinForms.Application.Idle += idle;
            });
            bool stepsRan = done.WaitOne(120000);
            bool ended = addOn.Quit(TimeSpan.FromSeconds(30));
            StoreLogin(login);
            Assert.True(stepsRan, "The user's steps did not run: " + addOn.Error + " " + string.Join(" | ", m_user.Application.StatusBar.Texts.Concat(m_user.Application.MessageBoxTexts)));
            Assert.True(ended, "The add-on did not end its message loop");
            Assert.Null(addOn.Error);
            if (failure != null)
                throw new Exception("The user's steps failed", failure);
        }

        /// <summary>Stores a database login on the company element, if the company has one; gives back what was stored.</summary>
        private static string[] StoreLogin(string[] login)
        {
            using (var connection = Fensanix.Tests.ToolsJobs.ToolJob.OpenCompany(Fensanix.Tests.ToolsJobs.ToolJob.Company))
            using (var scope = Fensanix.Foundation.Data.Sbo.TordeniaDbConnection.GetNewTransactionScope())
            {
                connection.EnlistTransaction(System.Transactions.Transaction.Current);
                var companies = new Fensanix.Sbo.Logex.Data.Providers.TordeniaOseCompanyProvider(connection);
                var company = companies.GetFirstBO();
                if (company == null || login == null)
                    return null;
                string[] before = { company.DbUserName, company.DbPassword };
                company.DbUserName = login[0];
                company.DbPassword = login[1];
                companies.UpdateBO(company, false, false);
                scope.Complete();
                return before;
            }
        }

        private int FormCount => m_user.Application.Forms.Count;

        private object Scalar(string sql)
        {
            var rs = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery(sql);
            return rs.Fields.Item(0).Value;
        }

        private void AddItem(string code, string lockable)
        {
            var item = (SAPbobsCOM.Items)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            item.ItemCode = code;
            item.ItemName = "Advance locking " + lockable;
            item.UserFields.Fields.Item("U_TORDENIA_ASLA").Value = lockable;
            Assert.Equal(0, item.Add());
        }

        /// <summary>
        /// One start per process (the add-on's start hooks process-wide handlers): the product's menus
        /// appear; each licensed form's menu (pick list, proposals, move, advance locking, serial number
        /// pool, open documents, open sales orders) stops on the licence service's refusal. Behind the
        /// refusal, the advance locking form (opened by the add-on's form factory, as its menu would)
        /// offers for its item only the company's items set up for advance locking.
        /// </summary>
        [Fact]
        public void MenusAppearLicensedFormsStopOnTheRefusalAndAdvanceLockingOffersLockableItems()
        {
            string prefix = "ASL" + Guid.NewGuid().ToString("N").Substring(0, 6);
            AddItem(prefix + "Y", "Y");
            AddItem(prefix + "N", "N");
            RunAddOn(() =>
            {
                Assert.True(m_user.Application.Menus.Exists("TORDENIA_ROOT"));
                foreach (string menu in new[] { "TORDENIA_0009", "TORDENIA_0008", "TORDENIA_0013", "TORDENIA_0039", "TORDENIA_0062", "TORDENIA_0011", "TORDENIA_0017" })
                {
                    int forms = FormCount;
                    m_user.ClickMenu(menu);
                    Assert.Contains("52999", m_user.Application.StatusBar.LastText);
                    Assert.Equal(forms, FormCount);
                }

                var form = TordeniaFormFactory.Me.CreateTordeniaAdvanceInventoryLockingForm();
                Assert.Equal("TORDENIA_0041", m_user.Application.Forms.Item(form.UniqueID).TypeEx);
                m_user.ObjectTables["4"] = "OITM";
                var offered = new System.Collections.Generic.List<string>();
                Assert.True(m_user.ChooseFromList(form.UniqueID, "TORDENIA_E_001", row =>
                {
                    offered.Add((string)row["ItemCode"]);
                    return (string)row["ItemCode"] == prefix + "Y";
                }));
                Assert.Contains(prefix + "Y", offered);
                Assert.DoesNotContain(prefix + "N", offered);
                Assert.Equal(prefix + "Y", m_user.Application.Forms.Item(form.UniqueID).DataSources.UserDataSources.Item("OITMDS").ValueEx);
            });
        }
    
        /// <summary>
        /// Behind the licence refusal, the serial number pool form (opened by the add-on's form factory,
        /// as its menu would): OK on the empty form names the first mandatory field and stores
        /// nothing; with code, sorting sequence and item typed, OK adds the open pool to the company.
        /// </summary>
        [Fact]
        public void SerialNumberPoolNeedsItsCodeAndIsAddedToTheCompany()
        {
            string code = "SNP" + Guid.NewGuid().ToString("N").Substring(0, 6);
            RunAddOn(() =>
            {
                var form = TordeniaFormFactory.Me.CreateTordeniaSerialNumberPoolManagementForm(null);
                Assert.Equal(UI.BoFormMode.fm_ADD_MODE, m_user.Application.Forms.Item(form.UniqueID).Mode);
                int pools = Convert.ToInt32(Scalar("SELECT COUNT(*) FROM \"TORDENIA_SNPL\""));

                m_user.PressButton(form.UniqueID, "1");
                Assert.Contains("mandatory", m_user.Application.StatusBar.LastText);
                Assert.Equal(pools, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM \"TORDENIA_SNPL\"")));

                Assert.True(m_user.TypeValue(form.UniqueID, "EDT_CODE", code));
                Assert.True(m_user.TypeValue(form.UniqueID, "EDT_SORSEQ", "1"));
                Assert.True(m_user.TypeValue(form.UniqueID, "EDT_ITMCOD", "A1"));
                m_user.PressButton(form.UniqueID, "1");
            });
            Assert.Equal("A1|O", Scalar("SELECT \"ItemCode\" || '|' || \"DocStatus\" FROM \"TORDENIA_SNPL\" WHERE \"Code\" = '" + code + "'"));
        }
    }
}
