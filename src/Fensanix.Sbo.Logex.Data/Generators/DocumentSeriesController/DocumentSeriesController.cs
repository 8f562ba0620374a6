/*
 * Declares a document-series provider that gets its data access from SboProvider and is exposed
 * through IDocumentSeriesController. A connection can be passed at construction or assigned later
 * through the inherited Connection property. Its lookup method, as written, returns null for any
 * parameters, object type and item code.
 */
using Fensanix.Foundation.Collections;
using System;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;



namespace Fensanix.Sbo.Logex.Data.Generators.DocumentSeriesController
{
	public class DocumentSeriesController : SboProvider, IDocumentSeriesController
	{
		#region Initialization

		public DocumentSeriesController()
		{
		}

		public DocumentSeriesController(Fensanix.Foundation.Data.Sbo.SboConnection conn)
		{
			Connection = conn;
		}

		#endregion

		#region Constants

		public static class Grouping
		{
			public const string General = "General";
		}

		public static class IDs
		{
			/// <summary>
			/// Being a compile-time constant, it can be used in attribute arguments and switch
			/// cases without creating an instance.
			/// </summary>
			public const string ExtCode = "DEDOCSER";
		}

		#endregion

		#region Logging

		private static readonly Fensanix.Foundation.Diagnostics.ILog s_log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		#endregion

		

		#region Public methods

		public Int32? GetDocumentSeries(TordeniaDictionary<String, TordeniaParameterValue> parameters, String objectType, String firstItemCode)
		{
			return default(Int32?);
		}

        

		#endregion Public methods
	}
}
