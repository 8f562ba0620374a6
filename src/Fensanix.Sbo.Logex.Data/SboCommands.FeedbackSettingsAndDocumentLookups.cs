/*
 * Builds SQL text for read-only lookups: settings rows for a feedback view, sales document
 * addresses, picklist header fields, sales employees of document lines, item lists, serial number
 * counts and shipping types. The three feedback methods append their query to a builder passed in
 * by the caller and return nothing. The other methods get a fresh builder from the DbTool with
 * GetQueryBuilder(false). They either return that builder for the caller to run, or return its
 * finished SQL string. No state is kept between calls, and GetDocEntriesByDocNums depends on the
 * private table-name switch to pick the header table it queries.
 */
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Query of digits of SAP decimapls
        /// </summary>
        /// <param name="qryBuilder"></param>
        public static void GetFeedbackDecimalDigitsInfo(DbQueryBuilder qryBuilder)
        {
            // Five UNION ALL branches each yield a constant label as EntryKey, one OADM column
            // aliased Value, and the constant 1 as Operation. With a single OADM row this gives
            // five rows, one per decimal setting. Every branch must keep the same three columns in
            // the same order, or the UNION ALL no longer lines up. The method returns nothing, so
            // the caller gets the query only through the builder it passed in.
            qryBuilder = qryBuilder.Select.CRLF
                .AppendConstantValues("Decimal digits of quantity").As.EscColumnName("EntryKey").CRLF
                .Comma.EscTableNameWithAlias("QtyDec", "Value").CRLF
                .Comma.AppendConstantValues(1).As.EscColumnName("Operation").CRLF
                .From.CRLF
                .EscTableName("OADM").WithNoLock.CRLF

                .Union.All.CRLF
                .Select.CRLF
                .AppendConstantValues("Decimal digits of sum").As.EscColumnName("EntryKey").CRLF
                .Comma.EscTableNameWithAlias("SumDec", "Value").CRLF
                .Comma.AppendConstantValues(1).As.EscColumnName("Operation").CRLF
                .From.CRLF
                .EscTableName("OADM").WithNoLock.CRLF

                .Union.All.CRLF
                .Select.CRLF
                .AppendConstantValues("Decimal digits of rate").As.EscColumnName("EntryKey").CRLF
                .Comma.EscTableNameWithAlias("RateDec", "Value").CRLF
                .Comma.AppendConstantValues(1).As.EscColumnName("Operation").CRLF
                .From.CRLF
                .EscTableName("OADM").WithNoLock.CRLF

                .Union.All.CRLF
                .Select.CRLF
                .AppendConstantValues("Decimal digits of percent").As.EscColumnName("EntryKey").CRLF
                .Comma.EscTableNameWithAlias("PercentDec", "Value").CRLF
                .Comma.AppendConstantValues(1).As.EscColumnName("Operation").CRLF
                .From.CRLF
                .EscTableName("OADM").WithNoLock.CRLF

                .Union.All.CRLF
                .Select.CRLF
                .AppendConstantValues("Decimal digits of measure").As.EscColumnName("EntryKey").CRLF
                .Comma.EscTableNameWithAlias("MeasureDec", "Value").CRLF
                .Comma.AppendConstantValues(1).As.EscColumnName("Operation").CRLF
                .From.CRLF
                .EscTableName("OADM").WithNoLock;
        }

        /// <summary>
        /// Query of digits of SAP general settings
        /// </summary>
        /// <param name="qryBuilder"></param>
        public static void GetFeedbackGeneralSAPSettings(DbQueryBuilder qryBuilder)
        {
            // Follows the same EntryKey, Value and Operation shape as the decimal digits query,
            // with two OADM branches: one for the decimal separator and one for the thousand
            // separator. As there, the query reaches the caller only through the builder that was
            // passed in.
            qryBuilder = qryBuilder.Select.CRLF
                .AppendConstantValues("Decimal separator").As.EscColumnName("EntryKey").CRLF
                .Comma.EscTableNameWithAlias("DecSep", "Value").CRLF
                .Comma.AppendConstantValues(1).As.EscColumnName("Operation").CRLF
                .From.CRLF
                .EscTableName("OADM").WithNoLock.CRLF

                .Union.All.CRLF
                .Select.CRLF
                .AppendConstantValues("Thousand separator").As.EscColumnName("EntryKey").CRLF
                .Comma.EscTableNameWithAlias("ThousSep", "Value").CRLF
                .Comma.AppendConstantValues(1).As.EscColumnName("Operation").CRLF
                .From.CRLF
                .EscTableName("OADM").WithNoLock;
        }

        /// <summary>
        /// Query of digits of Fensanix general settings
        /// </summary>
        /// <param name="qryBuilder"></param>
        public static void GetFeedbackGeneralTORDENIASettings(DbQueryBuilder qryBuilder)
        {
            // The first branch maps DoNotLockStockOnPicking to the text 'True' only when it equals
            // 'Y'. Any other value, including NULL, gives 'False'. Each of the four later branches
            // reads one parameter code of set DEFAULT from TORDENIA_EXPA and left joins
            // TORDENIA_PAVA on code and set. The null check then takes ParameterValue when a
            // joined row exists and DefaultValue otherwise. For example, with no TORDENIA_PAVA row
            // for PLC-MRBP, the left join yields NULL and the row shows the EXPA default. Several
            // matching PAVA rows would repeat that key once per row.
            qryBuilder.Select.CRLF
                .AppendConstantValues("Do not lock stock on Picking").As.EscColumnName("EntryKey").CRLF
                .Comma.CRLF.Case.CRLF.When.EscColumnName("DoNotLockStockOnPicking").Eq.AppendConstantValues("Y").CRLF
                .Then.AppendConstantValues("True").CRLF.Else.AppendConstantValues("False").End.CRLF.As.EscColumnName("Value").CRLF
                .Comma.AppendConstantValues(1).As.EscColumnName("Operation").CRLF
                .From.CRLF
                .EscTableName("TORDENIA_OSCO").CRLF

                .Union.All.CRLF
                .Select.CRLF
                .AppendConstantValues("Picking - Only pick items on location on same or lower level as dock?").As.EscColumnName("EntryKey").CRLF
                .Comma.If_Null.Append("(")
                .EscTableColumnName("TORDENIA_PAVA", "ParameterValue").CRLF.Comma
                .EscTableColumnName("TORDENIA_EXPA", "DefaultValue").Append(")")
                .As.EscColumnName("Value").CRLF
                .Comma.AppendConstantValues(1).As.EscColumnName("Operation").CRLF
                .From.CRLF
                .EscTableName("TORDENIA_EXPA").WithNoLock.CRLF
                .LeftJoin.EscTableName("TORDENIA_PAVA").WithNoLock.On.CRLF
                .EscTableColumnName("TORDENIA_EXPA", "Code").Eq.EscTableColumnName("TORDENIA_PAVA", "ParameterCode").CRLF
                .And.EscTableColumnName("TORDENIA_EXPA", "ParameterSet").Eq.EscTableColumnName("TORDENIA_PAVA", "ParameterSet").CRLF
                .Where.CRLF
                .EscTableColumnName("TORDENIA_EXPA", "Code").Eq.AppendConstantValues("PLC-OIUD").CRLF
                .And.EscTableColumnName("TORDENIA_EXPA", "ParameterSet").Eq.AppendConstantValues("DEFAULT").CRLF

                .Union.All.CRLF
                .Select.CRLF
                .AppendConstantValues("Picking - Make picklist ready before print?").As.EscColumnName("EntryKey").CRLF
                .Comma.If_Null.Append("(").EscTableColumnName("TORDENIA_PAVA", "ParameterValue").CRLF
                .Comma.EscTableColumnName("TORDENIA_EXPA", "DefaultValue").Append(")").As.EscColumnName("Value").CRLF
                .Comma.AppendConstantValues(1).As.EscColumnName("Operation").CRLF
                .From.CRLF
                .EscTableName("TORDENIA_EXPA").WithNoLock.CRLF
                .LeftJoin.EscTableName("TORDENIA_PAVA").WithNoLock.On.CRLF
                .EscTableColumnName("TORDENIA_EXPA", "Code").Eq.EscTableColumnName("TORDENIA_PAVA", "ParameterCode").CRLF
                .And.EscTableColumnName("TORDENIA_EXPA", "ParameterSet").Eq.EscTableColumnName("TORDENIA_PAVA", "ParameterSet").CRLF
                .Where.CRLF
                .EscTableColumnName("TORDENIA_EXPA", "Code").Eq.AppendConstantValues("PLC-MRBP").CRLF
                .And.EscTableColumnName("TORDENIA_EXPA", "ParameterSet").Eq.AppendConstantValues("DEFAULT").CRLF

                .Union.All.CRLF
                .Select.CRLF
                .AppendConstantValues("Picking - Consolidate items to pick?").As.EscColumnName("EntryKey").CRLF
                .Comma.If_Null.Append("(")
                .EscTableColumnName("TORDENIA_PAVA", "ParameterValue").CRLF.Comma
                .EscTableColumnName("TORDENIA_EXPA", "DefaultValue").Append(")")
                .As.EscColumnName("Value").CRLF
                .Comma.AppendConstantValues(1).As.EscColumnName("Operation").CRLF
                .From.CRLF
                .EscTableName("TORDENIA_EXPA").WithNoLock.CRLF
                .LeftJoin.EscTableName("TORDENIA_PAVA").WithNoLock.On.CRLF
                .EscTableColumnName("TORDENIA_EXPA", "Code").Eq.EscTableColumnName("TORDENIA_PAVA", "ParameterCode").CRLF
                .And.EscTableColumnName("TORDENIA_EXPA", "ParameterSet").Eq.EscTableColumnName("TORDENIA_PAVA", "ParameterSet").CRLF
                .Where.CRLF
                .EscTableColumnName("TORDENIA_EXPA", "Code").Eq.AppendConstantValues("DPLCONTR.PC-CITP").CRLF
                .And.EscTableColumnName("TORDENIA_EXPA", "ParameterSet").Eq.AppendConstantValues("DEFAULT").CRLF

                .Union.All.CRLF
                .Select.CRLF
                .AppendConstantValues("Sales delivery - Use Tordenia sales shipping?").As.EscColumnName("EntryKey").CRLF
                .Comma.If_Null.Append("(").EscTableColumnName("TORDENIA_PAVA", "ParameterValue").CRLF
                .Comma.EscTableColumnName("TORDENIA_EXPA", "DefaultValue").Append(")")
                .As.EscColumnName("Value").CRLF
                .Comma.AppendConstantValues(1).As.EscColumnName("Operation").CRLF
                .From.CRLF
                .EscTableName("TORDENIA_EXPA").WithNoLock.CRLF
                .LeftJoin.EscTableName("TORDENIA_PAVA").WithNoLock.On.CRLF
                .EscTableColumnName("TORDENIA_EXPA", "Code").Eq.EscTableColumnName("TORDENIA_PAVA", "ParameterCode").CRLF
                .And.EscTableColumnName("TORDENIA_EXPA", "ParameterSet").Eq.EscTableColumnName("TORDENIA_PAVA", "ParameterSet").CRLF
                .Where.CRLF
                .EscTableColumnName("TORDENIA_EXPA", "Code").Eq.AppendConstantValues("SDNCSOGE.SDG-UPSH").CRLF
                .And.EscTableColumnName("TORDENIA_EXPA", "ParameterSet").Eq.AppendConstantValues("DEFAULT");
        }

        /// <summary>
        /// Query all versions of the item from BEAS_ITEM_VERSION table
        /// </summary>
        /// <param name="itemCode"></param>
        /// <param name="dbTool"></param>
        /// <returns></returns>
        public static DbQueryBuilder GetQueryGetBeasItemVersions(string itemCode, DbTool dbTool)
        {
            DbQueryBuilder qry = dbTool.GetQueryBuilder(false);

            // The version column is aliased to the StringValueDataSet column name, so the rows fit
            // that data set's single-string shape. The inner join with the status table keeps only
            // versions whose status row has CanGRPO = 1. A version whose Status has no matching
            // status row is dropped as well. The item code is bound as a parameter, not written
            // into the text.
            qry.Select.CRLF
                    .EscTableColumnNameWithAlias("BEAS_ITEM_VERSION", "Version",
                                                    StringValueDataSet.Columns.STRING_VALUE.Name)
                .CRLF.From.CRLF.EscTableName("BEAS_ITEM_VERSION").WithNoLock
                .CRLF.InnerJoin.EscTableName("BEAS_ITEM_VERSION_STATUS").WithNoLock.On
                .CRLF.EscTableColumnName("BEAS_ITEM_VERSION", "Status").Eq
                .EscTableColumnName("BEAS_ITEM_VERSION_STATUS", "Status")
                .CRLF.Where.CRLF.EscTableColumnName("BEAS_ITEM_VERSION", "ItemCode").Eq.ParameterWithValue(itemCode)
                .CRLF.And.EscTableColumnName("BEAS_ITEM_VERSION_STATUS", "CanGRPO").Eq.AppendConstantValues(1);

            // The builder is returned without being run, so the caller executes it and keeps any
            // bound parameter with it.
            return qry;
        }

        /// <summary>
        /// Retrieves input location code from TORDENIA_OSPL table by from production line
        /// </summary>
        /// <param name="productionLine"></param>
        /// <param name="dbTool"></param>
        /// <returns></returns>
        public static DbQueryBuilder GetQueryGetInputLocationForProductionLine(string productionLine, DbTool dbTool)
        {
            // The line code is bound as a parameter and matched against Code. An unknown code
            // gives an empty result, and each matching row yields its own pair of values.
            DbQueryBuilder qry = dbTool.GetQueryBuilder(false);

            // ProductionManagerType is returned along with the location so that both come from the
            // same TORDENIA_OSPL row for the line code.
            qry.Select.CRLF.EscTableColumnName("TORDENIA_OSPL", "InputLocationCode").CRLF
                .Comma.EscTableColumnName("TORDENIA_OSPL", "ProductionManagerType").CRLF
                .From.CRLF.EscTableName("TORDENIA_OSPL").CRLF
                .Where.CRLF.EscTableColumnName("TORDENIA_OSPL", "Code").Eq.ParameterWithValue(productionLine);

            return qry;
        }

        public static string GetSboSalesDocumentHeadAddresses(SboObjectType docType, int docEntry, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            // Only SalesOrder selects the order tables. Every other docType falls through to the
            // invoice tables, so a SalesQuotation, for instance, would read INV12 and OINV.
            string tableName = docType == SboObjectType.SalesOrder ? "RDR12" : "INV12";
            string mainTable = docType == SboObjectType.SalesOrder ? "ORDR" : "OINV";

            // Each address field is read as a pair: the B suffix column and then the S suffix
            // column from the per-document address table. The column order here sets the column
            // order of the result.
            queryBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "StreetB"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "StreetS"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "StreetNoB"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "StreetNoS"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "CityB"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "CityS"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "ZipCodeB"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "ZipCodeS"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "Address2B"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "Address2S"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "Address3B"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "Address3S"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "AddrTypeB"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "AddrTypeS"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "BlockB"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "BlockS"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "BuildingB"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "BuildingS"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "CountryB"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "CountryS"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "CountyB"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "CountyS"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "GlbLocNumB"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "GlbLocNumS"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "StateB"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "StateS"));

            // These four fields come from the document header table instead of the address table,
            // so the join below is needed to supply them.
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(mainTable, "ShipToCode"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(mainTable, "PayToCode"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(mainTable, "Address2"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(mainTable, "Address"));
            
            // The inner join on DocEntry means a document lacking either its header row or its
            // address row returns no row at all.
            queryBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(tableName));
            queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName(mainTable));
            queryBuilder.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(mainTable, "DocEntry"), SqlCommandHelper.EscapeTableColumnName(tableName, "DocEntry"));
            // docEntry is written into the text as a literal formatted with the DbTool culture,
            // not as a parameter. That is why the method can return a plain string that runs
            // without bound parameters.
            queryBuilder.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableName, "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo));

            return queryBuilder.ToString();
        }

        internal static DbQueryBuilder GetPicklistStatusByDocEntry(int docEntry, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            // docEntry is written as a constant value, so the returned builder carries no
            // parameters. An unknown DocEntry gives an empty result and no error.
            queryBuilder
                .Select
                .EscTableColumnName("TORDENIA_PLHE", "PickListStatus")
                .From
                .EscTableName("TORDENIA_PLHE")
                .Where
                .EscTableColumnName("TORDENIA_PLHE", "DocEntry").Eq.AppendConstantValues(docEntry);

            return queryBuilder;
        }

        internal static DbQueryBuilder GetPicklistPickObjectTypeByDocEntry(int docEntry, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            // This uses the same TORDENIA_PLHE lookup by DocEntry as the status query, but returns
            // PickObjType.
            queryBuilder
                .Select
                .EscTableColumnName("TORDENIA_PLHE", "PickObjType")
                .From
                .EscTableName("TORDENIA_PLHE")
                .Where
                .EscTableColumnName("TORDENIA_PLHE", "DocEntry").Eq.AppendConstantValues(docEntry);

            // The returned builder is not run here, and the caller reads PickObjType from the
            // single column of the result.
            return queryBuilder;
        }

        internal static DbQueryBuilder GetQueryGetSalesEmployeesForDocumentsByType(List<DocumentLineRef> documentLineRefs, string sboTableName, DbTool dbTool)
        {
            var query = dbTool.GetQueryBuilder(false);

            // Each result row pairs DocEntry and LineNum with SlpCode, so the caller can match
            // sales employees back to the line references it passed. sboTableName is inserted as
            // an escaped identifier, so the same query serves any line table the caller names.
            query.Select
                .EscTableColumnName(sboTableName, "DocEntry").Comma
                .EscTableColumnName(sboTableName, "LineNum").Comma
                .EscTableColumnName(sboTableName, "SlpCode")
                .From
                .EscTableName(sboTableName).WithNoLock
                .Append();

            // The first line reference is preceded by WHERE and every later one by OR. Two
            // references give WHERE (DocEntry = p1 AND LineNum = p2) OR (DocEntry = p3 AND LineNum
            // = p4). An empty list appends no WHERE clause, so the query then returns every row of
            // the table. A null list throws at the foreach.
            string keyword = " WHERE ";

            foreach (DocumentLineRef docLine in documentLineRefs)
            {
                // Each reference adds two bound parameters, so the parameter count grows as twice
                // the number of line references.
                query.Append(keyword).Append("(")
                     .EscTableColumnName(sboTableName, "DocEntry").Eq.ParameterWithValue(docLine.DocEntry)
                     .And.EscTableColumnName(sboTableName, "LineNum").Eq.ParameterWithValue(docLine.LineNum)
                     .Append(")");

                keyword = " OR ";
            }

            return query;
        }

        public static string GetLogisticCarriersOrderByName(bool onlyInStock, bool filterOutFrozenItems, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            // DISTINCT is needed because the optional inner join to TORDENIA_INVT can match several
            // stock rows for one item. Without it the same item would be listed once per stock
            // row.
            queryBuilder.Append("SELECT DISTINCT ");
            // The code, description and barcode columns are aliased to ProductDataSet column
            // names, so the result fits that data set. U_TORDENIA_LOCA is selected after them
            // without an alias.
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode", ProductDataSet.Columns.PRODUCT_CODE.Name);
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_CUDE", ProductDataSet.Columns.PRODUCT_DESCRIPTION.Name);
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars", ProductDataSet.Columns.GTIN.Name);
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_LOCA"));
            queryBuilder.Append("\r\n FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            // With onlyInStock, the inner join keeps only items having at least one TORDENIA_INVT
            // row whose LogUnitIdentKey is NULL. That null test sits in the join condition, so
            // stock rows tied to a logistic unit never make an item count as in stock.
            if (onlyInStock)
            {
                queryBuilder.Append("\r\n INNER JOIN ");
                queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
                queryBuilder.Append(queryBuilder.WITH_NOLOCK);
                queryBuilder.Append(" ON ", queryBuilder.AsIdentifier("TORDENIA_INVT", "ItemCode"));
                queryBuilder.Append(" = ", queryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
                queryBuilder.Append(" AND ", queryBuilder.AsIdentifier("TORDENIA_INVT", "LogUnitIdentKey"));
                queryBuilder.Append(" IS NULL ");
            }
            // Only items with InvntItem = Y and U_TORDENIA_LOCA = Y are listed, whichever flags are
            // set. The values are formatted with the invariant culture, so the literal does not
            // depend on the user's locale.
            queryBuilder.Append("\r\n WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InvntItem"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            queryBuilder.Append(" AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_LOCA"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            // The WHERE clause already exists at this point, so the frozen-item filter is appended
            // starting with AND. Without filterOutFrozenItems no extra condition is added.
            if (filterOutFrozenItems)
            {
                GetFrozenItemFilterSQLWherePart(queryBuilder, " AND ");
            }
            // Rows are sorted by U_TORDENIA_CUDE, the same column returned as the product
            // description, so the list comes out in description order.
            queryBuilder.Append("\r\n ORDER BY ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_CUDE"));
            return queryBuilder.ToString();
        }

        public static DbQueryBuilder GetDocEntriesByDocNums(SboLinkDocumentType documentType, List<int> docNums, DbTool dbTool)
        {
            // The table is resolved before any builder is created. An unsupported document type
            // throws NotImplementedException, and no query is built.
            string tableName = GetDocumentHeadTableBySboLinkDocumentType(documentType);

            DbQueryBuilder queryBuilder;
            queryBuilder = dbTool.GetQueryBuilder(false);

            // The DocNums are written as constant values inside IN (...), so duplicates in the
            // list do not repeat rows. Only header rows whose DocNum is in the list come back, one
            // DocEntry per row.
            queryBuilder.Select
                .EscTableColumnName(tableName, "DocEntry")
                .From
                .EscTableName(tableName)
                .Where
                .EscTableColumnName(tableName, "DocNum").In.Append("(").AppendConstantValues(docNums).Append(")");

            return queryBuilder;
        }

        private static string GetDocumentHeadTableBySboLinkDocumentType(SboLinkDocumentType documentType)
        {
            // tableName starts as null and is set only by a matching case. Any enum value without
            // a case leaves it null, and the check below turns that into an exception naming the
            // type.
            string tableName = null;
            switch (documentType)
            {
                case SboLinkDocumentType.SalesInvoice:
                    tableName = "OINV";
                    break;
                case SboLinkDocumentType.SalesCreditNote:
                    tableName = "ORIN";
                    break;
                case SboLinkDocumentType.SalesDeliveryNote:
                    tableName = "ODLN";
                    break;
                case SboLinkDocumentType.SalesOrder:
                    tableName = "ORDR";
                    break;
                case SboLinkDocumentType.SalesQuotation:
                    tableName = "OQUT";
                    break;
                case SboLinkDocumentType.SalesReturnRequest:
                    tableName = "ORRR";
                    break;
                case SboLinkDocumentType.SalesReturn:
                    tableName = "ORDN";
                    break;
                case SboLinkDocumentType.PurchaseInvoice:
                    tableName = "OPCH";
                    break;
                case SboLinkDocumentType.PurchaseReturn:
                    tableName = "ORPD";
                    break;
                case SboLinkDocumentType.PurchaseDeliveryNote:
                    tableName = "OPDN";
                    break;
                case SboLinkDocumentType.PurchaseOrder:
                    tableName = "OPOR";
                    break;
                case SboLinkDocumentType.PurchaseCreditNote:
                    tableName = "ORPC"; 
                    break;
                case SboLinkDocumentType.ProductionOrder:
                    tableName = "OWOR";
                    break;
                case SboLinkDocumentType.StockTransferRequest:
                    tableName = "OWTQ";
                    break;
                case SboLinkDocumentType.StockTransfer:
                    tableName = "OWTR";
                    break;
                case SboLinkDocumentType.ProductionReceipt:
                    tableName = "OIGN";
                    break;
            }
            if (tableName == null)
            {
                throw new NotImplementedException(string.Format("Document Type '{0}' is not supported", documentType));
            }
            return tableName;
        }

        /// <summary>
        /// internalId is appended directly into the text rather than bound, so the returned string
        /// runs on its own. The result has one row per BEAS_FTSTL row whose NUMMER equals the id,
        /// with BELNR_ID, BELPOS_ID and POS_ID in that order.
        /// </summary>
        public static string GetBeasWorkOrderAndPositionAndLine(int internalId, DbTool dbTool)
        {
            //ITEM_ID -> BEAS_FTSTL - NUMMER
            return dbTool.GetQueryBuilder(false).Select.EscColumnName("BELNR_ID").Comma.EscColumnName("BELPOS_ID")
                .Comma.EscColumnName("POS_ID").CRLF.From.EscTableName("BEAS_FTSTL").CRLF.Where.EscColumnName("NUMMER").Eq.Append(internalId).ToString();
        }

        /// <summary>
        /// Subquery a counts TORDENIA_SENU rows matching both the serial and the item code.
        /// Subquery b counts OSRN rows whose DistNumber and ItemCode match. An aggregate without
        /// GROUP BY always yields exactly one row, even when the count is zero. Joining the two
        /// single rows therefore gives exactly one result row. For example, a serial known only to
        /// TORDENIA_SENU returns CountSENU 1 and CountOSRN 0. Both values are written in as string
        /// literals through String_.
        /// </summary>
        public static string CheckSAPSerialNumberAndTordeniaSerialNumberExistenceForScannedItem(string scannedSerial, string itemCode, DbTool dbTool)
        {
            //must contain a CROSS JOIN otherwise returns not correct result based on the internal structure of CROSS JOIN
            //see: https://www.postgresql.org/docs/12/queries-table-expressions.html#QUERIES-FROM and https://stackoverflow.com/questions/39158464/postgres-cannot-insert-multiple-commands-into-prepared-statement-while-using-pac/39159234#39159234
            return dbTool.GetQueryBuilder(false)
            .Select
                .Append("\"CountSENU\", \"CountOSRN\"")
            .From
                .Append("(")
                .Select
                    .Append("COUNT(\"SerialNumber\") AS \"CountSENU\"")
                .From
                    .EscTableName("TORDENIA_SENU")
                .CRLF
                .Where
                    .EscTableColumnName("TORDENIA_SENU", "SerialNumber")
                        .Eq.String_(scannedSerial)
                .CRLF.And
                    .EscTableColumnName("TORDENIA_SENU", "ItemCode")
                        .Eq.String_(itemCode)
                .Append(") a ")
            .CRLF.Append("CROSS JOIN ")
            .Append("(")
                .Select
                    .Append("COUNT(\"DistNumber\") AS \"CountOSRN\"")
                .From
                    .EscTableName("OSRN")
                .CRLF
                .Where
                    .EscTableColumnName("OSRN", "DistNumber")
                        .Eq.String_(scannedSerial)
                .CRLF.And
                    .EscTableColumnName("OSRN", "ItemCode")
                        .Eq.String_(itemCode)
                .Append(") b")
            .ToString();
        }

        public static string GetQueryGetShippingTypesOfPackedLuids(Collection<int> PickListDocEntry, DbTool dbTool)
        {
            // The joins walk from each logistic unit to the move lines that had it as destination,
            // then to the picklist move links of those moves. Only links whose PickListDocEntry is
            // in the list are kept. DISTINCT collapses the result to one row per shipping type:
            // three packed units all of type X give a single X row. The DocEntries are written as
            // constant values and the finished SQL is returned as a string.
            return dbTool.GetQueryBuilder(false).Select.CRLF
                .Distinct.EscTableColumnName("TORDENIA_LUID", "ShippingType").CRLF
                .From.CRLF.EscTableName("TORDENIA_LUID").CRLF
                .InnerJoin.EscTableName("TORDENIA_MVLI").On.EscTableColumnName("TORDENIA_LUID",
                                                                                            "InternalKey")
                    .Eq.EscTableColumnName("TORDENIA_MVLI", "DestLogUnitIdentKey").CRLF
                .InnerJoin.EscTableName("TORDENIA_LPLM").On.EscTableColumnName("TORDENIA_MVLI", "DocEntry")
                    .Eq.EscTableColumnName("TORDENIA_LPLM", "MoveDocEntry").CRLF
                .Where.CRLF.EscTableColumnName("TORDENIA_LPLM", "PickListDocEntry")
                    .CRLF.In.Append("(").AppendConstantValues(PickListDocEntry).Append(")").ToString();
        }
    }
}
