/*
 * Declares the sales return generator, an SboProvider exposed through ISalesReturnGenerator, along
 * with its extension code SRGEN, one setting key and a logger. An SboConnection can be passed at
 * construction to set the inherited Connection.
 */
using Fensanix.Foundation.Collections;
using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;



namespace Fensanix.Sbo.Logex.Data.Generators.SalesReturnGenerators
{
	public class SalesReturnGenerator : SboProvider, ISalesReturnGenerator
	{
		#region Initialization

		public SalesReturnGenerator()
		{
		}

		public SalesReturnGenerator(Fensanix.Foundation.Data.Sbo.SboConnection conn)
		{
			Connection = conn;
		}

		#endregion

		#region Constants

		public static class Grouping
		{
			public const String General = "General";
		}

		public static class IDs
		{
			public const String ExtCode = "SRGEN";

			/// <summary>
			/// Made of the extension code, a dot and a suffix, the same key pattern used for the
			/// other extension parameters in this module.
			/// </summary>
			public const String ExtParamForceMonoLotPallet = "SRGEN.SRG-FMP";
		}

		#endregion

		#region Logging

		private static readonly Fensanix.Foundation.Diagnostics.ILog s_log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

	    #endregion Logging
	}
}
