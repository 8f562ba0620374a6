// Stand-in for the ERP host's DI API: the recordset (rows and fields of a query's result) and the
// field collections of recordsets and user-defined fields. DoQuery hands the statement to the company;
// until the company runs it against a database the result holds no rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace SAPbobsCOM
{
    public interface IRecordset
    {
        Fields Fields { get; }
        bool EoF { get; }
        bool BoF { get; }
        int RecordCount { get; }
        void DoQuery(string QueryStr);
        void MoveNext();
        void MovePrevious();
        void MoveFirst();
        void MoveLast();
        string GetAsXML();
    }

    public interface Recordset : IRecordset { }

    public interface IField
    {
        string Name { get; }
        string Description { get; }
        BoFieldTypes Type { get; }
        BoFldSubTypes SubType { get; }
        int Size { get; }
        object Value { get; set; }
        string ValidValue { get; }
    }

    public interface Field : IField { }

    public interface IFields : IEnumerable
    {
        int Count { get; }
        Field Item(object Index);
    }

    public interface Fields : IFields { }

    /// <summary>The result of a query: named, typed columns and rows, with a current row.</summary>
    internal class RecordsetObject : DiObject, Recordset
    {
        private readonly List<FieldObject> m_columns = new List<FieldObject>();
        private List<object[]> m_rows = new List<object[]>();
        private int m_current;
        private FieldsObject m_fields;

        internal string Query { get; private set; }

        public Fields Fields => m_fields ?? (m_fields = new FieldsObject(m_columns, false));

        public bool EoF => m_current >= m_rows.Count;

        public bool BoF => m_current <= 0;

        public int RecordCount => m_rows.Count;

        public void DoQuery(string QueryStr)
        {
            Query = QueryStr;
            Company.RunQuery(QueryStr, this);
        }

        /// <summary>Takes over a result: the columns' names, types and sizes and the rows' values.</summary>
        internal void Load(IList<string> names, IList<BoFieldTypes> types, IEnumerable<object[]> rows, IList<int> sizes = null)
        {
            m_columns.Clear();
            for (int i = 0; i < names.Count; i++)
            {
                m_columns.Add(new FieldObject(names[i], types[i], this, i) { Size = sizes == null ? 0 : sizes[i] });
            }
            m_rows = new List<object[]>(rows);
            m_current = 0;
        }

        internal object ValueAt(int column)
        {
            return EoF ? DefaultOf(m_columns[column].Type) : m_rows[m_current][column];
        }

        internal void SetValueAt(int column, object value)
        {
            if (EoF)
            {
                throw new InvalidOperationException("The recordset is at its end.");
            }
            m_rows[m_current][column] = value;
        }

        private static object DefaultOf(BoFieldTypes type)
        {
            switch (type)
            {
                case BoFieldTypes.db_Numeric:
                    return 0;
                case BoFieldTypes.db_Float:
                    return 0d;
                case BoFieldTypes.db_Date:
                    return new DateTime(1899, 12, 30);
                default:
                    return string.Empty;
            }
        }

        public void MoveNext()
        {
            if (m_current < m_rows.Count)
            {
                m_current++;
            }
        }

        public void MovePrevious()
        {
            if (m_current > 0)
            {
                m_current--;
            }
        }

        public void MoveFirst()
        {
            m_current = 0;
        }

        public void MoveLast()
        {
            m_current = Math.Max(0, m_rows.Count - 1);
        }

        /// <summary>The rows as the DI API's XML: BOM/BO/&lt;table&gt;/row/&lt;column&gt;.</summary>
        public string GetAsXML()
        {
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("BOM");
                writer.WriteStartElement("BO");
                writer.WriteStartElement("Recordset");
                foreach (var row in m_rows)
                {
                    writer.WriteStartElement("row");
                    for (int i = 0; i < m_columns.Count; i++)
                    {
                        writer.WriteElementString(XmlConvert.EncodeLocalName(m_columns[i].Name), Convert.ToString(row[i], CultureInfo.InvariantCulture));
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return text.ToString();
        }
    }

    /// <summary>A field of a recordset's current row, or a free-standing value (user-defined fields).</summary>
    internal class FieldObject : Field
    {
        private readonly RecordsetObject m_recordset;
        private readonly int m_column;
        private object m_value;

        internal FieldObject(string name, BoFieldTypes type, RecordsetObject recordset, int column)
        {
            Name = name;
            Type = type;
            m_recordset = recordset;
            m_column = column;
        }

        public string Name { get; }
        public string Description { get; internal set; } = string.Empty;
        public BoFieldTypes Type { get; internal set; }
        public BoFldSubTypes SubType { get; internal set; } = BoFldSubTypes.st_None;
        public int Size { get; internal set; }

        /// <summary>The valid values of a user-defined field: value to description.</summary>
        internal Dictionary<string, string> ValidValues { get; private set; } = new Dictionary<string, string>();

        /// <summary>The description of the field's value among its valid values; empty when it has none.</summary>
        public string ValidValue
        {
            get
            {
                string description;
                return ValidValues.TryGetValue(Convert.ToString(Value, CultureInfo.InvariantCulture) ?? string.Empty, out description) ? description : string.Empty;
            }
        }

        public object Value
        {
            get { return m_recordset != null ? m_recordset.ValueAt(m_column) : m_value; }
            set
            {
                if (m_recordset != null)
                {
                    m_recordset.SetValueAt(m_column, value);
                }
                else
                {
                    m_value = value;
                }
            }
        }

        internal FieldObject Copy()
        {
            return new FieldObject(Name, Type, null, 0) { Description = Description, SubType = SubType, Size = Size, m_value = m_value, ValidValues = new Dictionary<string, string>(ValidValues) };
        }
    }

    /// <summary>
    /// Fields by position or name (names ignore case). The user fields of a business object get a field
    /// on first use of its name; a recordset knows only its columns.
    /// </summary>
    internal class FieldsObject : Fields
    {
        private readonly List<FieldObject> m_fields;
        private readonly bool m_addOnUse;

        internal FieldsObject(List<FieldObject> fields, bool addOnUse)
        {
            m_fields = fields;
            m_addOnUse = addOnUse;
        }

        internal List<FieldObject> List => m_fields;

        public int Count => m_fields.Count;

        public Field Item(object Index)
        {
            if (Index is string)
            {
                var name = (string)Index;
                var field = m_fields.Find(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
                if (field == null)
                {
                    // A name the collection lacks is added here as a new alphanumeric field when
                    // the collection adds on use, so user fields never fail on an unknown name in
                    // this stub, unlike the DI API, which raises an error for a user-defined field
                    // that is not defined in the company database.
                    if (!m_addOnUse)
                    {
                        throw new ArgumentException("The field '" + name + "' is not in the collection.", nameof(Index));
                    }
                    field = new FieldObject(name, BoFieldTypes.db_Alpha, null, 0);
                    m_fields.Add(field);
                }
                return field;
            }
            var position = Convert.ToInt32(Index, CultureInfo.InvariantCulture);
            if (position < 0 || position >= m_fields.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(Index), Index, "The collection holds " + m_fields.Count + " fields.");
            }
            return m_fields[position];
        }

        public IEnumerator GetEnumerator()
        {
            return m_fields.GetEnumerator();
        }
    }

    /// <summary>
    /// The user-defined fields of a business object (or of its current line) through Fields, or of a
    /// service's data object through Item.
    /// </summary>
    public interface IUserFields
    {
        Fields Fields { get; }
        int Count { get; }
        Field Item(object Index);
    }

    public interface UserFields : IUserFields { }

    internal class UserFieldsObject : DiObject, UserFields
    {
        private FieldsObject m_fields = new FieldsObject(new List<FieldObject>(), true);

        public Fields Fields => m_fields;

        public int Count => m_fields.Count;

        public Field Item(object Index) => m_fields.Item(Index);

        internal override void CopyFrom(DiObject other)
        {
            base.CopyFrom(other);
            m_fields = new FieldsObject(((UserFieldsObject)other).m_fields.List.ConvertAll(f => f.Copy()), true);
        }
    }
}
