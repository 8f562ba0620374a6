/*
 * Builds SQL text for route and picklist lookups, business partner checks, container line quantity
 * updates, remark views and user groups, and returns it as strings without running anything. Most
 * methods get a DbQueryBuilder from the given DbTool, append escaped table and column names and
 * formatted literal values, and return the result of ToString. GetLinkedMasterLUIDSubSelect is the
 * exception: it returns nothing and appends a derived-table fragment into a builder the caller
 * owns, so the caller must append the join condition after it. No state is shared between methods;
 * each call starts from a fresh builder except that fragment helper.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Joins route lines to their route header on DocEntry, then to TORDENIA_PLPH rows pointing
        /// back at a route line. Both joins are INNER, so route lines with no matching PLPH row are
        /// left out of the result. The header must match all four supplied values exactly. The
        /// result has one row per matched PLPH row, carrying customer and ship-to data together
        /// with route line Sequence and Version.
        /// </summary>
        internal static string GetQueryGetRouteDetailsForPOD(int routeDocEntry, string docStatus, string routeStatus, string isPod, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "UserSign"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTLI", "Version"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "ObjType"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTLI", "Sequence"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTLI", "DocEntry"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "CardCode"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "CardName"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "ShipToAddress"));
            queryBuilder.Append(", ");
            // PLPH DocEntry is aliased to PickListDocEntry so it does not clash with the RTLI
            // DocEntry column selected earlier in the same result set.
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_PLPH", "DocEntry", "PickListDocEntry"));
            queryBuilder.Append("\r\n  FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTLI"));

            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));
            queryBuilder.Append(" ON ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTLI", "DocEntry"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "DocEntry"));

            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            queryBuilder.Append(" ON ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "RouteLineDocEntry"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTLI", "DocEntry"));

            // The PLPH row is tied to one specific route line, so the join key needs both DocEntry
            // and LineNum; matching on DocEntry alone would pair every PLPH row with every line of
            // the route.
            queryBuilder.Append(" AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "RouteLineLineNum"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTLI", "LineNum"));

            queryBuilder.Append(" WHERE ");
            // The first condition has no leading AND and the later ones do, so reordering these
            // four lines means moving the AND as well. Values go through queryBuilder.AsOwnType
            // instead of being concatenated as raw text.
            queryBuilder.AppendFormat(" {0} =  {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "DocEntry"), queryBuilder.AsOwnType(routeDocEntry));
            queryBuilder.AppendFormat(" AND {0} =  {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "DocStatus"), queryBuilder.AsOwnType(docStatus));
            queryBuilder.AppendFormat(" AND {0} =  {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "RouteStatus"), queryBuilder.AsOwnType(routeStatus));
            queryBuilder.AppendFormat(" AND {0} =  {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "IsPOD"), queryBuilder.AsOwnType(isPod));

            // Rows come back in route line Sequence order, so callers can walk the stops in the
            // order the route visits them.
            queryBuilder.AppendFormat(" ORDER BY {0}", SqlCommandHelper.EscapeColumnName("Sequence"));

            return queryBuilder.ToString();
        }


        /// <summary>
        /// Returns the header's RouteStatus and IsPOD only when the route carries the fixed values
        /// 'R' and "Y". A caller can therefore treat an empty result as meaning the route is not in
        /// that state or does not exist, and any returned row as confirmation.
        /// </summary>
        internal static string GetQueryGetPODPendingRoute(int routeDocEntry, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "RouteStatus"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "IsPOD"));
            queryBuilder.Append("\r\n  FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));

            queryBuilder.Append(" WHERE ");
            queryBuilder.AppendFormat(" {0} =  {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "DocEntry"), queryBuilder.AsOwnType(routeDocEntry));
            queryBuilder.AppendFormat(" AND {0} =  {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "RouteStatus"), queryBuilder.AsOwnType('R'));
            queryBuilder.AppendFormat(" AND {0} =  {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "IsPOD"), queryBuilder.AsOwnType("Y")); // POD

            return queryBuilder.ToString();
        }

        /// <summary>
        /// The picklistDocEntry argument is compared with TORDENIA_PLHE.PickListProposalEntry, not
        /// with PLHE.DocEntry, so one call can return lines from several picklist headers that
        /// share that proposal entry. Headers are inner-joined to their lines. Movement, logistic
        /// unit and batch data are then reached through LEFT JOINs, so a line without those links
        /// still appears, with SSCC and BatchNumber null. A line with several LPLM rows appears
        /// once per row.
        /// </summary>
        internal static string GetQueryGetPicklistDetailsForPOD(int picklistDocEntry, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineNum"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "OpenQty"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BatchNumber"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", "SSCC"));
            queryBuilder.Append(", ");
            // AddTableColumnName writes the column reference straight into the builder, whereas
            // EscapeTableColumnName above returns a string that is then appended. Both forms are
            // mixed in this select list.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "BaseType");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "BaseEntry");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "BaseLine");
            queryBuilder.Append(", ");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "ItemCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "Dscription");
            queryBuilder.Append(", ");
            
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "QualityStatusCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "InvLockLevel");
            queryBuilder.Append(", ");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "Quantity");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "Uom");
            queryBuilder.Append(", ");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "QuantityPerUom");
            queryBuilder.Append(", ");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "Uom2");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "QuantityUom2");

            queryBuilder.Append("\r\n  FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));

            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            queryBuilder.Append(" ON ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));

            // LPLM links a picklist line (DocEntry plus LineNum) to a move line. The move and LUID
            // joins below depend on it, so when no LPLM row exists, every column from the joins
            // that follow is null too.
            queryBuilder.Append("\r\n LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LPLM", "PickListDocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "DocEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LPLM", "PickListLineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "LineNum");

            queryBuilder.Append("\r\n LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            // The WITH_NOLOCK text from the builder is placed right after the MVLI table name, so
            // it applies only to this join and not to the other tables in the query.
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MVLI", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LPLM", "MoveDocEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MVLI", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LPLM", "MoveLineNum");

            // The logistic unit is found through the move line's destination key, so SSCC reflects
            // where the stock was moved to, not any key stored on the picklist line itself.
            queryBuilder.Append("\r\n LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MVLI", "DestLogUnitIdentKey");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LUID", "InternalKey");


            // Batch data comes from the line's ItemTransactionalInfoKey, independent of the
            // movement chain, so BatchNumber can be filled while SSCC is null.
            queryBuilder.Append("\r\n LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            queryBuilder.Append(" ON ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "ItemTransactionalInfoKey"));

            queryBuilder.Append(" WHERE ");
            queryBuilder.AppendFormat(" {0} =  {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "PickListProposalEntry"), queryBuilder.AsOwnType(picklistDocEntry));
            // Only lines with OpenQty above zero are returned, so fully processed lines drop out.
            // The zero literal is formatted with the DbTool culture, like the other literal
            // values.
            queryBuilder.AppendFormat(" AND {0} > {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "OpenQty"), SqlCommandHelper.FormatAndEscapeColumnValue(0, dbTool.CultureInfo));

            return queryBuilder.ToString();
        }
        /// <summary>
        /// Lists the documents among listOfDocEntries whose CardCode differs from cardCode. An
        /// empty result means every listed document that exists belongs to that business partner.
        /// The header table is supplied by the caller, so the same query serves any table with
        /// DocEntry and CardCode columns. Example: cardCode "C1" and entries {5, 7, 9}, where
        /// document 7 has "C2", returns the single row (7, "C2").
        /// </summary>
        internal static string GetOrdersFromDifferentBusinessPartner(string cardCode, List<int> listOfDocEntries, string documentHeaderTableName, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(documentHeaderTableName, "DocEntry"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(documentHeaderTableName, "CardCode"));

            queryBuilder.Append("\r\n  FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(documentHeaderTableName));

            queryBuilder.Append(" WHERE ");
            queryBuilder.AppendFormat(" {0} IN ({1}) ", SqlCommandHelper.EscapeTableColumnName(documentHeaderTableName, "DocEntry"), queryBuilder.AsOwnType(listOfDocEntries));
            queryBuilder.AppendFormat(" AND {0} <> {1} ", SqlCommandHelper.EscapeTableColumnName(documentHeaderTableName, "CardCode"), SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbTool.CultureInfo));

            return queryBuilder.ToString();
        }
        /// <summary>
        /// Appends, rather than returns, the text " &lt;joinType&gt; ( SELECT DISTINCT MasterLUID,
        /// LUID FROM TORDENIA_LMLU ) AS &lt;tabelName&gt;" to the caller's builder. The caller must
        /// follow it with an ON clause that refers to tabelName. DISTINCT collapses repeated
        /// MasterLUID/LUID pairs so the join does not multiply rows. joinType is inserted as given,
        /// without escaping.
        /// </summary>
        public static void GetLinkedMasterLUIDSubSelect(string joinType, string tabelName, DbQueryBuilder qryBuilder)
        {
            qryBuilder.Append(" ", joinType, " (");

            qryBuilder.Append(" SELECT DISTINCT ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LMLU", "MasterLUID"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LMLU", "LUID"));
           
            qryBuilder.Append("\r\n  FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LMLU"));

            qryBuilder.Append(" ) AS ", SqlCommandHelper.EscapeTableName(tabelName));
        }
        /// <summary>
        /// Builds an UPDATE ... SET ... FROM ... JOIN statement that fills open container lines
        /// from their base purchase line (POR1). OpenInvQty goes into both Quantity and
        /// OpenQuantity, and NumPerMsr goes into QuantityPerUom. Only lines with QuantityPerUom
        /// null are touched, and every touched line receives a non-null QuantityPerUom. Running the
        /// statement again therefore leaves already filled lines unchanged.
        /// </summary>
        public static string UpdateQuantityOpenContainerLinePurchase(DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_COLI"));
            queryBuilder.Append(" SET");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "Quantity");
            // The builder's IFNULL supplies the null-replacement function name. A missing
            // OpenInvQty becomes 0, so the updated quantities are never null.
            queryBuilder.AppendFormat(" = {0}(", queryBuilder.IFNULL);
            SqlCommandHelper.AddTableColumnName(queryBuilder, "POR1", "OpenInvQty");
            queryBuilder.Append(" , 0) ");

            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "OpenQuantity");
            queryBuilder.AppendFormat(" = {0}(", queryBuilder.IFNULL);
            SqlCommandHelper.AddTableColumnName(queryBuilder, "POR1", "OpenInvQty");
            queryBuilder.Append(" , 0) ");

            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "QuantityPerUom");
            // A missing NumPerMsr defaults to 1 rather than 0. For example, a null NumPerMsr with
            // OpenInvQty 12 gives Quantity 12, OpenQuantity 12 and QuantityPerUom 1.
            queryBuilder.Append(" = " + queryBuilder.IFNULL + "(");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "POR1", "NumPerMsr");

            queryBuilder.Append(" , 1) ");

            queryBuilder.AppendFormat("FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_COLI"));

            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_COHE"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COHE", "DocEntry");

            // The base line is matched on entry, line number and object type together, so a
            // container line is only filled from the POR1 row whose ObjType equals its BaseType.
            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("POR1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "POR1", "DocEntry");

            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseLine");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "POR1", "LineNum");

            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "POR1", "ObjType");

            // Restricts the update to lines with LineStatus "O" whose header ContainerType is
            // "22". Container lines of other types are left for other statements, such as the
            // sales variant below.
            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "LineStatus");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));

            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COHE", "ContainerType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("22", dbTool.CultureInfo));

            queryBuilder.Append(" AND ");
            // This null test both selects unfilled lines and keeps the update from overwriting
            // values that were already set.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "QuantityPerUom");
            queryBuilder.Append(" IS NULL ");

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Same statement as UpdateQuantityOpenContainerLinePurchase, but reading from RDR1 and
        /// restricted to ContainerType "17". The two methods differ only in the source table and
        /// container type, so a change to one usually has to be made in the other as well.
        /// </summary>
        public static string UpdateQuantityOpenContainerLineSales(DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_COLI"));
            queryBuilder.Append(" SET");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "Quantity");
            queryBuilder.AppendFormat(" = {0}(", queryBuilder.IFNULL);
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "OpenInvQty");
            queryBuilder.Append(" , 0) ");

            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "OpenQuantity");
            queryBuilder.AppendFormat(" = {0}(", queryBuilder.IFNULL);
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "OpenInvQty");
            queryBuilder.Append(" , 0) ");

            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "QuantityPerUom");
            queryBuilder.Append(" = " + queryBuilder.IFNULL + "(");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "NumPerMsr");
            queryBuilder.Append(" , 1) ");

            queryBuilder.AppendFormat("FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_COLI"));

            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_COHE"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COHE", "DocEntry");

            queryBuilder.Append("\r\n INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "DocEntry");

            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseLine");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "LineNum");

            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "BaseType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "ObjType");

            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "LineStatus");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));

            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COHE", "ContainerType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("17", dbTool.CultureInfo));

            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_COLI", "QuantityPerUom");
            queryBuilder.Append(" IS NULL ");

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Selects every column of the caller-named view for one document, matched on ObjType and
        /// DocEntry. The column names are not qualified, so the view must expose columns with
        /// exactly those names. The returned columns depend entirely on how the view is defined.
        /// </summary>
        public static string GetReceptionRemarks(int docEntry, string objType, string viewName, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT * FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(viewName));
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ObjType"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(objType, dbTool.CultureInfo));

            queryBuilder.Append(" AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Always filters the view on DocEntry and ObjType; LineNum and ItemCode are added only
        /// when supplied. A null lineNr or a null or empty itemCode widens the result to all
        /// matching lines. Example: lineNr null and itemCode "A1" gives DocEntry = ..., ObjType =
        /// ... and ItemCode = 'A1', with no LineNum condition.
        /// </summary>
        public static string GetReceptionPurchaseLineRemarks(int docEntry, string objType, int? lineNr, string itemCode, string viewName, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            queryBuilder.Append("SELECT * FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(viewName));
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo));

            queryBuilder.Append(" AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ObjType"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(objType, dbTool.CultureInfo));
            
            if (lineNr != null)
            {
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("LineNum"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lineNr, dbTool.CultureInfo));
            }

            if (!string.IsNullOrEmpty(itemCode))
            {
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));
            }

            return queryBuilder.ToString();
        }

        internal static string GetQueryGetAllUserGroups()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("SELECT ");

            // Each column is aliased to its own name, so readers get plain Code and Name columns
            // whatever form the escaped table-qualified reference takes.
            SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, "@TORDENIA_USGR", "Code", "Code");
            stringBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, "@TORDENIA_USGR", "Name", "Name");

            stringBuilder.Append(" FROM ");
            stringBuilder.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_USGR"));

            stringBuilder.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, "@TORDENIA_USGR", "Name");

            return stringBuilder.ToString();
        }
    }
}
