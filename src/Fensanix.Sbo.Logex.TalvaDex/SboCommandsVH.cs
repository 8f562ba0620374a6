/*
 * Builds SQL SELECT statements as strings for address, delivery, invoice, item, VAT and
 * inactive-item lookups. None of the methods runs a query or keeps state, so callers execute the
 * returned text themselves. Table and column names pass through the SqlCommandHelper escape
 * methods. Literal values pass through FormatAndEscapeColumnValue with a database culture and are
 * written into the text rather than bound as parameters. Some methods build on a plain
 * StringBuilder and others on the builder from DbTool.GetQueryBuilder. Two of them delegate part
 * of their WHERE clause to helpers on SboCommands in the Data namespace.
 */
using System.Text;
using System;
using System.Data.SqlClient;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System.Globalization;

namespace Fensanix.Sbo.Logex.TalvaDex
{
    /// <summary>
    /// Static and stateless; the class is public but each builder method is internal, so only this
    /// assembly can call them.
    /// </summary>
    public static class SboCommandsVH
    {
        /// <summary>
        /// Returns CRD1 address columns joined to OCRD on CardCode, so each row also carries the
        /// partner's CardName. Each of cardCode, addressType and gln is an optional filter, and
        /// null or empty skips it. Example: cardCode "C1" and gln "X" give WHERE CRD1.CardCode =
        /// 'C1' AND CRD1.GlblLocNum = 'X', with no AdresType test. When all three are empty there
        /// is no WHERE clause and every joined address is returned.
        /// </summary>
        internal static string GetQueryGetAddresses(string cardCode, string addressType, string gln, CultureInfo dbCultureInfo)
        {
            StringBuilder queryBld = new StringBuilder();
            queryBld.Append("SELECT ");

            queryBld.AddTableColumnNameWithAs("CRD1", "Address", "Address");
            queryBld.Append(", ");
            queryBld.AddTableColumnNameWithAs("CRD1", "City", "City");
            queryBld.Append(", ");
            queryBld.AddTableColumnNameWithAs("CRD1", "Street", "Street");
            queryBld.Append(", ");
            queryBld.AddTableColumnNameWithAs("CRD1", "ZipCode", "ZipCode");
            queryBld.Append(", ");
            queryBld.AddTableColumnNameWithAs("CRD1", "Country", "Country");
            queryBld.Append(", ");
            queryBld.AddTableColumnNameWithAs("CRD1", "CardCode", "CardCode");
            queryBld.Append(", ");

            queryBld.AddTableColumnNameWithAs("OCRD", "CardName", "CardName");

            queryBld.Append(" FROM ");
            queryBld.Append(SqlCommandHelper.EscapeTableName("CRD1"));

            // INNER JOIN drops any CRD1 row whose CardCode has no matching OCRD row.
            queryBld.Append(" INNER JOIN ");
            queryBld.Append(SqlCommandHelper.EscapeTableName("OCRD"));

            queryBld.Append(" ON ");
            queryBld.AddTableColumnName("OCRD", "CardCode");
            queryBld.Append(" = ");
            queryBld.AddTableColumnName("CRD1", "CardCode");
            // joinWord starts as WHERE and becomes AND once a filter is written. This lets the
            // filters appear in any combination without a missing or doubled keyword.
            String joinWord = " WHERE ";

            if (!String.IsNullOrEmpty(cardCode))
            {
                queryBld.Append(joinWord);
                queryBld.AddTableColumnName("CRD1", "CardCode");
                queryBld.Append(" = ");
                queryBld.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbCultureInfo));

                joinWord = " AND ";
            }

            if (!String.IsNullOrEmpty(addressType))
            {
                queryBld.Append(joinWord);
                queryBld.AddTableColumnName("CRD1", "AdresType");
                queryBld.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(addressType, dbCultureInfo));

