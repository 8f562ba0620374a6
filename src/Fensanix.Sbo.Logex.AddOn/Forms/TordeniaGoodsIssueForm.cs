using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Shared;
using SAPbouiCOM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Class for manipulation with Goods Issue form in SAP
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "720")]
    public class TordeniaGoodsIssueForm : TordeniaSelectStockButtonFormBase
    {
        #region Definitions

        /// <summary>
        /// Class containing definition for Goods Issue form
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// Id of the button for entering TORDENIA serial numbers
            /// </summary>
            public const string ENTER_TORDENIA_SERIAL_NUMBERS_BUTTON_ID = "TORDENIA_00005";

            /// <summary>
            /// Lines matrix ID, need to set this because of parameterization from base class 
            /// may be removed in the future if we decide to implement own matrix class
            /// </summary>
            public const string LINES_MATRIX_ID = "13";

            /// <summary>
            /// Lines matrix item code column ID, need to set this because of parameterization from base class 
            /// may be removed in the future if we decide to implement own matrix class
            /// </summary>
            public const string LINES_MATRIX_ITEMCODE_ID = "1";

            /// <summary>
            /// Lines matrix warehouse column ID, need to set this because of parameterization from base class 
            /// may be removed in the future if we decide to implement own matrix class
            /// </summary>
            public const string LINES_MATRIX_WHS_ID = "15";

            /// <summary>
            /// Lines matrix quantity column ID, need to set this because of parameterization from base class 
            /// may be removed in the future if we decide to implement own matrix class
            /// </summary>
            public const string LINES_MATRIX_QUANTITY_ID = "9";

            /// <summary>
            /// 'Create QR code from' static text ID. Needed for elements' location setting
            /// </summary>
            public const string ST_CREATE_QR_CODE_FROM_ID = "83";

            /// <summary>
            /// 'Create QR code from' MultiLineEdit ID. Needed for elements' location setting
            /// </summary>
            public const string MLET_CREATE_QR_CODE_FROM_ID = "84";
        }

        #endregion

        /// <summary>
        /// logger of this class
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// stores a reference to the button for entering TORDENIA serial numbers
        /// </summary>
        private SboButton m_btnEnterTordeniaSerialNumbers;

        /// <summary>
        /// The key of this dictionary represents the line number of a document row in relation to which the serial numbers were assigned.
        /// </summary>
        private readonly TordeniaDictionary<int, List<DataRow>> m_serialNumbersToAssign = new TordeniaDictionary<int, List<DataRow>>();

        #region Private methods

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="parent">parent add-on</param>
        /// <param name="formUID">Sbo form id</param>
        /// <param name="parentForm">parent sbo form</param>
        public TordeniaGoodsIssueForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// Used for initialization of the form controls
        /// </summary>
        public override void Initialize()
        {
            //call base method
            base.Initialize();

            // The matrix click shows or hides the serial number button for the newly selected row.
            m_linesMatrix.Click += m_linesMatrix_Click;

            m_btnEnterTordeniaSerialNumbers = Controls.Add<SboButton>(Definitions.ENTER_TORDENIA_SERIAL_NUMBERS_BUTTON_ID);                                                                            
            m_btnEnterTordeniaSerialNumbers.Width = 130;
            // The button is right-aligned with a 10 pixel margin from the form edge, e.g. form
            // width 800 gives left 660.
            m_btnEnterTordeniaSerialNumbers.Left = (Width - 10) - m_btnEnterTordeniaSerialNumbers.Width;
            m_btnEnterTordeniaSerialNumbers.Top = m_linesMatrix.Top + m_linesMatrix.Height + 10;
            
            m_btnEnterTordeniaSerialNumbers.LocalizationKey = "Logex.AddOn.TordeniaGoodsIssueForm.BtnEnterTordeniaSerialNumbers";
            m_btnEnterTordeniaSerialNumbers.Caption = "Enter Tordenia serial numbers";
            
            m_btnEnterTordeniaSerialNumbers.Click += m_btnEnterTordeniaSerialNumbers_Click;
            // The button starts hidden; only a row selection or a mode change can make it visible.
            m_btnEnterTordeniaSerialNumbers.Visible = false;
            
            //set initial form size and position on event resize or set item etc.
            OnResize();
        }

        /// <summary>
        /// Determines whether this form's Tordenia Serial Number button is to be visible based on the currently selected row.
        /// </summary>
        private void SetEnterTordeniaSerialNumberVisibility()
        {
            bool visible = false;

            // The button may show only while adding or updating a document; in other modes nothing
            // can be assigned.
            if (FormMode == SboFormMode.Update || FormMode == SboFormMode.Add) // the button may be visible only in these modes
            {
                int rowNum = m_linesMatrix.GetRealSelectedRow(this, false);
                // Zero or less means no row is selected, so the button stays hidden.
                if (rowNum > 0)
                {
                    int docEntry = int.Parse(DBDataSources.Get("OIGE").GetValue("DocEntry", 0), CultureInfo.InvariantCulture);
                    string itemCode = m_linesMatrix.GetCell<SboMatrixEditTextCell>(Definitions.LINES_MATRIX_ITEMCODE_ID, rowNum).Value;
                    bool? hasSerialNumber = new TordeniaItemProvider(Parent.SboConnection).GetBO(itemCode)?.HasSerialNumber;
                    if (hasSerialNumber.HasValue && hasSerialNumber.Value)
                    {
                        // The visual row number is 1-based and the visual order is 0-based, so row
                        // 3 looks up visual order 2 to find the line number it stores.
                        string queryLineNumFromVisOrder = SboCommands.GetLineNumFromVisOrder(Parent.SboConnection.DbTool, "IGE1", docEntry, rowNum - 1);
                        using (ISboRecordset igeRows = SboRecordsetHelper.RunQuery(s_log, queryLineNumFromVisOrder, Parent.SboConnection))
                        {
                            // If no stored line matches, for example a row not yet saved, the
                            // button stays hidden.
                            if (!igeRows.EoF)
                            {
                                int lineNum = igeRows.GetTypedValue<int>("LineNum");
                                var links = new TordeniaSerialNumberLinkToDocumentProvider(Parent.SboConnection).GetSerialNumbersLinkedToDocument("60", docEntry, lineNum, null);
                                // Once serial numbers are linked to this line, the button is
                                // hidden so the same line cannot be assigned twice.
                                if (links.Count <= 0) // Serial numbers are not assigned to this row of the document yet.
                                {
                                    visible = true;
                                }
                            }
                        }
                    }
                }
            }

            m_btnEnterTordeniaSerialNumbers.Visible = visible;
        }

        #endregion

        // Overridden Ids of SboMatrix columns
        protected override string m_linesMatrixItemCodeColumnID => Definitions.LINES_MATRIX_ITEMCODE_ID;

        protected override string m_linesMatrixWarehouseColumnID => Definitions.LINES_MATRIX_WHS_ID;

        protected override string m_linesMatrixQuantityColumnID => Definitions.LINES_MATRIX_QUANTITY_ID;

        // Localization keys
        protected override string m_btnSelectStockLocalizationKey => "Logex.AddOn.TordeniaGoodsIssueForm.BtnSelectStock";

        protected override string m_linesMatrixID => Definitions.LINES_MATRIX_ID;

        protected override string m_linesMatrixUomCodeColumnID => null; // The Goods Issue form has no UoM columns

        protected override string m_linesMatrixLineQuantityColumnID => null; // The Goods Issue form has no quantityBasedOn.

        #region Event handlers

        /// <summary>
        /// The handler for the Line pressed event of this forms's matrix.
        /// </summary>
        /// <param name="sender">The source of the event (i.e. the form's matrix).</param>
        /// <param name="e">Event data.</param>
        private void m_linesMatrix_Click(object sender, SboMatrixEventArgs e)
        {
            // Visibility is checked after the click so that the selected row has already changed.
            if (!e.BeforeAction)
            {
                SetEnterTordeniaSerialNumberVisibility();
            }
        }

        /// <summary>
        /// The handler for the Tordenia Serial Number button's Click event
        /// </summary>
        /// <param name="sender">The source of the event (i.e. the form's button).</param>
        /// <param name="e">Event data.</param>
        private void m_btnEnterTordeniaSerialNumbers_Click(object sender, SboButtonEventArgs e)
        {
            // The dialog opens before the click is handled by the client, and only when a row is
            // selected.
            if (e.BeforeAction)
            {
                int rowNum = m_linesMatrix.GetRealSelectedRow(this, false);
                if (rowNum > 0)
                {
                    int docEntry = int.Parse(DBDataSources.Get("OIGE").GetValue("DocEntry", 0), CultureInfo.InvariantCulture);
                    string itemCode = m_linesMatrix.GetCell<SboMatrixEditTextCell>(Definitions.LINES_MATRIX_ITEMCODE_ID, rowNum).Value;

                    // This is needed for the dialogfor entering SerialNumbers. One of them will always be blank
                    string quantity = m_linesMatrix.GetCell<SboMatrixEditTextCell>(Definitions.LINES_MATRIX_QUANTITY_ID, rowNum).Value;
                    // Either the batch quantity or the line quantity is blank; the batch quantity
                    // wins when it is filled.
                    string batchQty = m_linesMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_QUAN", rowNum).Value;
                    string batchNumber = m_linesMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_BATC", rowNum).Value;
                    string luid = m_linesMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_LUID", rowNum).Value; // Since it was already calculated in the background, we just take it from the matrix
                    TordeniaItem tordeniaItem = new TordeniaItemProvider(Parent.SboConnection).GetBO(itemCode);
                    bool? hasSerialNumber = tordeniaItem?.HasSerialNumber;
                    if (hasSerialNumber.HasValue && hasSerialNumber.Value)
                    {
                        string queryLineNumFromVisOrder = SboCommands.GetLineNumFromVisOrder(Parent.SboConnection.DbTool, "IGE1", docEntry, rowNum - 1);
                        using (ISboRecordset igeRows = SboRecordsetHelper.RunQuery(s_log, queryLineNumFromVisOrder, Parent.SboConnection))
                        {
                            if (!igeRows.EoF)
                            {
                                int lineNum = igeRows.GetTypedValue<int>("LineNum");
                                // Each document line gets one list, created on first use, so
                                // reopening the dialog for a line adds to the same list.
                                if (!m_serialNumbersToAssign.TryGetValue(lineNum, out List<DataRow> serialNumberRows))
                                {
                                    m_serialNumbersToAssign.Add(lineNum, serialNumberRows = new List<DataRow>());
                                }
                                // The serial rows list is handed to the dialog by reference, and
                                // the selections it collects are written when the document is
                                // added.
                                TordeniaFormFactory.Me.CreateTordeniaSelectTordeniaSerialNumberForm(
                                    this, 
                                    itemCode, 
                                    String.IsNullOrEmpty(batchQty) ? quantity : batchQty, 
                                    batchNumber, 
                                    tordeniaItem.TrackLocationSerialNumber ? luid : null, 
                                    serialNumberRows,
                                    true);
                            }
                        }
                    }
                }
            }
        }

        protected override void OnResize()
        {
            // The freezer keeps the form from repainting until all positions are set.
            using (new SboForm.Freezer(this))
            {
                //call base method
                base.OnResize();

                //m_btnSelectStock should be initialized from base.OnResize()
                if (m_btnSelectStock == null)
                {
                    return;
                }

                // The QR code controls may be missing, so their widths count as zero then.
                SboStaticText qrCodeText = Controls.Get<SboStaticText>(Definitions.ST_CREATE_QR_CODE_FROM_ID);
                SboMultiLineEditText multiLineText = Controls.Get<SboMultiLineEditText>(Definitions.MLET_CREATE_QR_CODE_FROM_ID);

                //position btnSelectStock button
                if (RightToLeft())
                {
                    // In right-to-left layout the button is shifted past the QR code controls,
                    // each plus a 5 pixel gap, e.g. widths 100 and 60 give an offset of 170.
                    m_btnSelectStock.Left = m_linesMatrix.Left + (multiLineText?.Width + 5 ?? 0) + (qrCodeText?.Width + 5 ?? 0); // linesMatrix button + layout buttons width
                    // In right-to-left layout the serial number button moves to the matrix's left
                    // edge; otherwise it keeps the position set in Initialize.
                    m_btnEnterTordeniaSerialNumbers.Left = m_linesMatrix.Left;
                }
                else
                {
                    // Left-to-right places the button left of the QR code controls, each with a 5
                    // pixel gap.
                    m_btnSelectStock.Left = m_linesMatrix.Left + m_linesMatrix.Width - m_btnSelectStock.Width - (qrCodeText?.Width + 5 ?? 0) - (multiLineText?.Width + 5 ?? 0); // linesMatrix button + layout buttons width
                    m_btnSelectStock.Top = m_linesMatrix.Top + m_linesMatrix.Height + 5;
                }
            }
        }

        /// <summary>
        /// event call on Form activation, use in case you need to set the form matrix etc. 
        /// not if you need to subscribe to some event, this must be done after initialization (InitializeForm method)
        /// </summary>
        /// <param name="sender">form from which the event was captured</param>
        protected override void OnFormActivated(SboForm sender)
        {
            base.OnFormActivated(sender);

            if (TordeniaBatchNumberSelectionForm.BatchQuantitiesToSelect.Count > 0) // check if we came from BatchNumberSelectionForm
            {
                // DisplayBatchUOM "0" makes batch selection use the new matrix ID; any other value
                // keeps the old one.
                if (StartUpValues.GetStartUpValuesForClient().DisplayBatchUOM == "0")
                {
                    TordeniaBatchNumberSelectionForm.useNewMatrixID = true;
                }
                else
                {
                    TordeniaBatchNumberSelectionForm.useNewMatrixID = false;
                }
                // Clicking the quantity cell of the selected row and then sending Ctrl+Tab returns
                // focus to the batch quantity cell.
                m_linesMatrix.GetCell(Definitions.LINES_MATRIX_QUANTITY_ID, m_linesMatrix.GetRealSelectedRow(this)).InternalSboCellObject.Click(0);
                Parent.SendKeys("^{TAB}");
            }
        }

        protected override void OnDataLoad(SboForm sboForm, FormDataEventArgs e)
        {
            base.OnDataLoad(sboForm, e);

            if (!e.BeforeAction)
            {
                // Serial numbers picked for another loaded document must not carry over, so
                // pending assignments are dropped on every data load.
                m_serialNumbersToAssign.Clear();
                SetEnterTordeniaSerialNumberVisibility();
            }
        }

        protected override void OnItemPressed(string itemUID, bool beforeAction)
        {
            base.OnItemPressed(itemUID, beforeAction);

            if (beforeAction)
            {
                // Pending serial numbers are saved only when the OK button is pressed while adding
                // a new document.
                if (FormMode == SboFormMode.Add && itemUID == "1")
                {
                    int docEntry = int.Parse(DBDataSources.Get("OIGE").GetValue("DocEntry", 0), CultureInfo.InvariantCulture);
                    // All links and the stock flag change commit together; if any step throws,
                    // Complete is never reached and nothing is kept.
                    using (TransactionScope dbTransaction = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection dbConnectionDi = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                        {
                            Collection<int> serialKeysAffected = new Collection<int>();
                            TordeniaSerialNumberLinkToDocumentProvider linksProvider = new TordeniaSerialNumberLinkToDocumentProvider(dbConnectionDi);
                            foreach (KeyValuePair<int, List<DataRow>> kv in m_serialNumbersToAssign)
                            {
                                foreach (DataRow sn in kv.Value)
                                {
                                    TordeniaSerialNumberLinkToDocument link = linksProvider.GetNewBO();
                                    link.BaseEntry = docEntry;
                                    link.BaseLine = kv.Key;
                                    link.BaseType = "60";
                                    // The serial key comes from the InternalKey column of the rows
                                    // the dialog returned.
                                    link.SerialKey = int.Parse(sn["InternalKey"].ToString(), CultureInfo.InvariantCulture);
                                    linksProvider.AddBO(link);

                                    serialKeysAffected.Add(link.SerialKey); // Used in a subsequent call to TordeniaSerialNumberProvider
                                }
                            }

                            // Every linked serial number is marked out of stock in the same
                            // transaction as its link.
                            new TordeniaSerialNumberProvider(dbConnectionDi).SetInStock(serialKeysAffected, false);
                        }
                        dbTransaction.Complete();
                    }

                    // The pending list is cleared only after the commit, so a failed save leaves
                    // the picked serial numbers in place.
                    m_serialNumbersToAssign.Clear();
                    SetEnterTordeniaSerialNumberVisibility();
                }
            }
        }
        
        protected override void OnAllMenuEvents(MenuEventArgs e)
        {
            base.OnAllMenuEvents(e);

            if (!e.BeforeAction)
            {
                // After any menu action, such as Add-new, the visibility is checked again for the
                // new form state.
                SetEnterTordeniaSerialNumberVisibility(); //when [Add-new] button is pressed then the form has to hide auto-generated Serial Numbers button
            }
        }

        #endregion
    }
}
