/*
 * Builds SQL statement text for a set of lookups and updates, and returns the text without running
 * it. Most methods assemble the string with a StringBuilder. GetWhereClauseGetPickListProposals
 * and GetItemGroupCodesAndSalesWeightsInMG instead take a DbQueryBuilder from the DbTool they are
 * given. Table and column names go through the SqlCommandHelper escape methods. Literal values go
 * through FormatAndEscapeColumnValue with a culture, or through EscapeColumnValue for some
 * integers. The class keeps no state, so the methods are independent and can be called in any
 * order. The GetWhereClause methods return only a condition without the WHERE keyword, for the
 * caller to place into its own query.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;

using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Garritix.Data
{
    /// <summary>
    /// Static and without fields, so each result depends only on the arguments and on the
    /// SqlCommandHelper and DbTool calls.
    /// </summary>
    public static class SboCommands
    {
        /// <summary>
        /// Selects ItemCode from TORDENIA_W_GLIT and ItemName from the joined item table, keeping
        /// rows whose GlossaryCode equals the itemCode argument. Because of the INNER JOIN, a
        /// TORDENIA_W_GLIT row whose ItemCode has no match in TORDENIA_OITM_MANAGED_BY_TORDENIA is
        /// left out.
        /// </summary>
        public static string GetQueryGetAllItems(string itemCode, CultureInfo cultureInfo)
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("SELECT ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_W_GLIT", "ItemCode"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName"));
            cmd.Append(" \r\n FROM ");
            cmd.Append(SqlCommandHelper.EscapeTableName("TORDENIA_W_GLIT"));
            cmd.Append(" \r\n INNER JOIN ");
            cmd.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The join condition is written with AppendFormat, so both escaped names are placed
            // into one fragment with surrounding spaces. The other lines build the text piece by
            // piece.
            cmd.AppendFormat(" \r\n ON {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_W_GLIT", "ItemCode"));
            cmd.Append(" \r\n WHERE ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_W_GLIT", "GlossaryCode"));
            cmd.Append(" = ");
            // Null and empty input both fall through to the escaped empty string. This keeps the
            // text after " = " valid, and null never reaches the formatter from this method.
            if (!string.IsNullOrEmpty(itemCode))
            {
                cmd.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
            }
            else
            {
                cmd.Append(SqlCommandHelper.FormatAndEscapeColumnValue(string.Empty, cultureInfo));
            }

            return cmd.ToString();
        }

        /// <summary>
        /// Has the same shape as GetQueryGetAllItems, applied to business partners. It returns
        /// CardCode from TORDENIA_W_GLBP and CardName from OCRD, filtered on GlossaryCode equal to
        /// the cardCode argument.
        /// </summary>
        public static string GetQueryGetAllCustomers(string cardCode, CultureInfo cultureInfo)
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append("SELECT ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_W_GLBP", "CardCode"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("OCRD", "CardName"));
            cmd.Append(" \r\n FROM ");
            cmd.Append(SqlCommandHelper.EscapeTableName("TORDENIA_W_GLBP"));
            cmd.Append(" \r\n INNER JOIN ");
            cmd.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            cmd.AppendFormat(" \r\n ON {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("OCRD", "CardCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_W_GLBP", "CardCode"));
            cmd.Append(" \r\n WHERE ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_W_GLBP", "GlossaryCode"));
            cmd.Append(" = ");
            // As with items, a null or empty code is replaced by the escaped empty string, so the
            // comparison is always complete.
            if (!string.IsNullOrEmpty(cardCode))
            {
                cmd.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, cultureInfo));
            }
            else
            {
                cmd.Append(SqlCommandHelper.FormatAndEscapeColumnValue(string.Empty, cultureInfo));
            }

            return cmd.ToString();
        }

        /// <summary>
        /// Produces only "GlossaryCode = value", with an unqualified column name, so it binds to
        /// whichever table the caller's query reads. Unlike GetQueryGetAllItems, it has no null or
        /// empty guard: glossaryCode is handed to the formatter as it is.
        /// </summary>
        internal static string GetWhereClauseGetItems(string glossaryCode, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(255);
            sb.Append(SqlCommandHelper.EscapeColumnName("GlossaryCode"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(glossaryCode, cultureDatabase));
            return sb.ToString();
        }

        /// <summary>
        /// Builds text identical to GetWhereClauseGetItems. Only the caller decides which table the
        /// condition is applied to.
        /// </summary>
        internal static string GetWhereClauseGetBusinessPartners(string glossaryCode, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(255);
            sb.Append(SqlCommandHelper.EscapeColumnName("GlossaryCode"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(glossaryCode, cultureDatabase));
            return sb.ToString();
        }

        /// <summary>
        /// Renders a "DocEntry IN (...)" condition. The whole list is formatted by a single
        /// FormatAndEscapeColumnValue call using the culture that dbTool carries, not a separate
        /// culture argument.
        /// </summary>
        public static string GetWhereClauseGetPickListProposals(List<int> pickListProposalEntries, DbTool dbTool)
        {
            DbQueryBuilder where = dbTool.GetQueryBuilder(false);
            where.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            where.Append(" IN (");
            where.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListProposalEntries, dbTool.CultureInfo));
            where.Append(")");
            return where.ToString();        
        }   

        /// <summary>
        /// Returns Code values from TORDENIA_W_GLOS, optionally filtered by a LIKE pattern.
        /// </summary>
        public static string GetQueryFindGlossary(string glossaryCode, CultureInfo cultureDatabase)
        {
            StringBuilder cmd = new StringBuilder(255);
            cmd.Append("SELECT ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_W_GLOS", "Code"));
            cmd.Append(" FROM ");
            cmd.Append(SqlCommandHelper.EscapeTableName("TORDENIA_W_GLOS"));
            // A null or empty glossaryCode adds no WHERE clause at all, so the query returns every
            // glossary code.
            if (!string.IsNullOrEmpty(glossaryCode))
            {
                cmd.Append(" WHERE ");
                // Asterisks are turned into the SQL wildcard before escaping, so "AB*" becomes the
                // pattern AB%. Other characters pass through unchanged, so an underscore keeps its
                // single-character LIKE meaning.
                cmd.AppendFormat(" {0} LIKE {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_W_GLOS", "Code"), SqlCommandHelper.FormatAndEscapeColumnValue(glossaryCode.Replace('*', '%'), cultureDatabase));
            }
            return cmd.ToString();
        }

        /// <summary>
        /// Returns Code and Name of the docks that pass the filter below. cultureDatabase is used
        /// only to format the two 'Y' literals. There is no DISTINCT, so a dock matched by several
        /// active TORDENIA_OSSL rows with the same Code is listed once per row.
        /// </summary>
        public static string GetQueryGetAllSelectableDocks(CultureInfo cultureDatabase)
        {
            StringBuilder cmd = new StringBuilder(255);
            cmd.Append("SELECT ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSDO", "Code"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSDO", "Name"));
            cmd.Append(" FROM ");
            cmd.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSDO"));
            cmd.AppendFormat(" INNER JOIN {0} ON {1} = {2} ",
                SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSDO", "Code"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
            // A dock is listed only when it is flagged as an unloading dock and its matching
            // TORDENIA_OSSL row is active. An INNER JOIN means a dock without any TORDENIA_OSSL row never
            // appears.
            cmd.AppendFormat(" WHERE {0} = {1} AND {2} = {3} ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "IsActive"),
                SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSDO", "IsUnloadingDock"),
                SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase)
                );
            return cmd.ToString();
        }

        /// <summary>
        /// Lists each container number (U_ContNo) once for the shipment whose header U_ShipNo
        /// equals shipmentNumber. Lines reach the header through the DocEntry join.
        /// </summary>
        public static string GetQueryGetSelectableContainers(string shipmentNumber, bool onlyNotReceived, CultureInfo cultureDatabase)
        {
            StringBuilder cmd = new StringBuilder(255);
            cmd.Append("SELECT DISTINCT ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENTLINES", "U_ContNo"));
            cmd.Append(" FROM ");
            cmd.Append(SqlCommandHelper.EscapeTableName(@"@SHIPMENTLINES"));
            cmd.AppendFormat(" INNER JOIN {0} ON {1} = {2} ",
                SqlCommandHelper.EscapeTableName(@"@SHIPMENT"), 
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENTLINES", "DocEntry"), 
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENT", "DocEntry"));
            cmd.AppendFormat(" WHERE {0} = {1}  ",
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENT", "U_ShipNo"), 
                SqlCommandHelper.FormatAndEscapeColumnValue(shipmentNumber, cultureDatabase));


            // When set, a correlated NOT EXISTS drops every container that already has an OPDN row
            // with the same U_ContNo and the same U_ShipNo. The subquery refers to the outer
            // @SHIPMENTLINES row for the container number and repeats shipmentNumber as a literal.
            if (onlyNotReceived)
            {
                cmd.Append(" AND NOT EXISTS (");
                cmd.Append(" SELECT 1");
                cmd.Append(" FROM ");
                cmd.Append(SqlCommandHelper.EscapeTableName("OPDN"));
                cmd.AppendFormat(" WHERE {0} = {1} AND {2} = {3} ", 
                    SqlCommandHelper.EscapeTableColumnName("OPDN", "U_ContNo"),
                    SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENTLINES", "U_ContNo"), 
                    SqlCommandHelper.EscapeTableColumnName("OPDN", "U_ShipNo"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(shipmentNumber, cultureDatabase));
                cmd.Append(")");
            }
            return cmd.ToString();
        }

        public static string GetQueryGetContainerLines(string containerCode, string shipmentNumber, CultureInfo cultureDatabase)
        {
            StringBuilder cmd = new StringBuilder(255);
            cmd.Append("SELECT ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("S2", "DocEntry"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("S2", "LineId"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("S2", "U_ItemCode"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("S2", "U_Quantity"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("S2", "U_HU")); 
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("S2", "U_HUQty"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("S2", "U_UnitPri"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("S2", "U_Currency"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("S2", "U_PoDocNum"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("S2", "U_PoLine"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("OPOR", "DocEntry", "PoDocEntry"));
            cmd.Append(" , ");
            // UsedSSCC counts the lines of the same shipment document that carry the same U_HU,
            // and this includes the row itself. For example, two lines in one document that share
            // handling unit X each report 2, and a line with a unique U_HU reports 1.
            cmd.AppendFormat(" (SELECT COUNT(*) FROM {0} WHERE {1} = {2} AND {3} = {4} ) AS {5}", 
                SqlCommandHelper.EscapeTableName(@"@SHIPMENTLINES"),
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENTLINES", "U_HU"), 
                SqlCommandHelper.EscapeTableColumnName("S2", "U_HU"),
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENTLINES", "DocEntry"), 
                SqlCommandHelper.EscapeTableColumnName("S2", "DocEntry"), "UsedSSCC");
            cmd.Append(" FROM ");
            cmd.Append(SqlCommandHelper.EscapeTableName(@"@SHIPMENTLINES"));
            // The alias is written without escaping, unlike the table name before it.
            cmd.AppendFormat(" {0} ", "S2");
            // The purchase order is matched on DocNum against U_PoDocNum, and its DocEntry is
            // returned under the alias PoDocEntry. Because this is an INNER JOIN, a line whose
            // U_PoDocNum matches no OPOR DocNum is not returned.
            cmd.AppendFormat(" INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName("OPOR"), 
                SqlCommandHelper.EscapeTableColumnName("OPOR", "DocNum"), 
                SqlCommandHelper.EscapeTableColumnName("S2", "U_PoDocNum"));
            cmd.AppendFormat(" INNER JOIN {0} ON {1} = {2} ",
                SqlCommandHelper.EscapeTableName(@"@SHIPMENT"),
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENT", "DocEntry"), 
                SqlCommandHelper.EscapeTableColumnName("S2", "DocEntry"));
            // Both filters are required: the container number alone does not identify the lines,
            // because the shipment is also fixed through the header U_ShipNo.
            cmd.AppendFormat(" WHERE {0} = {1} AND {2} = {3} ", 
                SqlCommandHelper.EscapeTableColumnName("S2", "U_ContNo"), 
                SqlCommandHelper.FormatAndEscapeColumnValue(containerCode, cultureDatabase),
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENT", "U_ShipNo"), 
                SqlCommandHelper.FormatAndEscapeColumnValue(shipmentNumber, cultureDatabase));
            return cmd.ToString();
        }

        /// <summary>
        /// Reads BaseEntry, BaseLine, LineNum and OpenQty from PCH1 for every line whose DocEntry
        /// equals baseDocEntry. The integer is escaped with EscapeColumnValue, so no culture is
        /// involved.
        /// </summary>
        public static string GetQueryGetReserveInvoiceLines(int baseDocEntry)
        {
            StringBuilder cmd = new StringBuilder(255);
            cmd.Append("SELECT ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "BaseEntry"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "BaseLine"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "LineNum"));
            cmd.Append(" , ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "OpenQty"));	       
            cmd.Append(" FROM ");
            cmd.Append(SqlCommandHelper.EscapeTableName("PCH1"));
            cmd.AppendFormat(" WHERE {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("PCH1", "DocEntry"), SqlCommandHelper.EscapeColumnValue(baseDocEntry));
            return cmd.ToString();
        }

        public static string GetQueryGetSerialNumbers(int shipmentDocEntry, int shipmentLineId, CultureInfo cultureDatabase)
        {
            StringBuilder cmd = new StringBuilder(255);
            cmd.Append("SELECT ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName(@"@SERBAT", "U_SerialNo"));
            cmd.Append(" FROM ");
            cmd.Append(SqlCommandHelper.EscapeTableName(@"@SHIPMENT"));
            cmd.AppendFormat(" INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName(@"@SHIPMENTLINES"),
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENTLINES", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENT", "DocEntry"));
            cmd.AppendFormat(" INNER JOIN {0} ON {1} = {2} AND {3} = {4} ",
                SqlCommandHelper.EscapeTableName(@"@SERBAT"),
                SqlCommandHelper.EscapeTableColumnName(@"@SERBAT", "U_ShipNo"),
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENT", "U_ShipNo"),
                SqlCommandHelper.EscapeTableColumnName(@"@SERBAT", "U_LineId"),
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENTLINES", "LineId")                
                );
            cmd.AppendFormat(" WHERE {0} = {1} AND {2} = {3}",
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENTLINES", "DocEntry"), 
                SqlCommandHelper.FormatAndEscapeColumnValue(shipmentDocEntry, cultureDatabase),
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENTLINES", "LineId"), 
                SqlCommandHelper.FormatAndEscapeColumnValue(shipmentLineId, cultureDatabase));
            return cmd.ToString();
        }

        /// <summary>
        /// Uses the same joins and filters as GetQueryGetSerialNumbers; only the selected column
        /// differs (U_BatchNo). A change to the join logic in one method needs the same change in
        /// the other to keep them in step.
        /// </summary>
        public static string GetQueryGetBatchNumbers(int shipmentDocEntry, int shipmentLineId, CultureInfo cultureDatabase)
        {
            StringBuilder cmd = new StringBuilder(255);
            cmd.Append("SELECT ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName(@"@SERBAT", "U_BatchNo"));
            cmd.Append(" FROM ");
            cmd.Append(SqlCommandHelper.EscapeTableName(@"@SHIPMENT"));
            cmd.AppendFormat(" INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName(@"@SHIPMENTLINES"),
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENTLINES", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENT", "DocEntry"));
            cmd.AppendFormat(" INNER JOIN {0} ON {1} = {2} AND {3} = {4} ",
                SqlCommandHelper.EscapeTableName(@"@SERBAT"),
                SqlCommandHelper.EscapeTableColumnName(@"@SERBAT", "U_ShipNo"),
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENT", "U_ShipNo"),
                SqlCommandHelper.EscapeTableColumnName(@"@SERBAT", "U_LineId"),
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENTLINES", "LineId")
                );
            cmd.AppendFormat(" WHERE {0} = {1} AND {2} = {3}",
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENTLINES", "DocEntry"),
                SqlCommandHelper.FormatAndEscapeColumnValue(shipmentDocEntry, cultureDatabase),
                SqlCommandHelper.EscapeTableColumnName(@"@SHIPMENTLINES", "LineId"), 
                SqlCommandHelper.FormatAndEscapeColumnValue(shipmentLineId, cultureDatabase));
            return cmd.ToString();
        }

        /// <summary>
        /// Selects LogUnitIdentKey from TORDENIA_INVD where TransType matches "59" and DocNum
        /// equals prodRecDocNum. The TransType value is passed to the formatter as a string, while
        /// DocNum goes through EscapeColumnValue as an int.
        /// </summary>
        public static string GetLuid(int prodRecDocNum, CultureInfo cultureDatabase)
        {
            StringBuilder cmd = new StringBuilder(255);
            cmd.Append("SELECT ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "LogUnitIdentKey"));
            cmd.Append(" FROM ");
            cmd.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            cmd.Append(" WHERE ");
            cmd.AppendFormat(" {0} = {1} AND {2} = {3} ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "TransType"),
                SqlCommandHelper.FormatAndEscapeColumnValue("59", cultureDatabase),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVD", "DocNum"),
                SqlCommandHelper.EscapeColumnValue(prodRecDocNum));
            return cmd.ToString();
        }

        public static string GetSerialNumberDocEntry(int prodRecDocNum)
        {
            StringBuilder cmd = new StringBuilder();
            cmd.AppendFormat("SELECT TOP 1 {0} FROM {1} WHERE {2} = {3}",
                SqlCommandHelper.EscapeTableColumnName(@"@SERIALNO", "DocEntry"),
                SqlCommandHelper.EscapeTableName(@"@SERIALNO"),
                SqlCommandHelper.EscapeTableColumnName(@"@SERIALNO", "U_SrcNum"),
                SqlCommandHelper.EscapeColumnValue(prodRecDocNum));
            return cmd.ToString();
        }

        public static string GetExistingSerialNumbers(int prodRecDocNum, int lineNum, Collection<string> serialNumbers)
        {
            StringBuilder cmd = new StringBuilder();
            cmd.AppendFormat("SELECT {0} FROM {1} ", SqlCommandHelper.EscapeTableColumnName(@"@SERIALNOLINES", "U_SerNo"), SqlCommandHelper.EscapeTableName(@"@SERIALNOLINES"));
            cmd.AppendFormat(" INNER JOIN {0} ON {1} = {2} ", 
                SqlCommandHelper.EscapeTableName(@"@SERIALNO"),
                SqlCommandHelper.EscapeTableColumnName(@"@SERIALNO", "DocEntry"),
                SqlCommandHelper.EscapeTableColumnName(@"@SERIALNOLINES", "DocEntry"));
            cmd.AppendFormat(" WHERE {0} = {1} AND {2} = {3} ", 
                SqlCommandHelper.EscapeTableColumnName(@"@SERIALNO", "U_SrcNum"),
                SqlCommandHelper.EscapeColumnValue(prodRecDocNum),
                SqlCommandHelper.EscapeTableColumnName(@"@SERIALNOLINES", "U_SrcLine"),
                SqlCommandHelper.EscapeColumnValue(lineNum));
            // With a null or empty collection, no IN filter is added and every serial number of
            // that source line is returned. With candidates, only those already present come back,
            // so the caller can see which of them exist.
            if (serialNumbers != null && serialNumbers.Count > 0)
            {
                cmd.Append(" AND ");
                // AddTableColumnName writes the escaped name straight into cmd instead of
                // returning a string.
                SqlCommandHelper.AddTableColumnName(cmd, @"@SERIALNOLINES", "U_SerNo");
                cmd.Append(" IN ( ");
                string seperator = "";
                // The separator starts empty and becomes ", " after the first value. Three serials
                // therefore give three formatted values joined by two commas, with no leading or
                // trailing comma.
                foreach (string serialNumber in serialNumbers)
                {
                    cmd.Append(seperator);
                    // Serial numbers are always formatted with the invariant culture; this method
                    // takes no culture argument.
                    cmd.Append(SqlCommandHelper.FormatAndEscapeColumnValue(serialNumber, CultureInfo.InvariantCulture));
                    seperator = ", ";
                }
                cmd.Append(" ) ");
            }
            return cmd.ToString();
        }

        /// <summary>
        /// Despite the Insert name, this is an UPDATE of U_GT_ModTime on the OWOR row with the
        /// given DocEntry. If no row has that DocEntry, nothing changes and no row is created.
        /// </summary>
        public static string InsertCapturedTime(int docEntry, int time, CultureInfo cultureInfo)
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append(@"UPDATE ");
            cmd.Append(SqlCommandHelper.EscapeTableName("OWOR")); 
            cmd.Append(" SET ");
            // The SET column is unqualified, while the WHERE column carries the OWOR table prefix.
            cmd.Append(SqlCommandHelper.EscapeColumnName("U_GT_ModTime"));
            cmd.Append(" = ");
            cmd.Append(SqlCommandHelper.FormatAndEscapeColumnValue(time, cultureInfo));
            cmd.Append(" WHERE ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            cmd.Append(" = ");
            cmd.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
            return cmd.ToString();
        }

        /// <summary>
        /// Uses the same UPDATE pattern as InsertCapturedTime, writing operatorName into U_Operator
        /// of the OWOR row identified by docEntry.
        /// </summary>
        public static string InsertCapturedOperator(int docEntry, string operatorName, CultureInfo cultureInfo)
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append(@"UPDATE ");
            cmd.Append(SqlCommandHelper.EscapeTableName("OWOR")); 
            cmd.Append(" SET ");
            cmd.Append(SqlCommandHelper.EscapeColumnName("U_Operator"));
            cmd.Append(" = ");
            cmd.Append(SqlCommandHelper.FormatAndEscapeColumnValue(operatorName, cultureInfo));
            cmd.Append(" WHERE ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            cmd.Append(" = ");
            cmd.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
            return cmd.ToString();
        }

        /// <summary>
        /// Uses the same UPDATE pattern on ODLN, setting U_GT_Carrier for the row identified by
        /// docEntry.
        /// </summary>
        public static string InsertSelectedCarrier(int docEntry, string carrier, CultureInfo cultureInfo)
        {
            StringBuilder cmd = new StringBuilder();
            cmd.Append(@"UPDATE ");
            cmd.Append(SqlCommandHelper.EscapeTableName("ODLN")); 
            cmd.Append(" SET ");
            cmd.Append(SqlCommandHelper.EscapeColumnName("U_GT_Carrier"));
            cmd.Append(" = ");
            cmd.Append(SqlCommandHelper.FormatAndEscapeColumnValue(carrier, cultureInfo));
            cmd.Append(" WHERE ");
            cmd.Append(SqlCommandHelper.EscapeTableColumnName("ODLN", "DocEntry"));
            cmd.Append(" = ");
            cmd.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
            return cmd.ToString();
        }

        /// <summary>
        /// For each listed item code, returns the item's sales weight converted with the OWGT
        /// factor, together with ItemCode and ItmsGrpCod. The IN list is formatted with the
        /// cultureInfo argument, not dbTool.CultureInfo.
        /// </summary>
        public static string GetItemGroupCodesAndSalesWeightsInMG(List<string> itemCodes, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder qb = dbTool.GetQueryBuilder(false);
            // The ACTION_SEARCH and NO_AS flags are set only while the SELECT fragment is
            // appended. They are cleared with RESET_NO_AS before the join and filter are added.
            qb.Flags((QBF)(QBF.ACTION_SEARCH | QBF.NO_AS));
            // IFNULL maps a missing product to 0. For example, SWeight1 2.5 with a WightInMG of
            // 1000 gives 2500, while a null weight or an unmatched unit gives 0.
            qb.AppendFormat(" SELECT IFNULL({0} * {1}, 0) AS {2}, {3}, {4} FROM {5}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "SWeight1"),
                SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"),
                "WeightInMg",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItmsGrpCod"),
                SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            qb.Flags((QBF)(QBF.RESET_NO_AS));
            // A LEFT JOIN keeps items whose SWght1Unit has no OWGT row. Their WightInMG is null,
            // so IFNULL reports them with weight 0 instead of dropping them.
            qb.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("OWGT"), 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "SWght1Unit"), 
                SqlCommandHelper.EscapeTableColumnName("OWGT", "UnitCode"));
            qb.Append("\r\n WHERE ");
            qb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            qb.AppendFormat(" IN ( {0} )", SqlCommandHelper.FormatAndEscapeColumnValue(itemCodes, cultureInfo));
            return qb.ToString();
        }
    }
}
