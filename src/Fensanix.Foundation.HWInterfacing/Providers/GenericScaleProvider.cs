/*
 * Polls one or more scales over a shared Connector, turns their text replies into weights and
 * pushes them to clients as "event:cur-weight" data blocks. A worker thread started by DoInit
 * moves m_activeRunLevel one step per 100 ms pass toward m_wantedRunLevel, which ModeChanged and
 * DoTerminate set; the port is open and polled only at 1000. Each poll writes the weigh command of
 * the next scale in turn and passes the bytes read to ProcessRxdData, which cuts them at that
 * scale's separator and hands each message to ProcessRxdMsg for regex parsing. SetParam must fill
 * the command, format and code lists before the worker reaches 1000, since polling and parsing
 * index into them. Writes and reads on the Connector run under lock (Connector), while
 * m_activeRequest is shared by client commands, the job callback and the worker thread.
 */
namespace Fensanix.Foundation.HWInterfacing.Providers
{
    using Diagnostics;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Convertors;
    using Jobs;
    using Connectors;
    using Clients;
    using Data;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Reflection;
    using System.Text.RegularExpressions;

    public class GenericScaleProvider : ScaleProvider
    {
        /// <summary>
        /// Last weight, and in the next field the last unit, per scale code; ProcessRxdMsg writes
        /// them for the current scale and ReadLastRegisteredWeight reads them for named sub-scales.
        /// </summary>
        private readonly TordeniaDictionary<string, double> m_lastWeightForScale = new TordeniaDictionary<string, double>();
        private readonly TordeniaDictionary<string, string> m_lastUOMForScale = new TordeniaDictionary<string, string>();
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Held by value in m_activeRequest, so code changes its fields in place through that
        /// field. Job marks the live current-weight job, and clearing it cancels the repetition.
        /// Cmd is "SCALE" while a reply is awaited, Timeout is a TickCount deadline, Count is the
        /// runs left with 0 meaning no limit, and Delay is passed to SetJobStartTime between runs.
        /// </summary>
        private struct Request
        {
            public volatile JobOnProvider Job;
            public string Cmd;
            public int Timeout;
            public int Count;
            public int Delay;
        }

        /// <summary>
        /// Separates the entries in the WeighCommand, TareCommand, ZeroCommand and
        /// WeighResultFormat parameter values.
        /// </summary>
        public const char DELIMITER = ';';
        /// <summary>
        /// The worker drops the connection once writeCount exceeds this, that is on the sixth weigh
        /// command in a row with no bytes read back in between.
        /// </summary>
        private const int MAX_NUMBER_OF_REQUESTS_BEFORE_FAILURE = 5;

        private class Defs
        {
            /// <summary>
            /// Also caps the message assembled in ProcessRxdData and sizes each read in the worker.
            /// </summary>
            public const int RxBufSize = 120; // This should be enough for 1 packet (weight details + checksum)
            /// <summary>
            /// Milliseconds added to Environment.TickCount to form the deadline for a
            /// current-weight reply; the worker clears the pending Cmd once that deadline passes.
            /// </summary>
            public const int AmrTimeout = 1000;
        }

