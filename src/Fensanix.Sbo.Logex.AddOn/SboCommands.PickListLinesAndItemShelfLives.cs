/*
 * Builds SQL text for reading pick-list and item data: the lines of one pick list with totals per
 * source line, batch details and the source document's line order; the shelf lives and quality
 * statuses stored for an item per business partner; and one field of an item's row. No method runs
 * a query. Each returns a string for the caller to execute. Two methods assemble the text through
 * a DbQueryBuilder taken from the given DbTool, and the other two through a StringBuilder with
 * SqlCommandHelper escaping. The methods share no state and can be called in any order.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data;

namespace Fensanix.Sbo.Logex.AddOn
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns one row per line of the pick list whose DocEntry is pickListEntry. Each line
        /// joins to its item row, its batch record, a TOTALS derived table of per-source-line sums,
        /// and the PLPL row found by its BaseEntry and BaseLine. That PLPL row's own base fields
        /// then pick a line in one of four document line tables. The inner joins drop any line
        /// without a matching item row or PLPL row. The left joins keep lines that lack batch or
        /// document-line data, with nulls in those columns.
        /// </summary>
        internal static string GetAllPickListLines(int pickListEntry, DbTool dbTool, ArchivingInfo archivingInfo)
        {
            // Alias of the derived table that holds the sums. The three total columns, the alias
            // after the subquery and its ON clause all use this same text, so they must stay in
            // step. The sums are grouped by BaseType, BaseLine, BaseEntry and DocEntry, so every
            // line of the pick list that comes from the same source line shows the same totals.
            const string tableSums = "TOTALS";
            // TotalVariance is a quantity minus the original quantity sum. While the header
            // DocStatus is 'O' that quantity is the open quantity sum. Otherwise it is the
            // delivered sum, or the packed sum when nothing was delivered. Example: two lines from
            // one source line with OpenQty 3 and 2 and OriginalQuantity 5 each give 5 - 10 = -5 on
            // an open list. Once closed, deliveries summing to 8 give -2, and with no delivery
            // rows IFNULL falls back to the packed sum. DocStatus is in the GROUP BY so the CASE
            // may refer to it.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            // The DLPL subquery sums delivered quantity per pick-list line before joining. It
            // counts only rows with a quantity and a delivery-note line reference, so each PLLI
            // row meets at most one DLPL row and the outer sums are not inflated by repeated
            // lines. pickListEntry is an int written straight into the text three times: in that
            // subquery, in the TOTALS subquery and in the outer WHERE. Each document-line join
            // requires a different BaseType value, so at most one matches a row. COALESCE takes
            // that row's VisOrder, or '0' when none matches, and this value is the third sort key.
            queryBuilder.Append("SELECT ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.LineNum), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.ItemCode), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.Dscription), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_OITM_MANAGED_BY_TORDENIA, ODT.CodeBars), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.QtyPicked), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.OpenQty), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.OriginalQuantity), ", ",
                                queryBuilder.AsIdentifier(tableSums, LDT.TotalOpenQuantity), ", ",
                                queryBuilder.AsIdentifier(tableSums, LDT.TotalVariance), ", ",
                                queryBuilder.AsIdentifier(tableSums, LDT.TotalOriginalQuantity), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_ITRI, ITRI.BatchNumber), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_ITRI, ITRI.BestBeforeDate), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.StorLocCode), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.LogUnitIdentKey), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.QualityStatusCode), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.ReasonCodeNotFullPicking), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.PickListLineStatus), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.Uom), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.Uom2), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.QuantityUom2), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.OpenQtyUom2), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.QtyPickedUom2), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.BaseType), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.BaseLine), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.BaseEntry),
                                QBF.Translate,
                                string.Format(", COALESCE ({0},{1},{2},{3}, '0' ) AS {4}",
                                              queryBuilder.AsIdentifier("RDR1", "VisOrder"),
                                              queryBuilder.AsIdentifier("INV1", "VisOrder"),
                                              queryBuilder.AsIdentifier("WTQ1", "VisOrder"),
                                              queryBuilder.AsIdentifier("WOR1", "VisOrder"),
                                              queryBuilder.AsIdentifier("VisOrder")),
                                QBF.TranslateOff,
                                "\r\n FROM ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI),
                                queryBuilder.WITH_NOLOCK,
                                "\r\n INNER JOIN ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_OITM_MANAGED_BY_TORDENIA),
                                queryBuilder.WITH_NOLOCK,
                                " ON ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_OITM_MANAGED_BY_TORDENIA, ODT.ItemCode),
                                " = ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.ItemCode),
                                "\r\n INNER JOIN (",
                                "\r\n    SELECT ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.BaseType), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.BaseLine), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.BaseEntry), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.DocEntry), ", SUM( ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.OpenQty), " ) AS ",
                                queryBuilder.AsIdentifier("TotalOpenQuantity"), ", SUM( ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.OriginalQuantity), " ) AS ",
                                queryBuilder.AsIdentifier("TotalOriginalQuantity"),
                                QBF.Translate,
                                string.Format(", CASE WHEN {0} = {1} THEN SUM({2}) ELSE IFNULL(SUM({3}), SUM({4})) END - SUM({5}) AS {6}",
                                              queryBuilder.AsIdentifier(Tables.TORDENIA_PLHE, HDT.DocStatus),
                                              queryBuilder.AsString("O"),
                                              queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.OpenQty),
                                              queryBuilder.AsIdentifier(Tables.TORDENIA_DLPL, DLPL.Quantity),
                                              queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.QtyPacked),
                                              queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.OriginalQuantity),
                                              queryBuilder.AsIdentifier("TotalVariance")),
                                QBF.TranslateOff,
                                "\r\n    FROM ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI),
                                queryBuilder.WITH_NOLOCK,
                                "\r\n    INNER JOIN ", 
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLHE),
                                queryBuilder.WITH_NOLOCK,
                                " ON ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLHE, HDT.DocEntry),
                                " = ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.DocEntry),
                                "\r\n    LEFT JOIN (",
                                "\r\n       SELECT ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_DLPL, DLPL.PickListLineDocEntry), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_DLPL, DLPL.PickListLineLineNum), ", SUM( ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_DLPL, DLPL.Quantity), " ) AS ",
                                queryBuilder.AsIdentifier(DLPL.Quantity),
                                "\r\n       FROM ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_DLPL),
                                queryBuilder.WITH_NOLOCK,
                                "\r\n       WHERE ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_DLPL, DLPL.PickListLineDocEntry), " = ", pickListEntry,
                                "\r\n       AND ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_DLPL, DLPL.Quantity), " IS NOT NULL ",
                                "\r\n       AND ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_DLPL, DLPL.SalesDeliveryNoteLineDocEntry), " IS NOT NULL ",
                                "\r\n       GROUP BY ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_DLPL, DLPL.PickListLineDocEntry), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_DLPL, DLPL.PickListLineLineNum),
                                "\r\n    ) AS ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_DLPL),
                                " ON ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_DLPL, DLPL.PickListLineDocEntry), " = ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.DocEntry),
                                " AND ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_DLPL, DLPL.PickListLineLineNum), " = ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.LineNum),
                                "\r\n    WHERE ", 
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.DocEntry), " = ", pickListEntry,
                                "\r\n    GROUP BY ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.BaseType), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.BaseLine), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.BaseEntry), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.DocEntry), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLHE, HDT.DocStatus),
                                "\r\n ) AS ",
                                queryBuilder.AsIdentifier(tableSums),
                                " ON ",
                                queryBuilder.AsIdentifier(tableSums, LDT.BaseEntry), " = ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.BaseEntry),
                                " AND ",
                                queryBuilder.AsIdentifier(tableSums, LDT.BaseLine), " = ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.BaseLine),
                                " AND ",
                                queryBuilder.AsIdentifier(tableSums, LDT.BaseType), " = ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.BaseType),
                                " AND ",
                                queryBuilder.AsIdentifier(tableSums, LDT.DocEntry), " = ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.DocEntry),
                                "\r\n LEFT JOIN ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_ITRI),
                                queryBuilder.WITH_NOLOCK,
                                " ON ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_ITRI, ITRI.InternalKey), " = ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.ItemTransactionalInfoKey),
                                "\r\n  INNER JOIN ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL),
                                queryBuilder.WITH_NOLOCK,
                                " ON ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, HDT.DocEntry), " = ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.BaseEntry), 
                                " AND ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.LineNum), " = ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.BaseLine),
                                "\r\n  LEFT JOIN ",
                                queryBuilder.AsIdentifier("RDR1"),
                                queryBuilder.WITH_NOLOCK,
                                " ON ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.BaseType), " = ",
                                queryBuilder.AsString(((int) SAPbobsCOM.BoObjectTypes.oOrders).ToString()),
                                " AND ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.BaseLine), " = ",
                                queryBuilder.AsIdentifier("RDR1", "LineNum"),
                                " AND ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.BaseEntry), " = ",
                                queryBuilder.AsIdentifier("RDR1", "DocEntry"),
                                "\r\n  LEFT JOIN ",
                                queryBuilder.AsIdentifier("INV1"),
                                queryBuilder.WITH_NOLOCK,
                                " ON ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.BaseType), " = ",
                                queryBuilder.AsString(((int) SAPbobsCOM.BoObjectTypes.oInvoices).ToString()),
                                " AND ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.BaseLine), " = ",
                                queryBuilder.AsIdentifier("INV1", "LineNum"),
                                " AND ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.BaseEntry), " = ",
                                queryBuilder.AsIdentifier("INV1", "DocEntry"),
                                "\r\n  LEFT JOIN ",
                                queryBuilder.AsIdentifier("WTQ1"),
                                queryBuilder.WITH_NOLOCK,
                                " ON ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.BaseType), " = ",
                                queryBuilder.AsString("1250000001"),
                                " AND ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.BaseLine), " = ",
                                queryBuilder.AsIdentifier("WTQ1", "LineNum"),
                                " AND ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.BaseEntry), " = ",
                                queryBuilder.AsIdentifier("WTQ1", "DocEntry"),
                                "\r\n  LEFT JOIN ",
                                queryBuilder.AsIdentifier("WOR1"),
                                queryBuilder.WITH_NOLOCK,
                                " ON ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.BaseType), " = ",
                                queryBuilder.AsString("202"),
                                " AND ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.BaseLine), " = ",
                                queryBuilder.AsIdentifier("WOR1", "LineNum"),
                                " AND ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.BaseEntry), " = ",
                                queryBuilder.AsIdentifier("WOR1", "DocEntry"),
                                "\r\n WHERE ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.DocEntry), " = ", pickListEntry,
                                "\r\n ORDER BY ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.BaseType), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLPL, LDT.BaseEntry), ", ",
                                queryBuilder.AsIdentifier("VisOrder"), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.ItemTransactionalInfoKey), ", ",
                                queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI, LDT.LineNum)
                );

            // When archive tables can be selected, every occurrence of the escaped PLHE and PLLI
            // identifiers in the finished text is replaced by the archive prefix plus the archive
            // table identifier. This is plain string replacement over the whole statement, so it
            // reaches each place the escaped name appears, subqueries included. The DLPL, ITRI,
            // PLPL, item and document-line tables stay unchanged.
            if (archivingInfo.Use.Has(ArchiveUse.ArchiveTablesAvailableForSelect))
            {
                return queryBuilder.ToString()
                    .Replace(queryBuilder.AsIdentifier(Tables.TORDENIA_PLHE), archivingInfo.TablePrefix + queryBuilder.AsIdentifier(Tables.TORDENIA_AR_PLHE))
                    .Replace(queryBuilder.AsIdentifier(Tables.TORDENIA_PLLI), archivingInfo.TablePrefix + queryBuilder.AsIdentifier(Tables.TORDENIA_AR_PLLI));
            }
            // Without archive tables the statement reads the live pick-list header and line
            // tables.
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns the shelf-life rows stored for one item, each with its partner's name from OCRD.
        /// The LEFT JOIN keeps rows whose CardCode matches no partner and leaves the name null.
        /// LineNum comes from ROW_NUMBER ordered by InternalKey and cast to INT, so it follows key
        /// order, not output order. For example, keys 7, 3 and 9 get LineNum 2, 1 and 3 even when
        /// the rows are listed by CardCode and then CountryCode.
        /// </summary>
        internal static string GetQueryGetAllShelfLifesOfItem(string itemCode, CultureInfo cultureInfo)
        {
            // 254 is only the starting capacity; the builder grows when the escaped item code
            // makes the text longer.
            StringBuilder query = new StringBuilder(254);
            query.Append("SELECT CAST ( ROW_NUMBER() OVER( ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, Tables.TORDENIA_ICSL, ICSL.InternalKey);
            query.Append(" ) AS INT ) AS LineNum, ");
            SqlCommandHelper.AddTableColumnName(query, Tables.TORDENIA_ICSL, ICSL.InternalKey);
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, Tables.TORDENIA_ICSL, ICSL.CountryCode);
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, Tables.TORDENIA_ICSL, ICSL.CardCode);
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, Tables.OCRD, Const.OCRD_CardName);
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, Tables.TORDENIA_ICSL, ICSL.ShelfLife);
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(Tables.TORDENIA_ICSL));
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName(Tables.OCRD));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, Tables.TORDENIA_ICSL, ICSL.CardCode);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, Tables.OCRD, Const.OCRD_CardCode);
            query.Append(" WHERE ");
            // The filter column is written without a table name and is taken from the OBTN
            // item-code constant.
            query.Append(SqlCommandHelper.EscapeColumnName(Const.OBTN_ItemCode));
            query.Append(" = ");
            // The item code goes into the text as an escaped literal, formatted with the given
            // culture, rather than as a parameter.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
            query.Append(" ORDER BY ");
            // Sorting by CardCode and then CountryCode keeps each partner's rows together, with
            // countries in order inside each partner.
            query.Append(SqlCommandHelper.EscapeColumnName(ICSL.CardCode));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeColumnName(ICSL.CountryCode));
            return query.ToString();
        }

        /// <summary>
        /// Same shape as the shelf-life query, but it returns quality status codes per partner and
        /// has no ORDER BY. The database therefore decides the row order, while LineNum still
        /// numbers the rows by InternalKey.
        /// </summary>
        internal static string GetAllQualityStatussesOfItem(string itemCode, CultureInfo cultureInfo)
        {
            StringBuilder query = new StringBuilder(254);
            query.Append("SELECT CAST ( ROW_NUMBER() OVER( ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, Tables.TORDENIA_IBPQ, IBPQ.InternalKey);
            query.Append(" ) AS INT ) AS LineNum, ");
            SqlCommandHelper.AddTableColumnName(query, Tables.TORDENIA_IBPQ, IBPQ.InternalKey);
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, Tables.TORDENIA_IBPQ, IBPQ.CardCode);
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, Tables.OCRD, Const.OCRD_CardName);
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, Tables.TORDENIA_IBPQ, IBPQ.QualityStatusCode);
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(Tables.TORDENIA_IBPQ));
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName(Tables.OCRD));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, Tables.TORDENIA_IBPQ, IBPQ.CardCode);
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, Tables.OCRD, Const.OCRD_CardCode);
            query.Append(" WHERE ");
            query.Append(SqlCommandHelper.EscapeColumnName(Const.OBTN_ItemCode));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
            return query.ToString();
        }

        /// <summary>
        /// Returns a query that reads the U_TORDENIA_DQU2 field of the item row whose ItemCode
        /// equals itemCode. When no such row exists the query returns no rows. The builder supplies
        /// only the lock hint; SqlCommandHelper escapes the identifiers and the value.
        /// </summary>
        internal static string GetItemUom2ToUomFactor(object itemCode, CultureInfo cultInfo, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            // The selected column is written as a literal name, not through a column constant like
            // the ItemCode filter below.
            queryBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName(Tables.TORDENIA_OITM_MANAGED_BY_TORDENIA, "U_TORDENIA_DQU2"));
            queryBuilder.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName(Tables.TORDENIA_OITM_MANAGED_BY_TORDENIA));
            // The hint is appended straight after the table name and before the WHERE clause.
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            // itemCode is typed object, so FormatAndEscapeColumnValue turns it into a literal
            // using cultInfo.
            queryBuilder.AppendFormat(" WHERE {0} = {1}",
                                      SqlCommandHelper.EscapeTableColumnName(Tables.TORDENIA_OITM_MANAGED_BY_TORDENIA, ODT.ItemCode),
                                      SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultInfo));
            return queryBuilder.ToString();
        }
    }
}
