/*
 * A control that shows one scanned item: its document number, item line, batch number, best-before
 * date, quantity, SSCC and an optional message behind an info icon. Item code, description,
 * barcode, unit of measure, quantity and total are only stored while the control is locked. OnLoad
 * unlocks it and renders them through UpdateItemText and UpdateQuantity, and after that each of
 * those setters re-renders at once. The batch, date and SSCC setters show or hide a value and its
 * caption depending on null. Tapping the icon opens or closes the message overlay, and tapping the
 * message closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties;
using Fensanix.Foundation.WinGui.PocketSize;
using Label = Fensanix.Foundation.WinGui.PocketSize.Label;
using PictureBox = Fensanix.Foundation.WinGui.PocketSize.PictureBox;
using TransparentStyledLabel = Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel;
using StyledLabel = Fensanix.Foundation.WinGui.PocketSize.StyledLabel;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
  /// <summary>
  /// Shows one scanned item. The item text and quantity setters only store their values until
  /// OnLoad. The other setters write straight to their labels.
  /// </summary>
  public class ItemInfoVisualizer : StatusVisualizer
  {
    #region Fields

    /// <summary>
    /// This is true from construction until OnLoad. While it is set, the ItemDescription, ItemCode,
    /// ItemBarcode, ItemUOM, Quantity and QuantityTotal setters only store values, so callers may
    /// set them in any order before load.
    /// </summary>
    private bool m_locked;
    private string m_itemCode;
    private string m_itemDescription;
    private string m_itemBarcode;
    private string m_itemUom;
    private double m_quantity;
    /// <summary>
    /// Null or a total of zero or less means no total is shown.
    /// </summary>
    private double? m_quantityTotal;

    #endregion

    #region Constructors

    public ItemInfoVisualizer()
    {
      // The field defaults to false, so without this line the setters would render before load,
      // for example an item line built from the code alone before the description arrives.
      m_locked = true;
      // Puts the info icon and the message label in the base class's MouseDown and Click exclusion
      // lists.
      this.m_listOfControlsNotThrowingMouseDown.Add(m_pbInfo);
      // These adds need the controls that InitializeComponent creates when Init runs; a control
      // that does not exist yet would add null instead.
      this.m_listOfControlsNotThrowingMouseDown.Add(m_lblAdditionalInfo);

      this.m_listOfControlsNotThrowingClick.Add(m_pbInfo);
      this.m_listOfControlsNotThrowingClick.Add(m_lblAdditionalInfo);
    }

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    protected override void Init()
    {

      // The base initialization runs before the designer builds the child labels that the setters
      // and the constructor body use.
      base.Init();
      InitializeComponent();
    }

    /// <summary>
    /// The four Message setters replace caption texts, not values, and leave visibility unchanged.
    /// </summary>
    public string MessageBatchnumber
    {
      set { m_lblBatchNumber_lbl.Text = value; }
    }

    public string MessageBestBeforeDate
    {
      set { m_lblBestBeforeDate_lbl.Text = value; }
    }

    public string MessageSSCC
    {
      set { m_lblSSCC_lbl.Text = value; }
    }

    public string MessageQuantity
    {
      set { m_lblQuantity_lbl.Text = value; }
    }

    /// <summary>
    /// "0" hides the document number. No later value makes it visible again, so once hidden it
    /// stays hidden.
    /// </summary>
    public string DocNum
    {
      set
      {
        m_lblDocNum.Text = value;
        // Only the exact string "0" hides the label; null, "00" or an empty string leave it
        // visible.
        if (value == "0")
        {
          m_lblDocNum.Visible = false;
        }
      }
    }

    /// <summary>
    /// Each of the three item setters rebuilds the whole item line from all three stored parts, so
    /// a part that was never set is passed as null.
    /// </summary>
    public string ItemDescription
    {
      set
      {
        m_itemDescription = value;
        if (!m_locked)
        {
          UpdateItemText();
        }
      }
    }

    public string ItemCode
    {
      set
      {
        m_itemCode = value;
        if (!m_locked)
        {
          UpdateItemText();
        }
      }
    }

    public string ItemBarcode
    {
      set
      {
        m_itemBarcode = value;
        if (!m_locked)
        {
          UpdateItemText();
        }
      }
    }

    /// <summary>
    /// The unit of measure is part of the quantity text, so this setter refreshes the quantity row
    /// and not the item line.
    /// </summary>
    public string ItemUOM
    {
      set
      {
        m_itemUom = value;
        if (!m_locked)
        {
          UpdateQuantity();
        }
      }
    }

    /// <summary>
    /// Null hides both the value and its caption and keeps the previous text. An empty string still
    /// shows both.
    /// </summary>
    public string BatchNumber
    {
      set
      {
        bool isSet = value != null;
        if (isSet)
        {
          m_lblBatchNumber.Text = value;
        }
        m_lblBatchNumber.Visible = isSet;
        m_lblBatchNumber_lbl.Visible = isSet;
      }
    }

    /// <summary>
    /// Null hides the date and its caption and keeps the old text, as BatchNumber does.
    /// </summary>
    public DateTime? BestBeforeDate
    {
      set
      {
        bool isSet = value != null;
        if (isSet)
        {
          // Uses the current culture's short date pattern.
          m_lblBestBeforeDate.Text = value.Value.ToShortDateString();
        }
        m_lblBestBeforeDate.Visible = isSet;
        m_lblBestBeforeDate_lbl.Visible = isSet;
      }
    }

    public double Quantity
    {
      set
      {
        m_quantity = value;
        if (!m_locked)
        {
          UpdateQuantity();
        }
      }
    }

    public string AdditionalInfo
    {
      set
      {
        // Visibility is read back from the label's text after the assignment, so null and empty
        // both hide the icon.
        m_lblAdditionalInfo.Text = value;
        // The info icon appears only when there is message text to reveal.
        m_pbInfo.Visible = !String.IsNullOrEmpty(m_lblAdditionalInfo.Text);
      }
    }

    public double? QuantityTotal
    {
      set
      {
        m_quantityTotal = value;
        if (!m_locked)
        {
          UpdateQuantity();
        }
      }
    }

    /// <summary>
    /// Null hides the SSCC and its caption and keeps the previous text; any other string, empty
    /// included, shows both.
    /// </summary>
    public string SSCC
    {
      set
      {
        bool isSet = value != null;
        if (isSet)
        {
          m_lblSSCC.Text = value;
        }
        m_lblSSCC.Visible = isSet;
        m_lblSSCC_lbl.Visible = isSet;
      }
    }

    #endregion

    #region Methods

    protected override void OnLoad(EventArgs e)
    {
      // Unlocks first so that later setter calls refresh immediately, then pushes the values
      // stored while locked.
      m_locked = false;
      UpdateItemText();
      UpdateQuantity();
      // The base load runs only after the labels hold the stored values rather than the designer's
      // sample texts.
      base.OnLoad(e);

      // The message overlay always starts collapsed, and the icon opens it.
      m_lblAdditionalInfo.Visible = false;
    }

    private void UpdateItemText()
    {
      // This runs once from OnLoad and then again from every item setter call after load.
      m_lblItem.Text = Fensanix.Foundation.Utilities.FormattingHelper.BuildItemDescription(m_itemCode, m_itemDescription, m_itemBarcode);
    }

    /// <summary>
    /// A negative quantity hides the quantity row. A null or non-positive total shows the quantity
    /// alone, e.g. 5 with total 0. Otherwise both values go to the formatter, e.g. 5 with total 20.
    /// A zero quantity is still shown.
    /// </summary>
    private void UpdateQuantity()
    {
      if (m_quantity < 0)
      {
        m_lblQuantity.Visible = false;
        m_lblQuantity_lbl.Visible = false;
        return;
      }

      // A total of 0 or -3 takes the quantity-only branch as a null total does, and the third
      // argument is false on that path.
      if (!m_quantityTotal.HasValue || m_quantityTotal.Value <= 0)
      {
        m_lblQuantity.Text = FormattingHelper.BuildQuantity(m_quantity, m_itemUom, false);
      }
      else
      {
        m_lblQuantity.Text = FormattingHelper.BuildQuantityTotalDescription(m_quantity, m_quantityTotal.Value, m_itemUom);
      }
      // The row is shown again explicitly because an earlier negative quantity may have hidden it.
      m_lblQuantity.Visible = true;
      m_lblQuantity_lbl.Visible = true;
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
      this.m_lblDocNum = new TransparentStyledLabel();
      this.m_lblItem = new TransparentStyledLabel();
      this.m_lblQuantity = new TransparentStyledLabel();
      this.m_lblQuantity_lbl = new TransparentStyledLabel();
      this.m_lblSSCC_lbl = new TransparentStyledLabel();
      this.m_lblSSCC = new TransparentStyledLabel();
      this.m_lblBatchNumber_lbl = new TransparentStyledLabel();
      this.m_lblBestBeforeDate_lbl = new TransparentStyledLabel();
      this.m_lblBatchNumber = new TransparentStyledLabel();
      this.m_lblBestBeforeDate = new TransparentStyledLabel();
      this.m_pbInfo = new PictureBox();
      this.m_lblAdditionalInfo = new StyledLabel();
      ((System.ComponentModel.ISupportInitialize)(this.m_pbInfo)).BeginInit();
      this.SuspendLayout();
      // 
      // m_lblDocNum
      // 
      this.m_lblDocNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_lblDocNum.LocalizationKey = null;
      this.m_lblDocNum.Location = new System.Drawing.Point(0, 4);
      this.m_lblDocNum.Name = "m_lblDocNum";
      this.m_lblDocNum.Size = new System.Drawing.Size(240, 18);
      this.m_lblDocNum.Style = TransparentLabelStyle.InfoLarge;
      this.m_lblDocNum.TabIndex = 8;
      this.m_lblDocNum.Text = "DocNumber";
      this.m_lblDocNum.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.m_lblDocNum.UseMnemonic = false;
      // 
      // m_lblItem
      // 
      this.m_lblItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_lblItem.LocalizationKey = null;
      this.m_lblItem.Location = new System.Drawing.Point(0, 23);
      this.m_lblItem.Name = "m_lblItem";
      this.m_lblItem.Size = new System.Drawing.Size(240, 35);
      this.m_lblItem.Style = TransparentLabelStyle.FieldNormal;
      this.m_lblItem.TabIndex = 9;
      this.m_lblItem.Text = "Item Barcode - Item name, Item descr";
      this.m_lblItem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.m_lblItem.UseMnemonic = false;
      // 
      // m_lblQuantity
      // 
      this.m_lblQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_lblQuantity.LocalizationKey = null;
      this.m_lblQuantity.Location = new System.Drawing.Point(111, 93);
      this.m_lblQuantity.Name = "m_lblQuantity";
      this.m_lblQuantity.Size = new System.Drawing.Size(129, 18);
      this.m_lblQuantity.Style = TransparentLabelStyle.FieldNormal;
      this.m_lblQuantity.TabIndex = 12;
      this.m_lblQuantity.Text = "400";
      this.m_lblQuantity.TextAlign = System.Drawing.ContentAlignment.TopRight;
      this.m_lblQuantity.UseMnemonic = false;
      // 
      // m_lblQuantity_lbl
      // 
      this.m_lblQuantity_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_lblQuantity_lbl.LocalizationKey = "SlimScreen.ItemInfoVisualizer.LblQuantity";
      this.m_lblQuantity_lbl.Location = new System.Drawing.Point(0, 94);
      this.m_lblQuantity_lbl.Name = "m_lblQuantity_lbl";
      this.m_lblQuantity_lbl.Size = new System.Drawing.Size(138, 18);
      this.m_lblQuantity_lbl.Style = TransparentLabelStyle.InfoNormal;
      this.m_lblQuantity_lbl.TabIndex = 10;
      this.m_lblQuantity_lbl.Text = "Quantity:";
      this.m_lblQuantity_lbl.UseMnemonic = false;
      // 
      // m_lblSSCC_lbl
      // 
      this.m_lblSSCC_lbl.LocalizationKey = "SlimScreen.ItemInfoVisualizer.LblSSCC";
      this.m_lblSSCC_lbl.Location = new System.Drawing.Point(0, 111);
      this.m_lblSSCC_lbl.Name = "m_lblSSCC_lbl";
      this.m_lblSSCC_lbl.Size = new System.Drawing.Size(125, 18);
      this.m_lblSSCC_lbl.Style = TransparentLabelStyle.InfoNormal;
      this.m_lblSSCC_lbl.TabIndex = 11;
      this.m_lblSSCC_lbl.Text = "SSCC:";
      this.m_lblSSCC_lbl.UseMnemonic = false;
      // 
      // m_lblSSCC
      // 
      this.m_lblSSCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_lblSSCC.LocalizationKey = null;
      this.m_lblSSCC.Location = new System.Drawing.Point(59, 111);
      this.m_lblSSCC.Name = "m_lblSSCC";
      this.m_lblSSCC.Size = new System.Drawing.Size(181, 18);
      this.m_lblSSCC.Style = TransparentLabelStyle.FieldNormal;
      this.m_lblSSCC.TabIndex = 13;
      this.m_lblSSCC.Text = "987654321098765432";
      this.m_lblSSCC.TextAlign = System.Drawing.ContentAlignment.TopRight;
      this.m_lblSSCC.UseMnemonic = false;
      // 
      // m_lblBatchNumber_lbl
      // 
      this.m_lblBatchNumber_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_lblBatchNumber_lbl.LocalizationKey = "SlimScreen.ItemInfoVisualizer.LblBatchNumber";
      this.m_lblBatchNumber_lbl.Location = new System.Drawing.Point(0, 58);
      this.m_lblBatchNumber_lbl.Name = "m_lblBatchNumber_lbl";
      this.m_lblBatchNumber_lbl.Size = new System.Drawing.Size(125, 18);
      this.m_lblBatchNumber_lbl.Style = TransparentLabelStyle.InfoNormal;
      this.m_lblBatchNumber_lbl.TabIndex = 14;
      this.m_lblBatchNumber_lbl.Text = "Batchnumber:";
      this.m_lblBatchNumber_lbl.UseMnemonic = false;
      // 
      // m_lblBestBeforeDate_lbl
      // 
      this.m_lblBestBeforeDate_lbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_lblBestBeforeDate_lbl.LocalizationKey = "SlimScreen.ItemInfoVisualizer.LblBestBeforeDate";
      this.m_lblBestBeforeDate_lbl.Location = new System.Drawing.Point(0, 76);
      this.m_lblBestBeforeDate_lbl.Name = "m_lblBestBeforeDate_lbl";
      this.m_lblBestBeforeDate_lbl.Size = new System.Drawing.Size(151, 18);
      this.m_lblBestBeforeDate_lbl.Style = TransparentLabelStyle.InfoNormal;
      this.m_lblBestBeforeDate_lbl.TabIndex = 15;
      this.m_lblBestBeforeDate_lbl.Text = "BestBefore date:";
      this.m_lblBestBeforeDate_lbl.UseMnemonic = false;
      // 
      // m_lblBatchNumber
      // 
      this.m_lblBatchNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_lblBatchNumber.LocalizationKey = null;
      this.m_lblBatchNumber.Location = new System.Drawing.Point(116, 58);
      this.m_lblBatchNumber.Name = "m_lblBatchNumber";
      this.m_lblBatchNumber.Size = new System.Drawing.Size(124, 18);
      this.m_lblBatchNumber.Style = TransparentLabelStyle.FieldNormal;
      this.m_lblBatchNumber.TabIndex = 16;
      this.m_lblBatchNumber.Text = "P988973883";
      this.m_lblBatchNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
      this.m_lblBatchNumber.UseMnemonic = false;
      // 
      // m_lblBestBeforeDate
      // 
      this.m_lblBestBeforeDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_lblBestBeforeDate.LocalizationKey = null;
      this.m_lblBestBeforeDate.Location = new System.Drawing.Point(137, 76);
      this.m_lblBestBeforeDate.Name = "m_lblBestBeforeDate";
      this.m_lblBestBeforeDate.Size = new System.Drawing.Size(103, 18);
      this.m_lblBestBeforeDate.Style = TransparentLabelStyle.FieldNormal;
      this.m_lblBestBeforeDate.TabIndex = 17;
      this.m_lblBestBeforeDate.Text = "10/1/2008";
      this.m_lblBestBeforeDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
      this.m_lblBestBeforeDate.UseMnemonic = false;
      // 
      // m_pbInfo
      // 
      this.m_pbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_pbInfo.BackgroundImage = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.about32;
      this.m_pbInfo.LocalizationKey = null;
      this.m_pbInfo.Location = new System.Drawing.Point(214, 3);
      this.m_pbInfo.Name = "m_pbInfo";
      this.m_pbInfo.Size = new System.Drawing.Size(24, 24);
      this.m_pbInfo.TabIndex = 18;
      this.m_pbInfo.TabStop = false;
      this.m_pbInfo.Visible = false;
      this.m_pbInfo.Click += new System.EventHandler(this.m_pbInfo_Click);
      // 
      // m_lblAdditionalInfo
      // 
      this.m_lblAdditionalInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_lblAdditionalInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_lblAdditionalInfo.LocalizationKey = "";
      this.m_lblAdditionalInfo.Location = new System.Drawing.Point(8, 39);
      this.m_lblAdditionalInfo.Name = "m_lblAdditionalInfo";
      this.m_lblAdditionalInfo.Size = new System.Drawing.Size(224, 87);
      this.m_lblAdditionalInfo.Style = LabelStyle.ErrorMessage;
      this.m_lblAdditionalInfo.TabIndex = 19;
      this.m_lblAdditionalInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.m_lblAdditionalInfo.UseMnemonic = false;
      this.m_lblAdditionalInfo.Click += new EventHandler(m_lblAdditionalInfo_Click);
      // 
      // ItemInfoVisualizer
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Controls.Add(this.m_pbInfo);
      this.Controls.Add(this.m_lblBestBeforeDate);
      this.Controls.Add(this.m_lblBatchNumber);
      this.Controls.Add(this.m_lblBestBeforeDate_lbl);
      this.Controls.Add(this.m_lblBatchNumber_lbl);
      this.Controls.Add(this.m_lblSSCC);
      this.Controls.Add(this.m_lblQuantity);
      this.Controls.Add(this.m_lblSSCC_lbl);
      this.Controls.Add(this.m_lblQuantity_lbl);
      this.Controls.Add(this.m_lblItem);
      this.Controls.Add(this.m_lblDocNum);
      this.Controls.Add(this.m_lblAdditionalInfo);
      this.Name = "ItemInfoVisualizer";
      this.Size = new System.Drawing.Size(240, 132);
      this.Controls.SetChildIndex(this.m_lblAdditionalInfo, 0);      
      this.Controls.SetChildIndex(this.m_lblDocNum, 0);
      this.Controls.SetChildIndex(this.m_lblItem, 0);
      this.Controls.SetChildIndex(this.m_lblQuantity_lbl, 0);
      this.Controls.SetChildIndex(this.m_lblSSCC_lbl, 0);
      this.Controls.SetChildIndex(this.m_lblQuantity, 0);
      this.Controls.SetChildIndex(this.m_lblSSCC, 0);
      this.Controls.SetChildIndex(this.m_lblBatchNumber_lbl, 0);
      this.Controls.SetChildIndex(this.m_lblBestBeforeDate_lbl, 0);
      this.Controls.SetChildIndex(this.m_lblBatchNumber, 0);
      this.Controls.SetChildIndex(this.m_lblBestBeforeDate, 0);
      this.Controls.SetChildIndex(this.m_pbInfo, 0);
      ((System.ComponentModel.ISupportInitialize)(this.m_pbInfo)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    //ControlCustomizationAttribute are used for customization
    [ControlCustomizationAttribute("lblDocNum", false)]
    private TransparentStyledLabel m_lblDocNum;
    [ControlCustomizationAttribute("lblItem", false)]
    private TransparentStyledLabel m_lblItem;
    [ControlCustomizationAttribute("lblQuantity", false)]
    private TransparentStyledLabel m_lblQuantity;
    [ControlCustomizationAttribute("lblQuantity_lbl", false)]
    private TransparentStyledLabel m_lblQuantity_lbl;
    [ControlCustomizationAttribute("lblSSCC_lbl", false)]
    private TransparentStyledLabel m_lblSSCC_lbl;
    [ControlCustomizationAttribute("lblSSCC", false)]
    private TransparentStyledLabel m_lblSSCC;
    [ControlCustomizationAttribute("lblBatchNumber_lbl", false)]
    private TransparentStyledLabel m_lblBatchNumber_lbl;
    [ControlCustomizationAttribute("lblBestBeforeDate_lbl", false)]
    private TransparentStyledLabel m_lblBestBeforeDate_lbl;
    [ControlCustomizationAttribute("lblBatchNumber", false)]
    private TransparentStyledLabel m_lblBatchNumber;
    [ControlCustomizationAttribute("lblBestBeforeDate", false)]
    private TransparentStyledLabel m_lblBestBeforeDate;
    private PictureBox m_pbInfo;
    [ControlCustomizationAttribute("lblAdditionalInfo", false)]
    private StyledLabel m_lblAdditionalInfo;

    private void m_pbInfo_Click(object sender, EventArgs e)
    {
      // Each tap on the icon flips the overlay, so a second tap closes a message that is open.
      m_lblAdditionalInfo.Visible = !m_lblAdditionalInfo.Visible;
      // After the designer's SetChildIndex calls the overlay is lowest in the z-order, so it must
      // be raised above the field labels it covers.
      m_lblAdditionalInfo.BringToFront();
    }

    /// <summary>
    /// Tapping the open message hides it again.
    /// </summary>
    void m_lblAdditionalInfo_Click(object sender, EventArgs e)
    {
      m_lblAdditionalInfo.Visible = !m_lblAdditionalInfo.Visible;
    }
  }
}
