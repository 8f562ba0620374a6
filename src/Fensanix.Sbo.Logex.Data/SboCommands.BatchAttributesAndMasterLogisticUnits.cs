/*
 * Builds SQL query text over SAP Business One document tables and the TORDENIA_ tables for batch
 * attributes, item default locations, advance shipping notice groups and nested logistic units.
 * Each method assembles one statement in a fresh StringBuilder from the name constants in the
 * file-scoped classes at the bottom. Identifiers are quoted through SqlCommandHelper's Escape and
 * Add methods, and every argument is inlined as a literal through FormatAndEscapeColumnValue with
 * the supplied culture. Nothing here runs a query or keeps state between calls. Null or empty
 * optional arguments simply drop their filter, and the GetLuidsOnMasterLuid overloads all funnel
 * into the collection-and-flag version.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns a query for the largest GroupBy value stored in TORDENIA_ASND: sorting
        /// descending and keeping TOP 1 leaves the single highest value, and an empty table yields
        /// no row. The query only reads that value and adds nothing to it.
        /// </summary>
        public static string GetNextGroupByIdForAdvanceShippingNotice()
        {
            var querySb = new StringBuilder();

            querySb.AppendFormat("SELECT TOP 1 {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaAsnd.TableName, TordeniaAsnd.Column.GroupBy));
            querySb.AppendFormat("\n\r FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaAsnd.TableName));
            // Under SQL Server ordering NULL counts as lowest, so with DESC a NULL GroupBy comes
            // back only when no non-NULL value exists.
            querySb.AppendFormat("\n\r ORDER BY {0} DESC", SqlCommandHelper.EscapeTableColumnName(TordeniaAsnd.TableName, TordeniaAsnd.Column.GroupBy));

            return querySb.ToString();
        }

        /// <summary>
        /// Looks up DocEntry, CardCode and CardName for a set of DocEntry values in the given
        /// table. tableName is used both as the FROM table and as the qualifier of every column, so
        /// it must name a table that has all three. DocEntry values with no row are simply absent
        /// from the result.
        /// </summary>
        public static string GetCardCodeAndNameDocEntries(ICollection<int> baseEntries, string tableName, System.Globalization.CultureInfo cultureInfo)
        {
            var querySb = new StringBuilder();

            // The List constructor copies the entries, and the loop writes them in the
            // collection's enumeration order.
            var baseEntriesList = new List<int>(baseEntries);

            querySb.AppendFormat("SELECT {0}, {1}, {2}",
                                 SqlCommandHelper.EscapeTableColumnName(tableName, "DocEntry"),
                                 SqlCommandHelper.EscapeTableColumnName(tableName, "CardCode"),
                                 SqlCommandHelper.EscapeTableColumnName(tableName, "CardName"));
            querySb.AppendFormat("\n\r FROM {0}", SqlCommandHelper.EscapeTableName(tableName));
            querySb.AppendFormat("\n\r WHERE {0} IN (", SqlCommandHelper.EscapeTableColumnName(tableName, "DocEntry"));

            // The separator starts empty so the first value gets no leading comma, then becomes ",
            // " for every later value. For entries 5 and 9 the clause reads "IN (" then the
            // formatted 5, ", ", the formatted 9, and the " )" appended after the loop.
            string coma = "";
            foreach (int baseEntry in baseEntriesList)
            {
                querySb.Append(coma);
                // Each int becomes a literal in the SQL text through FormatAndEscapeColumnValue
                // with the given culture, not a command parameter.
                querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, cultureInfo));

                coma = ", ";
            }

            querySb.Append(" )");

            return querySb.ToString();
        }

        /// <summary>
        /// Returns, for lines of one TORDENIA_PLLI document, the line number, the item code and
        /// eight user fields from U_TORDENIA_SQOP through U_TORDENIA_BAV3, read from the source
        /// document line that the linked TORDENIA_PLPL line refers to. The path runs PLLI to PLPL
        /// through BaseEntry/BaseLine, then PLPL to RDR1, INV1 or WTQ1 through BaseEntry, BaseLine
        /// and BaseType. lineNum and itemCode narrow the result only when supplied.
        /// </summary>
        public static string GetDocumentLineInfoForPickListLine(int docEntry, Int32? lineNum, string itemCode, System.Globalization.CultureInfo cultureInfo)
        {
            var querySb = new StringBuilder();

            querySb.AppendFormat("SELECT {0} ", SqlCommandHelper.EscapeTableColumnName(TordeniaPlli.TableName, TordeniaPlli.Column.LineNum));
            querySb.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName(TordeniaPlli.TableName, TordeniaPlli.Column.ItemCode));
            // Each COALESCE takes the first non-NULL value in the order RDR1, INV1, WTQ1. Because
            // every line-table join also matches BaseType to ObjType, a TORDENIA_PLPL row normally
            // finds a row in only one of the three, and the others give NULL. The alias keeps the
            // plain field name, so there is one result column per field whatever the source table.
            querySb.AppendFormat(", COALESCE ({0}, {1}, {2}) AS {3} ", SqlCommandHelper.EscapeTableColumnName("RDR1", "U_TORDENIA_SQOP"),
                                                                       SqlCommandHelper.EscapeTableColumnName("INV1", "U_TORDENIA_SQOP"),
                                                                       SqlCommandHelper.EscapeTableColumnName("WTQ1", "U_TORDENIA_SQOP"),
                                                                       SqlCommandHelper.EscapeColumnName("U_TORDENIA_SQOP"));
            // U_TORDENIA_ISMP is read from the document headers (ORDR, OINV), not the lines. WTQ1 has
            // no header join here, so this field is NULL for lines sourced from WTQ1.
            querySb.AppendFormat(", COALESCE ({0}, {1}) AS {2} ", SqlCommandHelper.EscapeTableColumnName("ORDR", "U_TORDENIA_ISMP"),
                                                                  SqlCommandHelper.EscapeTableColumnName("OINV", "U_TORDENIA_ISMP"),
                                                                  SqlCommandHelper.EscapeColumnName("U_TORDENIA_ISMP"));
            // The same three-way COALESCE repeats for the six BAC/BAV fields. If the field is NULL
            // on the matched line the result is NULL, since the unmatched tables add only NULLs.
            querySb.AppendFormat(", COALESCE ({0}, {1}, {2}) AS {3} ", SqlCommandHelper.EscapeTableColumnName("RDR1", "U_TORDENIA_BAC1"),
                                                                       SqlCommandHelper.EscapeTableColumnName("INV1", "U_TORDENIA_BAC1"),
                                                                       SqlCommandHelper.EscapeTableColumnName("WTQ1", "U_TORDENIA_BAC1"),
                                                                       SqlCommandHelper.EscapeColumnName("U_TORDENIA_BAC1"));
            querySb.AppendFormat(", COALESCE ({0}, {1}, {2}) AS {3} ", SqlCommandHelper.EscapeTableColumnName("RDR1", "U_TORDENIA_BAV1"),
                                                                       SqlCommandHelper.EscapeTableColumnName("INV1", "U_TORDENIA_BAV1"),
                                                                       SqlCommandHelper.EscapeTableColumnName("WTQ1", "U_TORDENIA_BAV1"),
                                                                       SqlCommandHelper.EscapeColumnName("U_TORDENIA_BAV1"));
            querySb.AppendFormat(", COALESCE ({0}, {1}, {2}) AS {3} ", SqlCommandHelper.EscapeTableColumnName("RDR1", "U_TORDENIA_BAC2"),
                                                                       SqlCommandHelper.EscapeTableColumnName("INV1", "U_TORDENIA_BAC2"),
                                                                       SqlCommandHelper.EscapeTableColumnName("WTQ1", "U_TORDENIA_BAC2"),
                                                                       SqlCommandHelper.EscapeColumnName("U_TORDENIA_BAC2"));
            querySb.AppendFormat(", COALESCE ({0}, {1}, {2}) AS {3} ", SqlCommandHelper.EscapeTableColumnName("RDR1", "U_TORDENIA_BAV2"),
                                                                       SqlCommandHelper.EscapeTableColumnName("INV1", "U_TORDENIA_BAV2"),
                                                                       SqlCommandHelper.EscapeTableColumnName("WTQ1", "U_TORDENIA_BAV2"),
                                                                       SqlCommandHelper.EscapeColumnName("U_TORDENIA_BAV2"));
            querySb.AppendFormat(", COALESCE ({0}, {1}, {2}) AS {3} ", SqlCommandHelper.EscapeTableColumnName("RDR1", "U_TORDENIA_BAC3"),
                                                                       SqlCommandHelper.EscapeTableColumnName("INV1", "U_TORDENIA_BAC3"),
                                                                       SqlCommandHelper.EscapeTableColumnName("WTQ1", "U_TORDENIA_BAC3"),
                                                                       SqlCommandHelper.EscapeColumnName("U_TORDENIA_BAC3"));
            querySb.AppendFormat(", COALESCE ({0}, {1}, {2}) AS {3} ", SqlCommandHelper.EscapeTableColumnName("RDR1", "U_TORDENIA_BAV3"),
                                                                       SqlCommandHelper.EscapeTableColumnName("INV1", "U_TORDENIA_BAV3"),
                                                                       SqlCommandHelper.EscapeTableColumnName("WTQ1", "U_TORDENIA_BAV3"),
                                                                       SqlCommandHelper.EscapeColumnName("U_TORDENIA_BAV3"));
            querySb.AppendFormat("\n\r FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaPlli.TableName));
            // INNER JOIN: a PLLI line with no PLPL row where PLPL.DocEntry = PLLI.BaseEntry and
            // PLPL.LineNum = PLLI.BaseLine is left out entirely. The source-document joins that
            // follow are LEFT joins, so a missing source line only turns the user fields to NULL.
            querySb.AppendFormat("\n\r INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaPlpl.TableName));
            querySb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPlpl.TableName, TordeniaPlpl.Column.DocEntry), SqlCommandHelper.EscapeTableColumnName(TordeniaPlli.TableName, TordeniaPlli.Column.BaseEntry));
            querySb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPlpl.TableName, TordeniaPlpl.Column.LineNum), SqlCommandHelper.EscapeTableColumnName(TordeniaPlli.TableName, TordeniaPlli.Column.BaseLine));
            // RDR1 is matched on three keys: BaseEntry to DocEntry, BaseLine to LineNum and
            // BaseType to ObjType. Without the ObjType condition, a DocEntry/LineNum pair present
            // in more than one of these tables would match each of them, and COALESCE would prefer
            // RDR1's values even for a line taken from another document type.
            querySb.AppendFormat("\n\r LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("RDR1"));
            querySb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPlpl.TableName, TordeniaPlpl.Column.BaseEntry), SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
            querySb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPlpl.TableName, TordeniaPlpl.Column.BaseLine), SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));
            querySb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPlpl.TableName, TordeniaPlpl.Column.BaseType), SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"));
            // ORDR is reached only through RDR1.DocEntry. When the RDR1 join found nothing, that
            // value is NULL and the equality never holds, so the header fields stay NULL. OINV
            // depends on INV1 in the same way.
            querySb.AppendFormat("\n\r LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("ORDR"));
            querySb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
            querySb.AppendFormat("\n\r LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("INV1"));
            querySb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPlpl.TableName, TordeniaPlpl.Column.BaseEntry), SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
            querySb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPlpl.TableName, TordeniaPlpl.Column.BaseLine), SqlCommandHelper.EscapeTableColumnName("INV1", "LineNum"));
            querySb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPlpl.TableName, TordeniaPlpl.Column.BaseType), SqlCommandHelper.EscapeTableColumnName("INV1", "ObjType"));
            querySb.AppendFormat("\n\r LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OINV"));
            querySb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OINV", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("INV1", "DocEntry"));
            querySb.AppendFormat("\n\r LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("WTQ1"));
            querySb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPlpl.TableName, TordeniaPlpl.Column.BaseEntry), SqlCommandHelper.EscapeTableColumnName("WTQ1", "DocEntry"));
            querySb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPlpl.TableName, TordeniaPlpl.Column.BaseLine), SqlCommandHelper.EscapeTableColumnName("WTQ1", "LineNum"));
            querySb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPlpl.TableName, TordeniaPlpl.Column.BaseType), SqlCommandHelper.EscapeTableColumnName("WTQ1", "ObjType"));

            querySb.AppendFormat("\n\r WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPlli.TableName, TordeniaPlli.Column.DocEntry), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));

            // A null lineNum leaves the line number unfiltered. itemCode is skipped when it is
            // null or empty, so this query cannot select lines whose item code is an empty string.
            if (lineNum != null)
            {
                querySb.AppendFormat("\n\r AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPlli.TableName, TordeniaPlli.Column.LineNum), SqlCommandHelper.FormatAndEscapeColumnValue(lineNum.Value, cultureInfo));
            }

            if (!String.IsNullOrEmpty(itemCode))
            {
                querySb.AppendFormat("\n\r AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPlli.TableName, TordeniaPlli.Column.ItemCode), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
            }

            return querySb.ToString();
        }

        /// <summary>
        /// Produces only a bare predicate of the form ItemCode = value, with the column not
        /// qualified by a table, so it fits a single-table query on any table that has an ItemCode
        /// column. 255 is only the builder's starting capacity, and longer text makes it grow.
        /// </summary>
        internal static string GetWhereClauseGetBatchAttributesOfItem(string itemCode, System.Globalization.CultureInfo cultureDatabase)
        {
            var whereClauseSb = new StringBuilder(255);

            whereClauseSb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            whereClauseSb.Append(" = ");
            whereClauseSb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));

            return whereClauseSb.ToString();
        }

        public static string GetQueryGetItemBatchAttributes(string itemCode, System.Globalization.CultureInfo cultureDatabase)
        {
            var querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaIbat.TableName, TordeniaIbat.Column.BatchAttributeCode);
            querySb.Append(", ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaIbat.TableName, TordeniaIbat.Column.ValueEntryOption);
            querySb.Append(", ");
            SqlCommandHelper.AddTableColumnName(querySb, "@TORDENIA_BATT", "U_Convertor");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName(TordeniaIbat.TableName));
            querySb.Append(" INNER JOIN ");
            querySb.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_BATT"));
            querySb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(querySb, "@TORDENIA_BATT", "Code");
            querySb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaIbat.TableName, TordeniaIbat.Column.BatchAttributeCode);
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaIbat.TableName, TordeniaIbat.Column.ItemCode);
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));

            return querySb.ToString();
        }

        /// <summary>
        /// Returns every default location or zone of the item, one row per TORDENIA warehouse entry. An
        /// item with no entries returns no rows.
        /// </summary>
        public static string GetQueryGetItemDefaultWarehouseLocations(string itemCode, System.Globalization.CultureInfo cultureDatabase)
        {
            // Only the warehouse code and DefaultLocationZone are selected. The item code is not
            // returned because a single item is queried.
            var querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaItwl.TableName, TordeniaItwl.Column.TordeniaWhsCode);
            querySb.Append(", ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaItwl.TableName, "DefaultLocationZone");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName(TordeniaItwl.TableName));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaItwl.TableName, TordeniaItwl.Column.ItemCode);
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));

            return querySb.ToString();
        }

        /// <summary>
        /// Fetches one item's default-location rows, narrowed by warehouse code and by location or
        /// zone when those are given. Null or empty arguments drop their filter. With both empty it
        /// matches the same rows as the single-item GetQueryGetItemDefaultWarehouseLocations, but
        /// here InternalKey and ItemCode are returned as well, which identifies each row by its
        /// key.
        /// </summary>
        public static string GetQueryGetItemDefaultWarehouseLocation(string itemCode, string tordeniaWarehouseCode, string locationOrZone, System.Globalization.CultureInfo cultureDatabase)
        {
            var querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaItwl.TableName, TordeniaItwl.Column.InternalKey);
            querySb.Append(", ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaItwl.TableName, TordeniaItwl.Column.TordeniaWhsCode);
            querySb.Append(", ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaItwl.TableName, "DefaultLocationZone");
            querySb.Append(", ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaItwl.TableName, TordeniaItwl.Column.ItemCode);
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName(TordeniaItwl.TableName));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaItwl.TableName, TordeniaItwl.Column.ItemCode);
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));

            // Example: tordeniaWarehouseCode "W1" with a null locationOrZone adds only the
            // warehouse condition, giving every default location of the item in W1.
            if (!String.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                querySb.Append(" AND ");
                querySb.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaItwl.TableName, TordeniaItwl.Column.TordeniaWhsCode));
                querySb.Append(" = ");
                querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, cultureDatabase));
            }

            if (!String.IsNullOrEmpty(locationOrZone))
            {
                querySb.Append(" AND ");
                querySb.Append(SqlCommandHelper.EscapeTableColumnName(TordeniaItwl.TableName, "DefaultLocationZone"));
                querySb.Append(" = ");
                querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationOrZone, cultureDatabase));
            }

            return querySb.ToString();
        }

        /// <summary>
        /// Several-item form of the lookup: one query covers all items, and ItemCode is added to
        /// the SELECT so each row can be matched to its item. The whole list goes into the IN
        /// clause through a single FormatAndEscapeColumnValue call on the list.
        /// </summary>
        public static string GetQueryGetItemDefaultWarehouseLocations(IList<string> itemCodes, System.Globalization.CultureInfo cultureDatabase)
        {
            var querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaItwl.TableName, TordeniaItwl.Column.TordeniaWhsCode);
            querySb.Append(", ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaItwl.TableName, "DefaultLocationZone");
            querySb.Append(", ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaItwl.TableName, TordeniaItwl.Column.ItemCode);
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName(TordeniaItwl.TableName));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, TordeniaItwl.TableName, TordeniaItwl.Column.ItemCode);
            querySb.Append(" IN (");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCodes, cultureDatabase));
            querySb.Append(")");

            return querySb.ToString();
        }

        /// <summary>
        /// Fetches the TORDENIA_IBAT rows for one item and one batch attribute code. Each column
        /// carries an AS alias from AliasColumn, and those constants hold the same strings as
        /// Column, so the result columns keep the table's names. Both filters are always added,
        /// with none of the empty-argument checks used by the optional filters elsewhere.
        /// </summary>
        public static string GetAllBatchAttributeInfoForItemCodeAndBatchAttribute(string itemCode, string batchAttributeCode, System.Globalization.CultureInfo cultureDatabase)
        {
            var whereClauseSb = new StringBuilder();

            whereClauseSb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(whereClauseSb, TordeniaIbat.TableName, TordeniaIbat.Column.ItemCode, TordeniaIbat.AliasColumn.ItemCode);
            whereClauseSb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(whereClauseSb, TordeniaIbat.TableName, TordeniaIbat.Column.BatchAttributeCode, TordeniaIbat.AliasColumn.BatchAttributeCode);
            whereClauseSb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(whereClauseSb, TordeniaIbat.TableName, TordeniaIbat.Column.ValueEntryOption, TordeniaIbat.AliasColumn.ValueEntryOption);
            whereClauseSb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(whereClauseSb, TordeniaIbat.TableName, TordeniaIbat.Column.InternalKey, TordeniaIbat.AliasColumn.InternalKey);
            whereClauseSb.Append(" FROM ");
            whereClauseSb.Append(SqlCommandHelper.EscapeTableName(TordeniaIbat.TableName));
            whereClauseSb.Append(" WHERE ");
            whereClauseSb.Append(SqlCommandHelper.EscapeColumnName(TordeniaIbat.TableName));
            whereClauseSb.Append(".");
            whereClauseSb.Append(SqlCommandHelper.EscapeColumnName(TordeniaIbat.Column.ItemCode));
            whereClauseSb.Append(" = ");
            whereClauseSb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            whereClauseSb.Append(" AND  ");
            whereClauseSb.Append(SqlCommandHelper.EscapeColumnName(TordeniaIbat.TableName));
            whereClauseSb.Append(".");
            whereClauseSb.Append(SqlCommandHelper.EscapeColumnName(TordeniaIbat.Column.BatchAttributeCode));
            whereClauseSb.Append(" = ");
            whereClauseSb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchAttributeCode, cultureDatabase));

            return whereClauseSb.ToString();
        }

        /// <summary>
        /// Returns StorLocCode from TORDENIA_INVT for each row whose LogUnitIdentKey equals luid. A
        /// unit with no TORDENIA_INVT row gives an empty result, and several rows give several
        /// locations.
        /// </summary>
        public static string GetLocationOfLuid(int luid, System.Globalization.CultureInfo cultureDatabase)
        {
            var sbWhereClause = new StringBuilder();

            sbWhereClause.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sbWhereClause, "TORDENIA_INVT", "StorLocCode");
            sbWhereClause.Append(" FROM ");
            sbWhereClause.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sbWhereClause.Append(" WHERE ");
            sbWhereClause.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVT"));
            sbWhereClause.Append(".");
            sbWhereClause.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
            sbWhereClause.Append(" = ");
            sbWhereClause.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid, cultureDatabase));

            return sbWhereClause.ToString();
        }

        /// <summary>
        /// A single master id is wrapped in a one-element Collection. Like the other shorthand
        /// overloads, this ends in the collection-and-flag version, so every form produces the same
        /// SQL shape.
        /// </summary>
        public static string GetLuidsOnMasterLuid(int masterLuid, System.Globalization.CultureInfo cultureInfo)
        {
            return GetLuidsOnMasterLuid(new Collection<int> { masterLuid }, cultureInfo);
        }

        /// <summary>
        /// Same wrapping of the single master id, with the carrier flag passed through unchanged.
        /// </summary>
        public static string GetLuidsOnMasterLuid(int masterLuid, Boolean onlyGetLUIDWithoutLogCarrier, System.Globalization.CultureInfo cultureInfo)
        {
            return GetLuidsOnMasterLuid(new Collection<int> { masterLuid }, onlyGetLUIDWithoutLogCarrier, cultureInfo);
        }

        /// <summary>
        /// Calls the full version with the flag false, so no carrier filter is added.
        /// </summary>
        public static string GetLuidsOnMasterLuid(Collection<int> masterLuids, System.Globalization.CultureInfo cultureInfo)
        {
            return GetLuidsOnMasterLuid(masterLuids, false, cultureInfo);
        }

        /// <summary>
        /// Lists the units nested directly on the given master units, each with its SSCC taken from
        /// TORDENIA_LUID. DISTINCT removes duplicate link rows. Each row keeps its MasterLUID, so
        /// results for several masters can be told apart.
        /// </summary>
        public static string GetLuidsOnMasterLuid(Collection<int> masterLuids, Boolean onlyGetLUIDWithoutLogCarrier, System.Globalization.CultureInfo cultureInfo)
        {
            var sbWhereClause = new StringBuilder();

            sbWhereClause.Append("SELECT DISTINCT ");
            // MasterLUID and LUID come from the link table TORDENIA_LMLU and the SSCC from
            // TORDENIA_LUID. The table names are written as literals because TordeniaLmlu and
            // TordeniaLuid hold no TableName constant.
            SqlCommandHelper.AddTableColumnName(sbWhereClause, "TORDENIA_LMLU", TordeniaLmlu.Column.MasterLUID);
            sbWhereClause.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbWhereClause, "TORDENIA_LMLU", TordeniaLmlu.Column.LUID);
            sbWhereClause.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbWhereClause, "TORDENIA_LUID", TordeniaLuid.Column.SSCC);
            sbWhereClause.Append(" FROM ");
            sbWhereClause.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LMLU"));
            // The INNER JOIN drops link rows whose unit has no TORDENIA_LUID record.
            sbWhereClause.Append(" INNER JOIN ");
            sbWhereClause.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            sbWhereClause.Append(" ON ");
            sbWhereClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", TordeniaLuid.Column.InternalKey));
            sbWhereClause.Append(" = ");
            sbWhereClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LMLU", TordeniaLmlu.Column.LUID));
            sbWhereClause.Append(" WHERE ");
            sbWhereClause.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LMLU"));
            sbWhereClause.Append(".");
            sbWhereClause.Append(SqlCommandHelper.EscapeColumnName("MasterLUID"));
            sbWhereClause.Append(" IN ( ");
            sbWhereClause.Append(SqlCommandHelper.FormatAndEscapeColumnValue(masterLuids, cultureInfo));
            sbWhereClause.Append(" ) ");

            // With the flag set, only child units whose TORDENIA_LUID.LogisticCarrierCode is NULL
            // remain. Example: master 100 with child 101 (carrier set) and child 102 (no carrier)
            // returns both rows without the flag and only 102 with it.
            if (onlyGetLUIDWithoutLogCarrier)
            {
                sbWhereClause.Append(" AND ");
                sbWhereClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", TordeniaLuid.Column.LogisticCarrierCode));
                sbWhereClause.Append(" IS NULL ");
            }

            return sbWhereClause.ToString();
        }

        /// <summary>
        /// Walks TORDENIA_LMLU the other way: it keeps link rows whose LUID is subLuid, so
        /// MasterLUID gives the master or masters of that unit. The SSCC is joined on LMLU.LUID, so
        /// it is the sub unit's SSCC, not the master's. Example: if 102 sits on 100, subLuid 102
        /// gives the row 100, 102, SSCC of 102. The three columns match GetLuidsOnMasterLuid in
        /// name and order.
        /// </summary>
        public static string GetMasterLuidOnLuid(int? subLuid, System.Globalization.CultureInfo cultureInfo)
        {
            var sbWhereClause = new StringBuilder();

            sbWhereClause.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(sbWhereClause, "TORDENIA_LMLU", TordeniaLmlu.Column.MasterLUID);
            sbWhereClause.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbWhereClause, "TORDENIA_LMLU", TordeniaLmlu.Column.LUID);
            sbWhereClause.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbWhereClause, "TORDENIA_LUID", TordeniaLuid.Column.SSCC);
            sbWhereClause.Append(" FROM ");
            sbWhereClause.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LMLU"));
            sbWhereClause.Append(" INNER JOIN ");
            sbWhereClause.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            sbWhereClause.Append(" ON ");
            sbWhereClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", TordeniaLuid.Column.InternalKey));
            sbWhereClause.Append(" = ");
            sbWhereClause.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LMLU", TordeniaLmlu.Column.LUID));
            sbWhereClause.Append(" WHERE ");
            sbWhereClause.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LMLU"));
            sbWhereClause.Append(".");
            sbWhereClause.Append(SqlCommandHelper.EscapeColumnName("LUID"));
            sbWhereClause.Append(" IN ( ");
            sbWhereClause.Append(SqlCommandHelper.FormatAndEscapeColumnValue(subLuid, cultureInfo));
            sbWhereClause.Append(" ) ");

            return sbWhereClause.ToString();
        }
    }

    // Names of the tables and columns the queries above are built from.
    file static class TordeniaItwl
    {
        /// <summary>
        /// The file modifier limits these classes to this source file, so other parts of the
        /// partial SboCommands class cannot use them. DefaultLocationZone has no constant here and
        /// is written as a literal in the queries above.
        /// </summary>
        public static class Column
        {
            public const string InternalKey = "InternalKey";
            public const string ItemCode = "ItemCode";
            public const string TordeniaWhsCode = "TordeniaWhsCode";
        }
        public const string TableName = "TORDENIA_ITWL";
    }
    /// <summary>
    /// AliasColumn supplies the AS names used by
    /// GetAllBatchAttributeInfoForItemCodeAndBatchAttribute. Each alias equals its column name, so
    /// editing one set without the other changes the column names a result reader sees.
    /// </summary>
    file static class TordeniaIbat
    {
        public static class AliasColumn
        {
            public const string BatchAttributeCode = "BatchAttributeCode";
            public const string InternalKey = "InternalKey";
            public const string ItemCode = "ItemCode";
            public const string ValueEntryOption = "ValueEntryOption";
        }
        public static class Column
        {
            public const string BatchAttributeCode = "BatchAttributeCode";
            public const string InternalKey = "InternalKey";
            public const string ItemCode = "ItemCode";
            public const string ValueEntryOption = "ValueEntryOption";
        }
        public const string TableName = "TORDENIA_IBAT";
    }
    /// <summary>
    /// BaseEntry, BaseLine and BaseType point at the source line in RDR1, INV1 or WTQ1. DocEntry
    /// and LineNum are what TORDENIA_PLLI's BaseEntry and BaseLine join to.
    /// </summary>
    file static class TordeniaPlpl
    {
        public static class Column
        {
            public const string BaseEntry = "BaseEntry";
            public const string BaseLine = "BaseLine";
            public const string BaseType = "BaseType";
            public const string DocEntry = "DocEntry";
            public const string LineNum = "LineNum";
        }
        public const string TableName = "TORDENIA_PLPL";
    }
    /// <summary>
    /// DocEntry, LineNum and ItemCode are the filters of the line-info query. BaseEntry and
    /// BaseLine link each line to TORDENIA_PLPL.
    /// </summary>
    file static class TordeniaPlli
    {
        public static class Column
        {
            public const string BaseEntry = "BaseEntry";
            public const string BaseLine = "BaseLine";
            public const string DocEntry = "DocEntry";
            public const string ItemCode = "ItemCode";
            public const string LineNum = "LineNum";
        }
        public const string TableName = "TORDENIA_PLLI";
    }
    /// <summary>
    /// There is no TableName constant here, so the queries write TORDENIA_LMLU directly. LUID is
    /// the nested unit and MasterLUID the unit it sits on.
    /// </summary>
    file static class TordeniaLmlu
    {
        public static class Column
        {
            public const string LUID = "LUID";
            public const string MasterLUID = "MasterLUID";
        }
    }
    /// <summary>
    /// InternalKey is the key that TORDENIA_LMLU.LUID joins to. LogisticCarrierCode drives the
    /// optional IS NULL filter, and SSCC is the value both unit queries return.
    /// </summary>
    file static class TordeniaLuid
    {
        public static class Column
        {
            public const string InternalKey = "InternalKey";
            public const string LogisticCarrierCode = "LogisticCarrierCode";
            public const string SSCC = "SSCC";
        }
    }
    /// <summary>
    /// Only GroupBy is needed, for the highest-value query at the top of the file.
    /// </summary>
    file static class TordeniaAsnd
    {
        public static class Column
        {
            public const string GroupBy = "GroupBy";
        }
        public const string TableName = "TORDENIA_ASND";
    }
}
