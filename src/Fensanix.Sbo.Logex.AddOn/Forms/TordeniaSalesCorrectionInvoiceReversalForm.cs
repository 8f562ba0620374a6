using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// AddOn form for Corrective Invoice Reversal (A/R)
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "70012")]
    public class TordeniaSalesCorrectionInvoiceReversalForm : SboForm
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">AddOn</param>
        /// <param name="formUID">Form UID</param>
        /// <param name="parentForm">Parent form</param>
        public TordeniaSalesCorrectionInvoiceReversalForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// Intialize event
        /// </summary>
        public override void Initialize()
        {
            // This form adds nothing beyond registering the A/R reversal form type with the base
            // form.
            base.Initialize();
        }
    }
}
