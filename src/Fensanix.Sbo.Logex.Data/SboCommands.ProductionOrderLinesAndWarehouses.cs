/*
 * Builds SQL query text for production order lines and for warehouse and zone type lookups, and
 * returns it as strings. The production order query is assembled through a DbQueryBuilder obtained
 * from the DbTool, so its lock hints, IFNULL keyword and literal quoting come from that builder.
 * The warehouse and zone type queries use a plain StringBuilder with SqlCommandHelper escaping. In
 * the production order query, the forDisassembly flag switches between reading the order header
 * alone and reading the WOR1 component lines, and every join and filter that names WOR1 is added
 * only in the component case. A separate helper appends only a SELECT column list, made mostly of
 * literals and nulls, with no FROM clause.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Appends the SELECT keyword and a column list and nothing after it: no FROM, no WHERE and
        /// no trailing separator, so the caller must append the source right after the last column.
        /// Only the columns written through EscapeColumnName are read from the source, so it must
        /// provide NotLockedQty, DocEntry, DocDueDate, CardCode, CardName, Dscription, Uom,
        /// SboWhsCode, LineNum, ItemCode and TreeItemQuantity. Every other column is emitted under
        /// a fixed name by a SqlCommandHelper method. Changing a name, the order or the count of
        /// columns changes the shape of every result row.
        /// </summary>
        private static void GetSelectGetAllProductionOrderLinesForProductionDocEntriesForBeas( DbQueryBuilder qryBuilder )
        {
            qryBuilder.Append( "SELECT " );
            qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "NotLockedQty" ) );

            // NotLockedQty is the first column and has no leading comma. Each later column is
            // preceded by its own ', ', and a column added here must follow the same pattern.
            qryBuilder.Append( ", " );
            // ObjType is not read from the source. It is emitted as the same string literal on
            // every row.
            SqlCommandHelper.AddStringValueColumnWithName( qryBuilder, "ObjType", "2147483000" );
            qryBuilder.Append( ", " );
            qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "DocEntry" ) );
            // DocEntry is selected a second time under the name DocNum. The format string ends in
            // a comma, so the DocDueDate column that follows is appended without a separator of
            // its own.
            qryBuilder.AppendFormat( ", {1} AS {0} ,", SqlCommandHelper.EscapeColumnName( "DocNum" ), SqlCommandHelper.EscapeColumnName( "DocEntry" ) );
            qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "DocDueDate" ) );
            qryBuilder.Append( ", " );
            // The batch attribute, batch number, best-before and due-time columns take only a name
            // here. The expression behind each of them is decided inside SqlCommandHelper, not by
            // this list.
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "BatchAttributeCode1" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "BatchAttributeValue1" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "BatchAttributeCode2" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "BatchAttributeValue2" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "BatchAttributeCode3" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "BatchAttributeValue3" );

            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "BatchNumber" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "BestBeforeDate" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "DocDueDateHour" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "DocDueDateMinute" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "DocDueDateAMPM" );
            qryBuilder.Append( ", " );
            // CardCode and CardName come from the source. The ship-to columns that follow are
            // emitted by name through AddNullColumnWithName.
            qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "CardCode" ) );
            qryBuilder.Append( ", " );
            qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "CardName" ) );

            qryBuilder.Append( ", " );
            SqlCommandHelper.AddNullColumnWithName( qryBuilder, "ShipToCode" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddNullColumnWithName( qryBuilder, "ShipToAddress" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "PickPackRemarks" );
            qryBuilder.Append( ", " );
            qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "Dscription" ) );
            qryBuilder.Append( ", " );
            // TreeType is the literal 'N' and TreeRootLineNum is a null on every row, whatever the
            // source holds.
            SqlCommandHelper.AddStringValueColumnWithName( qryBuilder, "TreeType", "N" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddNullColumnWithName( qryBuilder, "TreeRootLineNum" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "SupplierPalletNumber" );
            qryBuilder.Append( ", " );
            qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "Uom" ) );
            qryBuilder.Append( ", " );
            // QuantityPerUom is the constant 1.0 for every row instead of a value taken from a
            // unit of measure table.
            SqlCommandHelper.AddDoubleQuantityColumnWithName( qryBuilder, "QuantityPerUom", 1.0 );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddNullColumnWithName( qryBuilder, "TrnsCode" );
            qryBuilder.Append( ", " );
            // AutomaticShipping through PartSupplyOnLine are fixed 'Y'/'N' literals, so each row
            // gets the same flags regardless of the source data. AllowMultipleBatches is the only
            // one set to 'Y'.
            SqlCommandHelper.AddStringValueColumnWithName( qryBuilder, "AutomaticShipping", "N" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringValueColumnWithName( qryBuilder, "AllowMultipleBatches", "Y" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringValueColumnWithName( qryBuilder, "PartSupplyOnHeader", "N" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringValueColumnWithName( qryBuilder, "PartSupplyOnLine", "N" );
            qryBuilder.Append( ", " );
            // SboWhsCode is the only warehouse value read from the source. IsCustomerCollect and
            // IsSampleOrder after it are fixed to 'N'.
            qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "SboWhsCode" ) );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringValueColumnWithName( qryBuilder, "IsCustomerCollect", "N" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringValueColumnWithName( qryBuilder, "IsSampleOrder", "N" );
            qryBuilder.Append( ", " );
            // PickListType is the literal 'PRD', the same literal the manual production query
            // below uses as its fallback pallet type code.
            SqlCommandHelper.AddStringValueColumnWithName( qryBuilder, "PickListType", "PRD" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "SplitOnItemPickType" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "ItemPickType" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "SplitOnItemPickType2" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "ItemPickType2" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "FullPalletPickListType" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "ItemPickPickListType" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "PickListTypeOnBusinessPartner" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "ShippingQualityOption" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "PackagingType" );
            qryBuilder.Append( ", " );
            // PackagingTypeQuantity is a numeric zero rather than a null, unlike the PackagingType
            // column just before it.
            SqlCommandHelper.AddDoubleZeroColumnWithName( qryBuilder, "PackagingTypeQuantity" );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringValueColumnWithName( qryBuilder, "MinimumQuantityUom2Required", "N" );
            qryBuilder.Append( ", " );



            // LineNum, ItemCode and TreeItemQuantity are read straight from the source, so a
            // source without them fails when the query runs.
            qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "LineNum" ) );
            qryBuilder.Append( ", " );
            qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "ItemCode" ) );
            qryBuilder.Append( ", " );


            qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "TreeItemQuantity" ) );
            qryBuilder.Append( ", " );
            SqlCommandHelper.AddStringNullColumnWithNameAndIsColumnNull( qryBuilder, "ShipToCountryCode" );
            qryBuilder.Append( ", " );
            // ShelfLifeOverride is a null cast to int, which gives the column an integer type even
            // though every value is null. Nothing follows it, not even a separator.
            SqlCommandHelper.AddNullColumnCastedWithName( qryBuilder, "ShelfLifeOverride", "int" );
           
        }

        /// <summary>
        /// Builds the complete statement for the production orders whose DocEntry is in
        /// productionOrderDocEntries. With forDisassembly false, it returns one row per WOR1
        /// component line of orders of type P or S, and only lines with IssueType M. With
        /// forDisassembly true, it returns one row per OWOR header of type D, and the header item
        /// stands in as the line. Rows must be inventory items present in
        /// TORDENIA_OITM_MANAGED_BY_TORDENIA, orders must be in status P or R, and the quantity
        /// expression built from PickedLines must be above zero. A null or empty sboWarehouseCode
        /// leaves the warehouse unfiltered.
        /// </summary>
        internal static string GetQueryGetAllManualProductionOrderLinesForProductionDocEntries(
            Collection<int> productionOrderDocEntries, string sboWarehouseCode, bool forDisassembly, DbTool dbTool )
        {
            // The lock hints, the IFNULL keyword and the AsString quoting used below all come from
            // this builder, which is taken from dbTool.
            var qryBuilder = dbTool.GetQueryBuilder( false );

            // The select part gets the same PickedLines alias and QtyPicked column name that the
            // derived table below defines, and the quantity filter near the end gets them too.
            // Renaming one of them without the others breaks the statement.
            GetSelectPartForProductionOrderLinesWithNotLockedQuantityView( qryBuilder, "PickedLines", "QtyPicked", forDisassembly, dbTool.CultureInfo );
            qryBuilder.Append( "\r\n FROM " );
            qryBuilder.Append( SqlCommandHelper.EscapeTableName( "OWOR" ) );
            // Only OWOR gets the update lock hint. TORDENIA_OITM_MANAGED_BY_TORDENIA below is read with no
            // lock.
            qryBuilder.Append( qryBuilder.TableUpdateLock );

            // Component lines come from WOR1 joined on DocEntry. In the disassembly case WOR1 is
            // never joined, so no later fragment in that case may refer to it.
            if ( !forDisassembly )
            {
                qryBuilder.Append( "\r\n INNER JOIN " );
                qryBuilder.Append( SqlCommandHelper.EscapeTableName( "WOR1" ) );
                qryBuilder.Append( " ON " );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "WOR1", "DocEntry" );
                qryBuilder.Append( " = " );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "OWOR", "DocEntry" );
            }
            qryBuilder.Append( "\r\n INNER JOIN " );
            qryBuilder.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_OITM_MANAGED_BY_TORDENIA" ) );
            qryBuilder.Append( qryBuilder.WITH_NOLOCK );
            qryBuilder.Append( " ON " );
            // For disassembly the header item is the one picked, otherwise the component item. The
            // inner join drops items that have no row in TORDENIA_OITM_MANAGED_BY_TORDENIA.
            if ( forDisassembly )
            {
                SqlCommandHelper.AddTableColumnName( qryBuilder, "OWOR", "ItemCode" );
            }
            else
            {
                SqlCommandHelper.AddTableColumnName( qryBuilder, "WOR1", "ItemCode" );
            }
            qryBuilder.Append( " = " );
            SqlCommandHelper.AddTableColumnName( qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode" );

            // Whatever condition the frozen item filter appends lands in the ON clause of the
            // inner join. A row that fails it is therefore dropped, the same way as an item with
            // no managed row.
            GetFrozenItemFilterSQLWherePart( qryBuilder, "AND" );

            // Units of measure are left joined, so a line keeps its row with null unit columns
            // when IUoMEntry has no match. The <> -1 test stops a UomEntry of -1 from ever
            // matching.
            qryBuilder.Append( "\r\n LEFT JOIN " );
            qryBuilder.Append( SqlCommandHelper.EscapeTableName( "OUOM" ) );
            qryBuilder.Append( " ON " );
            SqlCommandHelper.AddTableColumnName( qryBuilder, "OUOM", "UomEntry" );
            qryBuilder.Append( " = " );
            SqlCommandHelper.AddTableColumnName( qryBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "IUoMEntry" );
            qryBuilder.Append( " AND " );
            SqlCommandHelper.AddTableColumnName( qryBuilder, "OUOM", "UomEntry" );
            qryBuilder.Append( " <> -1 " );

            // Business partner data is optional. An order whose CardCode is null, or is missing
            // from OCRD, still returns its row.
            qryBuilder.Append( "\r\n LEFT JOIN " );
            qryBuilder.Append( SqlCommandHelper.EscapeTableName( "OCRD" ) );
            qryBuilder.Append( " ON " );
            SqlCommandHelper.AddTableColumnName( qryBuilder, "OWOR", "CardCode" );
            qryBuilder.Append( " = " );
            SqlCommandHelper.AddTableColumnName( qryBuilder, "OCRD", "CardCode" );

            qryBuilder.AppendFormat( "\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName( "@TORDENIA_PLTY" ) );
            // An empty or null pallet type on the order falls back to code 'PRD'. For example,
            // U_TORDENIA_PLTY = '' becomes NULL through NULLIF, and IFNULL then turns it into 'PRD'.
            qryBuilder.AppendFormat( " ON {0} = " + qryBuilder.IFNULL + "( NULLIF( {1}, '' ), {2} )", SqlCommandHelper.EscapeTableColumnName( "@TORDENIA_PLTY", "Code" ),
                SqlCommandHelper.EscapeTableColumnName( "OWOR", "U_TORDENIA_PLTY" ), qryBuilder.AsString( "PRD" ) );

            // The derived table PickedLines holds the already picked quantity (U_TORDENIA_QTYP) per
            // order line. For disassembly it holds one row per order, keyed with LineNum -1, so it
            // joins back on that sentinel. Its status and type filters repeat the outer query's
            // filters.
            qryBuilder.Append( "\r\n LEFT JOIN (" );
            qryBuilder.Append( "\r\n SELECT " );
            SqlCommandHelper.AddTableColumnName( qryBuilder, "OWOR", "DocEntry" );
            qryBuilder.Append( ", " );
            if ( forDisassembly )
            {
                SqlCommandHelper.AddIntQuantityColumnWithName( qryBuilder, "LineNum", -1 );
                qryBuilder.AppendFormat( ", {0} AS {1} ", SqlCommandHelper.EscapeTableColumnName( "OWOR", "U_TORDENIA_QTYP" ), SqlCommandHelper.EscapeColumnName( "QtyPicked" ) );
            }
            else
            {
                SqlCommandHelper.AddTableColumnName( qryBuilder, "WOR1", "LineNum" );
                qryBuilder.AppendFormat( ", {0} AS {1} ", SqlCommandHelper.EscapeTableColumnName( "WOR1", "U_TORDENIA_QTYP" ), SqlCommandHelper.EscapeColumnName( "QtyPicked" ) );
            }

            qryBuilder.Append( "\r\n FROM " );
            qryBuilder.Append( SqlCommandHelper.EscapeTableName( "OWOR" ) );
            if ( !forDisassembly )
            {
                // Inside the derived table, WOR1 is left joined. An order with no lines then
                // yields one row with a null LineNum, and that row matches no outer WOR1 line.
                qryBuilder.AppendFormat( "\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName( "WOR1" ) );
                qryBuilder.AppendFormat( " ON {0} = {1} ", SqlCommandHelper.EscapeTableColumnName( "OWOR", "DocEntry" ), SqlCommandHelper.EscapeTableColumnName( "WOR1", "DocEntry" ) );
            }
            qryBuilder.Append( "\r\n WHERE " );
            qryBuilder.Append( SqlCommandHelper.EscapeTableColumnName( "OWOR", "Status" ) );
            qryBuilder.AppendFormat( " IN ({0}, {1} ) ", qryBuilder.AsString( "P" ), qryBuilder.AsString( "R" ) );
            qryBuilder.Append( "\r\n AND " );
            qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "Type" ) );
            if ( forDisassembly )
            {
                qryBuilder.AppendFormat( " = {0} ", qryBuilder.AsString( "D" ) );
            }
            else
            {
                qryBuilder.AppendFormat( " IN ({0}, {1} ) ", qryBuilder.AsString( "P" ), qryBuilder.AsString( "S" ) );
            }
            qryBuilder.AppendFormat( ")" );
            qryBuilder.AppendFormat( "\r\n AS {0}", SqlCommandHelper.EscapeTableName( "PickedLines" ) );
            if ( forDisassembly )
            {
                qryBuilder.AppendFormat( " ON {0} = {1} ", SqlCommandHelper.EscapeTableColumnName( "PickedLines", "DocEntry" ), SqlCommandHelper.EscapeTableColumnName( "OWOR", "DocEntry" ) );
                qryBuilder.AppendFormat( " AND {0} = -1 ", SqlCommandHelper.EscapeTableColumnName( "PickedLines", "LineNum" ) );
            }
            else
            {
                // For components, the picked quantity is matched on both DocEntry and LineNum, so
                // each WOR1 line gets its own QtyPicked. A line with no match gets a null
                // QtyPicked.
                qryBuilder.AppendFormat( " ON {0} = {1} ", SqlCommandHelper.EscapeTableColumnName( "PickedLines", "DocEntry" ), SqlCommandHelper.EscapeTableColumnName( "WOR1", "DocEntry" ) );
                qryBuilder.AppendFormat( " AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName( "PickedLines", "LineNum" ), SqlCommandHelper.EscapeTableColumnName( "WOR1", "LineNum" ) );


                // Allocated batches are joined per component line under the alias BATCH, and the
                // optional arguments are passed as their default null values. If a line has
                // several matching BATCH rows, the line appears once for each of them.
                qryBuilder.Append( GetAllocatedBatchJoinSelectPart( "BATCH", default( int? ), default( string ), default( string ), dbTool.CultureInfo ) );
                qryBuilder.AppendFormat( "\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName( "BATCH", "AllocatEnt" ), SqlCommandHelper.EscapeTableColumnName( "WOR1", "DocEntry" ) );
                qryBuilder.AppendFormat( " AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName( "BATCH", "AllocateLn" ), SqlCommandHelper.EscapeTableColumnName( "WOR1", "LineNum" ) );
                // 202 is the same object type value used for the TORDENIA_DOLL join below.
                qryBuilder.AppendFormat( " AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName( "BATCH", "AllocateTp" ), SboObjectTypes.ProductionOrder );
            }

            if ( forDisassembly )
            {
                qryBuilder.Append( "\r\n LEFT JOIN " );
                qryBuilder.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_DOLL" ) );
                qryBuilder.Append( " ON " );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "TORDENIA_DOLL", "DocEntry" );
                qryBuilder.Append( " = " );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "OWOR", "DocEntry" );
                qryBuilder.Append( " AND " );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "TORDENIA_DOLL", "LineNum" );
                qryBuilder.Append( " = -1 " );
                qryBuilder.Append( " AND " );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "TORDENIA_DOLL", "ObjType" );
                // For disassembly the TORDENIA_DOLL row is keyed on the order with LineNum -1 and has
                // no batch condition.
                qryBuilder.Append( " = ", qryBuilder.AsString( SboObjectTypes.ProductionOrder ) );
            }
            else
            {
                //do not use innerjoin, need this because we can have a line
                //which needs quantity, but couldn't report anything a.k.a productionDocumentLineUnitOfMeasurements is null
                qryBuilder.Append( "\r\n LEFT JOIN " );
                qryBuilder.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_DOLL" ) );
                qryBuilder.Append( " ON " );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "TORDENIA_DOLL", "DocEntry" );
                qryBuilder.Append( " = " );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "WOR1", "DocEntry" );
                qryBuilder.Append( " AND " );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "TORDENIA_DOLL", "LineNum" );
                qryBuilder.Append( " = " );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "WOR1", "LineNum" );
                qryBuilder.Append( " AND " );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "TORDENIA_DOLL", "ObjType" );
                qryBuilder.Append( " = ", qryBuilder.AsString( SboObjectTypes.ProductionOrder ) );
                // A line with no batch in TORDENIA_DOLL matches any BATCH row. Otherwise the batches
                // must be equal, with a missing BATCH row counting as ''. Examples: BatchNum NULL
                // matches every row. BatchNum 'B1' matches only DistNumber 'B1'. With no BATCH
                // row, only a BatchNum of NULL or '' matches.
                qryBuilder.Append( " AND ", qryBuilder.IFNULL, "(" );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "TORDENIA_DOLL", "BatchNum" );
                qryBuilder.Append( " , ", qryBuilder.IFNULL, "(" );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "BATCH", "DistNumber" );
                qryBuilder.Append( ",'') ) = ", qryBuilder.IFNULL, "( " );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "BATCH", "DistNumber" );
                qryBuilder.Append( ",'') " );

            }

            // Only rows whose InvntItem is 'Y' pass. A null InvntItem fails the equality and drops
            // the row.
            qryBuilder.Append( "\r\n WHERE ( " );
            qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "InvntItem" ) );
            qryBuilder.Append( " = ", qryBuilder.AsString( "Y" ) );
            qryBuilder.Append( " ) " );

            // A null U_TORDENIA_UFTR counts as 'N', so only rows that are 'N' or null pass.
            qryBuilder.AppendFormat( "\r\n AND " + qryBuilder.IFNULL + "({0}, {1}) = {1} ",
            SqlCommandHelper.EscapeColumnName( "U_TORDENIA_UFTR" ),
                SqlCommandHelper.FormatAndEscapeColumnValue( "N", dbTool.CultureInfo ) );

            if ( !forDisassembly )
            {
                // A component passes when U_TORDENIA_HBLU is 'N' or null. When it is 'Y', the component
                // passes only if U_TORDENIA_APLU is also 'Y'.
                qryBuilder.AppendFormat( " AND ( {0} = {1} OR {0} IS NULL OR ( {0} = {2} AND {3} = {2} ) )",
                SqlCommandHelper.EscapeTableColumnName( "WOR1", "U_TORDENIA_HBLU" ),
                    SqlCommandHelper.FormatAndEscapeColumnValue( "N", CultureInfo.InvariantCulture ),
                    SqlCommandHelper.FormatAndEscapeColumnValue( "Y", CultureInfo.InvariantCulture ),
                    SqlCommandHelper.EscapeTableColumnName( "WOR1", "U_TORDENIA_APLU" ) );
            }

            // A null or empty warehouse code adds no condition. Any other value must equal
            // OWOR.Warehouse on the header, quoted through AsString.
            if ( !string.IsNullOrEmpty( sboWarehouseCode ) )
            {
                qryBuilder.Append( " AND " );
                SqlCommandHelper.AddTableColumnName( qryBuilder, "OWOR", "Warehouse" );
                qryBuilder.Append( " = ", qryBuilder.AsString( sboWarehouseCode ) );
            }
            // Only component lines are limited to IssueType 'M'. The disassembly header has no
            // such condition.
            if ( !forDisassembly )
            {
                qryBuilder.Append( "\r\n AND " );
                qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "IssueType" ) );
                qryBuilder.AppendFormat( " = {0}", qryBuilder.AsString( "M" ) );
            }
            // Whatever the quantity helper computes from PickedLines.QtyPicked must be strictly
            // positive. A result of 0 or null drops the row, because NULL > 0 is not true in SQL.
            qryBuilder.Append( "  AND ( " );
            GetQuantityPartForProductionOrderLinesWithNotLockedQuantityView( qryBuilder, "PickedLines", "QtyPicked", forDisassembly );
            qryBuilder.Append( " ) > 0 " );
            qryBuilder.Append( " AND ( " );
            SqlCommandHelper.AddTableColumnName( qryBuilder, "OWOR", "Status" );
            qryBuilder.Append( " IN ( ", qryBuilder.AsString( "P" ) );
            qryBuilder.Append( " , ", qryBuilder.AsString( "R" ) );
            qryBuilder.Append( " ) " );
            qryBuilder.Append( " ) " );
            qryBuilder.Append( "AND ( " );
            SqlCommandHelper.AddTableColumnName( qryBuilder, "OWOR", "DocEntry" );
            qryBuilder.Append( " IN " );
            qryBuilder.Append( "(" );
            // The doc entries are ints written as plain literals joined by ', '. For entries 12
            // and 15 the clause reads DocEntry IN (12, 15 ). The separator starts empty so the
            // first entry gets no leading comma.
            var separator = "";
            foreach ( var docEntry in productionOrderDocEntries )
            {
                qryBuilder.Append( separator, docEntry );
                separator = ", ";
            }
            qryBuilder.Append( " ) " );
            qryBuilder.Append( " ) " );

            // This is the last clause. Components come only from orders of type P or S and
            // disassembly headers only from type D, and the string is returned with no terminator.
            qryBuilder.Append( "\r\n AND " );
            qryBuilder.Append( SqlCommandHelper.EscapeColumnName( "Type" ) );
            if ( forDisassembly )
            {
                qryBuilder.AppendFormat( " = {0} ", qryBuilder.AsString( "D" ) );
            }
            else
            {
                qryBuilder.AppendFormat( " IN ({0}, {1} ) ", qryBuilder.AsString( "P" ), qryBuilder.AsString( "S" ) );
            }

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Builds the query over TORDENIA_OSWH that returns Code, Name and SboWhsCode under the
        /// alias SboWarehouseCode, sorted by Name. A null canceled skips the Canceled test, while
        /// true and false compare it with 'Y' and 'N'. A null or empty code list skips the IN test.
        /// With no filters and no join, every row of TORDENIA_OSWH is returned.
        /// </summary>
        internal static string GetQueryGetAllOseWarehouses( bool? canceled, IList<string> listOfSboWarehouseCodes, bool onlyManagedByFensanix, CultureInfo cultureInfo )
        {
            var sb = new StringBuilder();
            sb.Append( "SELECT " );
            SqlCommandHelper.AddTableColumnNameWithAs( sb, "TORDENIA_OSWH", "Code", "Code" );
            sb.Append( ", " );
            SqlCommandHelper.AddTableColumnNameWithAs( sb, "TORDENIA_OSWH", "Name", "Name" );
            sb.Append( ", " );
            SqlCommandHelper.AddTableColumnNameWithAs( sb, "TORDENIA_OSWH", "SboWhsCode", "SboWarehouseCode" );
            sb.Append( " FROM " );
            sb.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_OSWH" ) );
            // The U_TORDENIA_IMBP = 'Y' check sits in the inner join condition, so warehouses without a
            // matching OWHS row are dropped.
            if ( onlyManagedByFensanix )
            {
                sb.Append( "\r\n INNER JOIN " );
                sb.Append( SqlCommandHelper.EscapeTableName( "OWHS" ) );
                sb.Append( " ON " );
                SqlCommandHelper.AddTableColumnName( sb, "OWHS", "WhsCode" );
                sb.Append( " = " );
                SqlCommandHelper.AddTableColumnName( sb, "TORDENIA_OSWH", "SboWhsCode" );
                sb.Append( "\r\n AND " );
                SqlCommandHelper.AddTableColumnName( sb, "OWHS", "U_TORDENIA_IMBP" );
                sb.Append( " = " );
                sb.Append( SqlCommandHelper.FormatAndEscapeColumnValue( "Y", CultureInfo.InvariantCulture ) );
            }
            // The separator starts as ' WHERE ' and turns into ' AND ' after the first condition.
            // With both filters the text reads WHERE Canceled = ... AND SboWhsCode IN (...), and
            // with neither there is no WHERE at all.
            var sqlColumnSeparator = " WHERE ";
            if ( canceled.HasValue )
            {
                sb.Append( sqlColumnSeparator );
                SqlCommandHelper.AddTableColumnName( sb, "TORDENIA_OSWH", "Canceled" );
                sb.Append( " = " );
                // This Y/N literal is formatted with the caller's cultureInfo, while the
                // U_TORDENIA_IMBP literal above always uses the invariant culture.
                sb.Append( SqlCommandHelper.FormatAndEscapeColumnValue( canceled.Value ? "Y" : "N", cultureInfo ) );
                sqlColumnSeparator = " AND ";
            }
            if ( listOfSboWarehouseCodes != null && listOfSboWarehouseCodes.Count > 0 )
            {
                sb.Append( sqlColumnSeparator );
                SqlCommandHelper.AddTableColumnName( sb, "TORDENIA_OSWH", "SboWhsCode" );
                sb.Append( " IN ( " );
                // The whole code list is formatted in a single call to the collection overload,
                // which writes the values that go between the parentheses. For codes 01 and 02, a
                // warehouse passes if its SboWhsCode equals either one.
                sb.Append( SqlCommandHelper.FormatAndEscapeColumnValue( listOfSboWarehouseCodes, cultureInfo ) );
                sb.Append( " ) " );
            }
            sb.Append( " ORDER BY " );
            SqlCommandHelper.AddTableColumnName( sb, "TORDENIA_OSWH", "Name" );
            return sb.ToString();
        }

        /// <summary>
        /// Returns Code and Name of every TORDENIA_ZOTY row, sorted by Name. It takes no filter and
        /// no culture because it writes no literal values.
        /// </summary>
        internal static string GetQueryGetAllZoneTypesLocalized()
        {
            var sb = new StringBuilder();
            sb.Append( "SELECT " );
            SqlCommandHelper.AddTableColumnNameWithAs( sb, "TORDENIA_ZOTY", "Code", "Code" );
            sb.Append( ", " );
            SqlCommandHelper.AddTableColumnNameWithAs( sb, "TORDENIA_ZOTY", "Name", "Name" );
            sb.Append( " FROM " );
            sb.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_ZOTY" ) );
            sb.Append( " ORDER BY " );
            SqlCommandHelper.AddTableColumnName( sb, "TORDENIA_ZOTY", "Name" );
            return sb.ToString();
        }
    }
}
