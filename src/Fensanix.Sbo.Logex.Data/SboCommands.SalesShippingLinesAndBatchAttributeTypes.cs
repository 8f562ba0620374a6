/*
 * Builds SQL command text for shipping lines against sales documents, pick lists, a business
 * partner validity filter and batch attribute types and values. Most methods take a DbTool, get a
 * DbQueryBuilder from it, and append escaped table and column names and formatted literal values.
 * Those methods return the finished text, and the caller runs it.
 * GetFrozenBusinessPartnerFilterSQLWherePart instead appends a condition to a builder the caller
 * already holds. Some methods write different SQL for SAP HANA and for other servers, and the
 * _MSSQL close script uses T-SQL variables, so it fits only SQL Server.
 */
namespace Fensanix.Sbo.Logex.Data {
    using Fensanix.Foundation;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data.DbClient;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Data.SqlClient;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    [SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling" )]
    public static partial class SboCommands {
        #region Shipping to Sales Documents

        /// <summary>
        /// Gets the query open TORDENIA sales shipping line.
        /// </summary>
        /// <param name="docEntry">The TORDENIA sales shipping document.</param>
        /// <param name="lineNumber">The TORDENIA sales shipping line number.</param>
        /// <param name="cultureInfo">The <see cref="CultureInfo"/> to use when formatting values for the command.</param>
        /// <param name="dbTool">The <see cref="DbTool"/> to use.</param>
        /// <returns>A query string which checks whether the line is closed or not</returns>
        public static string GetQueryOpenTordeniaSalesShippingLine( int docEntry, int lineNumber, CultureInfo cultureInfo, DbTool dbTool ) {
            // Selects the TORDENIA_SSHL row with this docEntry and lineNumber only while its
            // LineStatus is not 'C'. An empty result means the line is closed or does not exist.
            // For example, docEntry 12 and lineNumber 3 give a WHERE clause on DocEntry 12,
            // LineNum 3 and LineStatus not equal to 'C'.
            DbQueryBuilder sqlBuilder = dbTool.GetQueryBuilder();
            sqlBuilder.AppendFormat( "SELECT * FROM {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_SSHL" ) );
            sqlBuilder.Append( " WHERE " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_SSHL", "DocEntry" );
            sqlBuilder.AppendFormat( "={0}", SqlCommandHelper.FormatAndEscapeColumnValue( docEntry, cultureInfo ) );
            sqlBuilder.Append( " AND " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_SSHL", "LineNum" );
            sqlBuilder.AppendFormat( "={0}", SqlCommandHelper.FormatAndEscapeColumnValue( lineNumber, cultureInfo ) );
            sqlBuilder.Append( " AND " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_SSHL", "LineStatus" );
            // Any status other than 'C' counts as open. Under SQL comparison rules, a NULL
            // LineStatus makes the test unknown, so such a row is not returned.
            sqlBuilder.AppendFormat( "<>{0}", SqlCommandHelper.FormatAndEscapeColumnValue( "C", cultureInfo ) );

            return sqlBuilder.ToString();
        }

        /// <summary>
        /// Closes all lines of a shipping document
        /// </summary>
        /// <param name="docEntry">The document to be closed.</param>
        /// <param name="cultureInfo">The <see cref="CultureInfo"/> to use when formatting values for the command.</param>
        /// <param name="dbTool">The <see cref="DbTool"/> to use.</param>
        /// <returns>A query string which closes the shipping document and all lines belonging to it.</returns>
        public static string GetCloseTordeniaSalesShippingLines_MSSQL( int docEntry, CultureInfo cultureInfo, DbTool dbTool ) {
            // Emits one T-SQL batch with two UPDATEs and a final SELECT. After each UPDATE,
            // @@ROWCOUNT is added to @ra, so the batch returns the total number of header and line
            // rows it changed. For example, a header with four lines returns 5, and a docEntry
            // that matches nothing returns 0. All lines of the document are closed, whatever their
            // current status.
            DbQueryBuilder sqlBuilder = dbTool.GetQueryBuilder();

            // A declared T-SQL variable starts as NULL, and NULL plus a count stays NULL. @ra is
            // therefore set to 0 before the first addition.
            sqlBuilder.Append( "DECLARE @ra INT; SET @ra=0;\r\n" );

            sqlBuilder.AppendFormat( "UPDATE {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_SSHH" ) );
            sqlBuilder.Append( " SET " );
            // Closes the header by setting DocStatus to 'C'. The same statement raises the row's
            // Version by one, so each close counts as a change to the header.
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_SSHH", "DocStatus" );
            sqlBuilder.AppendFormat( "={0},", SqlCommandHelper.FormatAndEscapeColumnValue( "C", cultureInfo ) );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_SSHH", "Version" );
            sqlBuilder.Append( "=" );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_SSHH", "Version" );
            sqlBuilder.AppendFormat( "+1" );
            sqlBuilder.Append( " WHERE " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_SSHH", "DocEntry" );
            sqlBuilder.AppendFormat( "={0}", SqlCommandHelper.FormatAndEscapeColumnValue( docEntry, cultureInfo ) );

            // @@ROWCOUNT holds only the count of the statement just before it. It must be read
            // here, before the line UPDATE runs, or the header count is lost.
            sqlBuilder.Append( "; SET @ra=@ra+@@ROWCOUNT;\r\n" );

            sqlBuilder.AppendFormat( "UPDATE {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_SSHL" ) );
            sqlBuilder.Append( " SET " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_SSHL", "LineStatus" );
            sqlBuilder.AppendFormat( "={0},", SqlCommandHelper.FormatAndEscapeColumnValue( "C", cultureInfo ) );
            // OpenQty is set to the literal 0.
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_SSHL", "OpenQty" );
            sqlBuilder.Append( "= 0," );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_SSHL", "OpenQtyUom2" );
            // OpenQtyUom2 is set to itself minus itself. A value such as 7.5 becomes 0, but a NULL
            // stays NULL, because NULL minus NULL is NULL. This differs from OpenQty, which always
            // becomes 0.
            sqlBuilder.AppendFormat( "= {0} - {0},", SqlCommandHelper.EscapeTableColumnName( "TORDENIA_SSHL", "OpenQtyUom2" ) );
            // Each closed line also has its Version raised by one, the same as the header.
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_SSHL", "Version" );
            sqlBuilder.Append( "=" );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_SSHL", "Version" );
            sqlBuilder.AppendFormat( "+1" );
            sqlBuilder.Append( " WHERE " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_SSHL", "DocEntry" );
            sqlBuilder.AppendFormat( "={0}", SqlCommandHelper.FormatAndEscapeColumnValue( docEntry, cultureInfo ) );

            sqlBuilder.Append( "; SET @ra=@ra+@@ROWCOUNT;\r\n" );
            // The last statement returns a single row and column that holds the summed count.
            sqlBuilder.Append( "SELECT @ra;" );

            return sqlBuilder.ToString();
        }

        #endregion

        #region Pick lists

        /// <summary>
        /// Returns barcode rows from OBCD for the given items. Only items present in
        /// TORDENIA_OITM_MANAGED_BY_TORDENIA are included, and only barcodes whose UomEntry equals
        /// that item's IUoMEntry.
        /// </summary>
        internal static string GetItemBarcodesForInventoryUom( IList<string> itemCodes, DbTool dbTool ) {
            DbQueryBuilder sqlBuilder = dbTool.GetQueryBuilder();
            sqlBuilder.Append( "SELECT " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "OBCD", "BcdCode" );
            sqlBuilder.Append( ", " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "OBCD", "ItemCode" );
            sqlBuilder.Append( ", " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "OBCD", "BcdEntry" );
            sqlBuilder.Append( ", " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "OBCD", "BcdName" );
            sqlBuilder.Append( ", " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "OBCD", "UomEntry" );
            sqlBuilder.Append( "\r\n FROM " );
            sqlBuilder.Append( SqlCommandHelper.EscapeTableName( "OBCD" ) );
            sqlBuilder.Append( sqlBuilder.WITH_NOLOCK );
            sqlBuilder.Append( "\r\n INNER JOIN " );
            sqlBuilder.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_OITM_MANAGED_BY_TORDENIA" ) );
            sqlBuilder.Append( sqlBuilder.WITH_NOLOCK );
            sqlBuilder.Append( " ON " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode" );
            sqlBuilder.Append( " = " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "OBCD", "ItemCode" );
            // IFNULL maps a NULL IUoMEntry to -1. For such an item, only barcodes with UomEntry -1
            // match, and usually none do, so the item yields no rows.
            sqlBuilder.AppendFormat( " AND {0} ( {1}, -1 ) ", sqlBuilder.IFNULL, SqlCommandHelper.EscapeTableColumnName( "TORDENIA_OITM_MANAGED_BY_TORDENIA", "IUoMEntry" ) );
            sqlBuilder.Append( " = " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "OBCD", "UomEntry" );
            sqlBuilder.Append( "\r\n WHERE " );
            sqlBuilder.Append( sqlBuilder.AsIdentifier( "OBCD", "ItemCode" ) );
            // IN is a membership test, so a code that appears twice in itemCodes does not
            // duplicate rows. An item with several barcodes in the inventory unit still yields one
            // row per barcode.
            sqlBuilder.Append( $" IN ( { sqlBuilder.AsOwnType( itemCodes ) } )" );

            return sqlBuilder.ToString();
        }

        /// <summary>
        /// Returns ZoneTypeCode and ItemCode pairs from TORDENIA_ITZT for the listed items. An item
        /// with several zone types yields one row per type, and an item with none yields no row.
        /// </summary>
        internal static string GetZoneTypesForItems( IList<string> itemCodes, DbTool dbTool ) {
            DbQueryBuilder sqlBuilder = dbTool.GetQueryBuilder();
            sqlBuilder.Append( "SELECT " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_ITZT", "ZoneTypeCode" );
            sqlBuilder.Append( ", " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_ITZT", "ItemCode" );
            sqlBuilder.Append( "\r\n FROM " );
            sqlBuilder.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_ITZT" ) );
            sqlBuilder.Append( sqlBuilder.WITH_NOLOCK );
            sqlBuilder.Append( "\r\n WHERE " );
            sqlBuilder.Append( sqlBuilder.AsIdentifier( "TORDENIA_ITZT", "ItemCode" ) );
            // The item list is written by the builder's AsOwnType inside the IN parentheses.
            sqlBuilder.Append( $" IN ( { sqlBuilder.AsOwnType( itemCodes ) } )" );

            return sqlBuilder.ToString();
        }

        /// <summary>
        /// Returns open lines with PickListLineStatus 'K' on the given pick lists whose items have
        /// InvntItem 'N' and which have no TORDENIA_DLPL row yet.
        /// </summary>
        internal static string GetPickListLinesNotLoadedForNonInventoryItems( IList<Int32> pickListDocEntries, DbTool dbTool ) {
            DbQueryBuilder sqlBuilder = dbTool.GetQueryBuilder();
            sqlBuilder.Append( "SELECT " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_PLLI", "DocEntry" );
            sqlBuilder.Append( ", " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_PLLI", "LineNum" );
            sqlBuilder.Append( ", " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_PLLI", "QtyPacked" );
            sqlBuilder.Append( ", " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_PLLI", "QuantityPerUom" );
            sqlBuilder.Append( ", " );
            // The fifth part of the select list comes from SboRecordsetHelper for QtyPackedUom2
            // rather than from a plain column name. The result's shape from this point on follows
            // that helper.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull( sqlBuilder, "TORDENIA_PLLI", "QtyPackedUom2", "QtyPackedUom2" );
            sqlBuilder.Append( "\r\n FROM " );
            sqlBuilder.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_PLLI" ) );
            sqlBuilder.Append( sqlBuilder.WITH_NOLOCK );
            // The inner join keeps only lines whose item is in TORDENIA_OITM_MANAGED_BY_TORDENIA.
            // It also supplies the InvntItem column that is tested at the end.
            sqlBuilder.Append( "\r\n INNER JOIN " );
            sqlBuilder.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_OITM_MANAGED_BY_TORDENIA" ) );
            sqlBuilder.Append( sqlBuilder.WITH_NOLOCK );
            sqlBuilder.Append( " ON " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode" );
            sqlBuilder.Append( " = " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_PLLI", "ItemCode" );
            // This LEFT JOIN works together with the InternalKey IS NULL test below. Together they
            // keep only pick list lines that have no matching TORDENIA_DLPL row. Turning it into an
            // INNER JOIN would invert the result.
            sqlBuilder.Append( "\r\n LEFT JOIN " );
            sqlBuilder.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_DLPL" ) );
            sqlBuilder.Append( " ON " );
            // The join matches on both DocEntry and LineNum. Matching on only one of them would
            // pair a line with TORDENIA_DLPL rows of other lines and hide lines that have no row
            // of their own.
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_DLPL", "PickListLineDocEntry" );
            sqlBuilder.Append( " = " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_PLLI", "DocEntry" );
            sqlBuilder.Append( " AND " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_DLPL", "PickListLineLineNum" );
            sqlBuilder.Append( " = " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_PLLI", "LineNum" );
            sqlBuilder.Append( "\r\n WHERE " );
            sqlBuilder.Append( sqlBuilder.AsIdentifier( "TORDENIA_PLLI", "DocEntry" ) );
            sqlBuilder.Append( $" IN ( { sqlBuilder.AsOwnType( pickListDocEntries ) } )" );
            sqlBuilder.Append( "\r\n AND " );
            sqlBuilder.Append( sqlBuilder.AsIdentifier( "TORDENIA_DLPL", "InternalKey" ) );
            sqlBuilder.Append( " IS NULL " );
            sqlBuilder.Append( "\r\n AND " );
            sqlBuilder.Append( sqlBuilder.AsIdentifier( "TORDENIA_PLLI", "LineStatus" ) );
            sqlBuilder.Append( " = " );
            // LineStatus 'O' and PickListLineStatus 'K' are both required, so a line that is open
            // but has another pick status is not returned.
            sqlBuilder.Append( sqlBuilder.AsOwnType( "O" ) );
            sqlBuilder.Append( "\r\n AND " );
            sqlBuilder.Append( sqlBuilder.AsIdentifier( "TORDENIA_PLLI", "PickListLineStatus" ) );
            sqlBuilder.Append( " = " );
            sqlBuilder.Append( sqlBuilder.AsOwnType( 'K' ) );
            sqlBuilder.Append( "\r\n AND " );
            // InvntItem is read from the managed-item row joined above, not from the pick list
            // line.
            sqlBuilder.Append( sqlBuilder.AsIdentifier( "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem" ) );
            sqlBuilder.Append( " = " );
            sqlBuilder.Append( sqlBuilder.AsOwnType( "N" ) );

            return sqlBuilder.ToString();
        }

        /// <summary>
        /// On SAP HANA the query reads the user codes from TMP_GGIX.Info2. That table must exist
        /// and hold a row for the pick list in the same session before this runs, or the join
        /// returns nothing. On other servers the user codes come from the function
        /// dbo.TORDENIA_FN_GetAllUsersLockingPickList.
        /// </summary>
        public static string GetUsersLockingPickList( Int32 pickListDocEntry, DbTool dbTool ) {
            DbQueryBuilder sqlBuilder = dbTool.GetQueryBuilder();
            // Clear empties the builder before the first append, so the returned text begins with
            // this SELECT.
            sqlBuilder.Clear();

            string tempTable = null;
            string query_RESULT = null;
            // tempTable and query_RESULT are set only for HANA. On other servers they stay null
            // and are never read, because every use of them sits inside a HANA branch.
            if (dbTool.DbServerType == DbServerType.HANA) {
                tempTable = "TMP_GGIX";
                query_RESULT = "Info2";
            }

            sqlBuilder.Append( "\r\n SELECT " );
            if (dbTool.DbServerType == DbServerType.HANA) {
                // Both branches name the result column USER_CODE, so readers see the same column
                // name on either server.
                sqlBuilder.Append( sqlBuilder.AsIdentifierWithAlias( tempTable, query_RESULT, "USER_CODE" ) );
            } else {
                sqlBuilder.Append( sqlBuilder.AsIdentifier( "dbo" ) );
                sqlBuilder.Append( "." );
                sqlBuilder.Append( sqlBuilder.AsIdentifier( "TORDENIA_FN_GetAllUsersLockingPickList" ) );
                sqlBuilder.Append( "(" );
                SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_PLHE", "DocEntry" );
                // The function is called for the PLHE row's DocEntry with the literals ', ' and
                // 'N' as its other two arguments. These literals are formatted with the invariant
                // culture, so the caller's culture does not change them.
                sqlBuilder.AppendFormat( ", {0}, {1} ) AS {2}", SqlCommandHelper.FormatAndEscapeColumnValue( ", ", CultureInfo.InvariantCulture ), SqlCommandHelper.FormatAndEscapeColumnValue( "N", CultureInfo.InvariantCulture ), SqlCommandHelper.EscapeColumnName( "USER_CODE" ) );
            }
            sqlBuilder.Append( "\r\n FROM " );
            sqlBuilder.Append( sqlBuilder.AsIdentifier( "TORDENIA_PLHE" ) );
            if (dbTool.DbServerType == DbServerType.HANA) {
                sqlBuilder.Append( "\r\n INNER JOIN " );
                // The temp table is aliased to its own name so the qualified DocEntry reference in
                // the ON clause resolves.
                sqlBuilder.Append( sqlBuilder.AsIdentifierWithAlias( tempTable, tempTable ) );
                sqlBuilder.AppendFormat( " ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName( tempTable, "DocEntry" ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_PLHE", "DocEntry" ) );
            }
            sqlBuilder.Append( "\r\n WHERE " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_PLHE", "DocEntry" );
            sqlBuilder.Append( " = " );
            // Only the one pick list is selected. Its key is written by AsOwnType rather than by
            // the culture-based helper.
            sqlBuilder.Append( sqlBuilder.AsOwnType( pickListDocEntry ) );
            return sqlBuilder.ToString();
        }

        #endregion

        #region Projects

        /// <summary>
        /// Gets the WHERE part (instead of WHERE) of a filter for an SQL query that controls the validity of the business partners
        /// </summary>
        public static void GetFrozenBusinessPartnerFilterSQLWherePart( DbQueryBuilder qb, string operand ) {
            // qb is checked first. operand is not checked and is written exactly as given, for
            // example as AND after earlier conditions. The text then becomes two negated tests
            // joined by AND.
            Validate.IsNotNull( qb, "DbQueryBuilder" );

            // The first NOT drops partners with validFor 'Y' when now is before validFrom, or when
            // now is at or after validTo shifted by DateTimeAtOffset(1, …). A NULL validity date
            // sets no limit on that side. The second NOT drops partners with frozenFor 'Y' while
            // now lies in the frozen range. Here a NULL frozenFrom or frozenTo leaves that end
            // open, so frozenFor 'Y' with both dates NULL drops the partner at all times. With
            // validFor 'N', the first test keeps the partner whatever its dates are.
            qb.Append( "\r\n ",
                operand, " NOT ( ", qb.AsIdentifier( "OCRD", "validFor" ), " = ", qb.AsString( "Y" ), " AND ( ( ", qb.AsIdentifier( "OCRD", "validFrom" ), " IS NOT NULL", " AND ", qb.DateTimeCurrent(), " < ", qb.AsIdentifier( "OCRD", "validFrom" ), " ) OR ( ", qb.AsIdentifier( "OCRD", "validTo" ), " IS NOT NULL", " AND ", qb.DateTimeCurrent(), " >= ", qb.DateTimeAtOffset( 1, qb.AsIdentifier( "OCRD", "validTo" ) ), " ) ) )",
                " AND NOT ( ", qb.AsIdentifier( "OCRD", "frozenFor" ), " = ", qb.AsString( "Y" ), " AND ( ", qb.AsIdentifier( "OCRD", "frozenFrom" ), " IS NULL", " OR ", qb.DateTimeCurrent(), " >= ", qb.AsIdentifier( "OCRD", "frozenFrom" ), " ) AND ( ", qb.AsIdentifier( "OCRD", "frozenTo" ), " IS NULL", " OR ", qb.DateTimeCurrent(), " < ", qb.DateTimeAtOffset( 1, qb.AsIdentifier( "OCRD", "frozenTo" ) ), " )", " )" );
        }

        #endregion

        #region Attribute Hierarchy

        /// <summary>
        /// Reads the attribute rows in TORDENIA_ITBA of every TORDENIA_ITRI record with the same
        /// itemCode and batchNumber, except the record keyed ignoreItri. Each column is aliased to
        /// its own name so readers can use plain names.
        /// </summary>
        public static string GetBatchAttributesItriForLinkedBatch( string itemCode, string batchNumber, int ignoreItri, TordeniaDictionary<string, ItemTransactionalBatchAttributeInfo> listOfBatchAttributes, DbTool dbTool ) {
            DbQueryBuilder sqlBuilder = dbTool.GetQueryBuilder();
            sqlBuilder.Clear();
            sqlBuilder.Append( "\r\n SELECT " );
            SqlCommandHelper.AddTableColumnNameWithAs( sqlBuilder, "TORDENIA_ITBA", "BatchAttributeCode", "BatchAttributeCode" );
            sqlBuilder.Append( ", " );
            SqlCommandHelper.AddTableColumnNameWithAs( sqlBuilder, "TORDENIA_ITBA", "AttributeValue", "AttributeValue" );
            sqlBuilder.Append( ", " );
            SqlCommandHelper.AddTableColumnNameWithAs( sqlBuilder, "TORDENIA_ITBA", "InternalKey", "InternalKey" );
            sqlBuilder.Append( ", " );
            SqlCommandHelper.AddTableColumnNameWithAs( sqlBuilder, "TORDENIA_ITBA", "ItriKey", "ItriKey" );
            sqlBuilder.Append( "\r\n FROM " );
            sqlBuilder.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_ITBA" ) );
            sqlBuilder.Append( "\r\n INNER JOIN " );
            sqlBuilder.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_ITRI" ) );
            sqlBuilder.Append( " ON " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_ITRI", "InternalKey" );
            sqlBuilder.Append( " = " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_ITBA", "ItriKey" );
            sqlBuilder.Append( "\r\n WHERE " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_ITRI", "ItemCode" );
            sqlBuilder.Append( " = " );
            sqlBuilder.Append( SqlCommandHelper.FormatAndEscapeColumnValue( itemCode, CultureInfo.InvariantCulture ) );
            sqlBuilder.Append( "\r\n AND " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_ITRI", "BatchNumber" );
            sqlBuilder.Append( " = " );
            sqlBuilder.Append( SqlCommandHelper.FormatAndEscapeColumnValue( batchNumber, CultureInfo.InvariantCulture ) );
            sqlBuilder.Append( "\r\n AND " );
            SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_ITRI", "InternalKey" );
            sqlBuilder.Append( " <> " );
            // Only the record whose InternalKey equals ignoreItri is left out. A key that matches
            // no record leaves every record in the result.
            sqlBuilder.Append( SqlCommandHelper.FormatAndEscapeColumnValue( ignoreItri, CultureInfo.InvariantCulture ) );
            // Only the dictionary's keys are used as attribute codes, and its values are not read.
            // A null or empty dictionary adds no code filter, so all attributes of the other
            // records are returned.
            if (listOfBatchAttributes != null && listOfBatchAttributes.Count > 0) {
                sqlBuilder.Append( "\r\n AND " );
                SqlCommandHelper.AddTableColumnName( sqlBuilder, "TORDENIA_ITBA", "BatchAttributeCode" );
                sqlBuilder.Append( " IN ( " );
                // The delimiter stays empty for the first key and becomes ', ' afterwards. For
                // example, the keys A and B give IN ( 'A', 'B' ), in the dictionary's enumeration
                // order.
                string delimiter = "";
                foreach (string batchAttributeType in listOfBatchAttributes.Keys) {
                    sqlBuilder.Append( delimiter );
                    sqlBuilder.Append( SqlCommandHelper.FormatAndEscapeColumnValue( batchAttributeType, CultureInfo.InvariantCulture ) );
                    delimiter = ", ";
                }
                sqlBuilder.Append( " ) " );
            }

            return sqlBuilder.ToString();
        }

        /// <summary>
        /// Wraps a single code in a one-item list. A null itemCode gives a null list, so the query
        /// has no item filter.
        /// </summary>
        public static string GetQueryGetAllBatchAttributeTypes( string itemCode, DbTool dbTool ) {
            List<string> list = null;
            if (null != itemCode) {
                list = new List<string>() { itemCode };
            }
            return SboCommands.GetQueryGetAllBatchAttributeTypes( list, dbTool );
        }

        public static string GetQueryGetAllBatchAttributeTypes( IList<string> itemCodes, DbTool dbTool ) {
            // Reads the batch attribute types from @TORDENIA_BATT. When item codes are given, the
            // inner join keeps only the types linked to at least one of those items, with one row
            // per linked item.
            DbQueryBuilder qb = dbTool.GetQueryBuilder();

            qb.Append( "SELECT " );
            SqlCommandHelper.AddTableColumnName( qb, "@TORDENIA_BATT", "Code" );
            qb.Append( ", " );
            SqlCommandHelper.AddTableColumnName( qb, "@TORDENIA_BATT", "Name" );
            qb.Append( ", " );
            SqlCommandHelper.AddTableColumnName( qb, "@TORDENIA_BATT", "U_TranslationKey" );
            qb.Append( ", " );
            SqlCommandHelper.AddTableColumnName( qb, "@TORDENIA_BATT", "U_Convertor" );
            // The ItemCode column and the TORDENIA_IBAT join are added together under the same
            // condition. The result therefore has four columns without item codes and five with
            // them, and readers must expect either shape. A null or empty list both mean no item
            // filter.
            if (null != itemCodes && itemCodes.Count > 0) {
                qb.Append( ", " );
                SqlCommandHelper.AddTableColumnName( qb, "TORDENIA_IBAT", "ItemCode" );
            }
            qb.Append( " FROM " );
            qb.Append( SqlCommandHelper.EscapeTableName( "@TORDENIA_BATT" ) );
            if (null != itemCodes && itemCodes.Count > 0) {
                qb.Append( " INNER JOIN " );
                qb.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_IBAT" ) );
                qb.Append( " ON " );
                SqlCommandHelper.AddTableColumnName( qb, "@TORDENIA_BATT", "Code" );
                qb.Append( " = " );
                SqlCommandHelper.AddTableColumnName( qb, "TORDENIA_IBAT", "BatchAttributeCode" );
                qb.Append( " AND " );
                SqlCommandHelper.AddTableColumnName( qb, "TORDENIA_IBAT", "ItemCode" );
                qb.Append( " IN ( " );
                // The whole list is passed to FormatAndEscapeColumnValue, which writes the IN
                // contents. The culture comes from dbTool.CultureInfo, not from a parameter.
                qb.Append( SqlCommandHelper.FormatAndEscapeColumnValue( itemCodes, dbTool.CultureInfo ) );
                qb.Append( " ) " );
            }
            qb.Append( " ORDER BY " );
            // The rows are ordered by U_Sequence in both result shapes. SQL does not define the
            // order of rows that share the same sequence value.
            SqlCommandHelper.AddTableColumnName( qb, "@TORDENIA_BATT", "U_Sequence" );

            return qb.ToString();
        }

        /// <summary>
        /// Unlike GetQueryGetAllBatchAttributeTypes, this always joins TORDENIA_IBAT and always returns
        /// ItemCode as the third column, between Name and U_TranslationKey. A type that is linked
        /// to several of the given items appears once per item.
        /// </summary>
        public static string GetQueryGetAllItemBatchAttributeTypes( Collection<string> itemCodes, DbTool dbTool ) {
            DbQueryBuilder qb = dbTool.GetQueryBuilder();

            qb.Append( "SELECT " );
            SqlCommandHelper.AddTableColumnName( qb, "@TORDENIA_BATT", "Code" );
            qb.Append( ", " );
            SqlCommandHelper.AddTableColumnName( qb, "@TORDENIA_BATT", "Name" );
            qb.Append( ", " );
            SqlCommandHelper.AddTableColumnName( qb, "TORDENIA_IBAT", "ItemCode" );
            qb.Append( ", " );
            SqlCommandHelper.AddTableColumnName( qb, "@TORDENIA_BATT", "U_TranslationKey" );
            qb.Append( ", " );
            SqlCommandHelper.AddTableColumnName( qb, "@TORDENIA_BATT", "U_Convertor" );

            qb.Append( " FROM " );
            qb.Append( SqlCommandHelper.EscapeTableName( "@TORDENIA_BATT" ) );
            qb.Append( " INNER JOIN " );
            qb.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_IBAT" ) );
            qb.Append( " ON " );
            SqlCommandHelper.AddTableColumnName( qb, "@TORDENIA_BATT", "Code" );
            qb.Append( " = " );
            SqlCommandHelper.AddTableColumnName( qb, "TORDENIA_IBAT", "BatchAttributeCode" );
            qb.Append( " AND " );
            // The item condition sits in the ON clause of an inner join, so it filters rows the
            // same way a WHERE condition would.
            SqlCommandHelper.AddTableColumnName( qb, "TORDENIA_IBAT", "ItemCode" );
            qb.Append( " IN ( " );
            qb.Append( SqlCommandHelper.FormatAndEscapeColumnValue( itemCodes, dbTool.CultureInfo ) );
            qb.Append( " ) " );

            qb.Append( " ORDER BY " );
            // The rows are sorted by U_Sequence, the same as in GetQueryGetAllBatchAttributeTypes.
            SqlCommandHelper.AddTableColumnName( qb, "@TORDENIA_BATT", "U_Sequence" );

            return qb.ToString();
        }

        /// <summary>
        /// Removes every TORDENIA_TAIK row that belongs to the base document identified by both objType
        /// and docEntry. Rows of other documents that share the same entry number but have a
        /// different type are kept.
        /// </summary>
        public static string DeleteAllTempAllowedItriKeys( int docEntry, string objType, DbTool dbTool ) {
            DbQueryBuilder sql = dbTool.GetQueryBuilder();
            sql.Append( "DELETE FROM " );
            sql.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_TAIK" ) );
            sql.Append( " WHERE " );
            SqlCommandHelper.AddTableColumnName( sql, "TORDENIA_TAIK", "BaseType" );
            sql.Append( " = " );
            // objType is compared as a formatted literal value against BaseType. If no row matches
            // both values, the DELETE removes nothing.
            sql.Append( SqlCommandHelper.FormatAndEscapeColumnValue( objType, dbTool.CultureInfo ) );
            sql.Append( " AND " );
            SqlCommandHelper.AddTableColumnName( sql, "TORDENIA_TAIK", "BaseEntry" );
            sql.Append( " = " );
            sql.Append( SqlCommandHelper.FormatAndEscapeColumnValue( docEntry, dbTool.CultureInfo ) );

            return sql.ToString();
        }

        #endregion
    }
}
