/*
 * Drives the add-on's SboGui layer through a UI API client played by a scripted User driver. The
 * test class's constructor starts the client, turns off the client-window check, creates
 * ProbeAddOn, registers ProbeForm and adds the menu entry that OpenProbeForm clicks. Dispose
 * removes the items AddItem added, then disposes the add-on. ProbeForm builds its own form XML,
 * records choose-from-list selections in Chosen and cancels its close while KeepOpen is set, and
 * the tests read both back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using SAPbouiCOM.Driver;
using Xunit;
using UI = SAPbouiCOM;

namespace Fensanix.Tests.UiApi
{
    /// <summary>A form with an edit text, in the form XML the SboXml classes write.</summary>
    [SboForm(SboFormLoadType.GuiByCode, "UIAPI_PROBE", "UIAPI_PROBE_MENU")]
    public class ProbeForm : SboForm, IFormXmlProcessor
    {
        /// <summary>
        /// Copied into the close event's Cancel, so a close is refused while this is true.
        /// </summary>
        public bool KeepOpen;

        /// <summary>
        /// Filled only after a choose-from-list event, with the chosen rows' ItemCode values in row
        /// order.
        /// </summary>
        public List<string> Chosen;

        public ProbeForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm) { }

        public string ProcessFormXml(string formXml)
        {
            // Uid is the form's own UniqueID, so the XML describes this form instance.
            var form = new SboXmlForm { FormType = "UIAPI_PROBE", Uid = UniqueID, Title = "Probe", Width = "300", Height = "200" };
            var items = new SboXmlFormItemAction { Type = "add" };
            items.Items.Add(new SboXmlFormItem { Type = (int)UI.BoFormItemTypes.it_EDIT, Uid = "ED_CODE", Width = 80, Height = 14 });
            form.Items.Add(items);
            var application = new SboXmlApplication();
            application.Forms.Add(new SboXmlFormAction { Type = "add", Form = form });
            // One "add" action for the form, holding a single edit text, ED_CODE, that the
            // choose-from-list test binds to its list.
            return SboXmlApplication.WriteUTF16Xml(application);
        }

        protected override void OnAllItemEvents(ItemEventArgs e)
        {
            base.OnAllItemEvents(e);
            // Selections are read after the action; before it, there is no result yet.
            if (e.EventType == SboItemEventType.CHOOSE_FROM_LIST && !e.BeforeAction)
            {
                var selected = new SboChooseFromListEventArgs(e).SelectedObjects;
                // Maps each selected row index to its ItemCode, e.g. two rows give a list of two
                // codes.
                Chosen = Enumerable.Range(0, selected.Rows.Count).Select(i => (string)selected.GetValue("ItemCode", i)).ToList();
            }
        }

        protected override void OnFormClose(SboForm sboForm, CancelEventArgs e)
        {
            e.Cancel = KeepOpen;
        }
    }

    /// <summary>
    /// The add-on's SboGui layer on the UI API stand-in's client, played by its user driver, with the
    /// company database of stubs/db/setup.sh behind both; one client and connection manager per
    /// process, so these run in the SboGui collection.
    /// </summary>
    [Collection("SboGui")]
    public class UiApiClientTests : IDisposable
    {
        private class ProbeAddOn : SboAddOn
        {
            public ProbeAddOn(UI.Application application) : base("UiApiProbe", false, "", application, null) { }
        }

        /// <summary>
        /// Each test instance starts its own client; the constructor registers the add-on on that
        /// client's Application.
        /// </summary>
        private readonly User m_user = Fensanix.Tests.SboGui.TestAddOn.StartClient();
        private readonly ProbeAddOn m_addOn;
        private readonly List<SAPbobsCOM.Items> m_items = new List<SAPbobsCOM.Items>();

        public UiApiClientTests()
        {
            // The client check timers would end the process when no client window is found.
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_addOn = new ProbeAddOn(m_user.Application);
            m_addOn.RegisterSboForm(typeof(ProbeForm));
            SboApplicationHelper.AddMenuItem(m_user.Application, m_user.Application.Menus.Item("43520"), "UIAPI_PROBE_MENU", "Probe", UI.BoMenuType.mt_STRING);
        }

        public void Dispose()
        {
            foreach (var item in m_items)
                item.Remove();
            m_addOn.Dispose();
        }

        private ProbeForm OpenProbeForm()
        {
            // Opening a form notifies another add-on on a background worker, which the test need not wait for.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            m_user.ClickMenu("UIAPI_PROBE_MENU");
            // The form the menu click made active must be known to the add-on as a ProbeForm;
            // IsType fails otherwise.
            return Assert.IsType<ProbeForm>(m_addOn.GetSboFormByUID(m_user.Application.Forms.ActiveForm.UniqueID));
        }

        /// <summary>An item in the company database through the client's own data API session, removed after the test.</summary>
        private void AddItem(string code, string name)
        {
            var item = (SAPbobsCOM.Items)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            item.ItemCode = code;
            item.ItemName = name;
            Assert.Equal(0, item.Add());
            m_items.Add(item);
        }

        [Fact]
        public void CancelledFormCloseKeepsTheFormOpen()
        {
            var form = OpenProbeForm();

            form.KeepOpen = true;
            // CloseForm returns false while the close is cancelled, and the add-on still maps the
            // UID to the same instance.
            Assert.False(m_user.CloseForm(form.UniqueID));
            Assert.Same(form, m_addOn.GetSboFormByUID(form.UniqueID));

            form.KeepOpen = false;
            Assert.True(m_user.CloseForm(form.UniqueID));
            // After a real close the client no longer knows the UID, so looking it up throws.
            Assert.Throws<ArgumentException>(() => m_user.Application.Forms.Item(form.UniqueID));
        }

        [Fact]
        public void DBDataSourceShowsTheRowsOfTheCompanyDatabase()
        {
            string code = "UIAPI-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            AddItem(code, "UI API probe");
            var form = OpenProbeForm();

            var items = form.DBDataSources.Add("OITM");
            items.Query();
            // Query loads the table's rows into the data source, whose Size rows are searched for
            // the new code.
            Assert.Contains(code, Enumerable.Range(0, items.Size).Select(i => items.GetValue("ItemCode", i)));
        }

        [Fact]
        public void ChooseFromListOffersOnlyTheRowsMeetingItsConditions()
        {
            string prefix = "UIAPI-" + Guid.NewGuid().ToString("N").Substring(0, 6);
            AddItem(prefix + "-A", "Keep");
            AddItem(prefix + "-B", "Drop");
            AddItem("X" + prefix, "Keep");
            var form = OpenProbeForm();
            var list = form.ChooseFromLists.Add("CFL_ITEMS", SboBusinessObjectType.Items, true);
            // Of the three items, only prefix-A meets both conditions: prefix-B fails the name
            // condition, and X plus prefix does not start with the prefix.
            list.Conditions.Add("ItemCode", SboConditionOperation.Start, prefix, SboConditionReleationship.And);
            list.Conditions.Add("ItemName", SboConditionOperation.Equal, "Keep");
            ((UI.EditText)m_user.Application.Forms.Item(form.UniqueID).Items.Item("ED_CODE").Specific).ChooseFromListUID = "CFL_ITEMS";
            m_user.ObjectTables["4"] = "OITM";

            // The driver's row filter accepts every offered row, so Chosen holds exactly what the
            // conditions let through.
            Assert.True(m_user.ChooseFromList(form.UniqueID, "ED_CODE", row => true));
            Assert.Equal(new[] { prefix + "-A" }, form.Chosen);
        }
    }
}
