/*
 * Installs the license server component in three named steps: program files plus a shortcut to the
 * configurator, license settings in two kinds of config file, and the Windows service, which is
 * registered by running its executable with /install. Removal of the service first stops it, then
 * runs the executable found at the service's registered image path with /uninstall. Removal of the
 * files deletes them from that path's directory when service removal has already stored it in
 * servicePath on this instance, and otherwise from the install directory. Child processes count as
 * successful when they exit within 30 seconds with exit code 0 or 1.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using System.ServiceProcess;
using System.Threading;
using System.Xml;
using Fensanix.Foundation.Common;
using System.Security.Cryptography;
using System.Linq;
using Microsoft.Win32;
using System.ComponentModel;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
	[FensanixComponent("Fensanix.Sbo.Logex.LicenseServer")]
	public class LicenseServerSetupProvider : BaseSetupProvider
	{
		/// <summary>
		/// appSettings key names in the license config files that UpdateLicensing overwrites or
		/// adds.
		/// </summary>
		private const string ELDERIX_LICENSE_SERVER = "ElderixLicenseServer";
		private const string SAP_LICENSE_SERVER = "SapLicenseServer";
		private const string INSTALLATION_NUMBER = "InstallationNumber";
		/// <summary>
		/// Written to the ElderixLicenseServer setting on every configuration run; being a field,
		/// it can be changed before UpdateLicensing runs.
		/// </summary>
		protected internal string ElderixLicenseServer = "http://licensing.example/";
        /// <summary>
        /// Directory of the registered service executable. It is null until WindowsService_Remove
        /// has run on this instance, and CopyFiles_Remove falls back to the install directory while
        /// it is null.
        /// </summary>
        private string servicePath = null;

		#region Implemented abstract members of BaseSetupProvider

		/// <summary>
		/// The Configuration step has no remove callback; Program Files and Windows Service both
		/// do.
		/// </summary>
		public override IList<SetupTaskProvider> GetSetupTasks()
		{
			return new List<SetupTaskProvider>
			{
				new SetupTaskProvider(
					this,
					"Program Files",
					CopyFiles_Install,
					CopyFiles_Remove,
					CopyFiles_Verify
				),
				new SetupTaskProvider(
					this,
					"Configuration",
					this.Configuration_Install,
					null,
					Configuration_Verify
				),
				new SetupTaskProvider(
					this,
					"Windows Service",
					this.WindowsService_Install,
					this.WindowsService_Remove,
					WindowsService_Verify
				)
			};
		}
		#endregion

		private void Configuration_Install(SetupTaskResult result)
		{
			this.UpdateConnectionStrings(null, true, null);

			// Licensing keys are written after the connection string update, using the same
			// general configuration.
			this.UpdateLicensing();

			result.State = SetupTaskState.InstallSuccess;
		}

		/// <summary>
		/// Unlike the fat client colours, every existing licensing key is overwritten with the
		/// current value on each run, so the files follow the general configuration. A missing key
		/// is added with the same value.
		/// </summary>
		public void UpdateLicensing()
		{
			var generalConfig = Configuration.Parent.Parent.GeneralConfiguration;
            var configFiles = Directory.GetFiles(Configuration.InstallDirectory, "Fensanix.Foundation.Licensing.Sbo.ServiceHost.exe.config", SearchOption.AllDirectories).ToList();
            // Config files of both executables are collected into one list, and subfolders are
            // searched as well. If no file is found, the method does nothing.
            configFiles.AddRange(Directory.GetFiles(Configuration.InstallDirectory, "Fensanix.Sbo.Logex.Licensing.Configurator.exe.config", SearchOption.AllDirectories).ToList());
			foreach (var configFilePath in configFiles)
			{
				var xmlDoc = new XmlDocument();
				xmlDoc.Load(configFilePath);

				var save = false;

				var appSettingsNode = xmlDoc.SelectSingleNode("configuration/appSettings");

				// A file without a configuration/appSettings element gets no keys and is not
				// saved.
				if (appSettingsNode != null)
				{
					var sapLicenseServer = false;
					var elderixLicenseServer = false;
					var installationNumber = false;
				
					// Every add element must have a key attribute, or reading its value throws.
					foreach (XmlNode key in appSettingsNode.SelectNodes("add"))
					{
						var keyVal = key.Attributes["key"].Value;
						if (keyVal == SAP_LICENSE_SERVER)
						{
							sapLicenseServer = true;
							UpdateNode(generalConfig, xmlDoc, key, GetSAPLicenseServer(generalConfig));
						}
						else if (keyVal == ELDERIX_LICENSE_SERVER)
						{
							elderixLicenseServer = true;
							UpdateNode(generalConfig, xmlDoc, key, this.ElderixLicenseServer);
						}
						else if(keyVal == INSTALLATION_NUMBER)
						{
							installationNumber = true;
							UpdateNode(generalConfig, xmlDoc, key, generalConfig.InstallationNumber);
						}
					}

					// save is set only on the branches that add a key, so the document is written
					// back only when at least one of the three keys was missing.
					if (!sapLicenseServer)
					{
						AddNode(generalConfig, xmlDoc, appSettingsNode, SAP_LICENSE_SERVER, GetSAPLicenseServer(generalConfig));
						save = true;
					}

					if (!elderixLicenseServer)
					{
						AddNode(generalConfig, xmlDoc, appSettingsNode, ELDERIX_LICENSE_SERVER, this.ElderixLicenseServer);
						save = true;
					}
					if (!installationNumber)
					{
						AddNode(generalConfig, xmlDoc, appSettingsNode, INSTALLATION_NUMBER, generalConfig.InstallationNumber);
						save = true;
					}
				}

				if (save)
				{
					xmlDoc.Save(configFilePath);
				}
			}
		}

		/// <summary>
		/// Keeps only the host part before the first colon and appends port 40002. Both
		/// "sapsrv:30000" and "sapsrv" give "sapsrv:40002". SAPLicenseServerAddress must not be
		/// null, or Split throws.
		/// </summary>
		private static string GetSAPLicenseServer(GeneralConfiguration generalConfig)
		{
			return generalConfig.SAPLicenseServerAddress.Split(':')[0] + ":40002";
		}

		private void Configuration_Verify(SetupTaskResult result)
		{
		}

		#region Actions

		private void CopyFiles_Install(SetupTaskResult result)
		{
			this.InstallFiles(this.Configuration.AvailableComponent.SourceDirectory, this.Configuration.InstallDirectory);
			// The shortcut points at the component's ConfigAssembly inside the install directory
			// and is deleted again by CopyFiles_Remove.
			Manager.CreateShortcut("Licensing Configurator", Path.Combine(Configuration.InstallDirectory, Configuration.AvailableComponent.ConfigAssembly), "Fensanix Suite for SB1 - Licensing Configurator", null);
			result.State = SetupTaskState.InstallSuccess;
		}

		private void CopyFiles_Remove(SetupTaskResult result)
		{
			Manager.DeleteShortcut("Licensing Configurator");
			// servicePath is only set if WindowsService_Remove ran earlier on this instance, so
			// the files are taken from where the service actually lived rather than from the
			// configured install directory.
			this.RemoveFiles(this.servicePath ?? this.Configuration.InstallDirectory, "TordeniaLicenseData.xml", "TordeniaLicenseConfigData.xml");
			result.State = SetupTaskState.RemoveSuccess;
		}
		
		private void CopyFiles_Verify(SetupTaskResult result)
		{
		}

		private void StartStopService_Install(SetupTaskResult result)
		{
			ServiceController service = null;
			foreach (var s in ServiceController.GetServices())
			{
				if (s.ServiceName == Defs.ServiceName)
				{
					service = s;
					break;
				}
			}
			if (service == null)
			{
				result.Messages.Append("Fensanix License Server service not found");
				result.State = SetupTaskState.InstallFailed;
				return;
			}

			if (service.Status == ServiceControllerStatus.Running)
			{
				result.State = SetupTaskState.AlreadyInstalled;
				return;
			}

			try
			{
				if (service.Status != ServiceControllerStatus.StartPending)
				{
					service.Start();
				}

				var sw = Stopwatch.StartNew();
				while (service.Status != ServiceControllerStatus.Running && sw.ElapsedMilliseconds <= Defs.ServiceActionTimeout)
				{
					service.Refresh();
					Thread.CurrentThread.Join(100);
				}

				if (service.Status == ServiceControllerStatus.Running)
				{
					result.State = SetupTaskState.InstallSuccess;
					return;
				}
			}
			catch (Exception ex)
			{
				result.Messages.Append(ex.ToString());
				result.State = SetupTaskState.InstallFailed;
				return;
			}

			result.State = SetupTaskState.InstallFailed;
		}

		/// <summary>
		/// Looks the service up by name among all installed services, asks it to stop, and polls
		/// until it has stopped or the timeout has passed.
		/// </summary>
		private void StartStopService_Remove(SetupTaskResult result)
		{
			ServiceController service = null;
			foreach (var s in ServiceController.GetServices())
			{
				if (s.ServiceName == Defs.ServiceName)
				{
					service = s;
					break;
				}
			}
			// A service that is not installed or is already stopped counts as AlreadyRemoved
			// rather than as a failure.
			if (service == null || service.Status == ServiceControllerStatus.Stopped)
			{
				result.State = SetupTaskState.AlreadyRemoved;
				return;
			}

			try
			{
				// Stop is not called again while a stop is already pending; the method only waits.
				if (service.Status != ServiceControllerStatus.StopPending)
				{
					service.Stop();
				}

				// Status is a cached value, so Refresh is needed for the loop to see the change.
				// The poll runs every 100 ms for up to 30000 ms.
				var sw = Stopwatch.StartNew();
				while (service.Status != ServiceControllerStatus.Stopped && sw.ElapsedMilliseconds <= Defs.ServiceActionTimeout)
				{
					service.Refresh();
					// A thread joining itself with a timeout never finishes, so this just blocks
					// for 100 ms.
					Thread.CurrentThread.Join(100);
				}

				if (service.Status == ServiceControllerStatus.Stopped)
				{
					result.State = SetupTaskState.RemoveSuccess;
					return;
				}
			}
			catch (Exception ex)
			{
				result.Messages.Append(ex.ToString());
				result.State = SetupTaskState.RemoveFailed;
				return;
			}

			// Reached when the service was still not stopped after the timeout.
			result.State = SetupTaskState.RemoveFailed;
		}

		private void StartStopService_Verify(SetupTaskResult result)
		{
		}

		private void WindowsService_Install(SetupTaskResult result)
		{
			// Runs the component's BaseAssembly from the install directory with /install, without
			// a window, and captures its output.
			var startInfo = new ProcessStartInfo(Path.Combine(Configuration.InstallDirectory, Configuration.GetComponent().BaseAssembly), "/install")
			{
				CreateNoWindow = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};

			using (var process = Process.Start(startInfo))
			{
				// Handlers are attached before BeginOutputReadLine so no line is missed. Reading
				// both redirected streams asynchronously keeps the child from blocking on a full
				// pipe while we wait for it.
				process.OutputDataReceived += (sender, e) => { if (e.Data != null) result.Messages.AppendLine("[I] " + e.Data); };
				process.ErrorDataReceived += (sender, e) => { if (e.Data != null) result.Messages.AppendLine("[E] " + e.Data); };
				process.BeginOutputReadLine();
				process.BeginErrorReadLine();
				// WaitForExit comes first, so ExitCode is only read after the process has ended.
				// The mask clears the lowest bit, so exit codes 0 and 1 pass: 1 & 0xFFFFFFFE is 0,
				// but 2 gives 2, which fails.
				if (process.WaitForExit(Defs.ServiceActionTimeout) && (process.ExitCode & 0xFFFFFFFE) == 0)
				{
					result.State = SetupTaskState.InstallSuccess;
				}
				else
				{
					result.State = SetupTaskState.InstallFailed;
				}
			}
		}

		private void WindowsService_Remove(SetupTaskResult result)
		{
			// stopStartRes is the same object as result, so the stop step's state and messages
			// land directly in the caller's result.
			SetupTaskResult stopStartRes = result;
			StartStopService_Remove(stopStartRes);
			// If the service could not be stopped, the uninstall is skipped and the result stays
			// RemoveFailed.
			if (stopStartRes.State != SetupTaskState.RemoveSuccess && stopStartRes.State != SetupTaskState.AlreadyRemoved)
			{
				result = stopStartRes;
				return;
			}

			// The registered image path may be wrapped in double quotes; trimming them gives a
			// plain path for both GetDirectoryName and ProcessStartInfo. servicePath is stored
			// before uninstalling, so the later file removal targets this directory even when the
			// uninstall fails.
			var serviceExePath = ExtendedServiceController.GetImagePath(new ServiceController(Defs.ServiceName)).Trim('"');
			servicePath = Path.GetDirectoryName(serviceExePath);

			var startInfo = new ProcessStartInfo(serviceExePath, "/uninstall")
			{
				CreateNoWindow = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};

			try
			{
				using (var process = Process.Start(startInfo))
				{
					process.OutputDataReceived += (sender, e) => { if (e.Data != null) result.Messages.AppendLine("[I] " + e.Data); };
					process.ErrorDataReceived += (sender, e) => { if (e.Data != null) result.Messages.AppendLine("[E] " + e.Data); };
					process.BeginOutputReadLine();
					process.BeginErrorReadLine();
					if (process.WaitForExit(Defs.ServiceActionTimeout) && (process.ExitCode & 0xFFFFFFFE) == 0)
					{
						result.State = SetupTaskState.RemoveSuccess;
					}
					else
					{
						result.State = SetupTaskState.RemoveFailed;
					}
				}
			}
			catch(Win32Exception ex)
			{
				// Win32 error 2 (file not found) means the service executable is already gone, so
				// there is nothing to uninstall and the step counts as removed.
				if(ex.NativeErrorCode == 2)
				{
					result.State = SetupTaskState.RemoveSuccess;
				}
				else
				{
					result.Messages.AppendLine("[E] " + ex.Message);
					result.State = SetupTaskState.RemoveFailed;
				}
			}
		}

		private void WindowsService_Verify(SetupTaskResult result)
		{
		}

		private class Defs
		{
			/// <summary>
			/// Timeout in milliseconds, used both for polling the service status and for waiting on
			/// child processes.
			/// </summary>
			public const int ServiceActionTimeout = 30000;
			public const string ServiceName = "TordeniaLicenseServer";
		}
		#endregion
	}
}
