/*
 * Builds SQL query text for several screens and returns it as strings for callers to run:
 * quality-status changes of stock movements, batch attributes, picking destinations, interface
 * types, interface monitor headers and lines, and open production orders. Each method is static
 * and independent. It creates its own builder, appends a fixed SELECT with its joins, then adds a
 * WHERE condition for each optional filter that has a value, so a null or empty argument widens
 * the result rather than matching nothing. Some methods use a DbQueryBuilder from a DbTool and
 * embed values through it; others use a StringBuilder and escape names and values through
 * SqlCommandHelper. When archiving is used for queries, movement data is read from the live and
 * archive tables combined with UNION ALL.
 */
namespace Fensanix.Sbo.Logex.Gui
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    using Fensanix.Foundation.Convertors;
    using Fensanix.Foundation.Data.DbClient;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Data.SqlClient;
    using Fensanix.Foundation.Utilities;

    internal partial class SboCommands
    {
        /// <summary>
        /// Returns the query for movement lines whose source and destination quality status differ,
        /// with header data, user, both status names, quantities, batch, log unit and reason
        /// details. Filters on dates, item, batch, best-before date and warehouses are each added
        /// only when given; with all of them absent, every status-changing line is returned.
        /// </summary>
        internal static string GetTraceabilityQualityStatusChanges(
            DateTime? fromDate,
            DateTime? tillDate,
            string itemCode,
            string batchNumber,
            DateTime? bestBeforeDate,
            IList<string> sboWarehouses,
            DbTool dbTool,
            ArchivingInfo archivingInfo)
        {
            DbQueryBuilder sb = dbTool.GetQueryBuilder();
            // The two quality-status columns come from the same table joined twice and are told
            // apart by the src_ and dst_ aliases defined in the joins below. Columns from
            // left-joined tables and nullable line fields go through
            // SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull; the others are plain aliased
            // identifiers, and the aliases are the column names of the result set.
            sb.Append(@"SELECT ",
                       sb.AsIdentifierWithAlias(TordeniaSboTables.TORDENIA_MVHE, "DocEntry", TordeniaSboFields.DocEntry), 
                               " , ",
                       sb.AsIdentifierWithAlias(TordeniaSboTables.TORDENIA_MVHE, "CreateDate", TordeniaSboFields.CreateDate),
                               " , ",
                       sb.AsIdentifierWithAlias(TordeniaSboTables.TORDENIA_MVHE, "CreateTime", TordeniaSboFields.CreateTime), 
                               " , ",
                       sb.AsIdentifierWithAlias(TordeniaSboTables.OUSR, "USER_CODE", "USER_CODE"), 
                               " , ",
                       sb.AsIdentifierWithAlias("src_TORDENIA_QYST", "Name", "SrcQualityStatus"), 
                               " , ",
                       sb.AsIdentifierWithAlias("dst_TORDENIA_QYST", "Name", "DstQualityStatus"), 
                               " , ",
                       sb.AsIdentifierWithAlias(TordeniaSboTables.TORDENIA_MVLI, TordeniaSboFields.Quantity, TordeniaSboFields.Quantity),
                               " , ",
                       sb.AsIdentifierWithAlias(TordeniaSboTables.TORDENIA_MVLI, "QuantityPerUom", TordeniaSboFields.QuantityPerUom),
                               " , ",
                       sb.AsIdentifierWithAlias(TordeniaSboTables.TORDENIA_MVLI, "Uom", TordeniaSboFields.Uom),
                               " , ",
                       sb.AsIdentifierWithAlias(TordeniaSboTables.TORDENIA_MVLI, "QuantityUom2", TordeniaSboFields.QuantityUom2), 
                               " , ",
                       sb.AsIdentifierWithAlias(TordeniaSboTables.TORDENIA_MVLI, "Uom2", TordeniaSboFields.Uom2), 
                               " , ",
                       SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                           TordeniaSboTables.TORDENIA_ITRI, "BatchNumber", TordeniaSboFields.BatchNumber),
                               " , ",
                       SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                           TordeniaSboTables.TORDENIA_ITRI, "InternalBatchNumber", TordeniaSboFields.InternalBatchNumber),
                               " , ",
                       SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                           TordeniaSboTables.TORDENIA_ITRI, "BestBeforeDate", TordeniaSboFields.BestBeforeDate), 
                               " , ",
                       SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                           TordeniaSboTables.TORDENIA_MVLI, "SrcLogUnitIdentKey", TordeniaSboFields.SrcLogUnitIdentKey), 
                               " , ",
                       SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                           TordeniaSboTables.TORDENIA_LUID, "SSCC", TordeniaSboFields.SSCC), 
                               " , ",
                       SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                           TordeniaSboTables.TORDENIA_REAS, "Name", "ReasonName"), 
                               " , ",
                       SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                           TordeniaSboTables.TORDENIA_MVLI, "ReasonFreeText", TordeniaSboFields.ReasonFreeText), @"
 FROM ");

            // With archiving used for queries, the header source becomes a derived table of live
            // and archive rows joined by UNION ALL. The identifier appended next gives it the live
            // table's name, so every later reference to that name works in both cases. Only the
            // four listed header columns are available through it, so any new header column used
            // in the select list, joins or filters must be added to this list.
            if (archivingInfo.Use.Has(ArchiveUse.Queries))
            {
                var headerColumns = new Identifier[]
                {
                    (Identifier)"DocEntry",
                    (Identifier)"CreateDate",
                    (Identifier)"CreateTime",
                    (Identifier)"UserSign"
                };
                sb.Append("(",   
                           @"
    SELECT ", headerColumns, @"
    FROM ", sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVHE), @"
    UNION ALL", @"
    SELECT ", headerColumns, @"
    FROM ", archivingInfo.TablePrefix, sb.AsIdentifier(TordeniaSboTables.TORDENIA_AR_MVHE), @"
 ) ");
            }

            // Without archiving this is the plain table; with archiving it follows the closing
            // parenthesis and serves as the alias of the derived table.
            sb.Append(sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVHE), @"
 INNER JOIN ");

            // The line table is wrapped the same way. lineColumns must contain every line column
            // used by the select list, joins and filters, or the derived table lacks it. Only the
            // live part carries the builder's WITH_NOLOCK hint.
            if (archivingInfo.Use.Has(ArchiveUse.Queries))
            {
                var lineColumns = new Identifier[]
                {
                    (Identifier)"DocEntry",
                    (Identifier)"ItemCode",
                    (Identifier)"ItemTransactionalInfoKey",
                    (Identifier)"Quantity",
                    (Identifier)"QuantityPerUom",
                    (Identifier)"Uom",
                    (Identifier)"QuantityUom2",
                    (Identifier)"Uom2",
                    (Identifier)"SrcQualityStatusCode",
                    (Identifier)"SrcLogUnitIdentKey",
                    (Identifier)"SrcStorLocCode",
                    (Identifier)"DestQualityStatusCode",
                    (Identifier)"DestLogUnitIdentKey",
                    (Identifier)"DestStorLocCode",
                    (Identifier)"ReasonCode",
                    (Identifier)"ReasonFreeText"
                };
                sb.Append("(",
                           @"
    SELECT ", lineColumns, @"
    FROM ", sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVLI), sb.WITH_NOLOCK, @"
    UNION ALL", @"
    SELECT ", lineColumns, @"
    FROM ", archivingInfo.TablePrefix, sb.AsIdentifier(TordeniaSboTables.TORDENIA_AR_MVLI), @"
 ) ");
            }

            // Headers and lines are inner-joined on DocEntry, the user on INTERNAL_K equal to the
            // header's UserSign, and the quality-status table once per side. A line whose user or
            // either status code has no matching row is dropped.
            sb.Append(sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVLI), " ON ", sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVLI, TordeniaSboFields.DocEntry), 
                                     " = ",
                           sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVHE, TordeniaSboFields.DocEntry), @"
 INNER JOIN ", sb.AsIdentifier(TordeniaSboTables.OUSR), " ON ", 
                                     sb.AsIdentifier(TordeniaSboTables.OUSR, "INTERNAL_K"), 
                                     " = ",
                                     sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVHE, TordeniaSboFields.UserSign), @"
 INNER JOIN ", sb.AsIdentifierWithAlias(TordeniaSboTables.TORDENIA_QYST, "src_TORDENIA_QYST"), 
                                     " ON ",
                                     sb.AsIdentifier("src_TORDENIA_QYST", TordeniaSboFields.Code), 
                                     " = ",                                     
                                     sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVLI, TordeniaSboFields.SrcQualityStatusCode), @"
 INNER JOIN ", sb.AsIdentifierWithAlias(TordeniaSboTables.TORDENIA_QYST, "dst_TORDENIA_QYST"), 
                                     " ON ",
                                     sb.AsIdentifier("dst_TORDENIA_QYST", TordeniaSboFields.Code), 
                                     " = ",                                    
                                     sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVLI, TordeniaSboFields.DestQualityStatusCode)
            );
            
            // The warehouse joins exist only when a warehouse list is given. The IN filter at the
            // end refers to the joined warehouse table, so both blocks must test the same
            // condition. A storage location matches if it is either the source or the destination
            // of the line.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                sb.Append(@"
 INNER JOIN ", sb.AsIdentifier(TordeniaSboTables.TORDENIA_OSEL), " ON ", 
                                         sb.AsIdentifier(TordeniaSboTables.TORDENIA_OSEL, "Code"), 
                                         " = ",
                                         sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVLI, TordeniaSboFields.SrcStorLocCode), 
                                         " OR ",
                                         sb.AsIdentifier(TordeniaSboTables.TORDENIA_OSEL, "Code"), 
                                         " = ",
                                         sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVLI, TordeniaSboFields.DestStorLocCode), @"
 INNER JOIN ", sb.AsIdentifier(TordeniaSboTables.TORDENIA_OSWH), " ON ", 
                                         sb.AsIdentifier(TordeniaSboTables.TORDENIA_OSWH, TordeniaSboFields.Code), 
                                         " = ",
                                         sb.AsIdentifier(TordeniaSboTables.TORDENIA_OSEL, "TordeniaWhsCode")
                );
            }

            // Log unit, batch information and reason are left-joined, so lines without them stay
            // in the result with nulls in those columns. The WHERE opens with the status
            // comparison, which keeps only lines that change quality status and lets every later
            // filter start with AND.
            sb.Append(@"
 LEFT JOIN ", sb.AsIdentifier(TordeniaSboTables.TORDENIA_LUID), " ON ", 
                                     sb.AsIdentifier(TordeniaSboTables.TORDENIA_LUID, "InternalKey"), 
                                     " = ",
                                     sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVLI, TordeniaSboFields.SrcLogUnitIdentKey), @"
 LEFT JOIN ", sb.AsIdentifier(TordeniaSboTables.TORDENIA_ITRI), " ON ", 
                                     sb.AsIdentifier(TordeniaSboTables.TORDENIA_ITRI, "InternalKey"), 
                                     " = ",
                                     sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVLI, TordeniaSboFields.ItemTransactionalInfoKey), @"
 LEFT JOIN ", sb.AsIdentifier(TordeniaSboTables.TORDENIA_REAS), " ON ", 
                                     sb.AsIdentifier(TordeniaSboTables.TORDENIA_REAS, TordeniaSboFields.Code), 
                                     " = ",
                                     sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVLI, TordeniaSboFields.ReasonCode), @"
 WHERE ",
                           sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVLI, TordeniaSboFields.SrcQualityStatusCode), 
                                     " <> ",
                           sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVLI, TordeniaSboFields.DestQualityStatusCode) 
                               );

            // Every optional filter is prefixed with AND because the WHERE clause already holds
            // the status condition.
            var constraint = " AND ";

            // Dates are passed as DateTime values for the builder to format, and both bounds are
            // inclusive on the header's CreateDate.
            if (fromDate.HasValue)
            {
                sb.Append(constraint, sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVHE, TordeniaSboFields.CreateDate), 
                                          " >= ", fromDate.Value);
                constraint = " AND ";
            }

            if (tillDate.HasValue)
            {
                sb.Append(constraint, sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVHE, TordeniaSboFields.CreateDate), " <= ", tillDate.Value);
                constraint = " AND ";
            }

            // Only null means no filter here. An empty item code or batch number is still compared
            // as a value.
            if (itemCode != null)
            {
                sb.Append(constraint, sb.AsIdentifier(TordeniaSboTables.TORDENIA_MVLI, TordeniaSboFields.ItemCode), " = ", sb.AsString(itemCode));
                constraint = " AND ";
            }

            // The batch number is compared on the left-joined batch table. Giving one therefore
            // also drops lines without batch information, because their BatchNumber is null and
            // fails the equality.
            if (batchNumber != null)
            {
                sb.Append(constraint, sb.AsIdentifier(TordeniaSboTables.TORDENIA_ITRI, TordeniaSboFields.BatchNumber), " = ", sb.AsString(batchNumber));
                constraint = " AND ";
            }

            // The best-before date is likewise compared on the left-joined batch table, so lines
            // without batch information drop out once a date is given.
            if (bestBeforeDate.HasValue)
            {
                sb.Append(constraint, sb.AsIdentifier(
                    TordeniaSboTables.TORDENIA_ITRI, TordeniaSboFields.BestBeforeDate), " = ", bestBeforeDate.Value);
                constraint = " AND ";
            }

            // Codes are matched against the SBO warehouse code of the joined warehouse table, and
            // sb.AsOwnType renders the list inside the IN parentheses.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                sb.Append(constraint, sb.AsIdentifier(TordeniaSboTables.TORDENIA_OSWH, TordeniaSboFields.SboWhsCode), 
                                          " IN ( ", sb.AsOwnType(sboWarehouses), " )");
                constraint = " AND ";
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// Returns the attribute names and values of one batch, ordered by the attribute's
        /// U_Sequence. The batch is identified by item, batch number and best-before date. A null
        /// or empty batch number, or a missing best-before date, matches rows where that column is
        /// null instead of dropping the condition, so asking for no batch finds the unbatched
        /// record rather than every batch.
        /// </summary>
        internal static string GetTraceabilityBatchAttributes(string itemCode, string batchNumber, DateTime? bestBeforeDate, 
                                                              DbTool dbTool, ArchivingInfo archivingInfo)
        {
            var sb = dbTool.GetQueryBuilder();

            // The same builder produces each condition fragment as a string. Clear after each
            // ToString empties it, so the next fragment does not start with the previous one's
            // text.
            var internalKeyCond = sb.EscTableColumnName(TordeniaSboTables.TORDENIA_ITRI, "ItemCode").Eq.String_(itemCode).ToString( );
            
            sb.Clear( );

            // Example: batchNumber "" gives BatchNumber IS NULL, while "B7" gives BatchNumber =
            // 'B7', with the value quoted by String_.
            string batchNoCond;
            if( String.IsNullOrEmpty( batchNumber ) )
                batchNoCond = sb.EscTableColumnName(TordeniaSboTables.TORDENIA_ITRI, "BatchNumber").IsNull.ToString( );
            else
                batchNoCond = sb.EscTableColumnName(TordeniaSboTables.TORDENIA_ITRI, "BatchNumber").Eq.String_(batchNumber).ToString( );
            
            sb.Clear( );

            string bestBeforeCond;
            if( bestBeforeDate.HasValue )
                bestBeforeCond = sb.EscTableColumnName(TordeniaSboTables.TORDENIA_ITRI, "BestBeforeDate").Eq.Append( bestBeforeDate.Value ).ToString( );
            else
                bestBeforeCond = sb.EscTableColumnName(TordeniaSboTables.TORDENIA_ITRI, "BestBeforeDate").IsNull.ToString( );
                
            sb.Clear( );

            // The subquery selects the InternalKey of every batch-information row that meets all
            // three fragments joined with AND. More than one row can match, which is why the outer
            // query uses IN.
            var innerSb = sb.Select.EscTableColumnName( TordeniaSboTables.TORDENIA_ITRI, "InternalKey" ).From.EscTableName(TordeniaSboTables.TORDENIA_ITRI).Where
              .AppendFormat( "{0}", internalKeyCond ).And
              .AppendFormat( "{0}", batchNoCond ).And
              .AppendFormat( "{0}", bestBeforeCond );

            // The subquery text is taken as a string before Clear, so the outer query can be built
            // in the emptied builder and embed it.
            var tmp = innerSb.ToString( );
            sb.Clear( );

            // The outer query joins attribute definitions on Code = BatchAttributeCode and batch
            // information on InternalKey = ItriKey. It repeats the item-code condition and limits
            // ItriKey to the subquery result. Attribute values whose definition row is missing are
            // dropped by the inner join.
            return sb.Select.EscTableColumnNameWithAlias( "@TORDENIA_BATT", "Name", "Name" ).Comma.EscTableColumnNameWithAlias( TordeniaSboTables.TORDENIA_ITBA, "AttributeValue", "AttributeValue" ).CRLF.From.EscTableName( TordeniaSboTables.TORDENIA_ITBA ).CRLF.InnerJoin.EscTableName( "@TORDENIA_BATT" ).On.EscTableColumnName( "@TORDENIA_BATT", "Code" ).Eq.EscTableColumnName( TordeniaSboTables.TORDENIA_ITBA, "BatchAttributeCode" ).CRLF.InnerJoin.EscTableName( TordeniaSboTables.TORDENIA_ITRI ).On.EscTableColumnName( TordeniaSboTables.TORDENIA_ITRI, "InternalKey" ).Eq.EscTableColumnName( TordeniaSboTables.TORDENIA_ITBA, "ItriKey" ).CRLF.Where.EscTableColumnName( TordeniaSboTables.TORDENIA_ITRI, "ItemCode" ).Eq.String_( itemCode ).CRLF.And.EscTableColumnName( TordeniaSboTables.TORDENIA_ITBA, "ItriKey" ).In.AppendFormat( "( {0} )", tmp ).CRLF.OrderBy.EscTableColumnName( "@TORDENIA_BATT", "U_Sequence" ).CRLF.ToString( );
        }

        /// <returns>Query get all destinatinos for picklist.</returns>
        internal static string GetQueryGetAllDestinationsForPickList(string warehouseCode, IList<string> sboWarehouses, CultureInfo cultureInfo)
        {
            // The destination query is built with a plain StringBuilder; names are escaped through
            // SqlCommandHelper and the AddTableColumnName extension, values through
            // FormatAndEscapeColumnValue. The capacity only presets the buffer, which grows for
            // longer text.
            var sb = new StringBuilder(254);

            sb.Append("SELECT ");
            sb.AddTableColumnName("TORDENIA_OSEL", "Code");
            sb.Append(", ");
            sb.AddTableColumnName("TORDENIA_OSEL", "Name");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            
            // Only locations in warehouses whose U_TORDENIA_IMBP flag is Y are included; this condition
            // sits in the inner join, so other warehouses drop out entirely.
            sb.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));
            sb.Append("\r\n INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OWHS"));
            sb.Append(" ON ");
            sb.AddTableColumnName("OWHS", "WhsCode");
            sb.Append(" = ");
            sb.AddTableColumnName("TORDENIA_OSWH", "SboWhsCode");
            sb.Append("\r\n AND ");
            sb.AddTableColumnName("OWHS", "U_TORDENIA_IMBP");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            // TORDENIA_OSSL is left-joined by storage-location code and contributes no selected
            // column, so a location without an OSSL row still passes the join.
            sb.Append(" LEFT JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            sb.Append(" ON ");
            sb.AddTableColumnName("TORDENIA_OSSL", "Code");
            sb.Append(" = ");
            sb.AddTableColumnName("TORDENIA_OSEL", "Code");

            // IsDestinationForPicking and IsActive carry no table name, so the database resolves
            // each against whichever joined table holds it. A NULL IsActive counts the same as Y.
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("IsDestinationForPicking"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
            sb.Append(" AND (");
            sb.Append(SqlCommandHelper.EscapeColumnName("IsActive"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
            sb.Append(" OR ");
            sb.Append(SqlCommandHelper.EscapeColumnName("IsActive"));
            sb.Append(" IS NULL ) ");

            // A null or empty warehouseCode means all warehouses; otherwise locations are limited
            // to that Tordenia warehouse code.
            if (!string.IsNullOrEmpty(warehouseCode))
            {
                sb.Append(" AND ");
                sb.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
                sb.Append(" = ");
                sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(warehouseCode, cultureInfo));
            }

            // A non-empty sboWarehouses list narrows by SBO warehouse code independently of
            // warehouseCode, and both filters apply together when both are given.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                sb.AppendFormat("\r\n AND {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"), SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, cultureInfo));
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// Returns Code and Canceled of every interface type with no filter. Canceled types are
        /// included, and their Canceled value is left for the caller to evaluate.
        /// </summary>
        internal static string GetQueryGetAllInterfaceTypes(CultureInfo cultureInfo)
        {
            var sb = new StringBuilder(254);

            sb.Append("SELECT ");
            sb.AddTableColumnName("TORDENIA_INTY", "Code");
            sb.Append(", ");
            sb.AddTableColumnName("TORDENIA_INTY", "Canceled");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INTY"));

            return sb.ToString();
        }

        /// <summary>
        /// Returns monitor headers created within the day range from fromDate to toDate, newest
        /// first, optionally narrowed by interface type, status and a free-text filter.
        /// </summary>
        internal static string GetQueryGetAllInterfaceMonitorHeader(string interfaceTypeCode, string interfaceMonitorStatus, string textFilter, DateTime fromDate, DateTime toDate, TordeniaDbConnection dbConn)
        {
            DbQueryBuilder sb = dbConn.DbTool.GetQueryBuilder();

            // The range covers whole days: the lower bound is midnight of fromDate, and the
            // exclusive upper bound is the midnight after toDate. Example: a toDate at 14:30
            // becomes 00:00 of the next day, so entries up to the end of toDate are included. A
            // toDate on the last representable day makes AddDays throw
            // ArgumentOutOfRangeException.
            sb.Append(@"SELECT ",
                           sb.AsIdentifier(TordeniaSboTables.TORDENIA_IMHE, TordeniaSboFields.DocEntry), ", ",
                           sb.AsIdentifier(TordeniaSboTables.TORDENIA_IMHE, TordeniaSboFields.CreateDateTime), ", ",
                           sb.AsIdentifier(TordeniaSboTables.TORDENIA_IMHE, TordeniaSboFields.InterfaceTypeCode), ", ",
                           sb.AsIdentifier(TordeniaSboTables.TORDENIA_IMHE, TordeniaSboFields.FileName), ", ",
                           sb.AsIdentifier(TordeniaSboTables.TORDENIA_IMHE, TordeniaSboFields.InterfaceStatus), ", ",
                           sb.AsIdentifier(TordeniaSboTables.TORDENIA_IMHE, TordeniaSboFields.Direction), ", ",
                           sb.AsIdentifier(TordeniaSboTables.TORDENIA_IMHE, TordeniaSboFields.LinkedDocEntry), ", ",
                           sb.AsIdentifier(TordeniaSboTables.TORDENIA_IMHE, TordeniaSboFields.Key), @"
 FROM ", sb.AsIdentifier(TordeniaSboTables.TORDENIA_IMHE), @"
 WHERE ", sb.AsIdentifier(TordeniaSboFields.CreateDateTime), " >= ", fromDate.Date,
                                    " AND ", sb.AsIdentifier(TordeniaSboFields.CreateDateTime), " < ", toDate.AddDays(1).Date
            );

            // Columns are unqualified from here on, which is unambiguous because only the header
            // table is in FROM.
            if (!string.IsNullOrEmpty(interfaceTypeCode))
                sb.Append(" AND ", sb.AsIdentifier(TordeniaSboFields.InterfaceTypeCode), " = ", sb.AsString(interfaceTypeCode));

            if (!string.IsNullOrEmpty(interfaceMonitorStatus))
                sb.Append(" AND ", sb.AsIdentifier(TordeniaSboFields.InterfaceStatus), " = ", sb.AsString(interfaceMonitorStatus));

            // A filter made only of whitespace is ignored. Otherwise the text is wrapped in % for
            // a contains match, and an entry qualifies if its file name matches, its linked
            // document number equals the text read as a number, or any of its lines has a matching
            // message. The parenthesis opened here is closed by the last one in the subquery
            // fragment, which keeps the OR alternatives grouped under the AND.
            if (!StringHelper.IsNullOrEmptyOrWhitespace(Whitespace.All, textFilter))
            {
                string qb = sb.AsString("%" + textFilter + "%");

                sb.Append(" AND ( ", sb.AsIdentifier(TordeniaSboFields.FileName), " LIKE ", qb);

                // When the conversion yields 0, as for the text "0", no LinkedDocEntry test is
                // added, so the search can never match a linked entry of 0.
                int docEntry = SystemInt32Convertor.ObjectToInt(textFilter, 0, 0);
                if (docEntry != 0)
                    sb.Append(" OR ", sb.AsIdentifier(TordeniaSboFields.LinkedDocEntry), " = ", docEntry);

                // Inside the subquery, the unqualified DocEntry and Message refer to the line
                // table, whose DocEntry links each line to its header.
                sb.Append(" OR ", sb.AsIdentifier(TordeniaSboFields.DocEntry), " IN ( ",
                                " SELECT ", sb.AsIdentifier(TordeniaSboFields.DocEntry),
                                " FROM ", sb.AsIdentifier(TordeniaSboTables.TORDENIA_IMLI),
                                " WHERE ", sb.AsIdentifier(TordeniaSboFields.Message), 
                                " LIKE ", qb,
                                " ) )"
                );
            }

            // Newest entries come first. Entries with equal CreateDateTime have no further sort
            // key.
            sb.Append(@"
 ORDER BY ", sb.AsIdentifier(TordeniaSboFields.CreateDateTime), @" DESC"
            );

            return sb.ToString();
        }

        /// <summary>
        /// Returns the lines of one monitor header, selected by DocEntry. Sorting by CreateDateTime
        /// and then InternalKey gives lines with equal timestamps a fixed order.
        /// </summary>
        internal static string GetQueryGetAllInterfaceMonitorLine(int docEntry, CultureInfo cultureInfo)
        {
            var sb = new StringBuilder(254);

            sb.Append("SELECT ");
            sb.AddTableColumnName("TORDENIA_IMLI", "DocEntry");
            sb.Append(", ");
            sb.AddTableColumnName("TORDENIA_IMLI", "CreateDateTime");
            sb.Append(", ");
            sb.AddTableColumnName("TORDENIA_IMLI", "ProcessType");
            sb.Append(", ");
            sb.AddTableColumnName("TORDENIA_IMLI", "Message");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_IMLI"));
            sb.Append(" WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
            sb.Append(" ORDER BY ");
            sb.Append(SqlCommandHelper.EscapeColumnName("CreateDateTime"));
            sb.Append(" , ");
            sb.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));

            return sb.ToString();
        }

        /// <summary>
        /// Returns production orders with status P or R that are either on the given production
        /// line or on no known line, with item, planned quantity and a combined state text.
        /// specificProdOrderDocEntry and itemGroups narrow the result further when given.
        /// </summary>
        internal static string GetQueryGetNonClosedProdOrders(string productionLineCode, int? specificProdOrderDocEntry, IList<int> itemGroups, CultureInfo cultInfo, DbTool dbTool)
        {
            // Text is appended to a DbQueryBuilder, but most fragments are escaped with
            // SqlCommandHelper rather than with the builder's own identifier methods.
            DbQueryBuilder sb = dbTool.GetQueryBuilder();

            sb.Append("SELECT ");
            sb.AddTableColumnNameWithAs("TORDENIA_OSPL", "Name", "ProdLineName");
            sb.Append(",");
            sb.AddTableColumnNameWithAs("TORDENIA_OSPL", "Code", "ProdLineCode");
            sb.Append(",");
            sb.AddTableColumnNameWithAs("OWOR", "DocEntry", "ProdOrderDocEntry");
            sb.Append(",");
            sb.AddTableColumnNameWithAs("OWOR", "Type", "ProdOrderType");
            sb.Append(",");
            sb.AddTableColumnNameWithAs("OWOR", "DocNum", "ProdOrderDocNum");
            sb.Append(",");
            sb.AddTableColumnNameWithAs("OWOR", "DueDate", "DueDate");
            sb.Append(",");
            sb.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode", "ItemCode");
            sb.Append(",");
            sb.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemDescr");
            sb.Append(",");
            sb.AddTableColumnNameWithAs("OWOR", "PlannedQty", "QtyPlanned");
            sb.Append(",");
            sb.AddTableColumnNameWithAs("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom", "Uom");
            sb.Append(",");

            // Orders with status P in U_TORDENIA_PRST report the base order status; all others report
            // the production status, each prefixed with a namespace-like label so the text can be
            // resolved as an enumeration value.
            sb.AppendFormat(" CASE {0}.{1}", SqlCommandHelper.EscapeTableName("OWOR"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_PRST"))
                .Flags(QBF.Push | QBF.Translate);
            // Example: an order with U_TORDENIA_PRST P and Status R yields
            // 'SboProductionOrderStatus.R', and one with U_TORDENIA_PRST X yields
            // 'TordeniaProductionStatus.X'. The Flags Push before the CASE and the Pop after it
            // bracket only this fragment, so any setting pushed there, such as QBF.Translate, ends
            // with the Pop and the two calls must stay paired.
            sb.AppendFormat(" WHEN {0} THEN 'SboProductionOrderStatus.' || {1}.{2}", SqlCommandHelper.FormatAndEscapeColumnValue("P", cultInfo), SqlCommandHelper.EscapeTableName("OWOR"), SqlCommandHelper.EscapeColumnName("Status"));
            sb.AppendFormat(" ELSE 'TordeniaProductionStatus.' || {0}.{1} END AS {2}", SqlCommandHelper.EscapeTableName("OWOR"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_PRST"), SqlCommandHelper.EscapeColumnName("ProdOrderState"))
                .Flags(QBF.Pop);

            // The managed-items table is inner-joined, so orders for items not in it are dropped;
            // the production line is left-joined, so orders without a matching line remain. The
            // Flags Push at the end of this chain opens the bracket for the WHERE fragment, and
            // the Pop after that fragment closes it.
            sb.AppendFormat(" FROM {0}", SqlCommandHelper.EscapeTableName("OWOR"))
               .AppendFormat(" INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")).Append(sb.WITH_NOLOCK)
               .AppendFormat(" ON {0}.{1} = {2}.{3}", SqlCommandHelper.EscapeTableName("OWOR"), SqlCommandHelper.EscapeColumnName("ItemCode"), SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"), SqlCommandHelper.EscapeColumnName("ItemCode"))
                .AppendFormat(" LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"))
                .AppendFormat(" ON {0}.{1} = {2}.{3}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"), SqlCommandHelper.EscapeColumnName("Code"), SqlCommandHelper.EscapeTableName("OWOR"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_PLCD")).Flags(QBF.Push | QBF.Translate);

            // Example with productionLineCode L1: an order on L1 passes; an order on L2 compares
            // L2 = L1 and is dropped; an order whose U_TORDENIA_PLCD matches no line gets
            // IFNULL(NULL, L1) = L1 and passes.
            sb.AppendFormat(" WHERE IFNULL({0}.{1}, {2}) = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"), SqlCommandHelper.EscapeColumnName("Code"), SqlCommandHelper.FormatAndEscapeColumnValue(productionLineCode, cultInfo)).Flags(QBF.Pop);
            // Only orders with status P or R pass; every other status is excluded.
            sb.AppendFormat(" AND {0}.{1} IN ( {2}, {3} )", SqlCommandHelper.EscapeTableName("OWOR"), SqlCommandHelper.EscapeColumnName("Status"), SqlCommandHelper.FormatAndEscapeColumnValue("P", cultInfo), SqlCommandHelper.FormatAndEscapeColumnValue("R", cultInfo));

            // A specific DocEntry limits the result to that order, which must still meet the line
            // and status conditions to appear.
            if (specificProdOrderDocEntry.HasValue)
            {
                sb.AppendFormat(" AND {0}.{1} = {2}", SqlCommandHelper.EscapeTableName("OWOR"), SqlCommandHelper.EscapeColumnName("DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(specificProdOrderDocEntry.Value, cultInfo));
            }

            // Item groups are matched on the managed-items table's ItmsGrpCod; a null or empty
            // list applies no group filter.
            if (itemGroups != null && itemGroups.Count > 0)
            {
                sb.AppendFormat(" AND {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItmsGrpCod"), SqlCommandHelper.FormatAndEscapeColumnValue(itemGroups, cultInfo));
            }

            // Sorting is by production line name only, so the order of several orders on one line
            // is left to the database.
            sb.AppendFormat(" ORDER BY {0}.{1}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"), SqlCommandHelper.EscapeColumnName("Name"));

            return sb.ToString();
        }
    }
}
