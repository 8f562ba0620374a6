/*
 * Builds SQL text for two read-only queries with the DbQueryBuilder from the given DbTool and
 * returns it without running it. The tank overview lists active storage locations with their
 * stock, item, batch and production line, and can filter on the item auto-select field. The
 * picked-items query lists the component lines of one production order, with the stock of each
 * item at one storage location and how much of that stock was already booked against the line. All
 * values, including the storage location code, go into the text as escaped literals from
 * FormatAndEscapeColumnValue rather than as parameters. Each method appends its clauses strictly
 * in SQL order: SELECT, FROM and joins, WHERE, GROUP BY where present, then ORDER BY.
 */
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Data.SqlClient;
using System;
using System.Globalization;
using System.Linq;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Gui
{
	/// <summary>
	/// Contains all hardcoded database queries.
	/// </summary>
	internal partial class SboCommands
	{

		/// <summary>
		/// Builds the query listing active tanks with their stock, item, batch and production line.
		/// Only warehouses whose U_TORDENIA_IMBP is "Yes" are included, through the inner joins.
		/// </summary>
		internal static string GetQueryGetTankOverview(bool? filterAutoSelectItems, CultureInfo cultInfo, DbTool dbTool)
		{
			DbQueryBuilder qb = dbTool.GetQueryBuilder(false);

			// Each select column is written with an alias, and a comma is appended only between
			// columns, so the last column (ProdLine) is followed directly by FROM.
			qb.Append("SELECT ");

			SqlCommandHelper.AddTableColumnNameWithAs(qb, "TORDENIA_OSST", "Name", "TankName");
			qb.Append(",");

			SqlCommandHelper.AddTableColumnNameWithAs(qb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode", "ItemCode");
			qb.Append(",");

			SqlCommandHelper.AddTableColumnNameWithAs(qb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemDescr");
			qb.Append(",");

			SqlCommandHelper.AddTableColumnNameWithAs(qb, "TORDENIA_ITRI", "BatchNumber", "Batch");
			qb.Append(",");

			SqlCommandHelper.AddTableColumnNameWithAs(qb, "TORDENIA_INVT", "Quantity", "Qty");
			qb.Append(",");

			// This column carries the second-unit quantity. UomDecimals is always NULL in
			// this query.
			SqlCommandHelper.AddTableColumnNameWithAs(qb, "TORDENIA_INVT", "QuantityUom2", "QtyUom2");
			qb.AppendFormat(", NULL AS {0}", SqlCommandHelper.EscapeColumnName("UomDecimals"));
			qb.Append(",");

			SqlCommandHelper.AddTableColumnNameWithAs(qb, "TORDENIA_INVT", "Uom", "Uom");
			qb.Append(",");

			SqlCommandHelper.AddTableColumnNameWithAs(qb, "TORDENIA_OSPL", "Name", "ProdLine");

			// These inner joins chain a location to its storage location, then to a storage
			// element, a warehouse and the SAP warehouse (OWHS), so a tank missing any link in the
			// chain yields no row at all.
			qb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSST"));
			qb.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
			qb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSST", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));

			qb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
			qb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));

			qb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
			qb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));

			qb.Append("\r\n INNER JOIN ");
			qb.Append(SqlCommandHelper.EscapeTableName(SapTables.OWHS.ToString()));
			qb.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(qb, SapTables.OWHS.ToString(), WhsFieldNames.WhsCode.ToString());
			qb.Append(" = ");
			SqlCommandHelper.AddTableColumnName(qb, "TORDENIA_OSWH", XTordeniaPcFieldNames.SboWhsCode.ToString());
			qb.Append("\r\n AND ");
			SqlCommandHelper.AddTableColumnName(qb, SapTables.OWHS.ToString(), WhsFieldNames.U_TORDENIA_IMBP.ToString());
			qb.Append(" = ");
			// This literal is formatted with the invariant culture, while the other literals in
			// this method use cultInfo.
			qb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(BoYesNoEnum.tYES.ToBoString(), CultureInfo.InvariantCulture));


			// The LEFT JOIN keeps tanks that hold no stock; they still appear, with NULL item,
			// batch and quantity columns. A tank with several stock rows appears once per stock
			// row.
			qb.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
			qb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"));

			qb.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The builder's no-lock text is placed right after the table name and before ON, where
            // a table hint belongs.
            qb.Append(qb.WITH_NOLOCK);
			qb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));

			qb.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
			qb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"));

			// A storage location that matches several TORDENIA_LIUP rows is repeated once per
			// matching production line.
			qb.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"));
			qb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_LIUP", "LinedUpLocationCode"));

			qb.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
			qb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LIUP", "ProductionLineCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"));



			qb.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "IsActive"), SqlCommandHelper.FormatAndEscapeColumnValue(BoYesNoEnum.tYES.ToBoString(), cultInfo));

			// The filter has three states. null adds no condition; true keeps only items whose
			// U_TORDENIA_ALUS is "Yes"; false keeps "No" or NULL. With false, empty tanks also
			// pass, because their item column is NULL from the LEFT JOIN; with true they are
			// dropped.
			if (filterAutoSelectItems.HasValue)
			{
				// The opening parenthesis written here is closed by exactly one of the two
				// branches below.
				qb.AppendFormat(" AND ( {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", ITMFieldNames.U_TORDENIA_ALUS.ToString()), SqlCommandHelper.FormatAndEscapeColumnValue(filterAutoSelectItems.Value ? BoYesNoEnum.tYES.ToBoString() : BoYesNoEnum.tNO.ToBoString(), cultInfo));

				if (!filterAutoSelectItems.Value)
				{
					qb.AppendFormat(" OR {0} IS NULL )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", ITMFieldNames.U_TORDENIA_ALUS.ToString()));
				}
				else
				{
					qb.Append(" )");
				}
			}

			// Rows are sorted by storage location name, then by stock row key, so the stock rows
			// of one tank stay together.
			qb.AppendFormat("\r\nORDER BY {0}, {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Name"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "InternalKey"));

			return qb.ToString();
		}



		/// <summary>
		/// Builds the query for the components of production order prodOrderDocEntry, with the
		/// matching stock at storLocCode and the quantity consumed from it. It returns one row per
		/// order line and distinct combination of batch, batch data, logistic unit and SSCC.
		/// </summary>
		internal static string GetQueryGetProdOrderPickedItemsWithDetails(int prodOrderDocEntry, string storLocCode, CultureInfo cultureInfo, DbTool dbTool)
		{
			DbQueryBuilder qb = dbTool.GetQueryBuilder(false);

            // Each plain column selected here, and the line number below, must also appear in the
            // GROUP BY further down. Adding a column here without adding it there produces an
            // invalid grouped query.
            qb.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_OITM_MANAGED_BY_TORDENIA", ITMFieldNames.ItemCode.ToString(), "ItemCode"));
			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_OITM_MANAGED_BY_TORDENIA", ITMFieldNames.ItemName.ToString(), "ItemDescr"));
			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_OITM_MANAGED_BY_TORDENIA", ITMFieldNames.U_TORDENIA_UOMD.ToString(), "UomDecimals"));
			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_OITM_MANAGED_BY_TORDENIA", ITMFieldNames.InvntryUom.ToString(), "Uom"));

            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", XINVTFieldNames.ItemTransactionalInfoKey.ToString()));
			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", XITRIFieldNames.BatchNumber.ToString()));
			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", XITRIFieldNames.InternalBatchNumber.ToString()));
			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", XITRIFieldNames.BestBeforeDate.ToString()));
            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", XINVTFieldNames.LogUnitIdentKey.ToString()));
            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(SapTables.TORDENIA_LUID.ToString(), SapTableFieldNames.LogUnitIdentifiers.SSCC.ToString()));



            // Every Flags call with these flags is later matched by a Flags call with the Pop
            // flags. The pairs enclose the text that writes IFNULL literally, so keep them
            // balanced when editing.
            const QBF qbFlagsAggregatterFirstPart = QBF.Push | QBF.Translate;

			qb.Flags(qbFlagsAggregatterFirstPart);
			// The join to TORDENIA_INLD repeats each TORDENIA_INVT row once per matching consumption row, so
			// the summed stock is divided by the number of distinct TORDENIA_INLD keys to undo that.
			// For example, 10 in stock matched by 3 consumption rows sums to 30, and 30 / 3 gives
			// 10. With no consumption rows COUNT is 0, and NULLIF/IFNULL turn the divisor into 1.
			qb.AppendFormat(", SUM( {0} ) / IFNULL( NULLIF( COUNT( DISTINCT {1} ), 0 ), 1 ) AS {2}"
                , SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", XINVTFieldNames.Quantity.ToString())
                , SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", XINLDFieldNames.InternalKey.ToString())
                , SqlCommandHelper.EscapeColumnName("QtyAtLine"));

			// This mirrors the line above. Each consumption row repeats once per matching stock
			// row, so the sum is divided by the number of distinct TORDENIA_INVT keys. For example, 4
			// consumed against 2 stock rows sums to 8, and 8 / 2 gives 4.
			qb.AppendFormat(", SUM( {0} ) / IFNULL( NULLIF( COUNT( DISTINCT {1} ), 0 ), 1 ) AS {2}"
                , SqlCommandHelper.EscapeTableColumnName(SapTables.TORDENIA_INLD.ToString(), "Quantity")
                , SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", XINVTFieldNames.InternalKey.ToString())
                , SqlCommandHelper.EscapeColumnName("QtyConsumed"));

			// Works the same way as QtyAtLine for the second-unit quantity. The inner IFNULL turns
			// missing values into 0 before summing, so a group whose stock rows have no
			// second-unit quantity returns 0 rather than NULL.
			qb.AppendFormat(", SUM( {0} ) / IFNULL( NULLIF( COUNT( DISTINCT {1} ), 0 ), 1 ) AS {2}"
                , string.Format(qb.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", XINVTFieldNames.QuantityUom2.ToString()))
                , SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", XINLDFieldNames.InternalKey.ToString())
                , SqlCommandHelper.EscapeColumnName("QtyUom2AtLine"));

			// The consumed second-unit quantity is deduplicated the same way as QtyConsumed, with
			// NULLs counted as 0.
			qb.AppendFormat(", SUM( {0} ) / IFNULL( NULLIF( COUNT( DISTINCT {1} ), 0 ), 1 ) AS {2}"
                , string.Format(qb.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", XINLDFieldNames.QuantityUom2.ToString()))
                , SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", XINVTFieldNames.InternalKey.ToString())
                , SqlCommandHelper.EscapeColumnName("QtyUom2Consumed"));

            // The line number is selected inside the flagged stretch, but it is a plain grouped
            // column, not an aggregate.
            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(SapTables.WOR1.ToString(), WOR1FieldNames.LineNum.ToString()));

			const QBF qbFlagsAggregatterSecondPart = QBF.Pop;

			qb.Flags(qbFlagsAggregatterSecondPart);

            // The production order component lines (WOR1) drive the query; all other tables hang
            // off them.
            qb.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName(SapTables.WOR1.ToString()));

            // The inner join drops order lines whose item is not in
            // TORDENIA_OITM_MANAGED_BY_TORDENIA.
            qb.AppendFormat("\r\n    INNER JOIN {0} {1}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"), qb.WITH_NOLOCK);
			qb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", ITMFieldNames.ItemCode.ToString()), SqlCommandHelper.EscapeTableColumnName(SapTables.WOR1.ToString(), ITMFieldNames.ItemCode.ToString()));


			// The storage location test sits in the ON clause, not in WHERE. An order line with no
			// stock at storLocCode therefore still returns one row, with NULL stock columns,
			// instead of vanishing.
			qb.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName(XInternalTableNames.TORDENIA_INVT.ToString()));
			qb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INVT.ToString(), XINVTFieldNames.StorLocCode.ToString()), SqlCommandHelper.FormatAndEscapeColumnValue(storLocCode, cultureInfo));
			qb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INVT.ToString(), XINVTFieldNames.ItemCode.ToString()), SqlCommandHelper.EscapeTableColumnName(SapTables.WOR1.ToString(), ITMFieldNames.ItemCode.ToString()));

			// Batch details come from TORDENIA_ITRI through the stock row's transactional info
			// key. They stay NULL when the stock row has none.
			qb.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName(XInternalTableNames.TORDENIA_ITRI.ToString()));
			qb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_ITRI.ToString(), XITRIFieldNames.InternalKey.ToString()), SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INVT.ToString(), "ItemTransactionalInfoKey"));

			// The logistic unit row, and with it the SSCC, is looked up from the stock row's
			// LogUnitIdentKey.
			qb.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName(SapTables.TORDENIA_LUID.ToString()));
			qb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(SapTables.TORDENIA_LUID.ToString(), SapTableFieldNames.LogUnitIdentifiers.InternalKey.ToString()), SqlCommandHelper.EscapeTableColumnName(SapTables.TORDENIA_INVT.ToString(), XINVTFieldNames.LogUnitIdentKey.ToString()));



			// Consumption rows count only when they are based on this production order: the object
			// type of production orders, this DocEntry and this WOR1 line. They must also share
			// the storage location and item of the stock row. Because it is a LEFT JOIN, stock
			// with no consumption keeps a row with NULL consumption.
			qb.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName(XInternalTableNames.TORDENIA_INLD.ToString()));
			qb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INLD.ToString(), XINLDFieldNames.BaseType.ToString()), SqlCommandHelper.FormatAndEscapeColumnValue(((int)BoObjectTypes.oProductionOrders).ToString(), cultureInfo));
			qb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INLD.ToString(), XINLDFieldNames.BaseEntry.ToString()), SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry, cultureInfo));
			qb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INLD.ToString(), XINLDFieldNames.BaseLine.ToString()), SqlCommandHelper.EscapeTableColumnName(SapTables.WOR1.ToString(), WOR1FieldNames.LineNum.ToString()));
			qb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INLD.ToString(), XINLDFieldNames.StorLocCode.ToString()), SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INVT.ToString(), XINVTFieldNames.StorLocCode.ToString()));
			qb.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INLD.ToString(), XINLDFieldNames.ItemCode.ToString()), SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INVT.ToString(), XINVTFieldNames.ItemCode.ToString()));

			// IFNULL on both sides lets a missing key match a missing key, which plain equality
			// would not. For example, stock without a logistic unit (NULL) matches consumption
			// without one, as 0 = 0.
			qb.Flags(qbFlagsAggregatterFirstPart);
			qb.AppendFormat(" AND IFNULL( {0}, 0 ) = IFNULL( {1}, 0 )", SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INLD.ToString(), XINLDFieldNames.ItemTransactionalInfoKey.ToString()), SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INVT.ToString(), XINVTFieldNames.ItemTransactionalInfoKey.ToString()));
			qb.AppendFormat(" AND IFNULL( {0}, 0 ) = IFNULL( {1}, 0 )", SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INLD.ToString(), XINLDFieldNames.LogUnitIdentKey.ToString()), SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INVT.ToString(), XINVTFieldNames.LogUnitIdentKey.ToString()));

			qb.Flags(qbFlagsAggregatterSecondPart);

			// Only lines of the requested production order are returned.
			qb.AppendFormat("\r\nWHERE {0} = {1}"
                , SqlCommandHelper.EscapeTableColumnName(SapTables.WOR1.ToString(), WOR1FieldNames.DocEntry.ToString()), SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry, cultureInfo));
			// "<>" is not true for NULL, so lines with no value in U_TORDENIA_HBLU are excluded as well
			// as those set to "Yes".
			qb.AppendFormat(" AND {0} <> {1}", SqlCommandHelper.EscapeTableColumnName(SapTables.WOR1.ToString(), "U_TORDENIA_HBLU"), SqlCommandHelper.FormatAndEscapeColumnValue(BoYesNoEnum.tYES.ToBoString(), cultureInfo));

			// Only the word IFNULL is written inside the flagged stretch. The column and the rest
			// of the condition follow after the Pop.
			qb.Flags(qbFlagsAggregatterFirstPart);
			qb.Append("\r\n AND IFNULL(");
			qb.Flags(qbFlagsAggregatterSecondPart);
			SqlCommandHelper.AddTableColumnName(qb, SapTables.TORDENIA_OITM_MANAGED_BY_TORDENIA.ToString(), ITMFieldNames.U_TORDENIA_UFTR.ToString());
			// The same "No" literal is used as the default and as the compared value. Items with
			// U_TORDENIA_UFTR unset therefore pass as if set to "No", and only items with another
			// value are left out.
			qb.AppendFormat(", {0} ) = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(BoYesNoEnum.tNO.ToBoString(), cultureInfo));
			// Lines with a negative planned quantity are left out; zero is kept.
			qb.AppendFormat(" AND {0} >= 0", SqlCommandHelper.EscapeTableColumnName(SapTables.WOR1.ToString(), WOR1FieldNames.PlannedQty.ToString()));

			// The grouping repeats every plain select column, so each group is one order line with
			// one combination of batch data, logistic unit and SSCC. Stock rows that share these
			// values are merged into one result row.
			qb.AppendFormat("\r\nGROUP BY {0}", SqlCommandHelper.EscapeTableColumnName(SapTables.WOR1.ToString(), WOR1FieldNames.LineNum.ToString()));
			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(SapTables.TORDENIA_OITM_MANAGED_BY_TORDENIA.ToString(), ITMFieldNames.ItemCode.ToString()));
			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(SapTables.TORDENIA_OITM_MANAGED_BY_TORDENIA.ToString(), ITMFieldNames.ItemName.ToString()));
			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(SapTables.TORDENIA_OITM_MANAGED_BY_TORDENIA.ToString(), ITMFieldNames.U_TORDENIA_UOMD.ToString()));
			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(SapTables.TORDENIA_OITM_MANAGED_BY_TORDENIA.ToString(), ITMFieldNames.InvntryUom.ToString()));
			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(SapTables.TORDENIA_INVT.ToString(), XINVTFieldNames.ItemTransactionalInfoKey.ToString()));
            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(SapTables.TORDENIA_INVT.ToString(), XINVTFieldNames.LogUnitIdentKey.ToString()));
            qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(SapTables.TORDENIA_LUID.ToString(), SapTableFieldNames.LogUnitIdentifiers.SSCC.ToString()));

			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(SapTables.TORDENIA_ITRI.ToString(), XITRIFieldNames.BatchNumber.ToString()));
			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(SapTables.TORDENIA_ITRI.ToString(), XITRIFieldNames.InternalBatchNumber.ToString()));
			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(SapTables.TORDENIA_ITRI.ToString(), XITRIFieldNames.BestBeforeDate.ToString()));

			qb.AppendFormat("\r\nORDER BY {0}", SqlCommandHelper.EscapeTableColumnName(SapTables.WOR1.ToString(), WOR1FieldNames.LineNum.ToString()));
			// Negating the highest consumption key and sorting descending gives ascending order
			// for non-null values. For example, keys 5 and 9 become -5 and -9, and -5 sorts first.
			// Where NULL groups land follows the database's rule for DESC.
			qb.AppendFormat(", - MAX( {0} ) DESC", SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INLD.ToString(), XINLDFieldNames.InternalKey.ToString()));
			// Ties are broken by the highest stock row key, then by the batch key, so the order
			// within one line is stable.
			qb.AppendFormat(", MAX( {0} )", SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INVT.ToString(), XINVTFieldNames.InternalKey.ToString()));
			qb.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(XInternalTableNames.TORDENIA_INVT.ToString(), XINVTFieldNames.ItemTransactionalInfoKey.ToString()));


			return qb.ToString();
		}



	}
}
