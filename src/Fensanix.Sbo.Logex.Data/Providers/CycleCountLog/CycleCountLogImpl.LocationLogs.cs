/*
 * Records and advances cycle-count logs per storage location, reading and saving them through a
 * log provider and the base class's connection. Each public method that writes opens its own
 * transaction scope and enlists the connection, so its reads and saves commit or roll back
 * together. A log moves New → PartiallyCounted → Counted → PartiallyProcessed → Closed, with
 * Removed and Discarded as side exits, and UpdateLogsStatus only moves logs from the one status
 * allowed before each target. Count results become lines on the PartiallyCounted log, tagged by
 * whether they came from a plain count or a count registration. Processing later appends
 * differences to matching lines and closes them once covered, and most reads go through
 * GetLogsForLocations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.Providers.CycleCountLog
{
    internal class CycleCountLogImpl : SboProvider, ICycleCountLogImpl
    {
        #region Private Fields

        /// <summary>
        /// Base-type tag for lines from a plain cycle count; their BaseEntry holds the cycle count
        /// key passed in by the caller.
        /// </summary>
        private const string BaseTypeCycleCount = "TORDENIA_CYCO";
        /// <summary>
        /// Base-type tag for lines tied to a count registration; their BaseEntry holds a
        /// registration key, which later matching and discarding compare against.
        /// </summary>
        private const string BaseTypeCycleCountRegistration = "TORDENIA_CCRE";

        /// <summary>
        /// Shared by every method here to create, query and save logs and their lines.
        /// </summary>
        private readonly TordeniaCycleCountLogProvider m_tordeniaCycleCountLogProvider;

        /// <summary>
        /// Static logger handed to every provider and record-set query.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        #endregion

        #region Constructors

        /// <summary>
        /// Only reachable through GetInstance; the connection is stored in the base class
        /// Connection property used for all queries, escaping culture and the job-name user.
        /// </summary>
        private CycleCountLogImpl(TordeniaDbConnection conn, TordeniaCycleCountLogProvider tordeniaCycleCountLogProvider)
        {
            Connection = conn;
            m_tordeniaCycleCountLogProvider = tordeniaCycleCountLogProvider;
        }

        #endregion

        #region Public Methods

        public static ICycleCountLogImpl GetInstance(TordeniaDbConnection conn, TordeniaCycleCountLogProvider tordeniaCycleCountLogProvider)
        {
            return new CycleCountLogImpl(conn, tordeniaCycleCountLogProvider);
        }
        
        /// <summary>
        /// Always true, so the job name field is always shown.
        /// </summary>
        public bool GetJobNameFieldVisibility()
        {
            return true;
        }

        public string GetJobName(string userName, string jobName)
        {
            return GenerateJobName(userName, jobName);
        }
        
        /// <summary>
        /// The ?? binds looser than +, so the whole user-and-timestamp string is the fallback: with
        /// jobName null and user "u1" the result is "u1_" followed by the local time in
        /// yyyyMMdd_HHmmss_fff form. An empty jobName is not null and is returned unchanged.
        /// </summary>
        public static string GenerateJobName(string userName, string jobName = null)
        {
            return jobName ?? userName + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff");
        }
        
        /// <summary>
        /// Creates a New log for each given location that has no New or PartiallyCounted log yet.
        /// Returns true only if at least one log was created, and false for a null or empty list or
        /// when every location already has an open log. Locations whose logs are Counted or later
        /// do not block a new log.
        /// </summary>
        public bool AddLogForLocationsIfNeeded(ICollection<string> locations, bool withTask, string jobName)
        {
            var returnValue = false;

            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Enlisting ties the provider's reads and saves to the ambient transaction;
                // without it they would run outside the scope and not roll back with it.
                Connection.EnlistTransaction(Transaction.Current);

                if (locations != null && locations.Count > 0)
                {
                    var locationsHavingExistingLogs = GetLocationsHavingLogs(locations, new[]
                    {
                        TordeniaCycleCountLogStatusCodes.New, TordeniaCycleCountLogStatusCodes.PartiallyCounted
                    });
                    var locationsNotHavingExistingLogs = locations.Where(x => !locationsHavingExistingLogs.Contains(x)).ToList();
                    if (locationsNotHavingExistingLogs.Count > 0)
                    {
                        // Generated once so that every log created in this call shares the same
                        // job name, taken from the connection string's user when none is given.
                        var sharedJobName = GetJobName(Connection.ConnectionStringObject.UserName, jobName);
                        foreach (var locationNotHavingExistingLogs in locationsNotHavingExistingLogs)
                        {
                            var newLog = m_tordeniaCycleCountLogProvider.GetNewBO();
                            // Setting New does not stamp StartDateTime; that happens only on the
                            // move to PartiallyCounted.
                            SetLogStatus(newLog, TordeniaCycleCountLogStatusCodes.New);
                            newLog.Location = locationNotHavingExistingLogs;
                            newLog.JobName = sharedJobName;
                            newLog.WithTask = withTask;
                            m_tordeniaCycleCountLogProvider.AddBO(newLog);
                        }

                        returnValue = true;
                    }
                }

                // Completed even when nothing was added; an exception thrown earlier skips this,
                // and disposing the scope then rolls the work back.
                transactionScope.Complete();
            }

            return returnValue;
        }

        // Returns the locations having logs with the requested status.
        private List<string> GetLocationsHavingLogs(ICollection<string> locationsToCheck, ICollection<TordeniaCycleCountLogStatusCodes> statuses)
        {
            // Lines are not loaded, since only the Location of each log is needed.
            return GetLogsForLocations(locationsToCheck, false, statuses).Select(x => x.Location).ToList();
        }

        /// <summary>
        /// Builds a WHERE clause of Location IN (locations), plus Status IN (statuses) when
        /// statuses has entries; a null or empty status list matches any status. Statuses are
        /// compared by enum name, so the locations {"A1","B2"} with {New} select logs at A1 or B2
        /// whose Status is "New". addLines decides whether each log comes back with its lines.
        /// </summary>
        public List<TordeniaCycleCountLog> GetLogsForLocations(ICollection<string> locations, bool addLines, ICollection<TordeniaCycleCountLogStatusCodes> statuses)
        {
            string whereClause = SqlCommandHelper.EscapeColumnName("Location") +
                                 " IN (" + SqlCommandHelper.FormatAndEscapeColumnValue(locations, Connection.DbCultureInfo) + ")";
            if (statuses != null && statuses.Count > 0)
            {
                whereClause += " AND " + SqlCommandHelper.EscapeColumnName("Status") +
                               " IN (" + SqlCommandHelper.FormatAndEscapeColumnValue(statuses.Select(x => x.ToString()).ToList(), Connection.DbCultureInfo) + ")";
            }
    
            return m_tordeniaCycleCountLogProvider.GetBOsByWhereClause(s_log, whereClause, null, 0, false, addLines).ToList();
        }

        // Returns the first log found by the search criteria, if found any, null otherwise.
        private TordeniaCycleCountLog GetLogForLocation(string location, bool addLines, ICollection<TordeniaCycleCountLogStatusCodes> statuses)
        {
            // Which log counts as first depends on the provider's order, because the query sets no
            // ordering.
            var logs = GetLogsForLocations(new[] {location}, addLines, statuses);
            return logs.Count > 0 ? logs[0] : null;
        }

        /// <summary>
        /// Moves every log at the given locations from the single status allowed before the target
        /// to the target status. Returns true only if at least one log changed. For example, a
        /// target of Counted updates only logs that are PartiallyCounted. A target with no case
        /// below, such as New, updates nothing and returns false.
        /// </summary>
        public bool UpdateLogsStatus(ICollection<string> locations, TordeniaCycleCountLogStatusCodes status)
        {
            var returnValue = false;

            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                if (locations != null && locations.Count > 0)
                {
                    // Get the possible statuses for the logs to update, by converting from the required status.
                    ICollection<TordeniaCycleCountLogStatusCodes> statusesToSearchFor = null;
                    // Removed and PartiallyCounted may only come from New, and Discarded and
                    // PartiallyProcessed only from Counted.
                    switch (status)
                    {
                        case TordeniaCycleCountLogStatusCodes.PartiallyCounted:
                            statusesToSearchFor = new[] { TordeniaCycleCountLogStatusCodes.New };
                            break;
                        case TordeniaCycleCountLogStatusCodes.Counted:
                            statusesToSearchFor = new[] { TordeniaCycleCountLogStatusCodes.PartiallyCounted };
                            break;
                        case TordeniaCycleCountLogStatusCodes.PartiallyProcessed:
                            statusesToSearchFor = new[] { TordeniaCycleCountLogStatusCodes.Counted };
                            break;
                        case TordeniaCycleCountLogStatusCodes.Removed:
                            statusesToSearchFor = new[] { TordeniaCycleCountLogStatusCodes.New };
                            break;
                        case TordeniaCycleCountLogStatusCodes.Closed:
                            statusesToSearchFor = new[] { TordeniaCycleCountLogStatusCodes.PartiallyProcessed };
                            break;
                        case TordeniaCycleCountLogStatusCodes.Discarded:
                            statusesToSearchFor = new[] { TordeniaCycleCountLogStatusCodes.Counted };
                            break;
                    }

                    if (statusesToSearchFor != null)
                    {
                        /// The client prevents a same location to be shown multiple times in the same mobile report, so it is not necessary to filter the read logs by the
                        /// JobName also.
                        var logsToUpdate = GetLogsForLocations(locations, true, statusesToSearchFor);

                        if (logsToUpdate.Count > 0)
                        {
                            foreach (var log in logsToUpdate)
                            {
                                // A target of PartiallyCounted also stamps StartDateTime here.
                                SetLogStatus(log, status);
                                m_tordeniaCycleCountLogProvider.UpdateBO(log, true);
                            }

                            returnValue = true;
                        }
                    }
                }

                transactionScope.Complete();
            }

            return returnValue;
        }

        /// <summary>
        /// Changes the object in memory only, and the caller must save the log. Entering
        /// PartiallyCounted overwrites any earlier StartDateTime.
        /// </summary>
        private static void SetLogStatus(TordeniaCycleCountLog tordeniaCycleCountLog, TordeniaCycleCountLogStatusCodes status)
        {
            tordeniaCycleCountLog.Status = status;
            if (status == TordeniaCycleCountLogStatusCodes.PartiallyCounted)
            {
                // The log is in PartiallyCounted state when a cycle count is executed for it, so setting this, the counting thime can be measured.
                tordeniaCycleCountLog.StartDateTime = DateTime.Now;
            }
        }
        
        /// <summary>
        /// Adds one line per counted item to the location's PartiallyCounted log and saves the log
        /// with the cycle count key. It returns false when the location is null or no such log
        /// exists. A null or empty item list instead closes the log. After saving, plain-count
        /// items trigger the lost-and-found closing pass.
        /// </summary>
        public bool AddLogLinesIfNeeded(string location, ICollection<CycleCountInventoryItemInfo> cycleCountInventoryItemInfos, int cycleCountKey, string deviceID)
        {
            var returnValue = false;

            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                if (location != null)
                {
                    // Get the first log found with the search criteria.
                    var log = GetLogForLocation(location, false, new[] { TordeniaCycleCountLogStatusCodes.PartiallyCounted });
                    if (log != null)
                    {
                        if (cycleCountInventoryItemInfos != null)
                        {
                            foreach (var countItem in cycleCountInventoryItemInfos)
                            {
                                var logLine = m_tordeniaCycleCountLogProvider.GetNewAddedLine(log);
                                // BaseEntry prefers the item's registration key, then its
                                // registration's internal key, then cycleCountKey. For example, a
                                // null key with a registration whose InternalKey is 42 gives 42.
                                logLine.BaseEntry = countItem.CycleCountRegistrationKey != null ? countItem.CycleCountRegistrationKey :
                                                    countItem.CycleCountRegistration?.InternalKey != null ? countItem.CycleCountRegistration.InternalKey :
                                                    cycleCountKey;
                                // The tag depends on whether a registration key or object is
                                // present, not on which value BaseEntry took above.
                                logLine.BaseType = countItem.CycleCountRegistrationKey == null && countItem.CycleCountRegistration == null ? BaseTypeCycleCount : BaseTypeCycleCountRegistration;
                                logLine.BatchNumber = countItem.BatchNumber;
                                logLine.BatchNumber2 = countItem.SecondBatchNumber;
                                logLine.BestBeforeDate = countItem.BestBeforeDate;
                                logLine.CurrentStock = countItem.CurrentStock;
                                logLine.CurrentStockInUom2 = countItem.CurrentStockUom2;
                                logLine.DeviceID = deviceID;
                                logLine.Difference = countItem.Difference;
                                logLine.DifferenceInUom2 = countItem.DifferenceUom2;
                                logLine.ItemCode = countItem.ItemCode;
                                logLine.QualityStatusCode = countItem.QualityStatusCode;
                                // Serial numbers are joined with "|", so ["S1","S2"] becomes
                                // "S1|S2", and a null or empty list is stored as null. The
                                // processing step joins the same way to match lines.
                                logLine.SerialNumbers = countItem.ListOfSerialNumbers == null || countItem.ListOfSerialNumbers.Count == 0 ? null :
                                                        string.Join("|", countItem.ListOfSerialNumbers);
                                logLine.SSCC = countItem.SSCC;
                                logLine.Status = TordeniaCycleCountLogLineStatusCodes.Counted;
                                logLine.Uom = countItem.Uom;
                                logLine.Uom2 = countItem.Uom2;
                                // GetSumOfPipedQuantities later splits this value, and an empty
                                // string sums to 0.
                                logLine.ProcessedDifferences = ""; // it was null that does not work we need empty string!
                                // A plain-count line with no difference in either unit needs no
                                // processing. It is closed at once, and its log moves to
                                // PartiallyProcessed. Otherwise the log keeps its current status.
                                if (logLine.BaseType == BaseTypeCycleCount && logLine.Difference == 0 && (!logLine.DifferenceInUom2.HasValue || logLine.DifferenceInUom2.Value == 0))
                                {
                                    logLine.Status = TordeniaCycleCountLogLineStatusCodes.Closed;
                                    SetLogStatus(log, TordeniaCycleCountLogStatusCodes.PartiallyProcessed);
                                }
                                // A recount of a registration links the new line to its parent
                                // count and discards lines from the original registration.
                                if (countItem.CycleCountRegistration != null && countItem.OriginalRegistrationKey != null)
                                {
                                    AddLogLinesIfNeeded_DiscardPreviousCountLines(location, countItem, logLine);
                                }
                            }
                        }
                        // Checked after the loop, so an empty or null list closes the log
                        // outright.
                        if (cycleCountInventoryItemInfos == null || cycleCountInventoryItemInfos.Count == 0)
                        {
                            SetLogStatus(log, TordeniaCycleCountLogStatusCodes.Closed);
                        }

                        log.CycleCountKey = cycleCountKey;

                        // Saving happens once, after all lines are added and before the pass
                        // below, so the database reads in that pass run against the saved log.
                        m_tordeniaCycleCountLogProvider.UpdateBO(log, true);

                        if (cycleCountInventoryItemInfos != null)
                        {
                            foreach (var countItem in cycleCountInventoryItemInfos)
                            {
                                SetNonRegistrationLogLinesToClosedForItemsWithZeroLostAndFoundStock(location, countItem);
                            }
                        }
                        returnValue = true;
                    }

                }

                transactionScope.Complete();
            }

            return returnValue;
        }

        /// <summary>
        /// Runs only for plain-count items and opens no transaction itself, so it relies on the
        /// caller's enlisted scope. It checks the item's stock (batch, second batch, best-before
        /// date) in the lost-and-found storage location of the location's warehouse. When that
        /// stock is zero, it closes the item's matching non-registration lines in open logs of the
        /// same warehouse.
        /// </summary>
        private void SetNonRegistrationLogLinesToClosedForItemsWithZeroLostAndFoundStock(string location, CycleCountInventoryItemInfo cycleCountInventoryItemInfo)
        {
            if (cycleCountInventoryItemInfo.CycleCountRegistrationKey == null && cycleCountInventoryItemInfo.CycleCountRegistration == null) 
            {
                var warehouseProvider = new TordeniaOseWarehouseProvider(Connection);
                var whs = warehouseProvider.GetWarehouseOfElement(location);
                var ose = new TordeniaOseProvider(Connection);
                var warehouseInfo = ose.GetTordeniaWarehouseInfo(whs);
                var tordeniaItemTransaction = new TordeniaItemTransactionalInfoProvider(Connection);
                var itemTransactionalInfoKey = tordeniaItemTransaction.GetItemTransactionalInfoKey(cycleCountInventoryItemInfo.ItemCode,
                                                cycleCountInventoryItemInfo.BatchNumber, cycleCountInventoryItemInfo.SecondBatchNumber, cycleCountInventoryItemInfo.BestBeforeDate);
                var tordeniaInventoryInfo = new TordeniaInventoryProvider(Connection);
                double qty = tordeniaInventoryInfo.GetStockQuantity(cycleCountInventoryItemInfo.ItemCode, itemTransactionalInfoKey, false, cycleCountInventoryItemInfo.BatchNumber,
                                        cycleCountInventoryItemInfo.BestBeforeDate, warehouseInfo.StorageLocationCodeLostAndFound);
                // An exact comparison on a double, so any remaining lost-and-found quantity,
                // however small, leaves the lines as they are.
                if (qty == 0)
                {
                    //lets find the logs and their lines first and get the doch and lnums
                    TordeniaDictionary<int, List<int>> lineNumsByDocEntries = new TordeniaDictionary<int, List<int>>();
                    using (var sboRecordSet = Connection.RunQuery(s_log,
                        SboCommands.GetCycleCountLogDocEntriesLineNums(Connection.DbTool, cycleCountInventoryItemInfo)))
                    {
                        while (!sboRecordSet.EoF)
                        {
                            var docEntry = sboRecordSet.GetTypedValue<int>("DocEntry");
                            var lineNum = sboRecordSet.GetTypedValue<int>("LineNum");
                            if (!lineNumsByDocEntries.TryGetValue(docEntry, out var lines))
                            {
                                lineNumsByDocEntries.Add(docEntry, new List<int> { lineNum });
                            }
                            else
                            {
                                lines.Add(lineNum);
                            }
                            // Without advancing, the loop would read the same row forever.
                            sboRecordSet.MoveNext();
                        }
                    }

                    //now, lets query the logs and loop through them and set the match by them to a closed state
                    var whereClause = SqlCommandHelper.EscapeColumnName("DocEntry") +
                                    " IN (" + SqlCommandHelper.FormatAndEscapeColumnValue(lineNumsByDocEntries.Keys, Connection.DbCultureInfo) + ") AND " +
                                    SqlCommandHelper.EscapeColumnName("Status") +
                                    " NOT IN (" + SqlCommandHelper.FormatAndEscapeColumnValue(new[] { 
                                                                                                        TordeniaCycleCountLogStatusCodes.New, 
                                                                                                        TordeniaCycleCountLogStatusCodes.Removed, 
                                                                                                        TordeniaCycleCountLogStatusCodes.Closed, 
                                                                                                        TordeniaCycleCountLogStatusCodes.Discarded },
                                                              Connection.DbCultureInfo) + ")";                                                                                        

                    // Lines are loaded because the loop below filters and changes them.
                    var logList = m_tordeniaCycleCountLogProvider.GetBOsByWhereClause(s_log, whereClause, null, 0, false, true);

                    foreach(var log in logList)
                    {
                        var whsOfLog = warehouseProvider.GetWarehouseOfElement(log.Location);
                        // Only logs in the same warehouse as the counted location are touched,
                        // even if the query matched lines elsewhere.
                        if (whsOfLog == whs) 
                        {
                            foreach (var line in log.Lines.Where(x => lineNumsByDocEntries[x.DocEntry.Value].Contains(x.LineNum.Value)).ToList())
                            {
                                // Registration-linked lines keep their status; only plain-count
                                // lines are closed.
                                if (line.BaseType != BaseTypeCycleCountRegistration)
                                {
                                    line.Status = TordeniaCycleCountLogLineStatusCodes.Closed;
                                }
                            }
                            // Each log in the warehouse is saved, whether or not any of its lines
                            // changed.
                            m_tordeniaCycleCountLogProvider.UpdateBO(log);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches the location's logs of any status for the first one holding a registration line
        /// for the parent count. It copies that line's internal key into the new line's ParentKey,
        /// which the caller saves later. The first line tied to the original registration in each
        /// Counted or PartiallyProcessed log is then marked Discarded. Nothing happens when no
        /// parent line is found.
        /// </summary>
        private void AddLogLinesIfNeeded_DiscardPreviousCountLines(string location, CycleCountInventoryItemInfo cycleCountInventoryItemInfo, TordeniaCycleCountLogLine tordeniaCycleCountLogLine)
        {
            var findLog = GetLogsForLocations(new[] { location }, true, null).FirstOrDefault(x => x.Lines.Any(y => y.BaseType == BaseTypeCycleCountRegistration && y.BaseEntry == cycleCountInventoryItemInfo.CycleCountRegistration.ParentCountKey));
            if (findLog != null)
            {                
                var lineWithRelatedCount = findLog.Lines.First(y => y.BaseType == BaseTypeCycleCountRegistration && y.BaseEntry == cycleCountInventoryItemInfo.CycleCountRegistration.ParentCountKey);
                tordeniaCycleCountLogLine.ParentKey = lineWithRelatedCount.InternalKey;

                var previousCountLogs = GetLogsForLocations(new[] { location }, true,
                                        new[] { TordeniaCycleCountLogStatusCodes.Counted, TordeniaCycleCountLogStatusCodes.PartiallyProcessed })
                                        .Where(x => x.Lines.Any(y => y.BaseType == BaseTypeCycleCountRegistration && y.BaseEntry == cycleCountInventoryItemInfo.OriginalRegistrationKey)).ToList();
                foreach (var log in previousCountLogs)
                {
                    // Only the first matching line in each log is discarded.
                    log.Lines.First(x => x.BaseType == BaseTypeCycleCountRegistration && x.BaseEntry == cycleCountInventoryItemInfo.OriginalRegistrationKey).Status = TordeniaCycleCountLogLineStatusCodes.Discarded;
                    m_tordeniaCycleCountLogProvider.UpdateBO(log);
                }
            }
        }

        /// <summary>
        /// For each processed item, finds the one line in the location's Counted or
        /// PartiallyProcessed logs that matches item, original difference, batches, best-before
        /// date, SSCC, serials and registration. It appends the processed difference to that line
        /// and closes the line or marks it PartiallyProcessed. It always returns true.
        /// </summary>
        public bool UpdateLogsAfterProcessingCycleCount(ICollection<CycleCountInventoryItemInfo> cycleCountInventoryItemInfos)
        {
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                // The logs are read once for all items, and changes build up in memory. A second
                // item hitting the same line sees its updated history, and it skips the line once
                // the line is Closed.
                var locations = cycleCountInventoryItemInfos.Select(x => x.LocationCode).ToList();
                var logs = GetLogsForLocations(locations, true, new[]
                {
                    TordeniaCycleCountLogStatusCodes.Counted, TordeniaCycleCountLogStatusCodes.PartiallyProcessed
                });
                foreach (var cycleCountInventoryItemInfo in cycleCountInventoryItemInfos)
                {
                    // The explicit registration key wins over the registration object's internal
                    // key. When both are null, registration lines match regardless of BaseEntry.
                    var registrationKey = cycleCountInventoryItemInfo.CycleCountRegistrationKey ?? 
                                            cycleCountInventoryItemInfo.CycleCountRegistration?.InternalKey;
                    var serialNumbers = cycleCountInventoryItemInfo.ListOfSerialNumbers == null
                                            ? string.Empty
                                            : string.Join("|", cycleCountInventoryItemInfo.ListOfSerialNumbers);
                    foreach (var log in logs)
                    {
                        if (cycleCountInventoryItemInfo.LocationCode == log.Location)
                        {
                            // Null and empty batches and SSCCs count as equal. Stored empty
                            // serials match an item with no serials, and otherwise the joined
                            // serial strings must be identical.
                            var lines = log.Lines.Where(x =>
                                    (x.Status == TordeniaCycleCountLogLineStatusCodes.Counted
                                    || x.Status == TordeniaCycleCountLogLineStatusCodes.PartiallyProcessed)
                                    && (x.BaseType != BaseTypeCycleCountRegistration || !registrationKey.HasValue || x.BaseEntry == registrationKey)
                                    && x.ItemCode == cycleCountInventoryItemInfo.ItemCode
                                    && x.Difference == cycleCountInventoryItemInfo.OriginalDifference.Value
                                    && StringHelper.EqualsOrBothNullOrEmpty(x.BatchNumber, cycleCountInventoryItemInfo.BatchNumber)
                                    && StringHelper.EqualsOrBothNullOrEmpty(x.BatchNumber2, cycleCountInventoryItemInfo.SecondBatchNumber)
                                    && (!x.BestBeforeDate.HasValue && !cycleCountInventoryItemInfo.BestBeforeDate.HasValue || x.BestBeforeDate == cycleCountInventoryItemInfo.BestBeforeDate)
                                    && StringHelper.EqualsOrBothNullOrEmpty(x.SSCC, cycleCountInventoryItemInfo.SSCC)
                                    && (string.IsNullOrEmpty(x.SerialNumbers) && (cycleCountInventoryItemInfo.ListOfSerialNumbers == null || cycleCountInventoryItemInfo.ListOfSerialNumbers.Count == 0) || x.SerialNumbers == serialNumbers));

                            var logsList = lines.ToList();
                            // True only when exactly one line matches. With two or more matches
                            // the log is skipped, and the next log is tried.
                            if (logsList.Count <= 1 && logsList.Count > 0)  //in theory only one item can be processed at a time
                            {
                                //add the processed difference so the other counts can be handled properly
                                var logLine = logsList[0];
                                // History is a "|"-joined list. With an empty history and a
                                // difference of 3 it becomes "3", then "3|2" after a further 2. A
                                // null second-unit difference appends an empty entry.
                                logLine.ProcessedDifferences = (string.IsNullOrEmpty(logLine.ProcessedDifferences)
                                                                    ? null
                                                                    : logLine.ProcessedDifferences + "|") 
                                                                    + cycleCountInventoryItemInfo.Difference.ToString();
                                logLine.ProcessedDifferencesInUom2 = (string.IsNullOrEmpty(logLine.ProcessedDifferencesInUom2)
                                                                        ? null
                                                                        : logLine.ProcessedDifferencesInUom2 + "|")
                                                                        + cycleCountInventoryItemInfo.DifferenceUom2.ToString();

                                //if the difference in this line is the same as or less than the processed difference then set it to Processed
                                //if there is any left (not null diffInUom2) and that is not processed yet keep it on processed!
                                if (logLine.Difference == GetSumOfPipedQuantities(logLine.ProcessedDifferences) &&
                                    (!logLine.DifferenceInUom2.HasValue || logLine.DifferenceInUom2 == GetSumOfPipedQuantities(logLine.ProcessedDifferencesInUom2))
                                    || cycleCountInventoryItemInfo.CycleCountRegistrationKey != null)
                                {
                                    logLine.Status = TordeniaCycleCountLogLineStatusCodes.Closed;
                                }
                                else
                                {
                                    logLine.Status = TordeniaCycleCountLogLineStatusCodes.PartiallyProcessed;
                                }
                                
                                // The log goes to PartiallyProcessed even when its line closed,
                                // and closing the whole log is left to UpdateLogsStatus.
                                SetLogStatus(log, TordeniaCycleCountLogStatusCodes.PartiallyProcessed);

                                m_tordeniaCycleCountLogProvider.UpdateBO(log);
                                // Each item updates at most one log, the first whose lines give a
                                // single match.
                                break;
                            }
                        }
                    }
                    //at the end lets set the non-registration lines, where the stock got processed so any count after this should use this step.
                    // the last log will do the job, we dont need to fiddle with it further!
                    SetNonRegistrationLogLinesToClosedForItemsWithZeroLostAndFoundStock(cycleCountInventoryItemInfo.LocationCode, cycleCountInventoryItemInfo);
                }

                transactionScope.Complete();
            }

            return true;
        }

        /// <summary>
        /// Marks every Counted line in the location's open logs as Discarded, keeping the logs' own
        /// statuses and lines in other statuses. It returns true even when no log exists.
        /// </summary>
        public bool DiscardLogForLocation(string location)
        {
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                var logsToUpdate = GetLogsForLocations(new[] { location }, true, new[]
                {
                    TordeniaCycleCountLogStatusCodes.New, TordeniaCycleCountLogStatusCodes.PartiallyCounted,
                    TordeniaCycleCountLogStatusCodes.Counted, TordeniaCycleCountLogStatusCodes.PartiallyProcessed
                });
                foreach (var log in logsToUpdate)
                {
                    var lines = log.Lines.Where(x => x.Status == TordeniaCycleCountLogLineStatusCodes.Counted).ToList();
                    foreach (var line in lines)
                    {
                        line.Status = TordeniaCycleCountLogLineStatusCodes.Discarded;
                    }

                    m_tordeniaCycleCountLogProvider.UpdateBO(log);
                }

                transactionScope.Complete();
            }

            return true;
        }

        /// <summary>
        /// Sums a "|"-joined list, so "3|-1.5" gives 1.5, and an empty string gives 0. Parsing uses
        /// the current culture, as does the ToString that built the list.
        /// </summary>
        private static double GetSumOfPipedQuantities(string quantities)
        {
            return quantities.Split(new [] { "|" }, StringSplitOptions.RemoveEmptyEntries).Sum(Convert.ToDouble);
        }

        /// <summary>
        /// Stores the full pallet count, or null to clear it, on the location's PartiallyCounted
        /// log and saves it. It always returns true.
        /// </summary>
        public bool SetFullPalletCountForLogBeforeExecutingCount(string location, int? fullPalletCount)
        {
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                var logToUpdate = GetLogForLocation(location, false, new[] { TordeniaCycleCountLogStatusCodes.PartiallyCounted });
                logToUpdate.FullPalletCount = fullPalletCount;
                m_tordeniaCycleCountLogProvider.UpdateBO(logToUpdate, true);

                transactionScope.Complete();
            }

            return true;
        }

        #endregion
    }
}
