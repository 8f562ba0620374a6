/*
 * Shows up to three caption/value rows, each made of a caption label and a right-aligned value
 * label. A row is visible only while its info string has non-whitespace text. Each caption or info
 * setter stores its text and then re-applies visibility to all three rows through UpdateFields.
 * OnLoad applies the same pass once outside design mode. Init creates the labels, so every setter
 * needs Init to have run first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation.SlimScreen.WinGui;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	/// <summary>
	/// The visual representation of the ItemInfo visualizer for the MiniScreen.
	/// </summary>
	public class InfoVisualizer : StatusVisualizer
	{
		/// <summary>
		/// Info texts are kept apart from their labels so that a blank value can hide the whole
		/// row. They stay null until set, which keeps the row hidden.
		/// </summary>
		private string m_info1 = null;
		private string m_info2 = null;
		private string m_info3 = null;

		private IContainer components = null;

		[ControlCustomization("lblLabel1", false)]
		private TransparentStyledLabel m_lblLabel1;
		[ControlCustomization("lblLabel2", false)]
		private TransparentStyledLabel m_lblLabel2;
		[ControlCustomization("lblInfo1", false)]
		private TransparentStyledLabel m_lblInfo1;
		[ControlCustomization("lblInfo2", false)]
		private TransparentStyledLabel m_lblInfo2;
		[ControlCustomization("lblInfo3", false)]
		private TransparentStyledLabel m_lblInfo3;
		[ControlCustomization("lblLabel3", false)]
		private TransparentStyledLabel m_lblLabel3;


		/// <summary>
		/// Instantiates a new instance of the InfoVisualizer class.
		/// </summary>
		public InfoVisualizer()
		{
			
		}

		/// <summary>
		/// See base.Visualizer.Init
		/// </summary>
		protected override void Init()
		{
			base.Init();

			// Creates the six labels that every setter and UpdateFields dereference.
			this.InitializeComponent();
		}


		/// <summary>
		/// Sets Label1 text.
		/// </summary>
		public string Label1
		{
			set 
			{ 
				m_lblLabel1.Text = value;
				// All three rows are refreshed, so this caption stays hidden while its info is
				// still blank.
				UpdateFields();
			}
		}

		/// <summary>
		/// Sets Label2 text.
		/// </summary>
		public string Label2
		{
			set
			{
				m_lblLabel2.Text = value;
				UpdateFields();
			}
		}

	

		/// <summary>
		/// Sets Label3 text.
		/// </summary>
		public string Label3
		{
			set
			{
				m_lblLabel3.Text = value;
				UpdateFields();
			}
		}

		/// <summary>
		/// Sets Info1 text.
		/// </summary>
		public string Info1
		{
			set { 
				// Only the field is stored here; UpdateFields copies it into the label, and only
				// when it is non-blank.
				m_info1 = value;
				UpdateFields();
			}
		}

		/// <summary>
		/// Sets Info2 text.
		/// </summary>
		public string Info2
		{
			set {
				m_info2 = value;
				UpdateFields();
			}
		}

		/// <summary>
		/// Sets Info3 text.
		/// </summary>
		public string Info3
		{
			set {
				m_info3 = value;
				UpdateFields();
			}
		}
	
		protected override void OnLoad(EventArgs e)
		{
			// Not run in the designer, so the placeholder texts stay visible there. At run time,
			// rows whose info was never set are hidden before the control first appears.
			if ( ! DesignMode )
				UpdateFields();

			base.OnLoad(e);
		}

		private void UpdateFields()
		{
			// Pairs each info string with its own value label and caption label by index.
			this.UpdateFields(m_info1, m_lblInfo1, m_lblLabel1);
			this.UpdateFields(m_info2, m_lblInfo2, m_lblLabel2);
			this.UpdateFields(m_info3, m_lblInfo3, m_lblLabel3);
		}


		private void UpdateFields(string info, TransparentStyledLabel lblInfo, TransparentStyledLabel lblLabel)
		{
			// Null, empty or whitespace-only input such as "  " hides both labels and returns
			// early, so lblInfo keeps its previous text while hidden.
			if (String.IsNullOrWhiteSpace(info))
			{
				lblInfo.Visible = false;
				lblLabel.Visible = false;
				return;
			}

			lblInfo.Text = info;
			lblLabel.Visible = true;
			lblInfo.Visible = true;
		}



		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			this.m_lblLabel1 = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_lblLabel2 = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_lblInfo1 = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_lblInfo2 = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_lblInfo3 = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.m_lblLabel3 = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.SuspendLayout();
			// 
			// m_lblLabel1
			// 
			this.m_lblLabel1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_lblLabel1.LocalizationKey = "";
			this.m_lblLabel1.Location = new System.Drawing.Point(0, 6);
			this.m_lblLabel1.Name = "m_lblLabel1";
			this.m_lblLabel1.Size = new System.Drawing.Size(165, 18);
			this.m_lblLabel1.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Small;
			this.m_lblLabel1.TabIndex = 14;
			this.m_lblLabel1.Text = "Label1:";
			this.m_lblLabel1.UseMnemonic = false;
			// 
			// m_lblLabel2
			// 
			this.m_lblLabel2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_lblLabel2.LocalizationKey = "SlimScreen.ItemInfoVisualizer.LblBestBeforeDate";
			this.m_lblLabel2.Location = new System.Drawing.Point(0, 24);
			this.m_lblLabel2.Name = "m_lblLabel2";
			this.m_lblLabel2.Size = new System.Drawing.Size(151, 18);
			this.m_lblLabel2.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Small;
			this.m_lblLabel2.TabIndex = 15;
			this.m_lblLabel2.Text = "Label2:";
			this.m_lblLabel2.UseMnemonic = false;
			// 
			// m_lblInfo1
			// 
			this.m_lblInfo1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_lblInfo1.LocalizationKey = null;
			this.m_lblInfo1.Location = new System.Drawing.Point(72, 6);
			this.m_lblInfo1.Name = "m_lblInfo1";
			this.m_lblInfo1.Size = new System.Drawing.Size(168, 18);
			this.m_lblInfo1.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Large;
			this.m_lblInfo1.TabIndex = 16;
			this.m_lblInfo1.Text = "Info1";
			this.m_lblInfo1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_lblInfo1.UseMnemonic = false;
			// 
			// m_lblInfo2
			// 
			this.m_lblInfo2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_lblInfo2.LocalizationKey = null;
			this.m_lblInfo2.Location = new System.Drawing.Point(75, 24);
			this.m_lblInfo2.Name = "m_lblInfo2";
			this.m_lblInfo2.Size = new System.Drawing.Size(165, 18);
			this.m_lblInfo2.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Large;
			this.m_lblInfo2.TabIndex = 17;
			this.m_lblInfo2.Text = "Info2";
			this.m_lblInfo2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_lblInfo2.UseMnemonic = false;
			// 
			// m_lblInfo3
			// 
			this.m_lblInfo3.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_lblInfo3.LocalizationKey = null;
			this.m_lblInfo3.Location = new System.Drawing.Point(75, 42);
			this.m_lblInfo3.Name = "m_lblInfo3";
			this.m_lblInfo3.Size = new System.Drawing.Size(165, 18);
			this.m_lblInfo3.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Large;
			this.m_lblInfo3.TabIndex = 19;
			this.m_lblInfo3.Text = "Info3";
			this.m_lblInfo3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.m_lblInfo3.UseMnemonic = false;
			// 
			// m_lblLabel3
			// 
			this.m_lblLabel3.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_lblLabel3.LocalizationKey = "SlimScreen.ItemInfoVisualizer.LblBestBeforeDate";
			this.m_lblLabel3.Location = new System.Drawing.Point(0, 42);
			this.m_lblLabel3.Name = "m_lblLabel3";
			this.m_lblLabel3.Size = new System.Drawing.Size(151, 18);
			this.m_lblLabel3.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Small;
			this.m_lblLabel3.TabIndex = 18;
			this.m_lblLabel3.Text = "Label3:";
			this.m_lblLabel3.UseMnemonic = false;
			// 
			// InfoVisualizer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_lblInfo3);
			this.Controls.Add(this.m_lblLabel3);
			this.Controls.Add(this.m_lblInfo2);
			this.Controls.Add(this.m_lblInfo1);
			this.Controls.Add(this.m_lblLabel2);
			this.Controls.Add(this.m_lblLabel1);
			this.Name = "InfoVisualizer";
			this.Size = new System.Drawing.Size(240, 82);
			this.Controls.SetChildIndex(this.m_lblLabel1, 0);
			this.Controls.SetChildIndex(this.m_lblLabel2, 0);
			this.Controls.SetChildIndex(this.m_lblInfo1, 0);
			this.Controls.SetChildIndex(this.m_lblInfo2, 0);
			this.Controls.SetChildIndex(this.m_lblLabel3, 0);
			this.Controls.SetChildIndex(this.m_lblInfo3, 0);
			this.ResumeLayout(false);

		}
		#endregion		
	}
}
