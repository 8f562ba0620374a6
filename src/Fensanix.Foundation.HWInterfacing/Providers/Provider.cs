/*
 * Base for hardware providers. Create maps a type name to a concrete provider. Init stores the
 * environment and name, applies the initial parameters, calls the subclass DoInit and marks the
 * provider running. Parameters arrive as data-block attributes through SetParams, either at init
 * or through a set-params command; SetParam applies each one, and rejected ones are kept in
 * BadParameters. Mode and online changes are sent to clients as state-changed events unless an
 * override of ModeChanged or OnlineChanged clears sendEvent.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.HWInterfacing.Clients;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.HWInterfacing.Data;
using System.Reflection;
using Fensanix.Foundation.HWInterfacing.Connectors;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.HWInterfacing.Providers
{
    public abstract class Provider
    {
        public class CommonParameterNames
        {
            public const string Mode = "mode";
            public const string ConnectionString = "conn-str";
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns null for an unknown or null type name.
        /// </summary>
        public static Provider Create(string providerType)
        {
            switch (providerType)
            {
                case "AnD_HV_Scale":
                    return new AnD_HV_ScaleProvider();
                case "MettlerToledoActiveWeightScale":
                    return new MettlerToledoActiveWeightScaleProvider();
                case "MettlerToledoCtrl":
                    return new MettlerToledoControllerProvider();
                case "MettlerToledoCtrlScale":
                    return new MettlerToledoCtrlScaleProvider();
                case "MettlerToledoScale":
                    return new MettlerToledoScaleProvider();
                case "GenericScale":
                    return new GenericScaleProvider();
                default:
                    return null;
            }
        }

        /// <summary>
        /// A new provider starts disabled, offline and initialising. Environment, Name and
        /// Connector stay null until Init and a conn-str parameter set them.
        /// </summary>
        protected Provider()
        {
            State = State.Initialising;
            Mode = ProviderMode.Disabled;
            BadParameters = new TordeniaDictionary<String, String>();
            IsOnline = false;
        }

        public Environment Environment { get; private set; }

        public String Name { get; private set; }
        public State State { get; private set; }

        public ProviderMode Mode { get; private set; }
        public String ParameterConnectionString { get; private set; }
        public TordeniaDictionary<String, String> BadParameters { get; private set; }

        public Boolean IsOnline { get; private set; }
        public Connector Connector { get; protected set; }

        protected virtual void DoInit()
        {
        }

        protected virtual Boolean DoTerminate(Boolean forced)
        {
            return true;
        }

        internal void Init(Environment environment, String name, IDataBlock data, IDataBlock result)
        {
            Environment = environment;
            Name = name;

            // Environment must already be set, because a mode parameter sends an event through it.
            // Parameters are applied before DoInit, so a subclass's ModeChanged runs before its
            // DoInit.
            SetParams(data, result);

            DoInit();

            State = State.Running;
        }

        protected virtual void ModeChanged(ProviderMode oldMode, ProviderMode newMode, ref bool sendEvent)
        {
        }

        protected virtual void OnlineChanged(ref bool sendEvent)
        {
        }

        protected virtual void Process()
        {
        }

        /// <summary>
        /// Handles only set-params and returns false for any other cmd, so subclasses can try their
        /// own commands after calling the base.
        /// </summary>
        protected internal virtual bool ProcessCommand(Client client, IDataBlock data, IDataBlock result)
        {
            switch (data.GetAttribute("cmd"))
            {
                case "set-params":
                    SetParams(data, result);
                    return true;
                default:
                    return false;
            }
        }

        public void SetMode(ProviderMode newMode)
        {
            // Setting the same mode again does nothing and sends no event.
            if (Mode == newMode)
            {
                return;
            }

            ProviderMode oldMode = Mode;

            // Mode is updated before ModeChanged runs, so overrides see the new value in both Mode
            // and newMode.
            Mode = newMode;

            bool sendEvent = true;

            ModeChanged(oldMode, newMode, ref sendEvent);

            if (sendEvent)
            {
                IDataBlock data = new XmlDataBlock("dev");

                data.SetAttribute("name", Name);
                data.SetAttribute("cmd", "event:state-changed");

                switch (newMode)
                {
                    case ProviderMode.Disabled:
                        data.SetAttribute("mode", "disabled");
                        break;
                    case ProviderMode.Simulated:
                        data.SetAttribute("mode", "simulated");
                        break;
                    case ProviderMode.Enabled:
                        data.SetAttribute("mode", "enabled");
                        break;
                }

                Environment.SendToClients(data);
            }
        }

        protected void SetOnline(Boolean online)
        {
            // Only a change sends an event, with online sent as "1" or "0".
            if (IsOnline == online)
            {
                return;
            }

            IsOnline = online;

            bool sendEvent = true;

            OnlineChanged(ref sendEvent);

            if (sendEvent)
            {
                IDataBlock data = new XmlDataBlock("dev");

                data.SetAttribute("name", Name);
                data.SetAttribute("cmd", "event:state-changed");
                data.SetAttribute("online", online ? "1" : "0");

                Environment.SendToClients(data);
            }
        }

        protected virtual bool SetParam(string name, string value)
        {
            bool success = true;

            switch (name)
            {
                case "mode":
                    // A null or empty mode value succeeds without changing the mode, while an
                    // unrecognised value fails.
                    if (!String.IsNullOrEmpty(value))
                    {
                        switch (value)
                        {
                            case "disabled":
                                SetMode(ProviderMode.Disabled);
                                break;
                            case "simulated":
                                SetMode(ProviderMode.Simulated);
                                break;
                            case "enabled":
                                SetMode(ProviderMode.Enabled);
                                break;
                            default:
                                success = false;
                                break;
                        }
                    }
                    break;
                case "conn-str":
                    // A changed connection string closes the current connector and creates a new
                    // one from the new string; an empty string only closes the current one.
                    if (ParameterConnectionString != value)
                    {
                        if (Connector != null)
                        {
                            Connector.Close();
                        }

                        ParameterConnectionString = value;

                        if (!String.IsNullOrEmpty(ParameterConnectionString))
                        {
                            Connector = Connector.Create(ParameterConnectionString);
                        }
                    }
                    break;
                default:
                    success = false;
                    break;
            }

            return success;
        }

        public void SetParams(IDataBlock data, IDataBlock result)
        {
            // Attributes are applied in order. A success removes any earlier failure recorded for
            // that name, and a failure records the latest rejected value, so BadParameters
            // reflects the last attempt per name. For a set-params command the cmd attribute also
            // goes through SetParam, fails, and is recorded.
            for (int index = 0; index < data.GetAttributeCount(); ++index)
            {
                var kvp = data.GetAttribute(index);

                if (SetParam(kvp.Key, kvp.Value))
                {
                    BadParameters.Remove(kvp.Key);
                }
                else
                {
                    BadParameters[kvp.Key] = kvp.Value;
                }
            }
        }

        public void Terminate(Boolean forced)
        {
            s_log.InfoFormat("Terminate({0})", forced);

            State = State.Terminating;

            // A forced call ends in Terminated even when DoTerminate returns false. Otherwise the
            // state stays Terminating until the subclass calls Terminated.
            if (DoTerminate(forced) || forced)
            {
                State = State.Terminated;
            }
        }

        protected void Terminated()
        {
            State = State.Terminated;
        }
    }
}
