using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    partial class EnterConsumeItemsScreen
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgItemsToConsume = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_lblProductDescription = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblMessage = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblBatchNumber = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblBestBeforeDate = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblQuantityOnLine = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblQuantityUsed = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblQuantityWaste = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblQuantityRest = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblChangeQuantityWaste = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_txtQuantityWaste = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
            this.m_lblChangeQuantityRest = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_txtQuantityRest = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
            this.m_lblChangeQuantityUsed = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_txtQuantityUsed = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
            this.m_lblTotal = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblTotalOnLine = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblTotalUsed = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblTotalRest = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblTotalWaste = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblQuantityToConsumeLabel = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantityToConsume = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblDifferenceLabel = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblDifference = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_btnUpdate = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_numericKeyboard = new Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard();
            this.m_lblProductData = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_txtQuantityUom2Rest = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
            this.m_txtQuantityUom2Used = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
            this.m_txtQuantityUom2Waste = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
            this.m_lblWeight = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblQuantityUom2ToConsume = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.m_lblTotalUom2 = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblTotalOnLineUom2 = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblTotalUsedUom2 = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblTotalRestUom2 = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblTotalWasteUom2 = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.SuspendLayout();
            // 
            // m_dgItemsToConsume
            // 
            this.m_dgItemsToConsume.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dgItemsToConsume.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.m_dgItemsToConsume.ColumnHeadersHeight = 23;
            this.m_dgItemsToConsume.ColumnHeadersVisible = false;
            this.m_dgItemsToConsume.DataSource = null;
            this.m_dgItemsToConsume.Location = new System.Drawing.Point(0, 191);
            this.m_dgItemsToConsume.Margin = new System.Windows.Forms.Padding(2);
            this.m_dgItemsToConsume.MultiSelect = false;
            this.m_dgItemsToConsume.Name = "m_dgItemsToConsume";
            this.m_dgItemsToConsume.RowHeight = 98;
            this.m_dgItemsToConsume.Size = new System.Drawing.Size(1024, 224);
            this.m_dgItemsToConsume.TabIndex = 27;
            this.m_dgItemsToConsume.SelectionChanged += new System.EventHandler<System.EventArgs>(this.m_dgItemsToConsume_SelectionChanged);
            // 
            // m_lblProductDescription
            // 
            this.m_lblProductDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProductDescription.LocalizationKey = null;
            this.m_lblProductDescription.Location = new System.Drawing.Point(18, 113);
            this.m_lblProductDescription.Name = "m_lblProductDescription";
            this.m_lblProductDescription.Size = new System.Drawing.Size(555, 55);
            this.m_lblProductDescription.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.ErrorText;
            this.m_lblProductDescription.TabIndex = 32;
            this.m_lblProductDescription.Text = "Product description";
            this.m_lblProductDescription.UseMnemonic = false;
            // 
            // m_lblMessage
            // 
            this.m_lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblMessage.LocalizationKey = null;
            this.m_lblMessage.Location = new System.Drawing.Point(0, 84);
            this.m_lblMessage.Name = "m_lblMessage";
            this.m_lblMessage.Size = new System.Drawing.Size(480, 26);
            this.m_lblMessage.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TextFromCode;
            this.m_lblMessage.TabIndex = 33;
            this.m_lblMessage.Text = "Message";
            this.m_lblMessage.UseMnemonic = false;
            // 
            // m_lblBatchNumber
            // 
            this.m_lblBatchNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBatchNumber.LocalizationKey = null;
            this.m_lblBatchNumber.Location = new System.Drawing.Point(0, 165);
            this.m_lblBatchNumber.Name = "m_lblBatchNumber";
            this.m_lblBatchNumber.Size = new System.Drawing.Size(307, 26);
            this.m_lblBatchNumber.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblBatchNumber.TabIndex = 32;
            this.m_lblBatchNumber.Text = "Batch number";
            this.m_lblBatchNumber.UseMnemonic = false;
            // 
            // m_lblBestBeforeDate
            // 
            this.m_lblBestBeforeDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblBestBeforeDate.LocalizationKey = null;
            this.m_lblBestBeforeDate.Location = new System.Drawing.Point(304, 165);
            this.m_lblBestBeforeDate.Name = "m_lblBestBeforeDate";
            this.m_lblBestBeforeDate.Size = new System.Drawing.Size(193, 26);
            this.m_lblBestBeforeDate.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblBestBeforeDate.TabIndex = 32;
            this.m_lblBestBeforeDate.Text = "Best before date";
            this.m_lblBestBeforeDate.UseMnemonic = false;
            // 
            // m_lblQuantityOnLine
            // 
            this.m_lblQuantityOnLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityOnLine.LocalizationKey = null;
            this.m_lblQuantityOnLine.Location = new System.Drawing.Point(495, 165);
            this.m_lblQuantityOnLine.Name = "m_lblQuantityOnLine";
            this.m_lblQuantityOnLine.Size = new System.Drawing.Size(118, 26);
            this.m_lblQuantityOnLine.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblQuantityOnLine.TabIndex = 32;
            this.m_lblQuantityOnLine.Text = "# On line";
            this.m_lblQuantityOnLine.UseMnemonic = false;
            // 
            // m_lblQuantityUsed
            // 
            this.m_lblQuantityUsed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityUsed.LocalizationKey = null;
            this.m_lblQuantityUsed.Location = new System.Drawing.Point(610, 165);
            this.m_lblQuantityUsed.Name = "m_lblQuantityUsed";
            this.m_lblQuantityUsed.Size = new System.Drawing.Size(131, 26);
            this.m_lblQuantityUsed.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblQuantityUsed.TabIndex = 32;
            this.m_lblQuantityUsed.Text = "# Used";
            this.m_lblQuantityUsed.UseMnemonic = false;
            // 
            // m_lblQuantityWaste
            // 
            this.m_lblQuantityWaste.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityWaste.LocalizationKey = null;
            this.m_lblQuantityWaste.Location = new System.Drawing.Point(823, 165);
            this.m_lblQuantityWaste.Name = "m_lblQuantityWaste";
            this.m_lblQuantityWaste.Size = new System.Drawing.Size(201, 26);
            this.m_lblQuantityWaste.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblQuantityWaste.TabIndex = 32;
            this.m_lblQuantityWaste.Text = "# Waste";
            this.m_lblQuantityWaste.UseMnemonic = false;
            this.m_lblQuantityWaste.Visible = false;
            // 
            // m_lblQuantityRest
            // 
            this.m_lblQuantityRest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityRest.LocalizationKey = null;
            this.m_lblQuantityRest.Location = new System.Drawing.Point(726, 165);
            this.m_lblQuantityRest.Name = "m_lblQuantityRest";
            this.m_lblQuantityRest.Size = new System.Drawing.Size(295, 26);
            this.m_lblQuantityRest.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblQuantityRest.TabIndex = 32;
            this.m_lblQuantityRest.Text = "# Rest";
            this.m_lblQuantityRest.UseMnemonic = false;
            // 
            // m_lblChangeQuantityWaste
            // 
            this.m_lblChangeQuantityWaste.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblChangeQuantityWaste.LocalizationKey = null;
            this.m_lblChangeQuantityWaste.Location = new System.Drawing.Point(3, 602);
            this.m_lblChangeQuantityWaste.Name = "m_lblChangeQuantityWaste";
            this.m_lblChangeQuantityWaste.Size = new System.Drawing.Size(229, 44);
            this.m_lblChangeQuantityWaste.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TextContent;
            this.m_lblChangeQuantityWaste.TabIndex = 32;
            this.m_lblChangeQuantityWaste.Text = "# Waste";
            this.m_lblChangeQuantityWaste.UseMnemonic = false;
            this.m_lblChangeQuantityWaste.Visible = false;
            // 
            // m_txtQuantityWaste
            // 
            this.m_txtQuantityWaste.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_txtQuantityWaste.BackColor = System.Drawing.Color.White;
            this.m_txtQuantityWaste.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtQuantityWaste.Enabled = false;
            this.m_txtQuantityWaste.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtQuantityWaste.ForeColor = System.Drawing.Color.Black;
            this.m_txtQuantityWaste.LocalizationKey = null;
            this.m_txtQuantityWaste.Location = new System.Drawing.Point(238, 605);
            this.m_txtQuantityWaste.Name = "m_txtQuantityWaste";
            this.m_txtQuantityWaste.Size = new System.Drawing.Size(204, 40);
            this.m_txtQuantityWaste.TabIndex = 2;
            this.m_txtQuantityWaste.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_txtQuantityWaste.Visible = false;
            this.m_txtQuantityWaste.Click += new System.EventHandler(this.m_txtQuantity_Click);
            this.m_txtQuantityWaste.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtQuantity_KeyPress);
            this.m_txtQuantityWaste.Enter += new System.EventHandler(this.m_txtQuantity_Enter);
            // 
            // m_lblChangeQuantityRest
            // 
            this.m_lblChangeQuantityRest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblChangeQuantityRest.LocalizationKey = null;
            this.m_lblChangeQuantityRest.Location = new System.Drawing.Point(3, 557);
            this.m_lblChangeQuantityRest.Name = "m_lblChangeQuantityRest";
            this.m_lblChangeQuantityRest.Size = new System.Drawing.Size(229, 44);
            this.m_lblChangeQuantityRest.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TextContent;
            this.m_lblChangeQuantityRest.TabIndex = 32;
            this.m_lblChangeQuantityRest.Text = "# Rest";
            this.m_lblChangeQuantityRest.UseMnemonic = false;
            // 
            // m_txtQuantityRest
            // 
            this.m_txtQuantityRest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_txtQuantityRest.BackColor = System.Drawing.Color.White;
            this.m_txtQuantityRest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtQuantityRest.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtQuantityRest.ForeColor = System.Drawing.Color.Black;
            this.m_txtQuantityRest.LocalizationKey = null;
            this.m_txtQuantityRest.Location = new System.Drawing.Point(238, 560);
            this.m_txtQuantityRest.Name = "m_txtQuantityRest";
            this.m_txtQuantityRest.Size = new System.Drawing.Size(204, 40);
            this.m_txtQuantityRest.TabIndex = 1;
            this.m_txtQuantityRest.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_txtQuantityRest.TextChanged += new System.EventHandler(this.m_txtQuantityRest_TextChanged);
            this.m_txtQuantityRest.Click += new System.EventHandler(this.m_txtQuantity_Click);
            this.m_txtQuantityRest.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtQuantity_KeyPress);
            this.m_txtQuantityRest.Enter += new System.EventHandler(this.m_txtQuantity_Enter);
            // 
            // m_lblChangeQuantityUsed
            // 
            this.m_lblChangeQuantityUsed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblChangeQuantityUsed.LocalizationKey = null;
            this.m_lblChangeQuantityUsed.Location = new System.Drawing.Point(3, 512);
            this.m_lblChangeQuantityUsed.Name = "m_lblChangeQuantityUsed";
            this.m_lblChangeQuantityUsed.Size = new System.Drawing.Size(229, 44);
            this.m_lblChangeQuantityUsed.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TextContent;
            this.m_lblChangeQuantityUsed.TabIndex = 32;
            this.m_lblChangeQuantityUsed.Text = "# Used";
            this.m_lblChangeQuantityUsed.UseMnemonic = false;
            // 
            // m_txtQuantityUsed
            // 
            this.m_txtQuantityUsed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_txtQuantityUsed.BackColor = System.Drawing.Color.White;
            this.m_txtQuantityUsed.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtQuantityUsed.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtQuantityUsed.ForeColor = System.Drawing.Color.Black;
            this.m_txtQuantityUsed.LocalizationKey = null;
            this.m_txtQuantityUsed.Location = new System.Drawing.Point(238, 515);
            this.m_txtQuantityUsed.Name = "m_txtQuantityUsed";
            this.m_txtQuantityUsed.Size = new System.Drawing.Size(204, 40);
            this.m_txtQuantityUsed.TabIndex = 0;
            this.m_txtQuantityUsed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_txtQuantityUsed.TextChanged += new System.EventHandler(this.m_txtQuantityUsed_TextChanged);
            this.m_txtQuantityUsed.Click += new System.EventHandler(this.m_txtQuantity_Click);
            this.m_txtQuantityUsed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtQuantity_KeyPress);
            this.m_txtQuantityUsed.Enter += new System.EventHandler(this.m_txtQuantity_Enter);
            // 
            // m_lblTotal
            // 
            this.m_lblTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTotal.LocalizationKey = null;
            this.m_lblTotal.Location = new System.Drawing.Point(310, 415);
            this.m_lblTotal.Name = "m_lblTotal";
            this.m_lblTotal.Size = new System.Drawing.Size(170, 29);
            this.m_lblTotal.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblTotal.TabIndex = 32;
            this.m_lblTotal.Text = "Total:";
            this.m_lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblTotal.UseMnemonic = false;
            // 
            // m_lblTotalOnLine
            // 
            this.m_lblTotalOnLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTotalOnLine.LocalizationKey = null;
            this.m_lblTotalOnLine.Location = new System.Drawing.Point(480, 415);
            this.m_lblTotalOnLine.Name = "m_lblTotalOnLine";
            this.m_lblTotalOnLine.Size = new System.Drawing.Size(120, 29);
            this.m_lblTotalOnLine.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblTotalOnLine.TabIndex = 32;
            this.m_lblTotalOnLine.Text = "0";
            this.m_lblTotalOnLine.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblTotalOnLine.UseMnemonic = false;
            // 
            // m_lblTotalUsed
            // 
            this.m_lblTotalUsed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTotalUsed.LocalizationKey = null;
            this.m_lblTotalUsed.Location = new System.Drawing.Point(600, 415);
            this.m_lblTotalUsed.Name = "m_lblTotalUsed";
            this.m_lblTotalUsed.Size = new System.Drawing.Size(120, 29);
            this.m_lblTotalUsed.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblTotalUsed.TabIndex = 32;
            this.m_lblTotalUsed.Text = "0";
            this.m_lblTotalUsed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblTotalUsed.UseMnemonic = false;
            // 
            // m_lblTotalRest
            // 
            this.m_lblTotalRest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTotalRest.LocalizationKey = null;
            this.m_lblTotalRest.Location = new System.Drawing.Point(720, 415);
            this.m_lblTotalRest.Name = "m_lblTotalRest";
            this.m_lblTotalRest.Size = new System.Drawing.Size(120, 29);
            this.m_lblTotalRest.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblTotalRest.TabIndex = 32;
            this.m_lblTotalRest.Text = "0";
            this.m_lblTotalRest.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblTotalRest.UseMnemonic = false;
            // 
            // m_lblTotalWaste
            // 
            this.m_lblTotalWaste.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTotalWaste.LocalizationKey = null;
            this.m_lblTotalWaste.Location = new System.Drawing.Point(840, 415);
            this.m_lblTotalWaste.Name = "m_lblTotalWaste";
            this.m_lblTotalWaste.Size = new System.Drawing.Size(120, 29);
            this.m_lblTotalWaste.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblTotalWaste.TabIndex = 32;
            this.m_lblTotalWaste.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblTotalWaste.UseMnemonic = false;
            // 
            // m_lblQuantityToConsumeLabel
            // 
            this.m_lblQuantityToConsumeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityToConsumeLabel.LocalizationKey = null;
            this.m_lblQuantityToConsumeLabel.Location = new System.Drawing.Point(500, 84);
            this.m_lblQuantityToConsumeLabel.Name = "m_lblQuantityToConsumeLabel";
            this.m_lblQuantityToConsumeLabel.Size = new System.Drawing.Size(314, 26);
            this.m_lblQuantityToConsumeLabel.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TextFromCode;
            this.m_lblQuantityToConsumeLabel.TabIndex = 33;
            this.m_lblQuantityToConsumeLabel.Text = "Quantity to consume:";
            this.m_lblQuantityToConsumeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQuantityToConsumeLabel.UseMnemonic = false;
            // 
            // m_lblQuantityToConsume
            // 
            this.m_lblQuantityToConsume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityToConsume.LocalizationKey = null;
            this.m_lblQuantityToConsume.Location = new System.Drawing.Point(810, 84);
            this.m_lblQuantityToConsume.Name = "m_lblQuantityToConsume";
            this.m_lblQuantityToConsume.Size = new System.Drawing.Size(210, 26);
            this.m_lblQuantityToConsume.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.ErrorText;
            this.m_lblQuantityToConsume.TabIndex = 33;
            this.m_lblQuantityToConsume.Text = "12345";
            this.m_lblQuantityToConsume.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQuantityToConsume.UseMnemonic = false;
            // 
            // m_lblDifferenceLabel
            // 
            this.m_lblDifferenceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDifferenceLabel.LocalizationKey = null;
            this.m_lblDifferenceLabel.Location = new System.Drawing.Point(500, 134);
            this.m_lblDifferenceLabel.Name = "m_lblDifferenceLabel";
            this.m_lblDifferenceLabel.Size = new System.Drawing.Size(314, 26);
            this.m_lblDifferenceLabel.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TextFromCode;
            this.m_lblDifferenceLabel.TabIndex = 33;
            this.m_lblDifferenceLabel.Text = "Difference:";
            this.m_lblDifferenceLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblDifferenceLabel.UseMnemonic = false;
            // 
            // m_lblDifference
            // 
            this.m_lblDifference.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblDifference.LocalizationKey = null;
            this.m_lblDifference.Location = new System.Drawing.Point(810, 134);
            this.m_lblDifference.Name = "m_lblDifference";
            this.m_lblDifference.Size = new System.Drawing.Size(210, 26);
            this.m_lblDifference.Style = Fensanix.Foundation.WinGui.LabelStyle.Red;
            this.m_lblDifference.TabIndex = 33;
            this.m_lblDifference.Text = "12345";
            this.m_lblDifference.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblDifference.UseMnemonic = false;
            this.m_lblDifference.TextChanged += new System.EventHandler(this.m_lblDifference_TextChanged);
            // 
            // m_btnUpdate
            // 
            this.m_btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnUpdate.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnUpdate.LocalizationKey = null;
            this.m_btnUpdate.Location = new System.Drawing.Point(41, 649);
            this.m_btnUpdate.Margin = new System.Windows.Forms.Padding(20);
            this.m_btnUpdate.Name = "m_btnUpdate";
            this.m_btnUpdate.Icon = Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btnUpdate.Size = new System.Drawing.Size(290, 57);
            this.m_btnUpdate.TabIndex = 3;
            this.m_btnUpdate.Text = "Update";
            this.m_btnUpdate.UseVisualStyleBackColor = false;
            this.m_btnUpdate.Click += new System.EventHandler(this.m_btnUpdate_Click);
            this.m_btnUpdate.SupportsIcon = false;
            // 
            // m_numericKeyboard
            // 
            this.m_numericKeyboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_numericKeyboard.Location = new System.Drawing.Point(702, 480);
            this.m_numericKeyboard.Name = "m_numericKeyboard";
            this.m_numericKeyboard.Size = new System.Drawing.Size(318, 225);
            this.m_numericKeyboard.TabIndex = 34;
            // 
            // m_lblProductData
            // 
            this.m_lblProductData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblProductData.LocalizationKey = null;
            this.m_lblProductData.Location = new System.Drawing.Point(0, 165);
            this.m_lblProductData.Name = "m_lblProductData";
            this.m_lblProductData.Size = new System.Drawing.Size(489, 26);
            this.m_lblProductData.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblProductData.TabIndex = 32;
            this.m_lblProductData.Text = "Product Data";
            this.m_lblProductData.UseMnemonic = false;
            // 
            // m_txtQuantityUom2Rest
            // 
            this.m_txtQuantityUom2Rest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_txtQuantityUom2Rest.BackColor = System.Drawing.Color.White;
            this.m_txtQuantityUom2Rest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtQuantityUom2Rest.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtQuantityUom2Rest.ForeColor = System.Drawing.Color.Black;
            this.m_txtQuantityUom2Rest.LocalizationKey = null;
            this.m_txtQuantityUom2Rest.Location = new System.Drawing.Point(458, 560);
            this.m_txtQuantityUom2Rest.Name = "m_txtQuantityUom2Rest";
            this.m_txtQuantityUom2Rest.Size = new System.Drawing.Size(204, 40);
            this.m_txtQuantityUom2Rest.TabIndex = 36;
            this.m_txtQuantityUom2Rest.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_txtQuantityUom2Rest.Visible = false;
            this.m_txtQuantityUom2Rest.TextChanged += new System.EventHandler(this.m_txtQuantityUom2Rest_TextChanged);
            this.m_txtQuantityUom2Rest.Click += new System.EventHandler(this.m_txtQuantity_Click);
            this.m_txtQuantityUom2Rest.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtWeight_KeyPress);
            this.m_txtQuantityUom2Rest.Enter += new System.EventHandler(this.m_txtQuantity_Enter);
            // 
            // m_txtQuantityUom2Used
            // 
            this.m_txtQuantityUom2Used.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_txtQuantityUom2Used.BackColor = System.Drawing.Color.White;
            this.m_txtQuantityUom2Used.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtQuantityUom2Used.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtQuantityUom2Used.ForeColor = System.Drawing.Color.Black;
            this.m_txtQuantityUom2Used.LocalizationKey = null;
            this.m_txtQuantityUom2Used.Location = new System.Drawing.Point(458, 515);
            this.m_txtQuantityUom2Used.Name = "m_txtQuantityUom2Used";
            this.m_txtQuantityUom2Used.Size = new System.Drawing.Size(204, 40);
            this.m_txtQuantityUom2Used.TabIndex = 35;
            this.m_txtQuantityUom2Used.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_txtQuantityUom2Used.Visible = false;
            this.m_txtQuantityUom2Used.TextChanged += new System.EventHandler(this.m_txtQuantityUom2Used_TextChanged);
            this.m_txtQuantityUom2Used.Click += new System.EventHandler(this.m_txtQuantity_Click);
            this.m_txtQuantityUom2Used.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtWeight_KeyPress);
            this.m_txtQuantityUom2Used.Enter += new System.EventHandler(this.m_txtQuantity_Enter);
            // 
            // m_txtQuantityUom2Waste
            // 
            this.m_txtQuantityUom2Waste.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_txtQuantityUom2Waste.BackColor = System.Drawing.Color.White;
            this.m_txtQuantityUom2Waste.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtQuantityUom2Waste.Enabled = false;
            this.m_txtQuantityUom2Waste.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtQuantityUom2Waste.ForeColor = System.Drawing.Color.Black;
            this.m_txtQuantityUom2Waste.LocalizationKey = null;
            this.m_txtQuantityUom2Waste.Location = new System.Drawing.Point(458, 605);
            this.m_txtQuantityUom2Waste.Name = "m_txtQuantityUom2Waste";
            this.m_txtQuantityUom2Waste.Size = new System.Drawing.Size(204, 40);
            this.m_txtQuantityUom2Waste.TabIndex = 37;
            this.m_txtQuantityUom2Waste.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_txtQuantityUom2Waste.Visible = false;
            this.m_txtQuantityUom2Waste.Click += new System.EventHandler(this.m_txtQuantity_Click);
            this.m_txtQuantityUom2Waste.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtWeight_KeyPress);
            this.m_txtQuantityUom2Waste.Enter += new System.EventHandler(this.m_txtQuantity_Enter);
            // 
            // m_lblWeight
            // 
            this.m_lblWeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblWeight.LocalizationKey = null;
            this.m_lblWeight.Location = new System.Drawing.Point(451, 474);
            this.m_lblWeight.Name = "m_lblWeight";
            this.m_lblWeight.Size = new System.Drawing.Size(229, 44);
            this.m_lblWeight.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.TextContent;
            this.m_lblWeight.TabIndex = 38;
            this.m_lblWeight.Text = "Weight";
            this.m_lblWeight.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblWeight.UseMnemonic = false;
            this.m_lblWeight.Visible = false;
            // 
            // m_lblQuantityUom2ToConsume
            // 
            this.m_lblQuantityUom2ToConsume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuantityUom2ToConsume.LocalizationKey = null;
            this.m_lblQuantityUom2ToConsume.Location = new System.Drawing.Point(811, 108);
            this.m_lblQuantityUom2ToConsume.Name = "m_lblQuantityUom2ToConsume";
            this.m_lblQuantityUom2ToConsume.Size = new System.Drawing.Size(210, 26);
            this.m_lblQuantityUom2ToConsume.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.ErrorText;
            this.m_lblQuantityUom2ToConsume.TabIndex = 33;
            this.m_lblQuantityUom2ToConsume.Text = "12345";
            this.m_lblQuantityUom2ToConsume.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lblQuantityUom2ToConsume.UseMnemonic = false;
            this.m_lblQuantityUom2ToConsume.Visible = false;
            // 
            // m_lblTotalUom2
            // 
            this.m_lblTotalUom2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTotalUom2.LocalizationKey = null;
            this.m_lblTotalUom2.Location = new System.Drawing.Point(310, 442);
            this.m_lblTotalUom2.Name = "m_lblTotalUom2";
            this.m_lblTotalUom2.Size = new System.Drawing.Size(170, 35);
            this.m_lblTotalUom2.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblTotalUom2.TabIndex = 42;
            this.m_lblTotalUom2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblTotalUom2.UseMnemonic = false;
            // 
            // m_lblTotalOnLineUom2
            // 
            this.m_lblTotalOnLineUom2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTotalOnLineUom2.LocalizationKey = null;
            this.m_lblTotalOnLineUom2.Location = new System.Drawing.Point(480, 442);
            this.m_lblTotalOnLineUom2.Name = "m_lblTotalOnLineUom2";
            this.m_lblTotalOnLineUom2.Size = new System.Drawing.Size(120, 35);
            this.m_lblTotalOnLineUom2.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblTotalOnLineUom2.TabIndex = 43;
            this.m_lblTotalOnLineUom2.Text = "0";
            this.m_lblTotalOnLineUom2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblTotalOnLineUom2.UseMnemonic = false;
            // 
            // m_lblTotalUsedUom2
            // 
            this.m_lblTotalUsedUom2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTotalUsedUom2.LocalizationKey = null;
            this.m_lblTotalUsedUom2.Location = new System.Drawing.Point(600, 442);
            this.m_lblTotalUsedUom2.Name = "m_lblTotalUsedUom2";
            this.m_lblTotalUsedUom2.Size = new System.Drawing.Size(120, 35);
            this.m_lblTotalUsedUom2.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblTotalUsedUom2.TabIndex = 41;
            this.m_lblTotalUsedUom2.Text = "0";
            this.m_lblTotalUsedUom2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblTotalUsedUom2.UseMnemonic = false;
            // 
            // m_lblTotalRestUom2
            // 
            this.m_lblTotalRestUom2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTotalRestUom2.LocalizationKey = null;
            this.m_lblTotalRestUom2.Location = new System.Drawing.Point(720, 442);
            this.m_lblTotalRestUom2.Name = "m_lblTotalRestUom2";
            this.m_lblTotalRestUom2.Size = new System.Drawing.Size(120, 35);
            this.m_lblTotalRestUom2.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblTotalRestUom2.TabIndex = 39;
            this.m_lblTotalRestUom2.Text = "0";
            this.m_lblTotalRestUom2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblTotalRestUom2.UseMnemonic = false;
            // 
            // m_lblTotalWasteUom2
            // 
            this.m_lblTotalWasteUom2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblTotalWasteUom2.LocalizationKey = null;
            this.m_lblTotalWasteUom2.Location = new System.Drawing.Point(840, 442);
            this.m_lblTotalWasteUom2.Name = "m_lblTotalWasteUom2";
            this.m_lblTotalWasteUom2.Size = new System.Drawing.Size(120, 35);
            this.m_lblTotalWasteUom2.Style = Fensanix.Foundation.WinGui.LabelStyle.TableHeadLine;
            this.m_lblTotalWasteUom2.TabIndex = 40;
            this.m_lblTotalWasteUom2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblTotalWasteUom2.UseMnemonic = false;
            // 
            // EnterConsumeItemsScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_lblTotalUom2);
            this.Controls.Add(this.m_lblTotalOnLineUom2);
            this.Controls.Add(this.m_lblTotalUsedUom2);
            this.Controls.Add(this.m_lblTotalRestUom2);
            this.Controls.Add(this.m_lblTotalWasteUom2);
            this.Controls.Add(this.m_lblWeight);
            this.Controls.Add(this.m_txtQuantityUom2Rest);
            this.Controls.Add(this.m_txtQuantityUom2Used);
            this.Controls.Add(this.m_txtQuantityUom2Waste);
            this.Controls.Add(this.m_lblProductData);
            this.Controls.Add(this.m_numericKeyboard);
            this.Controls.Add(this.m_btnUpdate);
            this.Controls.Add(this.m_lblQuantityWaste);
            this.Controls.Add(this.m_txtQuantityRest);
            this.Controls.Add(this.m_txtQuantityUsed);
            this.Controls.Add(this.m_txtQuantityWaste);
            this.Controls.Add(this.m_lblDifference);
            this.Controls.Add(this.m_lblDifferenceLabel);
            this.Controls.Add(this.m_lblQuantityUom2ToConsume);
            this.Controls.Add(this.m_lblQuantityToConsume);
            this.Controls.Add(this.m_lblQuantityToConsumeLabel);
            this.Controls.Add(this.m_lblMessage);
            this.Controls.Add(this.m_lblQuantityRest);
            this.Controls.Add(this.m_lblQuantityUsed);
            this.Controls.Add(this.m_lblQuantityOnLine);
            this.Controls.Add(this.m_lblBestBeforeDate);
            this.Controls.Add(this.m_lblChangeQuantityRest);
            this.Controls.Add(this.m_lblChangeQuantityUsed);
            this.Controls.Add(this.m_lblBatchNumber);
            this.Controls.Add(this.m_lblTotal);
            this.Controls.Add(this.m_lblChangeQuantityWaste);
            this.Controls.Add(this.m_lblProductDescription);
            this.Controls.Add(this.m_dgItemsToConsume);
            this.Controls.Add(this.m_lblTotalOnLine);
            this.Controls.Add(this.m_lblTotalUsed);
            this.Controls.Add(this.m_lblTotalRest);
            this.Controls.Add(this.m_lblTotalWaste);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "EnterConsumeItemsScreen";
            this.Load += new System.EventHandler(this.EnterConsumeItemsScreen_Load);
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_lblTotalWaste, 0);
            this.Controls.SetChildIndex(this.m_lblTotalRest, 0);
            this.Controls.SetChildIndex(this.m_lblTotalUsed, 0);
            this.Controls.SetChildIndex(this.m_lblTotalOnLine, 0);
            this.Controls.SetChildIndex(this.m_dgItemsToConsume, 0);
            this.Controls.SetChildIndex(this.m_lblProductDescription, 0);
            this.Controls.SetChildIndex(this.m_lblChangeQuantityWaste, 0);
            this.Controls.SetChildIndex(this.m_lblTotal, 0);
            this.Controls.SetChildIndex(this.m_lblBatchNumber, 0);
            this.Controls.SetChildIndex(this.m_lblChangeQuantityUsed, 0);
            this.Controls.SetChildIndex(this.m_lblChangeQuantityRest, 0);
            this.Controls.SetChildIndex(this.m_lblBestBeforeDate, 0);
            this.Controls.SetChildIndex(this.m_lblQuantityOnLine, 0);
            this.Controls.SetChildIndex(this.m_lblQuantityUsed, 0);
            this.Controls.SetChildIndex(this.m_lblQuantityRest, 0);
            this.Controls.SetChildIndex(this.m_lblMessage, 0);
            this.Controls.SetChildIndex(this.m_lblQuantityToConsumeLabel, 0);
            this.Controls.SetChildIndex(this.m_lblQuantityToConsume, 0);
            this.Controls.SetChildIndex(this.m_lblQuantityUom2ToConsume, 0);
            this.Controls.SetChildIndex(this.m_lblDifferenceLabel, 0);
            this.Controls.SetChildIndex(this.m_lblDifference, 0);
            this.Controls.SetChildIndex(this.m_txtQuantityWaste, 0);
            this.Controls.SetChildIndex(this.m_txtQuantityUsed, 0);
            this.Controls.SetChildIndex(this.m_txtQuantityRest, 0);
            this.Controls.SetChildIndex(this.m_lblQuantityWaste, 0);
            this.Controls.SetChildIndex(this.m_btnUpdate, 0);
            this.Controls.SetChildIndex(this.m_numericKeyboard, 0);
            this.Controls.SetChildIndex(this.m_lblProductData, 0);
            this.Controls.SetChildIndex(this.m_txtQuantityUom2Waste, 0);
            this.Controls.SetChildIndex(this.m_txtQuantityUom2Used, 0);
            this.Controls.SetChildIndex(this.m_txtQuantityUom2Rest, 0);
            this.Controls.SetChildIndex(this.m_lblWeight, 0);
            this.Controls.SetChildIndex(this.m_lblTotalWasteUom2, 0);
            this.Controls.SetChildIndex(this.m_lblTotalRestUom2, 0);
            this.Controls.SetChildIndex(this.m_lblTotalUsedUom2, 0);
            this.Controls.SetChildIndex(this.m_lblTotalOnLineUom2, 0);
            this.Controls.SetChildIndex(this.m_lblTotalUom2, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Foundation.WinGui.TouchScreen.DataGrid m_dgItemsToConsume;
        [ControlCustomization("lblProductDescription")]
        private Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblProductDescription;
        [ControlCustomization("lblMessage")]
        private Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblMessage;
        [ControlCustomization("lblBatchNumber")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblBatchNumber;
        [ControlCustomization("lblBestBeforeDate")]
        private Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblBestBeforeDate;
        [ControlCustomization("lblQuantityOnLine")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblQuantityOnLine;
        [ControlCustomization("lblQuantityUsed")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblQuantityUsed;
        [ControlCustomization("lblQuantityWaste")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblQuantityWaste;
        [ControlCustomization("lblQuantityRest")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblQuantityRest;
        [ControlCustomization("lblChangeQuantityWaste")]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblChangeQuantityWaste;
        [ControlCustomization("txtQuantityWaste")]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBox m_txtQuantityWaste;
        [ControlCustomization("lblChangeQuantityRest")]
        private Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblChangeQuantityRest;
        [ControlCustomization("txtQuantityRest")]
        private Fensanix.Foundation.WinGui.TouchScreen.TextBox m_txtQuantityRest;
        [ControlCustomization("lblChangeQuantityUsed")]
        private Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblChangeQuantityUsed;
        [ControlCustomization("txtQuantityUsed")]
        private Foundation.WinGui.TouchScreen.TextBox m_txtQuantityUsed;
        [ControlCustomization("lblTotal")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblTotal;
        [ControlCustomization("lblTotalOnLine")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblTotalOnLine;
        [ControlCustomization("lblTotalUsed")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblTotalUsed;
        [ControlCustomization("lblTotalRest")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblTotalRest;
        [ControlCustomization("lblTotalWaste")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblTotalWaste;
        [ControlCustomization("lblQuantityToConsumeLabel")]
        private Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblQuantityToConsumeLabel;
        [ControlCustomization("lblQuantityToConsume")]
        private Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblQuantityToConsume;
        [ControlCustomization("lblDifferenceLabel")]
        private Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblDifferenceLabel;
        [ControlCustomization("lblDifference")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblDifference;
        [ControlCustomization("btnUpdate")]
        private Foundation.WinGui.TouchScreen.Button m_btnUpdate;
        private Foundation.WinGui.TouchScreen.NumericKeyboard m_numericKeyboard;
        [ControlCustomization("lblProductData")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblProductData;
        [ControlCustomization("txtQuantityUom2Rest")]
        private Foundation.WinGui.TouchScreen.TextBox m_txtQuantityUom2Rest;
        [ControlCustomization("txtQuantityUom2Used")]
        private Foundation.WinGui.TouchScreen.TextBox m_txtQuantityUom2Used;
        [ControlCustomization("txtQuantityUom2Waste")]
        private Foundation.WinGui.TouchScreen.TextBox m_txtQuantityUom2Waste;
        [ControlCustomization("lblWeight")]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblWeight;
        [ControlCustomization("lblQuantityUom2ToConsume")]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblQuantityUom2ToConsume;
        [ControlCustomization("lblTotalUom2")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblTotalUom2;
        [ControlCustomization("lblTotalOnLineUom2")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblTotalOnLineUom2;
        [ControlCustomization("lblTotalUsedUom2")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblTotalUsedUom2;
        [ControlCustomization("lblTotalRestUom2")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblTotalRestUom2;
        [ControlCustomization("lblTotalWasteUom2")]
        private Foundation.WinGui.TouchScreen.StyledLabel m_lblTotalWasteUom2;
    }
}
