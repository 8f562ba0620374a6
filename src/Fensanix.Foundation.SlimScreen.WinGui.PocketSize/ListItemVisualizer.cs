/*
 * Draws one row of a list as a panel with a thin separator line at its bottom and a background
 * colour that shows its state. Selection follows keyboard focus but only when Selectable is set.
 * Every state change goes through SetColors, which reads Enabled and the selected flag. Clicks on
 * child controls are routed to the row, so it takes focus and raises its own Click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    public class ListItemVisualizer : VisualizerBase
    {
        /// <summary>
        /// Gate for selection: while false, neither focus nor the Selected setter can mark the item
        /// selected. Changing it does not repaint or clear a selection that already exists.
        /// </summary>
        bool m_selectable = false;
        bool m_selected = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel m_pnlSeparator;

        public ListItemVisualizer() : base()
        {
        }

        protected override void Init()
        {
            InitializeComponent();
        }

        [
        Description("Indicates whether the list item can be selected."),
        Category("Behaviour"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        ]
        public bool Selectable
        {
            get { return this.m_selectable; }
            set { this.m_selectable = value; }
        }

        [
        Description("Indicates whether the list item is selected."),
        Category("Behaviour"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        ]
        public bool Selected
        {
            get { return this.m_selected; }
            // Bitwise AND of two bools: with Selectable false, setting true stores false, and an
            // enabled row keeps its WhiteSmoke background.
            set { this.m_selected = m_selectable & value; this.SetColors(); }
        }

        protected override void OnLoad(EventArgs e)
        {
            //attach events for all controls, so the click event is raised even if the controls itself are clicked
            foreach (Control c in this.Controls)
            {
                // Only controls already in Controls at load time get this handler, so children
                // added later do not forward their clicks.
                c.Click += new EventHandler(this.control_Click);
            }
            base.OnLoad(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus selects the row only when it is selectable; losing focus below always clears
            // the selection.
            this.m_selected = this.m_selectable;
            this.SetColors();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            this.m_selected = false;
            this.SetColors();
            base.OnLostFocus(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            this.SetColors();
            base.OnEnabledChanged(e);
        }

        private void control_Click(object sender, EventArgs e)
        {
            // When focus moves here, OnGotFocus selects and recolours the row; Refresh then
            // repaints before Click is raised with the child's event arguments.
            this.Focus();
            Refresh();
            OnClick(e);
        }

        private void SetColors()
        {
            // Disabled overrides selection: a selected but disabled row shows DarkGray.
            if (this.Enabled)
            {
                if (this.m_selected)
                {
                    this.BackColor = System.Drawing.Color.CornflowerBlue;
                }
                else
                {
                    this.BackColor = System.Drawing.Color.WhiteSmoke;
                }
            }
            else
            {
                this.BackColor = System.Drawing.Color.DarkGray;
            }
        }

        protected override void LoadLabelText()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_pnlSeparator = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_pnlSeparator
            // 
            this.m_pnlSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pnlSeparator.BackColor = System.Drawing.Color.DarkGray;
            this.m_pnlSeparator.Location = new System.Drawing.Point(0, 34);
            this.m_pnlSeparator.Name = "m_pnlSeparator";
            this.m_pnlSeparator.Size = new System.Drawing.Size(240, 2);
            this.m_pnlSeparator.TabIndex = 10;
            // 
            // ListItemVisualizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.m_pnlSeparator);
            this.Name = "ListItemVisualizer";
            this.Size = new System.Drawing.Size(240, 36);
            this.ResumeLayout(false);
        }
    }
}
