/*
 * Lets the user pick a report of one kind and a Windows printer, then previews or prints that
 * report on a background thread. Initialize fills the report list from the database by a report
 * type code and fills the printer list from the installed printers, so ReportType must already
 * hold its value when Initialize runs. Preview and Print both read the selected report on the UI
 * thread. A worker then builds a Crystal Reports printer, fills parameters named for the database
 * server type and runs one or more jobs. A shared printing flag refuses new runs and closing the
 * form while a worker is busy, and each finished print job can raise ReportPrinted with the
 * printed document entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using CrystalDecisions.CrystalReports.Engine;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.AddOn.Helpers;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Devices;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// TORDENIA Select report form.
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0014", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaSelectReportForm.srf")]
    public class TordeniaSelectReportForm : SboForm
    {
        #region Members

        // Logger.
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region UI Definitions

        // UI definitions.
        private static class Definitions
        {
            /// <summary>
            /// Item ids of the controls in the form's resource file; Controls.Get looks controls up
            /// by these values, so they must match the ids defined there.
            /// </summary>
            public const string BTN_CANCEL_ID = "2";
            public const string LBL_REPORT_ID = "TORDENIA_0001";
            public const string CMB_REPORT_ID = "TORDENIA_0002";
            public const string BTN_PREVIEW_ID = "TORDENIA_0004";
            public const string BTN_PRINT_ID = "TORDENIA_0003";
            public const string CMB_PRINTER_ID = "TORDENIA_0005";

            /// <summary>
            /// Pause placed between consecutive jobs of one print run. Production label and pick
            /// list runs wait a third of it, which by integer division is 166 ms, and no pause
            /// follows the last job of a run.
            /// </summary>
            public const int MULTI_PRINTING_DELAY_MS = 500;
        }

        #endregion

        /// <summary>
        /// Parameters for a single item label, rebuilt by each SetItemInfo call. FillParameters
        /// prefers this object over the ReportsParams list, and the serial number loops write each
        /// serial number into it.
        /// </summary>
        private ReportParams m_reportParams;


        /// <summary>
        /// Report chosen in the combo box. The click handlers capture it on the UI thread, and the
        /// worker reads it to choose between the two printer kinds.
        /// </summary>
        private TordeniaReport m_tordeniaReport;
        /// <summary>
        /// Maps each printer combo value, the printer's position as text ("0", "1", ...), to the
        /// full printer name, because the combo shows at most 50 characters.
        /// </summary>
        private TordeniaDictionary<string, string> m_listOfPrinters;

        #region UI Members
        /// <summary>
        /// Lists the reports of the current type; each item value is the report's internal key as
        /// text.
        /// </summary>
        private SboComboBox m_cmbReport;
        /// <summary>
        /// Lists installed printers; its value is a key into m_listOfPrinters, not the printer name
        /// itself.
        /// </summary>
        private SboComboBox m_cmbPrinter;

        // Buttons.
        private SboButton m_btnPreview;
        private SboButton m_btnPrint;
        #endregion


        #endregion

        #region Public events

        /// <summary>
        /// Triggered after successfull printing.
        /// </summary>
        public event EventHandler<ReportPrintedEventArgs> ReportPrinted;

        #endregion

        /// <summary>
        /// Sets the information of the item.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="batchNumber2">The batch number 2.</param>
        /// <param name="uom">The UOM.</param>
        /// <param name="bestBeforeDate">The best before date.</param>
        /// <param name="weight">The weight.</param>
        /// <param name="weightUom">The weight UOM.</param>
        /// <param name="docType">Type of the document.</param>
        /// <param name="docEntry">The document entry.</param>
        /// <param name="lineNumber">The line number.</param>
        public void SetItemInfo(string itemCode, string batchNumber, string batchNumber2, string uom, DateTime? bestBeforeDate, double? weight, string weightUom, string docType, int? docEntry, int? lineNumber, double? quantity, string packagingTypeCode)
        {
            // The shorter overload replaces m_reportParams with a new object, so the document
            // fields below must be set after this call or they would be lost.
            SetItemInfo(itemCode, batchNumber, batchNumber2, uom, bestBeforeDate, weight, weightUom, quantity);
           
            m_reportParams.DocType = docType;
            m_reportParams.DocEntry = docEntry;
            m_reportParams.LineNum = lineNumber;
            m_reportParams.Quantity = quantity;
            m_reportParams.PackagingTypeCode = packagingTypeCode;
        }

        /// <summary>
        /// Sets the information of the item.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="batchNumber2">The batch number 2.</param>
        /// <param name="uom">The UOM.</param>
        /// <param name="bestBeforeDate">The best before date.</param>
        /// <param name="weight">The weight.</param>
        /// <param name="weightUom">The weight UOM.</param>
        public void SetItemInfo(string itemCode, string batchNumber, string batchNumber2, string uom, DateTime? bestBeforeDate, double? weight, string weightUom, double? quantity)
        {
            // A fresh object on each call, so values left from an earlier item, such as a serial
            // number written by a print loop, do not carry over.
            m_reportParams = new ReportParams();

            m_reportParams.ItemCode = itemCode;
            m_reportParams.BatchNumber = batchNumber;
            m_reportParams.BatchNumber2 = batchNumber2;
            m_reportParams.UOM = uom;
            m_reportParams.BestBeforeDate = bestBeforeDate;
            m_reportParams.Weight = weight;
            m_reportParams.WeightUom = weightUom;
            m_reportParams.Quantity = quantity;
        }

        /// <summary>
        /// Gets or sets the type of the report.
        /// </summary>
        /// <value>
        /// The type of the report.
        /// </value>
        public string ReportTypeCode
        {
            // When not empty, this code overrides the one derived from ReportType, the printers
            // skip FillParameters, and the worker uses ReportParameters, when set, in place of
            // filled parameters.
            get;
            set;
        } = "";

        #region Form Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaSelectReportForm" /> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="formUID">The form UID.</param>
        /// <param name="parentForm">The parent form.</param>
        public TordeniaSelectReportForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaSelectReportForm" /> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="parentForm">The parent form.</param>
        public TordeniaSelectReportForm(SboAddOn parent, SboForm parentForm = null) : base(parent, parentForm)
        {
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // Controls are looked up by the ids in Definitions, and the print and preview buttons
            // get their click handlers here.
            m_cmbReport = Controls.Get<SboComboBox>(Definitions.CMB_REPORT_ID);
            m_btnPrint = Controls.Get<SboButton>(Definitions.BTN_PRINT_ID);
            m_btnPrint.Click += m_btnPrint_Click;
            m_btnPreview = Controls.Get<SboButton>(Definitions.BTN_PREVIEW_ID);
            m_btnPreview.Click += m_btnPreview_Click;
            m_cmbPrinter = Controls.Get<SboComboBox>(Definitions.CMB_PRINTER_ID);

            DisableMenu("1290");
            DisableMenu("1289");
            DisableMenu("1288");
            DisableMenu("1291");
            DisableMenu("1293");

            // The report list is built from ReportType; it stays empty when that type has no type
            // code.
            FillReportComboBox(ReportType, m_cmbReport);
            FillPrinterComboBox(m_cmbPrinter);
        }

        /// <summary>
        /// Gets or sets the type of the report.
        /// </summary>
        /// <value>
        /// The type of the report.
        /// </value>
        public SelectReportType ReportType
        {
            get
            {
                return m_reportType;
            }
            set
            {
                m_reportType = value;
            }
        }

        /// <summary>
        /// Parameters passed to the printer as given, and only when ReportTypeCode is set.
        /// </summary>
        public Collection<ReportParameter> ReportParameters { get; set; }

        /// <summary>
        /// Single-key view over m_keys: reading returns the first key, or 0 when there is none, and
        /// writing replaces the whole list with a one-element collection.
        /// </summary>
        public int Key
        {
            get
            {
                return (m_keys != null && m_keys.Count > 0) ? m_keys[0] : 0;
            }
            set
            {
                m_keys = new Collection<int>() { value };
            }
        }


        /// <summary>
        /// Keys passed one per run as the document entry or LU id parameter, indexed by the run
        /// number in FillParameters. They are also reported back through ReportPrinted.
        /// </summary>
        public IList<int> Keys
        {
            get
            { 
                return m_keys;
            }
            set
            {
                m_keys = value;
            }
        }

        /// <summary>
        /// Serial numbers for item labels, used only when ReportsParams is empty; each one produces
        /// one label.
        /// </summary>
        public IList<string> SerialNumbers
        {
            get
            {
                return m_serialNumbers;
            }
            set
            {
                m_serialNumbers = value;
            }
        }

        /// <summary>
        /// One entry per item label, each repeated NumberOfCopies times. For item labels it takes
        /// precedence over SerialNumbers.
        /// </summary>
        public IList<ReportParams> ReportsParams
        {
            get
            {
                return m_reportsParams;
            }
            set
            {
                m_reportsParams = value;
            }
        }

        private SelectReportType m_reportType;
        private IList<int> m_keys;
        private IList<ReportParams> m_reportsParams;
        private IList<string> m_serialNumbers;

        /// <summary>
        /// Gets the report code which corresponds the specified SelectReportType.
        /// </summary>
        /// <param name="reportType">Type of the report.</param>
        /// <returns></returns>
        private string GetReportTypeCode(SelectReportType reportType)
        {
            // An explicit code wins whatever reportType is.
            if (!string.IsNullOrEmpty(ReportTypeCode))
            {
                return ReportTypeCode;
            }

            // Each report type maps to the type code under which its reports are stored; for
            // example SalesLUReports gives "SH-LBL".
            switch (reportType)
            {
                case SelectReportType.PurchaseLUReports:
                    return "GR-LBL";

                case SelectReportType.PurchaseDeliveryNoteReports:
                    return "PDEL-RPT";

                case SelectReportType.SalesLUReports:
                    return "SH-LBL";

                case SelectReportType.TordeniaSalesShippingReports:
                    return "PSSH-RPT";

                case SelectReportType.SalesDeliveryNoteReports:
                    return "SDEL-RPT";

                case SelectReportType.ItemLabel:
                    return "ITM-LBL";

                case SelectReportType.ProductionLabel:
                    return "PRD-LBL";
                case SelectReportType.PickListReports:
                    return "PICK-REP";

                case SelectReportType.MasterLUReports:
                    return "MALU_REP";

                case SelectReportType.PickingForProductionLabel:
                    return "PIPR-LBL";
                
                case SelectReportType.WeighOrder:
                    return "WO_REP";

                // An unmapped type gives null, which makes FillReportComboBox log a warning and
                // leave the report list empty.
                default:
                    return null;
            }

        }

        /// <summary>
        /// Fills the printer combo box with the installed printers.
        /// </summary>
        /// <param name="comboBox">The combo box.</param>
        private void FillPrinterComboBox(SboComboBox comboBox)
        {
            // Both the combo and the lookup are cleared, so a refill does not duplicate entries.
            comboBox.ValidValues.Clear();

            if (m_listOfPrinters == null)
            {
                m_listOfPrinters = new TordeniaDictionary<string, string>();
            }

            m_listOfPrinters.Clear();

            // Read once before the loop and compared ordinally, so only a printer whose name
            // matches exactly, case included, is preselected. With no match nothing is selected,
            // and GetWindowsPrinter then returns null.
            string defaultPrinter = PrinterHelper.GetDefaultWindowsPrinter();

            int counter = 0;

            foreach (string printer in PrinterHelper.GetInstalledPrinters())
            {
                // A 60-character printer name is shown as its first 50 characters, while the
                // dictionary keeps the full name for printing.
                string pr = printer.Substring(0, Math.Min(printer.Length, 50));

                // The loop counter is the key, so the third printer found gets value "2" in both
                // the combo and the dictionary.
                m_listOfPrinters.Add(counter.ToString(), printer);
                comboBox.ValidValues.Add(counter.ToString(), pr);

                if (string.CompareOrdinal(printer, defaultPrinter) == 0)
                {
                    comboBox.SetSelection(counter.ToString());
                }

                counter++;
            }
        }

        private void FillReportComboBox(SelectReportType reportType, SboComboBox comboBox)
        {
            comboBox.ValidValues.Clear();

            // One connection serves the company lookup and the report query, and it is disposed
            // once the list is filled.
            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                TordeniaOseCompanyProvider companyProvider = new TordeniaOseCompanyProvider(connection);
                TordeniaOseCompanyInfo company = null;

                // Company settings are read only for the two LU label types, the only cases below
                // that use them; for other types company stays null.
                if (reportType == SelectReportType.PurchaseLUReports || reportType == SelectReportType.SalesLUReports)
                {
                    company = companyProvider.GetCompanyInfo();
                }

                string selectedReportTypeCode = GetReportTypeCode(reportType);

                if (selectedReportTypeCode == null)
                {
                    s_log.WarnFormat("The report type code for report type '{0}' is unknown", reportType);
                    return;
                }

                // Reports are fetched localized to the default culture of the screen localizer and
                // filtered by the type code. The view is walked as a cursor with EoF and MoveNext.
                using (TordeniaGetReportView reports = new TordeniaReportProvider(connection).GetLocalizedReports(LocalizerHelper.GetDefaultCulture(Parent.ScreenLocalizer), selectedReportTypeCode))
                {
                    // Types other than the LU labels get an automatic selection only when exactly
                    // one report exists; with two or more, the user must choose.
                    bool firstValueInPopup = reports.RecordCount == 1;

                    while (!reports.EoF)
                    {
                        // The internal key becomes the item value, which GetSelectedReport later
                        // converts back to an int to load the report.
                        SboComboBoxValidValue result = comboBox.ValidValues.Add(reports.InternalKey.ToString(), reports.Name);

                        switch (reportType)
                        {

                            // Preselects the report whose key equals the company's goods receipt
                            // label code; when no code is configured, nothing is selected.
                            case SelectReportType.PurchaseLUReports:
                                if (company.GoodsReceiptLabelCode.HasValue)
                                {
                                    if (reports.InternalKey == company.GoodsReceiptLabelCode.Value)
                                    {
                                        comboBox.SetSelection(result.Value);
                                    }
                                }
                                break;

                            // Same rule, using the company's shipping label code.
                            case SelectReportType.SalesLUReports:
                                 if (company.ShippingLabelCode.HasValue)
                                {
                                    if (reports.InternalKey == company.ShippingLabelCode.Value)
                                    {
                                        comboBox.SetSelection(result.Value);
                                    }
                                }
                                break;

                            default:
                                if (firstValueInPopup)
                                {
                                    firstValueInPopup = false;
                                    comboBox.SetSelection(result.Value);
                                }
                                break;
                        }

                        // Without advancing, the loop would never reach EoF.
                        reports.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// Builds a printer for reports in the regular Crystal Reports format. It returns null when
        /// no report is selected, and the preview checks for that.
        /// </summary>
        private CrystalReportPrinter GetCrystalReportPrinter()
        {
            // GetSelectedReport opens its own connection and loads the report by the selected
            // combo value.
            CrystalReportPrinter reportPrinter = new CrystalReportPrinter()
            {
                ConnectionString = AddOnHelper.GetConnectionString(Parent),
                Report = GetSelectedReport()
            };

            if (reportPrinter.Report == null)
            {
                s_log.WarnFormat("There is no report selected. So no report can be printed.");
                return null;
            }


            // Without a type code override, the parameters for run index 0 are filled here.
            // Multi-run loops clear and refill them for each run.
            if (string.IsNullOrEmpty(ReportTypeCode))
            {
                FillParameters(reportPrinter.Parameters, 0);
            }

            return reportPrinter;
        }

        /// <summary>
        /// Built the same way as GetCrystalReportPrinter, for reports whose format is
        /// CrystalReportsBySAP.
        /// </summary>
        private CrystalReportBySAPPrinter GetCryStalreportBySAPPrinter()
        {
            CrystalReportBySAPPrinter reportPrinter = new CrystalReportBySAPPrinter()
            {
                ConnectionString = AddOnHelper.GetConnectionString(Parent),
                Report = GetSelectedReport()
            };

            if(reportPrinter.Report == null)
            {
                s_log.WarnFormat("There is no report selected. So no report can be printed.");
                return null;
            }

            if (string.IsNullOrEmpty(ReportTypeCode))
            {
                FillParameters(reportPrinter.Parameters, 0);
            }

            return reportPrinter;
        }

        /// <summary>
        /// Determines whether [is report selected].
        /// </summary>
        private bool IsReportSelected()
        {
            // Selected is null when the user has not picked a report and none was preselected.
            return m_cmbReport.Selected != null;
        }

        /// <summary>
        /// Gets the selected report.
        /// </summary>
        private TordeniaReport GetSelectedReport()
        {
            if (IsReportSelected())
            {
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    // The combo value holds the report's internal key as text.
                    return new TordeniaReportProvider(connection).GetBO(Convert.ToInt32(m_cmbReport.Selected.Value));
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Determines whether this instance is hana.
        /// </summary>
        /// <returns></returns>
        private bool IsHana()
        {
            // Opens a connection just to read the server type. FillParameters calls this on every
            // run, so each run opens one connection.
            bool isHana = false;
            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
            {
                if (dbConnection.DbTool.DbServerType == DbServerType.HANA)
                {
                    isHana = true;
                }
            }

            return isHana;
        }

        /// <summary>
        /// Fills the report parameters.
        /// </summary> 
        private void FillParameters(Collection<ReportParameter> reportParams, int paramsIdx)
        {
			// Falls back to the single-item parameters, then to the first ReportsParams entry,
			// then to null. Only the item label branch reads this value, and there it must not be
			// null.
			FillParameters(reportParams, paramsIdx, m_reportParams ?? (m_reportsParams == null || m_reportsParams.Count == 0 ? null : m_reportsParams[0]));
		}

		/// <summary>
		/// Adds the parameters for run paramsIdx, named for the server type: HANA reports take
		/// upper-case P_ names, and other servers take @ names. Key-based types read
		/// m_keys[paramsIdx], so Keys must hold at least paramsIdx + 1 entries.
		/// </summary>
		private void FillParameters(Collection<ReportParameter> reportParams, int paramsIdx, ReportParams pars)
		{
            bool isHana = IsHana();

            // Used in place of a missing best before date on HANA, where every item label
            // parameter gets a non-null value.
            DateTime blankDateTime = new DateTime(1899, 12, 31);

            string parameterName = null;

            switch(ReportType)
            {
                case SelectReportType.PurchaseLUReports:                   
                    {
                        if (isHana)
                        {
                            reportParams.Add(new ReportParameter("P_LUID", m_keys[paramsIdx]));
                        }
                        else
                        {
                            reportParams.Add(new ReportParameter("@luid", m_keys[paramsIdx]));
                        }

                        break;
                    }
                case SelectReportType.ItemLabel:
                    {
                        if (isHana)
                        {

                            // The blank date is written back into pars, so the caller's
                            // ReportParams object keeps it after this call.
                            if (!pars.BestBeforeDate.HasValue)
                            {
                                pars.BestBeforeDate = blankDateTime;
                            }

                            // On HANA every null is replaced: strings by empty text and numbers by
                            // -1. An item without a document entry therefore passes P_DOCENTRY =
                            // -1.
                            reportParams.Add(new ReportParameter("P_ITEMCODE", pars.ItemCode ?? string.Empty));
                            reportParams.Add(new ReportParameter("P_BESTBEFOREDATE", pars.BestBeforeDate));
                            reportParams.Add(new ReportParameter("P_DOCENTRY", pars.DocEntry ?? -1));
                            reportParams.Add(new ReportParameter("P_DOCTYPE", pars.DocType ?? string.Empty));
                            reportParams.Add(new ReportParameter("P_LINENUM", pars.LineNum ?? -1));
                            reportParams.Add(new ReportParameter("P_SERIALNUMBER", pars.SerialNumber ?? string.Empty));
                            reportParams.Add(new ReportParameter("P_BATCHNUMBER", pars.BatchNumber ?? string.Empty));
                            reportParams.Add(new ReportParameter("P_BATCHNUMBER2", pars.BatchNumber2 ?? string.Empty));
                            reportParams.Add(new ReportParameter("P_UOM", pars.UOM ?? string.Empty));
                            reportParams.Add(new ReportParameter("P_QUANTITY", pars.Quantity ?? -1));
                            reportParams.Add(new ReportParameter("P_WEIGHT", pars.Weight ?? -1));
                            reportParams.Add(new ReportParameter("P_WEIGHTUOM", pars.WeightUom ?? string.Empty));
                            reportParams.Add(new ReportParameter("P_PACKAGINGTYPECODE", pars.PackagingTypeCode ?? string.Empty));
                        }
                        else
                        {
                            // Other servers receive the nullable values unchanged, nulls included.
                            reportParams.Add(new ReportParameter("@itemCode", pars.ItemCode));
                            reportParams.Add(new ReportParameter("@bestBeforeDate", pars.BestBeforeDate));
                            reportParams.Add(new ReportParameter("@docEntry", pars.DocEntry));
                            reportParams.Add(new ReportParameter("@docType", pars.DocType));
                            reportParams.Add(new ReportParameter("@lineNum", pars.LineNum));
                            reportParams.Add(new ReportParameter("@serialNumber", pars.SerialNumber));
                            reportParams.Add(new ReportParameter("@batchNumber", pars.BatchNumber));
                            reportParams.Add(new ReportParameter("@batchNumber2", pars.BatchNumber2));
                            reportParams.Add(new ReportParameter("@uom", pars.UOM));
                            reportParams.Add(new ReportParameter("@quantity", pars.Quantity));
                            reportParams.Add(new ReportParameter("@weight", pars.Weight));
                            reportParams.Add(new ReportParameter("@weightUom", pars.WeightUom));
                            reportParams.Add(new ReportParameter("@packagingTypeCode", pars.PackagingTypeCode));
                        }
                        break;
                    }
                default:
                    {
                        // Each remaining type takes one key parameter; only its name differs, and
                        // it is picked here by report type and server type.
                        switch (ReportType)
                        {
                            case SelectReportType.WeighOrder:
                                if (isHana)
                                {
                                    parameterName = "P_WEIGHORDERDOCENTRY";
                                }
                                else
                                {
                                    parameterName = "@weighOrderDocEntry";
                                }
                                break;
                            case SelectReportType.SalesLUReports:
                            case SelectReportType.ProductionLabel:
                                if (isHana)
                                {
                                    parameterName = "P_LUID";
                                }
                                else
                                {
                                    parameterName = "@luid";
                                }
                                break;
                            case SelectReportType.PurchaseDeliveryNoteReports:
                                if (isHana)
                                {
                                    parameterName = "P_PURCHASEDELIVERYNOTEDOCENTRY";
                                }
                                else
                                {
                                    parameterName = "@purchaseDeliveryNoteDocEntry";
                                }
                                break;
                            case SelectReportType.TordeniaSalesShippingReports:
                                if (isHana)
                                {
                                    parameterName = "P_PMXSALESSHIPPINGDOCENTRY";
                                }
                                else
                                {
                                    parameterName = "@tordeniaSalesShippingDocEntry";
                                }
                                break;
                            case SelectReportType.SalesDeliveryNoteReports:
                                if (isHana)
                                {
                                    parameterName = "P_SALESDELIVERYNOTEDOCENTRY";
                                }
                                else
                                {
                                    parameterName = "@salesDeliveryNoteDocEntry";
                                }
                                break;
                            case SelectReportType.PickListReports:
                                if (isHana)
                                {
                                    parameterName = "P_PICKLISTDOCENTRY";
                                }
                                else
                                {
                                    parameterName = "@pickListDocEntry";
                                }
                                break;
                            case SelectReportType.MasterLUReports:
                                if (isHana)
                                {
                                    parameterName = "P_MASTERLUID";
                                }
                                else
                                {
                                    parameterName = "@masterluid";
                                }
                                break;
                        }
                        // The key for this run; for PickListReports with keys [10, 11], run 1 adds
                        // P_PICKLISTDOCENTRY (or @pickListDocEntry) with value 11.
                        reportParams.Add(new ReportParameter(parameterName, m_keys[paramsIdx]));
                    }
                    break;
            }
        }

        /// <summary>
        /// Gets the name of the windows printer.
        /// </summary>
        /// <returns>Windows printer name.</returns>
        private string GetWindowsPrinter()
        {
            // Returns the full name of the chosen printer, or null when none is chosen or the
            // value is not in the lookup.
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

        #endregion

        #region Control Events

        /// <summary>
        /// True while a worker thread runs a preview or print job. The worker sets and clears it,
        /// and both click handlers and OnFormClose read it to refuse a second run or closing the
        /// form.
        /// </summary>
        private bool m_isPrinting = false;
        
        /// <summary>
        /// Starts a preview on a worker thread unless one is already running.
        /// </summary>
        private void m_btnPreview_Click(object sender, SboButtonEventArgs e)
        {
            if (m_isPrinting)
            {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.TordeniaSelectReportForm.PleaseWaitWhilePrinting", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);

                return;
            }

            Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.TordeniaSelectReportForm.PleaseWaitWhilePrinting", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);

            // The selected report is read on the UI thread before the worker starts. The worker
            // uses m_tordeniaReport to choose the printer type.
            m_tordeniaReport = GetSelectedReport();

            var _thread = new Thread(PreviewThread);

            // The worker creates report documents and preview forms, which under Windows Forms
            // need a single-threaded apartment.
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
        }

        /// <summary>
        /// Builds the printer for the report's format, fills the parameters for each run and opens
        /// one preview window per resulting document. Any exception is logged and shown on the
        /// status bar.
        /// </summary>
        private void PreviewThread()
        {
            try
            {
                m_isPrinting = true;

                IReportPrinter printer;
                // m_tordeniaReport was read by the click handler; only the CrystalReportsBySAP
                // format uses the SAP-based printer.
                if(m_tordeniaReport.ReportFormat == TordeniaReportFormat.CrystalReportsBySAP)
                {
                    printer = GetCryStalreportBySAPPrinter();
                }
                else
                {
                    printer = GetCrystalReportPrinter();
                }

                // Null means no report is selected, so no preview is shown, and the finally block
                // still resets the flag.
                if (printer == null)
                {
                    s_log.WarnFormat("NULL is returned as CrystalReportPrinter. This means that the report can not be retrieved. So we don't have to show the preview window.");
                    return;
                }

                // Item labels can yield several documents; every other type gets a single preview.
                if (m_reportType == SelectReportType.ItemLabel)
                {
                    if (m_reportsParams != null
                        && m_reportsParams.Count > 0)
                    {
                        for (int k = 0; k < m_reportsParams.Count; k++)
                        {
                            // Each entry repeats NumberOfCopies times, so entries with 3 and 1
                            // copies open four preview windows, and an entry with 0 copies opens
                            // none.
                            for (int i = 0; i < m_reportsParams[k].NumberOfCopies; i++)
                            {
                                // Parameters filled when the printer was built, or by the previous
                                // run, are removed before this run's parameters are added.
                                if (printer.Parameters != null)
                                {
                                    printer.Parameters.Clear();
                                }

                                FillParameters(printer.Parameters, k, m_reportsParams[k]);

                                // The document is built for the chosen printer. It is declared
                                // inside the loop, so each delegate below shows its own document.
                                ReportDocument reportDoc = printer.GetReportDocument(GetWindowsPrinter());

                                // ShowDotNetForm receives a factory delegate that creates the
                                // preview form around the document.
                                Parent.ShowDotNetForm(new SboAddOn.DotNetFormInitialize(delegate
                                {
                                    return new CrystalReportsPreview(reportDoc);
                                }));
                            }
                        }
                    }
                    else if (m_serialNumbers != null
                        && m_serialNumbers.Count > 0)
                    {
                        for (int j = 0; j < m_serialNumbers.Count; j++)
                        {
                            if (printer.Parameters != null)
                            {
                                printer.Parameters.Clear();
                            }

                            // Each serial number is written into the single-item parameters, so
                            // after the loop m_reportParams keeps the last one.
                            m_reportParams.SerialNumber = m_serialNumbers[j];

                            FillParameters(printer.Parameters, j, m_reportParams);

                            ReportDocument reportDoc = printer.GetReportDocument(GetWindowsPrinter());

                            Parent.ShowDotNetForm(new SboAddOn.DotNetFormInitialize(delegate
                            {
                                return new CrystalReportsPreview(reportDoc);
                            }));
                        }
                    }
                    else
                    {
                        // With neither a list nor serial numbers, the index-0 parameters filled
                        // when the printer was built are used.
                        ReportDocument reportDoc = printer.GetReportDocument(GetWindowsPrinter());

                        Parent.ShowDotNetForm(new SboAddOn.DotNetFormInitialize(delegate
                        {
                            return new CrystalReportsPreview(reportDoc);
                        }));
                    }
                }
                else
                {
                    // With a type code override, the caller's parameters replace the printer's
                    // own.
                    if(!string.IsNullOrEmpty(ReportTypeCode) && ReportParameters != null)
                    {
                        printer.Parameters = ReportParameters;
                    }

                    ReportDocument reportDoc = printer.GetReportDocument(GetWindowsPrinter());

                    Parent.ShowDotNetForm(new SboAddOn.DotNetFormInitialize(delegate
                    {
                        return new CrystalReportsPreview(reportDoc);
                    }));
                }

                // The success message is formatted with the report type.
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.TordeniaSelectReportForm.DocumentPreviewPrinted", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Success, m_reportType);
            }
            catch (Exception ex)
            {
                s_log.ErrorFormat(ex.Message);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
            finally
            {
                // Reset after an error or an early return as well, so later clicks and closing the
                // form work again.
                m_isPrinting = false;
            }


        }

        /// <summary>
        /// Starts printing on a worker thread, with the same guard and report capture as the
        /// preview handler.
        /// </summary>
        private void m_btnPrint_Click(object sender, SboButtonEventArgs e)
        {
            if (m_isPrinting)
            {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.TordeniaSelectReportForm.PleaseWaitWhilePrinting", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);

                return;
            }

            Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.TordeniaSelectReportForm.PleaseWaitWhilePrinting", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
            
            m_tordeniaReport = GetSelectedReport();

            var _thread = new Thread(PrintThread);
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
        }

        /// <summary>
        /// Called by the printer when a job ends. A failure is logged and shown, and ReportPrinted
        /// is not raised. A success raises ReportPrinted when it has subscribers, then shows a
        /// success message.
        /// </summary>
        protected virtual void OnPrintCompleted(object sender, ReportPrintFinishedEventArgs e)
        {
            if (e.Successfully == false)
            {
                s_log.ErrorFormat(e.Exception.Message);
                Parent.SetStatusBarMessage(e.Exception.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                return;
            }

            if (ReportPrinted != null)
            {
                ReportPrintedEventArgs reportPrintedEventArgs = new ReportPrintedEventArgs();

                // An int first parameter is taken as the printed document entry. For pick lists
                // with Keys [10, 11, 12], printing 11 sets BlockRefresh and printing 12 does not.
                if (e.ReportParams.Count > 0 && e.ReportParams[0].Value is int)
                {
                    int docEntry = (int)e.ReportParams[0].Value;

                    reportPrintedEventArgs.DocEntries = new List<int> { docEntry };

                    //If it is a pick list and the docentry is not the last one it means only PL should be refreshed and not PR
                    if (ReportType == SelectReportType.PickListReports &&
                        Keys != null &&
                        Keys[Keys.Count - 1] != docEntry)
                    {
                        reportPrintedEventArgs.BlockRefresh = true;
                    }
                }
                else
                {
                    // Otherwise, for example for an item label whose first parameter is text, all
                    // keys are reported; that list can be null.
                    reportPrintedEventArgs.DocEntries = Keys;
                }

                // The enum's numeric value is passed.
                reportPrintedEventArgs.ReportType = (int)ReportType;

                ReportPrinted(this, reportPrintedEventArgs);
            }

            Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.TordeniaSelectReportForm.DocumentPrinted", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Success, m_reportType);
        }

        /// <summary>
        /// Builds the printer, resolves the Windows printer once, then prints one job or a series
        /// of jobs depending on the report type. Errors are logged and shown on the status bar.
        /// </summary>
        private void PrintThread()
        {
            try
            {
                m_isPrinting = true;

                IReportPrinter printer;

                if (m_tordeniaReport.ReportFormat == TordeniaReportFormat.CrystalReportsBySAP)
                {
                    printer = GetCryStalreportBySAPPrinter();
                }
                else
                {
                    printer = GetCrystalReportPrinter();
                }

                // Each job ends in OnPrintCompleted, so a series raises ReportPrinted once for
                // each successful job.
                printer.PrintReportFinishedFunction = OnPrintCompleted;

                // Resolved once, so every job of a series goes to the same printer.
                var printerName = GetWindowsPrinter();

                // A type code override prints a single job with the caller's parameters.
                if (!string.IsNullOrEmpty(ReportTypeCode) && ReportParameters != null)
                {
                    printer.Parameters = ReportParameters;
                    printer.Print(printerName);
                }
                else
                {
				    switch (m_reportType)
				    {
					    case SelectReportType.ProductionLabel:
					    case SelectReportType.PickListReports:
						    // One job per key, with a 166 ms pause between jobs and none after the
						    // last.
						    for (int i = 0; i < m_keys.Count; i++)
						    {
							    if (printer.Parameters != null)
							    {
								    printer.Parameters.Clear();
							    }

							    FillParameters(printer.Parameters, i);

							    printer.Print(printerName);

                                if (i < m_keys.Count - 1)
                                {
                                    Thread.Sleep(Definitions.MULTI_PRINTING_DELAY_MS / 3);
                                }
						    }
						    break;

					    case SelectReportType.PurchaseLUReports:
						    if (m_keys.Count > 0)
						    {
							    // One job per key, with a 500 ms pause between jobs.
							    for (int i = 0; i < m_keys.Count; i++)
							    {
								    if (printer.Parameters != null)
								    {
									    printer.Parameters.Clear();
								    }

								    m_keys[0] = m_keys[i];

								    FillParameters(printer.Parameters, i);

								    printer.Print(printerName);

                                    if (i < m_keys.Count - 1)
                                    {
                                        Thread.Sleep(Definitions.MULTI_PRINTING_DELAY_MS);
                                    }
                                }
						    }
						    else
						    {
							    printer.Print(printerName);
						    }
						    break;

					    case SelectReportType.ItemLabel:
						    // Item labels print from ReportsParams first, then from SerialNumbers,
						    // and otherwise once with the parameters filled when the printer was
						    // built.
						    if (m_reportsParams != null
						        && m_reportsParams.Count > 0)
						    {
							    for (int j = 0; j < m_reportsParams.Count; j++)
							    {
								    for (int i = 0; i < m_reportsParams[j].NumberOfCopies; i++)
								    {
									    if (printer.Parameters != null)
									    {
										    printer.Parameters.Clear();
									    }

									    FillParameters(printer.Parameters, j, m_reportsParams[j]);

									    printer.Print(printerName);

                                        // The pause depends on the entry index, not the copy. With
                                        // two entries of 3 copies each, the first three jobs are
                                        // each followed by 500 ms, and the last three run back to
                                        // back.
                                        if (j < m_reportsParams.Count - 1)
                                        {
                                            Thread.Sleep(Definitions.MULTI_PRINTING_DELAY_MS);
                                        }
                                    }
							    }
						    }
						    else if (m_serialNumbers != null
						             && m_serialNumbers.Count > 0)
						    {
							    for (int i = 0; i < m_serialNumbers.Count; i++)
							    {
								    if (printer.Parameters != null)
								    {
									    printer.Parameters.Clear();
								    }

								    // The current serial number goes into the single-item
								    // parameters before they are turned into report parameters.
								    m_reportParams.SerialNumber = m_serialNumbers[i];

								    FillParameters(printer.Parameters, i, m_reportParams);

								    printer.Print(printerName);

                                    if (i < m_serialNumbers.Count - 1)
                                    {
                                        Thread.Sleep(Definitions.MULTI_PRINTING_DELAY_MS);
                                    }
                                }
						    }
						    else
						    {
							    printer.Print(printerName);
						    }
						    break;

					    // Other types print one job with the index-0 parameters filled when the
					    // printer was built.
					    default:
						    printer.Print(printerName);
						    break;
				    }
                }
				
			}
            catch (Exception ex)
            {
                s_log.ErrorFormat(ex.Message);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
            finally
            {
                // Cleared on every exit path of the worker, errors included.
                m_isPrinting = false;
            }
            

            
        }

        /// <summary>
        /// Keeps the form open while a worker is printing or previewing.
        /// </summary>
        protected override void OnFormClose(SboForm sboForm, CancelEventArgs e)
        {
            if (m_isPrinting)
            {
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.TordeniaSelectReportForm.PleaseWaitWhilePrinting", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);

                // The base handler still runs, with Cancel already set.
                e.Cancel = true;
            }

            base.OnFormClose(sboForm, e);
        }


        #endregion

        /// <summary>
        /// Values for one item label run. FillParameters turns the item, batch, serial, document,
        /// quantity, weight and packaging fields into report parameters.
        /// </summary>
        public class ReportParams
        {
            /// <summary>
            /// How many times this entry is previewed or printed; 0 skips it.
            /// </summary>
            public int NumberOfCopies { get;set; }

            public string ItemCode { get; set; }

            /// <summary>
            /// On HANA a null value is replaced by 1899-12-31 when the parameters are filled, and
            /// that date is written back here.
            /// </summary>
            public DateTime? BestBeforeDate { get;set; }

            public string BatchNumber { get; set; }

            public string BatchNumber2 { get; set; }

            /// <summary>
            /// Set per label by the serial number loops.
            /// </summary>
            public string SerialNumber { get; set; }

            public string DocType { get; set; }

            public int? DocEntry { get; set; }

            public int? LineNum { get; set; }

            public double? Quantity { get; set; }

            public string UOM { get; set; }

            public double? Weight { get; set; }

            public string WeightUom { get; set; }

            public string PackagingTypeCode { get; set; }

            public string LUID { get; set; }

            public string SSCC { get; set; }

            public string QuantityUom2 { get; set; }

            public string PurchaseDocObjType { get; set; }

            public int? PurchaseDocEntry { get; set; }

            public string CardCode { get; set; }

            public string InternalLUID { get; set; }

            public string PackagingTypeText { get; set; }

            public double? QuantityByPackagingTypeText { get; set; }

            public string LocationCode { get; set; }

            public string MasterLUID { get; set; }

            public string MasterSSCC { get; set; }

            public int? WaveKey { get; set; }
        }
    }
}
