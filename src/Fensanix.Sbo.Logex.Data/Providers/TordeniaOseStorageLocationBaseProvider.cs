/*
 * Provides data access for storage-location business objects, where each one pairs a base record
 * with a separate general record (OseStorageLocation) kept under the same code. Add, update and
 * delete each run in one transaction scope. Within that scope they write, update or remove the
 * general record, refresh the disallowed-for-picking location cache and keep cycle-count logs in
 * step with NeedsToBeCounted. Validation adds to the base provider's checks: the general record
 * must be present, codes and warehouses must agree, and deletion or deactivation is refused while
 * other records still reference the location. Two overloads of CanItemBeStoredOnStorageLocation
 * decide whether an item may be placed on a location, based on whether it is active, whether it is
 * empty and whether zone types match.
 */
namespace Fensanix.Sbo.Logex.Data.Providers
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Reflection;
    using System.Transactions;
    using Foundation;
    using Foundation.Data.DbClient;
    using Foundation.Data.Sbo;
    using Foundation.Data.Sbo.BusinessObjects;
    using Foundation.Data.Sbo.Providers;
    using Foundation.Data.Sbo.Utilities;
    using Foundation.Diagnostics;
    using Foundation.Utilities;
    using BusinessObjects;
    using DataObjects;
    using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;
    using Validate = Fensanix.Foundation.Data.Sbo.Validate;

    /// <summary>
    /// The Provider which handles the data access of the <see cref="TordeniaOseStorageLocationBase"/> BusinessObject.
    /// </summary>
    public abstract class TordeniaOseStorageLocationBaseProvider<T> : TordeniaOseBaseProvider<T>, ITordeniaStorageLocationProvider
        where T : TordeniaOseStorageLocationBase, new()
    {
        /// <summary>
        /// Logger passed to every FensanixErrors factory in this class and used for the debug
        /// messages that explain why an item is refused for a location.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaOseStorageLocationBaseProvider{T}"/> class.
        /// </summary>
        protected TordeniaOseStorageLocationBaseProvider()
        {
        }

        /// <summary>
        /// Adds a new instance of type T BusinessObject to the database.
        /// </summary>
        /// <param name="bo">The instance of type T BusinessObject to add.</param>
        /// <returns>
        /// The unique key of the BusinessObject instance.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown when parameter is null.</exception>
        /// <exception cref="FensanixException">Thrown when status of BusinessObject is not OK.</exception>
        public override string AddBO(T bo)
        {
            // Declared outside the using block so the key returned by base.AddBO can still be
            // returned after the scope is disposed.
            string boKey;

            // All steps share one scope: the base add (whose BeforeBaseAdding hook also writes the
            // general record), the picking-cache rebuild and the optional cycle-count log.
            // Complete is reached only if none of them throws.
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                boKey = base.AddBO(bo);
                // The picking cache is rebuilt once the location's own row exists, because that
                // row may name locations that may not be picked from (a line's input location).
                var startupProvider = new TordeniaStartUpProvider(this.Connection);
                startupProvider.CacheDisallowedLocationsForPicking();

                // A location created with NeedsToBeCounted set gets a cycle-count log entry for
                // its code straight away. Locations without the flag get no log on creation.
                if (bo.NeedsToBeCounted)
                {
                    var tordeniaCycleCountLogProvider = new TordeniaCycleCountLogProvider(this.Connection);
                    tordeniaCycleCountLogProvider.AddLogForLocationsIfNeeded(
                        new[] { bo.Code }, true);
                }

                transactionScope.Complete();
            }

            return boKey;
        }

        /// <summary>
        /// Hook for doing something before a BusinessObject is added.
        /// </summary>
        /// <param name="bo">The BusinessObject.</param>
        protected override void BeforeBaseAdding(T bo)
        {
            // The general record is written before the base add. It runs inside the caller's
            // transaction scope, so a failed add also discards it.
            base.BeforeBaseAdding(bo);
            this.AddOseStorageLocationToTable(bo);
        }

        /// <summary>
        /// Adds OOseStorageLocation BO to table.
        /// </summary>
        /// <param name="bo">The BusinessObject.</param>
        private void AddOseStorageLocationToTable(T bo)
        {
            // Requires the general record on bo.OseStorageLocation, which GetNewBO attaches. If it
            // is null, a FensanixException carrying the location code is thrown, so the add never
            // ends up writing only the base record.
            var provider = new TordeniaOseStorageLocationGeneralProvider(this.Connection);
            var oseStorageLocation = bo.OseStorageLocation;
            if (oseStorageLocation == null)
            {
                throw new FensanixException(FensanixErrors.OseStorageLocationNotFoundWithCode(s_log, bo.Code));
            }

            provider.AddBO(oseStorageLocation);
        }

        /// <summary>
        /// Gets an empty BusinessObject with default values.
        /// </summary>
        /// <returns>
        /// Empty BusinessObject.
        /// </returns>
        public override T GetNewBO()
        {
            // The base BO is created first; the general record is then attached to it.
            var bo = base.GetNewBO();

            // Every BO created here starts with a fresh general record from the general provider,
            // so the null checks in IsNewBOValid, CheckBO and AddOseStorageLocationToTable pass.
            // CheckBO still requires that record's Code to equal bo.Code.
            var ome = new TordeniaOseStorageLocationGeneralProvider(this.Connection).GetNewBO();
            bo.OseStorageLocation = ome;

            return bo;
        }

        /// <summary>
        /// Gets existing BusinessObject.
        /// </summary>
        /// <param name="key">The unique key of the BusinessObject.</param>
        /// <param name="updateLock">True, if record should be locked for update.</param>
        /// <returns>
        /// Existing BusinessObject.
        /// </returns>
        public override T GetBO(string key, bool updateLock)
        {
            var bo = base.GetBO(key, updateLock);
            // A location that does not exist in the base table is reported as null rather than as
            // an error.
            if (bo == null)
            {
                return null;
            }

            // The general record is looked up with the same key. A base record found without its
            // general record is treated as inconsistent data and throws instead of returning a
            // half-filled BO.
            var ome = new TordeniaOseStorageLocationGeneralProvider(this.Connection).GetBO(key);
            if (ome == null)
            {
                throw new FensanixException(FensanixErrors.OseStorageLocationNotFoundWithCode(s_log, key));
            }

            bo.OseStorageLocation = ome;

            return bo;
        }

        /// <summary>
        /// Updates an existing BusinessObject.
        /// </summary>
        /// <param name="bo">The BusinessObject.</param>
        /// <param name="onlyUpdateHeader">If true only the header of the instance of type T BusinessObject 
        /// will be updated in the DB.</param>
        /// <param name="baseDocumentIsClosing">True if the basedocument is closing while sending (so for picking in picking)</param>
        /// <exception cref="ArgumentNullException">Thrown when parameter is null.</exception>
        /// <exception cref="FensanixException">Thrown when status of the provided BusinessObject is incorrect.</exception>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            // The base update, the general-record update, the cycle-count adjustment and the cache
            // refresh commit together or not at all.
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The stored version has to be read before base.UpdateBO writes the new values, so
                // that the old NeedsToBeCounted value can be compared with the new one.
                var originalBO = this.GetBO(bo.Code);
                base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
                this.UpdateOseStorageLocationToTable(bo);
                // Only a change of the flag has an effect. False to true adds a cycle-count log
                // for this code, true to false marks its logs removed, and an unchanged flag
                // (either value) leaves the logs alone.
                if (!originalBO.NeedsToBeCounted && bo.NeedsToBeCounted)
                {
                    var tordeniaCycleCountLogProvider = new TordeniaCycleCountLogProvider(this.Connection);
                    tordeniaCycleCountLogProvider.AddLogForLocationsIfNeeded(
                        new[] { bo.Code }, true);
                }
                else if (originalBO.NeedsToBeCounted && !bo.NeedsToBeCounted)
                {
                    var tordeniaCycleCountLogProvider = new TordeniaCycleCountLogProvider(this.Connection);
                    tordeniaCycleCountLogProvider.SetLogsToRemoved(new[] { bo.Code });
                }

                // The picking cache is rebuilt after every update, whatever changed, and without
                // the true argument that the delete path passes.
                var startupProvider = new TordeniaStartUpProvider(this.Connection);
                startupProvider.CacheDisallowedLocationsForPicking();

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Updates OseStorageLocation general in DB.
        /// </summary>
        /// <param name="bo">The BusinessObject.</param>
        private void UpdateOseStorageLocationToTable(T bo)
        {
            // Unlike add and delete, the general record is updated directly here rather than
            // through a base hook. A missing one throws with the location code. The two false
            // flags ask for a full update rather than a header-only one.
            var provider = new TordeniaOseStorageLocationGeneralProvider(this.Connection);
            var oseStorageLocation = bo.OseStorageLocation;
            if (oseStorageLocation == null)
            {
                throw new FensanixException(FensanixErrors.OseStorageLocationNotFoundWithCode(s_log, bo.Code));
            }

            provider.UpdateBO(oseStorageLocation, false, false);
        }

        /// <summary>
        /// Deletes a BusinessObject.
        /// </summary>
        /// <param name="bo">BusinessObject.</param>
        /// <exception cref="ArgumentNullException">Thrown when provided BusinessObject is null.</exception>
        public override void DeleteBO(T bo)
        {
            // The base delete runs first, and its AfterBaseDeleting hook removes the general
            // record inside this same scope.
            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                base.DeleteBO(bo);

                var startupProvider = new TordeniaStartUpProvider(this.Connection);
                // The cache is refreshed with true after the base delete, inside the same scope,
                // so the deleted location is left out and a failed refresh rolls the delete back.
                startupProvider.CacheDisallowedLocationsForPicking(true);

                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Hook for doing something after a BusinessObject is deleted before committing the transaction.
        /// </summary>
        /// <param name="bo">The BusinessObject.</param>
        protected override void AfterBaseDeleting(T bo)
        {
            base.AfterBaseDeleting(bo);

            // The general record is removed after the base record within the same delete. A BO
            // that carries no general record throws here, so the whole delete fails.
            this.DeleteOseStorageLocationFromTable(bo);
        }

        /// <summary>
        /// Determines whether the given BusinessObject is valid to process the removal with the current <see cref="Provider.ITordeniaBaseProvider{T}.DataAction"/>.
        /// </summary>
        /// <param name="bo">The BusinessObject.</param>
        /// <returns>
        /// Returns a non empty error Collection, when the BO is invalid. The invalidation reasons are filled in the error Collection.
        /// </returns>
        public override Collection<FensanixError> IsDeleteBOValid(T bo)
        {
            // Starts from the base errors and adds one check per referencing source. For most
            // sources, every referencing row is written through
            // StorageLocationAlreadyUsedForLogFile and a single StorageLocationAlreadyUsed error
            // with the row count is added. For example, three items using the location give three
            // log entries and one error counting 3. A source with no rows adds nothing.
            var errors = base.IsDeleteBOValid(bo);

            string queryIsStorageLocationAlreadyUsedOnWarehouse = SboCommands
                .GetQueryIsStorageLocationAlreadyUsedOnWarehouse(bo.Code, this.Connection.DbCultureInfo);
            // One view provider serves all the text queries below. The ASRS check at the end
            // builds a DbQueryBuilder and runs it through SboRecordsetHelper instead.
            TordeniaCommandProviderBase provider = this.GetViewProvider();
            using (ISboRecordset recordset = provider.RunQuery(queryIsStorageLocationAlreadyUsedOnWarehouse))
            {
                if (recordset.RecordCount > 0)
                {
                    while (!recordset.EoF)
                    {
                        // For warehouse references, the referencing warehouse is identified by its
                        // Code column, which is passed on as the document entry.
                        string docEntry = recordset["Code"].ToString();
                        FensanixErrors.StorageLocationAlreadyUsedForLogFile(s_log, bo.Code, docEntry, "TordeniaOseWarehouse");
                        recordset.MoveNext();
                    }

                    errors.Add(FensanixErrors.StorageLocationAlreadyUsed(
                        s_log, bo.Code, recordset.RecordCount, "TordeniaOseWarehouse"));
                }
            }

            string queryIsStorageLocationAlreadyUsedOnItem = SboCommands.GetQueryIsStorageLocationAlreadyUsedOnItem(bo.Code, this.Connection.DbCultureInfo);
            using (ISboRecordset recordset = provider.RunQuery(queryIsStorageLocationAlreadyUsedOnItem))
            {
                if (recordset.RecordCount > 0)
                {
                    while (!recordset.EoF)
                    {
                        string docEntry = recordset["ItemCode"].ToString();
                        FensanixErrors.StorageLocationAlreadyUsedForLogFile(s_log, bo.Code, docEntry, "Item");
                        recordset.MoveNext();
                    }

                    errors.Add(FensanixErrors.StorageLocationAlreadyUsed(
                        s_log, bo.Code, recordset.RecordCount, "Item"));
                }
            }
                
            string queryIsStorageLocationAlreadyUsedOnInventory = SboCommands
                .GetQueryIsStorageLocationAlreadyUsedOnInventory(bo.Code, this.Connection.DbCultureInfo);
            using (ISboRecordset recordset = provider.RunQuery(queryIsStorageLocationAlreadyUsedOnInventory))
            {
                if (recordset.RecordCount > 0)
                {
                    while (!recordset.EoF)
                    {
                        string docEntry = recordset["InternalKey"].ToString();
                        FensanixErrors.StorageLocationAlreadyUsedForLogFile(s_log, bo.Code, docEntry, "TordeniaInventoryDetail");
                        recordset.MoveNext();
                    }

                    errors.Add(FensanixErrors.StorageLocationAlreadyUsed(
                        s_log, bo.Code, recordset.RecordCount, "TordeniaInventoryDetail"));
                }
            }

            string queryIsStorageLocationAlreadyUsedOnMoveOrderLine = SboCommands
                .GetQueryIsStorageLocationAlreadyUsedOnMoveOrderLine(bo.Code, this.Connection.DbCultureInfo);
            using (ISboRecordset recordset = provider.RunQuery(queryIsStorageLocationAlreadyUsedOnMoveOrderLine))
            {
                if (recordset.RecordCount > 0)
                {
                    while (!recordset.EoF)
                    {
                        string docEntry = recordset["DocEntry"].ToString();
                        // Line-level sources identify the referencing row by document entry and
                        // line number, joined as "entry, line" in the logged text.
                        string lineNum = recordset["LineNum"].ToString();
                        FensanixErrors.StorageLocationAlreadyUsedForLogFile(s_log, bo.Code, 
                            docEntry + ", " + lineNum, "TordeniaMoveOrderLine");
                        recordset.MoveNext();
                    }

                    errors.Add(FensanixErrors.StorageLocationAlreadyUsed(
                        s_log, bo.Code, recordset.RecordCount, "TordeniaMoveOrderLine"));
                }
            }

            string queryIsStorageLocationAlreadyUsedOnPickListLine = SboCommands
                .GetQueryIsStorageLocationAlreadyUsedOnPickListLine(bo.Code, this.Connection.DbCultureInfo);
            using (ISboRecordset recordset = provider.RunQuery(queryIsStorageLocationAlreadyUsedOnPickListLine))
            {
                if (recordset.RecordCount > 0)
                {
                    while (!recordset.EoF)
                    {
                        var docEntry = recordset["DocEntry"].ToString();
                        var lineNum = recordset["LineNum"].ToString();
                        FensanixErrors.StorageLocationAlreadyUsedForLogFile(
                                s_log,
                                bo.Code,
                                docEntry + ", " + lineNum,
                                "TordeniaPickListLine");
                        recordset.MoveNext();
                    }

                    errors.Add(FensanixErrors.StorageLocationAlreadyUsed(
                        s_log, bo.Code, recordset.RecordCount, "TordeniaPickListLine"));
                }
            }

            string queryIsStorageLocationAlreadyUsedOnPickList = SboCommands
                .GetQueryIsStorageLocationAlreadyUsedOnPickList(bo.Code, this.Connection.DbCultureInfo);
            using (ISboRecordset recordset = provider.RunQuery(queryIsStorageLocationAlreadyUsedOnPickList))
            {
                if (recordset.RecordCount > 0)
                {
                    while (!recordset.EoF)
                    {
                        var docEntry = recordset["DocEntry"].ToString();
                        FensanixErrors.StorageLocationAlreadyUsedForLogFile(
                                s_log,
                                bo.Code,
                                docEntry,
                                "TordeniaPickList");
                        recordset.MoveNext();
                    }

                    errors.Add(FensanixErrors.StorageLocationAlreadyUsed(
                        s_log, bo.Code, recordset.RecordCount, "TordeniaPickList"));
                }
            }

            string queryIsStorageLocationAlreadyUsedOnPickListProposal = SboCommands
                .GetQueryIsStorageLocationAlreadyUsedOnPickListProposal(bo.Code, this.Connection.DbCultureInfo);
            using (ISboRecordset recordset = provider.RunQuery(
                queryIsStorageLocationAlreadyUsedOnPickListProposal))
            {
                if (recordset.RecordCount > 0)
                {
                    while (!recordset.EoF)
                    {
                        string docEntry = recordset["DocEntry"].ToString();
                        FensanixErrors.StorageLocationAlreadyUsedForLogFile(s_log, bo.Code, docEntry, "TordeniaPickListProposal");
                        recordset.MoveNext();
                    }

                    errors.Add(FensanixErrors.StorageLocationAlreadyUsed(
                        s_log, bo.Code, recordset.RecordCount, "TordeniaPickListProposal"));
                }
            }

            string queryIsStorageLocationAlreadyUsedOnRoute = SboCommands
                .GetQueryIsStorageLocationAlreadyUsedOnRoute(bo.Code, this.Connection.DbCultureInfo);
            using (ISboRecordset recordset = provider.RunQuery(queryIsStorageLocationAlreadyUsedOnRoute))
            {
                if (recordset.RecordCount > 0)
                {
                    while (!recordset.EoF)
                    {
                        var docEntry = recordset["DocEntry"].ToString();
                        // For routes, each per-row result is also added to the error collection.
                        // Each referencing route therefore contributes one error of its own
                        // besides the summary count.
                        errors.Add(
                            FensanixErrors.StorageLocationAlreadyUsedForLogFile(
                                s_log,
                                bo.Code,
                                docEntry,
                                "TordeniaRoute"));
                        recordset.MoveNext();
                    }

                    errors.Add(FensanixErrors.StorageLocationAlreadyUsed(
                        s_log, bo.Code, recordset.RecordCount, "TordeniaRoute"));
                }
            }

            string queryGetProductionLinesForLineUpLocation = SboCommands
                .GetQueryGetProductionLinesForLineUpLocation(bo.Code, this.Connection.DbCultureInfo);
            using (ISboRecordset rec = provider.RunQuery(queryGetProductionLinesForLineUpLocation))
            {
                // Every production line that uses this location as its line-up location adds its
                // own error naming the line's ParentCode. No summary count is added for this
                // source.
                if (rec.RecordCount > 0)
                {
                    while (!rec.EoF)
                    {
                        string code = rec["ParentCode"].ToString();
                        errors.Add(FensanixErrors.LocationUsedForCanBeLinedUpLocation(
                            s_log, code, bo.Code));
                        rec.MoveNext();
                    }
                }
            }

            string queryGetProductionLinesForLineUpLocation2 = SboCommands
                .GetQueryGetProductionLinesForLocation(bo.Code, this.Connection.DbCultureInfo);
            // Second production-line query, this time for lines that use the location itself
            // rather than as line-up location. It gives one error per line, keyed on Code.
            using (ISboRecordset rec = provider.RunQuery(queryGetProductionLinesForLineUpLocation2))
            {
                if (rec.RecordCount > 0)
                {
                    while (!rec.EoF)
                    {
                        string code = rec["Code"].ToString();
                        errors.Add(FensanixErrors.LocationUsedByProductionLine(
                            s_log, code, bo.Code));
                        rec.MoveNext();
                    }
                }
            }

            DbQueryBuilder dbQuery = SboCommands.GetASRSForBin(bo.Code, this.Connection.DbTool);
            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, dbQuery, this.Connection))
            {
                // There is no RecordCount guard here. The EoF loop alone adds one BinIsUsedInASRS
                // error per returned parent code, and nothing when the query is empty.
                while (!recordset.EoF)
                {
                    var docEntry = recordset["ParentCode"].ToString();
                    errors.Add(
                        FensanixErrors.BinIsUsedInASRS(
                            s_log,
                            bo.Code,
                            docEntry));
                    recordset.MoveNext();
                }
            }

            // Nothing is thrown here; the caller decides from the returned collection whether the
            // delete may go ahead.
            return errors;
        }

        /// <summary>
        /// Deletes OseStorageLocation BO from table.
        /// </summary>
        /// <param name="bo">The BusinessObject.</param>
        private void DeleteOseStorageLocationFromTable(T bo)
        {
            // Same null check as on add and update: a BO without a general record cannot have that
            // record deleted, and the exception aborts the surrounding delete.
            var provider = new TordeniaOseStorageLocationGeneralProvider(this.Connection);
            var oseStorageLocation = bo.OseStorageLocation;
            if (oseStorageLocation == null)
            {
                throw new FensanixException(FensanixErrors.OseStorageLocationNotFoundWithCode(s_log, bo.Code));
            }

            provider.DeleteBO(oseStorageLocation);
        }

        /// <summary>
        /// Determines whether the given BusinessObject is valid to process the addition with the current <see cref="Provider.ITordeniaBaseProvider{T}.DataAction"/>.
        /// </summary>
        /// <param name="bo">The BusinessObject.</param>
        /// <returns>
        /// Returns a error Collection that contains the errors which were found if the BO is not valid (add and add to table) to process the current <see cref="Provider.ITordeniaBaseProvider{T}.DataAction"/>; otherwise, returns an empty error Collection.
        /// </returns>
        public override Collection<FensanixError> IsNewBOValid(T bo)
        {
            // The null check comes first, so a null BO is rejected before base.IsNewBOValid or the
            // property access below touch it.
            Validate.IsNotNull(bo, "BusinessObject");

            Collection<FensanixError> errors = base.IsNewBOValid(bo);
            // Only the presence of the general record is checked for a new BO; the general
            // record's own field rules are merged in IsBOValid.
            if (bo.OseStorageLocation == null)
            {
                errors.Add(FensanixErrors.OseStorageLocationNotFoundWithCode(s_log, bo.Code));
            }
                
            return errors;
        }

        /// <summary>
        /// Determines whether the given BusinessObject is valid to process the action with the current <see cref="Provider.ITordeniaBaseProvider{T}.DataAction"/>
        /// </summary>
        /// <param name="bo">The BusinessObject</param>
        /// <returns>
        /// Returns a non empty error Collection, when the BO is invalid.The invalidation reasons are filled in the error Collection
        /// </returns>
        public override Collection<FensanixError> IsBOValid(T bo)
        {
            var errors = base.IsBOValid(bo);
            var tordeniaOseStorageLocationGeneral = bo.OseStorageLocation;
            // With no general record only the missing-record error is added. Otherwise the general
            // provider's own IsBOValid errors are merged into this list, so one call reports
            // problems in both records.
            if (tordeniaOseStorageLocationGeneral == null)
            {
                errors.Add(FensanixErrors.OseStorageLocationNotFoundWithCode(s_log, bo.Code));
            }
            else
            {
                var provider = new TordeniaOseStorageLocationGeneralProvider(this.Connection);
                FensanixErrorHelper.MergeErrors(errors, provider.IsBOValid(tordeniaOseStorageLocationGeneral));
            }

            return errors;
        }

        /// <summary>
        /// Checks a BO before inserting or updating.
        /// </summary>
        /// <param name="errors">BO errors.</param>
        /// <param name="bo">The BO object.</param>
        /// <param name="baseDocumentIsClosing">True if basedocument is closing while sending (for picking in picking)</param>
        protected override void CheckBO(Collection<FensanixError> errors, T bo, bool baseDocumentIsClosing)
        {
            // Adds to the caller's collection without clearing it, after the base checks. Each
            // block below is independent, so one BO can collect several errors from different
            // rules.
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            if (bo.OseStorageLocation == null)
            {
                errors.Add(FensanixErrors.OseNotFoundWithCode(s_log, bo.Code));
            }

            // Both records are stored under one key, so a general record whose Code differs from
            // bo.Code is an error of its own, separate from the missing-record case above.
            if (bo.OseStorageLocation != null)
            {
                if (bo.Code != bo.OseStorageLocation.Code)
                {
                    errors.Add(FensanixErrors.CodeOfOseStorageLocationAndOseBaseAreDifferent(s_log, bo.Code,
                        bo.OseStorageLocation.Code));
                }
            }

            // Turning off CanBeLinedUp, or deactivating the location, is refused while any
            // production line still names it as its line-up location. Each such line adds one
            // error.
            if (!bo.CanBeLinedUp || !bo.IsActive)
            {
                string queryGetProductionLinesForLineUpLocation = SboCommands
                .GetQueryGetProductionLinesForLineUpLocation(bo.Code, this.Connection.DbCultureInfo);
                using (ISboRecordset rec = GetViewProvider().RunQuery(queryGetProductionLinesForLineUpLocation))
                {
                    if (rec.RecordCount > 0)
                    {
                        while (!rec.EoF)
                        {
                            string code = rec["ParentCode"].ToString();
                            errors.Add(FensanixErrors.LocationUsedForCanBeLinedUpLocation(
                                s_log, code, bo.Code));
                            rec.MoveNext();
                        }
                    }
                }
            }

            var tordeniaOseProvider = new TordeniaOseProvider(this.Connection);
            // The static cache is cleared first, so the warehouse info is read fresh for both the
            // location code and the parent code.
            TordeniaOseProvider.ClearCache();
            var tordeniaWarehouseInfo = tordeniaOseProvider.GetTordeniaWarehouseInfo(bo.Code);
            var oseWarehouseInfo = tordeniaOseProvider.GetTordeniaWarehouseInfo(bo.ParentCode);
            // The location's own warehouse and its parent's warehouse must match. For example, a
            // location recorded in warehouse W1 but placed under a parent in W2 gets
            // OSEStorageLocationCannotChangeWarehouse naming both warehouses.
            if (tordeniaWarehouseInfo.TordeniaWarehouseCode != oseWarehouseInfo.TordeniaWarehouseCode)
            {
                errors.Add(FensanixErrors.OSEStorageLocationCannotChangeWarehouse(s_log, bo.Code, tordeniaWarehouseInfo.TordeniaWarehouseCode, oseWarehouseInfo.TordeniaWarehouseCode));
            }

            // Deactivation is refused while the location is used by a production line or appears
            // in the inventory totals query. It is also refused while it is the warehouse's
            // logistic-carrier, lost-and-found or returnable-item location. Each matching case
            // adds its own error.
            if (!bo.IsActive)
            {
                string queryGetProductionLinesForLocation = SboCommands
                    .GetQueryGetProductionLinesForLocation(bo.Code, this.Connection.DbCultureInfo);
                using (ISboRecordset rec = GetViewProvider().RunQuery(queryGetProductionLinesForLocation))
                {
                    if (rec.RecordCount > 0)
                    {
                        while (!rec.EoF)
                        {
                            string code = rec["Code"].ToString();
                            errors.Add(FensanixErrors.LocationUsedByProductionLine(
                                s_log, code, bo.Code));
                            rec.MoveNext();
                        }
                    }
                }

                string queryIsStorageLocationAlreadyUsedOnInventory = SboCommands
                    .GetQueryIsStorageLocationAlreadyUsedOnInventoryTotal(bo.Code, this.Connection.DbCultureInfo);
                using (ISboRecordset recordset = GetViewProvider().RunQuery(queryIsStorageLocationAlreadyUsedOnInventory))
                {
                    if (recordset.RecordCount > 0)
                    {
                        errors.Add(FensanixErrors.InactiveStorageLocationUsedForInventory(
                            s_log, bo.Code));
                    }
                }

                if (bo.Code == tordeniaWarehouseInfo.StorageLocationCodeLogisticCarriers)
                {
                    errors.Add(FensanixErrors.InactiveStorageLocationUsedForLogisticCarriers(
                        s_log, bo.Code));
                }

                if (bo.Code == tordeniaWarehouseInfo.StorageLocationCodeLostAndFound)
                {
                    errors.Add(FensanixErrors.InactiveStorageLocationUsedForLostAndFound(
                        s_log, bo.Code));
                }

                if (bo.Code == tordeniaWarehouseInfo.StorageLocationCodeReturnableItem)
                {
                    errors.Add(FensanixErrors.InactiveStorageLocationUsedForReturnableItems(
                        s_log, bo.Code));
                }
            }

            // The warehouse's lost-and-found location may not be a pick location, whether it is
            // active or not.
            if (bo.IsPickLocation && (bo.Code == tordeniaWarehouseInfo.StorageLocationCodeLostAndFound))
            {
                errors.Add(FensanixErrors.LostAndFoundLocationCannotBePickLocation(s_log, bo.Code));
            }
            
            // Put-away zones are checked in two separate groups, BelongsTo and the rest. Within a
            // group neither a zone code nor a sequence may repeat, but the same zone or sequence
            // may appear once in each group. The loop stops at the first duplicate, so at most one
            // such error is added. For example, BelongsTo rows (Z1, 1) and (Z2, 1) give
            // DuplicatePutAwayZoneSequenceOnOSE for sequence 1.
            if (bo.PutAwayZones != null && bo.PutAwayZones.Count > 0)
            {
                var allPutAways = new Collection<string>();
                var allSequences = new Collection<int>();

                var belongsToPutAways = new Collection<string>();
                var belongsToSequences = new Collection<int>();

                foreach (var putAwayZone in bo.PutAwayZones)
                {
                    if (putAwayZone.BelongsTo)
                    {
                        if (belongsToPutAways.Contains(putAwayZone.PutAwayZone))
                        {
                            errors.Add(FensanixErrors.DuplicatePutAwayZoneOnOSE(s_log, putAwayZone.PutAwayZone, bo.Code));
                            break;
                        }

                        belongsToPutAways.Add(putAwayZone.PutAwayZone);

                        if (belongsToSequences.Contains(putAwayZone.Sequence))
                        {
                            errors.Add(FensanixErrors.DuplicatePutAwayZoneSequenceOnOSE(s_log, putAwayZone.Sequence, bo.Code));
                            break;
                        }

                        belongsToSequences.Add(putAwayZone.Sequence);
                    }
                    else
                    {
                        if (allPutAways.Contains(putAwayZone.PutAwayZone))
                        {
                            errors.Add(FensanixErrors.DuplicatePutAwayZoneOnOSE(s_log, putAwayZone.PutAwayZone, bo.Code));
                            break;
                        }

                        allPutAways.Add(putAwayZone.PutAwayZone);

                        if (allSequences.Contains(putAwayZone.Sequence))
                        {
                            errors.Add(FensanixErrors.DuplicatePutAwayZoneSequenceOnOSE(s_log, putAwayZone.Sequence, bo.Code));
                            break;
                        }

                        allSequences.Add(putAwayZone.Sequence);
                    }
                }
            }

            // Only for active locations with a verification code: each location the query returns
            // for the same verification code adds one DuplicatedVerificationCodeFound error naming
            // it. A null or empty verification code skips the query.
            if (bo.IsActive && !string.IsNullOrEmpty(bo.VerificationCode))
            {
                var queryDuplicateVerificationCodeExists = SboCommands.GetActiveLocationsWithSameVerificationCode(bo.Code, bo.VerificationCode, this.Connection.DbCultureInfo);
                using (
                    ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, queryDuplicateVerificationCodeExists,
                        this.Connection))
                {
                    if (recordset.RecordCount > 0)
                    {
                        while (!recordset.EoF)
                        {
                            var code = recordset["Code"].ToString();
                            errors.Add(FensanixErrors.DuplicatedVerificationCodeFound(s_log, code, bo.VerificationCode));
                            recordset.MoveNext();
                        }
                    }
                }
            }

            if (bo.IsActive)
            {
                // The same query is run again with the location's own code as the verification
                // code, to find active locations whose verification code equals this code. Each
                // one found adds CodeUsedAsVerificationCode.
                var queryDuplicateVerificationCodeExists = SboCommands.GetActiveLocationsWithSameVerificationCode(bo.Code, bo.Code, this.Connection.DbCultureInfo);
                using (
                    ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, queryDuplicateVerificationCodeExists,
                        this.Connection))
                {
                    if (recordset.RecordCount > 0)
                    {
                        while (!recordset.EoF)
                        {
                            var code = recordset["Code"].ToString();
                            errors.Add(FensanixErrors.CodeUsedAsVerificationCode(s_log, code, bo.Code));
                            recordset.MoveNext();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets a new Line with default values.
        /// </summary>
        /// <param name="bo">The business object to add a line to.</param>
        /// <returns>
        /// New <see cref="TordeniaLinkLocationPutAwayZone"/> Line.
        /// </returns>
        public TordeniaLinkLocationPutAwayZone GetNewPutAwayZone(TordeniaOseStorageLocationBase bo)
        {
            // The cast requires the argument to be of this provider's T; any other
            // storage-location type throws InvalidCastException before a line is created.
            return this.GetNewMasterDataLine<TordeniaLinkLocationPutAwayZone>((T)bo);
        }

        /// <summary>
        /// Checks if the item can be stored on the storage location.
        /// </summary>
        /// <param name="storageLocation">Storage location to check.</param>
        /// <param name="itemCode">The item code.</param>
        /// <param name="itemQuantityItriKeysBatchNums">A <see cref="TordeniaStorageLocationCanItemBeStoredInfo" /> value that indicates whether the item can store the item on the given storage location.</param>
        /// <returns>True if the item can be stored on the storage location, otherwise false.</returns>
        /// <exception cref="FoundationParameterNullException">Thrown when <paramref name="storageLocation"/> is null.</exception>
        /// <exception cref="FoundationParameterNullException">Thrown when <paramref name="itemCode"/> is null.</exception>
        public virtual bool CanItemBeStoredOnStorageLocation(
            TordeniaOseStorageLocationBase storageLocation,
            string itemCode,
            TordeniaStorageLocationCanItemBeStoredInfo itemQuantityItriKeysBatchNums)
        {
            // Checks run in order: inactive, then non-empty when moves are blocked, then zone-type
            // mismatch. The first failing check returns false with its reason in the info's
            // Status. If all pass the method returns true. The item/lot check at the end can still
            // set Status to Warn or Block while returning true, so callers need Status as well as
            // the result.
            Validate.IsNotNull(storageLocation, "StorageLocationObject");
            Validate.IsNotNull(itemCode, "ItemCode");

            if (!storageLocation.IsActive)
            {
                s_log.DebugFormat("The item with code '{0}' can NOT be stored on location with code '{1}' because the storage location is not active.", itemCode, storageLocation.Code);
                itemQuantityItriKeysBatchNums.Status = TordeniaStorageLocationCanItemBeStored.LocationNotActive;
                return false;
            }

            DataTable stockTable = null;

            // Emptiness is only tested when the location blocks moves onto non-empty locations and
            // a positive quantity is being added. A zero or negative quantity skips the test. The
            // loaded rows stay in stockTable for the item/lot check.
            if (storageLocation.BlockMoveWhenNotEmpty && itemQuantityItriKeysBatchNums.Quantity > 0)
            {
                stockTable = new DataTable();
                string queryGetStockForLocation = SboCommands.GetQueryGetStockForLocation(storageLocation.Code, this.Connection.DbTool);
                using (var drStock = Connection.CreateCommand(queryGetStockForLocation).ExecuteReader())
                {
                    stockTable.Load(drStock);
                }

                // Any stock row at all, whatever its item, makes the location count as not empty.
                if (stockTable.Rows.Count > 0)
                {
                    s_log.DebugFormat("The item with code '{0}' can NOT be stored on location with code '{1}' because the storage location is not empty.", itemCode, storageLocation.Code);
                    itemQuantityItriKeysBatchNums.Status = TordeniaStorageLocationCanItemBeStored.LocationNotEmpty;
                    return false;
                }
            }

            var tordeniaItemZoneTypeProvider = new TordeniaItemZoneTypeProvider(Connection);
            Collection<string> zoneTypesForItem = tordeniaItemZoneTypeProvider.GetZoneTypesForItem(itemCode);
            // Items without zone types may go on any location. Items with zone types need the
            // location to have a zone whose linked zone types share at least one with the item's.
            if (zoneTypesForItem.Count > 0)
            {
                string lineStorageLocationCodeZone = storageLocation.TordeniaZoneCode;
                if (string.IsNullOrEmpty(lineStorageLocationCodeZone))
                {
                    s_log.DebugFormat("The item with code '{0}' can NOT be stored on location with code '{1}' because the item has zonetypes, but the storage location does not have a zone.", itemCode, storageLocation.Code);
                    itemQuantityItriKeysBatchNums.Status = TordeniaStorageLocationCanItemBeStored.LocationHasNoZone;
                    return false;
                }

                string queryGetLinkedZoneTypesForZone = SboCommands.GetQueryGetLinkedZoneTypesForZone(lineStorageLocationCodeZone, this.Connection.DbCultureInfo);
                using (ISboRecordset itemZoneRecordset = SboRecordsetHelper.RunQuery(s_log, queryGetLinkedZoneTypesForZone, this.Connection))
                {
                    // Example: item zone types {COLD, DRY} and a zone linked to {BULK, DRY}. The
                    // BULK row matches nothing and MoveNext advances; the DRY row matches,
                    // foundMatch is set, and both loops stop without reading further rows.
                    bool foundMatch = false;
                    while (!itemZoneRecordset.EoF)
                    {
                        string zoneType = itemZoneRecordset.GetTypedValue<string>("ZoneTypeCode");
                        foreach (var itemZType in zoneTypesForItem)
                        {
                            if (zoneType == itemZType)
                            {
                                foundMatch = true;
                                break;
                            }
                        }

                        if (foundMatch)
                        {
                            break;
                        }

                        itemZoneRecordset.MoveNext();
                    }

                    if (!foundMatch)
                    {
                        s_log.DebugFormat("The item with code '{0}' can NOT be stored on location with code '{1}' because the item has zonetypes, but the zone with code '{2}' defined on the storage location does not have a matching zone type.", itemCode, storageLocation.Code, lineStorageLocationCodeZone);
                        itemQuantityItriKeysBatchNums.Status = TordeniaStorageLocationCanItemBeStored.LocationHasNoMatchingZone;
                        return false;
                    }
                }
            }

            // When the location warns or blocks on mixed contents, its current stock is compared
            // with the incoming item. stockTable is only non-null here after the emptiness check
            // found no rows. In every other case, a separate item-and-batch query fills it.
            if (storageLocation.WarnOnAddingDifferentItemOrLot != TordeniaBlockOnDifferentItemOrBatch.None)
            {
                if (stockTable == null)
                {
                    stockTable = new DataTable();
                    var queryGetInventoryItemAndBatchForMinimizerLocation = SboCommands.GetInventoryItemAndBatchForLocation(storageLocation.Code, this.Connection.DbCultureInfo);
                    using (var drStock = Connection.CreateCommand(queryGetInventoryItemAndBatchForMinimizerLocation).ExecuteReader())
                    {
                        stockTable.Load(drStock);
                    }
                }

                var tordeniaItemProvider = new TordeniaItemAllConnectionsProvider(Connection);
                var thisItemInfo = tordeniaItemProvider.GetCachedItemInfo(itemCode);
                foreach (DataRow drStock in stockTable.Rows)
                {
                    var itemCodeStockEntry = Convert.ToString(drStock["ItemCode"]);
                    var itemInfoStockEntry = tordeniaItemProvider.GetCachedItemInfo(itemCodeStockEntry);

                    var itemTransactionalInfoKey = Foundation.Data.Convertor.ConvertToInt32Nullable(drStock["ItemTransactionalInfoKey"]);
                    
                    // Rows are skipped when either the incoming item or the stored item is a
                    // logistic carrier, so carriers never raise the mixed-contents status.
                    if (!thisItemInfo.IsLogisticCarrier && !itemInfoStockEntry.IsLogisticCarrier)
                    {
                        // A row conflicts when it holds another item, when ItriKeys is given and
                        // the row's transactional-info key is missing or not in it, or when
                        // BatchNums is given and the row's batch number is not in it. Example:
                        // incoming item A with ItriKeys {5} against a row of item A with key 7
                        // conflicts. A null ItriKeys or BatchNums skips that part.
                        if ((itemCode != itemCodeStockEntry)
                            || (itemQuantityItriKeysBatchNums.ItriKeys != null &&
                                (!itemTransactionalInfoKey.HasValue ||
                                 !itemQuantityItriKeysBatchNums.ItriKeys.Contains(itemTransactionalInfoKey.Value))
                                || (itemQuantityItriKeysBatchNums.BatchNums != null &&
                                (!itemQuantityItriKeysBatchNums.BatchNums.Contains(Convert.ToString(drStock["BatchNumber"]))))))
                        {
                            // The first conflicting row sets Warn or Block according to the
                            // location's setting and ends the scan; the method still returns true.
                            itemQuantityItriKeysBatchNums.Status = (storageLocation.WarnOnAddingDifferentItemOrLot == TordeniaBlockOnDifferentItemOrBatch.Warn)
                                ? TordeniaStorageLocationCanItemBeStored.WarnDifferentItemOrBatch
                                : TordeniaStorageLocationCanItemBeStored.BlockDifferentItemOrBatch;
                            break;
                        }
                    }
                }
            }

            // Status is not written on success, so it keeps whatever value the caller put in.
            return true;
        }

        /// <summary>
        /// Checks if the item can be stored on the storage location.
        /// </summary>
        /// <param name="storageLocation">Storage location to check.</param>
        /// <param name="itemCode">The item code.</param>
        /// <param name="addedQuantity">Added quanity in lin.</param>
        /// <returns>True if the item can be stored on the storage location, otherwise false.</returns>
        /// <exception cref="FoundationParameterNullException">Thrown when <paramref name="storageLocation"/> is null.</exception>
        /// <exception cref="FoundationParameterNullException">Thrown when <paramref name="itemCode"/> is null.</exception>
        public bool CanItemBeStoredOnStorageLocation(
            string itemCode,
            TordeniaOseStorageLocationBase storageLocation, 
            double addedQuantity)
        {
            // Same ordered checks as the other overload, but without a status object and without
            // the mixed item or lot check. Inactive, not empty while blocking a positive added
            // quantity, and zone-type mismatch each simply return false.
            Validate.IsNotNull(storageLocation, "StorageLocationObject");
            Validate.IsNotNull(itemCode, "ItemCode");

            if (!storageLocation.IsActive)
            {
                s_log.DebugFormat("The item with code '{0}' can NOT be stored on location with code '{1}' because the storage location is not active.", itemCode, storageLocation.Code);
                return false;
            }

            if (storageLocation.BlockMoveWhenNotEmpty && addedQuantity > 0)
            {
                string queryGetStockForLocation = SboCommands.GetQueryGetStockForLocation(storageLocation.Code, this.Connection.DbTool);
                using (ISboRecordset tordeniaStockInfo = SboRecordsetHelper.RunQuery(s_log, queryGetStockForLocation, this.Connection))
                {
                    // Emptiness is judged by whether the recordset has a first row (not EoF), not
                    // by RecordCount.
                    if (!tordeniaStockInfo.EoF)
                    {
                        s_log.DebugFormat("The item with code '{0}' can NOT be stored on location with code '{1}' because the storage location is not empty.", itemCode, storageLocation.Code);
                        return false;
                    }
                }
            }

            var tordeniaItemZoneTypeProvider = new TordeniaItemZoneTypeProvider(Connection);
            Collection<string> zoneTypesForItem = tordeniaItemZoneTypeProvider.GetZoneTypesForItem(itemCode);
            // Zone matching follows the same rule and early exit as in the other overload: the
            // first shared zone type ends the search, and no shared type returns false.
            if (zoneTypesForItem.Count > 0)
            {
                string lineStorageLocationCodeZone = storageLocation.TordeniaZoneCode;
                if (string.IsNullOrEmpty(lineStorageLocationCodeZone))
                {
                    s_log.DebugFormat("The item with code '{0}' can NOT be stored on location with code '{1}' because the item has zonetypes, but the storage location does not have a zone.", itemCode, storageLocation.Code);
                    return false;
                }

                string queryGetLinkedZoneTypesForZone = SboCommands.GetQueryGetLinkedZoneTypesForZone(lineStorageLocationCodeZone, this.Connection.DbCultureInfo);
                using (ISboRecordset itemZoneRecordset = SboRecordsetHelper.RunQuery(s_log, queryGetLinkedZoneTypesForZone, this.Connection))
                {
                    bool foundMatch = false;
                    while (!itemZoneRecordset.EoF)
                    {
                        string zoneType = itemZoneRecordset.GetTypedValue<string>("ZoneTypeCode");
                        foreach (var itemZType in zoneTypesForItem)
                        {
                            if (zoneType == itemZType)
                            {
                                foundMatch = true;
                                break;
                            }
                        }

                        if (foundMatch)
                        {
                            break;
                        }

                        itemZoneRecordset.MoveNext();
                    }

                    if (!foundMatch)
                    {
                        s_log.DebugFormat("The item with code '{0}' can NOT be stored on location with code '{1}' because the item has zonetypes, but the zone with code '{2}' defined on the storage location does not have a matching zone type.", itemCode, storageLocation.Code, lineStorageLocationCodeZone);
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
