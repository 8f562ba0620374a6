/*
 * Shows one string in a styled label: Init builds the label, and each assignment to StringValue
 * writes the value into it at once.
 */
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	public class StringValueVisualizer : VisualizerBase
	{
		private string m_stringValue;

		public StringValueVisualizer ()
	    {
	    }

	    /// <summary>
	    /// The constructor builds nothing; the label exists only once Init has run, so setting
	    /// StringValue before that would find no label.
	    /// </summary>
	    protected override void Init()
	    {
			InitializeComponent ();
		}

		private System.ComponentModel.IContainer components;

		[ControlCustomization("lblDescription", false)]
		private Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel m_lblDescription;
		
		public string StringValue
	    {
	        get
	        {
	            return m_stringValue;
	        }
	        set
	        { 
	            // Each assignment refreshes the label, so assigning null also sets the label text
	            // to null.
	            m_stringValue = value;
	            LoadLabelText();
			}
	    }
	    
		protected override void LoadLabelText()
		{
			// Replaces the designer placeholder text with the stored value.
			m_lblDescription.Text = m_stringValue;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

	    #region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_lblDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
			this.SuspendLayout();
			// 
			// m_lblDescription
			// 
			this.m_lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblDescription.LocalizationKey = null;
			this.m_lblDescription.Location = new System.Drawing.Point(0, 0);
			this.m_lblDescription.Name = "m_lblDescription";
			this.m_lblDescription.Size = new System.Drawing.Size(177, 35);
			this.m_lblDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.ScreenTitle;
			this.m_lblDescription.TabIndex = 0;
			this.m_lblDescription.Text = "Test - 123";
			this.m_lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_lblDescription.UseMnemonic = false;
			// 
			// GeneralVisualizer
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.m_lblDescription);
			this.Name = "GeneralVisualizer";
			this.Size = new System.Drawing.Size(177, 35);
			this.ResumeLayout(false);
		}
	    #endregion
	}
}
