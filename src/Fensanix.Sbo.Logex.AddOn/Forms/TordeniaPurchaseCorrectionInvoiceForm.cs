using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// AddOn form for Corrective Invoice (A/P)
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "70002")]
    public class TordeniaPurchaseCorrectionInvoiceForm : TordeniaSelectStockButtonFormBase
    {
        /// <summary>
        /// Definition constants
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// Button OK item ID
            /// </summary>
            public const string OK_BUTTON_ID = "1";

            /// <summary>
            /// Button CANCEL item ID
            /// </summary>
            public const string CANCEL_BUTTON_ID = "2";

            /// <summary>
            /// Button TXT_CARD_CODE item ID
            /// </summary>
            public const string TXT_CARD_CODE = "4";

            /// <summary>
            /// Button spacing
            /// </summary>
            public const int SPACING_BUTTONS = 5;

            /// <summary>
            /// Matrix with all details about the document
            /// </summary>
            public const string LINES_MATRIX_ID = "38";

            /// <summary>
            /// Column in LINES_MATRIX_ID with ItemCodes on the Correction invoice
            /// </summary>
            public const string LINES_MATRIX_ITEMCODE_ID = "1";

            /// <summary>
            /// Column in LINES_MATRIX_ID with Quantity variables (open quantity)
            /// </summary>
            public const string LINES_MATRIX_QUANTITY_ID = "11";

            /// <summary>
            /// Purchase - unit price column in LINES_MATRIX_ID
            /// </summary>
            public const string LINES_MATRIX_UNITPRICE_ID = "14";

            // Following views are defined for batches/serials to be shown when
            // Number 1(numbered 1-9) Matrix is clicked

            /// <summary>
            /// Matrix with secondary view of the document (batch, serial, bin location)
            /// </summary>
            public const string SECONDARY_MATRIX_ID = "130000331";

        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">AddOn</param>
        /// <param name="formUID">Form UID</param>
        /// <param name="parentForm">Parent form</param>
        public TordeniaPurchaseCorrectionInvoiceForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        protected override string m_linesMatrixItemCodeColumnID
        {
            get { return Definitions.LINES_MATRIX_ITEMCODE_ID; }
        }

        protected override string m_linesMatrixWarehouseColumnID
        {
            get
            {
                // Warehouse column ID in the lines matrix; the sales form uses the same value.
                return "24";
            }
        }

        protected override string m_linesMatrixQuantityColumnID
        {
            // This quantity column differs from LINES_MATRIX_QUANTITY_ID, which is used for the
            // line quantity.
            get { return "10002117"; }
        }

        protected override string m_btnSelectStockLocalizationKey
        {
            // The purchase form reuses the sales invoice localization key for the button text.
            get { return "Logex.AddOn.SalesInvoiceForm.BtnSelectStock"; }
        }

        protected override string m_linesMatrixUomCodeColumnID
        {
            get { return "1470002145"; }
        }

        protected override string m_linesMatrixLineQuantityColumnID
        {
            get { return Definitions.LINES_MATRIX_QUANTITY_ID; }
        }

        protected override string m_linesMatrixID
        {
            get { return Definitions.LINES_MATRIX_ID; }
        }

        /// <summary>
        /// Form Load event
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            m_secondaryMatrix = Controls.Get<SboMatrix>(Definitions.SECONDARY_MATRIX_ID);
            // Clearing the available lists whenever the form initializes keeps results gathered
            // for an earlier document from being reused.
            TordeniaBatchNumberSelectionForm.BatchQuantitiesAvailable = null;
            TordeniaSerialNumberSelectionForm.SerialsAvailable = null;
        }

        /// <summary>
        /// Form Activated event
        /// </summary>
        /// <param name="sender">Form that is null on this event</param>
        protected override void OnFormActivated(SboForm sender)
        {
            base.OnFormActivated(sender);
            // When batch or serial selections are still queued, the quantity cell of the selected
            // line is clicked and Ctrl+Tab is sent. This appears to open the selection form again,
            // which then consumes the queued values.
            if (TordeniaBatchNumberSelectionForm.BatchQuantitiesToSelect?.Count > 0 || TordeniaSerialNumberSelectionForm.SerialsToSelect?.Count > 0)
            {
                m_linesMatrix.GetCell(Definitions.LINES_MATRIX_QUANTITY_ID, m_linesMatrix.GetRealSelectedRow(this)).InternalSboCellObject.Click(SAPbouiCOM.BoCellClickType.ct_Regular);
                Parent.SendKeys("^{TAB}");
            }
            else if ((TordeniaBatchesSetupForm.BatchQuantitiesToSelect != null && TordeniaBatchesSetupForm.BatchQuantitiesToSelect.Count > 0) || (TordeniaSerialNumbersSetupForm.SerialsToSelect != null && TordeniaSerialNumbersSetupForm.SerialsToSelect.Count > 0))
            {
                m_linesMatrix.GetCell(Definitions.LINES_MATRIX_QUANTITY_ID, m_linesMatrix.GetRealSelectedRow(this)).InternalSboCellObject.Click(SAPbouiCOM.BoCellClickType.ct_Regular);
                Parent.SendKeys("^{TAB}");
            }
        }
    }
}
