/*
 * Builds the text of one SQL query that lists inventory movements for a traceability grid, summing
 * quantities per distinct combination of the other columns. Two builders grow side by side:
 * selectPart holds the whole statement, and groupByPart collects every unaggregated column so it
 * can be appended as the GROUP BY list at the end. The grid name in dgName adds a reason free-text
 * column and its document joins, and for three grids a master logistic unit. Archive settings can
 * swap the movement table for a union of live and archived rows. Filters are added only for the
 * arguments that are given.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Gui
{
	internal partial class SboCommands
	{
		/// <summary>
		/// Returns the SQL string without running it. A null argument, or an empty list, adds no
		/// filter for that argument, so calling with every filter null selects all movements. Any
		/// dgName other than the four grid names checked below gets only the shared columns and
		/// joins.
		/// </summary>
		internal static string GetTraceabilityInventoryDetails(IList<string> transTypes, DateTime? fromDate,
			DateTime? tillDate, string itemCode, string batchNumber, DateTime? bestBeforeDate, IList<string> sboWarehouses,
			DbTool dbTool, ArchivingInfo archivingInfo, string dgName)
		{
            // Both builders come from the same dbTool, so identifiers quoted by selectPart are
            // also valid inside groupByPart. Only selectPart is turned into the final string, with
            // groupByPart appended into it at the end.
            DbQueryBuilder selectPart = dbTool.GetQueryBuilder(false);
            DbQueryBuilder groupByPart = dbTool.GetQueryBuilder(false);

		    // The first column opens the list without a leading comma, and so does the first
		    // group-by entry. Every later pair prepends ", ", so this pair must stay first or both
		    // lists begin with a stray comma.
		    selectPart.Append("SELECT ", selectPart.AsIdentifierWithAlias("TORDENIA_INVD", "TransType", "TransTypeName"));
		    groupByPart.Append(selectPart.AsIdentifier("TORDENIA_INVD", "TransType"));

			selectPart.Append(", ", selectPart.AsIdentifierWithAlias("TORDENIA_INVD", "DocNum", "DocNum"));
			groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "DocNum"));

            selectPart.Append(", ", selectPart.AsIdentifierWithAlias("TORDENIA_INVD", "CreateDate", "CreateDate"));
            groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "CreateDate"));

            selectPart.Append(", ", selectPart.AsIdentifierWithAlias("TORDENIA_INVD", "CreateTime", "CreateTime"));
            groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "CreateTime"));

            // USER_CODE comes from the OUSR inner join added after FROM, which links a user to the
            // movement through TORDENIA_INVD.CreatedBy.
            selectPart.Append(", ", selectPart.AsIdentifierWithAlias("OUSR", "USER_CODE", "USER_CODE"));
			groupByPart.Append(", ", selectPart.AsIdentifier("OUSR", "USER_CODE"));

            // Some columns are rendered by SboRecordsetHelper instead of AsIdentifierWithAlias.
            // Their group-by entry still names only the plain column.
            selectPart.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "CardCode", "CardCode"));
            groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "CardCode"));

            selectPart.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "CardName", "CardName"));
            groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "CardName"));

            // Quantity is the only aggregated column and therefore the only selected column with
            // no group-by entry. Rows that agree on every grouped column collapse into one. For
            // example, two movements with the same document, batch, storage location and other
            // grouped values, holding 3 and 5, show as one row with Quantity 8.
            selectPart.Append(", SUM( ", selectPart.AsIdentifier("TORDENIA_INVD", "Quantity"), " ) AS ",
				selectPart.AsIdentifier("Quantity"));

			selectPart.Append(", ", selectPart.AsIdentifierWithAlias("TORDENIA_INVD", "QuantityPerUom", "QuantityPerUom"));
			groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "QuantityPerUom"));

            selectPart.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "Uom", "Uom"));
            groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "Uom"));

            selectPart.Append(", ", selectPart.AsIdentifierWithAlias("TORDENIA_INVD", "QuantityUom2", "QuantityUom2"));
            groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "QuantityUom2"));

            selectPart.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "Uom2", "Uom2"));
            groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "Uom2"));

            selectPart.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BatchNumber", "BatchNumber"));
            groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_ITRI", "BatchNumber"));

            selectPart.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "InternalBatchNumber",
				"InternalBatchNumber"));
			groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_ITRI", "InternalBatchNumber"));

            selectPart.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate"));
            groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_ITRI", "BestBeforeDate"));

            selectPart.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "LogUnitIdentKey",
				"LogUnitIdentKey"));
			groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "LogUnitIdentKey"));

            selectPart.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "SSCC", "SSCC"));
            groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "SSCC"));

			selectPart.Append(", ", selectPart.AsIdentifierWithAlias("TORDENIA_INVD", "StorLocCode", "StorLocCode"));
			groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "StorLocCode"));

			selectPart.Append(", ", selectPart.AsIdentifierWithAlias("TORDENIA_INVD", "QualityStatusCode", "QualityStatusCode"));
			groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "QualityStatusCode"));
            
            // The reason name comes from a left-joined table. It is null when no line info row
            // matches the movement's type, document entry and line number.
            selectPart.Append(", ", selectPart.AsIdentifierWithAlias("TORDENIA_TRACEABILITY_DOCUMENT_LINE_INFO", "ReasonName", "ReasonName"));
            groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_TRACEABILITY_DOCUMENT_LINE_INFO", "ReasonName"));

            // TransType is selected a second time under its own name, next to the TransTypeName
            // alias at the start. This gives the result both column names.
            selectPart.Append(", ", selectPart.AsIdentifierWithAlias("TORDENIA_INVD", "TransType", "TransType"));
            groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "TransType"));

            selectPart.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_INVD", "BaseType", "BaseType"));
            groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "BaseType"));

            selectPart.Append(", ", selectPart.AsIdentifierWithAlias("TORDENIA_INVD", "DocEntry", "DocEntry"));
            groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_INVD", "DocEntry"));

            // The purchase grid takes its reason free text from the delivery line when the
            // movement is a purchase delivery, and otherwise from the return line. Both line
            // columns sit unaggregated inside the CASE, so both must be grouped. The PDN1 and RPD1
            // tables exist only through the joins added for this same grid name further down.
            if (dgName == "m_dgvPurchase")
            {
                selectPart.AppendFormat(", CASE WHEN {0} = {1} THEN {2} ELSE {3} END AS {4}",
                    selectPart.AsIdentifier("TORDENIA_INVD", "TransType"),
			        selectPart.AsString(SboHelper.ConvertObjectTypeToString(SboObjectType.PurchaseDelivery)),
			        selectPart.AsIdentifier("PDN1", "U_TORDENIA_UFTX"),
			        selectPart.AsIdentifier("RPD1", "U_TORDENIA_UFTX"),
			        selectPart.AsIdentifier("ReasonFreeText"));

			    groupByPart.Append(", ", selectPart.AsIdentifier("PDN1", "U_TORDENIA_UFTX"), ", ",
					selectPart.AsIdentifier("RPD1", "U_TORDENIA_UFTX"));
			}
			
			// For the issues grid the CASE checks two types in order. A sales invoice reads INV1,
			// a purchase credit note reads RPC1, and every other type falls through to IGE1. For
			// example, a row whose TransType equals the purchase credit note string skips the
			// first WHEN and takes RPC1.
			if (dgName == "m_dgvIssues")
			{
				selectPart.AppendFormat(", CASE WHEN {0} = {1} THEN {2} WHEN {3}={4} THEN {5} ELSE {6} END AS {7}",
                    selectPart.AsIdentifier("TORDENIA_INVD", "TransType"),
			        selectPart.AsString(SboHelper.ConvertObjectTypeToString(SboObjectType.SalesInvoice)),
			        selectPart.AsIdentifier("INV1", "U_TORDENIA_UFTX"),
                    selectPart.AsIdentifier("TORDENIA_INVD", "TransType"),
			        selectPart.AsString(SboHelper.ConvertObjectTypeToString(SboObjectType.PurchaseCreditNote)),
			        selectPart.AsIdentifier("RPC1", "U_TORDENIA_UFTX"),
			        selectPart.AsIdentifier("IGE1", "U_TORDENIA_UFTX"),
			        selectPart.AsIdentifier("ReasonFreeText"));

				groupByPart.Append(", ", selectPart.AsIdentifier("INV1", "U_TORDENIA_UFTX"), ", ",
					selectPart.AsIdentifier("RPC1", "U_TORDENIA_UFTX"), ", ",
					selectPart.AsIdentifier("IGE1", "U_TORDENIA_UFTX"));
			}

			// The receipts grid works the same way. A sales credit note reads RIN1, a purchase
			// invoice reads PCH1, and anything else reads IGN1, with all three columns grouped.
			if (dgName == "m_dgvReceipts")
			{
				selectPart.AppendFormat(", CASE WHEN {0} = {1} THEN {2} WHEN {3}={4} THEN {5} ELSE {6} END AS {7}",
                    selectPart.AsIdentifier("TORDENIA_INVD", "TransType"),
			        selectPart.AsString(SboHelper.ConvertObjectTypeToString(SboObjectType.SalesCreditNote)),
			        selectPart.AsIdentifier("RIN1", "U_TORDENIA_UFTX"),
			        selectPart.AsIdentifier("TORDENIA_INVD", "TransType"),
			        selectPart.AsString(SboHelper.ConvertObjectTypeToString(SboObjectType.PurchaseInvoice)),
			        selectPart.AsIdentifier("PCH1", "U_TORDENIA_UFTX"),
			        selectPart.AsIdentifier("IGN1", "U_TORDENIA_UFTX"),
			        selectPart.AsIdentifier("ReasonFreeText"));

				groupByPart.Append(", ", selectPart.AsIdentifier("RIN1", "U_TORDENIA_UFTX"), ", ",
					selectPart.AsIdentifier("PCH1", "U_TORDENIA_UFTX"), ", ",
					selectPart.AsIdentifier("IGN1", "U_TORDENIA_UFTX"));
			}

			// This list of grids must stay the same as the one that adds the TORDENIA_LMLU and TORDENIA_LUID
			// joins further down, or the query names a table it never joins.
			if (dgName == "m_dgvPurchase"
				|| dgName == "m_dgvSales"
				|| dgName == "m_dgvReceipts")
			{
				// The master logistic unit's key and SSCC are exposed as MasterLUID and
				// MasterSSCC. They come from TORDENIA_LUID, which is reached through TORDENIA_LMLU
				// in the joins below.
				selectPart.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "InternalKey", "MasterLUID"));
                groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_LUID", "InternalKey"));

                selectPart.Append(", ", SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "SSCC", "MasterSSCC"));
                groupByPart.Append(", ", selectPart.AsIdentifier("TORDENIA_LUID", "SSCC"));
            }

			// Whatever follows FROM ends with the TORDENIA_INVD name, either as the plain table or
			// as the alias of the union below.
			selectPart.Append("\r\n FROM ");

			// With archive reading on, the live and archived movements are merged into one derived
			// table. The TORDENIA_INVD name appended right after the closing bracket becomes that
			// table's alias, so every later TORDENIA_INVD reference reads from both sources. Both
			// column lists must stay in the same order and must hold every TORDENIA_INVD column used
			// anywhere in this query.
			if (archivingInfo.Use.Has(ArchiveUse.Reading))
			{
				// select from the union of archive and internal tables
				selectPart.Append(
					  "(",
					  "\r\n    SELECT ", new Identifier[] {
					      "TransType", "DocEntry", "DocNum", "CardCode", "CardName", "CreateDate", "CreateTime", "CreatedBy",
					      "DocLineNum", "ItemCode", "ItemTransactionalInfoKey", "Quantity", "QuantityPerUom",
					      "Uom", "QuantityUom2", "Uom2", "QualityStatusCode", "LogUnitIdentKey", "SSCC",
					      "StorLocCode", "BaseType"
					  },
					  "\r\n    FROM ", selectPart.AsIdentifier("TORDENIA_INVD"),
					  "\r\n    UNION ALL",
					  "\r\n    SELECT ", new Identifier[] {
					      "TransType", "DocEntry", "DocNum", "CardCode", "CardName", "CreateDate", "CreateTime", "CreatedBy",
					      "DocLineNum", "ItemCode", "ItemTransactionalInfoKey", "Quantity", "QuantityPerUom",
					      "Uom", "QuantityUom2", "Uom2", "QualityStatusCode", "LogUnitIdentKey", "SSCC",
					      "StorLocCode", "BaseType"
					  },
					  "\r\n    FROM ", archivingInfo.TablePrefix, selectPart.AsIdentifier("TORDENIA_AR_INVD"),
					  "\r\n ) "
				);
			}

			// This TORDENIA_INVD is either the real table or the alias that closes the union. The
			// OUSR join is an inner join, so a movement whose CreatedBy matches no user row is
			// left out of the report.
			selectPart.Append(
				selectPart.AsIdentifier("TORDENIA_INVD"),
				"\r\n INNER JOIN ", selectPart.AsIdentifier("OUSR"),
				" ON ", selectPart.AsIdentifier("OUSR", "INTERNAL_K"), " = ",
				selectPart.AsIdentifier("TORDENIA_INVD", "CreatedBy")
			);

			// The warehouse joins are added only when a warehouse filter is given, using the same
			// condition as the filter below, because that filter reads TORDENIA_OSWH. As inner joins,
			// they also drop movements whose storage location has no matching location or
			// warehouse.
			if (sboWarehouses != null && sboWarehouses.Count > 0)
			{
				selectPart.Append(
								"\r\n INNER JOIN ", selectPart.AsIdentifier("TORDENIA_OSEL"),
								" ON ", selectPart.AsIdentifier("TORDENIA_OSEL", "Code"),
								" = ", selectPart.AsIdentifier("TORDENIA_INVD", "StorLocCode"),
								"\r\n INNER JOIN ", selectPart.AsIdentifier("TORDENIA_OSWH"),
								" ON ", selectPart.AsIdentifier("TORDENIA_OSWH", "Code"),
								" = ", selectPart.AsIdentifier("TORDENIA_OSEL", "TordeniaWhsCode")
				);
			}

			// TORDENIA_ITRI is left-joined, so movements without transactional item info stay in
			// the result with null batch and best-before columns. The later batch and best-before
			// filters compare against these columns, so while either filter is set, such movements
			// drop out.
			selectPart.Append(
								"\r\n LEFT JOIN ", selectPart.AsIdentifier("TORDENIA_ITRI"),
								" ON ", selectPart.AsIdentifier("TORDENIA_ITRI", "InternalKey"),
								" = ", selectPart.AsIdentifier("TORDENIA_INVD", "ItemTransactionalInfoKey"),
								"\r\n LEFT JOIN ", selectPart.AsIdentifier("TORDENIA_TRACEABILITY_DOCUMENT_LINE_INFO"),
			                        " ON ", selectPart.AsIdentifier("TORDENIA_TRACEABILITY_DOCUMENT_LINE_INFO", "ObjType"),
			                        " = ", selectPart.AsIdentifier("TORDENIA_INVD", "TransType"),
                                    " AND ", selectPart.AsIdentifier("TORDENIA_TRACEABILITY_DOCUMENT_LINE_INFO", "DocEntry"),
                                    " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocEntry"),
                                    " AND ", selectPart.AsIdentifier("TORDENIA_TRACEABILITY_DOCUMENT_LINE_INFO", "LineNum"),
			                        " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocLineNum")
			);

			// Each header is matched on ObjType as well as DocEntry, so a header only joins to
			// movements of its own document type. The line table joins through the header's
			// DocEntry, so when the header is not matched the line columns are null too. That null
			// is what the CASE in the select list falls through to.
			if (dgName == "m_dgvPurchase")
			{
				selectPart.Append(
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("OPDN"), " ON ", selectPart.AsIdentifier("OPDN", "ObjType"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "TransType"), " AND ", selectPart.AsIdentifier("OPDN", "DocEntry"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocEntry"), 
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("PDN1"), " ON ", selectPart.AsIdentifier("OPDN", "DocEntry"),
								  " = ", selectPart.AsIdentifier("PDN1", "DocEntry"), " AND ", selectPart.AsIdentifier("PDN1", "LineNum"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocLineNum"),
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("ORPD"), " ON ", selectPart.AsIdentifier("ORPD", "ObjType"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "TransType"), " AND ", selectPart.AsIdentifier("ORPD", "DocEntry"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocEntry"), 
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("RPD1"), " ON ", selectPart.AsIdentifier("ORPD", "DocEntry"),
								  " = ", selectPart.AsIdentifier("RPD1", "DocEntry"), " AND ", selectPart.AsIdentifier("RPD1", "LineNum"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocLineNum")
				);
			}
			
			// These are the issues-grid joins for the INV1, RPC1 and IGE1 columns that the CASE
			// above reads. Each pair follows the same header-then-line pattern as the purchase
			// joins.
			if (dgName == "m_dgvIssues")
			{
				selectPart.Append(
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("OINV"), " ON ", selectPart.AsIdentifier("OINV", "ObjType"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "TransType"), " AND ", selectPart.AsIdentifier("OINV", "DocEntry"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocEntry"),
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("INV1"), " ON ", selectPart.AsIdentifier("OINV", "DocEntry"),
								  " = ", selectPart.AsIdentifier("INV1", "DocEntry"), " AND ", selectPart.AsIdentifier("INV1", "LineNum"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocLineNum"),
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("ORPC"), " ON ", selectPart.AsIdentifier("ORPC", "ObjType"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "TransType"), " AND ", selectPart.AsIdentifier("ORPC", "DocEntry"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocEntry"),
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("RPC1"), " ON ", selectPart.AsIdentifier("ORPC", "DocEntry"),
								  " = ", selectPart.AsIdentifier("RPC1", "DocEntry"), " AND ", selectPart.AsIdentifier("RPC1", "LineNum"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocLineNum"),
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("OIGE"), " ON ", selectPart.AsIdentifier("OIGE", "ObjType"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "TransType"), " AND ", selectPart.AsIdentifier("OIGE", "DocEntry"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocEntry"),
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("IGE1"), " ON ", selectPart.AsIdentifier("OIGE", "DocEntry"),
								  " = ", selectPart.AsIdentifier("IGE1", "DocEntry"), " AND ", selectPart.AsIdentifier("IGE1", "LineNum"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocLineNum")
				);
			}

			// These are the receipts-grid joins for RIN1, PCH1 and IGN1. They use the same
			// header-by-type, then line-by-entry-and-line-number pattern.
			if (dgName == "m_dgvReceipts")
			{
				selectPart.Append(
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("ORIN"), " ON ", selectPart.AsIdentifier("ORIN", "ObjType"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "TransType"), " AND ", selectPart.AsIdentifier("ORIN", "DocEntry"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocEntry"),
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("RIN1"), " ON ", selectPart.AsIdentifier("ORIN", "DocEntry"),
								  " = ", selectPart.AsIdentifier("RIN1", "DocEntry"), " AND ", selectPart.AsIdentifier("RIN1", "LineNum"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocLineNum"),
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("OPCH"), " ON ", selectPart.AsIdentifier("OPCH", "ObjType"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "TransType"), " AND ", selectPart.AsIdentifier("OPCH", "DocEntry"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocEntry"),
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("PCH1"), " ON ", selectPart.AsIdentifier("OPCH", "DocEntry"),
								  " = ", selectPart.AsIdentifier("PCH1", "DocEntry"), " AND ", selectPart.AsIdentifier("PCH1", "LineNum"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocLineNum"),
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("OIGN"), " ON ", selectPart.AsIdentifier("OIGN", "ObjType"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "TransType"), " AND ", selectPart.AsIdentifier("OIGN", "DocEntry"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocEntry"),
								  "\r\n LEFT JOIN ", selectPart.AsIdentifier("IGN1"), " ON ", selectPart.AsIdentifier("OIGN", "DocEntry"),
								  " = ", selectPart.AsIdentifier("IGN1", "DocEntry"), " AND ", selectPart.AsIdentifier("IGN1", "LineNum"),
								  " = ", selectPart.AsIdentifier("TORDENIA_INVD", "DocLineNum")
				);
			}

			// TORDENIA_LMLU links the movement's logistic unit to its master unit, and
			// TORDENIA_LUID then supplies that master's key and SSCC. Both are left joins, so
			// units without a master keep their row, with null master columns.
			if (dgName == "m_dgvPurchase" || dgName == "m_dgvSales" || dgName == "m_dgvReceipts")
			{
				selectPart.Append(
					"\r\n LEFT JOIN ", selectPart.AsIdentifier("TORDENIA_LMLU"), " ON ", selectPart.AsIdentifier("TORDENIA_LMLU", "LUID"),
					" = ", selectPart.AsIdentifier("TORDENIA_INVD", "LogUnitIdentKey"),
					"\r\n LEFT JOIN ", selectPart.AsIdentifier("TORDENIA_LUID"), " ON ", selectPart.AsIdentifier("TORDENIA_LUID", "InternalKey"),
					" = ", selectPart.AsIdentifier("TORDENIA_LMLU", "MasterLUID")
				);
			}
            
			// The first filter written uses WHERE and switches this to AND for every later one.
			// With no filters set, no WHERE clause appears at all. For example, with only tillDate
			// and itemCode given, the clause reads WHERE CreateDate <= ... AND ItemCode = ....
			var filterPartJoinWord = "\r\n WHERE ";

			if (fromDate != null)
			{
				// The date goes to the builder as a DateTime value rather than as text, and the
				// builder renders its SQL form. The bound is inclusive.
				selectPart.Append(filterPartJoinWord, selectPart.AsIdentifier("TORDENIA_INVD", "CreateDate"), " >= ",
					fromDate.Value);
				filterPartJoinWord = " AND ";
			}

			if (tillDate != null)
			{
				selectPart.Append(filterPartJoinWord, selectPart.AsIdentifier("TORDENIA_INVD", "CreateDate"), " <= ",
					tillDate.Value);
				filterPartJoinWord = " AND ";
			}

			// An empty list is treated like null, so it means no type filter rather than matching
			// nothing. AsOwnType renders the list items inside the IN brackets.
			if (transTypes != null && transTypes.Count > 0)
			{
				selectPart.Append(filterPartJoinWord, selectPart.AsIdentifier("TORDENIA_INVD", "TransType"), " IN ( ",
					selectPart.AsOwnType(transTypes), " )");
				filterPartJoinWord = " AND ";
			}

			// Only null skips this filter; any other value becomes a quoted equality test on the
			// item code.
			if (itemCode != null)
			{
				selectPart.Append(filterPartJoinWord, selectPart.AsIdentifier("TORDENIA_INVD", "ItemCode"), " = ",
					selectPart.AsString(itemCode));
				filterPartJoinWord = " AND ";
			}

			if (batchNumber != null)
			{
				selectPart.Append(filterPartJoinWord, selectPart.AsIdentifier("TORDENIA_ITRI", "BatchNumber"), " = ",
					selectPart.AsString(batchNumber));
				filterPartJoinWord = " AND ";
			}

			// The best-before date must match exactly rather than fall within a range.
			if (bestBeforeDate != null)
			{
				selectPart.Append(filterPartJoinWord, selectPart.AsIdentifier("TORDENIA_ITRI", "BestBeforeDate"), " = ",
					bestBeforeDate.Value);
				filterPartJoinWord = " AND ";
			}

			// The warehouse codes are matched against SBO warehouse codes on TORDENIA_OSWH, not
			// against the storage location codes held on the movement.
			if (sboWarehouses != null && sboWarehouses.Count > 0)
			{
				// TORDENIA_OSWH is only present here because the join above used the same condition.
				selectPart.Append(filterPartJoinWord, selectPart.AsIdentifier("TORDENIA_OSWH", "SboWhsCode"), " IN ( ",
					selectPart.AsOwnType(sboWarehouses), " )");
				filterPartJoinWord = " AND ";
			}

			// GROUP BY is always appended, because groupByPart is never empty after the fixed
			// column pairs at the top.
			selectPart.Append(
					 "\r\n GROUP BY ", groupByPart);

            return selectPart.ToString();
		}
    }
}
