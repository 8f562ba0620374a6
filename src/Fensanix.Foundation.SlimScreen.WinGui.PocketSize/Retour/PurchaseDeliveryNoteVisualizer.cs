namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Retour
{
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;
  using Fensanix.Foundation.WinGui.PocketSize;
  using SlimScreen.Customization;

  /// <summary>
  /// This class defines a visualizer that is able to show a purchase delivery note
  /// </summary>
  public class PurchaseDeliveryNoteVisualizer : VisualizerBase
  {
    [ControlCustomizationAttribute("lblPurchaseDeliveryNoteDescription", false)]
    private TransparentStyledLabel m_lblPurchaseDeliveryNoteDescription;
    [ControlCustomizationAttribute("lblDate", false)]
    private TransparentStyledLabel m_lblDate;
    [ControlCustomizationAttribute("lblDocNum", false)]
    private TransparentStyledLabel m_lblDocNum;
    
    private string m_vendorName;
    private string m_vendorCode;
    private System.DateTime m_date;    
    private int m_docNum;
    private System.ComponentModel.IContainer components;
		
    /// <summary>
		/// Initializes a new instance of the <see cref="PurchaseDeliveryNoteVisualizer"/> class.
		/// </summary>
		public PurchaseDeliveryNoteVisualizer()
		{
		}
	   
		/// <summary>
		/// Initializes this instance.
		/// </summary>
		protected override void Init()
		{
			// The labels exist only after this runs, and LoadLabelText dereferences them on every
			// property set.
			InitializeComponent();
		}

		#region Public properties

    /// <summary>
    /// Gets or sets the name of the vendor.
    /// </summary>
    /// <value>The name of the vendor.</value>
    public string VendorName
    {
      get => m_vendorName;
      set
      {
        // Each setter redraws all labels, not just the one tied to its own field.
        m_vendorName = value;
        LoadLabelText();
      }
    }

    /// <summary>
    /// Gets or sets the document date.
    /// </summary>
    /// <value>The document date.</value>
    public System.DateTime DocDate
    {
      get => m_date;
      set
      {
        m_date = value;
        LoadLabelText();
      }
    }

    /// <summary>
    /// Gets or sets the document number.
    /// </summary>
    /// <value>The document number.</value>
    public int DocNum
    {
      get => m_docNum;
      set
      {
        m_docNum = value;
        LoadLabelText();
      }
    }

    /// <summary>
    /// Gets or sets the vendor code.
    /// </summary>
    /// <value>The vendor code.</value>
    public string VendorCode
    {
      get => m_vendorCode;
      set
      {
        m_vendorCode = value;
        LoadLabelText();
      }
    }

    #endregion

		#region Protected methods

		/// <summary>
		/// Rebuilds all three labels from the stored fields, so the properties can be set in any
		/// order. A null code or name joins as empty text, e.g. code "V01" with no name shows "V01
		/// - ".
		/// </summary>
		protected override void LoadLabelText()
		{
		  m_lblPurchaseDeliveryNoteDescription.Text = m_vendorCode + " - " + m_vendorName;
		  // The date text comes from FormattingHelper, so its format is set there rather than by
		  // the culture of this control.
		  m_lblDate.Text = FormattingHelper.BuildDate(m_date);
		  m_lblDocNum.Text = m_docNum.ToString();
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

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		  this.m_lblPurchaseDeliveryNoteDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
		  this.m_lblDate = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
		  this.m_lblDocNum = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
		  this.SuspendLayout();
		  // 
		  // m_lblPurchaseDeliveryNoteDescription
		  // 
		  this.m_lblPurchaseDeliveryNoteDescription.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		    | System.Windows.Forms.AnchorStyles.Right));
		  this.m_lblPurchaseDeliveryNoteDescription.LocalizationKey = null;
		  this.m_lblPurchaseDeliveryNoteDescription.Location = new System.Drawing.Point(0, 18);
		  this.m_lblPurchaseDeliveryNoteDescription.Name = "m_lblPurchaseDeliveryNoteDescription";
		  this.m_lblPurchaseDeliveryNoteDescription.Size = new System.Drawing.Size(183, 18);
		  this.m_lblPurchaseDeliveryNoteDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Light;
		  this.m_lblPurchaseDeliveryNoteDescription.TabIndex = 1;
		  this.m_lblPurchaseDeliveryNoteDescription.Text = "PurchaseDeliveryNoteDescription";
		  this.m_lblPurchaseDeliveryNoteDescription.UseMnemonic = false;
		  // 
		  // m_lblDate
		  // 
		  this.m_lblDate.LocalizationKey = null;
		  this.m_lblDate.Location = new System.Drawing.Point(-3, 0);
		  this.m_lblDate.Name = "m_lblDate";
		  this.m_lblDate.Size = new System.Drawing.Size(96, 18);
		  this.m_lblDate.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Light;
		  this.m_lblDate.TabIndex = 1;
		  this.m_lblDate.Text = "01/01/2000";
		  this.m_lblDate.UseMnemonic = false;
		  // 
		  // m_lblDocNum
		  // 
		  this.m_lblDocNum.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		    | System.Windows.Forms.AnchorStyles.Right));
		  this.m_lblDocNum.LocalizationKey = null;
		  this.m_lblDocNum.Location = new System.Drawing.Point(80, 0);
		  this.m_lblDocNum.Name = "m_lblDocNum";
		  this.m_lblDocNum.Size = new System.Drawing.Size(103, 18);
		  this.m_lblDocNum.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Large;
		  this.m_lblDocNum.TabIndex = 2;
		  this.m_lblDocNum.Text = "2090600712";
		  this.m_lblDocNum.TextAlign = System.Drawing.ContentAlignment.TopRight;
		  this.m_lblDocNum.UseMnemonic = false;
		  // 
		  // PurchaseDeliveryNoteVisualizer
		  // 
		  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		  this.Controls.Add(this.m_lblDate);
		  this.Controls.Add(this.m_lblPurchaseDeliveryNoteDescription);
		  this.Controls.Add(this.m_lblDocNum);
		  this.Name = "PurchaseDeliveryNoteVisualizer";
		  this.Size = new System.Drawing.Size(183, 36);
		  this.ResumeLayout(false);
		}
  }
		#endregion
}