        /// <summary>
        /// The single pending current-weight request; each new request overwrites it.
        /// </summary>
        private Request m_activeRequest;
        /// <summary>
        /// Level the worker has reached: 0 idle, 500 up without an open port (enough for
        /// non-enabled modes), 501 a step passed while opening or closing, 1000 port open and
        /// polling.
        /// </summary>
        private int m_activeRunLevel;
        /// <summary>
        /// Message terminator per scale, stripped off the end of each WeighResultFormat entry and
        /// indexed by m_currentScaleIndex like the other per-scale lists.
        /// </summary>
        private List<char> m_separators = new List<char>();
        /// <summary>
        /// Weigh command bytes per scale, in the same order as m_scaleCodes; the worker cycles
        /// through them, and current-weight requests use entry 0.
        /// </summary>
        private List<byte[]> m_weighCommands = new List<byte[]>();
        /// <summary>
        /// Only entry 0 of this list and of m_tareCommands is ever sent.
        /// </summary>
        private List<byte[]> m_zeroCommands = new List<byte[]>();
        private List<byte[]> m_tareCommands = new List<byte[]>();
        /// <summary>
        /// Assembly buffer for the reply being read; its content is kept across reads, so a reply
        /// split over several reads is joined. m_rxMsgLen counts the bytes in use, and
        /// m_rxDiscarding skips bytes after an overflow until the next separator.
        /// </summary>
        private byte[] m_rxMsg;
        private int m_rxMsgLen;
        private bool m_rxDiscarding;
        /// <summary>
        /// Target run level: 500 for simulated, 1000 for enabled, 0 otherwise, and -1 after a
        /// non-forced terminate, which makes the worker signal its own stop once it is back at 0.
        /// </summary>
        private int m_wantedRunLevel;
        private Thread m_workThread;
        private ManualResetEvent m_workThreadStopEvent;
        /// <summary>
        /// Latest parsed reading from any scale, reported by ReadLastRegisteredWeight when no
        /// sub-scales are named.
        /// </summary>
        private double m_lastMeasuredWeigh;
        private string m_lastMeasuredUom;
        /// <summary>
        /// Scale whose command was written last; it also picks the separator, regex and code
        /// applied to incoming bytes, so replies are read as coming from the scale polled most
        /// recently.
        /// </summary>
        private int m_currentScaleIndex;
        /// <summary>
        /// Codes from the even positions of WeighCommand, or the provider Name alone for a single
        /// command; they key the per-scale dictionaries.
        /// </summary>
        private List<string> m_scaleCodes;
        /// <summary>
        /// Regex per scale with its separator removed; ProcessRxdMsg reads its "weight" and "uom"
        /// named groups.
        /// </summary>
        private List<string> m_weighResultFormats;

        protected override void ProcessCommandTare(Client client, IDataBlock data, IDataBlock result)
        {
            // Enabled mode needs the port open (run level 1000), while any other mode accepts 500,
            // so a simulated provider at 500 passes. On failure the reason goes into the result's
            // "error" attribute and nothing is written.
            if (m_activeRunLevel < (this.Mode == ProviderMode.Enabled ? 1000 : 500))
            {
                result.SetAttribute("error", FensanixErrorCodes.ProviderNotReady.ToString());
                return;
            }

            s_log.Debug("Sending Tare command");

            // Nothing waits for a reply here; any bytes that come back are read by the worker like
            // poll replies.
            lock (Connector)
            {
                Connector.Write(m_tareCommands[0], 0, m_tareCommands[0].Length);
            }
        }

        protected override void ProcessCommandZero(Client client, IDataBlock data, IDataBlock result)
        {
            if (m_activeRunLevel < (this.Mode == ProviderMode.Enabled ? 1000 : 500))
            {
                result.SetAttribute("error", FensanixErrorCodes.ProviderNotReady.ToString());
                return;
            }

            s_log.Debug("Sending Zero command");

            // Same readiness rule and single write as tare, using the first zero command.
            lock (Connector)
            {
                Connector.Write(m_zeroCommands[0], 0, m_zeroCommands[0].Length);
            }
        }

        protected override void ProcessCommandCurrentWeight(Client client, IDataBlock data, IDataBlock result)
        {
            if (m_activeRunLevel < (this.Mode == ProviderMode.Enabled ? 1000 : 500))
            {
                result.SetAttribute("error", FensanixErrorCodes.ProviderNotReady.ToString());
                return;
            }

            var countParam = SystemInt32Convertor.ObjectToInt(data.GetAttribute("count"), 1, 1);
            // A negative count cancels instead of starting: clearing Job makes the pending job's
            // next run return false.
            if (countParam < 0)
            {
                lock (this)
                {
                    if (m_activeRequest.Cmd == "SCALE")
                    {
                        m_activeRequest.Job = null;
                    }
                }

                return;
            }

            // The new job replaces any earlier one, and an older job still queued stops because it
            // no longer matches m_activeRequest.Job.
            var job = new JobOnProvider(this, ActiveRequestJobExecute, null);

            lock (this)
            {
                m_activeRequest.Job = job;
                m_activeRequest.Cmd = "SCALE";
                // Count 0 repeats until cancelled; a count of N > 0 allows N runs of
                // ActiveRequestJobExecute.
                m_activeRequest.Count = SystemInt32Convertor.ObjectToInt(data.GetAttribute("count"), 1, 1);
                m_activeRequest.Delay = SystemInt32Convertor.ObjectToInt(data.GetAttribute("delay"), 500, 500);
            }

            // The job is queued with start time 0; each later run is rescheduled by Delay inside
            // ActiveRequestJobExecute.
            this.Environment.SetJobStartTime(job, 0, false);
            this.Environment.EnqueueJob(job);
        }

