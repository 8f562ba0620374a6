/*
 * Enumerates the external message types. Only the first member has an explicit value, 1, and each
 * later member counts up from it, so TordeniaWeighOrder is 30 and
 * TordeniaCycleCountSelectLocations is 36. Inserting or reordering members renumbers every member
 * after the change. No member is 0, which is the default value of the enum.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Externalntegration
{
	/// <summary>
	/// ExternalMessageTypes items enumeration.
	/// </summary>
	public enum ExternalMessageTypes
	{
		CreatePicklistProposal = 1,
		TordeniaAuditTrailSearch,
		CreateTordeniaAdvanceInventoryLocking,
		TordeniaLockedQuantity,
		TordeniaContainerManagement,
		TordeniaReserveInvoicesFromPickLists,
		TordeniaGeneratedPickListProposal,
		TordeniaCycleCountTordeniaSerialNumbers,
		TordeniaGoogleMapsRoute,
		TordeniaInventoryReport,
		TordeniaKPIReportSelectionCriteria,
		TordeniaManualInterfacing,
		TordeniaMove,
		TordeniaMoveOrder,
		TordeniaOpenASNLines,
		TordeniaOpenDocumentsReport,
		TordeniaPickListProposal,
		TordeniaPickList,
		TordeniaPicklistProposalManager,
		TordeniaOpenSalesOrder,
		TordeniaProductionOrderStepList,
		TordeniaRouteTemplate,
		TordeniaRouteDetail,
		TordeniaRouteDetailCustomerDetails,
		TordeniaCycleCountProcessing,
		TordeniaSerialNumberPoolManagement,
		TordeniaStockAllocation,
		TordeniaWaveWorkload,
		TordeniaThreePLInvoicingSelectionCriteria,
		TordeniaWeighOrder,
		TordeniaOseForm,
		TordeniaTraceability,
		TordeniaProductionOverview,
		TordeniaCreateRoutePlanning,
		TordeniaInterfaceMonitor,
		TordeniaCycleCountSelectLocations
	}
}
