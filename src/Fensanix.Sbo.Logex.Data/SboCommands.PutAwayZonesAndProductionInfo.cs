/*
 * Builds SQL text for put-away zone lookups, location suggestions and production-order details
 * reached from pick lists, plus two write statements. Each public method takes its inputs and
 * appends escaped table and column names and culture-formatted literal values. All but one get a
 * fresh DbQueryBuilder from the DbTool; the delete uses a plain StringBuilder instead. Each
 * returns the finished statement as a string for the caller to run. No method keeps state between
 * calls or executes anything itself. Three production-info readers end in a join to
 * TORDENIA_OITM_MANAGED_BY_TORDENIA and return overlapping column aliases such as DocNum, ItemCode
 * and U_TORDENIA_CUDE.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Builds a query that returns at most one batch row (InternalKey, BatchNumber,
        /// BestBeforeDate) of the given item, taken from TORDENIA_ITRI rows that have stock in
        /// TORDENIA_INVT at a storage location. Every join is INNER, so a batch only counts if its
        /// location joins all the way through TORDENIA_OSEL, TORDENIA_OSWH and OWHS. A break
        /// anywhere in that chain drops the row.
        /// </summary>
        public static string GetOldestBatchOnBulkLocationForLocationSuggestions(string tordeniaWarehouseCode, string itemCode, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            queryBuilder.Append("SELECT TOP 1 ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_ITRI", "InternalKey", "InternalKey");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_ITRI", "BatchNumber", "BatchNumber");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");
            queryBuilder.Append(@"

 FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            queryBuilder.Append(@"
 INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "ItemTransactionalInfoKey");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ITRI", "InternalKey");
            queryBuilder.Append(@"
 INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "StorLocCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");
            queryBuilder.Append(@"
 INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "Code");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSSL", "Code");
            queryBuilder.Append(@"
 INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSEL", "TordeniaWhsCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWH", "Code");
            queryBuilder.Append(@"
 INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OWHS"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWHS", "WhsCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSWH", "SboWhsCode");
            queryBuilder.Append(@"

 WHERE ");
            // The location must be active ('Y'). This base condition is written first so that each
            // later filter can start with AND, whether or not the warehouse filter is added.
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSSL"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsActive"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));

            // A null or empty warehouse code adds no warehouse filter at all, so the search then
            // covers every warehouse the joins reach.
            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                queryBuilder.Append(@"
 AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSEL"));
                queryBuilder.Append(".");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, dbTool.CultureInfo));
            }

            queryBuilder.Append(@"
 AND ");
            // Only locations whose IsPickLoc is 'N' qualify, which keeps pick locations out of the
            // result.
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "IsPickLoc"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", dbTool.CultureInfo));
            queryBuilder.Append(@"
 AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "ItemCode"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));

            // Sorting by BestBeforeDate and then InternalKey makes TOP 1 return the batch with the
            // earliest best-before date. For two batches with the same date and keys 7 and 12, key
            // 7 wins. Where null dates fall in this order is left to the database.
            queryBuilder.Append(@"
 ORDER BY ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BestBeforeDate"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"));

            return queryBuilder.ToString();
        }
        
		/// <summary>
		/// Builds a query listing every Code in TORDENIA_OSZO in ascending order. There is no WHERE
		/// clause, so every row of the table comes back.
		/// </summary>
		public static string GetAllZones(DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSZO", "Code", "Code");
            queryBuilder.Append(@"

 FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSZO"));
            queryBuilder.Append(@"
 ORDER BY ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSZO", "Code"));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds a query for TORDENIA_OSBI rows flagged IsFixedItem = 'Y', together with their
        /// item codes from TORDENIA_SLIT.
        /// </summary>
        public static string GetAllFixedItems(DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OSBI", "Code", "Code");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_SLIT", "ItemCode", "ItemCode");
            queryBuilder.Append(@"

 FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSBI"));
            queryBuilder.Append(@"
 LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SLIT"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_SLIT", "ParentCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OSBI", "Code");
            queryBuilder.Append(@"

 WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSBI", "IsFixedItem"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));
            queryBuilder.Append(@"
 ORDER BY ");
            // The order is by the joined ItemCode, so rows sharing an item code come out together.
            // Rows with a null ItemCode land wherever the database sorts nulls.
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_SLIT", "ItemCode"));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds a query returning at most one PutAwayZone from TORDENIA_LLPZ for any of the given
        /// parent codes, restricted to rows whose BelongsTo is 'N'.
        /// </summary>
        public static string GetFirstPutAwayZone(Collection<string> locations, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            queryBuilder.Append("SELECT TOP 1 ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_LLPZ", "PutAwayZone", "PutAwayZone");
            queryBuilder.Append(@"

 FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LLPZ"));
            queryBuilder.Append(@"

 WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LLPZ", "ParentCode"));
            queryBuilder.Append(" IN ( ");
            // The whole collection goes to the FormatAndEscapeColumnValue overload for
            // collections, which supplies the contents placed between the IN parentheses.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locations, dbTool.CultureInfo));
            queryBuilder.Append(" ) ");
            queryBuilder.Append(@"
 AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LLPZ", "BelongsTo"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", dbTool.CultureInfo));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds a statement deleting every TORDENIA_LLPZ row whose ParentCode equals code, so all
        /// put-away zones under that parent go at once. It takes only a CultureInfo and builds with
        /// a plain StringBuilder, so it can be called without a DbTool.
        /// </summary>
        public static string GetQueryDeletePutAwayZones(string code, System.Globalization.CultureInfo cultureInfo)
        {
            StringBuilder queryBuilder = new StringBuilder();
            queryBuilder.AppendFormat("DELETE FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_LLPZ"));
            queryBuilder.AppendFormat(" WHERE {0} = {1}"
                , SqlCommandHelper.EscapeTableColumnName("TORDENIA_LLPZ", "ParentCode"), SqlCommandHelper.FormatAndEscapeColumnValue(code, cultureInfo) );
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds a query that follows one pick-list line (TORDENIA_PLLI) to its row in
        /// TORDENIA_PLPL and on to the production order in OWOR. It returns the order's keys, type
        /// and item plus the item's U_TORDENIA_CUDE value. pickObjectType decides how TORDENIA_PLPL
        /// reaches OWOR, and the SELECT list and the joins must change together.
        /// </summary>
        public static string GetProductionInfoFromPickListLine(int pickListDocEntry, int pickListLineNum, TordeniaPickObjectType pickObjectType, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_PLPL", "BaseEntry", "BaseEntry");
            queryBuilder.Append(", ");
            
            // For WhsTransferProd, BaseLine is read from WTQ1.U_TORDENIA_PRDL rather than
            // TORDENIA_PLPL.BaseLine, under the same alias so readers need no branch. WTQ1 is only
            // joined by the matching branch further down, so the two conditions must stay the same
            // or the SQL refers to a table that is not in the query.
            if (pickObjectType == TordeniaPickObjectType.WhsTransferProd)
            {
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "WTQ1", "U_TORDENIA_PRDL", "BaseLine");
            }
            else
            {
                SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_PLPL", "BaseLine", "BaseLine");
            }

            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_PLPL", "BaseType", "BaseType");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "OWOR", "Type", "Type");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "OWOR", "DocNum", "DocNum");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "OWOR", "DocEntry", "DocEntry");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "OWOR", "ItemCode", "ItemCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_CUDE", "U_TORDENIA_CUDE");
            queryBuilder.Append(@"

 FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            queryBuilder.Append(@"
 INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "BaseEntry");
            // The pick-list line must also carry the string literal 'TORDENIA_PLPH' as its
            // BaseType, so lines based on any other type drop out.
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "BaseLine");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLLI", "BaseType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", dbTool.CultureInfo));

            // In the transfer case, TORDENIA_PLPL must point at an OWOH/WTQ1 line, with BaseType
            // equal to SboObjectTypes.InventoryTransferRequest in both joins. The production order
            // is then reached through the WTQ1 column U_TORDENIA_PRDE, not through TORDENIA_PLPL.
            if (pickObjectType == TordeniaPickObjectType.WhsTransferProd)
            {
                queryBuilder.Append(@"
 INNER JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("OWTQ"));
                queryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OWTQ", "DocEntry");
                queryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboObjectTypes.InventoryTransferRequest, dbTool.CultureInfo));
                queryBuilder.Append(@"
 INNER JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("WTQ1"));
                queryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "DocEntry");
                queryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboObjectTypes.InventoryTransferRequest, dbTool.CultureInfo));
                queryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "LineNum");
                queryBuilder.Append(@"
 INNER JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("OWOR"));
                queryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "WTQ1", "U_TORDENIA_PRDE");
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OWOR", "DocEntry");
            }
            else
            {
                // Otherwise, TORDENIA_PLPL must point straight at the production order with
                // BaseType equal to SboObjectTypes.ProductionOrder. A row based on anything else
                // yields no result.
                queryBuilder.Append(@"
 INNER JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("OWOR"));
                queryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
                queryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "OWOR", "DocEntry");
                queryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboObjectTypes.ProductionOrder, dbTool.CultureInfo));
            }

            // Both paths end by joining the order's ItemCode to TORDENIA_OITM_MANAGED_BY_TORDENIA,
            // so an order whose item has no row there yields no result. The builder's WITH_NOLOCK
            // text is placed right after the table name and before ON.
            queryBuilder.Append(@"
 INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWOR", "ItemCode");
            queryBuilder.Append(@"

 WHERE ");
            // The pick-list line is chosen by its DocEntry and LineNum. Both ints are formatted
            // with the DbTool culture.
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, dbTool.CultureInfo));
            queryBuilder.Append(@"
 AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineNum"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListLineNum, dbTool.CultureInfo));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds the production-order lookup for a TORDENIA_PLPL row given directly by DocEntry
        /// and LineNum. It always takes the production-order path, with BaseType equal to
        /// SboObjectTypes.ProductionOrder. Unlike the pick-list-line query, OWOR.DocEntry is not
        /// selected, so a reader of this result cannot ask for a DocEntry column.
        /// </summary>
        public static string GetProductionInfoFromPickListProposalLine(int pickListProposalDocEntry, int pickListProposalLineNum, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            queryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_PLPL", "BaseEntry", "BaseEntry");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_PLPL", "BaseLine", "BaseLine");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_PLPL", "BaseType", "BaseType");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "OWOR", "Type", "Type");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "OWOR", "DocNum", "DocNum");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "OWOR", "ItemCode", "ItemCode");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_CUDE", "U_TORDENIA_CUDE");
            queryBuilder.Append(@"

 FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));

            queryBuilder.Append(@"
 INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OWOR"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWOR", "DocEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboObjectTypes.ProductionOrder, dbTool.CultureInfo));

            queryBuilder.Append(@"
 INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWOR", "ItemCode");
            queryBuilder.Append(@"

 WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalDocEntry, dbTool.CultureInfo));
            queryBuilder.Append(@"
 AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "LineNum"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalLineNum, dbTool.CultureInfo));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds a query that reads the document number, produced item and the U_TORDENIA_CUDE value
        /// for a proposal line through the BEASV_WMS_PROPOSAL_PICKING view. The join only matches
        /// on DocEntry, so if the view holds several rows for one entry, several rows come back.
        /// </summary>
        public static string GetBeasProductionInfoFromPickListProposalLine(int pickListProposalDocEntry, int pickListProposalLineNum, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            // DocNumAsString is returned under the alias DocNum, and the produced item is matched
            // through the view's ProdItemCode. Table and column names go through the builder's Esc
            // methods. The two integer keys are formatted with the DbTool culture and appended as
            // literal text. No BaseType condition is applied to TORDENIA_PLPL here.
            queryBuilder.Select.EscTableColumnNameWithAlias("BEASV_WMS_PROPOSAL_PICKING", "DocNumAsString", "DocNum").Comma.
                EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode").Comma.
                EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_CUDE").
                From.
                EscTableName("TORDENIA_PLPL").
                InnerJoin.
                EscTableName("BEASV_WMS_PROPOSAL_PICKING").
                On.
                EscTableColumnName("TORDENIA_PLPL", "BaseEntry").Eq.EscTableColumnName("BEASV_WMS_PROPOSAL_PICKING", "DocEntry").
                InnerJoin.
                EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA").WithNoLock.
                On.
                EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode").Eq.EscTableColumnName("BEASV_WMS_PROPOSAL_PICKING", "ProdItemCode").
                Where.
                EscTableColumnName("TORDENIA_PLPL", "DocEntry").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalDocEntry, dbTool.CultureInfo)).And.
                EscTableColumnName("TORDENIA_PLPL", "LineNum").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalLineNum, dbTool.CultureInfo));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds a query that reads only DestStorLocCode from at most one TORDENIA_PLHE row of the
        /// given wave. The table is read with the builder's WITH_NOLOCK text after its name.
        /// </summary>
        public static string GetFirstProductionInfoFromWave(int waveKey, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            queryBuilder.Append("SELECT TOP 1 ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_PLHE", "DestStorLocCode", "DestStorLocCode");

            queryBuilder.Append(@"

 FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);

            queryBuilder.Append(@"

 WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "WaveKey"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, dbTool.CultureInfo));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds an UPDATE that adds quantity to U_TORDENIA_QTYP of the OWOR row with the given
        /// DocEntry. The addition happens inside the database, so the caller does not need to read
        /// the current value first.
        /// </summary>
        public static string UpdateQuantityPickedProductionOrderHeader(int productionDocEntry, double quantity, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();

            queryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("OWOR"));
            queryBuilder.Append(" SET");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWOR", "U_TORDENIA_QTYP");

            // The builder's IFNULL function turns a null U_TORDENIA_QTYP into 0 before adding.
            // With a null column and quantity 2.5 the new value is 2.5; with 4 it becomes 6.5. The
            // quantity is formatted with the DbTool culture, and a negative quantity lowers the
            // total.
            queryBuilder.AppendFormat(" = {0}(", queryBuilder.IFNULL);
            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWOR", "U_TORDENIA_QTYP");
            queryBuilder.Append(" , 0) + ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(quantity, dbTool.CultureInfo));

            queryBuilder.Append(" WHERE ");

            SqlCommandHelper.AddTableColumnName(queryBuilder, "OWOR", "DocEntry");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionDocEntry, dbTool.CultureInfo));

            return queryBuilder.ToString();
        }
    }
}
