/*
 * Builds SQL text for the static SboCommands class. The first method writes a grouped subquery
 * that sums locked inventory quantities, for use as a joined derived table. The other three write
 * a listing of pick list types, a lookup of a production order's DocEntry from its DocNum, and a
 * production order query joined to its component lines and its originating sales order line. No
 * method runs any SQL. The locked-stock builder appends to a DbQueryBuilder the caller owns and
 * returns nothing, leaving the caller to continue the statement after it. The other three each
 * start from a new builder or StringBuilder and return the finished text.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Utilities;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Contains functions which are used for creation SQL command
    /// </summary>
    public static partial class SboCommands
    {
        #region Detection
        #region InventoryGrouping
        /// <summary>
        /// Adds the query "SELECT Q.* LEFT JOIN (...) Q1 ON ..."
        /// </summary>
        /// <param name="qryBuilder"></param>
        /// <param name="join">Type of join. I.e. LEFT</param> 
        /// <param name="asTableName">How the merged outputs will be named.</param>
        /// <param name="groupingLevel"></param>
        /// <param name="tordeniaWarehouseCode"></param>
        /// <param name="batchNumber"></param>
        /// <param name="excludeLostAndFound"></param>
        /// <param name="excludeDisallowedLocations"></param>
        /// <param name="isPickLocation"></param>
        /// <param name="onlyFromBin"></param>
        /// <param name="itemCode"></param>
        /// <param name="itriKey"></param>
        /// <param name="listOfBatchAttributes"></param>
        /// <param name="cultureDatabase"></param>
        private static void BuildCombinedFreeStockLockedFromPart(DbQueryBuilder qryBuilder, string join, string asTableName, InventoryGroupingLevel groupingLevel, string tordeniaWarehouseCode, string batchNumber, bool excludeLostAndFound, bool excludeDisallowedLocations, bool? isPickLocation, bool onlyFromBin, string ignoreBaseType, int? ignoreBaseEntry, int? ignoreBaseLine, string ignoreCardCode, string itemCode, int? itriKey, TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes, CultureInfo cultureDatabase)
        {
            //SELECT Q.* LEFT JOIN (SELECT...) Q1 ON ...
            qryBuilder.Append(join);

            // The join text passed in has already been written exactly as given, with nothing
            // added between it and this opening parenthesis. The IFNULL inside the second SUM
            // makes a group whose second-unit quantities are all null sum to 0 rather than NULL.
            qryBuilder.Append("(\r\n    SELECT SUM (");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "Quantity");
            qryBuilder.Append(") AS ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LockedQuantity"));
            qryBuilder.Append(", SUM (");
            qryBuilder.Append(qryBuilder.IFNULL + "(");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "QuantityUom2");
            qryBuilder.Append(", 0)");
            qryBuilder.Append(") AS ");
            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LockedQuantityUom2"));

            // Item code, quality status and warehouse code are selected at every grouping level,
            // and the GROUP BY below repeats them in the same order.
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_INLD", "ItemCode", "ItemCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_INLD", "QualityStatusCode", "QualityStatus");

            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_INLD", "TordeniaWhsCode", "TordeniaWhsCode");

            // Levels are chained with goto so that finer levels add to coarser ones. Detail adds
            // LocationCode and jumps to LUID, which adds LUID and jumps to
            // BatchNumberBestBeforeDate, which adds the batch, internal batch, best-before date
            // and ItriKey columns. ItemQualityStatus adds nothing. For example, Detail yields
            // LocationCode, LUID, BatchNumber, BatchNumber2, BBD and ItriKey after the three fixed
            // columns.
            switch (groupingLevel)
            {
                case InventoryGroupingLevel.ItemQualityStatus:
                    //columns SELECT
                    break;
                case InventoryGroupingLevel.LUID:
                    qryBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_INLD", "LogUnitIdentKey", "LUID");
                    goto case InventoryGroupingLevel.BatchNumberBestBeforeDate;
                case InventoryGroupingLevel.Detail:
                    qryBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_INLD", "StorLocCode", "LocationCode");
                    goto case InventoryGroupingLevel.LUID;
                case InventoryGroupingLevel.BatchNumberBestBeforeDate:
                    qryBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_ITRI", "BatchNumber", "BatchNumber");
                    qryBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_ITRI", "InternalBatchNumber", "BatchNumber2");
                    qryBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_ITRI", "BestBeforeDate", "BBD");
                    qryBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_INLD", "ItemTransactionalInfoKey", "ItriKey");
                    break;
                // Any other level throws here, after the join text and part of the SELECT list are
                // already in qryBuilder, so the builder holds incomplete text when the exception
                // leaves.
                default:
                    throw new FensanixException(FensanixErrors.InventoryGroupingLevelNotSupported(s_log, groupingLevel.ToString()));
            }

            #region FROM
            qryBuilder.Append("\r\n    FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));

            // The inner join keeps only TORDENIA_INLD rows whose item code is present in
            // TORDENIA_OITM_MANAGED_BY_TORDENIA.
            qryBuilder.Append("\r\n    INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            qryBuilder.Append(qryBuilder.WITH_NOLOCK);
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "ItemCode");

            // TORDENIA_ITRI is left joined so rows without transactional info still count, with
            // null batch and best-before columns. A batchNumber filter below drops such rows,
            // because a null batch never equals the parameter.
            qryBuilder.Append("\r\n    LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            qryBuilder.Append(qryBuilder.WITH_NOLOCK);
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "ItemTransactionalInfoKey");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "InternalKey");
            #endregion

            #region ADDENDUM 
            // ADDENDUM - additional joins - OSEL table doesnt know about nonmanaged items, so for detail level we need to preferably use OSSL which knows about all locations
            if (groupingLevel == InventoryGroupingLevel.Detail)
            {
                //505.40, we need to make the join with OSEL optional so that it doesnt generate incorrect free stock presence
                qryBuilder.Append("\r\n    LEFT JOIN ");
                qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                qryBuilder.Append(qryBuilder.WITH_NOLOCK);
                qryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OSEL", "Code");
                qryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "StorLocCode");

                // OSSL is inner joined, so at Detail level a row counts only if its StorLocCode
                // matches an OSSL code, and a row with a null location is dropped here.
                qryBuilder.Append("\r\n INNER JOIN ");
                qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
                qryBuilder.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "StorLocCode");
                qryBuilder.Append(" = ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OSSL", "Code");
                // isPickLocation and onlyFromBin only take effect at Detail level, because they
                // sit inside this block. A null isPickLocation adds no pick-location condition. A
                // non-null value is converted by SboBooleanConvertor into the column's stored form
                // before ParameterWithValue adds it.
                if (isPickLocation != null)
                {
                    qryBuilder.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OSSL", "IsPickLoc");
                    qryBuilder.Append(" = ");
                    var boolConvertor = new SboBooleanConvertor();
                    qryBuilder.ParameterWithValue(boolConvertor.ConvertBOPropertyToColumn(isPickLocation.Value));
                }
                // With onlyFromBin set, the inner join to TORDENIA_OSBI keeps only rows whose
                // location code is also present in that table.
                if (onlyFromBin)
                {
                    qryBuilder.Append("\r\n INNER JOIN ");
                    qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSBI"));
                    qryBuilder.Append(qryBuilder.WITH_NOLOCK);
                    qryBuilder.Append(" ON ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "StorLocCode");
                    qryBuilder.Append(" = ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_OSBI", "Code");
                }
            }
            #endregion

            #region WHERE
            // clauseSeparator starts as WHERE and switches to AND after each condition, so
            // whichever condition comes first opens the clause. At ItemQualityStatus level with no
            // filters set, no WHERE is written at all.
            var clauseSeparator = "\r\n    WHERE ";

            if (!string.IsNullOrEmpty(itemCode))
            {
                qryBuilder.Append(clauseSeparator);
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "ItemCode");
                qryBuilder.Append(" = ");
                qryBuilder.ParameterWithValue(itemCode);

                clauseSeparator = " AND ";
            }

            // The disallowed-location check and the lost-and-found check are alternatives: when
            // excludeDisallowedLocations is true, excludeLostAndFound is never looked at.
            if (excludeDisallowedLocations)
            {
                qryBuilder.Append(clauseSeparator);

                //denylist: take the specified list of denylisted locations and eliminate them
                qryBuilder.Append(qryBuilder.IFNULL, "(", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "StorLocCode"), ", '') ");
                // A null location is compared as an empty string. The text from
                // GetQueryGetDisallowedLocationsForOrderByLevelLUID is embedded here as the NOT IN
                // subquery.
                qryBuilder.Append(" NOT IN ( ");
                qryBuilder.Append(GetQueryGetDisallowedLocationsForOrderByLevelLUID());
                qryBuilder.Append(" ) ");

                clauseSeparator = " AND ";
            }
            else
            {
                //denylist 2.0: not exluding from denylist, but excluding the specific lost and found (usually lost and found step is started by the picker)
                if (excludeLostAndFound)
                {
                    qryBuilder.Append(clauseSeparator);

                    // A null location becomes 'NO_LOC', while a warehouse with no lost-and-found
                    // location yields '' in the subquery. Rows without a location therefore
                    // survive the test. Wrapping both sides in IFNULL also keeps NULL out of the
                    // NOT IN list; a single NULL there would make the test unknown for every row
                    // and remove them all.
                    qryBuilder.Append(qryBuilder.IFNULL, "(", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "StorLocCode"), ", 'NO_LOC') ");
                    qryBuilder.Append(" NOT IN (");

                    // The subquery is written through the builder's fluent Select and From calls.
                    // It lists the lost-and-found location of every TORDENIA_OSWH row, not only
                    // the warehouse being filtered.
                    qryBuilder.Select.Append(qryBuilder.IFNULL + "(").EscTableColumnName("TORDENIA_OSWH", "StorLocLostAndFound").Append(", '')").From.EscTableName("TORDENIA_OSWH");
                    qryBuilder.Append(" ) ");

                    clauseSeparator = " AND ";
                }
            }
            // The warehouse filter is added whenever the code is not null. An empty string still
            // adds a condition, which then matches only rows with an empty warehouse code.
            if (tordeniaWarehouseCode != null)
            {
                qryBuilder.Append(clauseSeparator);
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "TordeniaWhsCode");
                qryBuilder.Append(" = ");
                qryBuilder.ParameterWithValue(tordeniaWarehouseCode);

                clauseSeparator = " AND ";
            }
            // A non-empty batchNumber takes precedence. itriKey is used only when batchNumber is
            // null or empty, so the two never filter together.
            if (!string.IsNullOrEmpty(batchNumber))
            {
                qryBuilder.Append(clauseSeparator);
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BatchNumber");
                qryBuilder.Append(" = ");
                qryBuilder.ParameterWithValue(batchNumber);

                clauseSeparator = " AND ";
            }
            else if (itriKey != null)
            {
                qryBuilder.Append(clauseSeparator);
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "ItemTransactionalInfoKey");
                qryBuilder.Append(" = ");
                qryBuilder.ParameterWithValue(itriKey);

                clauseSeparator = " AND ";
            }
            //(BaseType <> SourceDocumentTypeKey OR BaseEntry <> productionOrderRequest.ProductionOrderDocEntry OR BaseLine <> workOrderLine.VisOrder)
            string parenthesisContent = "";
            // This writes NOT( ( and later closes only the inner parenthesis. The closing for NOT
            // is kept in parenthesisContent, and the separator becomes OR so that a card-code test
            // can go inside the same NOT. An empty ignoreBaseType still applies, since only null
            // is checked. BaseEntry is compared only when given, and BaseLine only when BaseEntry
            // is also given. For example, type, entry and line give NOT( (IFNULL(BaseType,'') = p1
            // AND IFNULL(BaseEntry,-1) = p2 AND IFNULL(BaseLine,-1) = p3 ).
            if (ignoreBaseType != null)
            {
                qryBuilder.Append(clauseSeparator);
                qryBuilder.Append(" NOT( (",qryBuilder.IFNULL,"(");
                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BaseType"));
                qryBuilder.Append(", '') = ");
                qryBuilder.ParameterWithValue(ignoreBaseType);
                if (ignoreBaseEntry != null)
                {
                    qryBuilder.Append(" AND ",qryBuilder.IFNULL,"(");
                    qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BaseEntry"));
                    qryBuilder.Append(" , -1) = ");
                    qryBuilder.ParameterWithValue(ignoreBaseEntry.Value);

                    if (ignoreBaseLine != null)
                    {
                        qryBuilder.Append(" AND ", qryBuilder.IFNULL, "(");
                        qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BaseLine"));
                        qryBuilder.Append(" , -1) = ");
                        qryBuilder.ParameterWithValue(ignoreBaseLine.Value);
                    }
                }
                qryBuilder.Append(" ) ");

                parenthesisContent = " ) ";
                clauseSeparator = " OR ";
            }

            //ignoreCardCode=CardCode<>sourceDocument.BusinessPartnerCode
            if (!string.IsNullOrEmpty(ignoreCardCode))
            {
                qryBuilder.Append(clauseSeparator);
                qryBuilder.Append("  ",qryBuilder.IFNULL, "(");
                qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "CardCode"));
                // Inside the open NOT, the card code is tested with = and the NOT is then closed.
                // That gives NOT( (base match) OR card = C ), which excludes rows matching either
                // condition. Without a base type the same meaning is written directly with <>. So
                // base type T plus card code C removes rows of document T as well as all rows
                // belonging to C.
                if (!string.IsNullOrEmpty(parenthesisContent))
                {
                    qryBuilder.Append(", '') = ");
                }
                else
                {
                    qryBuilder.Append(", '') <> ");
                }
                qryBuilder.ParameterWithValue(ignoreCardCode);
                qryBuilder.Append(parenthesisContent);
                clauseSeparator = " AND ";
            }
            else
            {
                // Without a card code, the NOT opened above must still be closed here. The
                // separator also goes back from OR to AND for the conditions that follow.
                if (!string.IsNullOrEmpty(parenthesisContent))
                {
                    qryBuilder.Append(parenthesisContent);
                    clauseSeparator = " AND ";
                }
            }

            // AddBatchAttributesWhereClause receives the current separator and the escaped ITRI
            // key expression and writes the attribute conditions. A null or empty dictionary adds
            // nothing.
            if (listOfBatchAttributes != null && listOfBatchAttributes.Keys.Count > 0)
            {
                AddBatchAttributesWhereClause(qryBuilder, clauseSeparator, SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"), listOfBatchAttributes);
                clauseSeparator = " AND ";
            }

            //exclude records which dont have the same level of inventory locking
            switch (groupingLevel)
            {
                case InventoryGroupingLevel.ItemQualityStatus:
                    break;
                // The accepted InvLockLevel codes narrow as the grouping gets finer: three codes
                // at BatchNumberBestBeforeDate, two at LUID, only 'D' at Detail, and no condition
                // at ItemQualityStatus. The code characters are formatted with cultureDatabase and
                // written inline rather than added as parameters.
                case InventoryGroupingLevel.BatchNumberBestBeforeDate:
                    qryBuilder.Append(clauseSeparator);
                    qryBuilder.Append(SqlCommandHelper.EscapeColumnName("InvLockLevel"));
                    qryBuilder.AppendFormat(" IN ({0}, {1}, {2})  ", SqlCommandHelper.FormatAndEscapeColumnValue('B', cultureDatabase), SqlCommandHelper.FormatAndEscapeColumnValue('L', cultureDatabase), SqlCommandHelper.FormatAndEscapeColumnValue('D', cultureDatabase));
                    break;
                case InventoryGroupingLevel.LUID:
                    qryBuilder.Append(clauseSeparator);
                    qryBuilder.Append(SqlCommandHelper.EscapeColumnName("InvLockLevel"));
                    qryBuilder.AppendFormat(" IN ({0}, {1})  ", SqlCommandHelper.FormatAndEscapeColumnValue('L', cultureDatabase), SqlCommandHelper.FormatAndEscapeColumnValue('D', cultureDatabase));
                    break;
                case InventoryGroupingLevel.Detail:
                    qryBuilder.Append(clauseSeparator);
                    qryBuilder.Append(SqlCommandHelper.EscapeColumnName("InvLockLevel"));
                    qryBuilder.AppendFormat(" = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue('D', cultureDatabase));
                    break;
                default:
                    throw new FensanixException(FensanixErrors.InventoryGroupingLevelNotSupported(s_log, groupingLevel.ToString()));
            }
            #endregion
            #region GROUP BY
            // Every non-aggregated column in the SELECT list must appear here. This list and its
            // goto chain must therefore change together with the SELECT switch above; a column
            // added to one but not the other makes the query invalid.
            qryBuilder.Append("\r\n    GROUP BY ");
            //group by columns

            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "ItemCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "QualityStatusCode");

            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "TordeniaWhsCode");

            switch (groupingLevel)
            {
                case InventoryGroupingLevel.ItemQualityStatus:
                    //columns GROUP BY
                    break;
                case InventoryGroupingLevel.LUID:
                    qryBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "LogUnitIdentKey");
                    goto case InventoryGroupingLevel.BatchNumberBestBeforeDate;
                case InventoryGroupingLevel.Detail:
                    qryBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "StorLocCode");
                    goto case InventoryGroupingLevel.LUID;
                case InventoryGroupingLevel.BatchNumberBestBeforeDate:
                    qryBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BatchNumber");
                    qryBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "InternalBatchNumber");
                    qryBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BestBeforeDate");
                    qryBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_INLD", "ItemTransactionalInfoKey");
                    break;
                default:
                    throw new FensanixException(FensanixErrors.InventoryGroupingLevelNotSupported(s_log, groupingLevel.ToString()));
            }
            #endregion
            // With a name, the subquery is closed as a derived table aliased through AsIdentifier;
            // without one, only the parenthesis is closed. The ON condition of the join is not
            // written here, so the caller must append it.
            if (!string.IsNullOrEmpty(asTableName))
            {
                qryBuilder.AppendFormat(" \r\n ) AS {0} ", qryBuilder.AsIdentifier(asTableName));
            }
            else
            {
                qryBuilder.Append(" \r\n )");
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Returns the list of all defined pick list types.
        /// </summary>
        internal static string GetAllPickListTypes(DbTool dbTool)
        {
            // Selects code, name and U_NumberOfPallets for every row of @TORDENIA_PLTY, ordered by
            // Code, with no filter and no parameters.
            var command = dbTool.GetQueryBuilder(false);

            command.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"));
            command.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Name"));
            command.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "U_NumberOfPallets"));

            command.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            command.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"));

            return command.ToString();
        }

        /// <summary>
        /// Returns a query which gets the production order realm docEntry from docnum. This is needed because most of the realms for production orders use the docEntry (and in some contexts even the docEntry itself), while docNums are more suitable for user interface.
        /// </summary>
        /// <param name="prodOrderDocNum"></param>
        /// <param name="cultureDatabase"></param>
        /// <returns></returns>
        public static string GetQueryGetProdOrderDocEntryForDocNum(int prodOrderDocNum, CultureInfo cultureDatabase)
        {
            // A plain StringBuilder with an initial capacity of 200 characters is used instead of
            // a DbQueryBuilder, so no DbTool is needed.
            var sb = new StringBuilder(200);

            // MAX collapses the result to a single row. If several production orders share the
            // DocNum, the highest DocEntry is returned. If none matches, that row holds NULL
            // rather than the query returning no row.
            sb.Append("SELECT MAX( ");
            SqlCommandHelper.AddTableColumnName(sb, "OWOR", "DocEntry");
            sb.AppendFormat(" ) AS {0}", SqlCommandHelper.EscapeColumnName("DocEntry"));

            sb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("OWOR"));
            sb.Append(" WHERE ");

            SqlCommandHelper.AddTableColumnName(sb, "OWOR", "DocNum");
            // The DocNum is formatted with the database culture and inlined into the text, so the
            // query carries no parameters.
            sb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocNum, cultureDatabase));

            return sb.ToString();
        }

        /// <summary>
        /// Builds SQL command which returns info about Production order.
        /// </summary>
        /// <param name="productionOrderDocEntry"></param>
        /// <param name="cultureDatabase"></param>
        /// <param name="dbTool"></param>
        /// <returns></returns>
        public static string GetQueryGetProdOrderInfoForGenerators(int productionOrderDocEntry, CultureInfo cultureDatabase, DbTool dbTool)
        {
            // The result has one row per WOR1 line of the production order, each repeating the
            // header columns.
            var qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "ItemCode", "ItemCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "U_TORDENIA_BTCH", "U_TORDENIA_BTCH");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "U_TORDENIA_BTC2", "U_TORDENIA_BTC2");
            qryBuilder.Append(", ");

            // The header best-before date and the sales order line fields go through
            // SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull rather than being plain
            // columns. The RDR1 ones get an RDR1_ prefix so they do not clash with OWOR's
            // U_TORDENIA_BBDT alias.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(qryBuilder, "OWOR", "U_TORDENIA_BBDT", "U_TORDENIA_BBDT");
            qryBuilder.Append(", ");

            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(qryBuilder, "RDR1", "U_TORDENIA_BATC", "RDR1_U_TORDENIA_BATC");
            qryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(qryBuilder, "RDR1", "U_TORDENIA_BAT2", "RDR1_U_TORDENIA_BAT2");
            qryBuilder.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(qryBuilder, "RDR1", "U_TORDENIA_BBDT", "RDR1_U_TORDENIA_BBDT");
            qryBuilder.Append(", ");

            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "DueDate", "DueDate");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "Type", "Type");
            qryBuilder.Append(", ");
            // The component item code is aliased WOR1_ItemCode so it does not collide with the
            // header's ItemCode.
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "ItemCode", "WOR1_ItemCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "OWOR", "U_TORDENIA_PLCD", "U_TORDENIA_PLCD");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_OSPL", "Name", "Name");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "WOR1", "PlannedQty", "PlannedQty");
            qryBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("OWOR"));

            // The inner join drops a production order that has no WOR1 lines, so such an order
            // returns no rows at all.
            qryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("WOR1"));
            qryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));

            // TORDENIA_OSPL is left joined on OWOR.U_TORDENIA_PLCD, so an order without that code
            // or without a matching row still returns, with Name null.
            qryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
            qryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"),
                SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"));

            // source document (sales order)
            qryBuilder.AppendFormat("\r\n LEFT JOIN ( {0}", SqlCommandHelper.EscapeTableName("ORDR"));
            // ORDR and RDR1 are inner joined inside parentheses, and the pair is then left joined
            // to OWOR through OriginAbs and the item code. An order with no matching sales order
            // line still returns, with null RDR1 columns. If several lines of that sales order
            // carry the same item code, each WOR1 row is repeated once per line.
            qryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("RDR1"));
            qryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));
            qryBuilder.AppendFormat("\r\n ) ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OWOR", "OriginAbs"));
            qryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("OWOR", "ItemCode"));

            qryBuilder.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "OWOR", "DocEntry");
            // The DocEntry is inlined as a culture-formatted literal, like the DocNum in the
            // lookup above.
            qryBuilder.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(productionOrderDocEntry, cultureDatabase));

            return qryBuilder.ToString();
        }
    }
}
