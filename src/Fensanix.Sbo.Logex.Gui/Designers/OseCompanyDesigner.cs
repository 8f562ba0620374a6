/*
 * Edits a TordeniaOseCompany settings record in a tabbed designer and keeps it in step with the
 * screen. ShowDesigner fills the combo boxes, copies company values into the check boxes and text
 * boxes, and has each child settings control load its own data over one shared open connection.
 * While it runs, m_locked is set, so the TextChanged and CheckStateChanged handlers do not write
 * values back; after that, each handler pushes the edited value into TordeniaOseCompany and calls
 * ParentContainer.DataChanged. When the container saves the company, OnOseBaseObjectSaved
 * validates and saves the child controls on the caller's connection, then clears the company
 * provider cache.
 */
namespace Fensanix.Sbo.Logex.Gui.Designers
{
	using System;
	using System.Collections.Generic;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Transactions;
	using System.Windows.Forms;

	using Fensanix.Foundation.CommonUI;
	using Fensanix.Foundation.Data;
    using Fensanix.Foundation.Data.Sbo;
	using Fensanix.Foundation.Data.Sbo.BusinessObjects;
	using Fensanix.Foundation.Data.Sbo.Providers;
	using Fensanix.Foundation.WinGui.Sbo;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.Providers;

	public partial class OseCompanyDesigner : OseBaseDesigner
	{
		/// <summary>
		/// Load guard set for the whole of ShowDesigner. TextChanged and CheckStateChanged handlers
		/// return early while it is true, so values copied in from TordeniaOseCompany are not
		/// written back or reported as edits.
		/// </summary>
		private bool m_locked = false;

		TordeniaSSCC m_sscc = null;

		/// <summary>
		/// Maximum number of characters SSCCTextChangeCheck accepts in an SSCC range box. For
		/// example, 17 digits pass but 18 digits do not.
		/// </summary>
		const int SSCC_LENGTH = 17;

