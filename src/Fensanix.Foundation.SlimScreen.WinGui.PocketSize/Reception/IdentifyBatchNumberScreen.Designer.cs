using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Reception
{
    partial class IdentifyBatchNumberScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_txtBatchNumber = new Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint();
            this.m_itemInfoVisualizer = new ItemInfoVisualizer();
            this.m_btnInfo = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_dgList = new Fensanix.Foundation.WinGui.PocketSize.DataGrid();
            this.SuspendLayout();
            // 
            // m_txtBatchNumber
            // 
            this.m_txtBatchNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtBatchNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtBatchNumber.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.m_txtBatchNumber.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_txtBatchNumber.ForeColor = System.Drawing.Color.Black;
            this.m_txtBatchNumber.LocalizationKey = null;
            this.m_txtBatchNumber.Location = new System.Drawing.Point(4, 44);
            this.m_txtBatchNumber.Name = "m_txtBatchNumber";
            this.m_txtBatchNumber.Size = new System.Drawing.Size(233, 26);
            this.m_txtBatchNumber.TabIndex = 26;
            this.m_txtBatchNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_itemInfoVisualizer.Location = new System.Drawing.Point(0, 151);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new System.Drawing.Size(240, 132);
            this.m_itemInfoVisualizer.TabIndex = 28;
            this.m_itemInfoVisualizer.Click += new System.EventHandler(this.m_btnInfo_Click);
            // 
            // m_btnInfo
            // 
            this.m_btnInfo.AllowResizeOfFont = true;
            this.m_btnInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnInfo.FlatAppearance.BorderSize = 0;
            this.m_btnInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnInfo.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnInfo.ForeColor = System.Drawing.Color.Black;
            this.m_btnInfo.Image = global::Fensanix.Foundation.SlimScreen.WinGui.PocketSize.Properties.Resources.about32;
            this.m_btnInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnInfo.LocalizationKey = null;
            this.m_btnInfo.Location = new System.Drawing.Point(0, 246);
            this.m_btnInfo.MinimumFontSize = 8F;
            this.m_btnInfo.Name = "m_btnInfo";
            this.m_btnInfo.Icon = Fensanix.Foundation.WinGui.PocketSize.Button.SampleIcon;
            this.m_btnInfo.Selectable = false;
            this.m_btnInfo.Size = new System.Drawing.Size(240, 35);
            this.m_btnInfo.TabIndex = 29;
            this.m_btnInfo.UseVisualStyleBackColor = false;
            this.m_btnInfo.Click += new System.EventHandler(this.m_btnInfo_Click);
            // 
            // m_dgList
            // 
            this.m_dgList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgList.ColumnHeadersHeight = 23;
            this.m_dgList.ColumnHeadersVisible = false;
            this.m_dgList.DataSource = null;
            this.m_dgList.Location = new System.Drawing.Point(0, 79);
            this.m_dgList.Margin = new System.Windows.Forms.Padding(0);
            this.m_dgList.MultiSelect = false;
            this.m_dgList.Name = "m_dgList";
            this.m_dgList.RowHeight = 50;
            this.m_dgList.Size = new System.Drawing.Size(240, 167);
            this.m_dgList.TabIndex = 30;
            this.m_dgList.Enter += new System.EventHandler(this.m_dgList_Enter);
            this.m_dgList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_dgList_MouseDown);
            // 
            // IdentifyBatchNumberScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_btnInfo);
            this.Controls.Add(this.m_itemInfoVisualizer);
            this.Controls.Add(this.m_txtBatchNumber);
            this.Controls.Add(this.m_dgList);
            this.Name = "IdentifyBatchNumberScreen";
            this.Controls.SetChildIndex(this.m_dgList, 0);
            this.Controls.SetChildIndex(this.m_txtBatchNumber, 0);
            this.Controls.SetChildIndex(this.m_itemInfoVisualizer, 0);
            this.Controls.SetChildIndex(this.m_btnInfo, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        [ControlCustomization("txtBatchNumber", false)]
        private Fensanix.Foundation.WinGui.PocketSize.TextBoxWithHint m_txtBatchNumber;
        private ItemInfoVisualizer m_itemInfoVisualizer;
        [ControlCustomization("btnInfo", false)]
        private Fensanix.Foundation.WinGui.PocketSize.Button m_btnInfo;
        private Fensanix.Foundation.WinGui.PocketSize.DataGrid m_dgList;
    }
}
