/*
 * A status panel that shows up to three rows, each a caption label beside a value label. Values
 * set through Info1, Info2 and Info3 are stored in fields. Each setter re-runs UpdateFields, and
 * so does OnLoad outside design mode; a row shows only when its value has visible text. The labels
 * are created in InitializeComponent, which Init calls, so a setter used before Init finds null
 * label fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
	public class InfoVisualizer : StatusVisualizer
	{
		private string m_info1;
		private string m_info2;
		private string m_info3;
		private IContainer components;
		[ControlCustomization("lblLabel1", false)]
		private TransparentStyledLabel m_lblLabel1;
		[ControlCustomization("lblInfo1", false)]
		private TransparentStyledLabel m_lblInfo1;
		[ControlCustomization("lblLabel2", false)]
		private TransparentStyledLabel m_lblLabel2;
		[ControlCustomization("lblInfo2", false)]
		private TransparentStyledLabel m_lblInfo2;
		[ControlCustomization("lblLabel3", false)]
		private TransparentStyledLabel m_lblLabel3;
		[ControlCustomization("lblInfo3", false)]
		private TransparentStyledLabel m_lblInfo3;

		public InfoVisualizer()
		{

		}

        /// <summary>
        /// Base setup runs first, then the labels are built.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            InitializeComponent();
        }

		/// <summary>
		/// Changes only the caption text, whose visibility still follows the matching Info value,
		/// so a caption set with no info stays hidden.
		/// </summary>
		public string Label1
		{
			set
			{
				m_lblLabel1.Text = value;
				UpdateFields();
			}
		}

		public string Label2
		{
			set
			{
				m_lblLabel2.Text = value;
				UpdateFields();
			}
		}

        public string Label3
		{
			set
			{
				m_lblLabel3.Text = value;
				UpdateFields();
			}
		}

		public string Info1
		{
			set
			{
				m_info1 = value;
				UpdateFields();
			}
		}

		public string Info3
		{
			set
			{
				m_info3 = value;
				UpdateFields();
			}
		}

		public string Info2
		{
			set
			{
				m_info2 = value;
				UpdateFields();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// In the designer all info fields are null, so UpdateFields would hide every
			// placeholder label.
			if(!DesignMode)
			{
				UpdateFields();
			}

			base.OnLoad(e);
		}

		private void UpdateFields()
		{
			UpdateFields(m_info1, m_lblInfo1, m_lblLabel1);
            UpdateFields(m_info2, m_lblInfo2, m_lblLabel2);
            UpdateFields(m_info3, m_lblInfo3, m_lblLabel3);	
		}

		/// <summary>
		/// A null, empty or whitespace value such as "  " hides both labels and leaves the old
		/// text; any other value is written and shows both.
		/// </summary>
		private void UpdateFields(string info, 
			Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel lblInfo, 
			Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel lblLabel)
		{
			if(String.IsNullOrWhiteSpace(info))
			{
				lblInfo.Visible = false;
				lblLabel.Visible = false;
			}
			else
			{
				lblInfo.Text = info;
				lblLabel.Visible = true;
				lblInfo.Visible = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            m_lblLabel1 = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            m_lblInfo1 = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            m_lblLabel2 = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            m_lblInfo2 = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            m_lblLabel3 = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            m_lblInfo3 = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // m_lblLabel1
            // 
            this.m_lblLabel1.LocalizationKey = null;
            this.m_lblLabel1.Location = new System.Drawing.Point(0, 6);
            this.m_lblLabel1.Name = "m_lblLabel1";
            this.m_lblLabel1.Size = new System.Drawing.Size(358, 24);
            this.m_lblLabel1.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Bold20;
            this.m_lblLabel1.TabIndex = 11;
            this.m_lblLabel1.Text = "Label1:";
            this.m_lblLabel1.UseMnemonic = false;
            // 
            // m_lblInfo1
            // 
            this.m_lblInfo1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblInfo1.LocalizationKey = null;
            this.m_lblInfo1.Location = new System.Drawing.Point(364, 6);
            this.m_lblInfo1.Name = "m_lblInfo1";
            this.m_lblInfo1.Size = new System.Drawing.Size(598, 24);
            this.m_lblInfo1.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Yellow20;
            this.m_lblInfo1.TabIndex = 13;
            this.m_lblInfo1.Text = "Info1";
            this.m_lblInfo1.UseMnemonic = false;
            // 
            // m_lblLabel2
            // 
            this.m_lblLabel2.LocalizationKey = null;
            this.m_lblLabel2.Location = new System.Drawing.Point(0, 33);
            this.m_lblLabel2.Name = "m_lblLabel2";
            this.m_lblLabel2.Size = new System.Drawing.Size(358, 27);
            this.m_lblLabel2.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Bold20;
            this.m_lblLabel2.TabIndex = 14;
            this.m_lblLabel2.Text = "Label2:";
            this.m_lblLabel2.UseMnemonic = false;
            // 
            // m_lblInfo2
            // 
            this.m_lblInfo2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblInfo2.LocalizationKey = null;
            this.m_lblInfo2.Location = new System.Drawing.Point(363, 33);
            this.m_lblInfo2.Name = "m_lblInfo2";
            this.m_lblInfo2.Size = new System.Drawing.Size(661, 27);
            this.m_lblInfo2.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Yellow20;
            this.m_lblInfo2.TabIndex = 16;
            this.m_lblInfo2.Text = "Info2";
            this.m_lblInfo2.UseMnemonic = false;
            // 
            // m_lblLabel3
            // 
            this.m_lblLabel3.LocalizationKey = null;
            this.m_lblLabel3.Location = new System.Drawing.Point(0, 60);
            this.m_lblLabel3.Name = "m_lblLabel3";
            this.m_lblLabel3.Size = new System.Drawing.Size(357, 35);
            this.m_lblLabel3.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Bold20;
            this.m_lblLabel3.TabIndex = 17;
            this.m_lblLabel3.Text = "Label3";
            this.m_lblLabel3.UseMnemonic = false;
            // 
            // m_lblInfo3
            // 
            this.m_lblInfo3.AutoSize = true;
            this.m_lblInfo3.LocalizationKey = null;
            this.m_lblInfo3.Location = new System.Drawing.Point(363, 60);
            this.m_lblInfo3.Name = "m_lblInfo3";
            this.m_lblInfo3.Size = new System.Drawing.Size(76, 25);
            this.m_lblInfo3.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Yellow20;
            this.m_lblInfo3.TabIndex = 18;
            this.m_lblInfo3.Text = "Info3";
            this.m_lblInfo3.UseMnemonic = false;
            // 
            // InfoVisualizer
            // 
            this.AutoScaleMode = ((System.Windows.Forms.AutoScaleMode)(System.Windows.Forms.AutoScaleMode.None));
            this.Controls.Add(this.m_lblInfo3);
            this.Controls.Add(this.m_lblLabel3);
            this.Controls.Add(this.m_lblInfo2);
            this.Controls.Add(this.m_lblLabel2);
            this.Controls.Add(this.m_lblInfo1);
            this.Controls.Add(this.m_lblLabel1);
            this.Name = "InfoVisualizer";
            this.Size = new System.Drawing.Size(1024, 207);
            this.Controls.SetChildIndex(this.m_lblLabel1, 0);
            this.Controls.SetChildIndex(this.m_lblInfo1, 0);
            this.Controls.SetChildIndex(this.m_lblLabel2, 0);
            this.Controls.SetChildIndex(this.m_lblInfo2, 0);
            this.Controls.SetChildIndex(this.m_lblLabel3, 0);
            this.Controls.SetChildIndex(this.m_lblInfo3, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
	}
}
