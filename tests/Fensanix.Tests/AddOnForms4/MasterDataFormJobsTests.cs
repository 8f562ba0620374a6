/*
 * These tests drive the add-on's extensions of three master data forms through a scripted client.
 * Each form is built from XML registered under the extension's form type, and the extension is
 * attached to it by reflection. The test then presses, chooses and types through the user object,
 * and checks pane levels, data bindings or rows in the company database. The client is started in
 * a field initializer, before the constructor starts the add-on with it, and only the add-on is
 * disposed after each test.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Tests.Notification;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms4
{
    /// <summary>
    /// The add-on's extensions of the ERP master data forms (item, business partner, resource), behind
    /// the licence refusal: the client opens its form from its XML, and the extension is attached to it as
    /// the add-on attaches a registered form at the form's load (its licence check passed over). Test
    /// company: FENSANIX_COMPANY_DB.
    /// </summary>
    [Collection("SboGui")]
    public class MasterDataFormJobsTests : IDisposable
    {
        /// <summary>
        /// The company database comes from the environment variable, falling back to "SBOTEST" when
        /// it is unset.
        /// </summary>
        private static readonly string s_company = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB") ?? "SBOTEST";
        /// <summary>
        /// Field initializers run before the constructor body, so the client already exists when
        /// the add-on is started with this user.
        /// </summary>
        private readonly User m_user = TestAddOn.StartClient();
        private readonly SboAddOn m_addOn;

        public MasterDataFormJobsTests()
        {
            m_addOn = Fensanix.Tests.AddOnForms.AddOnFormJobsTests.StartAddOn(m_user);
        }

        public void Dispose()
        {
            m_addOn.Dispose();
        }

        /// <summary>
        /// All status bar texts are joined with " / " so that a failed assertion shows what the
        /// client reported.
        /// </summary>
        private string Status => string.Join(" / ", m_user.Application.StatusBar.Texts);

        private object Scalar(string sql)
        {
            // The query runs on the client's data company, and the first field of the first row is
            // returned, or null when there is no row; a COUNT(*) query always yields one row.
            var rs = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery(sql);
            return rs.RecordCount > 0 ? rs.Fields.Item(0).Value : null;
        }

        /// <summary>The client's form of the extension's type from the items given, with the extension attached as at its load.</summary>
        private SAPbouiCOM.Form Open(Type extension, string tables, string items)
        {
            // The XML is stored under the extension's form type before OpenSystemForm, so the
            // client builds this form from it. Items 1 and 2 are always added, and the tests press
            // item 1 to save.
            string formType = SboAttributeHelper.GetFormType(extension);
            m_user.Application.SystemFormXml[formType] =
                "<Application><forms><action type=\"add\"><form FormType=\"" + formType + "\" width=\"700\" height=\"500\">" +
                "<datasources><dbdatasources><action type=\"add\">" + tables + "</action></dbdatasources></datasources>" +
                "<items><action type=\"add\"><item uid=\"1\" type=\"4\"/><item uid=\"2\" type=\"4\"/>" + items + "</action></items></form></action></forms></Application>";
            var client = m_user.Application.OpenSystemForm(formType);
            // The extension is created with the add-on, the client form's UniqueID and null, so
            // its type needs a constructor taking those arguments or CreateInstance throws.
            m_addOn.AddSboForm((SboForm)Activator.CreateInstance(extension, m_addOn, client.UniqueID, null), false);
            return client;
        }

        /// <summary>The client shows a record: its data source queried by key, the data load event before and after.</summary>
        private void Show(SAPbouiCOM.Form form, string table, string keyAlias, string key, string objectType)
        {
            // A single condition, keyAlias equal to key, selects the record to show.
            var conditions = new SAPbouiCOM.Conditions();
            var condition = conditions.Add();
            condition.Alias = keyAlias;
            condition.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
            condition.CondVal = key;
            form.DataSources.DBDataSources.Item(table).Query(conditions);
            // The form is put in OK mode after the query, as for a shown record that has not been
            // changed.
            form.Mode = SAPbouiCOM.BoFormMode.fm_OK_MODE;
            // The data load event is raised twice, first as the before half with ActionSuccess
            // false and then as the after half with it true, so the extension sees both.
            foreach (bool before in new[] { true, false })
                m_user.Application.RaiseFormDataEvent(new SAPbouiCOM.BusinessObjectInfo
                {
                    FormUID = form.UniqueID, FormTypeEx = form.TypeEx, EventType = SAPbouiCOM.BoEventTypes.et_FORM_DATA_LOAD,
                    BeforeAction = before, ActionSuccess = !before, Type = objectType
                });
        }

        [Fact]
        public void PartnerAndResourceFormsGetTheFensanixTabWithTheProductsFields()
        {
            var partner = Open(typeof(TordeniaBusinessPartnerMasterDataForm), "<datasource tablename=\"OCRD\"/>",
                "<item uid=\"5\" type=\"16\" left=\"100\" top=\"10\" width=\"100\" height=\"14\"/><item uid=\"9\" type=\"99\" left=\"300\" top=\"150\" width=\"80\" height=\"20\"/>");
            // Pressing the extension's folder TORDENIA_00001 is expected to switch the partner
            // form to pane 120 and the resource form to pane 10.
            Assert.True(m_user.PressButton(partner.UniqueID, "TORDENIA_00001"), Status);
            Assert.Equal(120, partner.PaneLevel);
            Assert.Equal("U_TORDENIA_SPRM", ((SAPbouiCOM.EditText)partner.Items.Item("TORDENIA_0165").Specific).DataBind.Alias);

            var resource = Open(typeof(TordeniaResourceMasterDataForm), "<datasource tablename=\"ORSC\"/>",
                "<item uid=\"1470000030\" type=\"99\" left=\"300\" top=\"150\" width=\"80\" height=\"20\"/>");
            Assert.True(m_user.PressButton(resource.UniqueID, "TORDENIA_00001"), Status);
            Assert.Equal(10, resource.PaneLevel);
            Assert.Equal("U_TORDENIA_UFTR", ((SAPbouiCOM.CheckBox)resource.Items.Item("TORDENIA_00003").Specific).DataBind.Alias);
        }

        [Fact]
        public void ItemFormKeepsACustomersMinimumStockOfTheItemAndNamesATwiceGivenOne()
        {
            // The picking test's setup creates the data, and its m_code is used as the item code,
            // the customer code and the warehouse code.
            var stock = new NotificationPickingTests();
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                stock.Setup(connection);
            }
            string code = stock.m_code;
            // Object types "2" and "64" are mapped to their tables so the choose-from-list calls
            // can read rows and filter them by CardCode and WhsCode.
            m_user.ObjectTables["2"] = "OCRD";
            m_user.ObjectTables["64"] = "OWHS";
            // A factory is used so the same item form can be opened fresh a second time.
            Func<SAPbouiCOM.Form> open = () => Open(typeof(TordeniaItemMasterDataForm), "<datasource tablename=\"OITM\"/><datasource tablename=\"OPLN\"/>",
                "<item uid=\"5\" type=\"16\" left=\"100\" top=\"10\" width=\"100\" height=\"14\"><specific><databind databound=\"1\" table=\"OITM\" alias=\"ItemCode\"/></specific></item>" +
                "<item uid=\"18\" type=\"16\" left=\"100\" top=\"40\" width=\"100\" height=\"14\"/><item uid=\"107\" type=\"16\" left=\"100\" top=\"55\" width=\"100\" height=\"14\"/>" +
                "<item uid=\"251\" type=\"16\" left=\"100\" top=\"70\" width=\"100\" height=\"14\"/><item uid=\"84\" type=\"8\" left=\"10\" top=\"70\" width=\"80\" height=\"14\"/>" +
                "<item uid=\"162\" type=\"113\" left=\"100\" top=\"85\" width=\"100\" height=\"14\"/><item uid=\"1470002287\" type=\"4\" left=\"210\" top=\"55\" width=\"20\" height=\"14\"/>" +
                "<item uid=\"1320002069\" type=\"99\" left=\"400\" top=\"120\" width=\"80\" height=\"20\"/>" +
                "<item uid=\"28\" type=\"127\" left=\"10\" top=\"150\" width=\"600\" height=\"150\"><specific><columns><action type=\"add\">" +
                "<column uid=\"0\"/><column uid=\"U_TORDENIA_FREE\"/><column uid=\"U_TORDENIA_UOM2QTY_WH\"/><column uid=\"U_TORDENIA_UOM2QTY_CF\"/>" +
                "<column uid=\"U_TORDENIA_UOM2QTY_OR\"/><column uid=\"U_TORDENIA_UOM2QTY_AV\"/></action></columns></specific></item>");
            var item = open();
            Show(item, "OITM", "ItemCode", code, "4");
            string uid = item.UniqueID, matrix = "TORDENIA_00287";

            // On the Fensanix tab's sales sub tab the user chooses the customer and the warehouse and types the quantity.
            Assert.True(m_user.PressButton(uid, "TORDENIA_TAB100"), Status);
            // Row 1 of matrix TORDENIA_00287 gets the customer, the warehouse and the quantity 7.
            Assert.True(m_user.ChooseFromList(uid, matrix, row => (string)row["CardCode"] == code, "TORDENIA_00289", 1), Status);
            Assert.True(m_user.ChooseFromList(uid, matrix, row => (string)row["WhsCode"] == code, "TORDENIA_00291", 1), Status);
            Assert.True(m_user.TypeCell(uid, matrix, "TORDENIA_00292", 1, "7"), Status);
            Assert.True(m_user.PressButton(uid, "1"), Status);

            // The save stores one row in TORDENIA_ICMS keyed by item and customer. For example,
            // typing "7" yields Quantity 7.
            Assert.Equal(7d, Convert.ToDouble(Scalar("SELECT \"Quantity\" FROM \"TORDENIA_ICMS\" WHERE \"ItemCode\" = '" + code + "' AND \"CardCode\" = '" + code + "'")));

            // The same customer and warehouse a second time: the form names them and the update is not made.
            item = open();
            Show(item, "OITM", "ItemCode", code, "4");
            uid = item.UniqueID;
            Assert.True(m_user.PressButton(uid, "TORDENIA_TAB100"), Status);
            // Row 2 repeats row 1's customer and warehouse, so the pair is given twice.
            Assert.True(m_user.ChooseFromList(uid, matrix, row => (string)row["CardCode"] == code, "TORDENIA_00289", 2), Status);
            Assert.True(m_user.ChooseFromList(uid, matrix, row => (string)row["WhsCode"] == code, "TORDENIA_00291", 2), Status);
            Assert.True(m_user.TypeCell(uid, matrix, "TORDENIA_00292", 2, "3"), Status);
            Assert.True(m_user.PressButton(uid, "1"), Status);
            // The duplicate is named in a message box, and the row count stays 1, so the quantity
            // 3 is not stored.
            Assert.Contains("ShelfLifeBusinessPartnerAlreadyAdded", m_user.Application.StatusBar.LastMessageBoxText);
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM \"TORDENIA_ICMS\" WHERE \"ItemCode\" = '" + code + "'")));
        }
    }
}
