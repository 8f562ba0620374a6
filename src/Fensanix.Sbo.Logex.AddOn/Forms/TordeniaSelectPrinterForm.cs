using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Sbo.Logex.AddOn.Definitions;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// The select printer form (form type TordeniaFormType.SELECT_PRINTER, user permission
    /// TORDENIA_SEPR). The plug-in registers it for the "AddOnUser" licence; nothing in the add-on
    /// opens it, so it holds only what the registration needs.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, TordeniaFormType.SELECT_PRINTER)]
    public class TordeniaSelectPrinterForm : SboForm
    {
        public TordeniaSelectPrinterForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
            // Empty.
        }

        public TordeniaSelectPrinterForm(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm)
        {
            // Empty.
        }
    }
}
