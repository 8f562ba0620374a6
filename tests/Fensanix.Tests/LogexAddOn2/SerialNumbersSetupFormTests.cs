using System;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.AddOn.Forms;
using SAPbouiCOM.Driver;
using Xunit;
using UI = SAPbouiCOM;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.LogexAddOn2
{
    /// <summary>
    /// The add-on's logic on the client's serial number setup form (type 21): serials queued by a
    /// document are written into the serial matrix when the form opens, and the form is confirmed
    /// only when the selected document row has nothing left open.
    /// </summary>
    [Collection("SboGui")]
    public class SerialNumbersSetupFormTests : IDisposable
    {
        // Document rows (matrix 43: item, needed, created, open quantity) and serials (matrix 3).
        private const string FormXml =
            "<Application><forms><action type=\"add\"><form FormType=\"21\"><items><action type=\"add\">" +
            "<item uid=\"1\" type=\"4\"/><item uid=\"2\" type=\"4\"/>" +
            "<item uid=\"43\" type=\"127\"><specific><columns><action type=\"add\">" +
            "<column uid=\"0\"/><column uid=\"5\"/><column uid=\"37\"/><column uid=\"36\"/><column uid=\"40\"/>" +
            "</action></columns></specific></item>" +
            "<item uid=\"3\" type=\"127\"><specific><columns><action type=\"add\"><column uid=\"54\"/></action></columns></specific></item>" +
            "</action></items></form></action></forms></Application>";

        private readonly User m_user = TestAddOn.StartClient();
        private readonly TestAddOn m_addOn;
        private string m_openQuantity;

        public SerialNumbersSetupFormTests()
        {
            // The client check timers would end the process when no client window is found.
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_addOn = new TestAddOn(m_user.Application, "AddOn2Test");
            m_addOn.RegisterSboForm(typeof(TordeniaSerialNumbersSetupForm));
            m_user.Application.SystemFormXml["21"] = FormXml;
            // The client fills the document rows before the add-on sees the loaded form.
            m_user.Application.ItemEvent += (string formUid, ref UI.ItemEvent e, out bool bubble) =>
            {
                bubble = true;
                if (e.EventType != UI.BoEventTypes.et_FORM_LOAD || !e.BeforeAction || e.FormTypeEx != "21")
                    return;
                var form = m_user.Application.Forms.Item(formUid);
                var rows = (UI.Matrix)form.Items.Item("43").Specific;
                rows.AddRow(2);
                ((UI.EditText)rows.GetCellSpecific("5", 2)).Value = "SERIAL-ITEM";
                ((UI.EditText)rows.GetCellSpecific("37", 2)).Value = "2";
                ((UI.EditText)rows.GetCellSpecific("36", 2)).Value = "1";
                ((UI.EditText)rows.GetCellSpecific("40", 2)).Value = m_openQuantity;
                rows.SelectRow(2, true, false);
                ((UI.Matrix)form.Items.Item("3").Specific).AddRow(2);
            };
        }

        public void Dispose()
        {
            TordeniaSerialNumbersSetupForm.SerialsToSelect.Clear();
            m_addOn.Dispose();
        }

        private UI.Form OpenWithSerials(string openQuantity, params string[] serials)
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            m_openQuantity = openQuantity;
            TordeniaSerialNumbersSetupForm.SerialsToSelect.AddRange(serials);
            return m_user.Application.OpenSystemForm("21");
        }

        [Fact]
        public void QueuedSerialsAreWrittenIntoTheFormAndConfirmedWhenNothingIsLeftOpen()
        {
            var form = OpenWithSerials("0", "SN-1", "SN-2");

            var serials = (UI.Matrix)form.Items.Item("3").Specific;
            Assert.Equal("SN-1", ((UI.EditText)serials.GetCellSpecific("54", 1)).Value);
            Assert.Equal("SN-2", ((UI.EditText)serials.GetCellSpecific("54", 2)).Value);
            Assert.Equal(2, form.Items.Item("1").ClickCount);
            // The queue is used once.
            Assert.Empty(TordeniaSerialNumbersSetupForm.SerialsToSelect);
        }

        [Fact]
        public void OpenQuantityLeftOnTheSelectedRowIsReportedAndTheFormIsNotConfirmed()
        {
            var form = OpenWithSerials("1", "SN-1");

            Assert.Equal(0, form.Items.Item("1").ClickCount);
            Assert.Contains("Serial number quantity 1 for item SERIAL-ITEM does not match the quantity 2", m_user.Application.StatusBar.LastText);
            Assert.Empty(TordeniaSerialNumbersSetupForm.SerialsToSelect);
        }
    }
}
