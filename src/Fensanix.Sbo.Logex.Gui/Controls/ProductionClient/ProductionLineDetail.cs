namespace Fensanix.Sbo.Logex.Gui.Controls.ProductionClient
{
    using System;
    using System.Windows.Forms;
    using Fensanix.Foundation.SboGui;
    using Fensanix.Foundation.SboGui.Controls;
    using Fensanix.Foundation.SboGui.Forms;

    /// <summary>
    /// Detail screen of one production line, opened from the production overview and the
    /// production order list. Written from its callers: it keeps the line, manager type and order
    /// it was opened for, and passes refreshes asked for by its child screens on to the screen that
    /// opened it.
    /// </summary>
    public class ProductionLineDetail : BaseUserControl, IFormControl
    {
        private readonly IProductionLineDetailCaller m_callerForm;

        public ProductionLineDetail(SboAddOn sboAddOn, string prodLineCode, string prodManagerType, int prodOrderDocEntry, IProductionLineDetailCaller callerForm)
        {
            m_sboAddOn = sboAddOn;
            ProdLineCode = prodLineCode;
            ProdManagerType = prodManagerType;
            ProdOrderDocEntry = prodOrderDocEntry;
            m_callerForm = callerForm;
        }

        public string ProdLineCode { get; private set; }

        public string ProdManagerType { get; private set; }

        public int ProdOrderDocEntry { get; private set; }

        public void SetFormParameters(FormHelper formHelper, Form wrapperForm)
        {
            if (!(wrapperForm is Foundation.WinGui.Sbo.Form))
            {
                wrapperForm.FormBorderStyle = FormBorderStyle.Sizable;
            }

            wrapperForm.Text = formHelper.Localizer.ResourceStore.GetValue<string>("Logex.AddOn.ProductionLineDetail.FormText");
            this.Dock = DockStyle.Fill;
            this.Parent = wrapperForm;
            this.BringToFront();
        }

        /// <summary>
        /// Called by child screens, possibly from another thread, after they changed the line's
        /// production; refreshCaller also reloads the screen that opened this one.
        /// </summary>
        public void RefreshAll_ThreadSafe(bool refreshCaller)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<bool>(RefreshAll_ThreadSafe), refreshCaller);
                return;
            }

            if (refreshCaller && m_callerForm != null)
            {
                m_callerForm.RefreshAll_ThreadSafe();
            }
        }
    }
}
