namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Fensanix.Foundation.SlimScreen.Customization;
    using Fensanix.Foundation.WinGui.TouchScreen;
    using Button = Fensanix.Foundation.WinGui.TouchScreen.Button;
    using DataGrid = Fensanix.Foundation.WinGui.TouchScreen.DataGrid;

    partial class SelectProductionTaskScreen
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private TableLayoutPanel tlpButtons;
        [ControlCustomization("btn4", false)] 
        private Button m_btn4;
        [ControlCustomization("btn1", false)] 
        private Button m_btn1;
        [ControlCustomization("btn2", false)] 
        private Button m_btn2;
        [ControlCustomization("btn3", false)] 
        private Button m_btn3;
        private DataGrid m_dgItemsToPick;
        private ProductionOrderStatusVisualizer m_productionOrderVisualizer;
        [ControlCustomization("btn5", false)]
        private Button m_btn5;
        [ControlCustomization("lblItemsToPick", false)] 
        private StyledLabel m_lblItemsToPick;
        [ControlCustomization("btn6", false)]
        private Button m_btn6;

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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_btn4 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btn1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btn2 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btn3 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btn5 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btn6 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_dgItemsToPick = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_productionOrderVisualizer = new ProductionOrderStatusVisualizer();
            this.m_lblItemsToPick = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpButtons
            // 
            this.tlpButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpButtons.ColumnCount = 1;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Controls.Add(this.m_btn4, 0, 3);
            this.tlpButtons.Controls.Add(this.m_btn1, 0, 0);
            this.tlpButtons.Controls.Add(this.m_btn2, 0, 1);
            this.tlpButtons.Controls.Add(this.m_btn3, 0, 2);
            this.tlpButtons.Controls.Add(this.m_btn5, 0, 4);
            this.tlpButtons.Controls.Add(this.m_btn6, 0, 5);
            this.tlpButtons.Location = new System.Drawing.Point(729, 230);
            this.tlpButtons.Margin = new System.Windows.Forms.Padding(2);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 6;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpButtons.Size = new System.Drawing.Size(294, 477);
            this.tlpButtons.TabIndex = 25;
            // 
            // m_btn4
            // 
            this.m_btn4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn4.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn4.LocalizationKey = null;
            this.m_btn4.Location = new System.Drawing.Point(10, 242);
            this.m_btn4.Margin = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.m_btn4.MaximumSize = new System.Drawing.Size(274, 80);
            this.m_btn4.Name = "m_btn4";
            this.m_btn4.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn4.Size = new System.Drawing.Size(274, 69);
            this.m_btn4.TabIndex = 3;
            this.m_btn4.Text = "button4";
            this.m_btn4.UseVisualStyleBackColor = false;
            this.m_btn4.Click += new System.EventHandler(this.btn_Click);
            // 
            // m_btn1
            // 
            this.m_btn1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(10, 5);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.m_btn1.MaximumSize = new System.Drawing.Size(274, 80);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(274, 69);
            this.m_btn1.TabIndex = 4;
            this.m_btn1.Text = "button1";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.btn_Click);
            // 
            // m_btn2
            // 
            this.m_btn2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn2.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn2.LocalizationKey = null;
            this.m_btn2.Location = new System.Drawing.Point(10, 84);
            this.m_btn2.Margin = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.m_btn2.MaximumSize = new System.Drawing.Size(274, 80);
            this.m_btn2.Name = "m_btn2";
            this.m_btn2.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn2.Size = new System.Drawing.Size(274, 69);
            this.m_btn2.TabIndex = 5;
            this.m_btn2.Text = "button2";
            this.m_btn2.UseVisualStyleBackColor = false;
            this.m_btn2.Click += new System.EventHandler(this.btn_Click);
            // 
            // m_btn3
            // 
            this.m_btn3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn3.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn3.LocalizationKey = null;
            this.m_btn3.Location = new System.Drawing.Point(10, 163);
            this.m_btn3.Margin = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.m_btn3.MaximumSize = new System.Drawing.Size(274, 80);
            this.m_btn3.Name = "m_btn3";
            this.m_btn3.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn3.Size = new System.Drawing.Size(274, 69);
            this.m_btn3.TabIndex = 6;
            this.m_btn3.Text = "button3";
            this.m_btn3.UseVisualStyleBackColor = false;
            this.m_btn3.Click += new System.EventHandler(this.btn_Click);
            // 
            // m_btn5
            // 
            this.m_btn5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn5.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn5.LocalizationKey = null;
            this.m_btn5.Location = new System.Drawing.Point(10, 321);
            this.m_btn5.Margin = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.m_btn5.MaximumSize = new System.Drawing.Size(274, 80);
            this.m_btn5.Name = "m_btn5";
            this.m_btn5.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn5.Size = new System.Drawing.Size(274, 69);
            this.m_btn5.TabIndex = 3;
            this.m_btn5.Text = "button5";
            this.m_btn5.UseVisualStyleBackColor = false;
            this.m_btn5.Click += new System.EventHandler(this.btn_Click);
            // 
            // m_btn6
            // 
            this.m_btn6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_btn6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn6.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btn6.LocalizationKey = null;
            this.m_btn6.Location = new System.Drawing.Point(10, 400);
            this.m_btn6.Margin = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.m_btn6.MaximumSize = new System.Drawing.Size(274, 80);
            this.m_btn6.Name = "m_btn6";
            this.m_btn6.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn6.Size = new System.Drawing.Size(274, 72);
            this.m_btn6.TabIndex = 3;
            this.m_btn6.Text = "button6";
            this.m_btn6.UseVisualStyleBackColor = false;
            this.m_btn6.Click += new System.EventHandler(this.btn_Click);
            // 
            // m_dgItemsToPick
            // 
            this.m_dgItemsToPick.AllowNoSelection = true;
            this.m_dgItemsToPick.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgItemsToPick.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgItemsToPick.ColumnHeadersHeight = 23;
            this.m_dgItemsToPick.ColumnHeadersVisible = false;
            this.m_dgItemsToPick.DataSource = null;
            this.m_dgItemsToPick.Location = new System.Drawing.Point(0, 266);
            this.m_dgItemsToPick.Margin = new System.Windows.Forms.Padding(2);
            this.m_dgItemsToPick.MultiSelect = false;
            this.m_dgItemsToPick.Name = "m_dgItemsToPick";
            this.m_dgItemsToPick.RowHeight = 50;
            this.m_dgItemsToPick.Size = new System.Drawing.Size(727, 442);
            this.m_dgItemsToPick.TabIndex = 27;
            // 
            // m_productionOrderVisualizer
            // 
            this.m_productionOrderVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_productionOrderVisualizer.Comments = "";
            this.m_productionOrderVisualizer.CommentsLabelText = null;
            this.m_productionOrderVisualizer.Customer = null;
            this.m_productionOrderVisualizer.DocNum = "0";
            this.m_productionOrderVisualizer.DueDate = new System.DateTime(((long)(0)));
            this.m_productionOrderVisualizer.DueDateLabelText = null;
            this.m_productionOrderVisualizer.IsDisassembly = false;
            this.m_productionOrderVisualizer.ItemCode = null;
            this.m_productionOrderVisualizer.ItemDescription = null;
            this.m_productionOrderVisualizer.Location = new System.Drawing.Point(0, 80);
            this.m_productionOrderVisualizer.Name = "m_productionOrderVisualizer";
            this.m_productionOrderVisualizer.ProdBatchInformation = null;
            this.m_productionOrderVisualizer.QuantityToProduce = 0;
            this.m_productionOrderVisualizer.Size = new System.Drawing.Size(1025, 151);
            this.m_productionOrderVisualizer.TabIndex = 29;
            this.m_productionOrderVisualizer.Uom = null;
            // 
            // m_lblItemsToPick
            // 
            this.m_lblItemsToPick.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblItemsToPick.LocalizationKey = null;
            this.m_lblItemsToPick.Location = new System.Drawing.Point(0, 230);
            this.m_lblItemsToPick.Name = "m_lblItemsToPick";
            this.m_lblItemsToPick.Size = new System.Drawing.Size(727, 36);
            this.m_lblItemsToPick.Style = Fensanix.Foundation.WinGui.LabelStyle.LabelC;
            this.m_lblItemsToPick.TabIndex = 30;
            this.m_lblItemsToPick.Text = "Items still to pick:";
            this.m_lblItemsToPick.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblItemsToPick.UseMnemonic = false;
            // 
            // SelectProductionTaskScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblItemsToPick);
            this.Controls.Add(this.m_productionOrderVisualizer);
            this.Controls.Add(this.m_dgItemsToPick);
            this.Controls.Add(this.tlpButtons);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SelectProductionTaskScreen";
            this.Load += new System.EventHandler(this.SelectProductionTaskScreen_Load);
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.tlpButtons, 0);
            this.Controls.SetChildIndex(this.m_dgItemsToPick, 0);
            this.Controls.SetChildIndex(this.m_productionOrderVisualizer, 0);
            this.Controls.SetChildIndex(this.m_lblItemsToPick, 0);
            this.tlpButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
