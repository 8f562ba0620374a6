/*
 * Builds SQL text for pick-list lookups, empty serial-number and batch-attribute result shapes,
 * batch attributes of one item, production lines and open purchase orders. Each method
 * concatenates escaped table and column names and formatted literal values through
 * SqlCommandHelper. The methods share no state: each starts from a new StringBuilder or a
 * DbQueryBuilder taken from the given DbTool and returns the text, except GetOpenPurchaseOrders,
 * which returns the builder itself. Optional filters are added only when their argument is set.
 * GetNoBatchAttributes returns the same four columns as GetBatchAttributesData but no rows.
 */
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Gui;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Resources;
using System.Linq;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Sbo.Logex.AddOn
{
    public static partial class SboCommands
    {
        #region QUERIES

        #region SHARED

        #region GetAllPickListEntries

        /// <summary>
        /// Returns SQL query string for getting all PickList 
        /// </summary>
        /// <param name="pickListDocEntry">[Optional] DocEntry as a search criteria</param>
        /// <param name="cardCode">[Optional] CardCode [like?] - wildcard search</param>
        /// <param name="storLocCode">[Optional] StorLocCode - will match StorLocCode as destination location!</param>
        /// <param name="customerCollect">Are we looking for customer collect picklists?</param>
        /// <param name="pickListType">PickList types</param>
        /// <param name="shippingID">[Optional] ShippingID to search by</param>
        /// <param name="waveKey">[Optional] WaveKey to search by</param>
        /// <param name="sboWarehouses">[Optional] List of SBO warehouse codes to search by - if given, HDRs are searched that contain at least one destination SBO warehouse from the list</param>
        /// <returns>String containing query</returns>
        /// <remarks>If one or whole select clause contains DISTINCT option, the RDB ORDER BY clause items must appear in the select list:
        /// https://docs.microsoft.com/en-us/sql/t-sql/queries/select-order-by-clause-transact-sql#:~:text=If%20one%20or%20whole%20select%20clause%20contains%20DISTINCT%20option%2C%20the%20RDB%20ORDER%20BY%20clause%20items%20must%20appear%20in%20the%20select%20list
        /// DISTINCT and ORDER BY expressions must match on PostgreSQL as well.</remarks>
        internal static string GetQueryGetAllPickListEntries(int? pickListDocEntry, string cardCode, string storLocCode, bool customerCollect, string pickListType, int? shippingID,
            int? waveKey, IList<string> sboWarehouses, DbTool dbTool)
        {
            // The builder collects the query piece by piece. WITH_NOLOCK is read from this same
            // builder and appended after every table name, so all tables in this query get the
            // same hint text.
            DbQueryBuilder dbQueryBuilder = dbTool.GetQueryBuilder(false);
            // DISTINCT is needed because the joins to the line tables produce one row per
            // pick-list line. A header with three lines would otherwise return its DocEntry three
            // times. Only the header DocEntry is selected, so the result is a list of header keys.
            dbQueryBuilder.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(dbQueryBuilder, TordeniaPLHE.TableName, TordeniaPLHE.Columns.DocEntry, TordeniaPLHE.Columns.DocEntry);
            dbQueryBuilder.Append(" FROM ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName(TordeniaPLHE.TableName));
            dbQueryBuilder.Append(dbQueryBuilder.WITH_NOLOCK);
            // This is an inner join, so headers without any TordeniaPLLI line are left out of the
            // result.
            dbQueryBuilder.Append(" INNER JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName(TordeniaPLLI.TableName));
            dbQueryBuilder.Append(dbQueryBuilder.WITH_NOLOCK);
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLLI.TableName, TordeniaPLLI.Columns.DocEntry);
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLHE.TableName, TordeniaPLHE.Columns.DocEntry);
            // Each line is matched to its base line in TordeniaPLPL by document key and line
            // number. The third condition limits this to lines whose BaseType holds the
            // TordeniaPLPH table name.
            dbQueryBuilder.Append(" INNER JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName(TordeniaPLPL.TableName));
            dbQueryBuilder.Append(dbQueryBuilder.WITH_NOLOCK);
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLLI.TableName, TordeniaPLLI.Columns.BaseEntry);
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLPL.TableName, TordeniaPLPL.Columns.DocEntry);
            dbQueryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLLI.TableName, TordeniaPLLI.Columns.BaseLine);
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLPL.TableName, TordeniaPLPL.Columns.LineNum);
            dbQueryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLLI.TableName, TordeniaPLLI.Columns.BaseType);
            dbQueryBuilder.Append(" = ");
            // The table name is formatted here as a literal value, not as an escaped identifier,
            // because it is compared with the data stored in BaseType.
            dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(TordeniaPLPH.TableName, dbTool.CultureInfo));

            // TordeniaPLPH is joined through the base line's DocEntry. The ShippingID filter below
            // reads from this table, and the inner join also drops lines whose base line has no
            // TordeniaPLPH row.
            dbQueryBuilder.Append(" INNER JOIN ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName(TordeniaPLPH.TableName));
            dbQueryBuilder.Append(dbQueryBuilder.WITH_NOLOCK);
            dbQueryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLPL.TableName, TordeniaPLPL.Columns.DocEntry);
            dbQueryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLPH.TableName, TordeniaPLPH.Columns.DocEntry);

            // These joins bring in the TordeniaOSWH table, which the SboWhsCode IN filter further down
            // relies on. Both blocks test the same condition and must stay in step, or the filter
            // refers to a table that is not in the query.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                // OSEL is reached through the header's destination storage location code. OSWH is
                // then reached through OSEL's Tordenia warehouse code, so each remaining row
                // carries the SBO warehouse code of its destination.
                dbQueryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaOSEL.TableName));
                dbQueryBuilder.Append(dbQueryBuilder.WITH_NOLOCK);
                dbQueryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaOSEL.TableName, TordeniaOSEL.Columns.Code), SqlCommandHelper.EscapeTableColumnName(TordeniaPLHE.TableName, TordeniaPLHE.Columns.DestStorLocCode));
                dbQueryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaOSWH.TableName));
                dbQueryBuilder.Append(dbQueryBuilder.WITH_NOLOCK);
                dbQueryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaOSWH.TableName, TordeniaOSWH.Columns.Code), SqlCommandHelper.EscapeTableColumnName(TordeniaOSEL.TableName, TordeniaOSEL.Columns.TordeniaWhsCode));
            }

            // The first filter that applies writes WHERE and switches this variable to AND for the
            // rest. The IsCustomerCollect test is always added, so the query has a WHERE clause
            // even when every optional argument is null or empty. With none set, the clause only
            // compares IsCustomerCollect with Y or N.
            string strConjunction = " WHERE ";

            // The pick-list filter tests the line table's DocEntry, which equals the header
            // DocEntry through the first join.
            if (pickListDocEntry.HasValue)
            {
                dbQueryBuilder.Append(strConjunction);
                SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLLI.TableName, TordeniaPLLI.Columns.DocEntry);
                dbQueryBuilder.Append(" = ");
                dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry.Value, dbTool.CultureInfo));
                strConjunction = " AND ";
            }

            // A null waveKey, like every other nullable or empty filter here, adds nothing; it
            // does not test the column for NULL.
            if (waveKey.HasValue)
            {
                dbQueryBuilder.Append(strConjunction);
                SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLHE.TableName, TordeniaPLHE.Columns.WaveKey);
                dbQueryBuilder.Append(" = ");
                dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(waveKey.Value, dbTool.CultureInfo));
                strConjunction = " AND ";
            }

            // ShippingID is tested on TordeniaPLPH. A header is therefore kept if at least one of
            // its lines leads to a TordeniaPLPH row with that ID.
            if (shippingID.HasValue)
            {
                dbQueryBuilder.Append(strConjunction);
                SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLPH.TableName, TordeniaPLPH.Columns.ShippingID);
                dbQueryBuilder.Append(" = ");
                dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(shippingID.Value, dbTool.CultureInfo));
                strConjunction = " AND ";
            }

            // The header CardCode is compared with LIKE, so pattern characters in cardCode take
            // effect. An empty string is treated like null and adds no filter.
            if (!string.IsNullOrEmpty(cardCode))
            {
                dbQueryBuilder.Append(strConjunction);
                SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLHE.TableName, TordeniaPLHE.Columns.CardCode);
                dbQueryBuilder.Append(" LIKE ");
                dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, true, dbTool.CultureInfo));
                strConjunction = " AND ";
            }

            // Only the header's destination storage location is matched, by exact equality.
            if (!string.IsNullOrEmpty(storLocCode))
            {
                dbQueryBuilder.Append(strConjunction);
                SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLHE.TableName, TordeniaPLHE.Columns.DestStorLocCode);
                dbQueryBuilder.Append(" = ");
                dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(storLocCode, dbTool.CultureInfo));
                strConjunction = " AND ";
            }

            // PickListType is matched exactly. A null or empty value returns all types.
            if (!string.IsNullOrEmpty(pickListType))
            {
                dbQueryBuilder.Append(strConjunction);
                SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLHE.TableName, TordeniaPLHE.Columns.PickListType);
                dbQueryBuilder.Append(" = ");
                dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListType, dbTool.CultureInfo));
                strConjunction = " AND ";
            }

            //with customer collect - obviously...
            dbQueryBuilder.Append(strConjunction);
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLHE.TableName, TordeniaPLHE.Columns.IsCustomerCollect);
            dbQueryBuilder.Append(" = ");
            // A true customerCollect becomes Y and false becomes N. No argument value covers both
            // kinds, so every call returns only one of them.
            dbQueryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue((customerCollect ? "Y" : "N"), dbTool.CultureInfo));
            strConjunction = " AND ";

            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                // The helper formats the warehouse list into the IN list. A header is kept when
                // its destination location leads to a listed SBO warehouse, and DISTINCT removes
                // the repeats caused by its several lines.
                dbQueryBuilder.AppendFormat("\r\n {0} {1} IN ( {2} )", strConjunction, SqlCommandHelper.EscapeTableColumnName(TordeniaOSWH.TableName, TordeniaOSWH.Columns.SboWhsCode), SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, dbTool.CultureInfo));
                strConjunction = " AND ";
            }

            // Ordering by the header DocEntry keeps the ORDER BY item in the DISTINCT select list,
            // as the remarks require.
            dbQueryBuilder.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(dbQueryBuilder, TordeniaPLHE.TableName, TordeniaPLHE.Columns.DocEntry);
            return dbQueryBuilder.ToString();
        }

        #endregion

        #region GetNoSerialNumbersInStock

        /// <summary>
        /// Returns SQL query string for getting 0 serial numbers
        /// </summary>
        /// <param name="conn"> Current database connection </param>
        /// <returns> Returns SQL query string for getting 0 serial numbers </returns>
        internal static string GetNoSerialNumbersInStock(TordeniaDbConnection conn)
        {
            CultureInfo dBCulture = conn.DbCultureInfo;
            StringBuilder builder = new StringBuilder(254);
            // The TordeniaSENU columns are selected under their own names as aliases, so a reader
            // that looks up columns by name finds the table's names.
            builder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, TordeniaSENU.TableName, TordeniaSENU.Columns.SerialNumber, TordeniaSENU.Columns.SerialNumber);
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, TordeniaSENU.TableName, TordeniaSENU.Columns.Information1, TordeniaSENU.Columns.Information1);
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, TordeniaSENU.TableName, TordeniaSENU.Columns.Information2, TordeniaSENU.Columns.Information2);
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, TordeniaSENU.TableName, TordeniaSENU.Columns.ItriKey, TordeniaSENU.Columns.ItriKey);
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, TordeniaSENU.TableName, TordeniaSENU.Columns.LUID, TordeniaSENU.Columns.LUID);
            builder.Append(" FROM ");
            builder.Append(SqlCommandHelper.EscapeTableName(TordeniaSENU.TableName));
            // The always-false condition returns no rows but keeps the five-column shape. The
            // result can therefore serve as an empty serial-number set with named columns.
            builder.Append(" WHERE 0 = 1 ");
            return builder.ToString();
        }

        #endregion

        #region GetAttributesData

        /// <param name="itemCode"> Item code </param>
        /// <param name="itriKey"> Item internal key</param>
        /// <param name="cultureInfo"> Culture info </param>
        /// <returns> Returns SQL query string for getting attributes data </returns>
        internal static string GetBatchAttributesData(string itemCode, int itriKey, CultureInfo cultureInfo)
        {
            // The 254 is only the builder's starting capacity; the text grows past it as needed.
            StringBuilder builder = new StringBuilder(254);
            builder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, TordeniaITBA.TableName, TordeniaITBA.Columns.InternalKey, TordeniaITBA.Columns.InternalKey);
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, TordeniaITBA.TableName, TordeniaITBA.Columns.BatchAttributeCode, TordeniaITBA.Columns.BatchAttributeCode);
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, TordeniaBATT.TableName, TordeniaBATT.Columns.Name, TordeniaBATT.Columns.Name);
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, TordeniaITBA.TableName, TordeniaITBA.Columns.AttributeValue, TordeniaITBA.Columns.AttributeValue);
            builder.Append("\r\n FROM ");
            builder.Append(SqlCommandHelper.EscapeTableName(TordeniaITBA.TableName));
            // Joining TordeniaBATT supplies each attribute's Name and the U_Sequence used for
            // ordering. An ITBA row whose code has no BATT match is left out.
            builder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaBATT.TableName));
            builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaBATT.TableName, TordeniaBATT.Columns.Code), SqlCommandHelper.EscapeTableColumnName(TordeniaITBA.TableName, TordeniaITBA.Columns.BatchAttributeCode));
            // TordeniaITRI is joined only so the item code can be tested. Both the item code and
            // the ITRI key must match, so a key that belongs to another item yields no rows.
            builder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaITRI.TableName));
            builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaITRI.TableName, TordeniaITRI.Columns.InternalKey), SqlCommandHelper.EscapeTableColumnName(TordeniaITBA.TableName, TordeniaITBA.Columns.ItriKey));
            builder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaITRI.TableName, TordeniaITRI.Columns.ItemCode), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureInfo));
            builder.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaITBA.TableName, TordeniaITBA.Columns.ItriKey), SqlCommandHelper.FormatAndEscapeColumnValue(itriKey, cultureInfo));
            // Attributes come back in the sequence defined on TordeniaBATT, not in code order.
            builder.Append("\r\n ORDER BY ");
            SqlCommandHelper.AddTableColumnName(builder, TordeniaBATT.TableName, TordeniaBATT.Columns.U_Sequence);
            return builder.ToString();
        }

        #endregion

        #region GetNoBatchAttributes

        /// <param name="conn"> Current database connection </param>
        /// <returns> Returns SQL query string for getting 0 batch attributes </returns>
        internal static string GetNoBatchAttributes(TordeniaDbConnection conn)
        {
            CultureInfo dBCulture = conn.DbCultureInfo;
            StringBuilder builder = new StringBuilder(254);
            // These are the same four columns and aliases as in GetBatchAttributesData, so both
            // results have one shape.
            builder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, TordeniaITBA.TableName, TordeniaITBA.Columns.InternalKey, TordeniaITBA.Columns.InternalKey);
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, TordeniaITBA.TableName, TordeniaITBA.Columns.BatchAttributeCode, TordeniaITBA.Columns.BatchAttributeCode);
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, TordeniaBATT.TableName, TordeniaBATT.Columns.Name, TordeniaBATT.Columns.Name);
            builder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, TordeniaITBA.TableName, TordeniaITBA.Columns.AttributeValue, TordeniaITBA.Columns.AttributeValue);
            builder.Append(" FROM ");
            builder.Append(SqlCommandHelper.EscapeTableName(TordeniaITBA.TableName));
            // The BATT join is kept so the Name column resolves. ITRI is not joined because no
            // rows are returned and there is no item filter.
            builder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaBATT.TableName));

            builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaBATT.TableName, TordeniaBATT.Columns.Code), SqlCommandHelper.EscapeTableColumnName(TordeniaITBA.TableName, TordeniaITBA.Columns.BatchAttributeCode));
            // WHERE 0 = 1 makes the result empty whatever the tables contain.
            builder.Append(" WHERE 0 = 1 ");
            return builder.ToString();
        }

        #endregion

        #region CommonQueryHelper

        #region GetProductionLines

        /// <summary>
        /// Builds an SQL string to get all production lines. This method can filter for warehouses if required. 
        /// </summary>
        /// <param name="sboWarehouses"> Warehouses listed in this plugin's warehouse filter (if not empty, return lines for these warehouses only) </param>
        /// <returns> Returns an SQL string containing required columns (TORDENIA_OSPL.Code, TORDENIA_OSPL.Name) with a pre-defined order. </returns>
        internal static string GetProductionLines(IList<string> sboWarehouses, CultureInfo dbCulture)
        {
            // Without a warehouse filter, every TordeniaOSPL row is returned, ordered by Code.
            StringBuilder builder = new StringBuilder(254);
            builder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaOSPL.TableName, TordeniaOSPL.Columns.Code));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaOSPL.TableName, TordeniaOSPL.Columns.Name));
            builder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaOSPL.TableName));

            // These joins link production lines to SBO warehouses through their location and Tordenia
            // warehouse. They are added only when a warehouse filter is given.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                // OSEL is matched to the production line on its Code. A line is therefore kept
                // only if a storage location with the same code exists and links to a Tordenia
                // warehouse.
                builder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaOSEL.TableName));
                builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaOSEL.TableName, TordeniaOSEL.Columns.Code), SqlCommandHelper.EscapeTableColumnName(TordeniaOSPL.TableName, TordeniaOSPL.Columns.Code));
                builder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(TordeniaOSWH.TableName));
                builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaOSWH.TableName, TordeniaOSWH.Columns.Code), SqlCommandHelper.EscapeTableColumnName(TordeniaOSEL.TableName, TordeniaOSEL.Columns.TordeniaWhsCode));
            }

            // No WHERE clause has been written at this point, so this AND extends the ON condition
            // of the OSWH join. Because that join is an inner join, only lines whose warehouse's
            // SBO code is in the list remain, as a WHERE filter would do.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                builder.AppendFormat("\r\n AND {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName(TordeniaOSWH.TableName, TordeniaOSWH.Columns.SboWhsCode), SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, dbCulture));
            }

            // Ordering by Code gives the fixed order described in the summary.
            builder.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName(TordeniaOSPL.TableName, TordeniaOSPL.Columns.Code));
            return builder.ToString();
        }

        #endregion

        #region GetOpenPurchaseOrders

        /// <summary>
        /// This returns the builder rather than a string, so the caller can still change the query
        /// before running it. The result has one row per open purchase order that still has an open
        /// line not fully covered by TordeniaCOLI open quantities.
        /// </summary>
        internal static DbQueryBuilder GetOpenPurchaseOrders(IList<string> sboWarehouses, string cardCode, DbTool dbTool)
        {            
            // Each call gets a new builder from dbTool, so the returned object belongs to the
            // caller alone.
            var builder = dbTool.GetQueryBuilder(false);
            // ROW_NUMBER is evaluated after the outer GROUP BY, so it numbers one row per order in
            // DocEntry order: 1, 2, 3 and so on. The cast makes the column an INT named VisOrder.
            builder.AppendFormat("SELECT CAST( ROW_NUMBER() OVER( ORDER BY {0} ) AS INT ) AS {1}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.DocEntry), SqlCommandHelper.EscapeColumnName("VisOrder"));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.DocEntry));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.DocNum));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.CardCode));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.CardName));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.Address2));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.NumAtCard));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.DocDueDate));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.ObjType));
            //AS used in the visible columns configuration
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias(OPOR.TableName, OPOR.Columns.ObjType, "ObjTHidden"));
            builder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(OPOR.TableName));
            // POR1 is joined here only to test the line warehouse. An order with lines in two
            // listed warehouses yields two rows until the outer GROUP BY merges them.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                builder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(POR1.TableName));
                builder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(POR1.TableName, POR1.Columns.DocEntry), SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.DocEntry));
            }

            // Only orders whose header DocStatus is O are considered.
            builder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.DocStatus), SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                // The IN filter is on line warehouses, so an order qualifies if any of its lines
                // is in a listed warehouse.
                builder.AppendFormat("\r\n AND {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName(POR1.TableName, POR1.Columns.WhsCode), SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, dbTool.CultureInfo));
            }

            // The card code must match exactly; a null or empty value skips the filter.
            if (!string.IsNullOrEmpty(cardCode))
            {
                builder.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.CardCode), SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbTool.CultureInfo));
            }

            // The subquery picks orders that have at least one open line whose open quantity is
            // not fully matched by TordeniaCOLI rows based on that line.
            builder.AppendFormat("\r\n AND {0} IN (", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.DocEntry));
            // The subquery joins OPOR and POR1 again on its own, apart from the outer warehouse
            // join. The open-quantity test therefore looks at all lines of the order, whatever
            // their warehouse.
            builder.AppendFormat("\r\n SELECT {0} FROM {1}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.DocEntry), SqlCommandHelper.EscapeTableName(OPOR.TableName));
            builder.AppendFormat("\r\n INNER JOIN {0} ON {1} = {2} ", SqlCommandHelper.EscapeTableName(POR1.TableName), SqlCommandHelper.EscapeTableColumnName(POR1.TableName, POR1.Columns.DocEntry), SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.DocEntry));
            // The LEFT JOIN keeps open lines that have no TordeniaCOLI rows at all. For those lines
            // BaseEntry is NULL, and the HAVING clause accepts them.
            builder.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2} AND {3} = {4}", SqlCommandHelper.EscapeTableName(TordeniaCOLI.TableName), SqlCommandHelper.EscapeTableColumnName(TordeniaCOLI.TableName, TordeniaCOLI.Columns.BaseEntry), SqlCommandHelper.EscapeTableColumnName(POR1.TableName, POR1.Columns.DocEntry), SqlCommandHelper.EscapeTableColumnName(TordeniaCOLI.TableName, TordeniaCOLI.Columns.BaseLine), SqlCommandHelper.EscapeTableColumnName(POR1.TableName, POR1.Columns.LineNum));
            // Closed lines are removed before grouping, so an order whose lines are all closed
            // never qualifies.
            builder.AppendFormat("\r\n WHERE {0} = {1} ", SqlCommandHelper.EscapeTableColumnName(POR1.TableName, POR1.Columns.LineStatus), SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo));
            // Grouping includes OpenQty so it can be compared with the summed TordeniaCOLI quantity in
            // HAVING. For example, a line with OpenQty 10 and TordeniaCOLI rows of 4 and 6 sums to 10
            // and is excluded. With only the row of 4 it is kept, and with no rows it is kept
            // through the NULL test.
            builder.AppendFormat("\r\n GROUP BY {0}, {1}, {2}, {3}, {4}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.DocEntry), SqlCommandHelper.EscapeTableColumnName(TordeniaCOLI.TableName, TordeniaCOLI.Columns.BaseEntry), SqlCommandHelper.EscapeTableColumnName(POR1.TableName, POR1.Columns.ItemCode), SqlCommandHelper.EscapeTableColumnName(POR1.TableName, POR1.Columns.OpenQty), SqlCommandHelper.EscapeTableColumnName(POR1.TableName, POR1.Columns.LineNum));
            // A line is kept whenever its OpenQty differs from the summed TordeniaCOLI open
            // quantity. A sum larger than OpenQty also keeps it: OpenQty 10 against rows of 8 and
            // 4, summing to 12, stays in. The closing parenthesis on this line ends the IN
            // subquery opened above.
            builder.AppendFormat("\r\n HAVING {0} != SUM({1}) OR {2} IS NULL)", SqlCommandHelper.EscapeTableColumnName(POR1.TableName, POR1.Columns.OpenQty), SqlCommandHelper.EscapeTableColumnName(TordeniaCOLI.TableName, TordeniaCOLI.Columns.OpenQuantity), SqlCommandHelper.EscapeTableColumnName(TordeniaCOLI.TableName, TordeniaCOLI.Columns.BaseEntry));
            // The outer GROUP BY lists every selected OPOR column, with ObjType once for both of
            // its aliases. Each order thus collapses to one row, which undoes the repeats from the
            // warehouse join.
            builder.AppendFormat("\r\n GROUP BY {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.DocEntry));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.DocNum));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.CardCode));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.CardName));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.Address2));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.NumAtCard));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.DocDueDate));
            builder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.ObjType));
            // The query ends with ORDER BY DocEntry, the same order ROW_NUMBER uses, so VisOrder
            // increases with the row order.
            builder.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName(OPOR.TableName, OPOR.Columns.DocEntry));
            return builder;
        }
        #endregion

        #endregion

        #endregion

        #endregion
    }
}
