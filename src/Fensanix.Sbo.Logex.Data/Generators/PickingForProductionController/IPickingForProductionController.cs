/*
 * Declares how items to pick are chosen, either for a production order given by entry and line or
 * for a Beas production order. Every method also weighs the quantity already picked in memory, the
 * moves still held in memory and a continuous-picking flag.
 */
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.PickingForProductionController
{
    public interface IPickingForProductionController
    {
        TordeniaDbConnection Connection { set; }

        /// <summary>
        /// Single-item form, returning one PickingItemInfo rather than a collection.
        /// </summary>
        PickingItemInfo GetItemToPick(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, int productionOrderLineNum, double inMemoryQuantityAlreadyPicked, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking);

        /// <summary>
        /// Takes the same inputs as the single-item form plus numberOfLines and a nullable luid,
        /// and returns a collection instead of one item.
        /// </summary>
        Collection<PickingItemInfo> GetItemsToPick(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, int productionOrderLineNum, double inMemoryQuantityAlreadyPicked, int numberOfLines, int? luid, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking);
        
        /// <summary>
        /// The Beas variants take one BeasProductionOrderInfo in place of the entry and line pair.
        /// </summary>
        PickingItemInfo GetItemToPickForBeasProduction(TordeniaDictionary<string, TordeniaParameterValue> parameters, BeasProductionOrderInfo beasProduction, double inMemoryQuantityAlreadyPicked, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking);

        Collection<PickingItemInfo> GetItemsToPickForBeasProduction(TordeniaDictionary<string, TordeniaParameterValue> parameters, BeasProductionOrderInfo beasProduction, double inMemoryQuantityAlreadyPicked, int numberOfItems, int? luid, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking);
    }
}
