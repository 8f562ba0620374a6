namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Retour
{
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Drawing;
  using SlimScreen.Customization;
  using Fensanix.Foundation.WinGui.PocketSize;

  /// <summary>
  /// This class defines a visualizer that is able to show a sales delivery note
  /// </summary>
  public class SalesDeliveryNoteVisualizer : VisualizerBase
  {
    [ControlCustomizationAttribute("lblSalesDeliveryNoteDescription", false)]
    private TransparentStyledLabel m_lblSalesDeliveryNoteDescription;
    [ControlCustomizationAttribute("lblDate", false)]
    private TransparentStyledLabel m_lblDate;
    [ControlCustomizationAttribute("lblDocNum", false)]
    private TransparentStyledLabel m_lblDocNum;
    
    private string m_customerName;
    private string m_customerCode;
    private System.DateTime m_date;    
    private int m_docNum;
    private System.ComponentModel.IContainer components;
		
    /// <summary>
		/// Initializes a new instance of the <see cref="SalesDeliveryNoteVisualizer"/> class.
		/// </summary>
		public SalesDeliveryNoteVisualizer()
		{
		}
	   
		/// <summary>
		/// Initializes this instance.
		/// </summary>
		protected override void Init()
		{
			// The labels are created only here, and LoadLabelText needs them to exist.
			InitializeComponent();
		}

		#region Public properties

    /// <summary>
    /// Gets or sets the name of the customer.
    /// </summary>
    /// <value>The name of the customer.</value>
    public string CustomerName
    {
      get => m_customerName;
      set
      {
        // Each setter redraws every label, so setting several properties repeats the work.
        m_customerName = value;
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
    /// Gets or sets the customer code.
    /// </summary>
    /// <value>The customer code.</value>
    public string CustomerCode
    {
      get => m_customerCode;
      set
      {
        m_customerCode = value;
        LoadLabelText();
      }
    }

    #endregion

		#region Protected methods

		/// <summary>
		/// Refreshes all three labels from the stored fields on every property set, so setting
		/// order does not matter. A null customer code or name joins as empty, e.g. "C10 - ".
		/// </summary>
		protected override void LoadLabelText()
		{
		  m_lblSalesDeliveryNoteDescription.Text = m_customerCode + " - " + m_customerName;
		  // The date format comes from FormattingHelper, not from this control.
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
		  this.m_lblSalesDeliveryNoteDescription = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
		  this.m_lblDate = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
		  this.m_lblDocNum = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
		  this.SuspendLayout();
		  // 
		  // m_lblSalesDeliveryNoteDescription
		  // 
		  this.m_lblSalesDeliveryNoteDescription.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
		    | System.Windows.Forms.AnchorStyles.Right));
		  this.m_lblSalesDeliveryNoteDescription.LocalizationKey = null;
		  this.m_lblSalesDeliveryNoteDescription.Location = new System.Drawing.Point(0, 18);
		  this.m_lblSalesDeliveryNoteDescription.Name = "m_lblSalesDeliveryNoteDescription";
		  this.m_lblSalesDeliveryNoteDescription.Size = new System.Drawing.Size(170, 18);
		  this.m_lblSalesDeliveryNoteDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Light;
		  this.m_lblSalesDeliveryNoteDescription.TabIndex = 1;
		  this.m_lblSalesDeliveryNoteDescription.Text = "SalesDeliveryNoteDescription";
		  this.m_lblSalesDeliveryNoteDescription.UseMnemonic = false;
		  // 
		  // m_lblDate
		  // 
		  this.m_lblDate.LocalizationKey = null;
		  this.m_lblDate.Location = new System.Drawing.Point(0, 0);
		  this.m_lblDate.Name = "m_lblDate";
		  this.m_lblDate.Size = new System.Drawing.Size(99, 18);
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
		  this.m_lblDocNum.Location = new System.Drawing.Point(85, 0);
		  this.m_lblDocNum.Name = "m_lblDocNum";
		  this.m_lblDocNum.Size = new System.Drawing.Size(85, 18);
		  this.m_lblDocNum.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Large;
		  this.m_lblDocNum.TabIndex = 2;
		  this.m_lblDocNum.Text = "1234567";
		  this.m_lblDocNum.TextAlign = System.Drawing.ContentAlignment.TopRight;
		  this.m_lblDocNum.UseMnemonic = false;
		  // 
		  // SalesDeliveryNoteVisualizer
		  // 
		  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		  this.Controls.Add(this.m_lblDate);
		  this.Controls.Add(this.m_lblSalesDeliveryNoteDescription);
		  this.Controls.Add(this.m_lblDocNum);
		  this.Name = "SalesDeliveryNoteVisualizer";
		  this.Size = new System.Drawing.Size(170, 36);
		  this.ResumeLayout(false);
		}
  }
		#endregion
}
