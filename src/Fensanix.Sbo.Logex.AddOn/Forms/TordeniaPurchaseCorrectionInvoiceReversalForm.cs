using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// AddOn form for Corrective Invoice Reversal (A/P)
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "70011")]
    public class TordeniaPurchaseCorrectionInvoiceReversalForm : SboForm
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">AddOn</param>
        /// <param name="formUID">Form UID</param>
        /// <param name="parentForm">Parent form</param>
        public TordeniaPurchaseCorrectionInvoiceReversalForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// Intialize event
        /// </summary>
        public override void Initialize()
        {
            // This form adds nothing beyond registering the A/P reversal form type with the base
            // form.
            base.Initialize();
        }
    }
}
