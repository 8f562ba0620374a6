/*
 * Declares the internal provider for cycle count logs, extending ISboProvider. It adds logs for
 * storage locations and lines for counted inventory items, updates log status, discards a
 * location's log, and reads logs back. Locations are passed as string codes throughout.
 */
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;

namespace Fensanix.Sbo.Logex.Data.Providers.CycleCountLog
{
    internal interface ICycleCountLogImpl : ISboProvider
    {
        bool GetJobNameFieldVisibility();
        string GetJobName(string userName, string jobName);
        bool AddLogForLocationsIfNeeded(ICollection<string> locations, bool withTask, string jobName);
        bool UpdateLogsStatus(ICollection<string> locations, TordeniaCycleCountLogStatusCodes status);
        bool AddLogLinesIfNeeded(string location, ICollection<CycleCountInventoryItemInfo> cycleCountInventoryItemInfos, int cycleCountKey, string deviceID);
        bool UpdateLogsAfterProcessingCycleCount(ICollection<CycleCountInventoryItemInfo> cycleCountInventoryItemInfos);
        bool DiscardLogForLocation(string location);
        /// <summary>
        /// addLines lets the caller choose whether returned logs include their lines. statuses is a
        /// collection, so several status codes can be passed in one call.
        /// </summary>
        List<TordeniaCycleCountLog> GetLogsForLocations(ICollection<string> locations, bool addLines, ICollection<TordeniaCycleCountLogStatusCodes> statuses);
        /// <summary>
        /// fullPalletCount is nullable, so a log can be given no full pallet count at all.
        /// </summary>
        bool SetFullPalletCountForLogBeforeExecutingCount(string location, int? fullPalletCount);
    }
}
