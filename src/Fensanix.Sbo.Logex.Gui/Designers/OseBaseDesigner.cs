using System;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Gui.Designers
{
    /// <summary>
    /// Base of the designers of the organizational structure elements: keeps the container that
    /// hosts the designer and the element it shows, and holds the element's code and name above a
    /// designer's own controls; a designer shows the element in ShowDesigner and reports each
    /// change to ParentContainer.DataChanged(). An element type without a designer of its own
    /// shows this one.
    /// </summary>
    public class OseBaseDesigner : UserControl, IOseDesigner
    {
        /// <summary>
        /// Set while ShowCodeAndName fills the boxes, so that filling them is no change.
        /// </summary>
        private bool m_locked;
        private Panel m_pnlCodeName;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblOseCode;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtOseCode;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblOseName;
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtOseName;

        public OseBaseDesigner()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The container the designer was initialized with.
        /// </summary>
        public IOseContainer ParentContainer { get; private set; }

        public SboAddOn SboAddOn { get; set; }

        public TordeniaOseBase OseBaseObject { get; set; }

        public virtual void Initialize(IOseContainer parent)
        {
            ParentContainer = parent;
        }

        public virtual void ShowDesigner()
        {
        }

        public virtual void OnOseBaseObjectSaved(TordeniaDbConnection dbConn)
        {
        }

        /// <summary>
        /// Shows the element's code and name; the code is typed for a new element only.
        /// </summary>
        public void ShowCodeAndName(bool isNew)
        {
            m_locked = true;
            try
            {
                m_txtOseCode.Text = OseBaseObject.Code;
                m_txtOseName.Text = OseBaseObject.Name;
                m_txtOseCode.ReadOnly = !isNew;
            }
            finally
            {
                m_locked = false;
            }
        }

        /// <summary>
        /// A derived designer's own controls go below the code and name: a placed one is moved
        /// down by the panel's height; before a docked one the panel is docked first (the last
        /// control is docked first).
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            if (e.Control != m_pnlCodeName)
            {
                if (e.Control.Dock == DockStyle.None)
                {
                    e.Control.Top += m_pnlCodeName.Height;
                }
                else
                {
                    m_pnlCodeName.SendToBack();
                }
            }
            base.OnControlAdded(e);
        }

        private void m_txtOseCode_TextChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }
            OseBaseObject.Code = m_txtOseCode.Text;
            ParentContainer.DataChanged();
        }

        private void m_txtOseName_TextChanged(object sender, EventArgs e)
        {
            if (m_locked)
            {
                return;
            }
            OseBaseObject.Name = m_txtOseName.Text;
            ParentContainer.DataChanged();
        }

        private void InitializeComponent()
        {
            this.m_pnlCodeName = new Panel();
            this.m_lblOseCode = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtOseCode = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblOseName = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtOseName = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_pnlCodeName.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pnlCodeName
            // 
            this.m_pnlCodeName.Controls.Add(this.m_lblOseCode);
            this.m_pnlCodeName.Controls.Add(this.m_txtOseCode);
            this.m_pnlCodeName.Controls.Add(this.m_lblOseName);
            this.m_pnlCodeName.Controls.Add(this.m_txtOseName);
            this.m_pnlCodeName.Dock = DockStyle.Top;
            this.m_pnlCodeName.Location = new System.Drawing.Point(0, 0);
            this.m_pnlCodeName.Name = "m_pnlCodeName";
            this.m_pnlCodeName.Size = new System.Drawing.Size(150, 48);
            this.m_pnlCodeName.TabIndex = 0;
            // 
            // m_lblOseCode
            // 
            this.m_lblOseCode.LocalizationKey = "Logex.AddOn.OseBaseDesigner.LblCode";
            this.m_lblOseCode.Location = new System.Drawing.Point(3, 3);
            this.m_lblOseCode.Name = "m_lblOseCode";
            this.m_lblOseCode.Size = new System.Drawing.Size(140, 20);
            this.m_lblOseCode.TabIndex = 0;
            this.m_lblOseCode.Text = "Code";
            this.m_lblOseCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtOseCode
            // 
            this.m_txtOseCode.BackColor = System.Drawing.Color.White;
            this.m_txtOseCode.BorderStyle = BorderStyle.FixedSingle;
            this.m_txtOseCode.Location = new System.Drawing.Point(143, 3);
            this.m_txtOseCode.Name = "m_txtOseCode";
            this.m_txtOseCode.Size = new System.Drawing.Size(220, 20);
            this.m_txtOseCode.TabIndex = 1;
            this.m_txtOseCode.TextChanged += new EventHandler(this.m_txtOseCode_TextChanged);
            // 
            // m_lblOseName
            // 
            this.m_lblOseName.LocalizationKey = "Logex.AddOn.OseBaseDesigner.LblName";
            this.m_lblOseName.Location = new System.Drawing.Point(3, 25);
            this.m_lblOseName.Name = "m_lblOseName";
            this.m_lblOseName.Size = new System.Drawing.Size(140, 20);
            this.m_lblOseName.TabIndex = 2;
            this.m_lblOseName.Text = "Name";
            this.m_lblOseName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtOseName
            // 
            this.m_txtOseName.BackColor = System.Drawing.Color.White;
            this.m_txtOseName.BorderStyle = BorderStyle.FixedSingle;
            this.m_txtOseName.Location = new System.Drawing.Point(143, 25);
            this.m_txtOseName.Name = "m_txtOseName";
            this.m_txtOseName.Size = new System.Drawing.Size(220, 20);
            this.m_txtOseName.TabIndex = 3;
            this.m_txtOseName.TextChanged += new EventHandler(this.m_txtOseName_TextChanged);
            // 
            // OseBaseDesigner
            // 
            this.Controls.Add(this.m_pnlCodeName);
            this.Name = "OseBaseDesigner";
            this.m_pnlCodeName.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
