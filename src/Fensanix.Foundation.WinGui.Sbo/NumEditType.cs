namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// What a NumericEdit accepts. The later names are the same kinds under the names other
    /// screens use.
    /// </summary>
    public enum NumEditType
    {
        /// <summary>Whole numbers, with a leading minus.</summary>
        Integer,

        /// <summary>Whole numbers from 0 up.</summary>
        NonNegativeInteger,

        /// <summary>Numbers with one decimal separator and a leading minus.</summary>
        Decimal,

        /// <summary>Amounts: numbers with one decimal separator and a leading minus.</summary>
        Money,

        Number = Integer,
        NumericInt32 = Integer,
        NumbersOnlyInt = NonNegativeInteger,
        TordeniaNumEditTypeNonNegInt = NonNegativeInteger,
        NumericDouble = Decimal,
        DecimalText = Decimal,
    }
}
