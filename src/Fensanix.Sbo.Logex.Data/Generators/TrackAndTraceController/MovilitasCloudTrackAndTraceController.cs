/*
 * Holds data classes for a nested traceability structure and a track-and-trace controller that
 * decommissions serial numbers. The structure nests GLN, master SSCCs, sub SSCCs, lots and serial
 * numbers, and APIResult carries a message. DecommisionSerialNumbers queries the serial numbers
 * for a goods issue through the shared SboCommands queries. It returns true only when that query
 * yields at least one row, because the private parameterless overload always returns true.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.TrackAndTraceController
{
    /// <summary>
    /// Top level of the hierarchy: a GLN with its master SSCCs.
    /// </summary>
    public class APIHierarchy
    {
        public string GLN { get; set; }
        public IList<APIMasterSSCC> Content { get; set; }
    }
    public class APIMasterSSCC
    {
        public string MasterSSCC { get; set; }
        public IList<APISubSSCC> MasterContent { get; set; }
    }
    public class APISubSSCC
    {
        public string SubSSCC { get; set; }
        public IList<APILOT> SubContent { get; set; }
    }
    /// <summary>
    /// A lot holds its GTIN, dates as strings and the serial numbers with their status.
    /// </summary>
    public class APILOT
    {
        public string GTIN { get; set; }
        public string Lot { get; set; }
        public string ExpDate { get; set; }
        public string ManDate { get; set; }
        public IList<APISerialNumber> SerialNumbers { get; set; }
    }

    public class APISerialNumber
    {
        public string SerialNumber { get; set; }
        public string Status { get; set; }
    }
    public class APIResult
    {
        public string message { get; set; }
    }
    public class MovilitasCloudTrackAndTraceController : SboProvider, ITrackAndTraceController
    {
        public MovilitasCloudTrackAndTraceController()
        {
        }

        public MovilitasCloudTrackAndTraceController(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// This class contains all the grouping names used in this class.
        /// </summary>
        public static class Grouping
        {
            /// <summary>
            /// General
            /// </summary>
            public const string General = "General";
        }

        /// <summary>
        /// This class contains all the IDs used in this class.
        /// </summary>
        public static class IDs
        {
            /// <summary>
            /// The extension code.
            /// </summary>
            public const string ExtCode = "MCTATCTR";

            /// <summary>
            /// The API url parameter.
            /// </summary>
            public const string ExtParamApiUrl = "MCTATCTR.TT-APIU";
        }

        private static bool DecommisionSerialNumbers()
        {
            return true;
        }

        /// <summary>
        /// Returns false exactly when GetSerialNumbers finds no rows and so returns null.
        /// </summary>
        public bool DecommisionSerialNumbers(TordeniaDictionary<string, TordeniaParameterValue> parameters, int goodsIssueDocEntry, TordeniaDbConnection conn)
        {
            List<string> serialNumbers = GetSerialNumbers(goodsIssueDocEntry, conn);
            return serialNumbers != null && DecommisionSerialNumbers();
        }

        /// <summary>
        /// Reads the SerialNumber column of every row returned for the goods issue.
        /// </summary>
        private static List<string> GetSerialNumbers(int goodsIssueDocEntry, TordeniaDbConnection conn)
        {
            List<string> result = null;
            string query = SboCommands.GetSerialNumbersToDecommission(goodsIssueDocEntry, conn.DbTool);
            using (ISboRecordset sboResultSet = SboRecordsetHelper.RunQuery(s_log, query, conn, null))
            {
                // With no rows the result stays null rather than an empty list, which the public
                // overload uses as its failure signal.
                if (!sboResultSet.EoF)
                {
                    result = new List<string>();
                    while (!sboResultSet.EoF)
                    {
                        result.Add(sboResultSet.GetTypedValue<string>("SerialNumber"));
                        sboResultSet.MoveNext();
                    }
                }
            }
            return result;
        }
    }
}