                joinWord = " AND ";
            }

            if (!String.IsNullOrEmpty(gln))
            {
                queryBld.Append(joinWord);
                queryBld.AddTableColumnName("CRD1", "GlblLocNum");
                queryBld.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(gln, dbCultureInfo));

                joinWord = " AND ";
            }

            return queryBld.ToString();
        }

        /// <summary>
        /// Builds a query over one ODLN document, selected by docEntry, for partners flagged for
        /// EDI. It reads the document's LicTradNum, the partner's GlblLocNum, the LicTradNum of the
        /// document's ship-to and bill-to addresses, and the GlbLocNumS/GlbLocNumB values from
        /// DLN12. The caller chooses the result column names for the two address LicTradNum values
        /// and must read them back under those names.
        /// </summary>
        internal static string GetSalesDeliveryInfo(int docEntry, string columnNameShipToLicTradNum, string columnNameBillToLicTradNum, CultureInfo dbCultureInfo)
        {
            StringBuilder queryBuilder = new StringBuilder();

            // The two aliases let CRD1 be joined twice, once as the ship-to address and once as
            // the bill-to address, without the column references colliding.
            const string crd1ShipToTable = "CRD1_ShipTo";
            const string crd1BillToTable = "CRD1_BillTo";

            queryBuilder.Append("SELECT ");

            queryBuilder.AddTableColumnNameWithAs("ODLN", "LicTradNum", "LicTradNum");
            queryBuilder.Append(", ");

            queryBuilder.AddTableColumnNameWithAs("OCRD", "GlblLocNum", "GlblLocNum");
            queryBuilder.Append(", ");

            queryBuilder.AddTableColumnNameWithAs(crd1ShipToTable, "LicTradNum", columnNameShipToLicTradNum);
            queryBuilder.Append(", ");

            queryBuilder.AddTableColumnNameWithAs(crd1BillToTable, "LicTradNum", columnNameBillToLicTradNum);
            queryBuilder.Append(", ");

            queryBuilder.AddTableColumnNameWithAs("DLN12", "GlbLocNumS", "GlbLocNumS");
            queryBuilder.Append(", ");

            queryBuilder.AddTableColumnNameWithAs("DLN12", "GlbLocNumB", "GlbLocNumB");

            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("ODLN"));

            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OCRD"));

            queryBuilder.Append(" ON ");
            queryBuilder.AddTableColumnName("OCRD", "CardCode");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("ODLN", "CardCode");


            // INNER JOIN means no row comes back when DLN12 has no row for the document, even if
            // the document and partner match.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("DLN12"));

            queryBuilder.Append(" ON ");
            queryBuilder.AddTableColumnName("DLN12", "DocEntry");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("ODLN", "DocEntry");


            // LEFT JOIN keeps the row when ShipToCode matches no address, and the ship-to
            // LicTradNum is then NULL. The match needs address name, partner code and type 'S'
            // together, so only the partner's own ship-to entry with that name can be picked.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("CRD1"));
            queryBuilder.Append(" AS ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(crd1ShipToTable));

            queryBuilder.Append(" ON ");
            queryBuilder.AddTableColumnName(crd1ShipToTable, "Address");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("ODLN", "ShipToCode");
            queryBuilder.Append(" AND ");
            queryBuilder.AddTableColumnName(crd1ShipToTable, "CardCode");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("ODLN", "CardCode");
            queryBuilder.Append(" AND ");
            queryBuilder.AddTableColumnName(crd1ShipToTable, "AdresType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", dbCultureInfo));


            // Same as the ship-to join, but matched on PayToCode and address type 'B'.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("CRD1"));
            queryBuilder.Append(" AS ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(crd1BillToTable));

            queryBuilder.Append(" ON ");
            queryBuilder.AddTableColumnName(crd1BillToTable, "Address");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("ODLN", "PayToCode");
            queryBuilder.Append(" AND ");
            queryBuilder.AddTableColumnName(crd1BillToTable, "CardCode");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("ODLN", "CardCode");
            queryBuilder.Append(" AND ");
            queryBuilder.AddTableColumnName(crd1BillToTable, "AdresType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("B", dbCultureInfo));


            // docEntry goes through the same value formatter as the string literals, using the
            // database culture.
            queryBuilder.Append(" WHERE ");

            queryBuilder.AddTableColumnName("ODLN", "DocEntry");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));

            queryBuilder.Append(" AND ");

            // Only partners with U_TORDENIA_VH_EDI = 'Y' produce a row. For any other partner the
            // result set is empty.
            queryBuilder.AddTableColumnName("OCRD", "U_TORDENIA_VH_EDI");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));

            return queryBuilder.ToString();
        }
        /// <summary>
        /// Same shape as GetSalesDeliveryInfo but over OINV and INV12. The one difference is that
        /// GlblLocNum is taken from the joined addresses, not from OCRD.
        /// </summary>
        internal static string GetSalesInvoiceInfo(int docEntry, string columnNameShipToLicTradNum, string columnNameBillToLicTradNum, CultureInfo dbCultureInfo)
        {
            StringBuilder queryBuilder = new StringBuilder();

            const string crd1ShipToTable = "CRD1_ShipTo";
            const string crd1BillToTable = "CRD1_BillTo";

            queryBuilder.Append("SELECT ");

            queryBuilder.AddTableColumnNameWithAs("OINV", "LicTradNum", "LicTradNum");
            
            // COALESCE uses the ship-to address's GlblLocNum and falls back to the bill-to one.
            // Example: ship-to NULL and bill-to "X" gives "X". The result is NULL only when both
            // values are NULL or neither address join found a row.
            queryBuilder.AppendFormat(", COALESCE({0},{1}) as {2} ", SqlCommandHelper.EscapeTableColumnName(crd1ShipToTable, "GlblLocNum"), SqlCommandHelper.EscapeTableColumnName(crd1BillToTable, "GlblLocNum"), SqlCommandHelper.EscapeColumnName("GlblLocNum"));
            queryBuilder.Append(", ");

            queryBuilder.AddTableColumnNameWithAs(crd1ShipToTable, "LicTradNum", columnNameShipToLicTradNum);
            queryBuilder.Append(", ");

            queryBuilder.AddTableColumnNameWithAs(crd1BillToTable, "LicTradNum", columnNameBillToLicTradNum);
            queryBuilder.Append(", ");

            queryBuilder.AddTableColumnNameWithAs("INV12", "GlbLocNumS", "GlbLocNumS");
            queryBuilder.Append(", ");

            queryBuilder.AddTableColumnNameWithAs("INV12", "GlbLocNumB", "GlbLocNumB");

            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OINV"));

            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OCRD"));

            queryBuilder.Append(" ON ");
            queryBuilder.AddTableColumnName("OCRD", "CardCode");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("OINV", "CardCode");


            // INNER JOIN means no row comes back when INV12 has no row for the invoice.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("INV12"));

            queryBuilder.Append(" ON ");
            queryBuilder.AddTableColumnName("INV12", "DocEntry");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("OINV", "DocEntry");


            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("CRD1"));
            queryBuilder.Append(" AS ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(crd1ShipToTable));

            queryBuilder.Append(" ON ");
            queryBuilder.AddTableColumnName(crd1ShipToTable, "Address");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("OINV", "ShipToCode");
            queryBuilder.Append(" AND ");
            queryBuilder.AddTableColumnName(crd1ShipToTable, "CardCode");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("OINV", "CardCode");
            queryBuilder.Append(" AND ");
            queryBuilder.AddTableColumnName(crd1ShipToTable, "AdresType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", dbCultureInfo));


            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("CRD1"));
            queryBuilder.Append(" AS ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(crd1BillToTable));

            queryBuilder.Append(" ON ");
            queryBuilder.AddTableColumnName(crd1BillToTable, "Address");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("OINV", "PayToCode");
            queryBuilder.Append(" AND ");
            queryBuilder.AddTableColumnName(crd1BillToTable, "CardCode");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("OINV", "CardCode");
            queryBuilder.Append(" AND ");
            queryBuilder.AddTableColumnName(crd1BillToTable, "AdresType");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("B", dbCultureInfo));


            queryBuilder.Append(" WHERE ");

            queryBuilder.AddTableColumnName("OINV", "DocEntry");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));

            queryBuilder.Append(" AND ");

            // Only partners with U_TORDENIA_VH_EDI = 'Y' produce a row. For other partners the result
            // set is empty.
            queryBuilder.AddTableColumnName("OCRD", "U_TORDENIA_VH_EDI");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns ItemCode and ItemName from OITM plus OBCD.UomEntry, for items matched by barcode
        /// and optionally also by gtin. The barcode tests sit in the LEFT JOIN condition, so
        /// UomEntry is NULL for an item that passes the WHERE part without an OBCD row carrying
        /// that code. The WHERE part itself comes from
        /// SboCommands.AddWhereClauseSearchForBarcodePackagingType, once per code.
        /// </summary>
        internal static string GetItemCodeFromBarcode(string barcode, string gtin, DbTool dbTool)
        {
            var queryBld = dbTool.GetQueryBuilder();

            queryBld.Append("SELECT ");

            queryBld.AddTableColumnNameWithAs("OITM", "ItemCode", "ItemCode");
            queryBld.Append(", ");

            queryBld.AddTableColumnNameWithAs("OITM", "ItemName", "ItemName");
            queryBld.Append(", ");

            queryBld.AddTableColumnNameWithAs("OBCD", "UomEntry", "UomEntry");

            queryBld.Append(" FROM ");
            queryBld.Append(SqlCommandHelper.EscapeTableName("OITM"));

            queryBld.Append(" LEFT JOIN ");
            queryBld.Append(SqlCommandHelper.EscapeTableName("OBCD"));

            queryBld.Append(" ON ");
            queryBld.AddTableColumnName("OITM", "ItemCode");
            queryBld.Append(" = ");
            queryBld.AddTableColumnName("OBCD", "ItemCode");
            // The parenthesis keeps the optional gtin OR inside the join condition. Without it,
            // AND binds tighter than OR, and an OBCD row with the gtin code would join to every
            // OITM row.
            queryBld.Append(" AND (");
            queryBld.AddTableColumnName("OBCD", "BcdCode");
            queryBld.Append(" = ");
            queryBld.Append(SqlCommandHelper.FormatAndEscapeColumnValue(barcode, dbTool.CultureInfo));

            // A null or empty gtin leaves only the barcode test, both here and in the WHERE part
            // below.
            if (!String.IsNullOrEmpty(gtin))
            {
                queryBld.Append(" OR ");
                queryBld.AddTableColumnName("OBCD", "BcdCode");
                queryBld.Append(" = ");
                queryBld.Append(SqlCommandHelper.FormatAndEscapeColumnValue(gtin, dbTool.CultureInfo));
            }
            queryBld.Append(" ) ");

            queryBld.Append(" WHERE ");
            // Opens two parentheses: the outer one wraps the whole filter and the inner one wraps
            // the barcode clause. With a gtin, ") OR (" closes the barcode clause and opens the
            // gtin clause. In either case the closing " )) " balances both.
            queryBld.Append("  (( ");
            Fensanix.Sbo.Logex.Data.SboCommands.AddWhereClauseSearchForBarcodePackagingType(queryBld, barcode);

            if (!String.IsNullOrEmpty(gtin))
            {
                queryBld.Append(" ) OR ( ");
                Fensanix.Sbo.Logex.Data.SboCommands.AddWhereClauseSearchForBarcodePackagingType(queryBld, gtin);
            }
            queryBld.Append(" )) ");

            return queryBld.ToString();
        }

        /// <summary>
        /// Finds OITM items through OSCN rows whose Substitute equals supplierItemCode for the
        /// partner cardCode. Although the join is written as LEFT JOIN, the WHERE tests on OSCN
        /// columns remove items without a matching OSCN row, so only matched items are returned.
        /// </summary>
        internal static string GetItemCodeFromSupplierItemCode(string supplierItemCode, string cardCode, DbTool dbTool)
        {
            var queryBld = dbTool.GetQueryBuilder();

            queryBld.Append("SELECT ");

            queryBld.AddTableColumnNameWithAs("OITM", "ItemCode", "ItemCode");
            queryBld.Append(", ");

            queryBld.AddTableColumnNameWithAs("OITM", "ItemName", "ItemName");

            queryBld.Append(" FROM ");
            queryBld.Append(SqlCommandHelper.EscapeTableName("OITM"));

            queryBld.Append(" LEFT JOIN ");
            queryBld.Append(SqlCommandHelper.EscapeTableName("OSCN"));

            queryBld.Append(" ON ");
            queryBld.AddTableColumnName("OSCN", "ItemCode");
            queryBld.Append(" = ");
            queryBld.AddTableColumnName("OITM", "ItemCode");

            queryBld.Append(" WHERE ");
            queryBld.AddTableColumnName("OSCN", "Substitute");
            queryBld.Append(" = ");
            queryBld.Append(SqlCommandHelper.FormatAndEscapeColumnValue(supplierItemCode, dbTool.CultureInfo));

            queryBld.Append(" AND ");
            queryBld.AddTableColumnName("OSCN", "CardCode");
            queryBld.Append(" = ");
            queryBld.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbTool.CultureInfo));
           
            return queryBld.ToString();
        }

        /// <summary>
        /// Groups B1_VatView rows for one source document, identified by objType and docEntry, into
        /// one row per VatPercent. Each row holds the summed vatsumsc and basesumsc. The alias
        /// passed as columnNameVAT_SUM receives the VAT sum, and the alias passed as
        /// columnNameVAT_AMOUNT receives the base sum. Example: two 21% lines with VAT 10 and 5 on
        /// bases 50 and 25 give one row: 21, 15, 75.
        /// </summary>
        internal static string GetVAT(int docEntry, string objType, string columnNameVAT, string columnNameVAT_SUM, string columnNameVAT_AMOUNT, CultureInfo dbCultureInfo)
        {
            StringBuilder queryBuilder = new StringBuilder();

            queryBuilder.AppendFormat("SELECT VatPercent AS {0},sum(vatsumsc) AS {1}, sum(basesumsc) AS {2} from B1_VatView where SrcObjType = {3} and SrcObjAbs = {4} group by VatPercent ",
                                       SqlCommandHelper.EscapeColumnName(columnNameVAT)
                                       , SqlCommandHelper.EscapeColumnName(columnNameVAT_SUM)
                                       , SqlCommandHelper.EscapeColumnName(columnNameVAT_AMOUNT)
                                       , SqlCommandHelper.FormatAndEscapeColumnValue(objType, dbCultureInfo)
                                       , SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo)
            );

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns exactly one row with a frozenFor column, because COUNT without GROUP BY always
        /// yields one row. The value is 'N' when at least one OITM row with itemCode passes the
        /// frozen-item filter, and 'Y' otherwise. 'Y' is also returned when itemCode does not exist
        /// at all.
        /// </summary>
        internal static string GetQueryIsItemInactive(string itemCode, DbTool dbTool, CultureInfo dbCultureInfo)
        {
            var queryBld = dbTool.GetQueryBuilder();

            queryBld.AppendFormat("SELECT CASE WHEN COUNT({0}) > 0 THEN {1} " +
                                    "ELSE {2} " +
                                    "END AS {3} ",
                                    SqlCommandHelper.EscapeTableColumnName("OITM", "ItemCode"),
                                    SqlCommandHelper.FormatAndEscapeColumnValue("N", dbCultureInfo),
                                    SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo),
                                    SqlCommandHelper.EscapeColumnName("frozenFor"));

            queryBld.Append("FROM ");
            queryBld.Append(SqlCommandHelper.EscapeTableName("OITM"));
            queryBld.Append("WHERE ");
            queryBld.Append(SqlCommandHelper.EscapeTableColumnName("OITM", "ItemCode"));
            queryBld.Append(" = ");
            queryBld.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));

            // Passes "AND" as the connector, so the frozen-item conditions are appended after the
            // ItemCode test, which must already be in place.
            Fensanix.Sbo.Logex.Data.SboCommands.GetFrozenItemFilterSQLWherePart(queryBld, "AND");

            return queryBld.ToString();
        }

   }
}
