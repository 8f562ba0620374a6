using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.HWInterfacing.Clients;
using Fensanix.Foundation.HWInterfacing.Data;
using Fensanix.Foundation.HWInterfacing.Jobs;
using System;
using System.Globalization;
using System.Text;

namespace Fensanix.Foundation.HWInterfacing.Providers
{
    /// <summary>
    /// Provides a simple HW scale provider
    /// </summary>
    /// <remarks>
    /// <para>Supports:</para>
    /// <list type = "bullet" >
    /// <item> Sending cur-weight, tare, zero </item>
    /// <item> Streaming of cur-weight after receiving the cur-weight command </item>
    /// </list>
    /// <para>Requires:</para>
    /// <list type = "bullet" >
    /// <item>A connector to the scales</item>
    /// </list>
    /// </remarks>
    public class AnD_HV_ScaleProvider : ScaleProvider
    {
        /// <summary>
        /// Serial driver for one scale model. Messages end with CR or LF; weights are reported in a
        /// 15- or 12-character format and forwarded to clients as "event:cur-weight".
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        private class Defs
        {
            public const int CmdTimeoutMs = 500;
            public const int RxBufSize = 120;

            public const int RxdMsgFormat1Length = 15;
            public const int RxdMsgFormat2Length = 12;
            /// <summary>
            /// Not referenced here; ProcessRxdMsg accepts only the exact lengths 15 and 12.
            /// </summary>
            public const int RxdMsgMinLength = RxdMsgFormat1Length;

            public static byte[] CurrentWeightCmd = { 0x51, 0x0D, 0x0A }; //"Q" CR LF
            public static byte[] TareCmd = { 0x54, 0x0D, 0x0A }; //"T" CR LF
            public static byte[] ZeroCmd = { 0x5A, 0x0D, 0x0A }; //"Z" CR LF
        }

        private struct Request
        {
            /// <summary>
            /// Clearing or replacing Job cancels the polling job: ActiveRequestJobExecute compares
            /// its own job with this field under the m_runLevel lock and stops when they differ.
            /// </summary>
            public volatile JobOnProvider Job; //Job is used for synchronisation...
            public string Cmd;
            /// <summary>
            /// Set when a "Q" is sent, cleared by its reply or its time-out.
            /// </summary>
            public bool Waiting;
            public int Count;
            public int Delay;
            public int Timeout;
        }
        
        /// <summary>
        /// Struct field: its members are changed in place, while ProcessJobExecute and
        /// ProcessRxdMsg read Cmd, Waiting and Timeout without the lock.
        /// </summary>
        private Request m_activeRequest;
        private RunLevelHandler m_runLevel;
        private byte[] m_rxBuf;
        private byte[] m_rxMsg;
        private int m_rxMsgLen;
        private bool m_rxDiscarding;
        private bool m_streamMode; //true - stream weight data. 
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AnD_HV_ScaleProvider"/> class.
        /// </summary>
        public AnD_HV_ScaleProvider()
        {
            this.SetupRunLevels();
        }

        /// <summary>
        /// Called when provider is initialized. Can be overriden by derive provider to add initialization logic.
        /// </summary>
        protected override void DoInit()
        {
            base.DoInit();
            JobOnProvider job = new JobOnProvider(this, this.ProcessJobExecute);
            // The receive and run-level job first runs after 100 ms. The buffers below are
            // allocated after it is queued, so that job must not run before DoInit returns.
            this.Environment.SetJobStartTime(job, 100);
            this.Environment.EnqueueJob(job);
            m_rxBuf = new byte[Defs.RxBufSize];
            m_rxMsg = new byte[Defs.RxBufSize];
            m_rxMsgLen = 0;
            // Stream mode is the default, so cur-weight, tare and zero return
            // CommandNotAccepted until the "stream" parameter is set to false.
            m_streamMode = true;
            m_activeRequest.Job = null;
        }

