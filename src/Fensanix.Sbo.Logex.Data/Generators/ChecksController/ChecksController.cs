/*
 * A controller that derives from SboProvider and implements IChecksController, holding only an
 * identifier constant class and a grouping name, with a constructor that does nothing.
 */
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Generators.ChecksController;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.Generators.ChecksController
{
    public class ChecksController : SboProvider, IChecksController
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class IDs
        {
            public const string ExtCode = "CCTRL";
            /// <summary>
            /// Built from ExtCode plus a dot, so its value is "CCTRL.CC-SGSI". It is static
            /// readonly rather than const, so it is computed once when the type initializes.
            /// </summary>
            public static readonly string ExtParamShowGlobalSSCCInformation =
                ExtCode + "." + "CC-SGSI";
        }

		public static class Grouping
        {
			public const string General = "General";
         }

        public ChecksController()
        {
        }
    }
}