		private System.ComponentModel.IContainer components;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblGoodsReceiptsLabel;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbGoodsReceiptsLabel;
		private Fensanix.Foundation.WinGui.Sbo.NumericEdit m_neNumberOfCopiesGoodsReceiptLabel;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblNumberOfCopiesGoodsReceiptLabel;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblNumberOfCopiesShippingLabel;
		private Fensanix.Foundation.WinGui.Sbo.NumericEdit m_neNumberOfCopiesShippingLabel;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblShippingLabel;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbShippingLabel;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbItemLabel;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblItemLabel;
		private Fensanix.Foundation.WinGui.Sbo.NumericEdit m_neNumberOfCopiesItemLabel;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblNumberOfCopiesItemLabel;
		private Fensanix.Foundation.WinGui.Sbo.TabControl m_tabControl;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageDefaults;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageGeneral;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtCompanyLogoLocation;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblCompanyLogoLocation;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblLanguage;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbLanguages;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbStoreLogisticCarriersOnOneLocation;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageSSCC;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblCurrentSSCC;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_neEndRangeSSCC;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblEndRangeSSCC;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_neCurrentSSCC;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblStartRangeSSCC;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_neStartRangeSSCC;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageReports;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPagePrintEvents;
		private Fensanix.Sbo.Logex.Gui.Controls.PrintReportEventsControl m_printReportEventsControl;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageZoneTypes;
		private Fensanix.Sbo.Logex.Gui.Controls.ZoneTypesControl m_zoneTypesControl;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPagePageSizes;
		private Fensanix.Sbo.Logex.Gui.Controls.PaperSizesControl m_pageSizesControl;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbDefaultQualityStatusSalesReturn;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblQualityStatusSalesReturn;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbDefaultQuarantinedQualityStatusReception;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblDefaultReceptionQuarantinedQualityStatus;
		private System.Windows.Forms.Panel m_pnlReportTop;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblReportPath;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtReportPath;
		private System.Windows.Forms.Panel m_pnlReports;
		private Fensanix.Sbo.Logex.Gui.Controls.ReportsControl m_reportsControl;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageQualityStatus;
		private Fensanix.Sbo.Logex.Gui.Controls.QualityStatusControl m_qualityStatusControl;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblQualityStatusLogisticCarriers;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbQualityStatusLogisticCarriers;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtDbPassword;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblDbPassword;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblDbUserName;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageReasons;
		private Fensanix.Sbo.Logex.Gui.Controls.ReasonsControl m_reasonsControl;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageHistoryConfig;
		private Fensanix.Sbo.Logex.Gui.Controls.HistoryConfigControl m_historyConfigControl;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblAdditionalExpenses;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbAdditionalExpensesGenerator;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageWorkflows;
		private Fensanix.Sbo.Logex.Gui.Controls.WorkflowsControl m_workflowsControl;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbSelectLicensePlate;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbSelectDriver;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageExtension;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageProduction;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblBestBeforeDateGenerator;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbBestBeforeDateGeneratorProduction;
		private Fensanix.Sbo.Logex.Gui.Controls.PropertyControl m_propertyControl;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbCountColliAfterPicking;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtDbUsername;
		private Fensanix.Foundation.WinGui.Sbo.NumericEdit m_neNumberOfRetriesAfterPicking;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblNumberOfRetriesCountingColli;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtLocationAfterIncorrectCount;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblLocationAfterIncorrectCount;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbDefaultQualityStatusProduction;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblQualityStatusProduction;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbAllowOverPicking;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbGoodsReceiptRequiresSupplierRef;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbDefaultQualityStatusCycleCounting;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblQualityStatusCycleCounting;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtTordeniaLicenseServer;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblTordeniaLicenseServer;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbDefaultReleasedQualityStatusReception;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblDefaultReceptionReleasedQualityStatus;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblPickingForProductionController;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbPickingForProductionController;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_cbAllowPickListProposalExceedOrder;
		private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbQualityStatusReturnableItems;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblQSReturnableItems;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageConfig;
		private Fensanix.Sbo.Logex.Gui.Controls.ConfigValuesControl m_configValuesControl;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbGoodsReceiptAutoPrintItemLabels;
		private Fensanix.Foundation.WinGui.Sbo.Label m_lblCoresuiteReportPath;
		private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtCoresuiteReportPath;
		private Fensanix.Foundation.WinGui.Sbo.GroupBox m_gbLogisticCarriers;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbMoveAllLogisticCarriersOnReception;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbDoNotLockStockOnPicking;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbSelectTrailerNumber;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbUseInventoryReturnableItems;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbSetVatGroupReturnableItems;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbDisableItemSelectionInFlows;
		private Fensanix.Foundation.WinGui.Sbo.Button m_btnOKSSCC;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageThreePLInvoicing;
		private Fensanix.Sbo.Logex.Gui.Controls.ThreePLInvoicingControl m_threePLInvoicingControl;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbEmbedNETFormsInSBOForms;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbCheckToAddReturnableItems;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageArchiving;
		private Fensanix.Sbo.Logex.Gui.Controls.ArchivingControl m_archivingControl;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbAllowOverPickingCustomerCollect;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageBeas;
		private Fensanix.Foundation.WinGui.Sbo.TabPage m_tabPageFeedback;
		private Fensanix.Sbo.Logex.Gui.Controls.BeasControl m_beasControl;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbUsabilityImprovementProgram;
		private Fensanix.Sbo.Logex.Gui.Controls.FeedbackControl m_feedbackControl;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbAutoExpandCompany;
		private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbAutoSelectCompany;

		/// <summary>
		/// Last accepted text of whichever SSCC range box has focus; one field serves all boxes
		/// wired to m_neRangeSSCC_Enter and m_neRangeSSCC_TextChanged. Enter resets it to the
		/// focused box's text, so the baseline belongs to that box before the user edits it.
		/// </summary>
		private string m_neRangeSSCCPreviousText = string.Empty;

		#region Win Form Designer

		/// <summary>
		/// InitializeComponent creates the controls that the fields above refer to, so it has to
		/// run before ShowDesigner or any handler touches them.
		/// </summary>
		public OseCompanyDesigner()
		{
            InitializeComponent();
		}

		#endregion

		/// <summary>
		/// Typed view of the base object; the cast throws if the designer is bound to an object
		/// that is not a TordeniaOseCompany.
		/// </summary>
		private TordeniaOseCompany TordeniaOseCompany
		{
			get
			{
				return (TordeniaOseCompany)this.OseBaseObject;
			}
		}

