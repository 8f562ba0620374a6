using Fensanix.Foundation.WinGui.Sbo;

namespace Fensanix.Sbo.Logex.Gui.Designers {
    public partial class OseWarehouseDesigner  {
        private System.ComponentModel.IContainer components;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbSboWarehouseCode;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblSboWarehouseCode;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblStorageLocationLogisticCarriers;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbStorageLocationLogisticCarriers;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblQSReturnableItems;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbStorageLocationReturnableItems;
        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbLostAndFound;
        private Fensanix.Foundation.WinGui.Sbo.Label m_lblLocationLostAndFound;
        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbUseLocationSuggestions;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Procedury potřebné pro Návrhář
        /// </summary>
        private void InitializeComponent()
        {
            this.m_cmbSboWarehouseCode = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblSboWarehouseCode = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblStorageLocationLogisticCarriers = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbStorageLocationLogisticCarriers = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblQSReturnableItems = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbStorageLocationReturnableItems = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_cmbLostAndFound = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblLocationLostAndFound = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_chbUseLocationSuggestions = new Fensanix.Foundation.WinGui.Sbo.CheckBox();

            this.SuspendLayout();
            // 
            // m_cmbSboWarehouseCode
            // 
            this.m_cmbSboWarehouseCode.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.m_cmbSboWarehouseCode.BackColor = System.Drawing.Color.White;
            this.m_cmbSboWarehouseCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbSboWarehouseCode.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbSboWarehouseCode.FormattingEnabled = true;
            this.m_cmbSboWarehouseCode.LinkedLabelID = "m_lblSboWarehouseCode";
            this.m_cmbSboWarehouseCode.Location = new System.Drawing.Point(143, 0);
            this.m_cmbSboWarehouseCode.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.m_cmbSboWarehouseCode.Name = "m_cmbSboWarehouseCode";
            this.m_cmbSboWarehouseCode.Size = new System.Drawing.Size(220, 21);
            this.m_cmbSboWarehouseCode.TabIndex = 1;
            this.m_cmbSboWarehouseCode.SelectionChangeCommitted += new System.EventHandler(this.m_cmbSboWarehouseCode_SelectionChangeCommitted);
            // 
            // m_lblSboWarehouseCode
            // 
            this.m_lblSboWarehouseCode.LocalizationKey = "Logex.AddOn.OseWarehouseDesigner.LblWarehouse";
            this.m_lblSboWarehouseCode.Location = new System.Drawing.Point(0, 0);
            this.m_lblSboWarehouseCode.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.m_lblSboWarehouseCode.Name = "m_lblSboWarehouseCode";
            this.m_lblSboWarehouseCode.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblSboWarehouseCode.Size = new System.Drawing.Size(143, 21);
            this.m_lblSboWarehouseCode.TabIndex = 0;
            this.m_lblSboWarehouseCode.Text = "Warehouse";
            this.m_lblSboWarehouseCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblStorageLocationLogisticCarriers
            // 
            this.m_lblStorageLocationLogisticCarriers.LocalizationKey = "Logex.AddOn.OseWarehouseDesigner.LblStorageLocationLogisticCarriers";
            this.m_lblStorageLocationLogisticCarriers.Location = new System.Drawing.Point(0, 24);
            this.m_lblStorageLocationLogisticCarriers.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.m_lblStorageLocationLogisticCarriers.Name = "m_lblStorageLocationLogisticCarriers";
            this.m_lblStorageLocationLogisticCarriers.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblStorageLocationLogisticCarriers.Size = new System.Drawing.Size(143, 21);
            this.m_lblStorageLocationLogisticCarriers.TabIndex = 2;
            this.m_lblStorageLocationLogisticCarriers.Text = "Stor. loc logistic carriers";
            this.m_lblStorageLocationLogisticCarriers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbStorageLocationLogisticCarriers
            // 
            this.m_cmbStorageLocationLogisticCarriers.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.m_cmbStorageLocationLogisticCarriers.BackColor = System.Drawing.Color.White;
            this.m_cmbStorageLocationLogisticCarriers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbStorageLocationLogisticCarriers.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbStorageLocationLogisticCarriers.FormattingEnabled = true;
            this.m_cmbStorageLocationLogisticCarriers.LinkedLabelID = "m_lblStorageLocationLogisticCarriers";
            this.m_cmbStorageLocationLogisticCarriers.Location = new System.Drawing.Point(143, 24);
            this.m_cmbStorageLocationLogisticCarriers.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.m_cmbStorageLocationLogisticCarriers.Name = "m_cmbStorageLocationLogisticCarriers";
            this.m_cmbStorageLocationLogisticCarriers.Size = new System.Drawing.Size(220, 21);
            this.m_cmbStorageLocationLogisticCarriers.TabIndex = 3;
            this.m_cmbStorageLocationLogisticCarriers.SelectionChangeCommitted += new System.EventHandler(this.m_cmbStorageLocationLogisticCarriers_SelectionChangeCommitted);
            //
            // m_lblQSReturnableItems
            //
            this.m_lblQSReturnableItems.LocalizationKey = "Logex.AddOn.OseWarehouseDesigner.LblStorageLocationReturnableItems";
            this.m_lblQSReturnableItems.Location = new System.Drawing.Point(0, 48);
            this.m_lblQSReturnableItems.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.m_lblQSReturnableItems.Name = "m_lblQSReturnableItems";
            this.m_lblQSReturnableItems.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblQSReturnableItems.Size = new System.Drawing.Size(143, 21);
            this.m_lblQSReturnableItems.TabIndex = 4;
            this.m_lblQSReturnableItems.Text = "Stor. loc returnable items";
            this.m_lblQSReturnableItems.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbStorageLocationReturnableItems
            // 
            this.m_cmbStorageLocationReturnableItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.m_cmbStorageLocationReturnableItems.BackColor = System.Drawing.Color.White;
            this.m_cmbStorageLocationReturnableItems.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbStorageLocationReturnableItems.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbStorageLocationReturnableItems.FormattingEnabled = true;
            this.m_cmbStorageLocationReturnableItems.LinkedLabelID = "m_lblQSReturnableItems";
            this.m_cmbStorageLocationReturnableItems.Location = new System.Drawing.Point(143, 48);
            this.m_cmbStorageLocationReturnableItems.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.m_cmbStorageLocationReturnableItems.Name = "m_cmbStorageLocationReturnableItems";
            this.m_cmbStorageLocationReturnableItems.Size = new System.Drawing.Size(220, 21);
            this.m_cmbStorageLocationReturnableItems.TabIndex = 5;
            this.m_cmbStorageLocationReturnableItems.SelectionChangeCommitted += new System.EventHandler(this.m_cmbStorageLocationReturnableItems_SelectionChangeCommitted);
            // 
            // m_cmbLostAndFound
            // 
            this.m_cmbLostAndFound.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.m_cmbLostAndFound.BackColor = System.Drawing.Color.White;
            this.m_cmbLostAndFound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbLostAndFound.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbLostAndFound.FormattingEnabled = true;
            this.m_cmbLostAndFound.LinkedLabelID = "m_lblLocationLostAndFound";
            this.m_cmbLostAndFound.Location = new System.Drawing.Point(143, 72);
            this.m_cmbLostAndFound.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.m_cmbLostAndFound.Name = "m_cmbLostAndFound";
            this.m_cmbLostAndFound.Size = new System.Drawing.Size(220, 21);
            this.m_cmbLostAndFound.TabIndex = 5;
            this.m_cmbLostAndFound.SelectionChangeCommitted += new System.EventHandler(this.m_cmbLostAndFound_SelectionChangeCommitted);
            // 
            // m_lblLocationLostAndFound
            // 
            this.m_lblLocationLostAndFound.LocalizationKey = "Logex.AddOn.OseWarehouseDesigner.LblStorageLocationLostAndFound";
            this.m_lblLocationLostAndFound.Location = new System.Drawing.Point(0, 72);
            this.m_lblLocationLostAndFound.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.m_lblLocationLostAndFound.Name = "m_lblLocationLostAndFound";
            this.m_lblLocationLostAndFound.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLocationLostAndFound.Size = new System.Drawing.Size(143, 21);
            this.m_lblLocationLostAndFound.TabIndex = 4;
            this.m_lblLocationLostAndFound.Text = "Location 'Lost and Found'";
            this.m_lblLocationLostAndFound.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // m_chbUseLocationSuggestions
            //
            this.m_chbUseLocationSuggestions.AutoSize = true;
            this.m_chbUseLocationSuggestions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbUseLocationSuggestions.LocalizationKey = "Logex.AddOn.OseWarehouseDesigner.ChbUseLocationSuggestions";
            this.m_chbUseLocationSuggestions.Location = new System.Drawing.Point(3, 111);
            this.m_chbUseLocationSuggestions.Name = "m_chbUseLocationSuggestions";
            this.m_chbUseLocationSuggestions.Size = new System.Drawing.Size(136, 17);
            this.m_chbUseLocationSuggestions.TabIndex = 8;
            this.m_chbUseLocationSuggestions.Text = "Use location suggestion";
            this.m_chbUseLocationSuggestions.UseVisualStyleBackColor = true;
            this.m_chbUseLocationSuggestions.CheckedChanged += new System.EventHandler(this.m_chbUseLocationSuggestions_CheckedChanged);
            // 
            // OseWarehouseDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_chbUseLocationSuggestions);
            this.Controls.Add(this.m_lblLocationLostAndFound);
            this.Controls.Add(this.m_cmbLostAndFound);
            this.Controls.Add(this.m_lblQSReturnableItems);
            this.Controls.Add(this.m_cmbStorageLocationReturnableItems);
            this.Controls.Add(this.m_lblStorageLocationLogisticCarriers);
            this.Controls.Add(this.m_cmbStorageLocationLogisticCarriers);
            this.Controls.Add(this.m_lblSboWarehouseCode);
            this.Controls.Add(this.m_cmbSboWarehouseCode);
            this.Name = "OseWarehouseDesigner";
            this.Size = new System.Drawing.Size(369, 333);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
