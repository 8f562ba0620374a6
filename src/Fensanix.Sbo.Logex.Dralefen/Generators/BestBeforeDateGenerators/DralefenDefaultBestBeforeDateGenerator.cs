/*
 * Generates best-before dates for production orders, disassembly orders and single items. Every
 * path checks that the item carries a best-before date and then calls
 * GetBestBeforeDateForProduction, which adds the expiry-definition offsets to today's date. The
 * public methods return null when the order yields no matching item or the item has no best-before
 * date. The user-change flag comes from "BBDP-CU", falling back to false, except in
 * GenerateProductionBestBeforeDate, which sets it to true. GetGeneratorParameters reads four keys;
 * the setup program adds no parameter for "BBD-GER".
 */
using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Generators.BestBeforeDateGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Dralefen.Generators.BestBeforeDateGenerators
{
    public class DralefenDefaultBestBeforeDateGenerator : SboProvider, IBestBeforeDateGenerator
    {
        #region Private members

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
        
        public DralefenDefaultBestBeforeDateGenerator()
        {
        }

        /// <summary>
        /// With the parameterless constructor, Connection must be set before any method that runs a
        /// query.
        /// </summary>
        public DralefenDefaultBestBeforeDateGenerator(Foundation.Data.Sbo.TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        public static class IDs
        {
            public const string ExtCode = "TEODBBDG";

            public const string ExtParamOnChangeSaveOnProductionOrder = "TEODBBDG.BBD-SCOP";

            public const string ExtParamChangeByUserDuringProduction = "TEODBBDG.BBD-CUPG";
        }

        #region public members

        public DateTime? GenerateBestBeforeDateForProduction(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, out bool isUserAllowedToChange)
        {
            isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue(parameters, "BBDP-CU", false);

            DateTime? bestBeforeDate = null;

            string query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetProdOrderInfoForGenerators(productionOrderDocEntry, Connection.DbCultureInfo, Connection.DbTool);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                // Only the current, first row is read; further rows of the order are ignored.
                if (rs.RecordCount > 0)
                {
                    string itemCode = rs.GetTypedValue<string>("ItemCode");

                    // Queries the item info only once the order has been found.
                    bool hasBestBeforeDate = new TordeniaItemAllConnectionsProvider(Connection).GetItemInfo(itemCode).HasBestBeforeDate;

                    if (hasBestBeforeDate)
                    {
                        bestBeforeDate = GetBestBeforeDateForProduction(itemCode);
                    }
                }
            }

            return bestBeforeDate;
        }

        /// <summary>
        /// Returns null unless itemCode is among the items the disassembly order yields and that item
        /// carries a best-before date.
        /// </summary>
        public DateTime? GenerateBestBeforeDateForDisassembly(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, string itemCode, out bool isUserAllowedToChange)
        {
            isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue(parameters, "BBDP-CU", false);

            DateTime? bestBeforeDate = null;

            string query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetDisassemblyInfoForGenerators(productionOrderDocEntry, Connection.DbCultureInfo, Connection.DbTool);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                // Stops at the first row whose ItemCode equals itemCode exactly, using a
                // case-sensitive comparison; reaching EoF means the order does not yield that
                // item.
                while (!rs.EoF && rs.GetTypedValue<string>("ItemCode") != itemCode)
                {
                    rs.MoveNext();
                }

                // Short-circuit: the item info is only fetched when a matching row was found.
                if (!rs.EoF && new TordeniaItemAllConnectionsProvider(Connection).GetItemInfo(itemCode).HasBestBeforeDate)
                {
                    bestBeforeDate = GetBestBeforeDateForProduction(itemCode);
                }
            }

            return bestBeforeDate;
        }

        public DateTime? GenerateProductionBestBeforeDate(string itemCode, out bool isUserAllowedToChange)
        {
            // Set to true whatever the parameters hold, since this overload takes none.
            isUserAllowedToChange = true;

            DateTime? bestBeforeDate = null;

            // This reads the item through SboConnection, while the other method uses Connection.
            bool hasBestBeforeDate = new TordeniaItemAllConnectionsProvider(SboConnection).GetItemInfo(itemCode).HasBestBeforeDate;
            
            if (hasBestBeforeDate)
            {
                bestBeforeDate = GetBestBeforeDateForProduction(itemCode);
            }
            
            return bestBeforeDate;
        }

        /// <summary>
        /// Always returns true; the four flags each fall back to false when their key is absent.
        /// </summary>
        public bool GetGeneratorParameters(TordeniaDictionary<string, TordeniaParameterValue> parameters, out bool isUserAllowedToChange, out bool isUserAllowedToChangeDuringProduction, out bool saveOnProductionOrder, out bool generateBBDOnEveryReceipt)
        {
            isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue(parameters, "BBDP-CU", false);
            isUserAllowedToChangeDuringProduction = TordeniaParameterValueProvider.GetParameterValue(parameters, "BBD-CUPG", false);
            saveOnProductionOrder = TordeniaParameterValueProvider.GetParameterValue(parameters, "BBD-SCOP", false);
            generateBBDOnEveryReceipt = TordeniaParameterValueProvider.GetParameterValue(parameters, "BBD-GER", false);
            return true;
        }

        #endregion

        #region private members

        /// <summary>
        /// Never returns null: with no expiry definition the result is today's date.
        /// </summary>
        private DateTime GetBestBeforeDateForProduction(string itemCode)
        {
            var dateTimeNow = DateTime.Now.Date;
            DateTime bestBeforeDate = dateTimeNow;

            // This resolves to the Dralefen SboCommands, whose ISNULL wrappers turn missing
            // offsets into 0 while an item without a definition yields no row.
            string queryGetExpiryDefinition = SboCommands.GetQueryGetExpiryDefinitionForProduction(itemCode, Connection.DbCultureInfo);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, queryGetExpiryDefinition, Connection))
            {
                if (rs.EoF)
                {
                    s_log.WarnFormat("There was no expiry definition found for item '{0}', so returning the current datetime.", itemCode);
                }

                if (!rs.EoF)
                {
                    var days = rs.GetTypedValue<int>("U_TORDENIA_DAYS");
                    var months = rs.GetTypedValue<int>("U_TORDENIA_MONT");
                    var years = rs.GetTypedValue<int>("U_TORDENIA_YEAR");

                    // Same order as the reception generator: days, then months, then years, each
                    // applied to the previous result.
                    var resultDateTime = dateTimeNow.AddDays(days);
                    resultDateTime = resultDateTime.AddMonths(months);
                    bestBeforeDate = resultDateTime.AddYears(years);
                }
            }

            return bestBeforeDate;
        }

        #endregion
    }
}
