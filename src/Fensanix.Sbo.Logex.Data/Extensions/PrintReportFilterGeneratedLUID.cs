using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.Data.Extensions
{
    /// <summary>
    /// Report print filter class, which indicates if the entity should be printed or not.
    /// This parameter indicates if the LUID was generated before logistic process started.
    /// </summary>
    public class PrintReportFilterGeneratedLUID : SboProvider, IPrintReportFilter
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets the value that indicates whether the report has to be printed or not.
        /// </summary>
        /// <param name="eventType">The type of the event.</param>
        /// <param name="key">The key of the entity to print</param>
        /// <param name="parameterValue">Report name or related main parameter</param>
        ///<return>true if the logistic unit was generated; otherwise false</return>
        public bool PrintReport(TordeniaPrintReportEventType eventType, Int32 key, string parameterValue)
        {
            switch (eventType)
            {
                // Every listed label and LUID event treats the key as a logistic unit ID. A key of
                // a different kind would be looked up as a LUID.
                case TordeniaPrintReportEventType.ProductionLogisticUnitProduced:
                case TordeniaPrintReportEventType.ReceptionNewLogisticUnitIdentified:
                case TordeniaPrintReportEventType.PickingNewLogisticUnitFull:
                case TordeniaPrintReportEventType.PackingFinishedLogisticUnit:
                case TordeniaPrintReportEventType.WarehouseCreatedLogisticUnit: //used when executing 'Create generated LUID'
                case TordeniaPrintReportEventType.CustomPrintReportEvent1: //used when executing 'Create generated LUID'
                    // A new provider is created on each call, so nothing is cached between calls.
                    TordeniaLogisticUnitIDProvider provider = new TordeniaLogisticUnitIDProvider(Connection);
                    var logUnit = provider.GetBO(key);
                    // A missing logistic unit blocks printing rather than raising an error.
                    if (logUnit == null)
                    {
                        s_log.WarnFormat("The logistic unit with ID '{0}' could not be found.", key);
                        return false;
                    }
                    return logUnit.IsGenerated;
                default:
                    s_log.WarnFormat("The event type {0} is not supported by this report filter for key '{1}' and " +
                        "value '{2}'. Therefore the report will not be printed.", eventType, key, parameterValue);
                    return false;
            }
        }

        /// <summary>
        /// Specifies if the report has to be printed.
        /// </summary>
        /// <param name="eventType">The type of the event.</param>
        /// <param name="parameters">The parameters of the printed report (column name and value pairs).</param>
        /// <param name="parameterValue">Report name or related main parameter</param>
        ///<return>true if the logistic unit given in the parameters was generated; otherwise false</return>
        public bool PrintReport(TordeniaPrintReportEventType eventType, TordeniaDictionary<string, object> parameters, string parameterValue)
        {
            int? luid = null;
            // Only custom reports carry the LUID in their parameters. All other event types are
            // rejected before any lookup.
            if (eventType == TordeniaPrintReportEventType.CustomPrintReportEvent1)
            {
                if (parameters != null)
                {
                    // "@luid" takes precedence over "P_LUID". The cast throws if the stored value
                    // is neither null nor a boxed int, for example a long or a string.
                    if (parameters.ContainsKey("@luid"))
                        luid = (int?)parameters["@luid"];
                    else if (parameters.ContainsKey("P_LUID"))
                        luid = (int?)parameters["P_LUID"];
                }
            }
            else
            {
                // luid is always null at this point, so the log shows an empty key.
                s_log.WarnFormat("The event type {0} is not supported by this report filter for key '{1}' and " +
                    "value '{2}'. Therefore the report will not be printed.", eventType, luid, parameterValue);
                return false;
            }

            // A null parameter dictionary, a missing key, or a null value all end here as not
            // printed.
            if (luid.HasValue)
            {
                TordeniaLogisticUnitIDProvider provider = new TordeniaLogisticUnitIDProvider(Connection);
                var logUnit = provider.GetBO(luid.Value);

                if (logUnit == null)
                {
                    s_log.WarnFormat("The logistic unit with ID '{0}' could not be found.", luid.Value);
                    return false;
                }
                return logUnit.IsGenerated;
            }
            return false;
        }
    }
}
