namespace Fensanix.Sbo.Logex.Gui.Controls
{
    using System.Windows.Forms;
    using Fensanix.Foundation.SboGui;
    using Fensanix.Foundation.SboGui.Controls;
    using Fensanix.Foundation.SboGui.Forms;

    /// <summary>
    /// Cycle count processing screen of the add-on (menu TORDENIA_0027). Written from its caller,
    /// the add-on's form factory, which creates it for the add-on and shows it in a form of its
    /// own.
    /// </summary>
    public class CycleCountProcessingControl : BaseUserControl, IFormControl
    {
        public CycleCountProcessingControl(SboAddOn sboAddOn)
        {
            m_sboAddOn = sboAddOn;
        }

        public void SetFormParameters(FormHelper formHelper, Form wrapperForm)
        {
            if (!(wrapperForm is Foundation.WinGui.Sbo.Form))
            {
                wrapperForm.FormBorderStyle = FormBorderStyle.Sizable;
            }

            wrapperForm.Text = formHelper.Localizer.ResourceStore.GetValue<string>("Logex.AddOn.Menu.CycleCountProcessing");
            this.Dock = DockStyle.Fill;
            this.Parent = wrapperForm;
            this.BringToFront();
        }
    }
}
