using System;
using System.Data;
using System.Text;
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Foundation.Data.HanaClient
{
	/// <summary>
	/// Provides a SQL query building service similar to a StringBuilder. However, 
	/// it contains knowledge about different Hana statement components and allows 
	/// for SQL query configuration independent of the database.
	/// </summary>
	public class HanaQueryBuilder : DbQueryBuilder
	{
		/// <summary>
		/// Instantiate a new SQL query builder.
		/// </summary>
		public HanaQueryBuilder( DbTool tool, bool useDateTimeMilliSec = false ) : base( tool ) 
		{
			m_useDateTimeMilliSec = useDateTimeMilliSec;
		}

		/// <summary>
		/// Returns the correct form for calling the IFNULL sql function.
		/// </summary>
		public override string IFNULL
		{
			get { return "IFNULL"; }
		}

		/// <summary>
		/// Returns the proper WITH (NOLOCK) append for SELECT FROM clause.
		/// </summary>
		public override string WITH_NOLOCK
		{
			get { return ""; }
		}

		/// <summary>
		/// Returns the correct name of string length function.
		/// </summary>
		public override string LEN
		{
			get { return "LENGTH"; }
		}

		/// <summary>
		/// Returns the concatenation operator.
		/// </summary>
		public override string CONCAT_OPERATOR
		{
			get { return " || "; }
		}

		/// <summary>
		/// Returns the proper WITH (UEPDLOCK) append for a table in the FROM clause.
		/// </summary>
		public override string TableUpdateLock
		{
			get { return null; }
		}

		/// <summary>
		/// Provides the length of the currently generated SQL query.
		/// </summary>
		public override int Length
		{
			get { return Query.Length; }
		}

		/// <summary>
		/// Provides the current limit for maximum number of tables supported for a query.
		/// </summary>
		public override int MAX_NUMBER_OF_TABLES
		{
			get { return 4000; }
		}

		/// <summary>
		/// Provides an appropriate type definition for the specified type definition.
		/// </summary>
		public override string AsTypeDef( DbTypeDef typeDef )
		{
			string lenStr;
			if ( typeDef.Length == 0 )
			{
				lenStr = "";
			}
			else
			{
				// A length of 0 leaves the size out entirely, e.g. "nvarchar"; a length of 30
				// gives "nvarchar(30)".
				lenStr = "(" + typeDef.Length.ToString() + ")";
			}

			switch ( typeDef.Type )
			{
				case DbType.Byte:
					return "tinyint";

				case DbType.Int16:
					return "smallint";

				case DbType.Int32:
					return "integer";

				case DbType.Int64:
					return "bigint";

				case DbType.Decimal:
					return "decimal(" + typeDef.Precision.ToString() + "," + typeDef.Scale.ToString() + ")";

				case DbType.DateTime:
					return "timestamp";

				case DbType.AnsiStringFixedLength:
					return "char" + lenStr;

				case DbType.AnsiString:
					// A negative length selects the large object type instead of a sized one.
					if ( typeDef.Length < 0 )
						return "CLOB";
					return "varchar" + lenStr;

				case DbType.StringFixedLength:
					return "nchar" + lenStr;

				case DbType.String:
					if ( typeDef.Length < 0 )
						return "NCLOB";
					return "nvarchar" + lenStr;

				case DbType.Binary:
					if ( typeDef.Length < 0 )
						return "BLOB";
					return "varbinary" + lenStr;

				default:
					// Types not listed, such as Boolean or Guid, throw instead of falling back to
					// a default.
					throw new ArgumentException( "Cannot provide TypeDef for " + typeDef.ToString(), "typeDef" );

			}
		}

		/// <summary>
		/// Generates string representation of current date/time plus an offset. The offset is specified in days.
		/// If specified also an expression is expanded to the result.
		/// </summary>
		/// <returns>
		/// Returns string representation of current time plus an offset.
		/// </returns>
		public override string DateTimeAtOffset( double offsetInDays, params object[] expr )
		{
			if ( expr == null || expr.Length < 1 )
			{
				// The offset is converted from days to whole seconds, e.g. 1.5 days gives 129600;
				// fractions below one second are lost through the Int32 conversion.
				return "ADD_SECONDS( CURRENT_TIMESTAMP, " +
					  AsType( offsetInDays * 3600 * 24, DbType.Int32 ) + " )";
			}
			else
			{
				StringBuilder sb = new StringBuilder();
				// With an expression, the seconds are added to that expression instead of
				// CURRENT_TIMESTAMP.
				this.Append( sb, "ADD_SECONDS( ", expr, ", ",
					  AsType( offsetInDays * 3600 * 24, DbType.Int32 ), " )" );

				return sb.ToString();
			}
		}

		/// <summary>
		/// Sets the limits on the result set. 
		/// </summary>
		public override DbQueryBuilder Paging( int offset, int limit )
		{
			// Both values zero or negative add no clause. Otherwise a negative offset is clamped to zero,
			// and no limit (zero or negative) becomes the largest Int32 so all rows after the offset are returned.
			if ( offset > 0 || limit > 0 )
			{
				if ( offset < 0 ) offset = 0;
				if ( limit <= 0 ) limit = Int32.MaxValue;
				return this.Append( String.Format( " LIMIT {0} OFFSET {1} ", limit, offset ) );
			}
			return this;
		}

		/// <summary>
		/// The <c>MD5_hash()</c> SQL function.
		/// </summary>
		protected override DbQueryBuilder MD5_hash( string fieldname )
		{
			return Append( " CAST( " +
							 "HASH_MD5("
							 + " TO_BINARY(" + fieldname + ")) AS VARCHAR(32)) " );
		}

		/// <summary>
		/// Provides a SQL code snippet that would lock the path for table interface modifications.
		/// </summary>
		public override string GlobalUpdateLock( params string[] columns )
		{
			if ( columns == null || columns.Length < 1 )
			{
				// The leading line break keeps FOR UPDATE from joining the last token of the
				// preceding query.
				return "\r\n FOR UPDATE";
			}
			else
			{
				return "\r\n FOR UPDATE OF " + String.Join( ", ", columns );
			}
		}

		/// <summary>
		/// Provides a placeholder for specified parameter.
		/// </summary>
		public override string ParamToken( string paramName )
		{
			// Every parameter gets a positional "?" whatever its name, so values must be bound in
			// the order they appear.
			return "?";
		}

		/// <summary>
		/// Provides a placeholder for parameter at the given index.
		/// </summary>
		protected override string ParameterPlaceholderCurrent
		{
			// The placeholder number equals the count of values already collected, so the first is
			// "@P0".
			get { return "@P" + ParameterValues.Count; }
		}

		#region Impl

		/// <summary>
		/// Parses the given SQL query for any DB specific statements and translates them 
		/// to an appropriate query according to the DB eg. function calls [DATEDIFF( DD, date1, date2)]. 
		/// </summary>
		protected override string Translate( string sqlCode )
		{
			return sqlCode;
		}

		/// <summary>
		/// Provides the first part of a SELECT statement according to the database.
		/// Different DB is having a different select statement capabilities.
		/// </summary>
		public override DbQueryBuilder SelectDistinctTop( int topValue )
		{
			// TOP comes before DISTINCT here, the reverse of the SQL Server order.
			return Append( String.Format( " SELECT TOP {0} DISTINCT ", topValue ) );
		}
		#endregion
	}
}
