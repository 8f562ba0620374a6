/*
 * Drives a scale over a line-based text protocol. A worker thread started by DoInit steps a run
 * level toward the level chosen by the mode (0 stopped, 500 starting, 501 started, 1000 online).
 * On the way up it opens the connector and sends an optional start command, and on the way down it
 * closes the connector. While online it polls for the current weight, splits the received bytes
 * into lines and turns "S " replies into cur-weight events for clients. Tare, zero and cur-weight
 * commands are rejected when the run level is too low; cur-weight also queues a self-rescheduling
 * job whose state in m_activeRequest is shared with the worker.
 */
using System;
using System.Linq;
using System.Text;
using Fensanix.Foundation.HWInterfacing.Clients;
using Fensanix.Foundation.HWInterfacing.Data;
using Fensanix.Foundation.HWInterfacing.Jobs;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.HWInterfacing;
using System.Threading;
using Fensanix.Foundation.HWInterfacing.Connectors;
using System.Globalization;

namespace Fensanix.Foundation.HWInterfacing.Providers
{
    public class MettlerToledoScaleProvider : ScaleProvider
    {
        private class Defs
        {
            /// <summary>
            /// Size of both the line-assembly buffer and each connector read; a line that reaches
            /// this length is discarded.
            /// </summary>
            public const int RxBufSize = 120;
            public const int AmrTimeout = 1000;

            /// <summary>
            /// Each command is one ASCII letter followed by CR LF.
            /// </summary>
            public static byte[] CurrentWeightCmd = new byte[] { (byte)'S', 13, 10 };
            public static byte[] TareCmd = new byte[] { (byte)'T', 13, 10 };
            public static byte[] ZeroCmd = new byte[] { (byte)'Z', 13, 10 };
        }

        /// <summary>
        /// State of the single outstanding cur-weight request. Replacing or clearing Job supersedes
        /// the earlier job, because the job checks that it is still the active one before each run.
        /// </summary>
        private struct Request
        {
            public volatile JobOnProvider Job;
            public string Cmd;
            public int Timeout;
            /// <summary>
            /// Remaining runs for a positive value; at 0 the job keeps rescheduling until Job is
            /// replaced or cleared.
            /// </summary>
            public int Count;
            /// <summary>
            /// Delay passed to SetJobStartTime each time the job reschedules itself.
            /// </summary>
            public int Delay;
        }

        /// <summary>
        /// Shared by the command handlers, the job runs and the worker thread.
        /// </summary>
        private Request m_activeRequest;

        /// <summary>
        /// Level the worker thread has reached. After DoInit only the worker changes it, and the
        /// command handlers compare it against the level the current mode needs.
        /// </summary>
        private int m_activeRunLevel;
        private byte[] m_rxMsg;
        private int m_rxMsgLen;
        private bool m_rxDiscarding;
        /// <summary>
        /// Target for the worker: 500 when simulated, 1000 when enabled, 0 otherwise. A non-forced
        /// terminate sets -1, which makes the worker stop itself once it reaches 0.
        /// </summary>
        private int m_wantedRunLevel;

        private Thread m_workThread;
        private ManualResetEvent m_workThreadStopEvent;

        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set by the startCommand parameter and sent with CR LF right after the port opens, so a
        /// new value only takes effect at the next open.
        /// </summary>
        private string m_startCommand;

        protected override void ProcessCommandTare(Clients.Client client, Data.IDataBlock data, Data.IDataBlock result)
        {
            // Enabled mode requires level 1000 (online), and any other mode accepts 500 or above.
            // Below that, the result gets error 50007 and nothing is written.
            if (m_activeRunLevel < (Mode == ProviderMode.Enabled ? 1000 : 500))
            {
                result.SetAttribute("error", 50007.ToString());
                return;
            }

            Connector.Write(Defs.TareCmd, 0, Defs.TareCmd.Length);
        }

        protected override void ProcessCommandZero(Clients.Client client, Data.IDataBlock data, Data.IDataBlock result)
        {
            if (m_activeRunLevel < (Mode == ProviderMode.Enabled ? 1000 : 500))
            {
                result.SetAttribute("error", 50007.ToString());
                return;
            }

            Connector.Write(Defs.ZeroCmd, 0, Defs.TareCmd.Length);
        }
        
