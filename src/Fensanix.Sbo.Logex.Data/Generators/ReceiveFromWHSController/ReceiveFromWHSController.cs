/*
 * Declares a controller that derives from SboProvider and implements IReceiveFromWHSController,
 * with a class logger, a grouping name and parameter IDs that all share one extension code prefix.
 * It can be built with the default base setup or given a specific database connection.
 */
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.Generators.ReceiveFromWHSController
{
    public class ReceiveFromWHSController : SboProvider, IReceiveFromWHSController
    {


        #region fields
        /// <summary>
        /// One logger is shared by all instances and named after the declaring type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion fields


        public static class Grouping
        {
            public const string General = "General";
        }

        public static class IDs
        {
            public const string ExtCode = "RFWCONTR";
            /// <summary>
            /// Each parameter ID joins ExtCode, a dot and a suffix, giving for example
            /// "RFWCONTR.RFW-VN".
            /// </summary>
            public const string ExtParamRemarksViewName = ExtCode + ".RFW-VN";
            public const string ExtParamLineRemarksViewName = ExtCode + ".RFW-LVN";
            public const string ExtParamMoveAllItemsIn1StockTransfer = ExtCode + ".RFW-MI1T";
        }



        #region constructors

        /// <summary>
        /// ReceiveFromWHSController default constructor
        /// </summary>
        public ReceiveFromWHSController() : base()
        {
        }

        /// <summary>
        /// ReceiveFromWHSController constructor for specific DB connection
        /// </summary>
        /// <param name="conn"></param>
        public ReceiveFromWHSController(TordeniaDbConnection conn) : base()
        {
            // This runs after the parameterless base constructor, so the supplied connection is
            // the one left in Connection.
            this.Connection = conn;
        }

        #endregion constructors

    }
}
