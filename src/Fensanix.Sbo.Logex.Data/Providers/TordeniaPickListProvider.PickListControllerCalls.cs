/*
 * Wraps a pluggable pick list controller and a set of direct database queries used during picking.
 * Most public methods resolve the controller type named in a property record, build its parameters
 * from stored parameter values, and forward the call. When either the controller or its parameters
 * cannot be obtained, they return a default instead. The controller type is looked up once and
 * cached in a static field shared by all provider instances, while a new controller instance is
 * created for each call. Other methods read or write pick list state directly: printed flags with
 * print operations, delivery data name/value rows, shipping and invoicing flags, and inventory
 * locks adjusted when more is picked than requested.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Transactions;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.SqlClient;

using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListController;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;

using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaPickListProvider : TordeniaDocumentProvider<TordeniaPickList, TordeniaPickListLine>
    {
        #region Auxiliary Methods

        /// <summary>
        /// Adds quantityToAdd to the first inventory lock held by the pick list line. When cardCode
        /// is given, it also takes up to that quantity from matching customer locks and re-creates
        /// it as temporary locks attributed to the line's base document. Example: adding 5 with
        /// matching locks of 3 and 4 moves 3, deleting the first lock at zero, then moves 2,
        /// leaving the second lock at 2, and stops. All writes run in one transaction scope that is
        /// completed only at the end.
        /// </summary>
        private void AddQuantityToLockForOverPicking(TordeniaPickListLine line, double quantityToAdd, string cardCode)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
                // Item info supplies the UoM decimals used for rounding and the data needed to
                // convert piece quantities into the second-unit weight.
                TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(line.ItemCode);

                TordeniaInventoryLockingDetailProvider inventoryLockingProvider = new TordeniaInventoryLockingDetailProvider(this.Connection);
                // Only the first returned lock is adjusted, so any further locks returned for the
                // same line keep their quantities.
                Collection<TordeniaInventoryLockingDetail> detailLockInfoCollection = inventoryLockingProvider.GetInventoryLockingDetailsByBase("TORDENIA_PLHE", line.DocEntry.Value, line.LineNum, true);
                if (detailLockInfoCollection.Count > 0)
                {
                    TordeniaInventoryLockingDetail detailLockInfo = detailLockInfoCollection[0];
                    // The added amount is rounded to the item's UoM decimals before it is added,
                    // and QuantityUom2 is then recomputed from the new total so the two units stay
                    // consistent.
                    detailLockInfo.Quantity += FormattingHelper.RoundSAPDecimal(quantityToAdd, itemInfo.UomDecimals);
                    detailLockInfo.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(detailLockInfo.Quantity, itemInfo);

                    inventoryLockingProvider.UpdateBO(detailLockInfo, false, false);

                    //preberi rezervirano kolicino na primernejsih customer lock lock work orderjih
                    if (!string.IsNullOrEmpty(cardCode)) 
                    {
                        // Candidates share the item, customer and transactional info key; the loop
                        // below also requires base type "17", the line's storage location and the
                        // line's logistic unit.
                        Collection<TordeniaInventoryLockingDetail> possibleToUnlockRecords = inventoryLockingProvider.GetInventoryLockingDetailsByCustomerOrOrder(line.ItemCode, cardCode, "17", null, line.ItemTransactionalInfoKey, true);
                        if (possibleToUnlockRecords.Count > 0)
                        {
                            //unlockaj za obstojece
                            TordeniaTempInventoryLockingProvider tempITLProvider = new TordeniaTempInventoryLockingProvider(this.Connection);

                            // quantityToLock counts down from the unrounded quantityToAdd and caps
                            // how much is taken from the customer locks in total.
                            double quantityToLock = quantityToAdd;
                            foreach (TordeniaInventoryLockingDetail currentlocking in possibleToUnlockRecords)
                            {
                                //single logistic unit only @TordeniaSalesOrderCollectProvider::GetLockAssemblyQuantityForSingleLogisticUnit(
                                if (currentlocking.BaseType == "17")
                                {
                                    if (currentlocking.StorageLocationCode == line.StorageLocationCode 
                                        && currentlocking.LogisticUnitIdentKey == line.LogisticUnitIdentKey)
                                    {
                                        // Takes no more than the current lock holds, so a lock is
                                        // never driven below zero.
                                        double sourceQuantity = Math.Min(quantityToLock, currentlocking.Quantity);
                                        using (TordeniaTempInventoryLocking tempInvLock = tempITLProvider.GetNewBO())
                                        {
                                            // The temporary lock starts as a copy of the customer
                                            // lock, then gets the moved quantity and is attributed
                                            // to the line's base type, entry and line; BaseEntry
                                            // and BaseLine must have values or .Value throws.
                                            tempITLProvider.CopyFromInventoryLockingDetail(tempInvLock, currentlocking);
                                            tempInvLock.Quantity = sourceQuantity;

                                            tempInvLock.LockedByType = line.BaseType;
                                            tempInvLock.LockedByEntry = line.BaseEntry.Value;
                                            tempInvLock.LockedByLine = line.BaseLine.Value;

                                            tempInvLock.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(tempInvLock.Quantity, itemInfo);
                                            tempITLProvider.AddBO(tempInvLock);
                                        }

                                        // Rounding to 6 decimals removes tiny floating remainders;
                                        // a lock left at zero or less is deleted rather than
                                        // updated.
                                        currentlocking.Quantity = FormattingHelper.RoundSAPDecimal(currentlocking.Quantity - sourceQuantity, 6);
                                        if (currentlocking.Quantity > 0)
                                        {
                                            currentlocking.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(currentlocking.Quantity, itemInfo);
                                            inventoryLockingProvider.UpdateBO(currentlocking, false, false);
                                        }
                                        else
                                        {
                                            inventoryLockingProvider.DeleteBO(currentlocking);
                                        }

                                        // The remaining amount is rounded the same way, so an
                                        // exact zero ends the loop through the double.Epsilon
                                        // check.
                                        quantityToLock = FormattingHelper.RoundSAPDecimal(quantityToLock - sourceQuantity, 6);
                                        if (quantityToLock < double.Epsilon)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no lock on the line there is nothing to increase, so the call fails
                    // instead of creating a lock, and scope.Complete is never reached.
                    throw new FensanixException(FensanixErrors.NoDocumentLineLockFound(s_log, "TORDENIA_PLHE", line.DocEntry, line.LineNum));
                }

                scope.Complete();
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Forwards to the controller and does nothing when no controller type is configured or
        /// found.
        /// </summary>
        public void MakePicklistReadyFromWave(int waveKey)
        {
            IPickListController pickListController = this.GetPickListController();
            PickListControllerParameters parameters = this.GetPickListControllerParameters();
            if (pickListController != null && parameters != null)
            {
                pickListController.MakePicklistReadyFromWave(parameters, waveKey);
            }
        }

        /// <summary>
        /// Returns false without acting when no controller is available; a null lineNumber is
        /// passed to the controller unchanged.
        /// </summary>
        public bool MakePicklistReadyFromDocEntry(int docEntry, int? lineNumber)
        {
            bool result = false;
            IPickListController pickListController = this.GetPickListController();
            PickListControllerParameters parameters = this.GetPickListControllerParameters();
            if (pickListController != null && parameters != null)
            {
                result = pickListController.MakePicklistReadyFromDocEntry(parameters, docEntry, lineNumber);
            }
            return result;
        }

        /// <summary>
        /// Convenience overload that passes a null line number.
        /// </summary>
        public bool MakePicklistReadyFromDocEntry(int docEntry)
        {
            return this.MakePicklistReadyFromDocEntry(docEntry, null);
        }

        /// <summary>
        /// Marks the pick lists as printed with one update query and records a Print pick operation
        /// for each entry, using a separate direct connection. The whole attempt repeats on any
        /// exception, for at most three attempts: tryCounter reaching 3 ends the loop. Failures are
        /// logged and not rethrown.
        /// </summary>
        public void SetPickListPrinted(IList<int> docEntries)
        {
            int tryCounter = 0;
            while (true)
            {
                try
                {
                    // A fresh direct connection is opened for each attempt and disposed before any
                    // retry.
                    using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        connection.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
                        {
                            // The timestamp is taken once per attempt, so every entry in that
                            // attempt gets the same print time.
                            DateTime updateTime = DateTime.Now;

                            String query = SboCommands.GetQueryUpdatePrintedPickList(docEntries, updateTime, connInDelegate.DbCultureInfo);
                            SboRecordsetHelper.RunQueryNoReturn(s_log, query, connInDelegate);

                            TordeniaPickOperationProvider provider = new TordeniaPickOperationProvider(connInDelegate);

                            foreach (int docEntry in docEntries)
                            {
                                using (TordeniaPickOperation pickOperation = provider.GetNewBO())
                                {
                                    pickOperation.PickListDocEntry = docEntry;
                                    pickOperation.PickOperationType = TordeniaPickOperationType.Print;
                                    // The executing user comes from this provider's own
                                    // connection, not from the direct connection used for the
                                    // writes.
                                    pickOperation.ExecutedByUser = base.Connection.InternalKeySboUser;

                                    provider.AddBO(pickOperation);
                                }
                            }

                            return true;
                        });
                    }
                    //when all is done leave
                    break;
                }
                catch (Exception ex)
                {
                    s_log.Error("", ex);
                    tryCounter++;
                    if (tryCounter > 2)
                    {
                        break;
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// pickList is passed by ref, so the controller may replace the local reference, but the
        /// caller's variable does not change because this method's own parameter is not ref.
        /// </summary>
        public bool MakePicklistReady(TordeniaPickList pickList)
        {
            bool result = false;
            IPickListController pickListController = this.GetPickListController();
            PickListControllerParameters parameters = this.GetPickListControllerParameters();
            if (pickListController != null && parameters != null)
            {
                result = pickListController.MakePicklistReady(parameters, ref pickList);
            }
            return result;
        }

        /// <summary>
        /// Returns null when no controller is available.
        /// </summary>
        public PickingItemInfo GetNextItem(int waveKey, string zoneCode, bool consolidateItems, List<string> listOfItemPickTypes1, List<string> listOfItemPickTypes2, bool onlyConsolidateWithinSamePickList)
        {
            PickingItemInfo result = null;

            IPickListController pickListController = this.GetPickListController();
            PickListControllerParameters parameters = this.GetPickListControllerParameters();
            if (pickListController != null && parameters != null)
            {
                result = pickListController.GetNextItem(parameters, waveKey, zoneCode, consolidateItems, listOfItemPickTypes1, listOfItemPickTypes2, onlyConsolidateWithinSamePickList);
            }

            return result;
        }

        /// <summary>
        /// Starts with an empty collection, so callers get an empty result rather than null when no
        /// controller is available; otherwise the controller's collection is returned as is.
        /// </summary>
        public Collection<PickingItemInfo> GetNextItems(int waveKey, string zoneCode, bool consolidateItems, List<string> listOfItemPickTypes1, List<string> listOfItemPickTypes2, bool onlyConsolidateWithinSamePickList)
        {
            Collection<PickingItemInfo> result = new Collection<PickingItemInfo>();

            IPickListController pickListController = this.GetPickListController();
            PickListControllerParameters parameters = this.GetPickListControllerParameters();
            if (pickListController != null && parameters != null)
            {
                result = pickListController.GetNextItems(parameters, waveKey, zoneCode, consolidateItems, listOfItemPickTypes1, listOfItemPickTypes2, onlyConsolidateWithinSamePickList);
            }

            return result;
        }

        /// <summary>
        /// Same fallback as GetNextItems: an empty collection when no controller is available.
        /// </summary>
        public Collection<PickingItemInfo> GetAlternateItems(int docEntry, PickingItemInfo nextItem)
        {
            Collection<PickingItemInfo> result = new Collection<PickingItemInfo>();

            IPickListController pickListController = this.GetPickListController();
            PickListControllerParameters parameters = this.GetPickListControllerParameters();
            if (pickListController != null && parameters != null)
            {
                result = pickListController.GetAlternateItems(parameters, docEntry, nextItem);
            }

            return result;
        }

        /// <summary>
        /// Without a controller this returns a newly constructed PickedResultInfo rather than null;
        /// all picking arguments are forwarded unchanged.
        /// </summary>
        public PickedResultInfo PickItem(PickingItemInfo pickingItemInfo,
            int picklistDocEntry,
            int? luid,
            string destinationLocationCode,

            string logisticCarrierCode,
            bool fullPallet, bool useMoveableLocation,
            Collection<string> listOfSerialNumbers,
            bool fullMasterSSCC,
            int? masterLUID,
            bool forceNewMasterSSCC
            )
        {
            IPickListController pickListController = this.GetPickListController();
            PickListControllerParameters parameters = this.GetPickListControllerParameters();
            
            PickedResultInfo pickedResultInfo = new PickedResultInfo();

            if (pickListController != null && parameters != null)
            {
                pickedResultInfo = pickListController.PickItem(parameters, pickingItemInfo, picklistDocEntry, luid, destinationLocationCode, logisticCarrierCode, fullPallet, useMoveableLocation, listOfSerialNumbers, fullMasterSSCC, masterLUID, forceNewMasterSSCC);
            }

            return pickedResultInfo;
        }

        /// <summary>
        /// Resolves the controller type once: the PLCONTR property names an extension, and that
        /// extension's Type string is loaded with Type.GetType. Checking before and after taking
        /// the lock stops concurrent first calls from resolving twice. If resolution fails, the
        /// field stays null, so the lookup and its error logging repeat on later calls. Each
        /// successful call returns a new instance bound to this provider's connection.
        /// </summary>
        public IPickListController GetPickListController()
        {
            if (s_pickListControllerType == null)
            {
                lock (this)
                {
                    if (s_pickListControllerType == null)
                    {
                        TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(this.Connection);
                        TordeniaProperty pickListControllerProperty = propertyProvider.GetBO("PLCONTR");
                        TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(this.Connection);
                        using (TordeniaExtension pickListControllerExtension = extensionProvider.GetBO(pickListControllerProperty.ExtensionCode))
                        {
                            if (pickListControllerExtension != null)
                            {
                                string typeName = pickListControllerExtension.Type;
                                // Type.GetType returns null for an unknown name instead of
                                // throwing, which is handled just below; types outside the calling
                                // assembly and core library need an assembly-qualified name.
                                s_pickListControllerType = Type.GetType(typeName);
                                if (s_pickListControllerType == null)
                                {
                                    s_log.ErrorFormat("Picklist controller - The pick list controller of type '{0}' can NOT be found.", typeName);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Picklist controller - No picklist controller is set.");
                            }
                        }
                    }
                }
            }

            if (s_pickListControllerType != null)
            {
                // The configured type needs a public parameterless constructor and must implement
                // IPickListController, otherwise creation or the cast throws.
                IPickListController result = (IPickListController)Activator.CreateInstance(s_pickListControllerType);
                result.Connection = this.Connection;

                return result;
            }

            return null;
        }

        /// <summary>
        /// Returns the raw PLCONTR parameter dictionary, read with the same arguments that
        /// GetPickListControllerParameters uses.
        /// </summary>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersPickListController()
        {
            TordeniaParameterValueProvider provider = new TordeniaParameterValueProvider(this.Connection);
            return provider.GetParameterValuesAsDictionary("PLCONTR", true, true, true, true);
        }

        /// <summary>
        /// Reads the parameter values again on every call; the wrapped result is always a new,
        /// non-null object.
        /// </summary>
        public PickListControllerParameters GetPickListControllerParameters()
        {
            TordeniaParameterValueProvider provider = new TordeniaParameterValueProvider(this.Connection);
            TordeniaDictionary<string, TordeniaParameterValue> parameters = provider.GetParameterValuesAsDictionary("PLCONTR", true, true, true, true);
            
            return  new PickListControllerParameters(parameters);
        }

        /// <summary>
        /// Defaults to the item's requested quantity. The controller decides the free quantity only
        /// when the company allows over-picking and a controller is available.
        /// </summary>
        public double GetFreeQuantityForPickingMoreThanNeeded(int picklistDocEntry, PickingItemInfo nextItem)
        {
            double result = nextItem.Quantity;
            
            TordeniaOseCompanyProvider oseCompanyProvider = new TordeniaOseCompanyProvider(base.Connection);
            TordeniaOseCompanyInfo companyInfo = oseCompanyProvider.GetCompanyInfo();
            if (companyInfo.AllowOverPicking)
            {
                IPickListController pickListController = this.GetPickListController();
                PickListControllerParameters parameters = this.GetPickListControllerParameters();
                if (parameters != null && pickListController != null)
                {
                    result = pickListController.GetFreeQuantityForPickingMoreThanNeeded(parameters, picklistDocEntry, nextItem);
                }
            }
            return result;
        }

        /// <summary>
        /// Overload that forwards false for both forceSpecificLUID and isAdHocPicking.
        /// </summary>
        public Collection<InventoryItemInfo> GetListOfAllowedStock(int pickListDocEntry,
            InventoryItemInfo invItemInfo, string batchNumberToPick, TordeniaItemInfo itemInfo,
            double? fullQuantityToPick, bool isProductionPicklist)
        {
            return GetListOfAllowedStock(pickListDocEntry, invItemInfo, batchNumberToPick, itemInfo, fullQuantityToPick, false, false, isProductionPicklist);
        }
        /// <summary>
        /// get a list of allowed stock according to the parameter using the PickListController
        /// </summary>
        public Collection<InventoryItemInfo> GetListOfAllowedStock(int pickListDocEntry,
            InventoryItemInfo invItemInfo, string batchNumberToPick, TordeniaItemInfo itemInfo,
            double? fullQuantityToPick, bool forceSpecificLUID, bool isAdHocPicking, bool isProductionPicklist)
        {
            IPickListController pickListController = this.GetPickListController();
            PickListControllerParameters parameters = this.GetPickListControllerParameters();

            // Stays null, not an empty collection, when no controller is available.
            Collection<InventoryItemInfo> allowedStock = null;
            if (pickListController != null && parameters != null)
            {
                allowedStock = pickListController.GetListOfAllowedStock(parameters, pickListDocEntry, invItemInfo,
                    batchNumberToPick, itemInfo, fullQuantityToPick, forceSpecificLUID, isAdHocPicking, isProductionPicklist);
            }
            return allowedStock;
        }


        /// <summary>
        /// Returns the controller's result, or null when no controller is available.
        /// </summary>
        public int? PickLogisticCarrier(int pickListDocEntry, string logisticCarrierCode, string destinationLocationCode, double quantity, int? luid)
        {
            IPickListController pickListController = this.GetPickListController();
            PickListControllerParameters parameters = this.GetPickListControllerParameters();

            if (pickListController != null && parameters != null)
            {
                return pickListController.PickLogisticCarrier(parameters, pickListDocEntry, logisticCarrierCode, destinationLocationCode, quantity, luid);
            }

            return null;
        }


        /// <summary>
        /// Walks every row of the already-picked batch query and keeps the last BatchNum seen; with
        /// no rows the result is null.
        /// </summary>
        public string GetBatchToPick(int pickListDocEntry, string itemCode)
        {
            string batchNumber = null;

            string query = SboCommands.GetQueryGetBatchnumberForPickListAlreadyPicked(pickListDocEntry);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    batchNumber = rs.GetTypedValue<string>("BatchNum");
                    rs.MoveNext();
                }
            }

            return batchNumber;
        }

        /// <summary>
        /// True as soon as any returned row has U_TORDENIA_AMBA equal to "Y"; no rows, or no "Y",
        /// gives false.
        /// </summary>
        public bool IsMultipleBatchNumbersAllowed(int pickListDocEntry, string itemCode, int? pickListLineNum)
        {
            bool allow = false;

            string query = SboCommands.GetQueryGetAllowMultipleBatchNumbers(pickListDocEntry, itemCode, pickListLineNum, Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    string value = rs.GetTypedValue<string>("U_TORDENIA_AMBA");
                    if (value == "Y")
                    {
                        allow = true;
                        break;
                    }
                    rs.MoveNext();
                }
            }

            return allow;
        }

        /// <summary>
        /// True when the customer-collect query returns at least one row for the pick list.
        /// </summary>
        public bool IsPickListOfCustomerCollect(int pickListDocEntry)
        {
            string query = SboCommands.GetPickListForCustomerCollect(pickListDocEntry, Connection.DbCultureInfo);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                return rs.RecordCount > 0;
            }
        }

        /// <summary>
        /// True when the query returns at least one row for the pick list.
        /// </summary>
        public bool AlwaysSetToStatusPickedAfterPicking(int pickListDocEntry)
        {
            string query = SboCommands.GetAlwaysSetToStatusPickedAfterPicking(pickListDocEntry, Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                return rs.RecordCount > 0;
            }
        }

        /// <summary>
        /// Loads the document's delivery data rows through a where clause on DocEntry built with an
        /// escaped column name and value. With fillValueObject set, each row's stored string is
        /// turned back into a typed ValueObject by the convertor named in its ConvertorCode, the
        /// reverse of UpdateDeliveryData.
        /// </summary>
        public List<TordeniaPickListDeliveryData> GetDeliveryData(int docEntry, bool fillValueObject = true)
        {
            List<TordeniaPickListDeliveryData> result = new List<TordeniaPickListDeliveryData>();

            string insertWhere = string.Format("{0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLDD", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, Connection.DbCultureInfo));
            GetBOsByWhereClause(typeof(TordeniaPickListDeliveryData), insertWhere, null, false, result);

            if (fillValueObject)
            {
                TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(Connection);
                foreach (TordeniaPickListDeliveryData boPLDD in result)
                {
                    var convertor = convertorProvider.GetConvertor(boPLDD.ConvertorCode);
                    boPLDD.ValueObject = convertor.ConvertStringToObject(boPLDD.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes old rows first, then inserts one row per dictionary entry. With removeExisting,
        /// null replaces the dictionary in the delete command; otherwise the dictionary itself is
        /// passed. A null or empty dictionary with removeExisting false does nothing.
        /// </summary>
        public void UpdateDeliveryData(int docEntry, IDictionary<string, object> deliveryData, bool removeExisting)
        {
            if ((deliveryData != null && deliveryData.Count > 0) || removeExisting)
            {
                string sql = SboCommands.DeletePickListDeliveryData(docEntry, removeExisting ? null : deliveryData, Connection.DbCultureInfo);
                SboRecordsetHelper.RunQueryNoReturn(s_log, sql, Connection);
            }

            if (deliveryData != null && deliveryData.Count > 0)
            {
                TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(Connection);

                string sql = "";
                foreach (KeyValuePair<string, object> pair in deliveryData)
                {
                    TordeniaPickListDeliveryData boPLDD = new TordeniaPickListDeliveryData();
                    boPLDD.DocEntry = docEntry;
                    boPLDD.Name = pair.Key;

                    // The value's runtime type picks the convertor code, so a boxed 5 gets CONVINT
                    // while 5.0 gets CONVDBL. A value of any other type keeps the code the new
                    // object starts with.
                    if (pair.Value is bool)
                    {
                        boPLDD.ConvertorCode = "CONVBOOL";
                    }
                    else if (pair.Value is DateTime)
                    {
                        boPLDD.ConvertorCode = "CONVDTTM";
                    }
                    else if (pair.Value is double)
                    {
                        boPLDD.ConvertorCode = "CONVDBL";
                    }
                    else if (pair.Value is int)
                    {
                        boPLDD.ConvertorCode = "CONVINT";
                    }
                    else if (pair.Value is string)
                    {
                        boPLDD.ConvertorCode = "CONVSTR";
                    }

                    boPLDD.Value = convertorProvider.GetConvertor(boPLDD.ConvertorCode).ConvertObjectToString(pair.Value);

                    // Inserts are joined with "; " into one command text, which is sent in a
                    // single call after the loop.
                    sql += SboCommands.InsertPickListDeliveryData(boPLDD, Connection.DbCultureInfo, Connection.DbTool) + "; ";
                } //end foreach

                SboRecordsetHelper.RunQueryNoReturn(s_log, sql, Connection);
            }
        }

        /// <summary>
        /// True only when a controller can be resolved and the PC-CNIRI parameter reads true, with
        /// false as the fallback argument.
        /// </summary>
        public bool CopyNonInventoryItemsToReserveInvoice()
        {
            bool flag = false;
            IPickListController pickListController = this.GetPickListController();
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersPickListController();
            if (((pickListController != null) && (parameters != null)) && TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PC-CNIRI", false))
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Returns TrnspCode from the first row only, or null when the query yields no rows.
        /// </summary>
        public string GetShippingTypeCodeForLUID(int luid)
        {
            string query = SboCommands.GetShippingTypeOnHeaderForLUID(luid, Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                if (!rs.EoF)
                {
                    return rs.GetTypedValue<string>("TrnspCode");
                }
            }
            return null;
        }
        /// <summary>
        /// Same query as GetShippingTypeCodeForLUID, returning TrnspName from the first row, or
        /// null.
        /// </summary>
        public string GetShippingTypeNameForLUID(int luid)
        {
            string query = SboCommands.GetShippingTypeOnHeaderForLUID(luid, Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                if (!rs.EoF)
                {
                    return rs.GetTypedValue<string>("TrnspName");
                }
            }
            return null;
        }

        /// <summary>
        /// Returns TrnspName from the first row of the master LUID query, or null when there are no
        /// rows.
        /// </summary>
        public string GetShippingTypeNameForMasterLUID(int masterLuid)
        {
            string query = SboCommands.GetShippingTypeOnHeaderForMasterLUID(masterLuid, Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                if (!rs.EoF)
                {
                    return rs.GetTypedValue<string>("TrnspName");
                }
            }
            return null;
        }

        /// <summary>
        /// Only the first row is checked: the result is true when U_TORDENIA_AUSH is "Y" and IsPOD
        /// is anything but "Y"; no row gives false.
        /// </summary>
        public bool IsPickListForAutomaticShipping(int pickListDocEntry)
        {
            string query = SboCommands.GetQueryGetShippingTypeForPickList(pickListDocEntry, false, Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                if (!rs.EoF)
                {
                    return rs.GetTypedValue<string>("U_TORDENIA_AUSH") == "Y" && rs.GetTypedValue<string>("IsPOD") != "Y";
                }
            }
            return false;
        }

        /// <summary>
        /// Every row must pass the same test as for a single pick list, and an empty result gives
        /// false. Example: rows (Y, N) and (Y, Y) return false at the second row, while rows (Y, N)
        /// and (Y, null) return true.
        /// </summary>
        public bool IsWaveForAutomaticShipping(int waveKey)
        {
            string query = SboCommands.GetQueryGetShippingTypeForWave(waveKey, Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                if (rs.EoF)
                {
                    return false;
                }

                while (!rs.EoF)
                {
                    if (rs.GetTypedValue<string>("U_TORDENIA_AUSH") == "Y" && rs.GetTypedValue<string>("IsPOD") != "Y")
                    {
                        rs.MoveNext();
                        continue;
                    }
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the same shipping type query; only the first row is checked, so the result is true
        /// when U_TORDENIA_AUIN is "Y" and false otherwise or with no rows.
        /// </summary>
        public bool IsPickListForAutomaticInvoicing(int pickListDocEntry)
        {
            string query = SboCommands.GetQueryGetShippingTypeForPickList(pickListDocEntry, false, Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                if (!rs.EoF)
                {
                    return rs.GetTypedValue<string>("U_TORDENIA_AUIN") == "Y";
                }
            }

            return false;
        }

        /// <summary>
        /// Same pattern as CopyNonInventoryItemsToReserveInvoice, reading the PC-AMCS parameter
        /// with false as the fallback.
        /// </summary>
        public bool AllowMultipleCustomersOnSSCC()
        {
            IPickListController pickListController = this.GetPickListController();
            TordeniaDictionary<string, TordeniaParameterValue> parameters = this.GetParametersPickListController();
            return (pickListController != null && parameters != null && TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PC-AMCS", false));
        }

        #endregion
    }
}
