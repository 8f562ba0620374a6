/*
 * Declares two storage location queries: whether an item can be stored on a given location, using
 * an info object named for quantity, ItriKeys and batch numbers, and which put-away zone link
 * applies to a location.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public interface ITordeniaStorageLocationProvider
    {
        bool CanItemBeStoredOnStorageLocation(TordeniaOseStorageLocationBase storageLocation, string itemCode,
            TordeniaStorageLocationCanItemBeStoredInfo itemQuantityItriKeysBatchNums);
        TordeniaLinkLocationPutAwayZone GetNewPutAwayZone(TordeniaOseStorageLocationBase bo);
    }
}
