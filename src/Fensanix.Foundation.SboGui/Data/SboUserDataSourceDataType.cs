namespace Fensanix.Foundation.SboGui.Data
{
    /// <summary>
    /// Values are implicit, LongNumber being 0; reordering renumbers every member.
    /// </summary>
    public enum SboUserDataSourceDataType
    {
        LongNumber,
        ShortNumber,
        Quantity,
        Price,
        Rate,
        Measure,
        Sum,
        Percent,
        LongText,
        ShortText,
        Date,

        // Other names the forms use for the types above.
        Numeric = LongNumber,
        Decimal = Sum,
        Text = ShortText,
        Alphanumeric = ShortText
    }
}
