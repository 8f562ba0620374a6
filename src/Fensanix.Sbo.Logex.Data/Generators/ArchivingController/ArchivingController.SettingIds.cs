/*
 * Part of ArchivingController that holds only string constants: a grouping name, the extension
 * code, and parameter IDs written as that code, a dot and a short suffix. Other code refers to
 * these names, so changing a value changes the ID it refers to.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System;

namespace Fensanix.Sbo.Logex.Data.Generators.ArchivingController
{
	public partial class ArchivingController : IArchivingController, IDisposable
	{
		public static class Grouping
		{
			public const string General = "General";
		}

		public static class IDs
		{
			/// <summary>
			/// The parameter IDs below are written out in full rather than built from ExtCode, so
			/// changing ExtCode doesn't change them.
			/// </summary>
			public const string ExtCode = "ARCHCTRL";

			public const string ExtParamArchivingDatabase_OLD = "ARCHCTRL.AR-DB";
			public const string ExtParamUseSeparateDatabase = "ARCHCTRL.AR-SEPDB";
			public const string ExtParamDaysToKeepLive = "ARCHCTRL.AR-DAYSL";
			public const string ExtParamGeneralLookupAllowed = "ARCHCTRL.AR-GLA";
			public const string ExtParamSalesDeliveryPickListLookupAllowed = "ARCHCTRL.AC-SDPLA";
			public const string ExtParamTraceabilityReportLookupAllowed = "ARCHCTRL.AR-TRLA";
			public const string ExtParamMaxObjectsPerTransaction = "ARCHCTRL.AR-MOPT";
		}

	}
}
