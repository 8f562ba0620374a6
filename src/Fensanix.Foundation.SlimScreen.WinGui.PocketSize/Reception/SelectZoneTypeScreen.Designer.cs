namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
  using Fensanix.Foundation.SlimScreen.Customization;

  public partial class SelectZoneTypeScreen
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Grid listing the zone types.
    /// </summary>
    private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgZoneTypes;

    /// <summary>
    /// Button for entering a reason.
    /// </summary>
    [ControlCustomization("btnEnterReason", false)]
    private Fensanix.Foundation.WinGui.PocketSize.Button m_btnEnterReason;

    /// <summary>
    /// Text box filtering the zone types.
    /// </summary>
    [ControlCustomization("txtZoneTypes", false)]
    private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtZoneTypes;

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
      this.m_dgZoneTypes = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
      this.m_btnEnterReason = new Fensanix.Foundation.WinGui.PocketSize.Button();
      this.m_txtZoneTypes = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
      this.SuspendLayout();
      // 
      // m_dgZoneTypes
      // 
      this.m_dgZoneTypes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.m_dgZoneTypes.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
      this.m_dgZoneTypes.ColumnHeadersHeight = 23;
      this.m_dgZoneTypes.ColumnHeadersVisible = false;
      this.m_dgZoneTypes.DataSource = null;
      this.m_dgZoneTypes.Location = new System.Drawing.Point(0, 74);
      this.m_dgZoneTypes.Margin = new System.Windows.Forms.Padding(0);
      this.m_dgZoneTypes.MultiSelect = false;
      this.m_dgZoneTypes.Name = "m_dgZoneTypes";
      this.m_dgZoneTypes.RowHeight = 68;
      this.m_dgZoneTypes.Size = new System.Drawing.Size(240, 155);
      this.m_dgZoneTypes.TabIndex = 25;
      this.m_dgZoneTypes.SelectionChangedClick += new System.EventHandler<Fensanix.Foundation.WinGui.DataGridRowClickedEventArgs>(this.m_dgZoneTypes_SelectionChangedClick);
      // 
      // m_btnEnterReason
      // 
      this.m_btnEnterReason.AllowResizeOfFont = true;
      this.m_btnEnterReason.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.m_btnEnterReason.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_btnEnterReason.Font = new System.Drawing.Font("Verdana", 11.25F);
      this.m_btnEnterReason.ForeColor = System.Drawing.Color.Black;
      this.m_btnEnterReason.HideKey = null;
      this.m_btnEnterReason.LocalizationKey = "Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception.btnEnterReason";
      this.m_btnEnterReason.Location = new System.Drawing.Point(3, 232);
      this.m_btnEnterReason.MinimumFontSize = 8F;
      this.m_btnEnterReason.Name = "m_btnEnterReason";
      this.m_btnEnterReason.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
      this.m_btnEnterReason.Size = new System.Drawing.Size(234, 46);
      this.m_btnEnterReason.TabIndex = 27;
      this.m_btnEnterReason.Text = "Enter Reason";
      this.m_btnEnterReason.UseVisualStyleBackColor = false;
      this.m_btnEnterReason.Click += new System.EventHandler(this.m_btnEnterReason_Click);
      // 
      // m_txtZoneTypes
      // 
      this.m_txtZoneTypes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.m_txtZoneTypes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_txtZoneTypes.Font = new System.Drawing.Font("Verdana", 11.25F);
      this.m_txtZoneTypes.ForeColor = System.Drawing.Color.Black;
      this.m_txtZoneTypes.LocalizationKey = null;
      this.m_txtZoneTypes.Location = new System.Drawing.Point(3, 41);
      this.m_txtZoneTypes.Name = "m_txtZoneTypes";
      this.m_txtZoneTypes.Size = new System.Drawing.Size(234, 26);
      this.m_txtZoneTypes.TabIndex = 28;
      this.m_txtZoneTypes.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.m_txtZoneTypes.TextChanged += new System.EventHandler(this.m_txtZoneTypes_TextChanged);
      // 
      // SelectZoneTypeScreen
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Controls.Add(this.m_txtZoneTypes);
      this.Controls.Add(this.m_btnEnterReason);
      this.Controls.Add(this.m_dgZoneTypes);
      this.Name = "SelectZoneTypeScreen";
      this.Controls.SetChildIndex(this.m_dgZoneTypes, 0);
      this.Controls.SetChildIndex(this.m_btnEnterReason, 0);
      this.Controls.SetChildIndex(this.m_txtZoneTypes, 0);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
