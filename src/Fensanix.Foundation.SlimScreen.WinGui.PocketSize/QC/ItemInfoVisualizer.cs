using System;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.QC
{
  /// <summary>
  /// UI element designed to visualize item-related information.
  /// </summary>
  public partial class ItemInfoVisualizer : StatusVisualizer
  {
    private string m_itemCode;
    private string m_itemDescription;
    private string m_itemBarcode;

    /// <summary>
    /// Initializes a new instance of the <see cref="ItemInfoVisualizer"/> class.
    /// </summary>
    public ItemInfoVisualizer()
    {
    }

    /// <summary>
    /// Initializes the ItemInfoVisualizer.
    /// </summary>
    protected override void Init()
    {
      base.Init();
      InitializeComponent();
    }

    /// <summary>
    /// Sets the item barcode to display.
    /// </summary>
    public string ItemBarcode
    {
      set { m_itemBarcode = value; }
    }

    /// <summary>
    /// Sets the docnumber to display
    /// </summary>
    public int DocNum
    {
      set { m_lblDocNum.Text = Convert.ToString(value); }
    }

    /// <summary>
    /// Sets the item cod  to display
    /// </summary>
    public string ItemCode
    {
      set { m_itemCode = value; }
    }

    /// <summary>
    /// Sets the itemdescription to display
    /// </summary>
    public string ItemDescription
    {
      set
      {
        m_itemDescription = value;
        // The description is rebuilt from the code, description and barcode as they are at this
        // moment. ItemCode and ItemBarcode therefore have to be set before ItemDescription, or the
        // label uses their older values.
        FormatItemDescription();
      }
    }

    /// <summary>
    /// Sets the batch number to display
    /// </summary>
    public string BatchNumber
    {
      set
      {
        m_lblBatchNumber.Text = value;
        // The caption label is shown only when a batch number exists, so a null or empty batch
        // leaves no caption with a blank value.
        if (string.IsNullOrEmpty(m_lblBatchNumber.Text))
        {
          m_lblBatchNumber_lbl.Visible = false;
        }
        else
        {
          m_lblBatchNumber_lbl.Visible = true;
        }
      }
    }

    /// <summary>
    /// Sets the batch number label text
    /// </summary>
    public string BatchNumberLabelText
    {
      set
      {
        m_lblBatchNumber_lbl.Text = value;
      }
    }

    /// <summary>
    /// Formats item description.
    /// </summary>
    private void FormatItemDescription()
    {
      m_lblItem.Text = FormattingHelper.BuildItemDescription(m_itemCode, m_itemDescription, m_itemBarcode);
    }

    /// <summary>
    /// Initializes UI elements.
    /// </summary>
    /// <param name="e">Event arguments.</param>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
    }
  }
}
