/*
 * Prints SSCC labels for the lines of a purchase order. The form loads the order's lines into a
 * matrix where the user sets, per line, the quantity to deliver, the number of logistic units, the
 * copies, the batch and the best-before date, and each edit is checked before it is accepted. On
 * print, every row with a positive quantity per unit, copy count and unit count gets, for each
 * unit, a new logistic unit ID and SSCC, an advance shipping notice row and a Crystal report job,
 * all created inside one transaction scope. After the scope completes, a worker thread prints the
 * jobs to the chosen Windows printer and then deletes the notice rows it was given. Item settings,
 * loaded into m_listOfItemInfos when the form data loads, decide which cells are editable, what
 * validation demands and how many decimals a quantity per unit may have.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Devices;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.AddOnPlugin.Forms;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    ///  This form is used to print SSCC labels for items registered on a purchase order [OPOR].
    /// </summary>
    [SboFormAttribute(Fensanix.Foundation.SboGui.SboFormLoadType.XmlFile, "TORDENIA_0042", SBOResourceFileName = @"Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaPrintSSCCForm.srf")]
    public class TordeniaPrintSSCCForm : SboForm
    {
        /// <summary>
        /// Logger shared by all instances of the form. The print worker logs failures through it,
        /// and GetCrystalReportPrinter warns through it when no layout is selected.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// UI: Definitions of the item IDs for this addOn form
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// These IDs are looked up by name with Controls.Get and DataTables.Get, or bound by
            /// name, so they must match the IDs in the form's srf resource.
            /// </summary>
            public const String OK_BUTTON_ID = "1";
            public const String CANCEL_BUTTON_ID = "2";
            public const String PRINT_BUTTON_ID = "TORDENIA_B_01";
            public const String ITEMS_MATRIX_ID = "TORDENIA_MATRIX";
            public const String DUMMY_ID = "TORDENIA_DUMMY";
            /// <summary>
            /// Key of the short-text user data source that Initialize adds and binds to the
            /// document field. The choose-from-list handler writes the selected DocEntry into it.
            /// </summary>
            public const String PURCHASE_ORDER_DS_ID = "PODS";
            public const String DOCUMENT_LBL_ID = "TORDENIA_L_001";
            public const String LAYOUT_LBL_ID = "TORDENIA_L_002";
            public const String PRINTER_LBL_ID = "TORDENIA_L_003";
            public const String DOCUMENT_EDIT_ID = "TORDENIA_E_001";
            public const String LAYOUT_EDIT_ID = "TORDENIA_E_002";
            public const String PRINTER_EDIT_ID = "TORDENIA_E_003";
            public const String CFL_PURCHASE_ORDER_ID = "TORDENIA_CL_02";
            /// <summary>
            /// Data table filled by the query in LoadFormData. SetColumns binds each matrix column
            /// to one of its result columns by name.
            /// </summary>
            public const String DATATABLE_ID = "TORDENIA_0002";
            public const String ITEM_CODE_MATRIX_COLUMN_ID = "TORDENIA_C_001";
            public const String ITEM_NAME_MATRIX_COLUMN_ID = "TORDENIA_C_002";
            public const String QTY_ON_ORDER_MATRIX_COLUMN_ID = "TORDENIA_C_003";
            public const String QTY_DELIVERED_MATRIX_COLUMN_ID = "TORDENIA_C_004";
            public const String NUMBER_OF_LUID_MATRIX_COLUMN_ID = "TORDENIA_C_005";
            public const String NUMBER_OF_COPIES_MATRIX_COLUMN_ID = "TORDENIA_C_006";
            public const String BATCH_MATRIX_COLUMN_ID = "TORDENIA_C_007";
            public const String BBD_MATRIX_COLUMN_ID = "TORDENIA_C_008";
            /// <summary>
            /// Column holding the quantity per logistic unit, which is the quantity to deliver
            /// divided by the number of units. Rows where it is zero or fails to parse are skipped
            /// when printing.
            /// </summary>
            public const String QTY_ON_LUID_MATRIX_COLUMN_ID = "TORDENIA_C_009";

            public const int RIGHT_LOCATION_FOR_LABEL = 420;
            public const int RIGHT_LOCATION_FOR_EDIT = 480;
            public const int LABEL_HEIGHT = 14;
            public const int EDIT_HEIGHT = 14;
            public const int EDIT_WIDTH = 100;
            public const int LABEL_WIDTH = 55;
            public const String USER_DATA_SOURCE_DUE_DATE = "TORDENIA_DT_1";
        }

        /// <summary>
        /// Culture of the database connection, set in Initialize. Matrix quantities are parsed and
        /// written with it, and LoadLabelLayoutComboBox casts it to CultureInfo, so it must be set
        /// before that call.
        /// </summary>
        private IFormatProvider m_fmtProvDb;

        /// <summary>
        /// Maps a combo box key to the full Windows printer name. The key is the printer's position
        /// as a string, such as "0" or "1". The combo shows the name cut to 50 characters, so the
        /// print path has to look the full name up here.
        /// </summary>
        private TordeniaDictionary<string, string> m_listOfPrinters;
        private SboButton m_btnPrint;
        private SboStaticText m_lblDocument;
        private SboEditText m_txtDocument;
        private SboStaticText m_lblLayout;
        private SboComboBox m_cmbLayout;
        private SboStaticText m_lblPrinter;
        private SboComboBox m_cmbPrinter;
        private SboDataTable m_dataTable;
        private SboMatrix m_itemsMatrix;
        /// <summary>
        /// Item settings keyed by item code: batch requirement, best-before requirement and
        /// unit-of-measure decimals. LoadFormData replaces the dictionary after the matrix is
        /// loaded. Validation, printing and cell activation each look up a row's item code in it.
        /// </summary>
        private TordeniaDictionary<string, TordeniaItemInfo> m_listOfItemInfos = new TordeniaDictionary<string, TordeniaItemInfo>();
        /// <summary>
        /// Holds the most recently started print worker; each click that queues at least one job
        /// assigns a new thread here.
        /// </summary>
        private Thread m_printerThread;
        private SboUserDataSource m_purchaseOrderDS;
        /// <summary>
        /// Edit field placed at negative coordinates, outside the visible area. Initialize gives it
        /// the focus, and LoadFormData writes the current date into it as text.
        /// </summary>
        private SboEditText m_dummy;
        /// <summary>
        /// Filled on the first call to GetCompanyInfo and reused afterwards.
        /// </summary>
        private TordeniaOseCompanyInfo m_companyInfo;

        /// <summary>
        /// Key of the document with which the form should be prepopulated.
        /// </summary>
        public DocumentRef Key { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="formUID"></param>
        /// <param name="parentForm"></param>
        public TordeniaPrintSSCCForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="parentForm"></param>
        public TordeniaPrintSSCCForm(SboAddOn parent, SboForm parentForm = null)
            : base(parent, parentForm)
        {
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialize()
        {
            InternalSboFormObject.Settings.Enabled = true; //needed for the CFL

            base.Initialize();
            // SetChooseFromList reads the form's choose-from-list collection, so it runs after the
            // base class has initialized the form.
            SetChooseFromList();
            m_purchaseOrderDS = UserDataSources.Add(Definitions.PURCHASE_ORDER_DS_ID, SboUserDataSourceDataType.ShortText);
            Title = "Print SSCC";
            LocalizationKey = "Logex.AddOn.PrintSSCCForm";

            // The dummy edit stays enabled but sits off screen, so it can hold the focus (see
            // ActiveControl below) without being seen.
            m_dummy = Controls.Add<SboEditText>(Definitions.DUMMY_ID);
            m_dummy.Enabled = true;
            m_dummy.Location = new Point(-110, -10);
            m_dummy.AffectsFormMode = false;

            UserDataSources.Add(Definitions.USER_DATA_SOURCE_DUE_DATE, SboUserDataSourceDataType.Date);

            // Row selection is turned off; edits are checked cell by cell in
            // m_itemsMatrix_Validate before they are accepted.
            m_itemsMatrix = Controls.Get<SboMatrix>(Definitions.ITEMS_MATRIX_ID);
            m_itemsMatrix.LocalizationKey = "Logex.AddOn.PrintSSCCForm.Matrix";
            m_itemsMatrix.SelectionMode = SboMatrixSelectionMode.None;
            m_itemsMatrix.LinkPressed += m_itemsMatrix_LinkPressed;
            m_itemsMatrix.AffectsFormMode = false;
            m_itemsMatrix.Validate += m_itemsMatrix_Validate;

            m_dataTable = DataTables.Get(Definitions.DATATABLE_ID);
            DefButton = Definitions.OK_BUTTON_ID;

            m_btnPrint = Controls.Get<SboButton>(Definitions.PRINT_BUTTON_ID);
            m_btnPrint.Click += m_btnPrint_Click;
            m_btnPrint.LocalizationKey = "Logex.AddOn.PrintSSCCForm.BtnPrint";

            // Focus goes to the off-screen dummy field rather than to the document field.
            ActiveControl = m_dummy;

            m_txtDocument = Controls.Get<SboEditText>(Definitions.DOCUMENT_EDIT_ID);
            m_txtDocument.AffectsFormMode = false;
            m_txtDocument.ChooseFromList += m_txtDocument_ChooseFromList;
            // Binding the document field to the user data source lets the DocEntry chosen in the
            // choose-from-list land in the field. The CFL is attached with the DocEntry alias.
            m_txtDocument.BindToUserDataSource(Definitions.PURCHASE_ORDER_DS_ID);
            m_txtDocument.SetChooseFromList(Definitions.CFL_PURCHASE_ORDER_ID, "DocEntry");

            m_lblDocument = Controls.Get<SboStaticText>(Definitions.DOCUMENT_LBL_ID);
            m_lblDocument.LocalizationKey = "Logex.AddOn.PrintSSCCForm.LblDocument";

            m_lblLayout = Controls.Get<SboStaticText>(Definitions.LAYOUT_LBL_ID);
            m_lblLayout.LocalizationKey = "Logex.AddOn.PrintSSCCForm.LblLayout";

            m_lblPrinter = Controls.Get<SboStaticText>(Definitions.PRINTER_LBL_ID);
            m_lblPrinter.LocalizationKey = "Logex.AddOn.PrintSSCCForm.LblPrinter";

            m_cmbLayout = Controls.Get<SboComboBox>(Definitions.LAYOUT_EDIT_ID);
            m_cmbLayout.DisplayValidValueDescription = true;

            m_cmbPrinter = Controls.Get<SboComboBox>(Definitions.PRINTER_EDIT_ID);
            m_cmbPrinter.DisplayValidValueDescription = true;
            // The database culture is fetched after the combo boxes are obtained and before the
            // three load calls that parse with it, format with it and cast it.
            m_fmtProvDb = Parent.SboConnection.DbCultureInfo;

            // Layouts need m_fmtProvDb as a CultureInfo. LoadFormData fills the matrix, the item
            // settings and the quantity-per-unit cells.
            LoadLabelLayoutComboBox();
            LoadPrinterComboBox();
            LoadFormData();

            // Six form menu entries are disabled by their menu IDs.
            DisableMenu("1290");
            DisableMenu("1289");
            DisableMenu("1288");
            DisableMenu("1291");
            DisableMenu("1293");
            DisableMenu("1281");

        }

        /// <summary>
        /// This is the main function that is used to start the printing logic.
        /// </summary>
        /// <param name="sender"> print button</param>
        /// <param name="e"></param>
        private void m_btnPrint_Click(object sender, SboButtonEventArgs e)
        {
            // The button is disabled at once so a second click cannot start another batch. The
            // finally block re-enables it unless a print thread was started; in that case the
            // thread's own finally block re-enables it.
            m_btnPrint.Enabled = false;

            bool bSendToMainThread = false;
            Collection<CrystalReportPrinter> reportPrinters = new Collection<CrystalReportPrinter>();
            // Resolved before validation and handed to the worker thread as its third parameter.
            string windowsPrinterName = GetWindowsPrinter();

            // IDs of the advance shipping notices created below. The worker deletes exactly these
            // after printing.
            List<int> listOfAsnIds = new List<int>();

            string errorsFromValidation;
            string SSCC = null;

            try
            {
                // Validation gathers all problems into one text. If it fails, nothing is generated
                // and the collected messages are shown in a single message box.
                if (IsValid(out errorsFromValidation))
                {
                    // All unit IDs and notice rows of one click are created inside this scope. If
                    // any step throws, Complete is skipped and disposing the scope rolls back the
                    // ambient transaction.
                    using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                        {
                            TordeniaLogisticUnitIDProvider logProvider = new TordeniaLogisticUnitIDProvider(conn);

                            // Matrix rows are 1-based. Each cell is parsed on its own; a cell that
                            // fails to parse counts as 0, and the check below then skips the row.
                            for (int i = 1; i <= m_itemsMatrix.RowCount; ++i)
                            {
                                int nrOfCopies = 0;
                                int.TryParse(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.NUMBER_OF_COPIES_MATRIX_COLUMN_ID, i).Value), out nrOfCopies);

                                int nrOfLuid = 0;
                                int.TryParse(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.NUMBER_OF_LUID_MATRIX_COLUMN_ID, i).Value), out nrOfLuid);

                                double qtyOnLuid = 0;
                                // The quantity per unit is parsed with the database culture, the
                                // same culture the validate handler uses when it writes the value.
                                double.TryParse(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.QTY_ON_LUID_MATRIX_COLUMN_ID, i).Value), NumberStyles.Float, m_fmtProvDb, out qtyOnLuid);

                                // Only rows with a positive quantity per unit, copy count and unit
                                // count produce labels. Example: 3 units with 2 copies give three
                                // SSCCs, three notice rows and three report jobs of 2 copies each,
                                // so six labels are printed.
                                if (qtyOnLuid > 0 && nrOfCopies > 0 && nrOfLuid > 0)
                                {
                                    string itemCode = m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.ITEM_CODE_MATRIX_COLUMN_ID, i).Value;
                                    // The item settings decide whether the batch and best-before
                                    // cells are read; for items that need neither, both values
                                    // stay null.
                                    TordeniaItemInfo itemInfo = m_listOfItemInfos[itemCode];
                                    for (int l = 0; l < nrOfLuid; l++)
                                    {
                                        string batchNumber = null;
                                        DateTime? bbd = null;

                                        if (itemInfo.HasBatchnumber || itemInfo.HasBestBeforeDate)
                                        {
                                            if (itemInfo.HasBatchnumber)
                                            {
                                                // Every unit of this row gets the same batch.
                                                batchNumber = m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.BATCH_MATRIX_COLUMN_ID, i).Value;
                                            }

                                            if (itemInfo.HasBestBeforeDate)
                                            {
                                                string date = m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.BBD_MATRIX_COLUMN_ID, i).Value;
                                                // The best-before cell must hold text in yyyyMMdd
                                                // form. Any other text throws FormatException here,
                                                // which leaves the scope without Complete and rolls
                                                // back the whole batch.
                                                bbd = DateTime.ParseExact(date, "yyyyMMdd", null);
                                            }

                                        }

                                        // SSCC is passed as out and overwritten on each call, so
                                        // it always holds the code of the unit just generated.
                                        // Every iteration of the loop creates a new unit ID.
                                        int luid = logProvider.GenerateNewLogisticUnitSSCC(null, out SSCC);

                                        // The notice ties the new unit ID and SSCC to the item,
                                        // the quantity per unit and the batch and best-before
                                        // data. It is written through the same connection opened
                                        // inside the scope.
                                        int? newAsnId = AddASNForSSCCPrint(itemInfo, batchNumber, bbd, luid, SSCC, qtyOnLuid, conn);
                                        if (newAsnId.HasValue)
                                        {
                                            listOfAsnIds.Add(Convert.ToInt32(newAsnId.Value));
                                        }

                                        // A new report job is built for each unit. It is null when
                                        // no layout is selected; the unit and its notice are then
                                        // still created, but no job is queued.
                                        CrystalReportPrinter printEntry = GetCrystalReportPrinter();
                                        if (printEntry != null)
                                        {
                                            Collection<ReportParameter> reportParams = printEntry.Parameters;
                                            // The report parameter name depends on the database
                                            // server: HANA reports take P_LUID and all others take
                                            // @luid. Only the unit ID is passed as a parameter.
                                            if (conn.DbTool.DbServerType == DbServerType.HANA)
                                            {
                                                reportParams.Add(new ReportParameter("P_LUID", luid));
                                            }
                                            else
                                            {
                                                reportParams.Add(new ReportParameter("@luid", luid));
                                            }
                                            // Copies are set per job, so each unit's label is
                                            // printed nrOfCopies times.
                                            printEntry.NumberOfCopies = nrOfCopies;

                                            reportPrinters.Add(printEntry);
                                        }
                                    }
                                }
                            }
                        }
                        // Reached only if every row succeeded, so printing starts only after the
                        // scope has completed.
                        transactionScope.Complete();
                    }

                    // The worker starts only when at least one job was queued. With no jobs, the
                    // finally block re-enables the button.
                    if (reportPrinters.Count > 0)
                    {
                        bSendToMainThread = true;
                        m_printerThread = new Thread(PrintSSCC);
                        // The worker takes over the user's UI culture, so localized status
                        // messages raised on that thread use the same culture as the form.
                        m_printerThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;

                        // The order of this array must match the casts in PrintSSCC: jobs, add-on,
                        // printer name, notice IDs.
                        m_printerThread.Start(new object[] { reportPrinters, Parent, windowsPrinterName, listOfAsnIds });
                    }
                }
                else
                {
                    Parent.ShowMessageBoxLocalized("Logex.AddOn.TordeniaPrintSSCCForm.Errors.MainMessage", MessageBoxButtons.OK, Environment.NewLine, errorsFromValidation);
                }
            }
            finally
            {
                m_btnPrint.Enabled = !bSendToMainThread;
            }
        }

        /// <summary>
        /// Runs on the worker thread started by the print click. It prints each queued job in order
        /// to the chosen printer, deletes the notice rows created for those jobs and shows a
        /// success message in the status bar. Any exception other than a thread abort is logged and
        /// shown as an error status message.
        /// </summary>
        private void PrintSSCC(object param)
        {
            SboAddOn sboAddOn = null;
            try
            {
                object[] parameters = (object[])param;

                Collection<CrystalReportPrinter> reportPrinters = (Collection<CrystalReportPrinter>)parameters[0];
                sboAddOn = (SboAddOn)parameters[1];
                string windowsPrinterName = (string)parameters[2];

                List<int> listOfASNIDs = (List<int>)parameters[3];

                foreach (CrystalReportPrinter printEntry in reportPrinters)
                {
                    printEntry.Print(windowsPrinterName);
                }

                // Deletion runs only after every job has printed. If a job throws, the remaining
                // jobs and the deletion are skipped, and the notice rows stay in the database.
                RemoveASNForSSCCPrint(listOfASNIDs);

                sboAddOn.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaPrintSSCCForm.LabelsPrinted", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Success);
            }
            catch (Exception ex)
            {
                // Thread aborts are ignored without a message; every other failure is logged
                // together with the exception.
                if (!(ex is ThreadAbortException))
                {
                    s_log.Error(ex.Message, ex);
                    // sboAddOn is null only if the failure happened before the parameters were
                    // unpacked.
                    if (sboAddOn != null)
                    {
                        sboAddOn.SetStatusBarMessage(ExceptionHelper.Format(ex, CultureInfo.InvariantCulture), SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                    }
                }
            }
            finally
            {
                // Re-enables the print button, which the click handler left disabled. Any
                // exception raised while doing so from this thread is swallowed.
                try
                {
                    m_btnPrint.Enabled = true;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs before a cell edit is accepted; setting e.Cancel rejects the edit. Numeric columns
        /// must parse, and the delivery and unit columns must also be non-negative. Batch and
        /// best-before cells may hold text only for items that use them. Changing the quantity to
        /// deliver or the unit count recomputes the quantity per unit.
        /// </summary>
        private void m_itemsMatrix_Validate(object sender, SboMatrixEventArgs e)
        {
            if (e.BeforeAction)
            {
                bool recalulateQuatity = false;
                // -1 means the value was not parsed from the edited cell; the recalculation step
                // then reads it from the row instead.
                double qtyOnOrder = -1;
                int nrOfLUID = -1;
                String itemCode = Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.ITEM_CODE_MATRIX_COLUMN_ID, e.Row).Value);
                if (e.ColumnID == Definitions.QTY_DELIVERED_MATRIX_COLUMN_ID)
                {
                    // qtyOnOrder receives the quantity-to-deliver cell, parsed with the database
                    // culture. Text that fails to parse, or a negative value, rejects the edit.
                    if (!double.TryParse(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value), NumberStyles.Float, m_fmtProvDb, out qtyOnOrder))
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        if (qtyOnOrder < 0)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            recalulateQuatity = true;
                        }
                    }
                }

                if (e.ColumnID == Definitions.NUMBER_OF_LUID_MATRIX_COLUMN_ID)
                {
                    // The unit count is parsed with NumberStyles.Any and the database culture. A
                    // parse failure or a negative count rejects the edit; zero is accepted.
                    if (!int.TryParse(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value), NumberStyles.Any, m_fmtProvDb, out nrOfLUID))
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        if (nrOfLUID < 0)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            recalulateQuatity = true;
                        }
                    }
                }

                int nrOfCopies;
                if (e.ColumnID == Definitions.NUMBER_OF_COPIES_MATRIX_COLUMN_ID)
                {
                    // Copies only need to parse as an integer. No range check is made here; the
                    // print path skips rows whose copy count is not above zero.
                    if (!int.TryParse(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value), out nrOfCopies))
                    {
                        e.Cancel = true;
                    }
                }

                if (e.ColumnID == Definitions.BATCH_MATRIX_COLUMN_ID)
                {
                    // Typing a batch for an item without batch numbers is rejected with a message.
                    // Clearing the cell is always allowed.
                    if (!m_listOfItemInfos[itemCode].HasBatchnumber && !string.IsNullOrEmpty(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value)))
                    {
                        e.Cancel = true;
                        this.Parent.ShowMessageBoxLocalized("Logex.AddOn.TordeniaPrintSSCCForm.Errors.ItemDoesNotRequireBatch");
                    }
                }

                if (e.ColumnID == Definitions.BBD_MATRIX_COLUMN_ID)
                {
                    // Typing a best-before date for an item without one is rejected with a
                    // message. Clearing the cell is always allowed.
                    if (!m_listOfItemInfos[itemCode].HasBestBeforeDate && !string.IsNullOrEmpty(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(e.ColumnID, e.Row).Value)))
                    {
                        e.Cancel = true;
                        this.Parent.ShowMessageBoxLocalized("Logex.AddOn.TordeniaPrintSSCCForm.Errors.ItemDoesNotRequireBBD");
                    }
                }

                if (recalulateQuatity)
                {
                    // The value that was not part of this edit is taken from the row's current
                    // cell; text that fails to parse counts as 0.
                    if (qtyOnOrder < 0)
                    {
                        if (!double.TryParse(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.QTY_DELIVERED_MATRIX_COLUMN_ID, e.Row).Value), NumberStyles.Float, m_fmtProvDb, out qtyOnOrder))
                        {
                            qtyOnOrder = 0;
                        }
                    }

                    if (nrOfLUID < 0)
                    {
                        if (!int.TryParse(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.NUMBER_OF_LUID_MATRIX_COLUMN_ID, e.Row).Value), out nrOfLUID))
                        {
                            nrOfLUID = 0;
                        }
                    }

                    // A zero quantity or zero units sets the quantity per unit to 0 instead of
                    // dividing, which also keeps the row out of printing.
                    if (qtyOnOrder == 0 || nrOfLUID == 0)
                    {
                        m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.QTY_ON_LUID_MATRIX_COLUMN_ID, e.Row).Value = "0";
                    }
                    else
                    {
                        // Example: 100 to deliver over 4 units gives 25, written back as text in
                        // the database culture. 100 over 3 gives 33.333…, which is accepted only
                        // if RoundSAPDecimal with the item's UomDecimals returns the same value.
                        // Otherwise the edit is rejected, and the message shows the quotient and
                        // the allowed number of decimals.
                        double qtyOnLuid = qtyOnOrder / nrOfLUID;
                        if (qtyOnLuid != FormattingHelper.RoundSAPDecimal(qtyOnLuid, m_listOfItemInfos[itemCode].UomDecimals))
                        {
                            e.Cancel = true;
                            this.Parent.ShowMessageBoxLocalized("Logex.AddOn.TordeniaPrintSSCCForm.Errors.IncorrectNumberOfDecimals", MessageBoxButtons.OK,
                                new object[] { qtyOnLuid.ToString(m_fmtProvDb), m_listOfItemInfos[itemCode].UomDecimals });
                        }
                        else
                            m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.QTY_ON_LUID_MATRIX_COLUMN_ID, e.Row).Value = (qtyOnOrder / nrOfLUID).ToString(m_fmtProvDb);
                    }
                }
                // The form switches to update mode for every edit that reaches this handler,
                // including one cancelled above.
                FormMode = SboFormMode.Update;
            }
        }

        /// <summary>
        /// Handles link presses in the matrix. The before-action branch is empty, so nothing is
        /// cancelled or changed.
        /// </summary>
        private void m_itemsMatrix_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
            if (e.BeforeAction)
            {
            }
        }

        /// <summary>
        /// Add ASN for print
        /// </summary>
        /// <param name="itemInfo">Item info on which ASN is added.</param>
        /// <param name="batchNumber">Batchnumber</param>
        /// <param name="bbd">Expiry Date</param>
        /// <param name="luid">LUID</param>
        /// <param name="SSCC">SSCC</param>
        /// <param name="quantity">Quantity</param>
        /// <returns>ASN id.</returns>
        public int? AddASNForSSCCPrint(TordeniaItemInfo itemInfo, string batchNumber, DateTime? bbd, int luid, string SSCC, double quantity, TordeniaDbConnection conn)
        {
            // Builds one advance shipping notice for one logistic unit. The base document type and
            // entry come from Key, and the quantity is the quantity per unit.
            int? asnid = null;


            // Both providers work on the caller's connection, so the notice and its transactional
            // info key go through the connection opened by the print click.
            TordeniaAdvanceShippingNoticeProvider provider = new TordeniaAdvanceShippingNoticeProvider(conn);
            TordeniaItemTransactionalInfoProviderBase provTrans = new TordeniaItemTransactionalInfoProviderBase(conn);

            using (TordeniaAdvanceShippingNotice asnBO = provider.GetNewBO())
            {
                asnBO.BaseType = Key.DocType;
                asnBO.BaseEntry = Key.DocEntry;
                asnBO.ItemCode = itemInfo.ItemCode;
                asnBO.InventoryQuantity = quantity;
                // The key is fetched or created for the item, batch and best-before date; the
                // other two arguments are passed as null.
                asnBO.ItemTransactionalInfoKey = provTrans.GetCreateItemTransactionalInfoKey(itemInfo.ItemCode, batchNumber, null, bbd, null);
                asnBO.LUID = luid;
                asnBO.SSCC = SSCC;

                // The result of AddBO is converted to int. The caller collects it so the notice
                // can be deleted after printing.
                asnid = Convert.ToInt32(provider.AddBO(asnBO));
            }

            return asnid;
        }

        /// <summary>
        /// Remove ASN from DB
        /// </summary>
        /// <param name="asnIDs">Ids of ASN to be removed from DB</param>
        public void RemoveASNForSSCCPrint(List<int> asnIDs)
        {
            // Called from the print worker with the IDs collected during the click. The click's
            // connection is disposed by then, so this method opens its own direct connection. It
            // runs the deletion of all listed notices through
            // InvokeMethodInTransactionWithRetries, and the delegate returns null because no
            // result is needed.
            using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                dbConn.InvokeMethodInTransactionWithRetries<object>(delegate (TordeniaDbConnection con, object[] args)
                {
                    TordeniaAdvanceShippingNoticeProvider provider = new TordeniaAdvanceShippingNoticeProvider(dbConn);
                    provider.DeleteLines(asnIDs, dbConn);

                    return null;
                });
            }
        }

        /// <summary>
        /// After the user picks a document, the selected DocEntry is written into the data source
        /// behind the document field. An empty selection leaves the field unchanged.
        /// </summary>
        private void m_txtDocument_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                if (!string.IsNullOrEmpty(e.SelectedCodeValue))
                {
                    m_purchaseOrderDS.Value = e.SelectedCodeValue;
                }
            }
        }

        /// <summary>
        /// Maps the selected combo key back to the full Windows printer name through
        /// m_listOfPrinters. Returns null when nothing is selected, or when the key is empty or
        /// missing from the map. Example: choosing the third installed printer selects key "2",
        /// which returns that printer's untrimmed name.
        /// </summary>
        private string GetWindowsPrinter()
        {
            if (m_cmbPrinter.Selected == null)
            {
                return null;
            }

            string selectedValue = m_cmbPrinter.Selected.Value;

            if (string.IsNullOrEmpty(selectedValue))
            {
                return null;
            }

            if (m_listOfPrinters != null && m_listOfPrinters.ContainsKey(selectedValue))
            {
                return m_listOfPrinters[selectedValue];
            }

            return null;
        }

        /// <summary>
        /// Creates a new job with the direct connection string and the report of the selected
        /// layout. When no layout is selected it logs a warning and returns null.
        /// </summary>
        private CrystalReportPrinter GetCrystalReportPrinter()
        {
            CrystalReportPrinter printEntry = new CrystalReportPrinter();
            printEntry.ConnectionString = GetConnectionString();
            printEntry.Report = GetSelectedReport();

            if (printEntry.Report == null)
            {
                s_log.WarnFormat("There is no report selected. So no report can be printed.");
                return null;
            }
            return printEntry;
        }

        /// <summary>
        /// Connection string of the direct database connection, given to each report job.
        /// </summary>
        private string GetConnectionString()
        {
            return TordeniaDbConnectionMgr.GI.GetSboConnectionStringForDirectConnection(null).ToString(true, false);
        }

        private bool IsReportSelected()
        {
            return m_cmbLayout.Selected != null;
        }

        /// <summary>
        /// Loads the report business object whose key is the value of the selected layout, using a
        /// connection opened only for this lookup. Returns null when no layout is selected.
        /// </summary>
        private TordeniaReport GetSelectedReport()
        {
            if (IsReportSelected())
            {
                using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    return new TordeniaReportProvider(conn).GetBO(m_cmbLayout.Selected.Value);
                }
            }
            return null;
        }

        /// <summary>
        /// Collects every problem as localized text, one per line, instead of stopping at the
        /// first. It checks for a missing layout and a missing printer. For each row that would
        /// print, it reports a missing batch or best-before date where the item requires one,
        /// together with the 1-based row number. Returns true only when no text was collected.
        /// Example: no layout plus a missing batch in row 2 give two lines and false.
        /// </summary>
        private bool IsValid(out string errors)
        {
            errors = "";

            if (m_cmbLayout.Selected == null)
            {
                errors += LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.TordeniaPrintSSCCForm.Errors.SelectLayout") + Environment.NewLine;
            }

            if (m_cmbPrinter.Selected == null)
            {
                errors += LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.TordeniaPrintSSCCForm.Errors.SelectPrinter") + Environment.NewLine;
            }
            for (int i = 1; i <= m_itemsMatrix.RowCount; ++i)
            {
                int nrOfCopies = 0;
                int.TryParse(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.NUMBER_OF_COPIES_MATRIX_COLUMN_ID, i).Value), out nrOfCopies);

                int nrOfLuid = 0;
                int.TryParse(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.NUMBER_OF_LUID_MATRIX_COLUMN_ID, i).Value), out nrOfLuid);

                double qtyOnLuid = 0;
                double.TryParse(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.QTY_ON_LUID_MATRIX_COLUMN_ID, i).Value), NumberStyles.Float, m_fmtProvDb, out qtyOnLuid);

                if (qtyOnLuid > 0 && nrOfCopies > 0 && nrOfLuid > 0)
                {
                    string itemCode = Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.ITEM_CODE_MATRIX_COLUMN_ID, i).Value);
                    TordeniaItemInfo itemInfo = m_listOfItemInfos[itemCode];
                    if (itemInfo.HasBatchnumber && string.IsNullOrEmpty(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.BATCH_MATRIX_COLUMN_ID, i).Value)))
                    {
                        errors += LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.TordeniaPrintSSCCForm.Errors.BatchNumberRequired", new object[] { i, Environment.NewLine });
                    }

                    if (itemInfo.HasBestBeforeDate && string.IsNullOrEmpty(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.BBD_MATRIX_COLUMN_ID, i).Value)))
                    {
                        errors += LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.AddOn.TordeniaPrintSSCCForm.Errors.BBDNumberRequired", new object[] { i, Environment.NewLine });
                    }
                }
            }

            if (!string.IsNullOrEmpty(errors))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the printer list from the installed Windows printers. Keys are running indices
        /// as strings, and the full name is stored under the same key in m_listOfPrinters. The
        /// printer whose name matches the Windows default printer in an ordinal comparison is
        /// preselected. If none matches, nothing is selected and IsValid reports it.
        /// </summary>
        private void LoadPrinterComboBox()
        {
            m_cmbPrinter.ValidValues.Clear();
            if (m_listOfPrinters == null)
            {
                m_listOfPrinters = new TordeniaDictionary<string, string>();
            }
            m_listOfPrinters.Clear();

            string defaultWindowsPrinter = PrinterHelper.GetDefaultWindowsPrinter();
            int cmbboxIndex = 0;
            string defaultPrinter = null;

            foreach (string windowsPrinter in PrinterHelper.GetInstalledPrinters())
            {
                // Math.Min keeps Substring from throwing on names shorter than 50 characters.
                string trimmedPrinter = windowsPrinter.Substring(0, Math.Min(windowsPrinter.Length, 50));
                m_listOfPrinters.Add(cmbboxIndex.ToString(), windowsPrinter);
                m_cmbPrinter.ValidValues.Add(cmbboxIndex.ToString(), trimmedPrinter);
                if (string.CompareOrdinal(windowsPrinter, defaultWindowsPrinter) == 0)
                {
                    defaultPrinter = cmbboxIndex.ToString();
                }

                ++cmbboxIndex;
            }

            if (m_cmbPrinter.ValidValues.Count > 0)
            {
                if (!string.IsNullOrEmpty(defaultPrinter))
                    m_cmbPrinter.SetSelection(defaultPrinter);
            }
        }

        /// <summary>
        /// Fills the layout combo with the reports that GetLocalizedReports returns for "GR-LBL" in
        /// the database culture, keyed by each report's internal key. The company's goods receipt
        /// label code becomes the default when it is set and matches a report. Otherwise a single
        /// report is selected automatically; with several, none is selected.
        /// </summary>
        private void LoadLabelLayoutComboBox()
        {
            m_cmbLayout.ValidValues.Clear();

            string defaultLabel = null;
            using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                TordeniaOseCompanyProvider provider = new TordeniaOseCompanyProvider(conn);
                TordeniaOseCompanyInfo companyInfo = null;
                companyInfo = provider.GetCompanyInfo();

                // m_fmtProvDb is cast to CultureInfo here, so it must already be set. The view is
                // walked with EoF and MoveNext and disposed after the loop.
                using (TordeniaGetReportView rsReport = new TordeniaReportProvider(conn).GetLocalizedReports((CultureInfo)m_fmtProvDb, "GR-LBL"))
                {
                    while (!rsReport.EoF)
                    {
                        m_cmbLayout.ValidValues.Add(rsReport.InternalKey.ToString(), rsReport.Name);
                        if (companyInfo.GoodsReceiptLabelCode.HasValue)
                        {
                            if (rsReport.InternalKey == companyInfo.GoodsReceiptLabelCode.Value)
                            {
                                defaultLabel = rsReport.InternalKey.ToString();
                            }
                        }
                        rsReport.MoveNext();
                    }
                }
            }

            if (m_cmbLayout.ValidValues.Count > 0 && !string.IsNullOrEmpty(defaultLabel))
            {
                m_cmbLayout.SetSelection(defaultLabel);
            }
            else
            {
                if (m_cmbLayout.ValidValues.Count == 1)  //only one validValue
                {
                    m_cmbLayout.SetSelection(0);
                }
            }
        }

        /// <summary>
        /// Set Choose From List.
        /// </summary>
        private void SetChooseFromList()
        {
            // Adds a condition to the choose-from-list with the purchase-order CFL ID, so that it
            // only offers documents whose DocStatus equals "O". Errors are logged at debug level
            // and swallowed; the list is then left without the condition and Initialize continues.
            try
            {
                SAPbouiCOM.ChooseFromListCollection chooseFromListCollection;
                SAPbouiCOM.Conditions condition = null;
                SAPbouiCOM.Condition odefaultCondition;

                chooseFromListCollection = InternalSboFormObject.ChooseFromLists;
                for (int index = 0; index < chooseFromListCollection.Count; index++)
                {
                    var item = chooseFromListCollection.Item(index);
                    if (item.UniqueID == Definitions.CFL_PURCHASE_ORDER_ID)
                    {
                        condition = item.GetConditions();
                        odefaultCondition = condition.Add();
                        odefaultCondition.Alias = "DocStatus";
                        odefaultCondition.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
                        odefaultCondition.CondVal = "O";
                        item.SetConditions(condition);
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message);
            }
        }

        /// <summary>
        /// Determines the document and runs the item query into the data table, then binds and
        /// loads the matrix. It then fetches item settings for the distinct item codes and sets
        /// each row's editable cells and quantity per unit. The data load sits in the finally
        /// block, so it runs even if setting the dummy date throws.
        /// </summary>
        private void LoadFormData()
        {
            try
            {
                m_dummy.Value = DateTime.Now.ToLongDateString();
            }
            catch (Exception ex)
            {
                s_log.DebugFormat("Exception: {0}", ex.ToString());
            }
            finally
            {
                using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        DocumentRef key = null;
                        // With a preset Key, the document field is locked and shows that DocEntry.
                        // Otherwise the field's text is parsed as a purchase-order DocEntry;
                        // non-numeric text leaves the key null for the query builder.
                        if (Key != null)
                        {
                            m_txtDocument.Enabled = false;
                            m_txtDocument.Value = Key.DocEntry.ToString();
                            key = Key;
                        }
                        else
                        {
                            m_txtDocument.Enabled = true;

                            if (int.TryParse(m_txtDocument.Value, out int docEntry))
                            {
                                key = new DocumentRef(SboObjectType.PurchaseOrder, docEntry);
                            }
                        }

                        string query = SboCommands.GetQueryGetDataFromDocumentForPrintSSCCLabels(key, conn.DbCultureInfo, conn.DbTool);

                        m_dataTable.ExecuteQuery(query);
                        // An empty result leaves the matrix disabled.
                        m_itemsMatrix.Enabled = m_dataTable.Rows.Count != 0;

                        SetColumns();

                        // Item codes are de-duplicated, so each item's settings are fetched once
                        // even when several lines share the item.
                        List<string> itemCodes = new List<string>();
                        foreach (SboDataTableRow row in m_dataTable.Rows)
                        {
                            string itemCode = Convert.ToString(row["ItemCode"]);
                            if (!itemCodes.Contains(itemCode))
                                itemCodes.Add(itemCode);
                        }

                        TordeniaItemAllConnectionsProvider provider = new TordeniaItemAllConnectionsProvider(conn);
                        m_listOfItemInfos = provider.GetCachedItemInfoInDictionary(itemCodes);
                        // This call has to follow the settings load, because SetNonActiveCells
                        // looks up every row's item code in m_listOfItemInfos.
                        SetNonActiveCells();

                        // Sets the initial quantity per unit for rows that arrive with a positive
                        // quantity to deliver, copy count and unit count, using the same rounding
                        // check as the validate handler. A row whose quotient fails that check
                        // gets both the quantity per unit and the unit count reset to 0. Such a
                        // row does not print until the user edits it. Example: 10 over 4 is 2.5;
                        // if RoundSAPDecimal with the item's decimals changes 2.5, both cells
                        // become 0.
                        for (int i = 1; i <= m_itemsMatrix.RowCount; ++i)
                        {
                            int nrOfCopies = 0;
                            int.TryParse(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.NUMBER_OF_COPIES_MATRIX_COLUMN_ID, i).Value), out nrOfCopies);

                            int nrOfLuid = 0;
                            int.TryParse(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.NUMBER_OF_LUID_MATRIX_COLUMN_ID, i).Value), out nrOfLuid);

                            double qtyOnOrder = 0;
                            double.TryParse(Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.QTY_DELIVERED_MATRIX_COLUMN_ID, i).Value), NumberStyles.Float, m_fmtProvDb, out qtyOnOrder);

                            if (qtyOnOrder > 0 && nrOfCopies > 0 && nrOfLuid > 0)
                            {
                                string itemCode = m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.ITEM_CODE_MATRIX_COLUMN_ID, i).Value;
                                double qtyOnLuid = qtyOnOrder / nrOfLuid;
                                if (qtyOnLuid != FormattingHelper.RoundSAPDecimal(qtyOnLuid, m_listOfItemInfos[itemCode].UomDecimals))
                                {
                                    m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.QTY_ON_LUID_MATRIX_COLUMN_ID, i).Value = "0";
                                    m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.NUMBER_OF_LUID_MATRIX_COLUMN_ID, i).Value = "0";
                                }
                                else
                                    m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.QTY_ON_LUID_MATRIX_COLUMN_ID, i).Value = (qtyOnOrder / nrOfLuid).ToString(m_fmtProvDb);
                            }
                        }

                        m_dummy.Value = DateTime.Now.ToLongDateString();
                    }
                    transactionScope.Complete();
                }
            }
        }

        /// <summary>
        /// Binds each matrix column to a result column of the data table by name, then loads the
        /// matrix from the table. The nine names used here have to be result columns of the item
        /// query.
        /// </summary>
        private void SetColumns()
        {
            m_itemsMatrix.Columns[Definitions.ITEM_CODE_MATRIX_COLUMN_ID].BindDataTable(Definitions.DATATABLE_ID, "ItemCode");
            m_itemsMatrix.Columns[Definitions.ITEM_NAME_MATRIX_COLUMN_ID].BindDataTable(Definitions.DATATABLE_ID, "ItemName");
            m_itemsMatrix.Columns[Definitions.QTY_ON_ORDER_MATRIX_COLUMN_ID].BindDataTable(Definitions.DATATABLE_ID, "OpenQuantity");
            m_itemsMatrix.Columns[Definitions.QTY_DELIVERED_MATRIX_COLUMN_ID].BindDataTable(Definitions.DATATABLE_ID, "QuantityToDeliver");
            m_itemsMatrix.Columns[Definitions.NUMBER_OF_LUID_MATRIX_COLUMN_ID].BindDataTable(Definitions.DATATABLE_ID, "NumberOfLUID");
            m_itemsMatrix.Columns[Definitions.NUMBER_OF_COPIES_MATRIX_COLUMN_ID].BindDataTable(Definitions.DATATABLE_ID, "NumberOfCopies");
            m_itemsMatrix.Columns[Definitions.BATCH_MATRIX_COLUMN_ID].BindDataTable(Definitions.DATATABLE_ID, "BatchNumber");
            m_itemsMatrix.Columns[Definitions.BBD_MATRIX_COLUMN_ID].BindDataTable(Definitions.DATATABLE_ID, "ExpDate");

            m_itemsMatrix.Columns[Definitions.QTY_ON_LUID_MATRIX_COLUMN_ID].BindDataTable(Definitions.DATATABLE_ID, "QuantityOnLUID");
            m_itemsMatrix.LoadFromDataSource();
        }

        /// <summary>
        /// Row by row, the batch cell is made active only for items with batch numbers, and the
        /// best-before cell only for items with best-before dates.
        /// </summary>
        private void SetNonActiveCells()
        {
            for (int i = 1; i <= m_itemsMatrix.RowCount; ++i)
            {
                string itemCode = Convert.ToString(m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.ITEM_CODE_MATRIX_COLUMN_ID, i).Value);
                TordeniaItemInfo itemInfo = m_listOfItemInfos[itemCode];
                m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.BATCH_MATRIX_COLUMN_ID, i).Active = itemInfo.HasBatchnumber;
                m_itemsMatrix.GetCell<SboMatrixEditTextCell>(Definitions.BBD_MATRIX_COLUMN_ID, i).Active = itemInfo.HasBestBeforeDate;
            }
        }

        /// <summary>
        /// Loads company info through the add-on's SBO connection on first use and returns the
        /// cached value afterwards. LoadLabelLayoutComboBox reads company info on its own direct
        /// connection instead.
        /// </summary>
        private TordeniaOseCompanyInfo GetCompanyInfo()
        {
            if (m_companyInfo == null)
            {
                TordeniaOseCompanyProvider provider = new TordeniaOseCompanyProvider(Parent.SboConnection);
                m_companyInfo = provider.GetCompanyInfo();
            }

            return m_companyInfo;
        }
    }
}
