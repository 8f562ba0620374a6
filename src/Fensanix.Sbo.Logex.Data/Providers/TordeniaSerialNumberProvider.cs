/*
 * Manages serial number records for items: finding their internal keys, creating missing ones,
 * updating their stock state, warehouse and LUID, and validating whether given serial numbers may
 * be used on a document. The lookup methods build SQL through SboCommands and read rows into
 * dictionaries keyed case-insensitively by serial number text. IsSerialNumberAllowed picks a
 * per-document check by object type, and most of those checks end in
 * IsSerialNumberAllowedGeneralChecks, which hands the gathered errors to a pluggable serial number
 * controller as the final step. The validation methods return null, not an empty collection, when
 * nothing is wrong. The controller type, the import interface type and the warehouse-pair map are
 * static, so all instances share them; they are filled on first use and this class never resets
 * them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Generators.SerialNumberController;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Typed provider for the serial number business object; GetBO, GetNewBO, AddBO, UpdateBO,
    /// GetBOs and the CheckBO hook come from the key-based base class and all run against the
    /// Connection property.
    /// </summary>
    public class TordeniaSerialNumberProvider : TordeniaDataInternalKeyProvider<TordeniaSerialNumber>
    {
        /// <summary>
        /// One static logger for the class, passed into every query helper and error factory below
        /// so failures are logged under this type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Controller type resolved from the extension named by the "SNCONTR" property; cached for
        /// every instance after the first successful lookup, so a changed property is not picked up
        /// while the process runs.
        /// </summary>
        private static Type s_controllerType;
        /// <summary>
        /// Maps a "from|to" warehouse pair to whether moves between them need serial numbers; built
        /// once from the database by MoveNeedsSerialNumbers and then only read.
        /// </summary>
        private static TordeniaDictionary<string, bool> s_listOfWarehouseSerialMoves;
        /// <summary>
        /// Import interface type resolved from the "IPMXSN" property, cached the same way as the
        /// controller type.
        /// </summary>
        private static Type s_interfaceType;

        #region Constructors

        /// <summary>
        /// Leaves Connection unset, so it must be assigned before any method here runs, since every
        /// query and nested provider reads Connection.
        /// </summary>
        public TordeniaSerialNumberProvider()
        {
        }

        public TordeniaSerialNumberProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        #endregion

        /// <summary>
        /// Returns the InternalKey of the first row the key query yields, or null when there are no
        /// rows; any rows after the first are ignored, so it does not detect several matching
        /// records.
        /// </summary>
        public int? GetSerialNumberKey(string itemCode, string serialNumber, int? itriKey, bool? inStock, int? luid)
        {
            int? retVal = default(int?);
            string query = SboCommands.GetQueryGetSerialNumberKey(itemCode, serialNumber, itriKey, inStock, luid, Connection.DbTool);

            using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                if (!recordSet.EoF)
                {
                    retVal = recordSet.GetTypedValue<int>("InternalKey");
                }
            }

            return retVal;
        }

        /// <summary>
        /// Wraps each plain serial number in a SerialNumberInfo that has only SerialNumber filled
        /// and calls the main list lookup with forceSpecificItri set to true, so the itri filter is
        /// always applied.
        /// </summary>
        public TordeniaDictionary<string, SerialNumberDetails> GetSerialNumberKeyList(string itemCode, Collection<string> serialNumbers, int? itriKey, bool? inStock, int? luid)
        {
            Collection<SerialNumberInfo> listOfSN = new Collection<SerialNumberInfo>();

            foreach (string sn in serialNumbers)
            {
                SerialNumberInfo info = new SerialNumberInfo();
                info.SerialNumber = sn;

                listOfSN.Add(info);
            }

            return GetSerialNumberKeyList(itemCode, listOfSN, itriKey, true, inStock, luid);
        }

        /// <param name="forceSpecificItri">If this is false, the selection will return the serial numbers that are in stock. If the forceSpecificItri is true, then it will also filter on the Itri. The latter is used in cases when we need to make some check. For example when we receive the serial numbers and we need to check if the have in stock number or not(and how many in stock).</param>
        public TordeniaDictionary<string, SerialNumberDetails> GetSerialNumberKeyList(string itemCode, Collection<string> serialNumbers, int? itriKey, bool forceSpecificItri, bool? inStock, int? luid)
        {
            // Same wrapping as the overload above, but the caller chooses forceSpecificItri.
            Collection<SerialNumberInfo> listOfSN = new Collection<SerialNumberInfo>();

            foreach (string sn in serialNumbers)
            {
                SerialNumberInfo info = new SerialNumberInfo();
                info.SerialNumber = sn;

                listOfSN.Add(info);
            }

            return GetSerialNumberKeyList(itemCode, listOfSN, itriKey, forceSpecificItri, inStock, luid);
        }

        /// <param name="forceSpecificItri">If this is false, the selection will return the serial numbers that are in stock. If the forceSpecificItri is true, then it will also filter on the Itri. The latter is used in cases when we need to make some check. For example when we receive the serial numbers and we need to check if the have in stock number or not(and how many in stock).</param>
        public TordeniaDictionary<string, SerialNumberDetails> GetSerialNumberKeyList(string itemCode, Collection<SerialNumberInfo> serialNumbers, int? itriKey, bool? inStock, int? luid, bool forceSpecificItri = true)
        {
            // Lets callers that already hold SerialNumberInfo objects use the optional-parameter
            // order; forceSpecificItri defaults to true and is only moved to its position for the
            // main overload.
            return GetSerialNumberKeyList(itemCode, serialNumbers, itriKey, forceSpecificItri, inStock, luid);
        }

        /// <param name="forceSpecificItri">If this is false, the selection will return the serial numbers that are in stock. If the forceSpecificItri is true, then it will also filter on the Itri. The latter is used in cases when we need to make some check. For example when we receive the serial numbers and we need to check if the have in stock number or not(and how many in stock).</param>
        public TordeniaDictionary<string, SerialNumberDetails> GetSerialNumberKeyList(string itemCode, Collection<SerialNumberInfo> serialNumbers, int? itriKey, bool forceSpecificItri, bool? inStock, int? luid)
        {
            // The key comparer ignores case, so "sn-01" and "SN-01" are the same key here and in
            // every caller that uses ContainsKey on the result.
            TordeniaDictionary<string, SerialNumberDetails> retVal = new TordeniaDictionary<string, SerialNumberDetails>(StringComparer.OrdinalIgnoreCase);

            string query = SboCommands.GetQueryGetSerialNumberKey(itemCode, serialNumbers, itriKey, forceSpecificItri, inStock, luid, Connection.DbTool);

            using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!recordSet.EoF)
                {
                    // Each row adds one entry keyed by the row's SerialNumber, carrying the
                    // record's InternalKey and its nullable SysNumber as SystemSerialNumber.
                    retVal.Add(recordSet.GetTypedValue<string>("SerialNumber"), new SerialNumberDetails { TordeniaInternalKey = recordSet.GetTypedValue<int>("InternalKey"), SystemSerialNumber = recordSet.GetTypedValue<int?>("SysNumber") });
                    recordSet.MoveNext();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Finds or creates one serial number record and returns its key. If no record exists and
        /// serialNumber is null or empty, retVal stays null and reading retVal.Value at the end
        /// throws InvalidOperationException. If a record exists and inStock is null, it is returned
        /// unchanged.
        /// </summary>
        public int GetCreateSerialNumberKey(string itemCode, string serialNumber, int? itriKey, bool? inStock, string tordeniaWarehouseCode)
        {
            // Null in-stock and LUID filters are passed, so an existing record is found whatever
            // its stock state or location and is not created twice.
            int? retVal = GetSerialNumberKey(itemCode, serialNumber, itriKey, null, null);

            TordeniaItemAllConnectionsProvider itemInfoProvider = new TordeniaItemAllConnectionsProvider(Connection);

            TordeniaItemInfo info = itemInfoProvider.GetCachedItemInfo(itemCode);

            if (retVal == null && !string.IsNullOrEmpty(serialNumber))
            {
                using (TordeniaSerialNumber serialNumberBO = GetNewBO())
                {
                    serialNumberBO.ItriKey = itriKey;
                    // A new record with no stock flag given is saved as in stock.
                    serialNumberBO.InStock = inStock ?? true;
                    serialNumberBO.SerialNumber = serialNumber;
                    serialNumberBO.ItemCode = itemCode;

                    // The warehouse code is stored only for in-stock items that also carry SAP
                    // serial numbers; for other items the new record gets no warehouse code.
                    if (serialNumberBO.InStock && info.HasSAPSerialNumber)
                    {
                        serialNumberBO.TordeniaWarehouseCode = tordeniaWarehouseCode;
                    }

                    retVal = Convert.ToInt32(AddBO(serialNumberBO));
                }
            }
            else if (retVal != null)
            {
                // An existing record is rewritten only when the caller states a stock state; it
                // then takes that state and the matching warehouse fields.
                if(inStock != null)
                {
                    using (TordeniaSerialNumber serialNumberBO = GetBO(retVal.Value))
                    {
                        serialNumberBO.InStock = inStock.Value;
                        if (serialNumberBO.InStock)
                        {
                            if (info.HasSAPSerialNumber)
                            {
                                serialNumberBO.TordeniaWarehouseCode = tordeniaWarehouseCode;
                            }
                        }
                        else
                        {
                            // Taking a record out of stock clears both its warehouse code and its
                            // LUID, so it no longer counts as being at any location.
                            serialNumberBO.TordeniaWarehouseCode = null;
                            serialNumberBO.LUID = null;
                        }

                        UpdateBO(serialNumberBO, false);
                    }
                }
            }

            return retVal.Value;
        }

        /// <summary>
        /// Validates a serial number business object before it is saved, after the base checks. An
        /// empty item code or an unknown item gives an error; otherwise it checks the itri
        /// requirement for batch or best-before items, that the itri belongs to the item, the LUID
        /// rule for in-stock records and that the item supports serial numbers.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaSerialNumber bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            TordeniaItemTransactionalInfoProvider itriProvider = new TordeniaItemTransactionalInfoProvider(Connection);

            // Local cache from itri key to its item code so the lookup runs once and the value can
            // be read several times in the comparison and error message below.
            TordeniaDictionary<int, string> itemCodes = new TordeniaDictionary<int, string>();

            if (!string.IsNullOrEmpty(bo.ItemCode))
            {
                TordeniaItemAllConnectionsProvider itemInfoProvider = new TordeniaItemAllConnectionsProvider(Connection);

                TordeniaItemInfo info = itemInfoProvider.GetCachedItemInfo(bo.ItemCode);

                if (info == null)
                {
                    errors.Add(FensanixErrors.ItemNotFoundWithCode(s_log, bo.ItemCode));
                    // Stops here because every check below reads properties of info.
                    return;
                }
                else if (info.HasBatchnumber || info.HasSecondBatchNumber || info.HasBestBeforeDate)
                {
                    if (bo.ItriKey == null)
                    {
                        // A record without itri passes only when it has a pool code and is not in
                        // stock. Example: PoolCode "P1" with InStock false passes; the same record
                        // with InStock true, or with an empty PoolCode, fails.
                        if (string.IsNullOrEmpty(bo.PoolCode) || bo.InStock)
                        {
                            errors.Add(FensanixErrors.ItriShouldBeSetForItem(s_log, bo.ItemCode, TordeniaSerialNumberTable.NAME));
                        }
                    }
                }

                if (bo.ItriKey != null)
                {
                    if (!itemCodes.ContainsKey(bo.ItriKey.Value))
                    {
                        itemCodes.Add(bo.ItriKey.Value, itriProvider.GetItemCodeByItemTransactionalInfoKey(bo.ItriKey.Value));
                    }

                    // Fails both when the itri key is unknown (null item code) and when it belongs
                    // to a different item; the message gets an empty string in place of a null
                    // code.
                    if (itemCodes[bo.ItriKey.Value] == null || itemCodes[bo.ItriKey.Value] != bo.ItemCode)
                    {
                        errors.Add(FensanixErrors.ItriDoesNotBelongToItem(s_log, bo.ItemCode, bo.ItriKey.Value, itemCodes[bo.ItriKey.Value] == null ? "" : itemCodes[bo.ItriKey.Value]));
                    }
                }

                if (bo.InStock)
                {
                    // If Serial number with info tracking Location => LUID must be sent
                    if (info.TrackLocationSerialNumber)
                    {
                        if (bo.LUID == null)
                        {
                            errors.Add(FensanixErrors.LUIDShouldBeSetForSerialNumberTrackingLocation(s_log, bo.ItemCode));
                        }
                    }

                    // If Serial number WITHOUT info tracking Location => LUID should NOT be sent
                    if (!info.TrackLocationSerialNumber)
                    {
                        if (bo.LUID != null)
                        {
                            errors.Add(FensanixErrors.LUIDShouldNotBeSetForSerialNumberWithoutTrackingLocation(s_log, bo.ItemCode));
                        }
                    }
                }

                // An item needs TORDENIA or SAP serial numbers for any serial number record.
                if (!info.HasSerialNumber && !info.HasSAPSerialNumber)
                {
                    errors.Add(FensanixErrors.ItemDoesNotSupportSerialNumbers(s_log, bo.ItemCode));
                }
            }
            else
            {
                // With no item code none of the item-based checks can run, so the only error names
                // the record by its InternalKey.
                errors.Add(FensanixErrors.ItemCodeNotFilledIn(s_log, bo.InternalKey.ToString(), TordeniaSerialNumberTable.NAME));
            }
        }

        /// <summary>
        /// Checks serial numbers for a pick list. It first reports numbers already linked to this
        /// pick list, then runs the general checks, then requires each number known to SAP to have
        /// stock in the SBO warehouse mapped from tordeniaWarehouseCode. Only when no errors remain
        /// does it add optional warnings for numbers already sent or already picked. It returns
        /// null when there are no errors.
        /// </summary>
        private Collection<FensanixError> IsSerialNumberAllowedForPickList(int? docEntry, int? serialKey, Collection<string> serialNumbers, int? itriKey,
                                            bool? inStock, string tordeniaWarehouseCode, string sourceStorageLocationCode, string destinationStorageLocationCode,
                                            string itemCode, int? luid, Collection<int> listOfLineNumbers, Collection<string> fullListOfSerialNumbers, ref TordeniaDictionary<string, SerialNumberWarnReply> warnings)
        {
            Collection<FensanixError> errorCollection = new Collection<FensanixError>();

            // Each row of the linked-document query built for the pick list table, this docEntry
            // and these line numbers is reported as a serial number already linked to a pick list.
            string query = SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(serialKey, serialNumbers, itriKey, TordeniaPickListTable.NAME, null, null, inStock,
                                                                                null, itemCode, TordeniaPickListTable.NAME, docEntry, listOfLineNumbers, null, true, null, null, Connection.DbTool);
            using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!recordSet.EoF)
                {
                    errorCollection.Add(FensanixErrors.SerialNumberAlreadyLinkedToPickList(s_log, recordSet.GetTypedValue<string>("SerialNumber"), itemCode));
                    recordSet.MoveNext();
                }
            }

            // General checks
            errorCollection = IsSerialNumberAllowedGeneralChecks(TordeniaPickListTable.NAME, docEntry, serialKey, serialNumbers, itriKey, inStock, tordeniaWarehouseCode,
                                                                 null, sourceStorageLocationCode, destinationStorageLocationCode, itemCode, null, false, null, null,
                                                                 luid, errorCollection, fullListOfSerialNumbers, ref warnings);
            //3. oSRN NoStock check
            TordeniaOseProvider oSEProvider = new TordeniaOseProvider(Connection);

            // The TORDENIA warehouse is mapped to its SBO warehouse because SAP stock quantities are
            // stored per SBO warehouse.
            string warehouseCode = oSEProvider.GetTordeniaWarehouseInfo(tordeniaWarehouseCode).SboWarehouseCode;

            // Only the requested numbers that exist as SAP serial numbers for the item are
            // returned, so numbers unknown to SAP skip the stock-quantity check below.
            query = SboCommands.GetQueryGetExistingSAPSerialNumbers(itemCode, serialNumbers.ToList(), Connection.DbCultureInfo, Connection.DbTool);
            using (ISboRecordset recordSetOSRN = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!recordSetOSRN.EoF)
                {
                    string serialNumber = recordSetOSRN.GetTypedValue<string>("DistNumber");

                    // Runs one quantity query per SAP serial number while the outer recordset
                    // stays open, so the number of queries grows with the number of serial numbers
                    // found.
                    query = SboCommands.GetQueryGetSAPSerialNumberStockQuantityInWarehouse(itemCode, serialNumber, warehouseCode, Connection.DbCultureInfo, Connection.DbTool);
                    using (ISboRecordset recordSetOSRQ = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        // Quantity starts at 0 and takes the value of the last row read. Example:
                        // no rows leaves 0 and the number is reported as not in stock; a single
                        // row of 1 passes.
                        double quantity = 0;
                        while (!recordSetOSRQ.EoF)
                        {
                            quantity = recordSetOSRQ.GetTypedValue<double>("Quantity");
                            recordSetOSRQ.MoveNext();
                        }

                        if (quantity == 0)
                        {
                            // The general checks return null when they find nothing, so the
                            // collection is created again before the first stock error is added.
                            if (errorCollection == null)
                            {
                                errorCollection = new Collection<FensanixError>();
                            }
                            errorCollection.Add(FensanixErrors.SerialNumberNotInStock(s_log, serialNumber));
                        }
                    }
                    recordSetOSRN.MoveNext();
                }
            }

            //3. BLAL
            if (errorCollection == null || errorCollection.Count == 0)
            {
                //3.1 If a warning should be returned for already sent serial numbers
                if (WarnForSentSerialNumberOnPicking())
                {
                    // The sent-warning query is filtered only by serial key, serial numbers,
                    // object type "15" and item code, so it is not limited to this pick list.
                    query = SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(serialKey, serialNumbers, null, "15", null, null, null, null,
                                                                                 itemCode, null, null, null, null, false, null, null, Connection.DbTool);
                    using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        // The warnings dictionary is created only when there is at least one row,
                        // and because it is passed by ref the caller sees the new instance.
                        if (!recordSet.EoF && warnings == null)
                        {
                            warnings = new TordeniaDictionary<string, SerialNumberWarnReply>();
                        }

                        while (!recordSet.EoF)
                        {
                            string serialNumber = recordSet.GetTypedValue<string>("SerialNumber");
                            // Only the first warning per serial number is kept. The sent query
                            // runs before the picked query, so a number found by both gets only
                            // the already-sent message.
                            if (!warnings.ContainsKey(serialNumber))
                            {
                                SerialNumberWarnReply warnReply = new SerialNumberWarnReply();
                                warnReply.MessageKey = "MSG_ERROR_WARN_SERIAL_NUMBER_ALREADY_SENT";
                                // The message parameters are the serial number and the DocNum of
                                // the linked document, matching the message key above.
                                warnReply.MessageParams = new object[] { serialNumber, recordSet.GetTypedValue<int>("DocNum") };
                                warnings.Add(recordSet.GetTypedValue<string>("SerialNumber"), warnReply);
                            }
                            recordSet.MoveNext();
                        }
                    }
                    // Uses the same filters as the error query at the top of the method except for
                    // the fourteenth argument, which is false here; its rows become already-picked
                    // warnings instead of errors.
                    query = SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(serialKey, serialNumbers, itriKey, TordeniaPickListTable.NAME, null, null, inStock,
                                                                                 null, itemCode, TordeniaPickListTable.NAME, docEntry, listOfLineNumbers, null, false, null, null, Connection.DbTool);
                    using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        if (!recordSet.EoF && warnings == null)
                        {
                            warnings = new TordeniaDictionary<string, SerialNumberWarnReply>();
                        }

                        while (!recordSet.EoF)
                        {
                            string serialNumber = recordSet.GetTypedValue<string>("SerialNumber");
                            if (!warnings.ContainsKey(serialNumber))
                            {
                                SerialNumberWarnReply warnReply = new SerialNumberWarnReply();
                                warnReply.MessageKey = "MSG_ERROR_WARN_SERIAL_NUMBER_ALREADY_PICKED";
                                warnReply.MessageParams = new object[] { serialNumber, recordSet.GetTypedValue<int>("DocNum") };
                                warnings.Add(recordSet.GetTypedValue<string>("SerialNumber"), warnReply);
                            }
                            recordSet.MoveNext();
                        }
                    }
                }
            }

            // An empty collection is turned into null so every check method returns null for "no
            // errors".
            if (errorCollection != null && errorCollection.Count == 0)
            {
                errorCollection = null;
            }
            return errorCollection;
        }

        /// <summary>
        /// Checks serial numbers for a purchase delivery: numbers the linked-document provider
        /// finds are reported as already in stock, then the general checks run with
        /// isForCreatingNewStock set to true. It returns null when there are no errors.
        /// </summary>
        private Collection<FensanixError> IsSerialNumberAllowedForPurchaseDelivery(int? serialKey, Collection<string> serialNumbers, int? itriKey, bool? inStock, string tordeniaWarehouseCode,
                                string sourceStorageLocationCode, string destinationStorageLocationCode, int? baseEntry, string baseType, string itemCode, Collection<string> fullListOfSerialNumbers, ref TordeniaDictionary<string, SerialNumberWarnReply> warnings)
        {
            Collection<FensanixError> errorCollection = new Collection<FensanixError>();
            TordeniaSerialNumberLinkToDocumentProvider linkedDocProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);

            // Check if the serial numbers is already in stock
            TordeniaDictionary<string, List<int>> alreadyInStockSerialNumbers = linkedDocProvider.GetLinkedDocumentSerialNumber(serialKey, serialNumbers, itriKey, null, null, null, inStock, null, itemCode);

            // Each serial number key the provider returns gives one already-in-stock error; an
            // empty result adds none.
            foreach (string key in alreadyInStockSerialNumbers.Keys)
            {
                if (alreadyInStockSerialNumbers.Count > 0)
                {
                    errorCollection.Add(FensanixErrors.SerialNumberAlreadyInStock(s_log, key));
                }
            }

            // General checks
            errorCollection = IsSerialNumberAllowedGeneralChecks(TordeniaInterfaceTypeCodes.PURCHASE_DELIVERY, null, serialKey, serialNumbers, itriKey,
                                                                 inStock, tordeniaWarehouseCode, null, sourceStorageLocationCode, destinationStorageLocationCode, itemCode,
                                                                 null, true, baseEntry, baseType, null, errorCollection, fullListOfSerialNumbers, ref warnings);
            // The general checks may return null or the collection, so both are turned into the
            // single null result.
            if (errorCollection != null && errorCollection.Count == 0)
            {
                errorCollection = null;
            }
            return errorCollection;
        }

        /// <summary>
        /// Convenience form that treats the given serial numbers as the full list and drops any
        /// warnings the checks produce.
        /// </summary>
        public Collection<FensanixError> IsSerialNumberAllowed(string objectType, int? docEntry,int? serialKey, Collection<string> serialNumbers,
                                                               int? itriKey, bool? inStock, string sourceTordeniaWarehouseCode, string destinationTordeniaWarehouseCode,
                                                               string sourceStorageLocationCode, string destinationStorageLocationCode, int? baseEntry, string baseType,
                                                               string itemCode, int? srcLuid, int? dstLuid, Collection<int> listOfLineNumbers)
        {
            TordeniaDictionary<string, SerialNumberWarnReply> nullWarnings = null;
            return IsSerialNumberAllowed(objectType, docEntry, serialKey, serialNumbers, itriKey, inStock, sourceTordeniaWarehouseCode, destinationTordeniaWarehouseCode, sourceStorageLocationCode,
                destinationStorageLocationCode, baseEntry, baseType, itemCode, srcLuid, dstLuid, listOfLineNumbers, serialNumbers, ref nullWarnings);
        }
        /// <summary>
        /// Selects the check that fits the document's object type. The move table name and
        /// "TORDENIA_MOHE" share the move check, and purchase deliveries and purchase orders share
        /// one check. Any other object type returns null at once, meaning no errors, without
        /// running any check.
        /// </summary>
        public Collection<FensanixError> IsSerialNumberAllowed(string objectType, int? docEntry, int? serialKey, Collection<string> serialNumbers,
                                                               int? itriKey, bool? inStock, string sourceTordeniaWarehouseCode, string destinationTordeniaWarehouseCode,
                                                               string sourceStorageLocationCode, string destinationStorageLocationCode, int? baseEntry, string baseType,
                                                               string itemCode, int? srcLuid, int? dstLuid, Collection<int> listOfLineNumbers, Collection<string> fullListOfSerialNumbers, ref TordeniaDictionary<string, SerialNumberWarnReply> warnings)
        {
            switch (objectType)
            {
                case TordeniaMoveTable.NAME:
                case "TORDENIA_MOHE":
                    return IsSerialNumberAllowedForMove(serialKey, serialNumbers, itriKey, inStock, sourceTordeniaWarehouseCode, destinationTordeniaWarehouseCode,
                                                        sourceStorageLocationCode, destinationStorageLocationCode, baseEntry, baseType, itemCode, srcLuid, dstLuid, fullListOfSerialNumbers, ref warnings);

                case TordeniaPickListTable.NAME:
                    // The pick list check receives the source warehouse as its only warehouse and
                    // srcLuid as its LUID.
                    return IsSerialNumberAllowedForPickList(docEntry, serialKey, serialNumbers, itriKey, inStock, sourceTordeniaWarehouseCode, sourceStorageLocationCode,
                                                            destinationStorageLocationCode, itemCode, srcLuid, listOfLineNumbers, fullListOfSerialNumbers, ref warnings);

                case TordeniaInterfaceTypeCodes.PURCHASE_DELIVERY:
                case SboObjectTypes.PurchaseOrder:
                    return IsSerialNumberAllowedForPurchaseDelivery(serialKey, serialNumbers, itriKey, inStock, sourceTordeniaWarehouseCode, sourceStorageLocationCode,
                                                                    destinationStorageLocationCode, baseEntry, baseType, itemCode, fullListOfSerialNumbers, ref warnings);

                case TordeniaInterfaceTypeCodes.SALES_RETURN:
                    return IsSerialNumberAllowedForSalesReturn(serialKey, serialNumbers, itriKey, inStock, sourceTordeniaWarehouseCode, sourceStorageLocationCode,
                                                                    destinationStorageLocationCode, baseEntry, baseType, itemCode, fullListOfSerialNumbers, ref warnings);

                case TordeniaInterfaceTypeCodes.PURCHASE_RETURN:
					// Purchase returns pass srcLuid so the general LUID checks run against the
					// source location.
					return IsSerialNumberAllowedForPurchaseReturn(serialKey, serialNumbers, itriKey, inStock, sourceTordeniaWarehouseCode, sourceStorageLocationCode,
                        baseEntry, baseType, itemCode, srcLuid, fullListOfSerialNumbers, ref warnings);
                case TordeniaInterfaceTypeCodes.INVENTORY_TRANSFER_REQUEST:
                    // Transfer requests get the destination warehouse and location plus the source
                    // warehouse; the source warehouse decides below whether the SAP stock checks
                    // run.
                    return IsSerialNumberAllowedForInventoryTransferRequest(serialNumbers, itriKey, itemCode, docEntry, listOfLineNumbers, inStock, 
                                                                            destinationTordeniaWarehouseCode, destinationStorageLocationCode, sourceTordeniaWarehouseCode,
                                                                            fullListOfSerialNumbers, ref warnings);
            }

            // No other object type has serial number rules here, so null means the serial numbers
            // are accepted.
            return null;
        }

        /// <summary>
        /// Checks serial numbers for an inventory transfer request. The format check always runs.
        /// The other checks run only for a saved request with lines and no source warehouse code:
        /// SAP serial items are matched against SAP stock in a way that depends on the manage
        /// method, while other items get the general checks.
        /// </summary>
        private Collection<FensanixError> IsSerialNumberAllowedForInventoryTransferRequest(Collection<string> serialNumbers, int? itriKey, string itemCode, int? docEntry, Collection<int> listOfLineNumbers, 
                                                                                           bool? inStock, string destinationTordeniaWarehouseCode, string destinationStorageLocationCode, string sourceTordeniaWarehouseCode,
                                                                                           Collection<string> fullListOfSerialNumbers, ref TordeniaDictionary<string, SerialNumberWarnReply> warnings)
        {
            Collection<FensanixError> errorCollection = new Collection<FensanixError>();

            TordeniaItemAllConnectionsProvider itemInfoProvider = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaItemInfo info = itemInfoProvider.GetCachedItemInfo(itemCode);

            // An empty SerialNumberFormat means the item has no format rule; otherwise each number
            // must match the pattern (see SerialNumberMatchesFormat).
            if (!string.IsNullOrEmpty(info.SerialNumberFormat))
            {
                foreach (string serialNumber in serialNumbers)
                {
                    if (!SerialNumberMatchesFormat(serialNumber, info.SerialNumberFormat))
                    {
                        errorCollection.Add(FensanixErrors.SerialNumberDoesNotMatchFormat(s_log, serialNumber, itemCode, info.SerialNumberFormat));
                    }
                }
            }

            // Serial numbers are only checked against SAP stock for a saved request with lines
            // whose source warehouse is not managed by TORDENIA, which is shown by an empty TORDENIA source
            // warehouse code.
            if (listOfLineNumbers != null && listOfLineNumbers.Count > 0 && docEntry != null && string.IsNullOrEmpty(sourceTordeniaWarehouseCode))
            {
                // Items with SAP serial numbers are checked only against SAP stock rows; the
                // general checks run only for items without them.
                if (info.HasSAPSerialNumber)
                {
                    string query;
                    // For items managed on every transaction, each entered number must appear in
                    // the SAP stock rows returned for at least one request line.
                    if (info.ManageMethod == SboItemManageMethod.OnEveryTransaction)
                    {
                        // Check SAP SN
                        List<string> sapSerialNumbers = new List<string>(fullListOfSerialNumbers);
                        // One query per request line; a number found on any line counts as found.
                        foreach (int lineNum in listOfLineNumbers)
                        {
                            // The query and the remaining list use fullListOfSerialNumbers, not
                            // the serialNumbers subset, so the whole entered list is checked.
                            query = SboCommands.GetSAPSerialNumbersFromStockInWhsNotManagedByTordeniaForWhsTransferRequest(fullListOfSerialNumbers, itemCode, null, docEntry.Value, lineNum, Connection.DbTool);
                            using (ISboRecordset recordSetOSRN = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                            {
                                while (!recordSetOSRN.EoF)
                                {
                                    string sapSn = recordSetOSRN.GetTypedValue<string>("DistNumber");
                                    // Each match removes one occurrence. Example: full list A, B,
                                    // C with rows A and C leaves B, which is reported as not
                                    // existing.
                                    if (sapSerialNumbers.Contains(sapSn))
                                    {
                                        sapSerialNumbers.Remove(sapSn);
                                    }

                                    recordSetOSRN.MoveNext();
                                }
                            }
                        }
                        if (sapSerialNumbers.Count > 0)     // NOT all the serial numbers are in OSRN
                        {
                            errorCollection.Add(FensanixErrors.SerialNumbersDoNotExist(s_log, sapSerialNumbers, itemCode));
                        }
                    }
                    else    // managed by batch|by system
                    {
                        // For items managed by batch or by system, a number need not exist in SAP:
                        // unmatched numbers are allowed if enough SAP numbers with no serial
                        // number attached remain. Numbers whose rows already carry a serial number
                        // are reported as used.
                        List<string> usedSerialNumbers = new List<string>();
                        List<string> sapSerialNumbers = new List<string>(fullListOfSerialNumbers);
                        foreach(int lineNum in listOfLineNumbers)
                        {
                            query = SboCommands.GetSAPSerialNumbersFromStockInWhsNotManagedByTordeniaForWhsTransferRequest(fullListOfSerialNumbers, itemCode, null, docEntry.Value, lineNum, Connection.DbTool);
                            using (ISboRecordset recordSetOSRN = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                            {
                                while (!recordSetOSRN.EoF)
                                {
                                    string sapSn = recordSetOSRN.GetTypedValue<string>("DistNumber");
                                    string sn = recordSetOSRN.GetTypedValue<string>("SerialNumber");
                                    if (sapSerialNumbers.Contains(sapSn))
                                    {
                                        sapSerialNumbers.Remove(sapSn);
                                    }

                                    // A non-empty TORDENIA serial number on the row means the SAP
                                    // number is already in use.
                                    if (!string.IsNullOrEmpty(sn) && !usedSerialNumbers.Contains(sn))
                                    {
                                        // Each used number is recorded once even if several lines
                                        // return it.
                                        usedSerialNumbers.Add(sn);
                                    }

                                    recordSetOSRN.MoveNext();
                                }
                            }
                        }
                        // Example: 3 unmatched numbers, an empty-SAP-number count of 5 and an ASN
                        // count of 3 leave 5 - 3 = 2 free, which is less than 3, so the
                        // maximum-reached error reports 3 and 2.
                        if (sapSerialNumbers.Count > 0)
                        {
                            // Get number of empty SAP SN
                            int numberOfEmptySAPSerialNumbers = 0;
                            // Only the first request line is used for the empty-number count,
                            // unlike the per-line matching above.
                            int lineNum = listOfLineNumbers[0];
                            query = SboCommands.GetNumberOfEmptySAPSerialNumbersFromStockInWhsNotManagedByTordeniaForWhsTransferRequest(itemCode, docEntry.Value, lineNum, Connection.DbTool);
                            using(ISboRecordset recordSetOSRN = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                            {
                                if (!recordSetOSRN.EoF)
                                {
                                    // Reads the count from column 0; with no row the count stays
                                    // 0.
                                    numberOfEmptySAPSerialNumbers = recordSetOSRN.GetTypedValue<int>(0);
                                }
                            }
                            // Get number of SAP SN in SBO that were not entered to TORDENIA at receiving as their RORD has not been created
                            query = SboCommands.GetNumberOfASNSerialNumbersNotKnownBySAPFromStockInWhsNotManagedByTordeniaForWhsTransferRequest(itemCode, Connection.DbTool);
                            using (ISboRecordset recordSetSBO = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                            {
                                if (!recordSetSBO.EoF)
                                {
                                    // SAP numbers that came from advance shipping notices not yet
                                    // received are subtracted, since they cannot take new serial
                                    // numbers.
                                    numberOfEmptySAPSerialNumbers -= recordSetSBO.GetTypedValue<int>(0);
                                }
                            }
                            if (numberOfEmptySAPSerialNumbers < sapSerialNumbers.Count)
                            {
                                errorCollection.Add(FensanixErrors.MaximumSerialNumberInStockIsReached(s_log, sapSerialNumbers.Count, numberOfEmptySAPSerialNumbers,
                                    null, null));
                            }
                        }
                        // The used-numbers error is added whether or not the count check above
                        // ran.
                        if (usedSerialNumbers.Count>0)
                        {
                            errorCollection.Add(FensanixErrors.SerialNumbersAlreadyUsed(s_log, usedSerialNumbers, itemCode));
                        }
                    }
                }
                else
                {
                    // The format errors gathered so far are passed in and carried through, and the
                    // result replaces errorCollection. The number of new serial numbers is left
                    // null so the general checks work it out, and isForCreatingNewStock is true.
                    errorCollection = IsSerialNumberAllowedGeneralChecks(TordeniaInterfaceTypeCodes.INVENTORY_TRANSFER_REQUEST, null,
                        null, serialNumbers, itriKey, inStock, null, destinationTordeniaWarehouseCode,
                        null, destinationStorageLocationCode, itemCode,
                        null, true, null, null, null, errorCollection, fullListOfSerialNumbers, ref warnings);
                }
            }

            // An empty collection becomes null.
            if (errorCollection != null && errorCollection.Count == 0)
            {
                errorCollection = null;
            }
            return errorCollection;
        }

        /// <summary>
        /// Checks serial numbers for a move in three stages: reservation against the base document,
        /// link checks when the serial numbers leave their current LUID, and the general checks. It
        /// returns null when there are no errors.
        /// </summary>
        private Collection<FensanixError> IsSerialNumberAllowedForMove(int? serialKey, Collection<string> serialNumbers, int? itriKey, bool? inStock, string sourceTordeniaWarehouseCode,
                                string destinationTordeniaWarehouseCode, string sourceStorageLocationCode, string destinationStorageLocationCode,
                                int? baseEntry, string baseType, string itemCode, int? srcLuid, int? dstLuid, Collection<string> fullListOfSerialNumbers, ref TordeniaDictionary<string, SerialNumberWarnReply> warnings)
        {
            Collection<FensanixError> errorCollection = new Collection<FensanixError>();

            TordeniaItemAllConnectionsProvider itemInfoProvider = new TordeniaItemAllConnectionsProvider(Connection);
            // The cached item info is read without a null check; TrackLocationSerialNumber decides
            // whether the LUID link checks run.
            TordeniaItemInfo info = itemInfoProvider.GetCachedItemInfo(itemCode);

            #region Linked Doc check on Serial Number on base document

            if (baseEntry != null)
            {
                // Fetches every serial number linked to the base document, with no item or serial
                // filter; rows for other items are skipped in the loop.
                string query = SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(null, null, null, baseType, baseEntry, null, null, null, null, null, null, null, null, false, null, null, Connection.DbTool);
                using (ISboRecordset recordSetLinkedSerialNumbers = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    if (!recordSetLinkedSerialNumbers.EoF)
                    {
                        Collection<string> serialNumbersLinkedToOtherBaseEntry = new Collection<string>();

                        // Check if not all Serial Numbers/Keys are linked in the reservation
                        while (!recordSetLinkedSerialNumbers.EoF)
                        {
                            // Only rows with the same item code and the same itri count; nullable
                            // comparison treats two null itri keys as equal.
                            if (recordSetLinkedSerialNumbers.GetTypedValue<string>("ItemCode") == itemCode && recordSetLinkedSerialNumbers.GetTypedValue<int?>("ItriKey") == itriKey)
                            {
                                serialNumbersLinkedToOtherBaseEntry.Add(recordSetLinkedSerialNumbers.GetTypedValue<string>("SerialNumber"));
                            }

                            recordSetLinkedSerialNumbers.MoveNext();
                        }

                        // The per-number check runs only when the counts differ. Example: the base
                        // links A for this item and itri, the move enters A and C; 1 differs from
                        // 2, so C gets a not-linked error.
                        if (serialNumbersLinkedToOtherBaseEntry.Count != serialNumbers.Count)
                        {
                            foreach (string serialNumber in serialNumbers)
                            {
                                if (!serialNumbersLinkedToOtherBaseEntry.Contains(serialNumber))
                                {
                                    errorCollection.Add(FensanixErrors.SerialNumberNotLinkedToDocument(s_log, serialNumber, itemCode, itriKey, baseType));
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region Linked Doc check on Serial Number on LUID

            // The link checks run only when a destination LUID is given, differs from the source
            // and the item tracks serial numbers by location.
            if (dstLuid != null
                && dstLuid != srcLuid //only do the linked document checks if we are moving to a different storage location
                && info.TrackLocationSerialNumber)
            {
                // Links to object type "17" whose LUID equals the source LUID block the move, and
                // each such row gives one error naming its base type and entry.
                string query = SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(serialKey, serialNumbers, itriKey, "17",
                                                                                    null, null, null, null, null, null, null, null, null, true, null, null, Connection.DbTool);
                using (ISboRecordset recordSetLinkedSerialNumbers = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    while (!recordSetLinkedSerialNumbers.EoF)
                    {
                        // Check if LUID will change
                        if (srcLuid == recordSetLinkedSerialNumbers.GetTypedValue<int?>("LUID"))
                        {
                            errorCollection.Add(FensanixErrors.SerialNumberMoveToOtherLUIDNotAllowedBecauseOfLink(s_log, recordSetLinkedSerialNumbers.GetTypedValue<string>("SerialNumber"), itemCode, itriKey,
                                                                                                              srcLuid, recordSetLinkedSerialNumbers.GetTypedValue<string>("BaseType"),
                                                                                                              recordSetLinkedSerialNumbers.GetTypedValue<int?>("BaseEntry")));
                        }
                        recordSetLinkedSerialNumbers.MoveNext();
                    }
                }

                // The check for "TORDENIA_PLPH" links runs only if the previous check found
                // nothing, so the first failing link type is the only one reported.
                if (errorCollection.Count == 0)
                {
                    query = SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(serialKey, serialNumbers, itriKey, "TORDENIA_PLPH",
                                                                                 null, null, null, null, null, null, null, null, null, true, null, null, Connection.DbTool);
                    using (ISboRecordset recordSetLinkedSerialNumbers = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        while (!recordSetLinkedSerialNumbers.EoF)
                        {
                            // Check if LUID will change
                            if (srcLuid == recordSetLinkedSerialNumbers.GetTypedValue<int?>("LUID"))
                            {
                                errorCollection.Add(FensanixErrors.SerialNumberMoveToOtherLUIDNotAllowedBecauseOfLink(s_log, recordSetLinkedSerialNumbers.GetTypedValue<string>("SerialNumber"), itemCode, itriKey,
                                                                                                                      srcLuid, recordSetLinkedSerialNumbers.GetTypedValue<string>("BaseType"),
                                                                                                                      recordSetLinkedSerialNumbers.GetTypedValue<int?>("BaseEntry")));
                            }
                            recordSetLinkedSerialNumbers.MoveNext();
                        }
                    }
                }

                if (errorCollection.Count == 0)
                {
                    // For an undo of a receipt the pick-list query is built with the fourteenth
                    // flag inverted and with the base entry and type; a link then becomes a
                    // requirement rather than a blocker.
                    bool isUndoReceive = baseType == "UNDO_TORDENIA_PLHE";
                    query = SboCommands.GetQueryGetLinkedDocumentSerialNumberKey(serialKey, serialNumbers, itriKey, TordeniaPickListTable.NAME,
                                                                                 null, null, null, null, null, null, null, null, null, !isUndoReceive, baseEntry, baseType, Connection.DbTool);
                    using (ISboRecordset recordSetLinkedSerialNumbers = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        if (!isUndoReceive)
                        {
                            // In the normal case every pick-list link on the source LUID is an
                            // error, as in the two checks above.
                            while (!recordSetLinkedSerialNumbers.EoF)
                            {
                                // Check if LUID will change
                                if (srcLuid == recordSetLinkedSerialNumbers.GetTypedValue<int?>("LUID"))
                                {
                                    errorCollection.Add(FensanixErrors.SerialNumberMoveToOtherLUIDNotAllowedBecauseOfLink(s_log, recordSetLinkedSerialNumbers.GetTypedValue<string>("SerialNumber"), itemCode, itriKey,
                                                                                                                          srcLuid, recordSetLinkedSerialNumbers.GetTypedValue<string>("BaseType"),
                                                                                                                          recordSetLinkedSerialNumbers.GetTypedValue<int?>("BaseEntry")));
                                }
                                recordSetLinkedSerialNumbers.MoveNext();
                            }
                        }
                        else
                        {
                            if (recordSetLinkedSerialNumbers.EoF)
                            {
                                // For an undo, finding no linked pick list at all is the error,
                                // reported once for the whole set of serial numbers.
                                errorCollection.Add(FensanixErrors.UndoPickingSerialNumberMoveNotAllowedBecauseNOLinkedPicklist(s_log, serialNumbers, itemCode, itriKey));
                            }
                        }
                    }
                }
            }
            #endregion

            // General checks
            errorCollection = IsSerialNumberAllowedGeneralChecks(TordeniaMoveTable.NAME, null, serialKey, serialNumbers, itriKey, inStock, sourceTordeniaWarehouseCode,
                                                                 destinationTordeniaWarehouseCode, sourceStorageLocationCode, destinationStorageLocationCode, itemCode, null, false,
                                                                 baseEntry, baseType, srcLuid, errorCollection, fullListOfSerialNumbers, ref warnings);
            // An empty collection becomes null.
            if (errorCollection != null && errorCollection.Count == 0)
            {
                errorCollection = null;
            }

            return errorCollection;
        }

        /// <summary>
        /// Checks serial numbers for a sales return: the general checks run first with
        /// isForCreatingNewStock set to true. Then, when a base document is given and has serial
        /// links for the item, each entered number and the optional serial key must be among those
        /// links.
        /// </summary>
        private Collection<FensanixError> IsSerialNumberAllowedForSalesReturn(int? serialKey, Collection<string> serialNumbers, int? itriKey, bool? inStock, string tordeniaWarehouseCode,
                                string sourceStorageLocationCode, string destinationStorageLocationCode, int? baseEntry, string baseType, string itemCode,
                                Collection<string> fullListOfSerialNumbers, ref TordeniaDictionary<string, SerialNumberWarnReply> warnings)
        {
            Collection<FensanixError> errorCollection = new Collection<FensanixError>();
            // General checks
            errorCollection = IsSerialNumberAllowedGeneralChecks(TordeniaInterfaceTypeCodes.SALES_RETURN, null, serialKey, serialNumbers, itriKey, inStock, tordeniaWarehouseCode, 
                                                                 null, sourceStorageLocationCode, destinationStorageLocationCode, itemCode, 
                                                                 null, true, baseEntry, baseType, null, errorCollection, fullListOfSerialNumbers, ref warnings);

            // The general checks return null when they find nothing, so a collection is needed
            // before the base document errors can be added.
            if (errorCollection == null)
            {
                errorCollection = new Collection<FensanixError>();
            }

            TordeniaSerialNumberLinkToDocumentProvider linkedDocProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);

            //Extra checks on base doc only
            if (!string.IsNullOrEmpty(baseType) && baseEntry != null)
            {
                // Gets the serial numbers linked to the base document for this item, each mapped
                // to its list of internal keys.
                TordeniaDictionary<string, List<int>> linkedDoc = linkedDocProvider.GetLinkedDocumentSerialNumber(null, null, null, baseType, baseEntry, null, null, null, itemCode);

                // Flattens every linked internal key into one list so the single serialKey can be
                // checked against all of them.
                List<int> serialKeyList = linkedDoc.SelectMany(x => x.Value).ToList();

                // A base document with no serial links for the item is not checked, so any serial
                // number is accepted against it.
                if (linkedDoc.Count > 0)
                {
                    foreach (string sn in serialNumbers)
                    {
                        if (!linkedDoc.ContainsKey(sn))
                        {
                            errorCollection.Add(FensanixErrors.SerialNumberWasNotPartOfBaseDocument(s_log, sn, baseType, baseEntry.Value, null, TordeniaInterfaceTypeCodes.SALES_RETURN));
                        }
                    }

                    if (serialKey != null && !serialKeyList.Contains(serialKey.Value))
                    {
                        // A serial key that is not linked is reported with the key in brackets in
                        // place of a serial number, for example "[42]".
                        errorCollection.Add(FensanixErrors.SerialNumberWasNotPartOfBaseDocument(s_log, string.Format("[{0}]", serialKey.Value), baseType, baseEntry.Value, null, TordeniaInterfaceTypeCodes.SALES_RETURN));
                    }
                }
            }

            if (errorCollection.Count > 0)
            {
                return errorCollection;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Checks serial numbers for a purchase return using only the general checks, with
        /// isForCreatingNewStock false and the source LUID, so the different-LUID and stock
        /// capacity checks may apply.
        /// </summary>
        private Collection<FensanixError> IsSerialNumberAllowedForPurchaseReturn(int? serialKey, Collection<string> serialNumbers, int? itriKey, bool? inStock, string tordeniaWarehouseCode,
                                string sourceStorageLocationCode, int? baseEntry, string baseType, string itemCode, int? luid, Collection<string> fullListOfSerialNumbers, ref TordeniaDictionary<string, SerialNumberWarnReply> warnings)
        {
            Collection<FensanixError> errorCollection = new Collection<FensanixError>();
            // General checks
            errorCollection = IsSerialNumberAllowedGeneralChecks(TordeniaInterfaceTypeCodes.PURCHASE_RETURN, null, serialKey, serialNumbers, itriKey, inStock, tordeniaWarehouseCode,
                                                                 null, sourceStorageLocationCode, null, itemCode,
                                                                 null, false, baseEntry, baseType, luid, errorCollection, fullListOfSerialNumbers, ref warnings);
            if (errorCollection != null && errorCollection.Count == 0)
            {
                errorCollection = null;
            }
            return errorCollection;
        }

        #region Public methods

        /// <summary>
        /// Delegates range creation to the configured controller with its "SNCONTR" parameters;
        /// without a controller or parameters the result is an empty collection.
        /// </summary>
        public Collection<string> CreateSerialNumberRange(string startSerialNumber, string endSerialNumber, DocumentRef docRef)
        {
            Collection<string> retVal = new Collection<string>();

            ISerialNumberController controller = GetSerialNumberController();
            TordeniaDictionary<string, TordeniaParameterValue> paraValues = GetParametersSerialNumberController();

            if(controller != null && paraValues != null)
            {
                retVal = controller.CreateSerialNumberRange(paraValues, startSerialNumber, endSerialNumber, docRef);
            }

            return retVal;
        }

        /// <summary>
        /// Tells the controller which serial numbers were created for the document and returns its
        /// count; returns 0 when no controller or parameters are available.
        /// </summary>
        public int SerialNumbersAdded(Collection<string> createdSerialNumbers, DocumentRef docRef)
        {
            int retVal = 0;


            ISerialNumberController controller = GetSerialNumberController();
            TordeniaDictionary<string, TordeniaParameterValue> paraValues = GetParametersSerialNumberController();

            if (controller != null && paraValues != null)
            {
                retVal = controller.SerialNumbersAdded(paraValues, createdSerialNumbers, docRef);
            }

            return retVal;
        }

        /// <summary>
        /// String-based form: one inStock value serves both updating existing records and, through
        /// the overload it calls, inserting new ones, where null means in stock.
        /// </summary>
        public TordeniaDictionary<string, SerialNumberDetails> GetCreateSerialNumberKeyList(string itemCode, Collection<string> serialNumbers, int? itriKey, bool? inStock, bool useDirectInsert, int? luid, string tordeniaWarehouseCode, int? packedOnLuid = null)
        {
            Collection<SerialNumberInfo> listOfSN = new Collection<SerialNumberInfo>();

            foreach (string sn in serialNumbers)
            {
                SerialNumberInfo info = new SerialNumberInfo();
                info.SerialNumber = sn;

                listOfSN.Add(info);
            }

            return GetCreateSerialNumberKeyList(itemCode, listOfSN, itriKey, inStock, useDirectInsert, luid, tordeniaWarehouseCode, packedOnLuid);
        }

        /// <summary>
        /// String-based form with separate stock states: inStockForUpdate for records that exist
        /// and inStockForInsert for new ones; nothing is packed, since packedOnLuid is null.
        /// </summary>
        public TordeniaDictionary<string, SerialNumberDetails> GetCreateSerialNumberKeyList(string itemCode, Collection<string> serialNumbers, int? itriKey, bool? inStockForUpdate, bool useDirectInsert, int? luid, string tordeniaWarehouseCode, bool inStockForInsert)
        {
            Collection<SerialNumberInfo> listOfSN = new Collection<SerialNumberInfo>();

            foreach (string sn in serialNumbers)
            {
                SerialNumberInfo info = new SerialNumberInfo();
                info.SerialNumber = sn;

                listOfSN.Add(info);
            }

            return GetCreateSerialNumberKeyList(itemCode, listOfSN, itriKey, inStockForUpdate, useDirectInsert, luid, tordeniaWarehouseCode, inStockForInsert, null);
        }

        /// <summary>
        /// Runs the reserved-serial query in count mode and returns its Count column, or 0 when no
        /// row comes back.
        /// </summary>
        public int GetReservedSerialsCount(string poolCode, string itemCode, string documentType, int docEntry)
        {
            int retVal = 0;
            string query = SboCommands.GetQueryGetReservedSerialNumbers(true, poolCode, itemCode, documentType, docEntry, Connection.DbCultureInfo, Connection.DbTool);

            using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                if (!recordSet.EoF)
                {
                    retVal = recordSet.GetTypedValue<int>("Count");
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns at most numberOfSerialNumbers of the numbers reserved for the pool, item and
        /// document, in the order the query yields them, each with its internal key and SysNumber.
        /// </summary>
        public TordeniaDictionary<string, SerialNumberDetails> GetReservedSerials(int numberOfSerialNumbers, string poolCode, string itemCode, string documentType, int docEntry)
        {
            TordeniaDictionary<string, SerialNumberDetails> retVal = new TordeniaDictionary<string, SerialNumberDetails>();

            string query = SboCommands.GetQueryGetReservedSerialNumbers(false, poolCode, itemCode, documentType, docEntry, Connection.DbCultureInfo, Connection.DbTool);

            using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                // Load the Internalkey of the serial numbers which will be returned
                for (int i = 0; !recordSet.EoF && i < numberOfSerialNumbers; i++)
                {
                    retVal.Add(recordSet.GetTypedValue<string>("SerialNumber"), new SerialNumberDetails { TordeniaInternalKey = recordSet.GetTypedValue<int>("InternalKey"), SystemSerialNumber = recordSet.GetTypedValue<int?>("SysNumber") });

                    recordSet.MoveNext();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads the Count column; if several rows came back, the last one's value is returned.
        /// </summary>
        public int GetSerialNumberCountInPool(string poolCode)
        {
            int retVal = 0;

            string query = SboCommands.GetQueryGetSerialNumberCount(poolCode, Connection.DbCultureInfo, Connection.DbTool);

            using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!recordSet.EoF)
                {
                    retVal = recordSet.GetTypedValue<int>("Count");
                    recordSet.MoveNext();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Tops up the reservation for a document to the requested number and returns the reserved
        /// numbers. Example: 5 requested with 3 already reserved reserves 2 more; 2 requested with
        /// 3 reserved reserves none and returns 2 of the existing 3.
        /// </summary>
        public TordeniaDictionary<string, SerialNumberDetails> ReserveSerialNumbersForDocument(int numberOfSerialNumbers, string poolCode, string itemCode, string documentType, int docEntry)
        {
            int numOfAlreadyReservedSerials = GetReservedSerialsCount(poolCode, itemCode, documentType, docEntry);

            int newNumberOfSerialNumbers = Math.Max(0, numberOfSerialNumbers - numOfAlreadyReservedSerials);
            // Reserve new serial numbers to the document
            if (newNumberOfSerialNumbers > 0)
            {
                string query = SboCommands.GetQueryReserveSerialNumbersForDocument(newNumberOfSerialNumbers, poolCode, itemCode, documentType, docEntry, Connection.InternalKeySboUser, Connection.DbCultureInfo , Connection.DbTool);
                // The reserving update runs on SboConnection, while the count and the read-back
                // run on Connection.
                SboRecordsetHelper.RunQueryNoReturn(s_log, query, SboConnection);
            }

            return GetReservedSerials(numberOfSerialNumbers, poolCode, itemCode, documentType, docEntry);
        }

        /// <summary>
        /// Same top-up as ReserveSerialNumbersForDocument, but returns only the reserved serial
        /// number texts.
        /// </summary>
        public List<string> APIReserveSerialNumbersForDocument(int numberOfSerialNumbers, string poolCode, string itemCode, string documentType, int docEntry)
        {
            int numOfAlreadyReservedSerials = GetReservedSerialsCount(poolCode, itemCode, documentType, docEntry);

            int newNumberOfSerialNumbers = Math.Max(0, numberOfSerialNumbers - numOfAlreadyReservedSerials);
            // Reserve new serial numbers to the document
            if (newNumberOfSerialNumbers > 0)
            {
                string query = SboCommands.GetQueryReserveSerialNumbersForDocument(newNumberOfSerialNumbers, poolCode, itemCode, documentType, docEntry, Connection.InternalKeySboUser, Connection.DbCultureInfo, Connection.DbTool);
                SboRecordsetHelper.RunQueryNoReturn(s_log, query, SboConnection);
            }

            return GetReservedSerials(numberOfSerialNumbers, poolCode, itemCode, documentType, docEntry).Keys.ToList();
        }

        /// <summary>
        /// A null inStock makes new records in stock, while existing records are updated only when
        /// inStock is not null.
        /// </summary>
        public TordeniaDictionary<string, SerialNumberDetails> GetCreateSerialNumberKeyList(string itemCode, Collection<SerialNumberInfo> serialNumbers, int? itriKey, bool? inStock, bool useDirectInsert, int? luid, string tordeniaWarehouseCode, int? packedOnLuid)
        {
            return GetCreateSerialNumberKeyList(itemCode, serialNumbers, itriKey, inStock, useDirectInsert, luid, tordeniaWarehouseCode, inStock ?? true, packedOnLuid);
        }

        /// <summary>
        /// Returns the internal key for every given serial number, creating missing records. It
        /// looks up existing numbers for the item under any itri, validates LUID and itri, inserts
        /// the missing numbers by direct SQL or through business objects, and then updates existing
        /// records to the stock state, itri, warehouse, LUID and packing given. An empty or null
        /// input returns an empty dictionary.
        /// </summary>
        public TordeniaDictionary<string, SerialNumberDetails> GetCreateSerialNumberKeyList(string itemCode, Collection<SerialNumberInfo> serialNumbers, int? itriKey, bool? inStockForUpdate, bool useDirectInsert, int? luid, string tordeniaWarehouseCode, bool inStockForInsert, int? packedOnLuid)
        {
            TordeniaItemAllConnectionsProvider itemInfoProvider = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaDictionary<string, SerialNumberDetails> retVal = new TordeniaDictionary<string, SerialNumberDetails>(StringComparer.OrdinalIgnoreCase);

            if(serialNumbers != null && serialNumbers.Count > 0)
            {
                // Named as existing numbers for the item whatever their itri and stock state (itri
                // and stock filters null, forceSpecificItri false), so a number is never created
                // twice across itri values.
                TordeniaDictionary<string, SerialNumberDetails> dedicatedSerialNumbers = GetSerialNumberKeyList(itemCode, serialNumbers, null, null, null, false);

                Collection<SerialNumberInfo> serialNumbersToBeCreated = new Collection<SerialNumberInfo>();

                TordeniaItemInfo info = itemInfoProvider.GetCachedItemInfo(itemCode);

                // An item that tracks serial numbers by location needs a LUID whenever numbers are
                // being put in stock, whether by insert or by update.
                if (info.TrackLocationSerialNumber && luid == null)
                {
                    // Check if In or Out Only parameters are setted on the serial number
                    if ((inStockForUpdate != null && (bool)inStockForUpdate == true) || inStockForInsert == true)
                    {
                        // Temp solution to prevnet the warning in the cases when we call it to get a list of serial numbers and they are no new for us yet: in such cases we will get this message.
                        if (info.ManageMethod == SboItemManageMethod.OnEveryTransaction || serialNumbers.Count > 0)
                        {
                            // This case throws at once instead of returning an error collection,
                            // so nothing is created or updated.
                            throw new FensanixException(FensanixErrors.LUIDShouldBeSetForSerialNumberTrackingLocation(s_log, itemCode));
                        }
                    }
                }

                foreach (SerialNumberInfo sn in serialNumbers)
                {
                    string serialNumber = sn.SerialNumber;

                    // The lookup ignores case, so "abc" finds an existing "ABC"; the result is
                    // still keyed by the text the caller gave.
                    if (dedicatedSerialNumbers.ContainsKey(serialNumber))
                    {
                        retVal.Add(serialNumber, dedicatedSerialNumbers[serialNumber]);
                    }
                    else
                    {
                        serialNumbersToBeCreated.Add(sn);
                    }
                }

                if (serialNumbersToBeCreated.Count > 0)
                {
                    if (info.HasBatchnumber || info.HasBestBeforeDate || info.HasSecondBatchNumber)
                    {
                        // The pool code of the first number to be created decides for the whole
                        // set whether a missing itri is allowed, the same rule as in CheckBO.
                        if (itriKey == null && (string.IsNullOrEmpty(serialNumbersToBeCreated[0].PoolCode) || inStockForInsert))
                        {
                            throw new FensanixException(FensanixErrors.ItriShouldBeSetForItem(s_log, itemCode, TordeniaSerialNumberTable.NAME));
                        }
                    }

                    // Check if itriKey corresponds to the correct item
                    if (itriKey != null)
                    {
                        TordeniaItemTransactionalInfoProvider provider = new TordeniaItemTransactionalInfoProvider(this.Connection);
                        // The itri must exist and belong to the same item; otherwise the call
                        // throws before any insert.
                        using (TordeniaItemTransactionalInfo itriBO = provider.GetBO(itriKey.Value))
                        {
                            if (itriBO == null || itriBO.ItemCode != itemCode)
                            {
                                throw new FensanixException(FensanixErrors.ItriDoesNotBelongToItem(s_log, itemCode, itriKey.Value, itriBO == null ? "" : itriBO.ItemCode));
                            }
                        }
                    }

                    if (useDirectInsert)
                    {
                        // On SQL Server all inserts run in one transaction scope and the new keys
                        // are read back afterwards; on other servers each insert query returns its
                        // own rows.
                        if (Connection.DbTool.DbServerType == Foundation.Data.DbClient.DbServerType.MSSQL)
                        {
                            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                            {

                                Collection<string> queries = SboCommands.InsertSerialNumberList(itemCode, serialNumbersToBeCreated, itriKey, inStockForInsert, 
                                    Connection.InternalKeySboUser, info.TrackLocationSerialNumber ? luid : null, tordeniaWarehouseCode, packedOnLuid, Connection.DbCultureInfo, Connection.DbTool);

                                foreach (string query in queries)
                                {
                                    SboRecordsetHelper.RunQueryNoReturn(s_log, query, Connection);
                                }

                                // Keys are read back by asking for the most recent N serial
                                // numbers, N being the number just inserted, inside the same
                                // transaction scope as the inserts.
                                string getCreatedSerialNumbersQuery = SboCommands.QueryLatestSerialNumbers(serialNumbersToBeCreated.Count, Connection.DbTool);

                                using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, getCreatedSerialNumbersQuery, Connection))
                                {
                                    while (!recordSet.EoF)
                                    {
                                        retVal.Add(recordSet.GetTypedValue<string>("SerialNumber"), new SerialNumberDetails { TordeniaInternalKey = recordSet.GetTypedValue<int>("InternalKey") });

                                        recordSet.MoveNext();
                                    }
                                }

                                // Completing the scope before it is disposed commits the inserts;
                                // an exception before this line leaves the scope incomplete, so
                                // the inserts are rolled back.
                                scope.Complete();
                            }
                        }
                        else
                        {
                            // If we are using ANSI-SQL we cannot guarantee that the insert will happen all at once if inserted with a single "insert into"
                            // Because of this, we must insert the serial numbers one-by-one
                            Collection<string> queries = SboCommands.InsertSerialNumberList(itemCode, serialNumbersToBeCreated, itriKey, inStockForInsert, 
                                Connection.InternalKeySboUser, info.TrackLocationSerialNumber ? luid : null, tordeniaWarehouseCode, packedOnLuid, Connection.DbCultureInfo, Connection.DbTool);

                            // Each insert query returns the rows it created, so keys are collected
                            // query by query.
                            foreach (string query in queries)
                            {
                                using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                                {
                                    while (!recordSet.EoF)
                                    {
                                        retVal.Add(recordSet.GetTypedValue<string>("SerialNumber"), new SerialNumberDetails { TordeniaInternalKey = recordSet.GetTypedValue<int>("InternalKey") });

                                        recordSet.MoveNext();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The business object path adds one record at a time and also copies
                        // Information1 and Information2 from each SerialNumberInfo.
                        foreach (SerialNumberInfo sn in serialNumbersToBeCreated)
                        {
                            using (TordeniaSerialNumber serialNumberBO = GetNewBO())
                            {
                                serialNumberBO.ItriKey = itriKey;
                                serialNumberBO.InStock = inStockForInsert;
                                serialNumberBO.SerialNumber = sn.SerialNumber;
                                serialNumberBO.Information1 = sn.Information1;
                                serialNumberBO.Information2 = sn.Information2;
                                serialNumberBO.ItemCode = itemCode;
                                // The LUID is stored only for items that track serial numbers by
                                // location; for other items it is always null.
                                serialNumberBO.LUID = info.TrackLocationSerialNumber ? luid : null;

                                if (serialNumberBO.InStock && info.HasSAPSerialNumber)
                                {
                                    serialNumberBO.TordeniaWarehouseCode = tordeniaWarehouseCode;
                                }

                                // AddBO's return value is converted to the int internal key stored
                                // in the result.
                                retVal.Add(sn.SerialNumber, new SerialNumberDetails { TordeniaInternalKey = Convert.ToInt32(AddBO(serialNumberBO)) });
                            }
                        }
                    }
                }

                // Existing records are changed only when the caller gives a stock state for
                // updates; otherwise they are returned unchanged.
                if (dedicatedSerialNumbers.Count > 0 && inStockForUpdate != null)
                {
                    TordeniaDictionary<int, TordeniaSerialNumber> dictionaryBO = null;
                    try
                    {
                        // Collects each internal key once so the batch load below asks for each
                        // record once.
                        Collection<int> keys = new Collection<int>();

                        foreach (SerialNumberDetails detail in dedicatedSerialNumbers.Values)
                        {
                            if (!keys.Contains(detail.TordeniaInternalKey))
                            {
                                keys.Add(detail.TordeniaInternalKey);
                            }
                        }

                        // Loads all records in one call; keys the batch does not return are
                        // fetched one by one in the loop below.
                        dictionaryBO = GetBOsAsDictionary(keys);

                        foreach (SerialNumberDetails detail in dedicatedSerialNumbers.Values)
                        {
                            if (!dictionaryBO.ContainsKey(detail.TordeniaInternalKey))
                            {
                                dictionaryBO.Add(detail.TordeniaInternalKey, GetBO(detail.TordeniaInternalKey));
                            }

                            TordeniaSerialNumber serialNumberBO = dictionaryBO[detail.TordeniaInternalKey];
                            bool isSerialNumberInStock = inStockForUpdate == null ? false : inStockForUpdate.Value;
                            bool hasChanges = false;

                            // Packing is overwritten with the given value even when it is null, so
                            // a call without packedOnLuid removes an existing packing.
                            if (serialNumberBO.PackedOnLuid != packedOnLuid)
                            {
                                serialNumberBO.PackedOnLuid = packedOnLuid;
                                hasChanges = true;
                            }

                            if (serialNumberBO.InStock != isSerialNumberInStock)
                            {
                                serialNumberBO.InStock = inStockForUpdate == null ? true : inStockForUpdate.Value;
                                hasChanges = true;
                            }

                            if (serialNumberBO.ItriKey != itriKey)
                            {
                                serialNumberBO.ItriKey = itriKey;
                                hasChanges = true;
                            }

                            // For in-stock records the warehouse is replaced only by a non-empty
                            // code that differs; a LUID change always writes the warehouse code as
                            // well.
                            if (serialNumberBO.InStock)
                            {
                                if (!string.IsNullOrEmpty(tordeniaWarehouseCode) && serialNumberBO.TordeniaWarehouseCode != tordeniaWarehouseCode)
                                {
                                    serialNumberBO.TordeniaWarehouseCode = tordeniaWarehouseCode;
                                    hasChanges = true;
                                }

                                // Example: a location-tracked record at LUID 7 updated with luid 9
                                // gets LUID 9 and the given warehouse; for items without location
                                // tracking the target LUID is null.
                                if (serialNumberBO.LUID != (info.TrackLocationSerialNumber ? luid : null))
                                {
                                    serialNumberBO.TordeniaWarehouseCode = tordeniaWarehouseCode;
                                    serialNumberBO.LUID = info.TrackLocationSerialNumber ? luid : null;
                                    hasChanges = true;
                                }
                            }
                            else
                            {
                                // Records taken out of stock lose their warehouse code; a LUID
                                // they still hold is replaced by the given luid for tracked items
                                // or by null.
                                serialNumberBO.TordeniaWarehouseCode = null;
                                if (serialNumberBO.LUID != null)
                                {
                                    serialNumberBO.LUID = info.TrackLocationSerialNumber ? luid : null;
                                    hasChanges = true;
                                }
                            }

                            if (hasChanges)
                            {
                                // Records are saved only when a field actually changed, so the
                                // call sends no needless updates.
                                UpdateBO(serialNumberBO, false);
                            }
                        }
                    }
                    finally
                    {
                        // Every loaded record is disposed, including the ones fetched one by one;
                        // the null-conditional call skips entries where GetBO returned null.
                        if(dictionaryBO != null)
                        {
                            foreach (TordeniaSerialNumber dicBO in dictionaryBO.Values)
                            {
                                dicBO?.Dispose();
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Answers from a static map loaded on first call. Keys join the two warehouse codes with
        /// "|", for example "W1|W2"; a pair with no row returns false.
        /// </summary>
        public bool MoveNeedsSerialNumbers(string tordeniaWhsCodeFrom, string tordeniaWhsCodeTo)
        {
            if (s_listOfWarehouseSerialMoves == null)
            {
                s_listOfWarehouseSerialMoves = new TordeniaDictionary<string, bool>();

                string query = SboCommands.GetQueryGetWarehouseSerialMove();
                using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    while (!recordSet.EoF)
                    {
                        string fromWhs = recordSet.GetTypedValue<string>("U_TORDENIA_FWHS");
                        string toWhso = recordSet.GetTypedValue<string>("U_TORDENIA_TWHS");

                        string key = fromWhs + "|" + toWhso;

                        // If several rows have the same pair, the first row's value is kept.
                        if (!s_listOfWarehouseSerialMoves.ContainsKey(key))
                        {
                            // The flag is true only when the U_TORDENIA_ASER column equals "Y"
                            // exactly.
                            s_listOfWarehouseSerialMoves.Add(key, recordSet.GetTypedValue<string>("U_TORDENIA_ASER") == "Y");
                        }

                        recordSet.MoveNext();
                    }
                }
            }

            string listOfWarehouseKey = tordeniaWhsCodeFrom + "|" + tordeniaWhsCodeTo;

            // The lookup uses the codes exactly as given, so a pair is found only if the key text
            // matches.
            return s_listOfWarehouseSerialMoves.ContainsKey(listOfWarehouseKey) && s_listOfWarehouseSerialMoves[listOfWarehouseKey];
        }

        /// <summary>
        /// Resolves the controller type once, checking again inside the lock so two threads do not
        /// both load it, then creates a new controller for each call. If the extension is missing
        /// or its type cannot be resolved, an error is logged, the type stays null and the lookup
        /// is repeated on every later call.
        /// </summary>
        public ISerialNumberController GetSerialNumberController()
        {
            if (s_controllerType == null)
            {
                lock (this)
                {
                    if (s_controllerType == null)
                    {
                        TordeniaPropertyProvider propProvider = new TordeniaPropertyProvider(Connection);
                        TordeniaProperty numberingControllerProperty = propProvider.GetBO("SNCONTR");

                        TordeniaExtensionProvider extProvider = new TordeniaExtensionProvider(Connection);

                        using (TordeniaExtension extension = extProvider.GetBO(numberingControllerProperty.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                string type = extension.Type;
                                // Type.GetType returns null when the name cannot be resolved,
                                // which happens for types in other assemblies unless the name is
                                // assembly-qualified.
                                s_controllerType = Type.GetType(type);
                                if (s_controllerType == null)
                                {
                                    s_log.ErrorFormat("Serial number controller - The serial number controller of type '{0}' can NOT be found.", type);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Serial number controller - No serial number controller is set.");
                            }
                        }
                    }
                }
            }

            if(s_controllerType != null)
            {
                // Each call gets its own instance bound to this provider's Connection, so
                // controllers are not shared between connections.
                ISerialNumberController ret = (ISerialNumberController)Activator.CreateInstance(s_controllerType);
                ret.Connection = Connection;

                return ret;
            }

            return null;
        }

        /// <summary>
        /// Reads the "SNCONTR" parameter values fresh on each call; this class does not cache them.
        /// </summary>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersSerialNumberController()
        {
            TordeniaParameterValueProvider provider = new TordeniaParameterValueProvider(this.Connection);

            return provider.GetParameterValuesAsDictionary("SNCONTR", true, true, true, true);
        }

        /// <summary>
        /// Runs the checks shared by every document type and returns the errors passed in plus any
        /// new ones, or null when there are none. It checks the number format, reservations for
        /// other documents, stock under another itri or LUID, numbers already in stock when
        /// creating new stock, and free stock without serial numbers. The configured controller
        /// then gets the list and its result replaces it.
        /// </summary>
        public Collection<FensanixError> IsSerialNumberAllowedGeneralChecks(string objectType, int? docEntry, int? serialKey, Collection<string> serialNumbers, int? itriKey, bool? inStock,
                                                                            string sourceTordeniaWarehouseCode, string destTordeniaWarehouseCode, string sourceStorageLocationCode,
                                                                            string destinationStorageLocationCode, string itemCode, int? numberOfNewSerialNumbers, bool isForCreatingNewStock,
                                                                            int? baseEntry, string baseType, int? luid, Collection<FensanixError> listOfErrors,
                                                                            Collection<string> fullListOfSerialNumbers, ref TordeniaDictionary<string, SerialNumberWarnReply> warnings)
        {
            // Callers may pass null for listOfErrors, so a new collection is created.
            if (listOfErrors == null)
            {
                listOfErrors = new Collection<FensanixError>();
            }

            TordeniaItemAllConnectionsProvider itemInfoProvider = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaItemInfo info = itemInfoProvider.GetCachedItemInfo(itemCode);

            // Each serial number that fails the item's pattern adds one format error; an empty
            // pattern skips this check.
            if (!string.IsNullOrEmpty(info.SerialNumberFormat))
            {
                foreach (string serialNumber in serialNumbers)
                {
                    if (!SerialNumberMatchesFormat(serialNumber, info.SerialNumberFormat))
                    {
                        listOfErrors.Add(FensanixErrors.SerialNumberDoesNotMatchFormat(s_log, serialNumber, itemCode, info.SerialNumberFormat));
                    }
                }
            }

            if (serialNumbers != null && serialNumbers.Count > 0)
            {
                string safetyNumberWarehouse = null;
                string baseTypeOfSafety = null;
                int? baseEntryOfSafety = null;

                SerialNumberInfoList snInfo = GetSerialNumbersInfo(itemCode, serialNumbers);

                if (snInfo.Count > 0)
                {
                    // The first serial number sharing the batch number of the first returned entry
                    // supplies the pool code and reservation base used to filter the next query
                    // and to fill its error messages.
                    SerialNumberInfo info_temp = snInfo.GetFirstSerialNumber(snInfo.FullList[0].BatchNumber);
                    if (info_temp != null)
                    {
                        safetyNumberWarehouse = info_temp.PoolCode;
                        baseTypeOfSafety = info_temp.BaseType;
                        baseEntryOfSafety = info_temp.BaseEntry;
                    }
                }
                string query = SboCommands.GetQueryCheckSerialNumberKeyIsReservedForAnotherDocument(objectType, docEntry, serialNumbers, itemCode, safetyNumberWarehouse, Connection.DbCultureInfo);
                using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    while (!recordSet.EoF)
                    {
                        // Status "R" gives a reserved-for-another-document error and "F" a
                        // not-available error naming the pool code; rows with any other status add
                        // nothing.
                        switch (recordSet.GetTypedValue<string>("Status"))
                        {
                            case "R":
                                listOfErrors.Add(FensanixErrors.SerialNumberIsReservedForAnotherDocument(s_log, recordSet.GetTypedValue<string>("SerialNumber"), baseTypeOfSafety, baseEntryOfSafety));
                                break;

                            case "F":
                                listOfErrors.Add(FensanixErrors.SerialNumberIsNotAvailable(s_log, recordSet.GetTypedValue<string>("SerialNumber"), safetyNumberWarehouse));
                                break;
                        }

                        recordSet.MoveNext();
                    }
                }
            }

            // When the caller gives no count, a serial key counts as one new number; otherwise the
            // count is the full list minus the numbers already known for the item and itri.
            // Example: 5 entered with 2 known gives 3 new.
            if (numberOfNewSerialNumbers == null)
            {
                TordeniaDictionary<string, SerialNumberDetails> existingSerialNumberList = GetSerialNumberKeyList(itemCode, fullListOfSerialNumbers, itriKey, false, inStock, null);
                numberOfNewSerialNumbers = serialKey != null ? 1 : fullListOfSerialNumbers.Count - existingSerialNumberList.Count;
            }

            if (serialNumbers.Count > 0)
            {
                if (itriKey != null)
                {
                    // Reports each requested serial number that the query finds in stock with a
                    // different itri.
                    string query = SboCommands.GetQueryGetSerialNumberKeyWithDifferentItri(serialNumbers, itriKey, true, true, itemCode, Connection.DbCultureInfo);
                    using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        while (!recordSet.EoF)
                        {
                            listOfErrors.Add(FensanixErrors.SerialNumberInStockWithAnotherItri(s_log, recordSet.GetTypedValue<string>("SerialNumber")));
                            recordSet.MoveNext();
                        }
                    }
                }

                // The different-LUID check applies only to location-tracked items and is skipped
                // when creating new stock, since new stock has no LUID yet.
                if (luid != null && info.TrackLocationSerialNumber && isForCreatingNewStock == false)
                {
                    string query = SboCommands.GetQueryGetSerialNumberKeyWithDifferentLUID(serialNumbers, itriKey, true, true, itemCode, luid, Connection.DbCultureInfo);
                    using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        while (!recordSet.EoF)
                        {
                            listOfErrors.Add(FensanixErrors.SerialNumberInStockWithAnotherLUID(s_log, recordSet.GetTypedValue<string>("SerialNumber"), luid.Value));
                            recordSet.MoveNext();
                        }
                    }
                }

                if (isForCreatingNewStock)
                {
                    // When creating new stock, any requested number already in stock for this item
                    // and itri is an error.
                    TordeniaDictionary<string, SerialNumberDetails> existingSerialNumberList = GetSerialNumberKeyList(itemCode, serialNumbers, itriKey, true, true, null);

                    if (existingSerialNumberList.Count > 0)
                    {
                        foreach (string serialNumber in existingSerialNumberList.Keys)
                        {
                            listOfErrors.Add(FensanixErrors.SerialNumberInStockNotAllowedWhenCreatingNewStock(s_log, serialNumber));
                        }
                    }
                }
            }

            // New serial numbers need as many stocked units without a serial number. Example: 2
            // free units and 3 new numbers give 2 - 3 < 0, so the error reports 3 and 2.
            if (!isForCreatingNewStock && numberOfNewSerialNumbers.Value > 0)
            {
                string query = SboCommands.GetQueryGetNumberOfSerialNumbersWithNoSerialNumber(itemCode, null, itriKey, null, Connection.DbTool);
                using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    if (!recordSet.EoF && recordSet.GetTypedValue<double>(0) - numberOfNewSerialNumbers.Value < 0)
                    {
                        listOfErrors.Add(FensanixErrors.MaximumSerialNumberInStockIsReached(s_log, numberOfNewSerialNumbers.Value, recordSet.GetTypedValue<double>(0), null, null));
                    }
                }

                // For location-tracked items the same capacity check is repeated for the given
                // LUID, and its error names that LUID.
                if (luid != null && info.TrackLocationSerialNumber)
                {
                    query = SboCommands.GetQueryGetNumberOfSerialNumbersWithNoSerialNumber(itemCode, null, itriKey, luid, Connection.DbTool);
                    using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        if (!recordSet.EoF && recordSet.GetTypedValue<double>(0) - numberOfNewSerialNumbers.Value < 0)
                        {
                            listOfErrors.Add(FensanixErrors.MaximumSerialNumberInStockIsReached(s_log, numberOfNewSerialNumbers.Value, recordSet.GetTypedValue<double>(0), null, luid));
                        }
                    }
                }
            }

            ISerialNumberController controller = GetSerialNumberController();
            TordeniaDictionary<string, TordeniaParameterValue> paraValues = GetParametersSerialNumberController();

            if (controller != null && paraValues != null)
            {
                // The controller receives the errors gathered so far and the warnings by ref; its
                // return value replaces the list, so it can add or remove errors.
                listOfErrors = controller.IsSerialNumberAllowed(paraValues, objectType, docEntry, serialKey, serialNumbers, itriKey, inStock,
                                                                sourceTordeniaWarehouseCode, destTordeniaWarehouseCode, sourceStorageLocationCode,
                                                                destinationStorageLocationCode, baseEntry, baseType, itemCode, listOfErrors, fullListOfSerialNumbers, ref warnings);
            }
            // An empty list becomes null, the same as the other check methods.
            if (listOfErrors != null && listOfErrors.Count == 0)
            {
                return null;
            }
            return listOfErrors;
        }

        /// <summary>
        /// Regex.IsMatch matches anywhere in the text unless the pattern is anchored. Example:
        /// "\d{4}" accepts "AB1234CD". A null serial number makes the call throw
        /// ArgumentNullException.
        /// </summary>
        private static bool SerialNumberMatchesFormat(string serialNumber, string serialFormat)
        {
            return Regex.IsMatch(serialNumber, serialFormat);
        }

        /// <summary>
        /// Reads the "SC-ALBS" flag from the controller parameters; it is false when no controller
        /// or parameters are available or the value is missing.
        /// </summary>
        public bool AskDestLocBeforeEnteringSerial()
        {
            ISerialNumberController controller = GetSerialNumberController();
            TordeniaDictionary<string, TordeniaParameterValue> paraValues = GetParametersSerialNumberController();

            return controller != null && paraValues != null && TordeniaParameterValueProvider.GetParameterValue<bool>(paraValues, "SC-ALBS", false);
        }

        /// <summary>
        /// Reads the "SC-AIUC" flag the same way; false without a controller or parameters.
        /// </summary>
        public bool AllwaysEnterInUppercase()
        {
            ISerialNumberController controller = GetSerialNumberController();
            TordeniaDictionary<string, TordeniaParameterValue> paraValues = GetParametersSerialNumberController();

            return controller != null && paraValues != null && TordeniaParameterValueProvider.GetParameterValue<bool>(paraValues, "SC-AIUC", false);
        }

        /// <summary>
        /// Reads the "SC-WSSP" flag, which turns on the already-sent and already-picked warnings in
        /// the pick list check; false without a controller.
        /// </summary>
        public bool WarnForSentSerialNumberOnPicking()
        {
            ISerialNumberController controller = GetSerialNumberController();
            TordeniaDictionary<string, TordeniaParameterValue> paraValues = GetParametersSerialNumberController();

            return controller != null && paraValues != null && TordeniaParameterValueProvider.GetParameterValue<bool>(paraValues, "SC-WSSP", false);
        }

        /// <summary>
        /// Leaves the decision to the controller; without a controller or parameters the answer is
        /// DoNotEnter.
        /// </summary>
        public EnterSerialNumbers NeedToEnterSerialNumbers(string fromTordeniaWarehouse, string toTordeniaWarehouse, string fromLocation, string toLocation, Collection<string> listOfItemCodes)
        {
            ISerialNumberController controller = GetSerialNumberController();
            TordeniaDictionary<string, TordeniaParameterValue> paraValues = GetParametersSerialNumberController();

            if (controller != null && paraValues != null)
            {
                return controller.NeedToEnterSerialNumbers(paraValues, fromTordeniaWarehouse, toTordeniaWarehouse, fromLocation, toLocation, listOfItemCodes);
            }

            return EnterSerialNumbers.DoNotEnter;
        }

        /// <summary>
        /// Loads the records by key and indexes them by InternalKey, keeping the first one when a
        /// key repeats; returns an empty dictionary when the base load returns null.
        /// </summary>
        public TordeniaDictionary<int, TordeniaSerialNumber> GetBOsAsDictionary(Collection<int> keys)
        {
            Collection<TordeniaSerialNumber> listOfBOs = base.GetBOs(keys);

            TordeniaDictionary<int, TordeniaSerialNumber> retVal = new TordeniaDictionary<int, TordeniaSerialNumber>();

            if (listOfBOs != null)
            {
                foreach (TordeniaSerialNumber gr in listOfBOs)
                {
                    if (!retVal.ContainsKey(gr.InternalKey))
                    {
                        retVal.Add(gr.InternalKey, gr);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Sets the stock flag of all listed records with one update inside a committed transaction
        /// scope; a null or empty list does nothing.
        /// </summary>
        public void SetInStock(Collection<int> listOfSerialKeys, bool inStock)
        {
            if (listOfSerialKeys != null && listOfSerialKeys.Count > 0)
            {
                using (TransactionScope trs = TordeniaDbConnection.GetNewTransactionScope())
                {
                    string query = SboCommands.GetUpdateSerailNumbersInStock(listOfSerialKeys, inStock,  Connection.InternalKeySboUser, Connection.DbCultureInfo);
                    SboRecordsetHelper.RunQueryNoReturn(s_log, query, Connection);
                    trs.Complete();
                }
            }
        }

        /// <summary>
        /// Set all serial numbers out of stock in the selected storage location, but only those that are not linked to open pick list
        /// </summary>
        public void SetAllSerialNumbersOutOfStockForOnReleaseOnlyNotLinkedToOpenPickList(TordeniaItemInfo itemInfo, string warehouse, int? luid)
        {
            // Applies only to items with SAP serial numbers managed on release only; for any other
            // item the call does nothing.
            if (itemInfo.HasSAPSerialNumber && itemInfo.ManageMethod == SboItemManageMethod.OnReleaseOnly)
            {
                using (TransactionScope trs = TordeniaDbConnection.GetNewTransactionScope())
                {
                    string query = SboCommands.SetAllSerialNumbersOutOfStockForOnReleaseOnlyNotLinkedToOpenPickList(itemInfo.ItemCode, Connection.InternalKeySboUser, Connection.DbTool, warehouse, luid);
                    SboRecordsetHelper.RunQueryNoReturn(s_log, query, Connection);
                    trs.Complete();
                }
            }
        }

        /// <summary>
        /// Runs the update directly on the connection without its own transaction scope, so it
        /// takes part in whatever transaction surrounds the call.
        /// </summary>
        public void SetSerialNumberOutOfStockForOnReleaseOnly(string baseType, int? baseEntry, Collection<string> itemCodes)
        {
            string query = SboCommands.GetQuerySetSerialNumberOutOfStockForOnReleaseOnly(baseType, baseEntry, itemCodes, Connection.DbCultureInfo, Connection.InternalKeySboUser);
            Connection.CreateCommand(query).ExecuteNonQuery();
        }

        /// <summary>
        /// Releases the serial numbers reserved for the given base document with one direct
        /// command.
        /// </summary>
        public void ReleaseReservedSerialNumbers(string baseType, int baseEntry)
        {
            string query = SboCommands.ReleaseReservedSerialNumbers(Connection.DbTool, Connection.InternalKeySboUser, baseType, baseEntry);
            Connection.CreateCommand(query).ExecuteNonQuery();
        }

        /// <summary>
        /// Builds and runs one command for the base document, itri, LUID and number of serial
        /// numbers; as the method name says, these serial numbers are taken into stock and
        /// unlinked.
        /// </summary>
        public void TakeOnStockAndUnlinkSerialNumbers(string baseType, int baseEntry, int? itri, int? luid, int numberOfSerialNumbers)
        {
            string query = SboCommands.TakeOnStockAndUnlinkSerialNumbers(Connection.DbCultureInfo, Connection.DbTool, baseType, baseEntry, itri, luid, numberOfSerialNumbers);
            Connection.CreateCommand(query).ExecuteNonQuery();
        }

        /// <summary>
        /// Reads one SerialNumberInfo per row for the item and serial numbers, including the pool
        /// code and reservation base type and entry, which the general checks use.
        /// </summary>
        public SerialNumberInfoList GetSerialNumbersInfo(string itemCode, Collection<string> serialNumbers)
        {
            SerialNumberInfoList retVal = new SerialNumberInfoList();
            string query = SboCommands.GetSerialNumberInfo(serialNumbers, itemCode, Connection.DbTool);
            using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!recordSet.EoF)
                {
                    SerialNumberInfo info = new SerialNumberInfo
                    {
                        BatchNumber = recordSet.GetTypedValue<string>("BatchNumber"),
                        BatchNumber2 = recordSet.GetTypedValue<string>("InternalBatchNumber"),
                        BestBeforeDate = recordSet.GetTypedValue<DateTime?>("BestBeforeDate"),
                        Information1 = recordSet.GetTypedValue<string>("Information1"),
                        Information2 = recordSet.GetTypedValue<string>("Information2"),
                        ItemCode = recordSet.GetTypedValue<string>("ItemCode"),
                        ItriKey = recordSet.GetTypedValue<int?>("ItriKey"),
                        LUID = recordSet.GetTypedValue<int?>("LUID"),
                        SerialNumber = recordSet.GetTypedValue<string>("SerialNumber"),
                        SerialKey = recordSet.GetTypedValue<int>("InternalKey"),
                        PoolCode = recordSet.GetTypedValue<string>("PoolCode"),
                        BaseType = recordSet.GetTypedValue<string>("ReservationBaseType"),
                        BaseEntry = recordSet.GetTypedValue<int?>("ReservationBaseEntry")
                    };
                    retVal.AddInfo(info);

                    recordSet.MoveNext();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns null when the scanned serial number is available, otherwise a not-available
        /// error for the number and item.
        /// </summary>
        public FensanixError CheckSAPSerialNumberAndTordeniaSerialNumberExistenceForScannedItem(string serialnumber, string itemCode, bool hasSapSerial)
        {
            FensanixError retVal = null;
            string query = SboCommands.CheckSAPSerialNumberAndTordeniaSerialNumberExistenceForScannedItem(serialnumber, itemCode, Connection.DbTool);
            using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                // The first row is read without an EoF check; the query is expected to always
                // return one row of counts. A missing TORDENIA record, or for SAP serial items a
                // missing SAP record, makes the number unavailable.
                if (recordSet.GetTypedValue<int>("CountSENU") == 0 || (hasSapSerial && recordSet.GetTypedValue<int>("CountOSRN") == 0))
                {
                    retVal = FensanixErrors.SerialNumberIsNotAvailable(s_log, serialnumber, itemCode);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Uses the same count query as the method above, but here any existing serial number
        /// record means the number cannot be imported; it returns null when there is none.
        /// </summary>
        public FensanixError CheckSerialNumberExistenceForScannedItem(string serialnumber, string itemCode)
        {
            FensanixError retVal = null;
            string query = SboCommands.CheckSAPSerialNumberAndTordeniaSerialNumberExistenceForScannedItem(serialnumber, itemCode, Connection.DbTool);
            using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                // Any existing TORDENIA record blocks the import of this number.
                if (recordSet.GetTypedValue<int>("CountSENU") > 0)
                {
                    retVal = FensanixErrors.SerialNumberAlreadyExistsCantBeImported(s_log, serialnumber);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Resolves the import interface type with the same lock-and-recheck caching as the
        /// controller, then creates a new instance per call; unlike the controller no connection is
        /// assigned, so the methods below pass Connection on each call.
        /// </summary>
        public ITordeniaSerialNumberInterface GetSerialNumberInterface()
        {
            if (s_interfaceType == null)
            {
                lock (this)
                {
                    if (s_interfaceType == null)
                    {
                        TordeniaPropertyProvider propProvider = new TordeniaPropertyProvider(Connection);
                        TordeniaProperty sernInterfaceProperty = propProvider.GetBO("IPMXSN");

                        TordeniaExtensionProvider extProvider = new TordeniaExtensionProvider(Connection);

                        using (TordeniaExtension extension = extProvider.GetBO(sernInterfaceProperty.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                string type = extension.Type;
                                s_interfaceType = Type.GetType(type);
                                if (s_interfaceType == null)
                                {
                                    s_log.ErrorFormat("Serial number interface - The serial number interface of type '{0}' can NOT be found.", type);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Serial number interface - No serial number interface is set.");
                            }
                        }
                    }
                }
            }

            if (s_interfaceType != null)
            {
                return (ITordeniaSerialNumberInterface)Activator.CreateInstance(s_interfaceType);
            }

            return null;
        }

        /// <summary>
        /// Reads the "IPMXSN" parameter values fresh on each call.
        /// </summary>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersSerialNumberInterface()
        {
            TordeniaParameterValueProvider pvProvider = new TordeniaParameterValueProvider(Connection);

            return pvProvider.GetParameterValuesAsDictionary("IPMXSN", true, true, true, true);
        }

        /// <summary>
        /// False when no interface is configured; otherwise the interface decides for the object
        /// type.
        /// </summary>
        public bool CanImportSerialNumber(string objType)
        {
            ITordeniaSerialNumberInterface interfaceBO = GetSerialNumberInterface();
            TordeniaDictionary<string, TordeniaParameterValue> paraValues = GetParametersSerialNumberInterface();

            return interfaceBO != null && interfaceBO.CanImportSerialNumbers(paraValues, objType, Connection);
        }

        /// <summary>
        /// Returns false without trying an import when no interface is configured; otherwise
        /// returns the interface's result for the file and document line.
        /// </summary>
        public bool ImportSerialNumbers(string filePath, string objType, int docEntry, int? lineNum)
        {
            ITordeniaSerialNumberInterface interfaceBO = GetSerialNumberInterface();
            TordeniaDictionary<string, TordeniaParameterValue> paraValues = GetParametersSerialNumberInterface();

            return interfaceBO != null && interfaceBO.ImportSerialNumbers(paraValues, filePath, objType, docEntry, lineNum, Connection);
        }

        /// <summary>
        /// Returns null when no interface is configured, so callers must handle a missing
        /// extension.
        /// </summary>
        public string GetImportFileExtension(string objType)
        {
            ITordeniaSerialNumberInterface interfaceBO = GetSerialNumberInterface();
            TordeniaDictionary<string, TordeniaParameterValue> paraValues = GetParametersSerialNumberInterface();

            if (interfaceBO == null)
            {
                return null;
            }

            return interfaceBO.GetImportFileExtension(paraValues, objType, Connection);
        }
        #endregion
    }
}
