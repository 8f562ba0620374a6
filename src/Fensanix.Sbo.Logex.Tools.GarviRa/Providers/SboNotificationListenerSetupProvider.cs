/*
 * Installs the SBO notification listener for a single connection alias. It copies the program
 * files and any custom files, has the base class write the alias's connection strings while
 * setting the service element's nameSuffix to the same alias, and registers the Windows service by
 * running the base executable with /install. Removal stops the alias's service and then runs the
 * executable from the install directory with /uninstall; the file step deletes the installed
 * files. Child process output is collected line by line into the task result, and a run passes
 * when it exits within 30 seconds with code 0 or 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using System.ServiceProcess;
using System.Threading;
using System.Xml;
using Microsoft.Win32;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
	[FensanixComponent("Fensanix.Sbo.Logex.SboNotificationListener")]
	public class SboNotificationListenerSetupProvider : BaseSetupProvider
	{
		#region Implemented abstract members of BaseSetupProvider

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
					Configuration_Install,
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
			// The callback is handed a config document. It only touches
			// configuration/sboNotificationSettings/service and does nothing when that element is
			// absent.
			this.UpdateConnectionStrings(Configuration.SboConnectionAlias, true, (string configFilePath, XmlDocument xmlDoc, ref bool save) =>
				{
					var serviceNode = xmlDoc.SelectSingleNode("configuration/sboNotificationSettings/service");
					if (serviceNode != null)
					{
						// A missing nameSuffix attribute is created with the alias value, and the
						// return keeps it from being set a second time. An existing attribute is
						// overwritten, so changing the alias and reinstalling renames the suffix.
						if (serviceNode.Attributes["nameSuffix"] == null)
						{
							serviceNode.Attributes.Append(xmlDoc.CreateAttribute("nameSuffix")).Value = Configuration.SboConnectionAlias;
							return;
						}
						serviceNode.Attributes["nameSuffix"].Value = Configuration.SboConnectionAlias;
					}
				});

			result.State = SetupTaskState.InstallSuccess;
		}

		private void Configuration_Verify(SetupTaskResult result)
		{
		}

		#region Actions

		private void CopyFiles_Install(SetupTaskResult result)
		{
			// workInfo may be null or list no custom files, and then only the standard files are
			// copied.
			var workInfo = this.Configuration.Parent.GetWorkInfo();
			// Standard files go in first, so custom files copied afterwards replace any standard
			// file with the same relative path.
			this.InstallFiles(this.Configuration.AvailableComponent.SourceDirectory, this.Configuration.InstallDirectory);
			if (workInfo != null && workInfo.CustomLogexFiles.RelativeFilePaths != null)
			{
				foreach (var file in workInfo.CustomLogexFiles.RelativeFilePaths)
				{
					// File.Copy does not create directories, so the target folder is created first.
					Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(this.Configuration.InstallDirectory, file)));
					// For example, "Templates\a.xml" is copied from RootPath\Templates\a.xml to
					// InstallDirectory\Templates\a.xml, overwriting any existing file.
					File.Copy(Path.Combine(workInfo.CustomLogexFiles.RootPath, file), Path.Combine(this.Configuration.InstallDirectory, file), true);
				}
			}

			result.State = SetupTaskState.InstallSuccess;
		}

		private void CopyFiles_Remove(SetupTaskResult result)
		{
			this.RemoveFiles(this.Configuration.InstallDirectory, null);
			result.State = SetupTaskState.RemoveSuccess;
		}
		
		private void CopyFiles_Verify(SetupTaskResult result)
		{
		}

		private void StartStopService_Install(SetupTaskResult result)
		{
			var startInfo = new ProcessStartInfo(Path.Combine(Configuration.InstallDirectory, Configuration.GetComponent().BaseAssembly), "/start")
			{
				CreateNoWindow = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};

			using (var process = Process.Start(startInfo))
			{
				process.OutputDataReceived += (sender, e) => { if (e.Data != null) result.Messages.AppendLine("[I] " + e.Data); };
				process.ErrorDataReceived += (sender, e) => { if (e.Data != null) result.Messages.AppendLine("[E] " + e.Data); };
				process.BeginOutputReadLine();
				process.BeginErrorReadLine();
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

		private void StartStopService_Remove(SetupTaskResult result)
		{
			// There is one service per connection alias, e.g. alias "PROD" gives
			// "TordeniaSboNotificationListener_PROD"; Configuration_Install writes the same alias
			// to nameSuffix.
			var serviceName = Defs.ServiceNamePrefix + Configuration.SboConnectionAlias;
			ServiceController service = null;
			foreach (var s in ServiceController.GetServices())
			{
				if (s.ServiceName == serviceName)
				{
					service = s;
					break;
				}
			}
			// A service that is not installed or already stopped counts as AlreadyRemoved, so
			// uninstalling still goes ahead.
			if (service == null || service.Status == ServiceControllerStatus.Stopped)
			{
				result.State = SetupTaskState.AlreadyRemoved;
				return;
			}

			try
			{
				if (service.Status != ServiceControllerStatus.StopPending)
				{
					service.Stop();
				}

				var sw = Stopwatch.StartNew();
				// Refresh updates the cached Status. The loop checks every 100 ms and gives up
				// after 30000 ms, which ends in RemoveFailed.
				while (service.Status != ServiceControllerStatus.Stopped && sw.ElapsedMilliseconds <= Defs.ServiceActionTimeout)
				{
					service.Refresh();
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

			result.State = SetupTaskState.RemoveFailed;
		}

		private void StartStopService_Verify(SetupTaskResult result)
		{
		}

		private void WindowsService_Install(SetupTaskResult result)
		{
			// Runs the base executable from the install directory with /install and collects its
			// output.
			var startInfo = new ProcessStartInfo(Path.Combine(Configuration.InstallDirectory, Configuration.GetComponent().BaseAssembly), "/install")
			{
				CreateNoWindow = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};

			using (var process = Process.Start(startInfo))
			{
				// Handlers are attached before asynchronous reading starts, so no line is missed,
				// and both redirected pipes are drained while the process runs.
				process.OutputDataReceived += (sender, e) => { if (e.Data != null) result.Messages.AppendLine("[I] " + e.Data); };
				process.ErrorDataReceived += (sender, e) => { if (e.Data != null) result.Messages.AppendLine("[E] " + e.Data); };
				process.BeginOutputReadLine();
				process.BeginErrorReadLine();
				// Passes only if the process exits within the timeout with exit code 0 or 1,
				// because the mask ignores the lowest bit.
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
			// stopStartRes is the same object as result; if stopping fails, the uninstall is
			// skipped and the failure state stays in result.
			SetupTaskResult stopStartRes = result;
			StartStopService_Remove(stopStartRes);
			if (stopStartRes.State != SetupTaskState.RemoveSuccess && stopStartRes.State != SetupTaskState.AlreadyRemoved)
			{
				result = stopStartRes;
				return;
			}

			// Unlike the license server, the uninstaller is taken from the configured install
			// directory and not from the service's registered image path.
			var startInfo = new ProcessStartInfo(Path.Combine(Configuration.InstallDirectory, Configuration.GetComponent().BaseAssembly), "/uninstall")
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
				// Win32 error 2 (file not found) means the executable is already missing, and this
				// counts as a successful removal.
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
			public const int ServiceActionTimeout = 30000;
			/// <summary>
			/// The connection alias is appended to this prefix to form the name of the service to
			/// stop.
			/// </summary>
			public const string ServiceNamePrefix = "TordeniaSboNotificationListener_";
		}
		#endregion
	}
}