        protected override void ProcessCommandCurrentWeight(Clients.Client client, Data.IDataBlock data, Data.IDataBlock result)
        {
            if (m_activeRunLevel < (Mode == ProviderMode.Enabled ? 1000 : 500))
            {
                result.SetAttribute("error", 50007.ToString());
                return;
            }

            var dataCount = SystemInt32Convertor.ObjectToInt(data.GetAttribute("count"), 1, 1);

            // A negative count cancels the running cur-weight request instead of starting one. A
            // count of 0 starts a request that repeats until it is superseded or cancelled, and a
            // positive count limits the number of runs.
            if (dataCount < 0)
            {
                lock (this)
                {
                    if (m_activeRequest.Cmd == "SCALE")
                    {
                        // With Job cleared, the queued job's next run returns false without
                        // writing anything.
                        m_activeRequest.Job = null;
                    }
                }

                return;
            }

            // Assigning a new job replaces any earlier one in m_activeRequest, so the earlier job
            // returns false on its next run.
            var job = new JobOnProvider(this, ActiveRequestJobExecute, null);

            lock (this)
            {
                m_activeRequest.Job = job;
                m_activeRequest.Cmd = "SCALE";
                m_activeRequest.Count = dataCount;
                // The delay attribute defaults to 500.
                m_activeRequest.Delay = SystemInt32Convertor.ObjectToInt(data.GetAttribute("delay"), 500, 500);
            }

            // The job is queued once here; later runs come from the job rescheduling itself in
            // ActiveRequestJobExecute.
            Environment.SetJobStartTime(job, 0, false);
            Environment.EnqueueJob(job);
        }

        /// <summary>
        /// One run of the cur-weight job. If the job is still the active one, it writes the weight
        /// command while Cmd is still "SCALE", then decides under the lock whether to run again.
        /// Example with count 2: the first run decrements Count to 1 and reschedules; the second
        /// decrements it to 0 and returns false. With count 0 the decrement is skipped, so every
        /// run reschedules.
        /// </summary>
        private bool ActiveRequestJobExecute(JobOnProvider job)
        {
            string cmd;

            lock (this)
            {
                if (job != m_activeRequest.Job)
                {
                    return false;
                }

                cmd = m_activeRequest.Cmd;
            }

            if (cmd == "SCALE")
            {
                Connector.Write(Defs.CurrentWeightCmd, 0, Defs.CurrentWeightCmd.Length);

                // The deadline is about 1000 ms of TickCount after the write. If no reply clears
                // Cmd by then, the worker logs a time-out and clears it.
                m_activeRequest.Timeout = System.Environment.TickCount + 1000;
            }

            lock (this)
            {
                // Job is checked again because a handler may have replaced or cleared it while the
                // lock was released for the write.
                if (job != m_activeRequest.Job || m_activeRequest.Count > 0 && --m_activeRequest.Count <= 0)
                {
                    return false;
                }

                Environment.SetJobStartTime(job, m_activeRequest.Delay, true);
            }

            return true;
        }

        protected override void DoInit()
        {
            m_workThread = new Thread(WorkThreadExecute);
            m_workThreadStopEvent = new ManualResetEvent(false);

            m_activeRunLevel = 0; // Stopped
            m_rxMsg = new byte[Defs.RxBufSize];
            m_rxMsgLen = 0;
            m_activeRequest.Cmd = null;

            // The thread starts last, so it sees the buffer, run level and cleared request already
            // in place.
            m_workThread.Start();
        }

        /// <summary>
        /// A forced call signals the worker to leave its loop, closes the connector if the worker
        /// is online, and reports termination as done. A non-forced call only sets the target to -1
        /// and returns false; the worker then steps down to 0 and sets the stop event itself.
        /// </summary>
        protected override bool DoTerminate(bool forced)
        {
            if (forced)
            {
                m_workThreadStopEvent.Set();

                if (m_activeRunLevel == 1000)
                {
                    Connector.Close();
                }

                return true;
            }

            m_wantedRunLevel = -1;
            return false;
        }


        protected override void ModeChanged(ProviderMode oldMode, ProviderMode newMode, ref bool sendEvent)
        {
            // SetMode assigns Mode before calling this, so Mode already equals newMode. sendEvent
            // is left true, so the base still sends the state-changed event.
            switch (Mode)
            {
                case ProviderMode.Simulated:
                    m_wantedRunLevel = 500;
                    break;
                case ProviderMode.Enabled:
                    m_wantedRunLevel = 1000;
                    break;
                default:
                    m_wantedRunLevel = 0;
                    break;
            }
        }

