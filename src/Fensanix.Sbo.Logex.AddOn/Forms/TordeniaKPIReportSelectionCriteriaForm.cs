/*
 * Lets a user pick a KPI report type, one of that type's reports, a Windows printer and a due-date
 * range, then previews or prints the chosen Crystal report. Initialize binds the layout's controls
 * and fills three combo boxes: report types from a query, reports for the current type from the
 * report provider, and installed printers. Selecting a report type refills the report combo, and
 * each date edit stores its parsed value in a field when it validates. Preview and Print both
 * build a CrystalReportPrinter from the selected report, add the two date parameters under names
 * that depend on the database kind, and target the printer that the printer combo's key maps to.
 */
using System;
using System.Threading;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.AddOn.Helpers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Devices;
using Fensanix.Sbo.Logex.Data.Providers;
using CrystalDecisions.CrystalReports.Engine;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// The form layout is loaded from the embedded resource named here, and the item IDs in
    /// Definitions are looked up in that layout.
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0052", "TORDENIA_0050", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaKPIReportSelectionCriteriaForm.srf")]
    public class TordeniaKPIReportSelectionCriteriaForm : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Item IDs resolved through Controls.Get in Initialize, plus the two user data source keys
        /// that the date edits bind to.
        /// </summary>
        private static class Definitions
        {
            public const String BTN_CANCEL_ID           = "2";
            public const String LBL_REPORT_TYPE_ID      = "TORDENIA_0001";
            public const String CMB_REPORT_TYPE_ID      = "TORDENIA_0002";
            public const String BTN_PRINT_ID            = "TORDENIA_0003";
            public const String BTN_PREVIEW_ID          = "TORDENIA_0004";
            public const String CMB_REPORT_ID           = "TORDENIA_0005";
            public const String LBL_REPORT_ID           = "TORDENIA_0006";
            public const String LBL_PRINTER_ID          = "TORDENIA_0007";
            public const String CMB_PRINTER_ID          = "TORDENIA_0008";
            public const String LBL_FROM_DATE_ID        = "TORDENIA_0009";
            public const String TXT_FROM_DATE_ID        = "TORDENIA_0010";
            public const String LBL_TO_DATE_ID          = "TORDENIA_0011";
            public const String TXT_TO_DATE_ID          = "TORDENIA_0012";
            public const String USER_DATA_FROM_DUE_DATE = "TORDENIA_9001";
            public const String USER_DATA_TO_DUE_DATE   = "TORDENIA_9002";
        }

        /// <summary>
        /// True only while Initialize runs; the date Validate handlers check it and store null
        /// instead of parsing while it is set.
        /// </summary>
        private Boolean isLoading;

        /// <summary>
        /// Null when the matching edit is empty at validation; the value is passed to the report
        /// parameter as it is, null included.
        /// </summary>
        private DateTime? m_fromDueDate;
        private DateTime? m_toDueDate;
        
        private SboStaticText m_lblFromDueDate;
        private SboEditText m_txtFromDueDate;
        private SboStaticText m_lblToDueDate;
        private SboEditText m_txtToDueDate;
        
        private SboComboBox m_cmbReportType;
        private SboComboBox m_cmbReport;
        private SboComboBox m_cmbPrinter;
        private SboButton m_btnPreview;
        private SboButton m_btnPrint;
        /// <summary>
        /// Kept in step with the report-type combo by its Select handler; it decides which reports
        /// are listed, which parameters are added and the type reported in ReportPrinted.
        /// </summary>
        private SelectReportType m_reportType;
        /// <summary>
        /// Maps the position key used in the printer combo ("0", "1", ...) to the full installed
        /// printer name, because the combo shows names cut to 50 characters.
        /// </summary>
        private TordeniaDictionary<String, String> m_listOfPrinters;

        /// <summary>
        /// Raised only after Print completes without an exception; Preview never raises it.
        /// </summary>
        public event EventHandler<ReportPrintedEventArgs> ReportPrinted;
        
        #region Initialization

        public TordeniaKPIReportSelectionCriteriaForm(SboAddOn parent, String formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        public override void Initialize()
        {
            try
            {
                // Set before base.Initialize so that any Validate raised while controls are set up
                // clears the date rather than parsing it; the finally block resets it even if a
                // lookup throws.
                isLoading = true;

                base.Initialize();

                // The data sources must exist before the edits bind to them further down.
                UserDataSources.Add(Definitions.USER_DATA_FROM_DUE_DATE, SboUserDataSourceDataType.Date);
                UserDataSources.Add(Definitions.USER_DATA_TO_DUE_DATE, SboUserDataSourceDataType.Date);

                this.FormMode = SboFormMode.Find;

                // Until a date edit validates, these current-time values are the ones passed to
                // the report parameters.
                m_fromDueDate = DateTime.Now;
                m_toDueDate = DateTime.Now;


                m_lblFromDueDate = Controls.Get<SboStaticText>(Definitions.LBL_FROM_DATE_ID);
                m_lblFromDueDate.AffectsFormMode = false;
                m_lblFromDueDate.LocalizationKey = "Logex.Addon.TordeniaWaveWorkloadForm.LblFromDueDate";

                m_lblToDueDate = Controls.Get<SboStaticText>(Definitions.LBL_TO_DATE_ID);
                m_lblToDueDate.AffectsFormMode = false;
                m_lblToDueDate.LocalizationKey = "Logex.Addon.TordeniaWaveWorkloadForm.LblToDueDate";

                m_txtFromDueDate = Controls.Get<SboEditText>(Definitions.TXT_FROM_DATE_ID);
                m_txtFromDueDate.AffectsFormMode = false;
                m_txtFromDueDate.BindToDataSource("", Definitions.USER_DATA_FROM_DUE_DATE);
                m_txtFromDueDate.Validate += m_txtFromDueDate_Validate;

                m_txtToDueDate = Controls.Get<SboEditText>(Definitions.TXT_TO_DATE_ID);
                m_txtToDueDate.AffectsFormMode = false;
                m_txtToDueDate.BindToDataSource("", Definitions.USER_DATA_TO_DUE_DATE);
                m_txtToDueDate.Validate += m_txtToDueDate_Validate;

                m_cmbReportType = Controls.Get<SboComboBox>(Definitions.CMB_REPORT_TYPE_ID);
                m_cmbReportType.Select += m_cmbReportType_Select;

                m_cmbReport = Controls.Get<SboComboBox>(Definitions.CMB_REPORT_ID);

                m_cmbPrinter = Controls.Get<SboComboBox>(Definitions.CMB_PRINTER_ID);

                m_btnPrint = Controls.Get<SboButton>(Definitions.BTN_PRINT_ID);
                m_btnPrint.Click += m_btnPrint_Click;

                m_btnPreview = Controls.Get<SboButton>(Definitions.BTN_PREVIEW_ID);
                m_btnPreview.Click += m_btnPreview_Click;

                DisableMenu("1290"); //First record
                DisableMenu("1289"); //Prev record
                DisableMenu("1288"); //Next record
                DisableMenu("1291"); //Last record
                DisableMenu("1293"); //Delete last record

                // Order matters: report types are loaded first, then the reports for whatever
                // m_reportType holds before any selection, then the printers.
                FillReportTypeComboBox(m_cmbReportType);
                FillReportComboBox(m_reportType, m_cmbReport);
                FillPrinterComboBox(m_cmbPrinter);
            }
            finally
            {
                this.isLoading = false;
            }
        }

        #endregion
        
        #region Events
        
        /// <summary>
        /// Parses the bound text into a date through SboHelper; an empty field or a validation
        /// raised during loading leaves the lower bound null.
        /// </summary>
        private void m_txtFromDueDate_Validate(Object sender, ItemEventArgs e)
        {
            if (!String.IsNullOrEmpty(m_txtFromDueDate.Value) && !this.isLoading)
            {
                DateTime date = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txtFromDueDate.Value));
                m_fromDueDate = date;
            }
            else
            {
                m_fromDueDate = null;
            }

        }

        private void m_txtToDueDate_Validate(Object sender, ItemEventArgs e)
        {
            if (!String.IsNullOrEmpty(m_txtToDueDate.Value) && !this.isLoading)
            {
                DateTime date = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txtToDueDate.Value));
                // Extends the upper bound to the end of the chosen day so that the whole day falls
                // inside the range: a parsed 00:00:00 becomes 23:59:59.499 of the same day.
                m_toDueDate = date.Add(new TimeSpan(0, 23, 59, 59, 499));
            }
            else
            {
                m_toDueDate = null;
            }
        }

        /// <summary>
        /// Acts only on the after-action event; if the selected value is null the previous
        /// m_reportType stays, but the report list is still refilled for it.
        /// </summary>
        private void m_cmbReportType_Select(object sender, SboComboBoxEventArgs e)
        {
            if (e.BeforeAction == false)
            {
                if (m_cmbReportType.Selected.Value != null)
                {
                    // Any code that GetSelectReportType does not recognise maps to
                    // KPIPickItemTime.
                    m_reportType = GetSelectReportType(m_cmbReportType.Selected.Value);
                }
                FillReportComboBox(m_reportType, m_cmbReport);
            }
        }

        #endregion
        
        #region Fill data

        /// <summary>
        /// Each recordset row adds one entry, with the Code column as the value and the Name column
        /// as the description; the using blocks dispose the recordset and the connection even if a
        /// read throws.
        /// </summary>
        private void FillReportTypeComboBox(SboComboBox comboBox)
        {
            comboBox.ValidValues.Clear();
            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
            {
                String _sqlQuery = SboCommands.GetAllKPIReports(connection.DbTool);
                
                using (ISboRecordset sboRecordSet = SboRecordsetHelper.RunQuery(s_log, _sqlQuery, connection, null))
                {
                    while (!sboRecordSet.EoF)
                    {

                        comboBox.ValidValues.Add(sboRecordSet.GetTypedValue<String>("Code"),
                                                 sboRecordSet.GetTypedValue<String>("Name"));
                        sboRecordSet.MoveNext();
                    }
                }
            }
        }

        private void FillReportComboBox(SelectReportType reportType, SboComboBox comboBox)
        {
            comboBox.ValidValues.Add(String.Empty, String.Empty);
            comboBox.SetSelection(String.Empty);

            // After this the combo is empty, so if the type has no code or no reports, nothing is
            // left to select and GetSelectedReport returns null.
            comboBox.ValidValues.Clear();

            String reportTypeCode = this.GetReportTypeCode(reportType);
            
            // Only the five types handled in GetReportTypeCode have a code; any other type leaves
            // the combo empty and logs a warning.
            if (reportTypeCode == null)
            {
                s_log.WarnFormat("The report type code for report type '{0}' is unknown", reportType);
                return;
            }

            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
            {
                // Reports are localised to the default culture of the parent's screen localizer
                // and filtered by the type code.
                using (TordeniaGetReportView localizedReports = new TordeniaReportProvider(connection).GetLocalizedReports(LocalizerHelper.GetDefaultCulture(Parent.ScreenLocalizer), reportTypeCode))
                {
                    // The first entry is selected automatically only when exactly one report comes
                    // back: with one report it is selected, and with two or more the user must
                    // choose.
                    Boolean shouldSelect = localizedReports.RecordCount == 1;

                    while (!localizedReports.EoF)
                    {
                        // The value is the report's InternalKey as text; GetSelectedReport turns
                        // it back into an integer with Convert.ToInt32.
                        SboComboBoxValidValue validValue = comboBox.ValidValues.Add(localizedReports.InternalKey.ToString(),
                                                                                    localizedReports.Name);
                        if (shouldSelect)
                        {
                            shouldSelect = false;
                            comboBox.SetSelection(validValue.Value);
                        }

                        localizedReports.MoveNext();
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the printer combo and m_listOfPrinters together so that their keys match, with
        /// the map created on first use.
        /// </summary>
        private void FillPrinterComboBox(SboComboBox comboBox)
        {
            comboBox.ValidValues.Clear();

            if (this.m_listOfPrinters == null)
            {
                this.m_listOfPrinters = new TordeniaDictionary<String, String>();
            }

            this.m_listOfPrinters.Clear();

            String defaultPrinter = PrinterHelper.GetDefaultWindowsPrinter();

            Int32 i = 0;
            foreach (String installedPrinter in PrinterHelper.GetInstalledPrinters())
            {
                // The description is limited to 50 characters: a 70-character printer name shows
                // only its first 50, while the map keeps the full name.
                String description = installedPrinter.Substring(0, Math.Min(installedPrinter.Length, 50));
                // Keys are loop positions; with three printers the keys are "0", "1" and "2".
                this.m_listOfPrinters.Add(i.ToString(), installedPrinter);

                comboBox.ValidValues.Add(i.ToString(), description);

                // Exact ordinal comparison; if no installed name matches the default printer,
                // nothing is selected and GetWindowsPrinter returns null.
                if (String.CompareOrdinal(installedPrinter, defaultPrinter) == 0)
                {
                    comboBox.SetSelection(i.ToString());
                }

                i++;
            }
        }

        #endregion
        
        #region Print/Preview

        /// <summary>
        /// Builds the printer with its parameters already filled, then shows the report document
        /// for the selected Windows printer in a CrystalReportsPreview form; if no report is
        /// selected, nothing is shown.
        /// </summary>
        private void m_btnPreview_Click(Object sender, SboButtonEventArgs e)
        {
            CrystalReportPrinter printer = GetCrystalReportPrinter();

            if (printer == null)
            {
                s_log.WarnFormat("NULL is returned as CrystalReportPrinter. This means that the report can not be retrieved. So we don't have to show the preview window.");
                return;
            }


            ReportDocument reportDoc = printer.GetReportDocument(GetWindowsPrinter());
            Parent.ShowDotNetForm(objects => new CrystalReportsPreview(reportDoc), null);
        }

        private void m_btnPrint_Click(Object sender, SboButtonEventArgs e)
        {
            try
            {
                // Blocks the calling thread for one second before the report is built.
                Thread.Sleep(1000);

                CrystalReportPrinter printer = this.GetCrystalReportPrinter();
                if (printer == null)
                {
                    return;
                }
                String windowsPrinter = this.GetWindowsPrinter();
                //Paraméterek beállítása

                if (printer.Parameters != null)
                {
                    // GetCrystalReportPrinter has already filled the parameters, so clearing and
                    // refilling leaves each parameter name in the collection once.
                    printer.Parameters.Clear();
                }
                this.FillParameters(printer.Parameters);

                printer.Print(windowsPrinter);

                // The event carries the enum's integer value, not the report type code.
                if (ReportPrinted != null)
                {
                    ReportPrintedEventArgs ce = new ReportPrintedEventArgs();
                    ce.ReportType = (Int32)m_reportType;
                    this.ReportPrinted(this, ce);
                }
                // The current m_reportType is passed as the format argument of the localised
                // success message.
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.TordeniaSelectReportForm.DocumentPrinted", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Success, m_reportType);
                
            }
            catch (Exception ex)
            {
                // Any failure in building, filling or printing is logged by message only and shown
                // in the status bar; the event and the success message are then skipped.
                s_log.ErrorFormat(ex.Message);
                Parent.SetStatusBarMessageLocalized("Logex.AddOn.Error.TordeniaKPIReportSelectionCriteriaForm.Print", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Returns null when no report is selected; otherwise returns a printer with a connection
        /// string, the selected report and the date parameters set.
        /// </summary>
        private CrystalReportPrinter GetCrystalReportPrinter()
        {
            // Moves focus to the report-type combo before the report and the dates are read.
            ActiveControl = m_cmbReportType;
            
            CrystalReportPrinter printer = new CrystalReportPrinter();
            // The connection string comes from AddOnHelper for the parent add-on.
            printer.ConnectionString = AddOnHelper.GetConnectionString(Parent);

            printer.Report = this.GetSelectedReport();
            if (printer.Report == null)
            {
                s_log.WarnFormat("There is no report selected. So no report can be printed.");
                return null;
            }

            FillParameters(printer.Parameters);
            return printer;
        }

        #endregion

        #region Private methods

        private Boolean IsReportTypeSelected()
        {
            return (m_cmbReportType.Selected != null);
        }

        private TordeniaReportType GetSelectedReportType()
        {
            if (IsReportSelected())
            {

                TordeniaReportType reportType;
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
                {
                    reportType = new TordeniaReportTypeProvider(connection).GetBO(Convert.ToString(m_cmbReportType.Selected.Value));
                }
                return reportType;
            }
            return null;
        }

        private Boolean IsReportSelected()
        {
            return (m_cmbReport.Selected != null);
        }

        /// <summary>
        /// Opens a new connection on each call and loads the report whose key is the selected combo
        /// value; returns null when nothing is selected.
        /// </summary>
        private TordeniaReport GetSelectedReport()
        {
            if (IsReportSelected())
            {
                TordeniaReport report;
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
                {
                    report = new TordeniaReportProvider(connection).GetBO(Convert.ToInt32(m_cmbReport.Selected.Value));
                }
                return report;
            }
            return null;
        }

        /// <summary>
        /// All five KPI types get the same pair of date parameters; only the naming differs by
        /// database kind. Any other report type adds nothing.
        /// </summary>
        private void FillParameters(System.Collections.ObjectModel.Collection<ReportParameter> reportParams)
        {
            // When IsHana is true, the names are P_FROMDATE and P_TODATE; otherwise they are the
            // @-prefixed names.
            if (TordeniaStartUpProvider.IsHana)
            {
                switch (m_reportType)
                {
                    case SelectReportType.KPIPickItemTime:
                        reportParams.Add(new ReportParameter("P_FROMDATE", m_fromDueDate));
                        reportParams.Add(new ReportParameter("P_TODATE", m_toDueDate));
                        break;
                    case SelectReportType.KPIMidalinTimePicking:
                        reportParams.Add(new ReportParameter("P_FROMDATE", m_fromDueDate));
                        reportParams.Add(new ReportParameter("P_TODATE", m_toDueDate));
                        break;
                    case SelectReportType.KPILinesPerPicker:
                        reportParams.Add(new ReportParameter("P_FROMDATE", m_fromDueDate));
                        reportParams.Add(new ReportParameter("P_TODATE", m_toDueDate));
                        break;
                    case SelectReportType.KPISumDeliveries:
                        reportParams.Add(new ReportParameter("P_FROMDATE", m_fromDueDate));
                        reportParams.Add(new ReportParameter("P_TODATE", m_toDueDate));
                        break;
                    case SelectReportType.KPITimeManagment:
                        reportParams.Add(new ReportParameter("P_FROMDATE", m_fromDueDate));
                        reportParams.Add(new ReportParameter("P_TODATE", m_toDueDate));
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (m_reportType)
                {
                    case SelectReportType.KPIPickItemTime:
                        reportParams.Add(new ReportParameter("@fromdate", m_fromDueDate));
                        reportParams.Add(new ReportParameter("@todate", m_toDueDate));
                        break;
                    case SelectReportType.KPIMidalinTimePicking:
                        reportParams.Add(new ReportParameter("@fromdate", m_fromDueDate));
                        reportParams.Add(new ReportParameter("@todate", m_toDueDate));
                        break;
                    case SelectReportType.KPILinesPerPicker:
                        reportParams.Add(new ReportParameter("@fromdate", m_fromDueDate));
                        reportParams.Add(new ReportParameter("@todate", m_toDueDate));
                        break;
                    case SelectReportType.KPISumDeliveries:
                        reportParams.Add(new ReportParameter("@fromdate", m_fromDueDate));
                        reportParams.Add(new ReportParameter("@todate", m_toDueDate));
                        break;
                    case SelectReportType.KPITimeManagment:
                        reportParams.Add(new ReportParameter("@fromdate", m_fromDueDate));
                        reportParams.Add(new ReportParameter("@todate", m_toDueDate));
                        break;
                }
            }
            
        }

        /// <summary>
        /// Returns the full installed printer name for the selected key; returns null when nothing
        /// is selected, the value is empty or the key is not in m_listOfPrinters.
        /// </summary>
        private String GetWindowsPrinter()
        {
            if (m_cmbPrinter.Selected == null)
            {
                return null;
            }

            String selectedValue =  m_cmbPrinter.Selected.Value;
            if (String.IsNullOrEmpty(selectedValue))
            {
                return null;
            }

            if (this.m_listOfPrinters != null && this.m_listOfPrinters.ContainsKey(selectedValue))
            {
                return this.m_listOfPrinters[selectedValue];
            }

            return null;
        }

        /// <summary>
        /// The inverse of GetSelectReportType for the five KPI types; any other value returns null,
        /// which FillReportComboBox treats as unknown.
        /// </summary>
        private String GetReportTypeCode(SelectReportType reportType)
        {
            switch (reportType)
            {
                case SelectReportType.KPIPickItemTime:
                    return "KPI_PIT";
                case SelectReportType.KPIMidalinTimePicking:
                    return "KPI_ATP";
                case SelectReportType.KPILinesPerPicker:
                    return "KPI_LPP";
                case SelectReportType.KPISumDeliveries:
                    return "KPI_SDE";
                case SelectReportType.KPITimeManagment:
                    return "KPI_TMA";
            }
            return null;
        }

        /// <summary>
        /// Unrecognised codes fall back to KPIPickItemTime, so an unknown code such as "KPI_XYZ"
        /// lists and prints as KPI_PIT.
        /// </summary>
        private SelectReportType GetSelectReportType(String reportTypeCode)
        {
            switch (reportTypeCode)
            {
                case "KPI_PIT":
                    return SelectReportType.KPIPickItemTime;
                case "KPI_ATP":
                    return SelectReportType.KPIMidalinTimePicking;
                case "KPI_LPP":
                    return SelectReportType.KPILinesPerPicker;
                case "KPI_SDE":
                    return SelectReportType.KPISumDeliveries;
                case "KPI_TMA":
                    return SelectReportType.KPITimeManagment;
            }
            return SelectReportType.KPIPickItemTime;
        }
        
        #endregion
    }
}
