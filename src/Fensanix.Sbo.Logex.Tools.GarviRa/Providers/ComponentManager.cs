/*
 * Installs, updates, runs and uninstalls configured components, and manages their Start-menu
 * shortcuts. Install, UpdateConnectionString, UpdateLicensingData and Uninstall only queue Task
 * objects that the caller executes later. Each Task's delegate captures the component
 * configuration, so the registry writes and state changes happen when the task runs.
 * GetSetupProvider finds, by reflection, the provider whose attribute code matches the component,
 * and its setup tasks become the middle tasks of each group. Install and uninstall state is kept
 * under a per-component registry key, written by SaveRegistryKey and read back by RefreshState;
 * the lookup also falls back to an older per-install-directory key layout.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationForms;
using Fensanix.Sbo.Logex.Tools.GarviRa.UI.Forms;
using static Fensanix.Sbo.Logex.Tools.GarviRa.UI.Forms.TaskExecutionDialog;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.Providers
{
  public class ComponentManager
  {
    /// <summary>
    /// Shell folder id of the all-users Start menu, passed to SHGetSpecialFolderPath by both
    /// shortcut methods.
    /// </summary>
    private const int CSIDL_COMMON_STARTMENU = 0x16;

    /// <summary>
    /// Logger for this type; the task delegates write each setup task's collected messages to it at
    /// Info level.
    /// </summary>
    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Relative key path used by the older registry layout. GetRegistryKeyOld and
    /// RemoveRegistryKeyOld share it. When InstallDirectory is null they reuse whatever an earlier
    /// call left here; on a fresh manager it is null, and the path then reduces to the base key
    /// plus FullName.
    /// </summary>
    private string directory;

    /// <summary>
    /// Fills the given buffer with the path of a special shell folder; the callers pass a
    /// 260-character buffer and do not create the folder.
    /// </summary>
    [DllImport("shell32.dll", EntryPoint = "SHGetSpecialFolderPath")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool SHGetSpecialFolderPath(
        IntPtr hwndOwner,
        [Out] StringBuilder lpszPath,
        int nFolder,
        bool fCreate);

    /// <summary>
    /// True when any installed Windows service name contains the license server's service name.
    /// </summary>
    public bool LicenceServiceExists
    {
      get
      {
        return this.CheckServiceInstalled("TordeniaLicenseServer");
      }
    }

    /// <summary>
    /// Same substring check as LicenceServiceExists, for the scale communication service.
    /// </summary>
    public bool ScaleCommServiceExists
    {
      get
      {
        return this.CheckServiceInstalled("TordeniaLogexScaleComm");
      }
    }

    /// <summary>
    /// Scans every installed service and returns on the first name that contains serviceName as a
    /// substring, so a longer name that embeds it also counts as a match.
    /// </summary>
    private bool CheckServiceInstalled(string serviceName)
    {
      foreach (ServiceController controller in ServiceController.GetServices())
      {
        if (controller.ServiceName.Contains(serviceName))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Writes a .lnk file into a vendor subfolder of the all-users Start menu, creating the folder
    /// first if needed. The working directory is the target's folder, and the icon is left at its
    /// default when shortcutIcon is null.
    /// </summary>
    public void CreateShortcut(string shortcutName, string shortcutTargetPath, string shortcutDescription, string shortcutIcon)
    {
      StringBuilder path = new StringBuilder(260);
      SHGetSpecialFolderPath(IntPtr.Zero, path, CSIDL_COMMON_STARTMENU, false);
      string directoryName = Path.Combine(path.ToString(), @"Fensanix");
      Directory.CreateDirectory(directoryName);

      IWshRuntimeLibrary.WshShell wshShell = new IWshRuntimeLibrary.WshShell();
      // Path.ChangeExtension replaces only the text after the last dot, so "My Tool" gives "My
      // Tool.lnk" while "Tool 2.1" gives "Tool 2.lnk".
      string shortcutPath = Path.Combine(directoryName, Path.ChangeExtension(shortcutName, "lnk"));

      IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)wshShell.CreateShortcut(shortcutPath);
      shortcut.Description = shortcutDescription;
      shortcut.TargetPath = shortcutTargetPath;
      shortcut.WorkingDirectory = Path.GetDirectoryName(shortcutTargetPath);
      if (shortcutIcon != null)
      {
        shortcut.IconLocation = shortcutIcon;
      }
      shortcut.Save();
    }

    /// <summary>
    /// Builds the same path as CreateShortcut, so shortcutName must match the name used at creation
    /// for the right file to be deleted.
    /// </summary>
    public void DeleteShortcut(string shortcutName)
    {
      StringBuilder path = new StringBuilder(260);
      SHGetSpecialFolderPath(IntPtr.Zero, path, CSIDL_COMMON_STARTMENU, false);
      string shortcutPath = Path.Combine(Path.Combine(path.ToString(), @"Fensanix"), Path.ChangeExtension(shortcutName, "lnk"));
      File.Delete(shortcutPath);
    }

    /// <summary>
    /// Returns a new instance of the first provider type whose first FensanixComponentAttribute
    /// carries this component's code, wired to this manager. Returns null when no type matches.
    /// </summary>
    public BaseSetupProvider GetSetupProvider(FensanixComponentConfiguration compConfig)
    {
      // Only the first attribute of each provider type is compared; the first matching type found
      // in the executing assembly wins.
      foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
      {
        if (typeof(BaseSetupProvider).IsAssignableFrom(type))
        {
          object[] customAttributes = type.GetCustomAttributes(typeof(FensanixComponentAttribute), false);
          if ((customAttributes != null) && (customAttributes.Length >= 1) && ((FensanixComponentAttribute)customAttributes[0]).ComponentCode == compConfig.AvailableComponent.Code)
          {
            BaseSetupProvider provider = (BaseSetupProvider)Activator.CreateInstance(type);
            provider.Configuration = compConfig;
            provider.Manager = this;
            return provider;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Checks run before any task is queued. A second license server or scalecomm service is
    /// refused, and for a license component the installation number must first be read from a
    /// company database. When queueing goes ahead, the group is a state-writing task, one task per
    /// setup step that has an Install action, and a finishing task.
    /// </summary>
    public void Install(FensanixComponentConfiguration compConfig, string targetDirectory, IList<Task> tasks, Form parentForm)
    {
      if (compConfig.FullName.Contains("License"))
      {
        if (this.LicenceServiceExists)
        {
          MessageBox.Show("A license server is already installed!");
          return;
        }
        if (!this.SetInstallationNumber(compConfig, parentForm))
        {
          return;
        }
      }
      if (compConfig.FullName.Contains("ScaleComm"))
      {
        if (this.ScaleCommServiceExists)
        {
          MessageBox.Show("A scalecomm server is already installed!");
          return;
        }
      }
      // Tasks are queued unless the environment is Test and the name contains "License" or
      // "ScaleComm". For example, a Test-environment "License Server" returns here with no tasks,
      // after its installation number has already been set.
      if (compConfig.Environment != InstallEnvironment.Test || (!compConfig.FullName.Contains("License") && !compConfig.FullName.Contains("ScaleComm")))
      {
        // All tasks of one component share this key, e.g. code "CompA" with alias "Prod" gives
        // "CompA[Prod]".
        string groupKey = string.Format("{0}[{1}]", compConfig.Code, compConfig.SboConnectionAlias);

        Task task1 = new Task();
        task1.GroupKey = groupKey;
        task1.GroupDescr = compConfig.FullName;
        task1.OnExecute += delegate(Task taskInDelegate, CallbackProgress progress)
        {
          // Runs first, so the Installing state and install directory are in the registry before
          // any setup step runs.
          compConfig.InstallDirectory = compConfig.MakeInstallDirectory(targetDirectory);
          compConfig.InstallState = InstallState.Installing;
          SaveRegistryKey(compConfig);
        };
        tasks.Add(task1);

        // A null provider here, when no type carries the component's code, ends in a
        // NullReferenceException while tasks are still being queued.
        IList<SetupTaskProvider> setupTasks = GetSetupProvider(compConfig).GetSetupTasks();
        for (int i = 0; i < setupTasks.Count; i++)
        {
          // Setup steps without an Install action get no task; their order in the list is kept.
          if (setupTasks[i].Install != null)
          {
            Task task = new Task();
            task.GroupKey = groupKey;
            task.GroupDescr = compConfig.FullName;
            task.Descr = setupTasks[i].Name;
            task.Data = setupTasks[i];
            task.OnExecute += delegate(Task taskInDelegate, CallbackProgress progress)
            {
              // Reports Busy before the step runs, and then exactly one of Succeeded or Failed
              // from the state the step left in result.
              progress(taskInDelegate, null, Progress.Busy, null);
              SetupTaskResult result = new SetupTaskResult();

              try
              {
                ((SetupTaskProvider)taskInDelegate.Data).Install(result);
              }
              catch (Exception ex)
              {

                result.Messages.AppendLine();

                // An exception whose message is exactly "Key: " is shown as the empty-alias hint
                // instead of the full exception text.
                if (ex.Message == "Key: ")
                {
                  result.Messages.AppendLine("On the General tab the Alias field cannot be empty");
                }
                else
                {
                  result.Messages.AppendLine("[E] " + ex.ToString());
                }
                result.State = SetupTaskState.InstallFailed;
              }

              // Any state other than InstallSuccess, including one the step never set, is reported
              // as Failed.
              if (result.State == SetupTaskState.InstallSuccess)
              {
                progress(taskInDelegate, null, Progress.Succeeded, result.Messages.ToString());
              }
              else
              {
                progress(taskInDelegate, null, Progress.Failed, result.Messages.ToString());
              }

              s_log.Info(result.Messages.ToString());
            };
            tasks.Add(task);
          }
        }

        Task finishingTask = new Task();
        finishingTask.GroupKey = groupKey;
        finishingTask.GroupDescr = compConfig.FullName;
        finishingTask.OnExecute += delegate(Task taskInDelegate, CallbackProgress progress)
        {
          // Runs last, and only then are the installed component and version copied from the
          // available ones and the Installed state saved.
          compConfig.InstalledComponent = compConfig.AvailableComponent;
          compConfig.InstalledVersion = compConfig.AvailableVersion;
          compConfig.InstallState = InstallState.Installed;
          SaveRegistryKey(compConfig);
        };
        tasks.Add(finishingTask);
      }
    }

    /// <summary>
    /// Asks the user to pick a connection, connects to that company database, and stores its
    /// installation number in the general configuration. Returns false when the dialog is
    /// cancelled, no connection matches, the company database name is empty, or the query fails;
    /// the user is told why in each case except a cancel.
    /// </summary>
    public bool SetInstallationNumber(FensanixComponentConfiguration compConfig, Form parentForm)
    {
      GeneralConfiguration generalConfiguration = compConfig.Parent.Parent.GeneralConfiguration;

      // Only connections of the component's own environment are offered in the selector.
      List<SboConnectionConfiguration> connTemps = generalConfiguration.SboConnectionConfigurations.Where(x => x.Environment == compConfig.Environment).ToList();
      ConnectionSelectorForm connectionSelector = new ConnectionSelectorForm(connTemps);

      connectionSelector.Text = "Select connection for Licensing";
      if(connectionSelector.ShowDialog() != DialogResult.OK)
      {
        return false;
      }

      // The selected alias is looked up again in the full, unfiltered list, and the first
      // connection with that alias is taken.
      SboConnectionConfiguration connTemp = compConfig.Parent.Parent.GeneralConfiguration.SboConnectionConfigurations.Where(x => x.Alias == connectionSelector.SelectedConnection()).FirstOrDefault();
      if (connTemp == null)
      {
        MessageBox.Show(@"Connection is not selected", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }

      SboConnectionString connStrBuilder = new SboConnectionString();
      connStrBuilder.LicenseServer = generalConfiguration.SAPLicenseServerAddress;
      connStrBuilder.Server = generalConfiguration.DatabaseServer;
      connStrBuilder.ServerType = generalConfiguration.SAPDbServerType;
      connStrBuilder.CompanyDB = connTemp.CompanyDb;
      connStrBuilder.UserName = connTemp.SAPUserName;
      connStrBuilder.Password = connTemp.SAPPassword;
      connStrBuilder.UseTrusted = false;
      connStrBuilder.DbUserName = generalConfiguration.DbUserName;
      connStrBuilder.DbPassword = generalConfiguration.DbPassword;

      // An empty culture setting falls back to "en-US".
      connStrBuilder.DbCultureInfo = new System.Globalization.CultureInfo(string.IsNullOrEmpty(generalConfiguration.DbCultureInfo) ? "en-US" : generalConfiguration.DbCultureInfo);

      if (string.IsNullOrEmpty(connStrBuilder.CompanyDB))
      {
        MessageBox.Show("Company DB not filled in!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }

      try
      {
        // The wait cursor on parentForm lasts only while the connection is open and the query
        // runs.
        using (new CursorHelper(Cursors.WaitCursor, parentForm))
        {
          using (SboConnection sboConn = new SboConnection(connStrBuilder.ToString(true, false)))
          {
            sboConn.Open();
            SboCommand sboComm = new SboCommand
            {
              Connection = sboConn,
              CommandText = "SELECT \"InstallNo\" FROM \"CINF\""
            };
            // A result that is not a string becomes null, and that null is then stored and shown
            // as the installation number.
            string installNo = sboComm.ExecuteScalar() as string;
            generalConfiguration.InstallationNumber = installNo;
            MessageBox.Show("Installation number is " + installNo, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }
      }
      catch (Exception ex)
      {
        s_log.Error("", ex);
        // The exception is logged with its stack trace, while the user sees only its message and
        // the company database name.
        MessageBox.Show("Could not retreive installation number from company " + connStrBuilder.CompanyDB + ":\r\n\r\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Reruns only the setup steps whose names start with "Config". The leading and finishing tasks
    /// do nothing, so the registry state and install directory are left as they were. The tasks use
    /// the same group key format as Install.
    /// </summary>
    public void UpdateConnectionString(FensanixComponentConfiguration compConfig, string targetDirectory, IList<Task> tasks)
    {
      string groupKey = string.Format("{0}[{1}]", compConfig.Code, compConfig.SboConnectionAlias);
      
      Task task1 = new Task();
      task1.GroupKey = groupKey;
      task1.GroupDescr = compConfig.FullName;
      task1.OnExecute += delegate(Task taskInDelegate, CallbackProgress progress) { };
      tasks.Add(task1);

      IList<SetupTaskProvider> setupTasks = GetSetupProvider(compConfig).GetSetupTasks();

      for (int i = 0; i < setupTasks.Count; i++)
      {
        // Both an Install action and the "Config" name prefix are required, e.g. "Config file"
        // qualifies while "Copy files" does not.
        if (setupTasks[i].Install != null && setupTasks[i].Name.StartsWith("Config"))
        {
          Task task = new Task();
          task.GroupKey = groupKey;
          task.GroupDescr = compConfig.FullName;
          task.Descr = setupTasks[i].Name;
          task.Data = setupTasks[i];
          task.OnExecute += delegate(Task taskInDelegate, CallbackProgress progress)
          {
            progress(taskInDelegate, null, Progress.Busy, null);
            SetupTaskResult result = new SetupTaskResult();

            try
            {
              ((SetupTaskProvider)taskInDelegate.Data).Install(result);
            }
            catch (Exception ex)
            {

              result.Messages.AppendLine();

              // Failure reporting is the same as in Install, including the empty-alias hint.
              if (ex.Message == "Key: ")
              {
                result.Messages.AppendLine("On the General tab the Alias field cannot be empty");
              }
              else
              {
                result.Messages.AppendLine("[E] " + ex.ToString());
              }
              result.State = SetupTaskState.InstallFailed;
            }

            if (result.State == SetupTaskState.InstallSuccess)
            {
              progress(taskInDelegate, null, Progress.Succeeded, result.Messages.ToString());
            }
            else
            {
              progress(taskInDelegate, null, Progress.Failed, result.Messages.ToString());
            }

            s_log.Info(result.Messages.ToString());
          };
          tasks.Add(task);
        }
      }

      Task finishingTask = new Task();
      finishingTask.GroupKey = groupKey;
      finishingTask.GroupDescr = compConfig.FullName;
      finishingTask.OnExecute += delegate(Task taskInDelegate, CallbackProgress progress) { };
      tasks.Add(finishingTask);
    }

    /// <summary>
    /// Reads a new installation number first and queues nothing if that fails. Only "Config" steps
    /// whose provider is the license server provider get a task, and those call UpdateLicensing
    /// instead of the step's Install action. No leading or finishing task is added, so the registry
    /// is not touched.
    /// </summary>
    public void UpdateLicensingData(FensanixComponentConfiguration compConfig, IList<Task> tasks, Form parentForm)
    {
      if (!this.SetInstallationNumber(compConfig, parentForm))
        return;

      string groupKey = string.Format("{0}[{1}]", compConfig.Code, compConfig.SboConnectionAlias);

      IList<SetupTaskProvider> setupTasks = GetSetupProvider(compConfig).GetSetupTasks();

      for (int i = 0; i < setupTasks.Count; i++)
      {
        if (setupTasks[i].Install != null && setupTasks[i].Name.StartsWith("Config"))
        {
          if (setupTasks[i].SetupProvider is LicenseServerSetupProvider)
          {
            Task task = new Task();
            task.GroupKey = groupKey;
            task.GroupDescr = compConfig.FullName;
            task.Descr = setupTasks[i].Name;
            task.Data = setupTasks[i];
            task.OnExecute += delegate(Task taskInDelegate, CallbackProgress progress)
            {
              progress(taskInDelegate, null, Progress.Busy, null);
              SetupTaskResult result = new SetupTaskResult();

              try
              {
                LicenseServerSetupProvider setupProvider = (LicenseServerSetupProvider)((SetupTaskProvider)taskInDelegate.Data).SetupProvider;
                setupProvider.UpdateLicensing();

                // The state is set here because UpdateLicensing, unlike an Install action, is not
                // handed a result to fill in.
                result.State = SetupTaskState.InstallSuccess;
              }
              catch (Exception ex)
              {
                result.Messages.AppendLine();
                result.Messages.AppendLine("[E] " + ex.ToString());
                result.State = SetupTaskState.InstallFailed;
              }


              if (result.State == SetupTaskState.InstallSuccess)
              {
                progress(taskInDelegate, null, Progress.Succeeded, result.Messages.ToString());
              }
              else
              {
                progress(taskInDelegate, null, Progress.Failed, result.Messages.ToString());
              }

              s_log.Info(result.Messages.ToString());
            };
            tasks.Add(task);
          }
        }
      }
    }




    /// <summary>
    /// Loads the installed state from the registry into compConfig, then computes the available
    /// version from the files shipped beside this program. A missing registry key resets the
    /// installed fields to NotInstalled. RefreshState does not change InstallDirectory in that
    /// case.
    /// </summary>
    public void RefreshState(FensanixComponentConfiguration compConfig)
    {
      RegistryKey productKey = GetRegistryKey(compConfig);
      if (productKey != null)
      {
        compConfig.InstallDirectory = Convert.ToString(productKey.GetValue("InstallDir", null));
        compConfig.InstalledVersion = Convert.ToString(productKey.GetValue("CurrentVersion", null));
        // InstallState is stored as text by SaveRegistryKey and turned back into the enum here
        // with Enum.Parse.
        compConfig.InstallState = (InstallState)Enum.Parse(typeof(InstallState), Convert.ToString(productKey.GetValue("InstallState", null)));
        try
        {
          compConfig.InstalledComponent = XmlHelper.ReadXml<FensanixComponent>(Convert.ToString(productKey.GetValue("Component", null)));
        }
        catch
        {
          // When the stored component cannot be read back and the state is Installed, the
          // available component is used in its place; in other states the old value is kept.
          if (compConfig.InstallState == InstallState.Installed)
          {
            compConfig.InstalledComponent = compConfig.AvailableComponent;
          }
        }
      }
      else
      {
        compConfig.InstalledVersion = null;
        compConfig.InstallState = InstallState.NotInstalled;
        compConfig.InstalledComponent = null;
      }

      // The base assembly is looked for in a subfolder named after the component code, next to the
      // entry assembly. For example, an entry assembly in D:\Tool with code "CompA" and base
      // assembly "a.exe" gives D:\Tool\CompA\a.exe. When that file is missing, the available
      // version is null.
      string availableAssemblyPath = Path.Combine(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), compConfig.AvailableComponent.Code), compConfig.AvailableComponent.BaseAssembly);
      compConfig.AvailableVersion = File.Exists(availableAssemblyPath)
        ? FileVersionInfo.GetVersionInfo(availableAssemblyPath).ProductVersion
        : null;
    }

    /// <summary>
    /// Starts the installed base assembly from the install directory when a registry key is found,
    /// and otherwise shows a message; -1 is returned in both cases.
    /// </summary>
    public int Run(FensanixComponentConfiguration compConfig)
    {
      if (this.IsInstalled(compConfig))
      {
        Process.Start(Path.Combine(compConfig.InstallDirectory, compConfig.InstalledComponent.BaseAssembly));
      }
      else
      {
        MessageBox.Show("No installation is found for this component.");
      }
      return -1;
    }

    /// <summary>
    /// Queues a task that saves the Removing state, one task per setup step that has a Remove
    /// action, and a final task that deletes the registry key and clears the installed fields.
    /// </summary>
    public void Uninstall(FensanixComponentConfiguration compConfig, IList<Task> tasks)
    {
      string groupKey = string.Format("{0}[{1}]", compConfig.Code, compConfig.SboConnectionAlias);

      Task task = new Task();
      task.GroupKey = groupKey;
      task.GroupDescr = compConfig.FullName;
      task.OnExecute += delegate(Task taskInDelegate, CallbackProgress progress)
      {
        compConfig.InstallState = InstallState.Removing;
        SaveRegistryKey(compConfig);
      };
      tasks.Add(task);

      IList<SetupTaskProvider> setupTasks = GetSetupProvider(compConfig).GetSetupTasks();
      // Steps are walked from last to first, so removal runs in the reverse of install order.
      for (int i = (setupTasks.Count - 1); i >= 0; i--)
      {
        if (setupTasks[i].Remove != null)
        {

          Task task2 = new Task();
          task2.GroupKey = groupKey;
          task2.GroupDescr = compConfig.FullName;
          task2.Descr = setupTasks[i].Name;
          task2.Data = setupTasks[i];
          task2.OnExecute += delegate(Task taskInDelegate, CallbackProgress progress)
          {
            progress(taskInDelegate, null, Progress.Busy, null);
            SetupTaskResult result = new SetupTaskResult();

            try
            {
              ((SetupTaskProvider)taskInDelegate.Data).Remove(result);
            }
            catch (Exception ex)
            {
              result.Messages.AppendLine();
              result.Messages.AppendLine("[E] " + ex.ToString());
              result.State = SetupTaskState.RemoveFailed;
            }

            // Any state other than RemoveSuccess is reported as Failed; unlike the install tasks,
            // these results are not logged.
            if (result.State == SetupTaskState.RemoveSuccess)
            {
              progress(taskInDelegate, null, Progress.Succeeded, result.Messages.ToString());
            }
            else
            {
              progress(taskInDelegate, null, Progress.Failed, result.Messages.ToString());
            }
          };
          tasks.Add(task2);

        }
      }

      Task task3 = new Task();
      task3.GroupKey = groupKey;
      task3.GroupDescr = compConfig.FullName;
      task3.OnExecute += delegate(Task taskInDelegate, CallbackProgress progress)
      {
        // The registry key is deleted before the in-memory fields are reset to NotInstalled.
        RemoveRegistryKey(compConfig);
        compConfig.InstalledComponent = null;
        compConfig.InstalledVersion = null;
        compConfig.InstallState = InstallState.NotInstalled;
      };
      tasks.Add(task3);
    }

    /// <summary>
    /// Compares the installed version with the given one as System.Version values: negative, zero
    /// or positive as with Version.CompareTo, and -2 when nothing is installed. For example,
    /// installed "2.1" against "2.0.5" is positive, because minor version 1 is greater than 0.
    /// </summary>
    private int CompareToInstalledVersion(FensanixComponentConfiguration compConfig, string toBeInstalledComponentVersion)
    {
      if (compConfig == null)
      {
        throw new ArgumentNullException("component");
      }

      string installedComponentVersion = compConfig.InstalledVersion;
      if (!string.IsNullOrEmpty(installedComponentVersion))
      {
        Version installedVersion = new Version(installedComponentVersion);
        Version toBeInstalledVersion = new Version(toBeInstalledComponentVersion);
        return installedVersion.CompareTo(toBeInstalledVersion);
      }
      else
      {
        return -2;
      }
    }

    /// <summary>
    /// The key is looked up first at SOFTWARE\Fensanix\FullName, then under the older per-directory
    /// layout. Only for services is the 32-bit WOW6432Node view tried as well. The returned key is
    /// writable and must be disposed by the caller.
    /// </summary>
    private RegistryKey GetRegistryKey(FensanixComponentConfiguration compConfig)
    {
      RegistryKey keyFensanix = null;
      // The base key is disposed here; the subkey opened from it stays valid and is what gets
      // returned.
      using (RegistryKey keyFensanixBase = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fensanix", true))
      {
        if (keyFensanixBase != null)
        {
          keyFensanix = keyFensanixBase.OpenSubKey(compConfig.FullName, true);
        }
      }
      if (keyFensanix != null)
      {
        return keyFensanix;
      }

      // The older layout is tried for every component, before the WOW6432Node view is considered.
      keyFensanix = GetRegistryKeyOld(compConfig);

      if (compConfig.IsService && keyFensanix == null)
      {
        using (RegistryKey keyFensanixBase = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Fensanix", true))
        {
          if (keyFensanixBase != null)
          {
            keyFensanix = keyFensanixBase.OpenSubKey(compConfig.FullName, true);
          }
          else
          {
            return null;
          }
        }
      }
      return keyFensanix;
    }

    private RegistryKey GetRegistryKeyOld(FensanixComponentConfiguration compConfig)
    {
      if (compConfig.InstallDirectory != null)
      {
        // Drops the first three characters of the install directory, which for a path such as
        // "C:\Apps\Rex" removes the drive part and leaves "Apps\Rex". With the added backslash,
        // the older key path becomes "SOFTWARE\Fensanix\Apps\Rex\" followed by FullName.
        this.directory = compConfig.InstallDirectory.Substring(3);
        this.directory = this.directory + @"\";
      }

      RegistryKey keyFensanix;
      // With InstallDirectory "C:\Apps\Rex" and FullName "CompA", this opens the Apps\Rex\CompA
      // key under the vendor key.
      using (RegistryKey keyFensanixBase = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fensanix\" + this.directory + compConfig.FullName, true))
      {
        if (keyFensanixBase != null && compConfig.InstallDirectory != null)
        {
          // The key is accepted only when its stored InstallDir equals the component's install
          // directory exactly, as a case-sensitive string match.
          if (keyFensanixBase.GetValue("InstallDir").ToString() == compConfig.InstallDirectory.ToString())
          {
            // A second, writable handle is opened and returned because the one in the using block
            // is disposed on exit.
            return Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fensanix\" + this.directory + compConfig.FullName, true);
          }
        }
        else if (compConfig.InstallDirectory != null)
        {
          using (RegistryKey keyFensanixBase1 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fensanix", true))
          {
            if (keyFensanixBase1 != null)
            {
              using (keyFensanix = keyFensanixBase1.OpenSubKey(compConfig.FullName))
              {
                // The same InstallDir match is required for a key found directly under
                // SOFTWARE\Fensanix.
                if (keyFensanix != null && (keyFensanix.GetValue("InstallDir").ToString() == compConfig.InstallDirectory.ToString()))
                {
                  // Opened again writable from the base key, since keyFensanix is read-only and
                  // disposed when the using block ends.
                  return keyFensanixBase1.OpenSubKey(compConfig.FullName, true);
                }
              }
            }
          }
        }

        return null;
      }

    }

    /// <summary>
    /// A component counts as installed when any of the three registry lookups finds a key, whatever
    /// its stored InstallState.
    /// </summary>
    private bool IsInstalled(FensanixComponentConfiguration compConfig)
    {
      return this.GetRegistryKey(compConfig) != null;
    }

    /// <summary>
    /// A -2 result (nothing installed) is below zero, so it counts as not up to date.
    /// </summary>
    private bool IsUpToDateWithInstalledVersion(FensanixComponentConfiguration compConfig, string toBeInstalledComponentVersion)
    {
      return this.CompareToInstalledVersion(compConfig, toBeInstalledComponentVersion) >= 0;
    }

    /// <summary>
    /// Deletes the component's key, or the older-layout key when none exists directly under the
    /// vendor key. For services, a key under the WOW6432Node view is deleted as well.
    /// </summary>
    private void RemoveRegistryKey(FensanixComponentConfiguration compConfig)
    {
      using (RegistryKey keyFensanixBase = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fensanix", true))
      {
        if (keyFensanixBase != null)
        {
          // When no key exists directly under SOFTWARE\Fensanix, the older per-directory layout is
          // tried instead.
          using (RegistryKey keyFensanix = keyFensanixBase.OpenSubKey(compConfig.FullName))
          {
            if (keyFensanix != null)
            {
              keyFensanixBase.DeleteSubKey(compConfig.FullName);
            }
            else
            {
              this.RemoveRegistryKeyOld(compConfig);
            }
          }
        }
      }

      if (compConfig.IsService)
      {
        using (RegistryKey keyFensanixBase = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Fensanix", true))
        {
          if (keyFensanixBase != null)
          {
            using (RegistryKey keyFensanix = keyFensanixBase.OpenSubKey(compConfig.FullName))
            {
              if (keyFensanix != null)
              {
                keyFensanixBase.DeleteSubKey(compConfig.FullName);
              }
              return;
            }
          }
        }
      }
    }

    /// <summary>
    /// With InstallDirectory "C:\Apps\Rex" and FullName "CompA", this deletes the Apps\Rex\CompA
    /// key and then Apps\Rex, while the Apps key above them stays. When that path does not exist, a
    /// key directly under the vendor key is deleted instead.
    /// </summary>
    private void RemoveRegistryKeyOld(FensanixComponentConfiguration compConfig)
    {
      if (compConfig.InstallDirectory != null)
      {
        this.directory = compConfig.InstallDirectory.Substring(3);
        this.directory = this.directory + @"\";
      }
      using (RegistryKey keyFensanixBase = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fensanix\" + this.directory + compConfig.FullName, true))
      {
        if (keyFensanixBase != null)
        {
          Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\Fensanix\" + this.directory + compConfig.FullName);
          Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\Fensanix\" + this.directory);
        }
        else
        {
          using (RegistryKey keyFensanixBase1 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fensanix", true))
          {
            if (keyFensanixBase1 != null)
            {
              using (RegistryKey keyFensanix = keyFensanixBase1.OpenSubKey(compConfig.FullName))
              {
                if (keyFensanix != null)
                {
                  keyFensanixBase1.DeleteSubKey(compConfig.FullName);
                }
                return;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Does the same state-dependent writes as SaveRegistryKey, but to a key supplied by the
    /// caller. The using statement disposes that key, so the caller must not use it afterwards.
    /// </summary>
    private void saveInstallState(RegistryKey keyFensanix, FensanixComponentConfiguration compConfig)
    {
      using (keyFensanix)
      {
        switch (compConfig.InstallState)
        {
          case InstallState.Installing:
            keyFensanix.SetValue("InstallState", compConfig.InstallState);
            keyFensanix.SetValue("InstallDir", compConfig.InstallDirectory);
            break;
          case InstallState.Installed:
            keyFensanix.SetValue("CurrentVersion", compConfig.InstalledVersion);
            keyFensanix.SetValue("Component", XmlHelper.WriteXml(compConfig.AvailableComponent, true, false, new UnicodeEncoding(false, false)));
            keyFensanix.SetValue("InstallState", compConfig.InstallState);
            break;
          default:
            keyFensanix.SetValue("InstallState", compConfig.InstallState);
            break;
        }
      }
    }

    /// <summary>
    /// Writes only to the direct-layout key, creating it if it is missing, never to the older or
    /// WOW6432Node locations. Installing stores the state and install directory. Installed stores
    /// the version, the available component as UTF-16 XML without a byte-order mark, and the state.
    /// Any other state stores only the state.
    /// </summary>
    private void SaveRegistryKey(FensanixComponentConfiguration compConfig)
    {
      using (RegistryKey keyFensanix = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Fensanix\" + compConfig.FullName))
      {
        switch (compConfig.InstallState)
        {
          case InstallState.Installing:
            keyFensanix.SetValue("InstallState", compConfig.InstallState);
            keyFensanix.SetValue("InstallDir", compConfig.InstallDirectory);
            break;
          case InstallState.Installed:
            keyFensanix.SetValue("CurrentVersion", compConfig.InstalledVersion);
            keyFensanix.SetValue("Component", XmlHelper.WriteXml(compConfig.AvailableComponent, true, false, new UnicodeEncoding(false, false)));
            keyFensanix.SetValue("InstallState", compConfig.InstallState);
            break;
          default:
            keyFensanix.SetValue("InstallState", compConfig.InstallState);
            break;
        }
      }
    }
  }
}
