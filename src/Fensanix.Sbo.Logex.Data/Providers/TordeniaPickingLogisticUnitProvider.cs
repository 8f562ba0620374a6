/*
 * Loads picking logistic units by document entry and object type, and adds new lines to a unit.
 * The two typed wrappers only fix the object type. The general method builds an escaped where
 * clause on table TORDENIA_PILU from the entries and object type. It then hands that clause to the
 * base provider's query.
 */
using System.Collections.Generic;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo;

using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaPickingLogisticUnitProvider : TordeniaDataInternalKeyProvider<TordeniaPickingLogisticUnit>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region ctor

        public TordeniaPickingLogisticUnitProvider() : base() { }

        public TordeniaPickingLogisticUnitProvider(TordeniaDbConnection conn) : base()
        {
            Connection = conn;
        }

        #endregion

        #region Get functions

        /// <summary>
        /// Returns the logistic units whose ObjectType is TORDENIA_PLPH, so units of pick lists with the
        /// same DocEntry values are left out.
        /// </summary>
        public List<TordeniaPickingLogisticUnit> GetPickingLogisticUnitsForProposals(List<int> proposalDocEntries)
        {
            return GetPickingLogisticUnitsByDocEntriesObjectType(proposalDocEntries, "TORDENIA_PLPH");
        }

        /// <summary>
        /// Same query as for proposals, but limited to ObjectType TORDENIA_PLHE.
        /// </summary>
        public List<TordeniaPickingLogisticUnit> GetPickingLogisticUnitsForPickLists(List<int> pickListDocEntries)
        {
            return GetPickingLogisticUnitsByDocEntriesObjectType(pickListDocEntries, "TORDENIA_PLHE");
        }

        public List<TordeniaPickingLogisticUnit> GetPickingLogisticUnitsByDocEntriesObjectType(List<int> docEntries, string objectType, string additionalWhereClause = null)
        {
            List<TordeniaPickingLogisticUnit> ret = new List<TordeniaPickingLogisticUnit>();
            // For entries 5 and 9 with TORDENIA_PLHE, a row matches when its DocEntry is 5 or 9
            // and its ObjectType equals TORDENIA_PLHE; column names and values are escaped with
            // the connection's culture.
            string whereClause = $"{SqlCommandHelper.EscapeTableColumnName("TORDENIA_PILU", "DocEntry")} IN ({SqlCommandHelper.FormatAndEscapeColumnValue(docEntries, Connection.DbCultureInfo)}) " +
                $"AND {SqlCommandHelper.EscapeTableColumnName("TORDENIA_PILU", "ObjectType")} = {SqlCommandHelper.FormatAndEscapeColumnValue(objectType, Connection.DbCultureInfo)}";

            // The extra condition is appended as given, joined by AND, so the caller must pass SQL
            // that is already valid and escaped.
            if (additionalWhereClause != null)
            {
                whereClause += $" AND {additionalWhereClause}";
            }

            GetBOsByWhereClause(s_log, whereClause, null, -1, false, ret, true);
            return ret;
        }

        public TordeniaPickingLogisticUnitLine GetNewAddedTordeniaPickingLogisticUnitLine(TordeniaPickingLogisticUnit pickingLogisticUnit)
        {
            // The new line is built from the parent but is only attached by the Add below, so
            // callers receive a line already in Lines and must not add it again.
            TordeniaPickingLogisticUnitLine ret = GetNewLineOfBO<TordeniaPickingLogisticUnitLine>(pickingLogisticUnit);

            pickingLogisticUnit.Lines.Add(ret);

            return ret;
        }

        #endregion
    }
}
