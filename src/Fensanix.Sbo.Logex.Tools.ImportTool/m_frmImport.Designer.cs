namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
    partial class m_frmImport
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBrowse = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_txtPath = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblFileLocation = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.m_statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.label4 = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.label5 = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_btnCopyCompanyStructure = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_lblDatabaseNameDestination = new System.Windows.Forms.Label();
            this.m_lblDatabaseNameSource = new System.Windows.Forms.Label();
            this.m_cmbConnectionDestinationDb = new System.Windows.Forms.ComboBox();
            this.m_cmbConnectionSourceDb = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_cmbPriceList = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_btnCopyStock = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.label7 = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_btnGetQualityStatus = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_cmbQualityStatus = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.label6 = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_btnCopySettings = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnXML = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_txtXML = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.label8 = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_btnCSV = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_txtCSV = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.label9 = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label13 = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtLanguageCode = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_btnConvert = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_ComboBoxConvert = new System.Windows.Forms.ComboBox();
            this.m_btnBrowseImportRouteHeader = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_txtFileLocationImportRouteHeader = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblFileLocationImportRouteTemplateHeader = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_btnImportRoute = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnBrowseImportRouteLine = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_txtFileLocationImportRouteLine = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblFileLocationImportRouteemplateLine = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.label14 = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtFileImportPutAwayZones = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_btnBrowseImportPutAwayZones = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnImportPutAwayZones = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.label15 = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbSelectLocationType = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_cmbConnection = new System.Windows.Forms.ComboBox();
            this.m_lblConnection = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblDatabaseName = new System.Windows.Forms.Label();
            this.m_btnImportOseFromCsv = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.label3 = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbSelectOseType = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_btnBrowseCSVFileOSE = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_txtCSVFileOSE = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.label2 = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbImportType = new System.Windows.Forms.ComboBox();
            this.m_lblGeneralImport = new Fensanix.Foundation.WinGui.Sbo.GroupBox();
            this.label1 = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_btnGeneralImport = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.statusStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.m_lblGeneralImport.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.GradientColorOne = System.Drawing.Color.LightGray;
            this.btnBrowse.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.btnBrowse.Image = null;
            this.btnBrowse.LocalizationKey = null;
            this.btnBrowse.Location = new System.Drawing.Point(622, 45);
            this.btnBrowse.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(61, 23);
            this.btnBrowse.TabIndex = 29;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // m_txtPath
            // 
            this.m_txtPath.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_txtPath.BackColor = System.Drawing.Color.White;
            this.m_txtPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtPath.Location = new System.Drawing.Point(86, 46);
            this.m_txtPath.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtPath.Multiline = true;
            this.m_txtPath.Name = "m_txtPath";
            this.m_txtPath.Size = new System.Drawing.Size(519, 20);
            this.m_txtPath.TabIndex = 28;
            // 
            // m_lblFileLocation
            // 
            this.m_lblFileLocation.LocalizationKey = null;
            this.m_lblFileLocation.Location = new System.Drawing.Point(3, 46);
            this.m_lblFileLocation.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.m_lblFileLocation.Name = "m_lblFileLocation";
            this.m_lblFileLocation.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFileLocation.Size = new System.Drawing.Size(83, 20);
            this.m_lblFileLocation.TabIndex = 27;
            this.m_lblFileLocation.Text = "File Location";
            this.m_lblFileLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Xml Files|*.xml";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_statusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(4, 579);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(882, 22);
            this.statusStrip1.TabIndex = 33;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // m_statusLabel
            // 
            this.m_statusLabel.AutoSize = false;
            this.m_statusLabel.Name = "m_statusLabel";
            this.m_statusLabel.Size = new System.Drawing.Size(867, 17);
            this.m_statusLabel.Spring = true;
            this.m_statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.LocalizationKey = null;
            this.label4.Location = new System.Drawing.Point(3, 16);
            this.label4.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.label4.Name = "label4";
            this.label4.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.label4.Size = new System.Drawing.Size(132, 20);
            this.label4.TabIndex = 41;
            this.label4.Text = "Source database";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.LocalizationKey = null;
            this.label5.Location = new System.Drawing.Point(3, 40);
            this.label5.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.label5.Name = "label5";
            this.label5.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.label5.Size = new System.Drawing.Size(132, 20);
            this.label5.TabIndex = 43;
            this.label5.Text = "Destination database";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_btnCopyCompanyStructure
            // 
            this.m_btnCopyCompanyStructure.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnCopyCompanyStructure.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnCopyCompanyStructure.Image = null;
            this.m_btnCopyCompanyStructure.LocalizationKey = null;
            this.m_btnCopyCompanyStructure.Location = new System.Drawing.Point(362, 80);
            this.m_btnCopyCompanyStructure.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnCopyCompanyStructure.Name = "m_btnCopyCompanyStructure";
            this.m_btnCopyCompanyStructure.Size = new System.Drawing.Size(64, 45);
            this.m_btnCopyCompanyStructure.TabIndex = 45;
            this.m_btnCopyCompanyStructure.Text = "Copy OSE";
            this.m_btnCopyCompanyStructure.UseVisualStyleBackColor = true;
            this.m_btnCopyCompanyStructure.Click += new System.EventHandler(this.m_btnCopyCompanyStructure_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox1.Controls.Add(this.m_lblDatabaseNameDestination);
            this.groupBox1.Controls.Add(this.m_lblDatabaseNameSource);
            this.groupBox1.Controls.Add(this.m_cmbConnectionDestinationDb);
            this.groupBox1.Controls.Add(this.m_cmbConnectionSourceDb);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.m_btnCopySettings);
            this.groupBox1.Controls.Add(this.m_btnCopyCompanyStructure);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(9, 247);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(877, 164);
            this.groupBox1.TabIndex = 46;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Copy data from source to destination DB";
            // 
            // m_lblDatabaseNameDestination
            // 
            this.m_lblDatabaseNameDestination.AutoSize = true;
            this.m_lblDatabaseNameDestination.Location = new System.Drawing.Point(359, 43);
            this.m_lblDatabaseNameDestination.Name = "m_lblDatabaseNameDestination";
            this.m_lblDatabaseNameDestination.Size = new System.Drawing.Size(19, 13);
            this.m_lblDatabaseNameDestination.TabIndex = 88;
            this.m_lblDatabaseNameDestination.Text = "    ";
            // 
            // m_lblDatabaseNameSource
            // 
            this.m_lblDatabaseNameSource.AutoSize = true;
            this.m_lblDatabaseNameSource.Location = new System.Drawing.Point(359, 19);
            this.m_lblDatabaseNameSource.Name = "m_lblDatabaseNameSource";
            this.m_lblDatabaseNameSource.Size = new System.Drawing.Size(19, 13);
            this.m_lblDatabaseNameSource.TabIndex = 87;
            this.m_lblDatabaseNameSource.Text = "    ";
            // 
            // m_cmbConnectionDestinationDb
            // 
            this.m_cmbConnectionDestinationDb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbConnectionDestinationDb.FormattingEnabled = true;
            this.m_cmbConnectionDestinationDb.Location = new System.Drawing.Point(125, 39);
            this.m_cmbConnectionDestinationDb.Name = "m_cmbConnectionDestinationDb";
            this.m_cmbConnectionDestinationDb.Size = new System.Drawing.Size(215, 21);
            this.m_cmbConnectionDestinationDb.TabIndex = 85;
            this.m_cmbConnectionDestinationDb.SelectedValueChanged += new System.EventHandler(this.m_cmbConnectionDestinationDb_SelectedValueChanged);
            // 
            // m_cmbConnectionSourceDb
            // 
            this.m_cmbConnectionSourceDb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbConnectionSourceDb.FormattingEnabled = true;
            this.m_cmbConnectionSourceDb.Location = new System.Drawing.Point(125, 15);
            this.m_cmbConnectionSourceDb.Name = "m_cmbConnectionSourceDb";
            this.m_cmbConnectionSourceDb.Size = new System.Drawing.Size(215, 21);
            this.m_cmbConnectionSourceDb.TabIndex = 84;
            this.m_cmbConnectionSourceDb.SelectedValueChanged += new System.EventHandler(this.m_cmbConnectionSourceDb_SelectedValueChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_cmbPriceList);
            this.groupBox2.Controls.Add(this.m_btnCopyStock);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.m_btnGetQualityStatus);
            this.groupBox2.Controls.Add(this.m_cmbQualityStatus);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Location = new System.Drawing.Point(6, 70);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(336, 88);
            this.groupBox2.TabIndex = 46;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Copy Stock";
            // 
            // m_cmbPriceList
            // 
            this.m_cmbPriceList.BackColor = System.Drawing.Color.White;
            this.m_cmbPriceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbPriceList.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbPriceList.FormattingEnabled = true;
            this.m_cmbPriceList.LinkedLabelID = null;
            this.m_cmbPriceList.Location = new System.Drawing.Point(86, 62);
            this.m_cmbPriceList.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbPriceList.Name = "m_cmbPriceList";
            this.m_cmbPriceList.Size = new System.Drawing.Size(153, 21);
            this.m_cmbPriceList.TabIndex = 47;
            // 
            // m_btnCopyStock
            // 
            this.m_btnCopyStock.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnCopyStock.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnCopyStock.Image = null;
            this.m_btnCopyStock.LocalizationKey = null;
            this.m_btnCopyStock.Location = new System.Drawing.Point(250, 16);
            this.m_btnCopyStock.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnCopyStock.Name = "m_btnCopyStock";
            this.m_btnCopyStock.Size = new System.Drawing.Size(64, 45);
            this.m_btnCopyStock.TabIndex = 45;
            this.m_btnCopyStock.Text = "Copy Stock";
            this.m_btnCopyStock.UseVisualStyleBackColor = true;
            this.m_btnCopyStock.Click += new System.EventHandler(this.m_btnCopyStock_Click);
            // 
            // label7
            // 
            this.label7.LocalizationKey = null;
            this.label7.Location = new System.Drawing.Point(3, 63);
            this.label7.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.label7.Name = "label7";
            this.label7.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.label7.Size = new System.Drawing.Size(83, 20);
            this.label7.TabIndex = 48;
            this.label7.Text = "Pricelist";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_btnGetQualityStatus
            // 
            this.m_btnGetQualityStatus.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnGetQualityStatus.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnGetQualityStatus.Image = null;
            this.m_btnGetQualityStatus.LocalizationKey = null;
            this.m_btnGetQualityStatus.Location = new System.Drawing.Point(6, 13);
            this.m_btnGetQualityStatus.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnGetQualityStatus.Name = "m_btnGetQualityStatus";
            this.m_btnGetQualityStatus.Size = new System.Drawing.Size(233, 21);
            this.m_btnGetQualityStatus.TabIndex = 46;
            this.m_btnGetQualityStatus.Text = "Get data";
            this.m_btnGetQualityStatus.UseVisualStyleBackColor = true;
            this.m_btnGetQualityStatus.Click += new System.EventHandler(this.m_btnGetQualityStatus_Click);
            // 
            // m_cmbQualityStatus
            // 
            this.m_cmbQualityStatus.BackColor = System.Drawing.Color.White;
            this.m_cmbQualityStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbQualityStatus.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbQualityStatus.FormattingEnabled = true;
            this.m_cmbQualityStatus.LinkedLabelID = null;
            this.m_cmbQualityStatus.Location = new System.Drawing.Point(86, 38);
            this.m_cmbQualityStatus.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbQualityStatus.Name = "m_cmbQualityStatus";
            this.m_cmbQualityStatus.Size = new System.Drawing.Size(153, 21);
            this.m_cmbQualityStatus.TabIndex = 37;
            // 
            // label6
            // 
            this.label6.LocalizationKey = null;
            this.label6.Location = new System.Drawing.Point(3, 39);
            this.label6.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.label6.Name = "label6";
            this.label6.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.label6.Size = new System.Drawing.Size(83, 20);
            this.label6.TabIndex = 38;
            this.label6.Text = "Quality status";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_btnCopySettings
            // 
            this.m_btnCopySettings.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnCopySettings.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnCopySettings.Image = null;
            this.m_btnCopySettings.LocalizationKey = null;
            this.m_btnCopySettings.Location = new System.Drawing.Point(439, 80);
            this.m_btnCopySettings.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnCopySettings.Name = "m_btnCopySettings";
            this.m_btnCopySettings.Size = new System.Drawing.Size(78, 45);
            this.m_btnCopySettings.TabIndex = 45;
            this.m_btnCopySettings.Text = "Copy Settings";
            this.m_btnCopySettings.UseVisualStyleBackColor = true;
            this.m_btnCopySettings.Click += new System.EventHandler(this.m_btnCopySettings_Click);
            // 
            // m_btnXML
            // 
            this.m_btnXML.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnXML.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnXML.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnXML.Image = null;
            this.m_btnXML.LocalizationKey = null;
            this.m_btnXML.Location = new System.Drawing.Point(665, 15);
            this.m_btnXML.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnXML.Name = "m_btnXML";
            this.m_btnXML.Size = new System.Drawing.Size(61, 23);
            this.m_btnXML.TabIndex = 49;
            this.m_btnXML.Text = "Browse";
            this.m_btnXML.UseVisualStyleBackColor = true;
            this.m_btnXML.Click += new System.EventHandler(this.m_btnXML_Click);
            // 
            // m_txtXML
            // 
            this.m_txtXML.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_txtXML.BackColor = System.Drawing.Color.White;
            this.m_txtXML.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtXML.Location = new System.Drawing.Point(95, 17);
            this.m_txtXML.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtXML.Multiline = true;
            this.m_txtXML.Name = "m_txtXML";
            this.m_txtXML.Size = new System.Drawing.Size(570, 20);
            this.m_txtXML.TabIndex = 48;
            // 
            // label8
            // 
            this.label8.LocalizationKey = null;
            this.label8.Location = new System.Drawing.Point(12, 17);
            this.label8.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.label8.Name = "label8";
            this.label8.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.label8.Size = new System.Drawing.Size(83, 20);
            this.label8.TabIndex = 47;
            this.label8.Text = "XML File";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_btnCSV
            // 
            this.m_btnCSV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnCSV.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnCSV.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnCSV.Image = null;
            this.m_btnCSV.LocalizationKey = null;
            this.m_btnCSV.Location = new System.Drawing.Point(665, 47);
            this.m_btnCSV.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnCSV.Name = "m_btnCSV";
            this.m_btnCSV.Size = new System.Drawing.Size(61, 23);
            this.m_btnCSV.TabIndex = 52;
            this.m_btnCSV.Text = "Browse";
            this.m_btnCSV.UseVisualStyleBackColor = true;
            this.m_btnCSV.Click += new System.EventHandler(this.m_btnCSV_Click);
            // 
            // m_txtCSV
            // 
            this.m_txtCSV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_txtCSV.BackColor = System.Drawing.Color.White;
            this.m_txtCSV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtCSV.Location = new System.Drawing.Point(95, 49);
            this.m_txtCSV.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtCSV.Multiline = true;
            this.m_txtCSV.Name = "m_txtCSV";
            this.m_txtCSV.Size = new System.Drawing.Size(570, 20);
            this.m_txtCSV.TabIndex = 51;
            // 
            // label9
            // 
            this.label9.LocalizationKey = null;
            this.label9.Location = new System.Drawing.Point(12, 49);
            this.label9.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.label9.Name = "label9";
            this.label9.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.label9.Size = new System.Drawing.Size(83, 20);
            this.label9.TabIndex = 50;
            this.label9.Text = "CSV File";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.m_txtLanguageCode);
            this.groupBox3.Controls.Add(this.m_btnConvert);
            this.groupBox3.Controls.Add(this.m_ComboBoxConvert);
            this.groupBox3.Controls.Add(this.m_btnCSV);
            this.groupBox3.Controls.Add(this.m_txtCSV);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.m_btnXML);
            this.groupBox3.Controls.Add(this.m_txtXML);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Location = new System.Drawing.Point(9, 142);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(877, 99);
            this.groupBox3.TabIndex = 53;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Convert LanguageFile XML-CSV";
            // 
            // label13
            // 
            this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label13.AutoSize = true;
            this.label13.LocalizationKey = null;
            this.label13.Location = new System.Drawing.Point(747, 52);
            this.label13.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.label13.Name = "label13";
            this.label13.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.label13.Size = new System.Drawing.Size(83, 14);
            this.label13.TabIndex = 56;
            this.label13.Text = "LanguageCode:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtLanguageCode
            // 
            this.m_txtLanguageCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtLanguageCode.BackColor = System.Drawing.Color.White;
            this.m_txtLanguageCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtLanguageCode.Enabled = false;
            this.m_txtLanguageCode.Location = new System.Drawing.Point(832, 50);
            this.m_txtLanguageCode.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtLanguageCode.Multiline = true;
            this.m_txtLanguageCode.Name = "m_txtLanguageCode";
            this.m_txtLanguageCode.Size = new System.Drawing.Size(37, 20);
            this.m_txtLanguageCode.TabIndex = 55;
            // 
            // m_btnConvert
            // 
            this.m_btnConvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnConvert.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnConvert.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnConvert.Image = null;
            this.m_btnConvert.LocalizationKey = null;
            this.m_btnConvert.Location = new System.Drawing.Point(755, 72);
            this.m_btnConvert.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnConvert.Name = "m_btnConvert";
            this.m_btnConvert.Size = new System.Drawing.Size(114, 23);
            this.m_btnConvert.TabIndex = 54;
            this.m_btnConvert.Text = "Convert";
            this.m_btnConvert.UseVisualStyleBackColor = true;
            this.m_btnConvert.Click += new System.EventHandler(this.m_btnConvert_Click);
            // 
            // m_ComboBoxConvert
            // 
            this.m_ComboBoxConvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_ComboBoxConvert.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ComboBoxConvert.FormattingEnabled = true;
            this.m_ComboBoxConvert.Items.AddRange(new object[] {
            "",
            CONVERT_XML_TO_CSV_TEXT,
            CONVERT_CSV_TO_XML_TEXT,
            UPDATE_CSV_TO_XML_TEXT});
            this.m_ComboBoxConvert.Location = new System.Drawing.Point(750, 18);
            this.m_ComboBoxConvert.Name = "m_ComboBoxConvert";
            this.m_ComboBoxConvert.Size = new System.Drawing.Size(119, 21);
            this.m_ComboBoxConvert.TabIndex = 53;
            this.m_ComboBoxConvert.SelectedIndexChanged += new System.EventHandler(this.m_ComboBoxConvert_SelectedIndexChanged);
            // 
            // m_btnBrowseImportRouteHeader
            // 
            this.m_btnBrowseImportRouteHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnBrowseImportRouteHeader.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnBrowseImportRouteHeader.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnBrowseImportRouteHeader.Image = null;
            this.m_btnBrowseImportRouteHeader.LocalizationKey = null;
            this.m_btnBrowseImportRouteHeader.Location = new System.Drawing.Point(624, 458);
            this.m_btnBrowseImportRouteHeader.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnBrowseImportRouteHeader.Name = "m_btnBrowseImportRouteHeader";
            this.m_btnBrowseImportRouteHeader.Size = new System.Drawing.Size(61, 23);
            this.m_btnBrowseImportRouteHeader.TabIndex = 73;
            this.m_btnBrowseImportRouteHeader.Text = "Browse";
            this.m_btnBrowseImportRouteHeader.UseVisualStyleBackColor = true;
            this.m_btnBrowseImportRouteHeader.Click += new System.EventHandler(this.m_btnBrowseImportRouteHeader_Click);
            // 
            // m_txtFileLocationImportRouteHeader
            // 
            this.m_txtFileLocationImportRouteHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtFileLocationImportRouteHeader.BackColor = System.Drawing.Color.White;
            this.m_txtFileLocationImportRouteHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtFileLocationImportRouteHeader.Location = new System.Drawing.Point(192, 459);
            this.m_txtFileLocationImportRouteHeader.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtFileLocationImportRouteHeader.Multiline = true;
            this.m_txtFileLocationImportRouteHeader.Name = "m_txtFileLocationImportRouteHeader";
            this.m_txtFileLocationImportRouteHeader.Size = new System.Drawing.Size(432, 20);
            this.m_txtFileLocationImportRouteHeader.TabIndex = 72;
            // 
            // m_lblFileLocationImportRouteTemplateHeader
            // 
            this.m_lblFileLocationImportRouteTemplateHeader.LocalizationKey = null;
            this.m_lblFileLocationImportRouteTemplateHeader.Location = new System.Drawing.Point(7, 459);
            this.m_lblFileLocationImportRouteTemplateHeader.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.m_lblFileLocationImportRouteTemplateHeader.Name = "m_lblFileLocationImportRouteTemplateHeader";
            this.m_lblFileLocationImportRouteTemplateHeader.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFileLocationImportRouteTemplateHeader.Size = new System.Drawing.Size(185, 20);
            this.m_lblFileLocationImportRouteTemplateHeader.TabIndex = 71;
            this.m_lblFileLocationImportRouteTemplateHeader.Text = "File Location - route template header";
            this.m_lblFileLocationImportRouteTemplateHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_btnImportRoute
            // 
            this.m_btnImportRoute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnImportRoute.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnImportRoute.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnImportRoute.Image = null;
            this.m_btnImportRoute.LocalizationKey = null;
            this.m_btnImportRoute.Location = new System.Drawing.Point(696, 472);
            this.m_btnImportRoute.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnImportRoute.Name = "m_btnImportRoute";
            this.m_btnImportRoute.Size = new System.Drawing.Size(175, 23);
            this.m_btnImportRoute.TabIndex = 70;
            this.m_btnImportRoute.Text = "Import Route Templates (.csv)";
            this.m_btnImportRoute.UseVisualStyleBackColor = true;
            this.m_btnImportRoute.Click += new System.EventHandler(this.m_btnImportRoute_Click);
            // 
            // m_btnBrowseImportRouteLine
            // 
            this.m_btnBrowseImportRouteLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnBrowseImportRouteLine.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnBrowseImportRouteLine.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnBrowseImportRouteLine.Image = null;
            this.m_btnBrowseImportRouteLine.LocalizationKey = null;
            this.m_btnBrowseImportRouteLine.Location = new System.Drawing.Point(624, 489);
            this.m_btnBrowseImportRouteLine.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnBrowseImportRouteLine.Name = "m_btnBrowseImportRouteLine";
            this.m_btnBrowseImportRouteLine.Size = new System.Drawing.Size(61, 23);
            this.m_btnBrowseImportRouteLine.TabIndex = 76;
            this.m_btnBrowseImportRouteLine.Text = "Browse";
            this.m_btnBrowseImportRouteLine.UseVisualStyleBackColor = true;
            this.m_btnBrowseImportRouteLine.Click += new System.EventHandler(this.m_btnBrowseImportRouteLine_Click);
            // 
            // m_txtFileLocationImportRouteLine
            // 
            this.m_txtFileLocationImportRouteLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtFileLocationImportRouteLine.BackColor = System.Drawing.Color.White;
            this.m_txtFileLocationImportRouteLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtFileLocationImportRouteLine.Location = new System.Drawing.Point(192, 490);
            this.m_txtFileLocationImportRouteLine.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtFileLocationImportRouteLine.Multiline = true;
            this.m_txtFileLocationImportRouteLine.Name = "m_txtFileLocationImportRouteLine";
            this.m_txtFileLocationImportRouteLine.Size = new System.Drawing.Size(432, 20);
            this.m_txtFileLocationImportRouteLine.TabIndex = 75;
            // 
            // m_lblFileLocationImportRouteemplateLine
            // 
            this.m_lblFileLocationImportRouteemplateLine.LocalizationKey = null;
            this.m_lblFileLocationImportRouteemplateLine.Location = new System.Drawing.Point(7, 490);
            this.m_lblFileLocationImportRouteemplateLine.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.m_lblFileLocationImportRouteemplateLine.Name = "m_lblFileLocationImportRouteemplateLine";
            this.m_lblFileLocationImportRouteemplateLine.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblFileLocationImportRouteemplateLine.Size = new System.Drawing.Size(185, 20);
            this.m_lblFileLocationImportRouteemplateLine.TabIndex = 74;
            this.m_lblFileLocationImportRouteemplateLine.Text = "File Location - route template line";
            this.m_lblFileLocationImportRouteemplateLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.LocalizationKey = null;
            this.label14.Location = new System.Drawing.Point(8, 521);
            this.label14.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.label14.Name = "label14";
            this.label14.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.label14.Size = new System.Drawing.Size(83, 20);
            this.label14.TabIndex = 77;
            this.label14.Text = "File Location";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtFileImportPutAwayZones
            // 
            this.m_txtFileImportPutAwayZones.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtFileImportPutAwayZones.BackColor = System.Drawing.Color.White;
            this.m_txtFileImportPutAwayZones.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtFileImportPutAwayZones.Location = new System.Drawing.Point(94, 521);
            this.m_txtFileImportPutAwayZones.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtFileImportPutAwayZones.Multiline = true;
            this.m_txtFileImportPutAwayZones.Name = "m_txtFileImportPutAwayZones";
            this.m_txtFileImportPutAwayZones.Size = new System.Drawing.Size(530, 20);
            this.m_txtFileImportPutAwayZones.TabIndex = 78;
            // 
            // m_btnBrowseImportPutAwayZones
            // 
            this.m_btnBrowseImportPutAwayZones.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnBrowseImportPutAwayZones.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnBrowseImportPutAwayZones.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnBrowseImportPutAwayZones.Image = null;
            this.m_btnBrowseImportPutAwayZones.LocalizationKey = null;
            this.m_btnBrowseImportPutAwayZones.Location = new System.Drawing.Point(624, 519);
            this.m_btnBrowseImportPutAwayZones.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnBrowseImportPutAwayZones.Name = "m_btnBrowseImportPutAwayZones";
            this.m_btnBrowseImportPutAwayZones.Size = new System.Drawing.Size(61, 23);
            this.m_btnBrowseImportPutAwayZones.TabIndex = 79;
            this.m_btnBrowseImportPutAwayZones.Text = "Browse";
            this.m_btnBrowseImportPutAwayZones.UseVisualStyleBackColor = true;
            this.m_btnBrowseImportPutAwayZones.Click += new System.EventHandler(this.m_btnBrowseImportPutAwayZones_Click);
            // 
            // m_btnImportPutAwayZones
            // 
            this.m_btnImportPutAwayZones.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnImportPutAwayZones.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnImportPutAwayZones.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnImportPutAwayZones.Image = null;
            this.m_btnImportPutAwayZones.LocalizationKey = null;
            this.m_btnImportPutAwayZones.Location = new System.Drawing.Point(696, 519);
            this.m_btnImportPutAwayZones.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnImportPutAwayZones.Name = "m_btnImportPutAwayZones";
            this.m_btnImportPutAwayZones.Size = new System.Drawing.Size(175, 23);
            this.m_btnImportPutAwayZones.TabIndex = 80;
            this.m_btnImportPutAwayZones.Text = "Import Put away zones";
            this.m_btnImportPutAwayZones.UseVisualStyleBackColor = true;
            this.m_btnImportPutAwayZones.Click += new System.EventHandler(this.m_btnImportPutAwayZones_Click);
            // 
            // label15
            // 
            this.label15.LocalizationKey = null;
            this.label15.Location = new System.Drawing.Point(7, 543);
            this.label15.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.label15.Name = "label15";
            this.label15.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.label15.Size = new System.Drawing.Size(83, 20);
            this.label15.TabIndex = 82;
            this.label15.Text = "Type";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbSelectLocationType
            // 
            this.m_cmbSelectLocationType.BackColor = System.Drawing.Color.White;
            this.m_cmbSelectLocationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbSelectLocationType.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbSelectLocationType.FormattingEnabled = true;
            this.m_cmbSelectLocationType.Items.AddRange(new object[] {
            "Bin"});
            this.m_cmbSelectLocationType.LinkedLabelID = null;
            this.m_cmbSelectLocationType.Location = new System.Drawing.Point(94, 542);
            this.m_cmbSelectLocationType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbSelectLocationType.Name = "m_cmbSelectLocationType";
            this.m_cmbSelectLocationType.Size = new System.Drawing.Size(119, 21);
            this.m_cmbSelectLocationType.TabIndex = 81;
            // 
            // m_cmbConnection
            // 
            this.m_cmbConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbConnection.FormattingEnabled = true;
            this.m_cmbConnection.Location = new System.Drawing.Point(98, 29);
            this.m_cmbConnection.Name = "m_cmbConnection";
            this.m_cmbConnection.Size = new System.Drawing.Size(215, 21);
            this.m_cmbConnection.TabIndex = 83;
            this.m_cmbConnection.SelectedValueChanged += new System.EventHandler(this.m_cmbConnection_SelectedValueChanged);
            // 
            // m_lblConnection
            // 
            this.m_lblConnection.LocalizationKey = null;
            this.m_lblConnection.Location = new System.Drawing.Point(15, 30);
            this.m_lblConnection.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.m_lblConnection.Name = "m_lblConnection";
            this.m_lblConnection.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblConnection.Size = new System.Drawing.Size(85, 20);
            this.m_lblConnection.TabIndex = 85;
            this.m_lblConnection.Text = "Connection";
            this.m_lblConnection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblDatabaseName
            // 
            this.m_lblDatabaseName.AutoSize = true;
            this.m_lblDatabaseName.Location = new System.Drawing.Point(327, 33);
            this.m_lblDatabaseName.Name = "m_lblDatabaseName";
            this.m_lblDatabaseName.Size = new System.Drawing.Size(0, 13);
            this.m_lblDatabaseName.TabIndex = 86;
            // 
            // m_btnImportOseFromCsv
            // 
            this.m_btnImportOseFromCsv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnImportOseFromCsv.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnImportOseFromCsv.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnImportOseFromCsv.Image = null;
            this.m_btnImportOseFromCsv.LocalizationKey = null;
            this.m_btnImportOseFromCsv.Location = new System.Drawing.Point(696, 413);
            this.m_btnImportOseFromCsv.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnImportOseFromCsv.Name = "m_btnImportOseFromCsv";
            this.m_btnImportOseFromCsv.Size = new System.Drawing.Size(175, 23);
            this.m_btnImportOseFromCsv.TabIndex = 92;
            this.m_btnImportOseFromCsv.Text = "Import OSE objects (.csv)";
            this.m_btnImportOseFromCsv.UseVisualStyleBackColor = true;
            this.m_btnImportOseFromCsv.Click += new System.EventHandler(this.m_btnImportOseFromCsv_Click);
            // 
            // label3
            // 
            this.label3.LocalizationKey = null;
            this.label3.Location = new System.Drawing.Point(7, 437);
            this.label3.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.label3.Name = "label3";
            this.label3.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.label3.Size = new System.Drawing.Size(83, 20);
            this.label3.TabIndex = 91;
            this.label3.Text = "Type";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbSelectOseType
            // 
            this.m_cmbSelectOseType.BackColor = System.Drawing.Color.White;
            this.m_cmbSelectOseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbSelectOseType.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbSelectOseType.FormattingEnabled = true;
            this.m_cmbSelectOseType.Items.AddRange(new object[] {
            "Bin",
            "BinItem",
            "Zone",
            "BinItemWAS"});
            this.m_cmbSelectOseType.LinkedLabelID = null;
            this.m_cmbSelectOseType.Location = new System.Drawing.Point(95, 436);
            this.m_cmbSelectOseType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbSelectOseType.Name = "m_cmbSelectOseType";
            this.m_cmbSelectOseType.Size = new System.Drawing.Size(234, 21);
            this.m_cmbSelectOseType.TabIndex = 90;
            // 
            // m_btnBrowseCSVFileOSE
            // 
            this.m_btnBrowseCSVFileOSE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnBrowseCSVFileOSE.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnBrowseCSVFileOSE.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnBrowseCSVFileOSE.Image = null;
            this.m_btnBrowseCSVFileOSE.LocalizationKey = null;
            this.m_btnBrowseCSVFileOSE.Location = new System.Drawing.Point(625, 414);
            this.m_btnBrowseCSVFileOSE.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnBrowseCSVFileOSE.Name = "m_btnBrowseCSVFileOSE";
            this.m_btnBrowseCSVFileOSE.Size = new System.Drawing.Size(61, 23);
            this.m_btnBrowseCSVFileOSE.TabIndex = 89;
            this.m_btnBrowseCSVFileOSE.Text = "Browse";
            this.m_btnBrowseCSVFileOSE.UseVisualStyleBackColor = true;
            this.m_btnBrowseCSVFileOSE.Click += new System.EventHandler(this.m_btnBrowseCSVFileOSE_Click);
            // 
            // m_txtCSVFileOSE
            // 
            this.m_txtCSVFileOSE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtCSVFileOSE.BackColor = System.Drawing.Color.White;
            this.m_txtCSVFileOSE.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtCSVFileOSE.Location = new System.Drawing.Point(95, 415);
            this.m_txtCSVFileOSE.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtCSVFileOSE.Multiline = true;
            this.m_txtCSVFileOSE.Name = "m_txtCSVFileOSE";
            this.m_txtCSVFileOSE.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_txtCSVFileOSE.Size = new System.Drawing.Size(530, 20);
            this.m_txtCSVFileOSE.TabIndex = 88;
            // 
            // label2
            // 
            this.label2.LocalizationKey = null;
            this.label2.Location = new System.Drawing.Point(7, 415);
            this.label2.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.label2.Size = new System.Drawing.Size(83, 20);
            this.label2.TabIndex = 87;
            this.label2.Text = "File Location";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbImportType
            // 
            this.m_cmbImportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbImportType.FormattingEnabled = true;
            this.m_cmbImportType.Items.AddRange(new object[] {
            "BoxType by Item for WAS",
            "Box for WAS",
            "Item - Allergens",
            "Item - Batch Attributes",
            "Item - CardCode/Shelf Life",
            "Item - CardCode/Quality status",
            "Item - Packaging Types",
            "Item - Zone Types",
            "Item - Warehouse - Location or Zone",
            "Localization",
            "OSE objects (.xml)",
            "OSE settings",
            ""});
            this.m_cmbImportType.Location = new System.Drawing.Point(85, 21);
            this.m_cmbImportType.Name = "m_cmbImportType";
            this.m_cmbImportType.Size = new System.Drawing.Size(219, 21);
            this.m_cmbImportType.TabIndex = 93;
            this.m_cmbImportType.SelectedIndexChanged += new System.EventHandler(this.m_cmbImportType_SelectedIndexChanged);
            // 
            // m_lblGeneralImport
            // 
            this.m_lblGeneralImport.Controls.Add(this.label1);
            this.m_lblGeneralImport.Controls.Add(this.m_btnGeneralImport);
            this.m_lblGeneralImport.Controls.Add(this.m_cmbImportType);
            this.m_lblGeneralImport.Controls.Add(this.m_lblFileLocation);
            this.m_lblGeneralImport.Controls.Add(this.m_txtPath);
            this.m_lblGeneralImport.Controls.Add(this.btnBrowse);
            this.m_lblGeneralImport.LocalizationKey = null;
            this.m_lblGeneralImport.Location = new System.Drawing.Point(9, 60);
            this.m_lblGeneralImport.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblGeneralImport.Name = "m_lblGeneralImport";
            this.m_lblGeneralImport.Size = new System.Drawing.Size(869, 78);
            this.m_lblGeneralImport.TabIndex = 94;
            this.m_lblGeneralImport.TabStop = false;
            this.m_lblGeneralImport.Text = "General import";
            // 
            // label1
            // 
            this.label1.LocalizationKey = null;
            this.label1.Location = new System.Drawing.Point(3, 24);
            this.label1.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.TabIndex = 95;
            this.label1.Text = "Import type";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_btnGeneralImport
            // 
            this.m_btnGeneralImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnGeneralImport.GradientColorOne = System.Drawing.Color.LightGray;
            this.m_btnGeneralImport.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnGeneralImport.Image = null;
            this.m_btnGeneralImport.LocalizationKey = null;
            this.m_btnGeneralImport.Location = new System.Drawing.Point(690, 45);
            this.m_btnGeneralImport.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnGeneralImport.Name = "m_btnGeneralImport";
            this.m_btnGeneralImport.Size = new System.Drawing.Size(175, 23);
            this.m_btnGeneralImport.TabIndex = 94;
            this.m_btnGeneralImport.Text = "Import";
            this.m_btnGeneralImport.UseVisualStyleBackColor = true;
            this.m_btnGeneralImport.Click += new System.EventHandler(this.m_btnGeneralImport_Click);
            // 
            // m_frmImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(890, 605);
            this.Controls.Add(this.m_lblGeneralImport);
            this.Controls.Add(this.m_btnImportOseFromCsv);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_cmbSelectOseType);
            this.Controls.Add(this.m_btnBrowseCSVFileOSE);
            this.Controls.Add(this.m_txtCSVFileOSE);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_lblDatabaseName);
            this.Controls.Add(this.m_cmbConnection);
            this.Controls.Add(this.m_lblConnection);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.m_cmbSelectLocationType);
            this.Controls.Add(this.m_btnImportPutAwayZones);
            this.Controls.Add(this.m_btnBrowseImportPutAwayZones);
            this.Controls.Add(this.m_txtFileImportPutAwayZones);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.m_btnBrowseImportRouteLine);
            this.Controls.Add(this.m_txtFileLocationImportRouteLine);
            this.Controls.Add(this.m_lblFileLocationImportRouteemplateLine);
            this.Controls.Add(this.m_btnBrowseImportRouteHeader);
            this.Controls.Add(this.m_txtFileLocationImportRouteHeader);
            this.Controls.Add(this.m_lblFileLocationImportRouteTemplateHeader);
            this.Controls.Add(this.m_btnImportRoute);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.statusStrip1);
            this.MinimumSize = new System.Drawing.Size(860, 137);
            this.Name = "m_frmImport";
            this.Text = "Import Tool";
            this.Controls.SetChildIndex(this.statusStrip1, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.Controls.SetChildIndex(this.m_btnImportRoute, 0);
            this.Controls.SetChildIndex(this.m_lblFileLocationImportRouteTemplateHeader, 0);
            this.Controls.SetChildIndex(this.m_txtFileLocationImportRouteHeader, 0);
            this.Controls.SetChildIndex(this.m_btnBrowseImportRouteHeader, 0);
            this.Controls.SetChildIndex(this.m_lblFileLocationImportRouteemplateLine, 0);
            this.Controls.SetChildIndex(this.m_txtFileLocationImportRouteLine, 0);
            this.Controls.SetChildIndex(this.m_btnBrowseImportRouteLine, 0);
            this.Controls.SetChildIndex(this.label14, 0);
            this.Controls.SetChildIndex(this.m_txtFileImportPutAwayZones, 0);
            this.Controls.SetChildIndex(this.m_btnBrowseImportPutAwayZones, 0);
            this.Controls.SetChildIndex(this.m_btnImportPutAwayZones, 0);
            this.Controls.SetChildIndex(this.m_cmbSelectLocationType, 0);
            this.Controls.SetChildIndex(this.label15, 0);
            this.Controls.SetChildIndex(this.m_lblConnection, 0);
            this.Controls.SetChildIndex(this.m_cmbConnection, 0);
            this.Controls.SetChildIndex(this.m_lblDatabaseName, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.m_txtCSVFileOSE, 0);
            this.Controls.SetChildIndex(this.m_btnBrowseCSVFileOSE, 0);
            this.Controls.SetChildIndex(this.m_cmbSelectOseType, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.m_btnImportOseFromCsv, 0);
            this.Controls.SetChildIndex(this.m_lblGeneralImport, 0);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.m_lblGeneralImport.ResumeLayout(false);
            this.m_lblGeneralImport.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
