/*
 * Builds SQL text for several warehouse tasks: third-party logistics inventory and location types,
 * partner currency, serial-number stock flags, ERP warehouse stock shaped like the TORDENIA
 * inventory view, packaging and quality-status lookups, picklist totals, and closing sales
 * shipping documents and lines. Each method returns a string and runs nothing; the caller executes
 * it. Most methods start from dbTool.GetQueryBuilder(false) and append escaped names and formatted
 * literals, while two use a plain StringBuilder with a culture. Table and column names come from
 * the file-scoped name classes at the end. GetInventoryForFEFOFromSboStock prepends the select
 * list of GetSelectPartForTordeniaInventoryViewFromSboStock, so the table names hardcoded in that
 * list must match its FROM clause.
 */
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Licensing;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Tables = Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Views = Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns snapshot lines from fromDate onward for one location type, with each item's
        /// owning business partner's U_TORDENIA_LBPA value, for third-party logistics invoicing.
        /// </summary>
        internal static string GetQueryInventoryDetailsForThreePLInvoicing(DateTime fromDate, bool onlyBinLocations, Collection<string> customerCodes, string locationTypeCode, CultureInfo cultureInfo, DbTool dbTool)
        {
            // Every clause appends straight onto one builder, so the order of the Append calls is
            // the order of the SQL text, including the separating spaces and commas.
            var builder = dbTool.GetQueryBuilder(false);

            builder.Append("SELECT ");
            builder.AddTableColumnName(TordeniaInventorySnapshotDetail.SqlTable, TordeniaInventorySnapshotDetail.DocDateColumn.ColumnName);
            builder.Append(", ");

            builder.AddTableColumnName(TordeniaInventorySnapshotDetail.SqlTable, TordeniaInventorySnapshotDetail.ItemCodeColumn.ColumnName);
            builder.Append(", ");

            builder.AddTableColumnName(TordeniaInventorySnapshotDetail.SqlTable, TordeniaInventorySnapshotDetail.StorLocCodeColumn.ColumnName);
            builder.Append(", ");

            builder.AddTableColumnName(TordeniaInventorySnapshotDetail.SqlTable, TordeniaInventorySnapshotDetail.QuantityColumn.ColumnName);
            builder.Append(", ");

            builder.AddTableColumnName(OcrdColumnNames.Table, "U_TORDENIA_LBPA");
            builder.Append(" FROM ");

            builder.Append(SqlCommandHelper.EscapeTableName(TordeniaInventorySnapshotDetail.SqlTable));

            // The storage bin is joined by code to the snapshot row's storage location code. The
            // storage location is joined further down to the bin's code.
            builder.Append(" LEFT JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName(TordeniaStorageBin.SqlTable));
            builder.Append(" ON ");
            builder.AddTableColumnName(TordeniaStorageBin.SqlTable, TordeniaStorageBin.CodeColumn.ColumnName);
            builder.Append(" = ");
            builder.AddTableColumnName(TordeniaInventorySnapshotDetail.SqlTable, TordeniaInventorySnapshotDetail.StorLocCodeColumn.ColumnName);

            // The item-to-partner table links each snapshot item to a partner card code. That code
            // then reaches OCRD, which holds the column used for grouping and filtering.
            builder.Append(" LEFT JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName(SqlAdditionalTables.TordeniaItemManagedByTordenia));
            builder.Append(builder.WITH_NOLOCK);
            builder.Append(" ON ");
            builder.AddTableColumnName(SqlAdditionalTables.TordeniaItemManagedByTordenia, TordeniaItemManagedByTordenia.ItemCodeColumn.ColumnName);
            builder.Append(" = ");
            builder.AddTableColumnName(TordeniaInventorySnapshotDetail.SqlTable, TordeniaInventorySnapshotDetail.ItemCodeColumn.ColumnName);

            builder.Append(" LEFT JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName(OcrdColumnNames.Table));
            builder.Append(" ON ");
            builder.AddTableColumnName(OcrdColumnNames.Table, OcrdColumnNames.CardCode);
            builder.Append(" = ");
            builder.AddTableColumnName(SqlAdditionalTables.TordeniaItemManagedByTordenia, TordeniaItemManagedByTordenia.CardCodeColumn.ColumnName);

            // The storage location is reached only through the bin's code. A snapshot row with no
            // matching bin therefore also has no location, and it fails the location-type test in
            // the WHERE clause.
            builder.Append(" LEFT JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName(TordeniaStorageLocation.SqlTable));
            builder.Append(" ON ");
            builder.AddTableColumnName(TordeniaStorageLocation.SqlTable, TordeniaStorageLocation.CodeColumn.ColumnName);
            builder.Append(" = ");
            builder.AddTableColumnName(TordeniaStorageBin.SqlTable, TordeniaStorageBin.CodeColumn.ColumnName);

            // The date bound, the non-null partner and the location type all filter on left-joined
            // tables. A row missing any of those joins is dropped, so these joins act like inner
            // joins.
            builder.Append(" WHERE ");
            builder.AddTableColumnName(TordeniaInventorySnapshotDetail.SqlTable, TordeniaInventorySnapshotDetail.DocDateColumn.ColumnName);
            // Only the date part of fromDate is used. For example, a fromDate of 14:30 on some day
            // compares against midnight of that day, so rows dated earlier that same day are still
            // included.
            builder.AppendFormat(" >= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(fromDate.Date, cultureInfo));

            builder.Append(" AND ");
            builder.AddTableColumnName(OcrdColumnNames.Table, OcrdColumnNames.CardCode);
            builder.Append(" IS NOT NULL ");

            builder.Append(" AND ");
            builder.AddTableColumnName(TordeniaStorageLocation.SqlTable, TordeniaStorageLocation.LocationTypeColumn.ColumnName);
            builder.AppendFormat(" = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(locationTypeCode, cultureInfo));

            // When the flag is false, no explicit bin test is added and the other conditions alone
            // decide which rows pass.
            if (onlyBinLocations)
            {
                builder.Append(" AND ");
                builder.AddTableColumnName(TordeniaStorageBin.SqlTable, TordeniaStorageBin.CodeColumn.ColumnName);
                builder.Append(" IS NOT NULL");
            }

            // A null or empty customerCodes adds no partner filter, so rows for every partner that
            // passes the other conditions are returned.
            if (customerCodes != null && customerCodes.Count > 0)
            {
                builder.Append(" AND ");
                builder.AddTableColumnName(OcrdColumnNames.Table, "U_TORDENIA_LBPA");
                builder.Append(" IN (");
                builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(customerCodes, cultureInfo));
                builder.Append(")");
            }

            // Rows come back with the highest snapshot internal key first.
            builder.Append(" ORDER BY ");
            builder.AddTableColumnName(TordeniaInventorySnapshotDetail.SqlTable, TordeniaInventorySnapshotDetail.InternalKeyColumn.ColumnName);
            builder.Append(" DESC ");

            return builder.ToString();
        }

        /// <summary>
        /// Lists location types marked with U_TORDENIA_3PAC = 'Y' that also have a U_TORDENIA_3PIT value;
        /// types with that value NULL are left out.
        /// </summary>
        internal static string GetQueryLocationTypesFor3PL(DbTool dbTool)
        {
            var builder = dbTool.GetQueryBuilder(false);
            builder.Append("SELECT ");
            builder.AddTableColumnName(SqlAdditionalTables.TordeniaLocationType, Tables.TordeniaLocationTypeTable.Columns.Code.NAME);
            builder.Append(", ");

            builder.AddTableColumnName(SqlAdditionalTables.TordeniaLocationType, Tables.TordeniaLocationTypeTable.Columns.ThreePLItemCode.NAME);
            builder.Append(" FROM ");

            builder.Append(SqlCommandHelper.EscapeTableName(SqlAdditionalTables.TordeniaLocationType));
            builder.Append(" WHERE ");

            builder.AddTableColumnName(SqlAdditionalTables.TordeniaLocationType, Tables.TordeniaLocationTypeTable.Columns.ThreePLItemCode.NAME);
            builder.Append(" IS NOT NULL ");

            // Both conditions must hold: a non-null 3PL item code and the active flag set to the
            // literal Y.
            builder.Append(" AND ");

            builder.AddTableColumnName(SqlAdditionalTables.TordeniaLocationType, Tables.TordeniaLocationTypeTable.Columns.ThreePLIsActive.NAME);
            builder.Append(" = 'Y'");

            return builder.ToString();
        }

        /// <summary>
        /// Returns the partner's currency and its U_TORDENIA_DFCU value. An unknown card code gives an
        /// empty result.
        /// </summary>
        internal static string GetQueryBusinessPartnerCurrency(string cardCode, CultureInfo cultureInfo)
        {
            // This method takes no DbTool, so a plain StringBuilder is used. AddTableColumnName is
            // called on it as an extension method, and only cultureInfo shapes the card code
            // literal.
            StringBuilder queryBuilder = new StringBuilder();
            queryBuilder.Append("SELECT ");

            // SqlAdditionalTables.OCRD is the table name string, while OCRD.CurrencyColumn comes
            // from the file's OCRD name class. Both refer to the same ERP partner table.
            queryBuilder.AddTableColumnName(SqlAdditionalTables.OCRD, OCRD.CurrencyColumn.ColumnName);
            queryBuilder.Append(" , ");

            queryBuilder.AddTableColumnName(SqlAdditionalTables.OCRD, OcrdColumnNames.U_TORDENIA_DFCU);

            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(SqlAdditionalTables.OCRD));

            queryBuilder.Append(" WHERE ");
            queryBuilder.AddTableColumnName(SqlAdditionalTables.OCRD, OCRD.CardCodeColumn.ColumnName);
            queryBuilder.AppendFormat(" = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, cultureInfo));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds one UPDATE that sets the InStock flag, the user sign, the update time and a
        /// version increment on every serial row whose internal key is in listOfSerialKeys.
        /// </summary>
        internal static string GetUpdateSerailNumbersInStock(Collection<int> listOfSerialKeys, bool inStock, int userSign, CultureInfo dbCultureInfo)
        {
            StringBuilder queryUpdateBuilder = new StringBuilder();
            queryUpdateBuilder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName(TordeniaSerialManagedItem.SqlTable));
            queryUpdateBuilder.Append(" SET ");

            queryUpdateBuilder.AddTableColumnName(TordeniaSerialManagedItem.SqlTable,  TordeniaSerialManagedItem.InStockColumn.ColumnName);
            queryUpdateBuilder.Append(" = ");
            // The boolean is written as the text Y or N, matching the flag style used elsewhere in
            // this file.
            queryUpdateBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(inStock ? "Y" : "N", dbCultureInfo));
            queryUpdateBuilder.Append(", ");

            queryUpdateBuilder.AddTableColumnName(TordeniaSerialManagedItem.SqlTable, TordeniaSerialManagedItem.UserSignColumn.ColumnName);
            queryUpdateBuilder.Append(" = ");
            queryUpdateBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(userSign, dbCultureInfo));

            queryUpdateBuilder.Append(", ");
            queryUpdateBuilder.AddTableColumnName(TordeniaSerialManagedItem.SqlTable, TordeniaSerialManagedItem.UpdateDateTimeColumn.ColumnName);
            queryUpdateBuilder.Append(" = ");
            // DateTime.Now is the local clock of the machine building the query, not the database
            // server clock. It is embedded as a literal.
            queryUpdateBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(DateTime.Now, dbCultureInfo));

            queryUpdateBuilder.Append(", ");
            // The version is raised from each row's stored value inside the database, so every
            // matched row ends up one higher than before, whatever value the caller last read.
            queryUpdateBuilder.AddTableColumnName(TordeniaSerialManagedItem.SqlTable, TordeniaSerialManagedItem.VersionColumn.ColumnName);
            queryUpdateBuilder.Append(" = ");
            queryUpdateBuilder.AddTableColumnName(TordeniaSerialManagedItem.SqlTable, TordeniaSerialManagedItem.VersionColumn.ColumnName);
            queryUpdateBuilder.Append(" + 1 ");

            queryUpdateBuilder.Append(" WHERE ");
            queryUpdateBuilder.AddTableColumnName(TordeniaSerialManagedItem.SqlTable, TordeniaSerialManagedItem.InternalKeyColumn.ColumnName);
            queryUpdateBuilder.Append(" IN ( ");
            // The key collection is rendered by the helper inside the IN parentheses. Rows whose
            // keys are not listed are left untouched.
            queryUpdateBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(listOfSerialKeys, dbCultureInfo));
            queryUpdateBuilder.Append(" ) ");

            return queryUpdateBuilder.ToString();
        }

        /// <summary>
        /// Builds a select list with the same column names and order as the TORDENIA inventory view,
        /// filled from ERP warehouse stock. The ERP stock row has no batch, logistic unit, location
        /// or quality data, so those columns are NULL, but they are still named so the result reads
        /// like the view.
        /// </summary>
        internal static string GetSelectPartForTordeniaInventoryViewFromSboStock(DbTool dbTool)
        {
            // Only the select list is produced here, with no FROM clause. The caller must join
            // OITW, the managed-items table and OUOM under exactly the names used below.
            var builder = dbTool.GetQueryBuilder(false);
            builder.Append("SELECT ");

            // The item code alias comes from CommonColumnNames rather than from the view column
            // set, and the item name keeps its own column name.
            builder.AddTableColumnNameWithAs("OITW", OitwColumnNames.ItemCode, CommonColumnNames.ItemCode);
            builder.Append(", ");
            builder.AddTableColumnNameWithAs(SqlAdditionalTables.TordeniaItemManagedByTordenia, TordeniaItemManagedByTordenia.ItemNameColumn.ColumnName, TordeniaItemManagedByTordenia.ItemNameColumn.ColumnName);
            builder.Append(", ");
            builder.AddNullColumnWithName(TordeniaInventoryAporeportedHelper.Columns.BatchNumber1);
            builder.Append(", ");
            builder.AddNullColumnWithName(TordeniaInventoryAporeportedHelper.Columns.BatchNumber2);
            builder.Append(", ");
            builder.AddNullColumnWithName(TordeniaInventoryAporeportedHelper.Columns.BestBeforeDate);
            builder.Append(", ");
            builder.AddNullColumnWithName(TordeniaInventoryAporeportedHelper.Columns.ItemTransactionalKey);
            builder.Append(", ");
            builder.AddNullColumnWithName(TordeniaInventoryAporeportedHelper.Columns.LUID);
            builder.Append(", ");
            builder.AddNullColumnWithName(TordeniaInventoryAporeportedHelper.Columns.SSCC);
            builder.Append(", ");
            builder.AddNullColumnWithName(TordeniaInventoryAporeportedHelper.Columns.LogisticCarrierCode);
            builder.Append(", ");
            builder.AddNullColumnWithName(TordeniaInventoryAporeportedHelper.Columns.IsFullPallet);
            builder.Append(", ");
            builder.AddNullColumnWithName(TordeniaInventoryAporeportedHelper.Columns.IsReadyForShipping);
            builder.Append(", ");
            // Warehouse stock maps the ERP warehouse code to the view's Warehouse column and,
            // further down, the on-hand quantity to its Quantity column.
            builder.AddTableColumnNameWithAs("OITW", OitwColumnNames.WhsCode, TordeniaInventoryAporeportedHelper.Columns.Warehouse);
            builder.Append(", ");
            builder.AddNullColumnWithName(TordeniaInventoryAporeportedHelper.Columns.StorLocCode);
            builder.Append(", ");
            builder.AddNullColumnWithName(TordeniaInventoryAporeportedHelper.Columns.QualityStatus);
            builder.Append(", ");
            builder.AddTableColumnNameWithAs("OITW", OitwColumnNames.OnHand, TordeniaInventoryAporeportedHelper.Columns.Quantity);

            // The unit is taken from OUOM when a unit row was joined; otherwise it falls back to
            // the item's own InvntryUom text. For example, if the left join finds no OUOM row, Uom
            // becomes the item's inventory unit instead of NULL.
            builder.AppendFormat(", " + builder.IFNULL + "({0}, {1}) AS {2} ", 
                SqlCommandHelper.EscapeTableColumnName("OUOM", OUOM.UomCodeColumn.ColumnName), 
                SqlCommandHelper.EscapeTableColumnName(SqlAdditionalTables.TordeniaItemManagedByTordenia, TordeniaItemManagedByTordenia.InvntryUomColumn.ColumnName), 
                SqlCommandHelper.EscapeColumnName(TordeniaInventoryAporeportedHelper.Columns.Uom));
            builder.Append(", ");

            builder.AddTableColumnNameWithAs(SqlAdditionalTables.TordeniaItemManagedByTordenia, TordeniaItemManagedByTordenia.U_TORDENIA_UOMDColumn.ColumnName, TordeniaInventoryAporeportedHelper.Columns.UomDecimals);
            builder.Append(", ");
            // The SboRecordsetHelper call emits the complete select text for the second-unit
            // quantity from OITW under the view's QuantityUom2 name, and the next call does the
            // same for the item's second unit.
            builder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("OITW", OitwColumnNames.U_TORDENIA_UOM2QTY_AV, TordeniaInventoryAporeportedHelper.Columns.QuantityUom2));
            builder.Append(", ");
            builder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(SqlAdditionalTables.TordeniaItemManagedByTordenia, TordeniaItemManagedByTordenia.U_TORDENIA_UOM2Column.ColumnName, TordeniaInventoryAporeportedHelper.Columns.Uom2));
            builder.Append(", ");

            builder.AddTableColumnNameWithAs(SqlAdditionalTables.TordeniaItemManagedByTordenia, TordeniaItemManagedByTordenia.U_TORDENIA_UM2DColumn.ColumnName, TordeniaInventoryAporeportedHelper.Columns.Uom2Decimals);

            builder.Append(", ");
            // The inventory key and master logistic unit ID have no ERP equivalent, so they end
            // the list as named NULLs to complete the view's layout.
            builder.AddNullColumnWithName(TordeniaInventoryAporeportedHelper.Columns.InventoryKey);
            builder.Append(", ");
            builder.AddNullColumnWithName(TordeniaInventoryAporeportedHelper.Columns.MasterLUID);
            return builder.ToString();
        }

        /// <summary>
        /// Uses ERP warehouse stock (OITW) in place of TORDENIA inventory for expiry-first picking, with
        /// the same column layout as the TORDENIA view. Only warehouses whose U_TORDENIA_IMBP is N are read.
        /// </summary>
        internal static string GetInventoryForFEFOFromSboStock(string warehouseCode, string itemCode, DbTool dbTool)
        {
            var builder = dbTool.GetQueryBuilder(false);
            // The shared select list comes first, and everything after it supplies the tables that
            // list names.
            builder.Append(GetSelectPartForTordeniaInventoryViewFromSboStock(dbTool));
            builder.Append("\r\n FROM ");
            builder.Append(SqlCommandHelper.EscapeTableName(OitwColumnNames.SqlTable));

            // The inner join keeps only stock rows for items present in the managed-items table.
            // Its item columns feed the name and unit columns of the select list.
            builder.Append("\r\n INNER JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName(SqlAdditionalTables.TordeniaItemManagedByTordenia));
            builder.Append(builder.WITH_NOLOCK);
            builder.Append(" ON ");
            builder.AddTableColumnName(OitwColumnNames.SqlTable, OitwColumnNames.ItemCode);
            builder.Append(" = ");
            builder.AddTableColumnName(SqlAdditionalTables.TordeniaItemManagedByTordenia, TordeniaItemManagedByTordenia.ItemCodeColumn.ColumnName);

            // OWHS is inner-joined because the final WHERE condition reads its U_TORDENIA_IMBP
            // flag.
            builder.Append("\r\n INNER JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName(OWHS.SqlTable));
            builder.Append(" ON ");
            builder.AddTableColumnName(OitwColumnNames.SqlTable, OitwColumnNames.WhsCode);
            builder.Append(" = ");
            builder.AddTableColumnName(OWHS.SqlTable, OWHS.WhsCodeColumn.ColumnName);

            // The UomEntry <> -1 test sits in the ON clause, not the WHERE. An entry of -1 only
            // leaves the OUOM columns NULL, which sends Uom to the InvntryUom fallback, and the
            // stock row is kept.
            builder.Append("\r\n LEFT JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName(OUOM.SqlTable));
            builder.Append(" ON ");
            builder.AddTableColumnName(OUOM.SqlTable, OUOM.UomEntryColumn.ColumnName);
            builder.Append(" = ");
            builder.AddTableColumnName(SqlAdditionalTables.TordeniaItemManagedByTordenia, TordeniaItemManagedByTordenia.IUoMEntryColumn.ColumnName);
            builder.Append(" AND ");
            builder.AddTableColumnName(OUOM.SqlTable, OUOM.UomEntryColumn.ColumnName);
            builder.Append(" <> -1 ");

            // The first condition added uses WHERE and the later ones use AND. Because the IMBP
            // condition is always appended, the query always has a WHERE clause.
            string stringAppend = "\r\n WHERE ";
            // A null or empty warehouse code adds no warehouse filter. For example, with only
            // itemCode given, the text becomes WHERE item code = that code AND IMBP = N.
            if (!string.IsNullOrEmpty(warehouseCode))
            {
                builder.Append(stringAppend);
                builder.AddTableColumnName(OWHS.SqlTable, OWHS.WhsCodeColumn.ColumnName);
                builder.Append(" = ");
                builder.Append(builder.AsString(warehouseCode));
                stringAppend = " AND ";
            }

            if (!string.IsNullOrEmpty(itemCode))
            {
                builder.Append(stringAppend);
                builder.AddTableColumnName(OitwColumnNames.SqlTable, OitwColumnNames.ItemCode);
                builder.Append(" = ");
                builder.Append(builder.AsString(itemCode));
                stringAppend = " AND ";
            }

            builder.Append(stringAppend);
            builder.AddTableColumnName(OWHS.SqlTable, OWHS.U_TORDENIA_IMBPColumn.ColumnName);
            builder.Append(" = ");
            // YesNoValue.N.ToString() yields the text N, which is then formatted as a literal in
            // the database culture.
            builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(YesNoValue.N.ToString(), dbTool.CultureInfo));

            return builder.ToString();
        }

        /// <summary>
        /// Returns the distinct transactional info keys for one item that have a packaging type row
        /// with the given code and quantity.
        /// </summary>
        internal static string GetItriKeysForPackagingTypeQuantityInStock(string itemCode, string packagingTypeCode, double packagingQuantity, DbTool dbTool)
        {
            var builder = dbTool.GetQueryBuilder(false);
            // DISTINCT collapses repeats when one transactional info key has several matching
            // packaging rows.
            builder.Append("SELECT DISTINCT ");

            builder.AddTableColumnName(SqlAdditionalTables.TordeniaItemTransactionPackagingTypes, TordeniaItemTransactionPackagingTypes.ItriKeyColumn.ColumnName);
            builder.Append("\r\n FROM ");
            builder.Append(SqlCommandHelper.EscapeTableName(SqlAdditionalTables.TordeniaItemTransactionPackagingTypes));

            builder.Append("\r\n INNER JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName(SqlAdditionalTables.TordeniaItemTransactionInfo));
            builder.Append(" ON ");
            builder.AddTableColumnName(SqlAdditionalTables.TordeniaItemTransactionInfo, TordeniaItemTransactionInfo.InternalKeyColumn.ColumnName);
            builder.Append(" = ");
            builder.AddTableColumnName(SqlAdditionalTables.TordeniaItemTransactionPackagingTypes, TordeniaItemTransactionPackagingTypes.ItriKeyColumn.ColumnName);

            builder.Append("\r\n WHERE ");
            builder.AddTableColumnName(SqlAdditionalTables.TordeniaItemTransactionInfo, TordeniaItemTransactionInfo.ItemCodeColumn.ColumnName);
            builder.Append(" = ");
            builder.Append(builder.AsString(itemCode));

            builder.Append("\r\n AND ");
            // The WHERE clause uses the name class's SqlTable while the FROM clause uses the
            // SqlAdditionalTables entry. Both hold the same table name constant, so the qualifier
            // matches.
            builder.AddTableColumnName(TordeniaItemTransactionPackagingTypes.SqlTable, TordeniaItemTransactionPackagingTypes.PackagingTypeCodeColumn.ColumnName);
            builder.Append(" = ");
            builder.Append(builder.AsString(packagingTypeCode));

            builder.Append("\r\n AND ");
            builder.AddTableColumnName(TordeniaItemTransactionPackagingTypes.SqlTable, TordeniaItemTransactionPackagingTypes.QuantityColumn.ColumnName);
            builder.Append(" = ");
            // The quantity is compared for exact equality with the value as rendered by AsOwnType.
            builder.Append(builder.AsOwnType(packagingQuantity));

            return builder.ToString();
        }

        /// <summary>
        /// Returns the distinct quality status codes found in TORDENIA_INVT at one location, other
        /// than qualityStatusCode. An empty result means no row there carries a different non-null
        /// status.
        /// </summary>
        internal static string GetStockForLocationWithDifferentQualityStatus(string locationCode, string qualityStatusCode, DbTool dbTool)
        {
            var builder = dbTool.GetQueryBuilder(false);
            builder.Append("SELECT DISTINCT ");

            // The query runs against TORDENIA_INVT but takes its column names from the inventory
            // snapshot detail definitions.
            builder.AddTableColumnName("TORDENIA_INVT", TordeniaInventorySnapshotDetail.QualityStatusCodeColumn.ColumnName);
            builder.Append("\r\n FROM ");
            builder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));

            builder.Append("\r\n WHERE ");
            builder.AddTableColumnName("TORDENIA_INVT", TordeniaInventorySnapshotDetail.StorLocCodeColumn.ColumnName);
            builder.Append(" = ");
            builder.Append(builder.AsString(locationCode));

            builder.Append("\r\n AND ");
            builder.AddTableColumnName("TORDENIA_INVT", TordeniaInventorySnapshotDetail.QualityStatusCodeColumn.ColumnName);
            // Under SQL comparison rules, rows with a NULL status never satisfy <> and so are not
            // reported.
            builder.Append(" <> ");
            builder.Append(builder.AsString(qualityStatusCode));

            return builder.ToString(); 
        }

        /// <summary>
        /// Returns each storage location code paired with its quality status code. Locations whose
        /// status is NULL are left out.
        /// </summary>
        internal static string GetLocationsWithQualityStatus(DbTool dbTool)
        {
            var builder = dbTool.GetQueryBuilder(false);
            builder.Append("SELECT ");

            builder.AddTableColumnName(TordeniaStorageLocation.SqlTable, TordeniaStorageLocation.CodeColumn.ColumnName);
            builder.Append(", ");
            builder.AddTableColumnName(TordeniaStorageLocation.SqlTable, TordeniaStorageLocation.QualityStatusCodeColumn.ColumnName);

            builder.Append("\r\n FROM ");
            builder.Append(SqlCommandHelper.EscapeTableName(TordeniaStorageLocation.SqlTable));

            builder.Append("\r\n WHERE ");
            builder.AddTableColumnName(TordeniaStorageLocation.SqlTable, TordeniaStorageLocation.QualityStatusCodeColumn.ColumnName);
            builder.Append(" IS NOT NULL ");
            return builder.ToString();
        }

        internal static string GetTotalPickedQuantityForPicklist(Int32 pickListDocEntry, DbTool dbTool)
        {
            var builder = dbTool.GetQueryBuilder(false);
            // SUM returns a single row, which holds NULL when no picklist line matches the doc
            // entry. The alias keeps the column name QtyPicked for the reader.
            builder.AppendFormat("SELECT SUM({0}) AS {1}", SqlCommandHelper.EscapeTableColumnName(TordeniaPickListDetailPoc.SqlTable, TordeniaPickListDetailPoc.QtyPicked), SqlCommandHelper.EscapeColumnName(TordeniaPickListDetailPoc.QtyPicked));
            builder.AppendFormat("FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaPickListDetailPoc.SqlTable));
            builder.AppendFormat("WHERE {0} = {1}", 
                SqlCommandHelper.EscapeTableColumnName(TordeniaPickListDetailPoc.SqlTable, TordeniaPickListDetailPoc.DocEntry),
                SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, dbTool.CultureInfo));
            return builder.ToString();
        }

        #region SalesShipping

        /// <summary>
        /// Marks one sales shipping document closed and bumps its version. It reads
        /// bo.DocEntry.Value, so the document must already carry a doc entry.
        /// </summary>
        public static string GetCloseTordeniaSalesShipping(TordeniaSalesShipping bo, System.Globalization.CultureInfo cultureInfo, DbTool dbTool)
        {
            var builder = dbTool.GetQueryBuilder(false);
            builder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName(Tables.TordeniaSalesShippingTable.NAME));
            builder.Append(" SET ");
            builder.AddTableColumnName(Tables.TordeniaSalesShippingTable.NAME, Tables.TordeniaSalesShippingTable.Columns.DocStatus.NAME);
            // C is the closed status; the open-document query below treats any other status as
            // open.
            builder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue("C", cultureInfo));
            builder.AddTableColumnName(Tables.TordeniaSalesShippingTable.NAME, Tables.TordeniaSalesShippingTable.Columns.Version.NAME);
            builder.Append("=");
            // The version is incremented from its stored value in the database. The statement does
            // not check the current status, so running it on an already closed document still
            // raises the version.
            builder.AddTableColumnName(Tables.TordeniaSalesShippingTable.NAME, Tables.TordeniaSalesShippingTable.Columns.Version.NAME);
            builder.Append("+1");
            builder.Append(" WHERE ");
            builder.AddTableColumnName(Tables.TordeniaSalesShippingTable.NAME, Tables.TordeniaSalesShippingTable.Columns.DocEntry.NAME);
            builder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(bo.DocEntry.Value, cultureInfo));
            return builder.ToString();
        }

        /// <summary>
        /// Query selecting the shipping document when it is not closed.
        /// </summary>
        public static string GetQueryOpenTordeniaSalesShipping(int docEntry, System.Globalization.CultureInfo cultureInfo, DbTool dbTool)
        {
            var builder = dbTool.GetQueryBuilder(false);
            builder.AppendFormat("SELECT * FROM {0}", SqlCommandHelper.EscapeTableName(Tables.TordeniaSalesShippingTable.NAME));
            builder.Append(" WHERE ");
            builder.AddTableColumnName(Tables.TordeniaSalesShippingTable.NAME, Tables.TordeniaSalesShippingTable.Columns.DocEntry.NAME);
            builder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
            builder.Append(" AND ");
            builder.AddTableColumnName(Tables.TordeniaSalesShippingTable.NAME, Tables.TordeniaSalesShippingTable.Columns.DocStatus.NAME);
            // A closed or unknown doc entry yields no rows, and so does a row whose DocStatus is
            // NULL, since NULL never satisfies <>.
            builder.AppendFormat("<>{0}", SqlCommandHelper.FormatAndEscapeColumnValue("C", cultureInfo));
            return builder.ToString();
        }

        /// <summary>
        /// Closes one shipping line, picked by doc entry and line number together, and zeroes its
        /// open quantities. The document header is not touched.
        /// </summary>
        public static string GetCloseTordeniaSalesShippingLine(TordeniaSalesShippingLine line, System.Globalization.CultureInfo cultureInfo, DbTool dbTool)
        {
            var builder = dbTool.GetQueryBuilder(false);
            builder.AppendFormat("UPDATE {0}", SqlCommandHelper.EscapeTableName(Tables.TordeniaSalesShippingLineTable.NAME));
            builder.Append(" SET ");
            builder.AddTableColumnName(Tables.TordeniaSalesShippingLineTable.NAME, Tables.TordeniaSalesShippingLineTable.Columns.LineStatus.NAME);
            builder.AppendFormat("={0},", SqlCommandHelper.FormatAndEscapeColumnValue("C", cultureInfo));
            // OpenQty is set to the constant 0.
            builder.AddTableColumnName(Tables.TordeniaSalesShippingLineTable.NAME, LineColumnNames.OpenQty);
            builder.Append("= 0,");
            builder.AddTableColumnName(Tables.TordeniaSalesShippingLineTable.NAME, LineColumnNames.OpenQtyUom2);
            // OpenQtyUom2 is set to itself minus itself. This gives 0 for a stored number, while a
            // NULL value stays NULL.
            builder.AppendFormat("= {0} - {0},", SqlCommandHelper.EscapeTableColumnName(Tables.TordeniaSalesShippingLineTable.NAME, LineColumnNames.OpenQtyUom2));
            builder.AddTableColumnName(Tables.TordeniaSalesShippingLineTable.NAME, Tables.TordeniaSalesShippingLineTable.Columns.Version.NAME);
            builder.Append("=");
            builder.AddTableColumnName(Tables.TordeniaSalesShippingLineTable.NAME, Tables.TordeniaSalesShippingLineTable.Columns.Version.NAME);
            builder.Append("+1");
            builder.Append(" WHERE ");
            builder.AddTableColumnName(Tables.TordeniaSalesShippingLineTable.NAME, Tables.TordeniaSalesShippingLineTable.Columns.DocEntry.NAME);
            builder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(line.DocEntry.Value, cultureInfo));
            builder.Append(" AND ");
            builder.AddTableColumnName(Tables.TordeniaSalesShippingLineTable.NAME, Tables.TordeniaSalesShippingLineTable.Columns.LineNum.NAME);
            builder.AppendFormat("={0}", SqlCommandHelper.FormatAndEscapeColumnValue(line.LineNum.Value, cultureInfo));
            return builder.ToString();
        }
        #endregion
    }

    // Names of the tables and columns the queries above are built from, taken from the product's
    // schema (BusinessObjects/Definitions/Tables, ViewObjects/Definitions/Views) and the ERP's
    // own tables.
    file sealed class SqlColumn
    {
        public SqlColumn(string columnName)
        {
            ColumnName = columnName;
        }

        /// <summary>
        /// The bare column name handed to AddTableColumnName and the escape helpers, which qualify
        /// it with a table name.
        /// </summary>
        public string ColumnName { get; }
    }
    /// <summary>
    /// ToString of these members gives the flag texts N and Y used in SQL literals.
    /// </summary>
    file enum YesNoValue { N, Y }
    /// <summary>
    /// Table names passed as strings. OCRD and the managed-items table are literal names, while the
    /// other three reuse the product schema constants.
    /// </summary>
    file static class SqlAdditionalTables
    {
        public const string OCRD = "OCRD";
        public const string TordeniaItemManagedByTordenia = "TORDENIA_OITM_MANAGED_BY_TORDENIA";
        public const string TordeniaItemTransactionInfo = Tables.TordeniaItemTransactionalInfoTable.NAME;
        public const string TordeniaItemTransactionPackagingTypes = Tables.TordeniaItemTransactionalPackagingTypeTable.NAME;
        public const string TordeniaLocationType = Tables.TordeniaLocationTypeTable.NAME;
    }
    /// <summary>
    /// The output alias for item code in the view-shaped select list.
    /// </summary>
    file static class CommonColumnNames
    {
        public const string ItemCode = "ItemCode";
    }
    /// <summary>
    /// Quantity columns on the shipping line table that are set when a line is closed.
    /// </summary>
    file static class LineColumnNames
    {
        public const string OpenQty = "OpenQty";
        public const string OpenQtyUom2 = "OpenQtyUom2";
    }
    /// <summary>
    /// OcrdColumnNames.Table and SqlAdditionalTables.OCRD both hold OCRD, so queries that mix them
    /// still refer to the same table.
    /// </summary>
    file static class OcrdColumnNames
    {
        public const string Table = "OCRD";
        public const string CardCode = "CardCode";
        public const string U_TORDENIA_DFCU = "U_TORDENIA_DFCU";
    }
    /// <summary>
    /// Column names for the ERP partner table. This class shares its name with the
    /// SqlAdditionalTables.OCRD string, and the two are used side by side in the currency query.
    /// </summary>
    file static class OCRD
    {
        public static readonly SqlColumn CardCodeColumn = new SqlColumn("CardCode");
        public static readonly SqlColumn CurrencyColumn = new SqlColumn("Currency");
    }
    /// <summary>
    /// SqlTable here must equal the OITW text hardcoded in the view-shaped select list, because
    /// that list qualifies its columns with the literal.
    /// </summary>
    file static class OitwColumnNames
    {
        public const string SqlTable = "OITW";
        public const string ItemCode = "ItemCode";
        public const string WhsCode = "WhsCode";
        public const string OnHand = "OnHand";
        public const string U_TORDENIA_UOM2QTY_AV = "U_TORDENIA_UOM2QTY_AV";
    }
    /// <summary>
    /// Warehouse master table. Its U_TORDENIA_IMBP column selects which warehouses the expiry-first
    /// stock query reads.
    /// </summary>
    file static class OWHS
    {
        public const string SqlTable = "OWHS";
        public static readonly SqlColumn WhsCodeColumn = new SqlColumn("WhsCode");
        public static readonly SqlColumn U_TORDENIA_IMBPColumn = new SqlColumn("U_TORDENIA_IMBP");
    }
    /// <summary>
    /// SqlTable here must equal the OUOM text hardcoded in the select list's IFNULL expression.
    /// </summary>
    file static class OUOM
    {
        public const string SqlTable = "OUOM";
        public static readonly SqlColumn UomEntryColumn = new SqlColumn("UomEntry");
        public static readonly SqlColumn UomCodeColumn = new SqlColumn("UomCode");
    }
    /// <summary>
    /// Column names from the product's inventory detail table. The quality-status query also
    /// applies them to TORDENIA_INVT.
    /// </summary>
    file static class TordeniaInventorySnapshotDetail
    {
        public const string SqlTable = Tables.TordeniaInventoryDetailTable.NAME;
        public static readonly SqlColumn InternalKeyColumn = new SqlColumn(Tables.TordeniaInventoryDetailTable.Columns.InternalKey.NAME);
        public static readonly SqlColumn DocDateColumn = new SqlColumn(Tables.TordeniaInventoryDetailTable.Columns.DocDate.NAME);
        public static readonly SqlColumn ItemCodeColumn = new SqlColumn(Tables.TordeniaInventoryDetailTable.Columns.ItemCode.NAME);
        public static readonly SqlColumn StorLocCodeColumn = new SqlColumn(Tables.TordeniaInventoryDetailTable.Columns.StorLocCode.NAME);
        public static readonly SqlColumn QuantityColumn = new SqlColumn(Tables.TordeniaInventoryDetailTable.Columns.Quantity.NAME);
        public static readonly SqlColumn QualityStatusCodeColumn = new SqlColumn(Tables.TordeniaInventoryDetailTable.Columns.QualityStatusCode.NAME);
    }
    /// <summary>
    /// Bins and storage locations both key on a column named Code. The 3PL query joins one to the
    /// other through this column.
    /// </summary>
    file static class TordeniaStorageBin
    {
        public const string SqlTable = Tables.TordeniaOseBinTable.NAME;
        public static readonly SqlColumn CodeColumn = new SqlColumn("Code");
    }
    file static class TordeniaStorageLocation
    {
        public const string SqlTable = Tables.TordeniaOseStorageLocationGeneralTable.NAME;
        public static readonly SqlColumn CodeColumn = new SqlColumn("Code");
        public static readonly SqlColumn LocationTypeColumn = new SqlColumn(Tables.TordeniaOseStorageLocationGeneralTable.Columns.LocationType.NAME);
        public static readonly SqlColumn QualityStatusCodeColumn = new SqlColumn(Tables.TordeniaOseStorageLocationGeneralTable.Columns.QualityStatusCode.NAME);
    }
    /// <summary>
    /// Only InStock comes from the schema definitions; the other serial table columns are written
    /// as literal names.
    /// </summary>
    file static class TordeniaSerialManagedItem
    {
        public const string SqlTable = Tables.TordeniaSerialNumberTable.NAME;
        public static readonly SqlColumn InternalKeyColumn = new SqlColumn("InternalKey");
        public static readonly SqlColumn InStockColumn = new SqlColumn(Tables.TordeniaSerialNumberTable.Columns.InStock.NAME);
        public static readonly SqlColumn UserSignColumn = new SqlColumn("UserSign");
        public static readonly SqlColumn UpdateDateTimeColumn = new SqlColumn("UpdateDateTime");
        public static readonly SqlColumn VersionColumn = new SqlColumn("Version");
    }
    /// <summary>
    /// No table name is defined in this class. Queries qualify these columns with
    /// SqlAdditionalTables.TordeniaItemManagedByTordenia.
    /// </summary>
    file static class TordeniaItemManagedByTordenia
    {
        public static readonly SqlColumn ItemCodeColumn = new SqlColumn("ItemCode");
        public static readonly SqlColumn ItemNameColumn = new SqlColumn("ItemName");
        public static readonly SqlColumn CardCodeColumn = new SqlColumn("CardCode");
        public static readonly SqlColumn InvntryUomColumn = new SqlColumn("InvntryUom");
        public static readonly SqlColumn IUoMEntryColumn = new SqlColumn("IUoMEntry");
        public static readonly SqlColumn U_TORDENIA_UOMDColumn = new SqlColumn("U_TORDENIA_UOMD");
        public static readonly SqlColumn U_TORDENIA_UOM2Column = new SqlColumn("U_TORDENIA_UOM2");
        public static readonly SqlColumn U_TORDENIA_UM2DColumn = new SqlColumn("U_TORDENIA_UM2D");
    }
    /// <summary>
    /// No table name is defined here either. The table comes from
    /// SqlAdditionalTables.TordeniaItemTransactionInfo.
    /// </summary>
    file static class TordeniaItemTransactionInfo
    {
        public static readonly SqlColumn InternalKeyColumn = new SqlColumn("InternalKey");
        public static readonly SqlColumn ItemCodeColumn = new SqlColumn(Tables.TordeniaItemTransactionalInfoTable.Columns.ItemCode.NAME);
    }
    /// <summary>
    /// SqlTable here holds the same constant as
    /// SqlAdditionalTables.TordeniaItemTransactionPackagingTypes, so either can qualify these
    /// columns.
    /// </summary>
    file static class TordeniaItemTransactionPackagingTypes
    {
        public const string SqlTable = Tables.TordeniaItemTransactionalPackagingTypeTable.NAME;
        public static readonly SqlColumn ItriKeyColumn = new SqlColumn(Tables.TordeniaItemTransactionalPackagingTypeTable.Columns.ItemTransactionalInfoKey.NAME);
        public static readonly SqlColumn PackagingTypeCodeColumn = new SqlColumn(Tables.TordeniaItemTransactionalPackagingTypeTable.Columns.PackagingTypeCode.NAME);
        public static readonly SqlColumn QuantityColumn = new SqlColumn(Tables.TordeniaItemTransactionalPackagingTypeTable.Columns.Quantity.NAME);
    }
    /// <summary>
    /// Picklist line table and the two columns summed and filtered when totaling picked quantity.
    /// </summary>
    file static class TordeniaPickListDetailPoc
    {
        public const string SqlTable = Tables.TordeniaPickListLineTable.NAME;
        public const string DocEntry = "DocEntry";
        public const string QtyPicked = "QtyPicked";
    }
    file static class TordeniaInventoryAporeportedHelper
    {
        /// <summary>
        /// Column names of the TORDENIA inventory view. The select list built from ERP stock uses
        /// them as aliases so its result carries the view's names.
        /// </summary>
        public static class Columns
        {
            public const string BatchNumber1 = Views.TordeniaInventoryViewDefinition.Columns.BatchNumber1.NAME;
            public const string BatchNumber2 = Views.TordeniaInventoryViewDefinition.Columns.BatchNumber2.NAME;
            public const string BestBeforeDate = Views.TordeniaInventoryViewDefinition.Columns.BestBeforeDate.NAME;
            public const string InventoryKey = Views.TordeniaInventoryViewDefinition.Columns.InventoryKey.NAME;
            public const string IsFullPallet = Views.TordeniaInventoryViewDefinition.Columns.IsFullPallet.NAME;
            public const string IsReadyForShipping = Views.TordeniaInventoryViewDefinition.Columns.IsReadyForShipping.NAME;
            public const string ItemTransactionalKey = Views.TordeniaInventoryViewDefinition.Columns.ItemTransactionalKey.NAME;
            public const string LUID = Views.TordeniaInventoryViewDefinition.Columns.LUID.NAME;
            public const string LogisticCarrierCode = Views.TordeniaInventoryViewDefinition.Columns.LogisticCarrierCode.NAME;
            public const string MasterLUID = Views.TordeniaInventoryViewDefinition.Columns.MasterLUID.NAME;
            public const string QualityStatus = Views.TordeniaInventoryViewDefinition.Columns.QualityStatus.NAME;
            public const string Quantity = Views.TordeniaInventoryViewDefinition.Columns.Quantity.NAME;
            public const string QuantityUom2 = Views.TordeniaInventoryViewDefinition.Columns.QuantityUom2.NAME;
            public const string SSCC = Views.TordeniaInventoryViewDefinition.Columns.SSCC.NAME;
            public const string StorLocCode = Views.TordeniaInventoryViewDefinition.Columns.StorLocCode.NAME;
            public const string Uom = Views.TordeniaInventoryViewDefinition.Columns.Uom.NAME;
            public const string Uom2 = Views.TordeniaInventoryViewDefinition.Columns.Uom2.NAME;
            public const string Uom2Decimals = Views.TordeniaInventoryViewDefinition.Columns.Uom2Decimals.NAME;
            public const string UomDecimals = Views.TordeniaInventoryViewDefinition.Columns.UomDecimals.NAME;
            public const string Warehouse = Views.TordeniaInventoryViewDefinition.Columns.Warehouse.NAME;
        }
    }
}