        /// <summary>
        /// Called when provider is terminating. Can be overriden by derive provider to add termination logic.
        /// </summary>
        /// <param name="forced">if set to <c>true</c>, provider is being forced to immediately terminate and only short time is available for job to finish. If <c>false</c>, the provider can continue its work for a reasonable time. It is up to the implementation to decide limits for each option.</param>
        /// <returns>
        /// <c>true</c> if provider finished quickly; otherwise <c>false</c>.</returns>
        protected override bool DoTerminate(bool forced)
        {
            // A wanted run level of -1 lets ProcessJobExecute step down and finally return false,
            // which ends the job. A non-forced stop returns false and leaves that to the job.
            m_runLevel.WantedRunLevel = -1;

            if (forced)
            {
                m_activeRequest.Job = null;
                // The connector is closed directly only when fully online (RL 1000); a forced stop
                // does not wait for the RL 600 close handler.
                if (m_runLevel.ActiveRunLevel == 1000)
                {
                    this.Connector.Close();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called when provider mode changes.
        /// </summary>
        /// <param name="oldMode">Old provider mode</param>
        /// <param name="newMode">New provider mode</param>
        /// <param name="sendEvent">if set to <c>true</c> an event is sent</param>
        protected override void ModeChanged(ProviderMode oldMode, ProviderMode newMode, ref bool sendEvent)
        {
            // Simulated stops at RL 500, below the connector-open level 600, so no port is opened;
            // any mode other than Simulated or Enabled goes down to RL 0.
            switch (this.Mode)
            {
                case ProviderMode.Simulated:
                    m_runLevel.WantedRunLevel = 500;
                    break;

                case ProviderMode.Enabled:
                    m_runLevel.WantedRunLevel = 1000;
                    break;

                default:
                    m_runLevel.WantedRunLevel = 0;
                    break;
            }
        }

        protected override void ProcessCommandCurrentWeight(Client client, IDataBlock data, IDataBlock result)
		{
			var runLevelStandby = 500;

			// Enabled mode needs RL 1000 (connector open); other modes only need standby level
			// 500.
			if (m_runLevel.ActiveRunLevel < (this.Mode == ProviderMode.Enabled ? 1000 : runLevelStandby))
			{
				result.SetAttribute("error", FensanixErrorCodes.ProviderNotReady.ToString());
				return;
			}

			if (m_streamMode) //Online stream
			{
				result.SetAttribute("error", FensanixErrorCodes.CommandNotAccepted.ToString());
				return;
			}

			int count = SystemInt32Convertor.ObjectToInt(data.GetAttribute("count"), 1, 1);
			// A negative count cancels only a running "CW" poll; no response is written in either
			// case.
			if (count < 0) //stop
			{
				lock (m_runLevel)
				{
					if(m_activeRequest.Cmd == "CW")
					{
						m_activeRequest.Job = null;
					}
					
				}
				return;
			}
			// Start an online stream
			JobOnProvider job = new JobOnProvider(this, this.ActiveRequestJobExecute);
			lock (m_runLevel)
			{
				m_activeRequest.Job = job;
				m_activeRequest.Cmd = "CW";
				m_activeRequest.Timeout = System.Environment.TickCount + Defs.CmdTimeoutMs;
				// count 0 means poll until cancelled; a positive count stops after that many
				// requests.
				m_activeRequest.Count = SystemInt32Convertor.ObjectToInt(data.GetAttribute("count"), 1, 1);
				m_activeRequest.Delay = SystemInt32Convertor.ObjectToInt(data.GetAttribute("delay"), 500, 500);
			}
			// Start delay 0 sends the first "Q" at once; later requests follow after the requested
			// delay.
			this.Environment.SetJobStartTime(job, 0); //Execute ASAP
			this.Environment.EnqueueJob(job);
		}

        protected override void ProcessCommandTare(Client client, IDataBlock data, IDataBlock result)
        {
            if (m_runLevel.ActiveRunLevel < (this.Mode == ProviderMode.Enabled ? 1000 : 500))
            {
                result.SetAttribute("error", FensanixErrorCodes.ProviderNotReady.ToString());
                return;
            }

            if (m_streamMode) //Online stream
            {
                result.SetAttribute("error", FensanixErrorCodes.CommandNotAccepted.ToString());
                return;
            }

            this.Connector.Write(Defs.TareCmd, 0, Defs.TareCmd.Length);
            return;
        }

        protected override void ProcessCommandZero(Client client, IDataBlock data, IDataBlock result)
        {
            if (m_runLevel.ActiveRunLevel < (this.Mode == ProviderMode.Enabled ? 1000 : 500))
            {
                result.SetAttribute("error", FensanixErrorCodes.ProviderNotReady.ToString());
                return;
            }

            if (m_streamMode) //Online stream
            {
                result.SetAttribute("error", FensanixErrorCodes.CommandNotAccepted.ToString());
                return;
            }

            this.Connector.Write(Defs.ZeroCmd, 0, Defs.ZeroCmd.Length);
            return;
        }

        protected override bool SetParam(string name, string value)
        {
            bool ok = true;

            if (name == "stream")
            {
                m_streamMode = SystemBooleanConvertor.ObjectToBool(value, true, true);
                // Entering stream mode cancels any polling job, because the scale is expected to
                // push weights without requests.
                if (m_streamMode) { m_activeRequest.Job = null; }
            }
            else { ok = base.SetParam(name, value); }
            return ok;
        }

        private bool ActiveRequestJobExecute(JobOnProvider job)
        {
            string cmd;
            lock (m_runLevel)
            {
                // The job stops once it has been replaced or cancelled; returning false ends it.
                if (job != m_activeRequest.Job) { return false; }
                cmd = m_activeRequest.Cmd;
            }

            if (cmd == "CW") 
            {
                // Deadline in TickCount milliseconds; ProcessJobExecute compares it by
                // subtraction, so it keeps working when TickCount wraps.
                m_activeRequest.Timeout = System.Environment.TickCount + Defs.CmdTimeoutMs;
                m_activeRequest.Waiting = true;
                this.Connector.Write(Defs.CurrentWeightCmd, 0, Defs.CurrentWeightCmd.Length);
            }

            lock (m_runLevel)
            {
                // With Count 3 the job sends 3 requests: the decrements leave 2, 1, then 0, and
                // the job ends. Count 0 never reaches the decrement and runs until cancelled.
                if ((job != m_activeRequest.Job) || ((m_activeRequest.Count > 0) && ((--m_activeRequest.Count) <= 0)))
                {
                    return false;
                }
                this.Environment.SetJobStartTime(job, m_activeRequest.Delay);
            }
            return true;
        }

        private bool ProcessJobExecute(JobOnProvider job)
        {
            int prevRunLevel = m_runLevel.ActiveRunLevel;
            // Step false means the run level could not move, so the job retries after 500 ms
            // instead of ending.
            if (!m_runLevel.Step())
            {
                this.Environment.SetJobStartTime(job, 500); //Do it for no-mode, re-try in 500 ms...
                return true;
            }

            if (m_runLevel.ActiveRunLevel != prevRunLevel)
            {
                s_log.InfoFormat("AnD HV '{0}' RL {1}", this.Name, m_runLevel.ActiveRunLevel);
            }
            
            if (m_runLevel.ActiveRunLevel == 1000) //We are open...
            {
                int count = this.Connector.Read(m_rxBuf, 0, Defs.RxBufSize);
                if (count > 0) //Connector is open, data present
                {
                    this.SetOnline(true);
                    this.ProcessRxdData(m_rxBuf, count);
                }

                // Ends the wait 500 ms after a "Q" that got no reply; Cmd stays, so a running poll
                // job sends its next request as usual.
                if (m_activeRequest.Waiting && ((System.Environment.TickCount - m_activeRequest.Timeout) >= 0))
                {
                    //time-out waiting for response            
                    s_log.WarnFormat("{0}: Time-out waiting for complete response to '{1}'", this.Name, m_activeRequest.Cmd);
                    m_activeRequest.Waiting = false;
                }
                this.Environment.SetJobStartTime(job, 100); //Read again in 100 ms...
                return true;
            }
            else if (m_runLevel.ActiveRunLevel >= 0) //Still transitioning...
            {
                if (m_runLevel.WantedRunLevel == m_runLevel.ActiveRunLevel)
                {
                    this.Environment.SetJobStartTime(job, 100); //Re-check soon if unable to move to wantedRunLevel...
                }
                return true;
            }

            s_log.Debug("ProcessJob finished");
            // Reached only below RL 0, that is after termination requested -1.
            return false; //Terminate
        }

        private void ProcessRxdData(byte[] buffer, int count)
        {
            for(int i = 0; i < count; i++)
            {
                char ch = (char)buffer[i];
                // CR and LF each end a message, and the length check skips the second character of
                // a pair, so both CR LF and LF CR give one message.
                if ((ch == '\n') || (ch == '\r'))
                {
                    // ignore empty lines, correct for scale returning NEWLINE-CARRIAGE RETURN sequence
                    if (m_rxMsgLen > 0)
                    {
                        string rxdMsgStr = System.Text.Encoding.ASCII.GetString(m_rxMsg, 0, m_rxMsgLen);
                        m_rxMsgLen = 0;
                        try
                        {
                            this.ProcessRxdMsg(rxdMsgStr);
                        }
                        catch (Exception ex)
                        {
                            s_log.Error(this.Name + ": error processing >>>" + rxdMsgStr + "<<<", ex);
                        }
                    }
                    m_rxDiscarding = false;
                }
                else if (!m_rxDiscarding)
                {
                    m_rxMsg[m_rxMsgLen] = buffer[i];
                    // A message that reaches 120 bytes without a line end is logged and dropped
                    // with the rest of its line.
                    if (++m_rxMsgLen >= Defs.RxBufSize)
                    {
                        s_log.WarnFormat("{0}: Rx'd msg too long: >>>{1}<<<", this.Name, System.Text.Encoding.ASCII.GetString(m_rxMsg, 0, m_rxMsgLen));
                        m_rxMsgLen = 0;
                        m_rxDiscarding = true;
                    }
                }
            }
        }

        private void ProcessRxdMsg(string rxdMsgStr)
        {
            // Outside stream mode a reply is only accepted while a request is outstanding; a late
            // reply after the 500 ms timeout is dropped.
            if (!m_streamMode && !m_activeRequest.Waiting)
            {
                s_log.WarnFormat("{0}: Rx'd msg while no request active: >>>{1}<<<", this.Name, rxdMsgStr);
                return;
            }

            string weightStr = null;
            double weight = double.NaN;
            string uomStr = null;

            switch (rxdMsgStr.Length)
            {
                case Defs.RxdMsgFormat1Length:
                    // Format 1 (15 chars): 2-char state, separator, 9-char weight at 3..11, 3-char
                    // unit at 12..14. Format 2 (12 chars) uses 7 weight chars and a 2-char unit at
                    // 10..11.
                    weightStr = rxdMsgStr.Substring(3, 9);
                    if (!Double.TryParse(weightStr, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out weight))
                    {
                        s_log.WarnFormat("{0}: Rx'd invalid msg, unable to parse weight: >>>{1}<<<", this.Name, rxdMsgStr);
                        return;
                    }
                    uomStr = rxdMsgStr.Substring(12, 3).Trim();
                    break;
                case Defs.RxdMsgFormat2Length:
                    weightStr = rxdMsgStr.Substring(3, 7);
                    if (!Double.TryParse(weightStr, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out weight))
                    {
                        s_log.WarnFormat("{0}: Rx'd invalid msg, unable to parse weight: >>>{1}<<<", this.Name, rxdMsgStr);
                        return;
                    }
                    uomStr = rxdMsgStr.Substring(10, 2).Trim();
                    break;
                default:
                    s_log.WarnFormat("{0}: Rx'd invalid msg: >>>{1}<<<", this.Name, rxdMsgStr);
                    return;
            }

            s_log.DebugFormat("{0}: Rx'd >>>{1}<<<", this.Name, rxdMsgStr);

            string scalesState = rxdMsgStr.Substring(0, 2);
            IDataBlock eventData = new XmlDataBlock("dev");
            eventData.SetAttribute("name", this.Name);
            eventData.SetAttribute("cmd", "event:cur-weight");

            // The original weight text is forwarded, not the parsed double; parsing only rejects
            // messages with a malformed weight.
            eventData.SetAttribute("net", weightStr);
            eventData.SetAttribute("uom", uomStr);

            switch (scalesState)
            {
                case "ST":
                    eventData.SetAttribute("state", "stable");
                    break;
                case "US":
                    eventData.SetAttribute("state", "unstable");
                    break;
                case "OL":
                    eventData.SetAttribute("state", "out-of-range");
                    break;
                default:
                    eventData.SetAttribute("state", "?");
                    break;
            }

            // The reply ends the wait for its request, so no time-out is logged for it.
            m_activeRequest.Waiting = false;
            int sendCount = this.Environment.SendToClients(eventData);

            //Unless request override was received, cleanup if no clients
            if ((sendCount < 1) && !m_streamMode)
            {
                s_log.DebugFormat("AnD HV '{0}' No clients, terminating job 'cur-weight'", this.Name);
                m_activeRequest.Cmd = null;
                m_activeRequest.Job = null;
            }            
        }

        private void SetupRunLevels()
        {
            m_runLevel = new RunLevelHandler();
            // Run levels go up in order: 0 removes the provider, 500 is standby or simulated, 600
            // opens or closes the connector, 1000 is online.
            m_runLevel.Add(new RunLevelConfig(0, null, RlraWaitingExecute));
            m_runLevel.Add(new RunLevelConfig(500, null, null));
            m_runLevel.Add(new RunLevelConfig(600, RlcOpenConnectorExecute, RlcCloseConnectorExecute));
            m_runLevel.Add(new RunLevelConfig(1000)); //Online...
        }

        private bool RlraWaitingExecute(RunLevelConfig runLevel, ref int msTimeout)
        {
            // RL 0 is only reached when not open, so the provider is removed at once.
            this.Terminated(); //We are in RL0 (not opened), just remove no-more-used middleware as quickly as possible...
            return true;
        }

        private bool RlcOpenConnectorExecute(RunLevelConfig runLevel, ref int msTimeout) //RL600
        {
            // Opening may take at least 30 s before the run-level transition times out.
            msTimeout = Math.Max(msTimeout, 30000);                                    //Set-up at least 30s transition

            try
            {
                this.Connector.Open();
                return true; //OK
            }
            catch (Exception ex)
            {
                //Inform everybody about problems...
                IDataBlock data = new XmlDataBlock("dev");
                data.SetAttribute("name", this.Name);
                data.SetAttribute("cmd", "event:connector-error");
                data.SetAttribute("error", FensanixErrorCodes.ExceptionOccurred.ToString());
                data.SetAttribute("msg", ex.Message);
                this.Environment.SendToClients(data);
                // Every failed attempt sends an event to clients; Step then fails, and
                // ProcessJobExecute retries after 500 ms.
                return false; //We failed to set-up this run-level
            }
        }

        private bool RlcCloseConnectorExecute(RunLevelConfig runLevel, ref int msTimeout) //RL500
        {
            this.Connector.Close();
            return true; //OK
        }
    }
}
