/*
 * A form that shows a tree view with node icons and keeps its position and size in static fields
 * shared by all instances. Closing the form saves its location and size. Showing it restores them
 * when a location was saved, raising the size to the minimum if needed. GetSettings and
 * PerformSettings export and import those values as a ChildForm tagged with the form id.
 * Double-clicking a node passes its Tag to the optional constructor callback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    public class TreeViewerForm : Fensanix.Foundation.WinGui.Sbo.Form, IFormSettingsBackup
    {
        private const string CS_FORM_ID = "TreeViewer";

        /// <summary>
        /// When this is null, double-clicks do nothing.
        /// </summary>
        private System.Action<object> callBackOnDblClick;

        public Fensanix.Foundation.WinGui.Sbo.TreeView TreeViewData { get { return m_treeView; } }

        public TreeViewerForm() {}
        /// <summary>
        /// Constructor for TreeViewer Form with call back for MouseDoubleClick event.
        /// </summary>
        /// <param name="headerText">Form's title</param>
        /// <param name="callBack">Name of the method acting as CallBack</param>
        public TreeViewerForm(String headerText, System.Action<object> callBack = null)
            : this()
        {
            // Only this constructor calls InitializeComponent, so a form built with the
            // parameterless constructor has no tree view or event handlers.
            InitializeComponent();
            this.Text = headerText;
            this.callBackOnDblClick = callBack;
        }

        /// <summary>
        /// A value of (-1, -1) means nothing has been saved, so Shown keeps the designer layout.
        /// The size is stored as a Point holding width and height.
        /// </summary>
        static Point s_sm_Location = new Point(-1, -1);
        static Point s_sm_Size = new Point(-1, -1);

        public ChildForm GetSettings()
        {
            return new ChildForm() { FormId = CS_FORM_ID, FormLocation = s_sm_Location, FormSize = s_sm_Size };
        }

        public bool PerformSettings(ChildForm child)
        {
            // A null entry or one with another form's id returns false and leaves the saved values
            // unchanged.
            if (child != null && child.FormId == CS_FORM_ID)
            {
                s_sm_Location = child.FormLocation;
                s_sm_Size = child.FormSize;
                return true;
            }
            return false;
        }

        private void TreeViewerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            s_sm_Location = new Point(this.Location.X, this.Location.Y);
            s_sm_Size = new Point(this.Size);
        }

        private void TreeViewerForm_Shown(object sender, EventArgs e)
        {
            if (s_sm_Location.X > -1 && s_sm_Location.Y > -1)
            {
                this.Location = new Point(s_sm_Location.X, s_sm_Location.Y);
                // For example, a saved width of 100 with a minimum width of 300 becomes 300, and
                // the static value is updated too.
                if (this.MinimumSize.Width > s_sm_Size.X)
                    s_sm_Size.X = this.MinimumSize.Width;
                if (this.MinimumSize.Height > s_sm_Size.Y)
                    s_sm_Size.Y = this.MinimumSize.Height;
                this.Size = new Size(s_sm_Size);
            }
        }

        public void ResetTopLeftPosition()
        {
            // A saved position moves to (0, 0), while an unset position stays unset.
            if (s_sm_Location.X >= 0)
                s_sm_Location = new Point(0, 0);
        }

        private void m_treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Copying the index keeps the node's icon unchanged when it is selected.
            e.Node.SelectedImageIndex = e.Node.ImageIndex;
        }

        private void m_treeView_DoubleClick(object sender, EventArgs e)
        {
            if (callBackOnDblClick != null)
            {
                if (m_treeView.SelectedNode != null && m_treeView.SelectedNode.Tag != null)
                    callBackOnDblClick(m_treeView.SelectedNode.Tag);
            }
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeViewerForm));
            this.m_treeView = new Fensanix.Foundation.WinGui.Sbo.TreeView();
            this.imageListForWorkFlows = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // m_treeView
            // 
            this.m_treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_treeView.ImageIndex = 0;
            this.m_treeView.ImageList = this.imageListForWorkFlows;
            this.m_treeView.Location = new System.Drawing.Point(4, 24);
            this.m_treeView.Name = "m_treeView";
            this.m_treeView.SelectedImageIndex = 0;
            this.m_treeView.ShowNodeToolTips = true;
            this.m_treeView.Size = new System.Drawing.Size(622, 639);
            this.m_treeView.TabIndex = 0;
            this.m_treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeView_AfterSelect);
            this.m_treeView.DoubleClick += new System.EventHandler(this.m_treeView_DoubleClick);
            // 
            // imageListForWorkFlows
            // 
            this.imageListForWorkFlows.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListForWorkFlows.ImageStream")));
            this.imageListForWorkFlows.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListForWorkFlows.Images.SetKeyName(0, "MainFlow.png");
            this.imageListForWorkFlows.Images.SetKeyName(1, "SubFlow.png");
            this.imageListForWorkFlows.Images.SetKeyName(2, "HookFlow.png");
            this.imageListForWorkFlows.Images.SetKeyName(3, "Devices.png");
            this.imageListForWorkFlows.Images.SetKeyName(4, "Device.png");
            this.imageListForWorkFlows.Images.SetKeyName(5, "NotUsedMainFlow.png");
            this.imageListForWorkFlows.Images.SetKeyName(6, "NotUsedSubFlow.png");
            this.imageListForWorkFlows.Images.SetKeyName(7, "NotUsedHookFlow.png");
            this.imageListForWorkFlows.Images.SetKeyName(8, "Parameters.png");
            this.imageListForWorkFlows.Images.SetKeyName(9, "ReadOnlyParameter.png");
            this.imageListForWorkFlows.Images.SetKeyName(10, "RWParameter.png");
            this.imageListForWorkFlows.Images.SetKeyName(11, "Screens.png");
            this.imageListForWorkFlows.Images.SetKeyName(12, "Screen.png");
            // 
            // TreeViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(630, 667);
            this.Controls.Add(this.m_treeView);
            this.MinimizeBox = false;
            this.Name = "TreeViewerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "TreeViewerForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TreeViewerForm_FormClosing);
            this.Shown += new System.EventHandler(this.TreeViewerForm_Shown);
            this.Controls.SetChildIndex(this.m_treeView, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private Fensanix.Foundation.WinGui.Sbo.TreeView m_treeView;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageListForWorkFlows;

    }
}