        /// <summary>
        /// Runs once per repetition of a current-weight job: it sends the first weigh command, arms
        /// the reply time-out and decides whether to run again. It returns true after rescheduling
        /// the job Delay later, and false once the job is stale or its count is spent.
        /// </summary>
        private bool ActiveRequestJobExecute(JobOnProvider job)
        {
            string cmd;

            lock (this)
            {
                // Checked under lock, so a cancel or a newer request made in between makes this
                // job quit without writing.
                if (job != m_activeRequest.Job) return false;
                cmd = m_activeRequest.Cmd;
            }

            // cmd stays "SCALE" only until a reply is parsed or the time-out fires; after that,
            // later runs skip the write but still count down.
            if (cmd == "SCALE")
            {
                lock (Connector)
                {
                    Connector.Write(m_weighCommands[0], 0, m_weighCommands[0].Length);
                }
                // Deadline read by the worker: if no matched reply clears Cmd within AmrTimeout
                // ms, the worker logs a time-out and clears it.
                m_activeRequest.Timeout = System.Environment.TickCount + Defs.AmrTimeout;
            }

            lock (this)
            {
                // Job is checked again because a cancel may have come during the write. Trace for
                // Count 3: the runs leave 2, then 1, then 0, so the third run returns false; Count
                // 0 never ends this way.
                if (job != m_activeRequest.Job || (m_activeRequest.Count > 0 && --m_activeRequest.Count <= 0))
                {
                    return false;
                }

                this.Environment.SetJobStartTime(job, m_activeRequest.Delay, true);
                return true;
            }
        }

        protected override void DoInit()
        {
            // The worker climbs from run level 0 toward m_wantedRunLevel as ModeChanged sets it.
            m_workThread = new Thread(WorkThreadExecute);
            m_workThreadStopEvent = new ManualResetEvent(false);

            m_activeRunLevel = 0;
            m_rxMsg = new byte[Defs.RxBufSize];
            m_rxMsgLen = 0;
            // No reply is pending at start, so the worker's time-out check stays idle.
            m_activeRequest.Cmd = null;

            m_workThread.Start();
        }

        protected override bool DoTerminate(bool forced)
        {
            // A forced terminate ends the worker at its next wait and closes the port at once if
            // it is open, returning true. Otherwise the worker is asked to step down to 0 and stop
            // itself, and false is returned.
            if (forced && m_workThreadStopEvent != null)
            {
                m_workThreadStopEvent.Set();
                if (m_activeRunLevel == 1000) Connector.Close();
                return true;
            }
            m_wantedRunLevel = -1;
            return false;
        }

        protected override void ModeChanged(ProviderMode oldMode, ProviderMode newMode, ref bool sendEvent)
        {
            // Maps the current Mode, not the arguments, to the level the worker climbs or drops
            // to; the worker makes the change over its next passes.
            switch (this.Mode)
            {
                case ProviderMode.Simulated: m_wantedRunLevel = 500; break;
                case ProviderMode.Enabled: m_wantedRunLevel = 1000; break;
                default: m_wantedRunLevel = 0; break;
            }
        }

