namespace Fensanix.Sbo.Logex.Gui.Designers
{
    partial class OseCompanyDesigner
    {
        #region Component Designer generated code

        /// <summary>
        /// Lays out the company settings: one tab page per group of settings, the sub-panels filling
        /// their pages. Written for the designer file that is missing; handlers are the ones of the
        /// code files, wired to the controls they read.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_lblGoodsReceiptsLabel = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbGoodsReceiptsLabel = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_neNumberOfCopiesGoodsReceiptLabel = new Fensanix.Foundation.WinGui.Sbo.NumericEdit();
            this.m_lblNumberOfCopiesGoodsReceiptLabel = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblNumberOfCopiesShippingLabel = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_neNumberOfCopiesShippingLabel = new Fensanix.Foundation.WinGui.Sbo.NumericEdit();
            this.m_lblShippingLabel = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbShippingLabel = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_cmbItemLabel = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblItemLabel = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_neNumberOfCopiesItemLabel = new Fensanix.Foundation.WinGui.Sbo.NumericEdit();
            this.m_lblNumberOfCopiesItemLabel = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_tabControl = new Fensanix.Foundation.WinGui.Sbo.TabControl();
            this.m_tabPageDefaults = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_tabPageGeneral = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_txtCompanyLogoLocation = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblCompanyLogoLocation = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblLanguage = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbLanguages = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_chbStoreLogisticCarriersOnOneLocation = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_tabPageSSCC = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_lblCurrentSSCC = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_neEndRangeSSCC = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblEndRangeSSCC = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_neCurrentSSCC = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblStartRangeSSCC = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_neStartRangeSSCC = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_tabPageReports = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_tabPagePrintEvents = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_printReportEventsControl = new Fensanix.Sbo.Logex.Gui.Controls.PrintReportEventsControl();
            this.m_tabPageZoneTypes = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_zoneTypesControl = new Fensanix.Sbo.Logex.Gui.Controls.ZoneTypesControl();
            this.m_tabPagePageSizes = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_pageSizesControl = new Fensanix.Sbo.Logex.Gui.Controls.PaperSizesControl();
            this.m_cmbDefaultQualityStatusSalesReturn = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblQualityStatusSalesReturn = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbDefaultQuarantinedQualityStatusReception = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblDefaultReceptionQuarantinedQualityStatus = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_pnlReportTop = new System.Windows.Forms.Panel();
            this.m_lblReportPath = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtReportPath = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_pnlReports = new System.Windows.Forms.Panel();
            this.m_reportsControl = new Fensanix.Sbo.Logex.Gui.Controls.ReportsControl();
            this.m_tabPageQualityStatus = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_qualityStatusControl = new Fensanix.Sbo.Logex.Gui.Controls.QualityStatusControl();
            this.m_lblQualityStatusLogisticCarriers = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbQualityStatusLogisticCarriers = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_txtDbPassword = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblDbPassword = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblDbUserName = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_tabPageReasons = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_reasonsControl = new Fensanix.Sbo.Logex.Gui.Controls.ReasonsControl();
            this.m_tabPageHistoryConfig = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_historyConfigControl = new Fensanix.Sbo.Logex.Gui.Controls.HistoryConfigControl();
            this.m_lblAdditionalExpenses = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbAdditionalExpensesGenerator = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_tabPageWorkflows = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_workflowsControl = new Fensanix.Sbo.Logex.Gui.Controls.WorkflowsControl();
            this.m_chbSelectLicensePlate = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbSelectDriver = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_tabPageExtension = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_tabPageProduction = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_lblBestBeforeDateGenerator = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbBestBeforeDateGeneratorProduction = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_propertyControl = new Fensanix.Sbo.Logex.Gui.Controls.PropertyControl();
            this.m_chbCountColliAfterPicking = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_txtDbUsername = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_neNumberOfRetriesAfterPicking = new Fensanix.Foundation.WinGui.Sbo.NumericEdit();
            this.m_lblNumberOfRetriesCountingColli = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtLocationAfterIncorrectCount = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblLocationAfterIncorrectCount = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbDefaultQualityStatusProduction = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblQualityStatusProduction = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_chbAllowOverPicking = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbGoodsReceiptRequiresSupplierRef = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_cmbDefaultQualityStatusCycleCounting = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblQualityStatusCycleCounting = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtTordeniaLicenseServer = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblTordeniaLicenseServer = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbDefaultReleasedQualityStatusReception = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblDefaultReceptionReleasedQualityStatus = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblPickingForProductionController = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbPickingForProductionController = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_cbAllowPickListProposalExceedOrder = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_cmbQualityStatusReturnableItems = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_lblQSReturnableItems = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_tabPageConfig = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_configValuesControl = new Fensanix.Sbo.Logex.Gui.Controls.ConfigValuesControl();
            this.m_chbGoodsReceiptAutoPrintItemLabels = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_lblCoresuiteReportPath = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtCoresuiteReportPath = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_gbLogisticCarriers = new Fensanix.Foundation.WinGui.Sbo.GroupBox();
            this.m_chbMoveAllLogisticCarriersOnReception = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbDoNotLockStockOnPicking = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbSelectTrailerNumber = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbUseInventoryReturnableItems = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbSetVatGroupReturnableItems = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbDisableItemSelectionInFlows = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_btnOKSSCC = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_tabPageThreePLInvoicing = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_threePLInvoicingControl = new Fensanix.Sbo.Logex.Gui.Controls.ThreePLInvoicingControl();
            this.m_chbEmbedNETFormsInSBOForms = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbCheckToAddReturnableItems = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_tabPageArchiving = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_archivingControl = new Fensanix.Sbo.Logex.Gui.Controls.ArchivingControl();
            this.m_chbAllowOverPickingCustomerCollect = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_tabPageBeas = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_tabPageFeedback = new Fensanix.Foundation.WinGui.Sbo.TabPage();
            this.m_beasControl = new Fensanix.Sbo.Logex.Gui.Controls.BeasControl();
            this.m_chbUsabilityImprovementProgram = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_feedbackControl = new Fensanix.Sbo.Logex.Gui.Controls.FeedbackControl();
            this.m_chbAutoExpandCompany = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_chbAutoSelectCompany = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabPageGeneral
            // 
            this.m_tabPageGeneral.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageGeneral";
            this.m_tabPageGeneral.Text = "General";
            this.m_tabPageGeneral.Name = "m_tabPageGeneral";
            this.m_tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageGeneral.TabIndex = 0;
            this.m_tabPageGeneral.AutoScroll = true;
            // 
            // m_lblLanguage
            // 
            this.m_lblLanguage.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblLanguage";
            this.m_lblLanguage.Text = "Language";
            this.m_lblLanguage.Location = new System.Drawing.Point(6, 11);
            this.m_lblLanguage.Name = "m_lblLanguage";
            this.m_lblLanguage.Size = new System.Drawing.Size(250, 20);
            this.m_lblLanguage.TabIndex = 0;
            this.m_tabPageGeneral.Controls.Add(this.m_lblLanguage);
            // 
            // m_cmbLanguages
            // 
            this.m_cmbLanguages.Location = new System.Drawing.Point(266, 8);
            this.m_cmbLanguages.Name = "m_cmbLanguages";
            this.m_cmbLanguages.Size = new System.Drawing.Size(220, 20);
            this.m_cmbLanguages.TabIndex = 1;
            this.m_cmbLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tabPageGeneral.Controls.Add(this.m_cmbLanguages);
            // 
            // m_lblCompanyLogoLocation
            // 
            this.m_lblCompanyLogoLocation.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblCompanyLogoLocation";
            this.m_lblCompanyLogoLocation.Text = "Company Logo Location";
            this.m_lblCompanyLogoLocation.Location = new System.Drawing.Point(6, 37);
            this.m_lblCompanyLogoLocation.Name = "m_lblCompanyLogoLocation";
            this.m_lblCompanyLogoLocation.Size = new System.Drawing.Size(250, 20);
            this.m_lblCompanyLogoLocation.TabIndex = 2;
            this.m_tabPageGeneral.Controls.Add(this.m_lblCompanyLogoLocation);
            // 
            // m_txtCompanyLogoLocation
            // 
            this.m_txtCompanyLogoLocation.Location = new System.Drawing.Point(266, 34);
            this.m_txtCompanyLogoLocation.Name = "m_txtCompanyLogoLocation";
            this.m_txtCompanyLogoLocation.Size = new System.Drawing.Size(220, 20);
            this.m_txtCompanyLogoLocation.TabIndex = 3;
            this.m_tabPageGeneral.Controls.Add(this.m_txtCompanyLogoLocation);
            // 
            // m_lblDbUserName
            // 
            this.m_lblDbUserName.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblDbUserName";
            this.m_lblDbUserName.Text = "Db User Name";
            this.m_lblDbUserName.Location = new System.Drawing.Point(6, 63);
            this.m_lblDbUserName.Name = "m_lblDbUserName";
            this.m_lblDbUserName.Size = new System.Drawing.Size(250, 20);
            this.m_lblDbUserName.TabIndex = 4;
            this.m_tabPageGeneral.Controls.Add(this.m_lblDbUserName);
            // 
            // m_txtDbUsername
            // 
            this.m_txtDbUsername.Location = new System.Drawing.Point(266, 60);
            this.m_txtDbUsername.Name = "m_txtDbUsername";
            this.m_txtDbUsername.Size = new System.Drawing.Size(220, 20);
            this.m_txtDbUsername.TabIndex = 5;
            this.m_tabPageGeneral.Controls.Add(this.m_txtDbUsername);
            // 
            // m_lblDbPassword
            // 
            this.m_lblDbPassword.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblDbPassword";
            this.m_lblDbPassword.Text = "Db Password";
            this.m_lblDbPassword.Location = new System.Drawing.Point(6, 89);
            this.m_lblDbPassword.Name = "m_lblDbPassword";
            this.m_lblDbPassword.Size = new System.Drawing.Size(250, 20);
            this.m_lblDbPassword.TabIndex = 6;
            this.m_tabPageGeneral.Controls.Add(this.m_lblDbPassword);
            // 
            // m_txtDbPassword
            // 
            this.m_txtDbPassword.Location = new System.Drawing.Point(266, 86);
            this.m_txtDbPassword.Name = "m_txtDbPassword";
            this.m_txtDbPassword.Size = new System.Drawing.Size(220, 20);
            this.m_txtDbPassword.TabIndex = 7;
            this.m_tabPageGeneral.Controls.Add(this.m_txtDbPassword);
            // 
            // m_lblTordeniaLicenseServer
            // 
            this.m_lblTordeniaLicenseServer.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblTordeniaLicenseServer";
            this.m_lblTordeniaLicenseServer.Text = "Tordenia License Server";
            this.m_lblTordeniaLicenseServer.Location = new System.Drawing.Point(6, 115);
            this.m_lblTordeniaLicenseServer.Name = "m_lblTordeniaLicenseServer";
            this.m_lblTordeniaLicenseServer.Size = new System.Drawing.Size(250, 20);
            this.m_lblTordeniaLicenseServer.TabIndex = 8;
            this.m_tabPageGeneral.Controls.Add(this.m_lblTordeniaLicenseServer);
            // 
            // m_txtTordeniaLicenseServer
            // 
            this.m_txtTordeniaLicenseServer.Location = new System.Drawing.Point(266, 112);
            this.m_txtTordeniaLicenseServer.Name = "m_txtTordeniaLicenseServer";
            this.m_txtTordeniaLicenseServer.Size = new System.Drawing.Size(220, 20);
            this.m_txtTordeniaLicenseServer.TabIndex = 9;
            this.m_tabPageGeneral.Controls.Add(this.m_txtTordeniaLicenseServer);
            // 
            // m_lblAdditionalExpenses
            // 
            this.m_lblAdditionalExpenses.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblAdditionalExpenses";
            this.m_lblAdditionalExpenses.Text = "Additional Expenses";
            this.m_lblAdditionalExpenses.Location = new System.Drawing.Point(6, 141);
            this.m_lblAdditionalExpenses.Name = "m_lblAdditionalExpenses";
            this.m_lblAdditionalExpenses.Size = new System.Drawing.Size(250, 20);
            this.m_lblAdditionalExpenses.TabIndex = 10;
            this.m_tabPageGeneral.Controls.Add(this.m_lblAdditionalExpenses);
            // 
            // m_cmbAdditionalExpensesGenerator
            // 
            this.m_cmbAdditionalExpensesGenerator.Location = new System.Drawing.Point(266, 138);
            this.m_cmbAdditionalExpensesGenerator.Name = "m_cmbAdditionalExpensesGenerator";
            this.m_cmbAdditionalExpensesGenerator.Size = new System.Drawing.Size(220, 20);
            this.m_cmbAdditionalExpensesGenerator.TabIndex = 11;
            this.m_cmbAdditionalExpensesGenerator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tabPageGeneral.Controls.Add(this.m_cmbAdditionalExpensesGenerator);
            // 
            // m_gbLogisticCarriers
            // 
            this.m_gbLogisticCarriers.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.gbLogisticCarriers";
            this.m_gbLogisticCarriers.Text = "Logistic Carriers";
            this.m_gbLogisticCarriers.Location = new System.Drawing.Point(6, 164);
            this.m_gbLogisticCarriers.Name = "m_gbLogisticCarriers";
            this.m_gbLogisticCarriers.Size = new System.Drawing.Size(500, 138);
            this.m_gbLogisticCarriers.TabIndex = 12;
            this.m_tabPageGeneral.Controls.Add(this.m_gbLogisticCarriers);
            // 
            // m_chbSelectDriver
            // 
            this.m_chbSelectDriver.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbSelectDriver";
            this.m_chbSelectDriver.Text = "Select Driver";
            this.m_chbSelectDriver.Location = new System.Drawing.Point(6, 308);
            this.m_chbSelectDriver.Name = "m_chbSelectDriver";
            this.m_chbSelectDriver.Size = new System.Drawing.Size(480, 22);
            this.m_chbSelectDriver.TabIndex = 13;
            this.m_tabPageGeneral.Controls.Add(this.m_chbSelectDriver);
            // 
            // m_chbSelectLicensePlate
            // 
            this.m_chbSelectLicensePlate.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbSelectLicensePlate";
            this.m_chbSelectLicensePlate.Text = "Select License Plate";
            this.m_chbSelectLicensePlate.Location = new System.Drawing.Point(6, 334);
            this.m_chbSelectLicensePlate.Name = "m_chbSelectLicensePlate";
            this.m_chbSelectLicensePlate.Size = new System.Drawing.Size(480, 22);
            this.m_chbSelectLicensePlate.TabIndex = 14;
            this.m_tabPageGeneral.Controls.Add(this.m_chbSelectLicensePlate);
            // 
            // m_chbSelectTrailerNumber
            // 
            this.m_chbSelectTrailerNumber.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbSelectTrailerNumber";
            this.m_chbSelectTrailerNumber.Text = "Select Trailer Number";
            this.m_chbSelectTrailerNumber.Location = new System.Drawing.Point(6, 360);
            this.m_chbSelectTrailerNumber.Name = "m_chbSelectTrailerNumber";
            this.m_chbSelectTrailerNumber.Size = new System.Drawing.Size(480, 22);
            this.m_chbSelectTrailerNumber.TabIndex = 15;
            this.m_tabPageGeneral.Controls.Add(this.m_chbSelectTrailerNumber);
            // 
            // m_chbCountColliAfterPicking
            // 
            this.m_chbCountColliAfterPicking.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbCountColliAfterPicking";
            this.m_chbCountColliAfterPicking.Text = "Count Colli After Picking";
            this.m_chbCountColliAfterPicking.Location = new System.Drawing.Point(6, 386);
            this.m_chbCountColliAfterPicking.Name = "m_chbCountColliAfterPicking";
            this.m_chbCountColliAfterPicking.Size = new System.Drawing.Size(480, 22);
            this.m_chbCountColliAfterPicking.TabIndex = 16;
            this.m_tabPageGeneral.Controls.Add(this.m_chbCountColliAfterPicking);
            // 
            // m_lblNumberOfRetriesCountingColli
            // 
            this.m_lblNumberOfRetriesCountingColli.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblNumberOfRetriesCountingColli";
            this.m_lblNumberOfRetriesCountingColli.Text = "Number Of Retries Counting Colli";
            this.m_lblNumberOfRetriesCountingColli.Location = new System.Drawing.Point(6, 415);
            this.m_lblNumberOfRetriesCountingColli.Name = "m_lblNumberOfRetriesCountingColli";
            this.m_lblNumberOfRetriesCountingColli.Size = new System.Drawing.Size(250, 20);
            this.m_lblNumberOfRetriesCountingColli.TabIndex = 17;
            this.m_tabPageGeneral.Controls.Add(this.m_lblNumberOfRetriesCountingColli);
            // 
            // m_neNumberOfRetriesAfterPicking
            // 
            this.m_neNumberOfRetriesAfterPicking.Location = new System.Drawing.Point(266, 412);
            this.m_neNumberOfRetriesAfterPicking.Name = "m_neNumberOfRetriesAfterPicking";
            this.m_neNumberOfRetriesAfterPicking.Size = new System.Drawing.Size(220, 20);
            this.m_neNumberOfRetriesAfterPicking.TabIndex = 18;
            this.m_tabPageGeneral.Controls.Add(this.m_neNumberOfRetriesAfterPicking);
            // 
            // m_lblLocationAfterIncorrectCount
            // 
            this.m_lblLocationAfterIncorrectCount.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblLocationAfterIncorrectCount";
            this.m_lblLocationAfterIncorrectCount.Text = "Location After Incorrect Count";
            this.m_lblLocationAfterIncorrectCount.Location = new System.Drawing.Point(6, 441);
            this.m_lblLocationAfterIncorrectCount.Name = "m_lblLocationAfterIncorrectCount";
            this.m_lblLocationAfterIncorrectCount.Size = new System.Drawing.Size(250, 20);
            this.m_lblLocationAfterIncorrectCount.TabIndex = 19;
            this.m_tabPageGeneral.Controls.Add(this.m_lblLocationAfterIncorrectCount);
            // 
            // m_txtLocationAfterIncorrectCount
            // 
            this.m_txtLocationAfterIncorrectCount.Location = new System.Drawing.Point(266, 438);
            this.m_txtLocationAfterIncorrectCount.Name = "m_txtLocationAfterIncorrectCount";
            this.m_txtLocationAfterIncorrectCount.Size = new System.Drawing.Size(220, 20);
            this.m_txtLocationAfterIncorrectCount.TabIndex = 20;
            this.m_tabPageGeneral.Controls.Add(this.m_txtLocationAfterIncorrectCount);
            // 
            // m_chbAllowOverPicking
            // 
            this.m_chbAllowOverPicking.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbAllowOverPicking";
            this.m_chbAllowOverPicking.Text = "Allow Over Picking";
            this.m_chbAllowOverPicking.Location = new System.Drawing.Point(6, 464);
            this.m_chbAllowOverPicking.Name = "m_chbAllowOverPicking";
            this.m_chbAllowOverPicking.Size = new System.Drawing.Size(480, 22);
            this.m_chbAllowOverPicking.TabIndex = 21;
            this.m_tabPageGeneral.Controls.Add(this.m_chbAllowOverPicking);
            // 
            // m_chbAllowOverPickingCustomerCollect
            // 
            this.m_chbAllowOverPickingCustomerCollect.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbAllowOverPickingCustomerCollect";
            this.m_chbAllowOverPickingCustomerCollect.Text = "Allow Over Picking Customer Collect";
            this.m_chbAllowOverPickingCustomerCollect.Location = new System.Drawing.Point(6, 490);
            this.m_chbAllowOverPickingCustomerCollect.Name = "m_chbAllowOverPickingCustomerCollect";
            this.m_chbAllowOverPickingCustomerCollect.Size = new System.Drawing.Size(480, 22);
            this.m_chbAllowOverPickingCustomerCollect.TabIndex = 22;
            this.m_tabPageGeneral.Controls.Add(this.m_chbAllowOverPickingCustomerCollect);
            // 
            // m_cbAllowPickListProposalExceedOrder
            // 
            this.m_cbAllowPickListProposalExceedOrder.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.cbAllowPickListProposalExceedOrder";
            this.m_cbAllowPickListProposalExceedOrder.Text = "Allow Pick List Proposal Exceed Order";
            this.m_cbAllowPickListProposalExceedOrder.Location = new System.Drawing.Point(6, 516);
            this.m_cbAllowPickListProposalExceedOrder.Name = "m_cbAllowPickListProposalExceedOrder";
            this.m_cbAllowPickListProposalExceedOrder.Size = new System.Drawing.Size(480, 22);
            this.m_cbAllowPickListProposalExceedOrder.TabIndex = 23;
            this.m_tabPageGeneral.Controls.Add(this.m_cbAllowPickListProposalExceedOrder);
            // 
            // m_chbGoodsReceiptRequiresSupplierRef
            // 
            this.m_chbGoodsReceiptRequiresSupplierRef.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbGoodsReceiptRequiresSupplierRef";
            this.m_chbGoodsReceiptRequiresSupplierRef.Text = "Goods Receipt Requires Supplier Ref";
            this.m_chbGoodsReceiptRequiresSupplierRef.Location = new System.Drawing.Point(6, 542);
            this.m_chbGoodsReceiptRequiresSupplierRef.Name = "m_chbGoodsReceiptRequiresSupplierRef";
            this.m_chbGoodsReceiptRequiresSupplierRef.Size = new System.Drawing.Size(480, 22);
            this.m_chbGoodsReceiptRequiresSupplierRef.TabIndex = 24;
            this.m_tabPageGeneral.Controls.Add(this.m_chbGoodsReceiptRequiresSupplierRef);
            // 
            // m_chbGoodsReceiptAutoPrintItemLabels
            // 
            this.m_chbGoodsReceiptAutoPrintItemLabels.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbGoodsReceiptAutoPrintItemLabels";
            this.m_chbGoodsReceiptAutoPrintItemLabels.Text = "Goods Receipt Auto Print Item Labels";
            this.m_chbGoodsReceiptAutoPrintItemLabels.Location = new System.Drawing.Point(6, 568);
            this.m_chbGoodsReceiptAutoPrintItemLabels.Name = "m_chbGoodsReceiptAutoPrintItemLabels";
            this.m_chbGoodsReceiptAutoPrintItemLabels.Size = new System.Drawing.Size(480, 22);
            this.m_chbGoodsReceiptAutoPrintItemLabels.TabIndex = 25;
            this.m_tabPageGeneral.Controls.Add(this.m_chbGoodsReceiptAutoPrintItemLabels);
            // 
            // m_chbDoNotLockStockOnPicking
            // 
            this.m_chbDoNotLockStockOnPicking.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbDoNotLockStockOnPicking";
            this.m_chbDoNotLockStockOnPicking.Text = "Do Not Lock Stock On Picking";
            this.m_chbDoNotLockStockOnPicking.Location = new System.Drawing.Point(6, 594);
            this.m_chbDoNotLockStockOnPicking.Name = "m_chbDoNotLockStockOnPicking";
            this.m_chbDoNotLockStockOnPicking.Size = new System.Drawing.Size(480, 22);
            this.m_chbDoNotLockStockOnPicking.TabIndex = 26;
            this.m_tabPageGeneral.Controls.Add(this.m_chbDoNotLockStockOnPicking);
            // 
            // m_chbUseInventoryReturnableItems
            // 
            this.m_chbUseInventoryReturnableItems.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbUseInventoryReturnableItems";
            this.m_chbUseInventoryReturnableItems.Text = "Use Inventory Returnable Items";
            this.m_chbUseInventoryReturnableItems.Location = new System.Drawing.Point(6, 620);
            this.m_chbUseInventoryReturnableItems.Name = "m_chbUseInventoryReturnableItems";
            this.m_chbUseInventoryReturnableItems.Size = new System.Drawing.Size(480, 22);
            this.m_chbUseInventoryReturnableItems.TabIndex = 27;
            this.m_tabPageGeneral.Controls.Add(this.m_chbUseInventoryReturnableItems);
            // 
            // m_chbSetVatGroupReturnableItems
            // 
            this.m_chbSetVatGroupReturnableItems.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbSetVatGroupReturnableItems";
            this.m_chbSetVatGroupReturnableItems.Text = "Set Vat Group Returnable Items";
            this.m_chbSetVatGroupReturnableItems.Location = new System.Drawing.Point(6, 646);
            this.m_chbSetVatGroupReturnableItems.Name = "m_chbSetVatGroupReturnableItems";
            this.m_chbSetVatGroupReturnableItems.Size = new System.Drawing.Size(480, 22);
            this.m_chbSetVatGroupReturnableItems.TabIndex = 28;
            this.m_tabPageGeneral.Controls.Add(this.m_chbSetVatGroupReturnableItems);
            // 
            // m_chbCheckToAddReturnableItems
            // 
            this.m_chbCheckToAddReturnableItems.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbCheckToAddReturnableItems";
            this.m_chbCheckToAddReturnableItems.Text = "Check To Add Returnable Items";
            this.m_chbCheckToAddReturnableItems.Location = new System.Drawing.Point(6, 672);
            this.m_chbCheckToAddReturnableItems.Name = "m_chbCheckToAddReturnableItems";
            this.m_chbCheckToAddReturnableItems.Size = new System.Drawing.Size(480, 22);
            this.m_chbCheckToAddReturnableItems.TabIndex = 29;
            this.m_tabPageGeneral.Controls.Add(this.m_chbCheckToAddReturnableItems);
            // 
            // m_chbDisableItemSelectionInFlows
            // 
            this.m_chbDisableItemSelectionInFlows.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbDisableItemSelectionInFlows";
            this.m_chbDisableItemSelectionInFlows.Text = "Disable Item Selection In Flows";
            this.m_chbDisableItemSelectionInFlows.Location = new System.Drawing.Point(6, 698);
            this.m_chbDisableItemSelectionInFlows.Name = "m_chbDisableItemSelectionInFlows";
            this.m_chbDisableItemSelectionInFlows.Size = new System.Drawing.Size(480, 22);
            this.m_chbDisableItemSelectionInFlows.TabIndex = 30;
            this.m_tabPageGeneral.Controls.Add(this.m_chbDisableItemSelectionInFlows);
            // 
            // m_chbEmbedNETFormsInSBOForms
            // 
            this.m_chbEmbedNETFormsInSBOForms.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbEmbedNETFormsInSBOForms";
            this.m_chbEmbedNETFormsInSBOForms.Text = "Embed NET Forms In SBO Forms";
            this.m_chbEmbedNETFormsInSBOForms.Location = new System.Drawing.Point(6, 724);
            this.m_chbEmbedNETFormsInSBOForms.Name = "m_chbEmbedNETFormsInSBOForms";
            this.m_chbEmbedNETFormsInSBOForms.Size = new System.Drawing.Size(480, 22);
            this.m_chbEmbedNETFormsInSBOForms.TabIndex = 31;
            this.m_tabPageGeneral.Controls.Add(this.m_chbEmbedNETFormsInSBOForms);
            // 
            // m_chbUsabilityImprovementProgram
            // 
            this.m_chbUsabilityImprovementProgram.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbUsabilityImprovementProgram";
            this.m_chbUsabilityImprovementProgram.Text = "Usability Improvement Program";
            this.m_chbUsabilityImprovementProgram.Location = new System.Drawing.Point(6, 750);
            this.m_chbUsabilityImprovementProgram.Name = "m_chbUsabilityImprovementProgram";
            this.m_chbUsabilityImprovementProgram.Size = new System.Drawing.Size(480, 22);
            this.m_chbUsabilityImprovementProgram.TabIndex = 32;
            this.m_tabPageGeneral.Controls.Add(this.m_chbUsabilityImprovementProgram);
            // 
            // m_chbAutoExpandCompany
            // 
            this.m_chbAutoExpandCompany.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbAutoExpandCompany";
            this.m_chbAutoExpandCompany.Text = "Auto Expand Company";
            this.m_chbAutoExpandCompany.Location = new System.Drawing.Point(6, 776);
            this.m_chbAutoExpandCompany.Name = "m_chbAutoExpandCompany";
            this.m_chbAutoExpandCompany.Size = new System.Drawing.Size(480, 22);
            this.m_chbAutoExpandCompany.TabIndex = 33;
            this.m_tabPageGeneral.Controls.Add(this.m_chbAutoExpandCompany);
            // 
            // m_chbAutoSelectCompany
            // 
            this.m_chbAutoSelectCompany.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbAutoSelectCompany";
            this.m_chbAutoSelectCompany.Text = "Auto Select Company";
            this.m_chbAutoSelectCompany.Location = new System.Drawing.Point(6, 802);
            this.m_chbAutoSelectCompany.Name = "m_chbAutoSelectCompany";
            this.m_chbAutoSelectCompany.Size = new System.Drawing.Size(480, 22);
            this.m_chbAutoSelectCompany.TabIndex = 34;
            this.m_tabPageGeneral.Controls.Add(this.m_chbAutoSelectCompany);
            // 
            // m_chbStoreLogisticCarriersOnOneLocation
            // 
            this.m_chbStoreLogisticCarriersOnOneLocation.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbStoreLogisticCarriersOnOneLocation";
            this.m_chbStoreLogisticCarriersOnOneLocation.Text = "Store Logistic Carriers On One Location";
            this.m_chbStoreLogisticCarriersOnOneLocation.Location = new System.Drawing.Point(8, 20);
            this.m_chbStoreLogisticCarriersOnOneLocation.Name = "m_chbStoreLogisticCarriersOnOneLocation";
            this.m_chbStoreLogisticCarriersOnOneLocation.Size = new System.Drawing.Size(470, 22);
            this.m_chbStoreLogisticCarriersOnOneLocation.TabIndex = 0;
            this.m_gbLogisticCarriers.Controls.Add(this.m_chbStoreLogisticCarriersOnOneLocation);
            // 
            // m_chbMoveAllLogisticCarriersOnReception
            // 
            this.m_chbMoveAllLogisticCarriersOnReception.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.chbMoveAllLogisticCarriersOnReception";
            this.m_chbMoveAllLogisticCarriersOnReception.Text = "Move All Logistic Carriers On Reception";
            this.m_chbMoveAllLogisticCarriersOnReception.Location = new System.Drawing.Point(8, 46);
            this.m_chbMoveAllLogisticCarriersOnReception.Name = "m_chbMoveAllLogisticCarriersOnReception";
            this.m_chbMoveAllLogisticCarriersOnReception.Size = new System.Drawing.Size(470, 22);
            this.m_chbMoveAllLogisticCarriersOnReception.TabIndex = 1;
            this.m_gbLogisticCarriers.Controls.Add(this.m_chbMoveAllLogisticCarriersOnReception);
            // 
            // m_lblQualityStatusLogisticCarriers
            // 
            this.m_lblQualityStatusLogisticCarriers.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblQualityStatusLogisticCarriers";
            this.m_lblQualityStatusLogisticCarriers.Text = "Quality Status Logistic Carriers";
            this.m_lblQualityStatusLogisticCarriers.Location = new System.Drawing.Point(8, 75);
            this.m_lblQualityStatusLogisticCarriers.Name = "m_lblQualityStatusLogisticCarriers";
            this.m_lblQualityStatusLogisticCarriers.Size = new System.Drawing.Size(240, 20);
            this.m_lblQualityStatusLogisticCarriers.TabIndex = 2;
            this.m_gbLogisticCarriers.Controls.Add(this.m_lblQualityStatusLogisticCarriers);
            // 
            // m_cmbQualityStatusLogisticCarriers
            // 
            this.m_cmbQualityStatusLogisticCarriers.Location = new System.Drawing.Point(258, 72);
            this.m_cmbQualityStatusLogisticCarriers.Name = "m_cmbQualityStatusLogisticCarriers";
            this.m_cmbQualityStatusLogisticCarriers.Size = new System.Drawing.Size(220, 20);
            this.m_cmbQualityStatusLogisticCarriers.TabIndex = 3;
            this.m_cmbQualityStatusLogisticCarriers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_gbLogisticCarriers.Controls.Add(this.m_cmbQualityStatusLogisticCarriers);
            this.m_tabControl.Controls.Add(this.m_tabPageGeneral);
            // 
            // m_tabPageDefaults
            // 
            this.m_tabPageDefaults.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageDefaults";
            this.m_tabPageDefaults.Text = "Defaults";
            this.m_tabPageDefaults.Name = "m_tabPageDefaults";
            this.m_tabPageDefaults.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageDefaults.TabIndex = 1;
            this.m_tabPageDefaults.AutoScroll = true;
            // 
            // m_lblGoodsReceiptsLabel
            // 
            this.m_lblGoodsReceiptsLabel.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblGoodsReceiptsLabel";
            this.m_lblGoodsReceiptsLabel.Text = "Goods Receipts Label";
            this.m_lblGoodsReceiptsLabel.Location = new System.Drawing.Point(6, 11);
            this.m_lblGoodsReceiptsLabel.Name = "m_lblGoodsReceiptsLabel";
            this.m_lblGoodsReceiptsLabel.Size = new System.Drawing.Size(250, 20);
            this.m_lblGoodsReceiptsLabel.TabIndex = 0;
            this.m_tabPageDefaults.Controls.Add(this.m_lblGoodsReceiptsLabel);
            // 
            // m_cmbGoodsReceiptsLabel
            // 
            this.m_cmbGoodsReceiptsLabel.Location = new System.Drawing.Point(266, 8);
            this.m_cmbGoodsReceiptsLabel.Name = "m_cmbGoodsReceiptsLabel";
            this.m_cmbGoodsReceiptsLabel.Size = new System.Drawing.Size(220, 20);
            this.m_cmbGoodsReceiptsLabel.TabIndex = 1;
            this.m_cmbGoodsReceiptsLabel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tabPageDefaults.Controls.Add(this.m_cmbGoodsReceiptsLabel);
            // 
            // m_lblNumberOfCopiesGoodsReceiptLabel
            // 
            this.m_lblNumberOfCopiesGoodsReceiptLabel.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblNumberOfCopiesGoodsReceiptLabel";
            this.m_lblNumberOfCopiesGoodsReceiptLabel.Text = "Number Of Copies Goods Receipt Label";
            this.m_lblNumberOfCopiesGoodsReceiptLabel.Location = new System.Drawing.Point(6, 37);
            this.m_lblNumberOfCopiesGoodsReceiptLabel.Name = "m_lblNumberOfCopiesGoodsReceiptLabel";
            this.m_lblNumberOfCopiesGoodsReceiptLabel.Size = new System.Drawing.Size(250, 20);
            this.m_lblNumberOfCopiesGoodsReceiptLabel.TabIndex = 2;
            this.m_tabPageDefaults.Controls.Add(this.m_lblNumberOfCopiesGoodsReceiptLabel);
            // 
            // m_neNumberOfCopiesGoodsReceiptLabel
            // 
            this.m_neNumberOfCopiesGoodsReceiptLabel.Location = new System.Drawing.Point(266, 34);
            this.m_neNumberOfCopiesGoodsReceiptLabel.Name = "m_neNumberOfCopiesGoodsReceiptLabel";
            this.m_neNumberOfCopiesGoodsReceiptLabel.Size = new System.Drawing.Size(220, 20);
            this.m_neNumberOfCopiesGoodsReceiptLabel.TabIndex = 3;
            this.m_tabPageDefaults.Controls.Add(this.m_neNumberOfCopiesGoodsReceiptLabel);
            // 
            // m_lblShippingLabel
            // 
            this.m_lblShippingLabel.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblShippingLabel";
            this.m_lblShippingLabel.Text = "Shipping Label";
            this.m_lblShippingLabel.Location = new System.Drawing.Point(6, 63);
            this.m_lblShippingLabel.Name = "m_lblShippingLabel";
            this.m_lblShippingLabel.Size = new System.Drawing.Size(250, 20);
            this.m_lblShippingLabel.TabIndex = 4;
            this.m_tabPageDefaults.Controls.Add(this.m_lblShippingLabel);
            // 
            // m_cmbShippingLabel
            // 
            this.m_cmbShippingLabel.Location = new System.Drawing.Point(266, 60);
            this.m_cmbShippingLabel.Name = "m_cmbShippingLabel";
            this.m_cmbShippingLabel.Size = new System.Drawing.Size(220, 20);
            this.m_cmbShippingLabel.TabIndex = 5;
            this.m_cmbShippingLabel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tabPageDefaults.Controls.Add(this.m_cmbShippingLabel);
            // 
            // m_lblNumberOfCopiesShippingLabel
            // 
            this.m_lblNumberOfCopiesShippingLabel.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblNumberOfCopiesShippingLabel";
            this.m_lblNumberOfCopiesShippingLabel.Text = "Number Of Copies Shipping Label";
            this.m_lblNumberOfCopiesShippingLabel.Location = new System.Drawing.Point(6, 89);
            this.m_lblNumberOfCopiesShippingLabel.Name = "m_lblNumberOfCopiesShippingLabel";
            this.m_lblNumberOfCopiesShippingLabel.Size = new System.Drawing.Size(250, 20);
            this.m_lblNumberOfCopiesShippingLabel.TabIndex = 6;
            this.m_tabPageDefaults.Controls.Add(this.m_lblNumberOfCopiesShippingLabel);
            // 
            // m_neNumberOfCopiesShippingLabel
            // 
            this.m_neNumberOfCopiesShippingLabel.Location = new System.Drawing.Point(266, 86);
            this.m_neNumberOfCopiesShippingLabel.Name = "m_neNumberOfCopiesShippingLabel";
            this.m_neNumberOfCopiesShippingLabel.Size = new System.Drawing.Size(220, 20);
            this.m_neNumberOfCopiesShippingLabel.TabIndex = 7;
            this.m_tabPageDefaults.Controls.Add(this.m_neNumberOfCopiesShippingLabel);
            // 
            // m_lblItemLabel
            // 
            this.m_lblItemLabel.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblItemLabel";
            this.m_lblItemLabel.Text = "Item Label";
            this.m_lblItemLabel.Location = new System.Drawing.Point(6, 115);
            this.m_lblItemLabel.Name = "m_lblItemLabel";
            this.m_lblItemLabel.Size = new System.Drawing.Size(250, 20);
            this.m_lblItemLabel.TabIndex = 8;
            this.m_tabPageDefaults.Controls.Add(this.m_lblItemLabel);
            // 
            // m_cmbItemLabel
            // 
            this.m_cmbItemLabel.Location = new System.Drawing.Point(266, 112);
            this.m_cmbItemLabel.Name = "m_cmbItemLabel";
            this.m_cmbItemLabel.Size = new System.Drawing.Size(220, 20);
            this.m_cmbItemLabel.TabIndex = 9;
            this.m_cmbItemLabel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tabPageDefaults.Controls.Add(this.m_cmbItemLabel);
            // 
            // m_lblNumberOfCopiesItemLabel
            // 
            this.m_lblNumberOfCopiesItemLabel.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblNumberOfCopiesItemLabel";
            this.m_lblNumberOfCopiesItemLabel.Text = "Number Of Copies Item Label";
            this.m_lblNumberOfCopiesItemLabel.Location = new System.Drawing.Point(6, 141);
            this.m_lblNumberOfCopiesItemLabel.Name = "m_lblNumberOfCopiesItemLabel";
            this.m_lblNumberOfCopiesItemLabel.Size = new System.Drawing.Size(250, 20);
            this.m_lblNumberOfCopiesItemLabel.TabIndex = 10;
            this.m_tabPageDefaults.Controls.Add(this.m_lblNumberOfCopiesItemLabel);
            // 
            // m_neNumberOfCopiesItemLabel
            // 
            this.m_neNumberOfCopiesItemLabel.Location = new System.Drawing.Point(266, 138);
            this.m_neNumberOfCopiesItemLabel.Name = "m_neNumberOfCopiesItemLabel";
            this.m_neNumberOfCopiesItemLabel.Size = new System.Drawing.Size(220, 20);
            this.m_neNumberOfCopiesItemLabel.TabIndex = 11;
            this.m_tabPageDefaults.Controls.Add(this.m_neNumberOfCopiesItemLabel);
            // 
            // m_lblDefaultReceptionQuarantinedQualityStatus
            // 
            this.m_lblDefaultReceptionQuarantinedQualityStatus.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblDefaultReceptionQuarantinedQualityStatus";
            this.m_lblDefaultReceptionQuarantinedQualityStatus.Text = "Default Reception Quarantined Quality Status";
            this.m_lblDefaultReceptionQuarantinedQualityStatus.Location = new System.Drawing.Point(6, 167);
            this.m_lblDefaultReceptionQuarantinedQualityStatus.Name = "m_lblDefaultReceptionQuarantinedQualityStatus";
            this.m_lblDefaultReceptionQuarantinedQualityStatus.Size = new System.Drawing.Size(250, 20);
            this.m_lblDefaultReceptionQuarantinedQualityStatus.TabIndex = 12;
            this.m_tabPageDefaults.Controls.Add(this.m_lblDefaultReceptionQuarantinedQualityStatus);
            // 
            // m_cmbDefaultQuarantinedQualityStatusReception
            // 
            this.m_cmbDefaultQuarantinedQualityStatusReception.Location = new System.Drawing.Point(266, 164);
            this.m_cmbDefaultQuarantinedQualityStatusReception.Name = "m_cmbDefaultQuarantinedQualityStatusReception";
            this.m_cmbDefaultQuarantinedQualityStatusReception.Size = new System.Drawing.Size(220, 20);
            this.m_cmbDefaultQuarantinedQualityStatusReception.TabIndex = 13;
            this.m_cmbDefaultQuarantinedQualityStatusReception.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tabPageDefaults.Controls.Add(this.m_cmbDefaultQuarantinedQualityStatusReception);
            // 
            // m_lblDefaultReceptionReleasedQualityStatus
            // 
            this.m_lblDefaultReceptionReleasedQualityStatus.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblDefaultReceptionReleasedQualityStatus";
            this.m_lblDefaultReceptionReleasedQualityStatus.Text = "Default Reception Released Quality Status";
            this.m_lblDefaultReceptionReleasedQualityStatus.Location = new System.Drawing.Point(6, 193);
            this.m_lblDefaultReceptionReleasedQualityStatus.Name = "m_lblDefaultReceptionReleasedQualityStatus";
            this.m_lblDefaultReceptionReleasedQualityStatus.Size = new System.Drawing.Size(250, 20);
            this.m_lblDefaultReceptionReleasedQualityStatus.TabIndex = 14;
            this.m_tabPageDefaults.Controls.Add(this.m_lblDefaultReceptionReleasedQualityStatus);
            // 
            // m_cmbDefaultReleasedQualityStatusReception
            // 
            this.m_cmbDefaultReleasedQualityStatusReception.Location = new System.Drawing.Point(266, 190);
            this.m_cmbDefaultReleasedQualityStatusReception.Name = "m_cmbDefaultReleasedQualityStatusReception";
            this.m_cmbDefaultReleasedQualityStatusReception.Size = new System.Drawing.Size(220, 20);
            this.m_cmbDefaultReleasedQualityStatusReception.TabIndex = 15;
            this.m_cmbDefaultReleasedQualityStatusReception.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tabPageDefaults.Controls.Add(this.m_cmbDefaultReleasedQualityStatusReception);
            // 
            // m_lblQualityStatusSalesReturn
            // 
            this.m_lblQualityStatusSalesReturn.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblQualityStatusSalesReturn";
            this.m_lblQualityStatusSalesReturn.Text = "Quality Status Sales Return";
            this.m_lblQualityStatusSalesReturn.Location = new System.Drawing.Point(6, 219);
            this.m_lblQualityStatusSalesReturn.Name = "m_lblQualityStatusSalesReturn";
            this.m_lblQualityStatusSalesReturn.Size = new System.Drawing.Size(250, 20);
            this.m_lblQualityStatusSalesReturn.TabIndex = 16;
            this.m_tabPageDefaults.Controls.Add(this.m_lblQualityStatusSalesReturn);
            // 
            // m_cmbDefaultQualityStatusSalesReturn
            // 
            this.m_cmbDefaultQualityStatusSalesReturn.Location = new System.Drawing.Point(266, 216);
            this.m_cmbDefaultQualityStatusSalesReturn.Name = "m_cmbDefaultQualityStatusSalesReturn";
            this.m_cmbDefaultQualityStatusSalesReturn.Size = new System.Drawing.Size(220, 20);
            this.m_cmbDefaultQualityStatusSalesReturn.TabIndex = 17;
            this.m_cmbDefaultQualityStatusSalesReturn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tabPageDefaults.Controls.Add(this.m_cmbDefaultQualityStatusSalesReturn);
            // 
            // m_lblQualityStatusCycleCounting
            // 
            this.m_lblQualityStatusCycleCounting.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblQualityStatusCycleCounting";
            this.m_lblQualityStatusCycleCounting.Text = "Quality Status Cycle Counting";
            this.m_lblQualityStatusCycleCounting.Location = new System.Drawing.Point(6, 245);
            this.m_lblQualityStatusCycleCounting.Name = "m_lblQualityStatusCycleCounting";
            this.m_lblQualityStatusCycleCounting.Size = new System.Drawing.Size(250, 20);
            this.m_lblQualityStatusCycleCounting.TabIndex = 18;
            this.m_tabPageDefaults.Controls.Add(this.m_lblQualityStatusCycleCounting);
            // 
            // m_cmbDefaultQualityStatusCycleCounting
            // 
            this.m_cmbDefaultQualityStatusCycleCounting.Location = new System.Drawing.Point(266, 242);
            this.m_cmbDefaultQualityStatusCycleCounting.Name = "m_cmbDefaultQualityStatusCycleCounting";
            this.m_cmbDefaultQualityStatusCycleCounting.Size = new System.Drawing.Size(220, 20);
            this.m_cmbDefaultQualityStatusCycleCounting.TabIndex = 19;
            this.m_cmbDefaultQualityStatusCycleCounting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tabPageDefaults.Controls.Add(this.m_cmbDefaultQualityStatusCycleCounting);
            // 
            // m_lblQSReturnableItems
            // 
            this.m_lblQSReturnableItems.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblQSReturnableItems";
            this.m_lblQSReturnableItems.Text = "QS Returnable Items";
            this.m_lblQSReturnableItems.Location = new System.Drawing.Point(6, 271);
            this.m_lblQSReturnableItems.Name = "m_lblQSReturnableItems";
            this.m_lblQSReturnableItems.Size = new System.Drawing.Size(250, 20);
            this.m_lblQSReturnableItems.TabIndex = 20;
            this.m_tabPageDefaults.Controls.Add(this.m_lblQSReturnableItems);
            // 
            // m_cmbQualityStatusReturnableItems
            // 
            this.m_cmbQualityStatusReturnableItems.Location = new System.Drawing.Point(266, 268);
            this.m_cmbQualityStatusReturnableItems.Name = "m_cmbQualityStatusReturnableItems";
            this.m_cmbQualityStatusReturnableItems.Size = new System.Drawing.Size(220, 20);
            this.m_cmbQualityStatusReturnableItems.TabIndex = 21;
            this.m_cmbQualityStatusReturnableItems.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tabPageDefaults.Controls.Add(this.m_cmbQualityStatusReturnableItems);
            this.m_tabControl.Controls.Add(this.m_tabPageDefaults);
            // 
            // m_tabPageProduction
            // 
            this.m_tabPageProduction.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageProduction";
            this.m_tabPageProduction.Text = "Production";
            this.m_tabPageProduction.Name = "m_tabPageProduction";
            this.m_tabPageProduction.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageProduction.TabIndex = 2;
            // 
            // m_lblBestBeforeDateGenerator
            // 
            this.m_lblBestBeforeDateGenerator.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblBestBeforeDateGenerator";
            this.m_lblBestBeforeDateGenerator.Text = "Best Before Date Generator";
            this.m_lblBestBeforeDateGenerator.Location = new System.Drawing.Point(6, 11);
            this.m_lblBestBeforeDateGenerator.Name = "m_lblBestBeforeDateGenerator";
            this.m_lblBestBeforeDateGenerator.Size = new System.Drawing.Size(250, 20);
            this.m_lblBestBeforeDateGenerator.TabIndex = 0;
            this.m_tabPageProduction.Controls.Add(this.m_lblBestBeforeDateGenerator);
            // 
            // m_cmbBestBeforeDateGeneratorProduction
            // 
            this.m_cmbBestBeforeDateGeneratorProduction.Location = new System.Drawing.Point(266, 8);
            this.m_cmbBestBeforeDateGeneratorProduction.Name = "m_cmbBestBeforeDateGeneratorProduction";
            this.m_cmbBestBeforeDateGeneratorProduction.Size = new System.Drawing.Size(220, 20);
            this.m_cmbBestBeforeDateGeneratorProduction.TabIndex = 1;
            this.m_cmbBestBeforeDateGeneratorProduction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tabPageProduction.Controls.Add(this.m_cmbBestBeforeDateGeneratorProduction);
            // 
            // m_lblPickingForProductionController
            // 
            this.m_lblPickingForProductionController.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblPickingForProductionController";
            this.m_lblPickingForProductionController.Text = "Picking For Production Controller";
            this.m_lblPickingForProductionController.Location = new System.Drawing.Point(6, 37);
            this.m_lblPickingForProductionController.Name = "m_lblPickingForProductionController";
            this.m_lblPickingForProductionController.Size = new System.Drawing.Size(250, 20);
            this.m_lblPickingForProductionController.TabIndex = 2;
            this.m_tabPageProduction.Controls.Add(this.m_lblPickingForProductionController);
            // 
            // m_cmbPickingForProductionController
            // 
            this.m_cmbPickingForProductionController.Location = new System.Drawing.Point(266, 34);
            this.m_cmbPickingForProductionController.Name = "m_cmbPickingForProductionController";
            this.m_cmbPickingForProductionController.Size = new System.Drawing.Size(220, 20);
            this.m_cmbPickingForProductionController.TabIndex = 3;
            this.m_cmbPickingForProductionController.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tabPageProduction.Controls.Add(this.m_cmbPickingForProductionController);
            // 
            // m_lblQualityStatusProduction
            // 
            this.m_lblQualityStatusProduction.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblQualityStatusProduction";
            this.m_lblQualityStatusProduction.Text = "Quality Status Production";
            this.m_lblQualityStatusProduction.Location = new System.Drawing.Point(6, 63);
            this.m_lblQualityStatusProduction.Name = "m_lblQualityStatusProduction";
            this.m_lblQualityStatusProduction.Size = new System.Drawing.Size(250, 20);
            this.m_lblQualityStatusProduction.TabIndex = 4;
            this.m_tabPageProduction.Controls.Add(this.m_lblQualityStatusProduction);
            // 
            // m_cmbDefaultQualityStatusProduction
            // 
            this.m_cmbDefaultQualityStatusProduction.Location = new System.Drawing.Point(266, 60);
            this.m_cmbDefaultQualityStatusProduction.Name = "m_cmbDefaultQualityStatusProduction";
            this.m_cmbDefaultQualityStatusProduction.Size = new System.Drawing.Size(220, 20);
            this.m_cmbDefaultQualityStatusProduction.TabIndex = 5;
            this.m_cmbDefaultQualityStatusProduction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tabPageProduction.Controls.Add(this.m_cmbDefaultQualityStatusProduction);
            this.m_tabControl.Controls.Add(this.m_tabPageProduction);
            // 
            // m_tabPageSSCC
            // 
            this.m_tabPageSSCC.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageSSCC";
            this.m_tabPageSSCC.Text = "SSCC";
            this.m_tabPageSSCC.Name = "m_tabPageSSCC";
            this.m_tabPageSSCC.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageSSCC.TabIndex = 3;
            // 
            // m_lblStartRangeSSCC
            // 
            this.m_lblStartRangeSSCC.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblStartRangeSSCC";
            this.m_lblStartRangeSSCC.Text = "Start Range SSCC";
            this.m_lblStartRangeSSCC.Location = new System.Drawing.Point(6, 11);
            this.m_lblStartRangeSSCC.Name = "m_lblStartRangeSSCC";
            this.m_lblStartRangeSSCC.Size = new System.Drawing.Size(250, 20);
            this.m_lblStartRangeSSCC.TabIndex = 0;
            this.m_tabPageSSCC.Controls.Add(this.m_lblStartRangeSSCC);
            // 
            // m_neStartRangeSSCC
            // 
            this.m_neStartRangeSSCC.Location = new System.Drawing.Point(266, 8);
            this.m_neStartRangeSSCC.Name = "m_neStartRangeSSCC";
            this.m_neStartRangeSSCC.Size = new System.Drawing.Size(220, 20);
            this.m_neStartRangeSSCC.TabIndex = 1;
            this.m_tabPageSSCC.Controls.Add(this.m_neStartRangeSSCC);
            // 
            // m_lblEndRangeSSCC
            // 
            this.m_lblEndRangeSSCC.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblEndRangeSSCC";
            this.m_lblEndRangeSSCC.Text = "End Range SSCC";
            this.m_lblEndRangeSSCC.Location = new System.Drawing.Point(6, 37);
            this.m_lblEndRangeSSCC.Name = "m_lblEndRangeSSCC";
            this.m_lblEndRangeSSCC.Size = new System.Drawing.Size(250, 20);
            this.m_lblEndRangeSSCC.TabIndex = 2;
            this.m_tabPageSSCC.Controls.Add(this.m_lblEndRangeSSCC);
            // 
            // m_neEndRangeSSCC
            // 
            this.m_neEndRangeSSCC.Location = new System.Drawing.Point(266, 34);
            this.m_neEndRangeSSCC.Name = "m_neEndRangeSSCC";
            this.m_neEndRangeSSCC.Size = new System.Drawing.Size(220, 20);
            this.m_neEndRangeSSCC.TabIndex = 3;
            this.m_tabPageSSCC.Controls.Add(this.m_neEndRangeSSCC);
            // 
            // m_lblCurrentSSCC
            // 
            this.m_lblCurrentSSCC.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblCurrentSSCC";
            this.m_lblCurrentSSCC.Text = "Current SSCC";
            this.m_lblCurrentSSCC.Location = new System.Drawing.Point(6, 63);
            this.m_lblCurrentSSCC.Name = "m_lblCurrentSSCC";
            this.m_lblCurrentSSCC.Size = new System.Drawing.Size(250, 20);
            this.m_lblCurrentSSCC.TabIndex = 4;
            this.m_tabPageSSCC.Controls.Add(this.m_lblCurrentSSCC);
            // 
            // m_neCurrentSSCC
            // 
            this.m_neCurrentSSCC.Location = new System.Drawing.Point(266, 60);
            this.m_neCurrentSSCC.Name = "m_neCurrentSSCC";
            this.m_neCurrentSSCC.Size = new System.Drawing.Size(220, 20);
            this.m_neCurrentSSCC.TabIndex = 5;
            this.m_tabPageSSCC.Controls.Add(this.m_neCurrentSSCC);
            // 
            // m_btnOKSSCC
            // 
            this.m_btnOKSSCC.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.btnOKSSCC";
            this.m_btnOKSSCC.Text = "OK";
            this.m_btnOKSSCC.Location = new System.Drawing.Point(6, 86);
            this.m_btnOKSSCC.Name = "m_btnOKSSCC";
            this.m_btnOKSSCC.Size = new System.Drawing.Size(80, 22);
            this.m_btnOKSSCC.TabIndex = 6;
            this.m_btnOKSSCC.Enabled = false;
            this.m_tabPageSSCC.Controls.Add(this.m_btnOKSSCC);
            this.m_tabControl.Controls.Add(this.m_tabPageSSCC);
            // 
            // m_tabPageReports
            // 
            this.m_tabPageReports.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageReports";
            this.m_tabPageReports.Text = "Reports";
            this.m_tabPageReports.Name = "m_tabPageReports";
            this.m_tabPageReports.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageReports.TabIndex = 4;
            // 
            // m_pnlReports
            // 
            this.m_pnlReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlReports.Name = "m_pnlReports";
            this.m_pnlReports.TabIndex = 0;
            this.m_tabPageReports.Controls.Add(this.m_pnlReports);
            // 
            // m_pnlReportTop
            // 
            this.m_pnlReportTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlReportTop.Name = "m_pnlReportTop";
            this.m_pnlReportTop.TabIndex = 1;
            this.m_tabPageReports.Controls.Add(this.m_pnlReportTop);
            this.m_pnlReportTop.Height = 60;
            // 
            // m_lblReportPath
            // 
            this.m_lblReportPath.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblReportPath";
            this.m_lblReportPath.Text = "Report Path";
            this.m_lblReportPath.Location = new System.Drawing.Point(6, 11);
            this.m_lblReportPath.Name = "m_lblReportPath";
            this.m_lblReportPath.Size = new System.Drawing.Size(250, 20);
            this.m_lblReportPath.TabIndex = 0;
            this.m_pnlReportTop.Controls.Add(this.m_lblReportPath);
            // 
            // m_txtReportPath
            // 
            this.m_txtReportPath.Location = new System.Drawing.Point(266, 8);
            this.m_txtReportPath.Name = "m_txtReportPath";
            this.m_txtReportPath.Size = new System.Drawing.Size(220, 20);
            this.m_txtReportPath.TabIndex = 1;
            this.m_pnlReportTop.Controls.Add(this.m_txtReportPath);
            // 
            // m_lblCoresuiteReportPath
            // 
            this.m_lblCoresuiteReportPath.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.lblCoresuiteReportPath";
            this.m_lblCoresuiteReportPath.Text = "Coresuite Report Path";
            this.m_lblCoresuiteReportPath.Location = new System.Drawing.Point(6, 37);
            this.m_lblCoresuiteReportPath.Name = "m_lblCoresuiteReportPath";
            this.m_lblCoresuiteReportPath.Size = new System.Drawing.Size(250, 20);
            this.m_lblCoresuiteReportPath.TabIndex = 2;
            this.m_pnlReportTop.Controls.Add(this.m_lblCoresuiteReportPath);
            // 
            // m_txtCoresuiteReportPath
            // 
            this.m_txtCoresuiteReportPath.Location = new System.Drawing.Point(266, 34);
            this.m_txtCoresuiteReportPath.Name = "m_txtCoresuiteReportPath";
            this.m_txtCoresuiteReportPath.Size = new System.Drawing.Size(220, 20);
            this.m_txtCoresuiteReportPath.TabIndex = 3;
            this.m_pnlReportTop.Controls.Add(this.m_txtCoresuiteReportPath);
            // 
            // m_reportsControl
            // 
            this.m_reportsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_reportsControl.Name = "m_reportsControl";
            this.m_reportsControl.TabIndex = 0;
            this.m_pnlReports.Controls.Add(this.m_reportsControl);
            this.m_tabControl.Controls.Add(this.m_tabPageReports);
            // 
            // m_tabPagePrintEvents
            // 
            this.m_tabPagePrintEvents.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPagePrintEvents";
            this.m_tabPagePrintEvents.Text = "Print Events";
            this.m_tabPagePrintEvents.Name = "m_tabPagePrintEvents";
            this.m_tabPagePrintEvents.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPagePrintEvents.TabIndex = 5;
            // 
            // m_printReportEventsControl
            // 
            this.m_printReportEventsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_printReportEventsControl.Name = "m_printReportEventsControl";
            this.m_printReportEventsControl.TabIndex = 0;
            this.m_tabPagePrintEvents.Controls.Add(this.m_printReportEventsControl);
            this.m_tabControl.Controls.Add(this.m_tabPagePrintEvents);
            // 
            // m_tabPageZoneTypes
            // 
            this.m_tabPageZoneTypes.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageZoneTypes";
            this.m_tabPageZoneTypes.Text = "Zone Types";
            this.m_tabPageZoneTypes.Name = "m_tabPageZoneTypes";
            this.m_tabPageZoneTypes.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageZoneTypes.TabIndex = 6;
            // 
            // m_zoneTypesControl
            // 
            this.m_zoneTypesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_zoneTypesControl.Name = "m_zoneTypesControl";
            this.m_zoneTypesControl.TabIndex = 0;
            this.m_tabPageZoneTypes.Controls.Add(this.m_zoneTypesControl);
            this.m_tabControl.Controls.Add(this.m_tabPageZoneTypes);
            // 
            // m_tabPagePageSizes
            // 
            this.m_tabPagePageSizes.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPagePageSizes";
            this.m_tabPagePageSizes.Text = "Page Sizes";
            this.m_tabPagePageSizes.Name = "m_tabPagePageSizes";
            this.m_tabPagePageSizes.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPagePageSizes.TabIndex = 7;
            // 
            // m_pageSizesControl
            // 
            this.m_pageSizesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pageSizesControl.Name = "m_pageSizesControl";
            this.m_pageSizesControl.TabIndex = 0;
            this.m_tabPagePageSizes.Controls.Add(this.m_pageSizesControl);
            this.m_tabControl.Controls.Add(this.m_tabPagePageSizes);
            // 
            // m_tabPageQualityStatus
            // 
            this.m_tabPageQualityStatus.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageQualityStatus";
            this.m_tabPageQualityStatus.Text = "Quality Status";
            this.m_tabPageQualityStatus.Name = "m_tabPageQualityStatus";
            this.m_tabPageQualityStatus.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageQualityStatus.TabIndex = 8;
            // 
            // m_qualityStatusControl
            // 
            this.m_qualityStatusControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_qualityStatusControl.Name = "m_qualityStatusControl";
            this.m_qualityStatusControl.TabIndex = 0;
            this.m_tabPageQualityStatus.Controls.Add(this.m_qualityStatusControl);
            this.m_tabControl.Controls.Add(this.m_tabPageQualityStatus);
            // 
            // m_tabPageReasons
            // 
            this.m_tabPageReasons.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageReasons";
            this.m_tabPageReasons.Text = "Reasons";
            this.m_tabPageReasons.Name = "m_tabPageReasons";
            this.m_tabPageReasons.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageReasons.TabIndex = 9;
            // 
            // m_reasonsControl
            // 
            this.m_reasonsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_reasonsControl.Name = "m_reasonsControl";
            this.m_reasonsControl.TabIndex = 0;
            this.m_tabPageReasons.Controls.Add(this.m_reasonsControl);
            this.m_tabControl.Controls.Add(this.m_tabPageReasons);
            // 
            // m_tabPageHistoryConfig
            // 
            this.m_tabPageHistoryConfig.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageHistoryConfig";
            this.m_tabPageHistoryConfig.Text = "History Config";
            this.m_tabPageHistoryConfig.Name = "m_tabPageHistoryConfig";
            this.m_tabPageHistoryConfig.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageHistoryConfig.TabIndex = 10;
            // 
            // m_historyConfigControl
            // 
            this.m_historyConfigControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_historyConfigControl.Name = "m_historyConfigControl";
            this.m_historyConfigControl.TabIndex = 0;
            this.m_tabPageHistoryConfig.Controls.Add(this.m_historyConfigControl);
            this.m_tabControl.Controls.Add(this.m_tabPageHistoryConfig);
            // 
            // m_tabPageWorkflows
            // 
            this.m_tabPageWorkflows.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageWorkflows";
            this.m_tabPageWorkflows.Text = "Workflows";
            this.m_tabPageWorkflows.Name = "m_tabPageWorkflows";
            this.m_tabPageWorkflows.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageWorkflows.TabIndex = 11;
            // 
            // m_workflowsControl
            // 
            this.m_workflowsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_workflowsControl.Name = "m_workflowsControl";
            this.m_workflowsControl.TabIndex = 0;
            this.m_tabPageWorkflows.Controls.Add(this.m_workflowsControl);
            this.m_tabControl.Controls.Add(this.m_tabPageWorkflows);
            // 
            // m_tabPageExtension
            // 
            this.m_tabPageExtension.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageExtension";
            this.m_tabPageExtension.Text = "Extension";
            this.m_tabPageExtension.Name = "m_tabPageExtension";
            this.m_tabPageExtension.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageExtension.TabIndex = 12;
            // 
            // m_propertyControl
            // 
            this.m_propertyControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_propertyControl.Name = "m_propertyControl";
            this.m_propertyControl.TabIndex = 0;
            this.m_tabPageExtension.Controls.Add(this.m_propertyControl);
            this.m_tabControl.Controls.Add(this.m_tabPageExtension);
            // 
            // m_tabPageConfig
            // 
            this.m_tabPageConfig.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageConfig";
            this.m_tabPageConfig.Text = "Config";
            this.m_tabPageConfig.Name = "m_tabPageConfig";
            this.m_tabPageConfig.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageConfig.TabIndex = 13;
            // 
            // m_configValuesControl
            // 
            this.m_configValuesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_configValuesControl.Name = "m_configValuesControl";
            this.m_configValuesControl.TabIndex = 0;
            this.m_tabPageConfig.Controls.Add(this.m_configValuesControl);
            this.m_tabControl.Controls.Add(this.m_tabPageConfig);
            // 
            // m_tabPageThreePLInvoicing
            // 
            this.m_tabPageThreePLInvoicing.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageThreePLInvoicing";
            this.m_tabPageThreePLInvoicing.Text = "Three PL Invoicing";
            this.m_tabPageThreePLInvoicing.Name = "m_tabPageThreePLInvoicing";
            this.m_tabPageThreePLInvoicing.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageThreePLInvoicing.TabIndex = 14;
            // 
            // m_threePLInvoicingControl
            // 
            this.m_threePLInvoicingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_threePLInvoicingControl.Name = "m_threePLInvoicingControl";
            this.m_threePLInvoicingControl.TabIndex = 0;
            this.m_tabPageThreePLInvoicing.Controls.Add(this.m_threePLInvoicingControl);
            this.m_tabControl.Controls.Add(this.m_tabPageThreePLInvoicing);
            // 
            // m_tabPageArchiving
            // 
            this.m_tabPageArchiving.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageArchiving";
            this.m_tabPageArchiving.Text = "Archiving";
            this.m_tabPageArchiving.Name = "m_tabPageArchiving";
            this.m_tabPageArchiving.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageArchiving.TabIndex = 15;
            // 
            // m_archivingControl
            // 
            this.m_archivingControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_archivingControl.Name = "m_archivingControl";
            this.m_archivingControl.TabIndex = 0;
            this.m_tabPageArchiving.Controls.Add(this.m_archivingControl);
            this.m_tabControl.Controls.Add(this.m_tabPageArchiving);
            // 
            // m_tabPageBeas
            // 
            this.m_tabPageBeas.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageBeas";
            this.m_tabPageBeas.Text = "Beas";
            this.m_tabPageBeas.Name = "m_tabPageBeas";
            this.m_tabPageBeas.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageBeas.TabIndex = 16;
            // 
            // m_beasControl
            // 
            this.m_beasControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_beasControl.Name = "m_beasControl";
            this.m_beasControl.TabIndex = 0;
            this.m_tabPageBeas.Controls.Add(this.m_beasControl);
            this.m_tabControl.Controls.Add(this.m_tabPageBeas);
            // 
            // m_tabPageFeedback
            // 
            this.m_tabPageFeedback.LocalizationKey = "Logex.AddOn.OseCompanyDesigner.tabPageFeedback";
            this.m_tabPageFeedback.Text = "Feedback";
            this.m_tabPageFeedback.Name = "m_tabPageFeedback";
            this.m_tabPageFeedback.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabPageFeedback.TabIndex = 17;
            // 
            // m_feedbackControl
            // 
            this.m_feedbackControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_feedbackControl.Name = "m_feedbackControl";
            this.m_feedbackControl.TabIndex = 0;
            this.m_tabPageFeedback.Controls.Add(this.m_feedbackControl);
            this.m_tabControl.Controls.Add(this.m_tabPageFeedback);
            // 
            // m_tabControl
            // 
            this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            this.m_tabControl.TabIndex = 0;
            // 
            // event handlers
            // 
            this.m_txtReportPath.TextChanged += new System.EventHandler(this.m_txtReportPath_TextChanged);
            this.m_cmbGoodsReceiptsLabel.SelectionChangeCommitted += new System.EventHandler(this.m_cmbGoodsReceiptsLabel_SelectionChangeCommitted);
            this.m_neNumberOfCopiesGoodsReceiptLabel.TextChanged += new System.EventHandler(this.m_neNumberOfCopiesGoodsReceiptLabel_TextChanged);
            this.m_cmbLanguages.SelectionChangeCommitted += new System.EventHandler(this.m_cmbLanguages_SelectionChangeCommitted);
            this.m_cmbShippingLabel.SelectionChangeCommitted += new System.EventHandler(this.m_cmbShippingLabel_SelectionChangeCommitted);
            this.m_neNumberOfCopiesShippingLabel.TextChanged += new System.EventHandler(this.m_neNumberOfCopiesShippingLabel_TextChanged);
            this.m_chbStoreLogisticCarriersOnOneLocation.CheckStateChanged += new System.EventHandler(this.m_chbStoreLogisticCarriersOnOneLocation_CheckStateChanged);
            this.m_txtCompanyLogoLocation.TextChanged += new System.EventHandler(this.m_txtCompanyLogoLocation_TextChanged);
            this.m_neStartRangeSSCC.Enter += new System.EventHandler(this.m_neRangeSSCC_Enter);
            this.m_neEndRangeSSCC.Enter += new System.EventHandler(this.m_neRangeSSCC_Enter);
            this.m_neStartRangeSSCC.TextChanged += new System.EventHandler(this.m_neRangeSSCC_TextChanged);
            this.m_neEndRangeSSCC.TextChanged += new System.EventHandler(this.m_neRangeSSCC_TextChanged);
            this.m_neNumberOfCopiesItemLabel.TextChanged += new System.EventHandler(this.m_neNumberOfCopiesItemLabel_TextChanged);
            this.m_cmbItemLabel.SelectionChangeCommitted += new System.EventHandler(this.m_cmbItemLabel_SelectionChangeCommitted);
            this.m_reportsControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_reportsControl_UserControlChanged);
            this.m_printReportEventsControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_printReportEventsControl_UserControlChanged);
            this.m_zoneTypesControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_zoneTypesControl_UserControlChanged);
            this.m_threePLInvoicingControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_threePLInvoicingControl_UserControlChanged);
            this.m_pageSizesControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_pageSizesControl_UserControlChanged);
            this.m_qualityStatusControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_QualityStatusControl_UserControlChanged);
            this.m_workflowsControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_workflowsControl_UserControlChanged);
            this.m_cmbDefaultQualityStatusSalesReturn.SelectionChangeCommitted += new System.EventHandler(this.m_cmbDefaultQualityStatusSalesReturn_SelectionChangeCommitted);
            this.m_cmbDefaultQualityStatusCycleCounting.SelectionChangeCommitted += new System.EventHandler(this.m_cmbDefaultQualityStatusCycleCounting_SelectionChangeCommitted);
            this.m_cmbQualityStatusLogisticCarriers.SelectionChangeCommitted += new System.EventHandler(this.m_cmbQualityStatusLogisticCarriers_SelectionChangeCommitted);
            this.m_txtDbUsername.TextChanged += new System.EventHandler(this.m_txtDbUsername_TextChanged);
            this.m_txtDbPassword.TextChanged += new System.EventHandler(this.m_txtDbPassword_TextChanged);
            this.m_reasonsControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_reasonsControl_UserControlChanged);
            this.m_historyConfigControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_historyConfigControl_UserControlChanged);
            this.m_cmbPickingForProductionController.SelectionChangeCommitted += new System.EventHandler(this.m_cmbPickingForProductionController_SelectionChangeCommitted);
            this.m_cmbAdditionalExpensesGenerator.SelectionChangeCommitted += new System.EventHandler(this.m_cmbAdditionalExpensesGenerator_SelectionChangeCommitted);
            this.m_tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.m_tabControl_Selecting);
            this.m_chbSelectDriver.CheckStateChanged += new System.EventHandler(this.m_chbSelectDriver_CheckStateChanged);
            this.m_chbSelectLicensePlate.CheckStateChanged += new System.EventHandler(this.m_chbSelectLicensePlate_CheckStateChanged);
            this.m_cmbBestBeforeDateGeneratorProduction.SelectionChangeCommitted += new System.EventHandler(this.m_cmbBestBeforeDateGeneratorProduction_SelectionChangeCommitted);
            this.m_propertyControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_propertyControl_UserControlChanged);
            this.m_chbCountColliAfterPicking.CheckedChanged += new System.EventHandler(this.m_chbCountColliAfterPicking_CheckedChanged);
            this.m_chbCountColliAfterPicking.CheckStateChanged += new System.EventHandler(this.m_chbCountColliAfterPicking_CheckStateChanged);
            this.m_neNumberOfRetriesAfterPicking.TextChanged += new System.EventHandler(this.m_neNumberOfRetriesAfterPicking_TextChanged);
            this.m_txtLocationAfterIncorrectCount.TextChanged += new System.EventHandler(this.m_txtLocationAfterIncorrectCount_TextChanged);
            this.m_cmbDefaultQualityStatusProduction.SelectionChangeCommitted += new System.EventHandler(this.m_cmbDefaultQualityStatusProduction_SelectionChangeCommitted);
            this.m_chbAllowOverPicking.CheckStateChanged += new System.EventHandler(this.m_chbAllowOverPicking_CheckStateChanged);
            this.m_chbGoodsReceiptRequiresSupplierRef.CheckedChanged += new System.EventHandler(this.m_chbGoodsReceiptRequiresSupplierRef_CheckedChanged);
            this.m_txtTordeniaLicenseServer.TextChanged += new System.EventHandler(this.m_txtTordeniaLicenseServer_TextChanged);
            this.m_cmbDefaultQuarantinedQualityStatusReception.SelectionChangeCommitted += new System.EventHandler(this.m_cmbDefaultQuarantinedQualityStatusReception_SelectionChangeCommitted);
            this.m_cmbDefaultReleasedQualityStatusReception.SelectionChangeCommitted += new System.EventHandler(this.m_cmbDefaultReleasedQualityStatusReception_SelectionChangeCommitted);
            this.m_cbAllowPickListProposalExceedOrder.CheckStateChanged += new System.EventHandler(this.m_cbAllowPickListProposalExceedOrder_CheckStateChanged);
            this.m_cmbQualityStatusReturnableItems.SelectionChangeCommitted += new System.EventHandler(this.m_cmbQualityStatusReturnableItems_SelectionChangeCommitted);
            this.m_configValuesControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_configValuesControl_UserControlChanged);
            this.m_chbGoodsReceiptAutoPrintItemLabels.CheckedChanged += new System.EventHandler(this.m_chbGoodsReceiptAskIfPrintArtLabel_CheckedChanged);
            this.BackColorChanged += new System.EventHandler(this.OseCompanyDesigner_BackColorChanged);
            this.m_tabPageConfig.BackColorChanged += new System.EventHandler(this.m_tabPageConfig_BackColorChanged);
            this.m_txtCoresuiteReportPath.TextChanged += new System.EventHandler(this.m_txtCoresuiteReportPath_TextChanged);
            this.m_chbStoreLogisticCarriersOnOneLocation.CheckedChanged += new System.EventHandler(this.m_chbStoreLogisticCarriersOnOneLocation_CheckedChanged);
            this.m_chbMoveAllLogisticCarriersOnReception.CheckStateChanged += new System.EventHandler(this.m_chbMoveAllLogisticCarriersOnReception_CheckStateChanged);
            this.m_chbDoNotLockStockOnPicking.CheckStateChanged += new System.EventHandler(this.m_chbDoNotLockStockOnPicking_CheckStateChanged);
            this.m_chbSelectTrailerNumber.CheckStateChanged += new System.EventHandler(this.m_chbSelectTrailerNumber_CheckStateChanged);
            this.m_chbUseInventoryReturnableItems.CheckStateChanged += new System.EventHandler(this.m_chbUseInventoryReturnableItems_CheckStateChanged);
            this.m_chbSetVatGroupReturnableItems.CheckStateChanged += new System.EventHandler(this.m_chbSetVatGroupReturnableItems_CheckStateChanged);
            this.m_chbDisableItemSelectionInFlows.CheckedChanged += new System.EventHandler(this.m_chbDisableItemSelectionInFlows_CheckedChanged);
            this.m_btnOKSSCC.Click += new System.EventHandler(this.m_btnOKSSCC_Click);
            this.m_chbEmbedNETFormsInSBOForms.CheckStateChanged += new System.EventHandler(this.m_chbEmbedNETFormsInSBOForms_CheckStateChanged);
            this.m_chbCheckToAddReturnableItems.CheckStateChanged += new System.EventHandler(this.m_chbCheckToAddReturnableItems_CheckStateChanged);
            this.m_chbAllowOverPickingCustomerCollect.CheckStateChanged += new System.EventHandler(this.m_chbAllowOverPickingCustomerCollect_CheckStateChanged);
            this.m_chbUsabilityImprovementProgram.CheckStateChanged += new System.EventHandler(this.m_chbUsabilityImprovementProgram_CheckStateChanged);
            this.m_feedbackControl.UserControlChanged += new System.EventHandler<System.EventArgs>(this.m_feedbackControl_UserControlChanged);
            this.m_chbAutoExpandCompany.CheckStateChanged += new System.EventHandler(this.m_chbAutoExpandCompany_CheckStateChanged);
            this.m_chbAutoSelectCompany.CheckStateChanged += new System.EventHandler(this.m_chbAutoSelectCompany_CheckStateChanged);
            // 
            // OseCompanyDesigner
            // 
            this.Controls.Add(this.m_tabControl);
            this.Name = "OseCompanyDesigner";
            this.Size = new System.Drawing.Size(760, 600);
            this.m_tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
