/*
 * Hosts a BaseUserControl inside a WinGui.Sbo.Form, either docked to fill the form or with the
 * form auto-sizing around it, and copies the control's DialogResultChanged results into the form's
 * DialogResult. The form becomes the control's IShowFormProvider and hands form creation and
 * showing to the provider given at construction. An optional parent SboForm gets this form's Text
 * as its title, is selected on activation and is closed when this form closes.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.WinGui.Sbo;

namespace Fensanix.Foundation.SboGui.Forms
{
    public partial class TordeniaStandardControlForm : WinGui.Sbo.Form, IShowFormProvider
    {
        /// <summary>
        /// Receives the CreateForm and ShowUserForm calls that the hosted control makes through
        /// this form.
        /// </summary>
        private IShowFormProvider m_showFormProvider;
        private BaseUserControl m_userControl;
        private SboForm m_parentSboForm;

        public override Localizer ScreenLocalizer
        {
            set
            {
                base.ScreenLocalizer = value;
                // Gives the control the same localizer as the form; this relies on m_userControl
                // having been set by the constructor.
                m_userControl.ScreenLocalizer = value;
            }
        }

        public TordeniaStandardControlForm(IShowFormProvider showFormProvider, BaseUserControl userControl)
        {
            InitializeComponent();
            m_showFormProvider = showFormProvider;
            m_userControl = userControl;

            m_userControl.Parent = this;
            if (m_userControl.IsResizable)
            {
                m_userControl.Dock = DockStyle.Fill;
                m_userControl.BringToFront();
            }
            else
            {
                // Make the form exactly the same size as the UserControl 
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                MinimizeBox = false;
                MaximizeBox = false;
                // With GrowAndShrink the form's size follows the control's bounds, so this fixed
                // offset is added to the form's size.
                m_userControl.Left = 3;
                m_userControl.Top = 28;
            }

            // Forms opened from the control are routed through ShowUserForm below, which reports
            // this form as their sender.
            m_userControl.ShowFormProvider = this;
            m_userControl.DialogResultChanged += m_userControl_DialogResultChanged;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Data loads only after the form is shown, with null as the load argument.
            m_userControl.LoadData(null);
        }

        private void m_userControl_DialogResultChanged(object sender, DialogResultChangedEventArgs e)
        {
            DialogResult = e.DialogResult;
        }

        #region IShowFormProvider impl

        public WinGui.Sbo.Form CreateForm(BaseUserControl userControl)
        {
            return m_showFormProvider.CreateForm(userControl);
        }

        public void ShowUserForm(object sender, SboShowUserFormEventArgs e)
        {
            // The incoming sender is ignored and this form is passed instead.
            m_showFormProvider.ShowUserForm(this, e);
        }

        /// <summary>
        /// A SAP Business One form, which caused the user opening this Form
        /// </summary>
        public SboForm ParentSboForm
        {
            get
            {
                return m_parentSboForm;
            }
            set
            {
                m_parentSboForm = value;
                // The title is synced only here, so later changes to Text reach the parent only if
                // SetSboFormTitle is called again.
                SetSboFormTitle();
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            CloseParentSboForm();
        }

        /// <summary>
        /// Force SAP B1 to focus our process by selecting the form which is invoking our standard form
        /// </summary>
        /// <param name="e"></param>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            if (m_parentSboForm != null)
            {
                try
                {
                    // Any exception from Select is swallowed so that activating this form does not
                    // fail.
                    m_parentSboForm.Select();
                }
                catch { }
            }
        }

        public void CloseParentSboForm()
        {
            if (m_parentSboForm != null)
            {
                //if user object is closed SBO throws SwitchVersionException if closed not in new thread, this is workaround to solve this issue
                var thread = new Thread(m_parentSboForm.Close);
                thread.SetApartmentState(ApartmentState.STA);
                // Close runs asynchronously, so OnClosed returns before the parent form has
                // closed.
                thread.Start();
            }
        }

        public void SetSboFormTitle()
        {
            if (m_parentSboForm != null)
            {
                m_parentSboForm.Title = Text;
            }
        }

        #endregion
    }
}
