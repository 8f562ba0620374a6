/*
 * Computes the best-before date for a received item as today's date plus the day, month and year
 * offsets of the item's expiry definition. It falls back to today when the item has no definition.
 * Every method reports the user-change flag from the "BBDR-CU" parameter, which falls back to
 * true. The baseDate argument is not read.
 */
using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Generators.BestBeforeDateGenerators;

namespace Fensanix.Sbo.Logex.Dralefen.Generators.BestBeforeDateGenerators
{
    public class DralefenBestBeforeDateReceptionGenerator : SboProvider, IBestBeforeDateReceptionGenerator
    {
        #region Private members

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        public DralefenBestBeforeDateReceptionGenerator()
        {
        }

        /// <summary>
        /// With the parameterless constructor, Connection must be set before
        /// GenerateReceptionBestBeforeDate, which reads Connection.DbTool.
        /// </summary>
        public DralefenBestBeforeDateReceptionGenerator(Foundation.Data.Sbo.TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        public static class IDs
        {
            public const string ExtCode = "TEOBBDGR";

            public const string ExtParamChangeByUserDuringReception = "TEOBBDGR.BBDR-CU";
        }

        #region public members

        public DateTime? GenerateReceptionBestBeforeDate(TordeniaDictionary<string, TordeniaParameterValue> parameters, string itemCode, DateTime? baseDate, out bool isUserAllowedToChange)
        {
            isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue(parameters, "BBDR-CU", true);

            // Time of day is dropped, so the result is always a midnight date.
            var dateTimeNow = DateTime.Now.Date;
            DateTime? bestBeforeDate = dateTimeNow;

            string queryGetExpiryDefinition = Fensanix.Sbo.Logex.Data.SboCommands.GetExpiryDefinitionForReception(itemCode, Connection.DbTool);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, queryGetExpiryDefinition, Connection))
            {
                // With no row, bestBeforeDate keeps today's date and that is what is returned.
                if (rs.EoF)
                {
                    s_log.WarnFormat("There was no expiry definition found for item '{0}', so returning the current datetime.", itemCode);
                }

                if (!rs.EoF)
                {
                    int days = rs.GetTypedValue<int>("U_TORDENIA_DAYS");
                    int months = rs.GetTypedValue<int>("U_TORDENIA_MONT");
                    int years = rs.GetTypedValue<int>("U_TORDENIA_YEAR");
                    // Days are added before months and years, so any end-of-month clamping by
                    // AddMonths applies to the already shifted day: 10 days from the 25th of a
                    // 31-day month gives the 4th, and then 1 month gives the 4th of the following
                    // month.
                    var resultDateTime = dateTimeNow.AddDays(days);
                    resultDateTime = resultDateTime.AddMonths(months);
                    bestBeforeDate = resultDateTime.AddYears(years);
                }
            }

            return bestBeforeDate;
        }

        /// <summary>
        /// Always returns true; only the out flag carries information.
        /// </summary>
        public bool GetGeneratorParameters(TordeniaDictionary<string, TordeniaParameterValue> parameters, out bool isUserAllowedToChange)
        {
            isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue(parameters, "BBDR-CU", true);
            return true;
        }

        /// <summary>
        /// Dralefen registers no BBD-CBM parameter, so calculating from the manufacturing date is
        /// off unless it is set.
        /// </summary>
        public bool CheckIfAllowToCalculateBasedOnManufacturingDate(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            return TordeniaParameterValueProvider.GetParameterValue(parameters, "BBD-CBM", false);
        }

        #endregion
    }
}
