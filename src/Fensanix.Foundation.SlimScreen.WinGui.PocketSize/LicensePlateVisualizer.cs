/*
 * A compact control that shows one license plate string in a single label filling the control.
 * Init builds the label, and setting LicensePlate stores the string and copies it into that label
 * at once. The label is created only in InitializeComponent, so the property must not be set
 * before Init has run. Until then the designer's placeholder text stays visible.
 */
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Label = Fensanix.Foundation.WinGui.PocketSize.Label;
using TransparentStyledLabel = Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
  public class LicensePlateVisualizer : VisualizerBase
  {
    #region Fields
    
    /// <summary>
    /// Holds the last assigned plate, which is null until the property is first set.
    /// </summary>
    private string m_licensePlate;

    #endregion
    
    #region Constructors

    public LicensePlateVisualizer()
    {       
    }

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    protected override void Init()
    {
      // This creates m_lblDescription, which LoadLabelText dereferences, so the label must exist
      // before any plate is assigned.
      InitializeComponent();
    }

    #endregion
    
    #region Properties
    
    public string LicensePlate
    {
      get
      {
        return m_licensePlate;
      }
      set
      {
        m_licensePlate = value;
        // The label is refreshed on every assignment, even when the value is unchanged, so the
        // display always matches the stored field.
        LoadLabelText();
      }
    }

    #endregion

    #region Methods

    protected override void LoadLabelText()
    {
      // The stored string is shown as is, with no formatting or trimming.
      m_lblDescription.Text = m_licensePlate;
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_lblDescription = new TransparentStyledLabel();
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
      this.m_lblDescription.Style = TransparentLabelStyle.FieldLarge;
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

    //ControlCustomizationAttribute are used for customization
    [ControlCustomizationAttribute("lblDescription", false)]
    private TransparentStyledLabel m_lblDescription;
  }
}
