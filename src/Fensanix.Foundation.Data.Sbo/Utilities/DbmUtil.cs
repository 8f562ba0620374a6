/*
 * Builds an in-memory model of tables, with their columns, foreign keys and non-primary indices,
 * from two sources: reflection over table-definition classes in an assembly, and the live database
 * catalog. ScanAssembly reads static NAME, DESCR and ARCHIVE_NAME members of top-level classes and
 * of their nested Columns classes. ScanDb runs catalog queries, one variant for HANA and one for
 * information_schema/sys, and fills in types, lengths, nullability, defaults, primary-key flags,
 * foreign keys and indices. Both methods merge into the same caller-owned dictionary keyed by
 * table name. Existing TableDef and ColumnDef entries are reused rather than replaced, so the two
 * scans can enrich the same entries.
 */
using Fensanix.Foundation.Collections;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Data.DatabaseModeling;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo.Attributes;
using System.Data.Common;
using Fensanix.Foundation.Data.DbClient;



namespace Fensanix.Foundation.Data.Sbo.Utilities
{
	/// <summary>
	/// Stateless helper; every member is static and all results go into the dictionary the caller
	/// passes in.
	/// </summary>
	public class DbmUtil
	{
		//**************************************
		private static object GetMemberValue(System.Type type, string memberName)
		{
			// GetMember with default flags returns only members declared public and only the first
			// match is read, with a null target, so NAME-style members must be static fields or
			// properties. A missing member, or one of any other kind such as a method, yields
			// null.
			var members = type.GetMember(memberName);
			if (members.Length > 0)
			{
				switch (members[0].MemberType)
				{
					case MemberTypes.Field: return ((FieldInfo)members[0]).GetValue(null);
					case MemberTypes.Property: return ((PropertyInfo)members[0]).GetValue(null, null);
				}
			}
			return null;
		}
		//**************************************

		private class TypeComparer : IComparer<Type>
		{
			public int Compare(Type x, Type y)
			{
				// Orders types by full name using ordinal comparison, so uppercase sorts before
				// lowercase. This makes the scan order independent of the order GetTypes returns.
				return StringComparer.Ordinal.Compare(x.FullName, y.FullName);
			}
		}

		
		//**************************************
		[Serializable]
		public class TableDef : IComparable<TableDef>
		{
			/// <summary>
			/// Table name and key in the tableDefs dictionary; ScanDb stores it trimmed and
			/// upper-cased.
			/// </summary>
			public string Name;
			public string ObjectName;
			public string Descr;
			public IndexDefXml PrimaryKey;
			public string ArchiveName;

			/// <summary>
			/// Ordinal comparison, so "TORDENIA_A" sorts before "TORDENIA_a".
			/// </summary>
			public int CompareTo(TableDef other)
			{
				return StringComparer.Ordinal.Compare(this.Name, other.Name);
			}


			public List<ColumnDef> Columns = new List<ColumnDef>();
			public List<ForeignKeyDefXml> ForeignKeys = new List<ForeignKeyDefXml>();
			public List<IndexDefXml> Indices = new List<IndexDefXml>();

			/// <summary>
			/// Set only by ScanAssembly; tables found only in the database keep it null.
			/// </summary>
			public Type TableDefClass;
		}

		//**************************************
		[Serializable]
		[DebuggerDisplay("{DebugString}")]
		public class ColumnDef
		{
			public string Name;

			public string DataType;
			/// <summary>
			/// Null when unknown. A negative value means unbounded and is rendered as "(max)" by
			/// CondensedType.
			/// </summary>
			public int? Length;
			public int? NumericPrecision;
			public int? NumericScale;
			public bool? Nullable;
			public string Default;
			public bool? PrimaryKey;

			/// <summary>
			/// Name of the nested column class that declared this column, set on each scan of that
			/// class.
			/// </summary>
			public string PropertyName;

			public string Descr;
			public TordeniaDictionary<string, string> AllowedValues = new TordeniaDictionary<string, string>();

