/*
 * Builds SQL text over the add-on's TORDENIA tables: SELECT statements for print report events,
 * company settings, SSCC line counts, report types, page sizes, reports, zones, item-to-zone-type
 * links and quality statuses, plus two bare ItemCode conditions. Each method only assembles text
 * in a StringBuilder and returns it; nothing here opens a connection or runs a query. Table and
 * column names go through SqlCommandHelper escaping, and each literal value goes through
 * FormatAndEscapeColumnValue, mostly with the database culture passed in by the caller. The
 * methods share no state, so they can be called in any order.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Class implements methods that are responsible for managing the custom SBO commands in tordenia tables
    /// </summary>
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns the print settings of each report registered for one event type: report key,
        /// copy count, ask-reprint and choose-printer flags, the optional filter parameter value,
        /// and the filter's Type from TORDENIA_EXTE.
        /// </summary>
        internal static string GetQueryGetPrintReportEvents(TordeniaPrintReportEventType printReportEventType, CultureInfo dbCultureInfo)
        {
            // The capacity is only a starting size; the builder grows if the statement turns out
            // longer.
            StringBuilder query = new StringBuilder(254);

            query.Append("SELECT ");
            // Columns are qualified with their table name because the statement joins two tables
            // that both have a Code-style key.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PRRP", "ReportKey");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PRRP", "NumberOfCopies");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PRRP", "EventTypeKey");
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_EXTE", "Type", "Type"));
            query.Append(", ");
            // FilterParamValue comes from TORDENIA_PRRP itself, yet it is read through
            // GetSelectPartsColumnAndIsColumnNull like Type rather than as a plain column.
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_PRRP", "FilterParamValue", "FilterParamValue"));
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PRRP", "AskReprint");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PRRP", "AskChoosePrinter");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PRRP"));
            // A LEFT JOIN keeps print events that have no filter code or whose filter code has no
            // match in TORDENIA_EXTE. For those rows the TORDENIA_EXTE columns come back as NULL, which is
            // why Type is selected together with its null check.
            query.Append(" LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_EXTE"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PRRP", "FilterCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_EXTE", "Code");

            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_PRRP", "EventTypeKey");
            query.Append(" = ");
            // The enum is first mapped to its stored column value by
            // TordeniaPrintReportEventTypeConvertor and only then formatted as a literal in the
            // database culture; a new converter instance is created on each call.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(new TordeniaPrintReportEventTypeConvertor().ConvertBOPropertyToColumn(printReportEventType), dbCultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// Builds the query that reads all company-level settings of the add-on from TORDENIA_OSCO. The
        /// column order here must match the order in which the reader consumes them.
        /// </summary>
        internal static string GetQueryGetCompanyInfo()
        {
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSCO", "Name");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSCO", "ReportPath");
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "SHLblCode", "SHLblCode"));
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSCO", "NumberOfCopiesSHLbl");
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "GRLblCode", "GRLblCode"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "DefaultQSCodeProduction", "DefaultQSCodeProduction"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "DefaultQSCodeReception", "DefaultQSCodeReception"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "DefaultReleasedQSCodeReception", "DefaultReleasedQSCodeReception"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "DefaultQSCodeSalesReturn", "DefaultQSCodeSalesReturn"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "PutAwayOrderGeneratorCode", "PutAwayOrderGeneratorCode"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "QSCodeForLogisticCarriers", "QSCodeForLogisticCarriers"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "PickingForProductionControllerCode", "PickingForProductionControllerCode"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "BestBeforeDateGeneratorCode", "BestBeforeDateGeneratorCode"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "LogCarOn1Loc", "LogCarOn1Loc"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "MoveAllLogCarOnReception", "MoveAllLogCarOnReception"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "ITMLblCode", "ITMLblCode"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "OpenSalesOrderControllerCode", "OpenSalesOrderControllerCode"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "AdditionalExpensesGeneratorCode", "AdditionalExpensesGeneratorCode"));
            query.Append(", ");
            // NumberOfCopiesGRLbl sits after AdditionalExpensesGeneratorCode rather than next to
            // GRLblCode; its position is part of the order the reader relies on, so it cannot be
            // regrouped without changing the reader too.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSCO", "NumberOfCopiesGRLbl");
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "ReplenishmentGeneratorCode", "ReplenishmentGeneratorCode"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "LocationCodeWrongCountColli", "LocationCodeWrongCountColli"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "SboLicenseServerAddress", "SboLicenseServerAddress"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "AllowOverPicking", "AllowOverPicking"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "QSCodeForReturnableItems", "QSCodeForReturnableItems"));
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_OSCO", "DefaultQSCodeCycleCounting", "DefaultQSCodeCycleCounting"));
            // The last eight settings are appended as plain escaped columns, without
            // GetSelectPartsColumnAndIsColumnNull. Moving one of them above, or moving a
            // helper-built column below, changes the column layout the reader must follow.
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSCO", "AllowPickListProposalExceedOrderedQuantity"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSCO", "DoNotLockStockOnPicking"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSCO", "EmbedNETFormsInSBOForms"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSCO", "CheckToAddReturnableItems"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSCO", "EnableIsFensanixManagedForItems"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSCO", "EnableTimeLoggingToTable"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSCO", "AutoSelectCompany"));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSCO", "AutoExpandCompany"));
             
            // No WHERE clause is added: TORDENIA_OSCO is read as a settings table, and callers take the
            // first row.
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSCO"));
           
            return query.ToString();
        }

        /// <summary>
        /// Counts SSCC rows other than the one keyed ignoreKey. With keys 1, 2 and 3 and ignoreKey
        /// 2 the result is 2; an ignoreKey that matches no row gives the count of all rows.
        /// </summary>
        internal static string GetQueryGetNumberOfSSCCLines(int ignoreKey, CultureInfo cultureDatabase)
        {
            var query = new StringBuilder();
            // COUNT over a column skips NULL values, and a NULL InternalKey also fails the <>
            // test, so such rows are never counted.
            query.Append("SELECT COUNT(");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_SSCC", "InternalKey");
            query.Append(") FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SSCC"));
            query.Append(" WHERE ");
            // InternalKey is left unqualified here; with only TORDENIA_SSCC in the FROM clause it
            // cannot be ambiguous.
            query.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            query.Append(" <> ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(ignoreKey, cultureDatabase));
            return query.ToString();
        }

        /// <summary>
        /// Lists report type codes and names, sorted by name in the order the database collation
        /// gives.
        /// </summary>
        internal static string GetQueryGetReportTypesLocalized()
        {
            var query = new StringBuilder();

            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RPTY", "Code");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RPTY", "Name");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RPTY"));
            query.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RPTY", "Name");

            return query.ToString();
        }

        /// <summary>
        /// Lists page size codes and names ordered by name. Column names stay unqualified because
        /// only TORDENIA_PGSZ is in the FROM clause.
        /// </summary>
        internal static string GetQueryGetPageSizesLocalized()
        {
            StringBuilder query = new StringBuilder(255);

            query.Append("SELECT ");
            query.Append(SqlCommandHelper.EscapeColumnName("Code"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeColumnName("Name"));
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PGSZ"));
            query.Append(" ORDER BY ");
            query.Append(SqlCommandHelper.EscapeColumnName("Name"));

            return query.ToString();
        }

        /// <summary>
        /// Lists report keys and names sorted by name, limited to one report type when reportType
        /// is given.
        /// </summary>
        internal static string GetQueryGetReportsLocalized(string reportType)
        {
            StringBuilder query = new StringBuilder(255);

            query.Append("SELECT ");
            query.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeColumnName("Name"));
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RPRT"));

            // Only null drops the filter and returns reports of every type; any other string,
            // empty included, is compared against ReportTypeCode.
            if (reportType != null)
            {
                query.Append(" WHERE ");
                query.Append(SqlCommandHelper.EscapeColumnName("ReportTypeCode"));
                query.Append(" = ");
                // The code is formatted with the invariant culture, since this method receives no
                // database culture.
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(reportType, CultureInfo.InvariantCulture));
            }

            query.Append(" ORDER BY ");
            query.Append(SqlCommandHelper.EscapeColumnName("Name"));

            return query.ToString();
        }

        /// <summary>
        /// Returns the codes of the zones placed directly under parentZoneCode.
        /// </summary>
        internal static string GetQueryGetAllChildZones(string parentZoneCode)
        {
            StringBuilder query = new StringBuilder(255);

            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSZO", "Code");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSZO"));
            // The INNER JOIN drops any zone that has no matching TORDENIA_OSEL row, so such zones never
            // appear as children.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSZO", "Code");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "Code");
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "TordeniaZoneCode");
            query.Append(" = ");
            // Only direct children are returned: zones whose TORDENIA_OSEL row names parentZoneCode as
            // its zone. Grandchildren need a further call per child code.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parentZoneCode, CultureInfo.InvariantCulture));

            return query.ToString();
        }

        /// <summary>
        /// Returns the InternalKey of the TORDENIA_ITZT rows that link itemCode to zoneTypeCode; an
        /// empty result means the item has no such zone type.
        /// </summary>
        internal static string GetQueryGetItemZoneType(string itemCode, object zoneTypeCode, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(255);

            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITZT"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeTableName("ItemCode"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            sb.Append(" AND ");
            sb.Append(SqlCommandHelper.EscapeTableName("ZoneTypeCode"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(zoneTypeCode, cultureDatabase));

            return sb.ToString();
        }

        /// <summary>
        /// Returns the zone type codes linked to one item in TORDENIA_ITZT;
        /// GetQueryGetItemsForZoneType reads the same table in the other direction.
        /// </summary>
        internal static string GetQueryGetZoneTypesForItem(string itemCode, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(255);

            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("ZoneTypeCode"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITZT"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeTableName("ItemCode"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));

            return sb.ToString();
        }

        /// <summary>
        /// Reverse of GetQueryGetZoneTypesForItem: the item codes linked to one zone type in
        /// TORDENIA_ITZT.
        /// </summary>
        internal static string GetQueryGetItemsForZoneType(string zoneTypeCode, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(255);

            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITZT"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeTableName("ZoneTypeCode"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(zoneTypeCode, cultureDatabase));

            return sb.ToString();
        }

        /// <summary>
        /// Returns the keys of the TORDENIA_PRRP print-event rows that reference reportKey, which
        /// lets a caller find every event tied to one report.
        /// </summary>
        internal static string GetQueryGetPrintEventsForReport(int reportKey, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(255);

            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PRRP"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeTableName("ReportKey"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(reportKey, cultureDatabase));

            return sb.ToString();
        }

        /// <summary>
        /// Lists the parent codes in TORDENIA_LZZT that carry the given zone type.
        /// </summary>
        internal static string GetQueryGetZonesForZoneType(string zoneTypeCode, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(255);

            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("ParentCode"));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LZZT"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeTableName("ZoneTypeCode"));
            sb.Append(" = ");
            // Zone types reach zones through TORDENIA_LZZT here, a table separate from the item
            // links kept in TORDENIA_ITZT.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(zoneTypeCode, cultureDatabase));

            return sb.ToString();
        }

        /// <summary>
        /// Returns code and name of each zone assigned to one warehouse. Unlike most methods in
        /// this class it is public.
        /// </summary>
        public static string GetQueryGetZonesForWarehouse(string tordeniaWhsCode, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(255);

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSZO", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSZO", "Name");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSZO"));
            // The INNER JOIN on the shared Code means that only zones present in both TORDENIA_OSZO and
            // TORDENIA_OSEL are listed for the warehouse.
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "Code");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSZO", "Code");
            sb.Append(" WHERE ");
            // TordeniaWhsCode is not qualified with a table name, so it must stay unambiguous across
            // the two joined tables. Adding a same-named column to the other table would make the
            // statement fail.
            sb.Append(SqlCommandHelper.EscapeTableName("TordeniaWhsCode"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWhsCode, cultureDatabase));

            return sb.ToString();
        }

        /// <summary>
        /// Returns only the condition ItemCode = value, without the WHERE keyword; the caller
        /// supplies the table and the rest of the statement.
        /// </summary>
        internal static string GetWhereClauseGetZoneTypesOfItem(string itemCode, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(255);

            sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));

            return sb.ToString();
        }

        /// <summary>
        /// Produces text identical to GetWhereClauseGetZoneTypesOfItem for the same arguments; the
        /// two are separate methods, so changing one does not change the other.
        /// </summary>
        internal static string GetWhereClauseGetPackagingTypesOfItem(string itemCode, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder(255);

            sb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));

            return sb.ToString();
        }

        /// <summary>
        /// Lists quality statuses whose CanBeShipped flag is set. This and the other fixed
        /// quality-status methods differ only in the flag column tested in the WHERE clause.
        /// </summary>
        public static string GetQueryGetQualityStatusesAllowedForShipping(CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            // Aliasing each column to its own name keeps the result column names Code and Name, so
            // every quality-status query in this class returns the same column names.
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_QYST", "Code", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_QYST", "Name", "Name");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_QYST"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("CanBeShipped"));
            sb.Append(" = ");
            // Flags in TORDENIA_QYST are stored as the string "Y". Any other value, including NULL,
            // excludes the status.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

            return sb.ToString();
        }

        /// <summary>
        /// Statuses that may be shipped while under quarantine, read from the
        /// CanBeShippedUnderQuarantine flag rather than CanBeShipped, so the two lists can differ.
        /// </summary>
        internal static string GetQueryGetQualityStatusesAllowedForShippingUnderQuarantine(CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_QYST", "Code", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_QYST", "Name", "Name");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_QYST"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("CanBeShippedUnderQuarantine"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

            return sb.ToString();
        }

        /// <summary>
        /// Statuses flagged CanBeUsedForProduction. Picking for production has its own flag, read
        /// by the next method, so a status can be usable for production without being pickable for
        /// it.
        /// </summary>
        internal static string GetQueryGetQualityStatusesAllowedForProduction(CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_QYST", "Code", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_QYST", "Name", "Name");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_QYST"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("CanBeUsedForProduction"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

            return sb.ToString();
        }

        /// <summary>
        /// Statuses flagged CanBePickedForProduction, tested independently of
        /// CanBeUsedForProduction.
        /// </summary>
        internal static string GetQueryGetQualityStatusesAllowedToPickForProduction(CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_QYST", "Code", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_QYST", "Name", "Name");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_QYST"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("CanBePickedForProduction"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

            return sb.ToString();
        }

        /// <summary>
        /// The column name is supplied by the caller and only escaped as an identifier, so it must
        /// name an existing Y/N flag column of TORDENIA_QYST. The fixed methods around this one cover
        /// the usual flags.
        /// </summary>
        internal static string GetQueryGetQualityStatusesAllowed(string columnName, CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_QYST", "Code", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_QYST", "Name", "Name");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_QYST"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName(columnName));
            sb.Append(" = ");
            // Same aliases and Y test as the fixed methods, so its rows have the same Code and
            // Name columns and can be read the same way.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

            return sb.ToString();
        }

        /// <summary>
        /// Statuses flagged CanBePickedForReplenish, returned with the same Code and Name columns
        /// as the other quality-status queries.
        /// </summary>
        internal static string GetQueryGetQualityStatusesAllowedForReplenish(CultureInfo cultureDatabase)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_QYST", "Code", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_QYST", "Name", "Name");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_QYST"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("CanBePickedForReplenish"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));

            return sb.ToString();
        }
    }
}
