/*
 * Builds SQL text for SAP Business One tables: warehouses and pick object types of pick proposals,
 * disallowed picking locations, cycle count facts for a storage location, open delivery lines, and
 * deletion of cycle count registrations. No method runs anything; each returns a string for the
 * caller to execute. Older methods concatenate with StringBuilder and SqlCommandHelper using the
 * database culture, while the DbTool-based ones go through its query builder and pick HANA or SQL
 * Server syntax from the server type. GetQueryGetCycleCountInfoForLocation nests the last-count
 * subquery and the inventory detail timestamp expression into one statement. The serial number
 * delete and the location-based registration delete are meant to run as a pair.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
	public static partial class SboCommands
    {
        #region Query result

        /// <summary>
        /// Returns query which can be sent to SAP B1 database and returns a list of warehouse from TordeniaPickProposals for the required pick proposals.
        /// </summary>
        public static string GetQueryGetTordeniaWarehouseForPicklistProposals(Collection<int> listOfProposals, CultureInfo cultureDatabase)
        {
            // Only null is rejected; with an empty collection the loop appends nothing between the
            // parentheses of the IN list.
            Validate.IsNotNull(listOfProposals, "listOfProposals");

            // 200 is only the starting capacity; the builder grows when the IN list is longer.
            StringBuilder command = new StringBuilder(200);

            command.Append("SELECT DISTINCT ");
            // DISTINCT is needed because several proposal heads can point at the same destination
            // location, and the join to TORDENIA_OSEL on its Code then repeats the same warehouse
            // once per head.
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWhsCode");
            command.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            command.AppendFormat(" INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            command.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "DestStorLocCode"), 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"));

            command.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_PLPH", "DocEntry");
            command.Append(" IN ( ");
            // The separator is empty before the first value and ", " after it, so proposals 5, 8
            // and 13 give "IN ( 5, 8, 13 )" with no leading or trailing comma.
            string comma = "";
            foreach (int pickProposal in listOfProposals)
            {
                command.Append(comma);
                // Each proposal number is written into the text as a literal formatted with the
                // database culture, not sent as a parameter.
                command.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickProposal, cultureDatabase));
                comma = ", ";
            }
            command.Append(" ) ");

            return command.ToString();
        }

        /// <summary>
        /// Returns query which can be sent to SAP B1 database and returns a list of pick object types from TordeniaPickProposalHead for the required pick proposals.
        /// </summary>
        public static string GetQueryGetPickObjectTypesForPicklistProposals(Collection<int> listOfProposals, CultureInfo cultureDatabase)
        {
            Validate.IsNotNull(listOfProposals, "listOfProposals");

            StringBuilder command = new StringBuilder(200);

            command.Append("SELECT DISTINCT ");
            // DISTINCT collapses the heads to one row per pick object type, so proposals 5 and 8
            // of the same type return a single row.
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_PLPH", "PickObjType", "PickObjType");
            command.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));

            command.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_PLPH", "DocEntry");
            command.Append(" IN ( ");
            // Same separator pattern as the warehouse query: nothing before the first value, ", "
            // before each later one.
            string comma = "";
            foreach (int pickProposal in listOfProposals)
            {
                command.Append(comma);
                command.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickProposal, cultureDatabase));
                comma = ", ";
            }
            command.Append(" ) ");

            return command.ToString();
        }

        /// <summary>
        /// Returns query which can be sent to SAP B1 database and returns a list of disallowed for picking from TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING.
        /// </summary>
        public static string GetQueryGetDisallowedLocationsForOrderByLevelLUID()
        {
            StringBuilder command = new StringBuilder();

            command.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING", "Code");
            command.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING"));

            // The IS NOT NULL filter means every returned row carries a usable location code.
            command.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING", "Code");
            command.Append(" IS NOT NULL ");

            return command.ToString();
        }

        /// <summary>
        /// Returns query which can be sent to SAP B1 database and returns a list of disallowed for picking from TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING.
        /// </summary>
        public static string GetQueryGetDisallowedLocationsForPicking()
        {
            StringBuilder command = new StringBuilder();

            command.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING", "Code");
            command.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING"));

            command.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING", "Code");
            command.Append(" IS NOT NULL ");

            return command.ToString();
        }


        /// <summary>
        /// Builds the same statement text as the other two disallowed-location queries above, so it
        /// returns every non-null Code with no filter of its own.
        /// </summary>
        internal static string GetQueryGetDisallowedLocationsForPickingForProduction()
        {
            StringBuilder command = new StringBuilder();

            command.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING", "Code");
            command.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING"));

            command.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_DISALLOWED_LOCATIONS_FOR_PICKING", "Code");
            command.Append(" IS NOT NULL ");

            return command.ToString();
        }

        /// <summary>
        /// Returns the newest non-skipped cycle count of one location together with the name of the
        /// user who made it. Because of the inner join, counts whose UserSign has no OUSR row with
        /// a matching INTERNAL_K are not returned.
        /// </summary>
        internal static string GetQueryGetLastCountedOperation(string locationCode, CultureInfo cultureDatabase)
        {
            StringBuilder queryString = new StringBuilder();

            // TOP 1 together with ORDER BY CreateDateTime DESC keeps only the latest count; with
            // no matching count the query returns no row.
            queryString.Append("SELECT TOP 1 ");
            queryString.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_CYCO", "CreateDateTime", "CreateDateTime"));
            queryString.Append(", ");
            queryString.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("OUSR", "U_NAME", "U_NAME"));
            queryString.Append(" FROM ");
            queryString.Append(SqlCommandHelper.EscapeTableName("TORDENIA_CYCO"));
            queryString.Append(" INNER JOIN ");
            queryString.Append(SqlCommandHelper.EscapeTableName("OUSR"));
            queryString.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryString, "TORDENIA_CYCO", "UserSign");
            queryString.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryString, "OUSR", "INTERNAL_K");
            queryString.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryString, "TORDENIA_CYCO", "StorLocCode");
            queryString.Append(" = ");
            queryString.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, cultureDatabase));
            queryString.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryString, "TORDENIA_CYCO", "SkippedCount");
            queryString.Append(" = ");
            // Only counts whose SkippedCount is "N" qualify, so skipped counts never become the
            // last counted operation.
            queryString.Append(SqlCommandHelper.FormatAndEscapeColumnValue("N", cultureDatabase));
            queryString.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(queryString, "TORDENIA_CYCO", "CreateDateTime");
            queryString.Append(" DESC ");

            return queryString.ToString();
        }

        /// <summary>
        /// Passes null as the column fallback, so this form relies on locationCode being filled in
        /// to give the comparison a right-hand side.
        /// </summary>
        internal static string GetQueryGetDateTimeLastCountedOperation(string locationCode, DbTool dbTool)
        {
            return GetQueryGetDateTimeLastCountedOperation(locationCode, null, dbTool);
        }
        /// <summary>
        /// Returns a scalar subquery whose MAX is NULL when the location has no non-skipped count,
        /// which is why callers wrap it in IFNULL. When locationCode is null or empty, the raw
        /// tableColumnName text is placed on the right of the comparison instead. This lets an
        /// enclosing query compare against one of its own columns per row rather than a fixed code.
        /// </summary>
        internal static string GetQueryGetDateTimeLastCountedOperation(string locationCode, string tableColumnName, DbTool dbTool)
        {
            var command = dbTool.GetQueryBuilder(false);

            // locationCode goes through AsString as a literal, but tableColumnName is inserted as
            // is, so it has to be already escaped SQL.
            command.Append("SELECT MAX( ", command.AsIdentifier("TORDENIA_CYCO", "CreateDateTime"),
                        " ) AS ", command.AsIdentifier("CreateDateTime"),
                        " FROM ", command.AsIdentifier("TORDENIA_CYCO"),
                        " WHERE ", command.AsIdentifier("TORDENIA_CYCO", "StorLocCode"),
                        " = ", (string.IsNullOrEmpty(locationCode) ? tableColumnName : command.AsString(locationCode)),
                        " AND ", command.AsIdentifier("TORDENIA_CYCO", "SkippedCount"),
                        " = ", command.AsString("N"));


            return command.ToString();
        }


        /// <summary>
        /// Builds an expression, not a full query. It is only valid inside a statement that has
        /// TORDENIA_INVD in its FROM, and isHana must match the server the text is sent to.
        /// </summary>
        internal static string GetCreateDateTimeFromInventoryDetailTable(bool isHana, DbTool dbTool)
        {
            var command = dbTool.GetQueryBuilder(false);

            // On HANA the text is built by hand. Otherwise a CASE yields the fixed year-2000
            // default when CreateDate is null, and else DATETIME2FROMPARTS rebuilds the value from
            // year, month and day. The hour comes from CreateTime / 100 and the minute from
            // CreateTime % 100, so 1745 gives hour 17, minute 45, and seconds stay 0.
            if (isHana)
            {
                // HANA turns the date into YYYYMMDD text with TO_DATS and left-pads the HHMM
                // integer to four digits. It concatenates them and parses the result with
                // 'YYYYMMDDHHMI'. For example, a CreateTime of 930 becomes '0930', which is 09:30.
                // A null date falls back to the year-2000 date and a null time to 0, which is
                // midnight.
                command.Append("\r\n TO_TIMESTAMP( CONCAT( TO_DATS( IFNULL( ");
                SqlCommandHelper.AddTableColumnName(command, "TORDENIA_INVD", "CreateDate");
                command.Append(", TO_DATE('2000-01-01', 'YYYY-MM-DD'))), LPAD( TO_VARCHAR( IFNULL(");
                SqlCommandHelper.AddTableColumnName(command, "TORDENIA_INVD", "CreateTime");
                command.Append(", 0)), 4, '0')), 'YYYYMMDDHHMI')");
            }
            else
                command.Case.When.EscTableColumnName("TORDENIA_INVD", "CreateDate").IsNull.Then.Append(" DATETIME2FROMPARTS(2000, 1, 1, 0, 0, 0, 0, 0)")
                      .Else.Append(" DATETIME2FROMPARTS(DATEPART(YEAR, ").EscTableColumnName("TORDENIA_INVD", "CreateDate").Append(")")
                      .Comma.Append(" DATEPART(MONTH,").EscTableColumnName("TORDENIA_INVD", "CreateDate").Append(")")
                      .Comma.Append(" DATEPART(DAY,").EscTableColumnName("TORDENIA_INVD", "CreateDate").Append(")")
                      .Comma.EscTableColumnName("TORDENIA_INVD", "CreateTime").Append(" / 100")
                      .Comma.EscTableColumnName("TORDENIA_INVD", "CreateTime").Append(" % 100")
                      .Append(", 0, 0, 0)").End.Append();

            // The result is a bare expression, which is why the caller appends it inside a WHERE
            // that selects from TORDENIA_INVD.
            return command.ToString();
        }

        /// <summary>
        /// Returns query which can be sent to SAP B1 database and returns the information for CC for a location.
        /// </summary>
        public static string GetQueryGetCycleCountInfoForLocation(string locationCode, DateTime? day, TordeniaOtherOperationForCycleCountType otherOperationType, DbTool dbTool)
        {
            // Returns at most one row with the location's cycle count settings and these derived
            // columns: DateLastCount, NumberOfOperations, CurrentStockQuantity, and DayAllowed
            // only when a day is given.
            var command = dbTool.GetQueryBuilder(false);
            #region determine requested day in week

            // The name stays empty when day is null, and then the DayAllowed column is left out of
            // the SELECT entirely, so readers of the result must not expect it.
            string columnDayName = "";
            if (day != null)
            {
                // The switch covers all seven DayOfWeek values, so any non-null day yields one of
                // the U_ weekday columns of @TORDENIA_COOF.
                switch (day.Value.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        columnDayName = "U_Monday";
                        break;
                    case DayOfWeek.Tuesday:
                        columnDayName = "U_Tuesday";
                        break;
                    case DayOfWeek.Wednesday:
                        columnDayName = "U_Wednesday";
                        break;
                    case DayOfWeek.Thursday:
                        columnDayName = "U_Thursday";
                        break;
                    case DayOfWeek.Friday:
                        columnDayName = "U_Friday";
                        break;
                    case DayOfWeek.Saturday:
                        columnDayName = "U_Saturday";
                        break;
                    case DayOfWeek.Sunday:
                        columnDayName = "U_Sunday";
                        break;
                }
            }
            #endregion

            #region retrieve location data

            command.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_OSSL", "Code", "LocationCode");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_OSSL", "Name", "LocationName");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_OSSL", "NeedsToBeCounted", "NeedsToBeCounted");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_OSSL", "AllowCountDuringCycleCount", "AllowCountDuringCycleCount");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_OSSL", "AllowCountDuringOtherOperation", "AllowCountDuringOtherOperation");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_OSSL", "CountAfterNumberOfDays", "CountAfterNumberOfDays");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_OSSL", "CountAfterNumberOfOperations", "CountAfterNumberOfOperations");
            command.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(command, "TORDENIA_OSSL", "LockedBy", "LockedBy");

            // DateLastCount is the last non-skipped count time, or the year-2000 default when none
            // exists, so a location that was never counted gets an old date rather than NULL. Only
            // the literal for that default differs between HANA and SQL Server; command.IFNULL
            // supplies the matching null function.
            if (dbTool.DbServerType == DbServerType.HANA)
            {
                command.AppendFormat(", ({0}( ( {1} ), TO_DATE('2000-01-01', 'YYYY-MM-DD') )) AS {2}",
                command.IFNULL,
                     GetQueryGetDateTimeLastCountedOperation(locationCode, dbTool),
                     SqlCommandHelper.EscapeColumnName("DateLastCount"));
            }
            else
            {
                command.AppendFormat(", ({0}( ( {1} ), DATEFROMPARTS(2000, 1, 1) )) AS {2}",
                    command.IFNULL,
                          GetQueryGetDateTimeLastCountedOperation(locationCode, dbTool),
                          SqlCommandHelper.EscapeColumnName("DateLastCount"));
            }

            // NumberOfOperations counts inventory detail rows of the location created after the
            // last count, or after the year-2000 default. For example, with the last count at
            // 10:00 and detail rows at 09:50, 10:15 and 11:00, the result is 2.
            command.Append(", (SELECT COUNT(*) FROM ");
            command.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            command.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_INVD", "StorLocCode");
            // The location code is written as a string literal through the builder, unlike the
            // older methods that use FormatAndEscapeColumnValue.
            command.Append(" = " + command.AsString(locationCode));
            command.Append("\r\n AND ");
            // The timestamp expression names TORDENIA_INVD columns, which resolve here because
            // this subquery selects from TORDENIA_INVD.
            command.Append(GetCreateDateTimeFromInventoryDetailTable(dbTool.DbServerType == DbServerType.HANA, dbTool));
            // The last-count subquery is embedded a second time, with the same default as
            // DateLastCount so the two columns agree.
            if (dbTool.DbServerType == DbServerType.HANA)
            {
                command.AppendFormat("\r\n > {0}( ( {1} ), TO_DATE('2000-01-01', 'YYYY-MM-DD') ) ", command.IFNULL,
                     GetQueryGetDateTimeLastCountedOperation(locationCode, dbTool));
            }
            else
            {
                command.AppendFormat("\r\n > {0}( ( {1} ), DATEFROMPARTS(2000, 1, 1) ) ", command.IFNULL,
                     GetQueryGetDateTimeLastCountedOperation(locationCode, dbTool));
            }
            command.AppendFormat(" ) AS {0} ", SqlCommandHelper.EscapeColumnName("NumberOfOperations"));

            // SUM returns NULL when the location has no TORDENIA_INVT rows, so the IFNULL turns
            // that into 0 for CurrentStockQuantity.
            command.Append(", ", command.IFNULL, "( (SELECT SUM(  ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_INVT", "Quantity");
            command.Append(" ) FROM ");
            command.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            command.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_INVT", "StorLocCode");
            command.Append(" = " + command.AsString(locationCode));
            command.AppendFormat(" ), 0) AS {0} ", SqlCommandHelper.EscapeColumnName("CurrentStockQuantity"));

            // DayAllowed reads the column for the requested weekday from @TORDENIA_COOF, on the
            // row for the given other-operation type.
            if (!string.IsNullOrEmpty(columnDayName))
            {
                command.AppendFormat(", \r\n ( SELECT {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_COOF", columnDayName));
                command.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_COOF"));
                // The convertor maps the enum to the value stored in U_OtherOperationType, and
                // AsOwnType writes that value as a literal of its own type.
                var convertor = new TordeniaOtherOperationForCycleCountTypeConvertor();
                command.AppendFormat("\r\n WHERE {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_COOF", "U_OtherOperationType"));
                command.Append(" = ", command.AsOwnType(convertor.ConvertBOPropertyToColumn(otherOperationType)));
                command.AppendFormat(") AS {0}", SqlCommandHelper.EscapeColumnName("DayAllowed"));
            }
            // A location code with no TORDENIA_OSSL row returns no rows at all, not a row of defaults.
            command.Append(" FROM ");
            command.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            command.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_OSSL", "Code");
            command.Append(" = ");
            command.Append(command.AsString(locationCode));
            #endregion
            // Contains no parameters; every value is already embedded as a literal.
            return command.ToString();
        }

        /// <summary>
        /// Returns query which can be sent to SAP B1 database and returns the open sales delivery line numbers for an item.
        /// </summary>        
        internal static string GetQueryGetSalesDeliveryLineNum(Collection<int> docEntries, string itemCode, CultureInfo cultureDatabase)
        {
            // Returns line number and DocEntry of the open DLN1 lines for one item.
            StringBuilder command = new StringBuilder();
            command.Append("SELECT ");
            command.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("DLN1", "LineNum", "LineNum"));
            command.Append(", ");
            command.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("DLN1", "DocEntry", "DocEntry"));
            command.Append(" FROM ");
            command.Append(SqlCommandHelper.EscapeTableName("DLN1"));

            command.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "DLN1", "ItemCode");
            command.Append(" = ");
            command.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            // A null or empty docEntries skips this filter, so open lines of the item across all
            // deliveries are returned.
            if (docEntries != null && docEntries.Count > 0)
            {
                command.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(command, "DLN1", "DocEntry");
                command.Append(" IN ( ");
                // The separator starts as a single space and becomes ", " after the first entry,
                // giving "IN (  3, 9 )".
                string _or = " ";
                foreach (int docEntry in docEntries)
                {
                    command.Append(_or);
                    command.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureDatabase));
                    _or = ", ";
                }
                command.Append(" ) ");
            }
            // The open-status filter is added whether or not the document filter was applied; "O"
            // selects only lines whose LineStatus is open.
            command.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(command, "DLN1", "LineStatus");
            command.Append(" = ");
            command.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureDatabase));
            return command.ToString();
        }

        /// <summary>
        ///     Returns query which can be sent to SAP B1 database and deletes all cyclecount registrations.
        ///     Contains one parameter.
        /// </summary>        
        /// <param name="locationCode">locationCode.</param>
        internal static string GetQueryDeleteRegistrations(string locationCode, CultureInfo cultureDatabase)
        {
            // Removes every TORDENIA_CCRE row of the location whatever its LineStatus or parent.
            StringBuilder command = new StringBuilder();
            command.AppendFormat("DELETE FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_CCRE"));
            command.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_CCRE", "StorLocCode");
            command.Append(" = ");
            command.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, cultureDatabase));
            return command.ToString();
        }

        /// <summary>
        ///     Returns query which can be sent to SAP B1 database and deletes the serial numbers
        ///     from registrations which are to be deleted. Contains one parameter.
        /// </summary>        
        /// <param name="locationCode">locationCode.</param>
        internal static string DeleteRegistrationsFromSerialNumbers(string locationCode, CultureInfo cultureDatabase)
        {
            // This must run before the TORDENIA_CCRE rows of the location are deleted. The subquery
            // finds the serial numbers through those rows, so afterwards nothing would match and
            // the serial rows would stay behind.
            StringBuilder command = new StringBuilder();

            command.AppendFormat("DELETE FROM {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_SELD"));

            command.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_SELD", "InternalKey");
            command.Append(" IN ( ");

            // The subquery picks serial detail keys whose BaseType is the literal text
            // 'TORDENIA_CCRE' and whose BaseEntry points at a registration of this location.
            // Serial rows with any other base type are left alone.
            command.AppendFormat("SELECT {0} FROM {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", "InternalKey"),
                SqlCommandHelper.EscapeTableName("TORDENIA_SELD"));
            command.AppendFormat(" INNER JOIN {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_CCRE"));
            command.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_CCRE", "InternalKey");
            command.Append(" = ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_SELD", "BaseEntry");
            command.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_SELD", "BaseType");
            command.Append(" = ");
            command.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_CCRE", cultureDatabase));
            command.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_CCRE", "StorLocCode");
            command.Append(" = ");
            command.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, cultureDatabase));

            command.Append(" ) ");

            return command.ToString();
        }

        /// <summary>
        ///     Returns query which can be sent to SAP B1 database and deletes the given cyclecount registrations.
        /// </summary>        
        internal static string GetQueryDeleteRegistrations(Collection<int> listOfRegistrationsToRemove, DbTool dbTool)
        {
            // Because AND binds tighter than OR, the WHERE has three alternatives. The first takes
            // listed rows that have no parent or are still open ('O'). The second takes the closed
            // ('C') parents of listed rows. The third takes every child of those closed parents.
            // For example, with list {7}, where 7 and 8 both have parent 3 and row 3 is closed,
            // rows 7, 3 and 8 are deleted.
            var command = dbTool.GetQueryBuilder(false);
            command.DeleteFrom.EscTableName("TORDENIA_CCRE").CRLF.
                    Where.EscTableColumnName("TORDENIA_CCRE", "InternalKey").In.Append(" ( ").AppendConstantValues(listOfRegistrationsToRemove).Append(" ) ").CRLF.
                    And.Append(" ( ").EscTableColumnName("TORDENIA_CCRE", "ParentCountKey").IsNull.
                        Or.EscTableColumnName("TORDENIA_CCRE", "LineStatus").Eq.AppendConstantValues('O').Append(" ) ").
                    Or.Append(" ( ").EscTableColumnName("TORDENIA_CCRE", "InternalKey").In.Append(" ( ").Select.EscTableColumnName("TORDENIA_CCRE", "ParentCountKey").
                        From.EscTableName("TORDENIA_CCRE").
                        Where.EscTableColumnName("TORDENIA_CCRE", "InternalKey").In.Append(" ( ").AppendConstantValues(listOfRegistrationsToRemove).Append(" )) ").
                        And.EscTableColumnName("TORDENIA_CCRE", "LineStatus").Eq.AppendConstantValues('C').Append(" ) ").CRLF.
                    Or.Append(" ( ").EscTableColumnName("TORDENIA_CCRE", "ParentCountKey").In.Append(" ( ").Select.EscTableColumnName("TORDENIA_CCRE", "InternalKey").
                        From.EscTableName("TORDENIA_CCRE").
                        Where.EscTableColumnName("TORDENIA_CCRE", "LineStatus").Eq.AppendConstantValues('C').
                        And.EscTableColumnName("TORDENIA_CCRE", "InternalKey").In.Append(" ( ").Select.EscTableColumnName("TORDENIA_CCRE", "ParentCountKey").
                        From.EscTableName("TORDENIA_CCRE").
                        Where.EscTableColumnName("TORDENIA_CCRE", "InternalKey").In.Append(" ( ").AppendConstantValues(listOfRegistrationsToRemove).Append(" ))) ) ");
            // The list values go in as constants through AppendConstantValues, and the same list
            // is embedded three times.
            return command.ToString();
        }

        /// <summary>
        ///     Returns query which can be sent to SAP B1 database and returns locked locations for the given location code.
        /// </summary>        
        /// <param name="locationCode">locationCode.</param>
        internal static string GetQueryGetLockedLocations(string locationCode, CultureInfo cultureDatabase)
        {
            // Returns codes of locations that have a LockedBy value.
            StringBuilder command = new StringBuilder();
            command.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_OSSL", "Code");
            command.Append(" FROM ");
            command.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            command.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(command, "TORDENIA_OSSL", "LockedBy");
            command.Append(" IS NOT NULL ");

            // With a null or empty code every locked location is returned. Otherwise the query is
            // limited to that code and returns no row when it is not locked.
            if (!string.IsNullOrEmpty(locationCode))
            {
                command.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(command, "TORDENIA_OSSL", "Code");
                command.Append(" = ");
                command.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, cultureDatabase));
            }

            return command.ToString();
        }
        #endregion
    }
}
