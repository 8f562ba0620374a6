/*
 * Declares the identifiers for an inventory controller extension: its extension code, three
 * parameter keys for the detail view name, localization key and sort order, and a grouping name.
 * The class has no methods of its own; behaviour comes only from its base class and whatever reads
 * these keys. Each parameter key is built as the extension code, a dot and a short parameter code.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Generators.InventoryController {
    public class InventoryController : SboProvider, IInventoryController {

        #region Private Fields
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Private Fields

        #region Public Constructors
        public InventoryController() : base() { }
        #endregion Public Constructors

        #region IDs
        public static class IDs {
            #region ExtCode

            /// <summary>
            /// Prefix for every ExtParam key below.
            /// </summary>
            public const string ExtCode = "DEINCTRL";
            #endregion ExtCode

            #region Parameters
            // View Name
            public static readonly string ExtParamViewNameDetail = string.Format("{0}.{1}", IDs.ExtCode, "IC-VNDE");

            // Localization Key
            public static readonly string ExtParamLocalizationKeyDetail = string.Format("{0}.{1}", IDs.ExtCode, "IC-LKDE");

            // Order By
            public static readonly string ExtParamOrderbyDetail = string.Format("{0}.{1}", IDs.ExtCode, "IC-ORDE");
            #endregion Parameters
        }

        public static class Grouping {
            #region General
            public const string General = "General";
            #endregion General
        }
        #endregion IDs
    }
}
