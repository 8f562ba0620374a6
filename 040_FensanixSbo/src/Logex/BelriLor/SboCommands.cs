using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.BelriLor
{
    /// <summary>
    /// Queries of the BelriLor extension: its pick list types, priorities and the SSCC double check.
    /// Values are escaped into the text, as the callers run the text without parameters.
    /// </summary>
    public static class SboCommands
    {
        #region - Pick list types and priorities -

        /// <summary>
        /// Code and minimum wave value of every pick list type.
        /// </summary>
        public static string GetPickListTypes(CultureInfo cultureInfo)
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("Code"));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeColumnName(TordeniaPickListTypeTableSOLMEREX.Columns.MinimumWaveValue.NAME));
            sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaPickListTypeTable.NAME));
            return sb.ToString();
        }

        /// <summary>
        /// Codes of the pick list types used for the export zone.
        /// </summary>
        public static string GetPickListTypesForExportZone(CultureInfo cultureInfo)
        {
            return GetPickListTypesWithFlag(TordeniaPickListTypeTableSOLMEREX.Columns.UseForExportZone.NAME, cultureInfo);
        }

        /// <summary>
        /// Codes of the pick list types used for the special operations zone.
        /// </summary>
        public static string GetPickListTypesForSpecialOperationsZone(CultureInfo cultureInfo)
        {
            return GetPickListTypesWithFlag(TordeniaPickListTypeTableSOLMEREX.Columns.UseForSpecialOperationsZone.NAME, cultureInfo);
        }

        private static string GetPickListTypesWithFlag(string flagColumn, CultureInfo cultureInfo)
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("Code"));
            sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaPickListTypeTable.NAME));
            sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeColumnName(flagColumn), SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
            return sb.ToString();
        }

        /// <summary>
        /// Sequence of the priority marked for back orders on the pick list robot.
        /// </summary>
        public static string GetPriorityForBackOrder(CultureInfo cultureInfo)
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_SEQU"));
            sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaPriorityTable.NAME));
            sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeColumnName(TordeniaPriorityTableSOLMEREX.Columns.UseOnPickListRobotForBackOrder.NAME), SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
            return sb.ToString();
        }

        #endregion

        #region - SSCC double check -

        /// <summary>
        /// Internal key of the double check record of an SSCC on a base document.
        /// </summary>
        public static string GetSSCCDoubleCheckInternalKeyForSsccAndDocNum(string sscc, int docEntry, CultureInfo cultureInfo)
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName(TordeniaDoubleCheckSSCCTable.Columns.InternalKey.NAME));
            sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaDoubleCheckSSCCTable.NAME));
            sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeColumnName(TordeniaDoubleCheckSSCCTable.Columns.SSCC.NAME), SqlCommandHelper.FormatAndEscapeColumnValue(sscc, cultureInfo));
            sb.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeColumnName(TordeniaDoubleCheckSSCCTable.Columns.BaseEntry.NAME), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
            return sb.ToString();
        }

        #endregion
    }
}
