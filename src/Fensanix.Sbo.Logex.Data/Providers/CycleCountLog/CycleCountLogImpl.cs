/*
 * Defines the operations for cycle count logs and supplies an implementation of them that does no
 * work. The interface extends ISboProvider, so every implementation is also an SBO provider with a
 * connection. CycleCountLogImplEmpty keeps the connection it is given and answers every call with
 * a fixed value, so callers can run the same code whether or not logging is active.
 */
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers.CycleCountLog
{
    /// <summary>
    /// Contract for cycle count logging: the job-name members, adding logs and log lines, status
    /// updates, queries by location and status, discarding a log and setting the full pallet count.
    /// </summary>
    internal interface ICycleCountLogImpl : ISboProvider
	{
	    bool GetJobNameFieldVisibility();
	    string GetJobName(string userName, string jobName);


        bool AddLogForLocationsIfNeeded( ICollection<string> locations, bool withTask, string jobName );
		bool UpdateLogsStatus( ICollection<string> locations, TordeniaCycleCountLogStatusCodes status );

		bool AddLogLinesIfNeeded( string location, ICollection<CycleCountInventoryItemInfo> cycleCountInventoryItemInfos, int cycleCountKey, string deviceID );
		bool UpdateLogsAfterProcessingCycleCount( ICollection<CycleCountInventoryItemInfo> cycleCountInventoryItemInfos );

		List<TordeniaCycleCountLog> GetLogsForLocations( ICollection<string> locations, bool addLines, ICollection<TordeniaCycleCountLogStatusCodes> statuses );
		bool DiscardLogForLocation( string location );

		bool SetFullPalletCountForLogBeforeExecutingCount( string location, int? fullPalletCount );
    }

    /// <summary>
    /// Every bool member returns false, GetJobName returns null and GetLogsForLocations returns an
    /// empty list, whatever the arguments.
    /// </summary>
    internal class CycleCountLogImplEmpty : SboProvider, ICycleCountLogImpl
	{
		private CycleCountLogImplEmpty( TordeniaDbConnection conn, TordeniaCycleCountLogProvider tordeniaCycleCountLogProvider )
		{
			Connection = conn;
		}

		/// <summary>
		/// The constructor is private, so instances are only made here, and each call builds a new
		/// object.
		/// </summary>
		public static ICycleCountLogImpl GetInstance( TordeniaDbConnection conn, TordeniaCycleCountLogProvider tordeniaCycleCountLogProvider )
		{
			return new CycleCountLogImplEmpty( conn, tordeniaCycleCountLogProvider );
		}

	    public bool GetJobNameFieldVisibility()
	    {
	        return false;
	    }

        public string GetJobName(string userName, string jobName)
        {
            return null;
        }

        public bool AddLogForLocationsIfNeeded(ICollection<string> locations, bool withTask, string jobName)
		{
			return false;
		}

		public bool UpdateLogsStatus(ICollection<string> locations, TordeniaCycleCountLogStatusCodes status)
		{
			return false;
		}

		public bool AddLogLinesIfNeeded(string location, ICollection<CycleCountInventoryItemInfo> cycleCountInventoryItemInfos, int cycleCountKey, string deviceID)
		{
			return false;
		}

		public bool UpdateLogsAfterProcessingCycleCount(ICollection<CycleCountInventoryItemInfo> cycleCountInventoryItemInfos)
		{
			return false;
		}

		public List<TordeniaCycleCountLog> GetLogsForLocations(ICollection<string> locations, bool addLines, ICollection<TordeniaCycleCountLogStatusCodes> statuses)
		{
			// A new list is returned on each call, so a caller can add to it without affecting
			// later results.
			return new List<TordeniaCycleCountLog>();
		}

		public bool DiscardLogForLocation(string location)
		{
			return false;
		}

		public bool SetFullPalletCountForLogBeforeExecutingCount(string location, int? fullPalletCount)
		{
			return false;
		}

		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
