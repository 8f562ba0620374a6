/*
 * Manages inventory locking detail records stored in the TORDENIA_INLD table. It validates them,
 * reads them by base document, product or customer, creates and resizes locks against free stock,
 * moves locks along with stock moves, and deletes them. Most reads build a where clause through
 * SboCommands and pass it to TordeniaInternalBusinessObjectHelper, while quantity lookups and
 * deletes run raw queries through SboRecordsetHelper on the same Connection. Multi-step writes run
 * inside a TransactionScope that is completed only on the success path, so an early return or an
 * exception rolls those writes back. Static state is shared by all instances: the keys of
 * transactional info records that already passed validation, the flag that enables that list, and
 * the resolved stock allocation screen controller type.
 */
namespace Fensanix.Sbo.Logex.Data.Providers
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Reflection;
	using System.Text;
	using System.Transactions;
	using Fensanix.Foundation;
	using Fensanix.Foundation.Collections;
	using Fensanix.Foundation.Data;
	using Fensanix.Foundation.Data.DbClient;
	using Fensanix.Foundation.Data.Sbo;
	using Fensanix.Foundation.Data.Sbo.BusinessObjects;
	using Fensanix.Foundation.Data.Sbo.Providers;
	using Fensanix.Foundation.Data.Sbo.Providers.Generics;
	using Fensanix.Foundation.Data.Sbo.Utilities;
	using Fensanix.Foundation.Data.SqlClient;
	using Fensanix.Foundation.Diagnostics;
	using Fensanix.Foundation.Utilities;
	using Fensanix.Sbo.Logex.Data;
	using Fensanix.Sbo.Logex.Data.BusinessObjects;
	using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
	using Fensanix.Sbo.Logex.Data.DataObjects;
	using Fensanix.Sbo.Logex.Data.Generators.StockAllocationScreenController;
	using Fensanix.Sbo.Logex.Data.SearchObjects;
	using Fensanix.Sbo.Logex.Data.SearchParams;
	using Validate = Fensanix.Foundation.Data.Sbo.Validate;
	using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;
	
	/// <summary>
	/// Provider for TordeniaInventoryLockingDetail business objects keyed by an internal integer
	/// key; the base class supplies GetBO, AddBO, UpdateBO and the Connection property used
	/// throughout this class.
	/// </summary>
	public class TordeniaInventoryLockingDetailProvider : TordeniaDataInternalKeyProvider<TordeniaInventoryLockingDetail>
	{
		#region Static Fields

		/// <summary>
		/// Logger passed into every error factory and query helper, so failures are reported under
		/// this type; it is also the monitor object for the controller type lookup.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Keys of transactional info records whose batch number and best before date already
		/// satisfied CheckBO; a key listed here skips the database read on later checks. Keys are
		/// added only while s_cacheItri is true.
		/// </summary>
		private static readonly List<int> s_listOfItriWithsuccessfulCheck = new List<int>();
		/// <summary>
		/// Enables adding keys to s_listOfItriWithsuccessfulCheck; only SetCachingItri changes it.
		/// </summary>
		private static bool s_cacheItri;
		/// <summary>
		/// Resolved controller type: null before the first lookup, and typeof(DBNull) once a lookup
		/// found no configured extension.
		/// </summary>
		private static Type s_stockAllocationScreenControllerType;

		#endregion Static Fields

		#region Instance Constructors

		public TordeniaInventoryLockingDetailProvider() : base()
		{
		}

		/// <summary>
		/// All queries, and the helper providers this class creates, use the given connection.
		/// </summary>
		public TordeniaInventoryLockingDetailProvider(TordeniaDbConnection conn) : base()
		{
			Connection = conn;
		}

		#endregion Instance Constructors

		#region Methods

		/// <summary>
		/// New locks start at item detail level, which CheckBO then requires to carry a storage
		/// location code; callers building other kinds of lock overwrite the level.
		/// </summary>
		public override TordeniaInventoryLockingDetail GetNewBO()
		{
			TordeniaInventoryLockingDetail bo = base.GetNewBO();
			bo.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemDetail;
			return bo;
		}

		/// <summary>
		/// Every call clears the list, so switching caching on or off starts from an empty set and
		/// no earlier validation result survives the switch. The list is static, so the setting
		/// applies to every provider instance.
		/// </summary>
		public static void SetCachingItri(bool cache)
		{
			s_cacheItri = cache;
			s_listOfItriWithsuccessfulCheck.Clear();
		}

		/// <summary>
		/// After the base checks, adds one error per broken rule instead of stopping at the first.
		/// Item data such as the batch and best before flags, the unit decimals and the catch
		/// weight settings comes from the cached item info for bo.ItemCode.
		/// </summary>
		protected override void CheckBO(Collection<FensanixError> errors, TordeniaInventoryLockingDetail bo, bool baseDocumentIsClosing)
		{
			base.CheckBO(errors, bo, baseDocumentIsClosing);

			TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
			TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(bo.ItemCode);

			bool checkItemTransactionalInfo = true;
			// Any locking level not listed here throws, so a new level must be added to this
			// switch before such locks can be validated.
			switch (bo.InventoryLockingLevel)
			{
				case TordeniaInventoryLockingLevel.ItemDetail:
					// Only item detail locks require a storage location; LUID and batch level
					// locks pass this switch with no extra rule.
					if (bo.StorageLocationCode == null)
					{
						errors.Add(FensanixErrors.InventoryLockingStorageLocationCodeNotFilledIn(s_log, bo.InventoryLockingLevel.ToString()));
					}
					break;

				case TordeniaInventoryLockingLevel.ItemLUID:
				case TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate:
					break;

				case TordeniaInventoryLockingLevel.ItemQuality:
					// Batch number and best before date are not checked when locking on item and quality status
					checkItemTransactionalInfo = false;
					break;

				default:
					throw new NotImplementedException("The inventory locking level is not supported");
			}

			if (checkItemTransactionalInfo)
			{
				string batchNumber = null;
				DateTime? bestBeforeDate = null;
				// The transactional info record is read only when a key is set and that key has
				// not already passed. A missing record leaves the batch number and date null,
				// which then fails the checks below for items that need them.
				if (bo.ItemTransactionalInfoKey != null && !s_listOfItriWithsuccessfulCheck.Contains((int)bo.ItemTransactionalInfoKey))
				{
					TordeniaItemTransactionalInfoProvider itriProvider = new TordeniaItemTransactionalInfoProvider(Connection);
					using (TordeniaItemTransactionalInfo itri = itriProvider.GetBO((int)bo.ItemTransactionalInfoKey))
					{
						if (itri != null)
						{
							batchNumber = itri.BatchNumber1;
							bestBeforeDate = itri.BestBeforeDate;
						}
					}

					// The key is cached only if caching is on and neither check below fails. For
					// example, with caching on and an item that needs a batch number but whose
					// record has an empty batch, the error is added and the key stays out of the
					// list, so it is checked again next time.
					bool addToCached = s_cacheItri;
					if (itemInfo.HasBatchnumber && string.IsNullOrEmpty(batchNumber))
					{
						errors.Add(FensanixErrors.InventoryLockingBatchnumberNotFilledIn(s_log, bo.InventoryLockingLevel.ToString()));
						addToCached = false;
					}

					if (itemInfo.HasBestBeforeDate && !bestBeforeDate.HasValue)
					{
						errors.Add(FensanixErrors.InventoryLockingBestBeforeDateNotFilledIn(s_log, bo.InventoryLockingLevel.ToString()));
						addToCached = false;
					}

					if (addToCached)
					{
						s_listOfItriWithsuccessfulCheck.Add((int)bo.ItemTransactionalInfoKey);
					}
				}
			}

			// Item code and quality status are required at every level; they are checked after the
			// level rules, so one lock can collect several errors.
			if (bo.ItemCode == null)
			{
				errors.Add(FensanixErrors.InventoryLockingItemCodeNotFilledIn(s_log, bo.InventoryLockingLevel.ToString()));
			}

			if (bo.QualityStatusCode == null)
			{
				errors.Add(FensanixErrors.InventoryLockingQualityStatusCodeNotFilledIn(s_log, bo.InventoryLockingLevel.ToString()));
			}

			// Catches quantities with more decimals than the item's unit allows. With UomDecimals
			// 2, a quantity of 1.25 rounds to the same value both ways and passes, while 1.255
			// keeps three decimals at 9 places but not at 2, so the two results differ and an
			// error is added.
			if (FormattingHelper.RoundSAPDecimal(bo.Quantity, 9) != FormattingHelper.RoundSAPDecimal(bo.Quantity, itemInfo.UomDecimals))
			{
				errors.Add(FensanixErrors.QuantityNotRoundedCorrectly(s_log, bo.Quantity, itemInfo.UomDecimals, bo.ItemCode));
			}

			// Catch weight rules are checked in order. A second-unit quantity is rejected when the
			// maximum weight computed for this quantity is 0; otherwise a catch weight item must
			// have a non-zero second-unit quantity. Because of the else, a lock that hits the
			// first case does not also get the second error.
			if (itemInfo.IsCatchWeightItem && bo.QuantityUom2.HasValue && TordeniaItemAllConnectionsProvider.GetMaximumWeightForCatchWeightItem(bo.Quantity, itemInfo) == 0)
			{
				errors.Add(FensanixErrors.QuantityTooSmallToHaveQuantityUom2ForCatchWeightItem(s_log, bo.Quantity, bo.ItemCode, "TORDENIA_INLD"));
			}
			else if (itemInfo.IsCatchWeightItem && (!bo.QuantityUom2.HasValue || bo.QuantityUom2.Value == 0))
			{
				errors.Add(FensanixErrors.QuantityUom2ShouldBeSetForCatchWeightItem(s_log, bo.ItemCode, "TORDENIA_INLD"));
			}

			// Items without catch weight must leave the second-unit quantity empty; a value of 0
			// still counts as set and is rejected.
			if (!itemInfo.IsCatchWeightItem && bo.QuantityUom2.HasValue)
			{
				errors.Add(FensanixErrors.QuantityUom2CannotBeSetForNonCatchWeightItem(s_log, bo.ItemCode, "TORDENIA_INLD"));
			}
		}

		/// <summary>
		/// Returns the locks whose base document matches the type, the entry and, when given, the
		/// line, with the exact filtering done by the where clause from SboCommands. updateLock is
		/// passed through to the read so the rows can be locked for a following update. The caller
		/// owns the returned collection and disposes it.
		/// </summary>
		public CollectionWithDispose<TordeniaInventoryLockingDetail> GetInventoryLockingDetailsByBase(string baseType, int baseEntry, int? baseLine, bool updateLock)
		{
			// A null or empty base type is rejected before any query is built.
			Validate.IsNotNullOrEmpty(baseType, "BaseType");

			CollectionWithDispose<TordeniaInventoryLockingDetail> inventoryLockingDetails = new CollectionWithDispose<TordeniaInventoryLockingDetail>();
			TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaInventoryLockingDetail), SboCommands.GetWhereClauseGetInventoryLockingByBase(baseType, baseEntry, baseLine, Connection.DbCultureInfo), null, updateLock, inventoryLockingDetails);
			return inventoryLockingDetails;
		}

		/// <summary>
		/// Reads the locks that match one item and the optional stock coordinates for one locking
		/// level and warehouse; it uses the same read path and disposal rule as
		/// GetInventoryLockingDetailsByBase.
		/// </summary>
		public CollectionWithDispose<TordeniaInventoryLockingDetail> GetInventoryLockingDetailsByProduct(string itemCode, int? itemTransactionalInfoKey, int? luid, string qualityStatusCode, string locationCode, TordeniaInventoryLockingLevel invLockingLevel, string tordeniaWhsCode, bool updateLock)
		{
			Validate.IsNotNullOrEmpty(itemCode, "ItemCode");

			CollectionWithDispose<TordeniaInventoryLockingDetail> inventoryLockingDetails = new CollectionWithDispose<TordeniaInventoryLockingDetail>();
			TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaInventoryLockingDetail), SboCommands.GetWhereClauseGetInventoryLockingByProduct(itemCode, itemTransactionalInfoKey, luid, qualityStatusCode, locationCode, invLockingLevel, tordeniaWhsCode, Connection.DbCultureInfo), null, updateLock, inventoryLockingDetails);
			return inventoryLockingDetails;
		}
        /// <summary>
        /// Variant for several item codes; the collection must not be null or empty. Here
        /// updateLock defaults to false, while the single-item overload requires it.
        /// </summary>
        public CollectionWithDispose<TordeniaInventoryLockingDetail> GetInventoryLockingDetailsByProduct(Collection<string> itemCodes, int? itemTransactionalInfoKey, int? luid, string qualityStatusCode, string locationCode, TordeniaInventoryLockingLevel invLockingLevel, string tordeniaWhsCode, bool updateLock = false)
        {
            Validate.IsNotNullOrEmpty(itemCodes, "ItemCode");

            CollectionWithDispose<TordeniaInventoryLockingDetail> inventoryLockingDetails = new CollectionWithDispose<TordeniaInventoryLockingDetail>();
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaInventoryLockingDetail), SboCommands.GetWhereClauseGetInventoryLockingByProduct(itemCodes, itemTransactionalInfoKey, luid, qualityStatusCode, locationCode, invLockingLevel, tordeniaWhsCode, Connection.DbCultureInfo), null, updateLock, inventoryLockingDetails);
            return inventoryLockingDetails;
        }

        /// <summary>
        /// Combines the product filters with a filter on the base document.
        /// </summary>
        public CollectionWithDispose<TordeniaInventoryLockingDetail> GetInventoryLockingDetailsByProductAndBase(string itemCode, int? itemTransactionalInfoKey, int? luid, string qualityStatusCode, string locationCode, TordeniaInventoryLockingLevel invLockingLevel, string baseType, int? baseEntry, int? baseLine, string tordeniaWhsCode, bool updateLock)
		{
			Validate.IsNotNullOrEmpty(itemCode, "ItemCode");

			CollectionWithDispose<TordeniaInventoryLockingDetail> inventoryLockingDetails = new CollectionWithDispose<TordeniaInventoryLockingDetail>();
			TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaInventoryLockingDetail), SboCommands.GetWhereClauseGetInventoryLockingByProductAndBase(itemCode, itemTransactionalInfoKey, luid, qualityStatusCode, locationCode, invLockingLevel, baseType, baseEntry, baseLine, tordeniaWhsCode, Connection.DbCultureInfo), null, updateLock, inventoryLockingDetails);
			return inventoryLockingDetails;
		}

		/// <summary>
		/// Reads only the first row of the query result. When no lock matches it returns key -1
		/// with quantities (0, 0), so callers test the key for -1; otherwise the pair holds the
		/// lock's key, its quantity and its second-unit quantity.
		/// </summary>
		public KeyValuePair<int, KeyValuePair<double, double>> GetTopInventoryLockingDetailInternalKeyAndQuantityByProductAndBase(string itemCode, int? itemTransactionalInfoKey, int? luid, string qualityStatusCode, string locationCode, TordeniaInventoryLockingLevel invLockingLevel, string baseType, int? baseEntry, int? baseLine, string tordeniaWhsCode, bool updateLock)
		{
			Validate.IsNotNullOrEmpty(itemCode, "ItemCode");
		  
		    KeyValuePair<int, KeyValuePair<double, double>> internalKeyAndQuantity = new KeyValuePair<int, KeyValuePair<double, double>>(-1, new KeyValuePair<double, double>());
		    string sqlQueryGetInventoryLockingDetails = SboCommands.GetQueryTopInventoryLockingDetailInternalKeyAndQuantityByProductAndBase(itemCode, itemTransactionalInfoKey, luid, qualityStatusCode, locationCode, invLockingLevel, baseType, baseEntry, baseLine, tordeniaWhsCode, Connection.DbCultureInfo, Connection.DbTool);
		    using (ISboRecordset recordsetIl = SboRecordsetHelper.RunQuery(s_log, sqlQueryGetInventoryLockingDetails, Connection))
		    {
		        if (!recordsetIl.EoF)
		    {
                    var internalKey = recordsetIl.GetTypedValue<int>(TordeniaInventoryLockingDetail.Fields.InternalKey);
                    var quantity = recordsetIl.GetTypedValue<double>(TordeniaInventoryLockingDetail.Fields.Quantity);
                    var quantityUom2 = recordsetIl.GetTypedValue<double>(TordeniaInventoryLockingDetail.Fields.QuantityUom2);
                    internalKeyAndQuantity = new KeyValuePair<int, KeyValuePair<double, double>>(internalKey, new KeyValuePair<double, double>(quantity, quantityUom2));
		        }
		    }

		    return internalKeyAndQuantity;
        }

		/// <summary>
		/// Writes the quantities straight into the row with the given internal key through one
		/// update statement, without loading the business object first; userSign goes into the
		/// statement builder together with the quantities.
		/// </summary>
		public void UpdateLockingQuantities(int internalKey, double quantity, double? quantityUom2, int userSign)
		{
			string sqlQueryUpdateIlLockedQuantity = SboCommands.GetQueryUpdateLockingQuantities(internalKey, quantity, quantityUom2, userSign, Connection.DbCultureInfo, Connection.DbTool);
		    SboRecordsetHelper.RunQueryNoReturn(s_log, sqlQueryUpdateIlLockedQuantity, Connection);
		}

		/// <summary>
		/// Quantities of relevant locks (i.e. locks for other base document)
		/// </summary>
		public double GetQuantityLockedByOtherDocuments(string itemCode, int? itemTransactionalInfoKey, int? luid, string qualityStatusCode, string locationCode, TordeniaInventoryLockingLevel invLockingLevel, string baseType, int? baseEntry, int? baseLine, string tordeniaWhsCode, bool updateLock)
		{
			Validate.IsNotNullOrEmpty(itemCode, "ItemCode");

			double quantity = 0;
			// baseEntry and baseLine are cast to int, so both must have values; a null throws
			// InvalidOperationException before the query runs. The result is 0 when the query
			// returns no row.
			string sqlQueryIlQuantiTyLockedByOtherDocuments = SboCommands.GetQueryQuantityLockedByOtherDocuments(itemCode, itemTransactionalInfoKey, luid, qualityStatusCode, locationCode, invLockingLevel, baseType, (int)baseEntry, (int)baseLine, tordeniaWhsCode, Connection.DbCultureInfo, Connection.DbTool);
		    using (ISboRecordset recordsetQuantityLockedByOtherDocuments = SboRecordsetHelper.RunQuery(s_log, sqlQueryIlQuantiTyLockedByOtherDocuments, Connection))
		    {
		        if (!recordsetQuantityLockedByOtherDocuments.EoF)
		        {
                    quantity = recordsetQuantityLockedByOtherDocuments.GetTypedValue<double>(TordeniaInventoryLockingDetail.Fields.Quantity);
		        }
		    }

		    return quantity;
		}
		
		public bool AuditTrailExistsOnLockingTable()
		{
			bool exists = false;

            // Counts audit trail entries for the TORDENIA_INLD table; the result is true only when
            // the first row's Count column is above 0, and false when no row comes back.
            string sqlQueryIlQuantiTyLockedByOtherDocuments = SboCommands.GetQueryGetAuditTrailCount("TORDENIA_INLD", Connection.DbCultureInfo, Connection.DbTool);

            using (ISboRecordset recordsetQuantityLockedByOtherDocuments = SboRecordsetHelper.RunQuery(s_log, sqlQueryIlQuantiTyLockedByOtherDocuments, Connection))
            {
                if (!recordsetQuantityLockedByOtherDocuments.EoF)
                {
                    int count = recordsetQuantityLockedByOtherDocuments.GetTypedValue<int>("Count");
                    exists = count > 0;
                }
            }
            
            return exists;
		}

		/// <summary>
		/// Dispatches on the base document of the move line. Lines based on a pick list move their
		/// locks directly, lines based on a move go through the pick list linked to that move, and
		/// any other base type leaves the locks unchanged.
		/// </summary>
		public void UpdateInventoryLockingDetailsByMove(TordeniaMoveLine moveLine)
		{
			switch (moveLine.BaseType)
			{
				case "TORDENIA_PLHE":
					UpdateInventoryLockingDetailsByMoveForPickList(moveLine, true);
					break;

				case "TORDENIA_MVHE":
					UpdateInventoryLockingDetailsByMoveForMove(moveLine);
					break;

			}
		}

        public void UpdateInventoryLockingDetailsByMoveForMove(TordeniaMoveLine line)
        {
            /*NOTE!!! There is no UI possibility to lock the manually added lines on the move document
            Therefore the update happens only if there is any lock for the picklist.
              */

            TordeniaLinkPickListLastMoveProvider lastMoveProvider = new TordeniaLinkPickListLastMoveProvider(Connection);
            // Finds the pick list line whose last move is this move line; without such a link
            // there is no lock to follow, and nothing happens.
            using (TordeniaLinkPickListLastMove lastMove = lastMoveProvider.GetBOByLastMove(line.BaseEntry, line.BaseLine))
            {
                if (lastMove != null)
                {
                    // A substitute line that carries the pick list's base keys and the move's
                    // stock data, so the pick list routine below can find the locks by their pick
                    // list base.
                    TordeniaMoveLine generatedTordeniaMoveLine = new TordeniaMoveLine()
                    {
                        BaseEntry = lastMove.PickListDocEntry,
                        BaseLine = lastMove.PickLineLineNum,
                        BaseType = "TORDENIA_PLHE",
                        ItemTransactionalInfoKey = line.ItemTransactionalInfoKey,
                        DestinationLogisticUnitIdentKey = line.DestinationLogisticUnitIdentKey,
                        DestinationQualityStatusCode = line.DestinationQualityStatusCode,
                        DestinationStorageLocationCode = line.DestinationStorageLocationCode,
                        SourceLogisticUnitIdentKey = line.SourceLogisticUnitIdentKey,
                        SourceQualityStatusCode = line.SourceQualityStatusCode,
                        SourceStorageLocationCode = line.SourceStorageLocationCode,
                        ItemCode = line.ItemCode,
                        ItemDescription = line.ItemDescription,
                        Quantity = line.Quantity,
                        QuantityPerUom = line.QuantityPerUom,
                        Uom = line.Uom
                    };

                    // Passing isFromPicking as false makes the routine move only the locks that
                    // sit exactly at this move's source location, logistic unit and quality
                    // status.
                    UpdateInventoryLockingDetailsByMoveForPickList(generatedTordeniaMoveLine, false);
                }
            }
        }

        /// <summary>
        /// Moves the locks attached to the move line's base line to the move's destination. It
        /// consumes the moved quantity lock by lock and splits the last lock when only part of it
        /// moves. A line with no base line is ignored, and BaseEntry must have a value because it
        /// is cast to int.
        /// </summary>
        public void UpdateInventoryLockingDetailsByMoveForPickList(TordeniaMoveLine moveLine, bool isFromPicking)
        {
            if (moveLine.BaseLine.HasValue)
            {
                // All updates and any inserted split-off lock commit together when Complete is
                // reached; an exception before that rolls them all back.
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    TordeniaItemInfo cachedItemInfo = null;

                    // Moved quantity in base units; for example, 3 units of 12 each gives 36.
                    double quantity = moveLine.Quantity * moveLine.QuantityPerUom;

                    // updateLock is true, so the rows read here stay locked while this transaction
                    // rewrites them.
                    CollectionWithDispose<TordeniaInventoryLockingDetail> locksForBase = GetInventoryLockingDetailsByBase(moveLine.BaseType, (int)moveLine.BaseEntry, moveLine.BaseLine, true);
                    if (locksForBase.Count > 0)
                    {
                        TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
                        cachedItemInfo = itemProvider.GetCachedItemInfo(moveLine.ItemCode);
                        // Rounds to the item's unit decimals, or to 6 when no item info is found,
                        // so comparisons with stored lock quantities are not thrown off by
                        // floating point remainders. Rounding happens only when locks exist, which
                        // is also the only case where cachedItemInfo is used below.
                        quantity = FormattingHelper.RoundSAPDecimal(quantity, cachedItemInfo != null ? cachedItemInfo.UomDecimals : 6);
                    }

                    foreach (TordeniaInventoryLockingDetail lockOnBase in locksForBase)
                    {
                        // When picking, a lock already at the destination (same location, logistic
                        // unit and quality status) is skipped so it is not consumed twice; when
                        // moving, only locks at the source are considered.
                        if (isFromPicking)
                        {
                            if (lockOnBase.StorageLocationCode == moveLine.DestinationStorageLocationCode &&
                                lockOnBase.LogisticUnitIdentKey == moveLine.DestinationLogisticUnitIdentKey &&
                                lockOnBase.QualityStatusCode == moveLine.DestinationQualityStatusCode) continue;
                        }
                        else
                        {
                            if (lockOnBase.StorageLocationCode != moveLine.SourceStorageLocationCode ||
                               lockOnBase.LogisticUnitIdentKey != moveLine.SourceLogisticUnitIdentKey ||
                               lockOnBase.QualityStatusCode != moveLine.SourceQualityStatusCode) continue;
                        }

                        // A lock no larger than the remaining quantity moves whole. Example: locks
                        // of 10 and 30 with a move of 25; the lock of 10 moves and 15 remains, and
                        // the lock of 30 is larger, so it is split below.
                        if (lockOnBase.Quantity <= quantity)
                        {
                            lockOnBase.StorageLocationCode = moveLine.DestinationStorageLocationCode;
                            lockOnBase.LogisticUnitIdentKey = moveLine.DestinationLogisticUnitIdentKey;
                            lockOnBase.QualityStatusCode = moveLine.DestinationQualityStatusCode;
                            lockOnBase.ItemTransactionalInfoKey = moveLine.ItemTransactionalInfoKey;
                            UpdateBO(lockOnBase, false, false);

                            quantity -= lockOnBase.Quantity;
                            // Stops once the moved quantity is used up; the remaining locks stay
                            // where they are.
                            if (quantity <= 0)
                            {
                                break;
                            }
                        }
                        else if (lockOnBase.Quantity > quantity)
                        {
                            // The lock is split: a new lock keeps the remaining quantity in the source, the original lock follows the moved quantity to the destination.

                            double quantityToLeaveInSource = lockOnBase.Quantity - quantity;

                            // Continuing the example, the new lock keeps 30 - 15 = 15 at the
                            // source with all of the original lock's coordinates and base
                            // references, while the original lock is cut to 15 and moved.
                            using (TordeniaInventoryLockingDetail newIlLock = GetNewBO())
                            {
                                newIlLock.InventoryLockingLevel = lockOnBase.InventoryLockingLevel;
                                newIlLock.BaseEntry = lockOnBase.BaseEntry;
                                newIlLock.BaseLine = lockOnBase.BaseLine;
                                newIlLock.BaseType = lockOnBase.BaseType;

                                newIlLock.ItemTransactionalInfoKey = lockOnBase.ItemTransactionalInfoKey;
                                newIlLock.InventoryLockStatusCode = lockOnBase.InventoryLockStatusCode;
                                newIlLock.ItemCode = lockOnBase.ItemCode;
                                newIlLock.LogisticUnitIdentKey = lockOnBase.LogisticUnitIdentKey;
                                newIlLock.QualityStatusCode = lockOnBase.QualityStatusCode;
                                newIlLock.SerialNumber = lockOnBase.SerialNumber;
                                newIlLock.StorageLocationCode = lockOnBase.StorageLocationCode;
                                newIlLock.TordeniaWhsCode = lockOnBase.TordeniaWhsCode;

                                newIlLock.Quantity = quantityToLeaveInSource;
                                // The second-unit quantity is recalculated from the new piece
                                // quantity using the item info, so it matches the split quantity.
                                newIlLock.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(newIlLock.Quantity, cachedItemInfo);
                                newIlLock.Uom2 = lockOnBase.Uom2;
                                AddBO(newIlLock);
                            }

                            lockOnBase.StorageLocationCode = moveLine.DestinationStorageLocationCode;
                            lockOnBase.LogisticUnitIdentKey = moveLine.DestinationLogisticUnitIdentKey;
                            lockOnBase.QualityStatusCode = moveLine.DestinationQualityStatusCode;
                            lockOnBase.Quantity = quantity;
                            lockOnBase.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(lockOnBase.Quantity, cachedItemInfo);
                            lockOnBase.ItemTransactionalInfoKey = moveLine.ItemTransactionalInfoKey;
                            UpdateBO(lockOnBase, false, false);

                            // A split always uses up the rest of the moved quantity, so no further
                            // lock needs to be examined.
                            break;
                        }
                    }

                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// Sums the lock quantities for a base document. For a move the sum is taken from the pick
        /// list line linked to it, and a move given without a line number yields 0.
        /// </summary>
        public double GetLockedQuantityByBase(string baseType, int baseEntry, int? baseLine, bool updateLock)
		{
			double sum = 0;
			if (baseType == "TORDENIA_MVHE")
			{
				if (baseLine != null)
				{
					sum = GetLockedQuantityForMove(baseEntry, (int)baseLine, updateLock);
				}
			}
			else
			{
                CollectionWithDispose<TordeniaInventoryLockingDetail> il = GetInventoryLockingDetailsByBase(baseType, baseEntry, baseLine, updateLock);
                if (il != null)
				{
					foreach (TordeniaInventoryLockingDetail item in il)
					{
						sum = sum + item.Quantity;
					}
				}
			}
			return sum;
		}

		private double GetLockedQuantityForMove(int moveDocEntry, int moveLineNum, bool updateLock)
		{
			string sqlQueryGetPickListDocEntryLineNum = SboCommands.GetQueryGetPickListDocEntryLineNum(moveDocEntry, moveLineNum, Connection.DbCultureInfo);
			int pickListDocEntry = 0;
			int pickListLineNum = 0;
			using (ISboRecordset recordsetExpmb = SboRecordsetHelper.RunQuery(s_log, sqlQueryGetPickListDocEntryLineNum, Connection))
			{
				if (!recordsetExpmb.EoF)
				{
					pickListDocEntry = recordsetExpmb.GetTypedValue<int>(TordeniaLinkPickListLastMove.Fields.PickListDocEntry);
					pickListLineNum = recordsetExpmb.GetTypedValue<int>("PickListLineNum");
				}
			}

			return (GetLockedQuantityByBase("TORDENIA_PLHE", pickListDocEntry, pickListLineNum, updateLock));
		}

		/// <summary>
		/// Deletes, in one statement, every lock of the base type whose base entry is in the list.
		/// For entries 5 and 7 the condition becomes BaseEntry IN ( 5, 7 ), with each value
		/// formatted by SqlCommandHelper and the separator added only before the second and later
		/// values.
		/// </summary>
		public void RemoveInventoryLockingByBase(string baseType, IList<int> baseEntries)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("DELETE FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
			sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", TordeniaInventoryLockingDetail.Fields.BaseType), SqlCommandHelper.FormatAndEscapeColumnValue(baseType, Connection.DbCultureInfo));

			sb.AppendFormat(" AND {0} IN ( ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", TordeniaInventoryLockingDetail.Fields.BaseEntry));
			string sep = string.Empty;
			foreach (int baseEntry in baseEntries)
			{
				sb.AppendFormat("{0}{1}", sep, SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, Connection.DbCultureInfo));
				sep = ", ";
			}

			sb.AppendFormat(" )");

			SboRecordsetHelper.RunQueryNoReturn(s_log, sb.ToString(), Connection);
		}

		/// <summary>
		/// Deletes at most one lock, the one with the given internal key, using the connection's
		/// query builder so the syntax follows its database tool.
		/// </summary>
		public void RemoveInventoryLockingByInternalKey(int internalKey)
		{
			DbQueryBuilder queryBuilder = Connection.DbTool.GetQueryBuilder(false);
			queryBuilder.DeleteFrom.EscTableName("TORDENIA_INLD")
				.CRLF.Where.EscTableColumnName("TORDENIA_INLD", TordeniaInventoryLockingDetail.Fields.InternalKey)
				.Eq.AppendConstantValues(internalKey);

			SboRecordsetHelper.RunQueryNoReturn(s_log, queryBuilder.ToString(), Connection);
		}

		/// <summary>
		/// Deletes the locks of one base document, limited to pairs of storage location and item
		/// codes. A map of location A to items x and y, and of location B to item z, yields (
		/// (StorLocCode = A AND ItemCode IN (x, y)) OR (StorLocCode = B AND ItemCode IN (z)) ); the
		/// first group is preceded by a blank and each later one by OR.
		/// </summary>
		public void RemoveInventoryLockingByBaseAndItemLocation(string baseType, int baseEntry, TordeniaDictionary<string, Collection<string>> itemLocations)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("DELETE FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
			sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", TordeniaInventoryLockingDetail.Fields.BaseType), SqlCommandHelper.FormatAndEscapeColumnValue(baseType, Connection.DbCultureInfo));
			sb.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", TordeniaInventoryLockingDetail.Fields.BaseEntry), SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, Connection.DbCultureInfo));
			sb.Append("\r\n AND ( ");

			string sep = " ";
			foreach (string locationCode in itemLocations.Keys)
			{
				sb.AppendFormat("\r\n {0} (", sep);
				sb.AppendFormat("\r\n {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "StorLocCode"), SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, Connection.DbCultureInfo));

				sb.AppendFormat("\r\n AND {0} IN ( ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", TordeniaInventoryLockingDetail.Fields.ItemCode));

				string innerSep = string.Empty;
				foreach (string itemCode in itemLocations[locationCode])
				{
					sb.AppendFormat("{0}{1}", innerSep, SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, Connection.DbCultureInfo));
					innerSep = ", ";
				}
				sb.AppendFormat(" ))");

				sep = " OR ";
			}

			sb.Append(") ");
			SboRecordsetHelper.RunQueryNoReturn(s_log, sb.ToString(), Connection);
		}

		/// <summary>
		/// Reads a customer's locks, filtered by an optional item, order and transactional info key
		/// and ordered by the InvLockLevel column; the card code must not be null or empty.
		/// </summary>
		public CollectionWithDispose<TordeniaInventoryLockingDetail> GetInventoryLockingDetailsByCustomerOrOrder(string itemCode, string cardCode, string baseType, int? baseEntry, int? itriKey, bool updateLock)
		{
			Validate.IsNotNullOrEmpty(cardCode, "CardCode");

			CollectionWithDispose<TordeniaInventoryLockingDetail> inventoryLockingDetails = new CollectionWithDispose<TordeniaInventoryLockingDetail>();

			TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaInventoryLockingDetail), SboCommands.GetWhereClauseGetInventoryLockingByCustomerOrOrder(cardCode, itemCode, baseType, baseEntry, itriKey, Connection.DbTool), SqlCommandHelper.EscapeColumnName("InvLockLevel"), updateLock, inventoryLockingDetails);
			return inventoryLockingDetails;
		}

		public CollectionWithDispose<TordeniaInventoryLockingDetail> GetInventoryLockingDetailsByCustomerOrOrderOrBase(string itemCode, string cardCode, string baseType, int? baseEntry, int? baseLine, int? itriKey, bool updateLock)
		{
			CollectionWithDispose<TordeniaInventoryLockingDetail> inventoryLockingDetails = new CollectionWithDispose<TordeniaInventoryLockingDetail>();
			// Every base type except BeasProductionOrder, including no base type at all, uses the
			// generic where clause ordered by BaseType descending. Production order bases are read
			// through BeasIntegrationProvider into the same collection.
			if(string.IsNullOrEmpty(baseType) || baseType != SboObjectTypes.BeasProductionOrder)
			{
				TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaInventoryLockingDetail), SboCommands.GetWhereClauseGetInventoryLockingByCustomerOrOrderOrBase(cardCode, itemCode, baseType, baseEntry, baseLine, itriKey, Connection.DbTool), SqlCommandHelper.EscapeColumnName("BaseType") + " DESC ", updateLock, inventoryLockingDetails);
			}
			else
			{
				BeasIntegrationProvider.GetBOsFromInventoryLockingsByBeas(s_log, Connection, typeof(TordeniaInventoryLockingDetail), cardCode, itemCode, baseEntry, baseLine, itriKey, updateLock, inventoryLockingDetails);
			}

			return inventoryLockingDetails;
		}

		/// <summary>
		/// Marked obsolete with error set to true, so any call to this overload fails to compile;
		/// it reads like the newer overload with no transactional info key.
		/// </summary>
		[Obsolete("Use: GetInventoryLockingDetailsByCustomerOrOrderOrBase instead", true)]
		public CollectionWithDispose<TordeniaInventoryLockingDetail> GetInventoryLockingDetailsByCustomerOrOrder(string itemCode, string cardCode, string baseType, int? baseEntry, bool updateLock)
		{
			Validate.IsNotNullOrEmpty(cardCode, "CardCode");

			CollectionWithDispose<TordeniaInventoryLockingDetail> inventoryLockingDetails = new CollectionWithDispose<TordeniaInventoryLockingDetail>();

			TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaInventoryLockingDetail), SboCommands.GetWhereClauseGetInventoryLockingByCustomerOrOrder(cardCode, itemCode, baseType, baseEntry, null, Connection.DbTool), SqlCommandHelper.EscapeColumnName("InvLockLevel"), updateLock, inventoryLockingDetails);
			return inventoryLockingDetails;
		}

		/// <summary>
		/// Customer-only variant; no base document filter is applied.
		/// </summary>
		public CollectionWithDispose<TordeniaInventoryLockingDetail> GetInventoryLockingDetailsByCustomer(string itemCode, string cardCode, int? itriKey, bool updateLock)
		{
			Validate.IsNotNullOrEmpty(cardCode, "CardCode");

			CollectionWithDispose<TordeniaInventoryLockingDetail> inventoryLockingDetails = new CollectionWithDispose<TordeniaInventoryLockingDetail>();

			TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaInventoryLockingDetail), SboCommands.GetWhereClauseGetInventoryLockingByCustomer(cardCode, itemCode, itriKey, Connection.DbTool), SqlCommandHelper.EscapeColumnName("InvLockLevel"), updateLock, inventoryLockingDetails);
			return inventoryLockingDetails;
		}

		/// <summary>
		/// Copies each listed lock field from the temporary lock into the destination and returns
		/// the same destination instance, so calls can be chained; the destination's internal key
		/// is not set here.
		/// </summary>
		public TordeniaInventoryLockingDetail CopyFromTempInventoryLocking(TordeniaInventoryLockingDetail destination, TordeniaTempInventoryLocking source)
		{
			destination.BaseEntry = source.BaseEntry;
			destination.BaseLine = source.BaseLine;
			destination.BaseType = source.BaseType;
			destination.CardCode = source.CardCode;
			destination.CardName = source.CardName;
			destination.InventoryLockingLevel = source.InventoryLockingLevel;
			destination.InventoryLockStatusCode = source.InventoryLockStatusCode;
			destination.ItemCode = source.ItemCode;
			destination.ItemTransactionalInfoKey = source.ItemTransactionalInfoKey;
			destination.LogisticUnitIdentKey = source.LogisticUnitIdentKey;
			destination.TordeniaWhsCode = source.TordeniaWhsCode;
			destination.QualityStatusCode = source.QualityStatusCode;
			destination.Quantity = source.Quantity;
			destination.SerialNumber = source.SerialNumber;
			destination.StorageLocationCode = source.StorageLocationCode;
			destination.QuantityUom2 = source.QuantityUom2;
			destination.Uom2 = source.Uom2;
			destination.IsSystem = source.IsSystem;

			return destination;
		}

		/// <summary>
		/// Resolves the controller type once per process, using double-checked locking on s_log so
		/// that concurrent first calls perform a single lookup. It then creates a new instance on
		/// every call through the type's parameterless constructor.
		/// </summary>
		public IStockAllocationScreenController GetStockAllocationScreenController()
        {
			if (s_stockAllocationScreenControllerType == null)
            {
				lock (s_log)
                {
					if (s_stockAllocationScreenControllerType == null)
                    {
						TordeniaPropertyProvider ppProvider = new TordeniaPropertyProvider(Connection);
						// The SASCTRL property names the extension that holds the controller's
						// type name.
						TordeniaProperty tordeniaProperty = ppProvider.GetBO("SASCTRL");
						TordeniaExtensionProvider extProvider = new TordeniaExtensionProvider(Connection);
						using (TordeniaExtension stockAllocationScreenExt = extProvider.GetBO(tordeniaProperty.ExtensionCode))
                        {
							if (stockAllocationScreenExt == null)
                            {
								// The DBNull marker records that no extension is configured, so
								// later calls return null at once without querying again.
								s_stockAllocationScreenControllerType = typeof(DBNull);
								s_log.InfoFormat("StockAllocationScreen - No controller is set.");
								return null;
							}

							string sasControllerType = stockAllocationScreenExt.Type;
							// Type.GetType needs a name it can resolve, usually an
							// assembly-qualified one. When it fails, the field is null again
							// before the throw, so the next call repeats the lookup.
							s_stockAllocationScreenControllerType = Type.GetType(sasControllerType);
							if (s_stockAllocationScreenControllerType == null)
							{
								throw new FensanixException(string.Format("StockAllocationScreen - The controller of type '{0}' can NOT be found.", sasControllerType));
							}
						}
					}
				}
            }
			else if (s_stockAllocationScreenControllerType == typeof(DBNull))
            {
				return null;
			}

			return (IStockAllocationScreenController)Activator.CreateInstance(s_stockAllocationScreenControllerType);
		}

		/// <summary>
		/// Reads the parameter values registered under SASCTRL as a dictionary, with all four flags
		/// of GetParameterValuesAsDictionary passed as true.
		/// </summary>
		public TordeniaDictionary<string, TordeniaParameterValue> GetParametersStockAllocationScreenController()
        {
			TordeniaParameterValueProvider pvProvider = new TordeniaParameterValueProvider(Connection);
			return pvProvider.GetParameterValuesAsDictionary("SASCTRL", true, true, true, true);
        }

		/// <summary>
		/// Builds the allocation screen query from the controller's view name and order-by for the
		/// chosen grouping, plus the item, warehouse and customer filters. Returns null when no
		/// controller is configured or no parameters come back.
		/// </summary>
		public string GetStockAllocationScreenQuery(StockAllocationScreenGroupingOptions groupingOption, string itemCode, string sboWhsCode, string customerFrom, string customerTo, int? customerGroup)
        {
			IStockAllocationScreenController controller = GetStockAllocationScreenController();
			TordeniaDictionary<string, TordeniaParameterValue> parameters = GetParametersStockAllocationScreenController();
			if (controller != null && parameters != null)
			{
				string orderBy = controller.GetOrderBy(parameters, groupingOption);

				return SboCommands.GetStockAllocationScreenQuery(controller.GetViewName(parameters, groupingOption), orderBy, itemCode, sboWhsCode, customerFrom, customerTo, customerGroup, Connection.DbTool);
			}

			return null;
		}

		/// <summary>
		/// Asks the controller for the localization key of the grouping; returns null under the
		/// same conditions as GetStockAllocationScreenQuery.
		/// </summary>
		public string GetStockAllocationScreenLocalizationKey(StockAllocationScreenGroupingOptions groupingOption)
        {
			IStockAllocationScreenController controller = GetStockAllocationScreenController();
			TordeniaDictionary<string, TordeniaParameterValue> parameters = GetParametersStockAllocationScreenController();
			if (controller != null && parameters != null)
			{
				return controller.GetLocalizationKey(parameters, groupingOption);
			}

			return null;
		}

		/// <summary>
		/// Forwards to the ref overload using its own parameter copies, so the caller's variables
		/// stay unchanged even though the main overload overwrites them.
		/// </summary>
		public FensanixError UpdateInventoryLocking(double qty, int? lockInternalKey, int lockLevel, int salesOrderDocEntry, int salesInvoiceDocEntry, string cardCodeParameter, string itemCode, int? luid, string locationCode, string qualityStatusCode, string tordeniaWhsCode, int? itriKey, string baseType, bool dummy)
        {
			return UpdateInventoryLocking(qty, lockInternalKey, lockLevel, salesOrderDocEntry, salesInvoiceDocEntry, cardCodeParameter, ref itemCode, ref luid, ref locationCode, ref qualityStatusCode, ref tordeniaWhsCode, ref itriKey, ref baseType);
		}

		/// <summary>
		/// Either resizes an existing lock (when lockInternalKey is set) or creates new RESERVED
		/// locks for a sales order, a sales invoice or no base document, checking free stock first.
		/// Returns null on success or when the given lock no longer exists, and otherwise returns
		/// an error object instead of throwing. The ref parameters may be overwritten with the
		/// existing lock's values, and baseType is replaced by the sales document type.
		/// </summary>
		public FensanixError UpdateInventoryLocking(double qty, int? lockInternalKey, int lockLevel, int salesOrderDocEntry, int salesInvoiceDocEntry, string cardCodeParameter, ref string itemCode, ref int? luid, ref string locationCode, ref string qualityStatusCode, ref string tordeniaWhsCode, ref int? itriKey, ref string baseType)
		{
			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
				TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(itemCode);

				if (lockInternalKey != null)
				{
					using (TordeniaInventoryLockingDetail il = GetBO((int)lockInternalKey))
					{
						if (il != null)
						{
							// Shrinking a lock, or keeping its size, needs no stock check: a lock
							// of 8 set to 5 is written at once.
							if (il.Quantity >= qty)
							{
								il.Quantity = qty;

								il.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(il.Quantity, itemInfo);
								UpdateBO(il, false, false);

								scope.Complete();

								return null;
							}

							// Growing a lock checks free stock at the lock's own coordinates;
							// these are copied into the ref parameters and so become visible to
							// the caller.
							itemCode = il.ItemCode;
							luid = il.LogisticUnitIdentKey;
							locationCode = il.StorageLocationCode;
							qualityStatusCode = il.QualityStatusCode;
							tordeniaWhsCode = il.TordeniaWhsCode;
							itriKey = il.ItemTransactionalInfoKey;
							baseType = il.BaseType;

							// Only the increase must be free: raising a lock of 5 to 8 needs 3
							// free units. On failure the scope is left without Complete, so
							// nothing is written.
							if (IsQuantityFree(qty - il.Quantity, Connection, lockLevel, ref itemCode, ref luid, ref locationCode, ref qualityStatusCode, ref tordeniaWhsCode, ref itriKey, ref baseType))
							{
								il.Quantity = qty;
								il.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(il.Quantity, itemInfo);
								UpdateBO(il, false, false);

								scope.Complete();

								return null;
							}
							else
							{
								return FensanixErrors.InventoryLocking_NotEnoughFreeStock(s_log);
							}
						}

						// The given key has no lock; nothing changes and success is returned.
						scope.Complete();

						return null;
					}
				}

				// Values stored on the new locks, taken from the caller's transactional info key
				// and logistic unit.
				int? tempItriKey = itriKey;
				int? tempLuid = luid;
				// Item LUID is the default level. The batch and best before search level, or a
				// missing logistic unit, switches to batch level, and the batch search level also
				// drops the logistic unit. For example, LUID level with luid 42 keeps LUID level
				// and luid 42, while a null luid gives batch level.
				TordeniaInventoryLockingLevel tempInvLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
				if ((TordeniaInventoryLockingLevelSearchParam)lockLevel == TordeniaInventoryLockingLevelSearchParam.ItemBatchNumberBestBeforeDate)
				{
					tempLuid = null;
					tempInvLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
				}

				if (tempInvLockingLevel == TordeniaInventoryLockingLevel.ItemLUID && tempLuid == null)
				{
					tempInvLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
				}

				// Only one sales document may be given; this check runs before any write, so
				// returning here leaves nothing to roll back.
				if (salesInvoiceDocEntry > 0 && salesOrderDocEntry > 0)
				{
					return FensanixErrors.InventoryLocking_MultipleSalesDocumentsFilledIn(s_log);
				}

				// The caller's baseType is discarded and replaced by the sales order or invoice
				// object type as a string, or stays null when neither is given; baseEntry -1 marks
				// the absence of a base document.
				baseType = null;
				int baseEntry = -1;

				if (salesOrderDocEntry > 0)
				{
					baseType = ((int)Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboObjectType.SalesOrder).ToString();
					baseEntry = salesOrderDocEntry;

					// The sales document must have an open line for this item and customer; when
					// the query returns zero rows, an error is returned before anything is
					// written.
					string sqlQueryGetOpenSalesOrderLine = SboCommands.GetQueryGetOpenSalesOrderLine(salesOrderDocEntry, itemCode, cardCodeParameter, Connection.DbTool);
				    using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, sqlQueryGetOpenSalesOrderLine, Connection))
				    {
					    if (recordset.RecordCount == 0)
					    {
						    return FensanixErrors.InventoryLocking_NoOpenSalesOrderLineNotFound(s_log);
					    }
				    }
				}

				if (salesInvoiceDocEntry > 0)
				{
					baseType = ((int)Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboObjectType.SalesInvoice).ToString();
					baseEntry = salesInvoiceDocEntry;

					string sqlQueryGetOpenSalesInvoiceLine = SboCommands.GetQueryGetOpenSalesInvoiceLine(salesInvoiceDocEntry, itemCode, cardCodeParameter, Connection.DbTool);
				    using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, sqlQueryGetOpenSalesInvoiceLine, Connection))
				    {
					    if (recordset.RecordCount == 0)
					    {
						    return FensanixErrors.InventoryLocking_NoOpenSalesInvoiceLineNotFound(s_log);
					    }
				    }
				}

				if (String.IsNullOrEmpty(cardCodeParameter))
				{
					return FensanixErrors.InventoryLocking_NoCardCode(s_log);
				}

				// Free stock is checked for the full requested quantity at the caller's
				// coordinates.
				if (IsQuantityFree(qty,
						   Connection,
						   lockLevel,
						   ref itemCode,
						   ref luid,
						   ref locationCode,
						   ref qualityStatusCode,
						   ref tordeniaWhsCode,
						   ref itriKey,
						   ref baseType))
				{
					string dummy1 = null;

					string dummy2 = null;

					// The card code must exist as a business partner; its code and name are read
					// from the result, and when there are several rows the last one wins.
					string sqlQueryGetBusinessPartner = SboCommands.GetQueryGetBusinessPartner(cardCodeParameter, Connection.DbCultureInfo);
				    using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, sqlQueryGetBusinessPartner, Connection))
				    {
					    if (recordset.RecordCount == 0)
					    {
						    return FensanixErrors.InventoryLocking_NoCardCode(s_log);
					    }

					    while (!recordset.EoF)
					    {
						    dummy1 = recordset.GetTypedValue<string>(TordeniaInventoryLockingDetail.Fields.CardCode);
						    dummy2 = recordset.GetTypedValue<string>(TordeniaInventoryLockingDetail.Fields.CardName);
						    recordset.MoveNext();
					    }
				    }

					// With a sales document, the quantity is spread over that document's open
					// lines for the item.
					if (baseEntry != -1)
					{
						string sqlQueryGetOpenSalesDocumentLineWithLockedQuantity = null;
						if (baseType == ((int)Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboObjectType.SalesOrder).ToString())
						{
							sqlQueryGetOpenSalesDocumentLineWithLockedQuantity = SboCommands.GetQueryGetOpenSalesOrderLineWithLockedQuantity(baseEntry, itemCode, Connection.DbTool);
						}
						else
						{
							sqlQueryGetOpenSalesDocumentLineWithLockedQuantity = SboCommands.GetQueryGetOpenSalesInvoiceLineWithLockedQuantity(baseEntry, itemCode, Connection.DbTool);
						}

						double quantityNeededForLock = qty;

					    using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, sqlQueryGetOpenSalesDocumentLineWithLockedQuantity, Connection))
					    {
						    while (!recordset.EoF)
						    {
							    using (TordeniaInventoryLockingDetail newIlLock = GetNewBO())
							    {
								    double diffBetweenNeededAndLockedQuantity = recordset.GetTypedValue<double>("OpenInvQty") - recordset.GetTypedValue<double>(TordeniaInventoryLockingDetail.Fields.Quantity);

								    newIlLock.CardCode = dummy1;
								    newIlLock.CardName = dummy2;
								    newIlLock.InventoryLockingLevel = tempInvLockingLevel;
								    newIlLock.InventoryLockStatusCode = "RESERVED";
								    newIlLock.ItemCode = itemCode;
								    newIlLock.ItemTransactionalInfoKey = tempItriKey;
								    newIlLock.LogisticUnitIdentKey = tempLuid;
								    newIlLock.TordeniaWhsCode = tordeniaWhsCode;
								    newIlLock.QualityStatusCode = qualityStatusCode;
								    newIlLock.Quantity = Math.Min(quantityNeededForLock, diffBetweenNeededAndLockedQuantity);

								    newIlLock.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(newIlLock.Quantity, itemInfo);
								    newIlLock.Uom2 = itemInfo.Uom2;
								    newIlLock.BaseEntry = baseEntry;
								    newIlLock.BaseType = baseType;

								    newIlLock.BaseLine = recordset.GetTypedValue<int>("LineNum");

								    // A non-positive amount, from a fully locked line or nothing
								    // left to lock, produces no record.
								    if (newIlLock.Quantity > 0)
								    {
									    quantityNeededForLock -= newIlLock.Quantity;
									    AddBO(newIlLock);
								    }
							    }
							    if (qty <= 0)
							    {
								    break;
							    }
							    recordset.MoveNext();
						    }
					    }

						// If the open lines cannot absorb the whole quantity, the error reports
						// the requested and remaining amounts. Leaving the scope without Complete
						// rolls back the locks already added above.
						if (quantityNeededForLock > 0)
						{
							return FensanixErrors.InventoryLocking_QuantityToLockTooLarge(s_log, qty, quantityNeededForLock);
						}
					}
					else
					{
						// Without a base document, a single lock for the whole quantity is created
						// with no base fields, and only if the quantity is positive.
						using (TordeniaInventoryLockingDetail newIlLock = GetNewBO())
						{
							newIlLock.CardCode = dummy1;
							newIlLock.CardName = dummy2;
							newIlLock.InventoryLockingLevel = tempInvLockingLevel;
							newIlLock.InventoryLockStatusCode = "RESERVED";
							newIlLock.ItemCode = itemCode;
							newIlLock.ItemTransactionalInfoKey = tempItriKey;
							newIlLock.LogisticUnitIdentKey = tempLuid;
							newIlLock.TordeniaWhsCode = tordeniaWhsCode;
							newIlLock.QualityStatusCode = qualityStatusCode;
							newIlLock.Quantity = qty;
							
							newIlLock.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(newIlLock.Quantity, itemInfo);
							newIlLock.Uom2 = itemInfo.Uom2;

							if (newIlLock.Quantity > 0)
							{
								AddBO(newIlLock);
							}
						}

					}
				}
				else
				{
					// Free stock is too small; nothing has been written, and the error is
					// returned.
					return FensanixErrors.InventoryLocking_NotEnoughFreeStock(s_log);
				}

				// Commits the new locks; every earlier return skips this line.
				scope.Complete();
			}

			return null;
		}

		/// <summary>
		/// True when the free stock at the given coordinates covers qty, with equality counting: 7
		/// free and qty 7 gives true.
		/// </summary>
		public bool IsQuantityFree(double qty, TordeniaDbConnection dbConn, int lockLevel, ref string itemCode, ref int? luid, ref string locationCode, ref string qualityStatusCode, ref string tordeniaWhsCode, ref int? itriKey, ref string baseType)
        {
			return GetQuantityFree(dbConn, lockLevel, ref itemCode, ref luid, ref locationCode, ref qualityStatusCode, ref tordeniaWhsCode, ref itriKey, ref baseType) >= qty;
		}

		/// <summary>
		/// Gets the free quantity from the inventory provider on dbConn, grouped by logistic unit,
		/// or by batch and best before date when the batch search level is given, in which case the
		/// logistic unit filter is dropped. The filter covers item, warehouse, transactional info
		/// key, storage location and the single quality status, excludes lost and found stock and
		/// orders by FEFO; the ref parameters are only read here.
		/// </summary>
		public double GetQuantityFree(TordeniaDbConnection dbConn, int lockLevel, ref string itemCode, ref int? luid, ref string locationCode, ref string qualityStatusCode, ref string tordeniaWhsCode, ref int? itriKey, ref string baseType)
		{
            int? tempItriKey = itriKey;
			int? tempLuid = luid;
			InventoryGroupingLevel tempInvGroupingLevel = InventoryGroupingLevel.LUID;
			if ((TordeniaInventoryLockingLevelSearchParam)lockLevel == TordeniaInventoryLockingLevelSearchParam.ItemBatchNumberBestBeforeDate)
			{
				tempLuid = null;
				tempInvGroupingLevel = InventoryGroupingLevel.BatchNumberBestBeforeDate;
			}

			GetFreeStockParams getFreeStockParamsUpdateLocking = new GetFreeStockParams();
			getFreeStockParamsUpdateLocking.GroupingLevel = tempInvGroupingLevel;
			getFreeStockParamsUpdateLocking.ItemCode = itemCode;
			getFreeStockParamsUpdateLocking.TordeniaWarehouseCode = tordeniaWhsCode;
			getFreeStockParamsUpdateLocking.ItemTransactionalInfoKey = tempItriKey;
			getFreeStockParamsUpdateLocking.LogisticUnitIdentificationKey = tempLuid;
			getFreeStockParamsUpdateLocking.StorageLocationCode = locationCode;
			// A null quality status still becomes a one-element collection holding null.
			getFreeStockParamsUpdateLocking.QualityStatusCodes = new Collection<string>() { qualityStatusCode };
			getFreeStockParamsUpdateLocking.AddShelfLifeToDateToGetExpiredStock = false;
			getFreeStockParamsUpdateLocking.OrderBy = FreeStockOrderBy.FEFO;
			getFreeStockParamsUpdateLocking.ExcludeLostAndFound = true;

			TordeniaInventoryProvider invProvider = new TordeniaInventoryProvider(dbConn);
			return invProvider.GetFreeQuantity(getFreeStockParamsUpdateLocking);
		}

		#endregion Methods
	}
}
