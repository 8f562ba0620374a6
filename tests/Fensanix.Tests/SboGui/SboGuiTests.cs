/*
 * Tests an add-on framework by driving a UI client connected to a test company. TestAddOn builds
 * the client and its connection string from environment variables. Two form classes are tied to
 * menu UIDs by their attributes, and the tests open them by clicking those menus. The tests then
 * check data binding, button item events, module licensing, language change, combo and data table
 * edits, form data events, status bar messages and number formatting. XmlBuiltForm exposes public
 * fields that tests set to make its handlers cancel a press or refuse a data add. SboXmlTests
 * checks XML verification without any client.
 */
using System;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Xunit;
using SAPbouiCOM.Driver;
using UI = SAPbouiCOM;

namespace Fensanix.Tests.SboGui
{
    public class TestAddOn : SboAddOn
    {
        /// <summary>
        /// Only the name and the application vary between instances; the other base constructor
        /// arguments are fixed for every test.
        /// </summary>
        public TestAddOn(UI.Application application, string name = "Test") : base(name, false, "", application, null) { }

        /// <summary>
        /// A client of the UI API stand-in on the test company of stubs/db/setup.sh (FENSANIX_COMPANY_SERVER /
        /// FENSANIX_COMPANY_DB, else SBOTEST, as the other tests take it).
        /// </summary>
        public static User StartClient()
        {
            return User.StartClient(ConnectionString);
        }

        /// <summary>The UI API connection string of the test company, as the add-on is started with it.</summary>
        public static string ConnectionString
        {
            get
            {
                string company = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB");
                // An unset or empty FENSANIX_COMPANY_DB both fall back to SBOTEST, while the
                // server and password below fall back only when unset, since ?? does not catch an
                // empty string.
                company = string.IsNullOrEmpty(company) ? "SBOTEST" : company;
                // The company name is used both as the database and as the database user.
                return "Server=" + (Environment.GetEnvironmentVariable("FENSANIX_COMPANY_SERVER") ?? "127.0.0.1") + ";Database=" + company
                    + ";DbServerType=dst_HANADB;UserName=manager;CompanyName=Test;DbUserName=" + company + ";DbPassword="
                    + (Environment.GetEnvironmentVariable("FENSANIX_DB_PASSWORD") ?? "fensanix");
            }
        }
    }

    /// <summary>A form whose XML is built in code: a user data source, an edit text bound to it and a button.</summary>
    [SboForm(SboFormLoadType.GuiByCode, "TEST_0001", "TEST_MENU_1")]
    public class XmlBuiltForm : SboForm, IFormXmlProcessor
    {
        /// <summary>
        /// Counted on every handler call, so one completed press adds 2 (before and after the
        /// action), and a press cancelled before the action adds 1.
        /// </summary>
        public int Presses;
        public bool CancelPress;
        public bool RefuseData;

        public XmlBuiltForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm) { }

        /// <summary>
        /// The incoming XML is ignored; the returned XML is built entirely in code, with the form's
        /// own UniqueID as its uid.
        /// </summary>
        public string ProcessFormXml(string xml)
        {
            var app = new SboXmlApplication();
            var form = new SboXmlForm(new SboXmlFormAction(app) { Type = "add" }) { FormType = "TEST_0001", Uid = UniqueID, Title = "Test", Width = "300", Height = "200" };
            // The edit text below binds to this short text source by its uid UD_QTY.
            form.DataSources.UserDataSources.Add(new SboXmlUserDataSourceAction { Type = "add", DataSource = { new SboXmlUserDataSource { uid = "UD_QTY", type = (int)SboUserDataSourceDataType.ShortText, size = 20 } } });
            var items = new SboXmlFormItemAction(form) { Type = "add" };
            // The item objects are not kept in variables; they are counted through the add action
            // they are constructed with, which is what Verify checks below.
            new SboXmlFormItem(items) { Type = (int)SboControlType.EditText, Uid = "ED_QTY", Specific = new SboXmlFormItemSpecific { DataBind = new SboXmlDataBind(false, "", "UD_QTY") } };
            new SboXmlFormItem(items) { Type = (int)SboControlType.Button, Uid = "BT_OK", Specific = new SboXmlFormItemSpecific { Caption = "OK" } };
            // Verify returns the number of items in add actions, here ED_QTY and BT_OK, so 2; a
            // duplicate uid would throw instead.
            Assert.Equal(2, app.Verify());
            return SboXmlApplication.WriteUTF16Xml(app);
        }

