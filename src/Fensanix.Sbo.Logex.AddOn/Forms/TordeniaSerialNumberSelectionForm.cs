using Fensanix.Foundation;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using SAPbobsCOM;
using SAPbouiCOM;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Foundation.WinGui.Extensions;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    ///     Form for selecting serial numbers that will be selected on the
    ///     Corrective Invoice line after the 'Select Stock' button click
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "25")]
    public class TordeniaSerialNumberSelectionForm : SboForm
    {
        /// <summary>
        /// Definition constants
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// Button OK item ID
            /// </summary>
            public const string BTN_OK_ID = "1";

            /// <summary>
            /// Button CANCEL item ID
            /// </summary>
            public const string BTN_CANCEL_ID = "2";

            /// <summary>
            /// Button RIGHT ARROW item ID
            /// </summary>
            public const string BTN_RIGHT_ARROW_ID = "8";

            /// <summary>
            /// Button LEFT ARROW item ID
            /// </summary>
            public const string BTN_LEFT_ARROW_ID = "6";

            /// <summary>
            /// Button CREATE item ID
            /// </summary>
            public const string BTN_CREATE_ID = "10";

            /// <summary>
            /// Available serials Matrix item ID
            /// </summary>
            public const string AVAILABLE_SERIALS_MATRIX_ID = "5";

            /// <summary>
            /// Serial number column in AVAILABLE_SERIALS_MATRIX_ID
            /// </summary>
            public const string COLUMN_SERIAL_ID = "19";

            /// <summary>
            /// Combobox (Display Available SNs) for displaying available serials ID
            /// </summary>
            public const string DISPLAY_AVAILABLE_SNS_ID = "10000057";

            /// <summary>
            /// Value for All SNs selection type
            /// </summary>
            public const string DISPLAY_AVAILABLE_SNS_ALL = "1";

            /// <summary>
            /// Serial allocated
            /// </summary>
            public const string COLUMN_ALLOCATED_ID = "1320000027";

            /// <summary>
            /// Rows from document Matrix item ID
            /// </summary>
            public const string ROWS_FROM_DOC_MATRIX_ID = "3";

            /// <summary>
            /// ItemCode column in ROWS_FROM_DOC_MATRIX_ID
            /// </summary>
            public const string COLUMN_ITEM_CODE = "1";

            /// <summary>
            /// Quantity column in ROWS_FROM_DOC_MATRIX_ID
            /// </summary>
            public const string COLUMN_QTY = "4";

            /// <summary>
            /// Total serials selected column in ROWS_FROM_DOC_MATRIX_ID
            /// </summary>
            public const string COLUMN_TOTAL_SELECTED = "5";

            /// <summary>
            /// Open Quantity column in ROWS_FROM_DOC_MATRIX_ID
            /// </summary>
            public const string COLUMN_OPEN_QTY = "8";

            /// <summary>
            /// Row id column in ROWS_FROM_DOC_MATRIX_ID
            /// </summary>
            public const string COLUMN_ROW_ID = "0";

            /// <summary>
            /// Selected serial numbers Matrix item ID
            /// </summary>
            public const string SELECTED_SERIAL_MATRIX_ID = "55";

            /// <summary>
            /// Serial number column in SELECTED_SERIAL_MATRIX_ID
            /// </summary>
            public const string COLUMN_SELECTED_SERIAL = "24";
        }

        /// <summary>
        /// Available serial numbers matrix
        /// </summary>
        private SboMatrix m_availableLinesMatrix;

        /// <summary>
        /// Selected serial numbers matrix
        /// </summary>
        private SboMatrix m_selectedLinesMatrix;

        /// <summary>
        /// Matrix which holds rows from document
        /// </summary>
        private SboMatrix m_rowsFromDocumentMatrix;

        /// <summary>
        /// Buttton Ok
        /// </summary>
        private SboButton m_btnOk;

        /// <summary>
        /// Buttton Cancel
        /// </summary>
        private SboButton m_btnCancel;

        /// <summary>
        /// Buttton Right arrow
        /// </summary>
        private SboButton m_btnRight_Arrow;

        /// <summary>
        /// Buttton Left arrow
        /// </summary>
        private SboButton m_btnLeft_Arrow;

        /// <summary>
        /// List of preselected serials
        /// </summary>
        private List<string> m_serialsToSelect;

        /// <summary>
        /// Logger shared by all instances; it also receives the exceptions that are swallowed while
        /// serials are being moved.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Serial numbers chosen by the user in Group allocation
        /// </summary>
        public static List<string> SerialsToSelect = new List<string>();

        /// <summary>
        /// Available serial numbers
        /// </summary>
        public static List<string> SerialsAvailable = new List<string>();

        /// <summary>
        /// Parent form that was chosen by the user
        /// </summary>
        public static SboForm KnownParentForm = null;

        /// <summary>
        /// Initialize method
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            m_availableLinesMatrix = Controls.Get<SboMatrix>(Definitions.AVAILABLE_SERIALS_MATRIX_ID);
            m_rowsFromDocumentMatrix = Controls.Get<SboMatrix>(Definitions.ROWS_FROM_DOC_MATRIX_ID);
            m_selectedLinesMatrix = Controls.Get<SboMatrix>(Definitions.SELECTED_SERIAL_MATRIX_ID);
            m_btnRight_Arrow = Controls.Get<SboButton>(Definitions.BTN_RIGHT_ARROW_ID);
            m_btnLeft_Arrow = Controls.Get<SboButton>(Definitions.BTN_LEFT_ARROW_ID);
            m_btnOk = Controls.Get<SboButton>(Definitions.BTN_OK_ID);
            m_btnCancel = Controls.Get<SboButton>(Definitions.BTN_CANCEL_ID);

            // Set location of items on start with special attention paid to increase their size depending on the
            // amount of the selected document lines
            OnResize();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">AddOn</param>
        /// <param name="formUID">Form UID</param>
        /// <param name="parentForm">Parent form</param>
        public TordeniaSerialNumberSelectionForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// Event: OnFormLoaded
        /// </summary>
        /// <param name="sender">Form that is null on this event</param>
        protected override void OnFormLoaded(SboForm sender)
        {
            base.OnFormLoaded(sender);

            // Serials queued from outside switch the form into select mode. With none queued, the
            // form only collects which serials are free and then closes.
            if (SerialsToSelect != null && SerialsToSelect.Count > 0)
            {
                SboComboBox displayAvailableSerialNumbers = Controls.Get<SboComboBox>(Definitions.DISPLAY_AVAILABLE_SNS_ID);
                if (displayAvailableSerialNumbers != null && displayAvailableSerialNumbers.Enabled)
                {
                    // Showing all serial numbers makes every candidate visible in the available
                    // matrix before it is matched.
                    displayAvailableSerialNumbers.SetSelection(Definitions.DISPLAY_AVAILABLE_SNS_ALL);
                }
                SelectSerials();
            }
            else
            {
                FillSerialsAvailable();
            }
        }

        /// <summary>
        /// Fill serials available
        /// </summary>
        private void FillSerialsAvailable()
        {
            // Collection runs only when a parent form has been recorded. The field is cleared at
            // the end, so it runs once for each request.
            if (KnownParentForm != null)
            {
                // Every selected serial is moved back first, so the available matrix holds all
                // candidates before it is read.
                for (int i = m_selectedLinesMatrix.RowCount; i >= 1; i--)
                {
                    try
                    {
                        m_selectedLinesMatrix.GetCell(Definitions.COLUMN_SELECTED_SERIAL, i).InternalSboCellObject.Click(BoCellClickType.ct_Regular, 0);
                        m_btnLeft_Arrow.InternalSboItemObject.Click(BoCellClickType.ct_Regular);
                    }
                    catch (Exception ex)
                    {
                        s_log.DebugFormat("Exception: {0}", ex.ToString());
                    }
                }
                SerialsAvailable = new List<string>();
                for (int i = m_availableLinesMatrix.RowCount; i >= 1; i--)
                {
                    string serialNumber = "";
                    try
                    {
                        serialNumber = m_availableLinesMatrix.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_SERIAL_ID, i).Value;
                    }
                    catch
                    {
                        continue;
                    }
                    bool? allocated = SboBooleanConvertor.ObjectToBooleanOrNull(m_availableLinesMatrix.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_ALLOCATED_ID, i).Value);
                    // A missing or unreadable allocated flag counts as not allocated.
                    if (!allocated.HasValue || !allocated.Value)
                        SerialsAvailable.Add(serialNumber);
                }
                // This form is cancelled, then the parent's custom button is clicked again so that
                // it can use the filled SerialsAvailable list.
                m_btnCancel.InternalSboItemObject.Click();
                KnownParentForm.Controls.Get<SboButton>("TORDENIA_00004").InternalSboItemObject.Click();
                KnownParentForm = null;
            }
        }

        /// <summary>
        /// Select serials
        /// </summary>
        private void SelectSerials()
        {
            // The static list is copied and then cleared, so that the next activation of a
            // correction invoice form sees it empty and does not trigger another round of
            // selection for the same serials.
            m_serialsToSelect = new List<string>(SerialsToSelect);
            SerialsToSelect.Clear();
            // The selected row index is offset by one to address the document rows matrix, whose
            // rows are numbered from 1. This row supplies the item code, quantity and open
            // quantity used in the checks below.
            int rowOnDocWithOpenQuantity = m_rowsFromDocumentMatrix.GetFirstSelectedMatrixRow() + 1;
            int availableSerialsCount = m_availableLinesMatrix.RowCount;

            // Deselect already selected serial numbers
            using (new Freezer(this))
            {
                // Rows are walked from the last to the first because each left-arrow click moves a
                // serial back out of the selected matrix, which shrinks it. Going upward keeps the
                // indices of the rows not yet visited valid.
                for (int i = m_selectedLinesMatrix.RowCount; i >= 1; i--)
                {
                    try
                    {
                        m_selectedLinesMatrix.GetCell(Definitions.COLUMN_SELECTED_SERIAL, i).InternalSboCellObject.Click(BoCellClickType.ct_Regular, 0);
                        m_btnLeft_Arrow.InternalSboItemObject.Click(BoCellClickType.ct_Regular);
                    }
                    catch (Exception ex)
                    {
                        s_log.DebugFormat("Exception: {0}", ex.ToString());
                    }
                }
                SboButton btnCreate = null;
                try
                {
                    btnCreate = Controls.Get<SboButton>(Definitions.BTN_CREATE_ID);
                }
                catch { }
                // For each serial in list, check whether it exists in serial list and if its not allocated
                foreach (string serialNumber in m_serialsToSelect)
                {
                    bool exists = false;
                    // availableSerialsCount is lowered after each move to the selected side, so
                    // later searches skip the rows that dropped off the end of the available
                    // matrix.
                    for (int i = availableSerialsCount; i >= 1; i--)
                    {
                        string attributeVal = "";

                        try
                        {
                            attributeVal = m_availableLinesMatrix.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_SERIAL_ID, i).Value;
                        }
                        catch
                        {
                            continue;
                        }

                        // A serial that is found but already allocated ends the whole selection
                        // with an exception that names the line's item code. Serials moved before
                        // it stay selected.
                        if (serialNumber == attributeVal)
                        {
                            exists = true;
                            bool? allocated = SboBooleanConvertor.ObjectToBooleanOrNull(m_availableLinesMatrix.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_ALLOCATED_ID, i).Value);
                            if (!allocated.HasValue || !allocated.Value)
                            {
                                m_availableLinesMatrix.GetCell(Definitions.COLUMN_SERIAL_ID, i).InternalSboCellObject.Click(BoCellClickType.ct_Regular, 0);
                                m_btnRight_Arrow.InternalSboItemObject.Click(BoCellClickType.ct_Regular);
                                availableSerialsCount--;
                                break;
                            }
                            string sLinesWithTheSameItemCodeIds = m_rowsFromDocumentMatrix.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_ITEM_CODE, rowOnDocWithOpenQuantity).Value;
                            throw new FensanixException(FensanixErrors.SerialNumbersAlreadyUsed(s_log, new List<string> { attributeVal }, sLinesWithTheSameItemCodeIds));
                        }
                        else if (!exists && i == 1)
                        {
                            // A serial that does not exist is queued for creation only when the
                            // Create button is shown. Otherwise it is reported as an error.
                            if (btnCreate != null && btnCreate.Visible)
                            {
                                TordeniaSerialNumbersSetupForm.SerialsToSelect.Add(serialNumber);
                            }
                            else
                            {
                                string sLinesWithTheSameItemCodeIds = m_rowsFromDocumentMatrix.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_ITEM_CODE, rowOnDocWithOpenQuantity).Value;
                                throw new FensanixException(FensanixErrors.SerialNumbersDoNotExist(s_log, new List<string> { serialNumber }, sLinesWithTheSameItemCodeIds));
                            }
                        }
                    }
                }

                if (btnCreate != null)
                {
                    // Get entered serials which do not exist yet and create them via the serial setup form
                    if (TordeniaSerialNumbersSetupForm.SerialsToSelect?.Count > 0)
                    {
                        // This opens the serial setup form, which picks up the queued serials from
                        // TordeniaSerialNumbersSetupForm.SerialsToSelect.
                        btnCreate.InternalSboItemObject.Click(BoCellClickType.ct_Regular);
                    }
                }
            }

            // The open quantity is parsed with the invariant culture, so the cell text must use a
            // dot as the decimal separator. Any value other than exactly 0 leads to the quantity
            // mismatch error.
            double totalOpenQuantity = Convert.ToDouble(m_rowsFromDocumentMatrix.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_OPEN_QTY, rowOnDocWithOpenQuantity).Value, CultureInfo.InvariantCulture);
            // If all assigned, Ok is clicked
            if (totalOpenQuantity == 0)
            {
                // OK is clicked twice: once to confirm the selection and once more to close the
                // form.
                m_btnOk.InternalSboItemObject.Click(BoCellClickType.ct_Regular);
                m_btnOk.InternalSboItemObject.Click(BoCellClickType.ct_Regular);
            }
            else // If not everything has been assigned, an exception is thrown
            {
                string itemCode = m_rowsFromDocumentMatrix.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_ITEM_CODE, rowOnDocWithOpenQuantity).Value;
                double qty = Convert.ToDouble(m_rowsFromDocumentMatrix.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_QTY, rowOnDocWithOpenQuantity).Value, CultureInfo.InvariantCulture);
                // The total selected is parsed as a double and then converted to an integer, so a
                // text like "3.0" becomes 3.
                int serialsInQty = Convert.ToInt32(Convert.ToDouble(m_rowsFromDocumentMatrix.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_TOTAL_SELECTED, rowOnDocWithOpenQuantity).Value, CultureInfo.InvariantCulture));
                throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, itemCode, qty, serialsInQty));
            }
        }
    }
}
