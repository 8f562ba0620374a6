/*
 * Builds a SELECT that lists the serial numbers linked to one document, appending the text into a
 * DbQueryBuilder taken from dbTool. It starts from the TORDENIA_SELD link rows for the given entry
 * and object type and joins each to its serial record in TORDENIA_SENU. It then left-joins batch
 * data from TORDENIA_ITRI and the barcode from TORDENIA_OITM_MANAGED_BY_TORDENIA. Rows are sorted
 * by base line, then by serial number.
 */
using System.Globalization;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.AddOn
{
    static partial class SboCommands
    {
        #region SERIAL NUMBERS

        internal static string GetQueryGetSerialNumbersLinkedToDocument(int docEntry, string objectType
            , CultureInfo cultureDatabase, DbTool dbTool)
        {
            // The helpers below append straight into this builder, so the order of the calls is
            // the order of the SQL text.
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            query.Append("SELECT ");
            // Each column is aliased to its own name, so result names carry no table prefix;
            // InternalKey exists in SELD, SENU and ITRI, and this alias refers to the SELD one.
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SELD", "InternalKey", "InternalKey");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SELD", "SerialKey", "SerialKey");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SELD", "BaseEntry", "BaseEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SELD", "BaseLine", "BaseLine");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SELD", "BaseType", "BaseType");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SENU", "SerialNumber", "SerialNumber");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SENU", "Information1", "Information1");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SENU", "Information2", "Information2");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars", "CodeBars");
            query.Append(", ");
            // The batch columns come from a left join and are NULL for a serial with no ITRI row,
            // so they go through the same helper the document line query uses for its user fields.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, "TORDENIA_ITRI", "BatchNumber", "BatchNumber");
            query.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, "TORDENIA_ITRI", "InternalBatchNumber", "InternalBatchNumber");
            query.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, "TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");
            query.Append(" FROM ");
            // The inner join to TORDENIA_SENU drops link rows whose serial key has no serial record.
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SELD"));
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SELD", "SerialKey");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SENU", "InternalKey");
            // The left join keeps serials whose ItriKey finds no batch record; they appear with
            // empty batch columns and are not dropped.
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "InternalKey");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SENU", "ItriKey");
            // An item missing from this table still keeps its serial row, with CodeBars left NULL.
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The builder's WITH_NOLOCK text is placed right after this table name, so it applies
            // to this table alone.
            query.Append(query.WITH_NOLOCK);
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SENU", "ItemCode");
            // Both BaseEntry and BaseType are required: filtering on the entry alone would also
            // return links of other documents that share the entry number under a different
            // BaseType.
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SELD", "BaseEntry");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SELD", "BaseType");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(objectType, cultureDatabase));
            query.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SELD", "BaseLine");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SENU", "SerialNumber");
            return query.ToString();
        }
        #endregion
    }
}
