using System;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Transactions;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Class that provides the interface to work with the @TORDENIA_WAVE_LOCK table.
    /// </summary>
    public class TordeniaWaveLockProvider : TordeniaDataInternalKeyProvider<TordeniaWaveLock>
    {
        #region STATIC FIELD

        private static readonly ILog s_log = LogProvider.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public TordeniaWaveLockProvider()
            : base()
        { }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="conn">Conn<see cref="TordeniaDbConnection"/></param>
        public TordeniaWaveLockProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Lock wave item.
        /// </summary>
        /// <param name="waveKey"></param>
        /// <param name="pickItemInfo"></param>
        public void LockWaveItem(int waveKey, PickingItemInfo pickItemInfo)
        {
            // A single item goes through the batch path with lockEmptyLocations false, so an item
            // without a location code is silently skipped and gets no lock.
            Collection<PickingItemInfo> pickingItemInfos = new Collection<PickingItemInfo>();
            pickingItemInfos.Add(pickItemInfo);
            LockWaveItems(waveKey, pickingItemInfos, false);
        }

        /// <summary>
        /// Lock wave items. Do NOT create a lock if location code is empty (assuming that records lines with no locations are never locked because of a possible deadlock).
        /// </summary>
        /// <param name="waveKey"></param>
        /// <param name="pickItemInfos"></param>
        public void LockWaveItems(int waveKey, Collection<PickingItemInfo> pickItemInfos, bool lockEmptyLocations)
        {
            // All locks in the batch are created in one transaction. If any item is held by
            // another user the exception leaves the scope uncompleted, and locks already added for
            // earlier items are rolled back.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                foreach (PickingItemInfo pickItemInfo in pickItemInfos)
                {
                    // do NOT create a lock if location code is empty (assuming that records lines with no locations are never locked because of a possible deadlock)
                    if (!String.IsNullOrEmpty(pickItemInfo.LocationCode) || lockEmptyLocations == true)
                    {
                        int userSign = Connection.InternalKeySboUser;
                        // forceSpecificValues is true, so the match uses this item's exact values,
                        // and the user is null so a lock held by anyone is found.
                        CollectionWithDispose<TordeniaWaveLock> waveLocks = this.GetLockWaveItemByUser(waveKey, null, pickItemInfo, true);
                        if (waveLocks.Count > 0)
                        {
                            int waveUserLock = waveLocks[0].UserSign;
                            // Only the first lock's owner is checked. The rows are disposed before
                            // the comparison because only the user key is still needed.
                            waveLocks.ClearItemsWithDispose();
                            // A lock already held by the current user counts as success, so
                            // relocking the same item is harmless and adds no second row.
                            if (waveUserLock != userSign)
                            {
                                s_log.ErrorFormat("Wave with key '{0}' and item {2}, itri {3}, luid {4}, location {5}, quality {6} is already locked for user with key '{1}'",
                                                waveKey, userSign, pickItemInfo.ItemCode, pickItemInfo.ItemTransactionalInfoKey, pickItemInfo.LogisticUnitIdentKey, pickItemInfo.LocationCode, pickItemInfo.QualityStatusCode);
                                throw new FensanixException(FensanixErrors.WaveItemAlreadyLocked(s_log, waveKey, waveUserLock,
                                                pickItemInfo.ItemCode, pickItemInfo.ItemTransactionalInfoKey, pickItemInfo.LogisticUnitIdentKey, pickItemInfo.LocationCode, pickItemInfo.QualityStatusCode));
                            }
                        }
                        else
                        {
                            using (TordeniaWaveLock waveLock = this.GetNewBO())
                            {
                                waveLock.WaveKey = waveKey;
                                waveLock.ItemCode = pickItemInfo.ItemCode;
                                waveLock.Itri = pickItemInfo.ItemTransactionalInfoKey;
                                waveLock.LUID = pickItemInfo.LogisticUnitIdentKey;
                                // An empty location is stored as null, never as an empty string,
                                // so lookups on a missing location find the same form.
                                waveLock.LocationCode = String.IsNullOrEmpty(pickItemInfo.LocationCode) ? null : pickItemInfo.LocationCode;
                                waveLock.QualityStatusCode = pickItemInfo.QualityStatusCode;
                                AddBO(waveLock);
                            }
                        }
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Lock printing on wave when picking from staging location.
        /// </summary>
        /// <param name="waveKey"></param>
        /// <param name="zoneCode">Zone code.</param>
        public void LockWaveZone(int waveKey, string zoneCode)
        {
            // A null or empty zone code returns without creating a lock or opening a transaction.
            if (!String.IsNullOrEmpty(zoneCode))
            {
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    int userSign = Connection.InternalKeySboUser;
                    CollectionWithDispose<TordeniaWaveLock> waveLocks = this.GetLockWaveZoneByUser(waveKey, null, zoneCode);
                    if (waveLocks.Count > 0)
                    {
                        int waveUserLock = waveLocks[0].UserSign;
                        waveLocks.ClearItemsWithDispose();
                        // The scope is completed before returning even though nothing was written,
                        // so an enclosing transaction is not marked aborted.
                        if (waveUserLock == userSign)
                        {
                            // user has this wave locked already
                            scope.Complete();
                            return;
                        }
                        else
                        {
                            s_log.ErrorFormat("Wave with key '{0}' and zone code {2} is already locked for user with key '{1}'", 
                                            waveKey, userSign, zoneCode);
                            throw new FensanixException(FensanixErrors.WaveItemAlreadyLocked(s_log, waveKey, waveUserLock, zoneCode));
                        }
                    }
                    else
                    {
                        // wave is not locked
                        using (TordeniaWaveLock waveLock = this.GetNewBO())
                        {
                            waveLock.WaveKey = waveKey;
                            waveLock.ZoneCode = zoneCode;
                            AddBO(waveLock);
                        }

                        scope.Complete();
                    }
                }

            }
        }


        /// <summary>
        /// Unlocks the wave.
        /// </summary>
        /// <param name="waveKey">The wave key.</param>
        /// <param name="allItems">If true, all items of that wave will be unlocked, otherwise only the one passed in.</param>
        /// <param name="pickItemInfo">The pick item info.</param>
        public void UnlockWaveItem(int waveKey, bool allItems, PickingItemInfo pickItemInfo)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The lookup passes null for the user, so locks owned by other users are also
                // removed.
                int? userSign = Connection.InternalKeySboUser;
                CollectionWithDispose<TordeniaWaveLock> waveLocks = (allItems == false) ?
                    this.GetLockWaveItemByUser(waveKey, null, pickItemInfo, true) :
                    this.GetLockWaveItemByUser(waveKey, null, null, false);
                // The early return leaves the scope uncompleted; with nothing written there is
                // nothing to roll back. When pickItemInfo is null and no locks exist, the loop
                // below just does nothing.
                if (waveLocks.Count == 0 && pickItemInfo != null)
                {
                    s_log.WarnFormat("Wave with key '{0}' and item {2}, itri {3}, luid {4}, location {5}, quality {6} is not locked, but the system tries to unlock it!",
                                    waveKey, userSign, pickItemInfo.ItemCode, pickItemInfo.ItemTransactionalInfoKey, pickItemInfo.LogisticUnitIdentKey, pickItemInfo.LocationCode, pickItemInfo.QualityStatusCode);
                    return;
                }

                foreach (TordeniaWaveLock waveLock in waveLocks)
                {
                    this.DeleteBO(waveLock);
                }

                waveLocks.ClearItemsWithDispose();
                scope.Complete();
            }
        }

        /// <summary>
        /// Unlocks the wave with the zone specific. Printing lock for wave when picking from staging zone.
        /// </summary>
        /// <param name="waveKey">The wave key.</param>
        /// <param name="allItems">If true, all items of that wave will be unlocked, otherwise only the one passed in.</param>
        /// <param name="zoneCode">Zone code.</param>
        public void UnlockWaveZone(int waveKey, bool allItems, string zoneCode)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                int? userSign = Connection.InternalKeySboUser;
                // allItems true passes a null zone, so every zone lock of the wave matches. The
                // warning below therefore also fires for allItems with a zone code and no locks.
                CollectionWithDispose<TordeniaWaveLock> waveLocks = GetLockWaveZoneByUser(waveKey, null, allItems == false ? zoneCode : null);
                if (waveLocks.Count == 0 && !string.IsNullOrEmpty(zoneCode))
                {
                    s_log.WarnFormat("Wave with key '{0}' and zone {2} is not locked, but the system tries to unlock it!",
                                    waveKey, userSign, zoneCode);
                    return;
                }
                foreach (TordeniaWaveLock waveLock in waveLocks)
                {
                    this.DeleteBO(waveLock);
                }

                waveLocks.ClearItemsWithDispose();
                scope.Complete();
            }
        }

        /// <summary>
        /// Gets the lock wave item by user.
        /// </summary>
        /// <param name="waveKey">The wave key.</param>
        /// <param name="user">The user.</param>
        /// <param name="pickItemInfo">The pick item info.</param>
        /// <param name="forceSpecificValues">if set to <c>true</c> [force specific values]. If false, itemTransactionInfoKey, etc. will never be null.</param>
        /// <returns></returns>
        public CollectionWithDispose<TordeniaWaveLock> GetLockWaveItemByUser(int waveKey, int? user, PickingItemInfo pickItemInfo, bool forceSpecificValues)
        {
            CollectionWithDispose<TordeniaWaveLock> waveLocks = new CollectionWithDispose<TordeniaWaveLock>();
            // A null item is replaced by an empty one so its properties can be read. Its fields
            // are all unset, and the where clause builder decides how unset values filter.
            if (pickItemInfo == null)
            {
                // if someone passes an empty pickItemInfo instance, we can safely ignore.
                pickItemInfo = new PickingItemInfo();
            }

            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaWaveLock),
                                                                SboCommands.GetWhereClauseGetWaveLockByUser(waveKey, user,
                                                                                            pickItemInfo.ItemCode, pickItemInfo.ItemTransactionalInfoKey, 
                                                                                            pickItemInfo.LogisticUnitIdentKey,
                                                                                            pickItemInfo.LocationCode, pickItemInfo.QualityStatusCode,
                                                                                            forceSpecificValues, Connection.DbCultureInfo),
                                                                null, false, waveLocks);
            return waveLocks;
        }

        /// <summary>
        /// Gets the lock wave zone by user.
        /// </summary>
        /// <param name="waveKey">The wave key.</param>
        /// <param name="user">The user.</param>
        /// <param name="zoneCode">Zone code.</param>
        /// <returns></returns>
        public CollectionWithDispose<TordeniaWaveLock> GetLockWaveZoneByUser(int waveKey, int? user, string zoneCode)
        {
            CollectionWithDispose<TordeniaWaveLock> waveLocks = new CollectionWithDispose<TordeniaWaveLock>();

            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaWaveLock),
                                                                SboCommands.GetWhereClauseGetWaveLockZoneByUser(waveKey, user,
                                                                                            zoneCode, Connection.DbCultureInfo),
                                                                null, false, waveLocks);
            return waveLocks;
        }

        #endregion
    }
}
