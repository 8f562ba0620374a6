// Stand-in for the ERP client's UI API: a form's data sources (user data sources, DB data
// sources, data tables), query conditions and choose-from-lists. Values are kept in memory;
// queries go to the company database through the client's data API company (Company.Query),
// or through Application.QueryHandler / DBDataSourceQueryHandler where whoever drives the
// stand-in sets them.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace SAPbouiCOM
{
    /// <summary>
    /// Keeps a form's data sources in memory on a keyed collection base whose entries are found by
    /// key or by position, and where adding a key already present throws (for data table columns, a
    /// name differing only in case also counts as present). DB data sources hold records as maps
    /// from field name to text, with a current offset. Data tables hold each row as an object array
    /// coerced to its column's type, and the arrays are rebuilt whenever a column is added or
    /// removed. Both fill from a System.Data table; a DB data source's rows first pass through
    /// Conditions, which turn each condition into a true or false token between bracket and
    /// relationship tokens and evaluate them with AND binding tighter than OR. Choose-from-lists
    /// keep their own copy of their conditions.
    /// </summary>
    public interface IDataSource
    {
        UserDataSources UserDataSources { get; }
    }

    /// <summary>The data sources of a form.</summary>
    public class DataSource : IDataSource
    {
        internal DataSource(Form form)
        {
            UserDataSources = new UserDataSources();
            DBDataSources = new DBDataSources(form);
            DataTables = new DataTables(form);
        }

        public UserDataSources UserDataSources { get; }

        public DBDataSources DBDataSources { get; }

        public DataTables DataTables { get; }
    }

    /// <summary>
    /// Keyed collection of named objects; Item throws on an unknown key. Calls from several threads
    /// take turns, as the client's objects serve one call at a time.
    /// </summary>
    public abstract class NamedCollection<T> : IEnumerable where T : class
    {
        private readonly List<T> m_items = new List<T>();

        public int Count => m_items.Count;

        protected abstract string KeyOf(T item);

        protected T AddItem(T item)
        {
            string key = KeyOf(item);
            lock (m_items)
            {
                if (Find(key) != null)
                    throw new ArgumentException("'" + key + "' already exists.", nameof(item));
                m_items.Add(item);
            }
            return item;
        }

        /// <summary>Whether a key matches an entry of another case when none matches exactly.</summary>
        protected virtual bool IgnoresCase => false;

        internal T Find(string key)
        {
            lock (m_items)
                return m_items.FirstOrDefault(i => KeyOf(i) == key) ??
                    (IgnoresCase ? m_items.FirstOrDefault(i => string.Equals(KeyOf(i), key, StringComparison.OrdinalIgnoreCase)) : null);
        }

        protected T Get(object index)
        {
            if (index is string key)
            {
                var item = Find(key);
                if (item == null)
                    throw new ArgumentException("'" + key + "' does not exist.", nameof(index));
                return item;
            }
            int i = Convert.ToInt32(index);
            lock (m_items)
            {
                if (i < 0 || i >= m_items.Count)
                    throw new ArgumentOutOfRangeException(nameof(index), index, "No entry at this index.");
                return m_items[i];
            }
        }

        protected void RemoveItem(object index)
        {
            lock (m_items)
                m_items.Remove(Get(index));
        }

        public IEnumerator GetEnumerator()
        {
            lock (m_items)
                return m_items.ToList().GetEnumerator();
        }
    }

    public interface IUserDataSource
    {
        string ValueEx { get; set; }
    }

    public class UserDataSource : IUserDataSource
    {
        private string m_value = "";

        internal UserDataSource(string uid, BoDataType dataType, int length)
        {
            UID = uid;
            DataType = dataType;
            Length = length;
        }

        public string UID { get; }

        public BoDataType DataType { get; }

        public int Length { get; }

        public string Value
        {
            get { return m_value; }
            set { m_value = value ?? ""; }
        }

        public string ValueEx
        {
            get { return m_value; }
            set { m_value = value ?? ""; }
        }
    }

    public interface IUserDataSources
    {
        UserDataSource Item(object Index);
    }

    public class UserDataSources : NamedCollection<UserDataSource>, IUserDataSources
    {
        protected override string KeyOf(UserDataSource item) => item.UID;

        public UserDataSource Add(string UID, BoDataType DataType, int Length = 0)
        {
            return AddItem(new UserDataSource(UID, DataType, Length));
        }

        public UserDataSource Item(object Index) => Get(Index);
    }

    public class Field
    {
        internal Field(string name, BoFieldsType type, int size)
        {
            Name = name;
            Type = type;
            Size = size;
        }

        public string Name { get; }

        public BoFieldsType Type { get; }

        public int Size { get; }
    }

    public class Fields : NamedCollection<Field>
    {
        protected override string KeyOf(Field item) => item.Name;

        public Field Item(object Index) => Get(Index);

        internal Field Add(string name, BoFieldsType type, int size) => AddItem(new Field(name, type, size));
    }

    /// <summary>Rows of a database table loaded into the form, with a current record (Offset).</summary>
    public class DBDataSource
    {
        private readonly Form m_form;
        private readonly List<Dictionary<string, string>> m_records = new List<Dictionary<string, string>>();

        internal DBDataSource(Form form, string tableName)
        {
            m_form = form;
            TableName = tableName;
            Fields = new Fields();
        }

        public string TableName { get; }

        public Fields Fields { get; }

        public int Size => m_records.Count;

        public int Offset { get; set; }

        public string GetValue(object Index, int RecordNumber)
        {
            string name = FieldName(Index);
            CheckRecord(RecordNumber);
            string value;
            return m_records[RecordNumber].TryGetValue(name, out value) ? value : "";
        }

        public void SetValue(object Index, int RecordNumber, string NewVal)
        {
            string name = FieldName(Index);
            CheckRecord(RecordNumber);
            m_records[RecordNumber][name] = NewVal ?? "";
        }

        public void InsertRecord(int RecordNumber)
        {
            if (RecordNumber < 0 || RecordNumber > m_records.Count)
                throw new ArgumentOutOfRangeException(nameof(RecordNumber), RecordNumber, "No record at this position.");
            m_records.Insert(RecordNumber, new Dictionary<string, string>());
        }

        public void RemoveRecord(int RecordNumber)
        {
            CheckRecord(RecordNumber);
            m_records.RemoveAt(RecordNumber);
            if (Offset >= m_records.Count)
                Offset = Math.Max(0, m_records.Count - 1);
        }

        public void Clear()
        {
            m_records.Clear();
            Offset = 0;
        }

        /// <summary>
        /// Loads the rows of the table that meet the conditions: read from the company database and
        /// filtered here, or through Application.DBDataSourceQueryHandler where one is set.
        /// </summary>
        public void Query(Conditions pConditions = null)
        {
            var conditions = pConditions ?? new Conditions();
            var application = m_form.Application;
            var handler = application.DBDataSourceQueryHandler;
            Load(handler != null ? handler(TableName, conditions) : conditions.Filter(application.Company.ReadTable(TableName)));
        }

        internal void Load(System.Data.DataTable table)
        {
            Clear();
            foreach (System.Data.DataColumn column in table.Columns)
                if (Fields.Find(column.ColumnName) == null)
                    Fields.Add(column.ColumnName, DataTable.FieldTypeOf(column.DataType), column.MaxLength);
            foreach (System.Data.DataRow row in table.Rows)
            {
                var record = new Dictionary<string, string>();
                foreach (System.Data.DataColumn column in table.Columns)
                    record[column.ColumnName] = DataTable.ToText(row[column]);
                m_records.Add(record);
            }
        }

        internal void AddField(string name) => Fields.Add(name, BoFieldsType.ft_AlphaNumeric, 0);

        private string FieldName(object index)
        {
            if (index is string name)
            {
                if (Fields.Count > 0 && Fields.Find(name) == null)
                    throw new ArgumentException("Field '" + name + "' does not exist in '" + TableName + "'.", nameof(index));
                return name;
            }
            return Fields.Item(index).Name;
        }

        private void CheckRecord(int recordNumber)
        {
            if (recordNumber < 0 || recordNumber >= m_records.Count)
                throw new ArgumentOutOfRangeException(nameof(recordNumber), recordNumber, "No record at this position in '" + TableName + "'.");
        }
    }

    public class DBDataSources : NamedCollection<DBDataSource>
    {
        private readonly Form m_form;

        internal DBDataSources(Form form)
        {
            m_form = form;
        }

        protected override string KeyOf(DBDataSource item) => item.TableName;

        public DBDataSource Add(string TableName) => AddItem(new DBDataSource(m_form, TableName));

        public DBDataSource Item(object Index) => Get(Index);
    }

    public class DataColumn
    {
        internal DataColumn(string name, BoFieldsType type, int maxLength)
        {
            Name = name;
            Type = type;
            MaxLength = maxLength;
        }

        public string Name { get; }

        public BoFieldsType Type { get; }

        public int MaxLength { get; }
    }

    public class DataColumns : NamedCollection<DataColumn>
    {
        private readonly DataTable m_table;

        internal DataColumns(DataTable table)
        {
            m_table = table;
        }

        protected override string KeyOf(DataColumn item) => item.Name;

        // A query's unquoted alias comes back in the server's case (HANA: upper case, here: lower case);
        // the column is found by the name the query wrote.
        protected override bool IgnoresCase => true;

        public DataColumn Add(string UID, BoFieldsType ColFieldType, int MaxLength = 0)
        {
            var column = AddItem(new DataColumn(UID, ColFieldType, MaxLength));
            m_table.ColumnAdded(column);
            return column;
        }

        public DataColumn Item(object Index) => Get(Index);

        public void Remove(object Index)
        {
            int i = IndexOf(Index);
            RemoveItem(Index);
            m_table.ColumnRemoved(i);
        }

        internal int IndexOf(object index)
        {
            var column = Get(index);
            int i = 0;
            foreach (DataColumn c in this)
            {
                if (c == column)
                    return i;
                i++;
            }
            return -1;
        }
    }

    public class DataRows
    {
        private readonly DataTable m_table;

        internal DataRows(DataTable table)
        {
            m_table = table;
        }

        public int Count => m_table.RowList.Count;

        public int Offset { get; set; }

        public void Add(int Count = 1)
        {
            for (int i = 0; i < Count; i++)
                m_table.RowList.Add(m_table.NewRow());
        }

        public void Remove(int RowIndex)
        {
            if (RowIndex < 0 || RowIndex >= m_table.RowList.Count)
                throw new ArgumentOutOfRangeException(nameof(RowIndex), RowIndex, "No row at this index.");
            m_table.RowList.RemoveAt(RowIndex);
        }

        public void Clear() => m_table.RowList.Clear();
    }

    /// <summary>A table of typed values held by a form (or a grid), filled by code or by a query.</summary>
    public class DataTable
    {
        private readonly Form m_form;
        internal readonly List<object[]> RowList = new List<object[]>();

        internal DataTable(Form form, string uniqueID)
        {
            m_form = form;
            UniqueID = uniqueID;
            Columns = new DataColumns(this);
            Rows = new DataRows(this);
        }

        public string UniqueID { get; }

        public DataColumns Columns { get; }

        public DataRows Rows { get; }

        public bool IsEmpty => RowList.Count == 0;

        /// <summary>The SQL of the last ExecuteQuery.</summary>
        public string Query { get; private set; }

        /// <summary>The result of the last ExecuteQuery, from which a grid on the table builds its columns.</summary>
        internal object Result { get; private set; }

        public object GetValue(object Column, int rowIndex)
        {
            int c = Columns.IndexOf(Column);
            CheckRow(rowIndex);
            return RowList[rowIndex][c];
        }

        public void SetValue(object Column, int rowIndex, object Value)
        {
            int c = Columns.IndexOf(Column);
            CheckRow(rowIndex);
            RowList[rowIndex][c] = Coerce(Columns.Item(c).Type, Value);
        }

        /// <summary>Removes all columns and rows.</summary>
        public void Clear()
        {
            RowList.Clear();
            foreach (DataColumn column in Columns)
                Columns.Remove(column.Name);
        }

        /// <summary>
        /// Replaces columns and rows by the result of the query, run on the company database (or
        /// through Application.QueryHandler where one is set).
        /// </summary>
        public void ExecuteQuery(string Query)
        {
            var application = m_form.Application;
            var handler = application.QueryHandler;
            this.Query = Query;
            Result = new object();
            Load(handler != null ? handler(Query) : application.Company.Query(Query));
        }

        /// <summary>Replaces columns and rows by those of a table read from the database.</summary>
        internal void Load(System.Data.DataTable result)
        {
            Clear();
            foreach (System.Data.DataColumn column in result.Columns)
                Columns.Add(column.ColumnName, FieldTypeOf(column.DataType), column.MaxLength > 0 ? column.MaxLength : 0);
            foreach (System.Data.DataRow row in result.Rows)
                RowList.Add(row.ItemArray.Select((v, i) => Coerce(Columns.Item(i).Type, v)).ToArray());
        }

        /// <summary>Columns and rows as XML: DataTable/Columns/Column and DataTable/Rows/Row/Cell (ColumnUid, Value).</summary>
        public string GetAsXML() => ToXml(false, true);

        /// <summary>
        /// As GetAsXML, with the cells of a row in Cells (DataTable/Rows/Row/Cells/Cell); dxs_DataOnly
        /// leaves out the columns.
        /// </summary>
        public string SerializeAsXML(BoDataTableXmlSelect XmlSelect) => ToXml(true, XmlSelect == BoDataTableXmlSelect.dxs_All);

        /// <summary>Loads the XML that SerializeAsXML gives; with dxs_All the columns are replaced too.</summary>
        public void LoadSerializedXML(BoDataTableXmlSelect XmlSelect, string XmlString)
        {
            var doc = new XmlDocument();
            doc.LoadXml(XmlString);
            if (XmlSelect == BoDataTableXmlSelect.dxs_All)
            {
                Clear();
                foreach (XmlElement column in doc.SelectNodes("DataTable/Columns/Column"))
                {
                    int type, maxLength;
                    int.TryParse(column.GetAttribute("Type"), out type);
                    int.TryParse(column.GetAttribute("MaxLength"), out maxLength);
                    Columns.Add(column.GetAttribute("Uid"), (BoFieldsType)type, maxLength);
                }
            }
            else
                RowList.Clear();
            foreach (XmlElement row in doc.SelectNodes("DataTable/Rows/Row"))
            {
                var values = NewRow();
                foreach (XmlElement cell in row.SelectNodes("Cells/Cell|Cell"))
                {
                    int c = Columns.IndexOf(cell.SelectSingleNode("ColumnUid").InnerText);
                    values[c] = Coerce(Columns.Item(c).Type, cell.SelectSingleNode("Value")?.InnerText);
                }
                RowList.Add(values);
            }
        }

        internal object[] NewRow()
        {
            var row = new object[Columns.Count];
            int i = 0;
            foreach (DataColumn column in Columns)
                row[i++] = Coerce(column.Type, null);
            return row;
        }

        internal void ColumnAdded(DataColumn column)
        {
            for (int r = 0; r < RowList.Count; r++)
                RowList[r] = RowList[r].Concat(new[] { Coerce(column.Type, null) }).ToArray();
        }

        internal void ColumnRemoved(int index)
        {
            for (int r = 0; r < RowList.Count; r++)
                RowList[r] = RowList[r].Where((v, i) => i != index).ToArray();
        }

        private void CheckRow(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= RowList.Count)
                throw new ArgumentOutOfRangeException(nameof(rowIndex), rowIndex, "No row at this index in data table '" + UniqueID + "'.");
        }

        private string ToXml(bool cellsElement, bool withColumns)
        {
            var sb = new StringBuilder();
            var settings = new XmlWriterSettings { OmitXmlDeclaration = true };
            using (var w = XmlWriter.Create(sb, settings))
            {
                w.WriteStartElement("DataTable");
                w.WriteAttributeString("Uid", UniqueID);
                if (withColumns)
                {
                    w.WriteStartElement("Columns");
                    foreach (DataColumn column in Columns)
                    {
                        w.WriteStartElement("Column");
                        w.WriteAttributeString("Uid", column.Name);
                        w.WriteAttributeString("Type", ((int)column.Type).ToString(CultureInfo.InvariantCulture));
                        w.WriteAttributeString("MaxLength", column.MaxLength.ToString(CultureInfo.InvariantCulture));
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteStartElement("Rows");
                foreach (var row in RowList)
                {
                    w.WriteStartElement("Row");
                    if (cellsElement)
                        w.WriteStartElement("Cells");
                    int i = 0;
                    foreach (DataColumn column in Columns)
                    {
                        w.WriteStartElement("Cell");
                        w.WriteElementString("ColumnUid", column.Name);
                        w.WriteElementString("Value", ToText(row[i++]));
                        w.WriteEndElement();
                    }
                    if (cellsElement)
                        w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return sb.ToString();
        }

        /// <summary>A value as text: numbers invariant, dates as yyyyMMdd.</summary>
        internal static string ToText(object value)
        {
            if (value == null || value is DBNull)
                return "";
            if (value is DateTime date)
                return date == DateTime.MinValue ? "" : date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal static object Coerce(BoFieldsType type, object value)
        {
            if (value is DBNull)
                value = null;
            string text = value as string;
            switch (type)
            {
                case BoFieldsType.ft_Integer:
                case BoFieldsType.ft_ShortNumber:
                    if (value == null || text == "")
                        return 0;
                    return text != null ? int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture) : Convert.ToInt32(value, CultureInfo.InvariantCulture);
                case BoFieldsType.ft_Float:
                case BoFieldsType.ft_Quantity:
                case BoFieldsType.ft_Price:
                case BoFieldsType.ft_Rate:
                case BoFieldsType.ft_Measure:
                case BoFieldsType.ft_Sum:
                case BoFieldsType.ft_Percent:
                    if (value == null || text == "")
                        return 0.0;
                    return text != null ? double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture) : Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case BoFieldsType.ft_Date:
                    if (value == null || text == "")
                        return DateTime.MinValue;
                    if (text == null)
                        return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                    DateTime date;
                    return DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                        ? date
                        : DateTime.Parse(text, CultureInfo.InvariantCulture);
                default:
                    return value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        internal static BoFieldsType FieldTypeOf(Type type)
        {
            if (type == typeof(int) || type == typeof(short) || type == typeof(long) || type == typeof(byte))
                return BoFieldsType.ft_Integer;
            if (type == typeof(double) || type == typeof(decimal) || type == typeof(float))
                return BoFieldsType.ft_Float;
            if (type == typeof(DateTime))
                return BoFieldsType.ft_Date;
            return BoFieldsType.ft_AlphaNumeric;
        }
    }

    public class DataTables : NamedCollection<DataTable>
    {
        private readonly Form m_form;

        internal DataTables(Form form)
        {
            m_form = form;
        }

        protected override string KeyOf(DataTable item) => item.UniqueID;

        public DataTable Add(string UID) => AddItem(new DataTable(m_form, UID));

        public DataTable Item(object Index) => Get(Index);
    }

    public class Condition
    {
        public string Alias { get; set; }

        public BoConditionOperation Operation { get; set; }

        public string CondVal { get; set; }

        public string CondEndVal { get; set; }

        public BoConditionRelationship Relationship { get; set; }

        public int BracketOpenNum { get; set; }

        public int BracketCloseNum { get; set; }
    }

    public class Conditions : IEnumerable
    {
        private readonly List<Condition> m_conditions = new List<Condition>();

        public int Count => m_conditions.Count;

        public Condition Add()
        {
            var condition = new Condition();
            m_conditions.Add(condition);
            return condition;
        }

        public Condition Item(int Index)
        {
            if (Index < 0 || Index >= m_conditions.Count)
                throw new ArgumentOutOfRangeException(nameof(Index), Index, "No condition at this index.");
            return m_conditions[Index];
        }

        /// <summary>The rows of the table that meet the conditions, in a table of the same columns.</summary>
        internal System.Data.DataTable Filter(System.Data.DataTable table)
        {
            var result = table.Clone();
            foreach (System.Data.DataRow row in table.Rows)
                if (Matches(alias => row[alias]))
                    result.ImportRow(row);
            return result;
        }

        /// <summary>
        /// Whether a record meets the conditions: each condition compares the value of its alias, the
        /// brackets group them, and each relationship joins a condition to the next (AND before OR).
        /// </summary>
        internal bool Matches(Func<string, object> valueOf)
        {
            if (m_conditions.Count == 0)
                return true;
            var tokens = new List<object>();
            for (int i = 0; i < m_conditions.Count; i++)
            {
                var c = m_conditions[i];
                for (int b = 0; b < c.BracketOpenNum; b++)
                    tokens.Add("(");
                tokens.Add(Meets(c, valueOf(c.Alias)));
                for (int b = 0; b < c.BracketCloseNum; b++)
                    tokens.Add(")");
                if (i < m_conditions.Count - 1)
                    tokens.Add(c.Relationship == BoConditionRelationship.cr_OR ? "|" : "&");
            }
            int at = 0;
            return Or(tokens, ref at);
        }

        private static bool Or(List<object> tokens, ref int at)
        {
            bool value = And(tokens, ref at);
            while (at < tokens.Count && "|".Equals(tokens[at]))
            {
                at++;
                value |= And(tokens, ref at);
            }
            return value;
        }

        private static bool And(List<object> tokens, ref int at)
        {
            bool value = Term(tokens, ref at);
            while (at < tokens.Count && "&".Equals(tokens[at]))
            {
                at++;
                value &= Term(tokens, ref at);
            }
            return value;
        }

        private static bool Term(List<object> tokens, ref int at)
        {
            if ("(".Equals(tokens[at]))
            {
                at++;
                bool value = Or(tokens, ref at);
                if (at < tokens.Count && ")".Equals(tokens[at]))
                    at++;
                return value;
            }
            return (bool)tokens[at++];
        }

        private static bool Meets(Condition c, object value)
        {
            bool isNull = value == null || value is DBNull;
            switch (c.Operation)
            {
                case BoConditionOperation.co_NONE: return true;
                case BoConditionOperation.co_IS_NULL: return isNull;
                case BoConditionOperation.co_NOT_NULL: return !isNull;
            }
            if (isNull)
                return false;
            string text = DataTable.ToText(value);
            string condVal = c.CondVal ?? "";
            switch (c.Operation)
            {
                case BoConditionOperation.co_CONTAIN: return text.IndexOf(condVal, StringComparison.OrdinalIgnoreCase) >= 0;
                case BoConditionOperation.co_NOT_CONTAIN: return text.IndexOf(condVal, StringComparison.OrdinalIgnoreCase) < 0;
                case BoConditionOperation.co_START: return text.StartsWith(condVal, StringComparison.OrdinalIgnoreCase);
                case BoConditionOperation.co_END: return text.EndsWith(condVal, StringComparison.OrdinalIgnoreCase);
                case BoConditionOperation.co_BETWEEN: return Compare(value, condVal) >= 0 && Compare(value, c.CondEndVal ?? "") <= 0;
                case BoConditionOperation.co_NOT_BETWEEN: return Compare(value, condVal) < 0 || Compare(value, c.CondEndVal ?? "") > 0;
            }
            int order = Compare(value, condVal);
            switch (c.Operation)
            {
                case BoConditionOperation.co_EQUAL: return order == 0;
                case BoConditionOperation.co_NOT_EQUAL: return order != 0;
                case BoConditionOperation.co_GRATER_THAN: return order > 0;
                case BoConditionOperation.co_LESS_THAN: return order < 0;
                case BoConditionOperation.co_GRATER_EQUAL: return order >= 0;
                case BoConditionOperation.co_LESS_EQUAL: return order <= 0;
                default: throw new NotSupportedException("Condition operation " + c.Operation + " is unknown.");
            }
        }

        /// <summary>Orders a value against a condition's text: numbers and dates by value, text ignoring case.</summary>
        private static int Compare(object value, string condVal)
        {
            if (value is DateTime date)
                return date.CompareTo((DateTime)DataTable.Coerce(BoFieldsType.ft_Date, condVal));
            if (value is string || value is char)
                return string.Compare(Convert.ToString(value, CultureInfo.InvariantCulture), condVal, StringComparison.OrdinalIgnoreCase);
            double number;
            if (double.TryParse(condVal, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return Convert.ToDouble(value, CultureInfo.InvariantCulture).CompareTo(number);
            return string.Compare(DataTable.ToText(value), condVal, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A copy holding copies of the conditions.</summary>
        internal Conditions Copy()
        {
            var copy = new Conditions();
            foreach (var c in m_conditions)
                copy.m_conditions.Add(new Condition
                {
                    Alias = c.Alias, Operation = c.Operation, CondVal = c.CondVal, CondEndVal = c.CondEndVal,
                    Relationship = c.Relationship, BracketOpenNum = c.BracketOpenNum, BracketCloseNum = c.BracketCloseNum
                });
            return copy;
        }

        public IEnumerator GetEnumerator() => m_conditions.ToList().GetEnumerator();
    }

    public class ChooseFromListCreationParams
    {
        public string UniqueID { get; set; }

        public string ObjectType { get; set; }

        public bool MultiSelection { get; set; }
    }

    public class ChooseFromList
    {
        private Conditions m_conditions = new Conditions();

        internal ChooseFromList(ChooseFromListCreationParams creationParams)
        {
            UniqueID = creationParams.UniqueID;
            ObjectType = creationParams.ObjectType;
            MultiSelection = creationParams.MultiSelection;
        }

        public string UniqueID { get; }

        public string ObjectType { get; }

        public bool MultiSelection { get; }

        /// <summary>A copy of the conditions; changes take effect through SetConditions.</summary>
        public Conditions GetConditions() => m_conditions.Copy();

        public void SetConditions(Conditions Conditions)
        {
            m_conditions = Conditions == null ? new Conditions() : Conditions.Copy();
        }
    }

    public class ChooseFromListCollection : NamedCollection<ChooseFromList>
    {
        protected override string KeyOf(ChooseFromList item) => item.UniqueID;

        public ChooseFromList Add(ChooseFromListCreationParams creationParams) => AddItem(new ChooseFromList(creationParams));

        public ChooseFromList Item(object Index) => Get(Index);
    }
}