        /// <summary>
        /// Splits raw bytes into messages at the current scale's separator. The separator is
        /// dropped, an empty message from two separators in a row is skipped, and bytes after an
        /// overflow are ignored until the next separator. With a CR separator, reads of "12.5kg"
        /// and then "\r" give one message, "12.5kg".
        /// </summary>
        private void ProcessRxdData(byte[] buffer, int count)
        {
            s_log.Debug($"Hex representation of read buffer of length {count}: {ConvertByteArrayToHex(buffer)}");

            for (int i = 0; i < count; ++i)
            {
                if (buffer[i] == m_separators[m_currentScaleIndex])
                {
                    if (m_rxMsgLen > 0)
                    {
                        string rxdMsgStr = Encoding.ASCII.GetString(m_rxMsg, 0, m_rxMsgLen);
                        m_rxMsgLen = 0;

                        // A parse error is logged and swallowed, so one bad reply does not reach
                        // the worker's catch and defer its loop.
                        try
                        {
                            this.ProcessRxdMsg(rxdMsgStr);
                        }
                        catch (Exception e)
                        {

                            s_log.Error(this.Name + ": error processing >>>" + rxdMsgStr + "<<<", e);
                            s_log.Debug("Hex representation: " + ConvertStringToHex(rxdMsgStr));
                        }
                    }
                    // A separator always ends discarding, so the next message starts clean.
                    m_rxDiscarding = false;
                }
                else if (!m_rxDiscarding)
                {
                    // m_rxMsgLen is below RxBufSize here because it is reset on reaching it.
                    m_rxMsg[m_rxMsgLen] = buffer[i];

                    // A reply of RxBufSize bytes with no separator is thrown away up to the next
                    // separator.
                    if (++m_rxMsgLen >= Defs.RxBufSize)
                    {
                        s_log.WarnFormat("{0}: Rx'd msg too long: >>>{1}<<<", this.Name, Encoding.ASCII.GetString(m_rxMsg, 0, m_rxMsgLen));
                        s_log.Debug("Hex representation: " + ConvertByteArrayToHex(m_rxMsg));
                        m_rxMsgLen = 0;
                        m_rxDiscarding = true;
                    }
                }
            }
        }

        /// <summary>
        /// Parses one message with the current scale's regex, and a message that does not match is
        /// only logged. On a match it stores the weight and unit, files them under the current
        /// scale code and sends a cur-weight event.
        /// </summary>
        private void ProcessRxdMsg(string rxdMsgStr)
        {
            s_log.Debug("Received message: " + rxdMsgStr);
            s_log.Debug("Received message hex representation : " + ConvertStringToHex(rxdMsgStr));
            Match result = Regex.Match(rxdMsgStr, m_weighResultFormats[m_currentScaleIndex]);
            s_log.DebugFormat("{0}: Rx'd >>>{1}<<<", m_scaleCodes[m_currentScaleIndex], rxdMsgStr);

            if (result.Success)
            {
                // The trimmed text is used only in the warning below; the regex has already run on
                // the untrimmed message.
                rxdMsgStr = rxdMsgStr.Trim();

                // #weight
                double weight;

                string weightStr = result.Groups["weight"].Value;

                // Invariant culture: "12.50" parses to 12.5, while "12,50" fails and the message
                // is dropped without changing any stored value.
                if (!double.TryParse(weightStr, NumberStyles.Float, CultureInfo.InvariantCulture, out weight))
                {
                    s_log.WarnFormat("{0}: Rx'd invalid msg, unable to parse weight: >>>{1}<<<", this.Name, rxdMsgStr);
                    return;
                }

                // #unit
                string uom = result.Groups["uom"].Value;
                // A regex without a "uom" group yields an empty string here.
                m_lastMeasuredUom = uom;
                m_lastMeasuredWeigh = weight;
                

                s_log.Debug($"Measured weight is: {weight}");
                s_log.Debug($"Measured uom is: {uom}");

                if (m_scaleCodes != null && m_scaleCodes.Count > 0)
                {
                    m_lastWeightForScale[m_scaleCodes[m_currentScaleIndex]] = m_lastMeasuredWeigh;
                    m_lastUOMForScale[m_scaleCodes[m_currentScaleIndex]] = m_lastMeasuredUom;
                }

                IDataBlock dbEvent = new XmlDataBlock("dev");
                dbEvent.SetAttribute("name", this.Name);

                dbEvent.SetAttribute("cmd", "event:cur-weight");
                // net carries the weight text as the scale sent it, not the parsed double.
                dbEvent.SetAttribute("net", weightStr);
                dbEvent.SetAttribute("uom", uom);

                // When no client receives the event, the repeating current-weight job is cancelled
                // by clearing Job.
                if (this.Environment.SendToClients(dbEvent) < 1)
                {
                    s_log.DebugFormat("Generic provider '{0}' No clients, terminating job 'cur-weight'", this.Name);
                    m_activeRequest.Cmd = null;
                    m_activeRequest.Job = null;
                }

                // A match ends the pending request, so the worker's time-out check no longer
                // applies to it.
                m_activeRequest.Cmd = null;
            }
        }

