using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Shared;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListController
{
    public partial class PickListController : SboProvider, IPickListController
    {
        #region Private methods

        /// <summary>
        /// Returns the picking pallet key already recorded for this item's pick-list line, or -1
        /// when consolidation is off, no lookup was supplied, or the line has no entry yet. Callers
        /// must treat -1 as "no parent pallet".
        /// </summary>
        private static int GetParentKeyPickingLogisticUnit(PickingItemInfo nextItemInfo, bool consolidateItems, TordeniaDictionary<string, int> listOfPickingLogisticUnitsByBaseDocument)
        {
            int parentKey;

            //if next item have palletid and consolidation is ON than pallet has to be a key of the dictionary
            if (consolidateItems && listOfPickingLogisticUnitsByBaseDocument != null && listOfPickingLogisticUnitsByBaseDocument.TryGetValue(GetKeyPickingLogisticUnits(nextItemInfo.PickListDocEntry, nextItemInfo.PickListLineID), out parentKey))
            {
                return parentKey;
            }
            
            return -1;
        }

        /// <summary>
        /// Transaction API friendly view that holds the parent keys (picking luid) for the base document lines
        /// Important that all call of this function is inside the same transaction (otherwise PickingLuidItems view is not transaction API friendly) 
        /// </summary>       
        private TordeniaDictionary<string, int> GetListOfPickingLogisticUnitsByBaseDocument(int waveKey)
        {
            // Keyed by "DocEntry|LineNum" of the pick-list line. Only the first parent key read
            // for a line is kept, so a line spread over several picking pallets always maps to
            // whichever row the query returns first.
            var listOfPickingLogisticUnitsByBaseDocument = new TordeniaDictionary<string, int>();
            
            // The query reads uncommitted picking pallets only if it runs on the same connection
            // and transaction as the writes that created them, which is why every call belongs
            // inside one transaction.
            var sql = SboCommands.GetPickingLogisticUnitItems(waveKey, Connection.DbTool);

            using (var rs = SboRecordsetHelper.RunQuery(s_log, sql, Connection, null))
            {                
                while (!rs.EoF)
                {
                    var docKey = rs.GetTypedValue<int>("DocEntry");
                    var lineNum = rs.GetTypedValue<int>("DocumentLineNum");
                    var parentKey = rs.GetTypedValue<int>("ParentKey");
                 
                    var key = GetKeyPickingLogisticUnits(docKey, lineNum);
                    // Later rows for the same line are skipped rather than overwriting, so Add
                    // never throws on a duplicate key.
                    if (!listOfPickingLogisticUnitsByBaseDocument.ContainsKey(key))
                    {
                        listOfPickingLogisticUnitsByBaseDocument.Add(key, parentKey);
                    }            
             
                    rs.MoveNext();
                }
            }
                     
            return listOfPickingLogisticUnitsByBaseDocument;
        }

        /// <summary>
        /// Builds the composite lookup key, e.g. doc entry 1205 and line 3 give "1205|3". Both the
        /// builder and the lookup must use this method so the formats match.
        /// </summary>
        private static string GetKeyPickingLogisticUnits(int docEntry, int lineNum)
        {
            return string.Format("{0}|{1}", docEntry, lineNum);
        }

        /// <summary>
        /// Order is fixed: full pallets first, then already-picked items grouped by item code in
        /// key order, then the remaining partial picks. Each task is stamped with the same
        /// wave-wide total quantity as it is copied.
        /// </summary>
        private static Collection<PickingItemInfo> BuildFullNextItemsListForOtherSortingNonConsolidated(
            Collection<PickingItemInfo> listFullPallet, TordeniaSortedDictionary<string, Collection<PickingItemInfo>> listOfAlreadyPickedItems, Collection<PickingItemInfo> listNotFullPallet, double totalQuantityToPick)
        {
            //  Logical lists order:
            //  Full pallet LS(list of full pallets)
            //  Other LS(picked but not fully, list by full LUID (itemcode, quantity) 
            //  Other NoLS(mixed pallets) (list of pick not fully picked)
            var returnList = new Collection<PickingItemInfo>();
            foreach (var item in listFullPallet)
            {
                item.TotalQuantityToPick = totalQuantityToPick;
                returnList.Add(item);
            }
            
            // Keys come from a sorted dictionary, so item groups appear in ascending item code
            // order; within a group the existing order is kept.
            foreach (string itemCode in listOfAlreadyPickedItems.Keys)
            {
                //we already have a sorted item key
                foreach (var itemInfo in listOfAlreadyPickedItems[itemCode])
                {
                    itemInfo.TotalQuantityToPick = totalQuantityToPick;
                    returnList.Add(itemInfo);
                }
            }

            foreach (var item in listNotFullPallet)
            {
                item.TotalQuantityToPick = totalQuantityToPick;
                returnList.Add(item);
            }

            return returnList;
        }

        /// <summary>
        /// Full pallets are merged into their sequence bucket and then each bucket is ordered by
        /// location with full pallets ahead of partial picks at the same location.
        /// </summary>
        private static Collection<PickingItemInfo> BuildFullNextItemsListForSequenceLocationFullLuidNonConsolidated(
            Collection<PickingItemInfo> listFullPallet, TordeniaSortedDictionary<int, Collection<PickingItemInfo>> listOfItemsSortedBySequence, double totalQuantityToPick)
        {
            //  Logical lists order:
            //  1 . Full pallet LS(list of full pallets sorted by Sequence) - ignoring location order
            //  2 . Not Full pallet LS(list of pick not fully picked), orderd by sequence, location, isfull
            //  Here we do have pick by full LUIDs location sorted, because it will happen directly. For efficiency :)

            var returnList = new Collection<PickingItemInfo>();

            // add full pallets
            foreach (var item in listFullPallet)
            {
                // A full pallet whose sequence has no bucket is added to the result directly,
                // ahead of the sequence buckets.
                if (listOfItemsSortedBySequence.ContainsKey(item.Sequence))
                {
                    // This mutates the caller's dictionary, so calling the method twice with the
                    // same dictionary adds the full pallets twice.
                    listOfItemsSortedBySequence[item.Sequence].Add(item);
                }
                else
                {
                    item.TotalQuantityToPick = totalQuantityToPick;
                    returnList.Add(item);
                }
            }
            
            // iterate over sorted list
            foreach (var items in listOfItemsSortedBySequence.Values)
            {
                // OrderBy is stable, so tasks with equal location and full-pallet flag keep their
                // insertion order; descending on a bool puts true (full pallet) first.
                foreach (var itemInfo in items.OrderBy(x => x.LocationCode).ThenByDescending(x => x.IsFullPallet))
                {
                    itemInfo.TotalQuantityToPick = totalQuantityToPick;
                    returnList.Add(itemInfo);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Tasks matching a custom sort entry come first, in sort-list order; each entry may match
        /// several tasks. Whatever is left over is appended in its original order.
        /// </summary>
        private static Collection<PickingItemInfo> BuildNextItemsListForCustomSorting(List<PickSortingInfo> sortingList, Collection<PickingItemInfo> tempList)
        {
            var nextItems = new Collection<PickingItemInfo>();

            foreach (var sort in sortingList)
            {
                // ToList snapshots the matches so removing from tempList inside the loop does not
                // invalidate the enumeration. tempList is emptied of matched tasks as a side
                // effect on the caller's collection.
                foreach (var item in tempList.Where(w => w.PickListDocEntry == sort.PickListDocEntry && w.PickListLineID == sort.PickListLineNum).ToList())
                {
                    //remove item from fist list, so we have only 1 list with picktasks at the end
                    nextItems.Add(item);
                    // Removal guarantees a task matched by more than one sort entry is emitted
                    // only once, at its first match.
                    tempList.Remove(item);
                }
            }

            //the rest of the items should be added randomly
            foreach (var item in tempList)
            {
                nextItems.Add(item);
            }

            return nextItems;
        }

        /// <summary>
        /// Routes each task into its sequence bucket when one exists, otherwise appends it straight
        /// to the output list, keeping tasks with no bucket in the order they arrive.
        /// </summary>
        private static void AddItemToListByLocCode(TordeniaSortedDictionary<int, Collection<PickingItemInfo>> listOfItemsSortedBySequence, Collection<PickingItemInfo> items, Collection<PickingItemInfo> list)
        {
            foreach (var item in items)
            {
                if (listOfItemsSortedBySequence.ContainsKey(item.Sequence))
                {
                    listOfItemsSortedBySequence[item.Sequence].Add(item);
                }
                else
                {
                    list.Add(item);
                }
            }
        }
        
        /// <summary>
        /// Tasks whose sequence has a bucket are collected there and emitted last, sorted by
        /// location; all others go to the output immediately, in the order of the consolidation
        /// lists below. Full pallets get the wave total quantity, but tasks from the consolidation
        /// lists are not restamped here.
        /// </summary>
        private static Collection<PickingItemInfo> BuildFullNextItemsListForOtherSortingConsolidated(
            Collection<PickingItemInfo> listFullPallet,
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> consolidationListOfFullPalletBySequence,
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> consolidationListBySequenceAndFullLUID,
            TordeniaSortedDictionary<string, Collection<PickingItemInfo>> consolidationListPickedItemsByItem,
            TordeniaSortedDictionary<string, Collection<PickingItemInfo>> consolidationListByLocation,
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> consolidationListBySequence, 
            TordeniaSortedDictionary<string, Collection<PickingItemInfo>> consolidationListRestOfItems,
            double totalQuantityToPick,
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> listOfItemsSortedBySequence)
        {

            var returnList = new Collection<PickingItemInfo>();

            //  Logical lists order:
            //  Full pallet LS(list of sorted full pallets)
            //  Other LS(picked but not fully, list by Consolidation ID)
            //  Other NoLS(mixed pallets) (list of pick not fully picked, sorted by location, not sorted for consolidation id, as the rest is empty/unplanned)
            //trick for adding full pallet, because after that we have to call AddItemToListByLocCode

            foreach (var item in listFullPallet)
            {
                // Only full pallets are stamped with the total here; consolidation tasks keep
                // whatever total they already carry.
                item.TotalQuantityToPick = totalQuantityToPick;
                
                //if key exist we have to use the sorted list, otherwise it will be added to the returnList directly
                if (listOfItemsSortedBySequence.ContainsKey(item.Sequence))
                {
                    //full pallet with seq > 0
                    listOfItemsSortedBySequence[item.Sequence].Add(item);
                }
                else
                {
                    //full pallet with seq 0 or -1
                    returnList.Add(item);
                }                    
            }

            //consolidation list should be sorted in the applying order (like full SEQucence first)
            foreach (var items in consolidationListOfFullPalletBySequence.Values)
            {
                // The order of these blocks sets the priority among unsequenced tasks: full-pallet
                // groups, full-LUID groups, picked items, location groups, sequence groups, then
                // the rest.
                AddItemToListByLocCode(listOfItemsSortedBySequence, items, returnList);
            }

            //consolidation list should be sorted in the applying order (like full SEQucence first)
            foreach (var items in consolidationListBySequenceAndFullLUID.Values)
            {
                AddItemToListByLocCode(listOfItemsSortedBySequence, items, returnList);
            }

            foreach (var items in consolidationListPickedItemsByItem.Values)
            {
                AddItemToListByLocCode(listOfItemsSortedBySequence, items, returnList);
            }

            foreach (var items in consolidationListByLocation.Values)
            {
                AddItemToListByLocCode(listOfItemsSortedBySequence, items, returnList);
            }            

            foreach (var items in consolidationListBySequence.Values)
            {
                AddItemToListByLocCode(listOfItemsSortedBySequence, items, returnList);
            }

            foreach (var items in consolidationListRestOfItems.Values)
            {
                AddItemToListByLocCode(listOfItemsSortedBySequence, items, returnList);
            }

            //iterate over sorted list
            foreach (var items in listOfItemsSortedBySequence.Values)
            {
                // Sequence buckets are emitted in ascending sequence order, each ordered by
                // location with full pallets first at equal location.
                foreach (var itemInfo in items.OrderBy(x => x.LocationCode).ThenByDescending(x => x.IsFullPallet))
                {
                    returnList.Add(itemInfo);
                }
            }

            return returnList;
        }


        /// <summary>
        /// Concatenates the lists as already ordered by the caller; no sorting, filtering or
        /// quantity stamping happens here. Full-LUID groups come first, then full-pallet groups,
        /// picked items, location groups and finally the sequence buckets.
        /// </summary>
        private static Collection<PickingItemInfo> BuildFullnextItemsListFullPickedItemLocationConsolidated(
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> consolidationListBySequenceAndFullLUID,
            TordeniaSortedDictionary<string, Collection<PickingItemInfo>> consolidationListPickedItemsByItem,
            TordeniaSortedDictionary<string, Collection<PickingItemInfo>> consolidationListByLocation,
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> listOfItemsSortedBySequence,
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> consolidationListOfFullPalletBySequence)
        {
            //  Logical lists order:
            //  consolidationListBySequenceAndFullLUID(full LUID sorted by seq) - by consolidation
            //  Other NoLS(mixed pallets) (list of pick not fully picked) - by consolidation
            //  consolidationListOfFullPalletBySequence(list of full but not sorted pallets) - by localtion
            //  consolidationListPickedItemsByItem(Not full picked LUID) - by localtion
            //  consolidationListByLocation(should be sorted by location for the consolidation id) - by location
            //  listOfItemsSortedBySequence(Full pallet LS(list of sorted full pallets by QtyRemainToPick)) - by seq,location

            var returnList = new Collection<PickingItemInfo>();

            foreach (var item in consolidationListBySequenceAndFullLUID.Values)
            {
                foreach (var itemInfo in item)
                {
                    returnList.Add(itemInfo);
                }            
            }

            foreach (var item in consolidationListOfFullPalletBySequence.Values)
            {
                foreach (var itemInfo in item)
                {
                    returnList.Add(itemInfo);
                }
            }

            foreach (var item in consolidationListPickedItemsByItem.Values)
            {
                foreach (var itemInfo in item)
                {
                    returnList.Add(itemInfo);
                }              
            }

            foreach (var item in consolidationListByLocation.Values)
            {
                foreach (var itemInfo in item)
                {
                    returnList.Add(itemInfo);
                }  
            }

            foreach (var item in listOfItemsSortedBySequence.Values)
            {
                foreach (var itemInfo in item)
                {
                    returnList.Add(itemInfo);
                }                  
            }

            return returnList;
        }


        /// <summary>
        /// Plain concatenation in this order: sequence groups, location groups, picked items,
        /// sequence buckets, full-LUID groups, full-pallet groups. The header comment lists the
        /// inputs, not this emit order.
        /// </summary>
        private static Collection<PickingItemInfo> BuildFullnextItemsListSequenceLocationFullConsolidated(
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> consolidationListBySequenceAndFullLUID,
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> consolidationListBySequence,
            TordeniaSortedDictionary<string, Collection<PickingItemInfo>> consolidationListPickedItemsByItem,
            TordeniaSortedDictionary<string, Collection<PickingItemInfo>> consolidationListByLocation,
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> listOfItemsSortedBySequence,
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> consolidationListOfFullPalletBySequence
            )
        {
            //  Lists used:
           //  consolidationListBySequenceAndFullLUID(full LUID sorted by consolidation - seq,location row,isfull,consolidationtype=Sequence) - by consolidation
            //  consolidationListBySequence(should be sorted by seq for the consolidation id - seq,locaction row,consolidationtype=Sequence) - by consolidation
            //  consolidationListPickedItemsByItem(Not full picked LUID - itemcode sorted - ConsType=ItemCode) - by localtion
            //  consolidationListByLocation(should be sorted by location for the consolidation id - location row wise,ConsType=Location) - by location
            //  listOfItemsSortedBySequence(Full pallet LS(list of sorted full pallets by seq and then location - seq + location) + consolidationListOfFullPalletBySequence(full pick failures, by Seq) - by seq,location (both lists are usable - if condition is - if seq > 0, else nothing)            
            
            var returnList = new Collection<PickingItemInfo>();                                   
           
            foreach (var items in consolidationListBySequence.Values)
            {
                foreach (var item in items)
                {
                    returnList.Add(item);
                }
            }

            foreach (var items in consolidationListByLocation.Values)
            {
                foreach (var item in items)
                {
                    returnList.Add(item);
                }               
            }

            foreach (var items in consolidationListPickedItemsByItem.Values)
            {
                foreach (var item in items)
                {
                    returnList.Add(item);
                }
            }

            foreach (var items in listOfItemsSortedBySequence.Values)
            {
                foreach (var item in items)
                {
                    returnList.Add(item);
                }
            }

            foreach (var items in consolidationListBySequenceAndFullLUID.Values)
            {
                foreach (var item in items)
                {
                    returnList.Add(item);
                }
            }

            foreach (var items in consolidationListOfFullPalletBySequence.Values)
            {
                foreach (var item in items)
                {
                    returnList.Add(item);
                }
            }    

            return returnList;
        }

        /// <summary>
        /// Plain concatenation with no location ordering: full-LUID groups, full-pallet groups by
        /// sequence, sequence groups, then picked items by item code. Tasks are emitted as the
        /// caller ordered them.
        /// </summary>
        private static Collection<PickingItemInfo> BuildFullNextItemsListForFullSequenceNoLocForConsolidated(
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> consolidationListOfFullPalletBySequence,
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> consolidationListBySequenceAndFullLUID,
            TordeniaSortedDictionary<int, Collection<PickingItemInfo>> consolidationListBySequence,
            TordeniaSortedDictionary<string, Collection<PickingItemInfo>> consolidationListPickedItemsByItem )
        {
            //  Logical lists order:
           //  consolidationListBySequenceAndFullLUID(full LUID sorted by consolidation - seq,location row,isfull,consolidationtype=Sequence) - by consolidation
            //  consolidationListOfFullPalletBySequence(full pallets together and sorted by seqwithout location)
            //  consolidationListBySequence(should be sorted by seq for the consolidation id - seq,locaction row,consolidationtype=Sequence) - by consolidation
            //  consolidationListPickedItemsByItem(Not full picked LUID - itemcode sorted - ConsType=ItemCode) - by localtion
            
            var returnList = new Collection<PickingItemInfo>();                                   
           
            foreach (var items in consolidationListBySequenceAndFullLUID.Values)
            {
                foreach (var item in items)
                {
                    returnList.Add(item);
                }
            }

            foreach (var items in consolidationListOfFullPalletBySequence.Values)
            {
                foreach (var item in items)
                {
                    returnList.Add(item);
                }    
            }

            foreach (var items in consolidationListBySequence.Values)
            {
                foreach (var item in items)
                {
                    returnList.Add(item);
                }
            }

            foreach (var items in consolidationListPickedItemsByItem.Values)
            {
                foreach (var item in items)
                {
                    returnList.Add(item);
                }
            }
            return returnList;
        }
        #endregion
        }
}
