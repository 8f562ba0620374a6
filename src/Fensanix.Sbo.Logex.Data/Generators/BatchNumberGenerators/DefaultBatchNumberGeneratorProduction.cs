/*
 * Builds production lot numbers from the current local date and a production order's document
 * entry, and reports the generator's configuration flags from a parameter dictionary. Both methods
 * read the change-by-user flag from "BGP-CBUG" with default true. The two other flags, read only
 * by GetGeneratorParameters, default to false.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using System;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.BatchNumberGenerators {
    /// <summary>
    /// Production generator that builds "yy-DDD-DocEntry", for example day 45 of 2024 for order
    /// entry 789 gives "24-045-789".
    /// </summary>
    public class DefaultBatchNumberGeneratorProduction : SboProvider, IBatchNumberGeneratorProduction {

        #region Private Fields
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Private Fields

        #region Public Constructors
        public DefaultBatchNumberGeneratorProduction() : base() { }
        /// <summary>
        /// Stores the connection in the inherited Connection property; neither method in this class
        /// reads it.
        /// </summary>
        public DefaultBatchNumberGeneratorProduction(TordeniaDbConnection conn) : base() { Connection = conn; }
        #endregion Public Constructors

        #region Public Methods
        public string GenerateBatchNumberForProduction(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, out bool isUserAllowedToChange) {
            // Reads "BGP-CBUG", the same key GetGeneratorParameters reads, so the two
            // report the same value.
            isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGP-CBUG", true);

            // Reading the clock once keeps the year and day parts from the same instant, so a call
            // at midnight on 31 December cannot mix two years. DateTime.Now is local time, so the
            // result follows the machine's time zone.
            DateTime now = DateTime.Now;

            StringBuilder sb = new StringBuilder();
            // "yy" gives a two-digit year, for example 2024 becomes "24".
            sb.Append(now.ToString("yy"));
            sb.Append("-");
            // The day of the year is padded to three digits so values keep their width from 001 to
            // 366.
            sb.Append(now.DayOfYear.ToString().PadLeft(3, '0'));
            sb.Append("-");
            // The entry is not padded, so lengths vary: entry 789 gives "24-045-789" and entry
            // 12345 gives "24-045-12345".
            sb.Append(productionOrderDocEntry);

            return sb.ToString();
        }


        /// <summary>
        /// Always returns true, so the return value never signals a failure.
        /// </summary>
        public bool GetGeneratorParameters(TordeniaDictionary<string, TordeniaParameterValue> parameters, out bool isUserAllowedToChange, out bool isUserAllowedToChangeDuringProduction, out bool saveOnProductionOrder) {
            isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGP-CBUG", true);

            isUserAllowedToChangeDuringProduction = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGP-CUPG", false);
            saveOnProductionOrder = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGP-SCOP", false);

            return true;
        }



        #endregion Public Methods

        #region Grouping
        public static class Grouping {
            public const string General = "General";
        }
        #endregion Grouping

        #region IDs
        public static class IDs {
            public const string ExtCode = "DEBAGEN";


            /// <summary>
            /// This joins "DEBAGEN." and "BGP-SCOP" into "DEBAGEN.BGP-SCOP", while
            /// GetGeneratorParameters looks up the bare "BGP-SCOP".
            /// </summary>
            public const string ExtParamOnChangeSaveOnProductionOrder = ExtCode + ".BGP-SCOP";
        }
        #endregion
    }
}
