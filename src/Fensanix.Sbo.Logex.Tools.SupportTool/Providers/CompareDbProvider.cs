/*
 * Compares the schema of the two databases named in CmpSettings and returns the differences as
 * rows of a three-column DataTable: a description, then one cell per database. GetCompareResult
 * resets the static dictionaries and runs every Collect step, which fills them from both databases
 * using slot 0 for Db1 and slot 1 for Db2. It then runs every Add...Diff step to turn the entries
 * into rows. All state lives in static fields shared across calls, so CmpSettings must be set
 * before a call, and tables and views must be collected before columns because the column lookup
 * depends on them.
 */
using System.Collections.Generic;
using System.Data;

using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Tools.SupportTool.TreeNodeTypes;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Providers
{
    public class CompareDbProvider
    {
        /// <summary>
        /// Set by callers before GetCompareResult. Its Db1 and Db2 values name both the databases
        /// that are read and the two result columns, and its flags pick which categories are
        /// collected and reported.
        /// </summary>
        public static CompareDbSettings CmpSettings;
        /// <summary>
        /// Keyed by object name. Each Comp holds one slot per database, slot 0 for Db1 and slot 1
        /// for Db2, and a slot is filled when that database is read.
        /// </summary>
        private static TordeniaDictionary<string, Comp> CmpTables;
        private static TordeniaDictionary<string, Comp> CmpViews;
        private static TordeniaDictionary<string, Comp> CmpStoredProcedures;
        private static TordeniaDictionary<string, Comp> CmpFunctions;
        private static TordeniaDictionary<string, Comp> CmpSynonyms;
        private static TordeniaDictionary<string, Comp> CmpAddOnFiles;
        private static TordeniaDictionary<string, Comp> CmpWfFiles;
        private static TordeniaDictionary<string, Comp> CmpParameterSettings;

        /// <summary>
        /// Called at the start of every comparison so that entries from an earlier run do not mix
        /// into the new one.
        /// </summary>
        private static void InitStructures()
        {
            CmpTables = new TordeniaDictionary<string, Comp>();
            CmpViews = new TordeniaDictionary<string, Comp>();
            CmpStoredProcedures = new TordeniaDictionary<string, Comp>();
            CmpFunctions = new TordeniaDictionary<string, Comp>();
            CmpSynonyms = new TordeniaDictionary<string, Comp>();
            CmpAddOnFiles = new TordeniaDictionary<string, Comp>();
            CmpWfFiles = new TordeniaDictionary<string, Comp>();
            CmpParameterSettings = new TordeniaDictionary<string, Comp>();
        }

        public static DataTable GetCompareResult(BaseNodeType baseNode, List<string> columnToolTips, HighLightedCells highlightedCells)
        {
            DataTable resultTab = new DataTable();
            resultTab.Columns.Add("Description");
            resultTab.Columns.Add(CmpSettings.Db1);
            resultTab.Columns.Add(CmpSettings.Db2);

            resultTab.Rows.Add("Under construction...");

            // Collection order matters: CollectColumns only records columns whose table or view
            // name is already in CmpTables or CmpViews.
            InitStructures();
            CollectTablesAndViews();
            CollectColumns();
            CollectKeys();
            CollectStoredProcedures();
            CollectFunctions();
            CollectSynonyms();
            CollectAddOnFiles();
            CollectWfFiles();
            CollectParameterSettings();

            // Rows are appended in this order, so table rows come before view rows, which come
            // before field rows.
            AddTableDiff(resultTab);
            AddViewDiff(resultTab);
            AddColumnsDiff(resultTab);
            AddKeysDiff(resultTab);
            AddStoredProceduresDiff(resultTab);
            AddFunctionsDiff(resultTab);
            AddSynonymsDiff(resultTab);
            AddAddOnFilesDiff(resultTab);
            AddWfFilesDiff(resultTab);
            AddParameterSettingsDiff(resultTab);

            // Counts every row in resultTab, including the first row added above.
            columnToolTips.Add(string.Format("Number of differences: {0}", resultTab.Rows.Count));

            return resultTab;
        }

        private static void CollectTablesAndViews()
        {
            // Tables and views are read when either flag is set, because both dictionaries come
            // from one query per database. Columns are only compared for names found here, so with
            // both flags off no field rows appear.
            if (CmpSettings.Tables || CmpSettings.Views)
            {
                DataTable tabDb = DbConn.GetTablesAndViewsOfDatabase(CmpSettings.Db1);
                if (tabDb != null)
                {
                    ProcessTablesAndViews(tabDb, 0);
                }

                tabDb = DbConn.GetTablesAndViewsOfDatabase(CmpSettings.Db2);
                if (tabDb != null)
                {
                    ProcessTablesAndViews(tabDb, 1);
                }
            }
        }

        /// <summary>
        /// Adds each row's TABLE_NAME to CmpTables when TABLE_TYPE is exactly "BASE TABLE", or to
        /// CmpViews when it is "VIEW"; rows of any other type are skipped. A name already seen in
        /// the other database only has its dbIdx slot filled, so an object present in both
        /// databases ends up with both slots set.
        /// </summary>
        private static void ProcessTablesAndViews(DataTable tabDb, int dbIdx)
        {
            foreach (DataRow trow in tabDb.Rows)
            {
                string tableName = trow.Field<string>("TABLE_NAME");
                string tableType = trow.Field<string>("TABLE_TYPE");
                if (tableType.Equals("BASE TABLE"))
                {
                    // BASE TABLE --> CmpTables
                    if (CmpTables.ContainsKey(tableName))
                    {
                        CmpTables[tableName].Dbs[dbIdx] = new CmpTable();
                    }
                    else
                    {
                        CmpTables.Add(tableName, new Comp(dbIdx, new CmpTable()));
                    }
                }
                else if (tableType.Equals("VIEW"))
                {
                    // VIEW --> CmpViews
                    if (CmpViews.ContainsKey(tableName))
                    {
                        CmpViews[tableName].Dbs[dbIdx] = new CmpTable();
                    }
                    else
                    {
                        CmpViews.Add(tableName, new Comp(dbIdx, new CmpTable()));
                    }
                }
            }
        }

        private static void CollectColumns()
        {
            if (CmpSettings.Columns)
            {
                DataTable tabDb = DbConn.GetTableFields(CmpSettings.Db1, null);
                if (tabDb != null)
                {
                    ProcessColumns(tabDb, 0);
                }

                tabDb = DbConn.GetTableFields(CmpSettings.Db2, null);
                if (tabDb != null)
                {
                    ProcessColumns(tabDb, 1);
                }
            }
        }

        private static void ProcessColumns(DataTable tabDb, int dbIdx)
        {
            string memTableName = string.Empty;             // Speed up only. Previous row TABLE_NAME ("container")

            foreach (DataRow crow in tabDb.Rows)
            {
                // ORDER BY: TABLE_NAME, POSITION

                string tableName = crow.Field<string>("TABLE_NAME");
                // Rows arrive ordered by table. Once memTableName holds a table whose columns must
                // be skipped, the following rows of that table are passed over without a lookup.
                // After a column is recorded, memTableName is empty, so the next row is looked up
                // again even if it belongs to the same table.
                if (!tableName.Equals(memTableName))
                {
                    if (CmpTables.ContainsKey(tableName))
                    {
                        memTableName = ProcessColumnRow(tableName, crow, CmpTables, dbIdx); // BASE TABLE
                    }
                    else if (CmpViews.ContainsKey(tableName))
                    {
                        memTableName = ProcessColumnRow(tableName, crow, CmpViews, dbIdx); // VIEW
                    }
                    else
                    {
                        // A name missing from both dictionaries is remembered so that the rest of
                        // its rows are skipped.
                        memTableName = tableName;
                    }
                }
            }
        }

        /// <summary>
        /// Records one column in the Fields dictionary of the slot-0 CmpTable, which holds the
        /// fields of both databases. A column seen before gets its dbIdx slot set, and a new column
        /// is added with only that slot. Returns tableName when the entry is not Comparable, so
        /// ProcessColumns skips the rest of that table's rows, and an empty string otherwise.
        /// </summary>
        private static string ProcessColumnRow(string tableName, DataRow crow, TordeniaDictionary<string, Comp> cmpObject, int dbIdx)
        {
            if (cmpObject[tableName].Comparable)
            {
                // Table or View ==> Field
                string columnName = crow.Field<string>("COLUMN_NAME");
                CmpField cmpField = new CmpField(crow.Field<int>("POSITION"),
                    ProcessFieldType(crow.Field<string>("DATA_TYPE"), crow.Field<int?>("LENGTH"), crow.Field<int?>("SCALE")),
                    FielIsNullable(crow.Field<string>("IS_NULLABLE")));

                if (((CmpTable)cmpObject[tableName].Dbs[0]).Fields.ContainsKey(columnName))
                {
                    ((CmpTable)cmpObject[tableName].Dbs[0]).Fields[columnName].Dbs[dbIdx] = cmpField;
                }
                else
                {
                    ((CmpTable)cmpObject[tableName].Dbs[0]).Fields.Add(columnName, new Comp(dbIdx, cmpField));
                }
            }
            else
            {
                // The (Base) Table or View of the field doesn't exist. Do nothing.
                return tableName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds the type text that is compared between databases. Types outside lengthTypes get
        /// their length appended, plus the scale when it is non-zero. For example, ("decimal", 19,
        /// 6) gives "decimal(19,6)", ("nvarchar", 50, null) gives "nvarchar(50)", ("decimal", 10,
        /// 0) gives "decimal(10)", and ("int", 10, 0) stays "int".
        /// </summary>
        private static string ProcessFieldType(string type, int? length, int? precision)
        {
            // ADD : MSSQL - https://docs.microsoft.com/en-us/dotnet/framework/data/adonet/sql-server-data-type-mappings
            List<string> lengthTypes = new List<string>()
                { "bigint", "datetime", "float", "int", "image", "ntext", "smallint", "varbinary",          // MSSQL
                  "BIGINT", "BLOB", "CLOB", "DATE", "DOUBLE", "INTEGER", "NCLOB", "SMALLINT", "TIMESTAMP",  // HANA
                  "TINYINT"
                };

            // List.Contains compares case-sensitively, so a type only counts as listed in the
            // exact case written. A type with no length is returned unchanged.
            if (!lengthTypes.Contains(type) && length.HasValue)
            {
                string scale = (precision.HasValue && precision.Value != 0) ? string.Format(",{0}", precision.Value) : string.Empty;
                return string.Format("{0}({1}{2})", type, length, scale);
            }

            return type;
        }

        /// <summary>
        /// Returns true for YES or TRUE in any letter case; any other text, including NO and FALSE,
        /// gives false.
        /// </summary>
        private static bool FielIsNullable(string isNullable)
        {
            // MSSQL: <YES | NO>
            // HANA:  <TRUE | FALSE>
            return (isNullable.Equals("YES", System.StringComparison.OrdinalIgnoreCase) || isNullable.Equals("TRUE", System.StringComparison.OrdinalIgnoreCase));
        }

        private static void CollectKeys()
        {
            if (CmpSettings.Keys)
            {
            }
        }

        private static void CollectStoredProcedures()
        {
            if (CmpSettings.StoredProcedures)
            {
            }
        }

        private static void CollectFunctions()
        {
            if (CmpSettings.Functions)
            {
            }
        }

        private static void CollectSynonyms()
        {
            if (CmpSettings.Synonyms)
            {
            }
        }

        private static void CollectAddOnFiles()
        {
            if (CmpSettings.AddOnFiles)
            {
            }
        }

        private static void CollectWfFiles()
        {
            if (CmpSettings.WfFiles)
            {
            }
        }

        private static void CollectParameterSettings()
        {
            if (CmpSettings.ParameterSettings)
            {
            }
        }

        /// <summary>
        /// Adds a row only for entries whose Comp reports Differs, with one existence cell per
        /// database.
        /// </summary>
        private static void AddTableDiff(DataTable dt)
        {
            if (CmpSettings.Tables)
            {
                foreach (KeyValuePair<string, Comp> diff in CmpTables)
                {
                    if (diff.Value.Differs)
                    {
                        dt.Rows.Add("Table   " + diff.Key, Existence(diff.Value.Dbs[0]), Existence(diff.Value.Dbs[1]));
                    }
                }
            }
        }

        private static void AddViewDiff(DataTable dt)
        {
            if (CmpSettings.Views)
            {
                foreach (KeyValuePair<string, Comp> diff in CmpViews)
                {
                    if (diff.Value.Differs)
                    {
                        dt.Rows.Add("View   " + diff.Key, Existence(diff.Value.Dbs[0]), Existence(diff.Value.Dbs[1]));
                    }
                }
            }
        }

        /// <summary>
        /// Field rows are produced only for tables or views whose Comp is Comparable, and only when
        /// the matching Tables or Views flag is also set.
        /// </summary>
        private static void AddColumnsDiff(DataTable dt)
        {
            if (CmpSettings.Columns)
            {
                if (CmpSettings.Tables)
                {
                    foreach (KeyValuePair<string, Comp> diff in CmpTables)
                    {
                        if (diff.Value.Comparable)
                        {
                            AddColumnsDiff(dt, "Table   " + diff.Key, ((CmpTable)diff.Value.Dbs[0]).Fields);
                        }
                    }
                }

                if (CmpSettings.Views)
                {
                    foreach (KeyValuePair<string, Comp> diff in CmpViews)
                    {
                        if (diff.Value.Comparable)
                        {
                            AddColumnsDiff(dt, "View   " + diff.Key, ((CmpTable)diff.Value.Dbs[0]).Fields);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports at most one row per field, checking in this order: presence in only one
        /// database, then a different type text from ProcessFieldType, then a different
        /// nullability. For example, a field that is int in one database and bigint in the other
        /// yields a single type row, even if its nullability also differs.
        /// </summary>
        private static void AddColumnsDiff(DataTable dt, string tabOrView, TordeniaDictionary<string, Comp> fields)
        {
            foreach (KeyValuePair<string,Comp> diff in fields)
            {
                if (diff.Value.Differs)
                {
                    dt.Rows.Add(tabOrView + "   Field   " + diff.Key, Existence(diff.Value.Dbs[0]), Existence(diff.Value.Dbs[1]));
                }
                else if (!((CmpField)diff.Value.Dbs[0]).Type.Equals(((CmpField)diff.Value.Dbs[1]).Type))
                {
                    // Differ by type
                    dt.Rows.Add(tabOrView + "   Field   " + diff.Key, diff.Value.Dbs[0], diff.Value.Dbs[1]);
                }
                else if (((CmpField)diff.Value.Dbs[0]).IsNullable != ((CmpField)diff.Value.Dbs[1]).IsNullable)
                {
                    // Differ by nullable
                    dt.Rows.Add(tabOrView + "   Field   " + diff.Key, Nullable(((CmpField)diff.Value.Dbs[0]).IsNullable), Nullable(((CmpField)diff.Value.Dbs[1]).IsNullable));
                }
            }
        }

        private static string Nullable(bool isNullable)
        {
            return isNullable ? "nullable" : "NOT NULLABLE";
        }

        private static void AddKeysDiff(DataTable dt)
        {
            if (CmpSettings.Keys)
            {
            }
        }

        private static void AddStoredProceduresDiff(DataTable dt)
        {
            if (CmpSettings.StoredProcedures)
            {
            }
        }

        private static void AddFunctionsDiff(DataTable dt)
        {
            if (CmpSettings.Functions)
            {
            }
        }

        private static void AddSynonymsDiff(DataTable dt)
        {
            if (CmpSettings.Synonyms)
            {
            }
        }

        private static void AddAddOnFilesDiff(DataTable dt)
        {
            if (CmpSettings.AddOnFiles)
            {
            }
        }

        private static void AddWfFilesDiff(DataTable dt)
        {
            if (CmpSettings.WfFiles)
            {
            }
        }

        private static void AddParameterSettingsDiff(DataTable dt)
        {
            if (CmpSettings.ParameterSettings)
            {
            }
        }

        /// <summary>
        /// Gives "Not exist" for a null slot and an empty cell for a present one, so only the
        /// missing side is marked.
        /// </summary>
        private static string Existence(object obj)
        {
            return obj == null ? "Not exist" : string.Empty;
        }
    }
}
