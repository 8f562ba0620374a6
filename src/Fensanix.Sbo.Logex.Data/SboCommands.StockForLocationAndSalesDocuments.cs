/*
 * Builds SQL SELECT statements as strings for a caller to run. They cover stock against configured
 * maximums per Seveso class and per storage location, location image rows, started production
 * orders, released-batch lookups, business partner addresses, and document numbers of sales
 * documents and shipping headers. Each method is static, keeps no state and assembles its SQL
 * piece by piece, using SqlCommandHelper for escaped identifiers and values. The two methods that
 * take a DbTool get a DbQueryBuilder from it for database-specific tokens such as IFNULL and the
 * NOLOCK hint; the rest use a plain StringBuilder and format values with the culture they are
 * given, or the invariant culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns one row per Seveso class with its summed stock and its maximum. The INNER JOIN
        /// drops classes that no managed item points to, so a class with no items does not appear
        /// at all. Example: a class whose two items have TORDENIA_INVT rows of 5 and 3, and none,
        /// gives SUM 8, because SUM ignores the null from the unmatched LEFT JOIN row.
        /// </summary>
        public static string GetQueryGetMaxQuantityForSeveso(DbTool dbTool)
        {
            // The query builder comes from dbTool because this query needs its dialect tokens,
            // IFNULL and WITH_NOLOCK; a plain StringBuilder has no such members.
            DbQueryBuilder sb = dbTool.GetQueryBuilder(false);
            sb.Append("SELECT ");
            // The alias contains a space and is escaped by the helper; the ORDER BY at the end
            // refers to this same alias.
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "@TORDENIA_SEVE", "Code", "Seveso Class");
            // IFNULL on the outside turns the SUM into 0 for a class whose items have no TORDENIA_INVT
            // rows; the LEFT JOIN keeps such items, with a null quantity.
            sb.Append(", ", sb.IFNULL, "( SUM(");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "Quantity");
            sb.Append("),0) AS ");
            sb.Append(SqlCommandHelper.EscapeColumnName("Quantity On Stock"));
            // A class with no U_TORDENIA_MQTY value reports a maximum of 0, so the result cannot
            // tell an unset maximum from a maximum of zero.
            sb.Append(", ", sb.IFNULL, "(");
            SqlCommandHelper.AddTableColumnName(sb, "@TORDENIA_SEVE", "U_TORDENIA_MQTY");
            sb.Append(", 0) AS ");
            sb.Append(SqlCommandHelper.EscapeColumnName("Maximum Quantity"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_SEVE"));
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The lock hint is appended only after the item table, so the class and inventory
            // tables are read without it.
            sb.Append(sb.WITH_NOLOCK);
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "@TORDENIA_SEVE", "Code");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_SEVE");
            sb.Append(" LEFT JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "ItemCode");
            sb.Append(" GROUP BY ");
            // U_TORDENIA_MQTY is in the GROUP BY so it can be selected without an aggregate; grouping
            // by Code already gives one row per class.
            SqlCommandHelper.AddTableColumnName(sb, "@TORDENIA_SEVE", "U_TORDENIA_MQTY");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "@TORDENIA_SEVE", "Code");
            sb.Append(" ORDER BY ");
            // Sorting uses the escaped alias rather than the column, so it must be written exactly
            // as the alias in the SELECT list.
            sb.Append(SqlCommandHelper.EscapeColumnName("Seveso Class"));
            return sb.ToString();
        }
        /// <summary>
        /// Returns every location image row with no filter. Sorting IsBackground descending puts
        /// rows with the higher flag value first. Rows that share a flag value come back in no
        /// defined order. No values are formatted, so no culture is needed.
        /// </summary>
        public static string GetAllLocationImages()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOIM", "InternalKey");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOIM", "LocationCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOIM", "ImagePath");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOIM", "LocationImageType");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOIM", "X");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOIM", "Y");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOIM", "Height");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOIM", "Width");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOIM", "OriginalHeight");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOIM", "OriginalWidth");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOIM", "IsBackground");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LOIM"));
            sb.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_LOIM", "IsBackground");
            sb.Append(" DESC ");
            return sb.ToString();
        }
        /// <summary>
        /// Returns the orders for one production line that have Status 'R' and U_TORDENIA_PRST 'S',
        /// earliest due date first.
        /// </summary>
        public static string GetStartedProductionOrders(string productionLineCode)
        {
            // A plain StringBuilder is enough here because the query uses no dialect-specific
            // token.
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sb, "OWOR", "DocEntry");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "OWOR", "DocNum");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "OWOR", "ItemCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "OWOR", "PlannedQty");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("OWOR"));
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "OWOR", "U_TORDENIA_PLCD");
            sb.Append(" = ");
            // No culture is passed in, so the line code and the two fixed status literals below
            // are formatted with the invariant culture.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionLineCode, CultureInfo.InvariantCulture));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "OWOR", "Status");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("R", CultureInfo.InvariantCulture));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "OWOR", "U_TORDENIA_PRST");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", CultureInfo.InvariantCulture));
            sb.Append(" ORDER BY ");
            // Orders with the same DueDate have no defined order between them.
            SqlCommandHelper.AddTableColumnName(sb, "OWOR", "DueDate");
            return sb.ToString();
        }


        /// <summary>
        /// Returns stock totals for one storage location, together with that location's
        /// MaximumQuantity. Quantity is summed as is, so it is null only if every Quantity is null.
        /// QuantityUom2 is wrapped in IFNULL per row, so its sum is 0 rather than null. The CASE
        /// column records whether the raw QuantityUom2 sum was null.
        /// </summary>
        public static string GetQueryGetStockForLocation(string locationCode, DbTool dbTool)
        {
            // The builder is taken from dbTool for the IFNULL token and for the culture used to
            // format locationCode.
            DbQueryBuilder sb = dbTool.GetQueryBuilder(false);

            sb.Append("SELECT SUM (");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "Quantity");
            sb.Append(") AS ");
            sb.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
            sb.Append(", SUM (");

            // for HANA we need to check null value first
            sb.Append(sb.IFNULL + "(");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "QuantityUom2");
            sb.Append(", 0)");

            sb.Append(") AS ");
            sb.Append(SqlCommandHelper.EscapeColumnName("QuantityUom2"));
            sb.Append(", ");
            // Example: QuantityUom2 values null and null give a QuantityUom2 column of 0 and a
            // null-check column of 1. Values 2 and null give 2 and 0. The flag therefore separates
            // "no second unit recorded" from a real zero.
            sb.Append("CASE WHEN (");
            sb.Append(" SUM (");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "QuantityUom2");
            sb.Append(") IS NULL) THEN ");
            // The flag values are appended as integer literals, not as escaped strings.
            sb.Append(1);
            sb.Append(" ELSE ");
            sb.Append(0);
            sb.Append(" END AS ");
            // The alias comes from SboRecordsetHelper instead of being written out, so it matches
            // whatever that helper returns for QuantityUom2.
            sb.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("QuantityUom2")));
            sb.Append(", ");
            // Adds MaximumQuantity together with its companion null-check column, matching the
            // pattern of the QuantityUom2 columns above; the LEFT JOIN means it is null when the
            // location has no TORDENIA_OSSL row.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sb, "TORDENIA_OSSL", "MaximumQuantity", "MaximumQuantity");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            sb.Append(" LEFT JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "StorLocCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "Code");
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVT", "StorLocCode");
            sb.Append(" = ");
            // Unlike GetStartedProductionOrders, the value is formatted with the database culture
            // that dbTool carries.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbTool.CultureInfo));
            sb.Append(" GROUP BY ");
            // Grouping only by MaximumQuantity gives one row for the location, because every
            // inventory row is filtered to a single StorLocCode and joins the same TORDENIA_OSSL row.
            // With no inventory rows at the location the query returns no row at all, not a row of
            // zeros.
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "MaximumQuantity");

            return sb.ToString();
        }


        /// <summary>
        /// Generates Query for getting Released batches
        /// </summary>
        /// <param name="releasedQualityStatusCode">Quality Status for Released batches</param>
        /// <param name="batchNumber">Batch Number for Released batches</param>
        /// <param name="itemCode">Item Code for Released batches</param>
        /// <param name="dbCultureInfo">Culture info for convert IFormattable field values to SQL Query</param>
        /// <returns>Query to get released batches</returns>
        internal static string GetQueryGetReleasedBatch(string releasedQualityStatusCode,
                                                        string batchNumber,
                                                        string itemCode,
                                                        CultureInfo dbCultureInfo)
        {
            // The only column selected is QualityStatusCode, which the WHERE forces to equal
            // releasedQualityStatusCode. A row therefore shows only that the batch of the item has
            // that status, and an empty result means it does not. Several TORDENIA_INVD rows can
            // match, so more than one row can come back.
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVD", "QualityStatusCode");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            // This is a LEFT JOIN, but the WHERE on TORDENIA_ITRI.BatchNumber rejects rows that have no
            // match, so in practice it acts as an inner join.
            sb.Append(" LEFT JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVD", "ItemTransactionalInfoKey");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ITRI", "InternalKey");

            #region WHERE conditions

            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVD", "ItemCode");
            sb.Append(" = ");
            // All three filter values are escaped and formatted with dbCultureInfo; none is
            // optional.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INVD", "QualityStatusCode");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(releasedQualityStatusCode, dbCultureInfo));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_ITRI", "BatchNumber");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchNumber, dbCultureInfo));

            #endregion

            return sb.ToString();
        }

        /// <summary>
        /// Generates Query for getting addresses
        /// </summary>
        /// <param name="cardCode">card code for getting addresses</param>
        /// <param name="addressType">type for filtering</param>
        /// <param name="address">address field for filtering</param>
        /// <param name="dbCultureInfo">Culture info for convert IFormattable field values to SQL Query</param>
        /// <returns>Query to get addresses</returns>
        internal static string GetQueryGetAddresses(string cardCode,
                                                    string addressType,
                                                    string address,
                                                    CultureInfo dbCultureInfo)
        {
            // Every column is aliased to its own name, so the result columns carry the CRD1 names
            // whatever the helper would otherwise produce.
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "Address", "Address");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "City", "City");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "Street", "Street");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "ZipCode", "ZipCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "Country", "Country");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "Address2", "Address2");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "Address3", "Address3");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "AdresType", "AdresType");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "Block", "Block");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "Building", "Building");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "County", "County");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "GlblLocNum", "GlblLocNum");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "State", "State");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "CRD1", "StreetNo", "StreetNo");

            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("CRD1"));

            #region WHERE conditions

            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "CRD1", "CardCode");
            sb.Append(" = ");
            // The CardCode filter is always applied, even when cardCode is empty.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbCultureInfo));

            // addressType and address only narrow the query when they are non-null and non-empty.
            // Example: cardCode "C1" with addressType "S" and address null filters on CardCode and
            // AdresType only, returning every address of that type.
            if (!String.IsNullOrEmpty(addressType))
            {
                sb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sb, "CRD1", "AdresType");
                // The escaped value is inserted as a format argument, and argument text is not
                // parsed for braces, so braces in the value cannot break AppendFormat.
                sb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(addressType, dbCultureInfo));
            }
            if (!String.IsNullOrEmpty(address))
            {
                sb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sb, "CRD1", "Address");
                sb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(address, dbCultureInfo));
            }
            #endregion

            return sb.ToString();
        }

        /// <summary>
        /// Generic form of the four fixed-table DocNum queries below. sboTableName is used both as
        /// the table and as the column qualifier. DocNum is not aliased here, unlike in those
        /// methods.
        /// </summary>
        internal static string GetDocNumFromSboDocument(string sboTableName, int docEntry, CultureInfo dbCultureInfo)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sb, sboTableName, "DocNum");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName(sboTableName));
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, sboTableName, "DocEntry");
            sb.Append(" = ");
            // docEntry is an int, so dbCultureInfo only affects how the number is formatted.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));

            return sb.ToString();
        }

        /// <param name="docEntry">ODLN.DocEntry</param>
        internal static string GetQueryGetSalesDelivery(int docEntry, CultureInfo dbCultureInfo)
        {
            // Same shape as the credit note, return and invoice queries below; only the table
            // differs. One row is returned for each ODLN row with this DocEntry.
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ODLN", "DocNum", "DocNum");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("ODLN"));
            
            #region WHERE conditions

            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "ODLN", "DocEntry");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));

            #endregion

            return sb.ToString();
        }

        /// <param name="docEntry">ORIN.DocEntry</param>
        internal static string GetQueryGetSalesCreditNote(int docEntry, CultureInfo dbCultureInfo)
        {
            // Same shape as GetQueryGetSalesDelivery, against ORIN.
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ORIN", "DocNum", "DocNum");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("ORIN"));

            #region WHERE conditions

            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "ORIN", "DocEntry");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));

            #endregion

            return sb.ToString();
        }

        /// <param name="docEntry">ORDN.DocEntry</param>
        internal static string GetQueryGetSalesReturn(int docEntry, CultureInfo dbCultureInfo)
        {
            // Same shape as GetQueryGetSalesDelivery, against ORDN.
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ORDN", "DocNum", "DocNum");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("ORDN"));

            #region WHERE conditions

            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "ORDN", "DocEntry");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));

            #endregion

            return sb.ToString();
        }

        /// <param name="docEntry">OINV.DocEntry</param>
        internal static string GetQueryGetSalesInvoice(int docEntry, CultureInfo dbCultureInfo)
        {
            // Same shape as GetQueryGetSalesDelivery, against OINV.
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OINV", "DocNum", "DocNum");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("OINV"));

            #region WHERE conditions

            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "OINV", "DocEntry");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));

            #endregion

            return sb.ToString();
        }

        /// <summary>
        /// Returns a shipping header with the code and name of its business partner. The INNER JOIN
        /// means a header whose CardCode has no OCRD row yields no row. Columns are not aliased,
        /// unlike the sales document queries.
        /// </summary>
        internal static string GetQueryGetSalesShippingHeader(int docEntry, CultureInfo dbCultureInfo)
        {
            StringBuilder sb = new StringBuilder();

            // This method qualifies columns through EscapeTableColumnName inside AppendFormat
            // rather than AddTableColumnName; both forms are used in this class.
            sb.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "DocEntry"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCRD", "CardCode"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OCRD", "CardName"));
            sb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "CreateDateTime"));
            // The \r\n breaks only split the SQL text into lines; they do not change what the
            // query returns.
            sb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_SSHH"));
            sb.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("OCRD"));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OCRD", "CardCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "CardCode"));
            // Only the DocEntry filter value is formatted with dbCultureInfo; everything else in
            // the query is fixed identifiers.
            sb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));

            return sb.ToString();
        }
    }
}
