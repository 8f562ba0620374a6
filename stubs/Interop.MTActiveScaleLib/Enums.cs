// Stand-in for the enumerations ScaleStatus and UnitCodes of the scale maker's COM library
// MTActiveScaleLib: the values the stand-in's MTActiveWeightClass reports.
namespace MTActiveScaleLib
{
    public enum ScaleStatus
    {
        Ok = 0,
        Unstable = 1,
        Underload = 2,
        Overload = 3,
        NotConnected = 4,
    }

    public enum UnitCodes
    {
        None = 0,
        Gram = 1,
        Kilogram = 2,
        Pound = 3,
        Ounce = 4,
    }
}