        /// <summary>
        /// Loads every field while m_locked is true, so the TextChanged and CheckStateChanged
        /// handlers do not write the values back into TordeniaOseCompany or report DataChanged for
        /// values that were just read. The finally block clears the lock and restores the cursor
        /// even if a load step throws.
        /// </summary>
        public override void ShowDesigner()
        {
            m_locked = true;
            
            this.TabIndex = 0;
            // The current cursor is kept here so the finally block can put it back after the wait
            // cursor, even if loading throws.
            Cursor cur = Cursor.Current;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The combo boxes are filled before any field is assigned. Each label combo gets
                // its own report key string and the company's stored code for that label.
                LoadDefaultQualityStatusComboBoxes();
                LoadReportsComboBox(m_cmbGoodsReceiptsLabel, "GR-LBL", TordeniaOseCompany.GoodsReceiptLabelCode);
                LoadReportsComboBox(m_cmbShippingLabel, "SH-LBL", TordeniaOseCompany.ShippingLabelCode);
                LoadReportsComboBox(m_cmbItemLabel, "ITM-LBL", TordeniaOseCompany.ItemLabelCode);
                LoadComboPickingForProductionController();
                LoadComboBestBeforeDateGeneratorProduction();
                LoadComboAdditionalExpensesGenerator();
                LoadLanguageComboBox();
                LoadSSCCData();

                // The feedback flag is read once, in its own transaction, before the shared
                // connection below is opened. The same value later drives both the check box and
                // whether the Feedback tab is kept.
                bool useFeedbackSystem = GetUseFeedbackSystem();

                #region General

                this.m_chbStoreLogisticCarriersOnOneLocation.Checked = TordeniaOseCompany.LogisticCarriersStoredOnOneStorageLocation;
                this.m_chbMoveAllLogisticCarriersOnReception.Checked = TordeniaOseCompany.MoveAllLogisticCarriersToStorLocOnReception;
                this.m_chbSelectDriver.Checked = TordeniaOseCompany.SelectDriverOnLoading;
                this.m_chbSelectLicensePlate.Checked = TordeniaOseCompany.SelectLicensePlateOnLoading;
                this.m_txtReportPath.Text = TordeniaOseCompany.ReportPath;
                this.m_txtCoresuiteReportPath.Text = TordeniaOseCompany.CoresuiteReportPath;
                this.m_txtCompanyLogoLocation.Text = TordeniaOseCompany.CompanyLogoLocation;

                // Counts are written as text. Because m_locked is set, the matching TextChanged
                // handlers do not parse them back with Convert.ToInt32 or raise DataChanged.
                this.m_neNumberOfCopiesGoodsReceiptLabel.Text = TordeniaOseCompany.NumberOfCopiesGoodsReceiptLabel.ToString();
                this.m_neNumberOfCopiesShippingLabel.Text = TordeniaOseCompany.NumberOfCopiesShippingLabel.ToString();
                this.m_neNumberOfCopiesItemLabel.Text = TordeniaOseCompany.NumberOfCopiesItemLabel.ToString();

                this.m_txtDbPassword.Text = TordeniaOseCompany.DbPassword;
                this.m_txtDbUsername.Text = TordeniaOseCompany.DbUserName;
                this.m_txtTordeniaLicenseServer.Text = TordeniaOseCompany.SboLicenseServerAddress;
                this.m_chbCountColliAfterPicking.Checked = TordeniaOseCompany.AfterPickingCountColli;
                this.m_neNumberOfRetriesAfterPicking.Text = TordeniaOseCompany.NumberOfRetriesForCountingColli.ToString();
                this.m_txtLocationAfterIncorrectCount.Text = TordeniaOseCompany.LocationCodeWrongCountColli;
                this.m_chbAllowOverPicking.Checked = TordeniaOseCompany.AllowOverPicking;
                this.m_chbAllowOverPickingCustomerCollect.Checked = TordeniaOseCompany.AllowOverPickingCustomerCollect;
                this.m_cbAllowPickListProposalExceedOrder.Checked = TordeniaOseCompany.AllowPickListProposalExceedOrderedQuantity;
                this.m_chbGoodsReceiptRequiresSupplierRef.Checked = TordeniaOseCompany.GoodsReceiptRequiresSupplierRef;
                this.m_chbGoodsReceiptAutoPrintItemLabels.Checked = TordeniaOseCompany.GoodsReceiptAutoPrintItemLabels;
                this.m_chbDoNotLockStockOnPicking.Checked = TordeniaOseCompany.DoNotLockStockOnPicking;
                this.m_chbSelectTrailerNumber.Checked = TordeniaOseCompany.SelectTrailerNumberOnLoading;
                this.m_chbUseInventoryReturnableItems.Checked = TordeniaOseCompany.UseInventoryReturnableItems;
                this.m_chbSetVatGroupReturnableItems.Checked = TordeniaOseCompany.SetVatGroupReturnableItems;
                this.m_chbDisableItemSelectionInFlows.Checked = TordeniaOseCompany.DisableItemSelectionInFlows;
                this.m_chbEmbedNETFormsInSBOForms.Checked = TordeniaOseCompany.EmbedNETFormsInSBOForms;
                this.m_chbCheckToAddReturnableItems.Checked = TordeniaOseCompany.CheckToAddReturnableItems;
                // The checkbox takes the separate feedback configuration value, not a property of
                // TordeniaOseCompany.
                this.m_chbUsabilityImprovementProgram.Checked = useFeedbackSystem;
                this.m_chbAutoSelectCompany.Checked = TordeniaOseCompany.AutoSelectCompany;
                this.m_chbAutoExpandCompany.Checked = TordeniaOseCompany.AutoExpandCompany;
             
                #endregion

                // One open connection is shared by every child LoadData call in this block and is
                // disposed when the block ends. Each child control gets the parent's
                // ScreenLocalizer just before its LoadData call.
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {
                    this.m_reportsControl.ScreenLocalizer = this.ParentContainer.ScreenLocalizer;
                    this.m_reportsControl.LoadData(dbConn);

                    this.m_propertyControl.ScreenLocalizer = this.ParentContainer.ScreenLocalizer;
                    this.m_propertyControl.LoadData(dbConn);

                    this.m_printReportEventsControl.ScreenLocalizer = this.ParentContainer.ScreenLocalizer;
                    this.m_printReportEventsControl.LoadData(dbConn);

                    this.m_zoneTypesControl.ScreenLocalizer = this.ParentContainer.ScreenLocalizer;
                    this.m_zoneTypesControl.LoadData(dbConn);

                    this.m_pageSizesControl.ScreenLocalizer = this.ParentContainer.ScreenLocalizer;
                    this.m_pageSizesControl.LoadData(dbConn);

                    this.m_qualityStatusControl.ScreenLocalizer = this.ParentContainer.ScreenLocalizer;
                    this.m_qualityStatusControl.LoadData(dbConn);

                    this.m_reasonsControl.ScreenLocalizer = this.ParentContainer.ScreenLocalizer;
                    this.m_reasonsControl.LoadData(dbConn);

                    this.m_threePLInvoicingControl.ScreenLocalizer = this.ParentContainer.ScreenLocalizer;
                    this.m_threePLInvoicingControl.LoadData(dbConn);

                    this.m_configValuesControl.ScreenLocalizer = this.ParentContainer.ScreenLocalizer;
                    this.m_configValuesControl.LoadData(dbConn);

                    this.m_feedbackControl.ScreenLocalizer = this.ParentContainer.ScreenLocalizer;
                    this.m_feedbackControl.LoadData(dbConn);

                    // The Beas tab is removed on every call. The Feedback tab is removed only when
                    // the usability improvement flag read above is false. ControlCollection.Remove
                    // ignores a page that is no longer in the collection, so a repeated call does
                    // not fail.
                    this.m_tabControl.Controls.Remove(this.m_tabPageBeas);
                    if (!useFeedbackSystem) 
                    {
                        this.m_tabControl.Controls.Remove(this.m_tabPageFeedback);
                    }
                }

                // Runs after all values are loaded, so the scroll height is based on the final
                // control layout of the two longest tabs.
                SetAutoScrollMinHeight(this.m_tabPageGeneral);
                SetAutoScrollMinHeight(this.m_tabPageDefaults);
            }
            finally
            {
                Cursor.Current = cur;
                this.m_locked = false;
            }
        }

