/*
 * Attaches to the system form with type "60091" and, after the shared base initialization, adds
 * the pick list proposal button.
 */
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    [SboForm(SboFormLoadType.LogicOnly, "60091")]
    public class TordeniaSalesReserveInvoiceForm : TordeniaSalesBaseForm
    {
        public TordeniaSalesReserveInvoiceForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        { }

        public override void Initialize()
        {
            base.Initialize();

            // Called after base.Initialize() so the button is added once the base setup has run.
            InitializeCreatePickListProposalButton();
        }

    }
}
