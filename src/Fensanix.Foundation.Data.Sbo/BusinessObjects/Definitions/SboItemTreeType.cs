namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
    /// <summary>
    /// Bill of materials type of an item (column TreeType of OITM), numbered as the DI API numbers
    /// its tree types.
    /// </summary>
    public enum SboItemTreeType
    {
        NoBom = 0,
        Assembly = 1,
        Sales = 2,
        Production = 3,
        Template = 4,
        Ingredient = 5
    }
}
