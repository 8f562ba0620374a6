using System;
using Fensanix.Foundation.SboGui.Attributes;

namespace Fensanix.Foundation.SboGui.Forms
{
    /// <summary>
    /// Hosts a .NET form or user control of the type given at creation inside a client form; the
    /// add-on creates it for ShowDotNetFormOrSboContainer when forms are embedded. Its form type is used
    /// where the caller names none (the browser and the route map).
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_DNC1")]
    public class TordeniaStandardDotNETControlSboForm : TordeniaDotNetContainerForm
    {
        private readonly Type m_winFormType;

        protected override int WINFORM_LOCATION_LEFT { get { return -10; } }
        protected override int WINFORM_LOCATION_TOP { get { return -30; } }
        protected override int WINFORM_SIZE_ADD_X { get { return 20; } }
        protected override int WINFORM_SIZE_ADD_Y { get { return 35; } }

        protected override Type WinFormType { get { return m_winFormType; } }

        public TordeniaStandardDotNETControlSboForm(SboAddOn parent, string formUID, SboForm parentForm, Type winFormType, SboForm parentFormForModal, WinGui.Sbo.Form parentWinFormForModal, params object[] winFormInstanceParams)
            : base(parent, formUID, parentForm, parentFormForModal, parentWinFormForModal, winFormInstanceParams)
        {
            m_winFormType = winFormType;
        }

        /// <summary>
        /// A user control is shown in a TordeniaStandardControlForm, which gets this form as its
        /// parent; a form of its own type is left as it is.
        /// </summary>
        protected override void SetParentSboForm(SboForm sboForm)
        {
            var controlForm = m_dotNetForm as TordeniaStandardControlForm;
            if (controlForm != null)
            {
                controlForm.ParentSboForm = sboForm;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            StartWinForm();
        }
    }
}
