/*
 * Drives the batch number selection form through simulated clicks, fed by public static fields
 * that other code fills before the form opens. On load, OnFormLoaded picks one path:
 * SelectBatchQuantities assigns a batch-to-quantity map across the document,
 * SelectBatchQuantitiesPerLine assigns a row-to-batch map row by row, or, when KnownParentForm is
 * set, FillBatchQuantitiesAvailable reads free quantities back into BatchQuantitiesAvailable. Each
 * selection path copies its input into an instance field and clears the static before it starts.
 * Controls are resolved in Initialize, and every matrix scan runs from the last row up to row 1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.Convertors;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Foundation.Utilities;
using BoCellClickType = SAPbouiCOM.BoCellClickType;
using BoEventTypes = SAPbouiCOM.BoEventTypes;
using BoFormItemTypes = SAPbouiCOM.BoFormItemTypes;
using BoFormMode = SAPbouiCOM.BoFormMode;
using System.Reflection;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Attaches logic to the existing system form type "42" rather than building a layout, so every
    /// control of this form is looked up by the item IDs in Definitions.
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "42")]
    public class TordeniaBatchNumberSelectionForm : SboForm
    {
        /// <summary>
        /// Log instance.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// List of elements needed.
        /// </summary>
        private SboMatrix m_linesMatrix;

        /// <summary>
        /// List of elements selected.
        /// </summary>
        private SboMatrix m_selectedLinesMatrix;

        /// <summary>
        /// Section of a document.
        /// </summary>
        private SboMatrix m_rowsFromDocumentMatrix;

        /// <summary>
        /// These buttons get no handlers here; they are pressed through their underlying SBO item
        /// objects, so the system form runs its own move, confirm and cancel logic.
        /// </summary>
        private SboButton m_btnOk;
        private SboButton m_btnCancel;
        private SboButton m_btnRight_Arrow;
        private SboButton m_btnLeft_Arrow;

        /// <summary>
        /// Working copy of BatchQuantitiesToSelect, taken on load so the static can be cleared
        /// before the clicks start.
        /// </summary>
        private TordeniaDictionary<string, double> m_batchQuantitiesToSelect;

        /// <summary>
        /// Maps a batch number to the quantity requested; other code fills it before the form
        /// opens, and SelectBatchQuantities consumes and empties it. When it holds entries it takes
        /// priority over BatchQuantitiesPerLineToSelect.
        /// </summary>
        public static TordeniaDictionary<string, double> BatchQuantitiesToSelect = new TordeniaDictionary<string, double>();
        /// <summary>
        /// Output of FillBatchQuantitiesAvailable: for each batch row read, the free quantity,
        /// which is available minus allocated.
        /// </summary>
        public static TordeniaDictionary<string, double> BatchQuantitiesAvailable = new TordeniaDictionary<string, double>();
        /// <summary>
        /// Chooses which column-ID set is read and written for the available, selected and
        /// allocated quantities; true selects the IDs whose names end in _NEW.
        /// </summary>
        public static bool useNewMatrixID = true;
        /// <summary>
        /// Maps a document row number, as clicked in the rows matrix, to one batch number and its
        /// quantity; SelectBatchQuantitiesPerLine consumes and empties it.
        /// </summary>
        public static TordeniaDictionary<int, KeyValuePair<string, double>> BatchQuantitiesPerLineToSelect = new TordeniaDictionary<int, KeyValuePair<string, double>>();
        /// <summary>
        /// When this is set and neither input map has entries, the load reads free quantities,
        /// presses that form's "TORDENIA_00004" button and resets this field to null; while it is
        /// null, that fallback does nothing.
        /// </summary>
        public static SboForm KnownParentForm = null;

        /// <summary>
        /// Working copy of BatchQuantitiesPerLineToSelect for the current run.
        /// </summary>
        private TordeniaDictionary<int, KeyValuePair<string, double>> m_batchQuantitiesPerLineToSelect;

        /// <summary>
        /// Resolves the three matrices and four buttons that the load paths read or click.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            m_linesMatrix = Controls.Get<SboMatrix>(Definitions.AVAILABLE_BATCHES_MATRIX_ID);

            m_rowsFromDocumentMatrix = Controls.Get<SboMatrix>(Definitions.ROWS_FROM_DOC_MATRIX_ID);

            m_selectedLinesMatrix = Controls.Get<SboMatrix>(Definitions.SELECTED_BATCHES_MATRIX_ID);

            m_btnRight_Arrow = Controls.Get<SboButton>(Definitions.BTN_RIGHT_ARROW_ID); 
            m_btnLeft_Arrow = Controls.Get<SboButton>(Definitions.BTN_LEFT_ARROW_ID);
            m_btnOk = Controls.Get<SboButton>(Definitions.BTN_OK_ID);
            m_btnCancel = Controls.Get<SboButton>(Definitions.BTN_CANCEL_ID);

            OnResize();
        }

        public TordeniaBatchNumberSelectionForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// Dispatches on the static inputs in priority order. Example: if both maps are empty and
        /// KnownParentForm is null, FillBatchQuantitiesAvailable returns at once and nothing is
        /// automated.
        /// </summary>
        protected override void OnFormLoaded(SboForm sender)
        {
            base.OnFormLoaded(sender);

            // The quantity number format parses the matrix cells' text and supplies the decimal
            // digits used for rounding.
            NumberFormatInfo formatInfo = SboFormattingHelper.GetNFI(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.Quantity);
            SystemDoubleConvertor sysDoubleConv = new SystemDoubleConvertor();
            
            if (BatchQuantitiesToSelect != null && BatchQuantitiesToSelect.Count > 0)
            {
                // The filter is switched to show all batches, so a requested batch can be found
                // even if the current filter hides it; a missing or disabled combo box is left
                // alone.
                SboComboBox cbFilterAvailableBatches = Controls.Get<SboComboBox>(Definitions.DISPLAY_AVAILABLE_BATCHES_ID);
                if (cbFilterAvailableBatches != null && cbFilterAvailableBatches.Enabled)
                {
                    cbFilterAvailableBatches.SetSelection(Definitions.DISPLAY_AVAILABLE_BATCHES_ALL);
                }

                this.SelectBatchQuantities(formatInfo, sysDoubleConv);
            }
            else if (BatchQuantitiesPerLineToSelect != null && BatchQuantitiesPerLineToSelect.Count > 0)
            {
                this.SelectBatchQuantitiesPerLine(formatInfo, sysDoubleConv);
            }
            else
            {
                this.FillBatchQuantitiesAvailable(formatInfo);
            }
        }

        /// <summary>
        /// Empties the selected matrix, reads the free quantity of each batch row, then cancels
        /// this form and presses a button on KnownParentForm.
        /// </summary>
        private void FillBatchQuantitiesAvailable(NumberFormatInfo formatInfo)
        {
            if (KnownParentForm != null)
            {
                // Each selected row is clicked and moved back with the left arrow, last row first,
                // so a removal leaves the lower indices still to visit in place; a failing row is
                // logged and skipped.
                for (int indexSelectedMatrix = m_selectedLinesMatrix.RowCount; indexSelectedMatrix >= 1; indexSelectedMatrix--)
                {
                    try
                    {
                        m_selectedLinesMatrix.GetCell(Definitions.COLUMN_BATCH, indexSelectedMatrix).InternalSboCellObject.Click(BoCellClickType.ct_Regular, 0);
                        m_btnLeft_Arrow.InternalSboItemObject.Click(BoCellClickType.ct_Regular); //FIX minden mátrix sorra nem hívódik meg a jobbra/balra gomb (kulonben += jotulthoz fut)
                    }
                    catch (Exception ex)
                    {
                        s_log.DebugFormat("Exception: {0}", ex.ToString());
                    }
                }

                // A fresh dictionary is created on each run, so values from an earlier run never
                // mix with this one.
                BatchQuantitiesAvailable = new TordeniaDictionary<string, double>();

                for (int indexCurrentMatrix = m_linesMatrix.RowCount; indexCurrentMatrix >= 1; indexCurrentMatrix--)
                {
                    string batchNumber = "";
                    try
                    {
                        // A row whose batch cell cannot be read is skipped.
                        batchNumber = m_linesMatrix.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_BATCH_ID, indexCurrentMatrix).Value;
                    }
                    catch
                    {
                        continue;
                    }

                    double availableAmount = Convert.ToDouble(m_linesMatrix.GetCell<SboMatrixEditTextCell>(useNewMatrixID ? Definitions.COLUMN_AVAILABLE_QTY_ID_NEW : Definitions.COLUMN_AVAILABLE_QTY_ID, indexCurrentMatrix).Value, formatInfo);
                    double allocatedAmount = Convert.ToDouble(m_linesMatrix.GetCell<SboMatrixEditTextCell>(useNewMatrixID ? Definitions.COLUMN_ALLOCATED_QTY_ID_NEW : Definitions.COLUMN_ALLOCATED_QTY_ID, indexCurrentMatrix).Value, formatInfo);

                    // Example: available 10 and allocated 3 store 7 for that batch.
                    BatchQuantitiesAvailable.Add(batchNumber, (availableAmount - allocatedAmount));
                }

                // Cancel is pressed only after all rows are read; KnownParentForm is then cleared
                // so a later load does not repeat this path.
                this.m_btnCancel.InternalSboItemObject.Click(BoCellClickType.ct_Regular);
                KnownParentForm.Controls.Get<SboButton>("TORDENIA_00004").InternalSboItemObject.Click(BoCellClickType.ct_Regular);
                KnownParentForm = null;
            }
        }

        /// <summary>
        /// Assigns one batch per document row: for each entry it clicks the row, finds the batch in
        /// the batch matrix, checks the free quantity, types the quantity, moves it right and
        /// presses OK. An unknown batch or a quantity that is too large throws and stops the run.
        /// </summary>
        private void SelectBatchQuantitiesPerLine(NumberFormatInfo formatInfo, SystemDoubleConvertor sysDoubleConv)
        {
            // The static is copied and then cleared, so a later open of the form does not replay
            // these entries, even if this run throws.
            m_batchQuantitiesPerLineToSelect = new TordeniaDictionary<int, KeyValuePair<string, double>>(BatchQuantitiesPerLineToSelect);
            BatchQuantitiesPerLineToSelect.Clear();

            // Ends holding the key of the last entry processed; a positive value triggers the
            // closing OK press.
            int selectedIndex = 0;

            using (new SboForm.Freezer(this))
            {
                foreach (KeyValuePair<int, KeyValuePair<string, double>> keyValuePair in m_batchQuantitiesPerLineToSelect)
                {
                    //ez a sor csak azért kell, hogy visszaállítsuk a mátrix első select-elt sorát az 'OK hatására' frissített fő mátrix aktuális first select sorára.
                    selectedIndex = keyValuePair.Key;

                    try
                    {
                        // Clicking the document row makes the batch matrix show the batches for
                        // that row; a missing row is logged and stops the run.
                        m_rowsFromDocumentMatrix.GetCell(Definitions.COLUMN_ROW_ID, keyValuePair.Key ).InternalSboCellObject.Click(BoCellClickType.ct_Regular, 0);
                    }
                    catch (Exception ex)
                    {
                        s_log.DebugFormat("Exception: {0}", ex.ToString());
                        throw;
                    }

                    // The batch matrix is scanned from the last row up; reaching row 1 without a
                    // match throws BatchNumberNotFound.
                    for (int indexCurrentMatrix = m_linesMatrix.RowCount; indexCurrentMatrix >= 1; indexCurrentMatrix--)
                    {
                        string batchNumber = "";
                        try
                        {
                            batchNumber = m_linesMatrix.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_BATCH_ID, indexCurrentMatrix).Value;
                        }
                        catch
                        {
                            continue;
                        }

                        if (keyValuePair.Value.Key == batchNumber)
                        {
                            // All four quantities are rounded to the format's decimal digits
                            // before comparing, so floating-point noise cannot reject an exact
                            // fit. Example: requesting 5 from a row with available 12 and
                            // allocated 7.5 gives free 4.5 and throws InvalidQuantityForBatch.
                            double availableQuantity = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(m_linesMatrix.GetCell<SboMatrixEditTextCell>(useNewMatrixID ? Definitions.COLUMN_AVAILABLE_QTY_ID_NEW : Definitions.COLUMN_AVAILABLE_QTY_ID, indexCurrentMatrix).Value, formatInfo), formatInfo.NumberDecimalDigits);
                            double alreadyAllocatedQty = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(m_linesMatrix.GetCell<SboMatrixEditTextCell>(useNewMatrixID ? Definitions.COLUMN_ALLOCATED_QTY_ID_NEW : Definitions.COLUMN_ALLOCATED_QTY_ID, indexCurrentMatrix).Value, formatInfo), formatInfo.NumberDecimalDigits);
                            double validatedQuantityToSelect = FormattingHelper.RoundSAPDecimal(keyValuePair.Value.Value, formatInfo.NumberDecimalDigits);
                            double freeQuantity = FormattingHelper.RoundSAPDecimal(availableQuantity - alreadyAllocatedQty, formatInfo.NumberDecimalDigits);

                            // A request equal to the free quantity is accepted; anything above it
                            // throws, reporting both rounded values.
                            if (validatedQuantityToSelect <= freeQuantity)
                            {
                                ((m_linesMatrix.GetCell(useNewMatrixID ? Definitions.COLUMN_SELECTED_QTY_ID_NEW : Definitions.COLUMN_SELECTED_QTY_ID, indexCurrentMatrix).InternalSboCellObject).Specific as SAPbouiCOM.EditText).Value = sysDoubleConv.ConvertObjectToString(keyValuePair.Value.Value);
                                // The unrounded requested value has just been typed into the row's
                                // selected-quantity EditText; the right arrow moves it to the
                                // selected matrix.
                                this.m_btnRight_Arrow.InternalSboItemObject.Click(BoCellClickType.ct_Regular);

                                // OK is pressed once per entry, before the next entry clicks its
                                // own document row; the break ends the search for this entry.
                                this.m_btnOk.InternalSboItemObject.Click(BoCellClickType.ct_Regular);
                                break;
                            }
                            else
                            {
                                throw new FensanixException(FensanixErrors.InvalidQuantityForBatch(s_log, validatedQuantityToSelect, freeQuantity, batchNumber));
                            }
                        }
                        else if (indexCurrentMatrix == 1)
                        {
                            throw new FensanixException(FensanixErrors.BatchNumberNotFound(s_log, keyValuePair.Value.Key));
                        }
                    }
                }
            }
            // One more OK press follows all entries when any processed key was positive.
            if (selectedIndex > 0)
            {
                this.m_btnOk.InternalSboItemObject.Click(BoCellClickType.ct_Regular);
            }
        }

        /// <summary>
        /// Select batch quantitites
        /// </summary>
        /// <param name="formatInfo">Number formatter</param>
        /// <param name="sysDoubleConv">Double to string convertor</param>
        private void SelectBatchQuantities(NumberFormatInfo formatInfo, SystemDoubleConvertor sysDoubleConv)
        {
            // Copies and then clears the static, as in the per-line path, so the entries are not
            // replayed on a later open.
            m_batchQuantitiesToSelect = new TordeniaDictionary<string, double>(BatchQuantitiesToSelect);
            BatchQuantitiesToSelect.Clear();

            // This is to restore the first-selected line of the main matrix to the one that was selected when 'OK'-ing the addon.
            int selectedIndex = m_rowsFromDocumentMatrix.GetFirstSelectedMatrixRow() + 1;
            // Upper bound for every batch search; it shrinks by one whenever a batch is taken in
            // full. Example: with 8 rows, taking all 6 units of a row whose available quantity is
            // 6 makes the following entries scan from row 7.
            int rowCount = this.m_linesMatrix.RowCount;

            using (new SboForm.Freezer(this))
            {
                // Batches already selected are moved back first, last row first, so the run starts
                // from an empty selection.
                for (int indexSelectedMatrix = m_selectedLinesMatrix.RowCount; indexSelectedMatrix >= 1; indexSelectedMatrix--)
                {
                    try
                    {
                        this.m_selectedLinesMatrix.GetCell(Definitions.COLUMN_BATCH, indexSelectedMatrix).InternalSboCellObject.Click(BoCellClickType.ct_Regular, 0);
                        this.m_btnLeft_Arrow.InternalSboItemObject.Click(BoCellClickType.ct_Regular); //FIX minden mátrix sorra nem hívódik meg a jobbra/balra gomb (kulonben += jotulthoz fut)
                    }
                    catch (Exception ex)
                    {
                        s_log.DebugFormat("Exception: {0}", ex.ToString());
                    }
                }

                // Stays null when the create button cannot be found; batches missing from the list
                // then throw instead of being queued.
                SboButton batchCreateButton = null;
                try
                {
                    batchCreateButton = Controls.Get<SboButton>(Definitions.BTN_CREATE_ID);
                }
                catch
                {
                    //maybe not visible
                }

                // selected records a match for this entry; the not-found branch checks it as well
                // as reaching row 1.
                foreach (KeyValuePair<string, double> keyValuePair in this.m_batchQuantitiesToSelect)
                {
                    bool selected = false;

                    for (int indexCurrentMatrix = rowCount; indexCurrentMatrix >= 1; indexCurrentMatrix--)
                    {
                        string batchNumber = "";
                        try
                        {
                            batchNumber = this.m_linesMatrix.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_BATCH_ID, indexCurrentMatrix).Value;
                        }
                        catch
                        {
                            continue;
                        }

                        if (keyValuePair.Key == batchNumber)
                        {
                            selected = true;

                            double availableQuantity = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(this.m_linesMatrix.GetCell<SboMatrixEditTextCell>(useNewMatrixID ? Definitions.COLUMN_AVAILABLE_QTY_ID_NEW : Definitions.COLUMN_AVAILABLE_QTY_ID, indexCurrentMatrix).Value, formatInfo), formatInfo.NumberDecimalDigits);
                            double alreadyAllocatedQty = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(this.m_linesMatrix.GetCell<SboMatrixEditTextCell>(useNewMatrixID ? Definitions.COLUMN_ALLOCATED_QTY_ID_NEW : Definitions.COLUMN_ALLOCATED_QTY_ID, indexCurrentMatrix).Value, formatInfo), formatInfo.NumberDecimalDigits);
                            double validatedQuantityToSelect = FormattingHelper.RoundSAPDecimal(keyValuePair.Value, formatInfo.NumberDecimalDigits);
                            double freeQuantity = FormattingHelper.RoundSAPDecimal(availableQuantity - alreadyAllocatedQty, formatInfo.NumberDecimalDigits);

                            if (validatedQuantityToSelect <= freeQuantity)
                            {
                                ((m_linesMatrix.GetCell(useNewMatrixID ? Definitions.COLUMN_SELECTED_QTY_ID_NEW : Definitions.COLUMN_SELECTED_QTY_ID, indexCurrentMatrix).InternalSboCellObject).Specific as SAPbouiCOM.EditText).Value = sysDoubleConv.ConvertObjectToString(keyValuePair.Value);
                                this.m_btnRight_Arrow.InternalSboItemObject.Click(BoCellClickType.ct_Regular);

                                // Only a full take of the row's available quantity shrinks
                                // rowCount; the allocated quantity plays no part in this test.
                                if (validatedQuantityToSelect == availableQuantity)
                                {
                                    rowCount--;
                                }

                                break;
                            }
                            else
                            {
                                throw new FensanixException(FensanixErrors.InvalidQuantityForBatch(s_log, validatedQuantityToSelect, freeQuantity, batchNumber));
                            }
                        }
                        else if (!selected && indexCurrentMatrix == 1)
                        {
                            if (batchCreateButton != null && batchCreateButton.Visible)
                            {
                                TordeniaBatchesSetupForm.BatchQuantitiesToSelect.Add(keyValuePair.Key, keyValuePair.Value);
                            }
                            else
                            {
                                throw new FensanixException(FensanixErrors.BatchNumberNotFound(s_log, keyValuePair.Key));
                            }
                        }
                    }
                }

                // The create button is pressed once, after all entries, and only when something
                // was queued; a null queue counts as empty.
                if (batchCreateButton != null)
                {
                    if (TordeniaBatchesSetupForm.BatchQuantitiesToSelect?.Count > 0)
                    {
                        batchCreateButton.InternalSboItemObject.Click(BoCellClickType.ct_Regular);
                    }
                }
            }
            
            // After assignment, the remembered document row must show a total needed of zero,
            // parsed with the invariant culture rather than formatInfo; OK is then pressed twice,
            // and otherwise TotalNeededColumnNotEqualsZero is thrown.
            if (Convert.ToDouble(this.m_rowsFromDocumentMatrix.GetCell<SboMatrixEditTextCell>(Definitions.COLUMN_TOTAL_NEEDED, selectedIndex).Value, System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                this.m_btnOk.InternalSboItemObject.Click(BoCellClickType.ct_Regular); //FIX, tudjuk h a mátrix újraépül, 1x nem jó, 2x igen.. mindenesetre refaktornak tovább is kéne alakítani
                this.m_btnOk.InternalSboItemObject.Click(BoCellClickType.ct_Regular);
            }
            else
            {
                throw new FensanixException(FensanixErrors.TotalNeededColumnNotEqualsZero(s_log));
            }
        }

        /// <summary>
        /// Constans to define items.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// Button OK id
            /// </summary>
            public const string BTN_OK_ID = "1";

            /// <summary>
            /// Button cancel id
            /// </summary>
            public const string BTN_CANCEL_ID = "2";

            /// <summary>
            /// Button to add the selected line to tbe batch 
            /// </summary>
            public const string BTN_RIGHT_ARROW_ID = "48";

            /// <summary>
            /// Button to remove selected line from batch
            /// </summary>
            public const string BTN_LEFT_ARROW_ID = "47";

            /// <summary>
            /// Button to create new batches
            /// </summary>
            public const string BTN_CREATE_ID = "11";

            /// <summary>
            /// Matrix id.
            /// Represents a list of batches.
            /// </summary>
            public const string AVAILABLE_BATCHES_MATRIX_ID = "4";

            /// <summary>
            /// The batch number column.
            /// </summary>
            public const string COLUMN_BATCH_ID = "0";

            /// <summary>
            /// Represents the possibility to filter the available lines.
            /// </summary>
            public const string DISPLAY_AVAILABLE_BATCHES_ID = "10000053";

            /// <summary>
            /// Filter value that displays all batches.
            /// </summary>
            public const string DISPLAY_AVAILABLE_BATCHES_ALL = "1";

            /// <summary>
            /// The column AvailableQty from the left batches matrix.
            /// New Selecter
            /// </summary>
            public const string COLUMN_AVAILABLE_QTY_ID_NEW = "234000058";

            /// <summary>
            /// The column from left matrix.
            /// New Selecter
            /// </summary>
            public const string COLUMN_SELECTED_QTY_ID_NEW = "234000059";

            /// <summary>
            /// Column from left batch matrix for UI selection 
            /// New Selecter
            /// </summary>
            public const string COLUMN_ALLOCATED_QTY_ID_NEW = "234000061";

            /// <summary>
            /// Column from left batch matrix for UI selection 
            /// </summary>
            public const string COLUMN_AVAILABLE_QTY_ID = "3";

            /// <summary>
            /// Column from left batch matrix for UI selection 
            /// </summary>
            public const string COLUMN_SELECTED_QTY_ID = "4";

            /// <summary>
            /// Column from left batch matrix for UI selection 
            /// </summary>
            public const string COLUMN_ALLOCATED_QTY_ID = "24";

            /// <summary>
            /// The id of the rows to assign table.
            /// Represents a list of items needed.
            /// </summary>
            public const string ROWS_FROM_DOC_MATRIX_ID = "3";

            /// <summary>
            /// This column contains total needed business value
            /// </summary>
            public const string COLUMN_TOTAL_NEEDED = "55";

            /// <summary>
            /// The row id that identifies an item in order to 
            /// get its value.
            /// </summary>
            public const string COLUMN_ROW_ID = "0";

            /// <summary>
            /// The id of the selected elements matrix.
            /// Needed to check if there is any element selected.
            /// </summary>
            public const string SELECTED_BATCHES_MATRIX_ID = "5";

            /// <summary>
            /// The column from the selected elements matrix.
            /// Needed to check if there is anything selected.
            /// </summary>
            public const string COLUMN_BATCH = "1";
        }
    }
}
