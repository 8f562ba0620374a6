/*
 * Builds SQL text for storage-location checks and a few related lookups and updates. Each method
 * assembles one statement in a local StringBuilder, or in the DbTool query builder for one method,
 * and returns it as a string without running it. Table and column names go through
 * SqlCommandHelper escaping, and every literal value is passed through FormatAndEscapeColumnValue
 * with the caller's database culture. Most methods answer one question: which rows in one table
 * refer to a given storage location code through one or more columns. The methods share no state,
 * so they can be called in any order and from any thread.
 */
using System;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Builds an UPDATE that sets the route line reference on every TORDENIA_PLPH row that a
        /// given pick list header points to through its PickListProposalEntry column. The nullable
        /// route values are passed to FormatAndEscapeColumnValue as they are, so what a null
        /// becomes in the SQL depends on that helper.
        /// </summary>
        internal static string GetQueryUpdateRouteLineOfProposalOnPickList(int picklistDocEntry, int? routeDocEntry, int? routeLineNum, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            // Only TORDENIA_PLPH is updated. TORDENIA_PLHE is read only by the subquery below.
            querySb.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            querySb.Append(" SET ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_PLPH", "RouteLineDocEntry");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeDocEntry, dbCultureInfo));
            querySb.Append(", ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_PLPH", "RouteLineLineNum");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(routeLineNum, dbCultureInfo));
            querySb.Append(", ");
            // Version is raised by one in the same statement on every updated row. For example, a
            // row at Version 3 is left at Version 4, so anything comparing Version can see that
            // the row changed.
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_PLPH", "Version");
            querySb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_PLPH", "Version");
            querySb.Append(" + 1 ");
            querySb.Append(" WHERE ");
            // The IN subquery selects the proposal entries of the pick list header with this
            // DocEntry. If that header has no proposal entry, or does not exist, the UPDATE
            // matches no rows.
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_PLPH", "DocEntry");
            querySb.Append(" IN ( SELECT ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_PLHE", "PickListProposalEntry");
            querySb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_PLHE", "DocEntry");
            querySb.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(picklistDocEntry, dbCultureInfo));
            querySb.Append(" )");

            return querySb.ToString();
        }

        #region Route
        /// <summary>
        /// Builds a SELECT that reads the LoadingDock of the route header whose DocEntry equals
        /// routeEntry.
        /// </summary>
        internal static string GetQueryGetLoadingDockOfRoute(object routeEntry, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_RTHE", "LoadingDock");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));
            querySb.Append(" WHERE ");
            querySb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_RTHE", "DocEntry"));
            querySb.Append(" = ");
            // routeEntry is unboxed with a direct int cast. A null argument throws
            // NullReferenceException, and a boxed value of another type, such as a long or a
            // string, throws InvalidCastException before any SQL is built.
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue((int)routeEntry, dbCultureInfo));

            return querySb.ToString();
        }

        /// <summary>
        /// Looks the other way from the route query above: it returns the DocEntry of every route
        /// header whose LoadingDock equals the given storage location. An empty result means no
        /// route refers to it as loading dock.
        /// </summary>
        internal static string GetQueryIsStorageLocationAlreadyUsedOnRoute(string storageLocation, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_RTHE", "DocEntry");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_RTHE", "LoadingDock");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storageLocation, dbCultureInfo));

            return querySb.ToString();
        }
        #endregion Route

        #region Warehouse
        /// <summary>
        /// Finds warehouses that use the location in any of three role columns: StorLocLogCar,
        /// StorLocRetItem or StorLocLostAndFound. The conditions are joined with OR, so a warehouse
        /// that uses the same code in two roles is still returned only once.
        /// </summary>
        internal static string GetQueryIsStorageLocationAlreadyUsedOnWarehouse(string storageLocation, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            querySb.Append("SELECT ");
            // The selected Code column is given the alias Code, so the result column name does not
            // depend on the table prefix.
            SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_OSWH", "Code", "Code");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_OSWH", "StorLocLogCar");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storageLocation, dbCultureInfo));
            querySb.Append(" OR ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_OSWH", "StorLocRetItem");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storageLocation, dbCultureInfo));
            querySb.Append(" OR ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_OSWH", "StorLocLostAndFound");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storageLocation, dbCultureInfo));

            return querySb.ToString();
        }
        #endregion Warehouse

        #region Item
        /// <summary>
        /// Returns the ItemCode of every TORDENIA_ITWL row whose DefaultLocationZone equals the
        /// location. This is the only column of that table compared here.
        /// </summary>
        internal static string GetQueryIsStorageLocationAlreadyUsedOnItem(string storageLocation, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_ITWL", "ItemCode", "ItemCode");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITWL"));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_ITWL", "DefaultLocationZone");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storageLocation, dbCultureInfo));

            return querySb.ToString();
        }
        #endregion Item

        #region Inventory
        /// <summary>
        /// Checks the inventory detail table, TORDENIA_INVD, by StorLocCode and returns the
        /// InternalKey of each matching row. The method below runs the same check on the total
        /// table.
        /// </summary>
        internal static string GetQueryIsStorageLocationAlreadyUsedOnInventory(string storageLocation, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_INVD", "InternalKey", "InternalKey");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_INVD", "StorLocCode");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storageLocation, dbCultureInfo));

            return querySb.ToString();
        }

        /// <summary>
        /// Same check as the detail query above, but on TORDENIA_INVT. A location can appear in one
        /// of these two tables and not the other, so a full usage check needs both queries.
        /// </summary>
        internal static string GetQueryIsStorageLocationAlreadyUsedOnInventoryTotal(string storageLocation, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_INVT", "InternalKey", "InternalKey");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_INVT", "StorLocCode");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storageLocation, dbCultureInfo));

            return querySb.ToString();
        }
        #endregion Inventory

        #region MoveOrder
        /// <summary>
        /// Returns DocEntry and LineNum of each move order line that has the location as source or
        /// as destination. A line that moves stock within the same location matches both conditions
        /// but is returned once.
        /// </summary>
        internal static string GetQueryIsStorageLocationAlreadyUsedOnMoveOrderLine(string storageLocation, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_MOLI", "DocEntry", "DocEntry");
            querySb.Append(" , ");
            SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_MOLI", "LineNum", "LineNum");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MOLI"));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_MOLI", "SrcStorLocCode");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storageLocation, dbCultureInfo));
            querySb.Append(" OR ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_MOLI", "DestStorLocCode");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storageLocation, dbCultureInfo));

            return querySb.ToString();
        }
        #endregion MoveOrder

        #region PickList
        /// <summary>
        /// Returns the DocEntry and LineNum of each pick list line whose own StorLocCode equals the
        /// location.
        /// </summary>
        internal static string GetQueryIsStorageLocationAlreadyUsedOnPickListLine(string storageLocation, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_PLLI", "DocEntry", "DocEntry");
            querySb.Append(" , ");
            SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_PLLI", "LineNum", "LineNum");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_PLLI", "StorLocCode");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storageLocation, dbCultureInfo));

            return querySb.ToString();
        }

        /// <summary>
        /// Unlike the line query above, this checks the pick list header's DestStorLocCode and
        /// returns only header DocEntry values.
        /// </summary>
        internal static string GetQueryIsStorageLocationAlreadyUsedOnPickList(string storageLocation, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_PLHE", "DocEntry", "DocEntry");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_PLHE", "DestStorLocCode");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storageLocation, dbCultureInfo));
            
            return querySb.ToString();
        }

        /// <summary>
        /// Same destination check as the pick list header query, applied to the TORDENIA_PLPH
        /// proposal rows.
        /// </summary>
        internal static string GetQueryIsStorageLocationAlreadyUsedOnPickListProposal(string storageLocation, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_PLPH", "DocEntry", "DocEntry");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_PLPH", "DestStorLocCode");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storageLocation, dbCultureInfo));

            return querySb.ToString();
        }
        #endregion PickList
        
        #region Production Line
        /// <summary>
        /// Returns the ParentCode of each TORDENIA_CBLU row whose CanBeLinedUpLocationCode equals
        /// the given location. One parent can be returned several times if it has more than one
        /// matching row.
        /// </summary>
        internal static string GetQueryGetProductionLinesForLineUpLocation(string canBeLinedUpLocation, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_CBLU", "ParentCode", "ParentCode");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_CBLU", "CanBeLinedUpLocationCode");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(canBeLinedUpLocation, dbCultureInfo));

            return querySb.ToString();
        }
        #endregion Production Line

        #region Storage Location
        /// <summary>
        /// Finds other active locations that clash with a verification code. The code is compared
        /// against both VerificationCode and Code, so another location whose Code equals the
        /// verification code also counts. For example, when location A is given verification code
        /// X1, an active location B with VerificationCode X1 or Code X1 is returned, and A itself
        /// is left out.
        /// </summary>
        internal static string GetActiveLocationsWithSameVerificationCode(string ignoreLocationCode, string verificationCode, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_OSSL", "Code", "Code");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            querySb.Append(" WHERE ");
            // The parentheses are needed because AND binds tighter than OR. Without them, the
            // exclusion of ignoreLocationCode and the IsActive filter would apply only to the Code
            // comparison, and inactive locations or the ignored location could match on
            // VerificationCode.
            querySb.Append(" (");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_OSSL", "VerificationCode");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(verificationCode, dbCultureInfo));
            querySb.Append(" OR ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_OSSL", "Code");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(verificationCode, dbCultureInfo));
            querySb.Append(" ) ");
            querySb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_OSSL", "Code");
            querySb.Append(" <> ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(ignoreLocationCode, dbCultureInfo));
            querySb.Append(" AND ");
            // Only rows with IsActive set to the literal Y are kept, so inactive locations may
            // share the verification code without being reported.
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_OSSL", "IsActive");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCultureInfo));

            return querySb.ToString();
        }

        /// <summary>
        /// Returns production line codes that refer to the location in any of four columns: parent,
        /// input, output or rest location. These are joined with OR, so each production line
        /// appears at most once however many of the four match.
        /// </summary>
        internal static string GetQueryGetProductionLinesForLocation(string locationCode, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            querySb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(querySb, "TORDENIA_OSPL", "Code", "Code");
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
            querySb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_OSPL", "ParentProductionLineCode");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));
            querySb.Append(" OR ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_OSPL", "InputLocationCode");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));
            querySb.Append(" OR ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_OSPL", "OutputLocationCode");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));
            querySb.Append(" OR ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_OSPL", "RestLocationCode");
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));

            return querySb.ToString();
        }

        /// <summary>
        /// Uses the fluent builder from dbTool instead of a StringBuilder, and takes value
        /// formatting from dbTool.CultureInfo. The query counts TORDENIA_OSPL rows of Type "Beas"
        /// whose InputLocationCode or PickToLocationCode equals the location. The result is a
        /// single row, and a count of zero means no such line. The explicit " ( " and " ) " around
        /// the two location tests keep the Type condition applying to both of them, for the same
        /// AND-over-OR reason as in the verification code query.
        /// </summary>
        internal static string GetQueryIsInputLocationOfBeasProductionLine(string locationCode, DbTool dbTool)
        {
            var query = dbTool.GetQueryBuilder(false)
                  .Select.Append(" COUNT(*) ").CRLF //returns the count instead of T/F due to returning the count
                  .From.EscTableName("TORDENIA_OSPL").WithNoLock.CRLF
                  .Where.EscTableColumnName("TORDENIA_OSPL", "Type")
                  .Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Beas", dbTool.CultureInfo)).CRLF
                  .And.Append(" ( ").EscTableColumnName("TORDENIA_OSPL", "InputLocationCode")
                  .Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbTool.CultureInfo)).CRLF
                  .Or.EscTableColumnName("TORDENIA_OSPL", "PickToLocationCode")
                  .Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbTool.CultureInfo))
                  .Append(" ) ");

            // ToString on the builder produces the final SQL text, including the line breaks added
            // by CRLF.
            return query.ToString();
        }
        #endregion Storage Location

        #region Sales Delivery
        /// <summary>
        /// Convenience overload that passes null for quantityPerUom, so the built query has no
        /// NumPerMsr filter.
        /// </summary>
        public static string GetQueryGetOpenQtyFromSalesDelivery(int salesDeliveryNoteDocEntry, string itemCode, string sscc, CultureInfo dbCultureInfo)
        {
            return GetQueryGetOpenQtyFromSalesDelivery(salesDeliveryNoteDocEntry, itemCode, sscc, null, dbCultureInfo);
        }

        /// <summary>
        /// Returns OpenInvQty, OpenQty, NumPerMsr and LineNum of the delivery lines of one delivery
        /// document for one item. Further filters are added only when quantityPerUom or sscc are
        /// given.
        /// </summary>
        public static string GetQueryGetOpenQtyFromSalesDelivery(int salesDeliveryNoteDocEntry, string itemCode, string sscc, double? quantityPerUom, CultureInfo dbCultureInfo)
        {
            StringBuilder querySb = new StringBuilder();

            querySb.Append("SELECT ");
            querySb.Append(SqlCommandHelper.EscapeTableName("DLN1"));
            querySb.Append(".");
            querySb.Append(SqlCommandHelper.EscapeColumnName("OpenInvQty"));
            querySb.Append(", ");
            querySb.Append(SqlCommandHelper.EscapeTableName("DLN1"));
            querySb.Append(".");
            querySb.Append(SqlCommandHelper.EscapeColumnName("OpenQty"));
            querySb.Append(", ");
            querySb.Append(SqlCommandHelper.EscapeTableName("DLN1"));
            querySb.Append(".");
            querySb.Append(SqlCommandHelper.EscapeColumnName("NumPerMsr"));
            querySb.Append(", ");
            querySb.Append(SqlCommandHelper.EscapeTableName("DLN1"));
            querySb.Append(".");
            querySb.Append(SqlCommandHelper.EscapeColumnName("LineNum"));
            querySb.Append(" FROM ");
            querySb.Append(SqlCommandHelper.EscapeTableName("DLN1"));
            // The inner join keeps only delivery lines that have at least one TORDENIA_INVD row with
            // matching DocEntry, TransType = ObjType and DocLineNum = LineNum. A delivery line
            // without such a row is never returned, even if it still has an open quantity.
            querySb.Append(" INNER JOIN ");
            querySb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVD"));
            querySb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_INVD", "DocEntry");
            querySb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(querySb, "DLN1", "DocEntry");
            querySb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_INVD", "TransType");
            querySb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(querySb, "DLN1", "ObjType");
            querySb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(querySb, "TORDENIA_INVD", "DocLineNum");
            querySb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(querySb, "DLN1", "LineNum");
            querySb.Append(" WHERE ");
            // Together with the ItemCode condition, this restricts the query to the lines of the
            // given delivery document for the given item. Both conditions are always present,
            // while the filters after them are optional.
            querySb.Append(SqlCommandHelper.EscapeColumnName("DLN1"));
            querySb.Append(".");
            querySb.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(salesDeliveryNoteDocEntry, dbCultureInfo));
            querySb.Append(" AND ");
            querySb.Append(SqlCommandHelper.EscapeColumnName("DLN1"));
            querySb.Append(".");
            querySb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            querySb.Append(" = ");
            querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));

            // When a units-per-measure value is given, only lines with exactly that NumPerMsr are
            // kept. For example, 12 keeps lines packed 12 per unit and drops lines packed 6 per
            // unit. The value is formatted with dbCultureInfo like the other literals.
            if (quantityPerUom != null)
            {
                querySb.Append(" AND ");
                querySb.Append(SqlCommandHelper.EscapeColumnName("DLN1"));
                querySb.Append(".");
                querySb.Append(SqlCommandHelper.EscapeColumnName("NumPerMsr"));
                querySb.Append(" = ");
                querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(quantityPerUom.Value, dbCultureInfo));
            }

            // This condition filters on the joined TORDENIA_INVD row. A line is kept only if at least
            // one of its inventory detail rows carries this SSCC.
            if (!string.IsNullOrEmpty(sscc))
            {
                querySb.Append(" AND ");
                querySb.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVD"));
                querySb.Append(".");
                querySb.Append(SqlCommandHelper.EscapeColumnName("SSCC"));
                querySb.Append(" = ");
                querySb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(sscc, dbCultureInfo));
            }

            // One delivery line can join several TORDENIA_INVD rows, for example one per SSCC. Grouping
            // by all four selected columns collapses them back to one row per line. For example,
            // line 2 joined to three detail rows yields one row, not three. Without the GROUP BY,
            // summing OpenQty over the result would count a line once per detail row. Any column
            // added to the SELECT list must also be added here.
            querySb.Append(" GROUP BY ");
            // Column order in GROUP BY does not affect the rows returned, so it can differ from
            // the SELECT order. What matters is that the same four columns appear in both lists.
            querySb.Append(SqlCommandHelper.EscapeTableName("DLN1"));
            querySb.Append(".");
            querySb.Append(SqlCommandHelper.EscapeColumnName("OpenQty"));
            querySb.Append(", ");
            querySb.Append(SqlCommandHelper.EscapeTableName("DLN1"));
            querySb.Append(".");
            querySb.Append(SqlCommandHelper.EscapeColumnName("LineNum"));
            querySb.Append(", ");
            querySb.Append(SqlCommandHelper.EscapeTableName("DLN1"));
            querySb.Append(".");
            querySb.Append(SqlCommandHelper.EscapeColumnName("NumPerMsr"));
            querySb.Append(", ");
            querySb.Append(SqlCommandHelper.EscapeTableName("DLN1"));
            querySb.Append(".");
            querySb.Append(SqlCommandHelper.EscapeColumnName("OpenInvQty"));

            return querySb.ToString();
        }
        #endregion Sales Delivery

    }
}
