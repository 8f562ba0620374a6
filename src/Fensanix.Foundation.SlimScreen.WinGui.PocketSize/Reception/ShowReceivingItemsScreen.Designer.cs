namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
  using Fensanix.Foundation.SlimScreen.Customization;

  public partial class ShowReceivingItemsScreen
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Grid listing the receiving items.
    /// </summary>
    private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgReceivingItems;

    /// <summary>
    /// Layout panel holding the grid and the button.
    /// </summary>
    private System.Windows.Forms.TableLayoutPanel m_tlp;

    /// <summary>
    /// Customizable screen button.
    /// </summary>
    [ControlCustomization("btn1", false)]
    private Fensanix.Foundation.WinGui.PocketSize.Button m_btn1;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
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
      this.m_dgReceivingItems = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
      this.m_tlp = new System.Windows.Forms.TableLayoutPanel();
      this.m_btn1 = new Fensanix.Foundation.WinGui.PocketSize.Button();
      this.m_tlp.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_dgReceivingItems
      // 
      this.m_dgReceivingItems.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
      this.m_dgReceivingItems.ColumnHeadersHeight = 23;
      this.m_dgReceivingItems.ColumnHeadersVisible = false;
      this.m_dgReceivingItems.DataSource = null;
      this.m_dgReceivingItems.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_dgReceivingItems.Location = new System.Drawing.Point(0, 0);
      this.m_dgReceivingItems.Margin = new System.Windows.Forms.Padding(0);
      this.m_dgReceivingItems.MultiSelect = false;
      this.m_dgReceivingItems.Name = "m_dgReceivingItems";
      this.m_dgReceivingItems.RowHeight = 135;
      this.m_dgReceivingItems.Size = new System.Drawing.Size(240, 189);
      this.m_dgReceivingItems.TabIndex = 25;
      // 
      // m_tlp
      // 
      this.m_tlp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.m_tlp.ColumnCount = 1;
      this.m_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.m_tlp.Controls.Add(this.m_btn1, 0, 1);
      this.m_tlp.Controls.Add(this.m_dgReceivingItems, 0, 0);
      this.m_tlp.Location = new System.Drawing.Point(0, 36);
      this.m_tlp.Name = "m_tlp";
      this.m_tlp.RowCount = 2;
      this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.m_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.m_tlp.Size = new System.Drawing.Size(240, 247);
      this.m_tlp.TabIndex = 26;
      // 
      // m_btn1
      // 
      this.m_btn1.AllowResizeOfFont = true;
      this.m_btn1.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_btn1.Font = new System.Drawing.Font("Verdana", 11.25F);
      this.m_btn1.ForeColor = System.Drawing.Color.Black;
      this.m_btn1.HideKey = null;
      this.m_btn1.LocalizationKey = null;
      this.m_btn1.Location = new System.Drawing.Point(23, 192);
      this.m_btn1.MinimumFontSize = 8F;
      this.m_btn1.Name = "m_btn1";
      this.m_btn1.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
      this.m_btn1.Size = new System.Drawing.Size(194, 52);
      this.m_btn1.TabIndex = 26;
      this.m_btn1.Text = "button1";
      this.m_btn1.UseMnemonic = false;
      this.m_btn1.UseVisualStyleBackColor = false;
      this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
      // 
      // ShowReceivingItemsScreen
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Controls.Add(this.m_tlp);
      this.Name = "ShowReceivingItemsScreen";
      this.Controls.SetChildIndex(this.m_tlp, 0);
      this.m_tlp.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
