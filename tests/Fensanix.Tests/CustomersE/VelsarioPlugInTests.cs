using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Velsario.AddOnPlugin;
using SAPbouiCOM.Driver;
using Xunit;
using UI = SAPbouiCOM;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.CustomersE
{
    /// <summary>
    /// Velsario's plug-in on a test add-on over the UI API stand-in and the company database of
    /// stubs/db/setup.sh (direct connection over its ODBC driver): the pick list robot permission
    /// and the robot entry under the add-on's sales menu.
    /// </summary>
    [Collection("SboGui")]
    public class VelsarioPlugInTests : IDisposable
    {
        private readonly User m_user = TestAddOn.StartClient();
        private readonly TestAddOn m_addOn;
        private static readonly string[] s_sourceFields = { "m_sboConnectionString", "m_sboConnectionStringForDirectConnection" };
        private readonly object[] m_savedSource = new object[2];

        private static FieldInfo Source(int i) => typeof(TordeniaDbConnectionMgr).GetField(s_sourceFields[i], BindingFlags.Instance | BindingFlags.NonPublic);

        public VelsarioPlugInTests()
        {
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_addOn = new TestAddOn(m_user.Application, "VelsarioTest");
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            using (var company = Customers.IxneTorTests.OpenCompany())
            {
                new SboUserTableMDProvider(company).AddUpdateBO(typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaUserWarehouse));
                var field = (SAPbobsCOM.UserFieldsMD)company.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserFields);
                field.TableName = "OWHS";
                field.Name = "TORDENIA_IMBP";
                field.Description = "Managed by the add-on";
                field.Type = SAPbobsCOM.BoFieldTypes.db_Alpha;
                field.EditSize = 1;
                field.Add();   // refused on a second run: the company keeps its fields
                var rs = (SAPbobsCOM.Recordset)company.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
                foreach (string statement in WarehouseTables.Split(';'))
                    rs.DoQuery(statement);
                for (int i = 0; i < s_sourceFields.Length; i++)
                    m_savedSource[i] = Source(i).GetValue(TordeniaDbConnectionMgr.GI);
                TordeniaDbConnectionMgr.GI.SetConnectionSource(company.ConnectionStringObject);
            }
            var plugin = new TordeniaVelsarioAddOnPlugin(m_addOn);
            m_addOn.AddPlugin(plugin);
            plugin.InitializePlugin();
            var modules = m_user.Application.Menus.Item("43520");
            plugin.AddMenuItems(m_user.Application, modules, modules);
        }

        public void Dispose()
        {
            // Later tests get the connection manager's connection source back as it was.
            for (int i = 0; i < s_sourceFields.Length; i++)
                Source(i).SetValue(TordeniaDbConnectionMgr.GI, m_savedSource[i]);
            m_addOn.Dispose();
        }

        // One warehouse managed by the add-on (its field U_TORDENIA_IMBP added as a user field), in the
        // Logex warehouse table the update tool makes: an organisation-structure element first (the
        // warehouse's key refers to it), with the stamp columns the product's tables require.
        private const string WarehouseTables =
            "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"BusinessObjectType\") SELECT 'WHS', 'Warehouse', 1, CURRENT_DATE, 0, 1, 'TORDENIA_OSWH' WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_OSET\" WHERE \"Code\" = 'WHS');" +
            "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"TypeCode\", \"IsWarehouse\") SELECT 'VW', 'Velsario warehouse', 1, CURRENT_DATE, 0, 1, 'WHS', 'Y' WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_OSEL\" WHERE \"Code\" = 'VW');" +
            "INSERT INTO \"OWHS\" (\"WhsCode\", \"WhsName\") SELECT 'VELS', 'Velsario' WHERE NOT EXISTS (SELECT 1 FROM \"OWHS\" WHERE \"WhsCode\" = 'VELS');" +
            "UPDATE \"OWHS\" SET \"U_TORDENIA_IMBP\" = 'Y' WHERE \"WhsCode\" = 'VELS';" +
            "INSERT INTO \"TORDENIA_OSWH\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"SboWhsCode\") SELECT 'VW', 'Velsario warehouse', 1, CURRENT_DATE, 0, 1, 'VELS' WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_OSWH\" WHERE \"Code\" = 'VW')";

        [Fact]
        public void PlugInStoresTheRobotPermissionAndHangsTheRobotEntryUnderItsSalesMenu()
        {
            using (var permission = new SboUserPermissionTreeProvider(m_addOn.SboConnection).GetBO("TORDENIA_SF_PR"))
            {
                Assert.Equal("Pick list robot", permission.Name);
                Assert.Equal("TORDENIA_PR", permission.ParentID);
            }
            Assert.True(m_user.Application.Menus.Item("TORDENIA_0031").SubMenus.Exists("TORDENIA_SF_01"));
        }

        [Fact]
        public void RobotFormNeedsAWarehouseAndShowsTheRobotsErrorOnEachRun()
        {
            m_user.ClickMenu("TORDENIA_SF_01");
            var form = m_user.Application.Forms.ActiveForm;
            Assert.Equal("TORDENIA_SF_01", form.TypeEx);

            m_user.PressButton(form.UniqueID, "TORDENIA_0001");
            Assert.Contains("NoWarehouseSelected", m_user.Application.StatusBar.LastText);

            // The robot's parameters live in a Logex table the update tool made: put aside for these
            // runs, it is missing and each run fails.
            var rs = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery("ALTER TABLE \"TORDENIA_PROP\" RENAME TO \"TORDENIA_PROP_ASIDE\"");
            try
            {
                m_user.SelectValue(form.UniqueID, "TORDENIA_0003", "VW");
                m_user.PressButton(form.UniqueID, "TORDENIA_0001");
                Assert.Equal(UI.BoStatusBarMessageType.smt_Error, m_user.Application.StatusBar.LastType);
                Assert.Contains("TORDENIA_PROP", m_user.Application.StatusBar.LastText);
                // The failed run released its lock: the next press runs the robot again.
                int shown = m_user.Application.StatusBar.Texts.Count;
                m_user.PressButton(form.UniqueID, "TORDENIA_0001");
                Assert.Equal(shown + 1, m_user.Application.StatusBar.Texts.Count);
            }
            finally
            {
                rs.DoQuery("ALTER TABLE \"TORDENIA_PROP_ASIDE\" RENAME TO \"TORDENIA_PROP\"");
            }
        }
    }
}
