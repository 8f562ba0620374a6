/*
 * Runs a connection state machine on its own thread, which wakes every 100 ms until the stop event
 * is set. It forwards connection changes and received bytes to the registered ICallback objects.
 * The run levels are 0, 500 (waiting for a Connector), 501 (opening it) and 1000 (connected and
 * reading), and goto case lets one pass cross several levels. MettlerToledoCtrlScaleProvider
 * implements the callback interface with empty bodies.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.HWInterfacing.Providers
{
  public class MettlerToledoControllerProvider: MultiDropProvider
  {
    public MettlerToledoControllerProvider()
    {
    }
    
    protected override void DoInit()
    {
      // The wanted level is set to 1000 here, so the thread climbs to connected. RegisterCallback
      // relies on the list created here.
      m_workThread= new Thread(WorkThreadExecute);
      m_workThreadStopEvent= new ManualResetEvent(false);
      m_activeRunLevel= 0;
      m_wantedRunLevel= 1000;
      m_callbacks= new List<ICallback>();
      m_workThread.Start();
    }

    /// <summary>
    /// The lock lets a callback be registered while the work thread is iterating the list.
    /// </summary>
    public void RegisterCallback(ICallback callback)
    {
      lock (m_callbacks)
      {
        m_callbacks.Add(callback);
      }
    }

    private void WorkThreadExecute()
    {
      DateTime nextProcessingTime= DateTime.MinValue;
      byte[] buffer= new byte[Defs.RxBufSize];
      // WaitOne is both the 100 ms tick and the exit: once the stop event is set, the loop ends.
      while(!m_workThreadStopEvent.WaitOne(100, false))
      {
        // nextProcessingTime only delays work after a failed open. MinValue lets the first pass
        // run at once.
        if (nextProcessingTime<=DateTime.Now)
        {
          if (m_activeRunLevel<m_wantedRunLevel)
          {
            switch (m_activeRunLevel)
            {
              case 0:
                m_activeRunLevel= 500;
                goto case 500;
              case 500:
                // Without a connector, the loop checks again on the next tick.
                if (Connector==null)
                {
                  continue;
                }
                m_activeRunLevel= 501;
                goto case 501;
              case 501:
                // A connector that cannot be opened is tried again a second later.
                try
                {
                  Connector.Open();
                }
                catch (Exception ex)
                {
                  s_log.Error(Name, ex);
                  nextProcessingTime= DateTime.Now.AddSeconds(1);
                  continue;
                }
                m_activeRunLevel= 1000;
                lock (m_callbacks)
                {
                  foreach (ICallback callback in m_callbacks)
                  {
                    callback.MDC_Connected(this);
                  }
                }
                break;
            }
          }
          else if (m_activeRunLevel>m_wantedRunLevel)
          {
            // Stepping down from 1000 closes the connector and notifies Disconnected, then falls
            // through 501 and 500 to reach 0 in one pass.
            switch (m_activeRunLevel)
            {
              case 500:
                m_activeRunLevel= 0;
                break;
              case 501:
                m_activeRunLevel= 500;
                goto case 500;
              case 1000:
                SetOnline(false);
                Connector.Close();
                m_activeRunLevel= 501;
                lock (m_callbacks)
                {
                  foreach (ICallback callback in m_callbacks)
                  {
                    callback.MDC_Disconnected(this);
                  }
                }
                goto case 501;
            }
          }
          else // m_activeRunLevel==m_wantedRunLevel
          {
            if (m_activeRunLevel==1000)
            {
              // The same buffer is reused on every read, so callbacks must use its first count
              // bytes before returning.
              int count= Connector.Read(buffer, 0, Defs.RxBufSize);
              lock (m_callbacks)
              {
                foreach (ICallback callback in m_callbacks)
                {
                  callback.MDC_DataRxd(this, buffer, count);
                }
              }
            }
          }
        }
      }
    }
    
    #region Fields

    private Thread m_workThread;
    private ManualResetEvent m_workThreadStopEvent;

    private int m_activeRunLevel; // See the code above.
    /// <summary>
    /// The level the work thread climbs or descends to.
    /// </summary>
    private int m_wantedRunLevel;
    private List<ICallback> m_callbacks;
    private static readonly ILog s_log= LogProvider.GetLogger(typeof(MettlerToledoControllerProvider));

    private static class Defs
    {
      /// <summary>
      /// Size of the receive buffer, and so the largest byte count passed to callbacks per read.
      /// </summary>
      public const int RxBufSize= 80;
    }
    
    #endregion
  }

  /// <summary>
  /// Every ICallback member and DoInit have empty bodies, so connection, data and lock
  /// notifications are accepted and ignored.
  /// </summary>
  public class MettlerToledoCtrlScaleProvider: ScaleProvider, MultiDropProvider.ICallback
  {
    public MettlerToledoCtrlScaleProvider()
      : base()
    {
    }
    
    protected override void DoInit()
    {
    }

    #region MultiDropProvider.ICallback Members

    public void MDC_Connected(MultiDropProvider provider)
    {
    }

    public void MDC_DataRxd(MultiDropProvider provider, byte[] buffer, int count)
    {
    }

    public void MDC_Disconnected(MultiDropProvider provider)
    {
    }

    public void MDC_LockLost(MultiDropProvider provider, MultiDropProvider.LockRequest request)
    {
    }

    public void MDC_LockRxd(MultiDropProvider provider, MultiDropProvider.LockRequest request)
    {
    }

    #endregion
  }
}
