/*
 * Builds SQL statements as text for production-order picking and for TORDENIA_ASND registrations,
 * and returns each one as a string. Every method gets a fresh query builder from the DbTool and
 * appends escaped table and column names. Values are added through FormatAndEscapeColumnValue with
 * the tool's CultureInfo, so they never go into the SQL unformatted. The methods share no state
 * and can be called in any order. The ASN methods delete, close or read registrations, filtered by
 * base document, card code, a list of internal keys, base line and user.
 */
using System;
using System.Collections.ObjectModel;

using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Shared;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Builds an UPDATE that adds quantity to U_TORDENIA_QTYP of one WOR1 line. The addition happens
        /// in the database, so two calls each add their own amount. A negative quantity lowers the
        /// picked total.
        /// </summary>
        public static string UpdateQuantityPickedProductionOrderLine(Int32 productionDocEntry, Int32 productionLineNum, Double quantity, DbTool dbTool)
        {
            DbQueryBuilder qb;
            qb = dbTool.GetQueryBuilder(false);
            qb.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("WOR1"));
            qb.Append(" SET");
            SqlCommandHelper.AddTableColumnName(qb, "WOR1", "U_TORDENIA_QTYP");
            // IFNULL turns a NULL picked quantity into 0 before adding. Without it, NULL plus any
            // amount stays NULL in SQL, so the first pick of a line would be lost. Example: a
            // column of NULL with quantity 5 gives 5, and a column of 3 with quantity -1 gives 2.
            qb.AppendFormat(" = {0}(", qb.IFNULL);
            SqlCommandHelper.AddTableColumnName(qb, "WOR1", "U_TORDENIA_QTYP");
            qb.Append(" , 0) + "); //IFNULL
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(quantity, dbTool.CultureInfo));
            // Both DocEntry and LineNum must match. A pair that matches no WOR1 row updates
            // nothing and raises no error here.
            qb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(qb, "WOR1", "DocEntry");
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionDocEntry, dbTool.CultureInfo));
            qb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qb, "WOR1", "LineNum");
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionLineNum, dbTool.CultureInfo));

            return qb.ToString();
        }

        /// <summary>
        /// Returns the production order only when its TORDENIA_OSPL row uses the given pick-to location
        /// and has LockPickedItemsForPickTo = 'Y'. No row means stock is not locked for that order
        /// and location.
        /// </summary>
        public static String GetProductionOrderForLockingStockOnPickingToPickToLocation(Int32 productionDocEntry, String locationCode, DbTool dbTool)
        {
            DbQueryBuilder qb = dbTool.GetQueryBuilder(false);

            qb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(qb, "OWOR", "DocEntry", "DocEntry");
            qb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qb, "OWOR", "Type", "Type");

            qb.Append("\r\n\r\n FROM ");
            qb.Append(SqlCommandHelper.EscapeTableName("OWOR"));
            // INNER JOIN: an order whose U_TORDENIA_PLCD has no matching TORDENIA_OSPL code gives no row.
            qb.Append("\r\n INNER JOIN ");
            qb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
            qb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_OSPL", "Code");
            qb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qb, "OWOR", "U_TORDENIA_PLCD");

            // All three conditions must hold together, and the INNER JOIN has already dropped
            // orders with no settings row.
            qb.Append("\r\n\r\n WHERE ");
            qb.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionDocEntry, dbTool.CultureInfo));
            qb.Append("\r\n AND ");
            qb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "PickToLocationCode"));
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbTool.CultureInfo));
            qb.Append("\r\n AND ");
            qb.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "LockPickedItemsForPickTo"));
            qb.Append(" = ");
            // The flag is compared to the literal 'Y'. Any other stored value, including NULL,
            // excludes the row.
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));

            return qb.ToString();
        }

        /// <summary>
        /// Builds a SELECT of a production order's DocEntry and line number for an item, ordered so
        /// the row with the most quantity still to pick comes first. Normally the item is matched
        /// against the WOR1 lines. In disassembly mode it is matched against the OWOR header item,
        /// and LineNum is the constant -1. Remaining quantity is PlannedQty minus the picked
        /// quantity, with NULL counted as 0.
        /// </summary>
        public static String GetProductionOrderLineForNonPickedGoods(Int32 productionDocEntry, String itemCode, Boolean isDisassembly, DbTool dbTool)
        {
            DbQueryBuilder qb = dbTool.GetQueryBuilder(false);

            qb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(qb, "OWOR", "DocEntry", "DocEntry");
            qb.Append(", ");
            // The two branches select the same LineNum alias, so callers read the same columns in
            // both modes. In disassembly there is no joined WOR1 line, so -1 takes its place.
            if (!isDisassembly)
            {
                SqlCommandHelper.AddTableColumnNameWithAs(qb, "WOR1", "LineNum", "LineNum");
            }
            else
            {
                SqlCommandHelper.AddIntQuantityColumnWithName(qb, "LineNum", -1);
            }

            qb.Append("\r\n\r\n FROM ");
            qb.Append(SqlCommandHelper.EscapeTableName("OWOR"));
            // WOR1 is joined only when reading component lines. In disassembly the query uses only
            // OWOR, and PlannedQty and U_TORDENIA_QTYP come from the header.
            if (!isDisassembly)
            {
                qb.Append("\r\n INNER JOIN ");
                qb.Append(SqlCommandHelper.EscapeTableName("WOR1"));
                qb.Append(" ON ");
                SqlCommandHelper.AddTableColumnName(qb, "WOR1", "DocEntry");
                qb.Append(" = ");
                SqlCommandHelper.AddTableColumnName(qb, "OWOR", "DocEntry");
            }

            qb.Append("\r\n\r\n WHERE ");
            qb.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionDocEntry, dbTool.CultureInfo));
            qb.Append("\r\n AND ");
            // The item filter must use the same table as the selected line. Using WOR1 here in
            // disassembly mode would reference a table that is not in the FROM clause.
            if (isDisassembly)
            {
                qb.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "ItemCode"));
            }
            else
            {
                qb.Append(SqlCommandHelper.EscapeTableColumnName("WOR1", "ItemCode"));
            }
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));

            // The sort is by remaining quantity, descending. Example: line A planned 10 and picked
            // 8 leaves 2, and line B planned 5 and picked NULL leaves 5, so B sorts before A. An
            // over-picked line has a negative remainder and sorts after all of these.
            if (isDisassembly)
            {
                qb.AppendFormat("\r\n  ORDER BY ({0} - {1}({2},0)) DESC ", SqlCommandHelper.EscapeTableColumnName("OWOR", "PlannedQty"), qb.IFNULL, SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_QTYP"));
            }
            else
            {
                qb.AppendFormat("\r\n  ORDER BY ({0} - {1}({2},0)) DESC ", SqlCommandHelper.EscapeTableColumnName("WOR1", "PlannedQty"), qb.IFNULL, SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_QTYP"));
            }

            return qb.ToString();
        }
        
        #region Delete ASN registrations

        /// <summary>
        /// Deletes registrations for one base document, identified by BaseType and BaseEntry. A
        /// null baseLine or userSign leaves that filter out. Example: baseLine null and userSign 7
        /// delete every line of the document that user 7 registered. Both null delete every
        /// registration of the document.
        /// </summary>
        internal static string GetQueryDeleteASNRegistrations(string baseType, Int32 baseEntry, Int32? baseLine, int? userSign, DbTool dbTool)
        {
            var qb = dbTool.GetQueryBuilder(false);
            qb.AppendFormat("DELETE FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ASND"));
            qb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "BaseType");
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseType, dbTool.CultureInfo));
            qb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "BaseEntry");
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, dbTool.CultureInfo));

            if (baseLine != null)
            {
                qb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "BaseLine");
                qb.Append(" = ");
                qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseLine, dbTool.CultureInfo));
            }

            if (userSign != null)
            {
                qb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "UserSign");
                qb.Append(" = ");
                qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userSign, dbTool.CultureInfo));
            }

            return qb.ToString();
        }
        
        /// <summary>
        /// Works like the base-entry delete, but keyed by business partner CardCode instead of a
        /// document. It removes every registration of the given base type for that card code across
        /// all documents, limited to one user when userSign is set.
        /// </summary>
        internal static string GetQueryDeleteASNRegistrationsForAutoSelectPO(string baseType, string cardCode, int? userSign, DbTool dbTool)
        {
            var qb = dbTool.GetQueryBuilder(false);
            qb.AppendFormat("DELETE FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ASND"));
            qb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "BaseType");
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseType, dbTool.CultureInfo));
            qb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "CardCode");
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbTool.CultureInfo));
            
            if (userSign != null)
            {
                qb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "UserSign");
                qb.Append(" = ");
                qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userSign, dbTool.CultureInfo));
            }

            return qb.ToString();
        }

        #endregion
        #region Close ASN registrations

        /// <summary>
        /// Marks open registrations as closed ('C'), stamps the closing user and increments
        /// Version. A non-null baseEntry selects rows by BaseType and BaseEntry and ignores
        /// listOfASNkeys. Otherwise rows are chosen by InternalKey from the list, and baseType is
        /// not used. A non-null baseLine narrows either form.
        /// </summary>
        internal static string GetQueryCloseASNRegistrations(string baseType, Int32? baseEntry, Int32? baseLine, Collection<int> listOfASNkeys, int userSign, DbTool dbTool)
        {
            var qb = dbTool.GetQueryBuilder(false);
            qb.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ASND"));
            qb.AppendFormat(" SET {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue('C', dbTool.CultureInfo));
            qb.AppendFormat(", {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "UserSign"), SqlCommandHelper.FormatAndEscapeColumnValue(userSign, dbTool.CultureInfo));
            // The increment happens in the database against the stored value, so each row that is
            // closed gets exactly one more than it had.
            qb.AppendFormat(", {0} = {0} + 1 ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "Version"));

            qb.Append(" WHERE ");            
            if (baseEntry != null)
            {
                SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "BaseType");
                qb.Append(" = ");
                qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseType, dbTool.CultureInfo));
                qb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "BaseEntry");
                qb.Append(" = ");
                qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, dbTool.CultureInfo));
            }
            else
            {
                // The flag is 1 only before the first key, so a comma goes in front of every key
                // except the first. Example: keys 4 and 9 produce "IN (4, 9)".
                uint flag = 1;                
                qb.AppendFormat("{0} IN (", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "InternalKey"));
                foreach (int key in listOfASNkeys)
                {
                    if (flag != 1)
                    {
                        qb.Append(", ");
                    }
                    qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(key, dbTool.CultureInfo));
                    flag = 0;
                }
                qb.Append(") ");
            }

            // This condition is appended after either branch with a leading AND. It relies on the
            // branch above having written a complete first condition.
            if (baseLine != null)
            {
                qb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "BaseLine");
                qb.Append(" = ");
                qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseLine, dbTool.CultureInfo));
            }


            // Only rows still open ('O') are touched. Running the same close twice therefore
            // changes nothing the second time and does not bump Version again.
            qb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "LineStatus");
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('O', dbTool.CultureInfo));            

            return qb.ToString();
        }

        #endregion

        /// <summary>
        /// Builds a SELECT of open ASN registrations for one user, with WTQ1 warehouse and unit
        /// data and TORDENIA_ITRI batch data. A non-null baseEntry selects by base type and entry and
        /// ignores listOfASNkeys; otherwise the rows come from the InternalKey list. baseLine
        /// narrows either form.
        /// </summary>
        internal static string GetASNRegistrationsWhsTransferInfo(Int32? baseEntry, Int32? baseLine, Collection<int> listOfASNkeys, int userID, DbTool dbTool)
        {
            var qb = dbTool.GetQueryBuilder(false);
            qb.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseEntry"));
            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseLine"));
            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "ItemCode"));
            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "InternalKey"));
            qb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(qb, "TORDENIA_ASND", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey");
            qb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(qb, "TORDENIA_ASND", "LogUnitIdentKey", "LogUnitIdentKey");
            qb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(qb, "TORDENIA_ASND", "SSCC", "SSCC");
            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "Quantity"));
            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "QuantityUom2"));
            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "StorLocCode"));
            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("WTQ1", "FromWhsCod"));
            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("WTQ1", "WhsCode"));
            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "CardCode"));
            qb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(qb, "TORDENIA_ITRI", "BatchNumber", "BatchNumber");
            qb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(qb, "TORDENIA_ITRI", "InternalBatchNumber", "InternalBatchNumber");
            qb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(qb, "TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");
            // COALESCE takes WTQ1.NumPerMsr when a transfer-request line was joined, and otherwise
            // the registration's own QuantityPerUom. Example: a registration with no matching WTQ1
            // line gets its stored QuantityPerUom, while UomCode comes back NULL.
            qb.CRLF
                .Comma.Append("COALESCE( ").EscTableColumnName("WTQ1", "NumPerMsr").Comma.EscTableColumnName("TORDENIA_ASND", "QuantityPerUom").Append(" )").EscColumnName("NumPerMsr")
                .CRLF.Comma.EscTableColumnName("WTQ1", "UomCode");
            qb.AppendFormat("\r\n  FROM {0} ",SqlCommandHelper.EscapeTableName("TORDENIA_ASND"));
            // The BaseType test sits in the ON clause rather than the WHERE clause. Registrations
            // of other base types are therefore kept with NULL WTQ1 columns instead of being
            // dropped by the join.
            qb.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("WTQ1"), SqlCommandHelper.EscapeTableColumnName("WTQ1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseEntry"));
            qb.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("WTQ1", "LineNum"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseLine"));
            qb.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue(SboObjectTypes.InventoryTransferRequest, dbTool.CultureInfo));
            // A LEFT JOIN is used so that registrations without an ItemTransactionalInfoKey are
            // still returned, with NULL batch number, internal batch number and best-before date.
            qb.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "ItemTransactionalInfoKey"));
            qb.Append("\r\n  WHERE ");
            // In this branch the base type is fixed to InventoryTransferRequest instead of being
            // passed in. Only transfer-request registrations for the entry are selected.
            if (baseEntry != null)
            {
                SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "BaseType");
                qb.Append(" = ");
                qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboObjectTypes.InventoryTransferRequest, dbTool.CultureInfo));
                qb.Append("\r\n  AND ");
                SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "BaseEntry");
                qb.Append(" = ");
                qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry, dbTool.CultureInfo));
            }
            else
            {
                // This is the same first-element flag as in the close query: a comma goes before
                // every key except the first.
                uint flag = 1;
                qb.AppendFormat("{0} IN (", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "InternalKey"));
                foreach (int key in listOfASNkeys)
                {
                    if (flag != 1)
                    {
                        qb.Append(", ");
                    }
                    qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(key, dbTool.CultureInfo));
                    flag = 0;
                }
                qb.Append(") ");
            }
            if (baseLine != null)
            {
                qb.Append("\r\n  AND ");
                SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "BaseLine");
                qb.Append(" = ");
                qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(baseLine, dbTool.CultureInfo));
            }
            qb.Append("\r\n  AND ");
            SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "LineStatus");
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue('O', dbTool.CultureInfo));

            // The WTQ1 line must be open only when selecting by baseEntry. Because the test is in
            // the WHERE clause, it also drops registrations with no matching WTQ1 line in that
            // mode. In the key-list mode, rows whose transfer line is closed or missing are still
            // returned.
            if (baseEntry != null)
            {
                qb.Append("\r\n  AND ");
                SqlCommandHelper.AddTableColumnName(qb, "WTQ1", "LineStatus");
                qb.Append(" = ");
                qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));
            }

            // The user filter is always applied, so only registrations whose UserSign equals
            // userID are returned, whichever selection mode is used.
            qb.Append("\r\n  AND ");
            SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_ASND", "UserSign");
            qb.Append(" = ");
            qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userID, dbTool.CultureInfo));
            
            return qb.ToString();
        }
    }
}
