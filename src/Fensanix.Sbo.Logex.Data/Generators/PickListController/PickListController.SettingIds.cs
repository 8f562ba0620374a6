/*
 * Holds the IDs part of the partial PickListController. It defines the external code, the setting
 * keys for picking, packing messages and cart preparation, and an enum of parameter types. Each
 * key is ExtCode joined to a short suffix by a dot. Because these are const strings, their values
 * are compiled into the code that uses them, so a change means rebuilding that code.
 */
namespace Fensanix.Sbo.Logex.Data.Generators.PickListController
{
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

    
    public partial class PickListController : SboProvider, IPickListController
	{

		#region IDs
		/// <summary>
		/// This is the prefix of every key below, so changing it changes all of the keys.
		/// </summary>
		public static class IDs
		{
			/// <summary>
			/// External code for the PickListController controller
			/// </summary>
			public const string ExtCode = "DPLCONTR";

			/// <summary>
			/// Most suffixes use a dash, e.g. DPLCONTR.PC-CNIRI, but five use an underscore, e.g.
			/// DPLCONTR.PC_IPTI. The separator is part of the key string.
			/// </summary>
			public const string ExtParamCopyNonInventoryItemsToResInv = ExtCode + ".PC-CNIRI";
			public const string ExtParamPickItemsOrderBy = ExtCode + ".PC-PIOB";
			public const string ExtParamStockOrderBy = ExtCode + ".PC-SOB";
			public const string ExtParamEnterReasonWhenSkippingFirstLocationAdHocPicking = ExtCode + ".PC-ERSFL";
			public const string ExtParamAllowMultipleCustomersOnSSCC = ExtCode + ".PC-AMCS";
			public const string ExtParamAutoFillInQuantityForPackingTypes = ExtCode + ".PC-AFQ";
			public const string ExtParamWaveOrderBy = ExtCode + ".PC-WOB";
			public const string ExtParamAutoSelectWave = ExtCode + ".PC-ASW";
			public const string ExtParamAutoSelectItri = ExtCode + ".PC-ASI";
			public const string ExtParamAllowToIdentifySSCCToPickOn = ExtCode + ".PC-AISP";
			public const string ExtParamAllowToSelectItemToPick = ExtCode + ".PC-ASIP";
			public const string ExtParamConsolidateItemsToPick = ExtCode + ".PC-CITP";
			public const string ExtParamDisableSelectionOfItems = ExtCode + ".PC-DSI";
			public const string ExtParamAdHocAlternateItem = ExtCode + ".PC-AAI";
			public const string ExtParamRoutePickingPickListOrderBy = ExtCode + ".PC-POROB";
			public const string ExtParamAllowAllGoodsPickedConfirm = ExtCode + ".PC-AAGPC";
			public const string ExtParamAutoMoveSSCCOnCustomerCollect = ExtCode + ".PC-AMSCC";

			public const string ExtParamAllowCycleCountOfOriginalPickLocationOnAlternatePicking = ExtCode + ".PC-CCOL";
			
			public const string ExtParamLockWaveByZoneUserForZonePicking = ExtCode + ".PC-LWZU";
			public const string ExtParamOnlyShowCompletelyUnlockedWavesOnZonePicking = ExtCode + ".PC-OSUW";

			/// <summary>
			/// These two interval keys and the three ad hoc keys after them are the only ones with
			/// PC_; every other key uses PC-.
			/// </summary>
			public const string ExtParamMsgItemIsPickedTimeInterval = ExtCode + ".PC_IPTI";
			public const string ExtParamPackingMsgPickPackRemarksTimeInterval = ExtCode + ".PC_PPTI";

			public const string ExtParamPickFromBulkForAdhocPicking = ExtCode + ".PC_PBAH";
			public const string ExtParamChooseDockAdhocPicking = ExtCode + ".PC_CDAP";
			public const string ExtParamMoveableLocationAdhocPicking = ExtCode + ".PC_MLAP";
			public const string ExtParamKeepPickingSameItemForAdhocPicking = ExtCode + ".PC-KPSI";
			public const string ExtParamKeepPickingSameLocationForPicking = ExtCode + ".PC-KPSL";
			public const string ExtParamAutoFillInitialQuantityAdHocPicking = ExtCode + ".PC-AHIQ";
			public const string ExtParamShowLockedQuantityForLineAlternatePicking = ExtCode + ".PC-SLSA";

