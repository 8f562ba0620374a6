/*
 * Produces the SQL that the add-on uses to read pick-list headers, serial numbers and
 * serial-number pools, document line numbers, batch best-before dates and open ASN lines; nothing
 * is executed here. GetPickLists writes its statement by hand with SqlCommandHelper escaping. The
 * other methods chain calls on a DbQueryBuilder from the given DbTool. Most return finished SQL
 * text. GetBBDsForSameBatch and GetOpenASNDLinesForContainer return the builder itself, with their
 * key values attached as a parameter or constant.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.SqlClient;
using Diagnostics = Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Logex.AddOn {
  public static partial class SboCommands {

    /// <summary>
    /// Returns header columns of the listed pick lists with lookup names for type, priority and
    /// warehouse, ordered by DocEntry.
    /// </summary>
    internal static string GetPickLists( Collection<int> pickListEntries, CultureInfo cultureInfo ) {
      StringBuilder builder = new StringBuilder( );
      builder.Append( "SELECT " );
      SqlCommandHelper.AddTableColumnNameWithAs( builder, "TORDENIA_PLHE", "DocEntry", "DocEntry" );
      builder.Append( ", " );
      SqlCommandHelper.AddTableColumnNameWithAs( builder, "TORDENIA_PLHE", "DueDate", "DueDate" );
      builder.Append( ", " );
      SqlCommandHelper.AddTableColumnNameWithAs( builder, "TORDENIA_PLHE", "CardCode", "CardCode" );
      builder.Append( ", " );
      SqlCommandHelper.AddTableColumnNameWithAs( builder, "TORDENIA_PLHE", "CardName", "CardName" );
      builder.Append( ", " );
      SqlCommandHelper.AddTableColumnNameWithAs( builder, "TORDENIA_PLHE", "ShipToAddress", "ShipToAddress" );
      builder.Append( ", " );
      SqlCommandHelper.AddTableColumnNameWithAs( builder, "TORDENIA_PLHE", "DestStorLocCode", "DestStorLocCode" );
      builder.Append( ", " );
      // The priority name and the warehouse name are both aliased "Name".
      SqlCommandHelper.AddTableColumnNameWithAs( builder, "@TORDENIA_PLTY", "Name", "PickListType" );
      builder.Append( ", " );
      SqlCommandHelper.AddTableColumnNameWithAs( builder, "@TORDENIA_PRIO", "Name", "Name" );
      builder.Append( ", " );
      SqlCommandHelper.AddTableColumnNameWithAs( builder, "TORDENIA_OSWH", "Name", "Name" );
      builder.Append( "\r\n FROM " );
      builder.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_PLHE" ) );
      // Inner joins to storage location, priority and pick-list type drop any header without a
      // match in each of those tables.
      builder.Append( "\r\n INNER JOIN " );
      builder.Append( SqlCommandHelper.EscapeTableName( "TORDENIA_OSEL" ) );
      builder.Append( " ON " );
      SqlCommandHelper.AddTableColumnName( builder, "TORDENIA_OSEL", "Code" );
      builder.Append( " = " );
      SqlCommandHelper.AddTableColumnName( builder, "TORDENIA_PLHE", "DestStorLocCode" );
      // The warehouse join is a LEFT JOIN, so headers whose MoveToWarehouse matches no warehouse
      // are still returned, with a null warehouse name.
      builder.AppendFormat( "\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName( "TORDENIA_OSWH" ) );
      builder.AppendFormat( " ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName( "TORDENIA_OSWH", "Code" ), SqlCommandHelper.EscapeTableColumnName( "TORDENIA_PLHE", "MoveToWarehouse" ) );
      builder.Append( "\r\n INNER JOIN " );
      builder.Append( SqlCommandHelper.EscapeTableName( "@TORDENIA_PRIO" ) );
      builder.Append( " ON " );
      SqlCommandHelper.AddTableColumnName( builder, "@TORDENIA_PRIO", "U_TORDENIA_SEQU" );
      builder.Append( " = " );
      SqlCommandHelper.AddTableColumnName( builder, "TORDENIA_PLHE", "Priority" );
      builder.Append( "\r\n INNER JOIN " );
      builder.Append( SqlCommandHelper.EscapeTableName( "@TORDENIA_PLTY" ) );
      builder.Append( " ON " );
      SqlCommandHelper.AddTableColumnName( builder, "@TORDENIA_PLTY", "Code" );
      builder.Append( " = " );
      SqlCommandHelper.AddTableColumnName( builder, "TORDENIA_PLHE", "PickListType" );
      builder.Append( "\r\n WHERE " );
      builder.Append( SqlCommandHelper.EscapeColumnName( "TORDENIA_PLHE" ) );
      builder.Append( "." );
      builder.Append( SqlCommandHelper.EscapeColumnName( "DocEntry" ) );
      builder.Append( " IN ( " );
      // The entries are formatted and escaped into the IN list by SqlCommandHelper using the given
      // culture.
      builder.Append( SqlCommandHelper.FormatAndEscapeColumnValue( pickListEntries, cultureInfo ) );
      builder.Append( " ) " );
      builder.AppendFormat( " ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName( "TORDENIA_PLHE", "DocEntry" ) );
      return builder.ToString( );
    }

    internal static string GetSerialNumbersByPoolCode( DbTool dbTool, string poolCode ) {
      DbQueryBuilder builder = dbTool.GetQueryBuilder( );
      // A null pool code gives a TOP 0 select with no WHERE, i.e. the same columns but no rows;
      // otherwise a plain select filtered by pool code.
      builder = poolCode != null ? builder.Select : builder.SelectTop( 0 );
      builder = builder
      .EscColumnName( "SerialNumber" ).Comma
      .EscColumnName( "Status" ).Comma
      .EscColumnName( "ReservationBaseType" ).Comma
      .EscColumnName( "ReservationBaseEntry" ).Comma
      .EscColumnName( "InStock" ).From
      .EscTableName( "TORDENIA_SENU" );
      if( poolCode != null ) {
        builder = builder.Where.EscColumnName( "PoolCode" ).Eq.String_( poolCode );
      }
      return builder.ToString( );
    }

    internal static string GetSerialNumberPoolsByWhere( DbTool dbTool, string where ) {
      // The where text is appended verbatim after WHERE, so the caller supplies a complete,
      // already escaped condition.
      return dbTool.GetQueryBuilder( ).Select
      .EscColumnName( "Code" ).Comma
      .EscColumnName( "SortingSequence" ).Comma
      .EscColumnName( "DocStatus" ).Comma
      .EscColumnName( "ItemCode" ).From
      .EscTableName( "TORDENIA_SNPL" ).Where
      .Append( where ).ToString( );
    }

    /// <summary>
    /// Lists the serial numbers of one item, whatever their stock or link state.
    /// </summary>
    internal static string GetSerialNumbersByItemCode( DbTool dbTool, string itemCode ) {
      return dbTool.GetQueryBuilder( ).Select
      .EscColumnName( "SerialNumber" ).From
      .EscTableName( "TORDENIA_SENU" ).Where
      .EscColumnName( "ItemCode" ).Eq.String_( itemCode ).ToString( );
    }

    internal static string GetSerialNumberPoolsByItemCode( DbTool dbTool, string itemCode ) {
      return dbTool.GetQueryBuilder( ).Select
      .EscColumnName( "Code" ).Comma
      .EscColumnName( "SortingSequence" ).Comma
      .EscColumnName( "DocStatus" ).Comma
      .EscColumnName( "ItemCode" ).From
      .EscTableName( "TORDENIA_SNPL" ).Where
      .EscColumnName( "ItemCode" ).Eq.String_( itemCode ).ToString( );
    }

    /// <summary>
    /// Maps a line's VisOrder to its LineNum within one document of the given line table; both
    /// numbers are appended as literals.
    /// </summary>
    internal static string GetLineNumFromVisOrder( DbTool dbTool, string lineTableName, int docEntry, int visOrder ) {
      return dbTool.GetQueryBuilder( ).Select
      .EscColumnName( "LineNum" ).From
      .EscTableName( lineTableName ).Where
      .EscColumnName( "DocEntry" ).Eq.Append( docEntry ).And
      .EscColumnName( "VisOrder" ).Eq.Append( visOrder ).ToString( );
    }

    /// <summary>
    /// Returns in-stock serial numbers of the item that have no open link to a pick list (TORDENIA_PLHE
    /// or TORDENIA_PLPH) in TORDENIA_SELD. Links with status 'C' do not count as open.
    /// </summary>
    internal static string GetSerialNumbersNotLinkedInStockFreeByItemBatchNumberLuid( DbTool dbTool,
      string itemCode, string batchNumber, string luid ) {
      // Each filter that is given turns its join into an inner join, so only serials with a
      // matching LUID or batch row are kept; without the filter a LEFT JOIN keeps serials that
      // have none.
      return dbTool.GetQueryBuilder( ).Select
      .EscTableColumnName( "TORDENIA_SENU", "InternalKey" ).Comma
      .EscTableColumnName( "TORDENIA_SENU", "SerialNumber" ).Comma
      .EscTableColumnName( "TORDENIA_SENU", "LUID" ).Comma
      .EscTableColumnName( "TORDENIA_LUID", "SSCC" ).Comma
      .EscTableColumnName( "TORDENIA_SENU", "ItriKey" ).Comma
      .EscTableColumnName( "TORDENIA_ITRI", "BatchNumber" ).Comma
      .EscTableColumnName( "TORDENIA_ITRI", "BestBeforeDate" ).From
      .EscTableName( "TORDENIA_SENU" )
        .If_( string.IsNullOrEmpty( luid ) ).LeftJoin.Else_.Join.EndIf_
      .EscTableName( "TORDENIA_LUID" )
        .On.EscTableColumnName( "TORDENIA_SENU", "LUID" ).Eq.EscTableColumnName( "TORDENIA_LUID", "InternalKey" )
        .If_( string.IsNullOrEmpty( batchNumber ) ).LeftJoin.Else_.Join.EndIf_
      .EscTableName( "TORDENIA_ITRI" )
        .On.EscTableColumnName( "TORDENIA_SENU", "ItriKey" ).Eq.EscTableColumnName( "TORDENIA_ITRI", "InternalKey" )
        .Where.EscTableColumnName( "TORDENIA_SENU", "ItemCode" ).Eq.String_( itemCode )
        .And.EscTableColumnName( "TORDENIA_SENU", "InStock" ).Eq.String_( "Y" )
        .And.NotExists
          .Append( " ( " )
        .Select.EscTableColumnName( "TORDENIA_SELD", "InternalKey" ).From
        .EscTableName( "TORDENIA_SELD" ).Where
        .EscTableColumnName( "TORDENIA_SELD", "SerialKey" ).Eq.EscTableColumnName( "TORDENIA_SENU", "InternalKey" )
        .And.EscTableColumnName( "TORDENIA_SELD", "LinkStatus" ).NotEq.String_( 'C' )
        .And.Append( " ( " )
          .EscTableColumnName( "TORDENIA_SELD", "BaseType" ).Eq.String_( "TORDENIA_PLHE" )
          .Or.EscTableColumnName( "TORDENIA_SELD", "BaseType" ).Eq.String_( "TORDENIA_PLPH" )
        .Append( " ) " )
        .Append( " ) " )
      .If_( !string.IsNullOrEmpty( batchNumber ) )
        .And.EscTableColumnName( "TORDENIA_ITRI", "BatchNumber" ).In.Append( SplitByPipeAndPrepareForInClauseInBrackets( batchNumber ?? "" ) )
      .EndIf_
      .If_( !string.IsNullOrEmpty( luid ) )
        .And.EscTableColumnName( "TORDENIA_SENU", "LUID" ).In.Append( SplitByPipeAndPrepareForInClauseInBrackets( luid ?? "" ) )
      .EndIf_.ToString( );
    }

    /// <summary>
    /// Doubles single quotes, then turns each pipe into a value separator, e.g. "A|B'C" becomes " (
    /// 'A', 'B''C' ) "; an empty input gives " ( '' ) ".
    /// </summary>
    private static string SplitByPipeAndPrepareForInClauseInBrackets( string pipedText ) {
      return " ( '" + pipedText.Replace( "'", "''" ).Replace( "|", "', '" ) + "' ) ";
    }

    /// <summary>
    /// Returns the best-before dates of every TORDENIA_ITRI row that shares the item and batch number
    /// with the given key, including that row itself.
    /// </summary>
    public static DbQueryBuilder GetBBDsForSameBatch( int itriKey, DbTool dbTool ) {
      var queryBuilder = dbTool.GetQueryBuilder( );
      // The table is joined to itself under the alias SAMEBATCH on item code and batch number, so
      // the key's row matches itself and every other row of that batch.
      queryBuilder.Select.CRLF.EscTableColumnName( "SAMEBATCH", "BestBeforeDate" ).CRLF
        .From.CRLF.EscTableName( "TORDENIA_ITRI" ).CRLF
        .InnerJoin.EscTableNameWithAlias( "TORDENIA_ITRI", "SAMEBATCH" )
        .On.CRLF.EscTableColumnName( "TORDENIA_ITRI", "ItemCode" ).Eq.EscTableColumnName( "SAMEBATCH", "ItemCode" )
          .CRLF.And.EscTableColumnName( "TORDENIA_ITRI", "BatchNumber" ).Eq.EscTableColumnName( "SAMEBATCH", "BatchNumber" )
        .CRLF.Where.CRLF.EscTableColumnName( "TORDENIA_ITRI", "InternalKey" ).Eq.ParameterWithValue( itriKey );
      return queryBuilder;
    }

    /// <summary>
    /// Open ASN lines (LineStatus O) whose base document is the given TORDENIA_COHE entry.
    /// </summary>
    public static DbQueryBuilder GetOpenASNDLinesForContainer( int docEntry, DbTool dbTool ) {
      DbQueryBuilder builder = dbTool.GetQueryBuilder( );
      // The container entry is attached as a parameter, while the base type and status are
      // appended as constant values.
      builder.Select.CRLF
             .EscTableColumnName( "TORDENIA_ASND", "InternalKey" ).CRLF
         .From.CRLF
             .EscTableName( "TORDENIA_ASND" ).CRLF
         .Where.CRLF
             .EscTableColumnName( "TORDENIA_ASND", "BaseEntry" ).Eq.ParameterWithValue( docEntry ).CRLF
         .And.EscTableColumnName( "TORDENIA_ASND", "BaseType" ).Eq.AppendConstantValues( "TORDENIA_COHE" ).CRLF
         .And.EscTableColumnName( "TORDENIA_ASND", "LineStatus" ).Eq.AppendConstantValues( "O" );
      return builder;
    }
  }
}
