/*
 * Describes one location with its code and name, two warehouse codes, flags for suggestion, for
 * blocking moves when not empty and for emptiness, and a nullable free space in logistic units.
 */
namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class LocationInfo
    {
        public string LocationCode {get; set; }
        public string LocationName {get; set; }
        public string TordeniaWhsCode{get; set; }
        public string TordeniaWhsName { get; set; }
        public string SboWhsCode{get; set; }
        public bool AllowedSuggestedLocation { get; set; }
        public bool BlockMoveWhenNotEmpty { get; set; }
        public int? FreeSpaceForLogUnits { get; set; }
        public bool IsEmpty { get; set; }
    }
}
