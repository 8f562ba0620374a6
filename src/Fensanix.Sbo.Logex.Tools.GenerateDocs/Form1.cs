/*
 * Collects table definitions from a database and from two assemblies into one sorted dictionary
 * keyed by table name, then writes them out as an HTML document and opens it. The button handler
 * drives the whole run: it parses the connection string given to the constructor, scans the
 * database schema, merges in SAP Business One user-defined field metadata through ScanSbo, then
 * adds definitions found by scanning the assemblies. AddTableListToHtml is then called three times
 * with different TableKind filters, so the page has one section per kind of table. Progress goes
 * to the shared log text box. Only while a debugger is attached, each TORDENIA_ table is also
 * serialized to its own XML file for a code template.
 */
#region using

using System;
using Fensanix.Foundation.Data.Sbo;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Collections;
using System.Data.SqlClient;
using System.Xml;
using Fensanix.Foundation.Convertors;
using System.IO;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.DatabaseModeling;
using System.Xml.Serialization;
using Fensanix.Foundation.Utilities;

#endregion

namespace Fensanix.Sbo.Logex.Tools.GenerateDocs
{
    /// <summary>
    /// Window with a single button that starts documentation generation and a multi-line text box
    /// that logs progress.
    /// </summary>
    public class Form1 : Fensanix.Foundation.WinGui.Sbo.Form
    {
        #region constructor

        /// <summary>
        /// Only stores the connection string; it is parsed and a connection is opened only when the
        /// button is clicked.
        /// </summary>
        public Form1(string connString)
        {
            m_connString = connString;
            InitializeComponent();
        }

        #endregion

        #region private fields

        /// <summary>
        /// Raw connection string, shown in the log on load and parsed on each button click.
        /// </summary>
        string m_connString;

        #endregion

        #region ScanSbo