        public override void Initialize()
        {
            // BT_OK must already exist on the form when this lookup runs.
            Controls.Get<SboButton>("BT_OK").ItemPressed += (s, e) =>
            {
                Presses++;
                e.Cancel = CancelPress;
                // The throw happens only in the before-action phase; the tests expect it to stop
                // the press and to show the message as an error on the status bar.
                if (e.BeforeAction && Controls.Get<SboEditText>("ED_QTY").Value == "fail")
                    throw new InvalidOperationException("quantity refused");
            };
        }

        protected override void OnDataAdd(SboForm sboForm, FormDataEventArgs e)
        {
            // A true RefuseData cancels the add in this form's handler.
            e.Cancel = RefuseData;
        }
    }

    [SboForm(SboFormLoadType.GuiByCode, "TEST_0002", "TEST_MENU_2")]
    public class LicensedForm : SboForm
    {
        public LicensedForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm) { }
    }

    /// <summary>
    /// One client per process is shared by every class in this collection, so parallel runs are
    /// turned off.
    /// </summary>
    [CollectionDefinition("SboGui", DisableParallelization = true)]
    public class SboGuiCollection { }

    /// <summary>
    /// An add-on on the UI API stand-in's client, connected to the company database of
    /// stubs/db/setup.sh; the client and the connection manager are one per process, so these
    /// tests do not run beside others.
    /// </summary>
    [Collection("SboGui")]
    public class SboGuiTests : IDisposable
    {
        // The test company of stubs/db/setup.sh (FENSANIX_COMPANY_DB, else SBOTEST, signed in as manager).
        private readonly User m_user = TestAddOn.StartClient();
        private readonly UI.Application m_app;
        private readonly TestAddOn m_addOn;

        public SboGuiTests()
        {
            // The client check timers would end the process when no client window is found.
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_app = m_user.Application;
            m_addOn = new TestAddOn(m_app);
            // Both menu entries go under the existing menu of UID 43520. TEST_MENU_2 is added here
            // even though LicensedForm is registered only in its own test.
            SboApplicationHelper.AddMenuItem(m_app, m_app.Menus.Item("43520"), "TEST_MENU_1", "Test 1", UI.BoMenuType.mt_STRING);
            SboApplicationHelper.AddMenuItem(m_app, m_app.Menus.Item("43520"), "TEST_MENU_2", "Test 2", UI.BoMenuType.mt_STRING);
            // The SboForm attribute of XmlBuiltForm links TEST_MENU_1 to this form type, so a
            // later click on that menu opens it.
            m_addOn.RegisterSboForm(typeof(XmlBuiltForm));
        }

        public void Dispose()
        {
            m_addOn.Dispose();
        }

        private XmlBuiltForm OpenXmlBuiltForm()
        {
            // Opening a form notifies another add-on on a background worker, which the test need not wait for.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            m_user.ClickMenu("TEST_MENU_1");
            // The form opened by the click is the active one; its uid is mapped back to the
            // add-on's object, and IsType fails the test if the form is not an XmlBuiltForm.
            return Assert.IsType<XmlBuiltForm>(m_addOn.GetSboFormByUID(m_app.Forms.ActiveForm.UniqueID));
        }

        [Fact]
        public void MenuItemOpensItsRegisteredFormBuiltFromXmlWithBoundDataSource()
        {
            var form = OpenXmlBuiltForm();

            UI.Form uiForm = m_app.Forms.Item(form.UniqueID);
            Assert.Equal("TEST_0001", uiForm.TypeEx);
            Assert.True(uiForm.Visible);
            // The edit text reads and writes the user data source it is bound to in the XML.
            UI.UserDataSource xmlSource = uiForm.DataSources.UserDataSources.Item("UD_QTY");
            // Writing the source shows up in the edit, and typing into the edit shows up in the
            // source, so the XML binding works in both directions.
            xmlSource.ValueEx = "12";
            var edit = form.Controls.Get<SboEditText>("ED_QTY");
            Assert.Equal("12", edit.Value);
            Assert.True(m_user.TypeValue(form.UniqueID, "ED_QTY", "7"));
            Assert.Equal("7", xmlSource.ValueEx);

            // A source and an edit text added in code are bound the same way.
            var name = form.UserDataSources.Add("UD_NAME", SboUserDataSourceDataType.ShortText);
            var nameEdit = form.Controls.Add<SboEditText>("ED_NAME");
            nameEdit.BindToUserDataSource("UD_NAME");
            name.Value = "abc";
            Assert.Equal("abc", nameEdit.Value);
        }

        [Fact]
        public void ItemEventReachesTheFormsButtonHandlerAndItsCancelStopsThePress()
        {
            var form = OpenXmlBuiltForm();

            // The handler runs before and after the press.
            Assert.True(m_user.PressButton(form.UniqueID, "BT_OK"));
            Assert.Equal(2, form.Presses);

            form.CancelPress = true;
            // With CancelPress set, the before phase cancels, the press reports false and only one
            // more call is counted (2 to 3).
            Assert.False(m_user.PressButton(form.UniqueID, "BT_OK"));
            Assert.Equal(3, form.Presses);
        }

        [Fact]
        public void FailingButtonHandlerStopsThePressAndShowsTheErrorOnTheStatusBar()
        {
            var form = OpenXmlBuiltForm();
            // Setting the value through the control makes the next before-phase handler throw.
            form.Controls.Get<SboEditText>("ED_QTY").Value = "fail";

            Assert.False(m_user.PressButton(form.UniqueID, "BT_OK"));
            Assert.Contains("quantity refused", m_app.StatusBar.LastText);
            Assert.Equal(UI.BoStatusBarMessageType.smt_Error, m_app.StatusBar.LastType);
        }

        [Fact]
        public void FormOfAnUnlicensedModuleIsNotOpened()
        {
            // The module name makes this form licensed under Mod_EDI; the test company is expected
            // not to hold that license.
            m_addOn.RegisterSboForm(typeof(LicensedForm), "Mod_EDI");
            int forms = m_app.Forms.Count;

            m_user.ClickMenu("TEST_MENU_2");
            // An unchanged form count shows that the click opened nothing, and the status bar
            // names the missing module.
            Assert.Equal(forms, m_app.Forms.Count);
            Assert.Contains("Mod_EDI", m_app.StatusBar.LastText);
        }

        [Fact]
        public void LanguageChangeKeepsTheRegisteredFormsAndOneSubscription()
        {
            int forms = m_app.Forms.Count;
            m_user.ChangeLanguage(UI.BoLanguages.ln_German);

            Assert.NotNull(OpenXmlBuiltForm());
            // An increase of exactly one shows that after the language change the menu click is
            // still handled, and handled only once.
            Assert.Equal(forms + 1, m_app.Forms.Count);
        }

        [Fact]
        public void ClearingAComboSelectionKeepsItsValuesInTheirOrder()
        {
            var combo = OpenXmlBuiltForm().Controls.Add<Fensanix.Foundation.SboGui.Controls.ComboBox.SboComboBox>("CB_WHS");
            // The empty entry comes first; after ClearSelection the order "", "01", "02" must be
            // kept rather than any entry being removed or moved.
            combo.ValidValues.Add("", "");
            combo.ValidValues.Add("01", "Main");
            combo.ValidValues.Add("02", "Second");
            combo.SetSelection("01");

            combo.ClearSelection();
            Assert.Equal(new[] { "", "01", "02" }, new[] { combo.ValidValues[0].Value, combo.ValidValues[1].Value, combo.ValidValues[2].Value });
        }

        [Fact]
        public void ClearingOneDataTableRowKeepsTheOtherRows()
        {
            var table = OpenXmlBuiltForm().DataTables.Add("DT_ROWS");
            table.Columns.Add("Code", SboDataTableColumnType.AlphaNumeric);
            table.Rows.Add(2);
            table.Rows[0]["Code"] = "A";
            table.Rows[1]["Code"] = "B";

            table.Rows[0].ClearData();
            // Only row 0 is cleared: "A" becomes "" and row 1 keeps "B".
            Assert.Equal(new object[] { "", "B" }, new[] { table.Rows[0]["Code"], table.Rows[1]["Code"] });
        }

        [Fact]
        public void DataAddRefusedByOneFormOfAUidIsNotLetThroughByTheNext()
        {
            var form = OpenXmlBuiltForm();
            form.RefuseData = true;
            // A second form of the same client form that finds the data valid.
            m_addOn.AddSboForm(new XmlBuiltForm(m_addOn, form.UniqueID, null), false);

            Assert.False(m_app.RaiseFormDataEvent(new UI.BusinessObjectInfo { FormUID = form.UniqueID, FormTypeEx = "TEST_0001", EventType = UI.BoEventTypes.et_FORM_DATA_ADD, BeforeAction = true }));
        }

        [Fact]
        public void StatusBarMessageKeepsTimeAndTypeAndAppendsArgumentsWithoutPlaceholders()
        {
            // The argument fills {0}, giving "Saved A1"; the time and type map to their UI enum
            // values.
            m_addOn.SetStatusBarMessage("Saved {0}", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Warning, "A1");
            Assert.Equal("Saved A1", m_app.StatusBar.LastText);
            Assert.Equal(UI.BoMessageTime.bmt_Long, m_app.StatusBar.LastTime);
            Assert.Equal(UI.BoStatusBarMessageType.smt_Warning, m_app.StatusBar.LastType);

            // With no placeholder, the arguments are appended in parentheses and separated by ",
            // ", giving "Saved (A1, 2)".
            m_addOn.SetStatusBarMessage("Saved", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Success, "A1", 2);
            Assert.Equal("Saved (A1, 2)", m_app.StatusBar.LastText);
        }

        [Fact]
        public void DoubleIsFormattedWithTheCompanysDecimalsOfItsSubType()
        {
            // The company of stubs/db/setup.sh keeps 3 decimals for quantities and ',' as decimal separator.
            Assert.Equal("0,333", SboFormattingHelper.DoubleToString(1.0 / 3, Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.Quantity));
        }

    }

    /// <summary>
    /// Runs on the XML model alone, so no client or company is needed.
    /// </summary>
    public class SboXmlTests
    {
        [Fact]
        public void DuplicateItemUidInAddedItemsIsRefused()
        {
            var app = new SboXmlApplication();
            var form = new SboXmlForm(new SboXmlFormAction(app) { Type = "add" });
            var add = new SboXmlFormItemAction(form) { Type = "add" };
            // The first A in an add action counts as 1.
            new SboXmlFormItem(add) { Uid = "A" };
            // Items of an update action are not counted.
            new SboXmlFormItem(new SboXmlFormItemAction(form) { Type = "update" }) { Uid = "A" };
            Assert.Equal(1, app.Verify());

            // A second A in the same add action makes Verify throw.
            new SboXmlFormItem(add) { Uid = "A" };
            Assert.Throws<Exception>(() => app.Verify());
        }
    }
}
