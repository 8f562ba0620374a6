/*
 * Stores and looks up logistic units, each a record with an integer internal key (LUID) and an
 * SSCC code. It creates units from a given SSCC or from a newly generated one, and refuses one
 * whose SSCC a lookup query already finds. It resolves LUIDs from SSCCs, with a fallback to a
 * master unit, and SSCCs from LUIDs. It also copies a unit's pick-list lines into link records for
 * loading and checks master/sub-unit relations. Most methods with more than one step run inside a
 * scope from TordeniaDbConnection.GetNewTransactionScope and call Complete only as their last
 * step, so an exception leaves the scope uncompleted. Every query uses this.Connection, which must
 * be set before any method here is called.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Transactions;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaLogisticUnitIDProvider : TordeniaDataInternalKeyProvider<TordeniaLogisticUnitID>
    {
        /// <summary>
        /// One static logger for the class, shared by all instances; it is passed into the query
        /// helper and the error factories so their messages are logged under this type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Leaves Connection unassigned, so the caller must set it before calling any query or
        /// create method.
        /// </summary>
        public TordeniaLogisticUnitIDProvider()
        {
        }

        public TordeniaLogisticUnitIDProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// Sets the defaults for a new unit: not generated by the system and counted as a full
        /// pallet. Callers that create units still set both flags themselves before adding.
        /// </summary>
        public override TordeniaLogisticUnitID GetNewBO()
        {
            TordeniaLogisticUnitID bo = base.GetNewBO();

            bo.IsGenerated = false;
            bo.IsFullPallet = true;

            return bo;
        }

        /// <summary>
        /// Registers an SSCC that came from outside and returns the new key. A bad checksum is
        /// rejected only when the barcode controller check says GS1 barcodes are in use; otherwise
        /// the unit is stored anyway with SsccType None. If CheckValidNewLuid finds any existing
        /// row for the SSCC, it throws instead of creating a duplicate. This method opens no
        /// transaction of its own; GetCreateLUID wraps it together with its lookup.
        /// </summary>
        public int NewLogisticUnitID(string sscc, string supplierPalletNumber = null)
        {
            var gs1Provider = new TordeniaBarcodeProvider(this.Connection);

            var isGS1BarCodeController = gs1Provider.IsGS1BarCodeController();
            TordeniaLogisticUnitSsccType ssccType = TordeniaLogisticUnitSsccType.Sscc;

            if (!TordeniaSSCCProvider.IsValidChecksumSSCC(sscc))
            {
                if (isGS1BarCodeController)
                {
                    throw new FensanixException(FensanixErrors.InvalidChecksumSSCC(s_log, sscc));
                }

                ssccType = TordeniaLogisticUnitSsccType.None;
            }

            int luid;
            // Passing null as the storage location means no location is left out of the duplicate
            // check.
            if (this.CheckValidNewLuid(sscc, null))
            {
                using (var luidObj = this.GetNewBO())
                {
                    luidObj.SSCC = sscc;
                    luidObj.IsGenerated = false;
                    luidObj.IsFullPallet = true;
                    luidObj.SupplierLogisticUnitID = supplierPalletNumber;
                    luidObj.SsccType = ssccType;

                    this.AddBO(luidObj);

                    // The key is read after AddBO and before the using block disposes the object.
                    luid = luidObj.InternalKey;
                }
            }
            else
            {
                throw new FensanixException(FensanixErrors.SSCCAlreadyExistsInSystem(s_log, sscc));
            }

            return luid;
        }

        /// <summary>
        /// Same as GenerateNewLogisticUnitSSCC, but the generated SSCC is thrown away and only the
        /// key is returned.
        /// </summary>
        public int GenerateNewLogisticUnit(String supplierPalletNumber = null)
        {
            string sscc;
            return this.GenerateNewLogisticUnitSSCC(supplierPalletNumber, out sscc);
        }

        /// <summary>
        /// Creates a unit with a system-generated SSCC inside one transaction scope, so the new
        /// number and the insert succeed or fail together. The out parameter stays null if anything
        /// throws before the insert.
        /// </summary>
        public int GenerateNewLogisticUnitSSCC(String supplierPalletNumber, out string sscc)
        {
            sscc = null;

            int luid;
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaLogisticUnitID luidObj = this.GetNewBO())
                {
                    // Draws new SSCCs until CheckValidNewLuid finds no existing row for one. The
                    // loop has no retry limit, so it ends only when the allocator returns an
                    // unused code. The supplier number is set again on each pass but does not
                    // change.
                    do
                    {
                        luidObj.SSCC = GenerateNewSSCC();
                        luidObj.SupplierLogisticUnitID = supplierPalletNumber;
                    } while (!this.CheckValidNewLuid(luidObj.SSCC, null));

                    sscc = luidObj.SSCC;
                    luidObj.IsGenerated = true;
                    luidObj.IsFullPallet = true;
                    luidObj.SsccType = TordeniaLogisticUnitSsccType.Sscc;

                    this.AddBO(luidObj);

                    luid = luidObj.InternalKey;
                }
                ts.Complete();
            }

            return luid;
        }

        /// <summary>
        /// Builds a fresh SSCC allocator on the same connection on each call, so each call of the
        /// loop above asks it for a new number.
        /// </summary>
        private string GenerateNewSSCC()
        {
            var ssccAllocProvider = new TordeniaSSCCProvider(this.Connection);

            return ssccAllocProvider.GetNewSSCC();
        }

        /// <summary>
        /// Returns true only when the lookup query returns zero rows; any match, for example two
        /// rows, makes the SSCC invalid. ignoreStorageLocationCode is handed to the query builder,
        /// which decides how that location is left out.
        /// </summary>
        public bool CheckValidNewLuid(string sscc, string ignoreStorageLocationCode = null)
        {
            s_log.DebugFormat("Checking if sscc '{0}' is valid", sscc);

            string queryGetLUIDBySSCC = SboCommands.GetQueryGetLUIDBySSCC(sscc, ignoreStorageLocationCode, this.Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryGetLUIDBySSCC, this.Connection))
            {
                int recordCount = rs.RecordCount;

                if (recordCount == 0)
                {
                    s_log.DebugFormat("The sscc '{0}' is valid. Is it not stored on other storage locations", sscc);
                    return true;
                }

                s_log.DebugFormat("'{0}' times sscc '{1}' found. SSCC is not valid. It is stored on other storage locations", recordCount, sscc);
                return false;
            }
        }

        public int GetLUIDBySSCC(string sscc)
        {
            return this.GetLUIDBySSCC(sscc, true);
        }

        public int GetLUIDBySSCCOrderBy(string sscc, bool checkInventory, string orderBy)
        {
            string logisticCarrierCode;

            return this.GetLUIDBySSCCOrderBy(sscc, checkInventory, orderBy, out logisticCarrierCode);
        }

        /// <summary>
        /// Resolves an SSCC in two stages. The first query returns LogUnitIdentKey. If it returns
        /// nothing, a second query returns the master unit's key (MasterLUID). It returns 0 when
        /// neither finds the SSCC, and GetCreateLUID relies on that value. logisticCarrierCode
        /// stays null unless a row is found.
        /// </summary>
        public int GetLUIDBySSCCOrderBy(string sscc, bool checkInventory, string orderBy, out string logisticCarrierCode)
        {
            s_log.DebugFormat("Getting luid by sscc '{0}'", sscc);

            logisticCarrierCode = null;
            // With checkInventory true the inventory-based query is used and orderBy is ignored.
            // Only the no-stock query takes the ordering.
            string queryGetLUIDBySSCC = checkInventory ? SboCommands.GetQueryGetLUIDBySSCC(sscc, null, this.Connection.DbTool) : SboCommands.GetQueryGetLUIDBySSCCNoStock(sscc, orderBy, this.Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryGetLUIDBySSCC, this.Connection))
            {
                int recordCount = rs.RecordCount;

                if (recordCount == 0)
                {
                    s_log.DebugFormat("The sscc '{0}' is not found.", sscc);
                }
                else
                {
                    s_log.DebugFormat("'{0}' times sscc '{1}' found.", recordCount, sscc);

                    // When several rows match, the last row in the query's ordering is the one
                    // returned, so the ordering passed in decides which unit wins.
                    rs.MoveLast();

                    logisticCarrierCode = rs.GetTypedValue<string>("LogisticCarrierCode");
                    return (int)rs["LogUnitIdentKey"];
                }
            }

            // Reached only when the first query returned no rows.
            queryGetLUIDBySSCC = SboCommands.GetQueryGetMasterLUIDBySSCC(sscc, this.Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryGetLUIDBySSCC, this.Connection))
            {
                int recordCount = rs.RecordCount;

                if (recordCount == 0)
                {
                    s_log.DebugFormat("The sscc '{0}' is not found.", sscc);
                    return 0;
                }

                s_log.DebugFormat("'{0}' times sscc '{1}' found.", recordCount, sscc);

                rs.MoveLast();

                logisticCarrierCode = rs.GetTypedValue<string>("LogisticCarrierCode");
                return (int)rs["MasterLUID"];
            }
        }

        /// <summary>
        /// Orders the matches by InternalKey descending, with the column name escaped for the
        /// connection's SQL dialect.
        /// </summary>
        public int GetLUIDBySSCC(string sscc, bool checkInventory)
        {
            string orderBy = SqlCommandHelper.EscapeColumnName("InternalKey") + " DESC";
            return this.GetLUIDBySSCCOrderBy(sscc, checkInventory, orderBy);
        }

        public int GetLUIDBySSCC(string sscc, bool checkInventory, out string logisticCarrierCode)
        {
            string orderBy = SqlCommandHelper.EscapeColumnName("InternalKey") + " DESC";
            return this.GetLUIDBySSCCOrderBy(sscc, checkInventory, orderBy, out logisticCarrierCode);
        }

        /// <summary>
        /// Maps each returned InternalKey to its SSCC by reading the rows until EoF. LUIDs the
        /// query does not return are simply absent from the result.
        /// </summary>
        public TordeniaDictionary<int, string> GetSSCCByLUIDs(List<int> luids)
        {
            var result = new TordeniaDictionary<int, string>();
            string query = SboCommands.GetQueryGetSSCCByLUIDs(luids, this.Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                while (!rs.EoF)
                {
                    result.Add(rs.GetTypedValue<int>("InternalKey"), rs.GetTypedValue<string>("SSCC"));
                    rs.MoveNext();
                }
            }
            return result;
        }
        /// <summary>
        /// Returns null when no row exists. Otherwise it reads SSCC from the current, first row
        /// without moving the recordset.
        /// </summary>
        private string GetSSCCByLUIDInternal(int luid)
        {
            s_log.DebugFormat("Getting sscc by luid '{0}'", luid);

            string queryGetSSCCByLUID = SboCommands.GetQueryGetSSCCByLUID(luid, this.Connection.DbCultureInfo);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryGetSSCCByLUID, this.Connection))
            {
                if (rs.RecordCount == 0)
                {
                    s_log.DebugFormat("The sscc for luid '{0}' is not found.", luid);
                    return null;
                }

                return rs.GetTypedValue<string>("SSCC");
            }
        }

        public string GetSSCCByLUID(int luid)
        {
            return this.GetSSCCByLUIDInternal(luid);
        }

        /// <summary>
        /// Returns null when nothing matches. With several matches it takes LogUnitIdentKey from
        /// the last row, as the SSCC lookup does. bestBeforeDate is passed through as given, null
        /// included.
        /// </summary>
        public int? GetLUIDBySupplierPalletNumber(string supplierPalletNumber, string itemCode, string batchNumber, DateTime? bestBeforeDate = null)
        {
            s_log.DebugFormat("Getting luid by supplier pallet number '{0}'", supplierPalletNumber);

            string queryGetLUIDBySupplier = SboCommands.GetQueryGetLUIDBySupplierPalletNumber(supplierPalletNumber, itemCode, batchNumber, bestBeforeDate, null, this.Connection.DbCultureInfo);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryGetLUIDBySupplier, this.Connection))
            {
                int recordCount = rs.RecordCount;

                if (recordCount == 0)
                {
                    s_log.DebugFormat("The supplier pallet number '{0}' is not found.", supplierPalletNumber);
                    return null;
                }

                s_log.DebugFormat("'{0}' times supplier pallet number '{1}' found.", recordCount, supplierPalletNumber);

                rs.MoveLast();

                return (int)rs["LogUnitIdentKey"];
            }
        }

        /// <summary>
        /// Returns true when the query for this unit returns more than one row. A single row or
        /// none gives false.
        /// </summary>
        public bool AreThereDifferentItemsOnLogisticUnit(int logisticUnitIdentKey)
        {
            using (ISboRecordset rs = this.GetViewProvider().RunQuery(SboCommands.GetQueryGetDifferentItemsOnLogisticUnit(logisticUnitIdentKey, this.Connection.DbCultureInfo)))
            {
                return rs.RecordCount > 1;
            }
        }

        /// <summary>
        /// Loads every unit that the shipping query returns for the given pick lists, route and
        /// wave. Rows with a null LUID are skipped. Each remaining unit is loaded by
        /// LoadLogisticUnit and added to the returned list in the query's order, repeats included.
        /// The non-inventory pick-list items are then loaded, and the outer scope is completed only
        /// after both steps succeed.
        /// </summary>
        public List<int> LoadAllLogisticUnits(Collection<int> picklistEntries, int? routeKey, int? waveKey)
        {
            var luids = new List<int>();
            using (System.Transactions.TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                string queryGetLogisticUnits = SboCommands.GetSSCCsToShip(routeKey, picklistEntries, waveKey, null, null, null, null, null, this.Connection.DbCultureInfo);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryGetLogisticUnits, this.Connection))
                {
                    while (!rs.EoF)
                    {
                        int? luid = rs.GetTypedValue<int?>("LUID");

                        if (luid.HasValue)
                        {
                            this.LoadLogisticUnit(luid.Value);
                            luids.Add(luid.Value);
                        }

                        rs.MoveNext();
                    }
                }

                var pickListProvider = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(this.Connection);
                pickListProvider.LoadAllNonInventoryItems(picklistEntries);

                ts.Complete();
            }
            return luids;
        }

        /// <summary>
        /// Creates one link record per pick-list row found for the unit. Each record carries the
        /// row's full quantity, the second unit-of-measure quantity and the quantity per unit of
        /// measure. The sales delivery note line fields are set to null. All inserts share one
        /// transaction scope, so an exception on any row leaves it uncompleted.
        /// </summary>
        public void LoadLogisticUnit(int logUnitIdentKey)
        {
            using (System.Transactions.TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                var sdnLineLinkPickLineProvider = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(this.Connection);
                var commandProvider = new TordeniaCommandProviderInternal(this.Connection);

                string queryGetPickList = SboCommands.GetQueryGetPickListFromLUID(logUnitIdentKey, null, null, null, null, false, this.Connection.DbTool);

                using (ISboRecordset rs = commandProvider.RunQuery(queryGetPickList))
                {
                    while (!rs.EoF)
                    {
                        using (TordeniaLinkSalesDeliveryNoteLinePickListLine linkBo = sdnLineLinkPickLineProvider.GetNewBO())
                        {
                            linkBo.PickListLineDocEntry = Convert.ToInt32(rs["PickListDocEntry"]);
                            linkBo.PickListLineLineNum = rs.GetTypedValue<int?>("PickListLineNum");
                            linkBo.MoveLineDocEntry = Convert.ToInt32(rs["MoveDocEntry"]);
                            linkBo.MoveLineLineNum = Convert.ToInt32(rs["MoveLineNum"]);
                            linkBo.SalesDeliveryNoteLineDocEntry = null;
                            linkBo.SalesDeliveryNoteLineLineNum = null;
                            linkBo.Quantity = Convert.ToDouble(rs["Quantity"]);
                            linkBo.QuantityUom2 = rs.GetTypedValue<double?>("QuantityUom2");
                            linkBo.QuantityPerUom = rs.GetTypedValue<double>("QuantityPerUom");

                            sdnLineLinkPickLineProvider.AddBO(linkBo);
                        }

                        rs.MoveNext();
                    }
                }

                ts.Complete();
            }
        }

        /// <summary>
        /// Loads part of a unit: the query is narrowed to one pick-list/move line, and only its
        /// first row is used. If no row matches, nothing is added and no error is raised. Asking
        /// for more than the quantity on the unit throws before anything is added.
        /// </summary>
        public void LoadLogisticUnitPart(int luid, int pickListDocEntry, int? pickListLineNum, int moveDocEntry, int moveLineNum, double quantity)
        {
            using (System.Transactions.TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                var sdnLineLinkPickLineProvider = new TordeniaLinkSalesDeliveryNoteLinePickListLineProvider(this.Connection);
                var commandProvider = new TordeniaCommandProviderInternal(this.Connection);

                string queryGetPickList = SboCommands.GetQueryGetPickListFromLUID(luid, pickListDocEntry, pickListLineNum, moveDocEntry, moveLineNum, true, this.Connection.DbTool);

                using (ISboRecordset rs = commandProvider.RunQuery(queryGetPickList))
                {
                    if (!rs.EoF)
                    {
                        using (TordeniaLinkSalesDeliveryNoteLinePickListLine linkBo = sdnLineLinkPickLineProvider.GetNewBO())
                        {
                            linkBo.PickListLineDocEntry = Convert.ToInt32(rs["PickListDocEntry"]);
                            linkBo.PickListLineLineNum = rs.GetTypedValue<int?>("PickListLineNum");
                            linkBo.MoveLineDocEntry = Convert.ToInt32(rs["MoveDocEntry"]);
                            linkBo.MoveLineLineNum = Convert.ToInt32(rs["MoveLineNum"]);
                            linkBo.SalesDeliveryNoteLineDocEntry = null;
                            linkBo.SalesDeliveryNoteLineLineNum = null;

                            double quantityOnLUID = Convert.ToDouble(rs["Quantity"]);
                            if (quantity > quantityOnLUID)
                            {
                                throw new FensanixException(FensanixErrors.LoadingMoreThanWhatIsAllowed(s_log, luid, linkBo.PickListLineDocEntry, quantity, quantityOnLUID));
                            }
                            linkBo.Quantity = quantity;

                            double? quantityUom2OnLUID = rs.GetTypedValue<double?>("QuantityUom2");

                            if (quantityUom2OnLUID.HasValue)
                            {
                                // The second quantity is scaled in the same ratio as the loaded
                                // part. For example, with 40 on the unit, 8 in the second unit of
                                // measure and a load of 10, the result is 8 × (10 / 40) = 2.
                                linkBo.QuantityUom2 = quantityUom2OnLUID * (quantity / quantityOnLUID);
                            }
                            else
                            {
                                linkBo.QuantityUom2 = null;
                            }
                            linkBo.QuantityPerUom = rs.GetTypedValue<double>("QuantityPerUom");

                            sdnLineLinkPickLineProvider.AddBO(linkBo);
                        }
                    }
                }

                ts.Complete();
            }
        }

        /// <summary>
        /// Updates the full pallet flag to false for each logistic unit in the provided collection.
        /// </summary>
        public void SetFullPalletToFalse(Collection<int> listOfLUIDs)
        {
            // A null or empty collection does nothing. Otherwise every listed unit is updated by a
            // single statement.
            if (listOfLUIDs != null && listOfLUIDs.Count > 0)
            {
                var query = SboCommands.GetQueryUpdateFullPalletFlag(listOfLUIDs, this.Connection.DbCultureInfo);
                this.Connection.CreateCommand(query).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Gets the LUID by SSCC from the local data. If there is no LUID the new one will be created.
        /// </summary>
        public int GetCreateLUID(string sscc, string supplierPalletNumber = null)
        {
            // Checks inventory when looking up an existing unit.
            return this.GetCreateLUID(sscc, supplierPalletNumber, true);
        }

        /// <summary>
        /// Gets the LUID by SSCC from the local data. If there is no LUID the new one will be created.
        /// </summary>
        public int GetCreateLUID(string sscc, string supplierPalletNumber, bool checkInventoryForExistingLUID)
        {
            // Runs the lookup and the create in one transaction scope, so a new unit is added only
            // when the lookup returned 0. With the inventory check on, the lookup's first query
            // uses the same query builder as the duplicate check in NewLogisticUnitID. If the SSCC
            // resolves only to a master unit, that master key is returned and nothing is created.
            int luid;

            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                luid = this.GetLUIDBySSCC(sscc, checkInventoryForExistingLUID);

                if (luid == 0)
                {
                    luid = this.NewLogisticUnitID(sscc, supplierPalletNumber);
                }
                ts.Complete();
            }

            return luid;
        }

        ////////// MASTER LUID /////////////

        public bool CheckIfLuidIsValidMasterLuid(int masterLuid, bool throwError)
        {
            Collection<FensanixError> errors = this.ValidateMasterLuid(masterLuid);
            if (throwError && errors != null && errors.Count > 0)
            {
                throw new FensanixException(errors[0]);
            }
            return errors == null || errors.Count == 0;
        }

        public bool CheckIfLuidIsValidMasterLuid(int masterLuid)
        {
            return this.CheckIfLuidIsValidMasterLuid(masterLuid, true);
        }

        /// <summary>
        /// Collects every reason the unit cannot serve as a master. One error is added for each row
        /// where the unit is listed among its own sub-units, and one more if the unit holds stock.
        /// Returns null rather than an empty collection when nothing failed.
        /// </summary>
        public Collection<FensanixError> ValidateMasterLuid(int masterLuid)
        {
            var errors = new Collection<FensanixError>();

            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                var inventoryProvider = new TordeniaInventoryProvider(Connection);

                string query = SboCommands.GetLuidsOnMasterLuid(masterLuid, this.Connection.DbCultureInfo);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    while (!rs.EoF)
                    {
                        if (masterLuid == rs.GetTypedValue<int>("LUID"))
                        {
                            errors.Add(FensanixErrors.CannotUseSubLuidAsMasterLuid(s_log, masterLuid, this.GetSSCCByLUID(masterLuid)));
                        }

                        rs.MoveNext();
                    }
                }

                using (TordeniaInventoryView inventoryView = inventoryProvider.GetProductsOnSSCC(masterLuid))
                {
                    if (inventoryView.RecordCount > 0)
                    {
                        errors.Add(FensanixErrors.CannotUseLuidWithStockAsMasterLuid(s_log, masterLuid, this.GetSSCCByLUID(masterLuid)));
                    }
                }

                ts.Complete();
            }

            if (errors.Count != 0)
            {
                return errors;
            }
            return null;
        }

        /// <summary>
        /// True when the master-check query returns at least one row for the key.
        /// </summary>
        public bool CheckIsLuidMasterLogisticUnit(int luid)
        {
            bool result = false;

            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                string query = SboCommands.CheckIfLuidIsMasterLuid(luid, this.Connection.DbCultureInfo);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    if (rs.RecordCount > 0)
                    {
                        result = true;
                    }
                }

                ts.Complete();
            }

            return result;
        }

        /// <summary>
        /// Looks the SSCC up with the inventory check on, using a second provider on the same
        /// connection. If the SSCC is not found, key 0 is passed on to the master check.
        /// </summary>
        public bool CheckIsSSCCMasterLogisticUnit(string sscc)
        {
            var tordeniaLogisticUnitProvider = new TordeniaLogisticUnitIDProvider(Connection);

            int acceptedLUID = tordeniaLogisticUnitProvider.GetLUIDBySSCC(sscc);

            return this.CheckIsLuidMasterLogisticUnit(acceptedLUID);
        }

        /// <summary>
        /// Looks the SSCC up without the inventory check. The out value is never null here: it is 0
        /// when the SSCC is not found, and that 0 is what gets checked.
        /// </summary>
        public bool CheckIsSSCCMasterLogisticUnit(string sscc, out int? luid)
        {
            var tordeniaLogisticUnitProvider = new TordeniaLogisticUnitIDProvider(Connection);

            luid = tordeniaLogisticUnitProvider.GetLUIDBySSCC(sscc, false);

            return this.CheckIsLuidMasterLogisticUnit(luid.Value);
        }

        public bool CheckIsLuidsInInventory(Collection<int> luids)
        {
            bool result = false;

            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                string query = SboCommands.CheckIsLuidsInInventory(luids, this.Connection.DbCultureInfo);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    if (rs.RecordCount > 0)
                    {
                        result = true;
                    }
                }

                ts.Complete();
            }

            return result;
        }

        /// <summary>
        /// luid must have a value; .Value throws InvalidOperationException on null. When the query
        /// returns the same LUID twice, the first SSCC seen is kept.
        /// </summary>
        public TordeniaDictionary<int?, string> GetSubLuidsOnMasterLuid(int? luid, bool onlyGetLUIDWithoutLogCarrier)
        {
            var result = new TordeniaDictionary<int?, string>();

            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                string query = SboCommands.GetLuidsOnMasterLuid(luid.Value, onlyGetLUIDWithoutLogCarrier, this.Connection.DbCultureInfo);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    while (!rs.EoF)
                    {
                        if (!result.ContainsKey(Convertor.ConvertToInt32Nullable(rs["LUID"])))
                        {
                            result.Add(Convertor.ConvertToInt32Nullable(rs["LUID"]), rs["SSCC"].ToString());
                        }
                        rs.MoveNext();
                    }
                }

                ts.Complete();
            }

            return result;
        }

        public TordeniaDictionary<int?, string> GetSubLuidsOnMasterLuid(int? luid)
        {
            return this.GetSubLuidsOnMasterLuid(luid, false);
        }

        /// <summary>
        /// Resolves an SSCC scanned as a master pallet and returns its key, along with the storage
        /// location where it was found. An SSCC the info query already lists throws at once. If the
        /// SSCC belongs to a master unit and one of its sub-units is in stock, the master of that
        /// sub-unit is returned with its location. Otherwise the SSCC's own unit is fetched or
        /// created and storLoc stays null. The steps run in separate transaction scopes, not as one
        /// unit.
        /// </summary>
        public int? GetCreateMasterSSCC(string sscc, out string storLoc)
        {
            storLoc = null;

            int? luid;

            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                string query = SboCommands.GetSSCCInfo(sscc, this.Connection.DbCultureInfo);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    if (rs.RecordCount > 0)
                    {
                        // The throw happens inside the scope, so Complete is never called for it.
                        throw new FensanixException("SSCC " + sscc + " is already in the inventory");
                    }
                }

                ts.Complete();
            }

            if (this.CheckIsSSCCMasterLogisticUnit(sscc, out luid))
            {
                var luids = new Collection<int>();

                // Assumes every sub-unit key is non-null; .Value throws on a null key.
                foreach (int? subLuid in this.GetSubLuidsOnMasterLuid(luid).Keys)
                {
                    luids.Add(subLuid.Value);
                }

                int? luidOnStorLoc = null;

                using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    string query = SboCommands.CheckIsLuidsInInventory(luids, this.Connection.DbCultureInfo);

                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                    {
                        if (rs.RecordCount > 0)
                        {
                            // Only the first stocked sub-unit gives the location and the unit used
                            // below.
                            rs.MoveFirst();
                            storLoc = rs.GetTypedValue<string>("StorLocCode");
                            luidOnStorLoc = rs.GetTypedValue<int?>("LogUnitIdentKey");
                        }
                    }

                    ts.Complete();
                }

                if (luidOnStorLoc.HasValue)
                {
                    using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        string query = SboCommands.GetMasterLuidOnLuid(luidOnStorLoc, this.Connection.DbCultureInfo);

                        using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                        {
                            if (rs.RecordCount > 0)
                            {
                                rs.MoveFirst();
                                // luid is replaced only when the query returns a master. Otherwise
                                // it keeps the key that the master check found.
                                luid = rs.GetTypedValue<int?>("MasterLUID");
                            }
                        }

                        ts.Complete();
                    }
                }
                else
                {
                    luid = this.GetCreateLUID(sscc, null);
                    storLoc = null;
                }
            }
            else
            {
                luid = this.GetCreateLUID(sscc, null);
            }

            return luid;
        }

        /// <summary>
        /// Maps each found SSCC to its internal key. The first row for an SSCC wins, and SSCCs with
        /// no unit are left out of the result.
        /// </summary>
        public TordeniaDictionary<string, int?> GetLuidsOfListOfSSCC(List<string> listOfSSCC)
        {
            var result = new TordeniaDictionary<string, int?>();

            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                string query = SboCommands.GetLuidsOfListOfSSCC(listOfSSCC, this.Connection.DbTool);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    while (!rs.EoF)
                    {
                        if (!result.ContainsKey(rs["SSCC"].ToString()))
                        {
                            result.Add(rs["SSCC"].ToString(), Convertor.ConvertToInt32Nullable(rs["InternalKey"]));
                        }
                        rs.MoveNext();
                    }
                }

                ts.Complete();
            }

            return result;
        }

        /// <summary>
        /// Loads the unit and writes only when the shipping type really changes, comparing as
        /// nullable ints. For example, null to 3 triggers an update, while null to null or 3 to 3
        /// does not.
        /// </summary>
        public void UpdateShippingTypeOnLUID(int luid, int? shippingType)
        {
            var luidBo = GetBO(luid);

            if (luidBo.ShippingType != shippingType)
            {
                luidBo.ShippingType = shippingType;

                this.UpdateBO(luidBo, false, false);
            }
        }
    }
}
