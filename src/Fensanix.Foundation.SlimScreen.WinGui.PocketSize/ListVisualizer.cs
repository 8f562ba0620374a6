/*
 * Displays one key/value pair, with a name label docked at the top and a value label filling the
 * control. Each setter writes to its label only when the new string differs from the stored one.
 * Both labels are created in Init, so the setters need Init to have run first.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
	/// <summary>
	/// The visual representation of a key/value list entry.
	/// </summary>
	public class ListVisualizer : VisualizerBase
	{
    #region Local Fields
    private string m_value = null;
    private string m_key = null;
    #endregion
    #region Properties

    public string Value
    {
      get
      {
        return m_value;
      }
      set
      {
        // Compares by string value, so assigning equal text does nothing. Assigning null before
        // any other value is also skipped, because m_value starts null, and the designer
        // placeholder text stays.
        if(m_value!=value)
        {
          m_value = value;
          // The leading CRLF pushes the text down one line; "12" shows as an empty line followed
          // by "12".
          m_lblValue.Text = "\r\n" + value;
        }
      }
    }
    public string Key
    {
      get
      {
        return m_key;
      }
      set
      {
        if (m_key!=value)
        {
          m_key = value;
          m_lblName.Text = value;
        }
      }
    }
    #endregion

		/// <summary>
		/// Instantiates a new instance of the ListVisualizer class.
		/// </summary>
		public ListVisualizer()
		{
			
		}

		/// <summary>
		/// See base.Visualizer.Init
		/// </summary>
		protected override void Init()
		{
			// Creates the two labels that the Value and Key setters write to.
			this.InitializeComponent();
		}

		private IContainer components = null;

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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.m_lblValue = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
      this.m_lblName = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
      this.SuspendLayout();
      // 
      // m_lblValue
      // 
      this.m_lblValue.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_lblValue.LocalizationKey = null;
      this.m_lblValue.Location = new System.Drawing.Point(0, 0);
      this.m_lblValue.Name = "m_lblValue";
      this.m_lblValue.Size = new System.Drawing.Size(240, 40);
      this.m_lblValue.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
      this.m_lblValue.TabIndex = 0;
      this.m_lblValue.Text = "\r\nlabel1 dhbd hndf hd hd hd hd           ehgerdh dh  h  hhdfhdfhjdfhdhjdjh";
      this.m_lblValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_lblValue.UseMnemonic = false;
      // 
      // m_lblName
      // 
      this.m_lblName.Dock = System.Windows.Forms.DockStyle.Top;
      this.m_lblName.LocalizationKey = null;
      this.m_lblName.Location = new System.Drawing.Point(0, 0);
      this.m_lblName.Name = "m_lblName";
      this.m_lblName.Size = new System.Drawing.Size(240, 20);
      this.m_lblName.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
      this.m_lblName.TabIndex = 1;
      this.m_lblName.Text = "Name:";
      this.m_lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_lblName.UseMnemonic = false;
      // 
      // ListVisualizer
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.WhiteSmoke;
      this.Controls.Add(this.m_lblName);
      this.Controls.Add(this.m_lblValue);
      this.Name = "ListVisualizer";
      this.Size = new System.Drawing.Size(240, 40);
      this.ResumeLayout(false);

		}

		#endregion

    private TransparentStyledLabel m_lblValue;
    private TransparentStyledLabel m_lblName;
	}
}
