/*
 * Copies configuration records and stock from a source database into a destination database, one
 * kind of record per method, showing progress in the status label and calling DoEvents so the form
 * keeps repainting. Most copy methods match records by Code: a record missing in the destination
 * is added from the source object, and an existing one gets selected fields overwritten and is
 * updated. Print report events and workflows also fill static dictionaries that map source
 * internal keys to destination internal keys. AddPrintReportEvents reads s_reportMapping, so it
 * relies on that mapping already holding the source report keys. The stock copy handler turns a
 * source inventory query into a single destination production receipt inside a TransactionScope
 * that is completed only when every step succeeds.
 */
using System;
using System.Collections.ObjectModel;
using System.Configuration.Install;
using System.Data.Common;
using System.Transactions;
using System.Windows.Forms;
using System.Xml.Serialization;
using Fensanix.Foundation.CommonUI;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
    public partial class m_frmImport : Fensanix.Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Works in two passes. The first adds or updates every source status with no transitions.
        /// The second rebuilds the transitions, so every status a transition points to through
        /// GoToQualityStatusCode already exists in the destination when transitions are written.
        /// </summary>
        private void AddQualityStatuses(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            m_statusLabel.Text = "Copying quality statuses ...";
            System.Windows.Forms.Application.DoEvents();
            TordeniaQualityStatusProvider qualityStatusProvider = new TordeniaQualityStatusProvider(dbSourceConn);
            TordeniaQualityStatusProvider qualityStatusProviderDest = new TordeniaQualityStatusProvider(dbDestConn);

            foreach (TordeniaQualityStatus qualityStatus in qualityStatusProvider.GetAllQualityStatuses())
            {
                TordeniaQualityStatus qualityStatusDest = qualityStatusProviderDest.GetBO(qualityStatus.Code);

                if (qualityStatusDest == null)
                {
                    // The source object is added without its transitions; they are written in the
                    // second pass.
                    qualityStatus.QualityStatusTransitions.Clear();
                    qualityStatusProviderDest.AddBO(qualityStatus);
                }
                else
                {
                    qualityStatusDest.Name = qualityStatus.Name;
                    // Transitions of an existing status are dropped here and rebuilt from the
                    // source in the second pass.
                    qualityStatusDest.QualityStatusTransitions.Clear();
                    qualityStatusDest.CanBePickedForProduction = qualityStatus.CanBePickedForProduction;
                    qualityStatusDest.CanBePickedForReplenish = qualityStatus.CanBePickedForReplenish;
                    qualityStatusDest.CanBePutOnPickLocation = qualityStatus.CanBePutOnPickLocation;
                    qualityStatusDest.CanBeShipped = qualityStatus.CanBeShipped;
                    qualityStatusDest.CanBeShippedUnderQuarantine = qualityStatus.CanBeShippedUnderQuarantine;
                    qualityStatusDest.CanBeUsedForProduction = qualityStatus.CanBeUsedForProduction;
                    qualityStatusProviderDest.UpdateBO(qualityStatusDest);
                }
            }

            // Reads the source list again instead of reusing the first pass's objects, whose
            // transition lists may have been cleared before they were added.
            foreach (TordeniaQualityStatus qualityStatus in qualityStatusProvider.GetAllQualityStatuses())
            {
                // Not checked for null, because the first pass added every source code that was
                // missing in the destination.
                TordeniaQualityStatus qualityStatusDest = qualityStatusProviderDest.GetBO(qualityStatus.Code);
                // Clearing before re-adding means that running the import again replaces the
                // transitions instead of duplicating them.
                qualityStatusDest.QualityStatusTransitions.Clear();

                foreach (TordeniaQualityStatusTransition qualityStatusTransition in qualityStatus.QualityStatusTransitions)
                {
                    // Only the target status code is copied onto the new transition. It is saved
                    // through the UpdateBO call on the parent status that follows the loop.
                    qualityStatusProviderDest.GetNewAddedQualityStatusTransition(qualityStatusDest).GoToQualityStatusCode = qualityStatusTransition.GoToQualityStatusCode;
                }

                qualityStatusProviderDest.UpdateBO(qualityStatusDest);
            }
        }

        /// <summary>
        /// Upserts zone types by Code, and for existing ones overwrites only Name.
        /// </summary>
        private void AddZoneTypes(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            m_statusLabel.Text = "Copying zone types ...";
            System.Windows.Forms.Application.DoEvents();
            TordeniaZoneTypeProvider zoneTypeProvider = new TordeniaZoneTypeProvider(dbSourceConn);
            TordeniaZoneTypeProvider zoneTypeProviderDest = new TordeniaZoneTypeProvider(dbDestConn);

            foreach (TordeniaZoneType zoneType in zoneTypeProvider.GetAllZoneTypes())
            {
                TordeniaZoneType zoneTypeDest = zoneTypeProviderDest.GetBO(zoneType.Code);

                if (zoneTypeDest == null)
                {
                    zoneTypeProviderDest.AddBO(zoneType);
                }
                else
                {
                    zoneTypeDest.Name = zoneType.Name;
                    zoneTypeProviderDest.UpdateBO(zoneTypeDest);
                }
            }
        }

        /// <summary>
        /// Print report events are not matched against existing destination rows, so every source
        /// event is added again on each run. Each source internal key is recorded against the key
        /// returned by AddBO.
        /// </summary>
        private void AddPrintReportEvents(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            m_statusLabel.Text = "Copying print report events ...";
            System.Windows.Forms.Application.DoEvents();
            TordeniaPrintReportEventProvider printReportEventProvider = new TordeniaPrintReportEventProvider(dbSourceConn);
            TordeniaPrintReportEventProvider printReportEventProviderDest = new TordeniaPrintReportEventProvider(dbDestConn);
            Collection<TordeniaPrintReportEvent> printReportEvents = printReportEventProvider.GetAllPrintReportEvents();
            // Cleared so the mapping only holds pairs from this run, and Add below does not meet
            // keys from an earlier run.
            s_reportEventsMapping.Clear();

            foreach (TordeniaPrintReportEvent printReportEvent in printReportEvents)
            {
                // Points the event at the destination copy of its report before it is added. For
                // example, if s_reportMapping maps source report 5 to 12, the event is stored with
                // ReportKey 12.
                printReportEvent.ReportKey = s_reportMapping[printReportEvent.ReportKey];
                // Read before AddBO, because what AddBO returns is the destination key and becomes
                // the other half of the pair.
                int printReportEventIK = printReportEvent.InternalKey;
                int newPrintReportEventIK = Convert.ToInt32(printReportEventProviderDest.AddBO(printReportEvent));
                s_reportEventsMapping.Add(printReportEventIK, newPrintReportEventIK);
            }
        }

        /// <summary>
        /// Upserts page sizes by Code, and for existing ones overwrites only Name.
        /// </summary>
        private void AddPageSizes(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            m_statusLabel.Text = "Copying page sizes ...";
            System.Windows.Forms.Application.DoEvents();
            TordeniaPageSizeProvider pageSizeProvider = new TordeniaPageSizeProvider(dbSourceConn);
            TordeniaPageSizeProvider pageSizeProviderDest = new TordeniaPageSizeProvider(dbDestConn);

            foreach (TordeniaPageSize pageSize in pageSizeProvider.GetAllPageSizes())
            {
                TordeniaPageSize pageSizeDest = pageSizeProviderDest.GetBO(pageSize.Code);

                if (pageSizeDest != null)
                {
                    pageSizeDest.Name = pageSize.Name;
                    pageSizeProviderDest.UpdateBO(pageSizeDest);
                }
                else
                {
                    pageSizeProviderDest.AddBO(pageSize);
                }
            }
        }

        /// <summary>
        /// Replaces all destination parameter values with the source values. A value is copied only
        /// if its ParameterCode exists as an extension parameter in the destination. Returns true
        /// when at least one value was skipped and logged as a warning, and false otherwise,
        /// including when the source has no values.
        /// </summary>
        private bool AddPropertyParameterValues(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            bool hasImportWarnings = false;
            m_statusLabel.Text = "Copying property parameter values ...";
            System.Windows.Forms.Application.DoEvents();
            TordeniaParameterValueProvider parameterValueProvider = new TordeniaParameterValueProvider(dbSourceConn);
            TordeniaParameterValueProvider parameterValueProviderDest = new TordeniaParameterValueProvider(dbDestConn);
            TordeniaExtensionParameterProvider extensionParameterProviderDest = new TordeniaExtensionParameterProvider(dbDestConn);

            // All destination values are deleted first, so values that exist only in the
            // destination do not survive the copy.
            foreach (TordeniaParameterValue paramValue in parameterValueProviderDest.GetAllParameterValues())
            {
                parameterValueProviderDest.DeleteBO(paramValue);
            }

            foreach (TordeniaParameterValue paramValue in parameterValueProvider.GetAllParameterValues())
            {
                // Checked against the destination's parameters, because a value whose parameter
                // was never created there is skipped.
                if (extensionParameterProviderDest.GetBO(paramValue.ParameterCode) != null)
                {
                    parameterValueProviderDest.AddBO(paramValue);
                }
                else
                {
                    s_log.WarnFormat("Parameter with code {0} does not exists", paramValue.ParameterCode);
                    hasImportWarnings = true;
                }
            }
            return hasImportWarnings;
        }

        /// <summary>
        /// Upserts properties by Code. For existing ones it overwrites the extension code,
        /// extension type code and name.
        /// </summary>
        private void AddProperties(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            m_statusLabel.Text = "Copying properties ...";
            System.Windows.Forms.Application.DoEvents();
            TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(dbSourceConn);
            TordeniaPropertyProvider propertyProviderDest = new TordeniaPropertyProvider(dbDestConn);

            foreach (TordeniaProperty property in propertyProvider.GetPropertiesAsObjects())
            {
                TordeniaProperty propertyDest = propertyProviderDest.GetBO(property.Code);

                if (propertyDest == null)
                {
                    propertyProviderDest.AddBO(property);
                }
                else
                {
                    propertyDest.ExtensionCode = property.ExtensionCode;
                    propertyDest.ExtensionTypeCode = property.ExtensionTypeCode;
                    propertyDest.Name = property.Name;
                    propertyProviderDest.UpdateBO(propertyDest);
                }
            }
        }

        /// <summary>
        /// Copies only the first SSCC record from each side. The destination's record is deleted
        /// only when the source has one, so an empty source leaves the destination unchanged, and
        /// an empty destination just receives the source record.
        /// </summary>
        private void AddSSCC(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            m_statusLabel.Text = "Copying SSCC ...";
            System.Windows.Forms.Application.DoEvents();
            TordeniaSSCCProvider sscc = new TordeniaSSCCProvider(dbSourceConn);
            TordeniaSSCCProvider ssccDest = new TordeniaSSCCProvider(dbDestConn);
            TordeniaSSCC obsolete = ssccDest.GetFirstBO();
            TordeniaSSCC source = sscc.GetFirstBO();

            if (obsolete != null && source != null)
            {
                ssccDest.DeleteBO(obsolete);
            }

            if (source != null)
            {
                ssccDest.AddBO(source);
            }
        }

        /// <summary>
        /// Workflows are matched by Name, not by key. Script workflows and WWF workflows are stored
        /// through their own providers. Each source workflow's internal key is then mapped to the
        /// destination workflow's internal key in s_workflowMapping.
        /// </summary>
        private void AddWorkflows(TordeniaDbConnection dbSourceConn, TordeniaDbConnection dbDestConn)
        {
            m_statusLabel.Text = "Copying workflows ...";
            System.Windows.Forms.Application.DoEvents();
            TordeniaWorkflowProvider workflowProvider = new TordeniaWorkflowProvider(dbSourceConn);
            TordeniaWorkflowProvider workflowProviderDest = new TordeniaWorkflowProvider(dbDestConn);
            TordeniaWorkflowWwfProvider workflowWwfProvider = new TordeniaWorkflowWwfProvider(dbSourceConn);
            TordeniaWorkflowWwfProvider workflowWwfProviderDest = new TordeniaWorkflowWwfProvider(dbDestConn);
            TordeniaWorkflowScriptProvider workflowScriptProvider = new TordeniaWorkflowScriptProvider(dbSourceConn);
            TordeniaWorkflowScriptProvider workflowScriptProviderDest = new TordeniaWorkflowScriptProvider(dbDestConn);
            Collection<TordeniaWorkflowBase> workflows = workflowProvider.GetAllWorkflows();
            // Cleared so the mapping only holds pairs from this run.
            s_workflowMapping.Clear();

            foreach (TordeniaWorkflowBase workflow in workflows)
            {
                m_statusLabel.Text = string.Format("Copying workflow {0} ...", workflow.Name);
                System.Windows.Forms.Application.DoEvents();
                TordeniaWorkflow workflowDest = workflowProviderDest.GetWorkflowByName(workflow.Name);

                // TORDENIA_WFSC workflows are scripts with source code that is compiled in the
                // destination. All other workflows are handled as WWF types, identified by
                // TypeName.
                if (workflow.ObjType == "TORDENIA_WFSC")
                {
                    // The script record is looked up with the workflow's own InternalKey, and the
                    // same is done for WWF records below.
                    TordeniaWorkflowScript workflowScript = workflowScriptProvider.GetBO(workflow.InternalKey);
                    int workflowScriptInternalKey = workflowScript.InternalKey;
                    TordeniaWorkflowScript workflowScriptDest;

                    if (workflowDest != null)
                    {
                        // For an existing destination script only ExecutionType is copied here.
                        // Its source code is replaced by the compile step below.
                        workflowScriptDest = workflowScriptProviderDest.GetBO(workflowDest.InternalKey);
                        workflowScriptDest.ExecutionType = workflowScript.ExecutionType;
                        workflowScriptProviderDest.UpdateBO(workflowScriptDest);
                    }
                    else
                    {
                        // After adding, the script is read back by the returned key, so the
                        // compile step works on the destination's record and not on the source
                        // object.
                        int newWorkflowScriptInternalKey = Convert.ToInt32(workflowScriptProviderDest.AddBO(workflowScript));
                        workflowScriptDest = workflowScriptProviderDest.GetBO(newWorkflowScriptInternalKey);
                    }

                    // The source code is read through the source provider and its own connection,
                    // because workflowScriptDest belongs to the destination.
                    string workflowScriptSourceCode = workflowScriptProvider.GetSourceCode(workflowScriptInternalKey, workflowScriptProvider.Connection);
                    workflowScriptProvider.GetBinaryCode(new TordeniaWorkflowScript { InternalKey = workflowScriptInternalKey }, workflowScriptProvider.Connection);

                    if (!string.IsNullOrEmpty(workflowScriptSourceCode))
                    {
                        try
                        {
                            // Compilation runs against the destination connection, which must be a
                            // TordeniaDbConnectionDirect or the cast throws.
                            workflowScriptProviderDest.UpdateSourceFromCodeAndCompile(workflowScriptDest, workflowScriptSourceCode, (TordeniaDbConnectionDirect)workflowScriptProviderDest.Connection);
                        }
                        catch
                        {
                            // A failed compile is swallowed only while a debugger is attached.
                            // Otherwise it is rethrown, and the remaining workflows are not
                            // copied.
                            if (!System.Diagnostics.Debugger.IsAttached)
                            {
                                throw;
                            }
                        }
                    }
                    else
                    {
                        // A script without source code is only reported. The workflow is still
                        // mapped below.
                        System.Windows.Forms.MessageBox.Show(string.Format("The workflow with name {0} has no script!", workflow.Name));
                    }
                }
                else
                {
                    TordeniaWorkflowWwf workflowWwf = workflowWwfProvider.GetBO(workflow.InternalKey);

                    if (workflowDest != null)
                    {
                        TordeniaWorkflowWwf workflowWwfDest = workflowWwfProviderDest.GetBO(workflowDest.InternalKey);
                        workflowWwfDest.ExecutionType = workflowWwf.ExecutionType;
                        workflowWwfDest.TypeName = workflowWwf.TypeName;
                        workflowWwfProviderDest.UpdateBO(workflowWwfDest);
                    }
                    else
                    {
                        Convert.ToInt32(workflowWwfProviderDest.AddBO(workflowWwf));
                    }
                }

                // A newly added workflow has no destination key yet, so it is read back by name.
                if (workflowDest == null)
                {
                    workflowDest = workflowProviderDest.GetWorkflowByName(workflow.Name);
                }

                // If no workflow with that name can be found in the destination here, workflowDest
                // is null and this line throws.
                s_workflowMapping.Add(workflow.InternalKey, workflowDest.InternalKey);
            }
        }

        /// <summary>
        /// Builds one destination production receipt from the source inventory. The batch info
        /// copy, the item lookups, the logistic unit creation and the receipt add all run inside
        /// one TransactionScope. Complete is called only at the end, so any exception leaves the
        /// scope uncompleted and the transaction is rolled back when it is disposed. lastItemCode
        /// records which item was being processed when an error occurred.
        /// </summary>
        private void m_btnCopyStock_Click(object sender, EventArgs e)
        {
            // Stays null outside the line loop, so an error there is logged without an item code.
            string lastItemCode = null;
            try
            {
                m_statusLabel.Text = "Copying stock ...";
                System.Windows.Forms.Application.DoEvents();
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbSourceConn = GetOpenTordeniaDbConnection(m_sboConnectionStringSource))
                    {
                        using (SboConnection dbDestConn = GetOpenSboConnection(m_sboConnectionStringDestination))
                        {
                            AddBatchInfo(dbSourceConn, dbDestConn);
                            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(dbDestConn);
                            TordeniaDictionary<string, TordeniaItemInfo> itemInfoDict = new TordeniaDictionary<string, TordeniaItemInfo>();
                            TordeniaProductionReceiptProvider receiptProvider = new TordeniaProductionReceiptProvider(dbDestConn);
                            TordeniaLogisticUnitIDProvider logisticUnitIDProvider = new TordeniaLogisticUnitIDProvider(dbDestConn);
                            string getStoreInventoryQuery;
                            int count = 0;

                            // The inventory query is filtered by the quality status text chosen on
                            // the form and uses the source database's culture.
                            getStoreInventoryQuery = SboCommands.GetQueryGetInventoryForStockImport(m_cmbQualityStatus.Text, dbSourceConn.DbCultureInfo);

                            using (ISboRecordset st = SboRecordsetHelper.RunQuery(s_log, getStoreInventoryQuery, dbSourceConn))
                            {
                                using (TordeniaProductionReceipt productionReceipt = receiptProvider.GetNewBO())
                                {
                                    // The receipt's GroupNum is the key of the price list chosen
                                    // on the form. If nothing is selected, the cast result is null
                                    // and reading Key throws.
                                    productionReceipt.GroupNum = ((ComboBoxItemKeyName)m_cmbPriceList.SelectedItem).Key;

                                    Collection<string> itemCodeList = new Collection<string>();

                                    // First pass over the recordset: it only collects each
                                    // distinct item code once, so item data can be fetched in a
                                    // single call.
                                    while (!st.EoF)
                                    {
                                        // save collection of item codes
                                        if (!itemCodeList.Contains(st.GetTypedValue<string>("ItemCode")))
                                        {
                                            itemCodeList.Add(st.GetTypedValue<string>("ItemCode"));
                                        }
                                        st.MoveNext();
                                    }

                                    // Rewinds for the second pass, which builds the receipt lines.
                                    st.MoveFirst();

                                    // Item information for all collected codes is loaded together
                                    // and passed to every line added below.
                                    itemInfoDict = itemProvider.GetItemInfosInDictionary(itemCodeList);

                                    // iterate items on store
                                    while (!st.EoF)
                                    {
                                        count++;
                                        // Shows progress against the total row count, for example
                                        // "Stock copy: 3/120" on the third of 120 rows.
                                        m_statusLabel.Text = string.Format("Stock copy: {0}/{1}", count, st.RecordCount);
                                        System.Windows.Forms.Application.DoEvents();
                                        DocumentLineInfo info = new DocumentLineInfo();

                                        info.ItemCode = st.GetTypedValue<string>("ItemCode");
                                        lastItemCode = info.ItemCode;

                                        info.BatchNumber1 = st.GetTypedValue<string>("BatchNumber");
                                        info.BatchNumber2 = st.GetTypedValue<string>("InternalBatchNumber");

                                        info.BestBeforeDate = st.GetTypedValue<DateTime?>("BestBeforeDate");
                                        info.QualityStatusCode = st.GetTypedValue<string>("QualityStatusCode");
                                        info.Quantity = st.GetTypedValue<double>("Quantity");
                                        info.QuantityUom2 = st.GetTypedValue<double?>("QuantityUom2");
                                        // Every line is created with one unit per UoM, whatever
                                        // the source row holds.
                                        info.QuantityPerUom = 1;
                                        info.StorageLocationCode = st.GetTypedValue<string>("StorLocCode");
                                        info.Uom = st.GetTypedValue<string>("Uom");
                                        info.Uom2 = st.GetTypedValue<string>("Uom2");
                                        info.WarehouseCode = st.GetTypedValue<string>("SboWhsCode");

                                        string sscc = st.GetTypedValue<string>("SSCC");

                                        // A logistic unit identifier is looked up or created only
                                        // for rows that carry an SSCC. It receives that SSCC
                                        // together with the supplier's logistic unit ID.
                                        if (!string.IsNullOrEmpty(sscc))
                                        {
                                            info.LogisticUnitIdentKey = logisticUnitIDProvider.GetCreateLUID(sscc, st.GetTypedValue<string>("SupplierLogisticUnitID"));
                                        }

                                        // Each inventory row becomes a line on the same receipt,
                                        // so the whole stock is posted as one document.
                                        DocumentInfoHelper.AddDocumentLineInfoToBO<TordeniaProductionReceipt, TordeniaProductionReceiptLine>(info, productionReceipt, receiptProvider, itemInfoDict);
                                        st.MoveNext();
                                    }

                                    // Reset after the loop so that a failure while adding the
                                    // receipt is not logged against the last item.
                                    lastItemCode = null;

                                    m_statusLabel.Text = "Stock copy: Add receipt to SAP";
                                    System.Windows.Forms.Application.DoEvents();

                                    // If the query returned no rows, no receipt is added, but the
                                    // scope is still completed.
                                    if (productionReceipt.Lines.Count > 0)
                                    {
                                        receiptProvider.AddBO(productionReceipt);
                                    }
                                }
                            }
                        }
                    }

                    m_statusLabel.Text = "Stock copied";
                    // Commits the batch info, logistic units and receipt together, and is reached
                    // only when everything above succeeded.
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                // The full exception text is shown to the user. The log entry names the item only
                // when the failure happened while building receipt lines.
                MessageBox.Show(ex.ToString(), "Error importing", MessageBoxButtons.OK, MessageBoxIcon.Error);

                if (!string.IsNullOrEmpty(lastItemCode))
                {
                    s_log.Error(string.Format("Error on item {0}", lastItemCode), ex);
                }
                else
                {
                    s_log.Error(string.Empty, ex);
                }

                m_statusLabel.Text = "Error copying stock.";
            }
        }
    }
}
