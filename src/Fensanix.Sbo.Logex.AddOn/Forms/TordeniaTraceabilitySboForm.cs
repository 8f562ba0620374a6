/*
 * Embeds the TordeniaTraceabilityForm window in an SBO form of type "TORDENIA_0075" and starts it
 * from Initialize.
 */
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data;
using BoEventTypes = SAPbouiCOM.BoEventTypes;
using Form = Fensanix.Foundation.WinGui.Sbo.Form;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Hosts a Windows Forms traceability screen inside the system form of type "TORDENIA_0075".
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0075")]
    public class TordeniaTraceabilitySboForm : TordeniaDotNetContainerForm
    {
        /// <summary>
        /// Uses the same offsets and padding as TordeniaOseSboForm: shifted by -10 and -30, grown
        /// by 20 and 35.
        /// </summary>
        protected override int WINFORM_LOCATION_LEFT { get { return -10; } }
        protected override int WINFORM_LOCATION_TOP { get { return -30; } }
        protected override int WINFORM_SIZE_ADD_X { get { return 20; } }
        protected override int WINFORM_SIZE_ADD_Y { get { return 35; } }

        protected override System.Type WinFormType { get { return typeof(TordeniaTraceabilityForm); } }
        
        /// <summary>
        /// The cast relies on m_dotNetForm having been created from WinFormType.
        /// </summary>
        protected override void SetParentSboForm(SboForm sboForm)
        {
            ((TordeniaTraceabilityForm)m_dotNetForm).ParentSboForm = sboForm;
        }

        /// <summary>
        /// Extra arguments are forwarded for creating the hosted window; the two nulls fill the
        /// base constructor's remaining parameters.
        /// </summary>
        public TordeniaTraceabilitySboForm(SboAddOn parent, string formUID, SboForm parentForm, params object[] winFormInstanceParams)
            : base(parent, formUID, parentForm, null, null, winFormInstanceParams)
        {
        }

        /// <summary>
        /// StartWinForm runs after base initialization; unlike TordeniaOseSboForm, this class sets
        /// no size of its own.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            StartWinForm();
        }
    }
}
