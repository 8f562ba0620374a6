/*
 * Builds and runs the selection form for 3PL invoicing. The user picks a period type (weekly,
 * monthly or ad hoc) with three option buttons that share one user data source. The form's pane
 * level then shows only the inputs for that period. "List Partners" turns the inputs into
 * inclusive from/to dates through GetDateBoundaries, runs the provider's customer query into a
 * form data table and binds it to the grid. "Generate Invoices" is enabled only once a period
 * option has been pressed. It fetches the invoices for the period and the selected grid customers,
 * hands each one to the sales invoice form through static fields and a menu activation, and then
 * relists the partners. OnResize lays out the bottom controls and grid columns from the current
 * form size.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Grid;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbouiCOM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	[SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0050", "TORDENIA_0048")]
	public class TordeniaThreePLInvoicingSelectionCriteriaForm : SboForm
	{
		#region Controls

		private SboStaticText m_invoicingPeriodStaticText;

		private SboStaticText m_invoicingPeriodTypeStaticText;

		private SboStaticText m_yearStaticText;

		private SboStaticText m_monthStaticText;

		private SboStaticText m_weekStaticText;

		private SboStaticText m_dateFromStaticText;

		private SboStaticText m_dateToStaticText;

		private SboStaticText m_generationTypeStaticText;

		private SboOptionButton m_weeklyOptionButton;

		private SboOptionButton m_monthlyOptionButton;

		private SboOptionButton m_adhocOptionButton;

		private SboOptionButton m_generationAddModeOptionButton;

		private SboOptionButton m_generationDraftOptionButton;

		private SboOptionButton m_generationCreateOptionButton;

		private SboComboBox m_yearComboBox;

		private SboComboBox m_monthComboBox;

		private SboComboBox m_weekComboBox;

		private SboEditText m_dateFromEditText;

		private SboEditText m_dateToEditText;

		private SboButton m_btnCancel;

		private SboButton m_btnListPartners;

		private SboButton m_btnGenerateInvoices;

		private SboGrid m_grdCustomers;

		#endregion



		/// <summary>
		/// Created lazily by PerformListPartners and null until the first listing.
		/// GetSelectedCustomerCodes reads card codes from it by data table row.
		/// </summary>
		private SboDataTable m_tblCustomers;

		/// <summary>
		/// Holds the ValOn of whichever period option button is selected, so its value is one of
		/// the three option button IDs. GetDateBoundaries and OnInvoicingPeriodTypeOptionChanged
		/// both switch on this value.
		/// </summary>
		private SboUserDataSource m_invoicingPeriodTypeOptionButtonUserDataSource;

		/// <summary>
		/// Holds the ValOn of the selected generation type option. PerformGenerateInvoices maps it
		/// to a creation type for each invoice.
		/// </summary>
		private SboUserDataSource m_generationTypeOptionButtonUserDataSource;

		/// <summary>
		/// The ad hoc date fields bind to these Date sources, and GetDateBoundaries reads the
		/// sources rather than the edit texts. For that reason the list click first forces typed
		/// values into them.
		/// </summary>
		private SboUserDataSource m_dateFromUserDataSource;

		private SboUserDataSource m_dateToUserDataSource;

		/// <summary>
		/// Weeks in the week combo start on this day. RefreshWeekComboBoxValues also passes it to
		/// the week-number calculation.
		/// </summary>
		private const DayOfWeek STARTOFWEEKDAY = DayOfWeek.Monday;

		/// <summary>
		/// The last year value seen by the year combo's select handler. It starts as null, so the
		/// first select always rebuilds the week list.
		/// </summary>
		private string m_selectedYearStr;

		public TordeniaThreePLInvoicingSelectionCriteriaForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
		{
		}

		public override void Initialize()
		{
			// The base form must initialize before user data sources and controls can be added to
			// it.
			base.Initialize();

			LocalizationKey = "Logex.AddOn.3PLInvoicingFormSelectionCriteria";
			Title = "3PL reporting - selection criteria";

			Size = new System.Drawing.Size(500, 600);

			// The first two user data sources back the two option-button groups; the next two back
			// the ad hoc date fields. They are created before any control binds to them.
			m_invoicingPeriodTypeOptionButtonUserDataSource = UserDataSources.Add(Definitions.WEEKLY_OPTION_BUTTON_DATA_SOURCE_ID, 10);
			m_generationTypeOptionButtonUserDataSource = UserDataSources.Add(Definitions.GENERATION_ADD_MODE_OPTION_BUTTON_DATA_SOURCE_ID, 10);

			m_dateFromUserDataSource = UserDataSources.Add(Definitions.DATE_FROM_EDIT_TEXT_DATA_SOURCE_ID, SboUserDataSourceDataType.Date);
			m_dateToUserDataSource = UserDataSources.Add(Definitions.DATE_TO_EDIT_TEXT_DATA_SOURCE_ID, SboUserDataSourceDataType.Date);

			m_btnCancel = Controls.Add<SboButton>(Definitions.BTN_CANCEL_ID);
			m_btnCancel.Location = new System.Drawing.Point(140, 540);
			m_btnCancel.Width = 65;
			m_btnCancel.LocalizationKey = "Logex.AddOn.3PLInvoicingFormSelectionCriteria.BtnCancel";
			m_btnCancel.Caption = "Cancel";
			DefButton = Definitions.BTN_CANCEL_ID;

			m_btnGenerateInvoices = Controls.Add<SboButton>(Definitions.BTN_GENERATE_INVOICES_ID);
			m_btnGenerateInvoices.Location = new System.Drawing.Point(10, 540);
			m_btnGenerateInvoices.Width = 120;
			m_btnGenerateInvoices.LocalizationKey = "Logex.AddOn.3PLInvoicingFormSelectionCriteria.BtnGenerateInvoices";
			m_btnGenerateInvoices.Caption = "Generate Invoices";
			// Stays disabled until OnInvoicingPeriodTypeOptionChanged runs after a period option
			// is pressed.
			m_btnGenerateInvoices.Enabled = false;

			m_invoicingPeriodTypeStaticText = Controls.Add<SboStaticText>(Definitions.INVOICING_PERIOD_TYPE_STATIC_TEXT_ID);
			m_invoicingPeriodTypeStaticText.Location = new System.Drawing.Point(10, 10);
			m_invoicingPeriodTypeStaticText.Size = new System.Drawing.Size(200, 14);
			m_invoicingPeriodTypeStaticText.Caption = "Invoicing Period Type";
			m_invoicingPeriodTypeStaticText.LocalizationKey = "Logex.AddOn.3PLInvoicingSelectionCriteriaForm.LblInvoicingPeriodType";
			m_invoicingPeriodTypeStaticText.InternalSboItemObject.TextStyle = 4;

			m_weeklyOptionButton = Controls.Add<SboOptionButton>(Definitions.WEEKLY_OPTION_BUTTON_ID);
			m_weeklyOptionButton.Location = new System.Drawing.Point(10, 26);
			m_weeklyOptionButton.Size = new System.Drawing.Size(100, 14);
			m_weeklyOptionButton.Caption = "Weekly";
			m_weeklyOptionButton.LocalizationKey = "Logex.AddOn.3PLInvoicingSelectionCriteriaForm.OptWeekly";
			// All three period buttons bind to this one data source, and the other two are grouped
			// with the weekly button. The result is a single radio group whose selection is stored
			// as the pressed button's ValOn.
			m_weeklyOptionButton.BindToUserDataSource(Definitions.WEEKLY_OPTION_BUTTON_DATA_SOURCE_ID);

			m_monthlyOptionButton = Controls.Add<SboOptionButton>(Definitions.MONTHLY_OPTION_BUTTON_ID);
			m_monthlyOptionButton.Location = new System.Drawing.Point(10, 42);
			m_monthlyOptionButton.Size = new System.Drawing.Size(100, 14);
			m_monthlyOptionButton.Caption = "Monthly";
			m_monthlyOptionButton.LocalizationKey = "Logex.AddOn.3PLInvoicingSelectionCriteriaForm.OptMonthly";
			m_monthlyOptionButton.BindToUserDataSource(Definitions.WEEKLY_OPTION_BUTTON_DATA_SOURCE_ID);
			m_monthlyOptionButton.GroupWith(Definitions.WEEKLY_OPTION_BUTTON_ID);

			m_adhocOptionButton = Controls.Add<SboOptionButton>(Definitions.ADHOC_OPTION_BUTTON_ID);
			m_adhocOptionButton.Location = new System.Drawing.Point(10, 58);
			m_adhocOptionButton.Size = new System.Drawing.Size(100, 14);
			m_adhocOptionButton.Caption = "Ad-hoc";
			m_adhocOptionButton.LocalizationKey = "Logex.AddOn.3PLInvoicingSelectionCriteriaForm.OptAdHoc";
			m_adhocOptionButton.BindToUserDataSource(Definitions.WEEKLY_OPTION_BUTTON_DATA_SOURCE_ID);
			m_adhocOptionButton.GroupWith(Definitions.WEEKLY_OPTION_BUTTON_ID);

			// Each button's ValOn is its own item ID. This lets the data source value be matched
			// against the same Definitions constants in the switch statements.
			m_weeklyOptionButton.ValOn = Definitions.WEEKLY_OPTION_BUTTON_ID;
			m_monthlyOptionButton.ValOn = Definitions.MONTHLY_OPTION_BUTTON_ID;
			m_adhocOptionButton.ValOn = Definitions.ADHOC_OPTION_BUTTON_ID;

			m_invoicingPeriodStaticText = Controls.Add<SboStaticText>(Definitions.INVOICING_PERIOD_STATIC_TEXT_ID);
			m_invoicingPeriodStaticText.Location = new System.Drawing.Point(260, 10);
			m_invoicingPeriodStaticText.Size = new System.Drawing.Size(200, 14);
			m_invoicingPeriodStaticText.Caption = "Invoicing Period";
			m_invoicingPeriodStaticText.LocalizationKey = "Logex.AddOn.3PLInvoicingSelectionCriteriaForm.LblInvoicingPeriod";
			m_invoicingPeriodStaticText.InternalSboItemObject.TextStyle = 4;
			// Spanning panes 1 to 3 keeps this header visible whichever period type is active.
			m_invoicingPeriodStaticText.InternalSboItemObject.FromPane = 1;
			m_invoicingPeriodStaticText.InternalSboItemObject.ToPane = 3;

			m_yearStaticText = Controls.Add<SboStaticText>(Definitions.YEAR_STATIC_TEXT_ID);
			m_yearStaticText.Location = new System.Drawing.Point(260, 26);
			m_yearStaticText.Size = new System.Drawing.Size(60, 14);
			m_yearStaticText.Caption = "Year";
			m_yearStaticText.LocalizationKey = "Logex.AddOn.3PLInvoicingSelectionCriteriaForm.LblYear";
			// Year label and combo span panes 1 and 2, so they show for weekly and monthly. Ad hoc
			// (pane 3) puts Date From at the same position instead.
			m_yearStaticText.InternalSboItemObject.FromPane = 1;
			m_yearStaticText.InternalSboItemObject.ToPane = 2;

			m_yearComboBox = Controls.Add<SboComboBox>(Definitions.YEAR_COMBO_BOX_ID);
			m_yearComboBox.Location = new System.Drawing.Point(320, 26);
			m_yearComboBox.Size = new System.Drawing.Size(50, 14);
			m_yearComboBox.DisplayValidValueDescription = true;
			m_yearComboBox.LinkTo = Definitions.YEAR_STATIC_TEXT_ID;
			m_yearComboBox.InternalSboItemObject.FromPane = 1;
			m_yearComboBox.InternalSboItemObject.ToPane = 2;
			m_yearComboBox.Select += m_yearComboBox_Select;

			m_monthStaticText = Controls.Add<SboStaticText>(Definitions.MONTH_STATIC_TEXT_ID);
			m_monthStaticText.Location = new System.Drawing.Point(260, 42);
			m_monthStaticText.Size = new System.Drawing.Size(60, 14);
			m_monthStaticText.Caption = "Month";
			m_monthStaticText.LocalizationKey = "Logex.AddOn.3PLInvoicingSelectionCriteriaForm.LblMonth";
			// Month (pane 2) and Week (pane 1) sit at the same coordinates. The form's pane level
			// decides which of the two is visible.
			m_monthStaticText.PaneLevel = 2;

			m_monthComboBox = Controls.Add<SboComboBox>(Definitions.MONTH_COMBO_BOX_ID);
			m_monthComboBox.Location = new System.Drawing.Point(320, 42);
			m_monthComboBox.Size = new System.Drawing.Size(100, 14);
			m_monthComboBox.DisplayValidValueDescription = true;
			m_monthComboBox.LinkTo = Definitions.MONTH_STATIC_TEXT_ID;
			m_monthComboBox.PaneLevel = 2;

			m_weekStaticText = Controls.Add<SboStaticText>(Definitions.WEEK_STATIC_TEXT_ID);
			m_weekStaticText.Location = new System.Drawing.Point(260, 42);
			m_weekStaticText.Size = new System.Drawing.Size(60, 14);
			m_weekStaticText.Caption = "Week";
			m_weekStaticText.LocalizationKey = "Logex.AddOn.3PLInvoicingSelectionCriteriaForm.LblWeek";
			m_weekStaticText.PaneLevel = 1;

			m_weekComboBox = Controls.Add<SboComboBox>(Definitions.WEEK_COMBO_BOX_ID);
			m_weekComboBox.Location = new System.Drawing.Point(320, 42);
			m_weekComboBox.Size = new System.Drawing.Size(120, 14);
			m_weekComboBox.DisplayValidValueDescription = true;
			m_weekComboBox.LinkTo = Definitions.WEEK_STATIC_TEXT_ID;
			m_weekComboBox.PaneLevel = 1;

			m_dateFromStaticText = Controls.Add<SboStaticText>(Definitions.DATE_FROM_STATIC_TEXT_ID);
			m_dateFromStaticText.Location = new System.Drawing.Point(260, 26);
			m_dateFromStaticText.Size = new System.Drawing.Size(60, 14);
			m_dateFromStaticText.Caption = "Date From";
			m_dateFromStaticText.LocalizationKey = "Logex.AddOn.3PLInvoicingSelectionCriteriaForm.LblDateFrom";
			// The ad hoc date fields occupy the year and month/week slots on pane 3 only.
			m_dateFromStaticText.PaneLevel = 3;

			m_dateFromEditText = Controls.Add<SboEditText>(Definitions.DATE_FROM_EDIT_TEXT_ID);
			m_dateFromEditText.Location = new System.Drawing.Point(320, 26);
			m_dateFromEditText.Size = new System.Drawing.Size(100, 14);
			m_dateFromEditText.PaneLevel = 3;
			m_dateFromEditText.LinkTo = Definitions.DATE_FROM_STATIC_TEXT_ID;
			m_dateFromEditText.BindToUserDataSource(Definitions.DATE_FROM_EDIT_TEXT_DATA_SOURCE_ID);

			m_dateToStaticText = Controls.Add<SboStaticText>(Definitions.DATE_TO_STATIC_TEXT_ID);
			m_dateToStaticText.Location = new System.Drawing.Point(260, 42);
			m_dateToStaticText.Size = new System.Drawing.Size(60, 14);
			m_dateToStaticText.Caption = "Date To";
			m_dateToStaticText.LocalizationKey = "Logex.AddOn.3PLInvoicingSelectionCriteriaForm.LblDateTo";
			m_dateToStaticText.PaneLevel = 3;

			m_dateToEditText = Controls.Add<SboEditText>(Definitions.DATE_TO_EDIT_TEXT_ID);
			m_dateToEditText.Location = new System.Drawing.Point(320, 42);
			m_dateToEditText.Size = new System.Drawing.Size(100, 14);
			m_dateToEditText.PaneLevel = 3;
			m_dateToEditText.LinkTo = Definitions.DATE_TO_STATIC_TEXT_ID;
			m_dateToEditText.BindToUserDataSource(Definitions.DATE_TO_EDIT_TEXT_DATA_SOURCE_ID);

			// Must come after the year, month and week combos are created, because it fills and
			// selects them. It also builds the week list from the selected year.
			FillComboBoxValues();

			m_btnListPartners = Controls.Add<SboButton>(Definitions.BTN_LIST_PARTNERS_ID);
			m_btnListPartners.Location = new System.Drawing.Point(380, 80);
			m_btnListPartners.Width = 90;
			m_btnListPartners.LocalizationKey = "Logex.AddOn.3PLInvoicingFormSelectionCriteria.BtnListPartners";
			m_btnListPartners.Caption = "List Partners";
			m_btnListPartners.Click += m_btnListPartners_Click;

			// Grid rows picked here become the customer filter in GetSelectedCustomerCodes.
			m_grdCustomers = Controls.Add<SboGrid>(Definitions.GRID_ID);
			m_grdCustomers.Location = new System.Drawing.Point(10, 105);
			m_grdCustomers.Size = new System.Drawing.Size(480, 360);
			m_grdCustomers.Enabled = false;
			m_grdCustomers.LocalizationKey = "Logex.AddOn.3PLInvoicingFormSelectionCriteria.GridCustomers";
			m_grdCustomers.SelectionMode = SboGridSelectionMode.Auto;

			m_generationTypeStaticText = Controls.Add<SboStaticText>(Definitions.GENERATION_TYPE_STATIC_TEXT_ID);
			m_generationTypeStaticText.Location = new System.Drawing.Point(10, 472);
			m_generationTypeStaticText.Size = new System.Drawing.Size(200, 14);
			m_generationTypeStaticText.Caption = "Generation Type";
			m_generationTypeStaticText.LocalizationKey = "Logex.AddOn.3PLInvoicingSelectionCriteriaForm.LblGenerationType";
			m_generationTypeStaticText.InternalSboItemObject.TextStyle = 4;

			m_generationAddModeOptionButton = Controls.Add<SboOptionButton>(Definitions.ADD_MODE_OPTION_BUTTON_ID);
			m_generationAddModeOptionButton.Location = new System.Drawing.Point(10, 488);
			m_generationAddModeOptionButton.Size = new System.Drawing.Size(100, 14);
			m_generationAddModeOptionButton.Caption = "Add mode";
			m_generationAddModeOptionButton.LocalizationKey = "Logex.AddOn.3PLInvoicingSelectionCriteriaForm.OptAddMode";
			m_generationAddModeOptionButton.BindToUserDataSource(Definitions.GENERATION_ADD_MODE_OPTION_BUTTON_DATA_SOURCE_ID);

			m_generationDraftOptionButton = Controls.Add<SboOptionButton>(Definitions.DRAFT_OPTION_BUTTON_ID);
			m_generationDraftOptionButton.Location = new System.Drawing.Point(10, 504);
			m_generationDraftOptionButton.Size = new System.Drawing.Size(100, 14);
			m_generationDraftOptionButton.Caption = "Draft";
			m_generationDraftOptionButton.LocalizationKey = "Logex.AddOn.3PLInvoicingSelectionCriteriaForm.OptDraft";
			m_generationDraftOptionButton.BindToUserDataSource(Definitions.GENERATION_ADD_MODE_OPTION_BUTTON_DATA_SOURCE_ID);
			m_generationDraftOptionButton.GroupWith(Definitions.ADD_MODE_OPTION_BUTTON_ID);

			m_generationCreateOptionButton = Controls.Add<SboOptionButton>(Definitions.CREATE_OPTION_BUTTON_ID);
			m_generationCreateOptionButton.Location = new System.Drawing.Point(10, 520);
			m_generationCreateOptionButton.Size = new System.Drawing.Size(100, 14);
			m_generationCreateOptionButton.Caption = "Create";
			m_generationCreateOptionButton.LocalizationKey = "Logex.AddOn.3PLInvoicingSelectionCriteriaForm.OptCreate";
			m_generationCreateOptionButton.BindToUserDataSource(Definitions.GENERATION_ADD_MODE_OPTION_BUTTON_DATA_SOURCE_ID);
			m_generationCreateOptionButton.GroupWith(Definitions.ADD_MODE_OPTION_BUTTON_ID);

			m_generationAddModeOptionButton.ValOn = Definitions.ADD_MODE_OPTION_BUTTON_ID;
			m_generationDraftOptionButton.ValOn = Definitions.DRAFT_OPTION_BUTTON_ID;
			m_generationCreateOptionButton.ValOn = Definitions.CREATE_OPTION_BUTTON_ID;

			// Selecting Add mode up front gives the generation data source a value before the user
			// touches these options.
			m_generationAddModeOptionButton.Selected = true;

			// Moves the bottom controls and grid to positions derived from the current form size,
			// now that every control exists.
			OnResize();

			// Form settings are switched off while their target is pointed at the customer grid,
			// then switched back on.
			this.InternalSboFormObject.Settings.Enabled = false;
			this.InternalSboFormObject.Settings.MatrixUID = Definitions.GRID_ID;
			this.InternalSboFormObject.Settings.Enabled = true;

		}

		
		/// <summary>
		/// Fills the year combo with the current year and the four before it; if the current year
		/// is Y, the values run from Y down to Y-4. It preselects Y. Months get keys "1" to "12"
		/// with localized names, and the current month is preselected. The weeks are then computed
		/// for the selected year.
		/// </summary>
		private void FillComboBoxValues()
		{
			DateTime today = DateTime.Now;
			int currentYear = today.Year;
			int currentMonth = today.Month;

			int yearCount = 5;
			for (int i = 0; i < yearCount; i++)
			{
				int year = currentYear - i;
				m_yearComboBox.ValidValues.Add(year.ToString(), year.ToString());
			}
			m_yearComboBox.SetSelection(currentYear.ToString());

			m_monthComboBox.ValidValues.AddLocalizedDescription("1", "Logex.AddOn.Month.January", Parent.ScreenLocalizer);
			m_monthComboBox.ValidValues.AddLocalizedDescription("2", "Logex.AddOn.Month.February", Parent.ScreenLocalizer);
			m_monthComboBox.ValidValues.AddLocalizedDescription("3", "Logex.AddOn.Month.March", Parent.ScreenLocalizer);
			m_monthComboBox.ValidValues.AddLocalizedDescription("4", "Logex.AddOn.Month.April", Parent.ScreenLocalizer);
			m_monthComboBox.ValidValues.AddLocalizedDescription("5", "Logex.AddOn.Month.May", Parent.ScreenLocalizer);
			m_monthComboBox.ValidValues.AddLocalizedDescription("6", "Logex.AddOn.Month.June", Parent.ScreenLocalizer);
			m_monthComboBox.ValidValues.AddLocalizedDescription("7", "Logex.AddOn.Month.July", Parent.ScreenLocalizer);
			m_monthComboBox.ValidValues.AddLocalizedDescription("8", "Logex.AddOn.Month.August", Parent.ScreenLocalizer);
			m_monthComboBox.ValidValues.AddLocalizedDescription("9", "Logex.AddOn.Month.September", Parent.ScreenLocalizer);
			m_monthComboBox.ValidValues.AddLocalizedDescription("10", "Logex.AddOn.Month.October", Parent.ScreenLocalizer);
			m_monthComboBox.ValidValues.AddLocalizedDescription("11", "Logex.AddOn.Month.November", Parent.ScreenLocalizer);
			m_monthComboBox.ValidValues.AddLocalizedDescription("12", "Logex.AddOn.Month.December", Parent.ScreenLocalizer);
			m_monthComboBox.SetSelection(currentMonth.ToString());

			RefreshWeekComboBoxValues();
		}
		
		/// <summary>
		/// Rebuilds the week combo for the selected year, with one entry per Monday-based week. The
		/// value is the week number and the description reads "start - end". Starting from the
		/// Monday on or before January 1, it steps one week at a time while the Monday is still in
		/// that year. It accepts a week only if its number is one more than the last accepted
		/// number, starting from 1. This drops a leading week numbered 52 or 53 and a trailing week
		/// numbered 1. The Freezer suspends redraw during the rebuild.
		/// </summary>
		private void RefreshWeekComboBoxValues()
		{
			using (new Freezer(this))
			{
				m_weekComboBox.ValidValues.Clear();

				string yearStr = m_yearComboBox.SelectedValue;
				// With no year selected, the combo is left empty and no selection is made.
				if (string.IsNullOrEmpty(yearStr))
					return;
				// Year values come only from FillComboBoxValues, so they are numeric.
				int year = int.Parse(yearStr);
				
				// Backs up to the Monday on or before January 1, which may fall in the previous
				// year. For example, if January 1 is a Thursday, the start is the Monday three
				// days earlier.
				DateTime date = new DateTime(year, 1, 1);
				while (date.DayOfWeek != STARTOFWEEKDAY)
					date = date.AddDays(-1);

				int weekIndex = 0;
				int prevWeekOfYear = 0;
				int currentWeekIndex = -1;

				do
				{
					int weekOfYear = DateTimeHelper.GetISOWeekOfYear(date, STARTOFWEEKDAY);

					// Example: if January 1 is a Friday, the first Monday is in December and its
					// week number is 52 or 53, not 1. That week is skipped, and the next Monday
					// yields week 1. The date is advanced before continue, because continue jumps
					// straight to the while condition.
					if (weekOfYear != prevWeekOfYear + 1)
					{
						// week skipped, probably doesn't belongs to this year
						date = date.AddDays(7);
						continue;
					}

					prevWeekOfYear = weekOfYear; // ignore the skips, jump back to the originally increasing weekOfYear after the skipped weeks
					// This " - " format is what GetDateBoundaries splits on
					// Definitions.WEEK_SEPARATOR. The end date is Monday plus 6 days, the Sunday.
					string desc = SboFormattingHelper.DateTimeToString(date) + " - " + SboFormattingHelper.DateTimeToString(date.AddDays(6));

					m_weekComboBox.ValidValues.AddLocalizedDescription(weekOfYear.ToString(), desc, Parent.ScreenLocalizer);

					// The first accepted week whose Monday is after today has index k, and the
					// week containing today has index k-1. Subtracting 2 selects the week before
					// the current one. Example: if today falls in entry 10's week, entry 11
					// triggers this and index 9 is selected.
					if (currentWeekIndex == -1 && DateTime.Today < date)
						currentWeekIndex = weekIndex - 2;

					date = date.AddDays(7);
					weekIndex++;
				}
				while (date.Year == year);

				// first and second week is belongs to the prev year: 29/12-04/01 is belongs to the 2015 because the Thursday belongs to the 2015
				// so when the last year is selected, the first week is also can be the last one
				if (currentWeekIndex <= 0)
					currentWeekIndex = 0;
				
				// No week starting after today (a past year), or a result at or below zero, lands
				// on entry 0. The selection here is by index, unlike the value-based selections in
				// FillComboBoxValues.
				m_weekComboBox.SetSelection(currentWeekIndex);
			}
		}

		/// <summary>
		/// returns the values of the selected period. The returned values are the boundaries, so, the min and max values are also included
		/// </summary>
		private bool GetDateBoundaries(out DateTime fromDate, out DateTime toDate)
		{
			
			// Both dates start at MinValue. Any branch that cannot resolve a date, or a data
			// source value matching none of the three IDs, leaves them there.
			toDate = fromDate = DateTime.MinValue;
			
			string invoicingPeriodTypeOptionButtonSelectedValue = m_invoicingPeriodTypeOptionButtonUserDataSource.Value;

			switch (invoicingPeriodTypeOptionButtonSelectedValue)
			{
				case Definitions.WEEKLY_OPTION_BUTTON_ID:
				{
					// Weekly: the dates are parsed back from the selected week's description. A
					// missing selection, or a description without the separator, leaves both at
					// MinValue.
					if (m_weekComboBox.Selected == null)
						break;

					string desc = m_weekComboBox.Selected.Description;
					if (desc == null || !desc.Contains(Definitions.WEEK_SEPARATOR))
						break;

					// The split is limited to two parts, so the text after the first separator
					// becomes the end date.
					string[] parts = desc.Split(new[] { Definitions.WEEK_SEPARATOR }, 2, StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length != 2)
						break;

					fromDate = SboFormattingHelper.DateTimeParse(parts[0]);
					toDate = SboFormattingHelper.DateTimeParse(parts[1]);

					break;
				}

				case Definitions.MONTHLY_OPTION_BUTTON_ID:
				{
					string yearStr = m_yearComboBox.SelectedValue;
					string monthStr = m_monthComboBox.SelectedValue;

					// Monthly: the month value is a key from "1" to "12" set in
					// FillComboBoxValues.
					int year = int.Parse(yearStr);
					int month = int.Parse(monthStr);

					// min and max dates:
					fromDate = new DateTime(year, month, 1);
					// The first of the next month minus one day is the month's last day. For month
					// 2 of a leap year, that is the 1st of month 3 minus one day, the 29th.
					var monthEnd = fromDate.AddMonths(1);
					toDate = monthEnd.AddDays(-1);

					break;
				}

				case Definitions.ADHOC_OPTION_BUTTON_ID:
				{
					string fromDateStr = m_dateFromUserDataSource.Value;
					string toDateStr = m_dateToUserDataSource.Value;

					// Ad hoc: each date is converted only if its source has text, so one bound can
					// remain MinValue while the other is set.
					if (!string.IsNullOrEmpty(fromDateStr)) fromDate = SboHelper.ConvertBoundEditTextValueToDate(fromDateStr);
					if (!string.IsNullOrEmpty(toDateStr)) toDate = SboHelper.ConvertBoundEditTextValueToDate(toDateStr);

					break;
				}
			}

			// Only both dates being unset counts as failure. A single set bound passes, with the
			// other still at MinValue.
			if (fromDate == DateTime.MinValue && toDate == DateTime.MinValue)
			{
				Parent.SetStatusBarMessageLocalized("Logex.AddOn.3PLInvoicingFormSelectionCriteria.Messages.SetInvoicingPeriodFirst", "Set invoicing period first");
				return false;
			}

			return true;
		}
		/// <summary>
		/// In ad hoc mode, a data source that differs from its edit text means a typed date has not
		/// reached the source yet. Moving focus off the active date field and back is how the code
		/// pushes the value into the source. This matters because GetDateBoundaries reads the
		/// source. Focus ends on the field where it started, or on Date To if neither field was
		/// active.
		/// </summary>
		private void m_btnListPartners_Click(object sender, SboButtonEventArgs e)
		{
			try
			{
                if (m_adhocOptionButton.Selected)
                {
                    if (m_dateFromUserDataSource.Value != m_dateFromEditText.Value || m_dateToUserDataSource.Value != m_dateToEditText.Value)
                    {
                        if (m_dateFromEditText.Active)
                        {
                            SetActiveControl(m_dateToEditText);
                            SetActiveControl(m_dateFromEditText);
                        }
                        else
                        {
                            SetActiveControl(m_dateFromEditText);
                            SetActiveControl(m_dateToEditText);
                        }
                    }
                }
            }
			catch (Exception)
			{
				// Any failure while moving focus is replaced by this exception. The finally block
				// still lists partners and resizes before the exception leaves the handler.
				throw new Exception("Get focus on other control failed.");
			}
			finally
			{
				using (new Freezer(this))
				{
					PerformListPartners();
				}

				OnResize(); // Az autoresize nem mûködik rendesen, egy manuális resize-szal kiküszöbölhetõ
			}
		}
		/// <summary>
		/// Rebuilds the weeks only when the year actually changed. The month combo does not depend
		/// on the year, so it is left alone.
		/// </summary>
		private void m_yearComboBox_Select(object sender, SboComboBoxEventArgs e)
		{
			string yearStr = m_yearComboBox.SelectedValue;
			if (m_selectedYearStr != yearStr)
			{
				RefreshWeekComboBoxValues();
			}

			m_selectedYearStr = yearStr;
		}
		protected override void OnItemPressed(string itemUID, bool beforeAction)
		{
			base.OnItemPressed(itemUID, beforeAction);

			// Acting only after the press means the option data source already holds the newly
			// pressed button's value.
			if (beforeAction) return;

			switch (itemUID)
			{
				case Definitions.WEEKLY_OPTION_BUTTON_ID:
				case Definitions.MONTHLY_OPTION_BUTTON_ID:
				case Definitions.ADHOC_OPTION_BUTTON_ID:
					
					OnInvoicingPeriodTypeOptionChanged();
					break;

				case Definitions.BTN_GENERATE_INVOICES_ID:
                    using (new Freezer(this))
                    {
						// The bool result is not used here. Failures surface as status bar
						// messages or the confirmation prompt inside PerformGenerateInvoices.
						PerformGenerateInvoices();
					}

					OnResize(); // Az autoresize nem mûködik rendesen, egy manuális resize-szal kiküszöbölhetõ
					break;

				default:
					break;
			}
		}
		/// <summary>
		/// Maps the selected period type to the pane level that shows its inputs, and enables
		/// generation. The button is enabled even if the value matches none of the cases.
		/// </summary>
		private void OnInvoicingPeriodTypeOptionChanged()
		{
			
			string invoicingPeriodTypeOptionButtonSelectedValue = m_invoicingPeriodTypeOptionButtonUserDataSource.Value;

			switch (invoicingPeriodTypeOptionButtonSelectedValue)
			{
				case Definitions.WEEKLY_OPTION_BUTTON_ID:

					PaneLevel = Definitions.PANELEVEL_WEEKLY;
					break;

				case Definitions.MONTHLY_OPTION_BUTTON_ID:

					PaneLevel = Definitions.PANELEVEL_MONTHLY;
					break;

				case Definitions.ADHOC_OPTION_BUTTON_ID:

					PaneLevel = Definitions.PANELEVEL_ADHOC;
					break;
			}

			m_btnGenerateInvoices.Enabled = true;

		}
		private bool PerformGenerateInvoices()
		{
			// user kiválaszta a partnereket:
			var selectedCustomerCodes = GetSelectedCustomerCodes();

			DateTime fromDate;
			DateTime toDate;
			if (!GetDateBoundaries(out fromDate, out toDate))
				return false;

			// A period ending after today has not closed yet, so the user must confirm with Yes to
			// continue.
			if (toDate > DateTime.Today)
			{
				// a generálni kért periódus még nem zárt le,
				// Biztosan le akarod generálni?
				if (Parent.ShowMessageBoxLocalized("Logex.AddOn.3PLInvoicingFormSelectionCriteria.Messages.SelectedPeriodIsNotEndedAreYouSureYouWantToGenerateInvoices", MessageBoxButtons.YesNo) == DialogResult.No)
					return false;
			}
			
			IList<ThreePLInvoice> invoices;
			// The connection is used only to fetch the invoices and is disposed before any sales
			// invoice form is opened.
			using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
			{
				var invoicingProvider = new TordeniaThreePLInvoicingProvider(dbConnection);
				invoices = invoicingProvider.GetInvoicesToGenerate(fromDate, toDate, selectedCustomerCodes);
			}

			if (invoices == null || invoices.Count == 0)
			{
				Parent.SetStatusBarMessageLocalized("Logex.AddOn.3PLInvoicingFormSelectionCriteria.Messages.NoInvoicesNeededToBeCreated");
				return false;
			}
			
			foreach (ThreePLInvoice invoice in invoices)
			{
				// The invoice and creation type are static fields written just before each menu
				// activation. The next iteration overwrites them, so they must be set inside the
				// loop and before ActivateMenuItem.
				TordeniaSalesInvoiceForm.ThreePLInvoiceToGenerate = invoice;
				
				switch (m_generationTypeOptionButtonUserDataSource.Value)
				{
					case Definitions.ADD_MODE_OPTION_BUTTON_ID:
						TordeniaSalesInvoiceForm.ThreePLInvoiceCreationType = TordeniaSalesInvoiceForm.ThreePLInvoiceCreationTypeEnum.AddMode;
						break;
					case Definitions.DRAFT_OPTION_BUTTON_ID:
						TordeniaSalesInvoiceForm.ThreePLInvoiceCreationType = TordeniaSalesInvoiceForm.ThreePLInvoiceCreationTypeEnum.Draft;
						break;
					case Definitions.CREATE_OPTION_BUTTON_ID:
						TordeniaSalesInvoiceForm.ThreePLInvoiceCreationType = TordeniaSalesInvoiceForm.ThreePLInvoiceCreationTypeEnum.Create;
						break;
					// An unknown generation value falls back to Add mode, the same default
					// Initialize selects.
					default:
						TordeniaSalesInvoiceForm.ThreePLInvoiceCreationType = TordeniaSalesInvoiceForm.ThreePLInvoiceCreationTypeEnum.AddMode;
						break;
				}

				Parent.ActivateMenuItem(SboMenuUID.SALES_INVOICE);
			}

			// Relists partners for the same period so the grid reflects the state after
			// generation.
			PerformListPartners();

			return true;
		}
		private Collection<string> GetSelectedCustomerCodes()
		{
			var selectedRows = m_grdCustomers.GetSelectedRows();
			if (selectedRows.Length == 0) return null;

			var selectedCustomerCodes = new Collection<string>();

			foreach (int selectedRow in selectedRows)
			{
				// Grid rows are mapped to data table rows because sortable columns can reorder the
				// grid relative to the underlying table.
				int selectedDataTableRow = m_grdCustomers.GetDataTableRowIndex(selectedRow);
				selectedCustomerCodes.Add((string)m_tblCustomers.GetValue(Definitions.GRID_COLUMN_INDEX_CARDCODE, selectedDataTableRow));
			}

			return selectedCustomerCodes;
		}

		/// <summary>
		/// Positions the controls relative to the form size. With the Initialize size of 500x600,
		/// the buttons go to top 540, the grid to 480x360, the generation label to 472, and the
		/// generation options to 488, 504 and 520. These match the positions Initialize set.
		/// </summary>
		protected override void OnResize()
		{
			using (new Freezer(this))
			{
				base.OnResize();

				// Returns early if the controls have not been created yet, for example when the
				// base class resizes before Initialize adds them.
				if (m_btnCancel == null)
					return;

				m_btnCancel.Top = this.Height - 60;
				m_btnGenerateInvoices.Top = this.Height - 60;
				m_btnListPartners.Left = this.Width - 120;

				m_grdCustomers.Size = new System.Drawing.Size(this.Width - 20, this.Height - 240);

				ResizeColumns();


				m_generationTypeStaticText.Top = this.Height - 128;

				m_generationAddModeOptionButton.Top = this.Height - 112;
				m_generationDraftOptionButton.Top = this.Height - 96;
				m_generationCreateOptionButton.Top = this.Height - 80;
			}
		}
		/// <summary>
		/// Column widths apply only once a listing has given the grid columns. At form width 500
		/// with grid width 480, the card code column gets 150 and the name column gets 480-150-40 =
		/// 290.
		/// </summary>
		private void ResizeColumns()
		{
			if (m_grdCustomers.Columns.Count > 0)
			{
				int gnFirstWidth = (int)(this.Width * 0.3);
				int gnSecondWidth = m_grdCustomers.Width - gnFirstWidth - 40;

				m_grdCustomers.Columns[Definitions.GRID_COLUMN_INDEX_CARDCODE].Width = gnFirstWidth;
				m_grdCustomers.Columns[Definitions.GRID_COLUMN_INDEX_CARDNAME].Width = gnSecondWidth;
			}
		}
		
		private void PerformListPartners()
		{
			DateTime fromDate;
			DateTime toDate;
			// GetDateBoundaries has already shown the status message when it fails, so this
			// returns silently.
			if (!GetDateBoundaries(out fromDate, out toDate))
				return;
			
			string sqlQuery = string.Empty;

			using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
			{
				var invoicingProvider = new TordeniaThreePLInvoicingProvider(dbConnection);
				sqlQuery = invoicingProvider.GetCustomersRequiring3PLInvoicingQuery(fromDate, toDate);

				// execute sqlQuery
				if (m_tblCustomers == null || DataTables.Contains(m_tblCustomers) == false)
					m_tblCustomers = DataTables.Add(Definitions.DATA_TABLE_ID);
				// The data table is recreated if it is missing from the form's DataTables. The
				// query runs while the provider's connection is still open.
				m_tblCustomers.ExecuteQuery(sqlQuery);
			}
			if (m_grdCustomers != null)
			{
				m_grdCustomers.DataTable(m_tblCustomers);
				// Setting the card code column's linked object to business partner turns each code
				// into a link to that partner.
				m_grdCustomers.Columns.GetColumn<SboGridEditTextColumn>(Definitions.GRID_COLUMN_INDEX_CARDCODE).LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.BusinessPartner);

				for (var i = 0; i < m_grdCustomers.Columns.Count; i++)
					m_grdCustomers.Columns[i].Sortable = true;

				// Localization runs after binding, because binding replaces the grid's columns.
				Parent.ScreenLocalizer.LocalizeSboControl(m_grdCustomers);
			}
		}

		#region Ignore

		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Item UIDs and constants for the form. The option button IDs double as their ValOn
		/// values, which the switch statements match against.
		/// </summary>
		private static class Definitions
		{
			#region ToolBar

			#region ToolBar - Buttons

			public const string BTN_CANCEL_ID = "2";
			public const string GRID_ID = "TORDENIA_0002";

			public const string DATA_TABLE_ID = "TORDENIA_0003";

			public const string BTN_LIST_PARTNERS_ID = "TORDENIA_0003";
			public const string BTN_GENERATE_INVOICES_ID = "TORDENIA_0004";

			public const string YEAR_COMBO_BOX_ID = "TORDENIA_0006";
			public const string MONTH_COMBO_BOX_ID = "TORDENIA_0007";
			public const string WEEK_COMBO_BOX_ID = "TORDENIA_0008";

			public const string DATE_FROM_EDIT_TEXT_ID = "TORDENIA_0009";
			public const string DATE_TO_EDIT_TEXT_ID = "TORDENIA_0010";


			public const string WEEKLY_OPTION_BUTTON_ID = "TORDENIA_0011";
			public const string MONTHLY_OPTION_BUTTON_ID = "TORDENIA_0012";
			public const string ADHOC_OPTION_BUTTON_ID = "TORDENIA_0013";

			public const string WEEKLY_OPTION_BUTTON_DATA_SOURCE_ID = "TORDENIA_0014";
			public const string MONTHLY_OPTION_BUTTON_DATA_SOURCE_ID = "TORDENIA_0015";
			public const string ADHOC_OPTION_BUTTON_DATA_SOURCE_ID = "TORDENIA_0016";

			public const string DATE_FROM_EDIT_TEXT_DATA_SOURCE_ID = "TORDENIA_0017";
			public const string DATE_TO_EDIT_TEXT_DATA_SOURCE_ID = "TORDENIA_0018";

			public const string ADD_MODE_OPTION_BUTTON_ID = "TORDENIA_0019";
			public const string DRAFT_OPTION_BUTTON_ID = "TORDENIA_0020";
			public const string CREATE_OPTION_BUTTON_ID = "TORDENIA_0021";
			
			public const string GENERATION_ADD_MODE_OPTION_BUTTON_DATA_SOURCE_ID = "TORDENIA_0022";
			public const string GENERATION_DRAFT_OPTION_BUTTON_DATA_SOURCE_ID = "TORDENIA_0023";
			public const string GENERATION_CREATE_OPTION_BUTTON_DATA_SOURCE_ID = "TORDENIA_0024";

			public const string INVOICING_PERIOD_TYPE_STATIC_TEXT_ID = "TORDENIA_0101";
			public const string INVOICING_PERIOD_STATIC_TEXT_ID = "TORDENIA_0102";
			public const string YEAR_STATIC_TEXT_ID = "TORDENIA_0103";
			public const string MONTH_STATIC_TEXT_ID = "TORDENIA_0104";
			public const string WEEK_STATIC_TEXT_ID = "TORDENIA_0105";
			public const string DATE_FROM_STATIC_TEXT_ID = "TORDENIA_0106";
			public const string DATE_TO_STATIC_TEXT_ID = "TORDENIA_0107";
			public const string GENERATION_TYPE_STATIC_TEXT_ID = "TORDENIA_0108";

			#endregion

			#region ToolBar - DBDataSources

			// no dbdatasources here

			#endregion

			#region ToolBar - DataTables & UserDataSource

			#endregion


			#region ToolBar - Grid

			public const int GRID_COLUMN_INDEX_CARDCODE = 0;
			/// <summary>
			/// Column positions assumed for the provider's customer query result: card code first,
			/// name second.
			/// </summary>
			public const int GRID_COLUMN_INDEX_CARDNAME = 1;

			#endregion

			#endregion

			/// <summary>
			/// These pane numbers match the PaneLevel and FromPane/ToPane values given to the
			/// period controls in Initialize.
			/// </summary>
			public const int PANELEVEL_WEEKLY = 1;
			public const int PANELEVEL_MONTHLY = 2;
			public const int PANELEVEL_ADHOC = 3;

			public const int YEAR_COUNT = 5;
			
			/// <summary>
			/// Must match the " - " literal used to build week descriptions. Otherwise the weekly
			/// split fails and both dates stay at MinValue.
			/// </summary>
			public const string WEEK_SEPARATOR = " - ";
		}
		#endregion
	}
}
