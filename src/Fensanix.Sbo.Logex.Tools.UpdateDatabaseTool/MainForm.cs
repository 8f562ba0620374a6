/*
 * Runs a database update tool for a chosen connection. The connection names come from the
 * installer's connection strings, and a preset name can be selected from the command line. Start
 * copies the checkbox states into an updater parameter object, locks the controls and starts a
 * worker thread. That thread runs up to three stages in a fixed order: upgrade the database,
 * update the localizations (including custom XML keys), and show the add-on uploader. All output
 * goes through ConsoleWrite, which passes text to the UI thread, logs it and uses a leading or
 * trailing carriage return to overwrite the last line. In silent mode questions are answered
 * automatically, the run starts once the form is shown, and the form closes with exit code 0 or 1.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Transactions;
using System.Windows.Forms;

using Fensanix.Foundation;
using Fensanix.Foundation.CommandLine;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data.Utilities;
using PVUP = Fensanix.Sbo.Logex.Data.Providers.TordeniaDbVersionUpdaterProvider;


namespace Fensanix.Sbo.Logex.Tools.UpdateDatabaseTool
{
	public partial class MainForm : Fensanix.Foundation.WinGui.Sbo.Form
	{
		#region Member variables
		/// <summary>
		/// Filled by ParseArgs before any control exists; FillComboBoxValues reads its
		/// ConnectionStringName to preselect a connection, and its Silent value is copied into
		/// m_isSilent.
		/// </summary>
		private CommandLineSettings_UpdateDatabaseTool m_settings;
		private static readonly Fensanix.Foundation.Diagnostics.ILog s_log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Stays false when argument parsing fails, because ParseArgs returns before copying the
		/// setting. When true, questions answer Y, input answers CONFIRM, popups are written to the
		/// output box, and the form starts and closes on its own.
		/// </summary>
		private bool m_isSilent;

		// InputParameters
		private Fensanix.Sbo.Logex.Data.Providers.TordeniaDbVersionUpdaterProvider.TordeniaDbVersionUpdaterParameters m_dbVersionUpdaterParameters;

		// Concurrency
		private Thread m_mainThread;
		private static string customLocalizationFolderName = "Custom.Localizations";
		/// <summary>
		/// Folder next to the executable; only the first file that Directory.GetFiles returns from
		/// it is imported as custom localizations.
		/// </summary>
		private static string localizationDirectory = System.IO.Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), customLocalizationFolderName);

		/// <summary>
		/// Stored by updateProv_AskQuestion so that the parameterless AskYesNoQuestion overload can
		/// repeat the last question.
		/// </summary>
		private string m_lastQuestionAsked;
		/// <summary>
		/// Stored by updateProv_ShowPopup so that the parameterless ShowPopup overload can show the
		/// last popup again.
		/// </summary>
		private string m_lastPopupRequested;
		/// <summary>
		/// Set when a written text ends with a carriage return; the next write then blanks the last
		/// output line first, so progress text overwrites itself in place.
		/// </summary>
		private bool m_mustDeleteNextLine;
		#endregion

		public MainForm(string[] args)
		{
			// Must come first so that m_settings exists before FillComboBoxValues reads it; a
			// status message from a parse error finds m_txtStatusBar still null and is only
			// logged.
			ParseArgs(args);

			InitializeComponent();
			// Mono's drop-down list raises no TextChanged when an item is selected; its index change
			// enables Start and the options the same way.
			m_cmbConnection.SelectedIndexChanged += m_cmbConnection_TextChanged;
			// Runs after InitializeComponent so the combo exists; choosing the preset item here
			// raises the combo's change handlers, which enable Start and the options before
			// OnShown checks SelectedItem.
			FillComboBoxValues();
		}

		private void ParseArgs(string[] args)
		{
			m_settings = new CommandLineSettings_UpdateDatabaseTool();
			if (!Parser.ParseArgumentsWithUsageWithErrorMessage(args, m_settings))
			{
				s_log.Error("There were errors when parsing the command line parameters of the application!");
				SetStatusBarText_ThreadSafe("Errors");
				return;
			}

			// Reached only when parsing succeeded.
			m_isSilent = m_settings.Silent;
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// The combo lists names from InstallerHelper, but PerformDatabaseUpdate and the database
		/// label look names up in ConfigurationManager.ConnectionStrings. A name missing there is
		/// reported as not found when the run starts.
		/// </summary>
		private void FillComboBoxValues()
		{
			try
			{
				m_cmbConnection.Items.Clear();
				// Get ConnectionStrings for new ConfigFile
				foreach (System.Configuration.ConnectionStringSettings connectionString in Fensanix.Sbo.Logex.Data.Utilities.InstallerHelper.GetConnectionStrings())
				{
					m_cmbConnection.Items.Add(connectionString.Name);
				}

				// The preset name is selected only when it matches an item exactly; otherwise
				// nothing is selected and a silent run does not start.
				if (!string.IsNullOrEmpty(m_settings.ConnectionStringName) && m_cmbConnection.Items.Contains(m_settings.ConnectionStringName))
				{
					m_cmbConnection.SelectedItem = m_settings.ConnectionStringName;
				}

			}
			catch (Exception ex)
			{
				// If an exception occurs partway, the combo keeps the items added so far.
				string msg = "Connection String(s) can not be parsed.";
				s_log.Error(msg, ex);
				SetStatusBarText_ThreadSafe(msg);
				return;
			}

		}

		private void m_btnStart_Click(object sender, EventArgs e)
		{
			// A new object is filled on every click, so each run uses the checkbox states at the
			// moment Start was pressed.
			m_dbVersionUpdaterParameters = new PVUP.TordeniaDbVersionUpdaterParameters();

			m_dbVersionUpdaterParameters.UpgradeDatabase = m_chbUpgradeDB.Checked;
			m_dbVersionUpdaterParameters.CreateUDFs = m_chbCreateUDFs.Checked;
			m_dbVersionUpdaterParameters.UpdateLocalizations = m_chbUpdateLocalizations.Checked;
			m_dbVersionUpdaterParameters.UpdateAddOnFiles = m_chbUpdateAddOnFiles.Checked;
			m_dbVersionUpdaterParameters.ForceToInstallTransactionNotification = m_chbForceInstallTransactionNotification.Checked;
			

			SetControlsEnabled(false);
			m_txtMainOutput.Clear();
			m_txtStatusBar.Clear();

			// Posting the call puts the thread start after this handler returns on the UI thread;
			// the same path is taken when OnShown calls this handler in silent mode.
			BeginInvoke(new System.Windows.Forms.MethodInvoker(this.PerformDatabaseUpdate_Thread));
		}

		private void SetControlsEnabled(bool enabled)
		{
			m_btnStart.Enabled = enabled;
			m_cmbConnection.Enabled = enabled;
			m_chbUpgradeDB.Enabled = enabled;
			// Creating UDFs and forcing the reinstall only apply together with an upgrade, so
			// these two follow the upgrade box, as in m_chbUpgradeDB_CheckedChanged.
			m_chbCreateUDFs.Enabled = (enabled && m_chbUpgradeDB.Checked);
			m_chbUpdateLocalizations.Enabled = enabled;
			m_chbUpdateAddOnFiles.Enabled = enabled;
			m_chbForceInstallTransactionNotification.Enabled = enabled && m_chbUpgradeDB.Checked;
		}

		private void PerformDatabaseUpdate_Thread()
		{
			ThreadStart threadStart = new ThreadStart(this.PerformDatabaseUpdate);
			// The thread is kept so that MainForm_FormClosed can abort it.
			m_mainThread = new Thread(threadStart);
			m_mainThread.Start();
		}

		/// <summary>
		/// Runs on the worker thread. If UpdateToLatestVersion returns false, the return inside try
		/// skips the localization and add-on stages; successful stays false, so finally reports
		/// failure and sets exit code 1.
		/// </summary>
		private void PerformDatabaseUpdate()
		{			
			bool successful = false;

			ConsoleWriteLine("Starting the database management tool...");
			s_log.Info("Starting the database management tool...");

			try
			{
				// The handler is removed before the add-on stage and again in finally, which
				// covers the paths that return or throw earlier; removing a delegate that is not
				// attached has no effect.
				AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(Fensanix.Sbo.Logex.Data.Providers.TordeniaGeneralProviderBase.CurrentDomain_AssemblyResolve);

				// Reading the combo needs the UI thread, so this call blocks until Invoke returns
				// its text.
				string connectionAlias = GetSelectedConnectionString_ThreadSafe();

				ConnectionStringSettings connectionString = ConfigurationManager.ConnectionStrings[connectionAlias];
				if (connectionString == null)
				{
					this.ShowError(connectionAlias + " is not found in the ConnectionStrings section! Cannot connect to SAP Business One!");
					SetStatusBarText_ThreadSafe("Errors");
					return;
				}


				string connectionStr = connectionString.ConnectionString;

				// The same string is used by the connection manager for the direct connections of
				// the localization stage, and by the add-on uploader.
				TordeniaDbConnectionMgr.GI.SetConnectionSource(connectionStr);

				using (SboConnection sboConnection = new SboConnection(connectionStr))
				{
					ConsoleWriteLine();
					ConsoleWriteLine("\tAlias = {0}", connectionString.Name);
					ConsoleWriteLine();
					ConsoleWriteLine("\tCompanyDB = {0}", sboConnection.ConnectionStringObject.CompanyDB);
					ConsoleWriteLine();

					// Each flag is turned into "Y" or "N" and then tested with a case-insensitive
					// prefix check, so true gives "Y" and the stage runs; the localization and
					// add-on stages use the same pattern.
					string updateDB = m_dbVersionUpdaterParameters.UpgradeDatabase ? "Y" : "N";
					if (updateDB.StartsWith("Y", true, CultureInfo.InvariantCulture))
					{
						ConsoleWriteLine("Trying to upgrade the database to the latest version...");
						s_log.Info("Trying to upgrade the database to the latest version...");

						// The connection is opened only for an upgrade; the using block disposes
						// it either way before the localization stage.
						sboConnection.Open();
						SboHelper.SboUsername = sboConnection.SboUserName;

						// Upgrades db + prepares udfs
						PVUP updateProv = new PVUP(sboConnection, m_dbVersionUpdaterParameters);
						updateProv.AskQuestion += new EventHandler<AskQuestionEventArgs>(updateProv_AskQuestion);
						updateProv.GetInput += new EventHandler<GetInputEventArgs>(updateProv_GetInput);
						updateProv.AfterAskQuestion += updateProv_AfterAskQuestion;
						updateProv.ConsoleWriteLineEvent += new EventHandler<StringFormatEventArgs>(updateProv_ConsoleWriteLine);
						updateProv.ConsoleWriteEvent += new EventHandler<StringFormatEventArgs>(updateProv_ConsoleWrite);
						updateProv.ShowPopup += new EventHandler<StringFormatEventArgs>(updateProv_ShowPopup);

						if (!updateProv.UpdateToLatestVersion())
						{
							ConsoleWriteLine("\r\nThe database upgrade is stopped!\r\n");
							s_log.Info("The database upgrade is stopped!");
							return;
						}
						else
						{
							ConsoleWriteLine("\r\nThe database is upgraded to the latest version!\r\n");
							s_log.Info("The database is upgraded to the latest version!");
						}
					}
				}

				string updateLocalization = m_dbVersionUpdaterParameters.UpdateLocalizations ? "Y" : "N";
				if (updateLocalization.StartsWith("Y", true, CultureInfo.InvariantCulture))
				{

					using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection(false))
					{
						s_log.Info("Start updating the localizations...");
						ConsoleWriteLine(string.Format("{0} - Start updating the localizations...", DateTime.Now));
						// Each progress message from the provider is written to the output with
						// the current time in front.
						Fensanix.Sbo.Logex.Data.Providers.TordeniaDbVersionUpdaterProvider.AddUpdateLocalizations(tordeniaDbConnection, delegate (string msg)
						{
							ConsoleWriteLine("{0} - {1}", DateTime.Now, msg);
						});
						s_log.Info("\r\nThe localizations are updated!");
						ConsoleWriteLine(string.Format("{0} - The localizations are updated!", DateTime.Now));
					}
					if (Directory.Exists(localizationDirectory) && Directory.GetFiles(localizationDirectory).Length > 0)
					{
						var firstLocalizationFile = Directory.GetFiles(localizationDirectory)[0];
						s_log.Info("Start updating the custom localizations...");
						ConsoleWriteLine(string.Format("{0} - Start updating the custom localizations...", DateTime.Now));
						try
						{
							var reader = new System.Xml.XmlTextReader(firstLocalizationFile);
							// With no resolver, the reader fetches no external DTDs or entities
							// that the file refers to.
							reader.XmlResolver = null;
							// Every delete and add for the file commits together only if Complete
							// is reached; an exception leaves the scope without Complete, so
							// disposing it rolls the changes back. The error is then logged and
							// the run continues.
							using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
							{
								using (TordeniaDbConnection tordeniaDbConnection = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection(false))
								{
									TordeniaLocalizationKeyProvider localizationKeyProvider = new TordeniaLocalizationKeyProvider(tordeniaDbConnection);
									// MoveToContent skips whitespace and other non-content nodes.
									// Deserialize consumes a whole TordeniaLocalizationKey element
									// and moves the reader past it, so only the other branch needs
									// Read to advance.
									while (!reader.EOF)
									{
										if (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "TordeniaLocalizationKey")
										{
											var mySerializer = new System.Xml.Serialization.XmlSerializer(typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaLocalizationKey));
											using (Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaLocalizationKey localizationKey = (Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaLocalizationKey)mySerializer.Deserialize(reader))
											{
												// A stored key with the same key and application
												// type code is deleted and the file's version added,
												// so the file replaces matching keys instead of
												// adding duplicates.
												using (Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaLocalizationKey dbLocalizationKey = localizationKeyProvider.GetLocalizationKeyByLocalizationKey(localizationKey.LocalizationKey, localizationKey.ApplicationTypeCode, null))
												{
													if (dbLocalizationKey != null)
													{
														localizationKeyProvider.DeleteBO(dbLocalizationKey);
													}

													localizationKeyProvider.AddBO(localizationKey);
												}
											}
										}
										else
										{
											reader.Read();
										}
									}

									reader.Close();
								}

								scope.Complete();
							}
						}
						catch (Exception ex)
						{
							s_log.Error("An unexpected error occured when running update custom localizations ", ex);
							ConsoleWriteLine(string.Format("Error: {0}", ex.Message));
						}
						s_log.Info("\r\nThe custom localizations are updated!");
						ConsoleWriteLine(string.Format("{0} - The custom localizations are updated!", DateTime.Now));
					}
				}


				AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(Fensanix.Sbo.Logex.Data.Providers.TordeniaGeneralProviderBase.CurrentDomain_AssemblyResolve);
				string updateAddOnFiles = m_dbVersionUpdaterParameters.UpdateAddOnFiles ? "Y" : "N";
				if (updateAddOnFiles.StartsWith("Y", true, CultureInfo.InvariantCulture))
				{
					// The uploader form is made and shown on the UI thread (Mono's forms are not safe on
					// this worker); Invoke blocks this worker thread until the uploader form is closed.
					Invoke(new System.Windows.Forms.MethodInvoker(() =>
					{
						// The uploader gets the connection string from the chosen entry, and the
						// silent flag carries over so it can run without prompts.
						AddOnUploaderForm aouf = new AddOnUploaderForm(connectionStr);
						aouf.Silent = m_isSilent;
						aouf.ShowDialog(this);
					}));
				}

				// Reached only when every selected stage finished without throwing or returning
				// early.
				successful = true;
			}
			catch (Exception ex)
			{
				s_log.Error("An unexpected error occured when running upgrade database tools ", ex);
				ConsoleWriteLine();
				ConsoleWriteLine(string.Format("Error: {0}", ExceptionHelper.Format(ExceptionHelper.Content.MessageDetailsAndLastInner, ex, CultureInfo.InvariantCulture)));
				successful = false;
			}
			finally
			{
				AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(Fensanix.Sbo.Logex.Data.Providers.TordeniaGeneralProviderBase.CurrentDomain_AssemblyResolve);
				if (successful)
				{
					ConsoleWriteLine("\r\n\r\nDatabase upgrade process completed... You can close this window.");
					SetStatusBarText_ThreadSafe("Database upgrade process completed!");
				}
				else
				{
					ConsoleWriteLine("\r\n\r\nDatabase upgrade process failed... You can close this window.");
					SetStatusBarText_ThreadSafe("Database upgrade process failed!");
				}

				// Runs on the worker thread, so re-enabling the controls is posted to the UI
				// thread; a silent run ends the tool with its result as the exit code.
				Environment.ExitCode = successful ? 0 : 1;
				BeginInvoke(new System.Windows.Forms.MethodInvoker(() => { SetControlsEnabled(true); if (m_isSilent) Close(); }));
			}

		}

		/// <summary>
		/// The message is always written to the output; a box is shown only when the provider asks
		/// to wait and the run is not silent.
		/// </summary>
		private void updateProv_AfterAskQuestion(object sender, AfterAskQuestionEventArgs e)
		{
			ConsoleWriteLine(e.Message);

			if (e.WaitForInput)
			{
				if (!m_isSilent)
				{
					System.Windows.Forms.MessageBox.Show(e.Message, "Message", MessageBoxButtons.OK);
				}
			}
		}

		private void updateProv_AskQuestion(object sender, AskQuestionEventArgs e)
		{
			m_lastQuestionAsked = e.Question;

			if (m_isSilent)
			{
				ConsoleWriteLine(e.Question);
				ConsoleWriteLine("Silent mode - default answer is Yes.");
				e.Answer = "Y";
				return;
			}

			// The answer is "Y" or "N", from a Yes/No message box.
			e.Answer = AskYesNoQuestion(e.Question);
		}

		private void updateProv_GetInput(object sender, GetInputEventArgs e)
		{
			if (m_isSilent)
			{
				ConsoleWriteLine(e.Text);
				ConsoleWriteLine("Silent mode - default answer is CONFIRM.");
				e.Result = "CONFIRM";
				return;
			}

			// Cancelling the input box gives an empty string to the provider.
			e.Result = GetInput(e.Caption, e.Text);
		}

		private void updateProv_ShowPopup(object sender, StringFormatEventArgs e)
		{
			// With no argument the format text is used as it is, so braces in it are not treated
			// as placeholders.
			m_lastPopupRequested = ((e.Arg == null) ? e.Format : string.Format(e.Format, e.Arg));
			ShowPopup(m_lastPopupRequested);
		}

		private void updateProv_ConsoleWriteLine(object sender, StringFormatEventArgs e)
		{
			ConsoleWriteLine(e.Format, e.Arg);
		}

		private void updateProv_ConsoleWrite(object sender, StringFormatEventArgs e)
		{
			ConsoleWrite(e.Format, e.Arg);
		}

		/// <summary>
		/// Errors go both to the log and to the output box, with an ERROR prefix.
		/// </summary>
		private void ShowError(string message)
		{
			s_log.Error(message);
			ConsoleWriteLine("ERROR: {0}", message);
		}

		private delegate string GetSelectedConnectionStringCallback();
		/// <summary>
		/// When called off the UI thread, it calls itself through Invoke and returns that result;
		/// it returns null if the combo is gone or disposed.
		/// </summary>
		private string GetSelectedConnectionString_ThreadSafe()
		{
			if (m_cmbConnection.InvokeRequired)
			{
				GetSelectedConnectionStringCallback d = new GetSelectedConnectionStringCallback(this.GetSelectedConnectionString_ThreadSafe);
				return (String)this.Invoke(d);
			}

			if (null != m_cmbConnection && !m_cmbConnection.IsDisposed)
			{
				return m_cmbConnection.Text;
			}

			return null;
		}

		private delegate void SetStatusBarTextCallback(string text);
		/// <summary>
		/// The null check lets ParseArgs call this before InitializeComponent has created the
		/// status bar.
		/// </summary>
		private void SetStatusBarText_ThreadSafe(string text)
		{
			// InvokeRequired required compares the thread ID of the
			// calling thread to the thread ID of the creating thread.
			// If these threads are different, it returns true.
			if (this.m_txtStatusBar != null && this.m_txtStatusBar.InvokeRequired)
			{
				SetStatusBarTextCallback d = new SetStatusBarTextCallback(this.SetStatusBarText_ThreadSafe);
				this.Invoke(d, new object[] { text });
			}
			else
			{
				if (null != m_txtStatusBar && !m_txtStatusBar.IsDisposed)
				{
					m_txtStatusBar.Text = text;
				}
			}
		}

		private delegate void MainOutputAppendTextCallback(string text);
		private void MainOutputAppendText_ThreadSafe(string text)
		{
			// InvokeRequired required compares the thread ID of the
			// calling thread to the thread ID of the creating thread.
			// If these threads are different, it returns true.
			if (this.m_txtMainOutput.InvokeRequired)
			{
				MainOutputAppendTextCallback d = new MainOutputAppendTextCallback(this.MainOutputAppendText_ThreadSafe);
				this.Invoke(d, new object[] { text });
			}
			else
			{
				if (null != m_txtMainOutput && !m_txtMainOutput.IsDisposed)
				{
					m_txtMainOutput.AppendText(text);
				}
				// Every piece of text, including bare newlines, is also written to the log, so
				// messages that are also logged directly appear there twice.
				s_log.Info(text);
			}
		}

		private delegate void MainOutputClearLastLineCallback();
		private void MainOutputClearLastLine_ThreadSafe()
		{
			// InvokeRequired required compares the thread ID of the
			// calling thread to the thread ID of the creating thread.
			// If these threads are different, it returns true.
			if (this.m_txtMainOutput.InvokeRequired)
			{
				MainOutputClearLastLineCallback d = new MainOutputClearLastLineCallback(this.MainOutputClearLastLine_ThreadSafe);
				this.Invoke(d);
			}
			else
			{
				if (null != m_txtMainOutput && !m_txtMainOutput.IsDisposed)
				{
					var lines = m_txtMainOutput.Lines;
					// The last line is blanked rather than removed, so the next append continues
					// on that now empty line.
					lines[lines.Length - 1] = "";
					m_txtMainOutput.Lines = lines;
				}
			}
		}

		private void ConsoleWriteLine()
		{
			MainOutputAppendText_ThreadSafe(Environment.NewLine);
		}

		private void ConsoleWriteLine(string format, params object[] arg)
		{
			// Text and newline are appended separately, so a trailing carriage return in the text
			// sets the delete flag before the newline is appended.
			ConsoleWrite(format, arg);
			MainOutputAppendText_ThreadSafe(Environment.NewLine); 
		}

		/// <summary>
		/// For example, "10%\r" appends "10%" and sets the flag; a following "20%\r" sees the flag,
		/// blanks that line and appends "20%". A message that starts with "\r\n" also blanks the
		/// current last line before its own text.
		/// </summary>
		private void ConsoleWrite(string format, params object[] arg)
		{
			try
			{
				if (format.StartsWith("\r") || m_mustDeleteNextLine)
				{
					m_mustDeleteNextLine = false;
					if (format.StartsWith("\r"))
					{
						format = format.Substring(1);
					}

					MainOutputClearLastLine_ThreadSafe();
				}

				if (format.EndsWith("\r"))
				{
					format = format.Substring(0, format.Length - 1);
					m_mustDeleteNextLine = true;
				}

				// Formatting happens only when arguments are given, so literal braces in
				// argument-free messages are printed as they are.
				string text = (arg != null && arg.Length > 0) ? string.Format(format, arg) : format;
				
				MainOutputAppendText_ThreadSafe(text);
			}
			catch (Exception ex)
			{
				s_log.Error("", ex);
				MainOutputAppendText_ThreadSafe(ex.ToString());
				MainOutputAppendText_ThreadSafe(format);
				if (arg != null)
				{
					MainOutputAppendText_ThreadSafe(Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.FormatAndEscapeColumnValue(arg, CultureInfo.InvariantCulture));
				}
			}
		}

		private string AskYesNoQuestion()
		{
			return AskYesNoQuestion(m_lastQuestionAsked);
		}

		private string AskYesNoQuestion(string questionText)
		{
			// The typed-answer hint is removed because the answer comes from the Yes/No box; the
			// form with a leading space is removed first so that no trailing space is left.
			questionText = questionText.Replace(" Y(es)/N(o)", "");
			questionText = questionText.Replace("Y(es)/N(o)", "");
			ConsoleWriteLine(questionText);
			if (m_isSilent)
			{
				ConsoleWriteLine("Silent mode - default answer is Yes.");
				return "Y";
			}

			if (System.Windows.Forms.MessageBox.Show(questionText, "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				return "Y";
			}
			else
			{
				return "N";
			}
		}

		private String GetInput(string caption, string text)
		{
			string resultStr;
			// The input box starts empty; anything other than OK gives an empty string.
			if (InputBox.Show(caption, text, "", out resultStr) == DialogResult.OK)
			{
				return resultStr;
			}
			else
			{
				return "";
			}
		}

		private void ShowPopup()
		{
			ShowPopup(m_lastPopupRequested);
		}

		private void ShowPopup(string popupText)
		{
			// In silent mode the popup text goes to the output box instead of a modal dialog.
			if (m_isSilent)
			{
				ConsoleWriteLine(popupText); 
				return;
			}
			else
			{
				Fensanix.Foundation.WinGui.Sbo.FlexibleMessageBox.Show(this, popupText, "", MessageBoxButtons.OK);
			}
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Only a thread whose state is exactly Running is aborted; one waiting inside Invoke
			// or a dialog reports another state and is not aborted here.
			if (m_mainThread != null && m_mainThread.ThreadState == System.Threading.ThreadState.Running)
			{
				m_mainThread.Abort();
			}
		}

		private void m_chbUpgradeDB_CheckedChanged(object sender, EventArgs e)
		{
			m_chbCreateUDFs.Enabled = m_chbUpgradeDB.Checked;
			m_chbForceInstallTransactionNotification.Enabled = m_chbUpgradeDB.Checked;
		}

		/// <summary>
		/// Shows the CompanyDB of the entry whose name matches the combo text; a string that cannot
		/// be parsed shows unknown, and a name with no entry leaves the label as it was.
		/// </summary>
		private void m_cmbConnection_SelectedValueChanged(object sender, EventArgs e)
		{
			foreach (ConnectionStringSettings coSet in ConfigurationManager.ConnectionStrings)
			{
				if (m_cmbConnection.Text == coSet.Name)
				{
					try
					{
						SboConnectionString oCS = SboConnectionString.ParseStringToObject(coSet.ConnectionString, true);
						m_lblDatabaseName.Text = "Database: " + oCS.CompanyDB;
					}
					catch
					{
						m_lblDatabaseName.Text = "Database: <unknown>";
					}
				}
			}
		}

		/// <summary>
		/// With /Silent the run starts once the window is shown, with the options as preset, and
		/// the window closes when it ends (the setup tool's test mode waits for the tool to exit).
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			// Without a preselected connection nothing starts and the form stays open.
			if (m_isSilent && m_cmbConnection.SelectedItem != null)
			{
				m_btnStart_Click(this, e);
			}
		}

		/// <summary>
		/// Any non-empty text enables Start and all five option boxes, including the two that
		/// SetControlsEnabled and the upgrade checkbox handler keep tied to the upgrade box.
		/// </summary>
		private void m_cmbConnection_TextChanged(object sender, EventArgs e)
		{
			m_btnStart.Enabled = (m_cmbConnection.Text.Length > 0);

			if (m_btnStart.Enabled)
			{
				m_chbUpgradeDB.Enabled = true;
				m_chbCreateUDFs.Enabled = true;
				m_chbUpdateLocalizations.Enabled = true;
				m_chbUpdateAddOnFiles.Enabled = true;
				m_chbForceInstallTransactionNotification.Enabled = true;
			}
			else
			{
				m_chbUpgradeDB.Enabled = false;
				m_chbCreateUDFs.Enabled = false;
				m_chbUpdateLocalizations.Enabled = false;
				m_chbUpdateAddOnFiles.Enabled = false;
				m_chbForceInstallTransactionNotification.Enabled = false;
			}
		}
	}
}
