/*
 * Declares the production controller, an SboProvider exposed through IProductionController that
 * holds only construction, setting keys and a logger. The nested IDs class holds the extension
 * code and the keys of its extension parameters. Each parameter key is the extension code, a dot
 * and a short suffix, such as PRDCONTR.PRDC-UW for ExtParamUseWaste. Grouping names a single
 * group, General.
 */
using Fensanix.Foundation.Collections;
using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.Data.Generators.ProductionController
{
	public class ProductionController : SboProvider, IProductionController
	{
		#region Initialization

		public ProductionController()
		{
		}

		/// <summary>
		/// Takes a TordeniaDbConnection directly, so no cast is needed, unlike the providers that accept
		/// an SboConnection.
		/// </summary>
		public ProductionController(TordeniaDbConnection conn)
		{
			// Sets the inherited Connection property; the parameterless constructor leaves it
			// unset.
			Connection = conn;
		}

		#endregion Initialization

		#region Constants

		public static class Grouping
		{
			public const String General = "General";

		}

		public static class IDs
		{
			/// <summary>
			/// Each key below repeats this value as a literal prefix rather than building on it, so
			/// renaming it does not update them.
			/// </summary>
			public const String ExtCode = "PRDCONTR";

			public const String ExtParamUseWaste = "PRDCONTR.PRDC-UW";

			public const String ExtParamConfirmQty = "PRDCONTR.PRDC-CQ";

			public const String ExtParamMoveToProdLineFromRest = "PRDCONTR.PC-MR";

			public const String ExtParamAllowStartingOnProductionReceiptFlow = "PRDCONTR.PC-ASPR";

            public const String ExtParamAutoMoveAllLinkedItemsToBom = "PRDCONTR.PC-AMLI";

            public const String ExtParamAutoFillConsumedQtyFromPreparedQty = "PRDCONTR.PC-AFPQ";

            public const String ExtParamSplitQtyInLogUnitsOfItemDefQtyOnLogUnit = "PRDCONTR.PC-SQLU";

            public const String ExtParamSkipConsumtionScreenOnFlowForLinkedComponents = "PRDCONTR.PC-SCSL";

            public const String ExtParamProceedWithCurrentProductionOrderOnProductionReceiptFlow = "PRDCONTR.PC-CCPR";

            public const string ExtParamHideMoveAllItemButtons = "PRDCONTR.PC_HMIB";

            public const string ExtParamAllowEditWasteOnProductionManager = "PRDCONTR.PC_EWPM";

            public const String ExtParamPrintLabelsForOpenPartialWeighingsOptions = "PRDCONTR.PC_PLPW";

            public const String ExtParamStockRowsOnStopLimitation = "PRDCONTR.PC_SRLS";

            public const string ExtParamAutomaticallyCloseProdutionsOrdersOnCompletion = "PRDCONTR.PC-ACOC";

			public const String ExtParamIntegrationSPRemoveLocks = "PRDCONTR.PC-ISRL";

			public const String ExtParamIntegrationSPGetItemsToConsume = "PRDCONTR.PC-ISIC";

			public const String ExtParamAllowClosingProdutionsOrdersFromSAP = "PRDCONTR.PC-CPOFS";
		}

		#endregion Constants

		#region Logging

		/// <summary>
		/// In the static initializer, reflection resolves the declaring type as
		/// ProductionController, so log entries are attributed to this class without naming it in
		/// code.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		#endregion Logging
	}
}
