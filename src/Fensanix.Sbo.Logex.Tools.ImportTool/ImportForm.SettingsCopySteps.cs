/*
 * Copies configuration data (warehouses, reasons, reports, quality statuses, zone types, print
 * report events, page sizes, parameter values, properties, SSCC and workflows) from a source
 * Tordenia database into a destination one. Most steps read every record through a provider on the
 * source connection and, using a second provider on the destination connection, either add it or
 * update the record with the same Code or Name. Reports, print report events and workflows record
 * old-to-new key pairs in the static maps s_reportMapping, s_reportEventsMapping and
 * s_workflowMapping. AddPrintReportEvents reads s_reportMapping, so AddReports must run before it
 * in the same import. Each step updates the status label and pumps the UI message loop so progress
 * stays visible.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
    public partial class ImportForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Copies every TORDENIA_TCWH row from source to destination as raw INSERTs, one statement per
        /// row. Rows are inserted in ParentCode, TordeniaWarehouseCode order, which is also the order in
        /// which MSSQL key values are handed out below.
        /// </summary>
        private void AddThinClientWarehouses(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            DbQueryBuilder query;
            DataTable dt;

            // The whole source table is loaded into a DataTable first, so the reader is closed
            // before any destination command runs.
            query = dbSourceConn.DbTool.GetQueryBuilder(false);

            query.Append("SELECT *",
                         "\r\n FROM ", query.AsIdentifier("TORDENIA_TCWH"),
                         "\r\n ORDER BY ", query.AsIdentifier("TORDENIA_TCWH", "ParentCode"), ", ", query.AsIdentifier("TORDENIA_TCWH", "TordeniaWarehouseCode")
                        );

            dt = new DataTable();
            using (DbDataReader reader = dbSourceConn.CreateCommand(query).ExecuteReader())
            {
                dt.Load(reader);
            }

            query = dbDestConn.DbTool.GetQueryBuilder(false);
            DbCommand cmdDest = dbDestConn.CreateCommand();
            // Stays null for non-MSSQL destinations, where no InternalKey value is ever written.
            int? nextInternalKeyValue = null;

            // On MSSQL the InternalKey column is filled by this method with a counter. For any
            // other server type the column is left out of both the column list and the value list.
            if (dbDestConn.DbTool.DbServerType == DbServerType.MSSQL)
            {
                // Find next internal key number
                query.AppendFormat(" SELECT MAX({0}) ", SqlCommandHelper.EscapeColumnName("InternalKey")); // sure, it is an int
                query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_TCWH"));
                cmdDest.CommandText = query;

                // One above the MAX of the existing keys seeds the counter, which then grows by one per
                // inserted row. An empty table gives null, so the counter starts at 1 instead.
                nextInternalKeyValue = Convertor.ConvertToInt32Nullable(cmdDest.ExecuteScalar()) + 1;

                if (!nextInternalKeyValue.HasValue)
                {
                    nextInternalKeyValue = 1;
                }

                // A new builder and command are needed because the current ones still hold the MAX
                // query text.
                query = dbDestConn.DbTool.GetQueryBuilder(false);
                cmdDest = dbDestConn.CreateCommand();
            }

            // INSERT INTO ...
            query.Append("INSERT INTO ", query.AsIdentifier("TORDENIA_TCWH"), " ( ");
            bool firstColumn = true;

            foreach (DataColumn column in dt.Columns)
            {
                // The comparison ignores case, so "internalkey" also matches. A column is listed
                // unless it is InternalKey and the destination is not MSSQL.
                if ((string.Compare(column.ColumnName, "InternalKey", true) != 0) // skip internal key column
                    || (dbDestConn.DbTool.DbServerType == DbServerType.MSSQL))
                {
                    if (!firstColumn)
                    {
                        query.Append(", ");
                    }
                    else
                    {
                        firstColumn = false;
                    }

                    query.Append(query.AsIdentifier(column.ColumnName));
                }
            }

            query.Append(" ) VALUES ( ");
            // Keeps the fixed "INSERT INTO ... ( columns ) VALUES ( " text so each row can start
            // again from it.
            string queryPrefix = query;

            foreach (DataRow row in dt.Rows)
            {
                // The builder is reset for every row, and only the shared prefix is put back
                // before this row's values are added.
                query.Clear();
                query.Append(queryPrefix);

                firstColumn = true;
                // Walks the columns in the same order and with the same filter as the column list
                // above, so value positions stay aligned with column names.
                foreach (DataColumn column in dt.Columns)
                {
                    if (string.Compare(column.ColumnName, "InternalKey", true) != 0) // skip internal key column                    
                    {
                        if (!firstColumn)
                        {
                            query.Append(", ");
                        }
                        else
                        {
                            firstColumn = false;
                        }

                        // Each cell is written into the SQL text as a literal through the
                        // destination builder, not as a command parameter.
                        query.Append(query.AsOwnType(row[column]));
                    }
                    else if (dbDestConn.DbTool.DbServerType == DbServerType.MSSQL)
                    {
                        if (!firstColumn)
                        {
                            query.Append(", ");
                        }
                        else
                        {
                            firstColumn = false;
                        }
                        // The source InternalKey is discarded and the counter is used in its
                        // place. For example, with an existing MAX of 41, three copied rows get
                        // 42, 43 and 44.
                        query.Append(query.AsOwnType(nextInternalKeyValue));

                        nextInternalKeyValue++;
                    }
                }

                query.Append(" )");

                // One command object is reused, and its text is replaced for each row before it
                // runs.
                cmdDest.CommandText = query;
                cmdDest.ExecuteNonQuery();
            }
        }

        private void AddReasons(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            SetStatusLabel(Fensanix.Sbo.Logex.Tools.ImportTool.ImportForm.StatusType.Info, "Copying reasons ...");
            // Pumps pending window messages so the new status text is painted while the copy keeps
            // running on the UI thread.
            Application.DoEvents();
            var reasonsProviderInSource = new TordeniaReasonProvider(dbSourceConn);
            var reasonsProviderInDest = new TordeniaReasonProvider(dbDestConn);
            // Every source reason is added without looking for a matching reason in the
            // destination first.
            foreach (var tordeniaReason in reasonsProviderInSource.GetAllReasons())
                reasonsProviderInDest.AddBO(tordeniaReason);
        }

        private void AddReports(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            SetStatusLabel(Fensanix.Sbo.Logex.Tools.ImportTool.ImportForm.StatusType.Info, "Copying reports ...");
            Application.DoEvents();
            var pmxreportProviderInSource = new TordeniaReportProvider(dbSourceConn);
            var pmxreportProviderInDest = new TordeniaReportProvider(dbDestConn);

            var reports = pmxreportProviderInSource.GetAllReports();

            // The map is emptied so it holds only the pairs from this run. AddPrintReportEvents
            // reads it afterwards to translate report keys.
            s_reportMapping.Clear();

            foreach (TordeniaReport report in reports)
            {
                int oldKeyValue = report.InternalKey;
                // AddBO returns the key the destination assigned. For example, source report 7
                // stored as 12 is recorded as 7 → 12.
                int newKeyValue = System.Convert.ToInt32(pmxreportProviderInDest.AddBO(report));

                s_reportMapping.Add(oldKeyValue, newKeyValue);
            }
        }

        /// <summary>
        /// Works in two passes. The first adds or updates every status with its transitions
        /// cleared. The second writes the transitions, so every status a transition points to
        /// already exists in the destination by then.
        /// </summary>
        private void AddQualityStatuses(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            SetStatusLabel(Fensanix.Sbo.Logex.Tools.ImportTool.ImportForm.StatusType.Info, "Copying quality statuses ...");
            Application.DoEvents();
            var qualityStatusProviderInSource = new TordeniaQualityStatusProvider(dbSourceConn);
            var qualityStatusProviderInDest = new TordeniaQualityStatusProvider(dbDestConn);

            foreach (TordeniaQualityStatus qualityStatus in qualityStatusProviderInSource.GetAllQualityStatuses())
            {
                var existedQualityStatus = qualityStatusProviderInDest.GetBO(qualityStatus.Code);
                if (existedQualityStatus == null)
                {
                    // Clears the transitions on the in-memory source object, so the status is
                    // added without them.
                    qualityStatus.QualityStatusTransitions.Clear();
                    qualityStatusProviderInDest.AddBO(qualityStatus);
                }
                else
                {
                    // An existing status keeps its record. Its name and every Can... flag are
                    // overwritten from the source, and its transitions are emptied.
                    existedQualityStatus.Name = qualityStatus.Name;
                    existedQualityStatus.QualityStatusTransitions.Clear();
                    existedQualityStatus.CanBePickedForProduction = qualityStatus.CanBePickedForProduction;
                    existedQualityStatus.CanBePickedForReplenish = qualityStatus.CanBePickedForReplenish;
                    existedQualityStatus.CanBePutOnPickLocation = qualityStatus.CanBePutOnPickLocation;
                    existedQualityStatus.CanBeShipped = qualityStatus.CanBeShipped;
                    existedQualityStatus.CanBeShippedUnderQuarantine = qualityStatus.CanBeShippedUnderQuarantine;
                    existedQualityStatus.CanBeUsedForProduction = qualityStatus.CanBeUsedForProduction;

                    qualityStatusProviderInDest.UpdateBO(existedQualityStatus, false, false);
                }

            }

            // Reads the source statuses again, because the first pass cleared the transitions on
            // the objects it loaded.
            foreach (TordeniaQualityStatus qualityStatus in qualityStatusProviderInSource.GetAllQualityStatuses())
            {
                // After the first pass every source Code has a destination record, so this lookup
                // finds one.
                var existedQualityStatus = qualityStatusProviderInDest.GetBO(qualityStatus.Code);
                // The destination's transitions are replaced as a whole by the source's, not
                // merged with them.
                existedQualityStatus.QualityStatusTransitions.Clear();
                foreach (TordeniaQualityStatusTransition qualityStatusTransition in qualityStatus.QualityStatusTransitions)
                {
                    // Creates a new transition attached to the destination status and copies only
                    // the target status code into it.
                    qualityStatusProviderInDest.GetNewAddedQualityStatusTransition(existedQualityStatus).GoToQualityStatusCode = qualityStatusTransition.GoToQualityStatusCode;
                }

                qualityStatusProviderInDest.UpdateBO(existedQualityStatus, false, false);
            }
        }

        private void AddZoneTypes(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            SetStatusLabel(Fensanix.Sbo.Logex.Tools.ImportTool.ImportForm.StatusType.Info, "Copying zone types ...");
            Application.DoEvents();
            var zoneTypesProviderInSource = new TordeniaZoneTypeProvider(dbSourceConn);
            var zoneTypesProviderInDest = new TordeniaZoneTypeProvider(dbDestConn);

            // Adds each zone type the destination lacks by Code. For one that exists, only the
            // Name is copied over.
            foreach (var zoneType in zoneTypesProviderInSource.GetAllZoneTypes())
            {
                TordeniaZoneType existedZoneType = zoneTypesProviderInDest.GetBO(zoneType.Code);
                if (existedZoneType == null)
                {
                    zoneTypesProviderInDest.AddBO(zoneType);
                }
                else
                {
                    existedZoneType.Name = zoneType.Name;
                    zoneTypesProviderInDest.UpdateBO(existedZoneType, false, false);
                }
            }
        }

        private void AddPrintReportEvents(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            SetStatusLabel(Fensanix.Sbo.Logex.Tools.ImportTool.ImportForm.StatusType.Info, "Copying print report events ...");
            Application.DoEvents();
            var fromProvider = new TordeniaPrintReportEventProvider(dbSourceConn);
            var toProvider = new TordeniaPrintReportEventProvider(dbDestConn);
            var tordeniaPrintReportEventList = fromProvider.GetAllPrintReportEvents();

            // Emptied so it holds only the pairs from this run's events.
            s_reportEventsMapping.Clear();

            foreach (TordeniaPrintReportEvent row in tordeniaPrintReportEventList)
            {
                // Points the event at the destination key of its report, using the pairs
                // AddReports stored. That requires AddReports to have run first in this import.
                row.ReportKey = s_reportMapping[row.ReportKey];

                var oldKeyValue = row.InternalKey;
                // The old key is read before AddBO, because the destination assigns the new one.
                var newKeyValue = System.Convert.ToInt32(toProvider.AddBO(row));

                s_reportEventsMapping.Add(oldKeyValue, newKeyValue);
            }
        }

        private void AddPageSizes(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            SetStatusLabel(Fensanix.Sbo.Logex.Tools.ImportTool.ImportForm.StatusType.Info, "Copying page sizes ...");
            Application.DoEvents();
            TordeniaPageSizeProvider pageSizeProviderSource = new TordeniaPageSizeProvider(dbSourceConn);
            TordeniaPageSizeProvider pageSizeProviderTarget = new TordeniaPageSizeProvider(dbDestConn);

            var sourcePageSizeList = pageSizeProviderSource.GetAllPageSizes();
            // Matched by Code. An existing page size gets only its Name from the source, and a
            // missing one is added whole.
            foreach (var sourcePageSize in sourcePageSizeList)
            {
                var logProc = pageSizeProviderTarget.GetBO(sourcePageSize.Code);
                if (logProc != null)
                {
                    logProc.Name = sourcePageSize.Name;
                    pageSizeProviderTarget.UpdateBO(logProc, false, false);
                }
                else
                {
                    pageSizeProviderTarget.AddBO(sourcePageSize);
                }
            }
        }

        /// <summary>
        /// Replaces every parameter value in the destination with the source's values. It returns
        /// true when at least one source value was skipped because its parameter is missing in the
        /// destination.
        /// </summary>
        private bool AddPropertyParameterValues(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            bool anyWarnings = false;

            SetStatusLabel(Fensanix.Sbo.Logex.Tools.ImportTool.ImportForm.StatusType.Info, "Copying property parameter values ...");
            Application.DoEvents();
            TordeniaParameterValueProvider parameterValueProviderSource = new TordeniaParameterValueProvider(dbSourceConn);
            TordeniaParameterValueProvider parameterValueProviderTarget = new TordeniaParameterValueProvider(dbDestConn);
            TordeniaExtensionParameterProvider parameterProviderTarget = new TordeniaExtensionParameterProvider(dbDestConn);

            // Every destination value is deleted before copying, so values that exist only in the
            // destination do not survive.
            var oldParameters = parameterValueProviderTarget.GetAllParameterValues();
            foreach (var oldParameter in oldParameters)
            {
                parameterValueProviderTarget.DeleteBO(oldParameter);
            }

            var sourceParameterValueList = parameterValueProviderSource.GetAllParameterValues();
            foreach (var sourceParameterValue in sourceParameterValueList)
            {
                // The target db may not include all extension parameters
                if (parameterProviderTarget.GetBO(sourceParameterValue.ParameterCode) != null)
                {
                    parameterValueProviderTarget.AddBO(sourceParameterValue);
                }
                else
                {
                    // A skipped value is logged as a warning and does not stop the copy. The
                    // caller learns of it only through the returned flag.
                    s_log.WarnFormat("Parameter with code {0} does not exists", sourceParameterValue.ParameterCode);
                    anyWarnings = true;
                }
            }
            return anyWarnings;
        }

        private void AddProperties(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            SetStatusLabel(Fensanix.Sbo.Logex.Tools.ImportTool.ImportForm.StatusType.Info, "Copying properties ...");
            Application.DoEvents();
            TordeniaPropertyProvider propertyProviderSource = new TordeniaPropertyProvider(dbSourceConn);
            TordeniaPropertyProvider propertyProviderTarget = new TordeniaPropertyProvider(dbDestConn);
            var sourcePropertyList = propertyProviderSource.GetPropertiesAsObjects();

            // Matched by Code. An existing property gets its extension code, extension type code
            // and name from the source, and a missing one is added.
            foreach (var sourceProperty in sourcePropertyList)
            {
                var propertyTarget = propertyProviderTarget.GetBO(sourceProperty.Code);
                if (propertyTarget == null)
                {
                    propertyProviderTarget.AddBO(sourceProperty);
                }
                else
                {
                    propertyTarget.ExtensionCode = sourceProperty.ExtensionCode;
                    propertyTarget.ExtensionTypeCode = sourceProperty.ExtensionTypeCode;
                    propertyTarget.Name = sourceProperty.Name;
                    propertyProviderTarget.UpdateBO(propertyTarget, false, false);
                }
            }
        }

        /// <summary>
        /// The destination keeps a single serial shipping counter record. Its first record is
        /// removed and the source's first record is added in its place; a source without one
        /// leaves the destination's as it is.
        /// </summary>
        private void AddSSCC(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            SetStatusLabel(Fensanix.Sbo.Logex.Tools.ImportTool.ImportForm.StatusType.Info, "Copying SSCC ...");
            Application.DoEvents();
            TordeniaSSCCProvider tordeniaSSCCProviderInSource = new TordeniaSSCCProvider(dbSourceConn);
            TordeniaSSCCProvider tordeniaSSCCProviderInDest = new TordeniaSSCCProvider(dbDestConn);
            // Only the first record on each side is read. Any further records are neither copied
            // nor deleted.
            TordeniaSSCC sourceSSCC = tordeniaSSCCProviderInSource.GetFirstBO();

            // Delete current sscc
            TordeniaSSCC tordeniaSSCC = tordeniaSSCCProviderInDest.GetFirstBO();
            // The destination record is removed only when the source has one to take its place.
            if (tordeniaSSCC != null && sourceSSCC != null)
            {
                tordeniaSSCCProviderInDest.DeleteBO(tordeniaSSCC);
            }

            // Add the processed ones
            if (sourceSSCC != null)
            {
                tordeniaSSCCProviderInDest.AddBO(sourceSSCC);
            }
        }

        /// <summary>
        /// Copies the workflows and returns the names of those that failed. A failure is caught per
        /// workflow, so the remaining workflows are still copied.
        /// </summary>
        private List<string> AddWorkflows(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            List<string> workflowsWithError = new List<string>();
            SetStatusLabel(Fensanix.Sbo.Logex.Tools.ImportTool.ImportForm.StatusType.Info, "Copying workflows ...");
            Application.DoEvents();
            TordeniaWorkflowProvider tordeniaWorkflowProviderInSource = new TordeniaWorkflowProvider(dbSourceConn);
            TordeniaWorkflowProvider tordeniaWorkflowProviderInDest = new TordeniaWorkflowProvider(dbDestConn);

            TordeniaWorkflowWwfProvider tordeniaWorkflowWwfProviderInSource = new TordeniaWorkflowWwfProvider(dbSourceConn);
            TordeniaWorkflowWwfProvider tordeniaWorkflowWwfProviderInDest = new TordeniaWorkflowWwfProvider(dbDestConn);

            TordeniaWorkflowScriptProvider tordeniaWorkflowScriptProviderInSource = new TordeniaWorkflowScriptProvider(dbSourceConn);
            TordeniaWorkflowScriptProvider tordeniaWorkflowScriptProviderInDest = new TordeniaWorkflowScriptProvider(dbDestConn);

            var workflows = tordeniaWorkflowProviderInSource.GetAllWorkflows();

            // Emptied so it holds only source-to-destination workflow key pairs from this run.
            s_workflowMapping.Clear();

            foreach (TordeniaWorkflowBase workflow in workflows)
            {
                SetStatusLabel(Fensanix.Sbo.Logex.Tools.ImportTool.ImportForm.StatusType.Info, "Copying workflow " + workflow.Name + " ...");
                Application.DoEvents();
                try
                {
                    // Destination workflows are matched by Name, not by key.
                    TordeniaWorkflow existedWorkflow = tordeniaWorkflowProviderInDest.GetWorkflowByName(workflow.Name);

                    // TORDENIA_WFSC marks a script workflow. Every other type is handled as a Wwf
                    // workflow.
                    if (workflow.ObjType == "TORDENIA_WFSC")
                    {
                        // The script record is loaded with the same InternalKey as the base
                        // workflow entry.
                        TordeniaWorkflowScript sourceWorkflowScript = tordeniaWorkflowScriptProviderInSource.GetBO(workflow.InternalKey);
                        int oldKeyValue = sourceWorkflowScript.InternalKey;
                        TordeniaWorkflowScript destinationWorkflowScript;

                        if (existedWorkflow != null)
                        {
                            // For a script workflow that already exists, only ExecutionType is
                            // updated here. The script text is replaced by the compile step below.
                            destinationWorkflowScript = tordeniaWorkflowScriptProviderInDest.GetBO(existedWorkflow.InternalKey);
                            destinationWorkflowScript.ExecutionType = sourceWorkflowScript.ExecutionType;
                            tordeniaWorkflowScriptProviderInDest.UpdateBO(destinationWorkflowScript, false, false);
                        }
                        else
                        {
                            int newKeyValue = System.Convert.ToInt32(tordeniaWorkflowScriptProviderInDest.AddBO(sourceWorkflowScript));
                            // Reloaded by the new key so the compile step below works on the
                            // record as it is stored in the destination.
                            destinationWorkflowScript = tordeniaWorkflowScriptProviderInDest.GetBO(newKeyValue);
                        }

                        // The source code is read from the source database by the original key.
                        var scriptSourceCode = tordeniaWorkflowScriptProviderInSource.GetSourceCode(oldKeyValue, tordeniaWorkflowScriptProviderInSource.Connection);

                        tordeniaWorkflowScriptProviderInSource.GetBinaryCode(new TordeniaWorkflowScript { InternalKey = oldKeyValue },
                                                                        tordeniaWorkflowScriptProviderInSource.Connection);

                        if (!String.IsNullOrEmpty(scriptSourceCode))
                        {
                            try
                            {
                                // The cast requires the destination connection to be a
                                // TordeniaDbConnectionDirect, or the call throws.
                                tordeniaWorkflowScriptProviderInDest.UpdateSourceFromCodeAndCompile(destinationWorkflowScript,
                                                                                               scriptSourceCode,
                                                                                               (TordeniaDbConnectionDirect)tordeniaWorkflowScriptProviderInDest.Connection);
                            }
                            catch
                            {
                                // A failed compile is rethrown unless a debugger is attached. The
                                // outer catch then adds the workflow name to the error list.
                                if (!System.Diagnostics.Debugger.IsAttached)
                                {
                                    throw;
                                }
                            }

                        }
                        else
                        {
                            // The box blocks the import until it is closed. The workflow record
                            // has already been added or updated and is still mapped below.
                            MessageBox.Show(string.Format("The workflow with name {0} has no script!", workflow.Name));
                        }
                    }
                    else
                    {
                        TordeniaWorkflowWwf tordeniaNotification = tordeniaWorkflowWwfProviderInSource.GetBO(workflow.InternalKey);

                        if (existedWorkflow != null)
                        {
                            // An existing Wwf workflow gets ExecutionType and TypeName from the
                            // source.
                            var restNotification = tordeniaWorkflowWwfProviderInDest.GetBO(existedWorkflow.InternalKey);
                            restNotification.ExecutionType = tordeniaNotification.ExecutionType;
                            restNotification.TypeName = tordeniaNotification.TypeName;
                            tordeniaWorkflowWwfProviderInDest.UpdateBO(restNotification, false, false);
                        }
                        else
                        {
                            // The returned key is not kept. The destination key is found by name
                            // below instead.
                            System.Convert.ToInt32(tordeniaWorkflowWwfProviderInDest.AddBO(tordeniaNotification));
                        }
                    }

                    // A newly added workflow was not found by the lookup at the start, so it is
                    // looked up again by name to get its destination key.
                    if (existedWorkflow == null)
                    {
                        existedWorkflow = tordeniaWorkflowProviderInDest.GetWorkflowByName(workflow.Name);
                    }
                    // Any exception in this step, or earlier for this workflow, leaves the mapping
                    // without the workflow and lists its name instead.
                    s_workflowMapping.Add(workflow.InternalKey, existedWorkflow.InternalKey);
                }
                catch
                {
                    // Only the name is kept. The exception itself is dropped and the loop moves on
                    // to the next workflow.
                    workflowsWithError.Add(workflow.Name);
                }
            }

            return workflowsWithError;
        }
    }
}
