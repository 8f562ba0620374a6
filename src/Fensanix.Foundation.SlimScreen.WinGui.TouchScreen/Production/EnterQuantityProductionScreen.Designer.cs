using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    partial class EnterQuantityProductionScreen
    {
        private System.ComponentModel.IContainer components = null;

        [ControlCustomization("lblMaxQuantityToProduce", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblMaxQuantityToProduce;
        [ControlCustomization("lblMaxQty", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblMaxQty;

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
            this.qpQuantity = new QuantityProvider();
            this.m_productionOrderVisualizer = new ProductionOrderStatusVisualizer();
            this.m_numericKeyboard = new Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard();
            this.m_lblMaxQuantityToProduce = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblMaxQty = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.SuspendLayout();
            // 
            // qpQuantity
            // 
            this.qpQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.qpQuantity.InnerQuantity = 0;
            this.qpQuantity.InnerUOM = null;
            this.qpQuantity.Location = new System.Drawing.Point(0, 279);
            this.qpQuantity.Name = "qpQuantity";
            this.qpQuantity.Size = new System.Drawing.Size(1024, 100);
            this.qpQuantity.TabIndex = 27;
            this.qpQuantity.TabStop = false;
            this.qpQuantity.UOM = "Crates";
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
            this.m_productionOrderVisualizer.ItemCode = null;
            this.m_productionOrderVisualizer.ItemDescription = null;
            this.m_productionOrderVisualizer.Location = new System.Drawing.Point(0, 80);
            this.m_productionOrderVisualizer.Name = "m_productionOrderVisualizer";
            this.m_productionOrderVisualizer.QuantityToProduce = 0D;
            this.m_productionOrderVisualizer.Size = new System.Drawing.Size(1025, 151);
            this.m_productionOrderVisualizer.TabIndex = 30;
            this.m_productionOrderVisualizer.Uom = null;
            // 
            // m_numericKeyboard
            // 
            this.m_numericKeyboard.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_numericKeyboard.Location = new System.Drawing.Point(357, 393);
            this.m_numericKeyboard.Name = "m_numericKeyboard";
            this.m_numericKeyboard.Size = new System.Drawing.Size(311, 280);
            this.m_numericKeyboard.TabIndex = 31;
            // 
            // m_lblMaxQuantityToProduce
            // 
            this.m_lblMaxQuantityToProduce.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMaxQuantityToProduce.LocalizationKey = null;
            this.m_lblMaxQuantityToProduce.Location = new System.Drawing.Point(157, 234);
            this.m_lblMaxQuantityToProduce.Name = "m_lblMaxQuantityToProduce";
            this.m_lblMaxQuantityToProduce.Size = new System.Drawing.Size(385, 42);
            this.m_lblMaxQuantityToProduce.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Bold;
            this.m_lblMaxQuantityToProduce.TabIndex = 33;
            this.m_lblMaxQuantityToProduce.Text = "100";
            this.m_lblMaxQuantityToProduce.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblMaxQuantityToProduce.UseMnemonic = false;
            // 
            // m_lblMaxQty
            // 
            this.m_lblMaxQty.LocalizationKey = null;
            this.m_lblMaxQty.Location = new System.Drawing.Point(5, 234);
            this.m_lblMaxQty.Name = "m_lblMaxQty";
            this.m_lblMaxQty.Size = new System.Drawing.Size(146, 42);
            this.m_lblMaxQty.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.m_lblMaxQty.TabIndex = 32;
            this.m_lblMaxQty.Text = "Maximum";
            this.m_lblMaxQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_lblMaxQty.UseMnemonic = false;
            // 
            // EnterQuantityProductionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblMaxQuantityToProduce);
            this.Controls.Add(this.m_lblMaxQty);
            this.Controls.Add(this.m_numericKeyboard);
            this.Controls.Add(this.m_productionOrderVisualizer);
            this.Controls.Add(this.qpQuantity);
            this.Name = "EnterQuantityProductionScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.qpQuantity, 0);
            this.Controls.SetChildIndex(this.m_productionOrderVisualizer, 0);
            this.Controls.SetChildIndex(this.m_numericKeyboard, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQty, 0);
            this.Controls.SetChildIndex(this.m_lblMaxQuantityToProduce, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private QuantityProvider qpQuantity;
        private ProductionOrderStatusVisualizer m_productionOrderVisualizer;
        private NumericKeyboard m_numericKeyboard;
    }
}
