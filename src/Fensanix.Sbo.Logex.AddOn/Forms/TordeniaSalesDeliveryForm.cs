/*
 * Extends a form with type ID "140" with delivery-specific buttons on top of the select-stock base
 * form: print, serial numbers and show picklists. Initialize creates the buttons disabled or
 * hidden, and the load, menu and item events then switch them on as the header DocEntry and the
 * line item codes allow. Each click handler reads the header DocEntry from the ODLN data source
 * and runs its queries inside its own transaction scope and Sbo connection. It then opens a
 * follow-up form. OnResize places the added buttons under the lines matrix and beside the Cancel
 * button, mirrored for right-to-left layouts.
 */
#region Using Directives

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.AddOn.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Gui;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Transactions;
using SBO_SAPbouiCOM = SAPbouiCOM;
#endregion

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    [SboForm(SboFormLoadType.LogicOnly, "140")]
    public class TordeniaSalesDeliveryForm : TordeniaSelectStockButtonFormBase
    {
        #region Defs

        private static class Defs
        {
            public const string OK_BUTTON_ID = "1";
            public const string CANCEL_BUTTON_ID = "2";
            /// <summary>
            /// Copy-from combo box that the Show Picklists button is sized, placed and linked
            /// against.
            /// </summary>
            public const string COMBOBOX_COPY_FROM_ID = "10000330";
            public const string PRINT_SALES_DELIVERY_BUTTON_ID = "TORDENIA_00001";
            public const string SERIAL_NUMBER_BUTTON_ID = "TORDENIA_00002";
            public const string BTN_SHOW_PICKLISTS_ID = "TORDENIA_00003";
            /// <summary>
            /// Row offset passed to every read of the ODLN header data source, so the header values
            /// always come from its first record.
            /// </summary>
            public const int DOC_ENTRY_DATA_TABLE_INDEX = 0;
            /// <summary>
            /// Gap in pixels kept between neighbouring buttons by Initialize and OnResize.
            /// </summary>
            public const int SPACING_BUTTONS = 5;
            public const string LINES_MATRIX_ID = "38";
            public const string LINES_MATRIX_QUANTITY_ID = "11";
            public const string LINES_MATRIX_ITEMCODE_ID = "1";
        }
        #endregion
        #region Controls

        private SboButton m_cancelButton;
        private SboButton m_btnPrintSalesDeliveryDocument;
        private SboButton m_btnSerialNumberDocument;
        private SboButton m_btnShowPickLists;
        #endregion

        #region Abstract property implementations
        /// <summary>
        /// Column IDs handed to the base class so its select-stock logic finds the item, warehouse,
        /// quantity and UoM columns in matrix "38".
        /// </summary>
        protected override string m_linesMatrixItemCodeColumnID
        {
            get
            {
                return Defs.LINES_MATRIX_ITEMCODE_ID;
            }
        }

        protected override string m_linesMatrixWarehouseColumnID
        {
            get
            {
                return "24";
            }
        }

        protected override string m_linesMatrixQuantityColumnID
        {
            get
            {
                return "10002117";
            }
        }

        protected override string m_btnSelectStockLocalizationKey
        {
            get
            {
                return "Logex.AddOn.SalesDeliveryForm.BtnSelectStock";
            }
        }

        protected override string m_linesMatrixUomCodeColumnID
        {
            get
            {
                return "1470002145";
            }
        }

        protected override string m_linesMatrixLineQuantityColumnID
        {
            get
            {
                return Defs.LINES_MATRIX_QUANTITY_ID;
            }
        }

        protected override string m_linesMatrixID
        {
            get
            {
                return Defs.LINES_MATRIX_ID;
            }
        }
        #endregion

        #region c-tor
        public TordeniaSalesDeliveryForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }
        #endregion

        #region Public override methods

        public override void Initialize()
        {
            // The inherited select-stock button and lines matrix are read below, so base
            // initialization must come before them.
            base.Initialize();

            SboComboBox comboBoxCopyFrom = Controls.Get<SboComboBox>(Defs.COMBOBOX_COPY_FROM_ID);

            m_cancelButton = Controls.Get<SboButton>(Defs.CANCEL_BUTTON_ID);

            m_btnPrintSalesDeliveryDocument = Controls.Add<SboButton>(Defs.PRINT_SALES_DELIVERY_BUTTON_ID);
            m_btnPrintSalesDeliveryDocument.Left = 320;
            m_btnPrintSalesDeliveryDocument.Width = 130;
            m_btnPrintSalesDeliveryDocument.LocalizationKey = "Logex.AddOn.SalesDeliveryForm.BtnPrintDeliveryDocument";
            m_btnPrintSalesDeliveryDocument.Caption = "Print delivery document";
            // Stays disabled until LoadData finds a non-empty DocEntry, so a document that has not
            // been saved cannot be printed.
            m_btnPrintSalesDeliveryDocument.Enabled = false;
            m_btnPrintSalesDeliveryDocument.Click += m_printSalesDeliveryDocumentButton_Click;

            // Kept disabled until IsThereAnyRowWithFilledItemCode finds a line with an item code,
            // which the load, menu and item events recheck.
            m_btnSelectStock.Enabled = false;

            m_btnSerialNumberDocument = Controls.Add<SboButton>(Defs.SERIAL_NUMBER_BUTTON_ID);
            // Placed right after the select-stock button; with Left 10 and Width 100 it starts at
            // 10 + 100 + 5 = 115.
            m_btnSerialNumberDocument.Left = m_btnSelectStock.Left + m_btnSelectStock.Width + Defs.SPACING_BUTTONS;
            m_btnSerialNumberDocument.Top = m_btnSelectStock.Top;
            m_btnSerialNumberDocument.Width = 130;
            m_btnSerialNumberDocument.LocalizationKey = "Logex.AddOn.SalesDeliveryForm.BtnSerialNumber";
            m_btnSerialNumberDocument.Caption = "Serial numbers";
            // Hidden until LoadData's query returns at least one line with serial numbers.
            m_btnSerialNumberDocument.Visible = false;
            m_btnSerialNumberDocument.Click += m_serialNumberDocument_Click;

            m_btnShowPickLists = Controls.Add<SboButton>(TordeniaSalesDeliveryForm.Defs.BTN_SHOW_PICKLISTS_ID);
            m_btnShowPickLists.Size = new Size(120, comboBoxCopyFrom.Height);
            // Height matches the combo box; with a multiplier of 1 the 120-pixel button sits 125
            // pixels left of the combo, leaving a 5-pixel gap, and the direction mirrors with the
            // multiplier.
            m_btnShowPickLists.Location = comboBoxCopyFrom.Location + new Size(TextDirectionMultiplier() * (-125), 0);
            m_btnShowPickLists.LinkTo = Defs.COMBOBOX_COPY_FROM_ID;
            m_btnShowPickLists.Caption = "Show Picklists";
            m_btnShowPickLists.LocalizationKey = "Logex.AddOn.SalesDelivery.BtnOpenPickLists";
            m_btnShowPickLists.AffectsFormMode = false;
            m_btnShowPickLists.Click += m_btnShowPickLists_Click;
            // visible only in OK mode
            m_btnShowPickLists.InternalSboItemObject.SetAutoManagedAttribute(SBO_SAPbouiCOM.BoAutoManagedAttr.ama_Visible, (int)SBO_SAPbouiCOM.BoAutoFormMode.afm_All, SBO_SAPbouiCOM.BoModeVisualBehavior.mvb_False);
            // The first call hides the button in all modes and this one then turns visibility back
            // on for OK mode only, so the calls must stay in this order.
            m_btnShowPickLists.InternalSboItemObject.SetAutoManagedAttribute(SBO_SAPbouiCOM.BoAutoManagedAttr.ama_Visible, (int)SBO_SAPbouiCOM.BoAutoFormMode.afm_Ok, SBO_SAPbouiCOM.BoModeVisualBehavior.mvb_True);

            // Lays out the new buttons once now, because they were created after the base layout
            // ran.
            OnResize();
        }

        private void m_btnShowPickLists_Click(object sender, SboButtonEventArgs e)
        {
            using (new Freezer(this))
            {
                // Convert.ToInt32 throws on a non-numeric value, unlike the TryParse the other
                // handlers use, so this handler depends on the button being shown only in OK mode.
                var docEntry = Convert.ToInt32(this.DBDataSources.Get("ODLN").GetValue("DocEntry", Defs.DOC_ENTRY_DATA_TABLE_INDEX));
                List<int> pickListDocEntries = new List<int>();
                // Collects, as flags, the stores the found picklists came from, so the opened form
                // can be told where to read them.
                ArchiveUse usedDataSources = ArchiveUse.None;
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                    {
                        TordeniaParameterValue isPickListArchivedParameter;
                        // Reads both live and archived data only when the "AC-SDPLA" parameter
                        // exists and its value is true; otherwise it reads live data only.
                        var archiveUse = new TordeniaGeneralProvider(db).GetParametersForArchiving().TryGetValue("AC-SDPLA", out isPickListArchivedParameter) && (bool)isPickListArchivedParameter.ParameterValueObject ? ArchiveUse.Live | ArchiveUse.Archive : ArchiveUse.Live;

                        using (var dt = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetPickListsOnSalesDelivery(docEntry, db.DbTool, ArchivingInfo.GI.Derive(archiveUse)), db, null))
                        {
                            while (!dt.EoF)
                            {
                                pickListDocEntries.Add(dt.GetTypedValue<int>("PickListLineDocEntry"));
                                // Each row carries a dataSource tag; "LIVE" and "ARCH" add their
                                // flag, and any other value adds nothing.
                                switch (dt["dataSource"].ToString())
                                {
                                    case "LIVE":
                                        usedDataSources |= ArchiveUse.Live;
                                        break;
                                    case "ARCH":
                                        usedDataSources |= ArchiveUse.Archive;
                                        break;
                                    default:
                                        break;
                                }
                                dt.MoveNext();
                            }
                        }
                    }
                    // The query work ends and the scope completes before any form opens, so the
                    // follow-up form runs outside this connection.
                    scope.Complete();
                }
                // The list is not de-duplicated, so the count is of returned rows: none gives an
                // error message, one opens that picklist directly, and more open the proposal form
                // with all of them.
                if (pickListDocEntries.Count == 0)
                {
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoPickListsFound", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                }
                else if (pickListDocEntries.Count == 1)
                {
                    TordeniaFormFactory.Me.CreateTordeniaPickListForm(this, usedDataSources, pickListDocEntries[0]);
                }
                else
                {
                    TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(this, true, usedDataSources, null, pickListDocEntries);
                }
            }
        }

        void m_serialNumberDocument_Click(object sender, SboButtonEventArgs e)
        {
            using (new Freezer(this))
            {
                int docEntry;
                // A DocEntry that is empty or not numeric leaves the handler silently.
                if (int.TryParse(this.DBDataSources.Get("ODLN").GetValue(0, Defs.DOC_ENTRY_DATA_TABLE_INDEX), out docEntry))
                {
                    // The selected matrix row is used directly as the DLN1 offset; a negative
                    // result, meaning no selected line, makes the handler do nothing.
                    var firstSelectedRow = m_linesMatrix.GetFirstSelectedMatrixRow();
                    int lineNum;
                    if (firstSelectedRow >= 0 && int.TryParse(this.DBDataSources.Get("DLN1").GetValue("LineNum", firstSelectedRow), out lineNum))
                    {
                        string itemCode = this.DBDataSources.Get("DLN1").GetValue("ItemCode", firstSelectedRow);
                        string sboWhsCode = this.DBDataSources.Get("DLN1").GetValue("WhsCode", firstSelectedRow);
                        bool hasSelectedItemSerialNumbers = false;
                        using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            using (TordeniaDbConnection db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                            {
                                var tordeniaItemAllConnection = new TordeniaItemAllConnectionsProvider(db);
                                // The item counts as serialized if either its SAP serial-number
                                // flag or its own serial-number flag is set.
                                hasSelectedItemSerialNumbers = tordeniaItemAllConnection.GetCachedItemInfo(itemCode).HasSAPSerialNumber || tordeniaItemAllConnection.GetCachedItemInfo(itemCode).HasSerialNumber;
                            }
                            scope.Complete();
                        }
                        if (hasSelectedItemSerialNumbers)
                        {
                            var tordeniaSerialNumberForm = new TordeniaSerialNumberLinkToDocumentForm(Parent, SboApplicationHelper.GetUniqueID(), this);
                            tordeniaSerialNumberForm.DocEntry = docEntry;
                            tordeniaSerialNumberForm.LineNum = lineNum;
                            tordeniaSerialNumberForm.ItemCode = itemCode;
                            tordeniaSerialNumberForm.SboWhsCode = sboWhsCode;
                            tordeniaSerialNumberForm.BaseType = TordeniaSerialNumberFormBaseTypes.SalesDelivery;
                            // The form opens for an already saved line, with changes to the links
                            // turned off.
                            tordeniaSerialNumberForm.AllowChanges = false;
                            Parent.AddUserForm(tordeniaSerialNumberForm);
                        }
                    }
                }
            }
        }

        void m_printSalesDeliveryDocumentButton_Click(object sender, SboButtonEventArgs e)
        {
            using (new Freezer(this))
            {
                int docEntry;
                // The report form is keyed by the numeric DocEntry; a non-numeric value opens
                // nothing.
                if (int.TryParse(this.DBDataSources.Get("ODLN").GetValue(0, Defs.DOC_ENTRY_DATA_TABLE_INDEX), out docEntry))
                {
                    var form = new TordeniaSelectReportForm(this.Parent, null);
                    form.ReportType = SelectReportType.SalesDeliveryNoteReports;
                    form.Key = docEntry;
                    this.Parent.AddUserForm(form);
                }
            }
        }

        /// <summary>
        /// Called after each data load to sync the print and serial buttons with the loaded header.
        /// </summary>
        private void LoadData()
        {
            // An empty DocEntry disables printing and leaves the serial button's visibility
            // unchanged.
            if (string.IsNullOrEmpty(this.DBDataSources.Get("ODLN").GetValue(0, Defs.DOC_ENTRY_DATA_TABLE_INDEX)))
            {
                m_btnPrintSalesDeliveryDocument.Enabled = false;
                return;
            }

            m_btnPrintSalesDeliveryDocument.Enabled = true;

            int docEntry;
            // A non-empty but non-numeric DocEntry keeps printing enabled and skips the
            // serial-number query.
            if (int.TryParse(this.DBDataSources.Get("ODLN").GetValue(0, Defs.DOC_ENTRY_DATA_TABLE_INDEX), out docEntry))
            {
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                    {
                        string getSAPSerialNumbersNotificationQuery = SboCommands.GetQueryGetSAPDocumentLinesWithSerialNumbers(docEntry, "ODLN", "DLN1", db.DbCultureInfo, db.DbTool);
                        using (var dt = SboRecordsetHelper.RunQuery(s_log, getSAPSerialNumbersNotificationQuery, db, null))
                        {
                            // The button becomes visible as soon as the query returns any row and
                            // is hidden when it returns none.
                            m_btnSerialNumberDocument.Visible = (!dt.EoF);
                        }
                    }
                    scope.Complete();
                }
            }
        }

        protected override void OnDataLoad(SboForm sboForm, FormDataEventArgs e)
        {
            base.OnDataLoad(sboForm, e);

            // Only the after-action pass is handled, when the data sources already hold the loaded
            // document.
            if (!e.BeforeAction)
                LoadData();
        }

        protected override void OnFormLoad(SboForm sender, CancelEventArgs e)
        {
            base.OnFormLoad(sender, e);

            // Only in Add mode is the select-stock button enabled from the current rows; in other
            // modes it keeps the state set in Initialize.
            if (this.FormMode == SboFormMode.Add)
            {
                m_btnSelectStock.Enabled = IsThereAnyRowWithFilledItemCode();
            }
        }

        protected override void OnAllMenuEvents(MenuEventArgs e)
        {
            base.OnAllMenuEvents(e);

            if (!e.BeforeAction)
            {
                // After every menu action the select-stock state is recomputed, because actions
                // such as adding or removing lines change the matrix.
                m_btnSelectStock.Enabled = IsThereAnyRowWithFilledItemCode();

                // Hides the serial button when the header has no DocEntry, since LoadData returns
                // before it sets the visibility in that case.
                if (string.IsNullOrEmpty(this.DBDataSources.Get("ODLN").GetValue(0, Defs.DOC_ENTRY_DATA_TABLE_INDEX)))
                {
                    m_btnSerialNumberDocument.Visible = false;
                }
            }
        }

        protected override void OnAllItemEvents(ItemEventArgs e)
        {
            base.OnAllItemEvents(e);

            if (!e.BeforeAction)
            {
                // After every item event the select-stock state is recomputed, so typing or
                // clearing an item code updates the button at once.
                m_btnSelectStock.Enabled = IsThereAnyRowWithFilledItemCode();
            }
        }

        /// <summary>
        /// Scans visual rows from 1 to VisualRowCount and stops at the first non-empty item code
        /// cell; an empty matrix returns false.
        /// </summary>
        private bool IsThereAnyRowWithFilledItemCode()
        {
            bool result = false;

            for (int i = 1, count = m_linesMatrix.VisualRowCount; i <= count; i++)
            {
                if (!String.IsNullOrEmpty(m_linesMatrix.GetCell<SboMatrixEditTextCell>(Defs.LINES_MATRIX_ITEMCODE_ID, i).Value))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        protected override void OnResize()
        {
            using (new Freezer(this))
            {
                base.OnResize();

                // Returns early when Initialize has not yet created the added buttons, because the
                // base can resize the form before then.
                if(m_btnPrintSalesDeliveryDocument == null)
                {
                    return;
                }
                if (RightToLeft())
                {
                    // Right-to-left layout: select-stock is aligned to the matrix's right edge,
                    // serial numbers sits 5 pixels to its left, and print sits 5 pixels left of
                    // Cancel.
                    this.m_btnSelectStock.Left = this.m_linesMatrix.Left + this.m_linesMatrix.Width - this.m_btnSelectStock.Width;
                    this.m_btnSerialNumberDocument.Left = this.m_btnSelectStock.Left - this.m_btnSerialNumberDocument.Width - Defs.SPACING_BUTTONS;
                    this.m_btnPrintSalesDeliveryDocument.Location = new Point(m_cancelButton.Left - m_btnPrintSalesDeliveryDocument.Width - Defs.SPACING_BUTTONS, m_cancelButton.Top);
                }
                else
                {
                    // With Cancel at Left 80 and Width 65, the print button is placed at Left 80 +
                    // 65 + 5 = 150 with Cancel's Top.
                    m_btnPrintSalesDeliveryDocument.Location = new Point(this.m_cancelButton.Left + this.m_cancelButton.Width + Defs.SPACING_BUTTONS, this.m_cancelButton.Top);
                }
                // Both line buttons are pinned to the matrix bottom in either direction, so a
                // taller matrix moves them down.
                this.m_btnSelectStock.Top = this.m_linesMatrix.Top + this.m_linesMatrix.Height;
                this.m_btnSerialNumberDocument.Top = this.m_linesMatrix.Top + this.m_linesMatrix.Height;
            }
        }
        protected override void OnFormActivated(SboForm sender)
        {
            base.OnFormActivated(sender);
            // Runs only while the shared static batch selection still holds quantities, for
            // example on returning from the batch selection form.
            if (TordeniaBatchNumberSelectionForm.BatchQuantitiesToSelect.Count > 0)
            {
                // The static useNewMatrixID flag on the batch form is true only when the client's
                // DisplayBatchUOM start-up value is "0".
                if (StartUpValues.GetStartUpValuesForClient().DisplayBatchUOM == "0") //when UOM rows are not displayed
                {
                    TordeniaBatchNumberSelectionForm.useNewMatrixID = true;
                }
                else //when UOM rows are displayed
                {
                    TordeniaBatchNumberSelectionForm.useNewMatrixID = false;
                }
                // Clicks the quantity cell of the selected row and then sends Ctrl+Tab to the
                // client, so both must target the row the batch quantities belong to.
                m_linesMatrix.GetCell(Defs.LINES_MATRIX_QUANTITY_ID, m_linesMatrix.GetRealSelectedRow(this)).InternalSboCellObject.Click();
                this.Parent.SendKeys("^{TAB}");
            }
        }
        #endregion

        #region Logging

        /// <summary>
        /// Logger handed to the recordset helper for each query this form runs.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