			public string CondensedType
			{
		        // Examples: "nvarchar" with Length -1 gives "nvarchar(max)"; "nvarchar" with 50
		        // gives "nvarchar(50)"; "ntext" with 16 gives "ntext". A null Length makes both
		        // lifted comparisons false, so "int" with null gives "int".
		        get { return DataType + ((Length < 0) ? "(max)" : (Length > 0 && DataType != "ntext") ? "(" + Length + ")" : ""); }		
			}
			public string DebugString 
			{
		        // "Code" as nvarchar(50), not nullable, shows "Code nvarchar(50)  NOT NULL", with
		        // a double space because the suffix has its own leading space. An unknown Nullable
		        // adds nothing after the type.
		        get { return Name + " " + CondensedType + " " + (Nullable.HasValue ? (Nullable.Value ? " NULL" : " NOT NULL") : "");}
			}
		}
		//**************************************
		//**************************************
		private static void ScanColumnsClass(Type typeOfColumnsClass, TableDef tableDef)
		{
			// Each nested class of the columns class describes one column; non-class nested types
			// and types declared elsewhere are skipped.
			foreach (Type innerType in typeOfColumnsClass.GetNestedTypes())
			{
				if (innerType.DeclaringType != typeOfColumnsClass) continue;
				if (innerType.IsClass == false) continue;

				// NAME is read first from the nested class itself. The loop then climbs base types
				// until a non-empty NAME is found, because GetMember without FlattenHierarchy does
				// not see static members declared on an ancestor.
				string columnName = GetMemberValue(innerType, "NAME") as string;
				for (var type = innerType; string.IsNullOrEmpty(columnName) && type.BaseType != null; type = type.BaseType)
					columnName = GetMemberValue(type, "NAME") as string;
				ColumnDef colDef = null;
				// Case-insensitive match, so a column already added by another scan, such as
				// ScanDb, is enriched rather than duplicated.
				foreach (ColumnDef cd in tableDef.Columns)
				{
					if (string.Equals(cd.Name, columnName, StringComparison.OrdinalIgnoreCase))
					{
						colDef = cd;
						break;
					}
				}

				if (colDef == null)
				{
					colDef = new ColumnDef { Name = columnName };
					tableDef.Columns.Add(colDef);
				}

				// Overwritten on every scan, so the class scanned last wins.
				colDef.PropertyName = innerType.Name;

				// Only an empty description is filled, so the first non-empty DESCR seen for a
				// column is kept.
				if (string.IsNullOrEmpty(colDef.Descr))
				{
					colDef.Descr = GetMemberValue(innerType, "DESCR") as string;
				}

			}
		}

		public static void ScanAssembly(Assembly asm, TordeniaSortedDictionary<string, TableDef> tableDefs)
		{
			Type[] types = asm.GetTypes();
			// Sorting first makes the processing order, and with it which class wins a shared
			// table name, deterministic.
			Array.Sort(types, new TypeComparer());

			foreach (Type classType in types)
			{
				// Only top-level classes whose full name contains ".Tables." count as table
				// definitions, and names ending in "_OLD" are excluded.
				if (classType.DeclaringType != null) continue;
				if (classType.IsClass == false) continue;
				if (!classType.FullName.Contains(".Tables.")) continue;
				if (classType.Name.EndsWith("_OLD", StringComparison.Ordinal))
					continue;

				// This scratch TableDef only gathers column descriptions from the included column
				// classes and TordeniaSpecialColumns. It is never stored. It acts as a fallback source
				// of descriptions below.
				TableDef tableDef = new TableDef();

				//*********************************************************
				foreach (var attr in classType.GetCustomAttributes(typeof(SboCertificationDocGenColumnDescrAttribute), false))
				{
					// Each attribute lists extra column classes whose descriptions are gathered
					// into the scratch definition.
					var descrAttr = attr as SboCertificationDocGenColumnDescrAttribute;
					if (descrAttr != null)
					{
						foreach (var inclType in descrAttr.ColumnsToInclude)
						{
							ScanColumnsClass(inclType, tableDef);
						}

					}
				}
				// The special columns are always scanned, so their descriptions are available to
				// every table.
				ScanColumnsClass(typeof(TordeniaSpecialColumns), tableDef);
				//*********************************************************

				string tableName = GetMemberValue(classType, "NAME") as string;
				// The table is skipped when NAME is missing or lacks "TORDENIA_". Note that the
				// included columns above are scanned before this check.
				if (tableName == null || !tableName.Contains("TORDENIA_")) continue;

				
				TableDef td;
				// Reuses an entry created by an earlier class or by ScanDb, so properties set here
				// overwrite those values.
				if (!tableDefs.TryGetValue(tableName, out td))
				{
					td = new TableDef { Name = tableName };
					tableDefs[td.Name] = td;
				}

				td.ObjectName = classType.Name;
				td.TableDefClass = classType;
				// Assigned unconditionally, so a class without DESCR or ARCHIVE_NAME resets these
				// fields to null.
				td.Descr = GetMemberValue(classType, "DESCR") as string;
				td.ArchiveName = GetMemberValue(classType, "ARCHIVE_NAME") as string;

				// Only a public nested type named exactly "Columns" is used. Without one, the
				// table keeps just its name-level properties and gets no fallback descriptions.
				Type tableNestedType = classType.GetNestedType("Columns");
				if (tableNestedType != null)
				{
					ScanColumnsClass(tableNestedType, td);

					// Columns still lacking a description take the first scratch column with the
					// same name.
					foreach (var colDef in td.Columns)
					{
						if (string.IsNullOrEmpty(colDef.Descr))
						{
							foreach (var col2 in tableDef.Columns)
							{
								// Unlike the case-insensitive matching in ScanColumnsClass, this
								// match is ordinal and case-sensitive, so "Code" and "CODE" do not
								// pair.
								if (string.CompareOrdinal(col2.Name, colDef.Name) == 0)
								{
									colDef.Descr = col2.Descr;
									break;
								}
							}
						}
					}
				}

			}
		}