			public const string ExtParamAutomaticSelectionOfMoveableLocation = ExtCode + ".PC-ASML";
			public const string ExtParamAdHocPickOnlyWithSSCC = ExtCode + ".PC-AHPWS";
			public const string ExtParamAllowToCreateMasterSSCC = ExtCode + ".PC-ACMS";
			public const string ExtParamPickingForceScanSSCCOnItemPicking = ExtCode + ".PC-PFSS";
			public const string ExtParamAutoFillInQuantityForNoPackingTypes = ExtCode + ".PC-AFQN";
			public const string ExtParamMultiPickingSetMovableLocationAtStart = ExtCode + ".PC-MSMS";
			public const string ExtParamSkipIdentifyLocationScreen = ExtCode + ".PC-SILS";
			public const string ExtParamMultiPickingAllowToSelectWave = ExtCode + ".PC-MASW";
			/// <summary>
			/// Some suffixes are prefixes of others: PC-PIOB of PC-PIOBS, PC-AFQ of PC-AFQN and
			/// PC-ASI of PC-ASIP. Only a whole-key comparison tells them apart.
			/// </summary>
			public const string ExtParamPickItemsOrderByCustomSP = ExtCode + ".PC-PIOBS";
			public const string ExtParamOnlyPickOn1SSCC = ExtCode + ".PC-OP1S";
			public const string ExtParamOnlyCreateReplenishmentOrdersAfterPicking = ExtCode + ".PC-CRAP";
			public const string ExtParamAdHocFunctionNameForGettingLocations = ExtCode + ".PC-AFGL";
			public const string ExtParamAdHocFunctionNameForGettingLocationSequence = ExtCode + ".PC-AFLS";
			public const string ExtParamAdHocViewNameForGettingProducts = ExtCode + ".PC-AVGP";
			public const string ExtParamMakePickListReadyForSelectedLine = ExtCode + ".PC-MPRS";
			public const string ExtParamBoxPickSetMoveableLocationAtStart = ExtCode + ".PC-BPSMS";
			public const string ExtParamBoxPickSkipIdentifyLocationScreen = ExtCode + ".PC-BPSL";
			public const string ExtParamAllowMultipleMoveableLocations = ExtCode + ".PC-BPMML";

			public const string ExtParamPrepareCartsWaveViewName = ExtCode + ".PC-PCWV";
			public const string ExtParamPrepareCartsWaveOrderBy = ExtCode + ".PC-PCWO";
			public const string ExtParamPrepareCartsPickListOrderBy = ExtCode + ".PC-PCPO";

			public const string ExtParamSelectWaveViewName = ExtCode + ".PC-SWVN";

			public const string ExtParamAlternatePickingForceFirstBatch = ExtCode + ".PC-AFFB";
			public const string ExtParamExpressAdhocPicking = ExtCode + ".PC-EAHP";
			public const string ExtParamShowStockForLocation = ExtCode + ".PC-SSFL";
			public const string ExtParamAllowSelectDestinationLocation = ExtCode + ".PC-ASDL";
			public const string ExtParamAllowAlternateStockToPickFromBulkLocations = ExtCode + ".PC-AASPB";

			/// <summary>
			/// The values are set explicitly and skip from 2 to 10, so Packing is 10, not 3.
			/// Casting an integer such as 3 to this enum does not fail; it gives an unnamed value.
			/// </summary>
			public enum ExtensionParameterType
			{
				/// <summary>
				/// Because Default is 0, a field of this enum type that is never assigned reads as
				/// Default.
				/// </summary>
				Default = 0,
				AdHoc = 1,
				ZonePicking = 2,
				Packing = 10
			}

		}
		#endregion
	}

}
