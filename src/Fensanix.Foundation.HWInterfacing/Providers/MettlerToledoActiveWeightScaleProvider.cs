/*
 * Drives a Mettler Toledo weighing device through the MTActiveScaleLib COM object and answers
 * current-weight, zero and tare commands. A self-rescheduling job started in DoInit steps a
 * run-level handler toward the level chosen by ModeChanged: level 600 creates the COM object, and
 * level 1000 checks that it is ready and probes scales 0 to 9. Zero and tare run at once on the
 * caller's thread. A current-weight command instead stores a request in m_activeRequest and
 * enqueues a job that reads the weight, sends it to clients and may repeat after a delay. Locking
 * m_runLevel guards m_activeRequest.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.HWInterfacing.Clients;
using Fensanix.Foundation.HWInterfacing.Data;
using Fensanix.Foundation.HWInterfacing.Jobs;
using MTActiveScaleLib;

namespace Fensanix.Foundation.HWInterfacing.Providers
{
  public class MettlerToledoActiveWeightScaleProvider: ScaleProvider
  {
    /// <summary>
    /// Run levels are built here because ModeChanged and DoInit both use m_runLevel. A null Cmd
    /// means no weight request has been made yet.
    /// </summary>
    public MettlerToledoActiveWeightScaleProvider()
      : base()
    {
      m_activeRequest.Cmd= null;
      SetupRunLevels();
      m_availableScales= new List<short>();
    }
    
    protected override void DoInit()
    {
      base.DoInit();
      // The job starts with an offset of 1000, the same interval it later reschedules itself with.
      JobOnProvider job= new JobOnProvider(this, ProcessJobExecute, null);
      Environment.SetJobStartTime(job, 1000, false);
      Environment.EnqueueJob(job); }

    /// <summary>
    /// A wanted level of -1 asks the run-level job to step down, and the job stops rescheduling
    /// once the active level falls below 0. A forced terminate also drops any pending weight
    /// request, releases the COM object at once and returns true. Otherwise it returns false.
    /// </summary>
    protected override bool DoTerminate(bool forced)
    {
      m_runLevel.WantedRunLevel= -1;
      if (forced)
      {
        m_activeRequest.Job= null;
        CloseActiveX();
        return true;
      }
      return false;
    }

    /// <summary>
    /// Maps the mode to a target run level. Simulated gives 500, which is below level 600 where the
    /// COM object is created. Enabled gives 1000, and any other mode gives 0.
    /// </summary>
    protected override void ModeChanged(ProviderMode oldMode, ProviderMode newMode, ref bool sendEvent)
    {
      ProviderMode mode= Mode;
      if (mode==ProviderMode.Simulated)
      {
        m_runLevel.WantedRunLevel= 500;
      }
      else {
        if (mode==ProviderMode.Enabled)
        {
          m_runLevel.WantedRunLevel= 1000;
        }
        else {
          m_runLevel.WantedRunLevel= 0;}}}

    protected override void ProcessCommandCurrentWeight(Client client, IDataBlock data, IDataBlock result)
    {
      // Ready means the mode's level has been reached and a COM object exists. Enabled needs level
      // 1000, and any other mode needs 500.
      if (m_runLevel.ActiveRunLevel<((Mode==ProviderMode.Enabled)?1000:500) || m_mtActiveX==null)
      {
        result.SetAttribute("error", FensanixErrorCodes.ProviderNotReady.ToString());
        return;
      }
      // Count 1 asks for a single reading. A negative count cancels the running request by
      // clearing its job, which then ends at its next run. Count 0 repeats without limit in
      // ActiveRequestJobExecute.
      int count= SystemInt32Convertor.ObjectToInt(data.GetAttribute("count"), 1, 1);
      if (count<0)
      {
        lock (m_runLevel)
        {
          m_activeRequest.Job= null;
        }
        return;
      }
      // Delay is the gap between repeated readings and is passed to SetJobStartTime after each
      // run.
      int delay= SystemInt32Convertor.ObjectToInt(data.GetAttribute("delay"), 500, 500);
      JobOnProvider job= new JobOnProvider(this, ActiveRequestJobExecute, null);
      // Assigning the new job replaces any earlier one, which sees a different Job reference and
      // stops. An empty sub-unit keeps the SubUnit of the previous request.
      lock (m_runLevel)
      {
        m_activeRequest.Job= job;
        m_activeRequest.Cmd= "CW";
        m_activeRequest.Count= count;
        m_activeRequest.Delay= delay;
        string subUnit= data.GetAttribute("sub-unit");
        if (!string.IsNullOrEmpty(subUnit))
        {
          m_activeRequest.SubUnit= subUnit;
        }
      }
      Environment.SetJobStartTime(job, 0, false);
      Environment.EnqueueJob(job);
    }

    protected override void ProcessCommandZero(Client client, IDataBlock data, IDataBlock result)
    { 
      if (m_runLevel.ActiveRunLevel<((Mode==ProviderMode.Enabled)?1000:500) || m_mtActiveX==null)
      {
        result.SetAttribute("error", FensanixErrorCodes.ProviderNotReady.ToString());
        return;
      }
      // A requested sub-unit is selected first. If that fails, SelectSubUnit has already written
      // the error.
      string subUnit= data.GetAttribute("sub-unit");
      if (!string.IsNullOrEmpty(subUnit) && !SelectSubUnit(subUnit, result))
      {
        return;
      }
      // The result names the scale actually used, whether or not one was requested.
      result.SetAttribute("sub-unit", m_mtActiveX.CurrentScale.ToString());
      short valueRef;
      // Success reports error "0". Otherwise the status from the COM call goes into msg.
      if (m_mtActiveX.Zero(out valueRef))
      {
        result.SetAttribute("error", "0");
        return;
      }
      result.SetAttribute("error", FensanixErrorCodes.CommandNotAccepted.ToString());
      result.SetAttribute("msg", string.Format("ScaleStatus {0}", valueRef));
    }

    /// <summary>
    /// Follows the same flow as ProcessCommandZero but calls Tare on the selected scale.
    /// </summary>
    protected override void ProcessCommandTare(Client client, IDataBlock data, IDataBlock result)
    {
      if (m_runLevel.ActiveRunLevel<((Mode==ProviderMode.Enabled)?1000:500) || m_mtActiveX==null)
      {
        result.SetAttribute("error", FensanixErrorCodes.ProviderNotReady.ToString());
        return;
      }
      string subUnit= data.GetAttribute("sub-unit");
      if (!string.IsNullOrEmpty(subUnit) && !SelectSubUnit(subUnit, result))
      {
        return;
      }
      result.SetAttribute("sub-unit", m_mtActiveX.CurrentScale.ToString());
      short valueRef;
      if (m_mtActiveX.Tare(out valueRef))
      {
        result.SetAttribute("error", "0");
        return;
      }
      result.SetAttribute("error", FensanixErrorCodes.CommandNotAccepted.ToString());
      result.SetAttribute("msg", string.Format("ScaleStatus {0}", valueRef));
    }

    #region Implementation

    /// <summary>
    /// Runs one reading for the current request and decides whether to repeat it. Cmd and SubUnit
    /// are copied under the lock so the COM calls happen outside it. A job that is no longer
    /// m_activeRequest.Job returns false and is not rescheduled.
    /// </summary>
    private bool ActiveRequestJobExecute(JobOnProvider job)
    {
      string cmd;
      string subUnit;
      lock (m_runLevel)
      {
        if (job!=m_activeRequest.Job)
        {
          return false;
        }
        cmd= m_activeRequest.Cmd;
        subUnit= m_activeRequest.SubUnit;
      }
      // Only "CW" is handled. Any other command sends nothing but still goes through the repeat
      // check below.
      switch (cmd)
      {
        case "CW":
        {
          IDataBlock dataBlock= new XmlDataBlock("dev");
          dataBlock.SetAttribute("name", Name);
          dataBlock.SetAttribute("cmd", "event:cur-weight");
          // If selection fails, this run sends the error; with no client receiving it, the
          // repeat stops.
          if (!string.IsNullOrEmpty(subUnit) && !SelectSubUnit(subUnit, dataBlock))
          {
            if (Environment.SendToClients(dataBlock)<1)
            {
              m_activeRequest.Job= null;
            }
            break;
          }
          short scaleStatus;
          bool stable;
          double gross;
          double net;
          double tare;
          double heavyWeight;
          byte decimalPlaces;
          byte unitCode;
          if (m_mtActiveX.GetWeight(out scaleStatus, out stable, out gross, out net, out tare, out heavyWeight, out decimalPlaces, out unitCode))
          {
            s_log.DebugFormat("MTAWS '{0}' {1,-8} hs {2,-5} G {3:F6} N {4:F6} T {5:F6} HW {6:F6} p {7} {8}", Name, (ScaleStatus)scaleStatus, stable, gross, net, tare, heavyWeight, decimalPlaces, (UnitCodes)unitCode);
            // Values use the scale's own decimal places and the invariant culture, so gross
            // 12.3456 with 2 places is sent as "12.35" whatever the host locale.
            dataBlock.SetAttribute("gross", gross.ToString("F"+decimalPlaces.ToString(), CultureInfo.InvariantCulture));
            dataBlock.SetAttribute("net", net.ToString("F"+decimalPlaces.ToString(), CultureInfo.InvariantCulture));
            dataBlock.SetAttribute("tare", tare.ToString("F"+decimalPlaces.ToString(), CultureInfo.InvariantCulture));
          }
          else
          {
            dataBlock.SetAttribute("error", FensanixErrorCodes.CommandNotAccepted.ToString());
            dataBlock.SetAttribute("msg", string.Format("ScaleStatus {0}", scaleStatus));
          }
          // Clearing Job when no client received the event makes the check below end the
          // repetition.
          if (Environment.SendToClients(dataBlock)<1)
          {
            s_log.DebugFormat("MTAWS '{0}' No clients, terminating job 'cur-weight'", Name);
            m_activeRequest.Job= null;
          }
          break;
        }
      }
      lock (m_runLevel)
      {
          // A count above 0 is decremented on each run and stops at 0. Count 3 leaves 2, then 1,
          // then 0, giving exactly three readings. Count 0 skips the decrement and repeats until
          // the request is replaced or no client listens.
          if (job!=m_activeRequest.Job || (m_activeRequest.Count>0 && --m_activeRequest.Count<=0))
          {
            return false;
          }
          Environment.SetJobStartTime(job, m_activeRequest.Delay, true);
      }
      return true;
    }

    /// <summary>
    /// Nulling the field makes the readiness checks report not ready. Calling this again does
    /// nothing.
    /// </summary>
    private void CloseActiveX()
    {
      if (m_mtActiveX!=null)
      {
        Marshal.ReleaseComObject(m_mtActiveX);
        m_mtActiveX= null;
      }
    }

    /// <summary>
    /// Advances the run-level handler by one step on each run. When a step leaves the level
    /// unchanged at 1000, the online state follows ReadyToUse, so a device that stops being ready
    /// shows within one interval. The job reschedules itself while the active level is 0 or more.
    /// </summary>
    private bool ProcessJobExecute(JobOnProvider job)
    {
      int activeRunLevel= m_runLevel.ActiveRunLevel;
      if(m_runLevel.Step())
      {
        if (m_runLevel.ActiveRunLevel!=activeRunLevel)
        {
          s_log.DebugFormat("MTAWS '{0}' RL {1}", Name, m_runLevel.ActiveRunLevel);
        }
        else {
          if (m_runLevel.ActiveRunLevel==1000)
          {
            SetOnline(m_mtActiveX.ReadyToUse);
          }
        }
      }
      if (m_runLevel.ActiveRunLevel>= 0)
      {
        Environment.SetJobStartTime(job, 1000, true);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Parses the sub-unit as a scale index, falling back to 0, and switches only when it differs
    /// from the current scale. For example, "2" while scale 2 is current makes no COM call. On
    /// failure it writes SubUnitNotAvailable into result and returns false.
    /// </summary>
    private bool SelectSubUnit(string subUnit, IDataBlock result)
    {
      short currentScale= m_mtActiveX.CurrentScale;
      short scale= (short)SystemInt32Convertor.ObjectToInt(subUnit, 0, 0);
      if (currentScale!=scale)
      {
        s_log.DebugFormat("MTAWS Current scale {0}, selecting {1}", currentScale, scale);
        if (!m_mtActiveX.Scale(scale))
        {
          s_log.WarnFormat("MTAWS Selecting scale {0} failed", scale);
          result.SetAttribute("error", FensanixErrorCodes.SubUnitNotAvailable.ToString());
          return false;
        }
        s_log.DebugFormat("MTAWS Selecting scale {0} succeeded", scale);
      }
      return true;
    }

    /// <summary>
    /// Levels 0 and 500 have no actions. Level 600 owns the COM object's lifetime, and level 1000
    /// checks readiness and collects the available scales.
    /// </summary>
    private void SetupRunLevels()
    {
      m_runLevel= new RunLevelHandler();
      m_runLevel.Add(new RunLevelConfig(0, null, null));
      m_runLevel.Add(new RunLevelConfig(500, null, null));
      m_runLevel.Add(new RunLevelConfig(600, RunLevel600Init, RunLevel600Term));
      m_runLevel.Add(new RunLevelConfig(1000, RunLevel1000Init, RunLevel1000Term));
    }

    private bool RunLevel600Init(RunLevelConfig runLevel, ref int msTimeout)
    {
      // Allows at least 30000 ms for this level and keeps any larger timeout already set.
      msTimeout= Math.Max(msTimeout, 30000);
      m_mtActiveX= new MTActiveWeightClass();
      return true;
    }

    private bool RunLevel600Term(RunLevelConfig runLevel, ref int msTimeout)
    {
      CloseActiveX();
      return true;
    }

    private bool RunLevel1000Init(RunLevelConfig runLevel, ref int msTimeout)
    {
      // Returning false when the device is not ready keeps level 1000 from being entered. The COM
      // object's last error is logged.
      if(!m_mtActiveX.ReadyToUse)
      {
        s_log.DebugFormat("MTAWS '{0}' LastError {1}", Name, m_mtActiveX.LastError);
        return false;
      }
      s_log.InfoFormat("MTAWS '{0}'\r\n   ScaleData                 {1}\r\n   SerialNumber              {2}\r\n   SoftwareNumberESPPAC      {3}\r\n   SoftwareNumberScaleEngine {4}\r\n   Version                   {5}", Name, m_mtActiveX.ScaleData, m_mtActiveX.SerialNumber, m_mtActiveX.SoftwareNumberESPPAC, m_mtActiveX.SoftwareNumberScaleEngine, m_mtActiveX.Version);
      // Probes indexes 0 to 9 by selecting each one in turn. This changes the current scale, so
      // later commands without a sub-unit use whichever scale the loop left selected.
      for (short i= 0; i<10; ++i)
      {
        if (m_mtActiveX.Scale(i))
        {
          try
          {
            // The index is added before its status is read, so a failing read only logs a warning
            // and the scale still counts as available.
            m_availableScales.Add(i);
            s_log.InfoFormat("MTAWS '{0}' Scale {1} CurrentScaleStatus {2}", Name, i, (ScaleStatus)m_mtActiveX.CurrentScaleStatus);
          }
          catch(Exception ex)
          {
            s_log.Warn("MTAWS", ex);
          }
        }
      }
      return true;
    }

    private bool RunLevel1000Term(RunLevelConfig runLevel, ref int msTimeout)
    {
      // Clearing the list stops a later re-entry to 1000 from adding the same indexes twice.
      m_availableScales.Clear();
      return true;
    }

    /// <summary>
    /// Holds the one pending weight request. Job identifies the live request: a job whose reference
    /// differs ends at its next run, and null cancels.
    /// </summary>
    private struct Request
    {
      public volatile JobOnProvider Job;
      public string Cmd;
      public int Count;
      public int Delay;
      public string SubUnit;
    }
  
    #endregion

    #region Fields

    private static readonly ILog s_log= LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private RunLevelHandler m_runLevel;
    private MTActiveWeightClass m_mtActiveX;
    private List<short> m_availableScales;
    /// <summary>
    /// This is used only as a field, because a local copy of this struct would not update the
    /// shared request.
    /// </summary>
    private Request m_activeRequest;
    #endregion
 }
}
