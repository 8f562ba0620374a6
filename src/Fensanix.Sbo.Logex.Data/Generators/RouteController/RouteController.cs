/*
 * Declares a route controller provider whose shown body holds only a class-wide logger and string
 * keys. Each parameter key in IDs joins ExtCode, a dot and a short suffix, so every key shares the
 * "DERC." prefix. Grouping holds a single group name.
 */
using Fensanix.Foundation.Data.Sbo.Providers;
using System;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Generators.RouteController
{
    public class RouteController : SboProvider, IRouteController
    {

        /// <summary>
        /// The logger is looked up from the declaring type through reflection, so its name follows
        /// the class without a hard-coded type reference.
        /// </summary>
        private static readonly Foundation.Diagnostics.ILog s_log = Foundation.Diagnostics.LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class IDs
        {
            public const string ExtCode = "DERC";

            /// <summary>
            /// Built by String.Format at type initialization, e.g. "DERC" and "RC-OBOP" give
            /// "DERC.RC-OBOP". Being static readonly rather than const, these keys cannot serve as
            /// attribute arguments or switch case labels.
            /// </summary>
            public static readonly string ExtParamOrderbyOpenPL = String.Format("{0}.{1}", ExtCode, "RC-OBOP");

            public static readonly string ExtParamViewNameOpenPL = String.Format("{0}.{1}", ExtCode, "RC-VNOP");

            public static readonly string ExtParamLocalizationKeyOpenPL = String.Format("{0}.{1}", ExtCode, "RC-LKOP");

            public static readonly string ExtParamViewNameRouteDetails = String.Format("{0}.{1}", ExtCode, "RC-VNRD");

            public static readonly string ExtParamLocalizationKeyRouteDetails = String.Format("{0}.{1}", ExtCode, "RC-LKRD");

            public static readonly string ExtParamRouteByDefaultPOD = String.Format("{0}.{1}", ExtCode, "RC-PODD");

            public static readonly string ExtParamViewNameOpenRoutes = String.Format("{0}.{1}", ExtCode, "RC-VNOR");

            public static readonly string ExtParamLocalizationKeyOpenRoutes = String.Format("{0}.{1}", ExtCode, "RC-LKOR");
            public static readonly string ExtParamOrderbyOpenRoutes = String.Format("{0}.{1}", ExtCode, "RC-OBOR");
            public static readonly string ExtParamViewNameRouteDetailHeader = String.Format("{0}.{1}", ExtCode, "RC-VNRDH");

            public static readonly string ExtParamOrderbyRouteDetailHeader = String.Format("{0}.{1}", ExtCode, "RC-OBRDH");

            public static readonly string ExtParamColumnSeparatorRouteDetailHeader = String.Format("{0}.{1}", ExtCode, "RC-CSRDH");

            public static readonly string ExtParamRowSeparatorRouteDetailHeader = String.Format("{0}.{1}", ExtCode, "RC-RSRDH");


        }

        /// <summary>
        /// General is a const, so it is a compile-time literal.
        /// </summary>
        public static class Grouping
        {
            public const string General = "General";
        }
    }
}
