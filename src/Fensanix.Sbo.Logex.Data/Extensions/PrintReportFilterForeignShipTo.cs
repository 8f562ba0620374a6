using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.Data.Extensions
{
    /// <summary>
    /// Report print filter class, which indicates if the entity should be printed or not.
    /// </summary>
    public class PrintReportFilterForeignShipTo : SboProvider, IPrintReportFilter
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Specifies if the report has to be printed.
        /// </summary>
        /// <param name="eventType">The type of the event.</param>
        /// <param name="key">The key of the entity to print</param>
        /// <param name="parameterValue">Report name or related main parameter</param>
        ///<return>True for the supported event types; otherwise false</return>
        public bool PrintReport(TordeniaPrintReportEventType eventType, Int32 key, string parameterValue)
        {
            s_log.DebugFormat("Checking if the report for event type '{0}', key='{1}' and value '{2}' has to be printed or not.",
                   eventType, key, parameterValue);

            // Unlike the other filters, this one does not look at any data. It allows or blocks
            // printing by event type alone.
            switch (eventType)
            {
                // The key and report name are not checked, so any delivery note or pick list is
                // printed.
                case TordeniaPrintReportEventType.ShippingSalesDeliveryNoteCreated:
                case TordeniaPrintReportEventType.ShippingPicklistShipped:
                    // all reports may be printed if this filter passes.
                    return true;
                default:
                    // Logistic unit and label events fall here and are never printed by this
                    // filter.
                    s_log.WarnFormat("The event type {0} is not supported by this report filter for key '{1}' and " +
                        "value '{2}'. Therefore the report will not be printed.", eventType, key, parameterValue);
                    return false;
            }
        }

        /// <summary>
        /// Specifies if the report has to be printed with parameters.
        /// </summary>
        /// <param name="eventType">The type of the event.</param>
        /// <param name="parameters">The parameters of the printed report (column name and value pairs).</param>
        /// <param name="parameterValue">Report name or related main parameter</param>
        ///<return>Should always be true</return>
        public bool PrintReport(TordeniaPrintReportEventType eventType, TordeniaDictionary<string, object> parameters, string parameterValue)
        {
            // Whenever called, it must print reports.
            return true;
        }
    }
}
