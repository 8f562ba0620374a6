/*
 * Declares the location-suggestion types: an hours constant, the kinds of location request and the
 * controller contract. GetSuggestedLocations returns a collection of LocationInfo. Through out
 * parameters it also reports whether suggestions were used and gives a dictionary of LocationInfo
 * keyed by string.
 */
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.LocationController
{
    public static class Definitions
    {
        public const int KEEP_IN_CACHE_HOURS = 2;
    }

    /// <summary>
    /// PutAway is the first member, so it is the default value of an uninitialised
    /// LocationRequestType.
    /// </summary>
    public enum LocationRequestType
    {
        PutAway,
        AdHocMove,
        MoveOrder,
        AdHocPartialMove
    }

    public interface ILocationController
    {        
        TordeniaDbConnection Connection { set; }

        Collection<LocationInfo> GetSuggestedLocations(TordeniaDictionary<string, TordeniaParameterValue> parameters,
            LocationRequestType locationRequestType, LocationSuggestionRequest request,
            string destinationTordeniaWhsCode, out bool usingSuggestions, out TordeniaDictionary<string, LocationInfo> listOfLocationInfosAsDictionary);
    }
}
