/*
 * Embeds the TordeniaOseForm window in an SBO form of type "TORDENIA_0053", sized 900 by 630 and
 * started from Initialize.
 */
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data;
using System.Drawing;
using BoEventTypes = SAPbouiCOM.BoEventTypes;
using Form = Fensanix.Foundation.WinGui.Sbo.Form;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Hosts a Windows Forms screen inside the system form of type "TORDENIA_0053".
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0053")]
    public class TordeniaOseSboForm : TordeniaDotNetContainerForm
    {
        /// <summary>
        /// Offsets and padding read by the base container when placing the hosted window: shifted
        /// by -10 and -30, grown by 20 and 35.
        /// </summary>
        protected override int WINFORM_LOCATION_LEFT { get { return -10; } }
        protected override int WINFORM_LOCATION_TOP { get { return -30; } }
        protected override int WINFORM_SIZE_ADD_X { get { return 20; } }
        protected override int WINFORM_SIZE_ADD_Y { get { return 35; } }

        protected override System.Type WinFormType { get { return typeof(TordeniaOseForm); } }

        /// <summary>
        /// The cast relies on m_dotNetForm having been created from WinFormType.
        /// </summary>
        protected override void SetParentSboForm(SboForm sboForm)
        {
            ((TordeniaOseForm)m_dotNetForm).ParentSboForm = sboForm;
        }

        /// <summary>
        /// Extra arguments are forwarded for creating the hosted window; the two nulls fill the
        /// base constructor's remaining parameters.
        /// </summary>
        public TordeniaOseSboForm(SboAddOn parent, string formUID, SboForm parentForm, params object[] winFormInstanceParams)
            : base(parent, formUID, parentForm, null, null, winFormInstanceParams)
        {
        }

        protected override void SetSboFormSize()
        {
            Size = new Size(900, 630);
        }

        /// <summary>
        /// StartWinForm runs only after base initialization has finished.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            StartWinForm();
        }
    }
}
