/*
 * Adds a "Receive Container" button to an existing form, left of the copy-from combo box. Clicking
 * it opens a dock and container selection form that gets the form's OPCH database data source.
 * Initialize must run before any click, since it creates the button and wires its handler. The
 * button is editable only in OK mode, so it can be used only on a document with no pending edits.
 */
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.Garritix.Data.Providers;
using System.Drawing;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.DataObjects;

namespace Fensanix.Sbo.Logex.Garritix.AddOnPlugin.Forms
{
    /// <summary>
    /// Binds this class to forms of type 60092 and adds behaviour to the existing form.
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "60092")]
    public class TordeniaPurchaseReserveInvoiceFormGarritix : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private static class Defs
        {
            public const string RECEIVE_CONTAINER_BUTTON_ID = "TORDENIA_2001";
            public const string COMBOBOX_COPY_FROM_ID = "10000330";
        }

        #region controls 

        private SboButton m_btnReceiveContainer;

        #endregion
        public TordeniaPurchaseReserveInvoiceFormGarritix(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
            
        }

        public override void Initialize()
        {
            base.Initialize();

            SboComboBox copyFromCombo = Controls.Get<SboComboBox>(Defs.COMBOBOX_COPY_FROM_ID);

            // The new button is 120 wide and as tall as the combo box. It sits 125 to the left,
            // leaving a 5-pixel gap: a combo at (400, 10) puts the button at (275, 10), and its
            // right edge ends at 395.
            m_btnReceiveContainer = Controls.Add<SboButton>(Defs.RECEIVE_CONTAINER_BUTTON_ID);
            m_btnReceiveContainer.Size = new Size(120, copyFromCombo.Height);
            m_btnReceiveContainer.Location = copyFromCombo.Location + new Size(-125, 0);
            // Links the button to the combo box item, so its placement follows that item.
            m_btnReceiveContainer.LinkTo = Defs.COMBOBOX_COPY_FROM_ID;
            m_btnReceiveContainer.Caption = "Receive Container";
            m_btnReceiveContainer.LocalizationKey = "Logex.AddOn.TordeniaPurchaseReserveInvoiceFormGarritix.BtnReceiveContainer";
            // The order matters. The first call makes the button non-editable in every mode, and
            // the second re-enables it for OK mode only. Reversing them would leave it disabled in
            // OK mode as well.
            m_btnReceiveContainer.InternalSboItemObject.SetAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, (int)SAPbouiCOM.BoAutoFormMode.afm_All, SAPbouiCOM.BoModeVisualBehavior.mvb_False);
            m_btnReceiveContainer.InternalSboItemObject.SetAutoManagedAttribute(SAPbouiCOM.BoAutoManagedAttr.ama_Editable, (int)SAPbouiCOM.BoAutoFormMode.afm_Ok, SAPbouiCOM.BoModeVisualBehavior.mvb_True);
            m_btnReceiveContainer.Click += m_btnReceiveContainer_Click;
        }

        private void m_btnReceiveContainer_Click(object sender, SboButtonEventArgs e)
        {
            // Gives the selection form the OPCH header data source of this form, so it works on
            // the document currently displayed.
            var form = new GarritixSelectDockAndContainerForm(Parent, SboApplicationHelper.GetUniqueID(), this);
            form.Ds = DBDataSources.Get("OPCH");
            Parent.AddUserForm(form);
        }
    }
}
