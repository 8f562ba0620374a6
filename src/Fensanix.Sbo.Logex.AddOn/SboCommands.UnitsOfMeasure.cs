using System.Globalization;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.AddOn
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Both members only forward to the Data project's commands, keeping this class as the
        /// single entry point for the add-on.
        /// </summary>
        internal static string GetLenghtMeasures()
        {
            return Fensanix.Sbo.Logex.Data.SboCommands.GetLenghtMeasures();
        }

        internal static string GetWeightMeasures()
        {
            return Fensanix.Sbo.Logex.Data.SboCommands.GetWeightMeasures();
        }

        /// <summary>
        /// Query for the factor that turns a quantity in the unit uomCode of the unit group
        /// uomGroupEntry into the group's base unit (column ConversionFactor; no row when the
        /// group has no such unit).
        /// </summary>
        internal static string GetUomConversionFactor(int uomGroupEntry, string uomCode, CultureInfo cultureDatabase)
        {
            return string.Format("SELECT {0} / {1} AS {2} FROM {3} INNER JOIN {4} ON {5} = {6} WHERE {7} = {8} AND {9} = {10}",
                SqlCommandHelper.EscapeTableColumnName("UGP1", "BaseQty"),
                SqlCommandHelper.EscapeTableColumnName("UGP1", "AltQty"),
                SqlCommandHelper.EscapeColumnName("ConversionFactor"),
                SqlCommandHelper.EscapeTableName("UGP1"),
                SqlCommandHelper.EscapeTableName("OUOM"),
                SqlCommandHelper.EscapeTableColumnName("UGP1", "UomEntry"),
                SqlCommandHelper.EscapeTableColumnName("OUOM", "UomEntry"),
                SqlCommandHelper.EscapeTableColumnName("UGP1", "UgpEntry"),
                SqlCommandHelper.FormatAndEscapeColumnValue(uomGroupEntry, cultureDatabase),
                SqlCommandHelper.EscapeTableColumnName("OUOM", "UomCode"),
                SqlCommandHelper.FormatAndEscapeColumnValue(uomCode, cultureDatabase));
        }
    }
}
