/*
 * Hosts ProductionOverviewGridControl in an SBO form of type "TORDENIA_0056". Initialize sets the
 * size to 960 by 720 and then starts the hosted window. Once its controls exist, OnControlCreated
 * finds the grid among them and hands it the add-on's form helper.
 */
using System.Windows.Forms;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SlimScreen.WinGui;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Gui.Controls.ProductionClient;
using BoEventTypes = SAPbouiCOM.BoEventTypes;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Hosts the production overview grid inside the system form of type "TORDENIA_0056".
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0056")]
    public class TordeniaProductionOverviewSboForm : TordeniaDotNetContainerForm
    {
        /// <summary>
        /// Uses smaller offsets and padding than the other containers: -5 and -20, grown by 10 and
        /// 25.
        /// </summary>
        protected override int WINFORM_LOCATION_LEFT { get { return -5; } }
        protected override int WINFORM_LOCATION_TOP { get { return -20; } }
        protected override int WINFORM_SIZE_ADD_X { get { return 10; } }
        protected override int WINFORM_SIZE_ADD_Y { get { return 25; } }

        protected override System.Type WinFormType { get { return typeof(ProductionOverviewGridControl); } }

        /// <summary>
        /// The hosted window must be a TordeniaStandardControlForm for this cast to succeed.
        /// </summary>
        protected override void SetParentSboForm(SboForm sboForm)
        {
            ((TordeniaStandardControlForm)m_dotNetForm).ParentSboForm = sboForm;
        }

        public TordeniaProductionOverviewSboForm(SboAddOn parent, string formUID, SboForm parentForm, params object[] winFormInstanceParams)
            : base(parent, formUID, parentForm, null, null, winFormInstanceParams)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            // The size is set after base initialization and before StartWinForm.
            base.Size = new System.Drawing.Size(960, 720);
            StartWinForm();
        }

        /// <summary>
        /// Only the direct child controls of the hosted window are searched, and the first grid
        /// found wins; if none is found, nothing is passed on.
        /// </summary>
        protected override void OnControlCreated()
        {
            base.OnControlCreated();

            ProductionOverviewGridControl orderLinesControl = null;
            foreach (Control control in m_dotNetForm.Controls)
            {
                if (control is ProductionOverviewGridControl)
                {
                    orderLinesControl = (ProductionOverviewGridControl)control;
                    break;
                }
            }

            // Gives the grid the add-on's FormHelper, with null as the second argument.
            orderLinesControl?.SetFormParameters(Parent.FormHelper, null);
        }
}
}