		public static void ScanDb(TordeniaDbConnection conn, string databaseOrSchema, TordeniaSortedDictionary<string, TableDef> tableDefs, bool allDbTables)
		{
			var qb = conn.DbTool.GetQueryBuilder(false);
			// For databaseOrSchema "X" this gives the quoted identifier of X plus
			// ".information_schema". When it is empty, null concatenates as an empty string,
			// giving plain "information_schema".
			string infSchema = (string.IsNullOrEmpty(databaseOrSchema) ? null : (qb.AsIdentifier(databaseOrSchema) + ".")) + "information_schema";
			string metadataSchema = (string.IsNullOrEmpty(databaseOrSchema) ? null : (qb.AsIdentifier(databaseOrSchema) + ".")) + "sys";
			// Schema name used only by the HANA filters; it falls back to the connection's
			// CompanyDB.
			string schema = string.IsNullOrEmpty(databaseOrSchema) ? conn.ConnectionStringObject.CompanyDB : databaseOrSchema;

			if (conn.DbTool.DbServerType == DbServerType.HANA)
			{
				// Aliases the HANA catalog columns to the same names the information_schema query
				// returns, so one row-reading loop below serves both servers. LENGTH becomes
				// numeric_precision for INTEGER, DECIMAL and SMALLINT and character_maximum_length
				// otherwise.
				qb.Append(@"
					SELECT DISTINCT SYS.TABLE_COLUMNS.TABLE_NAME AS ""table_name"",
					SYS.TABLE_COLUMNS.COLUMN_NAME AS ""column_name"",
					SYS.TABLE_COLUMNS.DATA_TYPE_NAME AS ""data_type"",
					CASE WHEN SYS.TABLE_COLUMNS.DATA_TYPE_NAME = 'INTEGER' OR SYS.TABLE_COLUMNS.DATA_TYPE_NAME = 'DECIMAL' OR SYS.TABLE_COLUMNS.DATA_TYPE_NAME = 'SMALLINT' THEN SYS.TABLE_COLUMNS.LENGTH ELSE NULL END AS ""numeric_precision"",
					CASE WHEN SYS.TABLE_COLUMNS.DATA_TYPE_NAME = 'INTEGER' OR SYS.TABLE_COLUMNS.DATA_TYPE_NAME = 'DECIMAL' OR SYS.TABLE_COLUMNS.DATA_TYPE_NAME = 'SMALLINT' THEN NULL ELSE SYS.TABLE_COLUMNS.LENGTH END AS ""character_maximum_length"",
					SYS.TABLE_COLUMNS.SCALE AS ""numeric_scale"",
					CASE WHEN SYS.TABLE_COLUMNS.IS_NULLABLE = 'TRUE' THEN  'YES' WHEN SYS.TABLE_COLUMNS.IS_NULLABLE = 'FALSE' THEN  'NO' ELSE NULL END AS ""is_nullable"", 
					SYS.TABLE_COLUMNS.DEFAULT_VALUE AS ""column_default"",
					CASE WHEN SYS.CONSTRAINTS.IS_PRIMARY_KEY = 'TRUE' THEN  'PRIMARY KEY' ELSE NULL END AS ""primary_key"",
					SYS.TABLE_COLUMNS.POSITION
					FROM SYS.TABLE_COLUMNS
					left JOIN  SYS.CONSTRAINTS ON SYS.CONSTRAINTS.SCHEMA_NAME = SYS.TABLE_COLUMNS.SCHEMA_NAME AND SYS.TABLE_COLUMNS.TABLE_NAME = SYS.CONSTRAINTS.TABLE_NAME AND SYS.CONSTRAINTS.IS_PRIMARY_KEY = 'TRUE' AND SYS.CONSTRAINTS.COLUMN_NAME = SYS.TABLE_COLUMNS.COLUMN_NAME
					JOIN SYS.M_TABLES ON SYS.TABLE_COLUMNS.SCHEMA_NAME = SYS.M_TABLES.SCHEMA_NAME AND SYS.TABLE_COLUMNS.TABLE_NAME = SYS.M_TABLES.TABLE_NAME");

				// Either a name pattern or the keys already in the dictionary decide which tables
				// are read.
				if (allDbTables)
				{
					qb.Append(@"
 WHERE ", @"( SYS.TABLE_COLUMNS.TABLE_NAME LIKE 'TORDENIA_%' OR SYS.TABLE_COLUMNS.TABLE_NAME LIKE '@TORDENIA_%' )");
				}
				else
				{
					qb.Append(@"
 WHERE SYS.TABLE_COLUMNS.TABLE_NAME IN ( ", tableDefs.Keys, " )");
				}

				qb.Append(@"
					AND SYS.TABLE_COLUMNS.TABLE_NAME <> ", qb.AsString("TORDENIA_ADDON"));

				qb.Append(@"
					AND SYS.TABLE_COLUMNS.SCHEMA_NAME = ", qb.AsString(schema),
					@"
					ORDER BY SYS.TABLE_COLUMNS.TABLE_NAME, SYS.TABLE_COLUMNS.POSITION");
			}
			else
			{
				// The LEFT JOIN to primary-key constraints leaves primary_key null for non-key
				// columns and 'PRIMARY KEY' for key columns.
				qb.Append(@"
					SELECT c.table_name, c.column_name, data_type, character_maximum_length, numeric_precision, numeric_scale, is_nullable, column_default, tcn.constraint_type AS primary_key
					FROM " + infSchema + @".tables t
					INNER JOIN " + infSchema + @".columns c ON t.table_name = c.table_name
					LEFT JOIN (
						" + infSchema + @".table_constraints tcn
						INNER JOIN " + infSchema + @".constraint_column_usage cncu 
								ON cncu.constraint_catalog = tcn.constraint_catalog
						   AND cncu.constraint_schema = tcn.constraint_schema 
						   AND cncu.constraint_name = tcn.constraint_name 
					) ON tcn.table_catalog = t.table_catalog
					 AND tcn.table_schema = t.table_schema
					 AND tcn.table_name = t.table_name
					 AND tcn.constraint_type = 'PRIMARY KEY'
					 AND cncu.column_name = c.column_name");

				if (allDbTables)
				{
					qb.Append(@"
 WHERE ", @"( t.table_name LIKE 'TORDENIA_%' OR t.table_name LIKE '@TORDENIA_%' )");
				}
				else
				{
					qb.Append(@"
 WHERE t.table_name IN ( ", tableDefs.Keys, " )");
				}

				// Views are excluded, and ordering by table and column position keeps each table's
				// columns in declared order.
				qb.Append(@"
					AND t.table_type = 'BASE TABLE'
					AND t.table_name NOT IN ('OPMX', 'TORDENIA1', 'TORDENIA_ADDON')
					ORDER BY c.table_name, c.ordinal_position");

			}

			// This single command object is reused for all three queries by replacing CommandText.
			var cmdSchema = conn.CreateCommand(qb);
			if (conn.DbTool.DbServerType == DbServerType.MSSQL)
			{
				// 900 seconds, applied only to MSSQL.
				cmdSchema.CommandTimeout = 15 * 60;
			}
			// concurrent database access from multiple addons caused error: System.Data.SqlClient.SqlException (0x80131904): Query timeout expired.

			DataTable schemaTable = new DataTable();
			// Loading into a DataTable closes the reader before the command is reused for the next
			// query.
			using (DbDataReader rdrSchema = cmdSchema.ExecuteReader())
			{
				schemaTable.Load(rdrSchema);
			}

			string constraintName = null;

			// Groups constraint rows under "table.column" of the first source column of each
			// constraint.
			TordeniaSortedDictionary<string, List<DataRow>> sapToProdConstraints = new TordeniaSortedDictionary<string, List<DataRow>>();
			List<DataRow> sapToProdConstraint = null;

			if (conn.DbTool.DbServerType == DbServerType.HANA)
			{
				var hanaVersionInfo = conn.ServerVersion.Split(new char[] { '.', ' ', '-' }).Select(p => Convert.ToInt32(p)).ToArray();
				var version = new Version(hanaVersionInfo[0], hanaVersionInfo[1], hanaVersionInfo[2], hanaVersionInfo[3]);
				if (version >= new Version("1.00.102.03"))
				{
					cmdSchema.CommandText = @"
					SELECT rc.constraint_name as ""constraint_name"", rc.table_name as ""src_table_name"", rc.column_name as ""src_column_name"", 
						referenced_table_name as ""dst_table_name"", referenced_column_name as ""dst_column_name""
						FROM referential_constraints rc
						INNER JOIN sys.constraints c ON c.constraint_name = rc.referenced_constraint_name AND c.schema_name = rc.referenced_schema_name AND c.table_name = rc.referenced_table_name AND c.column_name = rc.referenced_column_name
						WHERE rc.schema_name = " + qb.AsString(schema) + @"
						ORDER BY rc.table_name, rc.constraint_name, c.position";

				}
				else
				{
					cmdSchema.CommandText = @"
					SELECT constraint_name as ""constraint_name"", table_name as ""src_table_name"", column_name as ""src_column_name"", 
						referenced_table_name as ""dst_table_name"", referenced_column_name as ""dst_column_name""
						FROM referential_constraints
						INNER JOIN sys.p_constraints_ 
						ON sys.p_constraints_.name = referential_constraints.referenced_constraint_name
						WHERE referential_constraints.SCHEMA_NAME = " + qb.AsString(schema) + @"
						ORDER BY table_name, constraint_name, sys.p_constraints_.position";
				}
			}
			else
			{
				// Source and destination key columns are paired by equal ordinal_position, so
				// composite keys map column to column.
				cmdSchema.CommandText = @"
					SELECT rc.constraint_name
						 , s_kcu.table_name AS src_table_name, s_kcu.column_name AS src_column_name
						 , d_kcu.table_name AS dst_table_name, d_kcu.column_name AS dst_column_name
					FROM " + infSchema + @".referential_constraints rc	
					INNER JOIN " + infSchema + @".key_column_usage s_kcu
							ON s_kcu.constraint_catalog = rc.constraint_catalog
						   AND s_kcu.constraint_schema = rc.constraint_schema
						   AND s_kcu.constraint_name = rc.constraint_name
					INNER JOIN " + infSchema + @".key_column_usage d_kcu
							ON d_kcu.constraint_catalog = rc.unique_constraint_catalog
						   AND d_kcu.constraint_schema = rc.unique_constraint_schema
						   AND d_kcu.constraint_name = rc.unique_constraint_name
						   AND d_kcu.ordinal_position = s_kcu.ordinal_position
					ORDER BY s_kcu.table_name, rc.constraint_name, s_kcu.ordinal_position";
			}

			var constraintTable = new DataTable();
			using (DbDataReader rdrConstraint = cmdSchema.ExecuteReader())
			{
				constraintTable.Load(rdrConstraint);
			}

				foreach (DataRow sapdr in constraintTable.Rows)
				{
					// A new group starts whenever the constraint name changes; the ORDER BY keeps
					// each constraint's rows adjacent. For example, FK_A with rows T.C1 to U.K1
					// and T.C2 to U.K2 stores both rows under "T.C1".
					if (constraintName != Convert.ToString(sapdr["constraint_name"]))
					{
						constraintName = Convert.ToString(sapdr["constraint_name"]);

						string key = string.Format("{0}.{1}", sapdr["src_table_name"], sapdr["src_column_name"]);

						// Constraints whose first column is the same share one list, and the loop
						// at 502 splits them again by name.
						if (!sapToProdConstraints.TryGetValue(key, out sapToProdConstraint))
						{
							sapToProdConstraint = new List<DataRow>();
							sapToProdConstraints.Add(key, sapToProdConstraint);
						}
					}

					sapToProdConstraint.Add(sapdr);
				}

			if (conn.DbTool.DbServerType == DbServerType.HANA)
			{
				// Primary-key indices are excluded here because primary keys come from the schema
				// query. HANA has no included columns or unique constraints, so those values are
				// constant 0.
				cmdSchema.CommandText = @"
					SELECT o.object_name AS ""table_name"", i.index_name AS ""index_name"", i.index_type AS ""type_desc"",
					   CASE WHEN i.constraint = 'PRIMARY KEY' THEN 1 ELSE 0 END AS ""is_primary_key"", 
					   CASE WHEN i.constraint IN ( 'UNIQUE', 'NOT NULL UNIQUE' ) THEN 1 ELSE 0 END AS ""is_unique"", 
					   0 AS ""is_unique_constraint"", 
					   ic.position AS ""key_ordinal"", 
					   c.column_name AS ""column_name"", 
					   0 AS ""is_included_column""
					FROM sys.objects o
					INNER JOIN sys.indexes i ON i.table_oid = o.object_oid
					INNER JOIN sys.index_columns ic ON ic.table_oid = i.table_oid AND ic.index_oid = i.index_oid
					INNER JOIN sys.table_columns c ON c.table_oid = ic.table_oid  AND c.column_name = ic.column_name
					WHERE o.object_name LIKE 'TORDENIA_%'
					AND ( i.constraint IS NULL OR i.constraint != 'PRIMARY KEY' )
					AND o.SCHEMA_NAME = " + qb.AsString(schema) + @"
					ORDER BY o.object_name, i.index_name, ic.position";
			}
			else
			{
				// Excludes primary keys and indices matching auto-created statistics. Included
				// columns sort after key columns within each index.
				cmdSchema.CommandText = @"
					SELECT o.name AS table_name, i.name AS index_name, i.type_desc, i.is_primary_key, i.is_unique, i.is_unique_constraint, ic.key_ordinal, c.name AS column_name, ic.is_included_column
					FROM " + metadataSchema + @".objects o
					INNER JOIN " + metadataSchema + @".indexes i ON i.object_id = o.object_id
					INNER JOIN " + metadataSchema + @".index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id
					INNER JOIN " + metadataSchema + @".columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id
					LEFT JOIN " + metadataSchema + @".stats s ON s.object_id = i.object_id AND s.name = i.name
					WHERE o.name LIKE 'TORDENIA_%'
					AND i.is_primary_key = 0
					AND ( s.auto_created = 0 OR s.auto_created IS NULL )
					ORDER BY o.name, i.name, ic.is_included_column, ic.key_ordinal";
			}

			var metadataTable = new DataTable();
			using (DbDataReader rdrMetadata = cmdSchema.ExecuteReader())
			{
				metadataTable.Load(rdrMetadata);
			}

			TordeniaSortedDictionary<string, List<DataRow>> prodToDbIndices = new TordeniaSortedDictionary<string, List<DataRow>>();

			string indexName = null;
			List<DataRow> dst = null;

			foreach (DataRow dr in metadataTable.Rows)
			{
				// Same grouping as for constraints: rows of one index are adjacent, keyed by table
				// and the index's first listed column.
				if (indexName != Convert.ToString(dr["index_name"]))
				{
					indexName = Convert.ToString(dr["index_name"]);

					string key = string.Format("{0}.{1}", dr["table_name"], dr["column_name"]);

					if (!prodToDbIndices.TryGetValue(key, out dst))
					{
						dst = new List<DataRow>();
						prodToDbIndices.Add(key, dst);
					}
				}

				dst.Add(dr);
			}

			string currentTable = null;
			foreach (DataRow rdr in schemaTable.Rows)
			{
				// Upper-casing gives one key spelling per table regardless of how the server
				// reports names.
				string tableName = rdr["table_name"].ToString().Trim().ToUpper();			// metadata in MSSQL are not case sensitive

				if (currentTable != tableName)
				{
					currentTable = tableName;

				}

				TableDef td;
				if (!tableDefs.TryGetValue(tableName, out td))
				{
					td = new TableDef { Name = tableName };
					tableDefs[td.Name] = td;
				}

				// DataRow lookup falls back to a case-insensitive column match, so "COLUMN_NAME"
				// finds the lower-case alias.
				string colName = rdr["COLUMN_NAME"].ToString().Trim();

				ColumnDef cd = null;
				foreach (var colDef in td.Columns)
				{
					if (string.Equals(colDef.Name, colName, StringComparison.OrdinalIgnoreCase))
					{
						cd = colDef;
						break;
					}
				}

				if (cd == null)
				{
					cd = new ColumnDef { Name = colName };
					td.Columns.Add(cd);
				}

				// Stored lower-case, which the "ntext" test in CondensedType relies on.
				cd.DataType = rdr["DATA_TYPE"].ToString().Trim().ToLower();
				
				object value = rdr["CHARACTER_MAXIMUM_LENGTH"];
				cd.Length = SystemInt32Convertor.ObjectToIntOrNull(value);

				value = rdr["NUMERIC_PRECISION"];
				cd.NumericPrecision = SystemInt32Convertor.ObjectToIntOrNull(value);

				value = rdr["NUMERIC_SCALE"];
				cd.NumericScale = SystemInt32Convertor.ObjectToIntOrNull(value);

				// Convert.ToString of DBNull is empty, so only columns that joined a primary-key
				// constraint become true.
				cd.PrimaryKey = !string.IsNullOrEmpty(Convert.ToString(rdr["primary_key"]));

				// Anything other than "YES", including null, counts as not nullable.
				cd.Nullable = Convert.ToString(rdr["is_nullable"]) == "YES";
				cd.Default = Convert.ToString(rdr["column_default"]);

				string key = tableName + "." + colName;

				// The foreign keys are attached to the table of the column that starts them, one
				// ForeignKeyDefXml per constraint name.
				if (sapToProdConstraints.TryGetValue(key, out sapToProdConstraint))
				{
					ForeignKeyDefXml fkRef = null;
					constraintName = null;

					foreach (DataRow dr in sapToProdConstraint)
					{
						string src = Convert.ToString(dr["constraint_name"]);

						if (constraintName != src)
						{
							constraintName = src;
							
							fkRef = new ForeignKeyDefXml();
							fkRef.ReferencedTable = System.Convert.ToString(dr["dst_table_name"]);
							fkRef.Columns = new List<ForeignKeyDefXml.Column>();

							td.ForeignKeys.Add(fkRef);
						}

						var c = new ForeignKeyDefXml.Column();
						c.From = Convert.ToString(dr["src_column_name"]);
						c.To = Convert.ToString(dr["dst_column_name"]);
						
						fkRef.Columns.Add(c);
					}

					// Removing the entry means a repeated schema row for the same column cannot
					// attach the same foreign keys again.
					sapToProdConstraints.Remove(key);
				}

				if (prodToDbIndices.TryGetValue(key, out dst))
				{
					IndexDefXml idx = null;

					indexName = null;

					foreach (DataRow dr in dst)
					{
						string idxName = Convert.ToString(dr["index_name"]);

						// A change of index name starts a new IndexDefXml; later rows add columns
						// to it.
						if (indexName != idxName)
						{
							indexName = idxName;

							idx = new IndexDefXml();
							idx.Unique = Convert.ToInt32(dr["is_unique"]) != 0;
							// UniqueSpecified mirrors Unique, so the flag is marked as specified
							// only for unique indices.
							idx.UniqueSpecified = idx.Unique;
							idx.Columns = new List<IndexDefXml.Column>();
							idx.IncludeColumns = new List<IndexDefXml.IncludeColumn>();

							td.Indices.Add(idx);
						}

						// Included columns go to IncludeColumns and key columns to Columns,
						// keeping the key-column order from the query.
						if (Convert.ToInt32(dr["is_included_column"]) != 0)
						{
							var c = new IndexDefXml.IncludeColumn();
							c.Name = Convert.ToString(dr["column_name"]);

							idx.IncludeColumns.Add(c);
						}
						else
						{
							var c = new IndexDefXml.Column();
							c.Name = Convert.ToString(dr["column_name"]);

							idx.Columns.Add(c);
						}
					}

					// As with foreign keys, removal attaches each index group at most once.
					prodToDbIndices.Remove(key);
				}
			}
		}
	}
}
