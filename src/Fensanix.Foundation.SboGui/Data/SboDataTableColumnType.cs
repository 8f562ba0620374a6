/*
 * Names data table column types: zero to five implicitly, then explicit values seven, eight and
 * twelve.
 */
namespace Fensanix.Foundation.SboGui.Data
{
    public enum SboDataTableColumnType
    {
        NotDefined,
        AlphaNumeric,
        Integer,
        Text,
        Date,
        Float,
        Quantity = 7,
        Price = 8,
        Percent = 12
    }
}
