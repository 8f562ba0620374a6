using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System;
using System.Reflection;
using System.Transactions;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Records when a document operation starts and stops, one row per operation, matched to an
    /// open row by base document, operation type and the connected user.
    /// </summary>
    public class TordeniaDocumentStartStopTimeProvider : TordeniaDataInternalKeyProvider<TordeniaDocumentStartStopTime>
    {	
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaDocumentStartStopTimeProvider()
            : base()        
        {
	
        }

        /// <summary>
        /// The connection is set on the base after construction, so every query in this provider
        /// runs on that connection and its culture.
        /// </summary>
        public TordeniaDocumentStartStopTimeProvider(TordeniaDbConnection conn)
            : base()
        {
            base.Connection = conn;            
        }

        /// <summary>
        /// Log start document
        /// </summary>
        public int LogStartDocument(string baseType, int baseEntry, int? baseLine, DateTime startDateTime, string operationType, int? groupedDocEntry, bool alwaysStartNew)
        {
            return LogStartStopDocument(baseType, baseEntry, baseLine, startDateTime, null, operationType, groupedDocEntry, alwaysStartNew);
        }

        /// <param name="alwaysStartNew">true to always create a new row even if there was a 'started' row before. Use stopTime when stopping an operation.</param>
        public int LogStartStopDocument(string baseType, int baseEntry, int? baseLine, DateTime? startDateTime, DateTime? stopDateTime, string operationType, int? groupedDocEntry, bool alwaysStartNew)
        {
            // Assigned on every path that reaches the return: either the key of a new row or the
            // key of the matched open row.
            int returnValue;
            using (TransactionScope tr = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaDocumentStartStopTime lastLogging = null;
                try
                {
                    // if we are logging stop we need to check if there is any open operation
                    if ((stopDateTime != null && startDateTime == null) || !alwaysStartNew)
                    {
                        // Only open rows of the current connection user are matched, so another
                        // user's unfinished operation on the same document never gets closed here.
                        lastLogging = GetLastStartedNotStoppedLogging(baseType, baseEntry, baseLine, operationType, base.Connection.InternalKeySboUser);
                    }

                    // there is no open operation so we need to log start => create new logging
                    if (lastLogging == null)
                    {
                        // Reached when nothing is open or when the lookup was skipped, so a stop
                        // with no open start still writes a row holding only the stop time.
                        lastLogging = GetNewBO();
                        lastLogging.BaseType = baseType;
                        lastLogging.BaseEntry = baseEntry;
                        lastLogging.BaseLine = baseLine;
                        lastLogging.StartDateTime = startDateTime;
                        lastLogging.StopDateTime = stopDateTime;
                        lastLogging.OperationType = operationType;
                        // A value of -1 means "leave the grouped document unset"; null is passed
                        // through as is.
                        if (groupedDocEntry != -1)
                            lastLogging.GroupedDocEntry = groupedDocEntry;

                        returnValue = Convert.ToInt32(AddBO(lastLogging));
                    }
                    else  // there is an open operation
                    {
                        // if we are stopping the operation
                        if (stopDateTime != null)
                        {                            
                            // update last operation
                            lastLogging.StopDateTime = stopDateTime;
                            if (groupedDocEntry != -1)
                            {
                                lastLogging.GroupedDocEntry = groupedDocEntry;
                            }
                            returnValue = lastLogging.InternalKey;
                            // Update runs after the key is taken.
                            UpdateBO(lastLogging);
                        }
                        else  // we are starting new operation when other operation is not stopped, return id of this uncompleted operation
                        {
                            // Starting twice without a stop reuses the open row, so callers get
                            // the same key back and no duplicate start is stored.
                            returnValue = lastLogging.InternalKey;
                        }
                    }
                }
                finally
                {
                    // Every path above assigns lastLogging before leaving the try; the business
                    // object is disposed even when add or update throws.
                    lastLogging.Dispose();
                }
                
                // Without Complete the scope rolls back, so an exception before this point leaves
                // no start or stop row behind.
                tr.Complete();
            }

            return returnValue;
        }

        /// <summary>
        /// Get last started logging where has no stop for document and user provided
        /// </summary>
        public TordeniaDocumentStartStopTime GetLastStartedNotStoppedLogging(string baseType, int baseEntry, int? baseLine, string operationType, int? userSign)
        {
            string query = SboCommands.GetQueryGetLastStartedNotStoppedLogging(baseType, baseEntry, baseLine, operationType, userSign, base.Connection.DbCultureInfo);
            using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, base.Connection))
            {
                if (!recordSet.EoF)
                {
                    // Only the first row is read; the query decides which open row counts as the
                    // last one.
                    return GetBO(recordSet.GetTypedValue<int>("InternalKey"));
                }
            }
            return null;
        }

        /// <summary>
        /// Log stop document
        /// </summary>
        public int LogStopDocument(string baseType, int baseEntry, int? baseLine, DateTime stopDateTime, string operationType, int? groupedDocEntry)
        {
            // alwaysStartNew is true here, but because startDateTime is null the open-row lookup
            // still runs, so a stop closes the matching open start.
            return LogStartStopDocument(baseType, baseEntry, baseLine, null, stopDateTime, operationType, groupedDocEntry, true);
        }
    }
}
