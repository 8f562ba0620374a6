/*
 * Declares a container-management provider on the SboProvider base. The code here holds only the
 * two usual constructors and the setting keys it publishes; it reads no parameters and runs no
 * queries.
 */
namespace Fensanix.Sbo.Logex.Data.Generators.ContainerManagementController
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

    
    public class ContainerManagementController : SboProvider, IContainerManagementController
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Groups
		public static class Grouping
		{
			public const string General = "General";
		}
		#endregion

		#region Constructors & Destructors
		public ContainerManagementController()
            : base()
		{

		}

		/// <summary>
		/// Sets the inherited Connection; with the parameterless constructor, the caller has to
		/// assign it.
		/// </summary>
		public ContainerManagementController(TordeniaDbConnection conn)
			: base()
		{
			Connection = conn;
		}
		#endregion

		#region IDs
		public static class IDs
		{
			/// <summary>
			/// External code for the ContainerManagementController controller
			/// </summary>
			public const string ExtCode = "CMCONTR";

			/// <summary>
			/// The lower and upper keys come in pairs for volume, weight and price. Each key is
			/// ExtCode, a dot and the suffix, e.g. CMCONTR.CC-TLV.
			/// </summary>
			public const string ExtParamLowerTresholdVolume = ExtCode + ".CC-TLV";
			public const string ExtParamUpperTresholdVolume = ExtCode + ".CC-TUV";
			public const string ExtParamLowerTresholdWeight = ExtCode + ".CC-TLW";
			public const string ExtParamUpperTresholdWeight = ExtCode + ".CC-TUW";
			public const string ExtParamLowerTresholdPrice = ExtCode + ".CC-TLP";
			public const string ExtParamUpperTresholdPrice = ExtCode + ".CC-TUP";
			public const string ExtParamInRangeColor = ExtCode + ".CC-CIR";
			public const string ExtParamLowerColor = ExtCode + ".CC-CL";
			public const string ExtParamUpperColor = ExtCode + ".CC-CU";
			public const string ExtParamPurchaseReserveInvoicesAllowed = ExtCode + ".CC-PRIA";
			public const string ExtParamLeadTimeInDaysBetweenPortAndWarehouse = ExtCode + ".CC-LTPW";

			/// <summary>
			/// These two suffixes have no CC- prefix, which gives CMCONTR.COCSVCHP and
			/// CMCONTR.COCSVCHS.
			/// </summary>
			public const string ExtParamCsvCustomHeaderPurchase = ExtCode + ".COCSVCHP";
			public const string ExtParamCsvCustomHeaderSales = ExtCode + ".COCSVCHS";
		}
		#endregion

	}

}
