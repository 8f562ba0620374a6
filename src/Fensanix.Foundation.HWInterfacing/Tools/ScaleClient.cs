/*
 * Connects to one scale and turns its weight events into .NET events. Open chooses an embedded
 * Environment or an EnvironmentProxy, attaches an InternalClient to it and subscribes to its
 * messages. When a provider is given it also sends add-devices, and then Enable(true) starts
 * cur-weight polling. Client_OnMsgReceived keeps only cur-weight events for this device and raises
 * OnWeightReceived. Open must succeed before ProcessCommand, because ProcessCommand uses Client
 * without a check; Close stops polling, closes the client and terminates the environment.
 */
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.HWInterfacing.Clients;
using Fensanix.Foundation.HWInterfacing.Data;
using Fensanix.Foundation.HWInterfacing.Jobs;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Fensanix.Foundation.HWInterfacing.Tools
{
    public class ScaleClient
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Raised once for each error-free cur-weight event whose name matches this device; Weight
        /// is NaN when "net" does not parse.
        /// </summary>
        public event EventHandler<ScaleClientEventArgs> OnWeightReceived;
        /// <summary>
        /// Gets the environment.
        /// </summary>
        /// <value>
        /// The environment.
        /// </value>
        public IEnvironment Environment { get; private set; }

        /// <summary>
        /// Open seeds this with a random value, and each request pre-increments it to fill its
        /// "ref" attribute.
        /// </summary>
        private int m_hwReqSeq = 0;
        /// <summary>
        /// Set by Open to scaleName or "DirectConnectedScale" for an embedded environment, or to
        /// the first URI path segment for a proxy.
        /// </summary>
        private string m_hwScaleDeviceName = null;

        /// <summary>
        /// Gets the name of the scale device.
        /// </summary>
        /// <value>
        /// The name of the scale device.
        /// </value>
        public string ScaleDeviceName 
        {
            get { return m_hwScaleDeviceName; }
        }

        /// <summary>
        /// Stays null unless the proxy URI has a second path segment.
        /// </summary>
        private string m_hwScaleSubUnit = null;
        public string ScaleSubUnit
        {
            get { return m_hwScaleSubUnit; }
        }
        /// <summary>
        /// Gets the client.
        /// </summary>
        /// <value>
        /// The client.
        /// </value>
        public InternalClient Client { get; private set; }

        /// <summary>
        /// LastCommTime is stamped by every Enable call; LastWeightTime is stamped by every
        /// accepted weight event.
        /// </summary>
        private DateTime m_hwScaleLastCommTime;
        private DateTime m_hwScaleLastWeightTime;
        public DateTime ScaleLastCommTime { get { return m_hwScaleLastCommTime; } set { m_hwScaleLastCommTime = value; } }
        public DateTime ScaleLastWeightTime { get { return m_hwScaleLastWeightTime; } set { m_hwScaleLastWeightTime = value; } }

        /// <summary>
        /// Closes the scale Client and the used environment.
        /// </summary>
        public void Close()
        {
            if (this.Client != null)
            {
                // The stop request must go out while Client is still open, so Enable(false) runs
                // before Close.
                this.Enable(false);
                this.Client.Close();
                this.Client = null;
            }

            if (this.Environment != null)
            {
                // Environment is terminated after the client is closed, and both are nulled so
                // that Open can be called again.
                this.Environment.Terminate(true);
                this.Environment = null;
            }
        }

        /// <summary>
        /// Enables/disables the continuous mode.
        /// </summary>
        /// <param name="enable">if true, scale will try to send data every delay milliseconds</param>
        public void Enable(bool enable)
        {
            // Stamped even when no client exists, so the time records the attempt and not a send.
            m_hwScaleLastCommTime = DateTime.Now;
            if (this.Client != null)
            {
                IDataBlock data = this.Client.DataParser.GetNewDataBlock("dev");
                data.SetAttribute("name", m_hwScaleDeviceName);
                if (!string.IsNullOrEmpty(m_hwScaleSubUnit)) { data.SetAttribute("sub-unit", m_hwScaleSubUnit); }
                data.SetAttribute("cmd", "cur-weight");
                //-1 = stop
                // 0 = start
                data.SetAttribute("count", enable ? "0" : "-1");
                // Asks for 300 ms between polls, whether the request starts or stops polling.
                data.SetAttribute("delay", "300");
                data.SetAttribute("ref", (++m_hwReqSeq).ToString());

                s_log.Debug($"Sending packet {data.GetContentAsString()}");
                this.Client.ProcessCommand(data);
            }
        }

        /// <summary>
        /// Opens the scale Client in continuous mode.
        /// </summary>
        /// <param name="scaleProvider">Scale provider.</param>
        /// <param name="scaleSettings">The scale settings.</param>
        /// <param name="scaleCommands">The scale commands.</param>
        /// <param name="scaleName">The scale device name for the X-BEE scale. Pass null for another scale</param>
        /// <returns></returns>
        public bool Open(string scaleProvider, string scaleSettings, TordeniaDictionary<string, string> scaleCommands = null, string scaleName = null)
        {
            s_log.Info("Open connection with the option - ScaleProvider: " + scaleProvider + ", ScaleSettings " + scaleSettings);
            if (scaleCommands != null)
            {
                foreach (var item in ((Dictionary<string, string>)scaleCommands))
                {
                    s_log.Info("ScaleCommands for ScaleSettings: " + scaleSettings + " - " + item.Key + ": " + item.Value);
                }
            }

            bool useService = false;
            // A non-null Environment means Open already succeeded, and Close has not yet reset it.
            if (this.Environment != null) { throw new FensanixException("ScaleClient already active"); }

            useService = !string.IsNullOrEmpty(scaleProvider);

            // With a non-empty provider other than "Service", the scale runs in an embedded
            // environment; otherwise, when settings are given, a proxy is used. A provider of
            // "Service" still sends add-devices through that proxy.
            if (useService && scaleProvider != "Service")
            {
                this.Environment = new Environment("<embedded>");
                m_hwScaleDeviceName = scaleName != null ? scaleName : "DirectConnectedScale";
            }
            else if (!string.IsNullOrEmpty(scaleSettings))
            {
                this.Environment = new EnvironmentProxy(scaleSettings);
                Uri scaleUri = new Uri(scaleSettings);
                //first segment is the tcp/ip port above
                m_hwScaleDeviceName = scaleUri.Segments[1].TrimEnd('/');
                if (scaleUri.Segments.Length >= 3)
                {
                    m_hwScaleSubUnit = scaleUri.Segments[2].TrimEnd('/');
                }
            }

            // Reached when neither branch created an environment, for example with an empty
            // provider and empty settings, or with "Service" and empty settings.
            if (this.Environment == null) { return false; }

            this.Client = new InternalClient();
            this.Client.Environment = this.Environment;
            this.Client.OnMsgReceived += Client_OnMsgReceived;
            // Starts the sequence at a random value, so refs from separate instances are unlikely
            // to collide.
            m_hwReqSeq = new Random().Next();

            if (useService)
            {
                // Registers the device as enabled with its provider and connection string before
                // polling starts; each scaleCommands pair becomes an extra attribute of the dev
                // element.
                IDataBlock data = this.Client.DataParser.GetNewDataBlock("env");
                data.SetAttribute("cmd", "add-devices");
                IDataBlock child = data.GetNewChild("dev");
                child.SetAttribute("name", m_hwScaleDeviceName);
                child.SetAttribute("provider", scaleProvider);
                child.SetAttribute("conn-str", scaleSettings);
                child.SetAttribute("mode", "enabled");
                child.SetAttribute("ref", (++m_hwReqSeq).ToString());
                if (scaleCommands != null)
                {
                    foreach (KeyValuePair<string, string> kvp in (Dictionary<string, string>)scaleCommands)
                    {
                        child.SetAttribute(kvp.Key, kvp.Value);
                    }
                }
                this.Client.ProcessCommand(data);
                s_log.Debug($"Sending packet {data.GetContentAsString()}");
            }

            // Sends count "0" to start continuous polling.
            this.Enable(true);

            return true;
        }

        /// <summary>
        /// Processes the command.
        /// </summary>
        /// <param name="data">The data.</param>
        public void ProcessCommand(IDataBlock data)
        {
            // Replaces any name the caller set, so the command always goes to this scale.
            data.SetAttribute("name", this.m_hwScaleDeviceName);
            this.Client.ProcessCommand(data);
        }

        void Client_OnMsgReceived(InternalClient sender, IDataBlock data)
        {
            // Only the logging is guarded, so a failure here still lets the message be processed.
            try
            {
                s_log.Debug($"Local scale name: {m_hwScaleDeviceName}");
                s_log.Debug($"Received packet {data.GetContentAsString()}");
            }
            catch (Exception ex)
            {
                s_log.Debug("Error getting data from scale message. " + ex.Message);
            }

            // Other devices' messages are logged and dropped; non-dev blocks are ignored silently.
            if (data.GetName() == "dev")
            {
                if (data.GetAttribute("name") == m_hwScaleDeviceName)
                {
                    string devCmd = data.GetAttribute("cmd");
                    // A missing or unparsable error attribute defaults to 0 and is treated as
                    // success.
                    int error = SystemInt32Convertor.ObjectToInt(data.GetAttribute("error"), 0, 0);
                    if (devCmd == "event:cur-weight" && error == 0)
                    {
                       
                        m_hwScaleLastWeightTime = DateTime.Now;
                        double weight;
                        // Parsed with the invariant culture, so "  12.345" gives 12.345 under any
                        // locale; failure leaves NaN but the event is still raised.
                        if (!double.TryParse(data.GetAttribute("net"), NumberStyles.Float, CultureInfo.InvariantCulture, out weight))
                        {
                            weight = double.NaN;
                        }

                        if(OnWeightReceived != null)
                        {
                            s_log.Debug(String.Format("Triggering OnWeightReceived for " + m_hwScaleDeviceName));
                            // Tick comes from the local receive time and not from the scale.
                            this.OnWeightReceived(this, new ScaleClientEventArgs()
                            {
                                Weight = weight,
                                Uom = data.GetAttribute("uom"),
                                Tick = m_hwScaleLastWeightTime.Ticks
                            });
                        }
                    }
                }
                else
                {
                    s_log.Debug(string.Format("Dropped message for " + data.GetAttribute("name") + ". Current scale is " + m_hwScaleDeviceName));
                }
            }
        }

        /// <summary>
        /// Carries the parsed weight, the unit text from "uom" and the receive time in ticks.
        /// </summary>
        public class ScaleClientEventArgs : EventArgs
        {
            public double Weight;
            public string Uom;
            public long Tick;
        }
    }
}
