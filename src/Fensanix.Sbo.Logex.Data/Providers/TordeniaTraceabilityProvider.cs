/*
 * Builds SQL for traceability reports, runs it on the provider's connection and returns the rows
 * as a TordeniaGetTraceabilityView. Both query methods take an optional ArchivingInfo; when it is
 * null they call GetArchiveUse, which reads the archiving parameters through
 * TordeniaGeneralProvider, and derive the info from ArchivingInfo.GI.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaTraceabilityProvider : SboProvider
    {
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaTraceabilityProvider() { }

        /// <summary>
        /// Every method reads Connection, so a provider made with the parameterless constructor
        /// needs Connection set before use.
        /// </summary>
        public TordeniaTraceabilityProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        public TordeniaGetTraceabilityView GetTraceabilityViewRoot(TraceabilityReportParams parameters, ArchivingInfo archivingInfo)
        {
            // A supplied ArchivingInfo is used as is; only null triggers a settings lookup, which
            // is repeated on each call.
            if (archivingInfo == null)
            {
                var archiveUse = GetArchiveUse();

                // mappings dont have to include all uses
                archivingInfo = ArchivingInfo.GI.Derive(archiveUse);
            }
            // get the SqlString to execute
            String queryString = SboCommands.GetQueryTraceability(parameters, Connection.DbTool, archivingInfo);
            //write the result into ViewObject
            return new TordeniaCommandProviderInternal(Connection).RunQuery<TordeniaGetTraceabilityView>(queryString);
        }


        public ArchiveUse GetArchiveUse()
        {
            const string nameOfTheGeneralSettingToCheck = "AR-TRLA";

            TordeniaParameterValue generalSetting;
            var generalProvider = new TordeniaGeneralProvider(Connection);
            var parameters = generalProvider.GetParametersForArchiving();

            // TraceabilityLog is returned only when the "AR-TRLA" parameter exists and its value
            // is true; a missing parameter or false gives None. The cast throws if the stored
            // value is not a boolean.
            if (parameters.TryGetValue(nameOfTheGeneralSettingToCheck, out generalSetting) && (bool)generalSetting.ParameterValueObject)
            {
                return ArchiveUse.TraceabilityLog;
            }

            return ArchiveUse.None;
        }

        public TordeniaGetTraceabilityView GetTraceabilityView(String itemCode, String batchNumber, DateTime? bestBeforeDate, bool isBackwards, ArchivingInfo archivingInfo)
        {
            if (archivingInfo == null)
            {
                var archiveUse = GetArchiveUse();

                // mappings dont have to include all uses
                archivingInfo = ArchivingInfo.GI.Derive(archiveUse);
            }
            // isBackwards and the nullable bestBeforeDate are passed straight to the query
            // builder.
            String queryString = SboCommands.GetQueryTraceabilityBackwardForward(itemCode, batchNumber, bestBeforeDate, isBackwards, Connection.DbTool, archivingInfo);
            return new TordeniaCommandProviderInternal(Connection).RunQuery<TordeniaGetTraceabilityView>(queryString);
        }
    }
}
