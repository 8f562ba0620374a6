/*
 * Declares the default move-controller provider. The code here holds only group names, the two
 * usual constructors and the setting keys for its options; no move logic or query runs here.
 */
namespace Fensanix.Sbo.Logex.Data.Generators.MoveController
{
    using System.Reflection;
    using Foundation.Diagnostics;
    using Foundation.Collections;
    using Foundation.Data;
    using Foundation.Data.Sbo.BusinessObjects;
    using Foundation.Data.Sbo.Providers;
    using Foundation.Data.Sbo.Utilities;
    using Foundation;

    using Foundation.Data.Sbo;
    using Fensanix.Sbo.Logex.Data.Utilities;
    using Fensanix.Sbo.Logex.Data.Providers;

    
    public class DefaultMoveController : SboProvider, IMoveController
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Groups
		public static class Grouping
		{
			public const string General = "General";
			public const string AdHocMove = "AdHocMove";
			public const string PartialAdHocMoveOnBeasIntegration = "PartialAdHocMoveOnBeasIntegration";
		}
		#endregion

		#region Constructors & Destructors
		public DefaultMoveController()
            : base()
		{

		}

		/// <summary>
		/// Sets the inherited Connection; the parameterless constructor leaves it unset.
		/// </summary>
		public DefaultMoveController(TordeniaDbConnection conn)
			: base()
		{
			Connection = conn;
		}
		#endregion

		#region IDs
		public static class IDs
		{
			/// <summary>
			/// External code for the DefaultMoveController controller
			/// </summary>
			public const string ExtCode = "DEFMVCON";

			/// <summary>
			/// Each key joins ExtCode and an MC_ suffix with a dot, so each key contains an
			/// underscore, e.g. DEFMVCON.MC_AMMT. The free-stock suffix, MC_FFRST, is one letter
			/// longer than the others.
			/// </summary>
			public const string ExtParamAdHocMoveMultipleMoveTasks = ExtCode + ".MC_AMMT";
			public const string ExtParamTranslationKeyEmptyLocation = ExtCode + ".MC_TKEL";
			public const string ExtParamAlwaysScanProduct = ExtCode + ".MC_ASPT";
			public const string ExtParamPartialAdhocMoveType = ExtCode + ".MC_PAHMT";
			public const string ExtParamCustomViewName = ExtCode + ".MC_CVWN";
			public const string ExtParamViewOrderByClause = ExtCode + ".MC_VWOB";
            public const string ExtParamFreeStockFirst = ExtCode + ".MC_FFRST";
        }
		#endregion

    }

}
