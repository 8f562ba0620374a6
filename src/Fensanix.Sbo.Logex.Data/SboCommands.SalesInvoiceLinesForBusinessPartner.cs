/*
 * Builds the SQL text that lists open, allocated sales invoice lines for one business partner and
 * one ship-to address, together with their batch allocations and related item, address, transport
 * and lookup data. The query is assembled step by step into a builder obtained from the supplied
 * DbTool, so dialect pieces such as the null-coalescing function, the lock hint and string
 * literals match the target server. The select part, the batch allocation join and the quantity
 * filter are produced by other SboCommands helpers, and all three are handed the same batch alias.
 * The file-scoped constant classes supply the table, column and status names used by the query.
 */
using Fensanix.Foundation.Data;
using System;
using SboDataCommon = Fensanix.Foundation.Data.SqlClient;
using DbClient = Fensanix.Foundation.Data.DbClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        #region Query
        /// <summary>
        /// Returns only the query text and does not run it. The card code and the ship-to address
        /// go into the SQL as literals through query.AsString, and dbTool also supplies the culture
        /// and the server type that pick the address comparison further down.
        /// </summary>
        internal static String GetQueryGetAllSalesInvoiceLinesForBusinessPartnerAndShipToAddress( String cardCode, String shipToAddress,
                                                                                                  DbClient.DbTool dbTool )
        {
            // The builder comes from dbTool, so IFNULL, WITH_NOLOCK and AsString render in the
            // dialect of the connected server.
            DbClient.DbQueryBuilder query = dbTool.GetQueryBuilder();

            // The select list refers to columns through the alias in
            // DbConstants.BATCH_TABLE_ALIAS. The allocation join and the quantity filter below
            // must use that same alias, or the generated SQL refers to a table that is not there.
            GetSelectPartForTordeniaSalesDocLinesWithNotLockedQuantityView( query, SboObjectTypes.SalesInvoice, DbConstants.BATCH_TABLE_ALIAS );
            query.Append( $"\r\n FROM {SboDataCommon.SqlCommandHelper.EscapeTableName( DbConstants.SapTableNames.INV1 )}" );
            query.Append( $" \r\n INNER JOIN {SboDataCommon.SqlCommandHelper.EscapeTableName( DbConstants.SapTableNames.OINV )}" );
            query.Append( " ON " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.INV1, DbConstants.SboTableColumnValues.DOC_ENTRY );
            query.Append( " = " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.OINV, DbConstants.SboTableColumnValues.DOC_ENTRY );
            // The builder's lock hint is appended to this joined table only, and every other table
            // keeps its default locking.
            query.Append( $"\r\n INNER JOIN {SboDataCommon.SqlCommandHelper.EscapeTableName( "TORDENIA_OITM_MANAGED_BY_TORDENIA" )}{query.WITH_NOLOCK}" );
            query.Append( " ON " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.INV1, DbConstants.SboColumnNames.ITEM_CODE );
            query.Append( " = " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", DbConstants.SboColumnNames.ITEM_CODE );
            query.Append( $"\r\n INNER JOIN {SboDataCommon.SqlCommandHelper.EscapeTableName( DbConstants.SapTableNames.OCRD )}" );
            query.Append( " ON " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.OINV, DbConstants.SboColumnNames.CARD_CODE );
            query.Append( " = " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.OCRD, DbConstants.SboColumnNames.CARD_CODE );
            // This is an inner join, so an invoice with no INV12 row drops out of the result
            // completely.
            query.Append( $" \r\n INNER JOIN {SboDataCommon.SqlCommandHelper.EscapeTableName( DbConstants.SapTableNames.INV12_SHIP_TO )}" );
            query.Append( " ON " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.INV1, DbConstants.SboTableColumnValues.DOC_ENTRY );
            query.Append( " = " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.INV12_SHIP_TO, DbConstants.SboTableColumnValues.DOC_ENTRY );
            // This left join matches the partner address row by card code, by the line's ship-to
            // code and by the shipping address type. Lines with no such address are still
            // returned, with nulls in those columns.
            query.Append( $" LEFT JOIN {SboDataCommon.SqlCommandHelper.EscapeTableName( "CRD1" )}" ); // sap table
            query.Append( " ON " );
            query.Append( SboDataCommon.SqlCommandHelper.EscapeTableColumnName( "CRD1", DbConstants.SboColumnNames.CARD_CODE ) ); // sap table intentionally not used in constants
            query.Append( " = " );
            query.Append( SboDataCommon.SqlCommandHelper.EscapeTableColumnName( DbConstants.SapTableNames.OINV, DbConstants.SboColumnNames.CARD_CODE ) );
            query.Append( " AND " );
            query.Append( SboDataCommon.SqlCommandHelper.EscapeTableColumnName( "CRD1", DbConstants.SboColumnNames.ADDRESS ) ); // sap table intentionally not used in constants
            query.Append( " = " );
            query.Append( SboDataCommon.SqlCommandHelper.EscapeTableColumnName( DbConstants.SapTableNames.INV1, DbConstants.SboColumnNames.SHIP_TO_CODE ) );
            query.Append( " AND " );
            query.Append( SboDataCommon.SqlCommandHelper.EscapeTableColumnName( "CRD1", DbConstants.SboColumnNames.ADRESS_TYPE ) ); // sap table intentionally not used in constants
            query.Append( " = " );
            query.Append( SboDataCommon.SqlCommandHelper.FormatAndEscapeColumnValue( SboConstants.AddressTypesSbo.SHIPPING_ADDRESS, dbTool.CultureInfo ) );
            // The helper returns the join clause for the allocation source under the batch alias.
            // Its ON conditions are appended next and tie an allocation to this line's document
            // entry, line number and object type. Because of the join, a line with several
            // allocated batches can come back as several rows.
            query.Append( GetAllocatedBatchJoinSelectPart( DbConstants.BATCH_TABLE_ALIAS, null, null, DbConstants.SapTableNames.INV1, dbTool.CultureInfo ) );
            query.AppendFormat( "\r\n ON {0} = {1}",
                                SboDataCommon.SqlCommandHelper.EscapeTableColumnName( DbConstants.BATCH_TABLE_ALIAS, "AllocatEnt" ),
                                SboDataCommon.SqlCommandHelper.EscapeTableColumnName( DbConstants.SapTableNames.INV1, DbConstants.SboTableColumnValues.DOC_ENTRY ) );
            query.AppendFormat( " AND {0} = {1}",
                                SboDataCommon.SqlCommandHelper.EscapeTableColumnName( DbConstants.BATCH_TABLE_ALIAS, "AllocateLn" ),
                                SboDataCommon.SqlCommandHelper.EscapeTableColumnName( DbConstants.SapTableNames.INV1, DbConstants.SboTableColumnValues.LINE_NUM ) );
            query.AppendFormat( " AND {0} = {1}",
                                SboDataCommon.SqlCommandHelper.EscapeTableColumnName( DbConstants.BATCH_TABLE_ALIAS, "AllocateTp" ),
                                SboDataCommon.SqlCommandHelper.EscapeTableColumnName( DbConstants.SapTableNames.INV1, DbConstants.SboTableColumnValues.OBJECT_TYPE ) );
            query.Append( $"\r\n LEFT JOIN {SboDataCommon.SqlCommandHelper.EscapeTableName( "TORDENIA_DOLL" )}" );
            query.Append( " ON " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, "TORDENIA_DOLL", DbConstants.SboTableColumnValues.DOC_ENTRY );
            query.Append( " = " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.INV1, DbConstants.SboTableColumnValues.DOC_ENTRY );
            query.Append( " AND " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, "TORDENIA_DOLL", DbConstants.SboTableColumnValues.LINE_NUM );
            query.Append( " = " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.INV1, DbConstants.SboTableColumnValues.LINE_NUM );
            query.Append( " AND " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, "TORDENIA_DOLL", DbConstants.SboTableColumnValues.OBJECT_TYPE );
            query.Append( " = " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.OINV, DbConstants.SboTableColumnValues.OBJECT_TYPE );
            // A row here with a null BatchNum matches any batch, because the left side then falls
            // back to the batch's DistNumber. For example, BatchNum NULL and DistNumber 'B7' gives
            // 'B7' = 'B7'. When the line has no allocated batch, the right side becomes '', so
            // only null or empty BatchNum rows match. Note that ObjType is compared against OINV
            // here, not against INV1.
            query.Append( " AND " + query.IFNULL + "(" );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, "TORDENIA_DOLL", DbConstants.SboColumnNames.BATCH_NUM );
            query.Append( " , " + query.IFNULL + "(" );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.BATCH_TABLE_ALIAS, DbConstants.SboColumnNames.DIST_NUMBER );
            query.Append( ",'') ) = " + query.IFNULL + "( " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.BATCH_TABLE_ALIAS, DbConstants.SboColumnNames.DIST_NUMBER );
            query.Append( ",'') " );
            query.AppendFormat( "\r\n LEFT JOIN {0}", SboDataCommon.SqlCommandHelper.EscapeTableName( "@TORDENIA_PLTY" ) );
            // The lookup code is taken from the invoice's own value first, then from the business
            // partner's value, and finally the literal 'S'. NULLIF makes empty strings count as
            // missing. For example, invoice '' and partner 'P2' gives 'P2', and both empty gives
            // 'S'.
            query.AppendFormat( " ON {0} = " + query.IFNULL + "( " + query.IFNULL + "( NULLIF( {1}, '' ), NULLIF( {2}, '' )), {3} )",
                                SboDataCommon.SqlCommandHelper.EscapeTableColumnName( "@TORDENIA_PLTY", DbConstants.SboTableColumnValues.CODE ),
                                SboDataCommon.SqlCommandHelper.EscapeTableColumnName( DbConstants.SapTableNames.OINV, "U_TORDENIA_PLTY" ),
                                SboDataCommon.SqlCommandHelper.EscapeTableColumnName( DbConstants.SapTableNames.OCRD, "U_TORDENIA_PLTY" ),
                                query.AsString( "S" ) );
            query.Append( $"\r\n LEFT JOIN {SboDataCommon.SqlCommandHelper.EscapeTableName( DbConstants.SapTableNames.OSHP )}" );
            query.Append( " ON " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.OSHP, "TrnspCode" );
            query.Append( " = " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.INV1, "TrnsCode" );

            // InvntItem and U_TORDENIA_NIOP are written without a table prefix, so the server
            // resolves them to whichever joined table has the column. If another joined table gets
            // a column with the same name, the reference becomes ambiguous. A line passes if it is
            // an inventory item, or if it has the flag set and a TreeType of 'N' or 'I'.
            query.Append( "\r\n WHERE ( " );
            query.Append( SboDataCommon.SqlCommandHelper.EscapeColumnName( "InvntItem" ) );
            query.Append( " = " );
            query.Append( query.AsString( SboConstants.BoYesNoEnumSbo.BO_YES_S ) );
            query.Append( " OR ( " );
            query.Append( SboDataCommon.SqlCommandHelper.EscapeColumnName( "U_TORDENIA_NIOP" ) );
            query.Append( " = " );
            query.Append( query.AsString( SboConstants.BoYesNoEnumSbo.BO_YES_S ) );
            query.Append( " AND " );
            query.Append( SboDataCommon.SqlCommandHelper.EscapeTableColumnName( DbConstants.SapTableNames.INV1, "TreeType" ) );
            query.Append( " IN ( " );
            query.Append( query.AsString( "N" ) );
            query.Append( ", " );
            query.Append( query.AsString( "I" ) );
            query.Append( " ) " );
            query.Append( " )) " );

            // only those that are fully or partially allocated
            query.Append( "  AND ( " );
            // The quantity expression comes from the helper and uses the same batch alias. Because
            // it is wrapped in parentheses and compared with > 0, lines whose computed quantity is
            // zero, negative or NULL are filtered out.
            GetQuantityPartForTordeniaSalesInvoiceLinesWithNotLockedQuantityView( query, DbConstants.BATCH_TABLE_ALIAS );
            query.Append( " ) > 0  " );

            query.Append( "AND ( " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.INV1, DbConstants.SboColumnNames.LINE_STATUS );
            // Both the line status and the document inventory status must be open, and isIns must
            // be 'Y'. The card code is matched exactly.
            query.Append( " = " + query.AsString( SboConstants.DocumentLineStatusSbo.OPEN ) + " ) AND ( " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.OINV, "InvntSttus" );
            query.Append( " = " + query.AsString( SboConstants.DocumentInventoryStatusSbo.OPEN ) + " ) AND ( " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.OINV, "isIns" );
            query.Append( " = " + query.AsString( SboConstants.BoYesNoEnumSbo.BO_YES_S ) + " ) AND ( " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.OINV, DbConstants.SboColumnNames.CARD_CODE );
            query.Append( " = " + query.AsString( cardCode ) + " ) AND ( " );
            // On MSSQL the ship-to address must equal the stored value character for character,
            // including any line breaks.
            if ( dbTool.DbServerType == DbClient.DbServerType.MSSQL )
            {
	            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.OINV, DbConstants.SboTableColumnValues.ADDRESS2 );
	            query.Append( " = " + query.AsString( shipToAddress ) );
            }
            else
            {
				//in HANA 'CHAR(10)' and 'CHAR(13)' throw 'invalid name' error
				query.AppendFormat( "REPLACE(REPLACE({0}, char(10), ''), char(13), '')", SboDataCommon.SqlCommandHelper.EscapeTableColumnName( DbConstants.SapTableNames.OINV, DbConstants.SboTableColumnValues.ADDRESS2 ) );
				query.Append( " = " );
				query.AppendFormat( "REPLACE(REPLACE({0}, char(10), ''), char(13), '')", query.AsString( shipToAddress ) );
            }
            // Rows are sorted by transport code, the invoice's raw U_TORDENIA_PLTY, two item
            // fields, due date, and then document entry and line number. The sort uses the invoice
            // column itself, not the code resolved with the partner and 'S' fallback in the join
            // above.
            query.Append( " ) ORDER BY " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.INV1, "TrnsCode" );
            query.Append( ", " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.OINV, "U_TORDENIA_PLTY" );
            query.Append( ", " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PITY" );
            query.Append( ", " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PTY2" );
            query.Append( ", " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.OINV, DbConstants.SboColumnNames.DUE_DATE );
            query.Append( ", " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.OINV, DbConstants.SboTableColumnValues.DOC_ENTRY );
            query.Append( ", " );
            SboDataCommon.SqlCommandHelper.AddTableColumnName( query, DbConstants.SapTableNames.INV1, DbConstants.SboTableColumnValues.LINE_NUM );

            // The builder's text is returned as it stands, without executing it or validating it
            // against the database.
            return query.ToString();
        }
        #endregion Query
    }

    // Names of the tables and columns the queries above are built from.
    file static class DbConstants
    {
        /// <summary>
        /// This alias must be the same in the select part, the allocation join, the ON conditions
        /// and the quantity expression, because each of them refers to the batch rows under it.
        /// </summary>
        public const string BATCH_TABLE_ALIAS = "BATCH";
        public static class SapTableNames
        {
            public const string INV1 = "INV1";
            /// <summary>
            /// The constant name and the table name differ. Queries use the value "INV12".
            /// </summary>
            public const string INV12_SHIP_TO = "INV12";
            public const string OCRD = "OCRD";
            public const string OINV = "OINV";
            public const string OSHP = "OSHP";
        }
        public static class SboColumnNames
        {
            public const string ADDRESS = "Address";
            public const string ADRESS_TYPE = "AdresType";
            public const string BATCH_NUM = "BatchNum";
            public const string CARD_CODE = "CardCode";
            public const string DIST_NUMBER = "DistNumber";
            public const string DUE_DATE = "DocDueDate";
            public const string ITEM_CODE = "ItemCode";
            public const string LINE_STATUS = "LineStatus";
            public const string SHIP_TO_CODE = "ShipToCode";
        }
        /// <summary>
        /// Despite the class name, these hold column names, and the query uses them exactly like
        /// the entries in SboColumnNames.
        /// </summary>
        public static class SboTableColumnValues
        {
            public const string ADDRESS2 = "Address2";
            public const string CODE = "Code";
            public const string DOC_ENTRY = "DocEntry";
            public const string LINE_NUM = "LineNum";
            public const string OBJECT_TYPE = "ObjType";
        }
    }
    /// <summary>
    /// File-scoped status and flag literals. Each is passed through query.AsString, or through
    /// FormatAndEscapeColumnValue for the address type, before it goes into the SQL.
    /// </summary>
    file static class SboConstants
    {
        public static class AddressTypesSbo
        {
            public const string SHIPPING_ADDRESS = "S";
        }
        public static class BoYesNoEnumSbo
        {
            public const string BO_YES_S = "Y";
        }
        /// <summary>
        /// Has the same letter as DocumentLineStatusSbo.OPEN, but it is compared against the
        /// document's InvntSttus column instead of the line status.
        /// </summary>
        public static class DocumentInventoryStatusSbo
        {
            public const string OPEN = "O";
        }
        public static class DocumentLineStatusSbo
        {
            public const string OPEN = "O";
        }
    }
}
