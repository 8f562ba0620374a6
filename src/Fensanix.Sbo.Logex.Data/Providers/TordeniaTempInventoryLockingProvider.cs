/*
 * Provides temporary inventory lock rows in the TORDENIA_TINL table, each tied to the document
 * holding it through LockedByType and LockedByEntry. New rows default to the ItemDetail level.
 * CheckBO validates a row against the item's cached info: storage location, batch number and
 * best-before date, item code, quality status, and the second unit of measure for catch-weight
 * items. ResetTempLockingToLocking turns a document's temporary locks into permanent inventory
 * locking details and then deletes the temporary rows through the direct SQL DELETE built in
 * RemoveTempInventoryLockingByBase. CopyFromInventoryLockingDetail is the reverse mapping, from a
 * detail onto a temporary row.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Text;
using System.Transactions;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaTempInventoryLockingProvider : TordeniaDataInternalKeyProvider<TordeniaTempInventoryLocking>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaTempInventoryLockingProvider()
            : base()
        {
        }

        public TordeniaTempInventoryLockingProvider(TordeniaDbConnection conn)
            : base()
        {
            base.Connection = conn;
        }
		

        /// <summary>
        /// Presets ItemDetail as the default level. At that level CheckBO also requires a storage
        /// location.
        /// </summary>
        public override TordeniaTempInventoryLocking GetNewBO()
        {
            TordeniaTempInventoryLocking tempInventoryLocking = base.GetNewBO();
            tempInventoryLocking.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemDetail;
            return tempInventoryLocking;
        }

        /// <summary>
        /// Problems are collected as errors rather than thrown. The exception is a level outside
        /// the four handled ones, which throws NotImplementedException after the item lookup and
        /// the switch have run.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaTempInventoryLocking bo, bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(base.Connection);
            // Item info is taken from the item provider's cache by ItemCode. It drives the batch,
            // best-before and catch-weight checks below.
            TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(bo.ItemCode);

            switch (bo.InventoryLockingLevel)
            {           
                // These three levels share the batch and best-before checks, and only ItemDetail
                // also needs a storage location. ItemQuality bypasses this block entirely.
                case TordeniaInventoryLockingLevel.ItemDetail:
                case TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate:
                case TordeniaInventoryLockingLevel.ItemLUID:
                    {
                        if (bo.InventoryLockingLevel == TordeniaInventoryLockingLevel.ItemDetail && bo.StorageLocationCode == null)
                        {
                            errors.Add(FensanixErrors.TempInventoryLockingStorageLocationCodeNotFilledIn(s_log, bo.InventoryLockingLevel.ToString()));
                        }

                        string tmpBatchnumber = null;
                        DateTime? tmpBestBeforeDate = null;

                        // Batch number and best-before date come from the linked transactional
                        // info row. With no key or no row, both stay null, so an item that
                        // requires them gets errors below.
                        if (bo.ItemTransactionalInfoKey != null)
                        {
                            TordeniaItemTransactionalInfoProvider itriProvider = new TordeniaItemTransactionalInfoProvider(base.Connection);
                            using (TordeniaItemTransactionalInfo itri = itriProvider.GetBO(bo.ItemTransactionalInfoKey.Value))
                            {
                            if (itri != null)
                            {
                                tmpBatchnumber = itri.BatchNumber1;
                                tmpBestBeforeDate = itri.BestBeforeDate;
                            }
                        }
                        }

                        // Only an item whose HasBatchnumber is true requires a batch number, and
                        // an empty string counts as missing.
                        if (itemInfo.HasBatchnumber == true && string.IsNullOrEmpty(tmpBatchnumber))
                        {
                            errors.Add(FensanixErrors.TempInventoryLockingBatchnumberNotFilledIn(s_log, bo.InventoryLockingLevel.ToString()));
                        }

                        if (itemInfo.HasBestBeforeDate == true && tmpBestBeforeDate == null)
                        {
                            errors.Add(FensanixErrors.TempInventoryLockingBestBeforeDateNotFilledIn(s_log, bo.InventoryLockingLevel.ToString()));
                        }
                    }
                    break;                
            }
            
            // Item code and quality status are required at every supported level, including
            // ItemQuality. Any other level throws.
            if (bo.InventoryLockingLevel == TordeniaInventoryLockingLevel.ItemDetail || bo.InventoryLockingLevel == TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate || bo.InventoryLockingLevel == TordeniaInventoryLockingLevel.ItemLUID || bo.InventoryLockingLevel == TordeniaInventoryLockingLevel.ItemQuality)
            {
                if (bo.ItemCode == null)
                {
                    errors.Add(FensanixErrors.TempInventoryLockingItemCodeNotFilledIn(s_log, bo.InventoryLockingLevel.ToString()));
                }

                if (bo.QualityStatusCode == null)
                {
                    errors.Add(FensanixErrors.TempInventoryLockingQualityStatusCodeNotFilledIn(s_log, bo.InventoryLockingLevel.ToString()));
                }
            }
            else
            {
                throw new NotImplementedException("The inventory locking level is not supported");
            }

            // For a catch-weight item that has QuantityUom2 set, an error is added when the
            // maximum weight computed from Quantity and the item info is zero. Otherwise a
            // catch-weight item with a null or zero QuantityUom2 gets an error. The branches are
            // exclusive, so at most one of the two errors is added.
            if (itemInfo.IsCatchWeightItem && bo.QuantityUom2 != null && TordeniaItemAllConnectionsProvider.GetMaximumWeightForCatchWeightItem(bo.Quantity, itemInfo) == 0)
            {
                errors.Add(FensanixErrors.QuantityTooSmallToHaveQuantityUom2ForCatchWeightItem(s_log, bo.Quantity,bo.ItemCode, "TORDENIA_TINL"));
            }
            else if (itemInfo.IsCatchWeightItem && (bo.QuantityUom2 == null || bo.QuantityUom2 == 0))
            {
                errors.Add(FensanixErrors.QuantityUom2ShouldBeSetForCatchWeightItem(s_log, bo.ItemCode, "TORDENIA_TINL"));
            }

            // A non-catch-weight item may not carry QuantityUom2 at all, and a value of zero still
            // counts as set here.
            if (!itemInfo.IsCatchWeightItem && bo.QuantityUom2 != null)
            {
                errors.Add(FensanixErrors.QuantityUom2CannotBeSetForNonCatchWeightItem(s_log, bo.ItemCode, "TORDENIA_TINL"));
            }

        }

        /// <summary>
        /// Copies the locking fields of a detail onto the given row and returns that same row. The
        /// row's own key and its LockedBy fields are not in the list and are left as they were.
        /// </summary>
        public TordeniaTempInventoryLocking CopyFromInventoryLockingDetail(TordeniaTempInventoryLocking destination, TordeniaInventoryLockingDetail source)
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
        /// Get temp inventory locking objects by the document key
        /// </summary>
        public CollectionWithDispose<TordeniaTempInventoryLocking> GetTempInventoryLockingByLockedBy(string lockedByType, int lockedByEntry, int? lockedByLine)
        {
            // A null or empty lockedByType is rejected before any query is built.
            Validate.IsNotNullOrEmpty(lockedByType, "LockedByType");
            // The caller owns the returned disposable collection.
            var result = new CollectionWithDispose<TordeniaTempInventoryLocking>();
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, base.Connection, typeof(TordeniaTempInventoryLocking), SboCommands.GetWhereClauseGetTempInventoryLockingByLockedBy(lockedByType, lockedByEntry, lockedByLine, base.Connection.DbCultureInfo), null, false, result);
            return result;
        }

        /// <summary>
        /// Passes the proposal's DocEntry, which must have a value, together with its ObjType.
        /// </summary>
        public void ResetTempLockingToLocking(TordeniaPickListProposal document, bool keepLUID)
        {
            ResetTempLockingToLocking(document.DocEntry.Value, document.ObjType, keepLUID);
        }

        /// <summary>
        /// For a pick list proposal (TORDENIA_PLPH) based on a production order or a Beas
        /// production order, no details are created, but the temporary rows are still deleted at
        /// the end.
        /// </summary>
        public void ResetTempLockingToLocking(int docEntry, string objType, bool keepLUID)
        {
            bool isPlannedWmsDoc = false;
            if (objType == "TORDENIA_PLPH")
            {
                TordeniaPickListProposalProvider plProposalProvider = new TordeniaPickListProposalProvider(base.Connection);
                string baseType;
                int? baseEntry, baseLine;
                plProposalProvider.GetPickListProposalBaseType(docEntry, out baseType, out baseEntry, out baseLine);
                isPlannedWmsDoc = baseType == SboObjectTypes.BeasProductionOrder || baseType == SboObjectTypes.ProductionOrder;
            }
            if (!isPlannedWmsDoc)
            {
                var tempInventoryLockingCollection = GetTempInventoryLockingByLockedBy(objType, docEntry, null);
                if (tempInventoryLockingCollection != null)
                {
                    TordeniaInventoryLockingDetailProvider detailProvider = new TordeniaInventoryLockingDetailProvider(base.Connection);
                    foreach (TordeniaTempInventoryLocking temp in tempInventoryLockingCollection)
                    {
                        // Rows whose own base is a Beas production order are skipped, so their
                        // temporary locks are removed without a permanent detail.
                        if (temp.BaseType != SboObjectTypes.BeasProductionOrder)
                        {
                            using (TordeniaInventoryLockingDetail ILDTmp = detailProvider.GetNewBO())
                            {
                                detailProvider.CopyFromTempInventoryLocking(ILDTmp, temp);
                                // When the logistic unit is not kept, the LUID is cleared and
                                // ItemDetail or ItemLUID levels fall back to
                                // ItemBatchNumberBestBeforeDate. For example, an ItemLUID row
                                // becomes a batch and best-before lock with no LUID, while other
                                // levels keep their level.
                                if (!keepLUID)
                                {
                                    ILDTmp.LogisticUnitIdentKey = null;
                                    if (ILDTmp.InventoryLockingLevel == TordeniaInventoryLockingLevel.ItemDetail || ILDTmp.InventoryLockingLevel == TordeniaInventoryLockingLevel.ItemLUID)
                                    {
                                        ILDTmp.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
                                    }
                                }
                                detailProvider.AddBO(ILDTmp);
                            }
                        }
                    }
                }
            }
            // The delete runs on every path, including the planned production case that creates no
            // details.
            RemoveTempInventoryLockingByBase(objType, new[] { docEntry });
        }

        /// <summary>
        /// Remove temp inventory locking by locked by type and list of locked by entries
        /// </summary>
        /// <param name="lockedByType"></param>
        /// <param name="lockedByEntries"></param>
        public void RemoveTempInventoryLockingByBase(string lockedByType, IList<int> lockedByEntries)
        {
            // Builds a DELETE on TORDENIA_TINL that matches the type and any of the given entries,
            // with names escaped and values formatted through SqlCommandHelper using the
            // connection's culture. For example, type TORDENIA_PLPH with entries 5 and 9 ends with
            // LockedByEntry IN ( 5, 9 ).
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("DELETE FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_TINL"));
            sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_TINL", "LockedByType"),
                SqlCommandHelper.FormatAndEscapeColumnValue(lockedByType, base.Connection.DbCultureInfo));
            sb.AppendFormat(" AND {0} IN ( ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_TINL", "LockedByEntry"));
            // del starts empty and becomes a comma after the first entry, so separators appear
            // only between values.
            string del = string.Empty;
            foreach (int lockedByEntry in lockedByEntries)
            {
                sb.AppendFormat("{0}{1}", del, SqlCommandHelper.FormatAndEscapeColumnValue(lockedByEntry, base.Connection.DbCultureInfo));
                del = ", ";
            }
            sb.AppendFormat(" )");

            // The command runs directly on the connection rather than through DeleteBO for each
            // row.
            var cmd = base.Connection.CreateCommand(sb.ToString());
            cmd.ExecuteNonQuery();
        }

    }
}
