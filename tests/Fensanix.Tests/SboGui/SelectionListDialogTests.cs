/*
 * Tests the selection list dialog against items created in the company database. The constructor
 * adds three items under a prefix that is random for each instance, and Dispose removes them. Open
 * builds a dialog from a query filtered by a code prefix and stores the table passed to
 * ItemsSelected in m_chosen. One test selects two of the three rows and expects only the ItemCode
 * column back, with the dialog closed. The other test expects an empty result to return zero rows.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.Utilities;
using SAPbouiCOM.Driver;
using Xunit;
using UI = SAPbouiCOM;

namespace Fensanix.Tests.SboGui
{
    /// <summary>
    /// The selection list dialog on the UI API stand-in's client, listing rows of the company
    /// database of stubs/db/setup.sh.
    /// </summary>
    [Collection("SboGui")]
    public class SelectionListDialogTests : IDisposable
    {
        private readonly User m_user = TestAddOn.StartClient();
        private readonly TestAddOn m_addOn;
        private readonly List<SAPbobsCOM.Items> m_items = new List<SAPbobsCOM.Items>();
        /// <summary>
        /// Six hex characters of a new GUID, for example "SEL-" plus six characters, so the LIKE
        /// filter matches only this instance's items.
        /// </summary>
        private readonly string m_prefix = "SEL-" + Guid.NewGuid().ToString("N").Substring(0, 6);
        private System.Data.DataTable m_chosen;

        public SelectionListDialogTests()
        {
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_addOn = new TestAddOn(m_user.Application);
            foreach (var code in new[] { "-1", "-2", "-3" })
            {
                var item = (SAPbobsCOM.Items)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = m_prefix + code;
                item.ItemName = "Select " + code;
                // A return of 0 from Add means the item was created; the object is kept so Dispose
                // can remove it.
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

        private TordeniaSelectionListDialog Open(string codeFilter)
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            var dialog = new TordeniaSelectionListDialog(m_addOn, "SEL" + Guid.NewGuid().ToString("N").Substring(0, 8), null);
            // The filter is matched as a code prefix and the rows are ordered by ItemCode. Only
            // ItemCode is named as a return column, so the handed-back table is expected to hold
            // that single column.
            dialog.Prepare("SELECT \"ItemCode\", \"ItemName\" FROM \"OITM\" WHERE \"ItemCode\" LIKE '" + codeFilter + "%' ORDER BY \"ItemCode\"",
                SboMatrixSelectionMode.Auto, new[] { "ItemCode" }, "Test.SelectionList");
            dialog.ItemsSelected += (s, e) => m_chosen = e.Table;
            m_addOn.AddUserForm(dialog);
            return dialog;
        }

        [Fact]
        public void ChoosingHandsTheSelectedRowsWithTheReturnColumnsToTheCallerAndCloses()
        {
            var dialog = Open(m_prefix);
            var matrix = (UI.Matrix)m_user.Application.Forms.Item(dialog.UniqueID).Items.Item("TORDENIA_M1").Specific;
            Assert.Equal(3, matrix.RowCount);
            Assert.NotNull(dialog.Matrix.Columns["ItemName"]);
            // Rows are numbered from 1 and sorted by code, so rows 1 and 3 are the -1 and -3
            // items.
            matrix.SelectRow(1, true, true);
            matrix.SelectRow(3, true, true);

            Assert.True(m_user.PressButton(dialog.UniqueID, "TORDENIA_B1"));

            // The closed dialog is gone from the client, so looking it up throws.
            Assert.Throws<ArgumentException>(() => m_user.Application.Forms.Item(dialog.UniqueID));
            Assert.Single(m_chosen.Columns);
            Assert.Equal(new object[] { m_prefix + "-1", m_prefix + "-3" }, new[] { m_chosen.Rows[0]["ItemCode"], m_chosen.Rows[1]["ItemCode"] });
        }

        [Fact]
        public void ChoosingFromAnEmptyResultHandsBackNoRows()
        {
            // No item code starts with prefix plus "-none", so the query returns no rows.
            var dialog = Open(m_prefix + "-none");
            Assert.True(dialog.DataTable.InternalSboDataTableObject.IsEmpty);

            Assert.True(m_user.PressButton(dialog.UniqueID, "TORDENIA_B1"));

            Assert.Equal(0, m_chosen.Rows.Count);
        }
    }
}