        /// <summary>
        /// Reads UsabilityImprovementProgram from the first feedback configuration record, inside a
        /// new TransactionScope with its own connection. scope.Complete is called before returning
        /// so the scope commits rather than rolls back when it is disposed.
        /// </summary>
        private bool GetUseFeedbackSystem()
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {                    
                    var feedbackConfigProvider = new TordeniaFeedbackConfigurationProvider(dbConn);
                    bool usabilityImprovementProgram = feedbackConfigProvider.GetFirstBO().UsabilityImprovementProgram;

                    scope.Complete();
                    return usabilityImprovementProgram;
                }
            }
        }

        /// <summary>
        /// This is required because autoscroll of TabPage works on the secondlevel container of the available controls
        /// </summary>
        private void SetAutoScrollMinHeight(System.Windows.Forms.Panel panel)
        {
            // The height starts at 0, so a panel with no child controls gets a minimum scroll
            // height of 0.
            int height = 0;

            // find maximum control height
            foreach (Control ctrl in panel.Controls)
            {
                // The lowest bottom edge among the child controls sets the height. For example,
                // controls at Top 10 with Height 20 and at Top 300 with Height 25 give max(30,
                // 325) = 325.
                height = Math.Max(height, ctrl.Top + ctrl.Height);
            }

            // Only the height changes; the panel's existing minimum scroll width is kept.
            panel.AutoScrollMinSize = new Size(panel.AutoScrollMinSize.Width, height);
        }

        /// <summary>
        /// Does a read-modify-write of the first feedback configuration record, setting
        /// UsabilityImprovementProgram and saving it through UpdateBO. It uses its own
        /// TransactionScope and connection, and the update commits only if Complete is reached.
        /// </summary>
        private void SetUseFeedbackSystem(bool useFeedbackSystem)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {                    
                    var feedbackConfigProvider = new TordeniaFeedbackConfigurationProvider(db);
                    var feedBackConfigBO = feedbackConfigProvider.GetFirstBO();
                    feedBackConfigBO.UsabilityImprovementProgram = useFeedbackSystem;
                    feedbackConfigProvider.UpdateBO(feedBackConfigBO);
                    scope.Complete();
                }
            }
        }

        private void m_txtReportPath_TextChanged( object sender, EventArgs e )
        {
            // This same lock check opens every text and check box handler below, so that
            // ShowDesigner's assignments do not flow back into TordeniaOseCompany.
            if ( this.m_locked )
            {
                return;
            }

            this.TordeniaOseCompany.ReportPath = this.m_txtReportPath.Text;
            this.ParentContainer.DataChanged();
        }

        /// <summary>
        /// SelectionChangeCommitted is raised only when the user picks an item, not when code sets
        /// the selection, so no m_locked check is needed. A null selection is ignored; otherwise
        /// the Key of the ComboBoxItemKeyName is stored.
        /// </summary>
        private void m_cmbGoodsReceiptsLabel_SelectionChangeCommitted( object sender, EventArgs e )
        {
            if ( m_cmbGoodsReceiptsLabel.SelectedItem != null )
            {
                this.TordeniaOseCompany.GoodsReceiptLabelCode = ((ComboBoxItemKeyName)this.m_cmbGoodsReceiptsLabel.SelectedItem).Key;
                this.ParentContainer.DataChanged();
            }
        }

        private void m_neNumberOfCopiesGoodsReceiptLabel_TextChanged( object sender, EventArgs e )
        {
            if ( this.m_locked )
            {
                return;
            }

            // Empty text maps to 0; otherwise the text is parsed with Convert.ToInt32. For
            // example, "3" stores 3 and "" stores 0.
            if ( !String.IsNullOrEmpty( this.m_neNumberOfCopiesGoodsReceiptLabel.Text ) )
            {
                this.TordeniaOseCompany.NumberOfCopiesGoodsReceiptLabel = Convert.ToInt32( this.m_neNumberOfCopiesGoodsReceiptLabel.Text );
            }
            else
            {
                this.TordeniaOseCompany.NumberOfCopiesGoodsReceiptLabel = 0;
            }

            this.ParentContainer.DataChanged();
        }

        /// <summary>
        /// Stores the Key of the selected language item. This handler follows the same user-only
        /// SelectionChangeCommitted rule as the label combos.
        /// </summary>
        private void m_cmbLanguages_SelectionChangeCommitted( object sender, EventArgs e )
        {
            if ( m_cmbLanguages.SelectedItem != null )
            {
                this.TordeniaOseCompany.LanguageCode = ((ComboBoxItemKeyName)this.m_cmbLanguages.SelectedItem).Key;
                this.ParentContainer.DataChanged();
            }
        }

        private void m_cmbShippingLabel_SelectionChangeCommitted( object sender, EventArgs e )
        {
            if ( m_cmbShippingLabel.SelectedItem != null )
            {
                this.TordeniaOseCompany.ShippingLabelCode = ((ComboBoxItemKeyName)this.m_cmbShippingLabel.SelectedItem).Key;
                this.ParentContainer.DataChanged();
            }
        }

        private void m_neNumberOfCopiesShippingLabel_TextChanged( object sender, EventArgs e )
        {
            if ( this.m_locked )
            {
                return;
            }

            // The shipping label count follows the goods receipt rule: empty text stores 0,
            // otherwise Convert.ToInt32 parses the text.
            if ( !String.IsNullOrEmpty( this.m_neNumberOfCopiesShippingLabel.Text ) )
            {
                this.TordeniaOseCompany.NumberOfCopiesShippingLabel = Convert.ToInt32( this.m_neNumberOfCopiesShippingLabel.Text );
            }
            else
            {
                this.TordeniaOseCompany.NumberOfCopiesShippingLabel = 0;
            }

            this.ParentContainer.DataChanged();
        }

        private void m_chbStoreLogisticCarriersOnOneLocation_CheckStateChanged( object sender, EventArgs e )
        {
            if ( this.m_locked )
            {
                return;
            }

            // Copies the check box state straight into the company flag and marks the container
            // dirty.
            this.TordeniaOseCompany.LogisticCarriersStoredOnOneStorageLocation = this.m_chbStoreLogisticCarriersOnOneLocation.Checked;
            this.ParentContainer.DataChanged();
        }

        private void m_txtCompanyLogoLocation_TextChanged( object sender, EventArgs e )
        {
            if ( this.m_locked )
            {
                return;
            }

            // An emptied logo location is stored as null rather than as an empty string.
            if ( string.IsNullOrEmpty( this.m_txtCompanyLogoLocation.Text ) )
            {
                this.TordeniaOseCompany.CompanyLogoLocation = null;
            }
            else
            {
                this.TordeniaOseCompany.CompanyLogoLocation = this.m_txtCompanyLogoLocation.Text;
            }

            this.ParentContainer.DataChanged();
        }

        /// <summary>
        /// Validate an SSCC field object given string input value
        /// - only allows string of max. 17 length
        /// - only digits
        /// When the validation is unsuccessful the previous value of the text is returned
        /// </summary>
        private string SSCCTextChangeCheck(string currentText, string previous)
        {
            // An input passes only if it has at most SSCC_LENGTH characters and every character is
            // a digit. An empty string passes, because it is short enough and has no characters to
            // reject. For example, with previous "123", "12x3" returns "123" and "1234" returns
            // "1234".
            if (currentText.Length <= SSCC_LENGTH)
            {
                foreach (char ch in currentText)
                {
                    if (!Char.IsDigit(ch))
                        return previous;
                }
                return currentText;
            }
            else
            {
                return previous;
            }
        }

        private void m_neRangeSSCC_Enter(object sender, EventArgs e)
        {
            // The sender is cast with as, so the handler expects to be attached only to this
            // TextBox type.
            Fensanix.Foundation.WinGui.Sbo.TextBox thisTextBox = sender as Fensanix.Foundation.WinGui.Sbo.TextBox;

            m_neRangeSSCCPreviousText = thisTextBox.Text;
        }

        private void m_neRangeSSCC_TextChanged(object sender, EventArgs e)
        {
            Fensanix.Foundation.WinGui.Sbo.TextBox thisTextBox = sender as Fensanix.Foundation.WinGui.Sbo.TextBox;

            // A changed text is validated, and the box is set back to the last accepted value if
            // it fails. Setting Text raises TextChanged again, but then Text equals
            // m_neRangeSSCCPreviousText, so the block is skipped and there is no loop. For
            // example, typing "12x" after "12" restores "12".
            if (thisTextBox.Text != m_neRangeSSCCPreviousText)
            {
                m_neRangeSSCCPreviousText = SSCCTextChangeCheck(thisTextBox.Text, m_neRangeSSCCPreviousText);
                thisTextBox.Text = m_neRangeSSCCPreviousText;
            }

            // The digit filter above runs even while loading. Only enabling the SSCC OK button is
            // held back until m_locked is cleared.
            if (m_locked)
                return;

            // Any change outside loading enables the OK button, including a keystroke the filter
            // rejected.
            this.m_btnOKSSCC.Enabled = true;
        }

		public override void OnOseBaseObjectSaved(TordeniaDbConnection dbConn)
		{
			// The base save runs first. Then every listed child control's ValidateData runs before
			// any SaveData, all on the caller's connection.
			base.OnOseBaseObjectSaved(dbConn);
			this.m_reportsControl.ValidateData(dbConn);
			this.m_propertyControl.ValidateData(dbConn);
			this.m_printReportEventsControl.ValidateData(dbConn);
			this.m_zoneTypesControl.ValidateData(dbConn);
			this.m_pageSizesControl.ValidateData(dbConn);
			this.m_qualityStatusControl.ValidateData(dbConn);
			this.m_reasonsControl.ValidateData(dbConn);
			this.m_threePLInvoicingControl.ValidateData(dbConn);

			// The history configuration control is validated, and later saved, only when its
			// ScreenLocalizer is the same instance as the parent's. ShowDesigner does not assign
			// it one.
			if (m_historyConfigControl.ScreenLocalizer == ParentContainer.ScreenLocalizer)
			{
				this.m_historyConfigControl.ValidateData(dbConn);
			}

			this.m_reportsControl.SaveData(dbConn);
			this.m_propertyControl.SaveData(dbConn);
			this.m_printReportEventsControl.SaveData(dbConn);
			this.m_zoneTypesControl.SaveData(dbConn);
			this.m_pageSizesControl.SaveData(dbConn);
			this.m_qualityStatusControl.SaveData(dbConn);
			this.m_reasonsControl.SaveData(dbConn);
			this.m_threePLInvoicingControl.SaveData(dbConn);
			// The feedback control is saved here without a preceding ValidateData call, as is
			// m_configValuesControl below.
			this.m_feedbackControl.SaveData(dbConn);

			if (m_historyConfigControl.ScreenLocalizer == ParentContainer.ScreenLocalizer)
			{
				this.m_historyConfigControl.SaveData(dbConn);
			}

			this.m_configValuesControl.SaveData(dbConn);				
			
			// The provider's static cache is cleared only after all child data has been saved.
			Fensanix.Sbo.Logex.Data.Providers.TordeniaOseCompanyProvider.ClearCache();
		}
		
		private void m_neNumberOfCopiesItemLabel_TextChanged(object sender, EventArgs e)
		{
			if (this.m_locked)
			{
				return;
			}
			// The item label count follows the other count handlers: empty text stores 0,
			// otherwise Convert.ToInt32 parses the text.
			if (!String.IsNullOrEmpty(this.m_neNumberOfCopiesItemLabel.Text))
			{
				this.TordeniaOseCompany.NumberOfCopiesItemLabel = Convert.ToInt32(this.m_neNumberOfCopiesItemLabel.Text);
			}
			else
			{
				this.TordeniaOseCompany.NumberOfCopiesItemLabel = 0;
			}
			this.ParentContainer.DataChanged();
		}

		private void m_cmbItemLabel_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// As with the other label combos, only a non-null user selection stores its Key and
			// marks the container dirty.
			if (this.m_cmbItemLabel.SelectedItem != null)
			{
				this.TordeniaOseCompany.ItemLabelCode = ((ComboBoxItemKeyName)this.m_cmbItemLabel.SelectedItem).Key;
				this.ParentContainer.DataChanged();
			}
		}

        /// <summary>
        /// The child control handlers below only forward a UserControlChanged event to
        /// ParentContainer.DataChanged. They have no m_locked check, so any change a child raises
        /// marks the container dirty.
        /// </summary>
        private void m_reportsControl_UserControlChanged(object sender, EventArgs e)
        {
            this.ParentContainer.DataChanged();
        }

        private void m_printReportEventsControl_UserControlChanged(object sender, EventArgs e)
        {
            this.ParentContainer.DataChanged();
        }

        private void m_zoneTypesControl_UserControlChanged(object sender, EventArgs e)
        {
            this.ParentContainer.DataChanged();
        }

        private void m_threePLInvoicingControl_UserControlChanged(object sender, EventArgs e)
        {
            this.ParentContainer.DataChanged();
        }

        private void m_pageSizesControl_UserControlChanged(object sender, EventArgs e)
        {
            this.ParentContainer.DataChanged();
        }

        private void m_QualityStatusControl_UserControlChanged(object sender, EventArgs e)
        {
            this.ParentContainer.DataChanged();
        }

        /// <summary>
        /// The workflows control reports changes here, but OnOseBaseObjectSaved neither validates
        /// nor saves it.
        /// </summary>
        private void m_workflowsControl_UserControlChanged(object sender, EventArgs e)
        {
            this.ParentContainer.DataChanged();
        }
	}
}
