namespace Fensanix.Sbo.Logex.Gui.Controls
{
    partial class PropertyParameterValues
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblDescription = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_lblValue = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_tlpValues = new System.Windows.Forms.TableLayoutPanel();
            this.m_tlpDescription = new System.Windows.Forms.TableLayoutPanel();
            this.m_tlpDescription.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDescription.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_lblDescription.GradientColorTwo = System.Drawing.Color.DarkGray;
            this.m_lblDescription.Image = null;
            this.m_lblDescription.LocalizationKey = "Logex.AddOn.PropertyParameterValuesControl.LblDescription";
            this.m_lblDescription.Location = new System.Drawing.Point(3, 0);
            this.m_lblDescription.Margin = new System.Windows.Forms.Padding(3, 0, 3, 1);
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_lblDescription.Size = new System.Drawing.Size(194, 23);
            this.m_lblDescription.TabIndex = 1;
            this.m_lblDescription.Text = "Description";
            this.m_lblDescription.UseVisualStyleBackColor = true;
            // 
            // m_lblValue
            // 
            this.m_lblValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblValue.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_lblValue.GradientColorTwo = System.Drawing.Color.DarkGray;
            this.m_lblValue.Image = null;
            this.m_lblValue.LocalizationKey = "Logex.AddOn.PropertyParameterValuesControl.LblValue";
            this.m_lblValue.Location = new System.Drawing.Point(203, 0);
            this.m_lblValue.Margin = new System.Windows.Forms.Padding(3, 0, 3, 1);
            this.m_lblValue.Name = "m_lblValue";
            this.m_lblValue.Size = new System.Drawing.Size(194, 23);
            this.m_lblValue.TabIndex = 2;
            this.m_lblValue.Text = "Value";
            this.m_lblValue.UseVisualStyleBackColor = true;
            // 
            // m_tlpValues
            // 
            this.m_tlpValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpValues.ColumnCount = 2;
            this.m_tlpValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlpValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlpValues.Location = new System.Drawing.Point(0, 28);
            this.m_tlpValues.Name = "m_tlpValues";
            this.m_tlpValues.RowCount = 1;
            this.m_tlpValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpValues.Size = new System.Drawing.Size(400, 36);
            this.m_tlpValues.TabIndex = 3;
            // 
            // m_tlpDescription
            // 
            this.m_tlpDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tlpDescription.ColumnCount = 2;
            this.m_tlpDescription.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlpDescription.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tlpDescription.Controls.Add(this.m_lblValue, 1, 0);
            this.m_tlpDescription.Controls.Add(this.m_lblDescription, 0, 0);
            this.m_tlpDescription.Location = new System.Drawing.Point(0, 0);
            this.m_tlpDescription.Name = "m_tlpDescription";
            this.m_tlpDescription.RowCount = 1;
            this.m_tlpDescription.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tlpDescription.Size = new System.Drawing.Size(400, 27);
            this.m_tlpDescription.TabIndex = 4;
            // 
            // PropertyParameterValues
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_tlpDescription);
            this.Controls.Add(this.m_tlpValues);
            this.Name = "PropertyParameterValues";
            this.Size = new System.Drawing.Size(400, 200);
            this.m_tlpDescription.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Fensanix.Foundation.WinGui.Sbo.Button m_lblDescription;
        private Fensanix.Foundation.WinGui.Sbo.Button m_lblValue;
        private System.Windows.Forms.TableLayoutPanel m_tlpValues;
        private System.Windows.Forms.TableLayoutPanel m_tlpDescription;
    }
}