        /// <summary>
        /// Merges the user-defined fields whose AliasID starts with TORDENIA_ into tableDefs, keyed by
        /// upper-case table name. The per-row grouping below only works because the rows come
        /// ordered by table, alias and index.
        /// </summary>
        private void ScanSbo(TordeniaDbConnection conn, TordeniaSortedDictionary<string, DbmUtil.TableDef> tableDefs)
        {
            // Shows which company database is being scanned; each table found is logged below it
            // as "[NAME]".
            m_txtLog.AppendText("\r\nScanning SBO " + conn.ConnectionStringObject.CompanyDB + " ...\r\n\r\n");

            // The SELECT list differs by server type, because HANA's column catalog has one LENGTH
            // column rather than separate precision and character-length columns.
            var dbQueryBuilder = conn.DbTool.GetQueryBuilder(false);
            if (conn.DbTool.DbServerType == DbServerType.HANA)
            {
                // For INTEGER, DECIMAL and SMALLINT, LENGTH is returned as numeric_precision with
                // a null character_maximum_length; for every other type it is the other way round,
                // so the reader sees the same columns on both servers.
                dbQueryBuilder.Append("SELECT c.table_name, column_name, data_type_name as data_type, is_nullable");
                dbQueryBuilder.Append(@",CASE WHEN c.DATA_TYPE_NAME = 'INTEGER' OR c.DATA_TYPE_NAME = 'DECIMAL' OR c.DATA_TYPE_NAME = 'SMALLINT' THEN c.LENGTH ELSE NULL END AS ""numeric_precision"",
                    CASE WHEN c.DATA_TYPE_NAME = 'INTEGER' OR c.DATA_TYPE_NAME = 'DECIMAL' OR c.DATA_TYPE_NAME = 'SMALLINT' THEN NULL ELSE c.LENGTH END AS ""character_maximum_length"",
                    c.SCALE AS ""numeric_scale""");
            }
            else
            {
                dbQueryBuilder.Append("SELECT c.table_name, column_name, data_type, is_nullable, character_maximum_length, numeric_precision, numeric_scale");
            }
            // User-defined field metadata from CUFD: description, type code, edit type, edit size
            // and default.
            dbQueryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("CUFD", "Descr"));
            dbQueryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("CUFD", "TypeID"));
            dbQueryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("CUFD", "EditType"));
            dbQueryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("CUFD", "EditSize"));
            dbQueryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("CUFD", "Dflt"));
            // Allowed-value columns from UFD1; its Descr gets the alias av_descr so it can be read
            // apart from CUFD's Descr.
            dbQueryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("UFD1", "IndexID"));
            dbQueryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("UFD1", "FldValue"));
            dbQueryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("UFD1", "Descr", "av_descr"));

            dbQueryBuilder.AppendFormat(@"
 FROM {0}", SqlCommandHelper.EscapeTableName("CUFD"));
            if (conn.DbTool.DbServerType == DbServerType.HANA)
            {
                dbQueryBuilder.Append(@"
 INNER JOIN sys.table_columns c");
            }
            else
            {
                dbQueryBuilder.Append(@"
 INNER JOIN information_schema.columns c");
            }
            dbQueryBuilder.AppendFormat(" ON c.table_name = {0}", SqlCommandHelper.EscapeTableColumnName("CUFD", "TableID"));
            // The flag is set only around the column-name condition and cleared before the next
            // join is appended.
            dbQueryBuilder.Flags(QBF.CaseSensitiveGetNameRestore);
            // The physical column is named U_ followed by the alias, so AliasID TORDENIA_QTY matches
            // column U_TORDENIA_QTY.
            dbQueryBuilder.AppendFormat(" AND c.column_name = 'U_' || {0}", SqlCommandHelper.EscapeTableColumnName("CUFD", "AliasID"));
            dbQueryBuilder.Flags(QBF.CLEAR);
            dbQueryBuilder.AppendFormat(@"
 LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("UFD1"));
            // A LEFT JOIN keeps fields that have no allowed values; they come back as one row with
            // a null IndexID.
            dbQueryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("UFD1", "TableID"), SqlCommandHelper.EscapeTableColumnName("CUFD", "TableID"));
            dbQueryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("UFD1", "FieldID"), SqlCommandHelper.EscapeTableColumnName("CUFD", "FieldID"));
            // In LIKE, '_' matches any single character, so this keeps aliases that start with TORDENIA
            // followed by at least one more character.
            dbQueryBuilder.AppendFormat(@"
 WHERE {0} LIKE 'TORDENIA_%'", SqlCommandHelper.EscapeTableColumnName("CUFD", "AliasID"));
            if (conn.DbTool.DbServerType == DbServerType.HANA)
            {
                // The join matches on table name only, so on HANA the rows are limited to the
                // schema of the connected database.
                dbQueryBuilder.AppendFormat(@"
 AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("C", "SCHEMA_NAME"), SqlCommandHelper.FormatAndEscapeColumnValue(conn.Database, conn.DbCultureInfo));
            }
            // Sorting by table, then alias, then value index makes all rows of one field arrive
            // together, one row per allowed value.
            dbQueryBuilder.AppendFormat(@"
 ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("CUFD", "TableID"));
            dbQueryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("CUFD", "AliasID"));
            dbQueryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("UFD1", "IndexID"));

            var query = dbQueryBuilder.ToString();

            System.Data.Common.DbDataReader rd = conn.CreateCommand(query).ExecuteReader();
            DbmUtil.TableDef tableDef = null;
            DbmUtil.ColumnDef columnDef = null;
            while (rd.Read())
            {
                // Trimmed and upper-cased so the name matches the dictionary keys that are looked
                // up and created below.
                string tableName = rd["table_name"].ToString().Trim().ToUpper();
                // A new table starts only when the name changes; columnDef is reset so a
                // same-named column in the previous table is never reused.
                if (tableDef == null || tableDef.Name != tableName)
                {
                    m_txtLog.AppendText("[" + tableName + "]\r\n");
                    // A table already added by the database scan is extended rather than replaced.
                    if (!tableDefs.TryGetValue(tableName, out tableDef))
                    {
                        tableDef = new DbmUtil.TableDef();
                        tableDef.Name = tableName;
                        tableDefs[tableDef.Name] = tableDef;
                    }
                    columnDef = null;
                }

                string columnName = rd["COLUMN_NAME"].ToString().Trim();
                // Rows for the same column repeat once per allowed value, so the column is
                // searched for only when the name changes. The search is case-insensitive and
                // linear over the table's columns.
                if (columnDef == null || columnDef.Name != columnName)
                {
                    columnDef = null;
                    foreach (var cdef in tableDef.Columns)
                    {
                        if (string.Compare(cdef.Name, columnName, true) == 0)
                        {
                            columnDef = cdef;
                            break;
                        }
                    }
                    if (columnDef == null)
                    {
                        columnDef = new DbmUtil.ColumnDef();
                        columnDef.Name = columnName;
                        tableDef.Columns.Add(columnDef);
                    }
                }

                // Column details are filled only once: if DataType is already set, from an earlier
                // row or an earlier scan, this row contributes only its allowed value.
                if (string.IsNullOrEmpty(columnDef.DataType))
                {
                    columnDef.DataType = rd["DATA_TYPE"].ToString().Trim().ToLower();
                    object value;
                    value = rd["CHARACTER_MAXIMUM_LENGTH"];
                    columnDef.Length = SystemInt32Convertor.ObjectToIntOrNull(value);
                    value = rd["NUMERIC_PRECISION"];
                    columnDef.NumericPrecision = SystemInt32Convertor.ObjectToIntOrNull(value);
                    value = rd["NUMERIC_SCALE"];
                    columnDef.NumericScale = SystemInt32Convertor.ObjectToIntOrNull(value);

                    columnDef.Descr = Convert.ToString(rd["Descr"]).Trim();
                    // DataType is replaced by the CUFD type code, so the information-schema type
                    // read above does not survive. Codes other than the five below stay as the raw
                    // code, with the length read from the schema.
                    columnDef.DataType = Convert.ToString(rd["TypeID"]).Trim();
                    switch (columnDef.DataType)
                    {
                        case "A":
                            columnDef.DataType = "SBO:Alpha";
                            // For alphanumeric fields the editable size from CUFD is used as the
                            // length in place of the schema length.
                            columnDef.Length = SystemInt32Convertor.ObjectToIntOrNull(rd["EditSize"]);
                            break;
                        case "M":
                            columnDef.DataType = "SBO:Memo";
                            columnDef.Length = null;
                            break;
                        case "N":
                            columnDef.DataType = "SBO:Numeric";
                            columnDef.Length = null;
                            break;
                        case "D":
                            columnDef.DataType = "SBO:Date";
                            columnDef.Length = null;
                            break;
                        case "B":
                            columnDef.DataType = "SBO:Float";
                            columnDef.Length = null;
                            break;
                    }
                    string t = Convert.ToString(rd["EditType"]).Trim();
                    // The edit type is appended to the type, so code N with edit type Q becomes
                    // "SBO:Numeric, Quantity", and an unlisted edit type X gives "SBO:Numeric,
                    // [X]".
                    switch (t)
                    {
                        case "P":
                            columnDef.DataType += ", Price";
                            break;
                        case "Q":
                            columnDef.DataType += ", Quantity";
                            break;
                        default:
                            if (!string.IsNullOrEmpty(t))
                            {
                                columnDef.DataType += ", [" + t + "]";
                            }
                            break;
                    }
                    columnDef.Default = Convert.ToString(rd["Dflt"]).Trim();
                }
                // A non-empty IndexID means a UFD1 row matched, so the row carries one allowed
                // value.
                if (!Tester.IsNullOrEmpty(rd["IndexID"]))
                {
                    object value = rd["FldValue"];
                    // Value and description are stored in SQL literal form: quoted and escaped, or
                    // the bare word NULL when the database value is null.
                    value = Tester.IsNull(value) ? "NULL" : "'" + SqlCommandHelper.EscapeColumnValue(value) + "'";
                    object descr = rd["av_descr"];
                    descr = Tester.IsNull(descr) ? "NULL" : "'" + SqlCommandHelper.EscapeColumnValue(descr) + "'";
                    columnDef.AllowedValues.Add(value.ToString(), descr.ToString());
                }
            }
            rd.Close();
        }

        #endregion

        #region Sample of HTML generation

        /// <summary>
        /// Appends to body a heading, a description paragraph, a column table and a rule for each
        /// table whose kind matches filter. Tables are visited in the dictionary's sorted order.
        /// </summary>
        void AddTableListToHtml(XmlDocument xmlDoc, XmlElement body, TordeniaSortedDictionary<string, DbmUtil.TableDef> tableDefs, TableKind filter)
        {
            foreach (var tableDef in tableDefs.Values)
            {
                bool sboUserDefTable = tableDef.Name.ToUpper().StartsWith("@TORDENIA_");
                bool tordeniaTable = tableDef.Name.ToUpper().StartsWith("TORDENIA_");
                // The two prefixes cannot both match, since one starts with '@', so each table
                // falls into exactly one kind. For example "@TORDENIA_X" is a user-defined table,
                // "TORDENIA_X" is a TORDENIA table, and "OITM" is a standard table.
                if ((filter == TableKind.SboStdTable && !sboUserDefTable && !tordeniaTable) || (filter == TableKind.SboUserDefTable && sboUserDefTable) || (filter == TableKind.TordeniaTable && tordeniaTable))
                {
                    // A description of exactly "<void>" hides the table from the page.
                    if (string.Compare(tableDef.Descr, "<void>") == 0)
                    {
                        continue;
                    }
                    // A line break between sections, so the written HTML source is easier to read.
                    body.AppendChild(xmlDoc.CreateTextNode("\r\n"));
                    XmlElement e = xmlDoc.CreateElement("h2");
                    e.InnerText = string.Format("Table {0}", tableDef.Name);
                    body.AppendChild(e);
                    e = xmlDoc.CreateElement("p");
                    // A missing description is flagged in red only for TORDENIA_ tables. Other tables
                    // get a generic note.
                    if (string.IsNullOrEmpty(tableDef.Descr))
                    {
                        if (tordeniaTable)
                        {
                            e.SetAttribute("style", "background:red;color=white");
                            e.InnerText = "<description missing>";
                        }
                        else
                        {
                            e.InnerText = "SAP Business One or other table.";
                        }
                    }
                    else
                    {
                        e.InnerText = tableDef.Descr;
                    }
                    body.AppendChild(e);
                    XmlElement tbl = xmlDoc.CreateElement("table");
                    tbl.SetAttribute("style", "border-collapse:collapse");
                    body.AppendChild(tbl);

                    // Header row; the seven header cells must stay in the same order as the seven
                    // data cells added per column below.
                    XmlElement tr = xmlDoc.CreateElement("tr");
                    tr.SetAttribute("style", "background:silver;color:white");
                    tbl.AppendChild(tr);

                    e = xmlDoc.CreateElement("th");
                    e.InnerText = "Name";
                    tr.AppendChild(e);

                    e = xmlDoc.CreateElement("th");
                    e.InnerText = "Data type";
                    tr.AppendChild(e);

                    e = xmlDoc.CreateElement("th");
                    e.InnerText = "Char.len.";
                    tr.AppendChild(e);

                    e = xmlDoc.CreateElement("th");
                    e.InnerText = "Num.prec.";
                    tr.AppendChild(e);

                    e = xmlDoc.CreateElement("th");
                    e.InnerText = "Num.scale";
                    tr.AppendChild(e);

                    e = xmlDoc.CreateElement("th");
                    e.InnerText = "Default / allowed values";
                    tr.AppendChild(e);

                    e = xmlDoc.CreateElement("th");
                    e.InnerText = "Description";
                    tr.AppendChild(e);

                    foreach (DbmUtil.ColumnDef columnDef in tableDef.Columns)
                    {
                        tr = xmlDoc.CreateElement("tr");
                        tr.SetAttribute("style", "vertical-align:top");
                        tbl.AppendChild(tr);

                        e = xmlDoc.CreateElement("td");
                        e.SetAttribute("style", "padding:0 10;border-bottom:1px solid silver");
                        e.InnerText = columnDef.Name;
                        tr.AppendChild(e);

                        e = xmlDoc.CreateElement("td");
                        e.SetAttribute("style", "padding:0 10;border-bottom:1px solid silver");
                        e.InnerText = columnDef.DataType;
                        tr.AppendChild(e);

                        e = xmlDoc.CreateElement("td");
                        e.SetAttribute("style", "text-align:center;border-bottom:1px solid silver");
                        // A length of -1 is shown as "max"; a null length shows as an empty cell,
                        // because a nullable without a value formats as an empty string.
                        e.InnerText = (columnDef.Length.GetValueOrDefault(0) == -1) ? "max" : columnDef.Length.ToString();
                        tr.AppendChild(e);

                        e = xmlDoc.CreateElement("td");
                        e.SetAttribute("style", "text-align:center;border-bottom:1px solid silver");
                        e.InnerText = columnDef.NumericPrecision.ToString();
                        tr.AppendChild(e);

                        e = xmlDoc.CreateElement("td");
                        e.SetAttribute("style", "text-align:center;border-bottom:1px solid silver");
                        // The scale cell is left empty when the type is exactly "int" or
                        // "smallint".
                        if (columnDef.DataType != "int" && columnDef.DataType != "smallint")
                        {
                            e.InnerText = columnDef.NumericScale.ToString();
                        }
                        tr.AppendChild(e);

                        e = xmlDoc.CreateElement("td");
                        // Cell text: an empty default gives "<no default>" if there are allowed
                        // values and nothing otherwise; default N gives 'N'. Each allowed value
                        // then follows on its own line.
                        e.InnerText = string.IsNullOrEmpty(columnDef.Default) ? ((columnDef.AllowedValues.Count > 0) ? "<no default>" : "") : "'" + SqlCommandHelper.EscapeColumnValue(columnDef.Default) + "'";
                        e.SetAttribute("style", "border-bottom:1px solid silver");
                        foreach (var e2 in columnDef.AllowedValues)
                        {
                            // InnerXml parses markup, so each key and value is escaped first.
                            // "=&gt;" renders as "=>".
                            e.InnerXml += "<br/>" + System.Security.SecurityElement.Escape(e2.Key) + " =&gt; " + System.Security.SecurityElement.Escape(e2.Value);
                        }
                        tr.AppendChild(e);

                        e = xmlDoc.CreateElement("td");
                        // Columns without a description are flagged in red.
                        if (string.IsNullOrEmpty(columnDef.Descr))
                        {
                            e.SetAttribute("style", "background:red;color=white;border-bottom:1px solid silver");
                            e.InnerText = "<missing>";
                        }
                        else
                        {
                            e.SetAttribute("style", "padding:0 10;border-bottom:1px solid silver");
                            e.InnerText = columnDef.Descr;
                        }
                        tr.AppendChild(e);
                    }

                    body.AppendChild(xmlDoc.CreateElement("hr"));
                }
            }
        }

        #endregion

        #region MakeUdtTableCreationSamples

        /// <summary>
        /// The order matters: both scans run on one open connection, ScanDb before ScanSbo so that
        /// ScanSbo extends existing entries, and the assemblies are scanned into the same
        /// dictionary after the connection is disposed.
        /// </summary>
        private void m_btnSapTablesDoc_Click(object sender, EventArgs e)
        {
            var tableDefs = new TordeniaSortedDictionary<string, DbmUtil.TableDef>();
            using (var conn = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(m_connString, true)))
            {
                conn.Open();
                DbmUtil.ScanDb(conn, null, tableDefs, true);
                ScanSbo(conn, tableDefs);
            }
            DbmUtil.ScanAssembly(Assembly.Load("Fensanix.Foundation.Data.Sbo"), tableDefs);
            // The ...Common namespaces are built into these two assemblies.
            DbmUtil.ScanAssembly(Assembly.Load("Fensanix.Sbo.Logex.Data"), tableDefs);

            // Relative file name, so the page is written to the process's current directory and
            // overwritten on each run.
            XmlWriter wr = XmlWriter.Create(Definitions.OUTPUT_HTML_FILE);
            // The whole page is built in memory and written to the file only once it is complete.
            XmlDocument doc = new XmlDocument();
            XmlElement html = doc.CreateElement("html");
            doc.AppendChild(html);
            XmlElement body = doc.CreateElement("body");
            html.AppendChild(body);
            XmlElement th1;

            th1 = doc.CreateElement("h1");
            th1.InnerText = "User Defined Fields on SAP Business One tables";
            body.AppendChild(th1);
            body.AppendChild(doc.CreateElement("hr"));

            // The three sections run in this order, each picking its own kind of table from the
            // same dictionary.
            AddTableListToHtml(doc, body, tableDefs, TableKind.SboStdTable);

            th1 = doc.CreateElement("h1");
            th1.InnerText = "User Defined Tables";
            body.AppendChild(th1);
            body.AppendChild(doc.CreateElement("hr"));

            AddTableListToHtml(doc, body, tableDefs, TableKind.SboUserDefTable);

            th1 = doc.CreateElement("h1");
            th1.InnerText = "Fensanix tables";
            body.AppendChild(th1);
            body.AppendChild(doc.CreateElement("hr"));

            AddTableListToHtml(doc, body, tableDefs, TableKind.TordeniaTable);

            doc.WriteTo(wr);
            wr.Close();
            // Process.Start with a file name opens it in the program associated with .html. Mono's
            // shell execute never reaches the desktop's opener, so elsewhere it is started by name.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                System.Diagnostics.Process.Start(Definitions.OUTPUT_HTML_FILE);
            else
                System.Diagnostics.Process.Start("xdg-open", "\"" + Definitions.OUTPUT_HTML_FILE + "\"");
            // Without a debugger the handler ends here; the XML export below runs only in a debug
            // session.
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                return;
            }

            foreach (var tableDef in tableDefs)
            {
                // Only TORDENIA_ tables are exported, and keys containing "*" are skipped.
                if (!tableDef.Key.StartsWith("TORDENIA_"))
                {
                    continue;
                }

                if (tableDef.Key.Contains("*"))
                {
                    continue;
                }

                // Tables marked "<void>" are left out here as well as from the HTML.
                if (tableDef.Value.Descr == "<void>")
                {
                    continue;
                }

                TableDefXml td = new TableDefXml();
                td.Name = tableDef.Value.Name;
                if (!string.IsNullOrEmpty(tableDef.Value.ObjectName))
                {
                    if (tableDef.Value.ObjectName.EndsWith("Table"))
                    {
                        // A trailing "Table" is cut off, so "TordeniaItemTable" becomes "TordeniaItem".
                        td.ObjectName = tableDef.Value.ObjectName.Remove(tableDef.Value.ObjectName.Length - 5);
                    }
                    else
                    {
                        td.ObjectName = tableDef.Value.ObjectName;
                    }
                }
                td.Description = tableDef.Value.Descr;
                td.ColumnDefs = new System.Collections.Generic.List<ColumnDefXml>();
                foreach (var cd in tableDef.Value.Columns)
                {
                    ColumnDefXml c = new ColumnDefXml();
                    c.Name = cd.Name;
                    // Maps the stored type to a name for the template, matching on upper case.
                    // Types set by ScanSbo, such as "SBO:Alpha", match no case and become
                    // "<invalid>".
                    if (cd.DataType != null)
                    {
                        switch (cd.DataType.ToUpper())
                        {
                            case "SMALLINT":
                                c.Type = cd.DataType.ToUpper();
                                // These lines change the shared column definition itself, not a
                                // copy; the HTML has already been written, so the page is
                                // unaffected.
                                cd.Length = null; // not important
                                cd.NumericPrecision = null; // not important
                                cd.NumericScale = null; // not important
                                break;
                            case "INT":
                                c.Type = "INTEGER";
                                cd.Length = null; // not important
                                cd.NumericPrecision = null; // not important
                                cd.NumericScale = null; // not important
                                break;
                            case "NVARCHAR":
                            case "CHAR":
                            case "VARCHAR":
                            case "NCHAR":
                            case "VARBINARY":
                                c.Type = cd.DataType.ToUpper();
                                break;
                            case "NUMERIC":
                                c.Type = "DECIMAL";
                                break;
                            case "DATETIME":
                                c.Type = "TIMESTAMP";
                                break;
                            case "NTEXT":
                                c.Type = "NVARCHAR";
                                // NTEXT is exported as NVARCHAR with length -1, the same value the
                                // HTML shows as "max".
                                cd.Length = -1;
                                break;
                            default:
                                c.Type = "<invalid>";
                                break;
                        }
                    }
                    else
                    {

                        c.Type = "<undetermined>";
                    }
                    if (cd.Length != null)
                    {
                        c.Length = cd.Length.Value;
                    }
                    // Each optional number is paired with a Specified flag, so a missing value can
                    // be told apart from a real zero.
                    c.LengthSpecified = (cd.Length != null);
                    if (cd.NumericPrecision != null)
                    {
                        c.Precision = cd.NumericPrecision.Value;
                    }
                    c.PrecisionSpecified = (cd.NumericPrecision != null);
                    if (cd.NumericScale != null)
                    {
                        c.Scale = cd.NumericScale.Value;
                    }
                    c.ScaleSpecified = (cd.NumericScale != null);
                    if (cd.PrimaryKey != null)
                    {
                        // When PrimaryKey is null the export field keeps its default value.
                        c.PrimaryKey = cd.PrimaryKey.Value;
                    }
                    // A column whose nullability is unknown is exported as nullable.
                    c.Nullable = (cd.Nullable == null) || cd.Nullable.Value;
                    // An empty default is exported as null rather than as an empty string.
                    c.Default = (string.IsNullOrEmpty(cd.Default) ? null : cd.Default);
                    c.PropertyName = cd.PropertyName;
                    c.Description = cd.Descr;
                    td.ColumnDefs.Add(c);
                }
                td.ForeignKeys = tableDef.Value.ForeignKeys;
                td.Indices = tableDef.Value.Indices;

                // Root object of each file: the template name as an attribute and the table
                // definition as a child element.
                TordeniaSourceCodeByXml p = new TordeniaSourceCodeByXml();
                p.Template = "Fensanix.TableDef.template";
                p.TableDef = td;

                // The namespace set is shared static state and is rebuilt for every table, with
                // only the xsi prefix declared.
                XmlHelper.GlobalNamespaces = new XmlSerializerNamespaces();
                XmlHelper.GlobalNamespaces.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");

                string s = XmlHelper.WriteXml(p, false, true, System.Text.Encoding.UTF8);
                // The file is named after the untrimmed ObjectName, or the key when there is none,
                // so "TordeniaItemTable" gives "TordeniaItemTable.pmxxml" even though the exported
                // name is cut to "TordeniaItem".
                File.WriteAllBytes("C:\\Fensanix\\VsTemplateEngine\\" + (string.IsNullOrEmpty(tableDef.Value.ObjectName) ? tableDef.Key : tableDef.Value.ObjectName) + ".pmxxml", System.Text.Encoding.UTF8.GetBytes(s));

            }
        }

        /// <summary>
        /// Root type of the XML written for each table.
        /// </summary>
        [Serializable]
        public class TordeniaSourceCodeByXml
        {
            [XmlAttribute("template")]
            public string Template;

            [XmlElement("tableDef")]
            public TableDefXml TableDef;
        }
        #endregion

        /// <summary>
        /// Writes the connection string passed to the constructor into the log when the window
        /// loads.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            m_txtLog.AppendText("Connection string:\r\n\r\n");
            m_txtLog.AppendText(m_connString);
        }

        #region private definitions

        /// <summary>
        /// Constants used by the button handler.
        /// </summary>
        private static class Definitions
        {
            ///<summary>Output html file.</summary>
            public const string OUTPUT_HTML_FILE = "SBO certification - table descriptions.html";
        }

        /// <summary>
        /// The three sections of the HTML page; AddTableListToHtml sorts tables into them by name
        /// prefix.
        /// </summary>
        private enum TableKind { SboStdTable, SboUserDefTable, TordeniaTable };
        #endregion

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Starts generation through m_btnSapTablesDoc_Click.
        /// </summary>
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnSapTablesDoc;
        /// <summary>
        /// Shared log that both ScanSbo and Form1_Load append to.
        /// </summary>
        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtLog;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose call, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btnSapTablesDoc = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_txtLog = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.SuspendLayout();
            // 
            // m_btnSapTablesDoc
            // 
            this.m_btnSapTablesDoc.GradientColorOne = System.Drawing.Color.FromArgb(245, 231, 188);
            this.m_btnSapTablesDoc.GradientColorTwo = System.Drawing.Color.FromArgb(240, 209, 98);
            this.m_btnSapTablesDoc.Image = null;
            this.m_btnSapTablesDoc.LocalizationKey = null;
            this.m_btnSapTablesDoc.Location = new System.Drawing.Point(6, 28);
            this.m_btnSapTablesDoc.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnSapTablesDoc.Name = "m_btnSapTablesDoc";
            this.m_btnSapTablesDoc.Size = new System.Drawing.Size(108, 23);
            this.m_btnSapTablesDoc.TabIndex = 18;
            this.m_btnSapTablesDoc.Text = "SAP tables doc";
            this.m_btnSapTablesDoc.UseVisualStyleBackColor = true;
            this.m_btnSapTablesDoc.Click += new System.EventHandler(this.m_btnSapTablesDoc_Click);
            // 
            // m_txtLog
            // 
            this.m_txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtLog.BackColor = System.Drawing.Color.White;
            this.m_txtLog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtLog.Location = new System.Drawing.Point(9, 55);
            this.m_txtLog.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtLog.Multiline = true;
            this.m_txtLog.Name = "m_txtLog";
            this.m_txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_txtLog.Size = new System.Drawing.Size(627, 208);
            this.m_txtLog.TabIndex = 19;
            this.m_txtLog.WordWrap = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(645, 273);
            this.Controls.Add(this.m_txtLog);
            this.Controls.Add(this.m_btnSapTablesDoc);
            this.Name = "Form1";
            this.Text = "Generate documentation";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Controls.SetChildIndex(this.m_btnSapTablesDoc, 0);
            this.Controls.SetChildIndex(this.m_txtLog, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