        private void WorkThreadExecute()
        {
            int writeCount = 0;
            // A multi-scale setup whose WeighResultFormat entries are missing or differ in count
            // ends the worker before its loop, so the port is never opened.
            if (m_scaleCodes != null && m_scaleCodes.Count > 0)
            {
                if (m_weighResultFormats == null || m_weighResultFormats.Count != m_scaleCodes.Count)
                {
                    s_log.WarnFormat("The scale count and weigh result count does not match", this.Name);
                    return;
                }
            }

            // Set after an exception; while it is set, passes do no work.
            DateTime deferUntil = DateTime.MinValue;
            DateTime lastWrite = DateTime.Now;
            byte[] rxBuf = new byte[Defs.RxBufSize];

            // Each pass waits up to 100 ms and ends the loop as soon as the stop event is set by
            // DoTerminate or by the worker itself.
            while (!m_workThreadStopEvent.WaitOne(100, false))
            {
                try
                {
                    if (deferUntil != DateTime.MinValue)
                    {
                        // Because the wait is 100 ms, the 3 ms deferral set in the catch skips
                        // only the work of the next pass.
                        if (DateTime.Now >= deferUntil)
                        {
                            deferUntil = DateTime.MinValue;
                        }

                        continue;
                    }

                    // Run-level changes take one step per pass and end the pass with continue, so
                    // no polling happens while climbing or dropping. Enabled from 0: the first
                    // pass gives 500, the second opens the port and gives 1000.
                    if (m_activeRunLevel < m_wantedRunLevel)
                    {
                        switch (m_activeRunLevel)
                        {
                            case 0:
                                m_activeRunLevel = 500;
                                continue;
                            case 500:
                                // If no port we skip state 501 & 1000
                                if (Connector == null)
                                {
                                    continue;
                                }

                                m_activeRunLevel = 501;
                                goto case 501;
                            case 501:
                                // Clear errored handshakes counter
                                writeCount = 0;

                                // If Open throws, the catch defers and the level stays 501, so a
                                // later pass retries through case 501.
                                Connector.Open();
                                s_log.InfoFormat("{0}: port '{1}' opened", this.Name, Connector.Uri);

                                m_activeRunLevel = 1000;
                                continue;
                            default:
                                continue;
                        }
                    }
                    else if (m_activeRunLevel > m_wantedRunLevel)
                    {
                        switch (m_activeRunLevel)
                        {
                            // Dropping from 1000 goes offline and closes the port, then falls into
                            // case 501 to reach 500 in the same pass; 0 follows on the next pass.
                            case 1000:
                                SetOnline(false);
                                Connector.Close();
                                m_activeRunLevel = 501;
                                s_log.InfoFormat("{0}: port '{1}' closed", this.Name, Connector.Uri);
                                goto case 501;
                            case 501:
                                m_activeRunLevel = 500;
                                continue;
                            case 500:
                                m_activeRunLevel = 0;
                                continue;
                            case 0:
                                // -1 comes only from a non-forced DoTerminate; at 0 the worker
                                // then signals its own stop event and the loop ends.
                                if (m_wantedRunLevel == -1) m_workThreadStopEvent.Set();
                                continue;
                            default:
                                continue;
                        }
                    }


                    DateTime dtTx = System.DateTime.Now;
                    TimeSpan tspm = dtTx - lastWrite;
                    // Time to write to scale?
                    if (m_activeRunLevel == 1000)
                    {
                        // Writes go out at most once per 300 ms, and passes in between only read.
                        if (tspm.TotalMilliseconds > 300)
                        {
                            if (m_weighCommands.Count > 0)
                            {
                                // The index moves before the write and wraps at the command count:
                                // with two scales it runs 1, 0, 1, and so on, and with one it
                                // stays 0.
                                m_currentScaleIndex = ++m_currentScaleIndex % m_weighCommands.Count;
                            }

                            // A null entry skips the write without updating lastWrite, so the next
                            // pass moves on to the next scale and tries again.
                            if (m_weighCommands[m_currentScaleIndex] == null)
                            {
                                s_log.WarnFormat("{0}: Weigh command is missing", this.Name);
                            }
                            else
                            {
                                lock (Connector)
                                {
                                    Connector.Write(m_weighCommands[m_currentScaleIndex], 0, m_weighCommands[m_currentScaleIndex].Length);
                                    s_log.Debug($"Hex representation of write buffer of length {m_weighCommands[m_currentScaleIndex].Length} {ConvertByteArrayToHex(m_weighCommands[m_currentScaleIndex])}");
                                    // Counts writes since bytes were last read; any read and each
                                    // port open reset it.
                                    ++writeCount;
                                }

                                lastWrite = System.DateTime.Now;
                            }
                        }
                        int readLen;

                        lock (Connector)
                        {
                            readLen = Connector.Read(rxBuf, 0, Defs.RxBufSize);
                        }

                        // Any bytes at all count as a sign of life: the write counter resets and
                        // the provider is marked online, even if they do not parse.
                        if (readLen > 0)
                        {
                            s_log.Debug($"Got response from scale: {readLen} bytes");
                            
                            writeCount = 0;
                            this.SetOnline(true);
                            this.ProcessRxdData(rxBuf, readLen);
                        }

                        if (m_activeRequest.Cmd != null)
                        {
                            // Timeout was set in ActiveRequestJobExecute; the difference turns
                            // zero or negative once the deadline passes.
                            int timeLeft = m_activeRequest.Timeout - System.Environment.TickCount;
                            if (timeLeft <= 0)
                            {
                                s_log.WarnFormat("{0}: Time-out waiting for complete response to '{1}'",
                                    this.Name, m_activeRequest.Cmd);

                                m_activeRequest.Cmd = null;
                            }
                        }

                        // A lost connection or too many unanswered writes drops the run level to
                        // 0, and later passes climb again and reopen the port through case 501.
                        if (!Connector.IsConnected() || writeCount > MAX_NUMBER_OF_REQUESTS_BEFORE_FAILURE)
                        {
                            if (writeCount > MAX_NUMBER_OF_REQUESTS_BEFORE_FAILURE)
                            {
                                writeCount = 0;
                                s_log.Debug("Reached maximum number of writes without a response");

                                // The port is closed only while it is still connected; the drop to
                                // level 0 below happens either way.
                                if (Connector.IsConnected())
                                {
                                    this.SetOnline(false);
                                    Connector.Close();
                                }

                                s_log.DebugFormat("{0}: port '{1}' closed", this.Name, Connector.Uri);
                            }

                            m_activeRunLevel = 0;
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception in a pass is logged and only defers the loop; it does not end
                    // the worker.
                    s_log.Error("", e);
                    deferUntil = DateTime.Now.AddMilliseconds(3);
                }
            }
        }

        /// <summary>
        /// Builds the command and format lists from configuration strings, then always passes the
        /// parameter to the base class and returns its result. Each ';' piece is decoded by
        /// StringFromCSharpLiteral after splitting, so a ';' inside a value has to be written as an
        /// escape such as \x3B.
        /// </summary>
        protected override bool SetParam(string name, string value)
        {
            s_log.Debug($"Parameter { name} with value { value} and hex representation { ConvertStringToHex(value)} is beeing processed");
            if (name == "WeighCommand")
            {
                // The multi-scale form alternates code and command: "A;\x05;B;\x06" gives codes A
                // and B with one-byte commands 0x05 and 0x06. ASCII encoding turns any decoded
                // char above 0x7F into '?'.
                if (value.Contains(DELIMITER))
                {
                    m_weighCommands = value.Split(DELIMITER).Where((x, i) => i % 2 == 1).Select(x => Encoding.ASCII.GetBytes(StringHelper.StringFromCSharpLiteral(x))).ToList();
                    m_scaleCodes = value.Split(DELIMITER).Where((x, i) => i % 2 == 0).ToList();
                }
                else
                {
                    // In the single-command form the scale code is the provider's own Name.
                    m_weighCommands = new List<byte[]>();
                    m_weighCommands.Add(Encoding.ASCII.GetBytes(StringHelper.StringFromCSharpLiteral(value)));
                    m_scaleCodes = new List<string>();
                    m_scaleCodes.Add(Name);
                }
            }
            else if (name == "TareCommand")
            {
                // Every piece is decoded, but only the first tare or zero command is ever sent.
                m_tareCommands = value.Split(DELIMITER).Select(x => Encoding.ASCII.GetBytes(StringHelper.StringFromCSharpLiteral(x))).ToList();
            }
            else if (name == "ZeroCommand")
            {
                m_zeroCommands = value.Split(DELIMITER).Select(x => Encoding.ASCII.GetBytes(StringHelper.StringFromCSharpLiteral(x))).ToList();
            }
            else if (name == "WeighResultFormat")
            {
                // Each entry's last char is its message separator and the rest is its regex:
                // "(?<weight>[0-9.]+)(?<uom>kg)\r" gives a CR separator and the regex without it.
                // Empty entries stay in the format list but add no separator.
                m_separators = new List<char>();
                m_weighResultFormats = value.Split(DELIMITER).Select(StringHelper.StringFromCSharpLiteral).ToList();
                for (int i = 0; i < m_weighResultFormats.Count; ++i)
                {
                    if (m_weighResultFormats[i].Length > 0)
                    {
                        m_separators.Add(m_weighResultFormats[i][m_weighResultFormats[i].Length - 1]);
                        m_weighResultFormats[i] = m_weighResultFormats[i].Substring(0, m_weighResultFormats[i].Length - 1);
                    }
                }
            }
            return base.SetParam(name, value);
        }

        /// <summary>
        /// Hex dump of a string for logs: "A\r" gives " 0x41 0x0d". Chars above 0xFF print more
        /// than two digits, since x2 is only a minimum width.
        /// </summary>
        private static string ConvertStringToHex(string asciiString)
        {
            StringBuilder sb = new StringBuilder();
            foreach(var symbol in asciiString)
            {
                sb.Append(" 0x" + string.Format("{0:x2}", Convert.ToUInt32(((int)symbol).ToString())));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same dump for bytes; it prints every element of the array.
        /// </summary>
        private static string ConvertByteArrayToHex(byte[] value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var symbol in value)
            {
                sb.Append(" 0x" + string.Format("{0:x2}", symbol));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Raises LastRegisteredWeightRead only if a handler is attached, and always returns true.
        /// With no list it reports the latest reading from any scale under a null scale code; with
        /// a list it raises one event per listed code, using the values ProcessRxdMsg stored under
        /// that code.
        /// </summary>
        public override bool ReadLastRegisteredWeight(List<string> subScales)
        {
            if (subScales == null)
            {
                this.LastRegisteredWeightRead?.Invoke(this, new RegisteredWeightData(null, 0, null, DateTime.Now, 0, m_lastMeasuredWeigh, 0, m_lastMeasuredUom));
            }
            else
            {
                foreach (string subScale in subScales)
                {
                    // The TryGetValue result is not checked, so a code that was never measured
                    // still raises an event.
                    m_lastWeightForScale.TryGetValue(subScale, out double weight);
                    m_lastUOMForScale.TryGetValue(subScale, out string Uom);
                    this.LastRegisteredWeightRead?.Invoke(this, new RegisteredWeightData(subScale, 0, null, DateTime.Now, 0, weight, 0, Uom));
                }
            }
            return true;
        }

        public static class StringHelper
        {
            /// <summary>
            /// Decodes C#-style backslash escapes and copies other chars as they are. A trailing
            /// backslash or an unknown escape letter throws ArgumentException.
            /// </summary>
            public static string StringFromCSharpLiteral(string source)
            {
                StringBuilder s = new StringBuilder(source.Length);
                int index = 0;

                while (index < source.Length)
                {
                    char c = source[index];
                    if (c == '\\')
                    {
                        index++;
                        if (index >= source.Length)
                        {
                            throw new ArgumentException("Missing escape sequence");
                        }

                        switch (source[index])
                        {
                            case '\'': c = '\''; break;
                            case '\"': c = '\"'; break;
                            case '\\': c = '\\'; break;
                            case '0': c = '\0'; break;
                            case 'a': c = '\u0007'; break;
                            case 'b': c = '\u0008'; break;
                            case 'f': c = '\u000C'; break;
                            case 'n': c = '\n'; break;
                            case 'r': c = '\r'; break;
                            case 't': c = '\t'; break;
                            case 'v': c = '\u000B'; break;
                            // \x takes one to four hex digits greedily: "\x41" is 'A', but "\x41B"
                            // reads three digits and gives U+041B. With no hex digit after \x,
                            // int.Parse gets an empty string and throws FormatException.
                            case 'x':
                            {
                                StringBuilder code = new StringBuilder(10);
                                index++;

                                if (index >= source.Length) throw new ArgumentException("Missing escape sequence");

                                c = source[index];

                                if ((char.IsDigit(c)) || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))
                                {
                                    code.Append(c);
                                    index++;

                                    if (index < source.Length)
                                    {
                                        c = source[index];

                                        if ((char.IsDigit(c)) || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))
                                        {
                                            code.Append(c);
                                            index++;

                                            if (index < source.Length)
                                            {
                                                c = source[index];

                                                if ((char.IsDigit(c)) || (c >= 'a' && c <= 'f') ||
                                                (c >= 'A' && c <= 'F'))
                                                {
                                                    code.Append(c);
                                                    index++;

                                                    if (index < source.Length)
                                                    {
                                                        c = source[index];

                                                        if ((char.IsDigit(c)) || (c >= 'a' && c <= 'f') ||
                                                        (c >= 'A' && c <= 'F'))
                                                        {
                                                            code.Append(c);
                                                            index++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                c = (char)int.Parse(code.ToString(), NumberStyles.HexNumber);

                                // index sits one past the last digit, and stepping back offsets
                                // the index++ at the end of the loop.
                                index--;
                                break;
                            }
                            case 'u':
                            {
                                index++;
                                if (index + 3 >= source.Length)
                                {
                                    throw new ArgumentException("Unrecognized escape sequence");
                                }
                                try
                                {
                                    c = (char)uint.Parse(source.Substring(index, 4), NumberStyles.HexNumber);
                                    // Leaves index on the last digit for the index++ at the end of
                                    // the loop.
                                    index += 3;
                                }
                                catch (SystemException)
                                {
                                    throw new ArgumentException("Unrecognized escape sequence");
                                }

                                break;
                            }
                            // \U needs eight hex digits and a value of at most 0xFFFF, because the
                            // result must fit in one char; "\U00000041" gives 'A'.
                            case 'U':
                            {
                                index++;
                                if (index + 7 >= source.Length)
                                {
                                    throw new ArgumentException("Unrecognized escape sequence");
                                }
                                try
                                {
                                    uint unicode = uint.Parse(source.Substring(index, 8), NumberStyles.HexNumber);
                                    if (unicode > 0xFFFF)
                                    {
                                        throw new ArgumentException("Unrecognized escape sequence");
                                    }
                                    c = (char)unicode;
                                    index += 7;
                                }
                                catch (SystemException)
                                {
                                    throw new ArgumentException("Unrecognized escape sequence");
                                }

                                break;
                            }
                            default:
                                throw new ArgumentException("Unrecognized escape sequence");
                        }
                    }

                    index++;
                    s.Append(c);
                }
                return s.ToString();
            }
        }
    }
}
