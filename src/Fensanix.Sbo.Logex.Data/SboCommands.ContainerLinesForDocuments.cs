/*
 * Builds, without running it, the SQL that lists the lines of one container from TORDENIA_COLI
 * together with data from the document line each one points to. The text is assembled piece by
 * piece in one DbQueryBuilder. A first SELECT is joined to the sales or purchase order header and
 * detail tables picked by baseType, and a UNION adds a second SELECT joined to the purchase
 * invoice tables OPCH and PCH1. Both halves share one column list, filter on the same container
 * DocEntry and group by every plain column, so the CASE/SUM expressions can turn document volume,
 * weight and line total into the container's share. The caller runs the returned string.
 */
using System.Globalization;
using System.Linq;

// Foundation
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

using SAPbobsCOM;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns SQL text listing the lines of one container (TORDENIA_COLI rows whose DocEntry is
        /// docEntry), each joined to its base document line. The first SELECT covers either sales
        /// orders or purchase orders, chosen by baseType; the UNION adds purchase invoice lines. A
        /// null docEntry is sent as -1. The caller runs the text; nothing is executed here.
        /// </summary>
        internal static string GetAllContainerLinesForSAPDocuments(int? docEntry, string baseType, CultureInfo cultureInfo, DbTool dbTool)
        {
            // Every later Append and AppendFormat writes into this one builder in call order, so
            // moving a call moves its fragment inside the SQL; the final ToString yields the whole
            // statement.
            DbQueryBuilder dbQueryBuilder = dbTool.GetQueryBuilder(false);

            // Sales order tables are the default. Any baseType other than "22", including null,
            // keeps ORDR/RDR1, so a container holding both sales and purchase order lines only
            // gets the kind picked by baseType in the first branch.
            string tableObj = "ORDR";
            // tableObj and tableDetail must always name a header/detail pair, because the joins
            // below tie them together on DocEntry and take columns from both.
            string tableDetail = "RDR1";
            // Only an exact string match with SboObjectTypes.PurchaseOrder switches the pair; the
            // comparison is ordinal string equality, so a differently cased or padded value keeps
            // the sales order tables.
            if (baseType == SboObjectTypes.PurchaseOrder)
            {
                // The purchase order header and detail tables replace the defaults together, never
                // one without the other.
                tableObj = "OPOR";
                tableDetail = "POR1";
            }

            dbQueryBuilder.Append("SELECT ");
            // From here on the column order is the shape of the result: the UNION pairs columns by
            // position, so each column added in this SELECT needs a counterpart at the same place
            // in the invoice SELECT further down.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_COLI", "LineNum", "LineNum"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_COLI", "BaseEntry", "BaseEntry"));
            // DocNum leaves the query as text under the alias BaseDocNum, and the invoice branch
            // applies the same CAST, so both halves yield the same type at this position.
            dbQueryBuilder.AppendFormat(", CAST ({0} AS nvarchar(100)) AS {1}", SqlCommandHelper.EscapeTableColumnName(tableObj, "DocNum"), SqlCommandHelper.EscapeColumnName("BaseDocNum"));
            dbQueryBuilder.Append(", ");
            // CardCode and CardName come from the document header, not from the detail line, so
            // every line of one base document shows the same business partner.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(tableObj, "CardCode", "CardCode"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(tableObj, "CardName", "CardName"));
            dbQueryBuilder.Append(", ");
            // The detail line's ShipDate is exposed under the name DueDate; code reading the
            // result must look for DueDate.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(tableDetail, "ShipDate", "DueDate"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_COLI", "BaseLine", "BaseLine"));
            dbQueryBuilder.Append(", ");
            // ItemCode and Dscription come from the matched detail line; Dscription is renamed
            // ItemName in the output.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(tableDetail, "ItemCode", "ItemCode"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(tableDetail, "Dscription", "ItemName"));
            dbQueryBuilder.Append(", ");
            // ObjType is selected twice, as DocumentType and DocumentTypeHidden, so these two
            // result columns always carry the same value in a row.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(tableDetail, "ObjType", "DocumentType"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(tableDetail, "ObjType", "DocumentTypeHidden"));
            // Container quantities are copied straight from TORDENIA_COLI without aggregation,
            // which is why both columns also appear in the GROUP BY below.
            dbQueryBuilder.AppendFormat(", {0} AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "Quantity"), SqlCommandHelper.EscapeColumnName("TotalQuantity"));
            dbQueryBuilder.AppendFormat(", {0} AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"), SqlCommandHelper.EscapeColumnName("TotalOpenQuantity"));
            dbQueryBuilder.Append(", ");
            // unitMsr of the detail line becomes Uom.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(tableDetail, "unitMsr", "Uom"));
            dbQueryBuilder.Append(", ");
            // In this branch QuantityPerUom is the container row's own value, not a value read
            // from the document line.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_COLI", "QuantityPerUom", "QuantityPerUom"));
            // Container share of the base line volume: the line volume times the cubed unit size
            // in mm, scaled by 1E-9 (mm³ to m³), then multiplied by TORDENIA_COLI.Quantity /
            // RDR1-or-POR1.Quantity. Example: Volume 2 in a unit with SizeInMM 100 on a line of 10
            // units, 4 in the container: 2*100*100*100*1E-9 = 0.002, times 4/10 = 0.0008. A base
            // quantity summing to zero gives 0, as in the open-value columns below.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {4} ) = 0 THEN 0 ELSE SUM( {0} * {1} * {1} * {1} * 1E-9) * SUM( {3} )/SUM( {4} ) END AS {2}", SqlCommandHelper.EscapeTableColumnName(tableDetail, "Volume"), SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"), SqlCommandHelper.EscapeColumnName("TotalVolume"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "Quantity"), SqlCommandHelper.EscapeTableColumnName(tableDetail, "Quantity"));
            // Same proportion as TotalVolume but kept in cubic millimetres, without the 1E-9
            // scale.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {4} ) = 0 THEN 0 ELSE SUM( {0} * {1} * {1} * {1} ) * SUM( {3} )/SUM( {4} ) END AS {2}", SqlCommandHelper.EscapeTableColumnName(tableDetail, "Volume"), SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"), SqlCommandHelper.EscapeColumnName("TotalVolumeInMM"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "Quantity"), SqlCommandHelper.EscapeTableColumnName(tableDetail, "Quantity"));
            // Weight share in the unit given by the 1E-6 scale of WightInMG; example: Weight1 5
            // with WightInMG 1000 gives 0.005, times 4/10 = 0.002.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {4} ) = 0 THEN 0 ELSE SUM( {0} * {1} * 1E-6) * SUM( {3} )/SUM( {4} ) END AS {2}", SqlCommandHelper.EscapeTableColumnName(tableDetail, "Weight1"), SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"), SqlCommandHelper.EscapeColumnName("TotalWeight"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "Quantity"), SqlCommandHelper.EscapeTableColumnName(tableDetail, "Quantity"));
            // TotalWeight without the 1E-6 scale. The expression evaluates left to right,
            // multiplying by the container quantity before dividing by the line quantity: Weight1
            // 5, WightInMG 1000, 4 of 10 units gives 5000 * 4 / 10 = 2000.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {4} ) = 0 THEN 0 ELSE SUM( {0} * {1} ) * SUM( {3} )/SUM( {4} ) END AS {2}", SqlCommandHelper.EscapeTableColumnName(tableDetail, "Weight1"), SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"), SqlCommandHelper.EscapeColumnName("TotalWeightInMG"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "Quantity"), SqlCommandHelper.EscapeTableColumnName(tableDetail, "Quantity"));
            // Line total shared by the container quantity over the base line quantity; 100 on a
            // 10-unit line with 4 in the container gives 40.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {3} ) = 0 THEN 0 ELSE SUM( {0} ) * SUM( {2} )/SUM( {3} ) END AS {1}", SqlCommandHelper.EscapeTableColumnName(tableDetail, "LineTotal"), SqlCommandHelper.EscapeColumnName("TotalPrice"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "Quantity"), SqlCommandHelper.EscapeTableColumnName(tableDetail, "Quantity"));
            // Open values use TORDENIA_COLI.OpenQuantity instead of Quantity. The CASE returns 0 when
            // the base line quantity sums to zero, so such a line gives 0 rather than a division
            // error.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} * {2} * {2} * {2} * 1E-9) * SUM( {3} )/SUM( {0} ) END AS {4}", 
                SqlCommandHelper.EscapeTableColumnName(tableDetail, "Quantity"), SqlCommandHelper.EscapeTableColumnName(tableDetail, "Volume"), 
                SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"), 
                SqlCommandHelper.EscapeColumnName("OpenVolume"));
            // Open weight scaled by 1E-6. Here placeholder {0} is the divisor, unlike the Total
            // columns where it is the first factor. Weight1 5, WightInMG 1000 and OpenQuantity 3
            // on a 10-unit line give 0.005 * 3 / 10 = 0.0015.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} * {2} * 1E-6) * SUM( {3} )/SUM( {0} ) END AS {4}",
                SqlCommandHelper.EscapeTableColumnName(tableDetail, "Quantity"), SqlCommandHelper.EscapeTableColumnName(tableDetail, "Weight1"), 
                SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"), 
                SqlCommandHelper.EscapeColumnName("OpenWeight"));
            // Open share of the line total: LineTotal 100 with OpenQuantity 3 on a 10-unit line
            // gives 100 * 3 / 10 = 30.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} ) * SUM( {2} )/SUM( {0} ) END AS {3}",
                 SqlCommandHelper.EscapeTableColumnName(tableDetail, "Quantity"), SqlCommandHelper.EscapeTableColumnName(tableDetail, "LineTotal"), 
                 SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"), SqlCommandHelper.EscapeColumnName("OpenPrice"));
            // Unscaled open weight, kept in the WightInMG unit: 5 * 1000 * 3 / 10 = 1500.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} * {2} ) * SUM( {3} )/SUM( {0} ) END AS {4}", 
                SqlCommandHelper.EscapeTableColumnName(tableDetail, "Quantity"), SqlCommandHelper.EscapeTableColumnName(tableDetail, "Weight1"), SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"), 
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"), SqlCommandHelper.EscapeColumnName("OpenWeightInMG"));
            // Unscaled open volume in cubic millimetres: Volume 2, SizeInMM 100 and OpenQuantity 3
            // of 10 give 2 000 000 * 3 / 10 = 600 000. The scaled columns become float because
            // 1E-9 and 1E-6 are float literals in T-SQL, while this one is computed in the types
            // of Volume and SizeInMM.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} * {2} * {2} * {2}) * SUM( {3} )/SUM( {0} ) END AS {4}", SqlCommandHelper.EscapeTableColumnName(tableDetail, "Quantity"),
                SqlCommandHelper.EscapeTableColumnName(tableDetail, "Volume"), SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"), SqlCommandHelper.EscapeColumnName("OpenVolumeInMM"));
            dbQueryBuilder.Append(", ");
            // The detail line's warehouse is returned as SapWhs, between the open values and the
            // per-unit values; PCH1.WhsCode takes the same position in the invoice branch.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(tableDetail, "WhsCode", "SapWhs"));
            // Per-unit values divide by the base line quantity only and ignore the container
            // quantity; VolumePerUnit and WeightPerUnit stay unscaled (mm³ and the WightInMG
            // unit).
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {3} ) = 0 THEN 0 ELSE SUM( {0} * {1} * {1} * {1} )/SUM( {3} ) END AS {2}", SqlCommandHelper.EscapeTableColumnName(tableDetail, "Volume"), SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"), SqlCommandHelper.EscapeColumnName("VolumePerUnit"), SqlCommandHelper.EscapeTableColumnName(tableDetail, "Quantity"));
            // Weight per base unit, unscaled: Weight1 5 times WightInMG 1000 over 10 units gives
            // 500, whatever number of units sits in the container.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {3} ) = 0 THEN 0 ELSE SUM( {0} * {1} ) / SUM( {3} ) END AS {2}", SqlCommandHelper.EscapeTableColumnName(tableDetail, "Weight1"), 
                SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"), SqlCommandHelper.EscapeColumnName("WeightPerUnit"), SqlCommandHelper.EscapeTableColumnName(tableDetail, "Quantity"));
            // Line total over base quantity: 100 over 10 units gives 10; a base quantity summing
            // to zero returns 0.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {2} ) = 0 THEN 0 ELSE SUM( {0} ) / SUM( {2} ) END AS {1}", SqlCommandHelper.EscapeTableColumnName(tableDetail, "LineTotal"), 
                SqlCommandHelper.EscapeColumnName("PricePerUnit"), SqlCommandHelper.EscapeTableColumnName(tableDetail, "Quantity"));

            // Every join is LEFT, so a container line whose base document is missing still comes
            // back, with nulls in the document columns and null or 0 in the computed ones.
            dbQueryBuilder.Append(" FROM ");
            // TORDENIA_COLI drives this half of the query, with one row per container line before
            // grouping; the order tables are attached to it.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_COLI"));
            dbQueryBuilder.Append(" LEFT JOIN ");
            // The header is found by treating TORDENIA_COLI.BaseEntry as its DocEntry.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName(tableObj));
            dbQueryBuilder.Append(" ON ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableObj, "DocEntry"));
            dbQueryBuilder.Append(" LEFT JOIN ");
            // The WHERE clause below compares this table's ObjType with TORDENIA_COLI.BaseType. A
            // container line with no matching detail row has a null ObjType there, the comparison
            // is not true, and the row is not returned by this branch.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName(tableDetail));
            dbQueryBuilder.Append(" ON ");
            // Matching on both DocEntry and LineNum ties each container line to exactly one base
            // line, so each SUM in a group normally covers a single row.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableDetail, "DocEntry"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableObj, "DocEntry"));
            dbQueryBuilder.Append(" AND ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableDetail, "LineNum"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"));
            dbQueryBuilder.Append(" LEFT JOIN ");
            // Joined without any column being selected from it; it is only read with the builder's
            // NOLOCK hint.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // WITH_NOLOCK is a string supplied by the builder and is appended right after the
            // table name, so it applies as a hint to this table only; the order and unit tables
            // get no hint.
            dbQueryBuilder.Append(dbQueryBuilder.WITH_NOLOCK);
            dbQueryBuilder.Append(" ON ");
            // The link to this table is the detail line's ItemCode.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableDetail, "ItemCode"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            // OLGT and OWGT give the size of the line's volume and weight units; with no matching
            // unit the product is null, so the volume or weight column is null.
            dbQueryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OLGT"));
            // The volume unit is looked up by the detail line's VolUnit code, and its SizeInMM
            // feeds every volume formula above.
            dbQueryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OLGT", "UnitCode"), SqlCommandHelper.EscapeTableColumnName(tableDetail, "VolUnit"));
            dbQueryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OWGT"));
            // The weight unit is looked up by Wght1Unit, the unit that belongs to the Weight1
            // column used in the weight formulas.
            dbQueryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWGT", "UnitCode"), SqlCommandHelper.EscapeTableColumnName(tableDetail, "Wght1Unit"));
            // The ObjType = BaseType test keeps only container lines whose base type matches the
            // joined table, so lines of another document type drop out of this branch. With
            // docEntry null the -1 value is compared instead.
            dbQueryBuilder.AppendFormat(" WHERE {0} = {1} AND {2} = {3}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue((docEntry ?? -1), cultureInfo), SqlCommandHelper.EscapeTableColumnName(tableDetail, "ObjType"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseType"));
            // Every non-aggregated column in the SELECT must be listed here. NumPerMsr is grouped
            // on without being selected in this branch, while TORDENIA_COLI.QuantityPerUom is the
            // selected QuantityPerUom.
            dbQueryBuilder.Append(" GROUP BY ");
            // The grouping starts with the container line keys; with LineNum, BaseEntry and
            // BaseLine all present, each group is one container line unless a join adds rows to
            // it.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "LineNum"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"));
            dbQueryBuilder.Append(", ");
            // DocNum is grouped in its raw form, while the SELECT casts it; that is accepted
            // because the cast is applied to a grouped column.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableObj, "DocNum"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableObj, "CardCode"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableObj, "CardName"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableDetail, "ShipDate"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableDetail, "ItemCode"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableDetail, "Dscription"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableDetail, "unitMsr"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableDetail, "NumPerMsr"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableDetail, "ObjType"));
            dbQueryBuilder.Append(", ");
            // Container quantities are grouped as plain values and also feed the SUM ratios; when
            // a group holds one row, SUM of each equals that single value.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "Quantity"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "QuantityPerUom"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"));
            dbQueryBuilder.Append(", ");
            // WhsCode closes the first branch's grouping; the UNION text follows immediately after
            // it.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName(tableDetail, "WhsCode"));

            // UNION removes duplicate rows across both branches, so the column order, count and
            // types must match those of the first SELECT; BaseDocNum is cast to nvarchar(100) in
            // both for that reason.
            dbQueryBuilder.Append("\r\n UNION SELECT ");

            // The invoice SELECT repeats the container keys at the same positions as the first
            // SELECT, so the UNION lines them up.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_COLI", "LineNum", "LineNum"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_COLI", "BaseEntry", "BaseEntry"));
            // Purchase invoice branch. It is added whatever baseType is, and its WHERE keeps only
            // lines whose BaseType matches PCH1.ObjType.
            dbQueryBuilder.AppendFormat(", CAST ({0} AS nvarchar(100)) AS {1}", SqlCommandHelper.EscapeTableColumnName("OPCH", "DocNum"), SqlCommandHelper.EscapeColumnName("BaseDocNum"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("OPCH", "CardCode", "CardCode"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("OPCH", "CardName", "CardName"));
            dbQueryBuilder.Append(", ");
            // PCH1.ShipDate fills the DueDate position.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "ShipDate", "DueDate"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_COLI", "BaseLine", "BaseLine"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "ItemCode", "ItemCode"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "Dscription", "ItemName"));
            dbQueryBuilder.Append(", ");
            // ObjType is again emitted twice, here from PCH1, matching DocumentType and
            // DocumentTypeHidden of the first branch.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "ObjType", "DocumentType"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "ObjType", "DocumentTypeHidden"));
            // Plain container quantities, which this branch's GROUP BY also has to list.
            dbQueryBuilder.AppendFormat(", {0} AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "Quantity"), SqlCommandHelper.EscapeColumnName("TotalQuantity"));
            dbQueryBuilder.AppendFormat(", {0} AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"), SqlCommandHelper.EscapeColumnName("TotalOpenQuantity"));
            dbQueryBuilder.Append(", ");
            // Uom comes from PCH1.unitMsr in this branch.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "unitMsr", "Uom"));
            dbQueryBuilder.Append(", ");
            // Here QuantityPerUom comes from PCH1.NumPerMsr, whereas the first branch takes it
            // from TORDENIA_COLI.QuantityPerUom.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "NumPerMsr", "QuantityPerUom"));
            // The same proportional formulas as the first branch, applied to PCH1 and the
            // container quantity.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {4} ) = 0 THEN 0 ELSE SUM( {0} * {1} * {1} * {1} * 1E-9) * SUM( {3} )/SUM( {4} ) END AS {2}", SqlCommandHelper.EscapeTableColumnName("PCH1", "Volume"), SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"), SqlCommandHelper.EscapeColumnName("TotalVolume"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "Quantity"), SqlCommandHelper.EscapeTableColumnName("PCH1", "Quantity"));
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {4} ) = 0 THEN 0 ELSE SUM( {0} * {1} * {1} * {1} ) * SUM( {3} )/SUM( {4} ) END AS {2}", SqlCommandHelper.EscapeTableColumnName("PCH1", "Volume"), SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"), SqlCommandHelper.EscapeColumnName("TotalVolumeInMM"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "Quantity"), SqlCommandHelper.EscapeTableColumnName("PCH1", "Quantity"));
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {4} ) = 0 THEN 0 ELSE SUM( {0} * {1} * 1E-6) * SUM( {3} )/SUM( {4} ) END AS {2}", SqlCommandHelper.EscapeTableColumnName("PCH1", "Weight1"), SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"), SqlCommandHelper.EscapeColumnName("TotalWeight"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "Quantity"), SqlCommandHelper.EscapeTableColumnName("PCH1", "Quantity"));
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {4} ) = 0 THEN 0 ELSE SUM( {0} * {1} ) * SUM( {3} )/SUM( {4} ) END AS {2}", SqlCommandHelper.EscapeTableColumnName("PCH1", "Weight1"), SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"), SqlCommandHelper.EscapeColumnName("TotalWeightInMG"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "Quantity"), SqlCommandHelper.EscapeTableColumnName("PCH1", "Quantity"));
            // TotalPrice for an invoice line: PCH1.LineTotal 100 on a 10-unit line with 4 units in
            // the container gives 100 * 4 / 10 = 40.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {3} ) = 0 THEN 0 ELSE SUM( {0} ) * SUM( {2} )/SUM( {3} ) END AS {1}", SqlCommandHelper.EscapeTableColumnName("PCH1", "LineTotal"), SqlCommandHelper.EscapeColumnName("TotalPrice"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "Quantity"), SqlCommandHelper.EscapeTableColumnName("PCH1", "Quantity"));
            // Returns 0 when the invoice line quantity sums to zero, as in the first branch.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} * {2} * {2} * {2} * 1E-9) * SUM( {3} )/SUM( {0} ) END AS {4}",
                SqlCommandHelper.EscapeTableColumnName("PCH1", "Quantity"), SqlCommandHelper.EscapeTableColumnName("PCH1", "Volume"),
                SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"),
                SqlCommandHelper.EscapeColumnName("OpenVolume"));
            // Open weight for an invoice line, with PCH1.Quantity as the divisor: 5 * 1000 * 1E-6
            // * 3 / 10 = 0.0015.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} * {2} * 1E-6) * SUM( {3} )/SUM( {0} ) END AS {4}",
                SqlCommandHelper.EscapeTableColumnName("PCH1", "Quantity"), SqlCommandHelper.EscapeTableColumnName("PCH1", "Weight1"),
                SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"),
                SqlCommandHelper.EscapeColumnName("OpenWeight"));
            // OpenPrice for an invoice line: LineTotal 100, OpenQuantity 3 and 10 invoiced units
            // give 30.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} ) * SUM( {2} )/SUM( {0} ) END AS {3}",
                 SqlCommandHelper.EscapeTableColumnName("PCH1", "Quantity"), SqlCommandHelper.EscapeTableColumnName("PCH1", "LineTotal"),
                 SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"), SqlCommandHelper.EscapeColumnName("OpenPrice"));
            // Open weight kept in the WightInMG unit, with no scale factor.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} * {2} ) * SUM( {3} )/SUM( {0} ) END AS {4}",
                SqlCommandHelper.EscapeTableColumnName("PCH1", "Quantity"), SqlCommandHelper.EscapeTableColumnName("PCH1", "Weight1"), SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"), SqlCommandHelper.EscapeColumnName("OpenWeightInMG"));
            // Open volume kept in cubic millimetres, with no scale factor.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} * {2} * {2} * {2}) * SUM( {3} )/SUM( {0} ) END AS {4}", SqlCommandHelper.EscapeTableColumnName("PCH1", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("PCH1", "Volume"), SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"),
                SqlCommandHelper.EscapeColumnName("OpenVolumeInMM"));
            dbQueryBuilder.Append(", ");
            // SapWhs from PCH1.WhsCode, at the same position as in the first branch.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias("PCH1", "WhsCode", "SapWhs"));
            // Volume per invoiced unit in cubic millimetres: Volume 2, SizeInMM 100 and 10 units
            // give 2 000 000 / 10 = 200 000.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {3} ) = 0 THEN 0 ELSE SUM( {0} * {1} * {1} * {1} ) / SUM( {3} ) END AS {2}", SqlCommandHelper.EscapeTableColumnName("PCH1", "Volume"),
                SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"), SqlCommandHelper.EscapeColumnName("VolumePerUnit"),
                SqlCommandHelper.EscapeTableColumnName("PCH1", "Quantity"));
            // Weight per invoiced unit in the WightInMG unit: 5 * 1000 / 10 = 500.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {3} ) = 0 THEN 0 ELSE SUM( {0} * {1} ) / SUM( {3} ) END AS {2}", SqlCommandHelper.EscapeTableColumnName("PCH1", "Weight1"),
                SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"), SqlCommandHelper.EscapeColumnName("WeightPerUnit"), SqlCommandHelper.EscapeTableColumnName("PCH1", "Quantity"));
            // Price per invoiced unit: 100 / 10 = 10; 0 when the quantity sums to zero.
            dbQueryBuilder.AppendFormat(", CASE WHEN SUM( {2} ) = 0 THEN 0 ELSE SUM( {0} ) / SUM( {2} ) END AS {1}", SqlCommandHelper.EscapeTableColumnName("PCH1", "LineTotal"),
                SqlCommandHelper.EscapeColumnName("PricePerUnit"), SqlCommandHelper.EscapeTableColumnName("PCH1", "Quantity"));

            // The second FROM uses the same driving table, now joined to the purchase invoice
            // header and lines.
            dbQueryBuilder.Append(" FROM ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_COLI"));
            dbQueryBuilder.Append(" LEFT JOIN ");
            // Every container line's BaseEntry is also looked up among the invoice headers; which
            // branch actually keeps a line depends on the ObjType test in each branch's WHERE.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("OPCH"));
            dbQueryBuilder.Append(" ON ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OPCH", "DocEntry"));
            dbQueryBuilder.Append(" LEFT JOIN ");
            // As in the first branch, a container line with no matching PCH1 row has a null
            // PCH1.ObjType and fails the WHERE comparison.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("PCH1"));
            dbQueryBuilder.Append(" ON ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "DocEntry"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OPCH", "DocEntry"));
            dbQueryBuilder.Append(" AND ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "LineNum"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"));
            dbQueryBuilder.Append(" LEFT JOIN ");
            // The same builder-supplied NOLOCK hint, placed right after the table name.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            dbQueryBuilder.Append(dbQueryBuilder.WITH_NOLOCK);
            dbQueryBuilder.Append(" ON ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "ItemCode"));
            dbQueryBuilder.Append(" = ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            // Unit tables are joined by PCH1's own VolUnit and Wght1Unit codes.
            dbQueryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OLGT"));
            dbQueryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OLGT", "UnitCode"), SqlCommandHelper.EscapeTableColumnName("PCH1", "VolUnit"));
            dbQueryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("OWGT"));
            dbQueryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWGT", "UnitCode"), SqlCommandHelper.EscapeTableColumnName("PCH1", "Wght1Unit"));
            // Uses the same docEntry value, -1 when null, as the first branch, so both halves read
            // the same container.
            dbQueryBuilder.AppendFormat(" WHERE {0} = {1} AND {2} = {3}",
               SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue((docEntry ?? -1), cultureInfo), SqlCommandHelper.EscapeTableColumnName("PCH1", "ObjType"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseType"));
            // Must mirror the non-aggregated PCH1 and TORDENIA_COLI columns above, in line with the
            // first branch's grouping.
            dbQueryBuilder.Append(" GROUP BY ");
            // The grouping of the invoice branch follows the same column order as the first
            // branch's grouping.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "LineNum"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OPCH", "DocNum"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OPCH", "CardCode"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("OPCH", "CardName"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "ShipDate"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "ItemCode"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "Dscription"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "unitMsr"));
            dbQueryBuilder.Append(", ");
            // PCH1.NumPerMsr is both selected, as QuantityPerUom, and grouped on here.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "NumPerMsr"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "ObjType"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "Quantity"));
            dbQueryBuilder.Append(", ");
            // TORDENIA_COLI.QuantityPerUom stays in this grouping even though this branch's
            // QuantityPerUom column comes from PCH1.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "QuantityPerUom"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity"));
            dbQueryBuilder.Append(", ");
            // This is the last fragment of the statement; no ORDER BY follows, so the order of
            // rows in the combined result is left to the database.
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("PCH1", "WhsCode"));
            // Only the text is returned; both halves compare against the same docEntry value,
            // formatted with cultureInfo.
            return dbQueryBuilder.ToString();
        }
    }
}
