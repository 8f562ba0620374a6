/*
 * Builds SQL text for reordering route lines, for finding open pick lists and for reading sales
 * document lines, and it also appends the quantity expressions used to compute not-locked
 * quantities. None of these methods runs a query: each one either returns a string or appends to a
 * DbQueryBuilder that the caller executes. Some methods take a DbTool and use its query builder,
 * which supplies dialect tokens such as IFNULL and a table lock hint. The others build a plain
 * StringBuilder and need only the database CultureInfo to format values. The quantity helpers
 * write only an expression, so the caller's FROM clause must bring in every table name they
 * reference.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        #region route

        /// <summary>
        /// Returns one row per route line and matching TORDENIA_PLPH row, with three columns: the
        /// line's InternalKey, its current Sequence, and the Sequence of the matching template
        /// line, or 1000000 when no template line matches.
        /// </summary>
        internal static string GetQueryGetRouteAndTemplateLineSeq(int routeDocEntry, DbTool dbTool)
        {
            // The DbTool builder is used here rather than a StringBuilder because the fallback
            // below needs its dialect-specific IFNULL token.
            var sb = dbTool.GetQueryBuilder(false);

            // SELECT TORDENIA_RTLI.InternalKey,
            //        TORDENIA_RTLI.Sequence,
            //        ISNULL( TORDENIA_RTTL.Sequence, 1000000 ) AS TORDENIA_RTTL__Sequence
            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTLI", "InternalKey");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTLI", "Sequence");
            // When the LEFT JOIN finds no template line, this fallback gives 1000000, so such
            // lines carry a template sequence above any template value smaller than that.
            sb.Append(", " + sb.IFNULL + "( ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTTL", "Sequence");
            // The alias joins table and column with a double underscore, so the template sequence
            // comes back as TORDENIA_RTTL__Sequence and does not clash with the route line's own
            // Sequence column.
            sb.AppendFormat(", 1000000 ) AS {0}",
                            SqlCommandHelper.EscapeColumnName(
                                string.Format("{0}__{1}", "TORDENIA_RTTL",
                                              "Sequence")));

            // FROM TORDENIA_RTHE INNER JOIN TORDENIA_RTLI ON TORDENIA_RTHE.DocEntry = TORDENIA_RTLI.DocEntry
            //      INNER JOIN TORDENIA_PLPH ON  TORDENIA_RTLI.DocEntry = TORDENIA_PLPH.RouteLineDocEntry AND TORDENIA_RTLI.LineNum = TORDENIA_PLPH.RouteLineLineNum
            //      LEFT JOIN TORDENIA_RTTL ON TORDENIA_RTHE.TemplateCode = TORDENIA_RTTL.ParentCode AND TORDENIA_PLPH.CardCode = TORDENIA_RTTL.CardCode AND TORDENIA_PLPH.ShipToCode = TORDENIA_RTTL.ShipToCode
            sb.AppendFormat(" FROM {0}",
                            SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));

            // The header table is joined only to reach its TemplateCode, which the template join
            // below needs.
            sb.AppendFormat(" INNER JOIN {0} ON ",
                            SqlCommandHelper.EscapeTableName("TORDENIA_RTLI"));
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTHE", "DocEntry");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTLI", "DocEntry");

            // This is an inner join, so route lines with no TORDENIA_PLPH row are left out of the
            // result altogether. A route line with several matching rows appears once per row.
            sb.AppendFormat(" INNER JOIN {0} ON ",
                            SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTLI", "DocEntry");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLPH", "RouteLineDocEntry");
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTLI", "LineNum");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLPH", "RouteLineLineNum");

            // A template line matches only when all three conditions hold: its ParentCode equals
            // the route's TemplateCode, and its CardCode and ShipToCode match the TORDENIA_PLPH
            // row. If several template lines match, the route line row is repeated once for each
            // of them.
            sb.AppendFormat(" LEFT JOIN {0} ON ",
                            SqlCommandHelper.EscapeTableName("TORDENIA_RTTL"));
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTHE", "TemplateCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTTL", "ParentCode");
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLPH", "CardCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTTL", "CardCode");
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_PLPH", "ShipToCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTTL", "ShipToCode");

            // WHERE TORDENIA_RTLI.DocEntry = 110
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTLI", "DocEntry");
            // The route entry is written into the SQL as a literal, formatted with the DbTool's
            // culture, and is not passed as a parameter.
            sb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(routeDocEntry, dbTool.CultureInfo));

            // ORDER BY TORDENIA_RTLI.Sequence
            sb.Append(" ORDER BY ");
            // Rows are ordered by the route line's current Sequence and not by the template
            // sequence. Rows that share a Sequence come back in no fixed order.
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_RTLI", "Sequence");

            return sb.ToString();
        }

        /// <summary>
        /// Builds one UPDATE that gives each route line, keyed by InternalKey, its new Sequence.
        /// For {5→10, 7→20} it yields roughly: UPDATE TORDENIA_RTLI SET Sequence = CASE InternalKey
        /// WHEN 5 THEN 10 WHEN 7 THEN 20 END WHERE InternalKey IN ( 5, 7 ).
        /// </summary>
        internal static string GetQueryUpdateRouteLineSequences(TordeniaDictionary<int, int> newSequences, CultureInfo cultureDatabase)
        {
            // The dictionary must hold at least one entry, because an empty one would produce a
            // CASE with no WHEN branch and an empty IN list.
            Foundation.Validate.IsGreater(newSequences.Count, "newSequences.Count", 0);

            var qryBuilder = new StringBuilder();
            qryBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_RTLI"));
            qryBuilder.Append(" SET ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_RTLI", "Sequence");
            qryBuilder.Append(" = CASE ");

            // This is the simple CASE form: InternalKey is compared against each WHEN value below.
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_RTLI", "InternalKey");

            foreach (var newSequence in newSequences)
                qryBuilder.AppendFormat(" WHEN {0} THEN {1}",
                                        SqlCommandHelper.FormatAndEscapeColumnValue(newSequence.Key, cultureDatabase),
                                        SqlCommandHelper.FormatAndEscapeColumnValue(newSequence.Value, cultureDatabase));
            // The CASE has no ELSE, so any row it does not match would be set to NULL. The WHERE
            // clause below keeps the update to the listed keys only.
            qryBuilder.Append(" END");

            qryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_RTLI", "InternalKey");
            qryBuilder.Append(" IN ( ");

            // isFirst places a comma before every key except the first. Both loops read the same
            // dictionary, so the IN list holds exactly the keys that have WHEN branches.
            var isFirst = true;
            foreach (var key in newSequences.Keys)
            {
                if (!isFirst)
                    qryBuilder.Append(", ");

                isFirst = false;
                qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(key, cultureDatabase));
            }
            qryBuilder.Append(" ) ");

            return qryBuilder.ToString();
        }
        #endregion

        #region pick list

        /// <summary>
        /// Returns the DocEntry of every pick list in the given wave whose PickListStatus is not
        /// 'C'. Unlike GetQueryGetOpenPickLists, the wave is required here and the table is read
        /// with the builder's update lock hint.
        /// </summary>
        internal static string GetQueryGetOpenPickListsForWave(int waveKey, DbTool dbTool)
        {
            var sqlQueryText = dbTool.GetQueryBuilder(false);
            sqlQueryText.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(sqlQueryText, "TORDENIA_PLHE", "DocEntry");
            sqlQueryText.Append(" FROM ");
            sqlQueryText.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            // TableUpdateLock comes from the DbTool builder and is placed straight after the table
            // name, so the rows read are locked for update in whatever form the builder's dialect
            // gives that token.
            sqlQueryText.Append(sqlQueryText.TableUpdateLock);
            sqlQueryText.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sqlQueryText, "TORDENIA_PLHE", "PickListStatus");
            sqlQueryText.Append(" <> ");
            // The status is compared as a char literal formatted for the database culture. Only
            // 'C' is excluded, so every other status counts as open.
            sqlQueryText.Append(SqlCommandHelper.FormatAndEscapeColumnValue('C', dbTool.CultureInfo));
            sqlQueryText.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sqlQueryText, "TORDENIA_PLHE", "WaveKey");
            sqlQueryText.Append(" = ");
            sqlQueryText.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey, dbTool.CultureInfo));

            return sqlQueryText.ToString();
        }

        /// <summary>
        /// Both filters are optional. For routeKey 4 and waveKey null the WHERE clause becomes
        /// PickListStatus &lt;&gt; 'C' AND RouteKey = 4, and when both are null it returns every
        /// pick list that is not 'C'.
        /// </summary>
        internal static string GetQueryGetOpenPickLists(int? routeKey, int? waveKey, CultureInfo cultureDatabase)
        {
            var qryBuilder = new StringBuilder();

            qryBuilder.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLHE", "DocEntry");
            qryBuilder.Append(" FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));

            // The status condition always comes first, so each optional filter can simply start
            // with AND.
            qryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLHE", "PickListStatus");
            qryBuilder.Append(" <> ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue('C', cultureDatabase));

            if (routeKey != null)
            {
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLHE", "RouteKey");
                qryBuilder.Append(" = ");
                qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeKey.Value, cultureDatabase));
            }
            if (waveKey != null)
            {
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLHE", "WaveKey");
                qryBuilder.Append(" = ");
                qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey.Value, cultureDatabase));
            }

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Walks from pick list lines through TORDENIA_PLPL and TORDENIA_PLPH to the route.
        /// DISTINCT keeps one row per pick list even when many of its lines match.
        /// </summary>
        internal static string GetQueryGetOpenPickListsForRoute(int routeEntry, CultureInfo cultureDatabase)
        {
            var qryBuilder = new StringBuilder();
            qryBuilder.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLLI", "DocEntry");
            qryBuilder.Append(" FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            qryBuilder.AppendFormat(" INNER JOIN {0} ON ", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLPL", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLPH", "DocEntry");
            qryBuilder.Append(" INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLLI", "BaseEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLPL", "DocEntry");
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLLI", "BaseLine");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLPL", "LineNum");
            qryBuilder.Append(" INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLHE", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLLI", "DocEntry");
            qryBuilder.Append(" WHERE ");
            // Only lines whose BaseType is the literal table name "TORDENIA_PLPH" are followed, so
            // lines based on other sources are ignored.
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLLI", "BaseType");
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureDatabase));
            qryBuilder.Append(" AND ");
            // The route is matched through the TORDENIA_PLPH row's RouteLineDocEntry, so a pick
            // list counts as belonging to the route when at least one of its lines traces back to
            // a line of that route.
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLPH", "RouteLineDocEntry");
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeEntry, cultureDatabase));
            qryBuilder.Append(" AND ");
            // This method filters the header's DocStatus, while the wave and route key queries
            // above filter PickListStatus.
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLHE", "DocStatus");
            qryBuilder.Append(" <> ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("C", cultureDatabase));

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Unlike GetQueryGetOpenPickListsForRoute, this one filters on the TORDENIA_PLPH DocStatus
        /// being 'O' and also returns each pick list's status and destination location, ordered by
        /// DocEntry. With ofRouteLine, only the pick lists of the route line given as parameter @1
        /// (its LineNum) are returned.
        /// </summary>
        public static string GetQueryGetPickListsForRoute(int routeEntry, bool ofRouteLine, CultureInfo cultureDatabase)
        {
            var qryBuilder = new StringBuilder();
            qryBuilder.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLLI", "DocEntry");
            qryBuilder.Append(" , ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLHE", "PickListStatus");
            qryBuilder.Append(" , ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLHE", "DestStorLocCode");
            qryBuilder.Append(" FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            qryBuilder.AppendFormat(" INNER JOIN {0} ON ", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLPL", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLPH", "DocEntry");
            qryBuilder.Append(" INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLLI", "BaseEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLPL", "DocEntry");
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLLI", "BaseLine");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLPL", "LineNum");
            qryBuilder.Append(" INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLLI", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLHE", "DocEntry");
            qryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLLI", "BaseType");
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", cultureDatabase));
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLPH", "RouteLineDocEntry");
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeEntry, cultureDatabase));
            // The route line filter is added only when ofRouteLine is true, in the same position
            // as the other conditions so that the AND chain stays valid.
            if (ofRouteLine)
            {
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLPH", "RouteLineLineNum");
                // @1 is a placeholder, not a literal, so the caller must bind a parameter named @1
                // whenever ofRouteLine is true. When ofRouteLine is false, the query has no
                // parameters.
                qryBuilder.Append(" = @1");
            }
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLPH", "DocStatus");
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureDatabase));
            // The ORDER BY column is also in the SELECT DISTINCT list, which DISTINCT requires for
            // ordering in SQL Server and many other engines.
            qryBuilder.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_PLLI", "DocEntry");

            return qryBuilder.ToString();
        }
        #endregion

        /// <summary>
        /// Splits the references by type into order and invoice DocEntries. References of any other
        /// type are dropped, and the two groups are then appended into a single builder.
        /// </summary>
        public static Fensanix.Foundation.Data.DbClient.DbQueryBuilder GetQueryGetAllSalesDocLinesForSalesDocEntries(System.Collections.ObjectModel.Collection<Fensanix.Foundation.Data.Sbo.DataObjects.DocumentRef> salesDocRefs, Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy baseDocumentOrderBy, string sboWarehouseCode, bool updateLock, Fensanix.Foundation.Data.DbClient.DbTool dbTool)
        {
            System.Collections.ObjectModel.Collection<int> docEntriesOrd;
            System.Collections.ObjectModel.Collection<int> docEntriesInv;
            Fensanix.Foundation.Data.DbClient.DbQueryBuilder qryBuilder;
            docEntriesOrd = new System.Collections.ObjectModel.Collection<int>();
            docEntriesInv = new System.Collections.ObjectModel.Collection<int>();
            foreach (var item in salesDocRefs)
            {
                // A reference whose DocType is neither SalesOrder nor SalesInvoice falls through
                // both branches and is ignored.
                if (item.DocType == SboObjectTypes.SalesOrder) docEntriesOrd.Add(item.DocEntry);
                else if (item.DocType == SboObjectTypes.SalesInvoice) docEntriesInv.Add(item.DocEntry);
            }
            qryBuilder = dbTool.GetQueryBuilder(false);
            // The invoice part is appended first. Its fourth argument is true only when no order
            // part will follow, while the order part, which is always last when present, always
            // passes true. If neither group has entries, the builder goes on to the HANA step with
            // nothing appended.
            if (docEntriesInv.Count > 0)
            {
                GetQueryGetAllSalesDocLinesForSalesDocDocEntries(qryBuilder, SboObjectTypes.SalesInvoice, docEntriesInv, (docEntriesOrd.Count <= 0), baseDocumentOrderBy, sboWarehouseCode, updateLock, dbTool);
            }
            if (docEntriesOrd.Count > 0)
            {
                GetQueryGetAllSalesDocLinesForSalesDocDocEntries(qryBuilder, SboObjectTypes.SalesOrder, docEntriesOrd, true, baseDocumentOrderBy, sboWarehouseCode, updateLock, dbTool);
            }
            return SapHanaWorkaroundNoSubplanSharing(qryBuilder, dbTool);
        }

        /// <summary>
        /// Appends a HANA query hint that turns off subplan sharing. It does this only when the
        /// server type is HANA and TordeniaStartUpProvider.SapHanaMajorVersion is at least 97, and
        /// otherwise returns the query unchanged.
        /// </summary>
        public static Fensanix.Foundation.Data.DbClient.DbQueryBuilder SapHanaWorkaroundNoSubplanSharing(Fensanix.Foundation.Data.DbClient.DbQueryBuilder query, Fensanix.Foundation.Data.DbClient.DbTool dbTool)
        {
            if (dbTool.DbServerType == DbServerType.HANA && Fensanix.Sbo.Logex.Data.Providers.TordeniaStartUpProvider.SapHanaMajorVersion >= 97)
            {
                // The hint goes on a new line after everything already in the builder, so it must
                // be appended last, after every other part of the query.
                return query.Append(new object[]{"\r\n WITH HINT (NO_SUBPLAN_SHARING)"});
            }
            return query;
        }

        /// <summary>
        /// Appends IFNULL(NULLIF(batch.AllocQty / INV1.NumPerMsr, 0), INV1.OpenQty) -
        /// IFNULL(TORDENIA_DOLL.LockedQuantity, 0). For example, AllocQty 24, NumPerMsr 12 and
        /// LockedQuantity 1 give 24/12 - 1 = 1. If AllocQty is NULL or zero, OpenQty is used
        /// instead.
        /// </summary>
        private static void GetQuantityPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityView(Fensanix.Foundation.Data.DbClient.DbQueryBuilder qryBuilder, string batchesTableName)
        {
            // NULLIF turns a zero allocation into NULL, so the outer IFNULL falls back to the
            // line's OpenQty both when there is no batch row and when the allocated amount is 0.
            qryBuilder.Append(new object[]{" ", qryBuilder.IFNULL, "(NULLIF( "});
            Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(qryBuilder, batchesTableName, "AllocQty");
            qryBuilder.Append(new object[]{" / "});
            Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "NumPerMsr");
            qryBuilder.Append(new object[]{", 0), "});
            Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(qryBuilder, "INV1", "OpenQty");
            qryBuilder.Append(new object[]{") - "});
            // A missing lock row counts as nothing locked, because a NULL LockedQuantity becomes 0
            // before it is subtracted.
            qryBuilder.Append(new object[]{"", qryBuilder.IFNULL, "( "});
            Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LockedQuantity");
            qryBuilder.Append(new object[]{", 0) "});
        }

        /// <summary>
        /// Same expression as the invoice version, but read from RDR1, so the caller's FROM must
        /// join RDR1, TORDENIA_DOLL and the named batches table.
        /// </summary>
        private static void GetQuantityPartForTordeniaSalesOrderLinesWithNotLockedQuantityView(Fensanix.Foundation.Data.DbClient.DbQueryBuilder qryBuilder, string batchesTableName)
        {
            qryBuilder.Append(new object[]{" ", qryBuilder.IFNULL, "( NULLIF( "});
            Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(qryBuilder, batchesTableName, "AllocQty");
            qryBuilder.Append(new object[]{" / "});
            Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "NumPerMsr");
            qryBuilder.Append(new object[]{" ,0), "});
            Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(qryBuilder, "RDR1", "OpenQty");
            qryBuilder.Append(new object[]{") - "});
            qryBuilder.Append(new object[]{qryBuilder.IFNULL, "( "});
            Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LockedQuantity");
            qryBuilder.Append(new object[]{", 0) "});
        }

        /// <summary>
        /// Unlike the order and invoice versions, AllocQty is used as it is, with no division by
        /// NumPerMsr. With AllocQty 5 and LockedQuantity 2 the result is 3, and a NULL or zero
        /// AllocQty falls back to WTQ1.OpenQty.
        /// </summary>
        private static void GetQuantityPartForTordeniaWhsTransferRequestLinesWithNotLockedQuantityView(Fensanix.Foundation.Data.DbClient.DbQueryBuilder qryBuilder, string batchesTableName)
        {
            qryBuilder.Append(new object[]{" ", qryBuilder.IFNULL, "( NULLIF( "});
            Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(qryBuilder, batchesTableName, "AllocQty");
            qryBuilder.Append(new object[]{" ,0), "});
            Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(qryBuilder, "WTQ1", "OpenQty");
            qryBuilder.Append(new object[]{") - "});
            qryBuilder.Append(new object[]{"", qryBuilder.IFNULL, "( "});
            Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_DOLL", "LockedQuantity");
            qryBuilder.Append(new object[]{", 0) "});
        }

        /// <summary>
        /// The caller names the picked-lines table and quantity column, so the FROM clause it
        /// builds must join that table and TORDENIA_DOLL.
        /// </summary>
        public static void GetQuantityPartForProductionOrderLinesWithNotLockedQuantityView(Fensanix.Foundation.Data.DbClient.DbQueryBuilder qryBuilder, string tableNamePickedLines, string columnNamePickedLinesQuantity, bool forDisassembly)
        {
            // For disassembly the expression is (OWOR.PlannedQty - picked) - locked, taken from
            // the order header, with each term turned from NULL into 0. For example, PlannedQty
            // 10, picked 3 and locked 2 give 5.
            if (forDisassembly)
            {
                qryBuilder.AppendFormat(" (" + qryBuilder.IFNULL + "( {0}, 0) - " + qryBuilder.IFNULL + "( {1}, 0) ) - " + qryBuilder.IFNULL + "( {2}, 0) ", new object[]{Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("OWOR", "PlannedQty"), Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName(tableNamePickedLines, columnNamePickedLinesQuantity), Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "LockedQuantity")});
                return;
            }
            // Otherwise the planned amount is BATCH.AllocQty when it is not NULL, then
            // WOR1.PlannedQty, then 0. The placeholder indices are out of order: {3} is the batch
            // column and {0} is WOR1. Unlike the sales helpers there is no NULLIF, so an AllocQty
            // of 0 stays 0. The caller must also join tables named BATCH and WOR1.
            qryBuilder.AppendFormat(" (" + qryBuilder.IFNULL + "( " + qryBuilder.IFNULL + "({3},{0}), 0) - " + qryBuilder.IFNULL + "( {1}, 0) ) - " + qryBuilder.IFNULL + "( {2}, 0) ", new object[]{Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("WOR1", "PlannedQty"), Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName(tableNamePickedLines, columnNamePickedLinesQuantity), Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("TORDENIA_DOLL", "LockedQuantity"), Fensanix.Foundation.Data.SqlClient.SqlCommandHelper.EscapeTableColumnName("BATCH", "AllocQty")});
        }
    }
}
