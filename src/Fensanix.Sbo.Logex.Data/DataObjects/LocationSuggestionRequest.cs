/*
 * Bundles the items to move with location codes to exclude and codes already used, as input for a
 * location suggestion.
 */
using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class LocationSuggestionRequest
    {
        public IList<MoveItemInfo> ListOfItemsToMove { get; set; }
        public IList<string> ListOfExcludedLocationCodes { get; set; }
        public IList<string> ListOfUsedLocationCodes { get; set; }
    }
}
