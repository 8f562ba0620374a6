using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Queries the generators call: the callers take the text and run it as it is, reading the
    /// columns named here.
    /// </summary>
    public static partial class SboCommands
    {
        /// <summary>
        /// Lists every logistic unit that has at least one inventory locking detail, each unit
        /// once, in the column LogUnitIdentKey. Locking details without a logistic unit are left
        /// out.
        /// </summary>
        internal static string GetQueryGetAllLockedLUID()
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_INLD", "LogUnitIdentKey", "LogUnitIdentKey");
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INLD", "LogUnitIdentKey");
            query.Append(" IS NOT NULL");
            return query.ToString();
        }

        /// <summary>
        /// Reads the company settings the start-up and the generators take from the one row of
        /// OADM: stock management, default units, currency, separators, decimals, branches,
        /// batch unit display and the price system.
        /// </summary>
        internal static string GetAdminInfo()
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            string[] columns = { "ContInvnt", "DefLengthU", "DefWeightU", "MainCurncy", "ThousSep", "DecSep", "SumDec", "PriceDec", "MeasureDec", "QtyDec", "MltpBrnchs", "DspBUoM", "PriceSys" };
            for (int i = 0; i < columns.Length; i++)
            {
                if (i > 0)
                {
                    query.Append(", ");
                }

                SqlCommandHelper.AddTableColumnName(query, "OADM", columns[i]);
            }

            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("OADM"));
            return query.ToString();
        }

        /// <summary>
        /// Reads one company setting, the OADM column of that name, under its own name.
        /// </summary>
        internal static string GetAdminInfo(string columnName)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OADM", columnName, columnName);
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("OADM"));
            return query.ToString();
        }

        /// <summary>
        /// Returns, in the column DocEntry, the open move orders of the given type and status that
        /// have a line taking the given logistic unit from its source location, lowest DocEntry
        /// first, so the caller that takes the first row gets the oldest order.
        /// </summary>
        internal static string GetMoveOrderDocEntryForLUID(int luid, TordeniaMoveOrderType moveOrderType, TordeniaMoveOrderStatus moveOrderStatus, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_MOHE", "DocEntry", "DocEntry");
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_MOHE"));
            query.AppendFormat(" INNER JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_MOLI"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOLI", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "DocEntry"));
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOLI", "SrcLogUnitIdentKey"),
                SqlCommandHelper.FormatAndEscapeColumnValue(luid, cultureDatabase));
            query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "MoveOrderType"),
                SqlCommandHelper.FormatAndEscapeColumnValue(TordeniaMoveOrderTypeConvertor.Me.ConvertBOPropertyToColumn(moveOrderType), cultureDatabase));
            query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "MoveOrderStatus"),
                SqlCommandHelper.FormatAndEscapeColumnValue(TordeniaMoveOrderStatusConvertor.Me.ConvertBOPropertyToColumn(moveOrderStatus), cultureDatabase));
            query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "DocStatus"),
                SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureDatabase));
            query.AppendFormat(" ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_MOHE", "DocEntry"));
            return query.ToString();
        }

        /// <summary>
        /// Returns the script of one workflow (InternalKey, SourceCode, DefaultCode); the key is
        /// passed as a parameter.
        /// </summary>
        internal static DbQueryBuilder GetAllWorkflowScripts(int workflowKey, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            query.Append("SELECT ", query.AsIdentifier("InternalKey"), ", ", query.AsIdentifier("SourceCode"), ", ", query.AsIdentifier("DefaultCode"));
            query.Append(" FROM ", query.AsIdentifier("TORDENIA_WFSC"));
            query.Append(" WHERE ", query.AsIdentifier("InternalKey"), " = ", workflowKey);
            return query;
        }

        /// <summary>
        /// Returns, in the column Code, the warehouse(s) of the organization structure that stand
        /// for the given SBO warehouse; the warehouse code is escaped as a literal.
        /// </summary>
        public static string GetQueryGetTordeniaWarehouseForSboWarehouse(string sboWarehouseCode, CultureInfo localizationSuffix)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSWH", "Code", "Code");
            query.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            query.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"),
                SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouseCode, localizationSuffix));
            return query.ToString();
        }
    }
}
