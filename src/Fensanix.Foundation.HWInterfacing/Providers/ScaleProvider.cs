/*
 * Base for scale providers. ProcessCommand first lets the base handle set-params, then routes
 * cur-weight, reg-weight, tare and zero to virtual handlers that throw NotSupportedException
 * unless overridden. It also defines a record of one registered weight and a delegate field
 * through which readings of the last registered weight can be reported.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.HWInterfacing.Clients;

namespace Fensanix.Foundation.HWInterfacing.Providers
{
    public abstract class ScaleProvider : Provider
    {
        public class RegisteredWeightData
        {
            public RegisteredWeightData(string scaleCode, int memID, int? loadCellNr, DateTime timeStamp, double grossWeight, double netWeight, double tareWeight, string uom)
            {
                ScaleCode = scaleCode;
                MemID = memID;
                LoadCellNr = loadCellNr;
                TimeStamp = timeStamp;
                GrossWeight = grossWeight;
                NetWeight = netWeight;
                TareWeight = tareWeight;
                Uom = uom;
            }

            public string ScaleCode { get; private set; }
            public int MemID { get; private set; }
            public int? LoadCellNr { get; private set; }
            public DateTime TimeStamp { get; private set; }
            public double GrossWeight { get; private set; }
            public double NetWeight { get; private set; }
            public double TareWeight { get; private set; }
            public string Uom { get; private set; }

            public override string ToString()
            {
                // ScaleCode and LoadCellNr are left out. The time stamp and weights are formatted
                // with the current culture, giving for example "7;<time>;12.5;10;2.5;kg".
                return String.Format("{0};{1};{2};{3};{4};{5}", MemID, TimeStamp, GrossWeight, NetWeight, TareWeight, Uom);
            }
        }

        public delegate void LastRegisteredWeightReadDelegate(ScaleProvider sender, RegisteredWeightData data);

        /// <summary>
        /// Null until a handler is attached, and nothing in this class invokes it.
        /// </summary>
        public LastRegisteredWeightReadDelegate LastRegisteredWeightRead;

        /// <summary>
        /// Throws unless a subclass overrides it.
        /// </summary>
        public virtual bool ReadLastRegisteredWeight(List<string> subScales)
        {
            throw new NotSupportedException();
        }

        protected internal override bool ProcessCommand(Client client, Data.IDataBlock data, Data.IDataBlock result)
        {
            // set-params is tried first; any other unrecognised cmd returns false, so the caller
            // can tell the command was not handled.
            if (base.ProcessCommand(client, data, result))
            {
                return true;
            }
            else
            {
                switch (data.GetAttribute("cmd"))
                {
                    case "cur-weight":
                        // The handlers return nothing and report problems by setting attributes on
                        // result, so true is returned even when a handler rejects the request.
                        ProcessCommandCurrentWeight(client, data, result);
                        return true;
                    case "reg-weight":
                        ProcessCommandRegisteredWeight(client, data, result);
                        return true;
                    case "tare":
                        ProcessCommandTare(client, data, result);
                        return true;
                    case "zero":
                        ProcessCommandZero(client, data, result);
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// A handler that isn't overridden throws, so an unsupported command surfaces as an
        /// exception from ProcessCommand rather than a false return.
        /// </summary>
        protected virtual void ProcessCommandCurrentWeight(Client client, Data.IDataBlock data, Data.IDataBlock result)
        {
            throw new NotSupportedException();
        }

        protected virtual void ProcessCommandRegisteredWeight(Client client, Data.IDataBlock data, Data.IDataBlock result)
        {
            throw new NotSupportedException();
        }

        protected virtual void ProcessCommandTare(Client client, Data.IDataBlock data, Data.IDataBlock result)
        {
            throw new NotSupportedException();
        }

        protected virtual void ProcessCommandZero(Client client, Data.IDataBlock data, Data.IDataBlock result)
        {
            throw new NotSupportedException();
        }
    }
}
