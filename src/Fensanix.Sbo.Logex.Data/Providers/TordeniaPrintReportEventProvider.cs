using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	/// <summary>
	/// Data provider for the <see cref="TordeniaPrintReportEvent"/>.
	/// </summary>
	/// <seealso cref="TordeniaDataInternalKeyProvider{T}"/>
	public class TordeniaPrintReportEventProvider : TordeniaDataInternalKeyProvider<TordeniaPrintReportEvent>
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region CONSTRUCTORS

		/// <summary>
		/// Initializes a new instance of the <see cref="TordeniaPrintReportEventProvider"/> class.
		/// </summary>
		public TordeniaPrintReportEventProvider()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TordeniaPrintReportEventProvider"/> class.
		/// </summary>
		/// <param name="conn">The conn.</param>
		public TordeniaPrintReportEventProvider(TordeniaDbConnection conn)
		{
			// The parameterless constructor leaves Connection unset here, so queries need it
			// assigned first.
			this.Connection = conn;
		}

		#endregion CONSTRUCTORS

		#region PUBLIC METHODS

		/// <summary>
		/// Gets all print report events.
		/// </summary>
		/// <returns>Collection of <see cref="TordeniaPrintReportEvent"/></returns>
		public Collection<TordeniaPrintReportEvent> GetAllPrintReportEvents()
		{
			Collection<TordeniaPrintReportEvent> events = new Collection<TordeniaPrintReportEvent>();

			// Null filter arguments load every print report event; with no rows the empty
			// collection is returned.
			TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, this.Connection, typeof(TordeniaPrintReportEvent), null, null, false, events);

			return events;
		}

		/// <summary>
		/// Gets print report events for given report code
		/// </summary>
		/// <param name="reportKey">Report code</param>
		/// <returns>Collection of  Key</returns>
		public Collection<int> GetPrintEventsForReport(int reportKey)
		{
			s_log.DebugFormat("Getting print event for report with code '{0}'", reportKey);

			Collection<int> printEvents = new Collection<int>();

			// The report key is formatted with the database culture so the query text matches what
			// the ERP database expects.
			string cmd = SboCommands.GetQueryGetPrintEventsForReport(reportKey, Connection.DbCultureInfo);

			// The using block disposes the recordset even when reading a row throws, so the
			// ERP-side object is not left open.
			using (var recordset = SboRecordsetHelper.RunQuery(s_log, cmd, Connection, null))
			{
				while (!recordset.EoF)
				{
					// Each row must expose an "InternalKey" column convertible to int; the keys
					// come back in the order the query returns them.
					printEvents.Add(recordset.GetTypedValue<int>("InternalKey"));
					// Advance on every pass; without MoveNext the EoF check never turns true and
					// the loop never ends.
					recordset.MoveNext();
				}
			}

			return printEvents;
		}

		#endregion PUBLIC METHODS
	}
}
