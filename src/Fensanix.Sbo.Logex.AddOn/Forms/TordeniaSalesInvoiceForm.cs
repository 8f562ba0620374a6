/*
 * Extends the sales base form to run as the A/R invoice form "133". It wires the OK, Cancel and
 * customer code controls and supplies the lines-matrix column IDs the base form needs. When the
 * form is activated while a static ThreePLInvoice sits in ThreePLInvoiceToGenerate, it fills the
 * customer code, one matrix row per invoice line and a reference-date field. Depending on
 * ThreePLInvoiceCreationType, it then adds a draft, clicks OK, or leaves the document open.
 * Activation also clicks into the quantity cell and sends Ctrl+Tab when batch quantities are
 * waiting to be selected.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ButtonComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Sbo.Logex.Data.DataObjects;
using SAPbouiCOM;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using static Fensanix.Foundation.Data.Sbo.DataObjects.StartUpValues;
using BoCellClickType = SAPbouiCOM.BoCellClickType;

namespace Fensanix.Sbo.Logex.AddOn.Forms {
    /// <summary>
    /// Description: View of an A/R invoice. TordeniaSalesInvoiceForm is an extended A/R Invoice and it could be used as such.
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "133")]
    public class TordeniaSalesInvoiceForm : TordeniaSalesBaseForm {
        #region Members
        private SboButtonBase m_btnOk;
        private SboButton m_btnCancel;
        private SboEditText m_cardCodeEditText;
        /// <summary>
        /// Callers set these two statics before the form is activated. Generate3PLInvoice reads
        /// them and clears the request, so each request is used at most once.
        /// </summary>
        public static ThreePLInvoice ThreePLInvoiceToGenerate = null;
        public static ThreePLInvoiceCreationTypeEnum ThreePLInvoiceCreationType;
        /// <summary>
        /// Guards Generate3PLInvoice against running again while a fill is already in progress, for
        /// example when its own menu or button actions cause another activation.
        /// </summary>
        private bool m_isGeneratingThreePLInvoice = false;
        #endregion Members

        #region Overriden Properties
        protected override string m_linesMatrixItemCodeColumnID {
            get { return Definitions.LINES_MATRIX_ITEMCODE_ID; }
        }

        protected override string m_linesMatrixWarehouseColumnID {
            get { return "24"; }
        }

        protected override string m_linesMatrixQuantityColumnID {
            get { return "10002117"; }
        }

        protected override string m_btnSelectStockLocalizationKey {
            get { return "Logex.AddOn.SalesInvoiceForm.BtnSelectStock"; }
        }

        protected override string m_linesMatrixUomCodeColumnID {
            get { return "1470002145"; }
        }

        protected override string m_linesMatrixLineQuantityColumnID {
            get { return Definitions.LINES_MATRIX_QUANTITY_ID; }
        }
        #endregion Overriden Properties

        #region Construction
        public TordeniaSalesInvoiceForm(SboAddOn parent,
            string formUID,
            SboForm parentForm)
            : base(parent, formUID, parentForm) {
        }
        #endregion Construction

        #region SboForm Overrides
        #region Initialize methods
        /// <summary>
        /// Method is used for storing references to controls and additional initialization processing.
        /// </summary>
        public override void Initialize() {
            base.Initialize();
            // In Add mode the OK item is a button combo and otherwise a plain button. The field's
            // base type holds either one, so Generate3PLInvoice can click it through
            // InternalSboItemObject in both cases.
            if (FormMode == SboFormMode.Add) {
                m_btnOk = Controls.Get<SboButtonCombo>(Definitions.OK_BUTTON_ID);
            } else {
                m_btnOk = Controls.Get<SboButton>(Definitions.OK_BUTTON_ID);
            }
            m_btnCancel = Controls.Get<SboButton>(Definitions.CANCEL_BUTTON_ID);
            m_cardCodeEditText = Controls.Get<SboEditText>(Definitions.TXT_CARD_CODE);
            // Called once the controls are found, so the select-stock button starts out in its
            // correct place.
            OnResize();
        }
        #endregion Initialize methods

        #region Event handling
        protected override void OnDataLoad(SboForm sboForm, FormDataEventArgs e) {
            base.OnDataLoad(sboForm, e);
            if (!e.BeforeAction) {
                // Reads the isIns column of the OINV data source at row 0. Only the value "Y" sets
                // up the pick list proposal button.
                if (DBDataSources.Get("OINV").GetValue("isIns", 0) == "Y") {
                    InitializeCreatePickListProposalButton();
                }
            }
        }
        protected override void OnResize() {
            using (new Freezer(this)) {
                base.OnResize();
                // The select-stock button may not exist yet, so the reposition is skipped until it
                // does.
                if (m_btnSelectStock == null) { return; }
                // Places the button directly under the lines matrix.
                m_btnSelectStock.Top = m_linesMatrix.Top + m_linesMatrix.Height;
            }
        }
        protected override void OnFormActivated(SboForm sender) {
            base.OnFormActivated(sender);
            // Does nothing unless a 3PL invoice request is pending, and it runs before the
            // batch-selection handling below.
            Generate3PLInvoice();
            if (TordeniaBatchNumberSelectionForm.BatchQuantitiesToSelect.Count > 0) {
                // A DisplayBatchUOM value of exactly "0" makes the batch selection form use its
                // new matrix ID. Any other value makes it use the old one.
                if (GetStartUpValuesForClient().DisplayBatchUOM == "0") {
                    TordeniaBatchNumberSelectionForm.useNewMatrixID = true;
                } else {
                    TordeniaBatchNumberSelectionForm.useNewMatrixID = false;
                }
                // Clicks the quantity cell of the real selected row. Sending Ctrl+Tab afterwards
                // continues from that cell.
                var cell = m_linesMatrix.GetCell(Definitions.LINES_MATRIX_QUANTITY_ID, m_linesMatrix.GetRealSelectedRow(this));
                cell.InternalSboCellObject.Click(BoCellClickType.ct_Regular);
                Parent.SendKeys("^{TAB}");
            }
        }
        #endregion Event handling
        #endregion SboForm Overrides
        
        private void Generate3PLInvoice() {
            if (!m_isGeneratingThreePLInvoice && ThreePLInvoiceToGenerate != null) {
                try {
                    m_isGeneratingThreePLInvoice = true;
                    // The freeze covers only the filling of the fields. The add and close actions
                    // below run after the form is unfrozen.
                    using (new Freezer(this)) {
                        m_cardCodeEditText.Value = ThreePLInvoiceToGenerate.CustomerCode;
                        SboMatrix linesMatrix = Controls.Get<SboMatrix>(Definitions.LINES_MATRIX_ID);
                        SboMatrixEditTextColumn itemCodeColumn = linesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.LINES_MATRIX_ITEMCODE_ID);
                        SboMatrixEditTextColumn quantityColumn = linesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.LINES_MATRIX_QUANTITY_ID);
                        SboMatrixEditTextColumn unitPriceColumn = linesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.LINES_MATRIX_UNITPRICE_ID);
                        int rowCounter = 0;
                        // Matrix rows are 1-based, so rowCounter 0 writes row 1. For example,
                        // three invoice lines fill rows 1, 2 and 3 in order.
                        foreach (ThreePLInvoiceLine line in ThreePLInvoiceToGenerate.Lines) {
                            itemCodeColumn.GetCell(rowCounter + 1).Value = line.ItemCode;
                            quantityColumn.GetCell(rowCounter + 1).Value =
                                SboFormattingHelper.DoubleToString(line.Quantity, SboFieldSubType.Quantity);
                            unitPriceColumn.GetCell(rowCounter + 1).Value =
                                SboFormattingHelper.DoubleToString(line.UnitPrice, SboFieldSubType.Price);
                            rowCounter++;
                        }
                        // The date is first converted to the bound edit text format and then
                        // stored in the U_TORDENIA_3PLP user field.
                        SetUDFFormValue("U_TORDENIA_3PLP", SboHelper.ConvertDateToBoundEditTextValue(ThreePLInvoiceToGenerate.ReferenceDate));
                    }
                    switch (ThreePLInvoiceCreationType) {
                        case ThreePLInvoiceCreationTypeEnum.Draft:
                            // Activates menu item "5907" for the draft case, then closes the form
                            // if the customer code was cleared.
                            Parent.ActivateMenuItem("5907");
                            CloseFormIfAddWasSuccessful();
                            break;
                        case ThreePLInvoiceCreationTypeEnum.Create:
                            // HandleAutoMessageBox("1") is called before the OK click so that it
                            // is already in effect while the click runs.
                            HandleAutoMessageBox("1");
                            m_btnOk.InternalSboItemObject.Click();
                            CloseFormIfAddWasSuccessful();
                            break;
                        default:
                            break;
                    }
                } finally {
                    // Runs even if filling throws, so a failed request is not attempted again on
                    // the next activation.
                    m_isGeneratingThreePLInvoice = false;
                    ThreePLInvoiceToGenerate = null;
                }
            }
        }

        /// <summary>
        /// An empty customer code after the add step counts as success, and Cancel is clicked to
        /// close the form. If the code is still filled, the form stays open for the user.
        /// </summary>
        private void CloseFormIfAddWasSuccessful() {
            if (string.IsNullOrEmpty(m_cardCodeEditText.Value)) {
                m_btnCancel.InternalSboItemObject.Click();
            }
        }

        /// <summary>
        /// Item and matrix column IDs on the invoice form that this class reads and writes.
        /// </summary>
        private static class Definitions {
            public const string OK_BUTTON_ID = "1";
            public const string CANCEL_BUTTON_ID = "2";
            public const string TXT_CARD_CODE = "4";
            public const int SPACING_BUTTONS = 5;
            public const string LINES_MATRIX_ID = "38";
            public const string LINES_MATRIX_ITEMCODE_ID = "1";
            public const string LINES_MATRIX_QUANTITY_ID = "11";
            public const string LINES_MATRIX_UNITPRICE_ID = "14";
        }

        /// <summary>
        /// AddMode has no case in Generate3PLInvoice's switch, so the filled document is left open
        /// in Add mode.
        /// </summary>
        public enum ThreePLInvoiceCreationTypeEnum {
            AddMode,
            /// <summary>
            /// Add draft and close
            /// </summary>
            Draft,
            /// <summary>
            /// Attempt to create document and close
            /// </summary>
            Create
        }
    }
}
