/*
 * Shows a traceability tree built from one TraceabilityReportParams, with a close button below it.
 * The constructor passes the parameters' add-on to the tree, and OnLoad fills the tree from the
 * same parameters. When the tree raises ShowUserForm or ShowSystemForm, this form opens the
 * document through the add-on: move documents become a new TordeniaMoveForm, and system documents
 * go to ShowSystemForm. An optional parent SBO form shares this form's lifetime.
 */
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Sbo.Logex.Shared;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Windows Forms host for the traceability tree built from the given search parameters. When
    /// ParentSboForm is set, that form mirrors this one's title, is selected on activation and is
    /// closed when this form closes.
    /// </summary>
    public class TordeniaTraceabilityForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Set once in the constructor and read again in OnLoad, where the tree is filled from it.
        /// </summary>
        private TraceabilityReportParams m_parameters;
        private SboAddOn m_sboAddOn;
        /// <summary>
        /// Null until ParentSboForm is set. Every use checks for null first, so a form without a
        /// parent works on its own.
        /// </summary>
        private Fensanix.Foundation.SboGui.SboForm m_parentSboForm;

        /// <summary>
        /// Disposed in Dispose only when disposing is true and it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Fensanix.Sbo.Logex.Gui.TraceabilityMain m_traceabilityMain;
        /// <summary>
        /// Its Click handler calls Close, which leads to OnClosed and the parent close.
        /// </summary>
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnClose;

        public SboAddOn SboAddOn
        {
            get => m_sboAddOn;
            // The tree control gets the same add-on, so both stay in step whenever this is
            // reassigned.
            set { m_sboAddOn = value; m_traceabilityMain.SboAddOn = value;}
        }

        public TordeniaTraceabilityForm(TraceabilityReportParams parameters)
        {
            InitializeComponent();

            m_parameters = parameters;
            if (m_parameters.AddOn != null)
            {
                // If AddOn is not an SboAddOn, m_sboAddOn stays null and the tree is set up with
                // null.
                m_sboAddOn = m_parameters.AddOn;
            }

            // Must run after InitializeComponent, which creates m_traceabilityMain.
            SetTraceabilityMainParameters();
        }

        private void SetTraceabilityMainParameters()
        {
            // The tree gets m_sboAddOn as it stands at construction. Later assignments through the
            // SboAddOn property update the tree again.
            m_traceabilityMain.SetTraceabilityContainerParameters(m_sboAddOn);
        }

        public override Localizer ScreenLocalizer
        {
            get => base.ScreenLocalizer;
            set
            {
                base.ScreenLocalizer = value;
                // Reads the value back from base, so the tree gets whatever base kept after the
                // assignment.
                m_traceabilityMain.ScreenLocalizer = base.ScreenLocalizer;
            }
        }

        private void m_btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            // The base runs first, so Closed handlers finish before the parent close is started.
            base.OnClosed(e);

            if (m_parentSboForm != null)
            {
                // The parent is closed on its own STA thread, so OnClosed returns without waiting
                // for that close.
                var closeParentThread = new System.Threading.Thread(m_parentSboForm.Close);
                closeParentThread.SetApartmentState(System.Threading.ApartmentState.STA);
                closeParentThread.Start();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Saved here so that the finally block restores the cursor the form had before
            // loading.
            var currentCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            try
            {
                // Nodes are loaded before base.OnLoad, so Load handlers already see the tree. The
                // cursor is restored even if loading throws.
                m_traceabilityMain.LoadTreeNodes(m_parameters);
                
                base.OnLoad(e);
            }
            finally
            {
                Cursor = currentCursor;
            }
        }

        private void m_traceabilityMain_ShowUserForm(object sender, SboShowUserFormEventArgs e)
        {
            using (new CursorHelper(Cursors.WaitCursor))
            {
                // Only move documents open a form here. Any other object type is ignored.
                if (e.TordeniaObjectType == "TORDENIA_MVHE")
                {
                    // A fresh unique id is used on each call, so every request opens a new move
                    // form. The third argument is null.
                    var tmpMoveForm = new TordeniaMoveForm(m_sboAddOn, SboApplicationHelper.GetUniqueID(), null);
                    m_sboAddOn.AddUserForm(tmpMoveForm);

                    // Set before LoadFormData is called with the document entry.
                    tmpMoveForm.ArchiveUse = e.ArchiveUse;
                    tmpMoveForm.LoadFormData(e.DocEntry);
                }
            }
        }

        private void m_traceabilityMain_ShowSystemForm(object sender, SboShowSystemFormEventArgs e)
        {
            // Forwards the object type, base type and document number from the event, with false
            // as the last argument.
            m_sboAddOn.ShowSystemForm(e.ObjectType, e.BaseType, e.DocNum, false);
        }

        public void SetSboFormTitle()
        {
            if (m_parentSboForm != null)
            {
                m_parentSboForm.Title = this.Text;
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            // The base handler runs before the parent is selected.
            base.OnActivated(e);

            if (m_parentSboForm != null)
            {
                // A failure to select the parent is ignored, so activation always completes.
                try
                {
                    m_parentSboForm.Select();
                }
                catch (Exception ex)
                {
                }
            }
        }

        public SboForm ParentSboForm
        {
            get => m_parentSboForm;
            set
            { 
                // Null is accepted too. SetSboFormTitle then does nothing.
                m_parentSboForm = value;
                // The title is copied once when the parent is assigned. Later Text changes need
                // another SetSboFormTitle call.
                SetSboFormTitle();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both SetChildIndex calls use index 0, so the close button, set last, ends up in front of
        /// the tree in the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TordeniaTraceabilityForm));
            this.m_btnClose = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_traceabilityMain = new Fensanix.Sbo.Logex.Gui.TraceabilityMain();
            this.SuspendLayout();
            // 
            // m_btnClose
            // 
            this.m_btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_btnClose.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
            this.m_btnClose.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
            this.m_btnClose.Image = null;
            this.m_btnClose.LocalizationKey = "Logex.AddOn.OSForm.BtnClose";
            this.m_btnClose.Location = new System.Drawing.Point(759, 493);
            this.m_btnClose.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(75, 23);
            this.m_btnClose.TabIndex = 4;
            this.m_btnClose.Text = "Close";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // 
            // m_traceabilityMain
            // 
            this.m_traceabilityMain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_traceabilityMain.Location = new System.Drawing.Point(12, 41);
            this.m_traceabilityMain.Name = "m_traceabilityMain";
            this.m_traceabilityMain.SboAddOn = null;
            this.m_traceabilityMain.ScreenLocalizer = null;
            this.m_traceabilityMain.Size = new System.Drawing.Size(822, 444);
            this.m_traceabilityMain.TabIndex = 2;
            this.m_traceabilityMain.ShowUserForm += new System.EventHandler<Fensanix.Foundation.SboGui.Forms.SboShowUserFormEventArgs>(this.m_traceabilityMain_ShowUserForm);
            this.m_traceabilityMain.ShowSystemForm += new System.EventHandler<Fensanix.Sbo.Logex.Gui.SboShowSystemFormEventArgs>(this.m_traceabilityMain_ShowSystemForm);
            // 
            // TordeniaTraceabilityForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(849, 526);
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_traceabilityMain);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.LocalizationKey = "Logex.AddOn.TraceabilityForm";
            this.Name = "TordeniaTraceabilityForm";
            this.Text = "Traceability";
            this.Controls.SetChildIndex(this.m_traceabilityMain, 0);
            this.Controls.SetChildIndex(this.m_btnClose, 0);
            this.ResumeLayout(false);
        }

    }
}
