/*
 * Decides when storage locations need a cycle count, records counts and skipped counts, and posts
 * the resulting stock differences. A count is stored in one of two ways, chosen by a count type
 * string. "Registration" stores grouped difference records. "LostAndFound" moves the stock
 * differences to and from the warehouse's lost-and-found location and handles serial-number items
 * as registrations. The public entry points open a TransactionScope and hand off to PerformCount,
 * RegisterCount or RegisterCountLostAndFound, which then mark the locations counted and update the
 * count logs. ProcessDifferences later turns pending differences into one production issue and one
 * production receipt document, and the price-system flag is cached in a static field that every
 * instance shares.
 */
#pragma warning disable CA1305
#pragma warning disable CA1307
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Transactions;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Generators.CycleCountController
{
    public partial class CycleCountController : SboProvider, ICycleCountController
    {
        /// <summary>
        /// Group definitions for extension 
        /// </summary>
        public static class Grouping
        {
            /// <summary>
            /// General.
            /// </summary>
            public const string General = "General";
            /// <summary>
            /// Recount.
            /// </summary>
            public const string Recount = "Recount";
        }

        #region Private field(s)
        /// <summary>
        /// The default logger
        /// </summary>
        private static readonly ILog s_log = LogProviderCommon.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The is price system flag.
        /// </summary>
        private static bool? s_isPriceSys;
        #endregion Private field(s)

        /// <summary>
        /// Ids referencing master data.
        /// </summary>
        public new class IDs : CycleCountControllerCommon.IDsCommon { }

        #region Constructor(s)
        /// <summary>
        /// Assigns no Connection itself; the Me singleton uses this constructor and fills the
        /// extension parameter properties afterwards, so any method that runs a query needs
        /// Connection to be set by other means first.
        /// </summary>
        public CycleCountController() {}

        /// <summary>
        /// The as-cast yields null when conn is not a TordeniaDbConnection, which leaves Connection
        /// null instead of throwing here.
        /// </summary>
        public CycleCountController(ISboConnection conn) { Connection = conn as TordeniaDbConnection; }
        #endregion

        #region ICycleCountController Members

        /// <summary>
        /// Answers for today's date whether the location must be counted as part of another
        /// operation, from one row of location info. The checks run in a fixed order and the first
        /// decisive one wins: counting disallowed, explicit count flag, receipt operation, day not
        /// allowed, operation count, days since the last count, and then empty stock. When the
        /// query returns no row, the result is false.
        /// </summary>
        public bool DoesLocationNeedToBeCountedDuringOtherOperation(TordeniaDictionary<string, TordeniaParameterValue> parameters, string locationCode, TordeniaOtherOperationForCycleCountType otherOperationType)
        {
            // The query is built for the given location, today's date and the operation type, so
            // the row already reflects the current operation.
            string query = SboCommands.GetQueryGetCycleCountInfoForLocation(locationCode, DateTime.Today, otherOperationType, Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelperCommon.RunQuery(s_log, query, Connection))
            {
                // With no row the method skips every check and falls through to the final false.
                if (!rs.EoF)
                {
                    // This check comes first, so a location that forbids counting during other
                    // operations is never counted here, even when NeedsToBeCounted is "Y".
                    if (rs.GetTypedValue<string>("AllowCountDuringOtherOperation") == "N")
                        return false;

                    // An explicit "Y" on the location forces the count, whatever the thresholds
                    // below say.
                    if (rs.GetTypedValue<string>("NeedsToBeCounted") == "Y")
                        return true;

                    // A receipt triggers a count once the two checks above have passed, without
                    // looking at DayAllowed, operations, days or stock.
                    if (otherOperationType == TordeniaOtherOperationForCycleCountType.Receipt)
                        return true;

                    // Only an exact "N" blocks today. A null, empty or any other value lets the
                    // threshold checks continue.
                    string dayAllowed = rs.GetTypedValue<string>("DayAllowed");
                    if (!string.IsNullOrEmpty(dayAllowed) && dayAllowed == "N")
                        return false;

                    //number of operations is handled in the query itself
                    int opers = TordeniaParameterValueProvider.GetParameterValue(parameters, "CC-OPER", 0);
                    // The threshold comes from CC-OPER (default 0) unless the location sets its
                    // own value above 0. Example: CC-OPER 10 with no location value and 11
                    // operations gives 10 < 11, so a count is due; with 10 operations it is not.
                    // With both at 0, a single operation is already enough.
                    int countAfterNumberOfOperations = rs.GetTypedValue<int>("CountAfterNumberOfOperations");
                    int numberOfOperations = rs.GetTypedValue<int>("NumberOfOperations");
                    if (countAfterNumberOfOperations > 0)
                        opers = countAfterNumberOfOperations;
                    if (opers < numberOfOperations)
                        return true;

                    // The interval comes from CC-DAYS (default 0) unless the location sets its own
                    // value above 0. Example: a last count 30 days ago with an interval of 28 days
                    // lands two days in the past, so a count is due. With an interval of 0, any
                    // earlier last-count moment is already due.
                    DateTime dateLastCount = rs.GetTypedValue<DateTime>("DateLastCount");
                    int days = TordeniaParameterValueProvider.GetParameterValue(parameters, "CC-DAYS", 0);
                    int countAfterNumberOfDays = rs.GetTypedValue<int>("CountAfterNumberOfDays");
                    if (countAfterNumberOfDays > 0)
                        days = countAfterNumberOfDays;

                    if (dateLastCount.AddDays(days) < DateTime.Now)
                        return true;

                    // This is the last trigger: when CC-CWLE is on (default off), a location whose
                    // current stock quantity is exactly 0 is counted.
                    if (TordeniaParameterValueProvider.GetParameterValue(parameters, "CC-CWLE", false) && rs.GetTypedValue<double>("CurrentStockQuantity") == 0)
                        return true;
                }
            }

            // Reached both when there is no row and when no rule above fired.
            return false;
        }

        /// <summary>
        /// Records that the count for a location was skipped during another operation. It unlocks
        /// the location, stores a cycle count record flagged as skipped, and attaches that record's
        /// key to the location's log rows. All of this happens in one transaction scope.
        /// </summary>
        public void SkipCountDuringOtherOperation(TordeniaDictionary<string, TordeniaParameterValue> parameters, string locationCode, TordeniaOtherOperationForCycleCountType otherOperationType, ReasonInfo reasonInfo)
        {
            bool strict = TordeniaParameterValueProvider.GetParameterValue(parameters, "CC-ASK",  true);
            // When CC-ASK (default true) is false, skipping is refused with an exception before
            // anything is unlocked or written.
            if (!strict)
                throw new FensanixException(FensanixErrors.SkippingCountIsNotAllowed(s_log, locationCode));

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaCycleCountProviderBase prov = new TordeniaCycleCountProviderBase(Connection);

                TordeniaOseStorageLocationGeneralProvider oseStorageLocProv = new TordeniaOseStorageLocationGeneralProvider(Connection);
                // The unlock and the skip record that follows share the same transaction scope, so
                // both are committed only together at scope.Complete.
                oseStorageLocProv.UnlockLocation(locationCode);

                using (TordeniaCycleCount bo = prov.GetNewBO())
                {
                    bo.OtherOperationType = otherOperationType;
                    bo.SkippedCount = true;
                    // The count type comes from CC-TOPE, the same parameter that
                    // PerformCountDuringOtherOperation uses, so a skipped count carries the type a
                    // real count would have had.
                    bo.CycleCountType = TordeniaParameterValueProvider.GetParameterValue(parameters, "CC-TOPE", "LostAndFound");
                    bo.StorageLocationCode = locationCode;
                    // With a null reasonInfo the skip is still stored, and its reason fields keep
                    // the values set by GetNewBO.
                    if (reasonInfo != null) {
                        bo.SkipReasonCode = reasonInfo.ReasonCode;
                        bo.SkipReasonFreeText = reasonInfo.ReasonFreeText;

                    }

                    // AddBO returns the new key as text. Int32.Parse throws a FormatException if
                    // that text is not a number, which aborts the scope before the logs are
                    // touched.
                    int key = Int32.Parse(prov.AddBO(bo));
                    
                    TordeniaCycleCountLogProvider logProv = new TordeniaCycleCountLogProvider(Connection);
                    // This links the location's open log rows to the skipped-count record, and it
                    // needs the key created just above.
                    logProv.UpdateLogCycleCountKey(locationCode, key);

                    // If any earlier step throws, the scope is disposed without Complete, so the
                    // unlock, the record and the log update are rolled back together.
                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// Stores a count taken during another operation, using the count type from CC-TOPE
        /// (default "LostAndFound"), and passes the caller's operation type on to the logs.
        /// </summary>
        public void PerformCountDuringOtherOperation(TordeniaDictionary<string, TordeniaParameterValue> parameters, Collection<CycleCountInventoryItemInfo> listOfItemsToUpdate, string locationCode, TordeniaOtherOperationForCycleCountType otherOperationType, string deviceID)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                string cycleCountType = TordeniaParameterValueProvider.GetParameterValue(parameters, "CC-TOPE", "LostAndFound");

                // PerformCount opens its own transaction scope inside this one, and this outer
                // scope completes only after PerformCount returns without throwing.
                PerformCount(parameters, listOfItemsToUpdate, locationCode, otherOperationType, cycleCountType, deviceID);

                scope.Complete();
            }
        }

        /// <summary>
        /// Stores a count taken during a dedicated cycle count. The type comes from CC-TCC (default
        /// "LostAndFound"), and the operation type is fixed to CycleCount.
        /// </summary>
        public void PerformCountDuringCycleCount(TordeniaDictionary<string, TordeniaParameterValue> parameters, Collection<CycleCountInventoryItemInfo> listOfItemsToUpdate, string locationCode, string deviceID)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                string cycleCountType = TordeniaParameterValueProvider.GetParameterValue(parameters, "CC-TCC", "LostAndFound");

                PerformCount(parameters, listOfItemsToUpdate, locationCode, TordeniaOtherOperationForCycleCountType.CycleCount, cycleCountType, deviceID);

                scope.Complete();
            }
        }

        /// <summary>
        /// Stores counted lines as cycle count registrations without moving any stock. Lines are
        /// merged into one registration per item, item-transactional key, logistic unit and
        /// location, and serial lines are also split by the sign of the difference. All
        /// registrations are saved after the loop, and then their serial-number links are written.
        /// The return value is the sum of Difference over the lines that were included. The method
        /// also writes resolved keys back onto the caller's info objects.
        /// </summary>
        double RegisterCount(TordeniaDictionary<string, TordeniaParameterValue> parameters, Collection<CycleCountInventoryItemInfo> listOfItemsToUpdate)
        {
            double difference = 0;

            TordeniaCycleCountRegistrationProvider ccrProv = new TordeniaCycleCountRegistrationProvider(Connection);
            TordeniaItemTransactionalInfoProviderBase itemTransactionalInfoProvider = new TordeniaItemTransactionalInfoProviderBase(Connection);
            TordeniaDictionary<string, TordeniaCycleCountRegistration> registrations = new TordeniaDictionary<string, TordeniaCycleCountRegistration>();
            TordeniaDictionary<string, int> dicItemTransactionalInfoKeys = new TordeniaDictionary<string, int>();
            TordeniaItemAllConnectionsProvider allConnProv = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaOseProvider oseProv = new TordeniaOseProvider(Connection);
            TordeniaSerialNumberLinkToDocumentProvider seldProv = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
            TordeniaSerialNumberProvider senuProv = new TordeniaSerialNumberProvider(Connection);
            TordeniaLogisticUnitIDProvider luidProv = new TordeniaLogisticUnitIDProvider(Connection);
            TordeniaItemTransactionalPackagingTypeProvider pkgTypeProv = new TordeniaItemTransactionalPackagingTypeProvider(Connection);
            // By default (CC-RSND false), lines whose difference is zero in both units are left
            // out.
            bool createAllRegistrations = TordeniaParameterValueProvider.GetParameterValue(parameters, "CC-RSND", false);
            // This cache holds one logistic unit key per SSCC for this call only, so an SSCC that
            // appears on several lines is resolved once.
            TordeniaDictionary<string, int> dicSSCCKeys = new TordeniaDictionary<string, int>();
            // This holds the item codes whose SAP serial numbers have already been set out of
            // stock during this call, so that bulk update runs once per item.
            List<string> lstCacheSAPSerialNumbers = new List<string>();

            // A null list writes nothing and returns 0.
            if (listOfItemsToUpdate != null)
            {
                bool hasClosingRegistrations = false;
                // Only the first line is checked. If it carries an OriginalRegistrationKey, the
                // whole list is treated as a recount that closes earlier registrations, and every
                // line is stored even with no difference. The loop then reads
                // OriginalRegistrationKey.Value on every included line, so each line is expected
                // to carry one.
                if (listOfItemsToUpdate.Count > 0 && listOfItemsToUpdate[0].OriginalRegistrationKey.HasValue) { hasClosingRegistrations = true; }
                if (hasClosingRegistrations) { createAllRegistrations = true; }

                foreach (CycleCountInventoryItemInfo info in listOfItemsToUpdate)
                {
                    // A line is included when either unit shows a difference or when all
                    // registrations are forced. A null DifferenceUom2 counts as no second-unit
                    // difference.
                    if ((info.Difference != 0 || (info.DifferenceUom2 != null && info.DifferenceUom2 != 0)) || createAllRegistrations)
                    {
                        // Only the first-unit difference is summed. Example: included lines with
                        // -3, +1 and 0 return -2.
                        difference += info.Difference;

                        TordeniaItemInfo itemInfo = allConnProv.GetCachedItemInfo(info.ItemCode);

                        int? childCountKey = null;
                        if (hasClosingRegistrations) 
                        {
                            // Closing the original registration returns the key that becomes
                            // ParentCountKey of the new registration for this group further down.
                            childCountKey = ccrProv.CloseOriginalRegistration(info.OriginalRegistrationKey.Value);
                        }

                        int? itemTransactionalInfoKey=info.ItemTransactionalInfoKey;

                        // A transactional key is only resolved when the line has none and the item
                        // uses a batch number, a second batch number or a best-before date. Other
                        // lines keep a null key.
                        if (itemTransactionalInfoKey == null && (info.ItemInfo.HasBatchnumber || info.ItemInfo.HasSecondBatchNumber || info.ItemInfo.HasBestBeforeDate)) {

                            if (info.ListOfPackagingTypes.Count>0 && (info.ItemInfo.HasBatchnumber || info.ItemInfo.HasSecondBatchNumber || info.ItemInfo.HasBestBeforeDate)) {

                                int? itemTransactionalInfoKeyWithPkg = null;
                                // The cache key joins item, both batch numbers and the best-before
                                // date as yyyyMMdd, or empty when there is none. Example: item A,
                                // batch B7, no second batch and no date give "A|B7||".
                                string dictionaryKey = String.Format("{0}|{1}|{2}|{3}", info.ItemCode, info.BatchNumber, info.SecondBatchNumber, info.BestBeforeDate != null ? info.BestBeforeDate.Value.ToString("yyyyMMdd") : "");
                                if (dicItemTransactionalInfoKeys.ContainsKey(dictionaryKey)) {
                                    itemTransactionalInfoKeyWithPkg = dicItemTransactionalInfoKeys[dictionaryKey];
                                }

                                if (itemTransactionalInfoKeyWithPkg == null) {
                                    // An existing record is looked up before anything is created,
                                    // and a found key is cached for later lines of the same item
                                    // and batch.
                                    itemTransactionalInfoKeyWithPkg = itemTransactionalInfoProvider.GetItemTransactionalInfoKey(info.ItemCode, info.BatchNumber, info.SecondBatchNumber, info.BestBeforeDate);
                                    if (itemTransactionalInfoKeyWithPkg != null) {
                                        dicItemTransactionalInfoKeys.Add(dictionaryKey, itemTransactionalInfoKeyWithPkg.Value);
                                    }
                                }

                                if (itemTransactionalInfoKeyWithPkg == null) {
                                    // Only when no record exists is one created. Packaging type
                                    // rows are added only to that new record, never to one that
                                    // already existed.
                                    itemTransactionalInfoKeyWithPkg = itemTransactionalInfoProvider.GetCreateItemTransactionalInfoKey(info.ItemCode, info.BatchNumber, info.SecondBatchNumber, info.BestBeforeDate, info.BeasItemVersion);
                                    if (itemTransactionalInfoKeyWithPkg != null) {
                                        foreach (var pkgTypeInfo in info.ListOfPackagingTypes) {
                                            using (TordeniaItemTransactionalPackagingType pkgtypeBo = pkgTypeProv.GetNewBO()) {
                                                pkgtypeBo.ItemTransactionalInfoKey = itemTransactionalInfoKeyWithPkg.Value;
                                                pkgtypeBo.PackagingTypeCode = pkgTypeInfo.PackagingTypeCode;
                                                pkgtypeBo.Quantity = pkgTypeInfo.Quantity;
                                                pkgTypeProv.AddBO(pkgtypeBo);
                                            }
                                        }
                                        dicItemTransactionalInfoKeys.Add(dictionaryKey, itemTransactionalInfoKeyWithPkg.Value);
                                    }
                                }
                                // The resolved key is written back onto the caller's info object,
                                // and it is part of the grouping key built below.
                                info.ItemTransactionalInfoKey = itemTransactionalInfoKeyWithPkg;

                            }
                            else {
                                // Without packaging types the key is fetched or created directly,
                                // with no cache and no packaging rows.
                                info.ItemTransactionalInfoKey = itemTransactionalInfoProvider.GetCreateItemTransactionalInfoKey(
                                    info.ItemCode,
                                    info.BatchNumber,
                                    info.SecondBatchNumber,
                                    info.BestBeforeDate,
                                    info.BeasItemVersion);
                            }
                        }

                        // A non-empty SSCC replaces any logistic unit key already on the line with
                        // the key fetched or created for that SSCC.
                        if (!string.IsNullOrEmpty(info.SSCC)) {
                            if (!dicSSCCKeys.ContainsKey(info.SSCC)) {
                                dicSSCCKeys.Add(info.SSCC, luidProv.GetCreateLUID(info.SSCC));
                            }
                            info.LogisticUnitIdentKey = dicSSCCKeys[info.SSCC];
                        }

                        // For SAP serial items managed on release only, all serial numbers not
                        // linked to an open pick list are set out of stock once per item code in
                        // this call. The scope is the line's logistic unit when serials are
                        // tracked per location, and the warehouse of the line's location
                        // otherwise.
                        if (itemInfo.HasSAPSerialNumber && itemInfo.ManageMethod == SboItemManageMethod.OnReleaseOnly && !lstCacheSAPSerialNumbers.Contains(itemInfo.ItemCode))
                        {
                            string tordeniaWarehouseCode = null;
                            int? luidKey = null;
                            if (itemInfo.TrackLocationSerialNumber) {
                                luidKey = info.LogisticUnitIdentKey;
                            }
                            else {
                                tordeniaWarehouseCode = oseProv.GetTordeniaWarehouseInfo(info.LocationCode).TordeniaWarehouseCode;
                            }
                            senuProv.SetAllSerialNumbersOutOfStockForOnReleaseOnlyNotLinkedToOpenPickList(itemInfo, tordeniaWarehouseCode, luidKey);

                            lstCacheSAPSerialNumbers.Add(itemInfo.ItemCode);
                        }

                        // For a shortage on an item with serials tracked per location and no
                        // serials given, the available serials are fetched. They are adopted only
                        // if their number matches the shortage exactly. Example: a difference of
                        // -2 with 2 serials found takes both, while 3 found leaves the list empty.
                        if (info.ItemInfo.TrackLocationSerialNumber && info.Difference < 0) {
                            if (info.ListOfSerialNumbers == null || info.ListOfSerialNumbers.Count == 0) {
                                TordeniaDictionary<string, SerialNumberDetails> dicBestSerial = senuProv.GetSerialNumberKeyList(info.ItemCode, new Collection<string>(), null, true, info.LogisticUnitIdentKey);
                                if (dicBestSerial != null && dicBestSerial.Count == -info.Difference) {
                                    info.ListOfSerialNumbers = new Collection<string>();
                                    foreach (string serial in dicBestSerial.Keys) {
                                        info.ListOfSerialNumbers.Add(serial);
                                    }
                                }
                            }
                        }

                        // Lines that share all four parts are merged into one registration.
                        // Example: two lines of item A at location L1 with the same transactional
                        // key and no logistic unit, with -1 and -2, give one registration of -3.
                        string registrationDictionaryKey = info.ItemCode + "|" + info.ItemTransactionalInfoKey + "|" + info.LogisticUnitIdentKey + "|" + info.LocationCode;
                        
                        if (info.ListOfSerialNumbers != null && info.ListOfSerialNumbers.Count > 0 && info.ItemInfo.TrackLocationSerialNumber) {
                            // The sign suffix keeps serial additions and serial removals in
                            // separate registrations, so each one carries serials of one
                            // direction.
                            registrationDictionaryKey += info.Difference > 0 ? "|+" : "|-";
                        }

                        if (!registrations.ContainsKey(registrationDictionaryKey))
                        {
                            // The first line of a group creates the registration. For catch-weight
                            // items the second-unit fields start at 0, so the sums below have a
                            // starting value.
                            TordeniaCycleCountRegistration reg = ccrProv.GetNewBO();
                            if (itemInfo.IsCatchWeightItem)
                            {
                                reg.CurrentStockUom2 = 0;
                                reg.DifferenceUom2 = 0;
                            }

                            registrations.Add(registrationDictionaryKey, reg);

                            // Only the line that created the group gets a reference to the
                            // registration. Lines merged into it later do not get one.
                            info.CycleCountRegistration = reg;
                            if (hasClosingRegistrations) {
                                // This is reached only on the closing path, where childCountKey
                                // was set above for this line.
                                reg.ParentCountKey = childCountKey.Value;
                            }

                        }

                        // Quantities accumulate across merged lines. The descriptive fields set
                        // after them are all part of the grouping key, so each merged line writes
                        // the same values again.
                        TordeniaCycleCountRegistration registration = registrations[registrationDictionaryKey];

                        registration.CurrentStock += info.CurrentStock;
                        registration.CurrentStockUom2 = registration.CurrentStockUom2 + info.CurrentStockUom2;
                        registration.Difference += info.Difference;
                        registration.DifferenceUom2 = registration.DifferenceUom2 + info.DifferenceUom2;
                        registration.ItemCode = info.ItemCode;
                        registration.LogisticUnitIdentKey = info.LogisticUnitIdentKey;
                        registration.StorageLocationCode = info.LocationCode;
                        registration.ItemTransactionalInfoKey = info.ItemTransactionalInfoKey;

                        if (info.ListOfSerialNumbers != null && info.ListOfSerialNumbers.Count > 0 && info.ItemInfo.TrackLocationSerialNumber)
                        {
                            // Serial numbers are fetched or created for the item in the warehouse
                            // of the line's location, and stored on the registration for linking
                            // after it is saved.
                            TordeniaDictionary<string, SerialNumberDetails> dicSerialKeys = senuProv.GetCreateSerialNumberKeyList(
                                info.ItemCode,
                                info.ListOfSerialNumbers,
                                info.ItemTransactionalInfoKey,
                                null,
                                false,
                                info.LogisticUnitIdentKey,
                                oseProv.GetTordeniaWarehouseInfo(info.LocationCode).TordeniaWarehouseCode);
                            registration.ListOfSerialNumbers = dicSerialKeys;
                        }
                    }
                }

                // Each registration must be saved first, because its new InternalKey becomes the
                // BaseEntry of its serial links with BaseType "TORDENIA_CCRE".
                foreach (TordeniaCycleCountRegistration reg in registrations.Values)
                {
                    ccrProv.AddBO(reg);
                    foreach (System.Collections.Generic.KeyValuePair<string, SerialNumberDetails> serial in reg.ListOfSerialNumbers)
                    {
                        int internalKey = serial.Value.TordeniaInternalKey;
                        using (TordeniaSerialNumberLinkToDocument seld = seldProv.GetNewBO())
                        {
                            seld.BaseEntry = reg.InternalKey;
                            seld.BaseLine = null;
                            seld.BaseType = "TORDENIA_CCRE";
                            seld.SerialKey = internalKey;
                            seldProv.AddBO(seld);
                        }
                    }
                }
            }

            // This is the first-unit total of the included lines, or 0 when none were included.
            return difference;
        }

        /// <summary>
        /// Stores counted lines in lost-and-found mode. Serial-number items (SAP or own) are handed
        /// to RegisterCount as registrations. All other items with a difference become lines of one
        /// move document between the counted location and the warehouse's lost-and-found location.
        /// Active pick-list locks on the moved stock are released or cause an abort. The return
        /// value is the registration total plus the differences of the moved lines.
        /// </summary>
        double RegisterCountLostAndFound(TordeniaDictionary<string, TordeniaParameterValue> parameters, Collection<CycleCountInventoryItemInfo> listOfItemsToUpdate, string locationCode)
        {
            double difference = 0;

            Collection<CycleCountInventoryItemInfo> nonLuidItems = new Collection<CycleCountInventoryItemInfo>();
            Collection<CycleCountInventoryItemInfo> luidItems = new Collection<CycleCountInventoryItemInfo>();
            Collection<string> listOfItemCodes = new Collection<string>();
            List<int> listOfLUIDKeys = new List<int>();

            if (listOfItemsToUpdate != null)
            {
                foreach (CycleCountInventoryItemInfo info in listOfItemsToUpdate) {
                    // Distinct item codes and logistic unit keys are collected first, so item
                    // info, locks and SSCCs can each be fetched in one batch.
                    if (!listOfItemCodes.Contains(info.ItemCode)) {
                        listOfItemCodes.Add(info.ItemCode);
                    }

                    if (info.LogisticUnitIdentKey != null) {
                        if (!listOfLUIDKeys.Contains(info.LogisticUnitIdentKey.Value)) {
                            listOfLUIDKeys.Add(info.LogisticUnitIdentKey.Value);
                        }
                    }
                }
            }

            TordeniaItemAllConnectionsProvider itemProv = new TordeniaItemAllConnectionsProvider(Connection);
            // The indexer lookups below expect every collected item code to be present in this
            // dictionary.
            TordeniaDictionary<string, TordeniaItemInfo> dicItemInfo = itemProv.GetCachedItemInfoInDictionary(listOfItemCodes);


            if (listOfItemsToUpdate != null)
            {
                foreach (CycleCountInventoryItemInfo info in listOfItemsToUpdate)
                {
                    // Despite the collection names, the split is by serial-number management:
                    // items with SAP or own serial numbers become registrations, and all others
                    // are moved.
                    if (dicItemInfo[info.ItemCode].HasSAPSerialNumber || dicItemInfo[info.ItemCode].HasSerialNumber)
                    {
                        luidItems.Add(info);
                    }
                    else
                    {
                        nonLuidItems.Add(info);
                    }
                }
            }

            if (luidItems.Count > 0)
            {
                // Serial items are registered before the warehouse check below. If that check then
                // throws, the enclosing PerformCount scope is not completed and those
                // registrations are rolled back as well.
                difference = RegisterCount(parameters, luidItems);
            }

            TordeniaItemTransactionalInfoProviderBase itemTransactionalInfoProvider = new TordeniaItemTransactionalInfoProviderBase(Connection);
            TordeniaOseProvider oseProv = new TordeniaOseProvider(Connection);
            TordeniaMoveProvider moveProv = new TordeniaMoveProvider(Connection);
            TordeniaInventoryLockingDetailProvider lockingProvider = new TordeniaInventoryLockingDetailProvider(Connection);
            TordeniaPickListProvider pickListProv = new TordeniaPickListProvider(Connection);
            TordeniaLogisticUnitIDProvider luidProv = new TordeniaLogisticUnitIDProvider(Connection);
            TordeniaSerialNumberLinkToDocumentProvider seldProv = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
            TordeniaSerialNumberProvider senuProv = new TordeniaSerialNumberProvider(Connection);
            TordeniaItemTransactionalPackagingTypeProvider pkgTypeProv = new TordeniaItemTransactionalPackagingTypeProvider(Connection);
            TordeniaDictionary<string, int> dicItemTransactionalInfoKeys = new TordeniaDictionary<string, int>();
            TordeniaOseStorageLocationProvider storageLocProv = new TordeniaOseStorageLocationProvider(Connection);

            TordeniaDictionary<string, int> dicSSCCKeys = new TordeniaDictionary<string, int>();

            // The warehouse is found from the location code, and every moved line goes to its
            // lost-and-found location. Without one, the whole count is aborted with the warehouse
            // code, or an empty code when no warehouse was found.
            TordeniaOseWarehouseInfo ww = oseProv.GetTordeniaWarehouseInfo(locationCode);
            if (ww == null || string.IsNullOrEmpty(ww.StorageLocationCodeLostAndFound))
            {
                throw new FensanixException(FensanixErrors.NoLostAndFoundLocationSet(s_log, locationCode, ww == null ? "" : ww.TordeniaWarehouseCode));
            }

            if (nonLuidItems.Count > 0)
            {
                TordeniaDictionary<int, string> dicLUIDwithSSCC = new TordeniaDictionary<int, string>();

                // Fetches the locks of every counted item once (item level, no further filter);
                // they are matched to each move line on batch, status and location further down.
                CollectionWithDispose<TordeniaInventoryLockingDetail> listOfLocks = lockingProvider.GetInventoryLockingDetailsByProduct(listOfItemCodes, null, null, null, null, TordeniaInventoryLockingLevel.ItemQuality, null);

                // The SSCC of each existing logistic unit is only loaded when at least one line
                // has a unit key.
                if (listOfLUIDKeys.Count > 0)
                {
                    dicLUIDwithSSCC = luidProv.GetSSCCByLUIDs(listOfLUIDKeys);
                }

                // Each line's SSCC is reconciled with its logistic unit before moving. With no
                // unit key, a unit is fetched or created for the SSCC. When the stored SSCC of the
                // unit differs, ignoring case, a new unit is made for the scanned SSCC. A unit key
                // missing from the lookup gives a null stored SSCC, which also counts as
                // different. Both branches share one cache, so the first key resolved for an SSCC
                // is reused on later lines.
                foreach (CycleCountInventoryItemInfo info in nonLuidItems)
                {
                    if (!string.IsNullOrEmpty(info.SSCC)) {
                        if (info.LogisticUnitIdentKey == null)
                        {
                            if (!dicSSCCKeys.ContainsKey(info.SSCC))
                            {
                                dicSSCCKeys.Add(info.SSCC, luidProv.GetCreateLUID(info.SSCC));
                            }
                            info.LogisticUnitIdentKey = dicSSCCKeys[info.SSCC];
                        }
                        else
                        {
                            string strSSCC;
                            dicLUIDwithSSCC.TryGetValue(info.LogisticUnitIdentKey.Value, out strSSCC);
                            if (String.Compare(strSSCC, info.SSCC, StringComparison.OrdinalIgnoreCase) != 0)
                            {
                                if (!dicSSCCKeys.ContainsKey(info.SSCC))
                                {
                                    dicSSCCKeys.Add(info.SSCC, luidProv.NewLogisticUnitID(info.SSCC));
                                }
                                info.LogisticUnitIdentKey = dicSSCCKeys[info.SSCC];
                            }
                        }
                    }
                }

                TordeniaDictionary<string, int?> destinationUnits = new TordeniaDictionary<string, int?>();

                // One move document collects every line and is saved only after the loop, and only
                // if at least one line was added.
                using (TordeniaMove bo = moveProv.GetNewBO())
                {
                    foreach (CycleCountInventoryItemInfo info in nonLuidItems)
                    {
                        // Lines with no difference in either unit are skipped and do not add to
                        // the returned total.
                        if (info.Difference == 0d && (info.DifferenceUom2 == null || info.DifferenceUom2 == 0))
                        {
                            continue;
                        }

                        difference += info.Difference;

                        TordeniaMoveLine line = moveProv.GetNewAddedLine(bo);

                        line.BaseType = "TORDENIA_CYCO";
                        line.BaseEntry = 0;
                        line.BaseLine = 0;

                        line.DestinationLogisticUnitIdentKey = null;
                        line.DestinationStorageLocationCode = ww.StorageLocationCodeLostAndFound;
                        // The destination quality status is derived from the lost-and-found
                        // location and the counted line's status.
                        line.DestinationQualityStatusCode = storageLocProv.GetQualityStatusForLocation(ww.StorageLocationCodeLostAndFound, info.QualityStatusCode);

                        line.ItemCode = info.ItemCode;
                        line.ItemDescription = info.ItemDescription;
                        // The quantity is the negated difference. Example: 7 counted against 10 in
                        // stock gives -3, so 3 are moved from the counted location to
                        // lost-and-found. A surplus of +2 gives a move quantity of -2 on the same
                        // source and destination.
                        line.Quantity = -info.Difference;
                        line.Uom = info.Uom;
                        line.QuantityUom2 = -info.DifferenceUom2;
                        line.Uom2 = info.Uom2;

                        line.SourceQualityStatusCode = info.QualityStatusCode;
                        line.SourceStorageLocationCode = info.LocationCode;

                        // The transactional key is resolved as in RegisterCount, with its own
                        // cache for this call, but here the result is stored on the move line only
                        // and not on the info object.
                        line.ItemTransactionalInfoKey = info.ItemTransactionalInfoKey;
                        if (line.ItemTransactionalInfoKey == null) {

                            if (info.ItemInfo.HasBatchnumber || info.ItemInfo.HasSecondBatchNumber || info.ItemInfo.HasBestBeforeDate) {

                                if (info.ListOfPackagingTypes.Count > 0 && (info.ItemInfo.HasBatchnumber || info.ItemInfo.HasSecondBatchNumber || info.ItemInfo.HasBestBeforeDate)) {

                                    int? itemTransactionalInfoKey = null;
                                    // The cache key uses the same item, batch, second batch and
                                    // yyyyMMdd date format as in RegisterCount.
                                    string dictionaryKey = String.Format("{0}|{1}|{2}|{3}", info.ItemCode, info.BatchNumber, info.SecondBatchNumber, info.BestBeforeDate != null ? info.BestBeforeDate.Value.ToString("yyyyMMdd") : "");
                                    if (dicItemTransactionalInfoKeys.ContainsKey(dictionaryKey)) {
                                        itemTransactionalInfoKey = dicItemTransactionalInfoKeys[dictionaryKey];
                                    }

                                    if (itemTransactionalInfoKey == null) {
                                        itemTransactionalInfoKey = itemTransactionalInfoProvider.GetItemTransactionalInfoKey(info.ItemCode, info.BatchNumber, info.SecondBatchNumber, info.BestBeforeDate);
                                        if (itemTransactionalInfoKey != null) {
                                            dicItemTransactionalInfoKeys.Add(dictionaryKey, itemTransactionalInfoKey.Value);
                                        }
                                    }

                                    if (itemTransactionalInfoKey == null) {
                                        // Packaging type rows are added only when the
                                        // transactional record is newly created here.
                                        itemTransactionalInfoKey = itemTransactionalInfoProvider.GetCreateItemTransactionalInfoKey(info.ItemCode, info.BatchNumber, info.SecondBatchNumber, info.BestBeforeDate, info.BeasItemVersion);
                                        if (itemTransactionalInfoKey != null) {
                                            foreach (var pkgTypeInfo in info.ListOfPackagingTypes) {
                                                using (TordeniaItemTransactionalPackagingType pkgtypeBo = pkgTypeProv.GetNewBO()) {
                                                    pkgtypeBo.ItemTransactionalInfoKey = itemTransactionalInfoKey.Value;
                                                    pkgtypeBo.PackagingTypeCode = pkgTypeInfo.PackagingTypeCode;
                                                    pkgtypeBo.Quantity = pkgTypeInfo.Quantity;
                                                    pkgTypeProv.AddBO(pkgtypeBo);
                                                }
                                            }
                                            dicItemTransactionalInfoKeys.Add(dictionaryKey, itemTransactionalInfoKey.Value);
                                        }
                                    }

                                    line.ItemTransactionalInfoKey = itemTransactionalInfoKey;

                                }
                                else {
                                    line.ItemTransactionalInfoKey = itemTransactionalInfoProvider.GetCreateItemTransactionalInfoKey
                                    (
                                        info.ItemCode,
                                        info.BatchNumber,
                                        info.SecondBatchNumber,
                                        info.BestBeforeDate,
                                        info.BeasItemVersion
                                    );
                                }
                            }
                        }
                        
                        // The source unit is the reconciled key from the loop above, with a final
                        // fallback to fetching or creating one from the SSCC.
                        line.SourceLogisticUnitIdentKey = info.LogisticUnitIdentKey;

                        if (line.SourceLogisticUnitIdentKey == null && !string.IsNullOrEmpty(info.SSCC))
                        {
                            line.SourceLogisticUnitIdentKey = luidProv.GetCreateLUID(info.SSCC);
                        }

                        // When the shortage equals the whole current stock of an SSCC, the unit
                        // moves as a whole and keeps its key at the destination. Example: stock 5
                        // and difference -5 keep the unit, while -3 leaves the destination unit
                        // null.
                        if (info.Difference < 0 && info.CurrentStock == Math.Abs(info.Difference)) {
                            if (!string.IsNullOrEmpty(info.SSCC)) {
                                line.DestinationLogisticUnitIdentKey = line.SourceLogisticUnitIdentKey;
                            }
                        }

                        // Of the locks loaded for all items, only those on the same item,
                        // transactional key, quality status and source location as this move line
                        // apply.
                        var itemsWithLocksOnSpecificPickList = listOfLocks.Where(w => w.ItemCode == line.ItemCode &&
                                                                                      w.ItemTransactionalInfoKey == line.ItemTransactionalInfoKey &&
                                                                                      w.QualityStatusCode == line.SourceQualityStatusCode &&
                                                                                      w.StorageLocationCode == line.SourceStorageLocationCode).ToList();

                        
                        if (listOfLocks != null) {

                            foreach (TordeniaInventoryLockingDetail lockingDetail in itemsWithLocksOnSpecificPickList)
                            {
                                // Only pick-list locks are handled. If the locked pick-list line
                                // has already reached partial picking or a later status listed
                                // here, the count is aborted. Otherwise the line returns to
                                // NotReady, its location and logistic unit are cleared, and its
                                // locking drops to item-quality level, so it no longer points at
                                // the counted stock.
                                if (lockingDetail.BaseType == "TORDENIA_PLHE")
                                {
                                    using (TordeniaPickList pickListBo = pickListProv.GetBO(lockingDetail.BaseEntry))
                                    {
                                        foreach (var pickListLine in pickListBo.Lines)
                                        {
                                            if (pickListLine.LineNum == lockingDetail.BaseLine)
                                            {

                                                if (pickListLine.PickListLineStatus == TordeniaPickListStatus.PartiallyPicked ||
                                                    pickListLine.PickListLineStatus == TordeniaPickListStatus.Picked ||
                                                    pickListLine.PickListLineStatus == TordeniaPickListStatus.PartiallyPacked ||
                                                    pickListLine.PickListLineStatus == TordeniaPickListStatus.Packed ||
                                                    pickListLine.PickListLineStatus == TordeniaPickListStatus.PartiallyDelivered ||
                                                    pickListLine.PickListLineStatus == TordeniaPickListStatus.PartiallyShipped ||
                                                    pickListLine.PickListLineStatus == TordeniaPickListStatus.Shipped
                                                    )
                                                {
                                                    throw new FensanixException(FensanixErrors.CountedLocationCannotBeProcessedBecauseActivePicklistLocksStock(s_log, line.SourceStorageLocationCode, pickListBo.DocEntry.Value));
                                                }

                                                pickListLine.PickListLineStatus = TordeniaPickListStatus.NotReady;

                                                pickListLine.StorageLocationCode = null;
                                                pickListLine.LogisticUnitIdentKey = null;
                                                pickListLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemQuality;

                                                pickListProv.UpdateBO(pickListBo);

                                                // Only the first pick-list line whose LineNum
                                                // matches the lock is changed.
                                                break;
                                            }
                                        }
                                    }

                                    // The lock itself is relaxed to item-quality level without
                                    // location or unit. This happens even when no pick-list line
                                    // matched.
                                    lockingDetail.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemQuality;
                                    lockingDetail.LogisticUnitIdentKey = null;
                                    lockingDetail.StorageLocationCode = null;
                                    lockingProvider.UpdateBO(lockingDetail);
                                }
                            }
                        }

                        // For items whose serials are tracked per location, a shortage without
                        // serials adopts the available serials only when their number equals the
                        // shortage, as in RegisterCount.
                        if (info.ItemInfo.TrackLocationSerialNumber) {
                            if (info.Difference < 0) {
                                if (info.ListOfSerialNumbers == null || info.ListOfSerialNumbers.Count == 0) {
                                    TordeniaDictionary<string, SerialNumberDetails> dicBestSerial = senuProv.GetSerialNumberKeyList(info.ItemCode, new Collection<string>(), null, true, info.LogisticUnitIdentKey);
                                    if (dicBestSerial != null && dicBestSerial.Count == -info.Difference) {
                                        info.ListOfSerialNumbers = new Collection<string>();
                                        foreach (string serial in dicBestSerial.Keys) {
                                            info.ListOfSerialNumbers.Add(serial);
                                        }
                                    }
                                }
                            }

                            if (info.ListOfSerialNumbers != null && info.ListOfSerialNumbers.Count > 0) {
                                // Serial lines always get a fresh destination unit, which replaces
                                // any unit kept by the whole-SSCC rule above. The serials are
                                // bound to the source unit for a surplus and to the new
                                // destination unit for a shortage.
                                line.DestinationLogisticUnitIdentKey = luidProv.GenerateNewLogisticUnit();
                                if (!destinationUnits.ContainsKey(info.ItemCode)) {
                                    destinationUnits.Add(info.ItemCode, line.DestinationLogisticUnitIdentKey);
                                }

                                int? luidKey = null;
                                if (info.Difference > 0) {
                                    luidKey = info.LogisticUnitIdentKey;
                                }
                                else if (info.ItemInfo.TrackLocationSerialNumber) {
                                    luidKey = line.DestinationLogisticUnitIdentKey;
                                }

                                TordeniaDictionary<string, SerialNumberDetails> dicSerialKeys = senuProv.GetCreateSerialNumberKeyList(
                                    info.ItemCode,
                                    info.ListOfSerialNumbers,
                                    info.ItemTransactionalInfoKey,
                                    true,
                                    true,
                                    luidKey,
                                    oseProv.GetTordeniaWarehouseInfo(info.LocationCode).TordeniaWarehouseCode);

                                // For a surplus, each serial is linked to the new destination unit
                                // with BaseType "TORDENIA_LUID". The dictionary indexer throws if
                                // a serial was not returned by the lookup above.
                                if (info.Difference > 0) {

                                    if (line.DestinationLogisticUnitIdentKey != null) {
                                        foreach (string serial in info.ListOfSerialNumbers) {
                                            using (TordeniaSerialNumberLinkToDocument seld = seldProv.GetNewBO()) {
                                                seld.BaseEntry = line.DestinationLogisticUnitIdentKey.Value;
                                                seld.BaseLine = null;
                                                seld.BaseType = "TORDENIA_LUID";
                                                seld.SerialKey = dicSerialKeys[serial].TordeniaInternalKey;
                                                seldProv.AddBO(seld);
                                            }
                                        }
                                    }
                                }

                            }
                            else {
                                // A serial-tracked line without serials still gets a new
                                // destination unit, unless the whole-SSCC rule already set one.
                                if (line.DestinationLogisticUnitIdentKey == null) {
                                    line.DestinationLogisticUnitIdentKey = luidProv.GenerateNewLogisticUnit();
                                }
                            }
                        }
                    }

                    // The loaded locks are cleared and disposed once every line has been handled,
                    // before the move is saved.
                    listOfLocks.ClearItemsWithDispose();

                    if (bo.Lines.Count > 0)
                    {
                        // An empty move document is never saved. This happens when every
                        // non-serial line had no difference.
                        moveProv.AddBO(bo, true);
                    }
                }
            }

            // This includes the registration total from serial items plus the differences of the
            // moved lines.
            return difference;
        }
        
        /// <summary>
        /// Stores a count and marks the counted locations, in one transaction scope. It groups
        /// lines by location, runs the registration or lost-and-found path for the whole list, and
        /// then marks each location counted with its logs. When CC-MQSD is false, it also moves the
        /// remaining stock of shortage lines to the default cycle-count quality status.
        /// </summary>
        private void PerformCount(TordeniaDictionary<string, TordeniaParameterValue> parameters, Collection<CycleCountInventoryItemInfo> listOfItemsToUpdate, string locationCode, TordeniaOtherOperationForCycleCountType otherOperationType, string cycleCountType, string deviceID)
        {
            // It returns only when there are no lines and no location. An empty list with a
            // location still marks that location counted, with a difference of 0.
            if (listOfItemsToUpdate.Count == 0 && string.IsNullOrEmpty(locationCode))
            {
                return;
            }

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                //to be able to handle removal operations where multiple locations are in the same list
                TordeniaDictionary<string, Collection<CycleCountInventoryItemInfo>> dicItemsPerLocation = new TordeniaDictionary<string, Collection<CycleCountInventoryItemInfo>>();
                foreach (CycleCountInventoryItemInfo info in listOfItemsToUpdate)
                {
                    if (!dicItemsPerLocation.ContainsKey(info.LocationCode))
                    {
                        dicItemsPerLocation.Add(info.LocationCode, new Collection<CycleCountInventoryItemInfo>());
                    }
                    dicItemsPerLocation[info.LocationCode].Add(info);
                }

                double difference;
                // An unknown count type throws before anything is written, and only "LostAndFound"
                // and "Registration" are accepted.
                switch (cycleCountType)
                {
                    case "LostAndFound":
                        // The lost-and-found path uses locationCode only to find the warehouse and
                        // its lost-and-found location, and the lines keep their own locations.
                        difference = RegisterCountLostAndFound(parameters, listOfItemsToUpdate, locationCode);
                        break;
                    case "Registration":
                        difference = RegisterCount(parameters, listOfItemsToUpdate);
                        break;
                    default:
                        throw new FensanixException(FensanixErrors.UnknownCycleCountType(s_log, cycleCountType));
                }

                // Every location gets the total difference of the whole list, not its own share.
                // Example: L1 with -2 and L2 with +1 both record -1. With no lines, only
                // locationCode is marked.
                if (dicItemsPerLocation.Count > 0)
                {
                    foreach (string location in dicItemsPerLocation.Keys)
                    {
                        SetLocationToCountedAndManageLogs(dicItemsPerLocation[location], location, otherOperationType, cycleCountType, deviceID, difference);
                    }
                } else
                {
                    SetLocationToCountedAndManageLogs(listOfItemsToUpdate, locationCode, otherOperationType, cycleCountType, deviceID, difference);
                }
                
                bool needsQualityStatusChange = TordeniaParameterValueProvider.GetParameterValue(parameters, "CC-MQSD", true);
                if (!needsQualityStatusChange) //if setting is false, the quality status will be changed
                {
                    string defaultQualityStatusCode = null;

                    // The default quality status is read once from the first row of its query.
                    // With no row it stays null and no status move happens.
                    string queryGetDefaultQualityStatusCode = SboCommands.GetQueryGetDefaultQualityStatusCodeCycleCounting();
                    using (ISboRecordset rs = SboRecordsetHelperCommon.RunQuery(s_log, queryGetDefaultQualityStatusCode, Connection))
                    {
                        if (!rs.EoF)
                        {
                            defaultQualityStatusCode = rs.GetTypedValue<string>("DefaultQSCodeCycleCounting");
                        }
                    }

                    if (defaultQualityStatusCode != null)
                    {
                        TordeniaCycleCountProviderBase cycleCountProv = new TordeniaCycleCountProviderBase(Connection);
                        TordeniaMoveProvider moveProv = new TordeniaMoveProvider(Connection);

                        foreach (CycleCountInventoryItemInfo info in listOfItemsToUpdate)
                        {
                            // Only shortages are considered. In lost-and-found mode, lines whose
                            // stock was fully removed are skipped. Example: stock 5 with -5 is
                            // skipped, and with -2 it continues.
                            if (info.Difference < 0 && (!cycleCountProv.IsLostAndFoundMode() || info.CurrentStock + info.Difference != 0))
                            {
                                // The move happens only when the status derived for the location
                                // equals the default and the line is not already in it.
                                string requestedQualityStatus = cycleCountProv.GetQualityStatusForLocation(defaultQualityStatusCode, info.LocationCode);
                                bool isLostAndFound = cycleCountProv.IsLostAndFoundMode() && (!info.ItemInfo.HasSAPSerialNumber && !info.ItemInfo.HasSerialNumber);

                                // In lost-and-found mode, for items without serial numbers, only
                                // the stock left after the move changes status. Example: system 10
                                // with -3 moves 7. Otherwise the whole system stock is moved.
                                double stockQty = isLostAndFound ? info.SystemStock + info.Difference : info.SystemStock;
                                // A null second-unit system stock stays null. Otherwise the same
                                // rule as for the first unit applies.
                                double? stockUom2 = info.SystemStockUom2 == null ? null : (!isLostAndFound ? info.SystemStockUom2 : info.SystemStockUom2 + info.DifferenceUom2);

                                if (requestedQualityStatus == defaultQualityStatusCode && info.QualityStatusCode != requestedQualityStatus)
                                {
                                    // Each line makes its own ad hoc move within the same
                                    // location.
                                    moveProv.MakeAdHocMove(new List<MoveItemInfo> { GetMoveItemInfoFromCycleCountInventoryItemInfo(info, requestedQualityStatus, stockQty, stockUom2) }, null, info.LocationCode);
                                }
                            }
                        }
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Builds a move that keeps location and logistic unit on both sides and changes only the
        /// quality status. It uses the given quantities and a conversion factor of 1.
        /// </summary>
        private MoveItemInfo GetMoveItemInfoFromCycleCountInventoryItemInfo(CycleCountInventoryItemInfo ccInfo, string destQualityStatus, double quantity, double? quantityUom2)
        {
            return new MoveItemInfo
            {
                ItemCode = ccInfo.ItemCode,
                ItemDescription = ccInfo.ItemDescription,

                SourceLocationCode = ccInfo.LocationCode,
                DestinationLocationCode = ccInfo.LocationCode,

                SourceLogisticUnitIdentKey = ccInfo.LogisticUnitIdentKey,
                DestinationLogisticUnitIdentKey = ccInfo.LogisticUnitIdentKey,

                SourceQualityStatusCode = ccInfo.QualityStatusCode,
                DestinationQualityStatusCode = destQualityStatus,

                ItemTransactionalInfoKey = ccInfo.ItemTransactionalInfoKey,

                Quantity = quantity,
                Uom = ccInfo.Uom,
                QuantityUom2 = quantityUom2,
                Uom2 = ccInfo.Uom2,
                QuantityPerUom = 1
            };
        }

        /// <summary>
        /// Marks one location counted and ties its logs to the count. SetLocationCounted returns
        /// the key that the added log lines need, so it must run first. The logs are then set to
        /// counted for this location only.
        /// </summary>
        private void SetLocationToCountedAndManageLogs(Collection<CycleCountInventoryItemInfo> listOfItemsToUpdate, string locationCode, TordeniaOtherOperationForCycleCountType otherOperationType, string cycleCountType, string deviceID, double difference)
        {
            TordeniaCycleCountProviderBase cycleCountProv = new TordeniaCycleCountProviderBase(Connection);
            int key = cycleCountProv.SetLocationCounted(locationCode, otherOperationType, cycleCountType, difference);

            TordeniaCycleCountLogProvider logProv = new TordeniaCycleCountLogProvider(Connection);
            logProv.AddLogLinesIfNeeded(locationCode, listOfItemsToUpdate, key, deviceID);
            logProv.SetLogsToCounted(new string[] { locationCode });
        }

        /// <summary>
        /// Flags locations as needing a count, or clears that flag when RemoveCount is set, for the
        /// chosen location categories, in one transaction scope. Nothing happens when no category
        /// is selected. Without the requirement check, all matching locations are flagged. With it,
        /// each candidate is evaluated against the count rules before flagging.
        /// </summary>
        public void SelectLocationsToCount(TordeniaDictionary<string, TordeniaParameterValue> parameters, CycleCountSelectLocationInfo info, string jobName = null)
        {
            Validate.IsNotNull(info, "CycleCountSelectLocationInfo");

            if (info.PickLocations || info.NonPickLocations || info.ProductionLines || info.ReceptionDock || info.ShippingDock)
            {
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    if (!info.OnlyWhenRequirementsAreMet)
                    {
                        SetLocationsToCount(info, null, jobName);
                    }
                    else
                    {
                        string query;
                        Collection<string> listOfLocationsToBeCounted = new Collection<string>();
                        query = SboCommands.GetQuerySelectLocationsToCount(info, Connection.DbTool);
                        // The generated SQL may hold several batches separated by GO lines. Every
                        // batch but the last runs as a command, and the last one is read as the
                        // result set. Example: "A\r\nGO\r\nB" runs A and reads rows from B.
                        string[] spl = query.Split(new string[] { "\r\nGO\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        if (spl.Length > 0)
                        {
                            System.Data.Common.DbCommand cmd = Connection.CreateCommand();
                            for (int i = 0; i < spl.Length - 1; i++)
                            {
                                cmd.CommandText = spl[i];
                                cmd.ExecuteNonQuery();
                            }
                            query = spl[spl.Length - 1];
                        }
                        using (ISboRecordset rs = SboRecordsetHelperCommon.RunQuery(s_log, query, Connection))
                        {
                            // Rows may repeat a location. One already chosen is skipped, and one
                            // not chosen is evaluated again on each of its later rows.
                            while (!rs.EoF)
                            {
                                if (!listOfLocationsToBeCounted.Contains(rs.GetTypedValue<string>("LocationCode")))
                                {
                                    // These rules mirror
                                    // DoesLocationNeedToBeCountedDuringOtherOperation without the
                                    // operation-specific checks: explicit flag, CC-OPER threshold,
                                    // CC-DAYS interval and CC-CWLE empty stock, each with the same
                                    // location overrides above 0.
                                    if (rs.GetTypedValue<string>("NeedsToBeCounted") == "Y")
                                    {
                                        listOfLocationsToBeCounted.Add(rs.GetTypedValue<string>("LocationCode"));
                                        s_log.InfoFormat("{0} ({1}) location needs to be counted now.", rs.GetTypedValue<string>("LocationCode"), rs.GetTypedValue<string>("LocationName"));
                                    }
                                    else
                                    {
                                        int opers = TordeniaParameterValueProvider.GetParameterValue(parameters, "CC-OPER", 0);
                                        int countAfterNumberOfOperations = rs.GetTypedValue<int>("CountAfterNumberOfOperations");
                                        // The operation count is converted from the raw column
                                        // value, unlike the other fields, which are read with
                                        // GetTypedValue.
                                        int numberOfOperations = Convert.ToInt32(rs["NumberOfOperations"]);
                                        if (countAfterNumberOfOperations > 0)
                                            opers = countAfterNumberOfOperations;
                                        if (opers < numberOfOperations)
                                        {
                                            listOfLocationsToBeCounted.Add(rs.GetTypedValue<string>("LocationCode"));
                                            s_log.InfoFormat("{0} ({1}) location needs to be counted now.", rs.GetTypedValue<string>("LocationCode"), rs.GetTypedValue<string>("LocationName"));
                                        }
                                        else
                                        {
                                            DateTime dateLastCount = rs.GetTypedValue<DateTime>("DateLastCount");
                                            int days = TordeniaParameterValueProvider.GetParameterValue(parameters, "CC-DAYS", 0);
                                            int countAfterNumberOfDays = rs.GetTypedValue<int>("CountAfterNumberOfDays");
                                            if (countAfterNumberOfDays > 0)
                                                days = countAfterNumberOfDays;

                                            if (dateLastCount.AddDays(days) < DateTime.Now)
                                            {
                                                listOfLocationsToBeCounted.Add(rs.GetTypedValue<string>("LocationCode"));
                                                s_log.InfoFormat("{0} ({1}) location needs to be counted now.", rs.GetTypedValue<string>("LocationCode"), rs.GetTypedValue<string>("LocationName"));
                                            }
                                            else
                                            {
                                                if (TordeniaParameterValueProvider.GetParameterValue(parameters, "CC-CWLE", false) && rs.GetTypedValue<double>("CurrentStockQuantity") == 0)
                                                {
                                                    listOfLocationsToBeCounted.Add(rs.GetTypedValue<string>("LocationCode"));
                                                    s_log.InfoFormat("{0} ({1}) location needs to be counted now.", rs.GetTypedValue<string>("LocationCode"), rs.GetTypedValue<string>("LocationName"));
                                                }
                                            }
                                        }
                                    }
                                }
                                rs.MoveNext();
                            }

                        }

                        // The call is skipped when nothing qualifies, because SetLocationsToCount
                        // treats a null or empty list as all locations of the selected categories.
                        if (listOfLocationsToBeCounted.Count > 0)
                        {
                            SetLocationsToCount(info, listOfLocationsToBeCounted, jobName);
                        }
                        
                    }

                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// Runs the update that sets or clears the NeedsToBeCounted flag. It compares the matching
        /// location codes before and after the update to find the locations the update actually
        /// changed. Those get new log entries when flagging, or have their logs set to removed when
        /// clearing.
        /// </summary>
        private void SetLocationsToCount(CycleCountSelectLocationInfo info, Collection<string> listOfLocationsToBeCounted, string jobName = null)
        {
            TordeniaOseStorageLocationGeneralProvider provStockGroup = new TordeniaOseStorageLocationGeneralProvider(Connection);
            // The filter matches the target flag, "Y" or "N" for removal, limited to the given
            // codes when there are any. Example: L1 and L2 when flagging give Code IN (L1, L2) AND
            // NeedsToBeCounted = Y, quoted by SqlCommandHelper.
            string clause = (listOfLocationsToBeCounted == null || listOfLocationsToBeCounted.Count == 0 ? null :
                    SqlCommandHelper.EscapeColumnName("Code") + " IN (" + SqlCommandHelper.FormatAndEscapeColumnValue(listOfLocationsToBeCounted, Connection.DbCultureInfo) + ") AND ")
                    + SqlCommandHelper.EscapeColumnName("NeedsToBeCounted") + " = " + SqlCommandHelper.FormatAndEscapeColumnValue(info.RemoveCount ? "N" : "Y", Connection.DbCultureInfo);
            // This snapshot must be taken before the update script runs, or no change would be
            // seen.
            List<string> oldLocationsToBeCounted = provStockGroup.GetBOsByWhereClause(s_log, clause, null, false).Select(x => x.Code).ToList();
            
            string query = SboCommands.GetQueryUpdateSetLocationsToCount(info, listOfLocationsToBeCounted, Connection.InternalKeySboUser, Connection.DbTool);
            SboRecordsetHelperCommon.RunSqlScript(s_log, query, Connection);
            
            List<string> newLocationsToBeCounted = provStockGroup.GetBOsByWhereClause(s_log, clause, null, false).Select(x => x.Code).ToList();
            List<string> newLocationsWithCount = new List<string>();
            // Only codes that newly match count. Example: before {L1} and after {L1, L2} give L2
            // only, so L1 gets no second log.
            foreach (var newLocation in newLocationsToBeCounted)
            {
                if (!oldLocationsToBeCounted.Contains(newLocation))
                {
                    newLocationsWithCount.Add(newLocation);
                }
            }

            TordeniaCycleCountLogProvider logProv = new TordeniaCycleCountLogProvider(Connection);
            if (!info.RemoveCount)
            {
                logProv.AddLogForLocationsIfNeeded(newLocationsWithCount, true, jobName);
            } else
            {
                logProv.SetLogsToRemoved(newLocationsWithCount);
            }
        }
        
        /// <summary>
        /// Returns the pending count registrations for a warehouse through a view that includes its
        /// lost-and-found location. Item cost per warehouse is included when the company uses the
        /// price system.
        /// </summary>
        public TordeniaCycleCountProcessView GetDifferences(TordeniaDictionary<string, TordeniaParameterValue> parameters, string tordeniaWarehouseCode, IList<int> itemGroups, bool onlyOpenLines)
        {
            TordeniaOseProvider oseProv = new TordeniaOseProvider(Connection);
            TordeniaOseWarehouseInfo ww = oseProv.GetTordeniaWarehouseInfo(tordeniaWarehouseCode);

            // The flag is static, so it is read once from the admin info with the first connection
            // and reused by every instance. No row counts as no price system.
            if (!s_isPriceSys.HasValue)
            {
                string queryAdmin = SboCommands.GetAdminInfo();
                using (ISboRecordset rsAdmin = SboRecordsetHelperCommon.RunQuery(s_log, queryAdmin, Connection))
                {
                    s_isPriceSys = rsAdmin.EoF ? false : rsAdmin.GetTypedValue<string>("PriceSys") == "Y";
                }
            }
         
            string queryResults;
            queryResults = SboCommands.GetQueryGetRegistrationsForWarehouse(
                tordeniaWarehouseCode: tordeniaWarehouseCode,
                lostAndFoundLocation: ww.StorageLocationCodeLostAndFound,
                itemGroups: itemGroups,
                getWhsItemCost: s_isPriceSys.Value,
                onlyOpenLines: onlyOpenLines,
                cultureDatabase: Connection.DbCultureInfo,
                dbTool: Connection.DbTool);
            return SboRecordsetHelperCommon.RunQuery<TordeniaCycleCountProcessView>(s_log, queryResults, Connection);
        }

        /// <summary>
        /// Sets the item version on a document line, only for versioned items. The version on the
        /// info object wins. When it is empty and a batch number is given, the version of the
        /// existing batch is looked up. Without a batch number, the line keeps the empty version.
        /// </summary>
        void SetBeasItemVersionIfNeeded(Fensanix.Sbo.Logex.Data.DataObjects.DocumentLineInfo line, CycleCountInventoryItemInfo info, TordeniaItemInfo itemInfo, TordeniaItemAllConnectionsProvider itemProv, string BeasItemVersion)
        {
            //only BEAES installs
            if (!itemInfo.IsBeasVersionedItem) { return; }

            line.BeasItemVersion = info.BeasItemVersion;

            if (!string.IsNullOrEmpty(line.BeasItemVersion)) { return; }

            //already existing batch
            if(!string.IsNullOrEmpty(info.BatchNumber))
            {
                if(!string.IsNullOrEmpty(BeasItemVersion)) 
                {
                    line.BeasItemVersion = info.BeasItemVersion;
                    return;
                }
                line.BeasItemVersion = itemProv.GetExistingBeasItemVersion(info.ItemCode, info.BatchNumber);
            }
        }

        /// <summary>
        /// Posts pending count differences as stock documents in one transaction. Each line becomes
        /// issue or receipt data, depending on the sign of its difference and whether it carries a
        /// registration key. All issue lines go on one production issue and all receipt lines on
        /// one production receipt, each with serial-number links. The processed registrations are
        /// then removed and the logs updated.
        /// </summary>
        public void ProcessDifferences(TordeniaDictionary<string, TordeniaParameterValue> parameters, Collection<CycleCountInventoryItemInfo> inputList, string accountCodeReceipt, string accountCodeIssue, string comments, string tordeniaWarehouseCode, DateTime postingDate)
        {
            // The sort puts issue lines first, largest first. Issues are negative differences with
            // a registration key or positive ones without, and both give a negative sort value.
            // Example: +3 without a key sorts at -3, -2 with a key at -2, and -1 without a key at
            // 1.
            List<CycleCountInventoryItemInfo> listOfItemsToUpdate = inputList.ToList()
                .OrderBy(cciii => cciii.CycleCountRegistrationKey is null ? -cciii.Difference : cciii.Difference)
                .ToList();

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The connection is enlisted in the scope's transaction, so its commands roll back
                // with the documents.
                Connection.EnlistTransaction(Transaction.Current);
                TordeniaProductionIssueProvider proIssProv = new TordeniaProductionIssueProvider(SboConnection);
                TordeniaProductionReceiptProvider proRcpProv = new TordeniaProductionReceiptProvider(SboConnection);
                TordeniaCycleCountRegistrationProvider ccrProv = new TordeniaCycleCountRegistrationProvider(SboConnection);
                TordeniaInventoryProvider invProv = new TordeniaInventoryProvider(Connection);
                TordeniaOseWarehouseInfo wws = new TordeniaOseProvider(Connection).GetTordeniaWarehouseInfo(tordeniaWarehouseCode);
                TordeniaItemAllConnectionsProvider allConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
                TordeniaCycleCountProvider prov = new TordeniaCycleCountProvider(Connection);
                TordeniaSerialNumberProvider senuProv = new TordeniaSerialNumberProvider(Connection);
                TordeniaSerialNumberLinkToDocumentProvider seldProv = new TordeniaSerialNumberLinkToDocumentProvider(Connection);

                // check if production order issue/receipts are allowed and if we can set the account code
                bool allowToSelectAccount = TordeniaItemAllConnectionsProvider.IsContinuousInventory(Connection) && prov.AllowToSelectAccountOnPerpetualInventory();
                // When on, every line must carry a TotalPrice, which is added to the posted line
                // total.
                bool allowToSetPriceManually = prov.AllowToSetPriceManually();


                // For each item, transactional key, location and unit, this keeps the remaining
                // quantity per quality status. Issue lines without a status draw from it, so later
                // lines of the same stock do not take quantity that was already used.
                TordeniaDictionary<string, TordeniaDictionary<string, double>> totalValueByItemWarehouseLocationAndLUID = new TordeniaDictionary<string, TordeniaDictionary<string, double>>();
                TordeniaDictionary<string, TordeniaDictionary<string, double?>> quantityUom2ByItemWarehouseLocationAndLUID = new TordeniaDictionary<string, TordeniaDictionary<string, double?>>();

                string defaultQualityStatusCode = null;

                string queryGetDefaultQualityStatusCode = SboCommands.GetQueryGetDefaultQualityStatusCodeCycleCounting();
                using (ISboRecordset rs = SboRecordsetHelperCommon.RunQuery(s_log, queryGetDefaultQualityStatusCode, Connection))
                {
                    if (!rs.EoF)
                    {
                        defaultQualityStatusCode = rs.GetTypedValue<string>("DefaultQSCodeCycleCounting");
                    }
                }

                // CC-DMSR defaults to empty, which makes booking dummy serial numbers throw
                // further down.
                string dummySerialNoFormat = TordeniaParameterValueProvider.GetParameterValue(parameters, "CC-DMSR", "");

                // Distinct registration keys of the processed lines, which are removed only after
                // both documents have been posted.
                Collection<int> seldKeyList = new Collection<int>();

                List<KeyValuePair<DocumentLineInfo, CycleCountInventoryItemInfo>> listOfIssuedItems = new List<KeyValuePair<DocumentLineInfo, CycleCountInventoryItemInfo>>();
                List<KeyValuePair<DocumentLineInfo, CycleCountInventoryItemInfo>> listOfReceiptItems = new List<KeyValuePair<DocumentLineInfo, CycleCountInventoryItemInfo>>();

                foreach (CycleCountInventoryItemInfo info in listOfItemsToUpdate)
                {
                    TordeniaItemInfo itemInfo = allConnectionsProvider.GetCachedItemInfo(info.ItemCode);
                    // The cached item info replaces the one on the line and drives the serial,
                    // catch-weight and version rules below.
                    info.ItemInfo = itemInfo;

                    if (info.CycleCountRegistrationKey != null)
                    {
                        if (!seldKeyList.Contains(info.CycleCountRegistrationKey.Value))
                        {
                            seldKeyList.Add(info.CycleCountRegistrationKey.Value);
                        }
                    }

                    // A key of 0 is treated like no key. The sign is flipped to a positive issue
                    // quantity below.
                    if ((info.Difference < 0 && info.CycleCountRegistrationKey != null && info.CycleCountRegistrationKey != 0) ||
                        //or the difference is not counted and the difference is positive
                        (info.Difference > 0 && (info.CycleCountRegistrationKey == null || info.CycleCountRegistrationKey == 0))
                        )
                    {
                        //issue data to be added (converted back to positive from negative)
                        double difference = info.Difference;
                        if (difference < 0) { difference = difference * -1; }

                        double? differenceUom2 = info.DifferenceUom2;
                        if (differenceUom2 != null && differenceUom2 < 0)
                        {
                            differenceUom2 = differenceUom2 * -1;
                        }

                        // Each pass adds one issue line and takes diff2 off the remainder. With a
                        // known quality status, diff2 is the whole difference and one pass is
                        // enough. Otherwise the difference is spread over the statuses that have
                        // stock.
                        while (difference > 0)
                        {
                            double diff2 = difference;
                            double? diff4 = differenceUom2;
                            var dslProductionDoc = new DocumentLineInfo();
                            listOfIssuedItems.Add(new KeyValuePair<DocumentLineInfo, CycleCountInventoryItemInfo>(dslProductionDoc, info));

                            dslProductionDoc.BatchNumber1 = info.BatchNumber;
                            dslProductionDoc.BatchNumber2 = info.SecondBatchNumber;
                            dslProductionDoc.BestBeforeDate = info.BestBeforeDate;
                            dslProductionDoc.ItemCode = info.ItemCode;
                            dslProductionDoc.LogisticUnitIdentKey = info.LogisticUnitIdentKey;
                            dslProductionDoc.ItemTransactionalInfoKey = info.ItemTransactionalInfoKey;
                            dslProductionDoc.StorageLocationCode = info.LocationCode;
                            dslProductionDoc.WarehouseCode = wws.SboWarehouseCode;

                            // Issues pass no version, so a versioned item without its own version
                            // gets the version of its existing batch.
                            SetBeasItemVersionIfNeeded(dslProductionDoc, info, itemInfo, allConnectionsProvider, null);

                            dslProductionDoc.SSCC = info.SSCC;

                            string qualityStatusDictionaryKey;
                            if (!string.IsNullOrEmpty(info.QualityStatusCode))
                            {
                                dslProductionDoc.QualityStatusCode = info.QualityStatusCode;
                            }
                            else
                            {
                                // The quantity starts at 0, so if no status has stock left, the
                                // check after the serial handling throws instead of issuing
                                // nothing.
                                diff2 = 0;
                                diff4 = null;

                                qualityStatusDictionaryKey = info.ItemCode + "|" + info.ItemTransactionalInfoKey + "|" + info.LocationCode + "|" + info.LogisticUnitIdentKey;
                                if (!totalValueByItemWarehouseLocationAndLUID.ContainsKey(qualityStatusDictionaryKey))
                                {
                                    TordeniaDictionary<string, double> dicTotalValueByQualityStatus = new TordeniaDictionary<string, double>();
                                    TordeniaDictionary<string, double?> dicQuantityUom2ByQualityStatusToLoad = new TordeniaDictionary<string, double?>();

                                    //load internal dictionary with total quantities of each quality status
                                    InventoryReportParams rp = new InventoryReportParams();
                                    // The report is filtered by item, location and, when present,
                                    // transactional key and unit. Quantities are summed per
                                    // quality status in the order the rows come back.
                                    rp.ItemCodeFrom = info.ItemCode;
                                    if (info.ItemTransactionalInfoKey != null)
                                    {
                                        rp.ItemTransactionalInfoKey = info.ItemTransactionalInfoKey.Value.ToString();
                                    }
                                    if (info.LogisticUnitIdentKey != null)
                                    {
                                        rp.LUID = info.LogisticUnitIdentKey.Value.ToString();
                                    }
                                    rp.StorageLocationFrom = info.LocationCode;
                                    using (TordeniaInventoryReportView iv = invProv.GetInventoryReport(rp))
                                    {
                                        while (!iv.EoF)
                                        {
                                            if (!dicTotalValueByQualityStatus.ContainsKey(iv.QualityStatusCode))
                                            {
                                                dicTotalValueByQualityStatus.Add(iv.QualityStatusCode, 0);
                                                dicQuantityUom2ByQualityStatusToLoad.Add(iv.QualityStatusCode, 0);
                                            }
                                            dicTotalValueByQualityStatus[iv.QualityStatusCode] += iv.Quantity;
                                            dicQuantityUom2ByQualityStatusToLoad[iv.QualityStatusCode] = dicQuantityUom2ByQualityStatusToLoad[iv.QualityStatusCode] + iv.QuantityUom2;
                                            iv.MoveNext();
                                        }
                                    }

                                    totalValueByItemWarehouseLocationAndLUID.Add(qualityStatusDictionaryKey, dicTotalValueByQualityStatus);
                                    quantityUom2ByItemWarehouseLocationAndLUID.Add(qualityStatusDictionaryKey, dicQuantityUom2ByQualityStatusToLoad);
                                }

                                TordeniaDictionary<string, double> dicTotalByQualityStatus = totalValueByItemWarehouseLocationAndLUID[qualityStatusDictionaryKey];
                                TordeniaDictionary<string, double?> dicQuantityUom2ByQualityStatus = quantityUom2ByItemWarehouseLocationAndLUID[qualityStatusDictionaryKey];

                                foreach (string qualityCode in dicTotalByQualityStatus.Keys)
                                {
                                    double totalQualityStatusQuantity = dicTotalByQualityStatus[qualityCode];
                                    double? totalQualityStatusQuantityUom2 = dicQuantityUom2ByQualityStatus[qualityCode];
                                    // The first status in the dictionary's order with stock left
                                    // is used for this pass. Example: a difference of 5 with OK 3
                                    // and BLOCK 4 issues 3 from OK, then 2 from BLOCK in the next
                                    // pass.
                                    if (totalQualityStatusQuantity > 0)
                                    {
                                        dslProductionDoc.QualityStatusCode = qualityCode;

                                        diff2 = Math.Min(totalQualityStatusQuantity, difference);
                                        if (itemInfo.IsCatchWeightItem)
                                        {
                                            // Catch-weight items also cap the second unit. This
                                            // reads .Value on both, so both must be non-null here.
                                            diff4 = Math.Min(totalQualityStatusQuantityUom2.Value, differenceUom2.Value);
                                        }

                                        // The amount taken is deducted so the next pass, or
                                        // another line with the same key, sees only what remains.
                                        dicTotalByQualityStatus[qualityCode] -= diff2;
                                        dicQuantityUom2ByQualityStatus[qualityCode] = dicQuantityUom2ByQualityStatus[qualityCode] - diff4;
                                        break;
                                    }
                                }
                            }

                            dslProductionDoc.QuantityPerUom = 1;
                            dslProductionDoc.Quantity = diff2;
                            dslProductionDoc.QuantityUom2 = diff4;


                            //serial numbers
                            if (itemInfo.HasSAPSerialNumber || itemInfo.HasSerialNumber)
                            {
                                // Missing serial numbers are measured against the whole remaining
                                // difference, not this pass. Example: a difference of 5 with 3
                                // serials given leaves 2 to fill with dummy numbers.
                                double quantityNeededSerialNumbers = difference;
                                if (info.ListOfSerialNumbers != null && info.ListOfSerialNumbers.Count > 0)
                                {
                                    quantityNeededSerialNumbers -= info.ListOfSerialNumbers.Count;

                                    //set SAP serial numbers to out of stock, in case it's a dummy SAP serial number
                                    if (itemInfo.ManageMethod == SboItemManageMethod.OnReleaseOnly)
                                    {
                                        List<string> serialNumbersLeft = new List<string>(info.ListOfSerialNumbers);
                                        string queryGetExistingSerialNumbers = SboCommands.GetQueryGetExistingSAPSerialNumbers(info.ItemCode, serialNumbersLeft, Connection.DbCultureInfo, Connection.DbTool);
                                        using (var rs = SboRecordsetHelperCommon.RunQuery(s_log, queryGetExistingSerialNumbers, Connection))
                                        {
                                            while (!rs.EoF)
                                            {
                                                string sapSerialNumber = rs.GetTypedValue<string>("DistNumber");
                                                if (serialNumbersLeft.Contains(sapSerialNumber)) { serialNumbersLeft.Remove(sapSerialNumber); }
                                                rs.MoveNext();
                                            }
                                        }

                                        List<int> listOfOSRNKeys = new List<int>();
                                        if (serialNumbersLeft.Count > 0)
                                        {
                                            queryGetExistingSerialNumbers = SboCommands.GetQueryGetDocumentReferencesToUpdateSerialNumbers(info.ItemCode, wws.SboWarehouseCode, serialNumbersLeft.Count, Connection.DbCultureInfo, Connection.DbTool);
                                            using (var rs = SboRecordsetHelperCommon.RunQuery(s_log, queryGetExistingSerialNumbers, Connection))
                                            {
                                                while (!rs.EoF)
                                                {
                                                    int osrnKey = rs.GetTypedValue<int>("AbsEntry");
                                                    if (!listOfOSRNKeys.Contains(osrnKey))
                                                    {
                                                        listOfOSRNKeys.Add(osrnKey);
                                                    }
                                                    rs.MoveNext();
                                                }
                                            }
                                            SboSerialNumberDetailProvider provOSRN = new SboSerialNumberDetailProvider(SboConnection);
                                            provOSRN.UpdateSerialNumbers(listOfOSRNKeys, new List<string>(serialNumbersLeft), true);
                                        }
                                    }

                                    TordeniaDictionary<string, SerialNumberDetails> serialNumbers;
                                    // SAP serial items managed on release only or on every
                                    // transaction may have their serial keys created. Other items
                                    // must match existing serials, filtered by unit only when
                                    // serials are tracked per location.
                                    if (itemInfo.HasSAPSerialNumber && (itemInfo.ManageMethod == SboItemManageMethod.OnReleaseOnly || itemInfo.ManageMethod == SboItemManageMethod.OnEveryTransaction))
                                    {
                                        //add serial number links
                                        serialNumbers = senuProv.GetCreateSerialNumberKeyList
                                        (
                                            info.ItemCode,
                                            info.ListOfSerialNumbers,
                                            info.ItemTransactionalInfoKey,
                                            null,
                                            false,
                                            info.LogisticUnitIdentKey,
                                            wws.TordeniaWarehouseCode,
                                            false
                                        );
                                    }
                                    else
                                    {
                                        serialNumbers = senuProv.GetSerialNumberKeyList
                                        (
                                            info.ItemCode,
                                            info.ListOfSerialNumbers,
                                            info.ItemTransactionalInfoKey,
                                            true,
                                            itemInfo.TrackLocationSerialNumber ? info.LogisticUnitIdentKey : null
                                        );
                                    }

                                    // When fewer keys come back than serials were given, the first
                                    // serial without a key aborts processing.
                                    if (serialNumbers.Count != info.ListOfSerialNumbers.Count)
                                    {
                                        foreach (string serial in info.ListOfSerialNumbers)
                                        {
                                            if (!serialNumbers.ContainsKey(serial))
                                            {
                                                throw new FensanixException(Fensanix.Sbo.Logex.Data.FensanixErrors.SerialNumberNotValid(s_log, SboObjectTypes.GoodsIssue, serial, null));
                                            }
                                        }
                                    }

                                    dslProductionDoc.ListOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();
                                    Collection<int> listOfSNKeys = new Collection<int>();
                                    foreach (var serialNumber in serialNumbers)
                                    {
                                        dslProductionDoc.ListOfSerialNumbers.Add(serialNumber.Key, serialNumber.Value);
                                        listOfSNKeys.Add(serialNumber.Value.TordeniaInternalKey);
                                    }

                                    // The issued serials are marked out of stock right away,
                                    // before the issue document is posted.
                                    senuProv.SetInStock(listOfSNKeys, false);
                                }

                                //book missing serial numbers on release only with dummy serial numbers
                                if (itemInfo.ManageMethod == SboItemManageMethod.OnReleaseOnly && quantityNeededSerialNumbers > 0)
                                {
                                    if (info.ListOfSerialNumbers == null)
                                    {
                                        info.ListOfSerialNumbers = new Collection<string>();
                                    }

                                    if (string.IsNullOrEmpty(dummySerialNoFormat))
                                    {
                                        throw new Exception("Dummy serial number format should be filled in to book lost serial numbers on release only");
                                    }

                                    List<int> listOfDocumentKeys = new List<int>();
                                    // The query returns document reference rows for the missing
                                    // quantity, and they receive the dummy numbers below.
                                    string queryDummySerialNumbers = SboCommands.GetQueryGetDocumentReferencesToUpdateSerialNumbers(info.ItemCode, wws.SboWarehouseCode, Convert.ToInt32(quantityNeededSerialNumbers), ((ITordeniaDbConnection)SboConnection).DbCultureInfo, ((ITordeniaDbConnection)SboConnection).DbTool);
                                    using (var rs = SboRecordsetHelperCommon.RunQuery(s_log, queryDummySerialNumbers, Connection))
                                    {
                                        while (!rs.EoF)
                                        {
                                            int documentKey = rs.GetTypedValue<int>("AbsEntry");
                                            if (!listOfDocumentKeys.Contains(documentKey))
                                            {
                                                listOfDocumentKeys.Add(documentKey);
                                            }
                                            rs.MoveNext();
                                        }
                                    }

                                    // Numbering continues after the highest dummy number stored
                                    // for this format and item, or starts at 0 when there is none.
                                    int nextDummyNumber = 0;
                                    queryDummySerialNumbers = SboCommands.GetLastDummySerialNumberForCycleCount(dummySerialNoFormat, info.ItemCode, ((ITordeniaDbConnection)SboConnection).DbTool);
                                    using (var rs = SboRecordsetHelperCommon.RunQuery(s_log, queryDummySerialNumbers, Connection))
                                    {
                                        if (!rs.EoF)
                                        {
                                            int? lastDummyNumber = rs.GetTypedValue<int?>(0);
                                            if (lastDummyNumber.HasValue)
                                            {
                                                nextDummyNumber = lastDummyNumber.Value + 1;
                                            }
                                        }
                                    }

                                    List<string> dummySerialNumbers = new List<string>();
                                    // Each dummy is the format followed by a running number, cut
                                    // to its last 36 characters. Example: format "CC-" with next
                                    // number 7 gives "CC-7", "CC-8".
                                    for (int index = 0; index < quantityNeededSerialNumbers; index++)
                                    {
                                        string dummySerialNumber = dummySerialNoFormat + nextDummyNumber.ToString();
                                        dummySerialNumber = dummySerialNumber.Substring(Math.Max(0, dummySerialNumber.Length - 36));
                                        dummySerialNumbers.Add(dummySerialNumber);
                                        // Dummies are appended to the given serials, so the key
                                        // lookup below and the line's serial list cover both.
                                        info.ListOfSerialNumbers.Add(dummySerialNumber);
                                        nextDummyNumber++;
                                    }

                                    new SboSerialNumberDetailProvider(SboConnection).UpdateSerialNumbers(listOfDocumentKeys, new List<string>(dummySerialNumbers), true);

                                    var dummySerialKeys = senuProv.GetCreateSerialNumberKeyList
                                    (
                                        info.ItemCode,
                                        info.ListOfSerialNumbers,
                                        info.ItemTransactionalInfoKey,
                                        null,
                                        true,
                                        info.LogisticUnitIdentKey,
                                        tordeniaWarehouseCode,
                                        false
                                    );

                                    if (dummySerialKeys.Count != info.ListOfSerialNumbers.Count)
                                    {
                                        foreach (string serial in info.ListOfSerialNumbers)
                                        {
                                            if (!dummySerialKeys.ContainsKey(serial))
                                            {
                                                throw new FensanixException(Fensanix.Sbo.Logex.Data.FensanixErrors.SerialNumberNotValid(s_log, SboObjectTypes.GoodsIssue, serial, null));
                                            }
                                        }
                                    }

                                    dslProductionDoc.ListOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();
                                    Collection<int> listOfDummySNKeys = new Collection<int>();
                                    foreach (var serialNumber in dummySerialKeys)
                                    {
                                        dslProductionDoc.ListOfSerialNumbers.Add(serialNumber.Key, serialNumber.Value);
                                        listOfDummySNKeys.Add(serialNumber.Value.TordeniaInternalKey);
                                    }

                                    senuProv.SetInStock(listOfDummySNKeys, false);
                                }

                            }

                            // This also stops the loop, because a pass that takes 0 would leave
                            // difference unchanged forever.
                            if (diff2 == 0)
                            {
                                throw new FensanixException(Fensanix.Sbo.Logex.Data.FensanixErrors.NotEnoughStockToPerformIssue(s_log, info.ItemCode, info.LocationCode, info.ItemTransactionalInfoKey, info.LogisticUnitIdentKey));
                            }

                            difference -= diff2;
                            // A null second-unit difference stays null through the subtraction.
                            differenceUom2 = differenceUom2 - diff4;
                        }
                    }
                    else if ((info.Difference > 0 && info.CycleCountRegistrationKey != null && info.CycleCountRegistrationKey != 0) ||
                        //or the difference is not counted and the difference is negative
                        (info.Difference < 0 && (info.CycleCountRegistrationKey == null || info.CycleCountRegistrationKey == 0)))
                    {
                        //receipt data to be added
                        if (info.Difference < 0) { info.Difference = info.Difference * -1; }
                        // The receipt branch makes the difference positive on the info object
                        // itself, so the log update at the end sees the positive values.
                        if (info.DifferenceUom2 != null && info.DifferenceUom2 < 0) { info.DifferenceUom2 = info.DifferenceUom2 * -1; }

                        // A receipt line is never split: the whole difference goes in one line.
                        var dslProductionDoc = new DocumentLineInfo();
                        listOfReceiptItems.Add(new KeyValuePair<DocumentLineInfo, CycleCountInventoryItemInfo>(dslProductionDoc, info));

                        dslProductionDoc.BatchNumber1 = info.BatchNumber;
                        dslProductionDoc.BatchNumber2 = info.SecondBatchNumber;
                        dslProductionDoc.BestBeforeDate = info.BestBeforeDate;
                        dslProductionDoc.ItemCode = info.ItemCode;
                        dslProductionDoc.LogisticUnitIdentKey = info.LogisticUnitIdentKey;
                        dslProductionDoc.SSCC = info.SSCC;
                        dslProductionDoc.ItemTransactionalInfoKey = info.ItemTransactionalInfoKey;

                        SetBeasItemVersionIfNeeded(dslProductionDoc, info, itemInfo, allConnectionsProvider, info.BeasItemVersion);

                        // Without a quality status on the line, the default cycle-count status is
                        // mapped to the location.
                        dslProductionDoc.QualityStatusCode = !string.IsNullOrEmpty(info.QualityStatusCode) ? info.QualityStatusCode : prov.GetQualityStatusForLocation(defaultQualityStatusCode, info.LocationCode);
                        dslProductionDoc.QuantityPerUom = 1;
                        dslProductionDoc.Quantity = info.Difference;
                        dslProductionDoc.QuantityUom2 = info.DifferenceUom2;
                        dslProductionDoc.Uom2 = info.Uom2;
                        dslProductionDoc.StorageLocationCode = info.LocationCode;
                        dslProductionDoc.WarehouseCode = wws.SboWarehouseCode;
                        //serial numbers
                        if (itemInfo.HasSAPSerialNumber || itemInfo.HasSerialNumber)
                        {
                            if (info.ListOfSerialNumbers != null && info.ListOfSerialNumbers.Count > 0)
                            {
                                var serialNumbers = senuProv.GetCreateSerialNumberKeyList
                                (
                                    info.ItemCode,
                                    info.ListOfSerialNumbers,
                                    info.ItemTransactionalInfoKey,
                                    true,
                                    true,
                                    info.LogisticUnitIdentKey,
                                    tordeniaWarehouseCode,
                                    false
                                );

                                if (serialNumbers.Count != info.ListOfSerialNumbers.Count)
                                {
                                    foreach (string serial in info.ListOfSerialNumbers)
                                    {
                                        if (!serialNumbers.ContainsKey(serial))
                                        {
                                            throw new FensanixException(Fensanix.Sbo.Logex.Data.FensanixErrors.SerialNumberNotValid(s_log, SboObjectTypes.GoodsIssue, serial, null));
                                        }
                                    }
                                }

                                dslProductionDoc.ListOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();
                                foreach (var serialNumber in serialNumbers)
                                {
                                    dslProductionDoc.ListOfSerialNumbers.Add(serialNumber.Key, serialNumber.Value);
                                }

                                // For a receipt into a logistic unit, the TORDENIA_LUID links of
                                // these serials to that unit are deleted, such as the links
                                // written for surplus serials during lost-and-found counting.
                                if (info.LogisticUnitIdentKey != null)
                                {
                                    foreach (TordeniaSerialNumberLinkToDocument seldLine in seldProv.GetLinkedDocumentSerialNumberObject("TORDENIA_LUID", info.LogisticUnitIdentKey.Value, null))
                                    {
                                        if (serialNumbers.Values.Any(x => x.TordeniaInternalKey == seldLine.SerialKey))
                                        {
                                            seldProv.DeleteBO(seldLine);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (listOfIssuedItems.Count > 0)
                {
                    //production issue
                    try
                    {
                        // AddDocumentLineInfoToBOMBO fills these dictionaries by reference. After
                        // posting, the serial numbers per line are turned into document links.
                        TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> warehouseReasonCodes = new TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>>();
                        TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> serialNumbersByLine = null;
                        TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> exceptionConditionByLine = null;

                        TordeniaXmlProductionIssue prod = new TordeniaXmlProductionIssue();
                        prod.GetNewAddedDocument();
                        foreach (var pair in listOfIssuedItems)
                        {
                            var dim = pair.Key;
                            var inf = pair.Value;
                            TordeniaBOMBODocumentLinesRow lineProduction = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(
                                dim,
                                (int)prod.BO.AdmInfo.Object,
                                prod.BO.Document_Lines,
                                prod.BO.BatchNumbers,
                                prod.BO.SerialNumbers,
                                proIssProv.Connection,
                                null,
                                ref serialNumbersByLine,
                                ref warehouseReasonCodes,
                                ref exceptionConditionByLine);

                            if (allowToSetPriceManually)
                            {
                                // This throws when a manual price is required but the line has
                                // none.
                                if (inf.TotalPrice == null) { throw new FensanixException(FensanixErrors.CycleCountProcessNoPrice(s_log, dim.ItemCode)); }
                                lineProduction.LineTotal = lineProduction.LineTotal + (inf.TotalPrice ?? 0.0);
                            }

                            if (allowToSelectAccount)
                            {
                                lineProduction.AccountCode = accountCodeIssue;
                            }

                            lineProduction.TordeniaBaseType = "TORDENIA_CYCO";
                        }

                        // The document is posted only when at least one line was added.
                        if (prod.BO.Document_Lines.Count > 0)
                        {
                            if (!String.IsNullOrEmpty(comments))
                            {
                                prod.BO.Head.Comments = comments;
                            }
                            // The header is filled just before posting: comments, the issue price
                            // list, and the posting date as both document and tax date.
                            prod.BO.Head.PaymentGroupCode = prov.GetPriceListForCycleCountIssue();
                            prod.BO.Head.DocDate = TordeniaXmlBOHelper.DateAsString(postingDate);
                            prod.BO.Head.TaxDate = TordeniaXmlBOHelper.DateAsString(postingDate);
                            var pdoc = proIssProv.AddProductionIssue(prod, null);

                            AddSerialNumberLinks(seldProv, senuProv, serialNumbersByLine, pdoc);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is written to the console, and throw; rethrows it with its
                        // original stack trace.
                        Console.WriteLine(ex);
                        throw;
                    }
                }

                if (listOfReceiptItems.Count > 0)
                {
                    //production receipt
                    try
                    {
                        TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> warehouseReasonCodes = new TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>>();
                        TordeniaDictionary<int, TordeniaDictionary<string,SerialNumberDetails>> serialNumberByLine = null;
                        TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> exceptionConditionByLine = null;
                        
                        TordeniaXmlProductionReceipt prod = new TordeniaXmlProductionReceipt();
                        prod.GetNewAddedDocument();
                        foreach (var pair in listOfReceiptItems)
                        {

                            var dim = pair.Key;
                            var inf = pair.Value;
                            TordeniaBOMBODocumentLinesRow lineProduction = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(
                                dim,
                                (int)prod.BO.AdmInfo.Object,
                                prod.BO.Document_Lines,
                                prod.BO.BatchNumbers,
                                prod.BO.SerialNumbers,
                                proIssProv.Connection,
                                null,
                                ref serialNumberByLine,
                                ref warehouseReasonCodes,
                                ref exceptionConditionByLine);

                            if (allowToSelectAccount)
                            {
                                lineProduction.AccountCode = accountCodeReceipt;
                            }

                            if (allowToSetPriceManually)
                            {
                                if (inf.TotalPrice == null) { throw new FensanixException(FensanixErrors.CycleCountProcessNoPrice(s_log, dim.ItemCode)); }
                                lineProduction.LineTotal = lineProduction.LineTotal + (inf.TotalPrice ?? 0.0);
                            }

                            lineProduction.TordeniaBaseType = "TORDENIA_CYCO";
                        }

                        if (!String.IsNullOrEmpty(comments))
                        {
                            prod.BO.Head.Comments = comments;
                        }
                        prod.BO.Head.PaymentGroupCode = prov.GetPriceListForCycleCountReceipt();
                        prod.BO.Head.DocDate = TordeniaXmlBOHelper.DateAsString(postingDate);
                        prod.BO.Head.TaxDate = TordeniaXmlBOHelper.DateAsString(postingDate);
                        var pdoc = proRcpProv.AddProductionReceipt(prod, null);
                        AddSerialNumberLinks(seldProv, senuProv, serialNumberByLine, pdoc);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        throw;
                    }
                }

                // Registrations are removed only after both documents have been posted, so a
                // failed posting leaves them for another attempt.
                ccrProv.RemoveRegistrations(seldKeyList);

                // The sorted list is passed with the changes made above, including receipt
                // differences made positive.
                new TordeniaCycleCountLogProvider(Connection).UpdateLogsAfterProcessingCycleCount(listOfItemsToUpdate);

                scope.Complete();
            }

        }

        /// <summary>
        /// Writes one link per serial number and document line, using the posted document's entry
        /// and type, and then reports the distinct serial numbers as added to that document in one
        /// call. A null or empty dictionary writes nothing.
        /// </summary>
        public static void AddSerialNumberLinks(TordeniaSerialNumberLinkToDocumentProvider seldProv, TordeniaSerialNumberProvider senuProv, TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum, DocumentRef docRef)
        {
            if (listOfSerialNumbersByLineNum != null && listOfSerialNumbersByLineNum.Count > 0)
            {
                Collection<string> distNumbers = new Collection<string>();
                foreach (int key in listOfSerialNumbersByLineNum.Keys)
                {
                    foreach (string dn in listOfSerialNumbersByLineNum[key].Keys)
                    {
                        using (TordeniaSerialNumberLinkToDocument bo = seldProv.GetNewBO())
                        {
                            bo.BaseEntry = docRef.DocEntry;
                            bo.BaseLine = key;
                            bo.BaseType = docRef.DocType;

                            bo.SerialKey = listOfSerialNumbersByLineNum[key][dn].TordeniaInternalKey;
                            seldProv.AddBO(bo);

                            if (!distNumbers.Contains(dn))
                            {
                                distNumbers.Add(dn);
                            }
                        }
                    }
                }

                // Serials that appear on several lines get a link per line but are reported only
                // once.
                senuProv.SerialNumbersAdded(distNumbers, docRef);
            }
        }
        #endregion

        /// <summary>
        /// Robot entry point that selects locations of every category, flagging only those whose
        /// count requirements are met, and passes no job name.
        /// </summary>
        public void PerformCycleCountRobot(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            CycleCountSelectLocationInfo info = new CycleCountSelectLocationInfo()
            {
                PickLocations = true,
                NonPickLocations = true,
                ReceptionDock = true,
                ShippingDock = true,
                ProductionLines = true,
                OnlyWhenRequirementsAreMet = true
            };

            SelectLocationsToCount(parameters, info);
        }
    }
}
