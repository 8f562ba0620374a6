/*
 * Shows a dialog where the user picks a route date, a route template and a warehouse, then finds
 * or builds the matching route and opens its detail form. Initialize builds the controls and fills
 * both combo boxes from the database through one direct connection. Picking a warehouse is checked
 * right away for active loading docks. On OK, the route is looked up by date and template. An
 * existing route can be reused, or deleted and rebuilt; a missing one is generated inside a
 * transaction while a progress bar tracks the generator.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Transactions;
using System.Windows.Forms;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Generators.RouteGenerators;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	[SboForm(SboFormLoadType.GuiByCode, Definitions.DATE_EDIT_TEXT_ID, "TORDENIA_0020")]
	public class TordeniaRouteDetailSelectionCriteriaForm : SboForm
	{
		/// <summary>
		/// Logger for this form's type; only the OK handler's error path writes to it.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Item ids for the form's controls and its date user data source; each input and its label
		/// point at each other through LinkTo.
		/// </summary>
		private static class Definitions
		{
			public const string CANCEL_BUTTON_ID = "2";
			public const string DATE_USER_DATA_SOURCE_ID = "TORDENIA_0001";
			public const string DATE_STATIC_TEXT_ID = "TORDENIA_0002";
			public const string DATE_EDIT_TEXT_ID = "TORDENIA_0003";
			public const string TEMPLATE_STATIC_TEXT_ID = "TORDENIA_0004";
			public const string TEMPLATE_COMBOBOX_ID = "TORDENIA_0005";
			public const string WAREHOUSE_STATIC_TEXT_ID = "TORDENIA_0006";
			public const string WAREHOUSE_COMBOBOX_ID = "TORDENIA_0007";
			public const string OK_BUTTON_ID = "1";
		}

		private SboButton m_okButton;
		private SboButton m_cancelButton;

		private SboUserDataSource m_dateUserDataSource;
		private SboStaticText m_dateStaticText;
		private SboEditText m_dateEditText;

		private SboStaticText m_templateStaticText;
		private SboComboBox m_templateComboBox;

		private SboStaticText m_warehouseStaticText;
		private SboComboBox m_warehouseComboBox;

		/// <summary>
		/// Holds a value only while GenerateNewRoute runs; its finally block sets it back to null,
		/// which the progress handler checks for.
		/// </summary>
		private SboProgressBar m_progressBar;

		public TordeniaRouteDetailSelectionCriteriaForm(SboAddOn parent, string formUID, SboForm parentForm)
			: base(parent, formUID, parentForm)
		{ }

		/// <summary>
		/// Copies the generator's percentage straight into the bar, which GenerateNewRoute creates
		/// with a maximum of 100; events arriving when no bar exists are ignored.
		/// </summary>
		private void routeGenerator_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (m_progressBar != null)
			{
				m_progressBar.Value = e.ProgressPercentage;
			}
		}

		public override void Initialize()
		{
			base.Initialize();

			Title = "Route Planning - Selection Criteria";
			Size = new Size(563, 396);
			Location = new Point(400, 100);
			base.LocalizationKey = "Logex.AddOn.RoutePlanningSelectionCriteriaForm";

			// The date edit text binds to this source, and the OK handler reads the date from here
			// rather than from the control.
			m_dateUserDataSource = UserDataSources.Add(Definitions.DATE_USER_DATA_SOURCE_ID, SboUserDataSourceDataType.Date);

			m_okButton = Controls.Add<SboButton>(Definitions.OK_BUTTON_ID);
			m_okButton.Location = new Point(10, 330);
			m_okButton.Size = new Size(65, 19);
			m_okButton.Caption = "OK";
			m_okButton.Click += new EventHandler<SboButtonEventArgs>(m_okButton_Click);
			m_okButton.LocalizationKey = "Logex.AddOn.RoutePlanningSelectionCriteriaForm.BtnOK";
			// Makes the OK button the form's default button.
			DefButton = Definitions.OK_BUTTON_ID;

			m_cancelButton = Controls.Add<SboButton>(Definitions.CANCEL_BUTTON_ID);
			m_cancelButton.Location = new Point(80, 330);
			m_cancelButton.Size = new Size(65, 19);
			m_cancelButton.Caption = "Cancel";
			m_cancelButton.Click += new EventHandler<SboButtonEventArgs>(m_cancelButton_Click);
			m_cancelButton.LocalizationKey = "Logex.AddOn.RoutePlanningSelectionCriteriaForm.BtnCancel";

			m_dateEditText = Controls.Add<SboEditText>(Definitions.DATE_EDIT_TEXT_ID);
			m_dateEditText.Location = new Point(100, 10);
			m_dateEditText.Size = new Size(65, 14);
			m_dateEditText.LinkTo = Definitions.DATE_STATIC_TEXT_ID;
			m_dateEditText.AffectsFormMode = false;
			m_dateEditText.BindToUserDataSource(Definitions.DATE_USER_DATA_SOURCE_ID);

			m_dateStaticText = Controls.Add<SboStaticText>(Definitions.DATE_STATIC_TEXT_ID);
			m_dateStaticText.Location = new Point(10, 10);
			m_dateStaticText.Size = new Size(85, 14);
			m_dateStaticText.LinkTo = Definitions.DATE_EDIT_TEXT_ID;
			m_dateStaticText.Caption = "Route Date";
			m_dateStaticText.LocalizationKey = "Logex.AddOn.RoutePlanningSelectionCriteriaForm.LblDate";

			m_templateComboBox = Controls.Add<SboComboBox>(Definitions.TEMPLATE_COMBOBOX_ID);
			m_templateComboBox.Location = new Point(100, 25);
			m_templateComboBox.Size = new Size(65, 14);
			m_templateComboBox.LinkTo = Definitions.TEMPLATE_STATIC_TEXT_ID;
			m_templateComboBox.AffectsFormMode = false;

			// One direct connection serves both lookups and is closed when this block ends, before
			// the warehouse label is added.
			using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
			{
				using (var templatesView = new TordeniaRouteTemplateProvider(dbConn).GetAllRouteTemplates())
				{
					// Walks the view as a cursor with EoF and MoveNext, adding each template with
					// its Code as the value and its Name as the description.
					while (!templatesView.EoF)
					{
						m_templateComboBox.ValidValues.Add(templatesView.Code, templatesView.Name);
						templatesView.MoveNext();
					}
					// The template list has no blank entry, so index 0 is the first template; with
					// no templates the combo box is disabled and has nothing selected.
					if (templatesView.RecordCount > 0)
					{
						m_templateComboBox.SetSelection(0);
					}
					else
					{
						m_templateComboBox.Enabled = false;
					}
				}

				m_templateStaticText = Controls.Add<SboStaticText>(Definitions.TEMPLATE_STATIC_TEXT_ID);
				m_templateStaticText.Location = new Point(10, 25);
				m_templateStaticText.Size = new Size(85, 14);
				m_templateStaticText.LinkTo = Definitions.TEMPLATE_COMBOBOX_ID;
				m_templateStaticText.Caption = "Template";
				m_templateStaticText.LocalizationKey = "Logex.AddOn.RoutePlanningSelectionCriteriaForm.LblTemplate";

				m_warehouseComboBox = Controls.Add<SboComboBox>(Definitions.WAREHOUSE_COMBOBOX_ID);
				m_warehouseComboBox.Location = new Point(100, 40);
				m_warehouseComboBox.Size = new Size(65, 14);
				m_warehouseComboBox.LinkTo = Definitions.WAREHOUSE_STATIC_TEXT_ID;
				m_warehouseComboBox.AffectsFormMode = false;
				m_warehouseComboBox.Select += m_warehouseComboBox_Select;

				// The blank entry goes in first at index 0, so every later SetSelection(0) on this
				// combo box lands on the blank entry, not on a warehouse.
				m_warehouseComboBox.ValidValues.Add(String.Empty, String.Empty);
				using (var warehousesView = new TordeniaOseWarehouseProvider(dbConn).GetAllOseWarehousesNotCancelled(true))
				{
					while (!warehousesView.EoF)
					{
						m_warehouseComboBox.ValidValues.Add(warehousesView.Code, warehousesView.Name);
						warehousesView.MoveNext();
					}
					// Even when warehouses exist, the form opens with the blank entry selected, so
					// the user has to pick one. With no warehouses the box is disabled on the
					// blank entry, and OK stays blocked by its empty-input check.
					if (warehousesView.RecordCount > 0)
					{
						m_warehouseComboBox.SetSelection(0);
					}
					else
					{
						m_warehouseComboBox.Enabled = false;
					}
				}
			}

			m_warehouseStaticText = Controls.Add<SboStaticText>(Definitions.WAREHOUSE_STATIC_TEXT_ID);
			m_warehouseStaticText.Location = new Point(10, 40);
			m_warehouseStaticText.Size = new Size(85, 14);
			m_warehouseStaticText.LinkTo = Definitions.WAREHOUSE_COMBOBOX_ID;
			m_warehouseStaticText.Caption = "Warehouse";
			m_warehouseStaticText.LocalizationKey = "Logex.AddOn.RoutePlanningSelectionCriteriaForm.LblWarehouse";

			DisableMenu("1282");
			DisableMenu("1281");
		}

		private void m_warehouseComboBox_Select(object sender, SboComboBoxEventArgs e)
		{
			// Checked after the selection takes effect, so a warehouse without an active loading
			// dock is reset to the empty entry; the empty entry is let through.
			if (!e.BeforeAction && !String.IsNullOrEmpty(m_warehouseComboBox.Selected.Value))
			{
				// Each non-blank selection opens its own connection; only the record count of
				// active docks matters, and no dock data is read.
				using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
				{
					using (var loadingDocksViewObj = new TordeniaOseDockProvider(dbConn).GetAllActiveLoadingDocksOfWarehouse(m_warehouseComboBox.Selected.Value))
					{
						if (loadingDocksViewObj.RecordCount == 0)
						{
							// Resetting here puts the combo box back on the empty entry.
							m_warehouseComboBox.SetSelection(0);
							Parent.SetStatusBarMessageLocalized("Sbo.AddOn.TordeniaRoutePlanningSelectionCriteriaForm.NoLoadingDockFound",
								"No loading dock found.", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
						}
					}
				}
			}
		}

		private void m_okButton_Click(object sender, SboButtonEventArgs e)
		{
			// If any of the three inputs is empty, the handler warns, cancels the click event and
			// returns before any database work.
			if (String.IsNullOrEmpty(m_dateUserDataSource.Value) || String.IsNullOrEmpty(m_templateComboBox.SelectedValue) || String.IsNullOrEmpty(m_warehouseComboBox.SelectedValue))
			{
				Parent.SetStatusBarMessageLocalized("Logex.AddOn.RoutePlanningSelectionCriteriaForm.Messages.SetInputParameters",
					"Set input parameters first", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Warning);

				e.Cancel = true;
				return;
			}

			// The date comes from the user data source's string value; template and warehouse are
			// the selected combo values.
			DateTime date = SboHelper.ConvertBoundEditTextValueToDate(m_dateUserDataSource.Value);
			string templateCode = m_templateComboBox.Selected.Value;
			string warehouseCode = m_warehouseComboBox.Selected.Value;

			Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaRoute routeBO = null;
			int? generatedRouteDocEntry = null;
			using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
			{
				var routeProvider = new TordeniaRouteProvider(dbConn);
				// A using block accepts a null resource and skips Dispose, so the case with no
				// route for this date and template is handled inside. The lookup ignores the
				// warehouse.
				using (routeBO = routeProvider.GetRouteByDateAndTemplate(date, templateCode))
				{
					try
					{
						if (routeBO == null)
						{
							// EnlistTransaction attaches the connection to the ambient
							// transaction, so the generator's writes belong to it. If an exception
							// escapes before Complete, disposing the scope rolls them back.
							using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
							{
								dbConn.EnlistTransaction(Transaction.Current);

								generatedRouteDocEntry = GenerateNewRoute(date, templateCode, warehouseCode, dbConn);

								transaction.Complete();
							}
						}
						else
						{
							// Yes reuses the stored route, No replaces it and Cancel aborts; any
							// other result leaves no DocEntry, so no detail form opens.
							DialogResult dialogResult = Parent.ShowMessageBoxLocalized("Logex.AddOn.RoutePlanningSelectionCriteriaForm.Messages.RouteExists", MessageBoxButtons.YesNoCancel);
							switch (dialogResult)
							{
								case DialogResult.Yes:
									// The existing route opens as stored; the warehouse picked on
									// this form is not applied to it.
									generatedRouteDocEntry = routeBO.DocEntry.Value;
									break;
								case DialogResult.No:
									// Deletion and regeneration share one scope, so a failure
									// during generation also rolls back the delete.
									using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
									{
										dbConn.EnlistTransaction(Transaction.Current);

										routeProvider.DeleteBO(routeBO);
										generatedRouteDocEntry = GenerateNewRoute(date, templateCode, warehouseCode, dbConn);

										transaction.Complete();
									}
									break;
								// The click event is cancelled and the DocEntry stays null, so no
								// detail form is opened.
								case DialogResult.Cancel:
									e.Cancel = true;
									break;
							}
						}
					}
					catch (Exception ex)
					{
						s_log.Error("Error while generating route", ex);
						Parent.SetStatusBarMessageLocalized("Logex.AddOn.RoutePlanningSelectionCriteriaForm.Messages.ErrorGeneratingRoute",
							"Error while generating route", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error, ex.Message);
					}
				}
			}

			// The detail form opens only when a route was reused or generated.
			if (generatedRouteDocEntry.HasValue)
			{
				TordeniaFormFactory.Me.CreateTordeniaRouteDetailForm(this, generatedRouteDocEntry);
			}
		}

		/// <summary>
		/// Creates the progress bar and runs the generator inside its own transaction scope, then
		/// returns the new route's DocEntry. The finally block stops, disposes and clears the bar
		/// whether or not generation succeeded.
		/// </summary>
		private int? GenerateNewRoute(DateTime date, string templateCode, string warehouseCode, TordeniaDbConnection dbConn)
		{
			int? generatedRouteDocEntry = null;
			try
			{
				m_progressBar = Parent.Host.CreateProgressBarLocalized("Logex.AddOn.RoutePlanningSelectionCriteriaForm.Messages.GeneratingNewRoute", 100, false);
				using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
				{
					// A new generator is built and subscribed on each call, and the subscription
					// goes away with the local generator.
					var routeGenerator = new DateTemplateRouteGenerator(dbConn);
					routeGenerator.ProgressChanged += new ProgressChangedEventHandler(routeGenerator_ProgressChanged);
					generatedRouteDocEntry = routeGenerator.MakeRouteForDateTemplateAndWarehouse(date, templateCode, warehouseCode);

					transaction.Complete();
				}
			}
			finally
			{
				// Clearing the field after disposal makes any later progress event a no-op in the
				// handler.
				m_progressBar.Stop();
				m_progressBar.Dispose();
				m_progressBar = null;
			}
			return generatedRouteDocEntry;
		}

		private void m_cancelButton_Click(object sender, SboButtonEventArgs e)
		{
		}
	}
}
