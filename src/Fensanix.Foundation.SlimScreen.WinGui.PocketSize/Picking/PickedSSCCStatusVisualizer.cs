/*
 * Displays a picked SSCC's shipping dock, SSCC and customer as three stacked labels in a 240 by
 * 101 pixel status panel. Callers set text through write-only properties. The labels are created
 * only when Init runs InitializeComponent, so setting a property before that dereferences a null
 * field.
 */
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;
using System.ComponentModel;
using TransparentLabelStyle = Fensanix.Foundation.WinGui.TransparentLabelStyle;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Picking
{
    public class PickedSSCCStatusVisualizer : StatusVisualizer
    {
        private IContainer components;
        [ControlCustomization("lblCustomer", false)]
        private TransparentStyledLabel m_lblCustomer;
        [ControlCustomization("lblShippingDock", false)]
        private TransparentStyledLabel m_lblShippingDock;
        [ControlCustomization("lblSSCC", false)]
        private TransparentStyledLabel m_lblSSCC;

        public PickedSSCCStatusVisualizer()
        {
        }

        protected override void Init()
        {
            base.Init();
            // Runs after base.Init, so the labels do not exist during base initialization.
            this.InitializeComponent();
        }

        public string Customer
        {
            set
            {
                this.m_lblCustomer.Text = value;
            }
        }

        public string SSCC
        {
            set
            {
                this.m_lblSSCC.Text = value;
            }
        }

        public string ShippingDock
        {
            set
            {
                this.m_lblShippingDock.Text = value;
            }
        }

        private void ResetLabels()
        {
            this.m_lblShippingDock.Text = "";
            this.m_lblSSCC.Text = "";
            this.m_lblCustomer.Text = "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Labels stack at y 3, 22 and 45, and the customer label ends at 95, inside the 101-pixel
        /// height. Each SetChildIndex call moves its label to index 0, leaving the SSCC label
        /// frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblCustomer = new TransparentStyledLabel();
            this.m_lblShippingDock = new TransparentStyledLabel();
            this.m_lblSSCC = new TransparentStyledLabel();
            base.SuspendLayout();
            this.m_lblCustomer.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.m_lblCustomer.LocalizationKey = null;
            this.m_lblCustomer.Location = new System.Drawing.Point(0, 45);
            this.m_lblCustomer.Name = "m_lblCustomer";
            this.m_lblCustomer.Size = new System.Drawing.Size(240, 50);
            this.m_lblCustomer.Style = TransparentLabelStyle.TallText;
            this.m_lblCustomer.TabIndex = 1;
            this.m_lblCustomer.Text = "Customer name - Customer address";
            this.m_lblCustomer.UseMnemonic = false;
            this.m_lblShippingDock.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.m_lblShippingDock.LocalizationKey = null;
            this.m_lblShippingDock.Location = new System.Drawing.Point(2, 3);
            this.m_lblShippingDock.Name = "m_lblShippingDock";
            this.m_lblShippingDock.Size = new System.Drawing.Size(230, 21);
            this.m_lblShippingDock.Style = TransparentLabelStyle.ShippingDock;
            this.m_lblShippingDock.TabIndex = 1;
            this.m_lblShippingDock.Text = "Dock 001";
            this.m_lblShippingDock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblShippingDock.UseMnemonic = false;
            this.m_lblSSCC.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.m_lblSSCC.LocalizationKey = null;
            this.m_lblSSCC.Location = new System.Drawing.Point(0, 22);
            this.m_lblSSCC.Name = "m_lblSSCC";
            this.m_lblSSCC.Size = new System.Drawing.Size(240, 23);
            this.m_lblSSCC.Style = TransparentLabelStyle.ShippingDockAlt;
            this.m_lblSSCC.TabIndex = 2;
            this.m_lblSSCC.Text = "12345679012345678";
            this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblSSCC.UseMnemonic = false;
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            base.Controls.Add(this.m_lblSSCC);
            base.Controls.Add(this.m_lblShippingDock);
            base.Controls.Add(this.m_lblCustomer);
            base.Name = "PickedSSCCStatusVisualizer";
            base.Size = new System.Drawing.Size(240, 101);
            base.Controls.SetChildIndex(this.m_lblCustomer, 0);
            base.Controls.SetChildIndex(this.m_lblShippingDock, 0);
            base.Controls.SetChildIndex(this.m_lblSSCC, 0);
            base.ResumeLayout(false);
        }
    }
}
