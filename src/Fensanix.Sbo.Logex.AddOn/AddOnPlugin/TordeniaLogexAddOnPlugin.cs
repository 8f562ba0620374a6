/*
 * Connects the warehouse add-on to the SAP Business One client. The constructor checks the
 * database schema, sets up licensing and runs the startup tasks. It also starts background
 * feedback work and shows the window that receives messages from other programs. InitializePlugin
 * then registers permissions, forms and menu handlers before the feedback survey appears.
 * OnItemEvent, OnRightClick and OnMenuEvent react to standard documents: they show remarks, open
 * an inventory report for a clicked item, or open files linked to a printed document. External
 * messages are parsed for a MessageType number, routed through CreateForm overloads that bring
 * every form factory to one delegate shape, and answered with a JSON reply.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Timers;
using System.Transactions;
using System.Windows.Forms;
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.ExternalIntegration;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Sbo.Logex.AddOnPlugin.Forms;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Externalntegration;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Externalntegration.Messages;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Sbo.Logex.Shared.DataObjects;
using Fensanix.Sbo.Logex.Shared.Enums;
using ReasonInfo = Fensanix.Sbo.Logex.Data.DataObjects.ReasonInfo;
using FolioNumbering = Fensanix.Sbo.Logex.Data.DataObjects.FolioNumbering;
using LogisticUnitGoodsReceipt = Fensanix.Sbo.Logex.Data.DataObjects.LogisticUnitGoodsReceipt;
using QualityValueInfo = Fensanix.Sbo.Logex.Data.DataObjects.QualityValueInfo;
using SAPbouiCOM;

namespace Fensanix.Sbo.Logex.AddOnPlugin
{
	/// <summary>
	/// Plugin created by the host with its SboAddOn. Every startup check runs in the constructor,
	/// so a version or stored-procedure mismatch throws there and no instance is returned.
	/// </summary>
	public class TordeniaLogexAddOnPlugin : SboAddOnPlugin
	{
		/// <summary>
		/// One logger for the class, named after the declaring type found through reflection.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The message window obtained in the constructor; ExternalIntegration_ReceivedMessage is
		/// attached to its ReceivedMessage event.
		/// </summary>
		private OthersToFensanixForm externalIntegration;

	    /// <summary>
	    /// Startup time in seconds, formatted at the end of the constructor.
	    /// SaveFeedbackDataToDatabase() passes it on, while the timed feedback path passes "-1" in
	    /// its place.
	    /// </summary>
	    private string m_startupDurationSecondsString;
	    /// <summary>
	    /// Created by SetTimerForSendingData after the startup feedback run. Holding it in a static
	    /// field keeps the timer reachable, so it is not collected while it ticks.
	    /// </summary>
	    private static System.Timers.Timer s_feedbackTimer;
	    /// <summary>
	    /// Time of day from which timer ticks trigger a feedback run. SendFeedbackIfNeeded writes
	    /// it on the startup task or on a timer thread; S_timerSendData_Elapsed reads it on every
	    /// tick.
	    /// </summary>
	    private static TimeSpan s_feedbackScheduledTime;
		/// <summary>
		/// Item code from the row the user right-clicked. OnRightClick clears and sets it;
		/// OnMenuEvent reads it when the inventory report context item is chosen.
		/// </summary>
		private string m_rightClickItemCode;

		public override MenuCreatorPriority AddOnMenuCreatorPriority
		{
			get
			{
				return MenuCreatorPriority.Standard;
			}
		}

		/// <summary>
		/// Runs startup in a fixed order. Configuration and the connection-string hook come first,
		/// because the version check right after opens a connection. Then come the schema checks,
		/// GUI data, archiving and date formats, licensing, startup tasks, the background feedback
		/// task and the message window. The elapsed time is recorded last.
		/// </summary>
		public TordeniaLogexAddOnPlugin(SboAddOn addOn) : base(addOn)
		{
			Stopwatch sw = Stopwatch.StartNew();
			// Registers configuration for this assembly's file path before any database access
			// below.
			ConfigMgr.GI.AddConfig(ConfigMgr.ConfigType.LogEx, Assembly.GetExecutingAssembly().Location);
			// The handler fills in database credentials for direct SQL connections; it must be
			// attached before the first connection is requested below.
			TordeniaDbConnectionMgr.GI.OnGetSboConnectionStringForDirectConnection += this.addOn_DoGetSboConnectionStringForSql;

			TordeniaDbVersion dbVersion = null;
			CrystalReportsAssemblyResolver.Setup();
			try
			{
				// Receive the version numbers the running software expects, to compare with the
				// stored dbVersion.
				int currentVersion;
				int currentBranch;
				// When the stored version differs, the comparisons below pick the error. Example:
				// database 41.2 against software 42.2 gives DbVersionIncorrect, and database 43.2
				// against 42.2 gives SoftwareVersionIncorrect. If neither comparison holds,
				// startup goes on.
				if (!TordeniaDbVersionUpdaterProvider.HasLatestVersion(out dbVersion, out currentVersion, out currentBranch, TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo)))
				{
					if (dbVersion.DbVersion < currentVersion || dbVersion.BranchVersion < currentBranch)
					{
						throw new Fensanix.Foundation.FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.DbVersionIncorrect(s_log));
					}
					else if (dbVersion.DbVersion > currentVersion || dbVersion.BranchVersion > currentBranch)
					{
						throw new Fensanix.Foundation.FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.SoftwareVersionIncorrect(s_log));
					}
				}
			}
			finally
			{
				// Disposed in finally, so the version object is released whether the check passes
				// or throws.
				if (dbVersion != null)
				{
					dbVersion.Dispose();
					dbVersion = null;
				}
			}

			// Initialised before any form opens; the external-message helpers and the right-click
			// report later read its visible item groups and warehouses.
			LogexGuiData.GI.Initialize(addOn);

		    using (var sboConnMain = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
		    {
		        // Startup stops with an exception when the stored procedure this add-on needs is
		        // not in the company database.
		        if (!TordeniaDbVersionUpdaterProvider.IsStoredProcedureOfFensanixInstalled(sboConnMain))
		        {
		            throw new Fensanix.Foundation.FensanixException(Fensanix.Sbo.Logex.Data.FensanixErrors.FensanixStoredProcedureIsNotInstalled(s_log));
		        }
		    }

		    // Archiving is initialised on its own fresh connection before the company settings are
		    // read.
		    new TordeniaGeneralProvider(TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo)).InitArchiving();
			SboCompanyProvider companyProvider = new SboCompanyProvider(this.AddOn.SboConnection);
			// Copies the company's date format and time template into the static DateTimeHelper
			// once, at startup.
			DateTimeHelper.DateTimeFormat = companyProvider.GetDateFormat();
			DateTimeHelper.TimeType = companyProvider.GetTimeTemplate();

			// Lets the host open this add-on's forms for the object types handled in
			// addOn_DoShowUserForm.
			this.AddOn.DoShowUserForm += this.addOn_DoShowUserForm;

			// Fallback license server, replaced only when the company info returns a non-empty
			// address.
			string licenseServerIPAddress = "127.0.0.1";

			// A failure reading company info is logged as a warning, and licensing then uses the
			// fallback address.
			try
			{
				var providerOse = new TordeniaOseCompanyProvider(this.AddOn.SboConnection);
				TordeniaOseCompanyInfo tordeniaOse = providerOse.GetCompanyInfo();
				if (!string.IsNullOrEmpty(tordeniaOse.SboLicenseServerAddress))
				{
					licenseServerIPAddress = tordeniaOse.SboLicenseServerAddress;
				}
			}
			catch (Exception ex)
			{
				s_log.Warn("Exception trying to get SboLicenseServerAddress from TordeniaOseCompanyInfo", ex);
			}

			// Registers EmbedNETFormsInSBOForms as a callback; it is not called here but queried
			// later by the host.
			addOn.SetShouldEmbedDotNetFormsDelegate(this.EmbedNETFormsInSBOForms);

			this.AddOn.EnableLicensing(licenseServerIPAddress);
			
			// Company details are captured here, on the constructor's thread, and handed to the
			// feedback task as plain values.
			bool hasConnectedCompany = false;
			string currentCompanyName = null;
			string currentCompanyDBName = null;
			// One SBO connection serves both the company lookup and the startup tasks; the using
			// block disposes it afterwards.
			using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
			{
				SAPbobsCOM.Company company = dbConn.Company;
				hasConnectedCompany = company.Connected;
				if (hasConnectedCompany)
				{
					currentCompanyName = company.CompanyName;
					currentCompanyDBName = company.CompanyDB;
				}

				TordeniaStartUpProvider provider = new TordeniaStartUpProvider(dbConn);
				// Startup tasks run on the same open connection, before the feedback task starts.
				provider.PerformStartupTasks();
			}

			// Packed as object[] because StartNew passes a single state object. The order must
			// match the unpacking in SendFeedbackIfNeeded: notify flag, connected flag, company
			// name, company database.
			object[] parameters = new object[]
			{
				true,
				hasConnectedCompany,
				currentCompanyName,
				currentCompanyDBName
			};
			// Runs in the background, so the constructor does not wait for feedback work; its
			// exceptions are logged inside SendFeedbackIfNeeded.
			Task.Factory.StartNew(SendFeedbackIfNeeded, parameters);

			// The singleton is created with the client application id before Me is read. The
			// handler is attached before Show, so messages that arrive once the window is up can
			// already be routed.
			OthersToFensanixForm.InitializeSingleton(addOn.InternalSboApplicationObject.AppId);
			externalIntegration = OthersToFensanixForm.Me; 
			externalIntegration.ReceivedMessage += this.ExternalIntegration_ReceivedMessage;
			externalIntegration.Show();

			// Format "N" with the invariant culture gives two decimals and comma group separators.
			// Example: 12345.678 s gives "12,345.68" and 3.4567 s gives "3.46".
			m_startupDurationSecondsString = sw.Elapsed.TotalSeconds.ToString("N", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Called at the end of InitializePlugin. It asks only when the AddOnUser license test
		/// passes and no feedback record exists for the user yet.
		/// </summary>
		private void ShowFeedbackSurveyPopUp()
		{
		    if (AddOn.TestLicenses(new List<String> {"AddOnUser"}, false, false))
			{
				if(!DoesFeedbackRecordExist())
				{
					string messageBoxText = "You can always open the Survey from " + '"' + "Fensanix/Connect with WMS/Feedback" + '"' + " menu later.";
					// MessageBox returns the 1-based index of the pressed button, with button 1 as
					// default: 1 is Fill the Survey, 2 is Don't remind, 3 is Remind later.
					int result = AddOn.InternalSboApplicationObject.MessageBox("We would like to hear what you think about Fensanix WMS. It's only a few clicks.\n(" + messageBoxText + ".)", 1, "Fill the Survey", "Don't remind", "Remind later");
					// Both 1 and 2 store a record, so either answer stops future prompts; only 1
					// also opens the survey. Any other result shows the menu hint in the status
					// bar and stores nothing, so the prompt returns at the next start.
					if (result == 1 || result == 2)
					{
						using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
						{
							// The SBO connection is enlisted in the ambient transaction, so the
							// link lookup and the new record commit together when Complete runs.
							AddOn.SboConnection.EnlistTransaction(Transaction.Current);
							var feedbackLinkProvider = new TordeniaUserFeedbackLinkProvider(AddOn.SboConnection);
							var link = feedbackLinkProvider.GetLastLink();
						    
						    // With no link stored, nothing is recorded and the scope still
						    // completes; the user is asked again at the next start.
						    if (link != null)
						    {

						        var feedbackRecordProvider = new TordeniaUserFeedbackRecordProvider(AddOn.SboConnection);

						        if (result == 1)
						        {
						            TordeniaFormFactory.Me.CreateTordeniaGenericBrowserForm("Logex.AddOn.Feedback", link.LinkUrl);
						        }
						        
						        // Records the link's key with the current user's signature;
						        // DoesFeedbackRecordExist then reports this user as done.
						        feedbackRecordProvider.AddRecord(link.InternalKey, AddOn.SboConnection.Company.UserSignature);
						    }

						    ts.Complete();
						}
					}
					else
					{
						AddOn.InternalSboApplicationObject.StatusBar.SetSystemMessage(messageBoxText, BoMessageTime.bmt_Medium, BoStatusBarMessageType.smt_Warning, "", "", "", 0);
					}
				}
			}
		}

	    /// <summary>
	    /// Shared by the startup task (notify flag true) and the timer (notify flag false). The
	    /// startup run first caches general feedback data. Both runs then decide whether collected
	    /// data is due and send it, and only the startup run arms the timer afterwards. Every
	    /// exception is logged and swallowed, because this runs on background threads.
	    /// </summary>
	    private static void SendFeedbackIfNeeded(object parameter)
        {
	    	try
	    	{
	    		// Parameters of another length, order or type throw a cast or index error, which
	    		// ends in the catch below.
	    		object[] parameters = (object[]) parameter;
	    		bool notifyFensanix = (bool) parameters[0];
	    		bool hasConnectedCompany = (bool) parameters[1];
	    		string currentCompanyName = (string) parameters[2];
	    		string currentCompanyDBName = (string) parameters[3];

	    		// First phase, startup only. When the program is switched off the method returns
	    		// here, so the send phase and the timer are skipped as well.
	    		if (notifyFensanix)
	    		{
	    			using (var ts = TordeniaDbConnection.GetNewTransactionScope())
	    			{
	    				using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection())
	    				{
	    					var feedbackConfigurationProvider = new TordeniaFeedbackConfigurationProvider(dbConn);
	    					TordeniaFeedbackConfiguration configuration = feedbackConfigurationProvider.GetFirstBO();
	    					// Returning inside the using blocks disposes the scope without
	    					// Complete, so its transaction rolls back.
	    					if (!configuration.UsabilityImprovementProgram)
	    					{
	    						return;
	    					}
                            TordeniaFeedbackProvider feedbackProvider = new TordeniaFeedbackProvider(dbConn);
	    					// Fills the cache with the add-on's identifiers and the company
	    					// details captured in the constructor.
	    					feedbackProvider.FillDataCache(true, "TORDENIA_WMS_ADDON", "Fensanix WMS Add-On", hasConnectedCompany, currentCompanyName, currentCompanyDBName);

                            ts.Complete();
	    				}
	    			}
	    		}

	    		// Second phase, on startup and on every due tick: a new scope and direct
	    		// connection are opened and the configuration is read again.
	    		using (var ts = TordeniaDbConnection.GetNewTransactionScope())
	    		{
	    			using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection())
	    			{
	    				var feedbackConfigurationProvider = new TordeniaFeedbackConfigurationProvider(dbConn);
	    				TordeniaFeedbackConfiguration configuration = feedbackConfigurationProvider.GetFirstBO();
	    				// SendErrorsOnly also stops this phase. On the startup run this early
	    				// return also skips arming the timer.
	    				if (!configuration.UsabilityImprovementProgram || configuration.SendErrorsOnly)
	    				{
	    					return;
	    				}
	    				DateTime now = DateTime.Now;
	    				// Without a configured time the current time of day is used; for example,
	    				// a start at 09:15 lets ticks pass the time check from 09:15 on.
	    				s_feedbackScheduledTime = (configuration.ScheduledTimeToSendData ?? now).TimeOfDay;
                        // Due when at least a day has passed since the last send, and a missing
                        // last send always counts as due. Timer runs are also due when a schedule
                        // and a last send both exist and the last send fell earlier in its day
                        // than the schedule. Example: schedule 14:00, last send 10:30 local. A
                        // tick at 14:01 sends; the new last send at 14:01 is no longer below
                        // 14:00, so later ticks wait for the one-day rule.
                        if (DateTime.UtcNow - (configuration.LastTimeDataWasSent ?? DateTime.MinValue.ToUniversalTime()) >= new TimeSpan(1,0,0,0) ||
                            (!notifyFensanix && configuration.ScheduledTimeToSendData != null && configuration.LastTimeDataWasSent != null && configuration.LastTimeDataWasSent.Value.ToLocalTime().TimeOfDay < s_feedbackScheduledTime))
	    				{
	    					var initializationProvider = new TordeniaStartUpProvider(dbConn);
	    					// General data is gathered into memory first, so the save call below
	    					// has it to persist.
	    					initializationProvider.SaveGeneralFeedbackDataIntoMemory(null);

	    					// This path passes "-1" as the startup duration string; the public
	    					// override passes the measured value.
	    					SaveFeedbackDataToDatabase("-1");

                            var feedbackProvider = new TordeniaFeedbackProvider(dbConn);
                            // Records are sent and deleted before the last-send time moves. An
                            // exception here skips the update and Complete, so the next due tick
                            // tries again.
                            feedbackProvider.SendFeedbackDataFromDatabaseAndDeleteRecords();
	    					// Stored in UTC; the time-of-day test above converts it back to local
	    					// time.
	    					configuration.LastTimeDataWasSent = DateTime.UtcNow;
	    					feedbackConfigurationProvider.UpdateBO(configuration);
	    				}
	    				ts.Complete();
	    			}
	    		}

                // Only the startup run arms the timer, so timer ticks never create more timers.
                if (notifyFensanix)
                {
                    SetTimerForSendingData();
                }
	    	}
	    	catch (Exception ex)
	    	{
	    		s_log.Error(ex);
	    	}
        }

	    private static void SetTimerForSendingData()
	    {
            // Interval of 60000 ms. System.Timers.Timer repeats by default and raises Elapsed on a
            // thread-pool thread, so each check runs away from the UI thread.
            s_feedbackTimer = new System.Timers.Timer(60000); //every minute
	        s_feedbackTimer.Elapsed += S_timerSendData_Elapsed;
	        s_feedbackTimer.Start();
	    }

        /// <summary>
        /// Does nothing before the scheduled time of day. From then on, each tick reads the company
        /// state afresh and runs SendFeedbackIfNeeded with the notify flag false; the one-day and
        /// time-of-day checks there stop repeated sends.
        /// </summary>
        private static void S_timerSendData_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Compares only the time of day, so the check passes on every tick from the
                // scheduled time until midnight. With 14:00 scheduled, a tick at 13:59 returns and
                // ticks from 14:00 to 23:59 go on.
                if (e.SignalTime.TimeOfDay >= s_feedbackScheduledTime)
                {
                    bool hasConnectedCompany = false;
                    string currentCompanyName = null;
                    string currentCompanyDBName = null;
                    // The connection is opened only to read whether a company is connected, and
                    // its name and database.
                    using (var sboDbConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                    {
                        SAPbobsCOM.Company currentCompany = sboDbConnection.Company;
                        hasConnectedCompany = currentCompany.Connected;
                        if (hasConnectedCompany)
                        {
                            currentCompanyName = currentCompany.CompanyName;
                            currentCompanyDBName = currentCompany.CompanyDB;
                        }
                    }

                    // Same layout as the array built in the constructor, but with the notify flag
                    // false so only the send phase runs.
                    object[] parameters = new object[]
                    {
                        false,
                        hasConnectedCompany,
                        currentCompanyName,
                        currentCompanyDBName
                    };
                    SendFeedbackIfNeeded(parameters);
                }
            }
            catch (Exception ex)
            {
                s_log.Error(ex);
            }
        }

        /// <summary>
        /// Routes one external JSON message to a form factory by its numeric MessageType. Types
        /// without a case are ignored, and text without a MessageType is logged as invalid. Any
        /// exception, including a number too large for int, is logged and not rethrown.
        /// </summary>
        private void ExternalIntegration_ReceivedMessage(string message)
		{
			try
			{
				// Captures the digits after "MessageType": and needs one non-digit after them.
				// Example: {"MessageType": 12,"WindowHandle":5} yields 12, but a message ending
				// right after the digits does not match. The spaces sit inside character classes,
				// so IgnorePatternWhitespace leaves them in effect.
				string pattern = "\"MessageType\"[ ]*:[ ]*([0-9]+)[^0-9]";

				MatchCollection matches = Regex.Matches(message, pattern, RegexOptions.IgnorePatternWhitespace);
				if (matches.Count > 0)
				{
					// Only the first match counts; its digits are parsed and cast to
					// ExternalMessageTypes.
					switch ((ExternalMessageTypes)int.Parse(matches[0].Groups[1].Value))
					{
						case ExternalMessageTypes.TordeniaAuditTrailSearch:
							CreateForm<TordeniaAuditTrailSearchForm>(message, TordeniaFormFactory.Me.CreateTordeniaAuditTrailSearchForm);
							break;
                        case ExternalMessageTypes.CreateTordeniaAdvanceInventoryLocking:
							CreateForm<TordeniaAdvanceInventoryLockingForm>(message, TordeniaFormFactory.Me.CreateTordeniaAdvanceInventoryLockingForm);
							break;
						case ExternalMessageTypes.TordeniaLockedQuantity:
							// Factories with extra arguments are wrapped in an explicit Func, so
							// the object-taking overload gets the exact delegate shape that
							// ProcessExternalRequestMessage casts back to for this request type.
							CreateForm<TordeniaLockedQuantityForm, ExternalIntegrationRequestForLockedQuantity>(message, new Func<string, int?, string, TordeniaLockedQuantityForm>(TordeniaFormFactory.Me.CreateTordeniaLockedQuantityForm));
							break;
                        case ExternalMessageTypes.TordeniaContainerManagement:
					        CreateForm<TordeniaContainerManagementForm, ExternalIntegrationRequestForContainerManagement>(message, new Func<SboForm, int?, TordeniaContainerType?, TordeniaContainerManagementForm>(TordeniaFormFactory.Me.CreateTordeniaContainerManagementForm));
                            break;
                        case ExternalMessageTypes.TordeniaReserveInvoicesFromPickLists:
							CreateForm<TordeniaCreateReserveInvoicesFromPickLists>(message, TordeniaFormFactory.Me.CreateTordeniaCreateReserveInvoicesFromPickListsForm);
							break;
						case ExternalMessageTypes.TordeniaGeneratedPickListProposal:
							// The Func type arguments must match, in order, the cast in the
							// GeneratedPicklistProposal branch of ProcessExternalRequestMessage.
							CreateForm<TordeniaGeneratedPickListProposalForm, ExternalIntegrationRequestForGeneratedPicklistProposal>(message, new Func<SboForm, bool, ArchiveUse?, IList<int>, IList<int>, TordeniaGeneratedPickListProposalForm>(TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm));
							break;
                        case ExternalMessageTypes.TordeniaCycleCountTordeniaSerialNumbers:
							CreateForm<TordeniaCycleCountTordeniaSerialNumbersForm>(message, TordeniaFormFactory.Me.CreateTordeniaCycleCountTordeniaSerialNumbersForm);
							break;
						case ExternalMessageTypes.TordeniaGoogleMapsRoute:
							CreateForm(message, TordeniaFormFactory.Me.CreateTordeniaGoogleMapsRouteForm);
							break;
						case ExternalMessageTypes.TordeniaInventoryReport:
							CreateForm<TordeniaInventoryReportForm, ExternalIntegrationRequestForInventoryReport>(message, new Func<SboForm, InventoryReportParams, TordeniaInventoryReportForm>(TordeniaFormFactory.Me.CreateTordeniaInventoryReportForm));
							break;
						case ExternalMessageTypes.TordeniaKPIReportSelectionCriteria:
							CreateForm<TordeniaKPIReportSelectionCriteriaForm>(message, TordeniaFormFactory.Me.CreateTordeniaKPIReportSelectionCriteriaForm);
							break;
						case ExternalMessageTypes.TordeniaManualInterfacing:
							CreateForm<TordeniaManualInterfacingForm>(message, TordeniaFormFactory.Me.CreateTordeniaManualInterfacingForm);
							break;
						case ExternalMessageTypes.TordeniaMove:
							CreateForm<TordeniaMoveForm>(message, TordeniaFormFactory.Me.CreateTordeniaMoveForm);
							break;
						case ExternalMessageTypes.TordeniaMoveOrder:
							CreateForm<TordeniaMoveOrderForm, ExternalIntegrationRequestWithKey>(message, new Func<SboForm, int?, TordeniaMoveOrderForm>(TordeniaFormFactory.Me.CreateTordeniaMoveOrderForm));
							break;
						case ExternalMessageTypes.TordeniaOpenASNLines:
							CreateForm<TordeniaOpenASNLinesForm>(message, TordeniaFormFactory.Me.CreateTordeniaOpenASNLinesForm);
							break;
						case ExternalMessageTypes.TordeniaOpenDocumentsReport:
							CreateForm<TordeniaOpenDocumentsReportForm>(message, TordeniaFormFactory.Me.CreateTordeniaOpenDocumentsReportForm);
							break;
						case ExternalMessageTypes.TordeniaPickListProposal:
							CreateForm<TordeniaPickListProposalForm, ExternalIntegrationRequestForPicklistProposal>(message, new Func<SboForm, ArchiveUse?, int, TordeniaPickListProposalForm>(TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm));
							break;
						case ExternalMessageTypes.TordeniaPickList:
							CreateForm<TordeniaPickListForm, ExternalIntegrationRequestForPicklist>(message, new Func<SboForm, ArchiveUse?, int, TordeniaPickListForm>(TordeniaFormFactory.Me.CreateTordeniaPickListForm));
							break;
						case ExternalMessageTypes.TordeniaPicklistProposalManager:
							CreateForm<TordeniaPicklistProposalManagerForm, ExternalIntegrationRequestForPicklistProposalManager>(message, new Func<SboForm, PicklistProposalManagerParams, TordeniaPicklistProposalManagerForm>(TordeniaFormFactory.Me.CreateTordeniaPicklistProposalManagerForm));
							break;
						case ExternalMessageTypes.TordeniaOpenSalesOrder:
							CreateForm<TordeniaOpenSalesOrderForm>(message, TordeniaFormFactory.Me.CreateTordeniaOpenSalesOrderForm);
							break;
						case ExternalMessageTypes.TordeniaProductionOrderStepList:
							CreateForm<TordeniaProductionOrderStepListForm>(message, TordeniaFormFactory.Me.CreateTordeniaProductionOrderStepListForm);
							break;
						case ExternalMessageTypes.TordeniaRouteTemplate:
							CreateForm<TordeniaRouteTemplateForm>(message, TordeniaFormFactory.Me.CreateTordeniaRouteTemplateForm);
							break;
						case ExternalMessageTypes.TordeniaRouteDetail:
							CreateForm<TordeniaRouteDetailForm, ExternalIntegrationRequestWithKey>(message, new Func<SboForm, int?, TordeniaRouteDetailForm>(TordeniaFormFactory.Me.CreateTordeniaRouteDetailForm));
							break;
						case ExternalMessageTypes.TordeniaRouteDetailCustomerDetails:
							CreateForm<TordeniaRouteDetailCustomerDetailsForm>(message, TordeniaFormFactory.Me.CreateTordeniaRouteDetailCustomerDetailsForm);
							break;
						case ExternalMessageTypes.TordeniaCycleCountProcessing:
							CreateForm(message, TordeniaFormFactory.Me.CreateTordeniaCycleCountProcessingForm);
							break;
						case ExternalMessageTypes.TordeniaSerialNumberPoolManagement:
							CreateForm<TordeniaSerialNumberPoolManagementForm>(message, TordeniaFormFactory.Me.CreateTordeniaSerialNumberPoolManagementForm);
							break;
						case ExternalMessageTypes.TordeniaStockAllocation:
							CreateForm<TordeniaStockAllocationForm>(message, TordeniaFormFactory.Me.CreateTordeniaStockAllocationForm);
							break;
						case ExternalMessageTypes.TordeniaWaveWorkload:
							CreateForm<TordeniaWaveWorkloadForm>(message, TordeniaFormFactory.Me.CreateTordeniaWaveWorkloadForm);
							break;
						case ExternalMessageTypes.TordeniaThreePLInvoicingSelectionCriteria:
							CreateForm<TordeniaThreePLInvoicingSelectionCriteriaForm>(message, TordeniaFormFactory.Me.CreateTordeniaThreePLInvoicingSelectionCriteriaForm);
							break;
						case ExternalMessageTypes.TordeniaWeighOrder:
							CreateForm<TordeniaWeighOrderForm, ExternalIntegrationRequestWithKey>(message, new Func<SboForm, int?, TordeniaWeighOrderForm>(TordeniaFormFactory.Me.CreateTordeniaWeighOrderForm));
							break;
						case ExternalMessageTypes.TordeniaOseForm:
							// A method group with two type arguments selects the Action overload.
							// The request type is ExternalIntegrationRequestForOse, and the
							// factory receives the parameters object built in
							// ProcessExternalRequestMessage.
							CreateForm<ExternalIntegrationRequestForOse, TordeniaOseFormParameters>(message, TordeniaFormFactory.Me.CreateTordeniaOseForm);
							break;
						case ExternalMessageTypes.TordeniaTraceability:
							CreateForm<ExternalIntegrationRequestForTraceability, TraceabilityReportParams>(message, TordeniaFormFactory.Me.CreateTordeniaTraceabilityForm);
							break;
						case ExternalMessageTypes.TordeniaProductionOverview:
							CreateForm(message, TordeniaFormFactory.Me.CreateTordeniaProductionOverviewForm);
							break;
						case ExternalMessageTypes.TordeniaCreateRoutePlanning:
							CreateForm(message, TordeniaFormFactory.Me.CreateRoutePlanningForm);
							break;
						case ExternalMessageTypes.TordeniaInterfaceMonitor:
						    CreateForm(message, TordeniaFormFactory.Me.CreateTordeniaInterfaceMonitorForm);
						    break;
					}
				}
				else
				{
					s_log.Error("Invalid external message: " + message);
				}
			}
			catch (Exception ex)
			{
				s_log.Error(ex);
			}
		}

		/// <summary>
		/// Adapts a parameterless factory to the parent-taking shape; the parent passed in is
		/// ignored.
		/// </summary>
		private static Func<SboForm, T> FunctionTransformerToParent<T>(Func<T> func)
		{
			return delegate(SboForm parent)
			{
				return func();
			};
		}

		/// <summary>
		/// Adapts a parent-taking factory to the (parent, key) shape used by the fallback branch of
		/// ProcessExternalRequestMessage. The inner call always gets a null parent, and the key is
		/// not passed on.
		/// </summary>
		private static Func<SboForm, int?, T> FunctionTransformerToKey<T>(Func<SboForm, T> func)
		{
			return delegate(SboForm parent, int? key)
			{
				return func(null);
			};
		}

		/// <summary>
		/// Core of every CreateForm overload. openForm is typed object because the factories have
		/// many signatures, and ProcessExternalRequestMessage casts it back by the request's
		/// runtime type. The request is deserialized on the calling thread, the factory runs in a
		/// task, and the continuation turns the outcome into a reply.
		/// </summary>
		private static void CreateForm<T, Q>(string message, object openForm) where Q : ExternalMessageBase
		{
			T result = default(T);

			// Malformed JSON throws here, before any task starts, and reaches the catch in
			// ExternalIntegration_ReceivedMessage; no reply is sent then.
			Q request = RestJsonSerializer.JsonDeserialize<Q>(message);

			// The reply echoes the request's MessageType so the sender can pair them.
			ExternalIntegrationReply reply = new ExternalIntegrationReply();
			reply.MessageType = request.MessageType;
			Task.Factory.StartNew (delegate {
				result = ProcessExternalRequestMessage<T,Q>(openForm, request, result, reply);
			}).ContinueWith (delegate (Task task) {
				if (task.IsFaulted)
				{
					reply.Status = ExternalReplyResultTypes.Error;
					reply.ErrorMessage = task.Exception?.Flatten().ToString();
				}

				// A reply goes out only when the request names a positive window handle, and it
				// carries this window's handle so the sender can address it.
				if (request.WindowHandle > 0)
				{
					reply.WindowHandle = OthersToFensanixForm.Me.WindowHandle;
					string messageResponse = RestJsonSerializer.JsonSerialize(reply);
					
					OthersToFensanixForm.SendResponse(request.WindowHandle, messageResponse);
				}
			}, TaskScheduler.FromCurrentSynchronizationContext ());
		}

		/// <summary>
		/// Calls the factory with the arguments its request type carries. An Action is called with
		/// no arguments. Otherwise the first matching "is" test picks the delegate shape to cast
		/// openForm to, and a factory of another shape throws an invalid cast that faults the task.
		/// Requests of no listed type reach the last branch, which calls with (null, null).
		/// </summary>
		private static T ProcessExternalRequestMessage<T, Q>(
			object openForm,
			Q request,
			T result,
			ExternalIntegrationReply reply) where Q : ExternalMessageBase
		{
			if (openForm is Action)
			{
				((Action)openForm)();
			}
			else
			{
				// The hop through object lets the generic request be cast to its concrete type.
				// Forms opened from messages always get a null parent.
				if (request is ExternalIntegrationRequestWithKey)
				{
					result =
						((Func<SboForm, int?, T>)openForm)(null,
																		 ((ExternalIntegrationRequestWithKey)(object)request).Key);
				}
				else if (request is ExternalIntegrationRequestForContainerManagement)
				{
					// Passes the container document key and container type, either of which may be
					// null.
					var reqForContainerManagement = ((ExternalIntegrationRequestForContainerManagement)(object)request);
					result = ((Func<SboForm, int?, TordeniaContainerType?, T>)openForm)(null, reqForContainerManagement.DocEntry,
						reqForContainerManagement.ContainerType);
				}
				else if (request is ExternalIntegrationRequestForLockedQuantity)
				{
					// Passes item code, document key and object type in the order of the Func
					// cast.
					var reqLockedQuantity = ((ExternalIntegrationRequestForLockedQuantity)(object) request);
					result = ((Func<SboForm, string, int?, string, T>) openForm) (null, reqLockedQuantity.ItemCode,
						reqLockedQuantity.DocEntry, reqLockedQuantity.ObjectType);
				}
				else if (request is ExternalIntegrationRequestForGeneratedPicklistProposal)
				{
					ExternalIntegrationRequestForGeneratedPicklistProposal reqForGeneratedPicklistProposal =
						(ExternalIntegrationRequestForGeneratedPicklistProposal)(object)request;
					// Overview flag, archive use and the two id lists are passed in the order of
					// the Func type arguments.
					result =
						((Func<SboForm, bool, ArchiveUse?, IList<int>, IList<int>, T>)openForm)(null,
																												  reqForGeneratedPicklistProposal
																													  .
																													  IsForOverview,
																												  reqForGeneratedPicklistProposal
																													  .
																													  ArchiveUse,
																												  reqForGeneratedPicklistProposal
																													  .
																													  PicklistProposals,
																												  reqForGeneratedPicklistProposal
																													  .Picklists);
				}
				else if (request is ExternalIntegrationRequestForPicklist)
				{
					// Picklist and picklist proposal requests share the (parent, archive use,
					// DocEntry) shape.
					ExternalIntegrationRequestForPicklist reqForPicklist = (ExternalIntegrationRequestForPicklist)(object)request;
					result = ((Func<SboForm, ArchiveUse?, int, T>)openForm)(null,
																																				reqForPicklist.ArchiveUse,
																																				reqForPicklist.DocEntry);
				}
				else if (request is ExternalIntegrationRequestForPicklistProposal)
				{
					ExternalIntegrationRequestForPicklistProposal reqForPicklistProposal =
						(ExternalIntegrationRequestForPicklistProposal)(object)request;
					result = ((Func<SboForm, ArchiveUse?, int, T>)openForm)(null,
																																				reqForPicklistProposal.
																																					ArchiveUse,
																																				reqForPicklistProposal.
																																					DocEntry);
				}
				else if (request is ExternalIntegrationRequestForInventoryReport)
				{
					ExternalIntegrationRequestForInventoryReport reqForInventoryReport =
						(ExternalIntegrationRequestForInventoryReport)(object)request;
					// The filter copying is done in a helper that also fills missing lists from
					// the visible sets.
					result = ProcessExternalMessageForInventoryReport((Func<SboForm, InventoryReportParams, T>)openForm, reqForInventoryReport);
				}
				else if (request is ExternalIntegrationRequestForPicklistProposalManager)
				{
					ExternalIntegrationRequestForPicklistProposalManager reqForPicklistProposalManager =
						(ExternalIntegrationRequestForPicklistProposalManager)(object)request;
					result = ProcessExternalMessageForProposalManager((Func<SboForm, PicklistProposalManagerParams, T>)openForm, reqForPicklistProposalManager);
				}
				else if (request is ExternalIntegrationRequestForOse)
				{
					// The OSE and traceability factories return nothing, so result keeps its
					// default for these requests.
					TordeniaOseFormParameters parameters =
						new TordeniaOseFormParameters((((ExternalIntegrationRequestForOse)(object)request)).StorageLocation);
					((Action<TordeniaOseFormParameters>)openForm)(parameters);
				}
				else if (request is ExternalIntegrationRequestForTraceability)
				{
					ExternalIntegrationRequestForTraceability reqForTraceability =
						(ExternalIntegrationRequestForTraceability)(object)request;
					ProcessExternalMessageForTraceability((Action<TraceabilityReportParams>)openForm, reqForTraceability);
				}
				else
				{
					// Fallback for requests of the base type: the key is null, which the
					// FunctionTransformerToKey wrapper ignores anyway.
					result = ((Func<SboForm, int?, T>)openForm)(null, null);
				}
			}

			// Reached only when the factory call returned without throwing.
			reply.Status = ExternalReplyResultTypes.Ok;
			return result;
		}

		/// <summary>
		/// Copies the traceability filters from the request, with its DateTo going into DateTill.
		/// Item groups and warehouses always come from the user's visible sets in LogexGuiData, not
		/// from the request.
		/// </summary>
		private static void ProcessExternalMessageForTraceability(
			Action<TraceabilityReportParams> openForm,
			ExternalIntegrationRequestForTraceability reqForTraceability)
		{
			TraceabilityReportParams traceabilityParams = new TraceabilityReportParams();
			traceabilityParams.Barcode = reqForTraceability.Barcode;
			traceabilityParams.BatchNumber = reqForTraceability.BatchNumber;
			traceabilityParams.BatchNumber2 = reqForTraceability.BatchNumber2;
			traceabilityParams.DateFrom = reqForTraceability.DateFrom;
			traceabilityParams.DateTill = reqForTraceability.DateTo;
			traceabilityParams.IsBackwards = reqForTraceability.IsBackwards;
			traceabilityParams.ItemCode = reqForTraceability.ItemCode;
			traceabilityParams.ProductionLineCode = reqForTraceability.ProductionLineCode;
			traceabilityParams.SerialNumber = reqForTraceability.SerialNumber;
			traceabilityParams.ItemGroups = LogexGuiData.GI.VisibleItemGroups.Keys;
            traceabilityParams.SboWarehouses = LogexGuiData.GI.VisibleSboWarehouses.Keys;

			openForm(traceabilityParams);
		}

		/// <summary>
		/// Copies the selection fields one to one. Item groups come from the request when it lists
		/// any, otherwise from the visible groups. When both are null or empty, the parameter keeps
		/// its default. Example: request groups [] with visible groups {3, 7} gives [3, 7].
		/// </summary>
		private static T ProcessExternalMessageForProposalManager<T>(Func<SboForm, PicklistProposalManagerParams, T> openForm, ExternalIntegrationRequestForPicklistProposalManager reqForPicklistProposalManager)
		{
			PicklistProposalManagerParams reqParams = new PicklistProposalManagerParams();
			
			reqParams.DocumentType = reqForPicklistProposalManager.DocumentType;
			reqParams.CustomerFrom = reqForPicklistProposalManager.CustomerFrom;
			reqParams.CustomerTo = reqForPicklistProposalManager.CustomerTo;
			reqParams.SboWarehouse = reqForPicklistProposalManager.SboWarehouse;
			reqParams.ItemCodeFrom = reqForPicklistProposalManager.ItemCodeFrom;
			reqParams.ItemCodeTo = reqForPicklistProposalManager.ItemCodeTo;
			reqParams.DueDateTo = reqForPicklistProposalManager.DueDateTo;
			if (reqForPicklistProposalManager.ItemGroups != null && reqForPicklistProposalManager.ItemGroups.Count > 0)
			{
				reqParams.ItemGroups = reqForPicklistProposalManager.ItemGroups;
			}
			else if (LogexGuiData.GI.VisibleItemGroups != null && LogexGuiData.GI.VisibleItemGroups.Count > 0)
			{
				// A new list is built from the dictionary keys, so the parameters do not hold the
				// key collection itself.
				reqParams.ItemGroups = new List<int>(LogexGuiData.GI.VisibleItemGroups.Keys);
			}

			 return openForm(null, reqParams);
		}

		/// <summary>
		/// Uses the same fallback for item groups and warehouses: the request's list when
		/// non-empty, else the visible set, else the default. GroupBy is cast from the request's
		/// value when present and set to Item when it is null.
		/// </summary>
		private static T ProcessExternalMessageForInventoryReport<T>(Func<SboForm, InventoryReportParams, T> openForm, ExternalIntegrationRequestForInventoryReport reqForInventoryReport)
		{
			InventoryReportParams reqParams = new InventoryReportParams();
			
			reqParams.ItemCodeFrom = reqForInventoryReport.ItemCodeFrom;
			reqParams.ItemCodeTo = reqForInventoryReport.ItemCodeTo;
			if (reqForInventoryReport.ItemGroups != null && reqForInventoryReport.ItemGroups.Count > 0)
			{
				reqParams.ItemGroups = reqForInventoryReport.ItemGroups;
			}
			else if (LogexGuiData.GI.VisibleItemGroups != null && LogexGuiData.GI.VisibleItemGroups.Count > 0)
			{
				reqParams.ItemGroups = new List<int>(LogexGuiData.GI.VisibleItemGroups.Keys);
			}
			reqParams.BarCode = reqForInventoryReport.BarCode;
			// The request's LocationFrom and LocationTo become the storage location range.
			reqParams.StorageLocationFrom = reqForInventoryReport.LocationFrom;
			reqParams.StorageLocationTo = reqForInventoryReport.LocationTo;
			if (reqForInventoryReport.SboWarehouses != null && reqForInventoryReport.SboWarehouses.Count > 0)
			{
				reqParams.SboWarehouses = reqForInventoryReport.SboWarehouses;
			}
			else if (LogexGuiData.GI.VisibleSboWarehouses != null && LogexGuiData.GI.VisibleSboWarehouses.Count > 0)
			{
				reqParams.SboWarehouses = new List<string>(LogexGuiData.GI.VisibleSboWarehouses.Keys);
			}
			reqParams.BatchNumberFrom = reqForInventoryReport.BatchNumberFrom;
			reqParams.BatchNumberTo = reqForInventoryReport.BatchNumberTo;
			reqParams.SSCC = reqForInventoryReport.Sscc;
			reqParams.LUID = reqForInventoryReport.Luid;
			reqParams.MasterLUID = reqForInventoryReport.MasterLuid;
			reqParams.MasterSSCC = reqForInventoryReport.MasterSSCC;
			reqParams.Supplier = reqForInventoryReport.Supplier;
			reqParams.SupplierPalletNumber = reqForInventoryReport.SupplierPalletNumber;
			reqParams.QualityStatus = reqForInventoryReport.QualityStatus;
		    if (reqForInventoryReport.GroupBy != null)
		    {
                reqParams.GroupBy = (InventoryReportGroupByParameter)reqForInventoryReport.GroupBy;
            }
		    else
		    {
		        reqParams.GroupBy = InventoryReportGroupByParameter.Item;
		    }

            return openForm(null, reqParams);
		}

		/// <summary>
		/// Overload for factories that take no arguments and return nothing. The request is read
		/// only as ExternalMessageBase, and the Action branch calls the factory.
		/// </summary>
		private static void CreateForm(string message, Action openForm)
		{
			CreateForm<object, ExternalMessageBase>(message, openForm);
		}

		/// <summary>
		/// Overload for factories that take a parameters object. Here T names the request type and
		/// Q the factory's parameter type, which is the reverse of the core overload.
		/// </summary>
		private static void CreateForm<T, Q>(string message, Action<Q> openForm) 
			where T : ExternalMessageBase
		{
			CreateForm<object, T>(message, openForm);
		}

		/// <summary>
		/// Overload for factories that take only a parent. The factory is wrapped to the (parent,
		/// key) shape and paired with ExternalMessageBase, so ProcessExternalRequestMessage reaches
		/// its fallback branch.
		/// </summary>
		private static void CreateForm<T>(string message, Func<SboForm, T> openForm)
		{
			CreateForm<T, ExternalMessageBase>(message, FunctionTransformerToKey(openForm));
		}

		/// <summary>
		/// Overload for parameterless factories that return a form: wrapped first to take a parent,
		/// then to take a key.
		/// </summary>
		private static void CreateForm<T>(string message, Func<T> openForm)
		{
			CreateForm<T>(message, FunctionTransformerToParent(openForm));
		}

		/// <summary>
		/// Supplies the connection string for a direct SQL connection. connStr is left untouched
		/// when there is no SBO connection, when an earlier handler already set it, or when no OSE
		/// company record exists. Otherwise the SBO connection string is copied and the company's
		/// database credentials are put in.
		/// </summary>
		private void addOn_DoGetSboConnectionStringForSql(SboConnection sboConn, ref SboConnectionString connStr)
		{
			if (sboConn == null || connStr != null)
				return;
			var providerOse = new TordeniaOseCompanyProvider(sboConn);
			TordeniaOseCompany company = providerOse.GetCompany();
			if (company == null)
				return;
			
			// Parsed from the SBO connection's own string, so server and database stay the same
			// and only the credentials below change.
			connStr = SboConnectionString.ParseStringToObject(sboConn.ConnectionStringObject.ToString(true, false), false);
			connStr.DbUserName = company.DbUserName;
			connStr.DbPassword = company.DbPassword;
			// Trusted authentication is switched off, so the user name and password set above are
			// used.
			connStr.UseTrusted = false;
		}

		/// <summary>
		/// Host callback that opens this add-on's own form for an object type; types without a case
		/// leave NewForm unset. When .NET form embedding is off and the sender is a Windows Forms
		/// window, that window is minimised after the new form is created.
		/// </summary>
		private void addOn_DoShowUserForm(object sender, Fensanix.Foundation.SboGui.Forms.SboShowUserFormEventArgs e)
		{
			switch (e.TordeniaObjectType)
			{
				case "TORDENIA_PLHE":
					// The picklist form receives no parent, no archive use and the document key
					// from the event.
					e.NewForm = TordeniaFormFactory.Me.CreateTordeniaPickListForm(null, null, e.DocEntry);
					if ((sender as System.Windows.Forms.Form) != null && !this.AddOn.IsDotNetFormEmbeddingEnabled)
					{
						(sender as System.Windows.Forms.Form).WindowState = FormWindowState.Minimized;
					}
					break;
				case "TORDENIA_PLPH":
					e.NewForm = TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm(null, null, e.DocEntry);
					if ((sender as System.Windows.Forms.Form) != null && !this.AddOn.IsDotNetFormEmbeddingEnabled)
					{
						(sender as System.Windows.Forms.Form).WindowState = FormWindowState.Minimized;
					}
					break;
				case "TORDENIA_RTHE":
					e.NewForm = TordeniaFormFactory.Me.CreateTordeniaRouteDetailForm(null, e.DocEntry);
					if ((sender as System.Windows.Forms.Form) != null && !this.AddOn.IsDotNetFormEmbeddingEnabled)
					{
						(sender as System.Windows.Forms.Form).WindowState = FormWindowState.Minimized;
					}
					break;
				case "TORDENIA_COHE":
					// Container management opens for the document key with no container type
					// given.
					var contManagementForm = TordeniaFormFactory.Me.CreateTordeniaContainerManagementForm(null, e.DocEntry, null);
                    e.NewForm = contManagementForm;
					if ((sender as System.Windows.Forms.Form) != null && !this.AddOn.IsDotNetFormEmbeddingEnabled)
					{
						(sender as System.Windows.Forms.Form).WindowState = FormWindowState.Minimized;
					}
					break;
			}
		}

		/// <summary>
		/// Calls the base first, then replaces addOnMenuItem with a popup under the root menu
		/// titled from the localizer. The image path is built from the folder holding this
		/// assembly, so the Resources folder has to sit beside it.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.Collect", Justification = "Pending bugfix from SAP")]
		[SuppressMessage("Microsoft.Usage", "CA2241:ProvideCorrectArgumentsToFormatting", Justification = "Cannot update wrongly guessed arguments due to the fact that those errors are different in each language.")]
		[CLSCompliant(false)]
		public override void CreateAddOnMenu(SAPbouiCOM.Application application, SAPbouiCOM.MenuItem rootMenuItem, ref SAPbouiCOM.MenuItem addOnMenuItem)
		{
			base.CreateAddOnMenu(application, rootMenuItem, ref addOnMenuItem);

			addOnMenuItem = Fensanix.Foundation.SboGui.Utilities.SboApplicationHelper.AddMenuItem(application, rootMenuItem, "TORDENIA_ROOT", LocalizerHelper.GetMessage(this.AddOn.ScreenLocalizer, "Logex.AddOn.Menu.Title"), BoMenuType.mt_POPUP);
			addOnMenuItem.Image = System.IO.Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Resources\Fensanix.jpg");
		}

		[SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.GC.Collect", Justification = "Pending bugfix from SAP")]
		[SuppressMessage("Microsoft.Portability", "CA1902:AvoidTypesThatRequireJit")]
		[SuppressMessage("Microsoft.Usage", "CA2241:ProvideCorrectArgumentsToFormatting", Justification = "Cannot update wrongly guessed arguments due to the fact that those errors are different in each language.")]
		[CLSCompliant(false)]
		public override void AddMenuItems(SAPbouiCOM.Application application, SAPbouiCOM.MenuItem rootMenuItem, SAPbouiCOM.MenuItem addOnMenuItem)
		{
			// Fills the popup created by CreateAddOnMenu. Each submenu gets its own creator from
			// GetSboSubMenuCreator, so its items land under that submenu.
			// RegisterMenuItemEventActions and OnMenuEvent react to some of the ids added here.
			base.AddMenuItems(application, rootMenuItem, addOnMenuItem);

			SboMenuCreator mcrt = new SboMenuCreator(application, addOnMenuItem, this.AddOn.ScreenLocalizer);
			SboMenuCreator msc;

			mcrt.AddMenuItem("TORDENIA_0001", "Logex.AddOn.Menu.OS");
			mcrt.AddMenuItem("TORDENIA_0003",  "Logex.AddOn.Menu.InventoryReport");
			
			var subMenuSales = mcrt.AddSubMenu("TORDENIA_0031", "Logex.AddOn.Menu.Sales");
			AddMenuItems_Sales(mcrt.GetSboSubMenuCreator(subMenuSales));

            var subMenuPurchase = mcrt.AddSubMenu("TORDENIA_0040", "Logex.AddOn.Menu.Purchase");
            AddMenuItems_Purchase(mcrt.GetSboSubMenuCreator(subMenuPurchase));

			var subMenuRoutes = mcrt.AddSubMenu("TORDENIA_0004", "Logex.AddOn.Menu.Routes");
			AddMenuItems_Routes(mcrt.GetSboSubMenuCreator(subMenuRoutes));

			var subMenuInventory = mcrt.AddSubMenu("TORDENIA_0033", "Logex.AddOn.Menu.Inventory");
			AddMenuItems_Inventory(mcrt.GetSboSubMenuCreator(subMenuInventory));

			var subMenuProduction = mcrt.AddSubMenu("TORDENIA_0032", "Logex.AddOn.Menu.Production");
			AddMenuItems_Production(mcrt.GetSboSubMenuCreator(subMenuProduction));

            var subMenu3Pl = mcrt.AddSubMenu("TORDENIA_0047", "Logex.AddOn.Menu.3PL");
            AddMenuItems_ThreePL(mcrt.GetSboSubMenuCreator(subMenu3Pl));

		    var subMenuCycleCount = mcrt.AddSubMenu("TORDENIA_0026", "Logex.AddOn.Menu.CycleCount");
            AddMenuItems_CycleCount(mcrt.GetSboSubMenuCreator(subMenuCycleCount));

            var subMenuReports = mcrt.AddSubMenu("TORDENIA_0034", "Logex.AddOn.Menu.Reports");
			AddMenuItems_Reports(mcrt.GetSboSubMenuCreator(subMenuReports));

			var subMenuInterfacing = mcrt.AddSubMenu("TORDENIA_0035", "Logex.AddOn.Menu.Interfacing");
			AddMenuItems_Interfacing(mcrt.GetSboSubMenuCreator(subMenuInterfacing));

			var subMenuSerialNumberManagement = mcrt.AddSubMenu("TORDENIA_0061", "Logex.AddOn.Menu.SerialNumberManagement");
			AddMenuItems_SerialNumberManagement(mcrt.GetSboSubMenuCreator(subMenuSerialNumberManagement));

			var subMenu = mcrt.AddSubMenu("TORDENIA_0068", "Logex.AddOn.Menu.ConnectWithWMS");
			AddMenuItems_ConnectWithWMS(mcrt.GetSboSubMenuCreator(subMenu));

			// Test and exit entries appear only when a debugger is attached; one exit entry also
			// goes under the client's Tools menu.
			if (Debugger.IsAttached)
			{
				mcrt.AddMenuItem("TORDENIA_314", "TEST_SZZS");
				mcrt.AddMenuItem("TORDENIA_ID", "TEST_SZJ");
				mcrt.AddMenuItem("TORDENIA_ANPO", "TEST_ANPO");
				mcrt.AddMenuItem("TORDENIA_EXIT", "STOP WMS Add-On");

				msc = new SboMenuCreator(application, application.Menus.Item(SboMenuUID.TOOLS), this.AddOn.ScreenLocalizer);
				msc.AddMenuItem("TORDENIA_EXIT2", "STOP WMS Add-On");
			}
		}

		/// <summary>
		/// Feedback sits beside the news submenu; its click runs the record check registered in
		/// RegisterMenuItemEventActions.
		/// </summary>
		private static void AddMenuItems_ConnectWithWMS(SboMenuCreator menuCreator)
		{
			var subMenu = menuCreator.AddSubMenu("TORDENIA_0069", "Logex.AddOn.Menu.WMSNews");
			AddMenuItems_WMSNews(menuCreator.GetSboSubMenuCreator(subMenu));
			menuCreator.AddMenuItem("TORDENIA_0070", "Logex.AddOn.Menu.Feedback");
		}

		private static void AddMenuItems_WMSNews(SboMenuCreator menuCreator)
		{
			menuCreator.AddMenuItem("TORDENIA_0071", "Logex.AddOn.Menu.ReleaseNews");
			menuCreator.AddMenuItem("TORDENIA_0072", "Logex.AddOn.Menu.AccessToCommunityArticles");
			menuCreator.AddMenuItem("TORDENIA_0073", "Logex.AddOn.Menu.ProductRoadmap");
		}

		private static void AddMenuItems_SerialNumberManagement(SboMenuCreator menuCreator)
		{
			menuCreator.AddMenuItem("TORDENIA_0062", "Logex.AddOn.Menu.SerialNumberPool");
		}
        
		private static void AddMenuItems_Interfacing(SboMenuCreator menuCreator)
		{
			menuCreator.AddMenuItem("TORDENIA_0023", "Logex.AddOn.Menu.InterfaceMonitor"); // Interface Monitor
			menuCreator.AddMenuItem("TORDENIA_0036", "Logex.AddOn.Menu.ManualInterfacing"); // Manual Interfacing
		}

		private static void AddMenuItems_Reports(SboMenuCreator menuCreator)
		{
			menuCreator.AddMenuItem("TORDENIA_0011", "Logex.AddOn.Menu.OpenDocumentsReport"); // Open Document Report
			menuCreator.AddMenuItem("TORDENIA_0016", "Logex.AddOn.Menu.TrackingTracingSearch"); // Tracking Tracing Search
			menuCreator.AddMenuItem("TORDENIA_0019", "Logex.AddOn.Menu.AuditTrail"); // Audit Trail
			menuCreator.AddMenuItem("TORDENIA_0044", "Logex.AddOn.Menu.InventoryReport"); // Inventory Report
			menuCreator.AddMenuItem("TORDENIA_0050", "Logex.AddOn.Menu.KPIReport"); // KPI Report
		}

		private static void AddMenuItems_CycleCount(SboMenuCreator menuCreator)
		{
			menuCreator.AddMenuItem("TORDENIA_0027", "Logex.AddOn.Menu.CycleCountSelectLocations"); // Cycle count
			menuCreator.AddMenuItem("TORDENIA_0028", "Logex.AddOn.Menu.CycleCountProcessing"); // Cycle count processing
		    menuCreator.AddMenuItem("TORDENIA_0049", "Logex.AddOn.Menu.CycleCountTordeniaSerialNumbers"); // Tordenia serial numbers in cycle count
        }

        private static void AddMenuItems_ThreePL(SboMenuCreator menuCreator)
        {
            menuCreator.AddMenuItem("TORDENIA_0048", "Logex.AddOn.Menu.3PLInvoicing"); // 3PL
        }

		private static void AddMenuItems_Production(SboMenuCreator menuCreator)
		{
			menuCreator.AddMenuItem("TORDENIA_0015", "Logex.AddOn.Menu.ProductionOrderStepList");
			menuCreator.AddMenuItem("TORDENIA_0025", "Logex.AddOn.Menu.ProductionManager");
			menuCreator.AddMenuItem("TORDENIA_0060", "Logex.AddOn.Menu.WeighOrders");
		}

		private static void AddMenuItems_Inventory(SboMenuCreator menuCreator)
		{
			menuCreator.AddMenuItem("TORDENIA_0013", "Logex.AddOn.Menu.Move");
			menuCreator.AddMenuItem("TORDENIA_0037", "Logex.AddOn.Menu.MoveOrder");
			menuCreator.AddMenuItem("TORDENIA_0054", "Logex.AddOn.Menu.PicklistProposalManager");
		}

		private static void AddMenuItems_Routes(SboMenuCreator menuCreator)
		{
			menuCreator.AddMenuItem("TORDENIA_0006", "Logex.AddOn.Menu.RouteTemplates");
		    menuCreator.AddMenuItem("TORDENIA_0020", "Logex.AddOn.Menu.RouteDetail");
            menuCreator.AddMenuItem("TORDENIA_0005", "Logex.AddOn.Menu.RoutePlanning");
            menuCreator.AddMenuItem("TORDENIA_0014", "Logex.AddOn.Menu.RoutesMap");
		}
        
		private static void AddMenuItems_Purchase(SboMenuCreator menuCreator)
		{
		    menuCreator.AddMenuItem("TORDENIA_0041", "Logex.AddOn.Menu.ContainerManagement");
            menuCreator.AddMenuItem("TORDENIA_0056", "Logex.AddOn.Menu.ASN"); // List of open ASN Lines
        }

		private static void AddMenuItems_Sales(SboMenuCreator menuCreator)
		{
			menuCreator.AddMenuItem("TORDENIA_0017", "Logex.AddOn.Menu.OpenSalesOrders"); // List of open Sales Orders
			menuCreator.AddMenuItem("TORDENIA_0008", "Logex.AddOn.Menu.PickListProposal");
			menuCreator.AddMenuItem("TORDENIA_0009", "Logex.AddOn.Menu.PickList");
			menuCreator.AddMenuItem("TORDENIA_0030", "Logex.AddOn.Menu.CreateReserveInvoicesFromPickLists"); // Create Invoices from Picklist proposals
            menuCreator.AddMenuItem("TORDENIA_0038", "Logex.AddOn.Menu.ContainerManagement");
            menuCreator.AddMenuItem("TORDENIA_0039", "Logex.AddOn.Menu.AdvanceInventoryLocking");
		    menuCreator.AddMenuItem("TORDENIA_0053", "Logex.AddOn.Menu.StockAllocation");
        }

        /// <summary>
        /// TordeniaFormFactory is initialised before ShowFeedbackSurveyPopUp, which can open a
        /// browser form through TordeniaFormFactory.Me. The delegates registered just before read
        /// Me only when a menu is clicked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2241:ProvideCorrectArgumentsToFormatting", Justification = "NS")]
		public override void InitializePlugin()
		{
			base.InitializePlugin();

			this.AddUpdateUserPermissions();
			this.RegisterForms();

			this.RegisterMenuItemEventActions();

			TordeniaFormFactory.InitializeSingleton(this.AddOn);

            ShowFeedbackSurveyPopUp();
		}

		/// <summary>
		/// Creates or updates all permission entries in one transaction on the enlisted SBO
		/// connection, with the parent TORDENIA_PR first so the others can name it. Any exception
		/// skips Complete, which rolls every entry back. It is then logged and shown in the status
		/// bar instead of stopping initialisation.
		/// </summary>
		private void AddUpdateUserPermissions()
		{
			try
			{
				using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
				{
					// Enlisting makes the permission calls through the SBO connection part of the
					// ambient transaction.
					AddOn.SboConnection.EnlistTransaction(Transaction.Current);
					this.AddOn.AddUpdateUserPermission("TORDENIA_PR", "Fensanix", null, SboUserPermissionOptions.FullNone); // Fensanix main menu
					this.AddOn.AddUpdateUserPermission("TORDENIA_OS", "Organization structure", "TORDENIA_0053", parentUserPermission: "TORDENIA_PR");  //OS
					this.AddOn.AddUpdateUserPermission("TORDENIA_PRINT_RPT", "Print reception logistic unit reports", "TORDENIA_0014", parentUserPermission: "TORDENIA_PR"); //Print reports
					this.AddOn.AddUpdateUserPermission("TORDENIA_INV_RPT", "Inventory reports selection criteria", "TORDENIA_0002", parentUserPermission: "TORDENIA_PR"); //Select Criteria
					this.AddOn.AddUpdateUserPermission("TORDENIA_INV_RPT_DTL", "Inventory report detail", "TORDENIA_0001", parentUserPermission: "TORDENIA_PR"); //Inventory Report
					this.AddOn.AddUpdateUserPermission("TORDENIA_INV_QS", "Change quality status", "TORDENIA_0015", parentUserPermission: "TORDENIA_PR"); //Change quality status
					this.AddOn.AddUpdateUserPermission("TORDENIA_RT_TEMP", "Route templates", "TORDENIA_0006", SboUserPermissionOptions.FullNone, parentUserPermission: "TORDENIA_PR"); //Route Templates
					this.AddOn.AddUpdateUserPermission("TORDENIA_RT_GEN", "Route generation", "TORDENIA_0003", parentUserPermission: "TORDENIA_PR"); //Route Generation
					this.AddOn.AddUpdateUserPermission("TORDENIA_RT_DETAIL", "Route detail", "TORDENIA_0004", SboUserPermissionOptions.FullNone, parentUserPermission: "TORDENIA_PR"); //Route Detail
					this.AddOn.AddUpdateUserPermission("TORDENIA_PLPR_GEN", "Picklist proposal generation", "TORDENIA_0008", parentUserPermission: "TORDENIA_PR"); //Picklist Proposal generation
                    this.AddOn.AddUpdateUserPermission("TORDENIA_GEN_PLPR_DETAIL", "Generated Picklist proposal detail", "TORDENIA_0019", parentUserPermission: "TORDENIA_PR"); //Generated Picklist Proposal Detail
                    this.AddOn.AddUpdateUserPermission("TORDENIA_PLPR_DETAIL", "Picklist proposal detail", "TORDENIA_0009", SboUserPermissionOptions.FullNone, parentUserPermission: "TORDENIA_PR"); //Picklist Proposal Detail
					this.AddOn.AddUpdateUserPermission("TORDENIA_PL_DETAIL", "Picklist detail", "TORDENIA_0010", SboUserPermissionOptions.FullNone, parentUserPermission: "TORDENIA_PR"); //Picklist
					this.AddOn.AddUpdateUserPermission("TORDENIA_OPEN_DOC", "Open documents", "TORDENIA_0011", parentUserPermission: "TORDENIA_PR"); //Open Documents Report
					this.AddOn.AddUpdateUserPermission("TORDENIA_MOVE", "Move", "TORDENIA_0012", SboUserPermissionOptions.FullNone, parentUserPermission: "TORDENIA_PR"); //Move
					this.AddOn.AddUpdateUserPermission("TORDENIA_PRD_STEP_LIST", "Production order step list", "TORDENIA_0016", SboUserPermissionOptions.FullNone, parentUserPermission: "TORDENIA_PR"); //List Of Production Order Steps
					this.AddOn.AddUpdateUserPermission("TORDENIA_TRACKING_SEARCH", "Tracking Tracing Search", "TORDENIA_0017", parentUserPermission: "TORDENIA_PR"); //Tracking Tracing Search
					this.AddOn.AddUpdateUserPermission("TORDENIA_RT_PLN_CUS_DTL", "Route planning customer details", "TORDENIA_0005", parentUserPermission: "TORDENIA_PR"); //Route Planning
					this.AddOn.AddUpdateUserPermission("TORDENIA_OPN_SALE_ORD", "Open Sales Orders", "TORDENIA_0018", parentUserPermission: "TORDENIA_PR"); //List Of Open Sales Orders
					this.AddOn.AddUpdateUserPermission("TORDENIA_ADT_TRAIL_SEARCH", "Audit trail search", "TORDENIA_0020", parentUserPermission: "TORDENIA_PR"); //Audit Trail Search
					this.AddOn.AddUpdateUserPermission("TORDENIA_ADT_TRAIL", "Audit trail", "TORDENIA_0021", parentUserPermission: "TORDENIA_PR"); //Audit Trail
					this.AddOn.AddUpdateUserPermission("TORDENIA_INT_MON", "Interface monitor", "TORDENIA_0023", parentUserPermission: "TORDENIA_PR"); //Interface Monitor
					this.AddOn.AddUpdateUserPermission("TORDENIA_PRD_MAN", "Production manager", "TORDENIA_0025", parentUserPermission: "TORDENIA_PR"); //Production Overview
					this.AddOn.AddUpdateUserPermission("TORDENIA_CC_SLOC", "Cycle count select location", "TORDENIA_0026", parentUserPermission: "TORDENIA_PR"); //Cycle count
					this.AddOn.AddUpdateUserPermission("TORDENIA_CC_PROC", "Cycle count processing", "TORDENIA_0027", parentUserPermission: "TORDENIA_PR"); //Cycle count processing
					this.AddOn.AddUpdateUserPermission("TORDENIA_APTYPE", "Adjust packaging quantity", "TORDENIA_0028", SboUserPermissionOptions.FullNone, parentUserPermission: "TORDENIA_PR"); // Adjust packaging quantity
					this.AddOn.AddUpdateUserPermission("TORDENIA_AMLOCK", "Adjust manual locking", "TORDENIA_0029", parentUserPermission: "TORDENIA_PR"); // Adjust Manual Locking
					this.AddOn.AddUpdateUserPermission("TORDENIA_MINT", "Manual interfacing", "TORDENIA_0034", parentUserPermission: "TORDENIA_PR"); // Manual Interfacing
					this.AddOn.AddUpdateUserPermission("TORDENIA_MO", "Move order", "TORDENIA_0035", SboUserPermissionOptions.FullNone, parentUserPermission: "TORDENIA_PR"); // Move order
					this.AddOn.AddUpdateUserPermission("TORDENIA_CONT", "Container", "TORDENIA_0040", SboUserPermissionOptions.FullNone, parentUserPermission: "TORDENIA_PR"); // Container
					this.AddOn.AddUpdateUserPermission("TORDENIA_AIL", "Advance inventory locking", "TORDENIA_0041", SboUserPermissionOptions.FullNone, parentUserPermission: "TORDENIA_PR"); // Advance inventory locking
					this.AddOn.AddUpdateUserPermission("TORDENIA_PSSCC", "Print SSCC", "TORDENIA_0042", parentUserPermission: "TORDENIA_PR"); // Print SSCC
					this.AddOn.AddUpdateUserPermission("TORDENIA_CBBDOB", "Change BBD on batch", "TORDENIA_0044", parentUserPermission: "TORDENIA_PR"); //Change BBD on batch
					this.AddOn.AddUpdateUserPermission("TORDENIA_WAWOLF", "Wave report form", "TORDENIA_0045", parentUserPermission: "TORDENIA_PR"); //Wave report form
					this.AddOn.AddUpdateUserPermission("TORDENIA_CHSBOB", "Change Batch2 on batch", "TORDENIA_0046", parentUserPermission: "TORDENIA_PR"); //Change Batch2 on batch
					this.AddOn.AddUpdateUserPermission("TORDENIA_CHBATT", "Change batch attributes", "TORDENIA_0048", parentUserPermission: "TORDENIA_PR"); //Change batch attributes
					this.AddOn.AddUpdateUserPermission("TORDENIA_STSE", "Stock selection", "TORDENIA_0049", parentUserPermission: "TORDENIA_PR"); //Stock selection
					this.AddOn.AddUpdateUserPermission("TORDENIA_CCPS", "Cycle count Tordenia serial numbers", "TORDENIA_0051", SboUserPermissionOptions.FullNone, parentUserPermission: "TORDENIA_PR"); // CCPS
					this.AddOn.AddUpdateUserPermission("TORDENIA_KPIR", "KPI Report selection criteria", "TORDENIA_0052", parentUserPermission: "TORDENIA_PR"); //Select Criteria
					this.AddOn.AddUpdateUserPermission("TORDENIA_3PL_INV", "3PL invoicing selection criteria", "TORDENIA_0050", parentUserPermission: "TORDENIA_PR"); //Select Criteria
					this.AddOn.AddUpdateUserPermission("TORDENIA_AISE", "Alternate items selection", "TORDENIA_0060", parentUserPermission: "TORDENIA_PR"); //Alternate Items Select form
					this.AddOn.AddUpdateUserPermission("TORDENIA_SEPR", "Select printer form", "TORDENIA_0061", parentUserPermission: "TORDENIA_PR"); //Fensanix WMS - select printer
					this.AddOn.AddUpdateUserPermission("TORDENIA_SA", "Stock allocation form", "TORDENIA_0062", SboUserPermissionOptions.FullNone, parentUserPermission: "TORDENIA_PR"); // Stock allocation form
					this.AddOn.AddUpdateUserPermission("TORDENIA_PPMSC", "Picklist proposal manager selection criteria", "TORDENIA_0064", parentUserPermission: "TORDENIA_PR"); //Select Criteria
					this.AddOn.AddUpdateUserPermission("TORDENIA_PPM", "Picklist proposal manager", "TORDENIA_0063", parentUserPermission: "TORDENIA_PR"); // Picklist proposal manager
                    this.AddOn.AddUpdateUserPermission("TORDENIA_ASN", "Container", "TORDENIA_OPEN_ASNL", SboUserPermissionOptions.FullNone, parentUserPermission: "TORDENIA_PR");
                    this.AddOn.AddUpdateUserPermission("TORDENIA_PEMO","Perform move form","TORDENIA_0043",parentUserPermission:"TORDENIA_PR");//Perform move form
                    this.AddOn.AddUpdateUserPermission("TORDENIA_TRREP", "Traceability Report", "TORDENIA_0075", parentUserPermission: "TORDENIA_PR");

					// Commits all entries together; reaching this line means none of the calls
					// threw.
					ts.Complete();
				}
			}
			catch (Exception ex)
			{
				s_log.Error(ex);
				// {0} is filled with the exception message.
				this.AddOn.SetStatusBarMessage("Failed to add/update user permissions: {0}", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error, ex.Message);
			}
		}

		/// <summary>
		/// Registers each form type under the AddOnUser license name; some registrations pass a
		/// module name as an additional argument.
		/// </summary>
		private void RegisterForms()
		{
			this.AddOn.RegisterSboForm(typeof(TordeniaAuditTrailSearchForm), "AddOnUser"); // Audit Trail Search
			this.AddOn.RegisterSboForm(typeof(TordeniaBusinessPartnerMasterDataForm), "AddOnUser"); // BP Form
			this.AddOn.RegisterSboForm(typeof(TordeniaChangeQualityStatusForm), "AddOnUser");
			this.AddOn.RegisterSboForm(typeof(TordeniaChangeBBDOnBatchForm), "AddOnUser");
			this.AddOn.RegisterSboForm(typeof(TordeniaChangeInternalBatchForm), "AddOnUser");
			this.AddOn.RegisterSboForm(typeof(TordeniaCreateReserveInvoicesFromPickLists), "AddOnUser"); // Create Invoices from Picklist proposals
			this.AddOn.RegisterSboForm(typeof(TordeniaInventoryReportForm), "AddOnUser"); // Inventory Report
			this.AddOn.RegisterSboForm(typeof(TordeniaInventoryReportSelectionCriteriaForm), "AddOnUser"); // Inventory Report Selection Criteria
			this.AddOn.RegisterSboForm(typeof(TordeniaItemMasterDataForm), "AddOnUser"); // Item Master Data Form
			this.AddOn.RegisterSboForm(typeof(TordeniaResourceMasterDataForm), "AddOnUser"); // Resource Form
			this.AddOn.RegisterSboForm(typeof(TordeniaManualInterfacingForm), "AddOnUser", "Mod_EDI"); // Manual Interfacing
			this.AddOn.RegisterSboForm(typeof(TordeniaCommunicationForm), "AddOnUser"); // Communication (another add-on's pick list proposal for a production order)
			this.AddOn.RegisterSboForm(typeof(TordeniaMoveForm), "AddOnUser"); // Move
			this.AddOn.RegisterSboForm(typeof(TordeniaOseSboForm), "AddOnUser"); // OSE
			this.AddOn.RegisterSboForm(typeof(TordeniaMoveOrderForm), "AddOnUser"); // Move Order
			this.AddOn.RegisterSboForm(typeof(TordeniaOpenDocumentsReportForm), "AddOnUser"); // Open Documents Report
			this.AddOn.RegisterSboForm(typeof(TordeniaOpenSalesOrderForm), "AddOnUser"); // Open Sales Orders
			this.AddOn.RegisterSboForm(typeof(TordeniaPickListForm), "AddOnUser"); // Picklist
			this.AddOn.RegisterSboForm(typeof(TordeniaPickListProposalForm), "AddOnUser"); // Picklist Proposal
			this.AddOn.RegisterSboForm(typeof(TordeniaPickListProposalSelectionCriteriaForm), "AddOnUser"); // Select Criteria
			this.AddOn.RegisterSboForm(typeof(TordeniaProductionOrderForm), "AddOnUser"); // Production Order
			this.AddOn.RegisterSboForm(typeof(TordeniaProductionOrderStepListForm), "AddOnUser"); // Production Order Step List
			this.AddOn.RegisterSboForm(typeof(TordeniaPurchaseDeliveryForm), "AddOnUser"); // PO Delivery
			this.AddOn.RegisterSboForm(typeof(TordeniaPurchaseOrderForm), "AddOnUser"); // PO form
			this.AddOn.RegisterSboForm(typeof(TordeniaRouteDetailCustomerDetailsForm), "AddOnUser"); // Route Details Content
			this.AddOn.RegisterSboForm(typeof(TordeniaRouteDetailForm), "AddOnUser"); // Route Details
			this.AddOn.RegisterSboForm(typeof(TordeniaRouteDetailSelectionCriteriaForm), "AddOnUser"); // Select Criteria
			this.AddOn.RegisterSboForm(typeof(TordeniaRouteTemplateForm), "AddOnUser"); // Route Templates
			this.AddOn.RegisterSboForm(typeof(TordeniaSalesDeliveryForm), "AddOnUser"); // Sales Delivery
			this.AddOn.RegisterSboForm(typeof(TordeniaSalesInvoiceForm), "AddOnUser"); // AR Invoice
			this.AddOn.RegisterSboForm(typeof(TordeniaSalesOrderForm), "AddOnUser"); // SO Form
			this.AddOn.RegisterSboForm(typeof(TordeniaSalesQuoteForm), "AddOnUser"); // Quote Form
			this.AddOn.RegisterSboForm(typeof(TordeniaSalesReserveInvoiceForm), "AddOnUser"); // AR Reserved Invoice
			this.AddOn.RegisterSboForm(typeof(TordeniaSelectReportForm), "AddOnUser"); // Select Report Form
			this.AddOn.RegisterSboForm(typeof(TordeniaTrackingTracingSearchForm), "AddOnUser"); // Tracking Tracing Search
			this.AddOn.RegisterSboForm(typeof(TordeniaContainerManagementForm), "AddOnUser"); // Container management
			this.AddOn.RegisterSboForm(typeof(TordeniaAdvanceInventoryLockingForm), "AddOnUser"); // Advance Inventory Locking
			this.AddOn.RegisterSboForm(typeof(TordeniaSalesReturnForm), "AddOnUser"); // AR Return
			this.AddOn.RegisterSboForm(typeof(TordeniaWaveWorkloadForm), "AddOnUser"); // Wave report
			this.AddOn.RegisterSboForm(typeof(TordeniaWhsTransferRequestForm), "AddOnUser"); // Stock transfer request
			this.AddOn.RegisterSboForm(typeof(TordeniaPurchaseReturnForm), "AddOnUser"); // PO Return
			this.AddOn.RegisterSboForm(typeof(TordeniaGoodsIssueForm), "AddOnUser"); // Goods issue
			this.AddOn.RegisterSboForm(typeof(TordeniaProductionIssueForm), "AddOnUser"); // Issue for production
			this.AddOn.RegisterSboForm(typeof(TordeniaThreePLInvoicingSelectionCriteriaForm), "AddOnUser", "Mod_3PL"); // 3PL Select Criteria
			this.AddOn.RegisterSboForm(typeof(TordeniaCycleCountTordeniaSerialNumbersForm), "AddOnUser"); // Cycle count Tordenia serial numbers
			this.AddOn.RegisterSboForm(typeof(TordeniaKPIReportSelectionCriteriaForm), "AddOnUser"); // Select KPI Report Criteria
			this.AddOn.RegisterSboForm(typeof(TordeniaBatchNumberSelectionForm), "AddOnUser"); // Select Batch number on document
			this.AddOn.RegisterSboForm(typeof (TordeniaSelectPrinterForm), "AddOnUser"); // TordeniaSelectPrinterForm
            this.AddOn.RegisterSboForm(typeof(TordeniaStockAllocationForm), "AddOnUser"); // StockAllocationForm
			this.AddOn.RegisterSboForm(typeof (TordeniaPicklistProposalManagerSelectionCriteriaForm), "AddOnUser"); // TordeniaPicklistProposalManagerSelectionCriteria
			this.AddOn.RegisterSboForm(typeof (TordeniaPicklistProposalManagerForm), "AddOnUser"); // TordeniaPicklistProposalManagerForm
            this.AddOn.RegisterSboForm(typeof(TordeniaInventoryRevaluationForm), "AddOnUser"); // InventoryRevaluation
            this.AddOn.RegisterSboForm(typeof(TordeniaOpenASNLinesForm), "AddOnUser"); // Open ASN lines
            this.AddOn.RegisterSboForm(typeof(TordeniaWeighOrderForm), "AddOnUser"); // Weigh order
		    this.AddOn.RegisterSboForm(typeof(TordeniaSerialNumberPoolManagementForm), "AddOnUser"); //Serial number pool management
            this.AddOn.RegisterSboForm(typeof(TordeniaSerialNumberPoolManagementForm), "AddOnUser", "Mod_TNT"); //Serial number pool management
            this.AddOn.RegisterSboForm(typeof(TordeniaSerialNumberGenerationForm), "AddOnUser", "Mod_TNT"); //Serial number generation
            this.AddOn.RegisterSboForm(typeof(TordeniaSalesCorrectionInvoiceForm), "AddOnUser"); // AR Correction
			this.AddOn.RegisterSboForm(typeof(TordeniaPurchaseCorrectionInvoiceForm), "AddOnUser"); // AP Correction
			this.AddOn.RegisterSboForm(typeof(TordeniaSalesCorrectionInvoiceReversalForm), "AddOnUser"); // AR Correction Reversal
			this.AddOn.RegisterSboForm(typeof(TordeniaPurchaseCorrectionInvoiceReversalForm), "AddOnUser"); // AP Correction Reversal
            this.AddOn.RegisterSboForm(typeof(TordeniaSerialNumberSelectionForm), "AddOnUser"); // Select serial numbers 
            this.AddOn.RegisterSboForm(typeof(TordeniaSerialNumbersSetupForm), "AddOnUser"); // Setup 1 serial number 
            this.AddOn.RegisterSboForm(typeof(TordeniaBatchesSetupForm), "AddOnUser"); // Setup 1st/2nd batch number 
        }

		/// <summary>
		/// Host callback set in the constructor. It returns the company's embedding setting, and
		/// true when reading it throws a FensanixException; other exception types reach the caller.
		/// </summary>
		private bool EmbedNETFormsInSBOForms()
		{
			TordeniaOseCompanyProvider provider = new TordeniaOseCompanyProvider(AddOn.SboConnection);
			try
			{
				TordeniaOseCompanyInfo tordeniaOse = provider.GetCompanyInfo();
				return tordeniaOse.EmbedNETFormsInSBOForms;
			}
			catch (Fensanix.Foundation.FensanixException)
			{
				return true;
			}
		}

		/// <summary>
		/// Binds menu ids to a permission id and a delegate, optionally followed by license names.
		/// The right-click inventory report id and the debug ids are handled in OnMenuEvent
		/// instead.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2241:ProvideCorrectArgumentsToFormatting", Justification = "NS")]
		[SuppressMessage("Microsoft.Portability", "CA1902:AvoidTypesThatRequireJit")]
		private void RegisterMenuItemEventActions()
		{
			this.AddOn.RegisterMenuItemEventAction("TORDENIA_0001", "TORDENIA_OS", delegate
																																						 {
																																							 TordeniaFormFactory.Me.CreateTordeniaOseForm(null);
																																						 });
			this.AddOn.RegisterMenuItemEventAction("TORDENIA_0005", "TORDENIA_RT_DETAIL", delegate
																																					{
																																						TordeniaFormFactory.Me.CreateRoutePlanningForm(); //TORDENIA_0005
                                                                                                                                            },
				"AddOnUser");
			this.AddOn.RegisterMenuItemEventAction("TORDENIA_0023", "TORDENIA_INT_MON", delegate
																																									{
																																										TordeniaFormFactory.Me.CreateTordeniaInterfaceMonitorForm(); //TORDENIA_0023
																																									},
				"AddOnUser", "Mod_EDI");
			this.AddOn.RegisterMenuItemEventAction("TORDENIA_0027", "TORDENIA_CC_SLOC", delegate
																																						{
																																							TordeniaFormFactory.Me.CreateTordeniaCycleCountSelectLocationsForm(); //TORDENIA_0027
																																						},
				"AddOnUser");
			this.AddOn.RegisterMenuItemEventAction("TORDENIA_0028", "TORDENIA_CC_PROC", delegate
																																									{
																																										TordeniaFormFactory.Me.CreateTordeniaCycleCountProcessingForm(); //TORDENIA_0028
																																									},
				"AddOnUser");
            this.AddOn.RegisterMenuItemEventAction("TORDENIA_0014", "TORDENIA_GMR", delegate
                                                                                                {
                                                                                                    TordeniaFormFactory.Me.CreateTordeniaGoogleMapsRouteForm(); //TORDENIA_0014
                                                                                                },
                "AddOnUser");
			this.AddOn.RegisterMenuItemEventAction("TORDENIA_0025", "TORDENIA_PRD_MAN", delegate
																																									{
																																										TordeniaFormFactory.Me.CreateTordeniaProductionOverviewForm(); //TORDENIA_0025
																																									},
				"AddOnUser");

			// Opens container management for purchases with no document selected.
			this.AddOn.RegisterMenuItemEventAction("TORDENIA_0041", "TORDENIA_CONT", delegate
				{
					TordeniaFormFactory.Me.CreateTordeniaContainerManagementForm(null, null, TordeniaContainerType.Purchase); //TORDENIA_0041
				},
				"AddOnUser");

            // The news entries open fixed pages in the generic browser form, each titled by its
            // localizer key.
            this.AddOn.RegisterMenuItemEventAction("TORDENIA_0071", "TORDENIA_RLNWS", delegate
                {
                    TordeniaFormFactory.Me.CreateTordeniaGenericBrowserForm("Logex.AddOn.ReleaseNews", "https://wiki.example/doku.php?id=implementation:wms:main:release_notes");
                });

		    this.AddOn.RegisterMenuItemEventAction("TORDENIA_0072", "TORDENIA_ATCA", delegate
		        {
		            TordeniaFormFactory.Me.CreateTordeniaGenericBrowserForm("Logex.AddOn.CommunityArticles", "https://support.example/hc/en-us/categories/360000880093-WMS");
		        });

		    this.AddOn.RegisterMenuItemEventAction("TORDENIA_0073", "TORDENIA_PRDRM", delegate
		        {
		            TordeniaFormFactory.Me.CreateTordeniaGenericBrowserForm("Logex.AddOn.ProductRoadmap", "https://roadmap.example/Logistics-175be94de47e8100afebfeaebd37ab0e");
		        });

		    this.AddOn.RegisterMenuItemEventAction("TORDENIA_0070", "TORDENIA_USRFB", delegate
		        {
                    // The callback receives whether a record exists, the feedback link and the
                    // record provider. If a record exists, only a message is shown. Otherwise the
                    // survey page opens and a record is added, which also stops the startup
                    // prompt.
                    this.DoesFeedbackRecordExist((doesFeedbackRecordExist, feedbackLink, tordeniaUserFeedbackRecordProvider) =>
                    {
                        if (doesFeedbackRecordExist)
                        {
                            this.AddOn.ShowMessageBox("Feedback was already processed");
                            return;
                        }

                        TordeniaFormFactory.Me.CreateTordeniaGenericBrowserForm("Logex.AddOn.Feedback", feedbackLink.LinkUrl);

                        tordeniaUserFeedbackRecordProvider.AddRecord(feedbackLink.InternalKey,AddOn.SboConnection.Company.UserSignature);
                    });
                },
                "AddOnUser");
		}

	    /// <summary>
	    /// Runs the link provider's check inside a transaction with the SBO connection enlisted;
	    /// the optional callback is handed to the provider along with the provider itself.
	    /// Completing the scope after the call commits work done on the enlisted connection, and an
	    /// exception skips Complete. ShowFeedbackSurveyPopUp passes no callback and uses only the
	    /// returned flag.
	    /// </summary>
	    private bool DoesFeedbackRecordExist(Action<bool, Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaUserFeedbackLink, TordeniaUserFeedbackRecordProvider> action = null)
	    {
	        bool doesFeedbackRecordExist;
	        using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
	        {
	            this.AddOn.SboConnection.EnlistTransaction(Transaction.Current);

	            var feedbackLinkProvider = new TordeniaUserFeedbackLinkProvider(AddOn.SboConnection);
                doesFeedbackRecordExist = feedbackLinkProvider.DoesFeedbackRecordExist(action, feedbackLinkProvider);

	            ts.Complete();
	        }

	        return doesFeedbackRecordExist;
	    }

	    /// <summary>
	    /// Reacts only after the client has handled an event. Menu clicks on sales documents attach
	    /// TordeniaSalesDocCommonForm. Choose-from-list results on purchase and sales documents
	    /// show partner or item remarks, and on sales documents may also open the line detail form.
	    /// </summary>
	    public override void OnItemEvent(ApplicationItemEventArgs e)
		{
			// IsLicenseValid is called only when LicenseStatus is zero or below; a positive status
			// passes without the call.
			if (AddOn.LicenseStatus <= 0 && !AddOn.IsLicenseValid())
			{
				return;
			}

			if (!e.ItemEventArgs.BeforeAction)
			{
				if (e.ItemEventArgs.EventType == SboItemEventType.MENU_CLICK)
				{
					switch (e.ItemEventArgs.FormType)
					{
                        case SboFormType.SALES_QUOTATION:
                        case SboFormType.SALES_DELIVERY:
                        case SboFormType.SALES_ORDER:
                        case SboFormType.SALES_INVOICE:
                        case SboFormType.SALES_RETURN:
                        case SboFormType.SALES_CREDIT_MEMO:
                        case SboFormType.SALES_DOWN_PAYMENT_INVOICE:
                        case SboFormType.SALES_INVOICE_WITH_PAYMENT:
                        case SboFormType.SALES_RESERVE_INVOICE:
                        case SboFormType.SALES_CORRECTION_INVOICE:
                        case SboFormType.SALES_CORRECTION_INVOICE_REVERSAL:
							// SBO - Doc with TORDENIA tab
							if (TordeniaSalesDocLineDetailForm.Config.ShowForFormTypes != null && TordeniaSalesDocLineDetailForm.Config.ShowForFormTypes.Contains(e.ItemEventArgs.FormType))
							{
								TordeniaSalesDocCommonForm cnFrm = new TordeniaSalesDocCommonForm(this.AddOn, e.FormUID);
								this.AddOn.AddSboForm(cnFrm, false);
							}
							break;
					}
				}
				else if (e.ItemEventArgs.EventType == SboItemEventType.CHOOSE_FROM_LIST)
				{
					switch (e.ItemEventArgs.FormType)
					{
						case SboFormType.PURCHASE_ORDER:
						case SboFormType.PURCHASE_GOODS_RECEIVED:
						case SboFormType.PURCHASE_INVOICE:
						case SboFormType.PURCHASE_GOODS_RETURNS:
						case SboFormType.PURCHASE_CREDIT_MEMO:
						case SboFormType.PURCHASE_DOWN_PAYMENT_INVOICE:
						case SboFormType.PURCHASE_CORRECTION_INVOICE_REVERSAL:
						case SboFormType.PURCHASE_RESERVE_INVOICE:
						case SboFormType.PURCHASE_CORRECTION_INVOICE:
							{
								// Partner remarks are shown only while the document is in Add
								// mode; item remarks for the listed columns are shown in any mode.
								if (e.ItemEventArgs.ItemUID == "4" || e.ItemEventArgs.ItemUID == "54")
								{
						var form = this.AddOn.GetSboFormByUID(e.FormUID);
									if (form.FormMode == SboFormMode.Add)
									{
										// A null selection is handled in GetRemarks, which logs it
										// and shows nothing.
										DataTable selectedObject = new SboChooseFromListEventArgs(e.ItemEventArgs).SelectedObjects;
										ShowBusinessPartnerRemarks(selectedObject);
									}
								}
								else if (e.ItemEventArgs.ItemUID == "38")
								{
									if (e.ItemEventArgs.ColumnID == "1" || e.ItemEventArgs.ColumnID == "2" || e.ItemEventArgs.ColumnID == "3")
									{
										DataTable selectedObject = new SboChooseFromListEventArgs(e.ItemEventArgs).SelectedObjects;
										ShowItemPurchaseRemarks(selectedObject);
									}
								}
							}
							break;

                        case SboFormType.SALES_QUOTATION:
                        case SboFormType.SALES_DELIVERY:
                        case SboFormType.SALES_RETURN:
                        case SboFormType.SALES_ORDER:
                        case SboFormType.SALES_INVOICE:
                        case SboFormType.SALES_CREDIT_MEMO:
                        case SboFormType.SALES_RESERVE_INVOICE:
                        case SboFormType.SALES_CORRECTION_INVOICE_REVERSAL:
                        case SboFormType.SALES_DOWN_PAYMENT_INVOICE:
                        case SboFormType.SALES_INVOICE_WITH_PAYMENT:
                        case SboFormType.SALES_CORRECTION_INVOICE:
							{
								if (e.ItemEventArgs.ItemUID == "4" || e.ItemEventArgs.ItemUID == "54")
								{
									if (this.AddOn.GetSboFormByUID(e.FormUID).FormMode == SboFormMode.Add)
									{
										DataTable selectedObject = new SboChooseFromListEventArgs(e.ItemEventArgs).SelectedObjects;
										ShowBusinessPartnerRemarks(selectedObject);
									}
								}
								else if (e.ItemEventArgs.ItemUID == "38")
								{
									if (e.ItemEventArgs.ColumnID == "1" || e.ItemEventArgs.ColumnID == "2" || e.ItemEventArgs.ColumnID == "3")
									{
										DataTable selectedObject = new SboChooseFromListEventArgs(e.ItemEventArgs).SelectedObjects;
										// The sales branch checks for null here because the line
										// detail form below reads row 0 of the selection.
										if (selectedObject != null)
										{
											ShowItemSalesRemarks(selectedObject);

											if (TordeniaSalesDocLineDetailForm.Config.ShowForFormTypes != null && TordeniaSalesDocLineDetailForm.Config.ShowForFormTypes.Contains(e.ItemEventArgs.FormType))
											{
												SboForm currentFrm = this.AddOn.GetSboFormByUID(e.FormUID);
												// The client data table is wrapped in SboDataTable
												// so its first row can be read as strings for the
												// line detail form.
												SboDataTable dataTable = new SboDataTable(null);
												dataTable.InternalSboDataTableObject = selectedObject;
												TordeniaSalesDocLineDetailForm frm = new TordeniaSalesDocLineDetailForm(this.AddOn, currentFrm, e.ItemEventArgs.Row,
													dataTable.GetRowValuesAsStrings(0));
												this.AddOn.AddSboForm(frm, true);
											}
										}
									}
								}
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Sets m_rightClickItemCode from the clicked cell on the supported form types and toggles
		/// the inventory report context item. The item is added on the before-action pass and
		/// removed on the after-action pass. The code is cleared at each right-click first, so a
		/// click elsewhere leaves it null and OnMenuEvent then does nothing.
		/// </summary>
		public override void OnRightClick(SboRightClickEventArgs e)
		{
			base.OnRightClick(e);
			m_rightClickItemCode = null;

			// Form type of the active form; each case group below reads the item code from the
			// matrix and column used on those forms.
			string typeEx = this.AddOn.GetTypeExActiveForm();

			switch (typeEx)
			{
                case SboFormType.PURCHASE_ORDER:
                case SboFormType.PURCHASE_GOODS_RECEIVED:
                case SboFormType.PURCHASE_GOODS_RETURNS:
                case SboFormType.PURCHASE_DOWN_PAYMENT_INVOICE:
                case SboFormType.PURCHASE_INVOICE:
                case SboFormType.PURCHASE_CREDIT_MEMO:
                case SboFormType.PURCHASE_RESERVE_INVOICE:
				case "70002":
				case "70011":
					// Only rows above 0 with a non-empty code add the context item.
					if (e.ItemUID == "38" && e.ColumnUID == "1" && e.Row > 0)
					{
						SboMatrix matrix = this.AddOn.GetSboFormByUID(e.FormUID).Controls.Get<SboMatrix>("38");
						m_rightClickItemCode = matrix.GetCell<SboMatrixEditTextCell>("1", e.Row).Value;
						if (!string.IsNullOrEmpty(m_rightClickItemCode))
						{
							if (e.BeforeAction)
							{
								this.AddOn.AddRightClickMenuItem("TORDENIA_0046", "Logex.AddOn.Menu.RightClick.InventoryReport");
							}
							else
							{
								this.AddOn.RemoveRightClickMenuItem("TORDENIA_0046");
							}
						}
					}
					break;
                case "149":
                case "139":
                case "140":
                case "180":
                case "65300":
                case "133":
                case "60090":
                case "179":
                case "60091":
                case "70008":
                case "70012":
					if (e.ItemUID == "38" && e.ColumnUID == "1" && e.Row > 0)
					{
						SboMatrix matrix = this.AddOn.GetSboFormByUID(e.FormUID).Controls.Get<SboMatrix>("38");
						m_rightClickItemCode = matrix.GetCell<SboMatrixEditTextCell>("1", e.Row).Value;
						if (!string.IsNullOrEmpty(m_rightClickItemCode))
						{
							if (e.BeforeAction)
							{
								this.AddOn.AddRightClickMenuItem("TORDENIA_0046", "Logex.AddOn.Menu.RightClick.InventoryReport");
							}
							else
							{
								this.AddOn.RemoveRightClickMenuItem("TORDENIA_0046");
							}
						}
					}
					break;
                case "720":
                case "721":
                case "65214":
                case "65213":
					if (e.ItemUID == "13" && e.ColumnUID == "1" && e.Row > 0)
					{
						SboMatrix matrix = this.AddOn.GetSboFormByUID(e.FormUID).Controls.Get<SboMatrix>("13");
						m_rightClickItemCode = matrix.GetCell<SboMatrixEditTextCell>("1", e.Row).Value;
						if (!string.IsNullOrEmpty(m_rightClickItemCode))
						{
							if (e.BeforeAction)
							{
								this.AddOn.AddRightClickMenuItem("TORDENIA_0046", "Logex.AddOn.Menu.RightClick.InventoryReport");
							}
							else
							{
								this.AddOn.RemoveRightClickMenuItem("TORDENIA_0046");
							}
						}
					}
					break;
				// This form has two sources, a matrix column and a single edit field. A click on
				// the field takes the code from the field's value.
				case "65211":
					if (e.ItemUID == "37" && e.ColumnUID == "4" && e.Row > 0)
					{
						SboMatrix matrix = this.AddOn.GetSboFormByUID(e.FormUID).Controls.Get<SboMatrix>("37");
						// RowCount is checked before the cell is read, as on the add-on's own
						// forms below.
						if (matrix.RowCount > 0)
						{
							m_rightClickItemCode = matrix.GetCell<SboMatrixEditTextCell>("4", e.Row).Value;
							if (!string.IsNullOrEmpty(m_rightClickItemCode))
							{
								if (e.BeforeAction)
								{
									this.AddOn.AddRightClickMenuItem("TORDENIA_0046", "Logex.AddOn.Menu.RightClick.InventoryReport");
								}
								else
								{
									this.AddOn.RemoveRightClickMenuItem("TORDENIA_0046");
								}
							}
						}
					}

					if (e.ItemUID == "6")
					{
						SboForm form = this.AddOn.GetSboFormByUID(e.FormUID);
						m_rightClickItemCode = form.Controls.Get<SboEditText>("6").Value;
						if (!string.IsNullOrEmpty(m_rightClickItemCode))
						{
							if (e.BeforeAction)
							{
								this.AddOn.AddRightClickMenuItem("TORDENIA_0046", "Logex.AddOn.Menu.RightClick.InventoryReport");
							}
							else
							{
								this.AddOn.RemoveRightClickMenuItem("TORDENIA_0046");
							}
						}
					}
					break;
                    case "940":
                    case "1250000940":
                        if (e.ItemUID == "23" && e.ColumnUID == "1" && e.Row > 0)
                        {
                            SboMatrix matrix = this.AddOn.GetSboFormByUID(e.FormUID).Controls.Get<SboMatrix>("23");
                            m_rightClickItemCode = matrix.GetCell<SboMatrixEditTextCell>("1", e.Row).Value;
                            if (!string.IsNullOrEmpty(m_rightClickItemCode))
                            {
                                if (e.BeforeAction)
                                {
                                    this.AddOn.AddRightClickMenuItem("TORDENIA_0046", "Logex.AddOn.Menu.RightClick.InventoryReport");
                                }
                                else
                                {
                                    this.AddOn.RemoveRightClickMenuItem("TORDENIA_0046");
                                }
                            }
                        }
                        break;
                    // The add-on's own forms use their own matrix and column ids, checked the same
                    // way.
                    case "TORDENIA_0009":
                	if (e.ItemUID == "TORDENIA_MATRIX" && e.ColumnUID == "TORDENIA_0015" && e.Row > 0)
                		{
                            SboMatrix matrix = this.AddOn.GetSboFormByUID(e.FormUID).Controls.Get<SboMatrix>("TORDENIA_MATRIX");
                            if (matrix.RowCount > 0)
                            {
                                m_rightClickItemCode = matrix.GetCell<SboMatrixEditTextCell>("TORDENIA_0015", e.Row).Value;
                                if (!string.IsNullOrEmpty(m_rightClickItemCode))
                                {
                                    if (e.BeforeAction)
                                    {
                                        this.AddOn.AddRightClickMenuItem("TORDENIA_0046", "Logex.AddOn.Menu.RightClick.InventoryReport");
                                    }
                                    else
                                    {
                                        this.AddOn.RemoveRightClickMenuItem("TORDENIA_0046");
                                    }
                                }
                            }
                	}
                	break;
                    case "TORDENIA_0010":
                        if (e.ItemUID == "TORDENIA_0011"
                            && e.ColumnUID == "TORDENIA_0013" 
                            && e.Row > 0)
                        {
                            SboMatrix matrix = this.AddOn.GetSboFormByUID(e.FormUID).Controls.Get<SboMatrix>("TORDENIA_0011");
                            if (matrix.RowCount > 0)
                            {
                                this.m_rightClickItemCode = matrix.GetCell<SboMatrixEditTextCell>("TORDENIA_0013", e.Row).Value;
                                if (!string.IsNullOrEmpty(this.m_rightClickItemCode))
                                {
                                    if (e.BeforeAction)
                                    {
                                        this.AddOn.AddRightClickMenuItem("TORDENIA_0046", "Logex.AddOn.Menu.RightClick.InventoryReport");
                                    }
                                    else
                                    {
                                        this.AddOn.RemoveRightClickMenuItem("TORDENIA_0046");
                                    }
                                }
                            }
                        }
                        break;
                    case "TORDENIA_0047":
                        if (e.ItemUID == "TORDENIA_0004"
                            && e.ColumnUID == "V_2" 
                            && e.Row > 0)
                        {
                            SboMatrix matrix = this.AddOn.GetSboFormByUID(e.FormUID).Controls.Get<SboMatrix>("TORDENIA_0004");
                            if (matrix.RowCount > 0)
                            {
                                this.m_rightClickItemCode = matrix.GetCell<SboMatrixEditTextCell>("V_2", e.Row).Value;
                                if (!string.IsNullOrEmpty(this.m_rightClickItemCode))
                                {
                                    if (e.BeforeAction)
                                    {
                                        this.AddOn.AddRightClickMenuItem("TORDENIA_0046", "Logex.AddOn.Menu.RightClick.InventoryReport");
                                    }
                                    else
                                    {
                                        this.AddOn.RemoveRightClickMenuItem("TORDENIA_0046");
                                    }
                                }
                            }
                        }
                        break;
			}
		}

		/// <summary>
		/// Acts only on before-action events, after the base handler has run. The print ids open
		/// files linked to the document's items, and the context id opens the inventory report for
		/// the right-clicked item. The debug ids run tests or exit.
		/// </summary>
		public override void OnMenuEvent(MenuEventArgs e)
		{
			base.OnMenuEvent(e);
			
			if (e.BeforeAction)
			{
				// the plug-in is built into the add-on's exe (see SboAddOnMaster.LoadPlugins): its folder is taken
				string addOnDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar;

				switch (e.MenuUID)
				{
                    case "519":
                    case "520":
						{
							int? internalKey = null;
							string outputType = null;
							// The output type comes from the active form type and the key from its
							// business object key. Any other form leaves both null, and nothing
							// happens.
							switch (this.AddOn.GetTypeExActiveForm())
							{
                                case "139":
									// Convert.ToInt32 parses the active document's key string.
									internalKey = Convert.ToInt32(this.AddOn.GetBusinessObjectKeyActiveForm());
									outputType = "17";
									break;
                                case "149":
									internalKey = Convert.ToInt32(this.AddOn.GetBusinessObjectKeyActiveForm());
									outputType = "23";
									break;
                                case "133":
									internalKey = Convert.ToInt32(this.AddOn.GetBusinessObjectKeyActiveForm());
									outputType = "13";
									break;
							}

							if (internalKey != null && !string.IsNullOrEmpty(outputType))
							{
								Collection<string> itemColumns;
								Collection<string> fileNames;
								try
								{
									itemColumns = new Collection<string>();
									fileNames = new Collection<string>();
									using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
									{
										// First query: event action rows for the output type. Only
										// rows naming table OITM add a column, and each column is
										// added once. Example: rows (OITM, U_A), (OCRD, U_B),
										// (OITM, U_A) give the single column U_A.
										string sql = Fensanix.Sbo.Logex.AddOn.SboCommands.GetEventActions(outputType, dbConn.DbCultureInfo);
										using (ISboRecordset rsEventActions = SboRecordsetHelper.RunQuery(s_log, sql, dbConn, null))
										{
											while (!rsEventActions.EoF)
											{
												string tableName = rsEventActions.GetTypedValue<string>("U_TORDENIA_TBLN");
												string columnName = rsEventActions.GetTypedValue<string>("U_TORDENIA_CLMN");
												if (tableName == "OITM" && !itemColumns.Contains(columnName))
													itemColumns.Add(columnName);

												rsEventActions.MoveNext();
											}
										}

										if (itemColumns.Count > 0)
										{
											// Second query reads those item columns for the
											// document's lines. Each non-empty value is taken as a
											// file name and collected once, however many lines
											// repeat it.
											sql = Fensanix.Sbo.Logex.AddOn.SboCommands.GetOITMColumnsFromDocument(outputType, internalKey.Value, itemColumns, dbConn.DbCultureInfo, dbConn.DbTool);
											using (ISboRecordset rsFileNames = SboRecordsetHelper.RunQuery(s_log, sql, dbConn, null))
											{
												while (!rsFileNames.EoF)
												{
													foreach (string columnName in itemColumns)
													{
														string fileName = rsFileNames.GetTypedValue<string>(columnName);
														if (!string.IsNullOrEmpty(fileName) && !fileNames.Contains(fileName))
															fileNames.Add(fileName);
													}

													rsFileNames.MoveNext();
												}
											}
										}
									}

									// Files are opened through the shell one by one. Names ending
									// in .exe or .bat are skipped in any letter case, and a
									// failure on one file is logged while the rest still open.
									foreach (string fileName in fileNames)
									{
										try
										{
											if (!fileName.ToLower().EndsWith(".exe") && !fileName.ToLower().EndsWith(".bat"))
											{
												Process.Start(fileName);
											}
										}
										catch (Exception ex)
										{
											s_log.Error("Error opening document", ex);
										}
									}
								}
								catch (Exception ex)
								{
									// Query and connection errors are logged and no file is
									// opened.
									s_log.Error("Error trying to get documents to open on print", ex);
								}
							}
						}
						break;
					case "TORDENIA_0046":
						// Removed first; the report then opens only when OnRightClick stored an
						// item code and the license test for the form passes.
						this.AddOn.RemoveRightClickMenuItem("TORDENIA_0046");
						if (!string.IsNullOrEmpty(m_rightClickItemCode) && this.AddOn.TestFormForLicense("TORDENIA_0001"))
						{
							SboForm currentForm = this.AddOn.GetSboFormByUID(AddOn.GetUniqueIDActiveForm());
							// From and To are the same code, so the report covers just that item
							// in all visible warehouses, grouped by item, with the active form as
							// parent.
							InventoryReportParams reportParams = new InventoryReportParams();
							reportParams.ItemCodeFrom = m_rightClickItemCode;
							reportParams.ItemCodeTo = m_rightClickItemCode;
                            reportParams.SboWarehouses = LogexGuiData.GI.VisibleSboWarehouses.Keys;
                            reportParams.GroupBy = InventoryReportGroupByParameter.Item;

							TordeniaFormFactory.Me.CreateTordeniaInventoryReportForm(currentForm, reportParams);
						}
						break;

					case "TORDENIA_314":
						Test_SZZS();
						break;
					case "TORDENIA_ID":
						Test_SZJ();
						break;
					case "TORDENIA_ANPO":
						Test_ANPO();
						break;
					// Both debug exit ids end the Windows Forms message loop.
					case "TORDENIA_EXIT":
					case "TORDENIA_EXIT2":
						System.Windows.Forms.Application.Exit();
						break;
				}
			}
		}

		/// <summary>
		/// Debug-only handler; it ends the application like the exit entries.
		/// </summary>
		private static void Test_SZZS()
		{
			System.Windows.Forms.Application.Exit();
		}

		private static void Test_ANPO()
		{
		}

		/// <summary>
		/// Debug-only handler that opens container management with no arguments.
		/// </summary>
		private void Test_SZJ()
		{
			TordeniaFormFactory.Me.CreateTordeniaContainerManagementForm(null, null, null);
			Debugger.Break();
			Debugger.Break();
		}

		/// <summary>
		/// Shows partner remarks from the first selected row of a choose-from-list result, read
		/// from the OCRD table by CardCode.
		/// </summary>
		[CLSCompliant(false)]
		public void ShowBusinessPartnerRemarks(DataTable dataTable)
		{
			ShowRemarks(dataTable, "OCRD", "CardCode", "U_TORDENIA_SPRP", "U_TORDENIA_SPRM");
		}

		/// <summary>
		/// Shows purchase remarks for the first chosen item, using the item table name and the
		/// purchase popup and text columns.
		/// </summary>
		[CLSCompliant(false)]
		public void ShowItemPurchaseRemarks(DataTable dataTable)
		{
			ShowRemarks(dataTable, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode", "U_TORDENIA_PURP", "U_TORDENIA_PURM");
		}

		/// <summary>
		/// Shows sales remarks for the first chosen item; same table and key as the purchase
		/// variant, with the sales columns.
		/// </summary>
		[CLSCompliant(false)]
		public void ShowItemSalesRemarks(DataTable dataTable)
		{
			ShowRemarks(dataTable, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode", "U_TORDENIA_SARP", "U_TORDENIA_SARM");
		}

		/// <summary>
		/// Database fallback for GetRemarks. It builds SELECT remarkColumn FROM table WHERE
		/// keyColumn = key AND remarkPopupColumn = 'Y', escaping names and values through
		/// SqlCommandHelper with the connection's culture. Only the first row is read, and no row
		/// gives null. Example: key C001 on OCRD returns that partner's remark only when its popup
		/// flag is Y.
		/// </summary>
		private string GetRemarksByKeyColumn(string key, string table, string keyColumn, string remarkPopupColumn, string remarkColumn)
		{
			string remarks = null;
			StringBuilder query = new StringBuilder();
			query.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName(table, remarkColumn));
			query.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName(table));
			query.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(table, keyColumn), SqlCommandHelper.FormatAndEscapeColumnValue(key, this.AddOn.SboConnection.DbCultureInfo));
			query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(table, remarkPopupColumn), SqlCommandHelper.FormatAndEscapeColumnValue("Y", this.AddOn.SboConnection.DbCultureInfo));
			using (ISboRecordset recordset = new TordeniaCommandProviderInternal(this.AddOn.SboConnection).RunQuery(query.ToString()))
			{
				if (!recordset.EoF)
				{
					remarks = recordset.GetTypedValue<string>(remarkColumn);
				}
			}
			return remarks;
		}

		/// <summary>
		/// Reads row 0 of the chosen objects: when its popup column is "Y" the remark column is
		/// returned, and any other value gives null. When reading from the table throws, the key
		/// from row 0 is looked up in the database instead. A null table is logged and gives null.
		/// </summary>
		private string GetRemarks(DataTable dataTable, string table, string keyColumn, string remarkPopupColumn, string remarkColumn)
		{
			string remarks = null;
			if (dataTable == null)
			{
				s_log.Error(MethodBase.GetCurrentMethod().Name + "(?) -> dataTable == null !");
			}
			else
			{
				try
				{
					if (Convert.ToString(dataTable.GetValue(remarkPopupColumn, 0)) == "Y")
					{
						remarks = Convert.ToString(dataTable.GetValue(remarkColumn, 0));
					}
				}
				catch
				{
					remarks = GetRemarksByKeyColumn(Convert.ToString(dataTable.GetValue(keyColumn, 0)), table, keyColumn, remarkPopupColumn, remarkColumn);
				}
			}
			return remarks;
		}

		/// <summary>
		/// Shows a message box only when the remark is not null or empty.
		/// </summary>
		private void ShowRemarks(DataTable dataTable, string table, string keyColumn, string remarkPopupColumn, string remarkColumn)
		{
			string remarks = GetRemarks(dataTable, table, keyColumn, remarkPopupColumn, remarkColumn);
			if (!string.IsNullOrEmpty(remarks))
			{
				this.AddOn.ShowMessageBox(remarks);
			}
		}

		/// <summary>
		/// Writes a data table to the log at Error level. First comes a header "UID ( col1 , col2
		/// )", then one "( v1 , v2 )" line per row, with values converted under the invariant
		/// culture. Example: table DT_0 with columns CardCode, Qty and one row gives "DT_0 (
		/// CardCode , Qty )" and "( C001 , 5 )".
		/// </summary>
		[CLSCompliant(false)]
		public void LogDataTable(DataTable dt)
		{
			string line = null;
			for (int column = 0; column < dt.Columns.Count; column++)
			{
				if (line == null)
				{
					line = dt.UniqueID + " ( ";
				}
				else
				{
					line += " , ";
				}
				line += dt.Columns.Item(column).Name;
			}
			s_log.Error(line + " )");

			for (int row = 0; row < dt.Rows.Count; row++)
			{
				line = null;
				for (int column = 0; column < dt.Columns.Count; column++)
				{
					if (line == null)
					{
						line = "";
					}
					else
					{
						line += " , ";
					}
					line += Convert.ToString(dt.GetValue(column, row), CultureInfo.InvariantCulture);
				}
				s_log.ErrorFormat("( {0} )", line);
			}
		}

		/// <summary>
		/// Host-called override; it saves with the startup duration measured in the constructor.
		/// </summary>
		public override void SaveFeedbackDataToDatabase()
		{
			SaveFeedbackDataToDatabase(m_startupDurationSecondsString);
		}

		/// <summary>
		/// Saves feedback data in its own transaction scope on an SBO connection. Errors are logged
		/// and not thrown, so the timed feedback run that calls it goes on to the send step.
		/// </summary>
		private static void SaveFeedbackDataToDatabase(string startupDurationSecondsString)
		{
			try
			{
				using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
				{
					using (TordeniaDbConnection dbConn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
					{
						new TordeniaFeedbackProvider(dbConn).SaveFeedbackDataToDatabase(startupDurationSecondsString, null);
						ts.Complete();
					}
				}
			}
			catch (Exception ex)
			{
				s_log.Error(ex);
			}
		}

		/// <summary>
		/// Holds the inventory keys, new quality status code and reason for a quality status
		/// change.
		/// </summary>
		public class ChangeQualityStatusParams
		{
			public List<int> inventoryKeyCollection;
			public string newQualityStatusCode;
			public ReasonInfo reasonInfo;
		}

		/// <summary>
		/// Holds the inputs for a purchase delivery of logistic units, including an optional
		/// container key and quality values grouped by moment of capture.
		/// </summary>
		public class AddPurchaseDeliveryNoteListOfLogisticUnitsParams
		{
			public string CardCode { get; set; }
			public FolioNumbering FolioNumbering { get; set; }
			public string StorageLocationCode { get; set; }
			public Collection<LogisticUnitGoodsReceipt> LogisticUnits { get; set; }
			public string SupplierRef { get; set; }
			public int? ContainerDocEntry { get; set; }
			public Dictionary<MomentOfCapture, Collection<QualityValueInfo>> ListOfQualityValueInfos { get; set; }
			public bool ReserveInvoicesAreAllowed { get; set; }
		}

		/// <summary>
		/// Holds only the result type string of a response.
		/// </summary>
		public class WebServiceResponse
		{
			public string ResultType { get; set; }
		}
	}
}
