/*
 * A list-and-details editor for TordeniaReport records built on BaseListUserControl. The grid
 * shows key, name and path, and the fields below it show the selected report. LoadExtraData fills
 * the four combo boxes: orientation and format come from fixed enum keys with localized text,
 * while report type and page size are read from database views in the default culture. LoadBOs
 * puts all reports into BindingListBO. LoadDetailsBO copies a report into the fields and
 * CopyInputData copies them back, returning false when no orientation or format is chosen. Picking
 * the Coresuite format swaps the path field for the form type, print definition and layout fields.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.CommonUI;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
	/// <summary>
	/// ReportsControl.
	/// </summary>
	public partial class ReportsControl : BaseListUserControl
	{
		#region constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public ReportsControl()
            :base()
		{
			// InitializeComponent binds the grid to m_bindingSourceBO and hooks the grid's
			// SelectionChanged and the format combo's SelectedIndexChanged handlers defined below.
			InitializeComponent();

            // Matches the DataSource type the designer gives m_bindingSourceBO.
            BusinessObjectType = typeof(TordeniaReport);
		}
        #endregion

        #region protected methods

        /// <summary>
        /// Load extra combos like orientations, report formats, report types and page sizes.
        /// </summary>
        /// <param name="connection">DB connection.</param>
        protected override void LoadExtraData(TordeniaDbConnection connection)
        {
            // Orientation and format need no connection because their items come from enum values;
            // report types and page sizes are read from the database.
            LoadComboOrientations();
            LoadComboReportFormat();
            LoadComboReportType(connection);
            LoadComboPageSize(connection);
        }

        /// <summary>
        /// Load combo orientations to be displayed.
        /// </summary>
        private void LoadComboOrientations()
        {
            // Clearing first keeps a repeated load from adding duplicate items.
            m_cmbOrientation.Items.Clear();

            // Each item's key is the enum value cast to int, which is how LoadDetailsBO selects an
            // orientation and how CopyInputData casts the selection back to TordeniaOrientation.
            m_cmbOrientation.Items.Add(
                ComboBoxHelper.GetLocalizedComboboxItemKeyName(ScreenLocalizer,
                    (int) TordeniaOrientation.Landscape,
                    "Logex.AddOn.ReportsControl.CmbOrientation.Landscape"));

            m_cmbOrientation.Items.Add(
                ComboBoxHelper.GetLocalizedComboboxItemKeyName(ScreenLocalizer,
                    (int) TordeniaOrientation.Portrait,
                    "Logex.AddOn.ReportsControl.CmbOrientation.Portrait"));
        }

        /// <summary>
        /// Load combo with report formats.
        /// </summary>
        private void LoadComboReportFormat()
        {
            m_cmbReportFormat.Items.Clear();

            // Items are looked up by key, not position, so the order of these Add calls only
            // affects display order.
            m_cmbReportFormat.Items.Add(
                ComboBoxHelper.GetLocalizedComboboxItemKeyName(
                    ScreenLocalizer,
                    (int) TordeniaReportFormat.CrystalReports,
                    "Logex.AddOn.ReportsControl.CmbReportFormat.CrystalReports"));

            m_cmbReportFormat.Items.Add(
                ComboBoxHelper.GetLocalizedComboboxItemKeyName(
                    ScreenLocalizer,
                    (int) TordeniaReportFormat.CrystalReportsBySAP,
                    "Logex.AddOn.ReportsControl.CmbReportFormat.CrystalReportsBySAP"));

            m_cmbReportFormat.Items.Add(
                ComboBoxHelper.GetLocalizedComboboxItemKeyName(
                    ScreenLocalizer,
                    (int) TordeniaReportFormat.Coresuite,
                    "Logex.AddOn.ReportsControl.CmbReportFormat.Coresuite"));

            m_cmbReportFormat.Items.Add(
                ComboBoxHelper.GetLocalizedComboboxItemKeyName(
                    ScreenLocalizer,
                    (int)TordeniaReportFormat.Unknown,
                    "Logex.AddOn.ReportsControl.CmbReportFormat.Unknown"));
        }

        /// <summary>
        /// Load combo report types to be displayed.
        /// </summary>
        private void LoadComboReportType(TordeniaDbConnection connection)
        {
            m_cmbReportType.Items.Clear();

            // The view is disposed by the using block. It is read like a cursor: test EoF, take
            // Code and Name from the current row, then MoveNext.
            using (TordeniaReportTypeView reportTypes = new TordeniaReportTypeProvider(connection).
                GetLocalizedReportTypes(LocalizerHelper.GetDefaultCulture(ScreenLocalizer)))
            {
                while (!reportTypes.EoF)
                {
                    // Items carry the string Code, which LoadDetailsBO matches against
                    // report.ReportTypeCode.
                    m_cmbReportType.Items.Add(
                        new ComboBoxItemCodeName(reportTypes.Code, reportTypes.Name));

                    // Without this call the loop would never reach EoF.
                    reportTypes.MoveNext();
                }
            }
        }

        /// <summary>
        /// Load combo page size to be displayed.
        /// </summary>
        private void LoadComboPageSize(TordeniaDbConnection connection)
        {
            m_cmbPageSize.Items.Clear();

            using (TordeniaPageSizeView pageSizes = new TordeniaPageSizeProvider(connection).
                GetLocalizedPageSizes(LocalizerHelper.GetDefaultCulture(ScreenLocalizer)))
            {
                while (!pageSizes.EoF)
                {
                    // Same cursor pattern as report types; the Code is matched against
                    // report.PageSizeCode.
                    m_cmbPageSize.Items.Add(new ComboBoxItemCodeName(pageSizes.Code, pageSizes.Name));

                    pageSizes.MoveNext();
                }
            }
        }

        /// <summary>
        /// RefreshGrid current grid
        /// </summary>
        protected override void RefreshGrid()
        {
            // Refresh only repaints the grid; it does not reload reports from the database.
            m_grdReports.Refresh();
        }

        /// <summary>
        /// Loads report business objects.
        /// </summary>
        /// <param name="connection">Connection for the database.</param>
        protected override void LoadBOs(TordeniaDbConnection connection)
        {
            Collection<TordeniaReport> types =
                new TordeniaReportProvider(connection).GetAllReports();
            BindingListBO = new BindingList<TordeniaReport>(types);
        }

        /// <summary>
        /// Load business object to be displayed in details.
        /// </summary>
        /// <param name="bo"></param>
        protected override void LoadDetailsBO(SboBusinessObject bo)
        {
            // If bo is not a TordeniaReport, report is null and the next line throws
            // NullReferenceException.
            TordeniaReport report = bo as TordeniaReport;

            // All five text fields are filled whatever the format, so hidden fields still hold the
            // record's values.
            m_txtName.Text = report.Name;
            m_txtPath.Text = report.Path;
            m_txtFormType.Text = report.FormType;
            m_txtPrintDef.Text = report.PrintDef;
            m_txtLayoutID.Text = report.LayoutID;

            // Code-name combos are matched by string code and key-name combos by the enum value as
            // int.
            ComboBoxHelper.SetSelectedIndexComboBoxItemCodeName(report.PageSizeCode, m_cmbPageSize);
            ComboBoxHelper.SetSelectedIndexComboBoxItemKeyName((int)report.Orientation, m_cmbOrientation);
            ComboBoxHelper.SetSelectedIndexComboBoxItemCodeName(report.ReportTypeCode, m_cmbReportType);
            ComboBoxHelper.SetSelectedIndexComboBoxItemKeyName((int)report.ReportFormat, m_cmbReportFormat);
        }

        /// <summary>
        /// Copy custom input data into business object.
        /// </summary>
        /// <param name="bo">Business object.</param>
        /// <returns>true if copy is successfull, false otherwise</returns>
        protected override bool CopyInputData(SboBusinessObject bo)
        {
            // If bo is not a TordeniaReport, report is null and the next line throws
            // NullReferenceException.
            TordeniaReport report = bo as TordeniaReport;

            // Name is copied as typed, with no check for empty text here.
            report.Name = m_txtName.Text;

            // With Coresuite selected, the hidden path is stored as null; with any other format,
            // or none selected, the typed path is kept.
            if (ComboBoxHelper.GetKeySelectedComboBoxItem(m_cmbReportFormat).HasValue)
            {
                report.Path = ComboBoxHelper.GetKeySelectedComboBoxItem(m_cmbReportFormat).Value == (int)TordeniaReportFormat.Coresuite
                ? null
                : m_txtPath.Text;
            }
            else
            {
                report.Path = m_txtPath.Text;
            }

            // These three are copied for every format, so a non-Coresuite report keeps whatever
            // they held.
            report.FormType = m_txtFormType.Text;
            report.PrintDef = m_txtPrintDef.Text;
            report.LayoutID = m_txtLayoutID.Text;

            // By this point Name, Path and the three text fields are already written to the
            // report, so a false return leaves those values on it.
            int? selectedIndex = ComboBoxHelper.GetKeySelectedComboBoxItem(m_cmbOrientation);
            if (!selectedIndex.HasValue)
            {
                // The message shows, focus moves to the empty combo, and false is returned so the
                // caller can act on the failed copy.
                Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(ScreenLocalizer, "Logex.AddOn.ReportsControl.NoOrientation.Text",
                    "Logex.AddOn.ReportsControl.NoOrientation.Caption", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                m_cmbOrientation.Focus();
                return false;
            }
            report.Orientation = (TordeniaOrientation)selectedIndex.Value;

            // Read again after Path was set, so format is only required at this step; Path was
            // already chosen above using the same selection.
            selectedIndex = ComboBoxHelper.GetKeySelectedComboBoxItem(m_cmbReportFormat);
            if (!selectedIndex.HasValue)
            {
                Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(ScreenLocalizer, "Logex.AddOn.ReportsControl.NoReportFormat.Text",
                    "Logex.AddOn.ReportsControl.NoReportFormat.Caption", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                m_cmbReportFormat.Focus();
                return false;
            }
            // As with orientation, the item key is the TordeniaReportFormat value itself.
            report.ReportFormat = (TordeniaReportFormat)selectedIndex.Value;

            // Page size and report type are not validated; whatever the helper returns for no
            // selection is stored.
            report.PageSizeCode = ComboBoxHelper.GetCodeSelectedComboBoxItem(m_cmbPageSize);
            report.ReportTypeCode = ComboBoxHelper.GetCodeSelectedComboBoxItem(m_cmbReportType);

            return true;
        }

        /// <summary>
        /// Selection change event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void m_grdReports_SelectionChanged(object sender, EventArgs e)
        {
            // Forwards to the base class so it can react to the new grid selection.
            base.GridSelectionChanged(sender, e);
        }

        /// <summary>
        /// Adjust visibility of components based on the report format selected value.
        /// </summary>
        private void AdjustVisibility()
        {
            // The path row and the form type row sit at the same spot in the layout, so this
            // method shows one or the other there.
            if (ComboBoxHelper.GetKeySelectedComboBoxItem(m_cmbReportFormat).HasValue)
            {
                if (ComboBoxHelper.GetKeySelectedComboBoxItem(m_cmbReportFormat).Value == (int)TordeniaReportFormat.Coresuite)
                {
                    this.m_lblPath.Visible = false;
                    this.m_txtPath.Visible = false;

                    this.m_lblPrintDef.Visible = true;
                    this.m_txtPrintDef.Visible = true;

                    this.m_lblFormType.Visible = true;
                    this.m_txtFormType.Visible = true;

                    this.m_lblLayoutID.Visible = true;
                    this.m_txtLayoutID.Visible = true;

                    return;
                }
            }

            // Reached for every non-Coresuite format and when no format is selected.
            this.m_lblPath.Visible = true;
            this.m_txtPath.Visible = true;

            this.m_lblPrintDef.Visible = false;
            this.m_txtPrintDef.Visible = false;

            this.m_lblFormType.Visible = false;
            this.m_txtFormType.Visible = false;

            this.m_lblLayoutID.Visible = false;
            this.m_txtLayoutID.Visible = false;
        }

        /// <summary>
        /// Report Format change
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void m_cmbReportFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs whenever the format combo's selected index changes, so the visible fields
            // follow the current format.
            this.AdjustVisibility();
        }
        #endregion
    }
}
