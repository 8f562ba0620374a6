/*
 * Builds SQL query text for the add-on. It covers a document query used to print SSCC labels,
 * lookup lists read from user-defined tables, serial numbers still available for sale filtered by
 * lock records, and status reads used for locking. Every method is static, returns only a string
 * and runs nothing, so callers must execute the text. Most methods use a plain StringBuilder with
 * SqlCommandHelper escaping. The label query uses the DbTool query builder so that one fragment
 * can be translated to the database dialect. GetAvailableSerialNumbersForSales embeds the text of
 * GetItriFromLockingPart as a subquery, and three methods only forward to Data.SboCommands.
 */
using System;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Shared.DataObjects;
using DocumentRef = Fensanix.Foundation.Data.Sbo.DataObjects.DocumentRef;
using Fensanix.Sbo.Logex.Data;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data;

namespace Fensanix.Sbo.Logex.AddOn
{
    public static partial class SboCommands
    {
        #region Document specific commands
        /// <summary>
        /// Returns one row per open, inventory-managed line of a single document, joined to its
        /// batch rows. Header and detail tables are chosen from docRef.DocType and filtered by
        /// docRef.DocEntry. cultureDatabase only formats the literal values embedded in the WHERE
        /// clause.
        /// </summary>
        public static string GetQueryGetDataFromDocumentForPrintSSCCLabels(DocumentRef docRef, CultureInfo cultureDatabase, DbTool dbTool)
        {
            var sb = dbTool.GetQueryBuilder(false);
            // Defaults used when DocType matches neither case below, including a null DocType. For
            // example, DocType "22" still reads OPOR/POR1.
            string tableName = "OPOR";
            string detailTableName = "POR1";
            // Only the exact strings "18" and "17" switch tables. Any other value keeps the
            // default pair without error, so an unexpected type silently queries the wrong tables
            // rather than failing.
            switch (docRef.DocType)
            {
                case "18":
                    tableName = "OPCH"; detailTableName = "PCH1";
                    break;
                case "17":
                    tableName = "ORDR"; detailTableName = "RDR1";
                    break;
            }

            // Detail columns are renamed for the caller, so result consumers must read the
            // aliases: unitMsr arrives as Uom, ObjType as ObjectType and Dscription as ItemName.
            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, tableName, "DocEntry", "DocEntry");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, tableName, "DocNum", "DocNum");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, tableName, "DocDueDate", "DocDueDate");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, tableName, "CardCode", "CardCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, tableName, "CardName", "CardName");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, detailTableName, "ItemCode", "ItemCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, detailTableName, "LineNum", "LineNum");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, detailTableName, "unitMsr", "Uom");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, detailTableName, "ObjType", "ObjectType");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, detailTableName, "Dscription", "ItemName");
            sb.Append(", ");
            // BatchNumber and ExpDate come from the two LEFT JOINs below, so they are null for
            // lines with no batch rows. A line with several batch rows appears once per batch,
            // repeating its quantities on each row.
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "IBT1", "BatchNum", "BatchNumber");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OIBT", "ExpDate", "ExpDate");

            // Translation is switched on before the raw AppendFormat
            // fragments, so the hand-written SQL with IFNULL is translated to the database's dialect
            // rather than being appended verbatim.
            sb.Flags(QBF.Translate);
            // Both computed columns use the same expression: the open quantity times the
            // units-per-measure factor, with a null factor treated as 1. For example, OpenQty 5
            // with NumPerMsr 12 gives 60, and OpenQty 5 with NumPerMsr null gives 5. OpenQuantity
            // and QuantityToDeliver therefore start out equal.
            sb.AppendFormat(", ({0} * IFNULL({1},1)) AS {2} ", SqlCommandHelper.EscapeTableColumnName(detailTableName, "OpenQty"), SqlCommandHelper.EscapeTableColumnName(detailTableName, "NumPerMsr"), SqlCommandHelper.EscapeColumnName("OpenQuantity"));
            sb.AppendFormat(", ({0} * IFNULL({1},1)) AS {2} ", SqlCommandHelper.EscapeTableColumnName(detailTableName, "OpenQty"), SqlCommandHelper.EscapeTableColumnName(detailTableName, "NumPerMsr"), SqlCommandHelper.EscapeColumnName("QuantityToDeliver"));

            // Translation is switched off before the CAST fragment, so the rest of the query is
            // appended as written.
            sb.Flags(QBF.TranslateOff);
            // NumberOfLUID is PackQty converted to an integer. The remaining two columns come from
            // helpers, with NumberOfCopies given the value 1. All three carry fixed names the
            // label code reads.
            sb.AppendFormat(", CAST ( {0} AS INT) AS {1} ", SqlCommandHelper.EscapeTableColumnName(detailTableName, "PackQty"), SqlCommandHelper.EscapeColumnName("NumberOfLUID"));
            sb.Append(", ");
            SqlCommandHelper.AddDoubleZeroColumnWithName(sb, "QuantityOnLUID");
            sb.Append(", ");
            SqlCommandHelper.AddIntQuantityColumnWithName(sb, "NumberOfCopies", 1);

            // The header table joins its detail lines on DocEntry. Only lines that exist in the
            // detail table can produce rows.
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName(tableName));

            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName(detailTableName));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, tableName, "DocEntry");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, detailTableName, "DocEntry");

            // This INNER JOIN drops every line whose item is absent from
            // TORDENIA_OITM_MANAGED_BY_TORDENIA. It is the only join that receives the builder's
            // WITH_NOLOCK hint.
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            sb.Append(sb.WITH_NOLOCK);
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, detailTableName, "ItemCode");

            // Batch rows are matched to a line by three keys together: document entry, line number
            // and object type. Leaving one out would attach batches that belong to other lines or
            // document types.
            sb.Append(" LEFT JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("IBT1"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "IBT1", "BaseEntry");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, detailTableName, "DocEntry");
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "IBT1", "BaseLinNum");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, detailTableName, "LineNum");
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "IBT1", "BaseType");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, detailTableName, "ObjType");

            // Expiry data is keyed by item, batch and warehouse taken from the IBT1 row. When IBT1
            // has no match, OIBT cannot match either.
            sb.Append(" LEFT JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OIBT"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "OIBT", "ItemCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "IBT1", "ItemCode");
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "OIBT", "BatchNum");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "IBT1", "BatchNum");
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "OIBT", "WhsCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "IBT1", "WhsCode");

            // The item must be flagged "Y" as an inventory item, and the line must still have an
            // open quantity above zero. Fully delivered or closed-out lines are therefore never
            // printed.
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, detailTableName, "OpenQty");
            sb.Append(" > 0 ");

            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, tableName, "DocEntry");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docRef.DocEntry, cultureDatabase));

            // Rows follow the line order of the document as displayed, not LineNum.
            sb.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sb, detailTableName, "VisOrder");

            return sb.ToString();
        }
        #endregion
        #region Lock specific commands

        /// <summary>
        /// Passes every argument unchanged to the Data layer builder of the same name.
        /// </summary>
        internal static string GetAllContainerLines(int? docEntry, string baseType, DbTool dbTool)
        {
            return Data.SboCommands.GetAllContainerLines(docEntry, baseType, dbTool);
        }

        /// <summary>
        /// Also a straight pass-through. Both collections and the optional current container entry
        /// reach the Data layer as given.
        /// </summary>
        internal static string GetAllLinesNotLinkedToOpenContainer(Collection<int> docEntries, Collection<int> reserveInvoiceDocEntries, int? currentContainerDocEntry, string baseType, DbTool dbTool)
        {
            return Data.SboCommands.GetAllLinesNotLinkedToOpenContainer(docEntries, reserveInvoiceDocEntries, currentContainerDocEntry, baseType, dbTool);
        }
        #endregion

        #region general Sbo commands

        /// <summary>
        /// Lists pick list types whose U_TORDENIA_PROD is "N", ordered by Code. Its counterpart
        /// below selects "Y". A row holding any other value, or null, appears in neither list.
        /// </summary>
        internal static string GetPickListTypes(CultureInfo cultureInfo)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("@TORDENIA_PLTY", "Code", "Code"));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("@TORDENIA_PLTY", "Name", "Name"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "U_TORDENIA_PROD"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", cultureInfo));
            sb.Append(" ORDER BY ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"));

            return sb.ToString();
        }

        /// <summary>
        /// Same query as GetPickListTypes except for the "Y" filter, so the two lists never
        /// overlap.
        /// </summary>
        internal static string GetPickListTypesForProduction(CultureInfo cultureInfo)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("@TORDENIA_PLTY", "Code", "Code"));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("@TORDENIA_PLTY", "Name", "Name"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "U_TORDENIA_PROD"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
            sb.Append(" ORDER BY ");
            sb.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_PLTY", "Code"));

            return sb.ToString();
        }

        /// <summary>
        /// Returns every row with no filter. Unlike the pick list types, the rows are sorted by
        /// Name.
        /// </summary>
        internal static string GetAllItemPickTypes()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "@TORDENIA_IPIT", "Code", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "@TORDENIA_IPIT", "Name", "Name");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_IPIT"));
            sb.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sb, "@TORDENIA_IPIT", "Name");

            return sb.ToString();
        }

        /// <summary>
        /// Only rows whose Canceled column is "N" are returned, so cancelled storage location types
        /// vanish from the list. The invariant culture is enough here because the only value is a
        /// fixed literal.
        /// </summary>
        internal static string GetAllItemStorageLocationTypes()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "@TORDENIA_ISLT", "Code", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "@TORDENIA_ISLT", "Name", "Name");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_ISLT"));
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "@TORDENIA_ISLT", "Canceled");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", CultureInfo.InvariantCulture));
            sb.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sb, "@TORDENIA_ISLT", "Name");

            return sb.ToString();
        }

        /// <summary>
        /// Same shape as GetAllItemPickTypes: all rows, sorted by Name.
        /// </summary>
        internal static string GetAllItemSerialNumberFormats()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "@TORDENIA_ISFT", "Code", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "@TORDENIA_ISFT", "Name", "Name");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_ISFT"));
            sb.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sb, "@TORDENIA_ISFT", "Name");

            return sb.ToString();
        }

        #endregion

        #region Mobile commands

        /// <summary>
        /// Method for getting all locations for warehouse.
        /// </summary>
        /// <param name="tordeniaWarehouseCode">Fensanix warehouse.</param>
        /// <returns>Query string for getting all locations for warehouse.</returns>
        public static string GetAllLocationsForWarehouse(string tordeniaWarehouseCode)
        {
            // Always passes the invariant culture, whatever the database culture is, so the
            // warehouse code is formatted culture-independently.
            return Data.SboCommands.GetQueryGetAllActiveStorageLocations(tordeniaWarehouseCode, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Method for getting query text for getting available serial numbers.
        /// </summary>
        /// <param name="itemCode">Item code.</param>
        /// <param name="sboWhsCode">SBO warehouse code.</param>
        /// <param name="batchNumber">Batch number.</param>
        /// <param name="baseType">Base type.</param>
        /// <param name="baseEntry">Base doc entry.</param>
        /// <param name="baseLine">Base line.</param>
        /// <param name="cultureDatabase">Culture info for database.</param>
        public static string GetAvailableSerialNumbersForSales(string itemCode, string sboWhsCode, string batchNumber, string baseType, int? baseEntry, int? baseLine,
          CultureInfo cultureDatabase)
        {
            // Starts from all columns of the serial-number source, filtered by item code. Each
            // optional filter below is added only when its value is non-empty, so a null or empty
            // warehouse or batch widens the result instead of matching empty values.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SELECT {0}.* ", SqlCommandHelper.EscapeTableName("TORDENIA_AVAILABLE_SERIAL_NUMBERS_FOR_SALES"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_AVAILABLE_SERIAL_NUMBERS_FOR_SALES"));
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_AVAILABLE_SERIAL_NUMBERS_FOR_SALES", "ItemCode");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));

            if (!string.IsNullOrEmpty(sboWhsCode))
            {
                sb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_AVAILABLE_SERIAL_NUMBERS_FOR_SALES", "SboWhsCode");
                sb.Append(" = ");
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(sboWhsCode, cultureDatabase));
            }

            if (!string.IsNullOrEmpty(batchNumber))
            {
                sb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_AVAILABLE_SERIAL_NUMBERS_FOR_SALES", "BatchNumber");
                sb.Append(" = ");
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchNumber, cultureDatabase));
            }

            // The lock filter applies only when baseType, baseEntry and baseLine are all supplied.
            // Otherwise no lock condition is added at all.
            if (!string.IsNullOrEmpty(baseType) && baseEntry.HasValue && baseLine.HasValue)
            {
                // The subquery text is inserted twice. If the base line has lock rows, only
                // serials whose ItriKey is among the locked keys pass. If it has none, NOT EXISTS
                // is true and every serial passes. For example, locks with keys 7 and 9 return
                // only serials 7 and 9, while no locks return all matching serials.
                sb.AppendFormat(" AND ({0} IN ({1}) OR NOT EXISTS ({1}))", SqlCommandHelper.EscapeTableColumnName("TORDENIA_AVAILABLE_SERIAL_NUMBERS_FOR_SALES", "ItriKey"),
                    GetItriFromLockingPart(baseType, baseEntry.Value, baseLine.Value, cultureDatabase));
            }

            sb.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_AVAILABLE_SERIAL_NUMBERS_FOR_SALES", "SerialKey");

            return sb.ToString();
        }

        /// <summary>
        /// Produces a single-column SELECT with no ORDER BY. That shape lets it be embedded
        /// directly inside the IN and EXISTS clauses above, so keep it that way when editing.
        /// </summary>
        public static string GetItriFromLockingPart(string baseType, int baseEntry, int baseLine, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SELECT {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "ItemTransactionalInfoKey"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INLD", "BaseType");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseType, cultureDatabase));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INLD", "BaseEntry");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, cultureDatabase));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_INLD", "BaseLine");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseLine, cultureDatabase));

            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// Lists only the SBO warehouses linked in TORDENIA_OSWH; the optional filter further keeps
        /// those flagged "Y" as managed.
        /// </summary>
        internal static string GetKnownSboWarehouses(bool onlyManagedByFensanix)
        {
            // The line breaks only format the text. The INNER JOIN discards any TORDENIA_OSWH
            // entry whose SboWhsCode has no row in OWHS.
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("SELECT {0} ", SqlCommandHelper.EscapeTableColumnName("OWHS", "WhsCode"));
            sb.AppendFormat(", {0} ", SqlCommandHelper.EscapeTableColumnName("OWHS", "WhsName"));
            sb.AppendFormat("\r\n FROM {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            sb.AppendFormat("\r\n INNER JOIN {0} ", SqlCommandHelper.EscapeTableName("OWHS"));
            sb.AppendFormat(" ON {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("OWHS", "WhsCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"));
            // The managed flag is read from OWHS.U_TORDENIA_IMBP, not from TORDENIA_OSWH. Only the
            // exact value "Y" passes.
            if (onlyManagedByFensanix)
            {
                sb.Append("\r\n WHERE ");
                SqlCommandHelper.AddTableColumnName(sb, "OWHS", "U_TORDENIA_IMBP");
                sb.Append(" = ");
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y",  System.Globalization.CultureInfo.InvariantCulture));
            }
            sb.AppendFormat("\r\n ORDER BY {0} ", SqlCommandHelper.EscapeTableColumnName("OWHS", "WhsCode"));

            return sb.ToString();
        }

        #region ProductTree Commands
        /// <summary>
        /// Returns every ITT1 column for rows whose Father equals itemCode. Without an ORDER BY,
        /// the order of the returned rows is left to the database.
        /// </summary>
        internal static string GetProductTreeLines(string itemCode, CultureInfo dbCulture)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("ITT1"));
            sb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("ITT1"));
            sb.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ITT1", "Father"),
                SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCulture));
            return sb.ToString();
        }
        #endregion ProductTree Commands

        #region ExpiryDefinitions

        /// <summary>
        /// Returns every column and every row of the expiry definitions, sorted by Code, with no
        /// filter.
        /// </summary>
        internal static string GetExpiryDefinitions(CultureInfo dbCulture)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("@TORDENIA_EXDE"));
            sb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_EXDE"));
            sb.AppendFormat(" ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_EXDE", "Code"));
            return sb.ToString();
        }

        #endregion

        #region Locking

        /// <summary>
        /// Reads LineStatus for every TORDENIA_PLLI row with the given DocEntry. The entry arrives
        /// as a string and is formatted and escaped as a literal. Column names are left unqualified
        /// because only one table appears in FROM.
        /// </summary>
        internal static string GetPickListLineForLocking(string docEntry, CultureInfo dbCulture)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("LineStatus"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCulture));
            return sb.ToString();
        }

        /// <summary>
        /// Same shape as the pick list line query, reading LineStatus from TORDENIA_PLPL instead.
        /// </summary>
        internal static string GetPickListProposalLineForLocking(string docEntry, CultureInfo dbCulture)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("LineStatus"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCulture));
            return sb.ToString();
        }

        /// <summary>
        /// Reads the Status column rather than LineStatus, because this query targets OWOR instead
        /// of a line table.
        /// </summary>
        internal static string GetProductionOrderStatusForLocking(string docEntry, CultureInfo dbCulture)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("Status"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("OWOR"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCulture));
            return sb.ToString();
        }

        /// <summary>
        /// Returns LineStatus for every RDR1 row sharing the DocEntry. Callers therefore receive
        /// one status per matching row and must evaluate them all.
        /// </summary>
        internal static string GetSalesOrderLineForLocking(string docEntry, CultureInfo dbCulture)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("LineStatus"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCulture));
            return sb.ToString();
        }

        #endregion
    }
}
