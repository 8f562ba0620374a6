/*
 * Shows the organizational structure tree in a dialog that has only a close button. The add-on and
 * the localizer are handed down to the OsMain control, and its nodes are loaded before the base
 * load logic runs. An optional SBO host form is kept in step with this dialog. Its title is copied
 * when it is assigned, it is selected whenever this dialog is activated, and it is closed once
 * this dialog has closed.
 */
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.AddOnPlugin.Forms;
using Fensanix.Sbo.Logex.Gui;
using System;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Windows Forms host for the organizational structure tree (OsMain). TordeniaFormFactory creates it with
    /// the add-on and the parameters; a storage location given in them is searched and selected once
    /// the tree is loaded. When ParentSboForm is set, that form mirrors this one's title, is selected
    /// on activation and is closed when this form closes.
    /// </summary>
    public class TordeniaOseForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        private TordeniaOseFormParameters m_parameters;
        private SboAddOn m_sboAddOn;
        private SboForm m_parentSboForm;

        private System.ComponentModel.IContainer components;
        private OsMain m_osMain;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnClose;

        public TordeniaOseForm(SboAddOn sboAddOn, TordeniaOseFormParameters parameters)
        {
            // InitializeComponent must run first, because it creates m_osMain, which the following
            // lines use.
            InitializeComponent();

            m_sboAddOn = sboAddOn;
            m_parameters = parameters;
            m_osMain.SboAddOn = sboAddOn;
        }

        public override Localizer ScreenLocalizer
        {
            get => base.ScreenLocalizer;
            set
            {
                base.ScreenLocalizer = value;
                // The tree receives the value read back from the base property, so it gets
                // whatever the base class stored rather than the raw argument.
                m_osMain.ScreenLocalizer = base.ScreenLocalizer;
            }
        }

        public SboForm ParentSboForm
        {
            get => m_parentSboForm;
            set
            {
                m_parentSboForm = value;
                // The title is copied only at assignment time. If Text changes later, it is
                // mirrored only when SetSboFormTitle is called again.
                SetSboFormTitle();
            }
        }

        public void SetSboFormTitle()
        {
            if (m_parentSboForm != null)
            {
                m_parentSboForm.Title = this.Text;
            }
        }

        private void m_btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            var currentCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            try
            {
                // Nodes are loaded before OpenOseParam so the requested storage location can be
                // found in the filled tree. Both steps finish before the base load logic runs.
                m_osMain.LoadTreeNodes();
                if (m_parameters != null && !string.IsNullOrEmpty(m_parameters.StorLoc))
                {
                    m_osMain.OpenOseParam(m_parameters.StorLoc);
                }

                base.OnLoad(e);
            }
            finally
            {
                // Restores the cursor that was active before loading, even when loading throws.
                Cursor = currentCursor;
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            if (m_parentSboForm != null)
            {
                // Any exception from selecting the host form is discarded, so activating this
                // dialog is never interrupted by it.
                try
                {
                    m_parentSboForm.Select();
                }
                catch (Exception)
                {
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            if (m_parentSboForm != null)
            {
                // The host is closed on a separate thread, and this handler does not wait for it.
                // The apartment state is set before Start because .NET allows it to be set only
                // before a thread starts.
                var closeParentThread = new System.Threading.Thread(m_parentSboForm.Close);
                closeParentThread.SetApartmentState(System.Threading.ApartmentState.STA);
                closeParentThread.Start();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_btnClose = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_osMain = new OsMain();
            this.SuspendLayout();
            // 
            // m_btnClose
            // 
            this.m_btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_btnClose.LocalizationKey = "Logex.AddOn.OSForm.BtnClose";
            this.m_btnClose.Location = new System.Drawing.Point(809, 563);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(75, 23);
            this.m_btnClose.TabIndex = 1;
            this.m_btnClose.Text = "Close";
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // 
            // m_osMain
            // 
            this.m_osMain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_osMain.Location = new System.Drawing.Point(12, 12);
            this.m_osMain.Name = "m_osMain";
            this.m_osMain.Size = new System.Drawing.Size(872, 543);
            this.m_osMain.TabIndex = 0;
            // 
            // TordeniaOseForm
            // 
            this.ClientSize = new System.Drawing.Size(896, 596);
            this.Controls.Add(this.m_osMain);
            this.Controls.Add(this.m_btnClose);
            this.LocalizationKey = "Logex.AddOn.OSForm";
            this.Name = "TordeniaOseForm";
            this.Text = "Organizational structure";
            this.ResumeLayout(false);
        }
    }
}
