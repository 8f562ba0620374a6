namespace Fensanix.Sbo.Logex.Gui.Controls.ProductionClient
{
    using System.Windows.Forms;
    using Fensanix.Foundation.SboGui;
    using Fensanix.Foundation.SboGui.Controls;
    using Fensanix.Foundation.SboGui.Forms;

    /// <summary>
    /// Start screen of a production order on a production line, opened from the production order
    /// list and from the production order form of the add-on. Written from its callers: it keeps
    /// the line and order it was opened for and, when it closes, refreshes the screen that opened
    /// it (none when opened from the add-on).
    /// </summary>
    public class ProductionLineStart : BaseUserControl, IFormControl
    {
        private readonly IProductionLineDetailCaller m_callerForm;

        public ProductionLineStart(SboAddOn sboAddOn, string prodLineCode, int prodOrderDocEntry, IProductionLineDetailCaller callerForm)
        {
            m_sboAddOn = sboAddOn;
            ProdLineCode = prodLineCode;
            ProdOrderDocEntry = prodOrderDocEntry;
            m_callerForm = callerForm;
        }

        public string ProdLineCode { get; private set; }

        public int ProdOrderDocEntry { get; private set; }

        public void SetFormParameters(FormHelper formHelper, Form wrapperForm)
        {
            if (!(wrapperForm is Foundation.WinGui.Sbo.Form))
            {
                wrapperForm.FormBorderStyle = FormBorderStyle.Sizable;
            }

            wrapperForm.Text = formHelper.Localizer.ResourceStore.GetValue<string>("Logex.AddOn.ProductionLineStart.FormText");
            wrapperForm.FormClosed += delegate
            {
                if (m_callerForm != null)
                {
                    m_callerForm.RefreshAll_ThreadSafe();
                }
            };
            this.Dock = DockStyle.Fill;
            this.Parent = wrapperForm;
            this.BringToFront();
        }
    }
}
