/*
 * Runs cycle counts by handing each request to a pluggable cycle count controller, and also books
 * direct count results itself. The controller class is found once per process: the property
 * "CCCTRL" names an extension, and that extension's Type string is resolved into a Type cached in
 * a static field. Every public call then creates a fresh controller instance on this provider's
 * connection, fetches the controller parameters, and delegates; when either is missing the call
 * does nothing or returns false or null. ExecuteDirectCycleCount books its own documents in this
 * order: a quality status reset, a production issue for negative differences, a production receipt
 * for positive ones, a lost-and-found move for second-unit differences, and finally marks the
 * location counted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.CycleCountController;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaCycleCountProvider : TordeniaCycleCountProviderBase
    {
        /// <summary>
        /// Logger keyed on the declaring type; the static helpers below also pass it to query runs
        /// and serial number errors.
        /// </summary>
        private static readonly ILog s_log =
            Foundation.Diagnostics.LogProvider.GetLogger(
                MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Resolved controller type, shared by every instance of this provider. It stays null while
        /// unresolved or when resolution failed, and because the null check runs again on each
        /// call, a failed lookup is retried and logged again on every later call.
        /// </summary>
        private static Type s_cycleCountControllerType = null;

        
        /// <summary>
        /// Parameterless constructor, with no connection passed to the base.
        /// </summary>
        public TordeniaCycleCountProvider()
        {
        }

        /// <summary>
        /// Binds the provider to a connection; the static helpers below use this constructor to
        /// read cycle count parameters on the connection they were given.
        /// </summary>
        public TordeniaCycleCountProvider(TordeniaDbConnection conn)
            : base(conn)
        {
        }

        /// <summary>
        /// Determines whether [does location need to be counted] [the specified location code].
        /// </summary>
        /// <param name="locationCode">The location code.</param>
        /// <param name="otherOperationType">Type of the other operation.</param>
        /// <returns></returns>
        public bool DoesLocationNeedToBeCounted(string locationCode, TordeniaOtherOperationForCycleCountType otherOperationType)
        {
            // A new controller instance is created on every call, so no controller state carries
            // over from one request to the next.
            ICycleCountController cycleCountController = this.GetCycleCountController();
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersCycleCountController();

            if (parameters != null &&
                cycleCountController != null)
            {
                // The decision is left entirely to the controller, which receives the parameter
                // set together with the location and the kind of operation.
                return cycleCountController.DoesLocationNeedToBeCountedDuringOtherOperation(parameters, locationCode, otherOperationType);

            }

            // With no controller type configured or no parameters, the location is reported as not
            // needing a count.
            return false;
        }
        
        /// <summary>
        /// Gets the cycle count controller.
        /// </summary>
        /// <returns></returns>
        public ICycleCountController GetCycleCountController()
        {
            // First, unlocked check; once the type is cached, later calls go straight to creating
            // the instance.
            if (TordeniaCycleCountProvider.s_cycleCountControllerType == null)
            {
                // The lock is taken on this provider instance while the shared static field is
                // being filled in.
                lock (this)
                {
                    // Checked again inside the lock so that a caller that waited on the lock does
                    // not resolve the type a second time after another caller has already set it.
                    if (TordeniaCycleCountProvider.s_cycleCountControllerType == null)
                    {
                        // The property with code "CCCTRL" holds the extension code of the
                        // configured controller.
                        TordeniaPropertyProvider provider = new TordeniaPropertyProvider(this.Connection);
                        TordeniaProperty propertyExtensionSetting =
                            provider.GetBO("CCCTRL");

                        TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(this.Connection);
                        // The extension object is disposed as soon as its Type string has been
                        // read.
                        using (TordeniaExtension extension = extensionProvider.GetBO(propertyExtensionSetting.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                string typeName = extension.Type;
                                // A null result is not thrown here; it is logged just below and
                                // leaves the cache null.
                                TordeniaCycleCountProvider.s_cycleCountControllerType = Fensanix.Foundation.Utilities.TypeResolver.GetType(typeName, false);

                                if (TordeniaCycleCountProvider.s_cycleCountControllerType == null)
                                {
                                    TordeniaCycleCountProvider.s_log.ErrorFormat("Cycle count controller - The cycle count controller of type '{0}' can NOT be found.", typeName);
                                }
                            }
                            else
                            {
                                // Reached when the extension code from the property leads to no
                                // extension record.
                                TordeniaCycleCountProvider.s_log.ErrorFormat("Cycle count controller - No cycle count controller is set.");
                            }
                        }
                    }
                }
            }
            
            // The cached type is instantiated through its parameterless constructor and cast to
            // ICycleCountController.
            if (TordeniaCycleCountProvider.s_cycleCountControllerType != null)
            {
                ICycleCountController cycleCountController = Activator.CreateInstance(TordeniaCycleCountProvider.s_cycleCountControllerType) as ICycleCountController;
                // The controller works on the same connection as this provider.
                cycleCountController.Connection = this.Connection;
                return cycleCountController;
            }

            // Null tells every caller in this class to skip the operation.
            return null;
        }

        /// <summary>
        /// Get the cycle count differences for a warehouse location (SBO level) and list of itemgroups.
        /// </summary>
        /// <param name="tordeniaWarehouseCode">The code of the warehouse.</param>
        /// <param name="itemGroups">The list of itemgroups.</param>
        /// <param name="onlyOpenLines">if set to <c>true</c> returns only the open lines.</param>
        /// <returns>All the differences</returns>
        public TordeniaCycleCountProcessView GetDifferences(string tordeniaWarehouseCode, IList<int> itemGroups, bool onlyOpenLines)
        {
            // Same pattern as the other delegating methods: a fresh controller plus the current
            // parameter set.
            ICycleCountController cycleCountController = this.GetCycleCountController();
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersCycleCountController();

            if (parameters != null &&
                cycleCountController != null)
            {
                // The controller builds the whole difference view for the warehouse, the item
                // groups and the open-lines filter.
                return cycleCountController.GetDifferences(parameters, tordeniaWarehouseCode, itemGroups, onlyOpenLines);

            }

            // Null rather than an empty view when no controller or parameters are available.
            return null;
        }

        /// <summary>
        /// Executes the differences.
        /// </summary>
        /// <param name="list">The items to process.</param>
        /// <param name="accountCodeReceipt">The account code receipt.</param>
        /// <param name="accountCodeIssue">The account code issue.</param>
        /// <param name="comments">The comments.</param>
        /// <param name="tordeniaWarehouseCode">The code of the warehouse.</param>
        /// <param name="postingDate">The posting date.</param>
        public void ProcessDifferences(Collection<CycleCountInventoryItemInfo> list, string accountCodeReceipt, string accountCodeIssue, string comments, string tordeniaWarehouseCode, DateTime postingDate)
        {
            // Nothing is booked and no error is raised when the controller or parameters are
            // missing.
            ICycleCountController cycleCountController = this.GetCycleCountController();
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersCycleCountController();

            if (parameters != null &&
                cycleCountController != null)
            {
                // The controller receives both account codes, the comments and the posting date
                // and does the booking.
                cycleCountController.ProcessDifferences(parameters, list, accountCodeReceipt, accountCodeIssue, comments, tordeniaWarehouseCode, postingDate);
            }
        }

        /// <summary>
        /// Gets the price list for cycle count issue.
        /// </summary>
        /// <returns></returns>
        public int GetPriceListForCycleCountIssue()
        {
            // Parameter "CC-PL"; -1 is returned when it is not set.
            // ExecuteDirectCycleCount_ManageMinusQuantityItem puts this value into the issue
            // document's PaymentGroupCode.
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersCycleCountController();
            return Foundation.Data.Sbo.Providers.TordeniaParameterValueProvider.GetParameterValue<int>(
                parameters, "CC-PL", -1);
        }

        /// <summary>
        /// Gets the price list for cycle count receipt.
        /// </summary>
        /// <returns></returns>
        public int GetPriceListForCycleCountReceipt()
        {
            // Parameter "CC-PLGR", default -1; used as the PaymentGroupCode of the receipt
            // document in ExecuteDirectCycleCount_ManageAddQuantityItem.
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersCycleCountController();
            return Foundation.Data.Sbo.Providers.TordeniaParameterValueProvider.GetParameterValue<int>(
                parameters, "CC-PLGR", -1);
        }

        /// <summary>
        /// Needs to the enter reason when skipping count.
        /// </summary>
        /// <returns></returns>
        public bool NeedToEnterReasonWhenSkippingCount()
        {
            // Parameter "CC-ERSC", read as a flag; false when it is not set.
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersCycleCountController();
            return Foundation.Data.Sbo.Providers.TordeniaParameterValueProvider.GetParameterValue<bool>(
                parameters, "CC-ERSC", false);
        }

        /// <summary>
        /// Allows to select account.
        /// </summary>
        /// <returns></returns>
        public bool AllowToSelectAccountOnPerpetualInventory()
        {
            // Parameter "CC-SAPI", read as a flag; false when it is not set.
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersCycleCountController();
            return Foundation.Data.Sbo.Providers.TordeniaParameterValueProvider.GetParameterValue<bool>(
                parameters, "CC-SAPI", false);
        }

        /// <summary>
        /// Allows to set price manually.
        /// </summary>
        /// <returns></returns>
        public bool AllowToSetPriceManually()
        {
            // Parameter "CC-PMSP", read as a flag; false when it is not set.
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersCycleCountController();
            return Foundation.Data.Sbo.Providers.TordeniaParameterValueProvider.GetParameterValue<bool>(
                parameters, "CC-PMSP", false);
        }

        /// <summary>
        /// Skips the count during other operation.
        /// </summary>
        /// <param name="locationCode">The location code.</param>
        /// <param name="otherOperationType">Type of the other operation.</param>
        /// <param name="reasonInfo">The reason info.</param>
        public void SkipCountDuringOtherOperation(string locationCode, TordeniaOtherOperationForCycleCountType otherOperationType, ReasonInfo reasonInfo)
        {
            // The reason info passes through unchanged to the controller, which records the skip.
            ICycleCountController cycleCountController = this.GetCycleCountController();
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersCycleCountController();

            if (parameters != null && cycleCountController != null)
            {
                cycleCountController.SkipCountDuringOtherOperation(parameters, locationCode, otherOperationType, reasonInfo);
            }
        }

        /// <summary>
        /// Performs the count during other operation.
        /// </summary>
        /// <param name="listOfItemsToUpdate">The list of items to update.</param>
        /// <param name="locationCode">The location code.</param>
        /// <param name="otherOperationType">Type of the other operation.</param>
        /// <param name="deviceID">The device ID.</param>
        public void PerformCountDuringOtherOperation(Collection<CycleCountInventoryItemInfo> listOfItemsToUpdate, string locationCode, TordeniaOtherOperationForCycleCountType otherOperationType, string deviceID)
        {
            // The counted lines and the device ID go to the controller together with the operation
            // type that triggered the count.
            ICycleCountController cycleCountController = this.GetCycleCountController();
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersCycleCountController();

            if (parameters != null && cycleCountController != null)
            {
                cycleCountController.PerformCountDuringOtherOperation(parameters, listOfItemsToUpdate, locationCode, otherOperationType, deviceID);
            }
        }
        
        /// <summary>
        /// Performs the count during cycle count.
        /// </summary>
        /// <param name="listOfItemsToUpdate">The list of items to update.</param>
        /// <param name="locationCode">The location code.</param>
        /// <param name="deviceID">The device ID.</param>
        public void PerformCountDuringCycleCount(Collection<CycleCountInventoryItemInfo> listOfItemsToUpdate, string locationCode, string deviceID)
        {
            // Counterpart of PerformCountDuringOtherOperation for a regular cycle count, so no
            // other operation type is passed.
            ICycleCountController cycleCountController = this.GetCycleCountController();
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersCycleCountController();

            if (parameters != null && cycleCountController != null)
            {
                cycleCountController.PerformCountDuringCycleCount(parameters, listOfItemsToUpdate, locationCode, deviceID);
            }
        }

        /// <summary>
        /// Adds the locations to be counted.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="jobName">Name of the job.</param>
        public void SelectLocationsToCount(CycleCountSelectLocationInfo info, string jobName=null)
        {
            // jobName is optional and is passed to the controller as null when omitted.
            ICycleCountController cycleCountController = this.GetCycleCountController();
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersCycleCountController();

            if (parameters != null && cycleCountController != null)
            {
                cycleCountController.SelectLocationsToCount(parameters, info, jobName);
            }
        }

        /// <summary>
        /// Performs the cycle count robot.
        /// </summary>
        public void PerformCycleCountRobot()
        {
            // The robot run needs only the parameter set; location selection and timing are left
            // to the controller.
            ICycleCountController cycleCountController = this.GetCycleCountController();
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersCycleCountController();

            if (parameters != null && cycleCountController != null)
            {
                cycleCountController.PerformCycleCountRobot(parameters);
            }
        }

        /// <summary>
        /// Executes the direct cycle count.
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="listOfItemsToReset">Identifications of warehouse items</param>
        /// <param name="defaultQualityStatus">Default quality status name after items are reseted</param>
        /// <param name="listOfItemsToUpdate">Cycle Count items with negative or positive quantity</param>
        /// <param name="listOfItemsToCreate">New Cycle Count items to be created and its quantity added</param>
        /// <param name="locationCode">Storage location</param>
        /// <param name="sndProv">Serial number provider</param>
        /// <param name="prdRecProv">Production receipt provider</param>
        /// <param name="prdIssueProv">Production issue provider</param>
        public void ExecuteDirectCycleCount(
            TordeniaDbConnection conn,
            Collection<int> listOfItemsToReset,
            string defaultQualityStatus,
            Collection<CycleCountInventoryItemInfo> listOfItemsToUpdate,
            Collection<CycleCountInventoryItemInfo> listOfItemsToCreate,
            string locationCode,
            ISboSerialNumberDetailProvider sndProv,
            ITordeniaProductionReceiptProvider prdRecProv,
            ITordeniaProductionIssueProvider prdIssueProv
            )
        {
            // The reset list may be null or empty, and then the quality status step is skipped.
            if (listOfItemsToReset != null && listOfItemsToReset.Count > 0)
            {
                ExecuteDirectCycleCount_ResetQualityStatus(conn, listOfItemsToReset, defaultQualityStatus);
            }

            // The update and create lists are read without a null check, so callers must pass a
            // collection, even an empty one. Each helper below picks lines by the sign of
            // CurrentStock: the issue takes negative values, the receipt positive ones, and the
            // weight step only zero. That is why the same update list can feed all three.
            if (listOfItemsToUpdate.Count > 0)
            {
                // The issue step also writes the ItemTransactionalInfoKey, and for dummy serials
                // the serial list, back onto the items in this list.
                ExecuteDirectCycleCount_ManageMinusQuantityItem(conn, listOfItemsToUpdate, sndProv,prdIssueProv);
                ExecuteDirectCycleCount_ManageAddQuantityItem(conn, listOfItemsToUpdate, false, prdRecProv);
                ExecuteDirectCycleCount_ManageWeightDifference(conn, listOfItemsToUpdate);
            }

            if (listOfItemsToCreate.Count > 0)
            {
                // Created items go through the receipt step with LUID validation on, so a scanned
                // SSCC with no key yet can get a new or existing logistic unit.
                ExecuteDirectCycleCount_ManageAddQuantityItem(conn, listOfItemsToCreate, true, prdRecProv);
            }

            if (!string.IsNullOrEmpty(locationCode))
            {
                // Marks the location counted after all documents are booked, with no other
                // operation type, the label "Direct" and 0 as the last argument. An empty location
                // code skips this step.
                this.SetLocationCounted(locationCode, TordeniaOtherOperationForCycleCountType.None, "Direct", 0);
            }
        }
        
        #region Methods

        /// <summary>
        /// Sets every listed warehouse item key back to the given default quality status through
        /// the move provider.
        /// </summary>
        private static void ExecuteDirectCycleCount_ResetQualityStatus(TordeniaDbConnection conn, Collection<int> listOfItemsToReset, string defaultQualityStatus)
        {
            TordeniaMoveProvider moveProv = new TordeniaMoveProvider(conn);
            moveProv.ChangeQualityStatus(listOfItemsToReset, defaultQualityStatus);
        }

        /// <summary>
        /// Books negative count differences as one production issue. Known serials are resolved and
        /// taken out of stock, and units with unknown serials on SAP-serial items managed on release only get
        /// generated dummy serials.
        /// </summary>
        private static void ExecuteDirectCycleCount_ManageMinusQuantityItem(TordeniaDbConnection conn, Collection<CycleCountInventoryItemInfo> listOfItemsIssue, ISboSerialNumberDetailProvider sndProv, ITordeniaProductionIssueProvider prdProv)
        {
            // A second cycle count provider on the same connection is used only to read the
            // "CC-DMSR" and "CC-PL" parameters.
            TordeniaOseProvider oseProv = new TordeniaOseProvider(conn);
            TordeniaCycleCountProvider ccProv = new TordeniaCycleCountProvider(conn);
            TordeniaSerialNumberProvider snProv = new TordeniaSerialNumberProvider(conn);
            TordeniaSerialNumberLinkToDocumentProvider linkSnProv = new TordeniaSerialNumberLinkToDocumentProvider(conn);
            TordeniaItemTransactionalInfoProviderBase itiProv = new TordeniaItemTransactionalInfoProviderBase(conn);

            // One document collects the lines of every item and is booked once at the end, so a
            // thrown serial error leaves nothing booked by this method.
            DocumentInfo docInfo;
            docInfo = new DocumentInfo();

            foreach (CycleCountInventoryItemInfo ccItem in listOfItemsIssue)
            {
                // A negative CurrentStock is counted stock below the recorded stock. For example,
                // -3 becomes an issue line of quantity 3.
                if (ccItem.CurrentStock < 0)
                {
                    DocumentLineInfo docLinInfo = new DocumentLineInfo();

                    if (!string.IsNullOrEmpty(ccItem.BatchNumber))
                    {
                        docLinInfo.BatchNumber1 = ccItem.BatchNumber;
                    }

                    if (!string.IsNullOrEmpty(ccItem.SecondBatchNumber))
                    {
                        docLinInfo.BatchNumber2 = ccItem.SecondBatchNumber;
                    }

                    if (ccItem.BestBeforeDate != null)
                    {
                        docLinInfo.BestBeforeDate = ccItem.BestBeforeDate;
                    }
                    docLinInfo.ItemCode = ccItem.ItemCode;

                    // The key is only looked up here, not created, and it overwrites any key
                    // already on the item; the serial lookups below use it.
                    ccItem.ItemTransactionalInfoKey = itiProv.GetItemTransactionalInfoKey(ccItem.ItemCode, ccItem.BatchNumber, ccItem.SecondBatchNumber, ccItem.BestBeforeDate);
                    docLinInfo.ReasonInfo = ccItem.ReasonInfo;
                    if (ccItem.LogisticUnitIdentKey != null)
                    {
                        docLinInfo.LogisticUnitIdentKey = ccItem.LogisticUnitIdentKey.Value;
                    }
                    docLinInfo.SSCC = ccItem.SSCC;
                    docLinInfo.QualityStatusCode = ccItem.QualityStatusCode;
                    docLinInfo.Quantity = ccItem.CurrentStock * -1;
                    docLinInfo.QuantityPerUom = 1;
                    docLinInfo.StorageLocationCode = ccItem.LocationCode;
                    // Negated like the main quantity; when the item has no second-unit quantity
                    // the result stays null.
                    docLinInfo.QuantityUom2 = ccItem.CurrentStockUom2 * -1;
                    docLinInfo.Uom2 = ccItem.Uom2;
                    TordeniaOseWarehouseInfo oseInfo;
                    // The storage location's warehouse info gives the SBO warehouse code for the
                    // line and the Tordenia warehouse code for serial creation.
                    oseInfo = oseProv.GetTordeniaWarehouseInfo(docLinInfo.StorageLocationCode);
                    docLinInfo.WarehouseCode = oseInfo.SboWarehouseCode;
                    
                    #region Manage Serial Numbers

                    // Serial handling runs for items whose serials are tracked per location. It
                    // also runs for SAP-serial items managed on release only, whether or
                    // not their location is tracked.
                    if (((ccItem.ItemInfo.HasSAPSerialNumber || ccItem.ItemInfo.HasSerialNumber) && ccItem.ItemInfo.TrackLocationSerialNumber) || (ccItem.ItemInfo.HasSAPSerialNumber && ccItem.ItemInfo.ManageMethod == SboItemManageMethod.OnReleaseOnly))
                    {
                        string query = null;
                        // The dummy format is read here but checked only when dummy serials are
                        // actually needed below.
                        string dummyFormat = Foundation.Data.Sbo.Providers.TordeniaParameterValueProvider.GetParameterValue<string>(ccProv.GetParametersCycleCountController(), "CC-DMSR", "");
                        // Starts at the full issue quantity. For example, an issue of 5 with 2
                        // scanned serials leaves 3 to book under dummies.
                        double sysQuantToBook = docLinInfo.Quantity;

                        if (ccItem.ListOfSerialNumbers != null && ccItem.ListOfSerialNumbers.Count > 0)
                        {
                            // Scanned serials are subtracted from the issue quantity. What
                            // remains, sysQuantToBook, is the count of units without a known
                            // serial, and the on-release-only branch below books those under dummy
                            // serials.
                            sysQuantToBook -= ccItem.ListOfSerialNumbers.Count;

                            // For items managed on release only, the scanned serials first have to
                            // be known on the SBO side before they can be issued.
                            if (ccItem.ItemInfo.ManageMethod == SboItemManageMethod.OnReleaseOnly)
                            {
                                // Works on a copy, so removing found serials does not change the
                                // item's own list.
                                List<string> commonSerials = new List<string>(ccItem.ListOfSerialNumbers);
                                query = SboCommands.GetQueryGetExistingSAPSerialNumbers(ccItem.ItemCode, commonSerials, ((ITordeniaDbConnection)conn).DbCultureInfo, ((ITordeniaDbConnection)conn).DbTool);
                                using (ISboRecordset rs = Foundation.Data.Sbo.Utilities.SboRecordsetHelperCommon.RunQuery(TordeniaCycleCountProvider.s_log, query, conn, null))
                                {
                                    while (!rs.EoF)
                                    {
                                        string distNumber = rs.GetTypedValue<string>("DistNumber");

                                        // Every serial the query finds is removed, leaving only
                                        // the scanned serials that do not exist yet.
                                        if (commonSerials.Contains(distNumber))
                                        {
                                            commonSerials.Remove(distNumber);
                                        }

                                        rs.MoveNext();
                                    }
                                }

                                List<int> listOfRefAbsEntry = new List<int>();

                                if (commonSerials.Count > 0)
                                {
                                    // Fetches document references in the SBO warehouse for as many
                                    // units as there are unknown serials; duplicate AbsEntry
                                    // values are added only once.
                                    query = SboCommands.GetQueryGetDocumentReferencesToUpdateSerialNumbers(ccItem.ItemCode, oseInfo.SboWarehouseCode, commonSerials.Count, ((ITordeniaDbConnection)conn).DbCultureInfo, ((ITordeniaDbConnection)conn).DbTool);

                                    using (ISboRecordset rs = Foundation.Data.Sbo.Utilities.SboRecordsetHelperCommon.RunQuery(TordeniaCycleCountProvider.s_log, query, conn, null))
                                    {
                                        while (!rs.EoF)
                                        {
                                            int absEntry = rs.GetTypedValue<int>("AbsEntry");

                                            if (!listOfRefAbsEntry.Contains(absEntry))
                                            {
                                                listOfRefAbsEntry.Add(absEntry);
                                            }

                                            rs.MoveNext();
                                        }
                                    }

                                    // Passes the collected references and the serials that were
                                    // not found to the serial number detail provider.
                                    sndProv.UpdateSerialNumbers(listOfRefAbsEntry, commonSerials, true);
                                }
                            }

                            TordeniaDictionary<string, SerialNumberDetails> serials;

                            // On-release-only SAP serial items get keys created when missing; for
                            // all other tracked items only existing serials are accepted.
                            if (ccItem.ItemInfo.HasSAPSerialNumber && ccItem.ItemInfo.ManageMethod == SboItemManageMethod.OnReleaseOnly)
                            {
                                serials = snProv.GetCreateSerialNumberKeyList(ccItem.ItemCode, ccItem.ListOfSerialNumbers, ccItem.ItemTransactionalInfoKey, null, false, ccItem.LogisticUnitIdentKey, oseInfo.TordeniaWarehouseCode);
                            }
                            else
                            {
                                serials = snProv.GetSerialNumberKeyList(ccItem.ItemCode, ccItem.ListOfSerialNumbers, ccItem.ItemTransactionalInfoKey, true, ccItem.LogisticUnitIdentKey);
                            }

                            // A count mismatch means at least one scanned serial has no key; the
                            // first such serial raises a serial-number-not-valid error for a goods
                            // issue.
                            if (serials.Count != ccItem.ListOfSerialNumbers.Count)
                            {
                                foreach (string item in ccItem.ListOfSerialNumbers)
                                {
                                    if (!serials.ContainsKey(item))
                                    {
                                        throw new FensanixException(FensanixErrors.SerialNumberNotValid(TordeniaCycleCountProvider.s_log, SboObjectTypes.GoodsIssue, item, new Collection<FensanixError>()));
                                    }
                                }
                            }

                            // The document line carries exactly the resolved serials, and their
                            // internal keys are collected for the stock update.
                            docLinInfo.ListOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();
                            Collection<int> listOfSerialNumbers = new Collection<int>();
                            foreach (KeyValuePair<string, SerialNumberDetails> item in serials)
                            {
                                docLinInfo.ListOfSerialNumbers.Add(item.Key, item.Value);
                                listOfSerialNumbers.Add(item.Value.TordeniaInternalKey);
                            }

                            // The issued serials are marked as no longer in stock.
                            snProv.SetInStock(listOfSerialNumbers, false);
                        }

                        // Also reached when no serials were scanned, because sysQuantToBook then
                        // still holds the full issue quantity.
                        if (ccItem.ItemInfo.ManageMethod == SboItemManageMethod.OnReleaseOnly && sysQuantToBook > 0)
                        {
                            // The dummies are appended to the item's own list, so it must exist
                            // first.
                            if (ccItem.ListOfSerialNumbers == null)
                            {
                                ccItem.ListOfSerialNumbers = new Collection<string>();
                            }

                            // Booking units without a serial is impossible without a format, so
                            // the whole issue stops here.
                            if (string.IsNullOrEmpty(dummyFormat))
                            {
                                throw new Exception("Dummy serial number format should be filled in to book lost serial numbers on release only");
                            }

                            List<int> listOfRefAbsEntry = new List<int>();
                            // References are fetched for as many units as there are dummies to
                            // generate.
                            query = SboCommands.GetQueryGetDocumentReferencesToUpdateSerialNumbers(ccItem.ItemCode, oseInfo.SboWarehouseCode, Convert.ToInt32(sysQuantToBook), ((ITordeniaDbConnection)conn).DbCultureInfo, ((ITordeniaDbConnection)conn).DbTool);

                            using (ISboRecordset rs = Foundation.Data.Sbo.Utilities.SboRecordsetHelperCommon.RunQuery(TordeniaCycleCountProvider.s_log, query, conn, null))
                            {
                                while (!rs.EoF)
                                {
                                    int absEntry = rs.GetTypedValue<int>("AbsEntry");

                                    if (!listOfRefAbsEntry.Contains(absEntry))
                                    {
                                        listOfRefAbsEntry.Add(absEntry);
                                    }

                                    rs.MoveNext();
                                }
                            }

                            // Numbering starts at 0 when the query returns no row or a null value.
                            int lastDummyNr = 0;
                            query = SboCommands.GetLastDummySerialNumberForCycleCount(dummyFormat, ccItem.ItemCode, ((ITordeniaDbConnection)conn).DbTool);

                            using (ISboRecordset rs = Foundation.Data.Sbo.Utilities.SboRecordsetHelperCommon.RunQuery(TordeniaCycleCountProvider.s_log, query, conn, null))
                            {
                                if (!rs.EoF)
                                {
                                    int? calcLast = rs.GetTypedValue<int?>(0);

                                    if (calcLast != null)
                                    {
                                        // Continues after the highest number already used for this
                                        // format and item. For example, a last value of 41 makes
                                        // the first new dummy 42.
                                        lastDummyNr = calcLast.Value + 1;
                                    }
                                }
                            }

                            List<string> listOfSN = new List<string>();

                            for (int i = 0; i < sysQuantToBook; i++)
                            {
                                // The format and the running number are joined and only the
                                // rightmost 36 characters are kept, so the number part survives.
                                // For example, "DUM" and 42 give "DUM42".
                                string generatedDummySN = dummyFormat + lastDummyNr.ToString();
                                generatedDummySN = generatedDummySN.Substring(Math.Max(0, generatedDummySN.Length - 36));
                                listOfSN.Add(generatedDummySN);
                                // Adding each dummy to the item's list makes the key lookup below
                                // cover scanned and dummy serials together.
                                ccItem.ListOfSerialNumbers.Add(generatedDummySN);
                                lastDummyNr++;
                            }

                            sndProv.UpdateSerialNumbers(listOfRefAbsEntry, new List<string>(listOfSN), true);
                            TordeniaDictionary<string, SerialNumberDetails> serials;
                            // Creates keys for the combined list. The logistic unit is passed only
                            // for location-tracked items; otherwise the serials are created
                            // without one.
                            serials = snProv.GetCreateSerialNumberKeyList(ccItem.ItemCode, ccItem.ListOfSerialNumbers, ccItem.ItemTransactionalInfoKey, null, true,
                                ccItem.ItemInfo.TrackLocationSerialNumber ? ccItem.LogisticUnitIdentKey : null, oseInfo.TordeniaWarehouseCode);

                            // Same check as for scanned serials: each serial in the combined list
                            // must have received a key.
                            if (serials.Count != ccItem.ListOfSerialNumbers.Count)
                            {
                                foreach (string item in ccItem.ListOfSerialNumbers)
                                {
                                    if (!serials.ContainsKey(item))
                                    {
                                        throw new FensanixException(FensanixErrors.SerialNumberNotValid(TordeniaCycleCountProvider.s_log, SboObjectTypes.GoodsIssue, item, new Collection<FensanixError>()));
                                    }
                                }
                            }

                            // Replaces the line's serials with the combined set of scanned and
                            // dummy serials, so the line matches the full issue quantity.
                            docLinInfo.ListOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();
                            Collection<int> listOfSerialNumbers = new Collection<int>();
                            foreach (KeyValuePair<string, SerialNumberDetails> item in serials)
                            {
                                docLinInfo.ListOfSerialNumbers.Add(item.Key, item.Value);
                                listOfSerialNumbers.Add(item.Value.TordeniaInternalKey);
                            }

                            // The combined set, dummies included, is marked as out of stock.
                            snProv.SetInStock(listOfSerialNumbers, false);
                        }
                    }

                    #endregion Manage Serial Numbers

                    // Lines are added only for negative differences, so every line quantity here
                    // is positive.
                    docInfo.DocumentLines.Add(docLinInfo);
                }
            }

            // A document is booked only when at least one negative difference was found.
            if (docInfo.DocumentLines.Count > 0 && docInfo.DocumentLines[0].Quantity > 0)
            {
                // The "CC-PL" parameter, or -1 when it is not set, is written into
                // PaymentGroupCode.
                docInfo.PaymentGroupCode = ccProv.GetPriceListForCycleCountIssue();
                docInfo.Comments = "Stock change RF";

                TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> oseSerialsPerDocLine;
                // The conversion also returns the Tordenia serials per document line, which are
                // needed to link the serials once the document exists.
                TordeniaXmlProductionIssue productionIssue = prdProv.ConvertDocumentInfoToTordeniaBOM(docInfo, out oseSerialsPerDocLine);
                Foundation.Data.Sbo.DataObjects.DocumentRef documentRef = prdProv.AddProductionIssue(productionIssue, null);
                // Links each line's serials to the newly created production issue through the
                // controller's static helper.
                Generators.CycleCountController.CycleCountController.AddSerialNumberLinks(linkSnProv, snProv, oseSerialsPerDocLine, documentRef);
            }
        }

        /// <summary>
        /// Moves second-unit-only differences between a location and its warehouse's lost-and-found
        /// location, using one move document for all items.
        /// </summary>
        private static void ExecuteDirectCycleCount_ManageWeightDifference(TordeniaDbConnection conn, Collection<CycleCountInventoryItemInfo> listOfItems)
        {
            TordeniaMoveProvider moveProv = new TordeniaMoveProvider(conn);
            TordeniaOseProvider oseProv = new TordeniaOseProvider(conn);
            // The move is disposed at the end, whether or not it was added.
            using (TordeniaMove move = moveProv.GetNewBO())
            {
                foreach (CycleCountInventoryItemInfo item in listOfItems)
                {
                    TordeniaOseWarehouseInfo moveInfo = oseProv.GetTordeniaWarehouseInfo(item.LocationCode);
                    // Only lines without a unit difference qualify, and only in warehouses that
                    // have a lost-and-found location; unit differences were already booked by the
                    // issue and receipt steps.
                    if (!string.IsNullOrEmpty(moveInfo.StorageLocationCodeLostAndFound) && item.CurrentStock == 0)
                    {
                        if (item.CurrentStockUom2 != null)
                        {
                            // A null or zero second-unit difference produces no move line.
                            if (item.CurrentStockUom2.Value != 0)
                            {
                                TordeniaMoveLine moveLine = moveProv.GetNewAddedLine(move);

                                // Each line is tagged with this fixed base type and base entry 0.
                                moveLine.BaseType = "TORDENIA_CYCO";
                                moveLine.BaseEntry = 0;
                                moveLine.ItemTransactionalInfoKey = item.ItemTransactionalInfoKey;
                                moveLine.ItemCode = item.ItemCode;
                                moveLine.ItemDescription = item.ItemDescription;
                                moveLine.ReasonCode = item.ReasonInfo.ReasonCode;
                                moveLine.ReasonFreeText = item.ReasonInfo.ReasonFreeText;
                                moveLine.SourceLogisticUnitIdentKey = item.LogisticUnitIdentKey;
                                moveLine.SourceQualityStatusCode = item.QualityStatusCode;
                                moveLine.DestinationQualityStatusCode = item.QualityStatusCode;
                                // CurrentStock is 0 here, so only the second-unit quantity moves.
                                moveLine.Quantity = item.CurrentStock;
                                // The sign only picks the direction; the line quantity is the
                                // absolute value. For example, -1.5 moves 1.5 out to
                                // lost-and-found.
                                moveLine.QuantityUom2 = Math.Abs(item.CurrentStockUom2.Value);
                                moveLine.QuantityPerUom = 1;
                                // A negative value moves stock from the location to
                                // lost-and-found, and a positive one moves it back into the
                                // location.
                                if (item.CurrentStockUom2.Value < 0)
                                {
                                    moveLine.SourceStorageLocationCode = item.LocationCode;
                                    moveLine.DestinationStorageLocationCode = moveInfo.StorageLocationCodeLostAndFound;
                                }
                                else
                                {
                                    moveLine.DestinationStorageLocationCode = item.LocationCode;
                                    moveLine.SourceStorageLocationCode = moveInfo.StorageLocationCodeLostAndFound;
                                }
                                moveLine.Uom = item.Uom;
                                moveLine.Uom2 = item.Uom2;
                            }
                        }
                    }
                }

                // The move is added only when at least one line was created.
                if (move.Lines.Count > 0)
                {
                    moveProv.AddBO(move);
                }
            }
        }

        /// <summary>
        /// Books positive count differences as one production receipt. validateLuid lets a line
        /// with an SSCC but no logistic unit key get one, and ExecuteDirectCycleCount sets it only
        /// for newly created items.
        /// </summary>
        private static void ExecuteDirectCycleCount_ManageAddQuantityItem(TordeniaDbConnection conn, Collection<CycleCountInventoryItemInfo> listOfItemsAdd, bool validateLuid, ITordeniaProductionReceiptProvider prdProv)
        {
            TordeniaOseProvider oseProv = new TordeniaOseProvider(conn);
            TordeniaLogisticUnitIDProvider luidProv = new TordeniaLogisticUnitIDProvider(conn);
            // Used only to read the "CC-PLGR" price list parameter.
            TordeniaCycleCountProvider ccProv = new TordeniaCycleCountProvider(conn);
            TordeniaItemTransactionalInfoProviderBase itiProv = new TordeniaItemTransactionalInfoProviderBase(conn);
            TordeniaItemTransactionalPackagingTypeProvider itidProv = new TordeniaItemTransactionalPackagingTypeProvider(conn);
            TordeniaSerialNumberProvider snProv = new TordeniaSerialNumberProvider(conn);
            TordeniaSerialNumberLinkToDocumentProvider linkSnProv = new TordeniaSerialNumberLinkToDocumentProvider(conn);

            DocumentInfo docInfo;
            docInfo = new DocumentInfo();

            foreach (CycleCountInventoryItemInfo ccItem in listOfItemsAdd)
            {
                // Only positive differences are received; zero and negative lines are left to the
                // other steps.
                if (ccItem.CurrentStock > 0)
                {
                    DocumentLineInfo docLinInfo = new DocumentLineInfo();

                    docLinInfo.BestBeforeDate = ccItem.BestBeforeDate;

                    if (!string.IsNullOrEmpty(ccItem.BatchNumber))
                    {
                        docLinInfo.BatchNumber1 = ccItem.BatchNumber;
                    }

                    if (!string.IsNullOrEmpty(ccItem.SecondBatchNumber))
                    {
                        docLinInfo.BatchNumber2 = ccItem.SecondBatchNumber;
                    }

                    if (ccItem.BestBeforeDate != null)
                    {
                        docLinInfo.BestBeforeDate = ccItem.BestBeforeDate;
                    }

                    if (!string.IsNullOrEmpty(ccItem.BeasItemVersion))
                    {
                        docLinInfo.BeasItemVersion = ccItem.BeasItemVersion;
                    }

                    docLinInfo.ReasonInfo = ccItem.ReasonInfo;
                    
                    if (ccItem.ItemInfo.HasBatchnumber || ccItem.ItemInfo.HasSecondBatchNumber || ccItem.ItemInfo.HasBestBeforeDate)
                    {
                        //To make sure there is a ItemTransactionalInfoKey, and packaging types are saved (if any).
                        if (ccItem.ListOfPackagingTypes.Count > 0 || ccItem.ItemInfo.HasSerialNumber)
                        {
                            // Looks the key up first and creates it only when none exists.
                            int? getItemTransactionalInfoKey = itiProv.GetItemTransactionalInfoKey(ccItem.ItemCode, ccItem.BatchNumber, ccItem.SecondBatchNumber, ccItem.BestBeforeDate);
                            if (!getItemTransactionalInfoKey.HasValue)
                            {
                                getItemTransactionalInfoKey = itiProv.GetCreateItemTransactionalInfoKey(ccItem.ItemCode, ccItem.BatchNumber, ccItem.SecondBatchNumber, ccItem.BestBeforeDate);

                                // Packaging types are stored only for a key created here, so an
                                // existing key keeps the packaging types it already has.
                                if (getItemTransactionalInfoKey != null && ccItem.ListOfPackagingTypes.Count > 0)
                                {
                                    foreach (ItemTransactionalPackagingTypeInfo item in ccItem.ListOfPackagingTypes)
                                    {
                                        using (TordeniaItemTransactionalPackagingType itidBO = itidProv.GetNewBO())
                                        {
                                            itidBO.ItemTransactionalInfoKey = getItemTransactionalInfoKey.Value;
                                            itidBO.PackagingTypeCode = item.PackagingTypeCode;
                                            itidBO.Quantity = item.Quantity;
                                            itidProv.AddBO(itidBO);
                                        }
                                    }
                                }
                            }

                            // A key already on the item takes precedence over the one found or
                            // created here.
                            if (!ccItem.ItemTransactionalInfoKey.HasValue)
                            {
                                ccItem.ItemTransactionalInfoKey = getItemTransactionalInfoKey;
                            }
                        }
                    }

                    docLinInfo.ItemCode = ccItem.ItemCode;
                    // A known logistic unit key is used as is, together with its SSCC.
                    if (ccItem.LogisticUnitIdentKey != null)
                    {
                        docLinInfo.LogisticUnitIdentKey = ccItem.LogisticUnitIdentKey.Value;
                        docLinInfo.SSCC = ccItem.SSCC;
                    }
                    else if ((validateLuid) && (!String.IsNullOrEmpty(ccItem.SSCC)))
                    {
                        // A valid new SSCC gets a new logistic unit, and its key is also written
                        // back to the item.
                        if (luidProv.CheckValidNewLuid(ccItem.SSCC))
                        {
                            ccItem.LogisticUnitIdentKey = luidProv.NewLogisticUnitID(ccItem.SSCC);
                            docLinInfo.LogisticUnitIdentKey = ccItem.LogisticUnitIdentKey;
                            docLinInfo.SSCC = ccItem.SSCC;
                        }
                        else
                        {
                            int luidKey;
                            // Otherwise the SSCC is looked up; a key of 0 or less leaves the line
                            // without a logistic unit or SSCC.
                            luidKey = luidProv.GetLUIDBySSCC(ccItem.SSCC);
                            if (luidKey > 0)
                            {
                                docLinInfo.LogisticUnitIdentKey = luidKey;
                                docLinInfo.SSCC = ccItem.SSCC;
                            }
                        }
                    }

                    docLinInfo.QualityStatusCode = ccItem.QualityStatusCode;
                    docLinInfo.Quantity = ccItem.CurrentStock;
                    docLinInfo.QuantityPerUom = 1;
                    docLinInfo.StorageLocationCode = ccItem.LocationCode;
                    // Taken as is, without a sign change, because these lines come from positive
                    // differences.
                    docLinInfo.QuantityUom2 = ccItem.CurrentStockUom2;
                    docLinInfo.Uom2 = ccItem.Uom2;
                    TordeniaOseWarehouseInfo oseInfo;
                    oseInfo = oseProv.GetTordeniaWarehouseInfo(docLinInfo.StorageLocationCode);
                    docLinInfo.WarehouseCode = oseInfo.SboWarehouseCode;

                    #region Manage Serial Numbers

                    if (ccItem.ItemInfo.HasSAPSerialNumber || ccItem.ItemInfo.HasSerialNumber)
                    {
                        // Serials are attached only for location-tracked items with at least one
                        // scanned serial; other serial items are received without serial details.
                        if (ccItem.ItemInfo.TrackLocationSerialNumber && ccItem.ListOfSerialNumbers != null && ccItem.ListOfSerialNumbers.Count > 0)
                        {
                            TordeniaDictionary<string, SerialNumberDetails> serials;
                            // Serials are created when missing and tied to the item's key,
                            // logistic unit and Tordenia warehouse.
                            serials = snProv.GetCreateSerialNumberKeyList(ccItem.ItemCode, ccItem.ListOfSerialNumbers, ccItem.ItemTransactionalInfoKey, true, true, ccItem.LogisticUnitIdentKey, oseInfo.TordeniaWarehouseCode);
                            if (serials.Count != ccItem.ListOfSerialNumbers.Count)
                            {
                                // A serial left without a key raises a serial-number-not-valid
                                // error for a goods receipt, and nothing is booked.
                                foreach (string item in ccItem.ListOfSerialNumbers)
                                {
                                    if (!serials.ContainsKey(item))
                                    {
                                        throw new FensanixException(FensanixErrors.SerialNumberNotValid(TordeniaCycleCountProvider.s_log, SboObjectTypes.GoodsReceipt, item, new Collection<FensanixError>()));
                                    }
                                }
                            }

                            // The line carries exactly the resolved serial set.
                            docLinInfo.ListOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();
                            foreach (KeyValuePair<string, SerialNumberDetails> item in serials)
                            {
                                docLinInfo.ListOfSerialNumbers.Add(item.Key, item.Value);
                            }
                        }
                    }

                    #endregion Manage Serial Numbers

                    docInfo.DocumentLines.Add(docLinInfo);
                }
            }

            // A receipt is booked only when at least one positive difference was collected.
            if (docInfo.DocumentLines.Count > 0 && docInfo.DocumentLines[0].Quantity > 0)
            {
                // The "CC-PLGR" parameter, or -1 when it is not set, becomes the document's
                // PaymentGroupCode.
                docInfo.PaymentGroupCode = ccProv.GetPriceListForCycleCountReceipt();
                docInfo.Comments = "Stock change RF";

                TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> oseSerialsPerDocLine;
                // Conversion returns the receipt object plus the Tordenia serials per line, which
                // are needed for linking after creation.
                TordeniaXmlProductionReceipt productionReceipt = prdProv.ConvertDocumentInfoToTordeniaBOM(docInfo, out oseSerialsPerDocLine);
                Foundation.Data.Sbo.DataObjects.DocumentRef documentRef = prdProv.AddProductionReceipt(productionReceipt, null);

                // Links the received serials to the new production receipt, as the issue step does
                // for its document.
                Generators.CycleCountController.CycleCountController.AddSerialNumberLinks(linkSnProv, snProv, oseSerialsPerDocLine, documentRef);
            }
        }

        #endregion Methods
    }
}
