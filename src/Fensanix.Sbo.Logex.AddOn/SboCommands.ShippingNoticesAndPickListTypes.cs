/*
 * Builds SQL query text for shipping notice lines, shipping types, ports, container shipping
 * statuses, pick list object types and warehouses, pick list types, and
 * warehouse-transfer-to-production checks on proposals and pick lists. Each method appends escaped
 * table and column names and formatted literal values through SqlCommandHelper (and
 * SboRecordsetHelper for nullable columns), then returns the finished string without running it.
 * Methods taking a DbTool take both their builder and the culture for value formatting from it;
 * the others use a plain StringBuilder and a passed-in CultureInfo. The methods share no state, so
 * they can be called in any order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.AddOn
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Builds the select for open TORDENIA_ASND lines, enriched with warehouse and unit factor
        /// from the base document line and with batch data from TORDENIA_ITRI. Optional filters
        /// narrow the lines by base object type and by group. The result is sorted so all lines of
        /// one group come out together.
        /// </summary>
        internal static string GetQueryOpenASNLines(List<string> objectTypes, int? groupId, DbTool dbTool)
        {
            // The builder comes from dbTool, so the SQL follows that tool's conventions; its
            // ToString at the end yields the query text.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT ");
            // Columns always filled on a line are added plainly, while nullable ones go through
            // GetSelectPartsColumnAndIsColumnNull; every alias equals its column name, so readers
            // can look up fields under the source column's own name.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "BaseEntry");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "BaseLine");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "BaseType");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "CardCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "CardName");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "GroupBy");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "InternalKey");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "ItemCode");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey");
            queryBuilder.Append(", ");
            // These columns come from the LEFT JOINed TORDENIA_ITRI, so they are NULL for a line
            // without an ItemTransactionalInfoKey or whose key has no match; that is why they take
            // the nullable form.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ITRI", "BatchNumber", "BatchNumber");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ITRI", "InternalBatchNumber", "InternalBatchNumber");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "LogisticCarrierCode", "LogisticCarrierCode");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "LogUnitIdentKey", "LogUnitIdentKey");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "MasterLogUnitIdentKey", "MasterLogUnitIdentKey");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "MasterSSCC", "MasterSSCC");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "Quantity");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "QuantityUom2", "QuantityUom2");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "SerialNum", "SerialNum");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "SSCC", "SSCC");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "StorLocCode", "StorLocCode");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "UF1", "UF1");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "UF2", "UF2");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "UF3", "UF3");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "Uom", "Uom");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "Uom2", "Uom2");
            // COALESCE takes the POR1 value when the first LEFT JOIN matched and falls back to
            // PCH1 otherwise. Since both joins also require ObjType to equal BaseType, a line
            // whose BaseType matches neither table gets NULL for WhsCode and NumPerMsr.
            queryBuilder.AppendFormat(", COALESCE ( {0}, {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("POR1", "WhsCode"), SqlCommandHelper.EscapeTableColumnName("PCH1", "WhsCode"), SqlCommandHelper.EscapeColumnName("WhsCode"));
            queryBuilder.AppendFormat(", COALESCE ( {0}, {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("POR1", "NumPerMsr"), SqlCommandHelper.EscapeTableColumnName("PCH1", "NumPerMsr"), SqlCommandHelper.EscapeColumnName("NumPerMsr"));
            // POINumber and NumAtCard are added with the fluent EscTableColumnName extension on
            // the builder, which has the same effect as appending an escaped table.column pair.
            queryBuilder.Append(", ").EscTableColumnName("TORDENIA_ASND", "POINumber");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "FolioFrom", "FolioFrom");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "FolioTo", "FolioTo");
            queryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(queryBuilder, "TORDENIA_ASND", "BeasItemVersion", "BeasItemVersion");
            queryBuilder.Append(", ").EscTableColumnName("TORDENIA_ASND", "NumAtCard");
            queryBuilder.Append("\r\n  FROM ");
            SqlCommandHelper.AddTableName(queryBuilder, "TORDENIA_ASND");
            // LEFT JOIN keeps every shipping notice line even when no base line exists in POR1;
            // joining on DocEntry, LineNum and ObjType ties each line to exactly one base document
            // row.
            queryBuilder.Append("\r\n  LEFT JOIN ");
            SqlCommandHelper.AddTableName(queryBuilder, "POR1");
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "POR1", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "BaseEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "POR1", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "BaseLine");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "POR1", "ObjType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "BaseType");
            // The second LEFT JOIN uses the same three keys against PCH1, giving the COALESCE
            // above its fallback source.
            queryBuilder.Append("\r\n  LEFT JOIN ");
            SqlCommandHelper.AddTableName(queryBuilder, "PCH1");
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "PCH1", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "BaseEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "PCH1", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "BaseLine");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "PCH1", "ObjType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "BaseType");
            // Batch details are optional per line, hence a LEFT JOIN on the transactional info key
            // rather than an inner join that would drop lines without batches.
            queryBuilder.Append("\r\n  LEFT JOIN ");
            SqlCommandHelper.AddTableName(queryBuilder, "TORDENIA_ITRI");
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ITRI", "InternalKey");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "ItemTransactionalInfoKey");
            // Only lines whose LineStatus is the literal 'O' are returned; the literal is escaped
            // and formatted with the tool's culture like every other value here.
            queryBuilder.Append("\r\n  WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "LineStatus");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));
            // A null or empty objectTypes list adds no BaseType filter, so lines of all base types
            // are returned. For example, a list of two types yields "AND BaseType IN ( ... )" with
            // both values escaped inside the parentheses.
            if (objectTypes != null && objectTypes.Count > 0)
            {
                queryBuilder.Append("\r\n  AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "BaseType");
                queryBuilder.Append(" IN ( ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(objectTypes, dbTool.CultureInfo));
                queryBuilder.Append(" ) ");
            }
            // A null groupId leaves all groups in the result; with groupId 5 the clause becomes
            // GroupBy = 5, formatted through the database culture.
            if (groupId != null)
            {
                queryBuilder.Append("\r\n  AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "GroupBy");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(groupId.Value, dbTool.CultureInfo));
            }
            // Sorting by GroupBy first and InternalKey second delivers each group's lines as one
            // consecutive block in stable key order, which a consumer walking the rows group by
            // group depends on.
            queryBuilder.Append("\r\n  ORDER BY ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "GroupBy");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ASND", "InternalKey");
            return queryBuilder.ToString();
        }

        /// <summary>
		/// Gets all shipping types.
		/// </summary>
		/// <param name="dbCultureInfo">CultureInfo of the database.</param>
		/// <returns>Query for selecting all shipping types.</returns>
        internal static string GetAllShippingTypes(CultureInfo dbCultureInfo)
        {
            // No literal values are formatted here, so the query text does not depend on the
            // culture argument; rows come back sorted by TrnspCode.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "OSHP", "TrnspCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "OSHP", "TrnspName");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            // Sorting by the code gives the shipping types a stable, predictable order in any list
            // they fill.
            query.Append(" ORDER BY  ");
            SqlCommandHelper.AddTableColumnName(query, "OSHP", "TrnspCode");
            return query.ToString();
        }
        /// <summary>
        /// Gets all ports
        /// </summary>
        /// <param name="dbCultureInfo">CultureInfo of the database.</param>
        /// <returns>Query for selecting all ports.</returns>
        internal static string GetAllPorts(CultureInfo dbCultureInfo)
        {
            // Selects each port's code, name and two lead time columns in days, one labelled
            // express and one normal, sorted by code.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_PORT", "Code");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_PORT", "Name");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_PORT", "U_ExprLeadTimeInDays");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_PORT", "U_NormLeadTimeInDays");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_PORT"));
            query.Append(" ORDER BY  ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_PORT", "Code");
            return query.ToString();
        }

        /// <summary>
        /// Gets all container/ shipping statusses.
        /// </summary>
        /// <param name="dbCultureInfo">CultureInfo of the database.</param>
        /// <returns>Query for selecting all container shipping statusses.</returns>
        internal static string GetAllContainerShippingStatusses(CultureInfo dbCultureInfo)
        {
            // Returns code and name of every container shipping status; U_Sequence is used only
            // for ordering and is not itself selected.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_CSST", "Code");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_CSST", "Name");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_CSST"));
            query.Append(" ORDER BY  ");
            // Ordering by U_Sequence instead of Code lists the statuses in their configured
            // sequence, so changing a status's sequence value changes its place in the result.
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_CSST", "U_Sequence");
            return query.ToString();
        }

        /// <summary>
        /// Gets query for retrieval of all distinct pick object types of the given pick lists.
        /// </summary>
        /// <param name="pickListEntries">PickList Entries being collected.</param>
        /// <param name="cultureInfo">CultureInfo of the database.</param>
        /// <returns>SQL query for the pick object types of the pick lists.</returns>
        internal static string GetQueryGetAllPicklistObjectTypeFromPickListEntries(Collection<int> pickListEntries, CultureInfo cultureInfo)
        {
            // The initial capacity of 254 only sizes the buffer up front; longer queries, such as
            // with many entries, make the builder grow as needed.
            StringBuilder query = new StringBuilder(254);
            // DISTINCT collapses pick lists of the same type; for entries 10, 11 and 12 with types
            // Sales, Sales and Production the query returns two rows.
            query.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_PLHE", "PickObjType", "PickObjType");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            query.Append("\r\n WHERE ");
            query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_PLHE"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            query.Append(" IN ( ");
            // The whole collection of pick list DocEntry values is formatted into the body of the
            // IN ( ... ) list in one call.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListEntries, cultureInfo));
            query.Append(" ) ");

            return query.ToString();
        }

        /// <summary>
        /// Returns the distinct TordeniaWhsCode values of the TORDENIA_OSEL rows whose Code equals
        /// the DestStorLocCode of any of the given pick lists.
        /// </summary>
        internal static string GetQueryGetAllWarehousesForPickLists(Collection<int> pickListEntries, CultureInfo cultureInfo)
        {
            StringBuilder query = new StringBuilder();
            // DISTINCT makes a warehouse appear once even when several pick lists target it, or
            // when several of their destination locations belong to the same warehouse.
            query.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWhsCode");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            // With an INNER JOIN, a pick list whose destination storage location has no matching
            // TORDENIA_OSEL row adds no warehouse.
            query.Append("\r\n INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PLHE", "DestStorLocCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "Code");
            query.Append("\r\n WHERE ");
            query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_PLHE"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            query.Append(" IN ( ");
            // The pick list entries become the IN list exactly as in the object type query, so
            // both queries cover the same set of pick lists.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListEntries, cultureInfo));
            query.Append(" ) ");

            return query.ToString();
        }

        /// <summary>
		/// Gets query for retrieval of all pick list types for a pick list object type.
		/// </summary>
		/// <param name="objectType">Pick list object type.</param>
		/// <param name="cultureInfo">CultureInfo of the database.</param>
		/// <returns>SQL query for pick list types by pick list object type.</returns>

        internal static string GetPickListTypesForPickObjectType(TordeniaPickObjectType objectType, CultureInfo cultureInfo)
        {
            // Builds a query for the Code and Name of the pick list types that fit the given pick
            // object type, sorted by Code.
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");
            // Each column gets an alias equal to its name, so the result exposes the fields as
            // Code and Name.
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("@TORDENIA_PLTY", "Code", "Code"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("@TORDENIA_PLTY", "Name", "Name"));
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            query.Append(" WHERE ");

            // Only Production selects pick list types flagged 'Y' in U_TORDENIA_PROD.
            // Sales, WhsTransfer and WhsTransferProd all select types flagged
            // 'N'.
            switch (objectType)
            {
                case TordeniaPickObjectType.Production:
                    query.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "U_TORDENIA_PROD"));
                    query.Append(" = ");
                    query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
                    break;

                case TordeniaPickObjectType.Sales:
                    query.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "U_TORDENIA_PROD"));
                    query.Append(" = ");
                    query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", cultureInfo));
                    break;

                case TordeniaPickObjectType.WhsTransfer:
                    query.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "U_TORDENIA_PROD"));
                    query.Append(" = ");
                    query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", cultureInfo));
                    break;

                case TordeniaPickObjectType.WhsTransferProd:
                    query.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "U_TORDENIA_PROD"));
                    query.Append(" = ");
                    query.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", cultureInfo));
                    break;
            }

            // Ordering by Code keeps the list of types in a stable order for whatever displays it.
            query.Append(" ORDER BY ");
            query.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"));

            return query.ToString();
        }
        /// <summary>
        /// Gets the query for receiving the warehouse transfer to production proposal for a route line.
        /// </summary>
        internal static string GetWhsTransferPRDProposalsForRoute(int routeDocEntry, DbTool dbTool)
        {
            // Looks up a warehouse-transfer-to-production proposal in TORDENIA_PLPH by the route
            // line it was created for.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            // TOP 1 caps the result at one DocEntry even if several proposals reference the same
            // route line; with no ORDER BY, which one is returned is not fixed.
            queryBuilder.Append("SELECT TOP 1 ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_PLPH", "DocEntry", "DocEntry");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            queryBuilder.Append("\r\n WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_PLPH"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("RouteLineDocEntry"));
            queryBuilder.Append(" = ");
            // The routeDocEntry argument is compared against RouteLineDocEntry, so it must be the
            // route line's entry.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeDocEntry, dbTool.CultureInfo));
            queryBuilder.Append("\r\n AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_PLPH"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("PickObjType"));
            queryBuilder.Append(" = ");
            // The PickObjType column is matched against the enum member's name as text, so
            // renaming WhsTransferProd would change the literal in the query.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(TordeniaPickObjectType.WhsTransferProd.ToString(), dbTool.CultureInfo));
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query for checking whether a proposal is a warehouse transfer to production proposal.
        /// </summary>
        internal static string IsProposalForWhsTransferPRD(int proposalDocEntry, DbTool dbTool)
        {
            // The query returns the proposal's DocEntry only when that proposal exists and its
            // PickObjType is WhsTransferProd; an empty result means either no such proposal or a
            // different type.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.Append("SELECT");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_PLPH", "DocEntry", "DocEntry");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            queryBuilder.Append("\r\n WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_PLPH"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            queryBuilder.Append(" = ");
            // The proposal is picked out by its DocEntry, formatted with the tool's culture.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(proposalDocEntry, dbTool.CultureInfo));
            queryBuilder.Append("\r\n AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_PLPH"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("PickObjType"));
            queryBuilder.Append(" = ");
            // As in the route lookup, the type check compares against the enum member name as
            // text.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(TordeniaPickObjectType.WhsTransferProd.ToString(), dbTool.CultureInfo));
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query for checking whether a pick list is a warehouse transfer to production pick list.
        /// </summary>
        internal static string IsPickListForWhsTransferPRD(int pickListDocEntry, DbTool dbTool)
        {
            // Same check as for proposals, but against the pick list header table TORDENIA_PLHE: a
            // row comes back only for a WhsTransferProd pick list with this DocEntry.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_PLHE", "DocEntry", "DocEntry");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            queryBuilder.Append("\r\n WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_PLHE"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, dbTool.CultureInfo));
            queryBuilder.Append("\r\n AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_PLHE"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("PickObjType"));
            queryBuilder.Append(" = ");
            // The text of the enum name has to match what is stored in PickObjType for the check
            // to find the pick list.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(TordeniaPickObjectType.WhsTransferProd.ToString(), dbTool.CultureInfo));
            return queryBuilder.ToString();
        }
    }
}
