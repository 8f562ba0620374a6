/*
 * A small WinForms control that shows a serial number above up to two optional information lines,
 * stacked in a one-column table. Each property setter stores its value and copies it into the
 * matching label. The two info labels hide themselves when given null or empty text. Init builds
 * the child labels, so it must run before any setter is used. An IsScanned value is stored
 * alongside and read by IsActive.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	public class SerialNumberVisualizer : VisualizerBase, IRenderControl
    { 
        private string m_serialNumber;
        private string m_info1;
        private string m_info2;
        private string m_isScanned;
        private System.ComponentModel.IContainer components = null;
        [ControlCustomization("lblSerialNumberDescription", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblSerialNumberDescription;
        private TableLayoutPanel m_tlpSerial;
        [ControlCustomization("lblInfo1", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblInfo1;
        [ControlCustomization("lblInfo2", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblInfo2;

        public SerialNumberVisualizer():   base()
        {
        }
        
        protected override void Init()
        { 
            InitializeComponent();
        }

        public string SerialNumber
        {
			set
			{
				this.m_serialNumber = value;
				this.m_lblSerialNumberDescription.Text = value;
			}
            get
            {
                return this.m_serialNumber;
            }
		}

        public string Info1
        {
            set
            {
                this.m_info1 = value;
                // Visibility follows the text: null or "" hides this row. Its auto-sized table row
                // then collapses, and the serial label's 100% row takes the freed height.
                if (!String.IsNullOrEmpty(this.m_info1))
                {
                    this.m_lblInfo1.Visible = true;
                }
                else
                {
                    this.m_lblInfo1.Visible = false;
                }
                this.m_lblInfo1.Text = value;
            }
            get
            {
                return this.m_info1;
            }
        }

        public string Info2
        {
            set
            {
                this.m_info2 = value;
                // Same rule as Info1, applied to the third table row.
                if (!String.IsNullOrEmpty(this.m_info2))
                {
                    this.m_lblInfo2.Visible = true;
                }
                else
                {
                    this.m_lblInfo2.Visible = false;
                }
                this.m_lblInfo2.Text = value;
            }
            get
            {
                return this.m_info2;
            }
        }
        public string IsScanned
        {
            set
            {
                // This value is only stored; no label displays it.
                this.m_isScanned = value;
            }
            get
            {
                return this.m_isScanned;
            }
        }

        public bool IsActive()
        {
            // An exact, case-sensitive match: "Y" counts as active, while "y", "Yes" or null do
            // not.
            return m_isScanned == "Y";
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // InitializeComponent never assigns components, so it stays null and this check
                // keeps disposal from throwing.
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
		{
			this.m_lblSerialNumberDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_tlpSerial = new System.Windows.Forms.TableLayoutPanel();
			this.m_lblInfo1 = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_lblInfo2 = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_tlpSerial.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblSerialNumberDescription
			// 
			this.m_lblSerialNumberDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblSerialNumberDescription.LocalizationKey = null;
			this.m_lblSerialNumberDescription.Location = new System.Drawing.Point(3, 0);
			this.m_lblSerialNumberDescription.Name = "m_lblSerialNumberDescription";
			this.m_lblSerialNumberDescription.Size = new System.Drawing.Size(195, 24);
			this.m_lblSerialNumberDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SlimLabel;
			this.m_lblSerialNumberDescription.TabIndex = 1;
			this.m_lblSerialNumberDescription.Text = "SerialNumber";
			this.m_lblSerialNumberDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_lblSerialNumberDescription.UseMnemonic = false;
			// 
			// tlpSerial
			// 
			this.m_tlpSerial.ColumnCount = 1;
			this.m_tlpSerial.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlpSerial.Controls.Add(this.m_lblSerialNumberDescription, 0, 0);
			this.m_tlpSerial.Controls.Add(this.m_lblInfo1, 0, 1);
			this.m_tlpSerial.Controls.Add(this.m_lblInfo2, 0, 2);
			this.m_tlpSerial.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tlpSerial.Location = new System.Drawing.Point(0, 0);
			this.m_tlpSerial.Margin = new System.Windows.Forms.Padding(0);
			this.m_tlpSerial.Name = "m_tlpSerial";
			this.m_tlpSerial.RowCount = 3;
			this.m_tlpSerial.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tlpSerial.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_tlpSerial.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_tlpSerial.Size = new System.Drawing.Size(201, 58);
			this.m_tlpSerial.TabIndex = 2;
			// 
			// lblInfo1
			// 
			this.m_lblInfo1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lblInfo1.LocalizationKey = null;
			this.m_lblInfo1.Location = new System.Drawing.Point(3, 24);
			this.m_lblInfo1.Name = "m_lblInfo1";
			this.m_lblInfo1.Size = new System.Drawing.Size(195, 17);
			this.m_lblInfo1.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SlimLabelNormal;
			this.m_lblInfo1.Text = "Information 1";
			this.m_lblInfo1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_lblInfo1.UseMnemonic = false;
			this.m_lblInfo1.TabIndex = 1;
			// 
			// lblInfo2
			// 
			this.m_lblInfo2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lblInfo2.LocalizationKey = null;
			this.m_lblInfo2.Location = new System.Drawing.Point(3, 41);
			this.m_lblInfo2.Name = "m_lblInfo2";
			this.m_lblInfo2.Size = new System.Drawing.Size(195, 17);
			this.m_lblInfo2.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.SlimLabelNormal;
			this.m_lblInfo2.Text = "Information 2";
			this.m_lblInfo2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_lblInfo2.UseMnemonic = false;
			this.m_lblInfo2.TabIndex = 1;
			// 
			// SerialNumberVisualizer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_tlpSerial);
			this.Name = "SerialNumberVisualizer";
			this.Size = new System.Drawing.Size(201, 58);
			this.m_tlpSerial.ResumeLayout(false);
			this.ResumeLayout(false);
		}
    }
}
