namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	/// <summary>
	/// Enum for identifying the reports that are called from
	/// the form.
	/// </summary>
	public enum SelectReportType
	{
		/// <summary>
		/// Purchase logistic unit reports
		/// </summary>
		PurchaseLUReports = 1,
		/// <summary>
		/// Purchase delivery note reports
		/// </summary>
		PurchaseDeliveryNoteReports = 2,
		/// <summary>
		/// Sales logistic unit reports
		/// </summary>
		SalesLUReports = 4,
		/// <summary>
		/// Sales delivery note reports
		/// </summary>
		SalesDeliveryNoteReports = 8,
		/// <summary>
		/// Item labels
		/// </summary>
		ItemLabel = 16,
		/// <summary>
		/// Production labels
		/// </summary>
		ProductionLabel = 32,
		/// <summary>
		/// Sales shipping reports
		/// </summary>
		TordeniaSalesShippingReports = 64,
		/// <summary>
		/// Reports fed with DocEntry start and DocEntry end parameters or
		/// for all open pick lists
		/// </summary>
		PickListReports = 128,
		/// <summary>
		/// Item and logistic identifier reports for master data
		/// </summary>
		MasterLUReports = 256,

		/// <summary>
		/// From here the values go on doubling, as in the members above. Each kind holds its own
		/// bit, so kinds can be combined with OR. For example, ItemLabel | ProductionLabel gives
		/// 48. New members need the next free power of two, which after 32768 is 65536.
		/// </summary>
		KPIPickItemTime = 512, 

		KPIMidalinTimePicking = 1024, 

		KPILinesPerPicker = 2048, 

		KPISumDeliveries = 4096, 

		KPITimeManagment = 8192,

		PickingForProductionLabel = 16384,

		WeighOrder = 32768
	}
}
