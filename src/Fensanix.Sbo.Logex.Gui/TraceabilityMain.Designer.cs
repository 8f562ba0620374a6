using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Forms;

namespace Fensanix.Sbo.Logex.Gui
{
    partial class TraceabilityMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_traceabilityTreeView = new TraceabilityTreeView();
            this.m_traceabilityContainer = new TraceabilityContainer();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "m_splitContainer";
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_traceabilityTreeView);
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_traceabilityContainer);
            this.m_splitContainer.Size = new System.Drawing.Size(668, 386);
            this.m_splitContainer.SplitterDistance = 188;
            this.m_splitContainer.TabIndex = 0;
            // 
            // m_traceabilityTreeView
            // 
            this.m_traceabilityTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_traceabilityTreeView.Location = new System.Drawing.Point(0, 0);
            this.m_traceabilityTreeView.Name = "m_traceabilityTreeView";
            this.m_traceabilityTreeView.ScreenLocalizer = null;
            this.m_traceabilityTreeView.Size = new System.Drawing.Size(188, 386);
            this.m_traceabilityTreeView.TabIndex = 0;
            this.m_traceabilityTreeView.BeforeTraceabilitySelected += new System.EventHandler<TraceabilityBeforeSelectedTreeNodeEventArgs>(this.m_treeView_BeforeTraceabilitySelected);
            // 
            // m_traceabilityContainer
            // 
            this.m_traceabilityContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_traceabilityContainer.Location = new System.Drawing.Point(0, 0);
            this.m_traceabilityContainer.Name = "m_traceabilityContainer";
            this.m_traceabilityContainer.SboAddOn = null;
            this.m_traceabilityContainer.ScreenLocalizer = null;
            this.m_traceabilityContainer.ShowFormProvider = null;
            this.m_traceabilityContainer.Size = new System.Drawing.Size(476, 386);
            this.m_traceabilityContainer.TabIndex = 0;
            this.m_traceabilityContainer.ShowUserForm += new System.EventHandler<SboShowUserFormEventArgs>(this.m_traceabilityContainer_ShowUserForm);
            this.m_traceabilityContainer.ShowSystemForm += new System.EventHandler<SboShowSystemFormEventArgs>(this.m_traceabilityContainer_ShowSystemForm);
            // 
            // TraceabilityMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_splitContainer);
            this.Name = "TraceabilityMain";
            this.Size = new System.Drawing.Size(668, 386);
            this.BackColorChanged += new System.EventHandler(this.TraceabilityMain_BackColorChanged);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer m_splitContainer;
        private TraceabilityTreeView m_traceabilityTreeView;
        private TraceabilityContainer m_traceabilityContainer;
    }
}