        /// <summary>
        /// Puts bytes together into lines. CR or LF ends a line, and empty lines are skipped, so a
        /// CR LF pair produces one message. A line that fills the 120-byte buffer is logged and
        /// thrown away up to its end.
        /// </summary>
        private void ProcessRxdData(byte[] buffer, int count)
        {
            for (int i = 0; i < count; ++i)
            {
                // Each byte is cast straight to char, treating the input as single-byte text.
                char cc = (char)buffer[i];

                if (cc == '\n' || cc == '\r')
                {
                    if (m_rxMsgLen > 0)
                    {
                        string msg = Encoding.ASCII.GetString(m_rxMsg, 0, m_rxMsgLen);

                        // The length is reset before processing, so an exception thrown by
                        // ProcessRxdMsg still leaves the buffer ready for the next line.
                        m_rxMsgLen = 0;

                        try
                        {
                            ProcessRxdMsg(msg);
                        }
                        catch (Exception ex)
                        {
                            s_log.Error(Name + ": error processing >>>" + msg + "<<<", ex);
                        }
                    }
                    m_rxDiscarding = false;
                }
                else if (!m_rxDiscarding)
                {
                    m_rxMsg[m_rxMsgLen] = buffer[i];
                    if (++m_rxMsgLen >= Defs.RxBufSize)
                    {
                        s_log.WarnFormat("{0}: Rx'd msg too long: >>>{1}<<<", Name, Encoding.ASCII.GetString(m_rxMsg, 0, m_rxMsgLen));
                        m_rxMsgLen = 0;
                        m_rxDiscarding = true;
                    }
                }
            }
        }

        /// <summary>
        /// Handles one received line. An "S " reply becomes a cur-weight event. Replies starting
        /// with "T " or "Z " are accepted without action, and anything else is logged as invalid.
        /// </summary>
        private void ProcessRxdMsg(string rxdMsgStr)
        {
            s_log.DebugFormat("{0}: Rx'd >>>{1}<<<", Name, rxdMsgStr);

            if (rxdMsgStr.StartsWith("S "))
            {
                string netStr = null;
                double netWeid = Double.NaN;
                string uomStr = null;

                // Trimming removes trailing spaces, so the last two fields are the weight and the
                // unit.
                rxdMsgStr = rxdMsgStr.Trim();
                var splitted = rxdMsgStr.Split(new char[] { ' ' });

                // Weight and unit are read from the end and the status from index 1, so padding
                // spaces, which Split turns into empty entries, don't shift them. Example: "S D
                // 1.250 kg" gives status D, net 1.250 and unit kg. If trimming leaves a single
                // field, the index is -1, and ProcessRxdData logs the resulting exception.
                netStr = splitted[splitted.Length - 2];
                // Parsing uses the invariant culture, so '.' is the decimal separator under any
                // locale. The parse only validates the weight: the event carries the original text
                // in netStr.
                if (!Double.TryParse(netStr, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out netWeid))
                {
                    s_log.WarnFormat("{0}: Rx'd invalid msg, unable to parse weight: >>>{1}<<<", Name, rxdMsgStr);
                    return;
                }

                uomStr = splitted[splitted.Length - 1];

                string ssd = splitted[1];

                IDataBlock data = new XmlDataBlock("dev");

                data.SetAttribute("name", Name);
                data.SetAttribute("cmd", "event:cur-weight");
                data.SetAttribute("net", netStr);
                data.SetAttribute("uom", uomStr);

                // S maps to stable, D to unstable, + or - to out-of-range, and any other status to
                // "?".
                switch (ssd)
                {
                    case "S":
                        data.SetAttribute("state", "stable");
                        break;
                    case "D":
                        data.SetAttribute("state", "unstable");
                        break;
                    case "+":
                        data.SetAttribute("state", "out-of-range");
                        break;
                    case "-":
                        data.SetAttribute("state", "out-of-range");
                        break;
                    default:
                        data.SetAttribute("state", "?");
                        break;
                }

                // When SendToClients reports fewer than one recipient, Job is cleared so the
                // repeating request stops. Cmd is cleared in every case, which marks the reply as
                // received and stops the worker's time-out check.
                if (Environment.SendToClients(data) < 1)
                {
                    s_log.DebugFormat("AnD HV '{0}' No clients, terminating job 'cur-weight'", Name);
                    m_activeRequest.Cmd = null;
                    m_activeRequest.Job = null;
                }

                m_activeRequest.Cmd = null;
            }
            else if (rxdMsgStr.StartsWith("T ") || rxdMsgStr.StartsWith("Z "))
            {
            }
            else
            {
                s_log.WarnFormat("{0}: Rx'd invalid msg: >>>{1}<<<", Name, rxdMsgStr);
            }
        }

