using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Queries the pick list controller and the pick list, wave and lock providers call; the
    /// callers read the columns named here.
    /// The queries take their values as parameters; the where clauses, which the callers hand to
    /// the business object lookups as text, hold escaped values.
    /// </summary>
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns, in the column LineNum, the lines of the given pick lists that hold the given
        /// logistic carrier item, lowest pick list and line first, so the caller that takes the
        /// first row gets the first such line. The values go in as parameters.
        /// </summary>
        internal static DbQueryBuilder GetQueryGetPickListLineNumForLogisticCarrier(ICollection<int> pickListDocEntries, string logisticCarrierCode, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            query.Select.EscTableColumnName("TORDENIA_PLLI", "DocEntry").Comma.EscTableColumnName("TORDENIA_PLLI", "LineNum")
                .From.EscTableName("TORDENIA_PLLI")
                .Where.EscTableColumnName("TORDENIA_PLLI", "ItemCode").Eq.ParameterWithValue(logisticCarrierCode)
                .And.EscTableColumnName("TORDENIA_PLLI", "DocEntry").In.Append("(");
            AppendParameterList(query, pickListDocEntries.Cast<object>());
            query.Append(")")
                .OrderBy.EscTableColumnName("TORDENIA_PLLI", "DocEntry").Comma.EscTableColumnName("TORDENIA_PLLI", "LineNum");
            return query;
        }

        /// <summary>
        /// Appends the values as a comma-separated list of parameters; an empty list gives NULL,
        /// so that IN matches no row.
        /// </summary>
        private static void AppendParameterList(DbQueryBuilder query, IEnumerable<object> values)
        {
            bool first = true;
            foreach (object value in values)
            {
                if (!first)
                {
                    query.Comma.ParameterWithValue(value);
                }
                else
                {
                    query.ParameterWithValue(value);
                }
                first = false;
            }
            if (first)
            {
                query.Append("NULL");
            }
        }

        /// <summary>
        /// Returns only the condition, without the WHERE keyword, for the locks on one pick list;
        /// a null user leaves the user out, so the locks of all users match.
        /// </summary>
        public static string GetWhereClauseGetPickListLockByUser(int pickListDocEntry, int? user, CultureInfo cultureDatabase)
        {
            StringBuilder bld = new StringBuilder();
            bld.Append(SqlCommandHelper.EscapeColumnName("PickListDocEntry"));
            bld.Append("=");
            bld.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, cultureDatabase));
            if (user.HasValue)
            {
                bld.Append(" AND ");
                bld.Append(SqlCommandHelper.EscapeColumnName("UserSign"));
                bld.Append("=");
                bld.Append(SqlCommandHelper.FormatAndEscapeColumnValue(user.Value, cultureDatabase));
            }
            return bld.ToString();
        }

        /// <summary>
        /// Returns only the condition, without the WHERE keyword, for the item locks on one wave; a
        /// null user leaves the user out. With forceSpecificValues an unset item value matches only
        /// locks where that column is null as well; without it an unset value adds no filter.
        /// </summary>
        public static string GetWhereClauseGetWaveLockByUser(int waveKey, int? user, string itemCode, int? itri, int? luid, string locationCode, string qualityStatusCode, bool forceSpecificValues, CultureInfo cultureDatabase)
        {
            StringBuilder bld = new StringBuilder();
            bld.Append(SqlCommandHelper.EscapeColumnName("WaveKey"));
            bld.Append("=");
            bld.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, cultureDatabase));
            if (user.HasValue)
            {
                bld.Append(" AND ");
                bld.Append(SqlCommandHelper.EscapeColumnName("UserSign"));
                bld.Append("=");
                bld.Append(SqlCommandHelper.FormatAndEscapeColumnValue(user.Value, cultureDatabase));
            }
            AppendWaveLockFilter(bld, "ItemCode", string.IsNullOrEmpty(itemCode) ? null : itemCode, forceSpecificValues, cultureDatabase);
            AppendWaveLockFilter(bld, "Itri", itri, forceSpecificValues, cultureDatabase);
            AppendWaveLockFilter(bld, "LUID", luid, forceSpecificValues, cultureDatabase);
            AppendWaveLockFilter(bld, "LocationCode", string.IsNullOrEmpty(locationCode) ? null : locationCode, forceSpecificValues, cultureDatabase);
            AppendWaveLockFilter(bld, "QualityStatusCode", string.IsNullOrEmpty(qualityStatusCode) ? null : qualityStatusCode, forceSpecificValues, cultureDatabase);
            return bld.ToString();
        }

        private static void AppendWaveLockFilter(StringBuilder bld, string columnName, object value, bool forceSpecificValues, CultureInfo cultureDatabase)
        {
            if (value != null)
            {
                bld.Append(" AND ");
                bld.Append(SqlCommandHelper.EscapeColumnName(columnName));
                bld.Append("=");
                bld.Append(SqlCommandHelper.FormatAndEscapeColumnValue(value, cultureDatabase));
            }
            else if (forceSpecificValues)
            {
                bld.Append(" AND ");
                bld.Append(SqlCommandHelper.EscapeColumnName(columnName));
                bld.Append(" IS NULL");
            }
        }

        /// <summary>
        /// Returns, in the column DocEntry, the open pick lists of the wave that are not packed
        /// yet (not ready, partially ready, ready, partially picked, picked or partially packed).
        /// No row means the whole wave is packed. The values go in as parameters.
        /// </summary>
        internal static DbQueryBuilder GetPickListsNotPackedForWave(int waveKey, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            query.Select.EscTableColumnName("TORDENIA_PLHE", "DocEntry")
                .From.EscTableName("TORDENIA_PLHE")
                .Where.EscTableColumnName("TORDENIA_PLHE", "WaveKey").Eq.ParameterWithValue(waveKey)
                .And.EscTableColumnName("TORDENIA_PLHE", "DocStatus").Eq.ParameterWithValue("O")
                .And.EscTableColumnName("TORDENIA_PLHE", "PickListStatus").In.Append("(");
            AppendParameterList(query, new object[] { "N", "A", "R", "I", "P", "T" });
            query.Append(")");
            return query;
        }

        /// <summary>
        /// Returns, in the column LineNum, the lines of the pick list that no link row
        /// (TORDENIA_DLPL) ties to a sales shipping yet. No row means every line is shipped. The
        /// doc entry goes in as a parameter.
        /// </summary>
        internal static DbQueryBuilder GetQueryGetPickListLineNotLinkedToTordeniaSalesShipping(int pickListDocEntry, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            query.Select.EscTableColumnName("TORDENIA_PLLI", "LineNum")
                .From.EscTableName("TORDENIA_PLLI")
                .Where.EscTableColumnName("TORDENIA_PLLI", "DocEntry").Eq.ParameterWithValue(pickListDocEntry)
                .And.NotExists.Append("(").Select.Append("1").From.EscTableName("TORDENIA_DLPL")
                .Where.EscTableColumnName("TORDENIA_DLPL", "PickListLineDocEntry").Eq.EscTableColumnName("TORDENIA_PLLI", "DocEntry")
                .And.EscTableColumnName("TORDENIA_DLPL", "PickListLineLineNum").Eq.EscTableColumnName("TORDENIA_PLLI", "LineNum")
                .And.EscTableColumnName("TORDENIA_DLPL", "TordeniaSalesShippingDocEntry").IsNotNull.Append(")");
            return query;
        }
    }
}
