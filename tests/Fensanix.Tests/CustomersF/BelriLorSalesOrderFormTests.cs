using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.BelriLor.AddOnPlugin;
using Fensanix.Sbo.Logex.BelriLor.AddOnPlugin.Forms;
using SAPbouiCOM.Driver;
using Xunit;
using UI = SAPbouiCOM;
using RunQuery = Fensanix.Tests.Customers.IxneTorTests;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.CustomersF
{
    /// <summary>
    /// BelriLor's plug-in on a test add-on over the UI API stand-in: its sales order logic (the robot button)
    /// needs the AddOnUser licence, which the licence service refuses; behind that check it is attached to the
    /// client's sales order as the add-on attaches it.
    /// </summary>
    [Collection("SboGui")]
    public class BelriLorSalesOrderFormTests : IDisposable
    {
        private readonly User m_user = TestAddOn.StartClient();
        private readonly TestAddOn m_addOn;
        private static readonly string[] s_sourceFields = { "m_sboConnectionString", "m_sboConnectionStringForDirectConnection" };
        private readonly object[] m_savedSource = new object[2];

        // The client's start-up values are the first the process keeps (one in the add-on's process): the
        // test's own, set aside from other tests' and given back to them at the end.
        private static readonly PropertyInfo s_startUpValues = typeof(Fensanix.Foundation.Data.Sbo.DataObjects.StartUpValues).GetProperty("Values", BindingFlags.Static | BindingFlags.NonPublic);
        private readonly object m_savedStartUpValues = s_startUpValues.GetValue(null);

        private static FieldInfo Source(int i) => typeof(TordeniaDbConnectionMgr).GetField(s_sourceFields[i], BindingFlags.Instance | BindingFlags.NonPublic);

        // The sales order (type 139): OK, Cancel and its header data source.
        private const string SalesOrderXml =
            "<Application><forms><action type=\"add\"><form FormType=\"139\">" +
            "<datasources><dbdatasources><action type=\"add\"><datasource tablename=\"ORDR\"/></action></dbdatasources></datasources>" +
            "<items><action type=\"add\"><item uid=\"1\" type=\"4\"/><item uid=\"2\" type=\"4\" left=\"80\" top=\"400\" width=\"65\" height=\"19\"/>" +
            "</action></items></form></action></forms></Application>";

        public BelriLorSalesOrderFormTests()
        {
            for (int i = 0; i < s_sourceFields.Length; i++)
                m_savedSource[i] = Source(i).GetValue(TordeniaDbConnectionMgr.GI);
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_addOn = new TestAddOn(m_user.Application, "BelriLorTest");
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            var plugin = new TordeniaBelriLorAddOnPlugin(m_addOn);
            m_addOn.AddPlugin(plugin);
            plugin.InitializePlugin();
            s_startUpValues.SetValue(null, Activator.CreateInstance(s_startUpValues.PropertyType));
            // as the add-on's Logex plug-in starts: the company's start-up values (decimal separator …)
            using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                new Fensanix.Sbo.Logex.Data.Providers.TordeniaStartUpProvider(dbConn).PerformStartupTasks();
        }

        public void Dispose()
        {
            // The robot points the connection manager at its own connection's string: later tests get theirs back.
            for (int i = 0; i < s_sourceFields.Length; i++)
                Source(i).SetValue(TordeniaDbConnectionMgr.GI, m_savedSource[i]);
            m_addOn.Dispose();
            s_startUpValues.SetValue(null, m_savedStartUpValues);
        }

        /// <summary>An order of the customer, without back order, whose line has been delivered in part.</summary>
        private static int AddOrder(SboConnection connection, string card, string item)
        {
            int order = new Random().Next(1000000, int.MaxValue);
            RunQuery.RunQuery(connection, "INSERT INTO \"OCRD\" (\"CardCode\", \"CardName\", \"CardType\") VALUES ('" + card + "', 'BelriLor customer', 'C')");
            RunQuery.RunQuery(connection, "INSERT INTO \"ORDR\" (\"DocEntry\", \"DocNum\", \"ObjType\", \"DocStatus\", \"CardCode\", \"DocDueDate\", \"U_MRELIQUAT\") VALUES (" +
                order + ", " + order + ", '17', 'O', '" + card + "', CURRENT_DATE, 'Non')");
            RunQuery.RunQuery(connection, "INSERT INTO \"RDR1\" (\"DocEntry\", \"LineNum\", \"ObjType\", \"ItemCode\", \"Quantity\", \"OpenQty\", \"WhsCode\", \"LineStatus\") VALUES (" +
                order + ", 0, '17', '" + item + "', 3, 1, '01', 'O')");
            return order;
        }

        private static string Status(SboConnection connection, int order) =>
            Convert.ToString(RunQuery.RunQuery(connection, "SELECT \"DocStatus\" FROM \"ORDR\" WHERE \"DocEntry\" = " + order).Fields.Item(0).Value);

        [Fact]
        public void RobotButtonOfASavedOrderRunsTheRobotForThatOrdersCustomerOnly()
        {
            using (var connection = RunQuery.OpenCompany())
            {
                // as BelriLor's data program sets up: its pick list type and priority tables, the order's
                // automatic-pick-list field; the back-order field U_MRELIQUAT is the customer's own
                var updater = new Fensanix.Sbo.Logex.Data.Providers.TordeniaDbVersionUpdaterProvider(connection);
                updater.AddUpdateUserDefinedTable(typeof(Fensanix.Sbo.Logex.BelriLor.BusinessObjects.TordeniaPickListTypeSOLMEREX));
                updater.AddUpdateUserDefinedTable(typeof(Fensanix.Sbo.Logex.BelriLor.BusinessObjects.TordeniaPrioritySOLMEREX));
                foreach (var name in new[] { "TORDENIA_SOLMEREX_APLC", "MRELIQUAT" })
                {
                    var field = (SAPbobsCOM.UserFieldsMD)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserFields);
                    field.TableName = "ORDR";
                    field.Name = name;
                    field.Description = name;
                    field.Type = SAPbobsCOM.BoFieldTypes.db_Alpha;
                    field.EditSize = 10;
                    field.Add();   // a second run finds it there
                }
                string card = "BL" + new Random().Next(1000000, 9999999), other = card + "X";
                string item = Views.ViewsCompany.AddItem(connection, "BL");
                int order = AddOrder(connection, card, item), otherOrder = AddOrder(connection, other, item);
                try
                {
                    m_user.Application.SystemFormXml["139"] = SalesOrderXml;
                    var form = m_user.Application.OpenSystemForm("139");
                    Assert.Throws<ArgumentException>(() => form.Items.Item("TORDENIA_K_01"));
                    m_addOn.AddSboForm((SboForm)Activator.CreateInstance(typeof(TordeniaSalesOrderFormSOLMEREX), m_addOn, form.UniqueID, null), false);

                    var header = form.DataSources.DBDataSources.Item("ORDR");
                    header.InsertRecord(0);
                    header.SetValue("CardCode", 0, card);
                    form.Mode = UI.BoFormMode.fm_OK_MODE;
                    m_user.MessageBoxAnswers.Enqueue(2);   // No: no override of the orders' automatic pick list
                    m_user.PressButton(form.UniqueID, "TORDENIA_K_01");

                    Assert.Equal("BelriLor.AddOn.Questions.SalesOrderForm.OverrideAutoCreatePickList", m_user.Application.StatusBar.LastMessageBoxText);
                    Assert.True(UI.BoStatusBarMessageType.smt_Success == m_user.Application.StatusBar.LastType, m_user.Application.StatusBar.LastText);
                    Assert.Equal("C", Status(connection, order));
                    Assert.Equal("O", Status(connection, otherOrder));
                }
                finally
                {
                    RunQuery.RunQuery(connection, "UPDATE \"ORDR\" SET \"DocStatus\" = 'C' WHERE \"DocEntry\" IN (" + order + ", " + otherOrder + ")");
                }
            }
        }
    }
}