        /// <summary>
        /// Loops every 100 ms until the stop event is set. Each pass moves the run level one step
        /// toward m_wantedRunLevel or, once online and on target, polls and reads the scale. In
        /// simulated mode the target is 500, so the port is never opened.
        /// </summary>
        private void WorkThreadExecute()
        {
            DateTime suspendUntil = DateTime.MinValue;
            DateTime amrNextTime = DateTime.Now;
            byte[] rxBuf = new byte[Defs.RxBufSize];

            // WaitOne both paces the loop and ends it when the stop event is set, either by a
            // forced DoTerminate or by this thread at level 0 with target -1.
            while (!m_workThreadStopEvent.WaitOne(100, false))
            {
                try
                {
                    // After an exception the loop idles until suspendUntil has passed.
                    if (suspendUntil != DateTime.MinValue)
                    {
                        if (DateTime.Now >= suspendUntil)
                        {
                            suspendUntil = DateTime.MinValue;
                        }

                        continue;
                    }

                    if (m_activeRunLevel < m_wantedRunLevel)
                    {
                        switch (m_activeRunLevel)
                        {
                            case 0: // Stopped
                                m_activeRunLevel = 500; // Starting
                                continue;
                            case 500: // Starting
                                // The level waits at 500 until a conn-str parameter has created a
                                // connector.
                                if (Connector == null)
                                {
                                    continue;
                                }

                                // Level 501 means a connector exists but isn't open yet. If Open
                                // or the start-command write throws, a later pass retries from
                                // 501.
                                m_activeRunLevel = 501; // Started
                                break;
                            case 501:// Started
                                break;
                            default:
                                continue;
                        }

                        Connector.Open();
                        s_log.InfoFormat("{0}: port '{1}' opened", Name, Connector.Uri);

                        if (!String.IsNullOrEmpty(m_startCommand))
                        {
                            // ASCII encodes one byte per character, so Length + 2 covers the
                            // command plus CR LF.
                            Connector.Write(Encoding.ASCII.GetBytes(m_startCommand + "\r\n"),
                                            0,
                                            m_startCommand.Length + 2
                                            );
                        }

                        s_log.InfoFormat("Command entered: '{0}' ", m_startCommand);

                        m_activeRunLevel = 1000; // Online
                        continue;
                    }
                    else if (m_activeRunLevel > m_wantedRunLevel)
                    {
                        // From 1000 the provider reports offline, closes the port and drops to 500
                        // in the same pass, because the 501 assignment is overwritten. It goes
                        // lower on later passes only if the target is below 500.
                        switch (m_activeRunLevel)
                        {
                            case 1000: // Enabled : Online
                                SetOnline(false);

                                Connector.Close();
                                m_activeRunLevel = 501; // Started
                                s_log.InfoFormat("{0}: port '{1}' closed", Name, Connector.Uri);

                                m_activeRunLevel = 500;  // Starting
                                continue;
                            case 501:// Started
                                m_activeRunLevel = 500;  // Starting
                                continue;
                            case 500: // Starting
                                m_activeRunLevel = 0; // Stopped
                                continue;
                            case 0: // Stopped
                                // Reaching 0 with target -1, which a non-forced terminate sets,
                                // makes the thread stop itself.
                                if (m_wantedRunLevel == -1) { m_workThreadStopEvent.Set(); }
                                continue;
                            default:
                                continue;
                        }
                    }

                    if (m_activeRunLevel == 1000)
                    {
                        // amrNextTime holds the time of the last poll; a weight request is written
                        // once more than 300 ms have passed since then.
                        TimeSpan elapsed = DateTime.Now - amrNextTime;

                        if (elapsed.TotalMilliseconds > 300)
                        {
                            Connector.Write(Defs.CurrentWeightCmd, 0, Defs.CurrentWeightCmd.Length);

                            amrNextTime = DateTime.Now;
                        }

                        // Any received bytes mark the provider online and are passed to line
                        // assembly; SetOnline sends an event only on a change.
                        var rxdCount = Connector.Read(rxBuf, 0, Defs.RxBufSize);
                        if (rxdCount > 0)
                        {
                            SetOnline(true);
                            ProcessRxdData(rxBuf, rxdCount);
                        }

                        // Subtracting TickCount values and testing the sign keeps the deadline
                        // check correct when TickCount wraps around.
                        if (m_activeRequest.Cmd != null && System.Environment.TickCount - m_activeRequest.Timeout >= 0)
                        {
                            s_log.WarnFormat("{0}: Time-out waiting for complete response to '{1}'", Name, m_activeRequest.Cmd);
                            m_activeRequest.Cmd = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error("", ex);
                    // The failure is logged with an empty message, and the loop pauses for 3 ms,
                    // which in practice lasts until the next 100 ms wait ends.
                    suspendUntil = DateTime.Now.AddMilliseconds(3);
                }
            }
        }

        /// <summary>
        /// startCommand is stored here and also passed to the base, which doesn't recognise it and
        /// returns false, so SetParams records it in BadParameters.
        /// </summary>
        protected override bool SetParam(string name, string value)
        {
            if (name == "startCommand")
            {
                m_startCommand = value;
            }

            return base.SetParam(name, value);
        }
    }
}
