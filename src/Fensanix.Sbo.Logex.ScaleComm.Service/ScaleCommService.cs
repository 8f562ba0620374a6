/*
 * Hosts the scale environment as a Windows service. OnStart builds the environment chosen by the
 * Mode setting in DoStartActions, and OnStop terminates it through DoStopActions. When building
 * fails, the service reports itself stopped through the Win32 SetServiceStatus call and then
 * throws.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Runtime.InteropServices;
using Fensanix.Foundation.HWInterfacing;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using System.Configuration;

namespace Fensanix.Sbo.Logex.ScaleComm.Service
{
  /// <summary>
  /// Values follow the Win32 service state constants; only SERVICE_STOPPED is used here.
  /// </summary>
  public enum State
  {
    SERVICE_STOPPED = 0x00000001,
    SERVICE_START_PENDING = 0x00000002,
    SERVICE_STOP_PENDING = 0x00000003,
    SERVICE_RUNNING = 0x00000004,
    SERVICE_CONTINUE_PENDING = 0x00000005,
    SERVICE_PAUSE_PENDING = 0x00000006,
    SERVICE_PAUSED = 0x00000007,
  }

  /// <summary>
  /// The sequential layout of seven ints mirrors the Win32 SERVICE_STATUS structure that is passed
  /// by reference to SetServiceStatus.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct SERVICE_STATUS
  {
    public int serviceType;
    public int currentState;
    public int controlsAccepted;
    public int win32ExitCode;
    public int serviceSpecificExitCode;
    public int checkPoint;
    public int waitHint;
  };

  public class ScaleCommService : ServiceBase
  {
    /// <summary>
    /// Only currentState is ever set, so the other fields keep their default of zero when the
    /// status is sent.
    /// </summary>
    private SERVICE_STATUS myServiceStatus;

    [DllImport("ADVAPI32.DLL")]
    public static extern bool SetServiceStatus(
            System.IntPtr hServiceStatus,
            ref SERVICE_STATUS lpServiceStatus
            );

    private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    private Fensanix.Foundation.HWInterfacing.Environment m_scaleCommEnvironment;

    private System.ComponentModel.IContainer components;

    public ScaleCommService()
    {
      InitializeComponent();
    }

    protected override void OnStart(string[] args)
    {
      s_log.Info("Starting...");
      if (DoStartActions())
      {
        s_log.Info("Started.");
      }
      else
      {
        // Marks the service stopped with the ServiceHandle from ServiceBase before throwing out of
        // OnStart.
        myServiceStatus.currentState = (int)State.SERVICE_STOPPED;
        SetServiceStatus(this.ServiceHandle, ref myServiceStatus);
        s_log.Info("Failed.");
        throw new InvalidOperationException("Failed to create ScaleCommEnvironment.");
      }
    }

    protected override void OnStop()
    {
      s_log.Info("Stopping...");
      DoStopActions();
      s_log.Info("Stopped.");
    }

    /// <summary>
    /// Returns true only when an environment was created. An unknown or missing Mode, an empty
    /// Scales list or any exception during construction gives false, and only the exception case is
    /// logged with its details.
    /// </summary>
    private bool DoStartActions()
    {
      try
      {
        string instanceId = ConfigurationManager.AppSettings["InstanceID"];
        string mode = ConfigurationManager.AppSettings["Mode"];

        if (mode == "SBO")
        {
          m_scaleCommEnvironment = new ScaleCommEnvironmentSbo(instanceId);
          return true;
        }
        else if (mode == "Local")
        {
          m_scaleCommEnvironment = new ScaleCommEnvironmentAppConfig(instanceId);
          return true;
        }
        else if (mode == "WSBO")
        {
          //Loading scales from config: {CODE_1},{CODE_2},...,{CODE_3}
          string scales = ConfigurationManager.AppSettings["Scales"];
          if (string.IsNullOrWhiteSpace(scales))
          {
            s_log.Error("Scales setting is empty");
            return false;
          }

          int pollingInterval;
          // Same defaults as the console path in Program: 1000 ms when PollingInterval is missing
          // or invalid, and skipping database writes when SkipPolling is missing or invalid.
          if(!int.TryParse(ConfigurationManager.AppSettings["PollingInterval"], out pollingInterval))
          {
            pollingInterval = 1000;
          }

          bool skipPolling;
          if(!bool.TryParse(ConfigurationManager.AppSettings["SkipPolling"], out skipPolling))
          {
            skipPolling = true;
          }

          m_scaleCommEnvironment = new ScaleCommEnvironmentWeighWithSbo(instanceId, scales, skipPolling, pollingInterval);
          return true;
        }

      }
      catch (Exception ex)
      {
        s_log.Error("Failed to create ScaleCommEnvironment", ex);
      }
      return false;
    }

    private void DoStopActions()
    {
      // Clearing the field after Terminate makes a second stop a no-op, and a stop after a failed
      // start does nothing.
      if (m_scaleCommEnvironment != null)
      {
        m_scaleCommEnvironment.Terminate(true);
        m_scaleCommEnvironment = null;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      // 
      // ScaleCommService
      // 
      this.ServiceName = "LogexScaleComm";
    }

    #endregion
  }
}
