using System;


namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets
{
    /// <summary>
    /// Shared sets of accepted .NET types for columns whose DataType can differ between producers
    /// of the same data.
    /// </summary>
    public static class ColumnTypes
    {
        //Because DataTable.DataColumn.DataType = short seems to behave like it's int and everything breaks, we need to support both
        public static readonly Type[] INT_COLUMN_TYPES = new Type[]
                                         {
                                             typeof(short),
                                             typeof(int)
                                         };

        //Because DataTable.DataColumn.DataType = double seems to have different behavior than typeof(System.Decimal) in .NET 1.1, need to add this for compatibility
        public static readonly Type[] DECIMAL_COLUMN_TYPES = new Type[] //Used for columns that can contain decimal values but can actually be of different types
                                             {
                                                 typeof(double),
                                                 typeof(decimal)
                                             };
    }
}
