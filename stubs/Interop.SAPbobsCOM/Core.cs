// Stand-in for the ERP host's DI API: the state every stand-in object keeps (property values, lines,
// the company's stored objects). Business objects of a connected company with a table go to the
// company database instead (Store.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

namespace SAPbobsCOM
{
    /// <summary>
    /// Base of the stand-in objects: keeps each value set on a property under the property's name.
    /// Unset strings read as empty, other unset values as their default.
    /// </summary>
    internal abstract class DiObject
    {
        private Dictionary<string, object> m_values = new Dictionary<string, object>();

        /// <summary>The company the object was created by.</summary>
        internal Company Company { get; set; }

        internal virtual Dictionary<string, object> Values => m_values;

        protected T Get<T>([CallerMemberName] string name = null)
        {
            object value;
            if (Values.TryGetValue(name, out value))
            {
                return value is T ? (T)value : (T)Coerce(value, typeof(T));
            }
            return typeof(T) == typeof(string) ? (T)(object)string.Empty : default(T);
        }

        /// <summary>Converts a kept value (or the text of an XML element) to the type a property has.</summary>
        internal static object Coerce(object value, Type type)
        {
            if (value == null || value is DBNull)
            {
                return type == typeof(string) ? string.Empty : (type.IsValueType ? Activator.CreateInstance(type) : null);
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            var text = value as string;
            if (type.IsEnum)
            {
                int number;
                if (text != null && !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    return Enum.Parse(type, text);
                }
                return Enum.ToObject(type, Convert.ToInt32(value, CultureInfo.InvariantCulture));
            }
            if (type == typeof(DateTime) && text != null)
            {
                DateTime date;
                if (DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    return date;
                }
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            Values[name] = value;
        }

        /// <summary>A sub-object (lines, user fields...) kept with the values, so that it is copied with them.</summary>
        protected T Child<T>([CallerMemberName] string name = null) where T : DiObject, new()
        {
            object value;
            if (!Values.TryGetValue(name, out value))
            {
                value = new T { Company = Company };
                Values[name] = value;
            }
            return (T)value;
        }

        internal DiObject Clone()
        {
            var copy = (DiObject)MemberwiseClone();
            copy.CopyFrom(this);
            return copy;
        }

        /// <summary>Takes over the state of another object of the same kind (deep copy).</summary>
        internal virtual void CopyFrom(DiObject other)
        {
            m_values = CopyValues(other.m_values);
        }

        internal static Dictionary<string, object> CopyValues(Dictionary<string, object> values)
        {
            var copy = new Dictionary<string, object>(values.Count);
            foreach (var pair in values)
            {
                var child = pair.Value as DiObject;
                copy[pair.Key] = child != null ? child.Clone() : pair.Value;
            }
            return copy;
        }
    }

    /// <summary>
    /// A collection the code walks with SetCurrentLine/Add: the properties read and write the current line.
    /// A new collection holds one empty line, as the DI API's does.
    /// </summary>
    internal abstract class DiLines : DiObject
    {
        private List<Dictionary<string, object>> m_lines = new List<Dictionary<string, object>> { new Dictionary<string, object>() };
        private int m_current;
        private LineUserFieldsObject m_userFields;

        internal override Dictionary<string, object> Values => m_lines[m_current];

        internal int CurrentIndex => m_current;

        /// <summary>The user fields, one object for the collection whose fields are always the current line's.</summary>
        protected UserFields LineUserFields => m_userFields ?? (m_userFields = new LineUserFieldsObject(this));

        /// <summary>The current line's own user fields, kept with its values.</summary>
        internal UserFields CurrentUserFields => Child<UserFieldsObject>("UserFields");

        /// <summary>The line's number as stored; a line not yet added answers its position, as the host's do.</summary>
        protected int Number([CallerMemberName] string name = null)
        {
            object value;
            return Values.TryGetValue(name, out value) ? (int)Coerce(value, typeof(int)) : m_current;
        }

        public int Count => m_lines.Count;

        public void Add()
        {
            m_lines.Add(new Dictionary<string, object>());
            m_current = m_lines.Count - 1;
        }

        public void SetCurrentLine(int LineNum)
        {
            if (LineNum < 0 || LineNum >= m_lines.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(LineNum), LineNum, "Line " + LineNum + " does not exist; the collection holds " + m_lines.Count + " lines.");
            }
            m_current = LineNum;
        }

        public void Delete()
        {
            m_lines.RemoveAt(m_current);
            if (m_lines.Count == 0)
            {
                m_lines.Add(new Dictionary<string, object>());
            }
            m_current = Math.Min(m_current, m_lines.Count - 1);
        }

        internal override void CopyFrom(DiObject other)
        {
            var lines = (DiLines)other;
            m_lines = lines.m_lines.ConvertAll(CopyValues);
            m_current = lines.m_current;
            m_userFields = null;
        }
    }

    /// <summary>
    /// The user fields of a lines collection, as the host's one cursor: its fields, and a field taken from
    /// them and kept, read and write the current line's (kept per line in its UserFieldsObject).
    /// </summary>
    internal class LineUserFieldsObject : UserFields, Fields
    {
        private readonly DiLines m_lines;

        internal LineUserFieldsObject(DiLines lines)
        {
            m_lines = lines;
        }

        public Fields Fields => this;

        public int Count => m_lines.CurrentUserFields.Fields.Count;

        public Field Item(object Index)
        {
            return new LineField(m_lines, m_lines.CurrentUserFields.Fields.Item(Index).Name);
        }

        public IEnumerator GetEnumerator()
        {
            foreach (Field field in m_lines.CurrentUserFields.Fields)
            {
                yield return new LineField(m_lines, field.Name);
            }
        }

        /// <summary>A user field by name, of whichever line is current.</summary>
        private class LineField : Field
        {
            private readonly DiLines m_lines;

            internal LineField(DiLines lines, string name)
            {
                m_lines = lines;
                Name = name;
            }

            private Field Current => m_lines.CurrentUserFields.Fields.Item(Name);

            public string Name { get; }
            public string Description => Current.Description;
            public BoFieldTypes Type => Current.Type;
            public BoFldSubTypes SubType => Current.SubType;
            public int Size => Current.Size;
            public string ValidValue => Current.ValidValue;

            public object Value
            {
                get { return Current.Value; }
                set { Current.Value = value; }
            }
        }
    }

    /// <summary>
    /// A business object the company stores under its key: Add stores a copy, GetByKey loads it,
    /// Update replaces it, Remove drops it. Calls return 0 on success, else an error code that
    /// Company.GetLastError also reports.
    /// </summary>
    internal abstract partial class DiBusinessObject : DiObject
    {
        /// <summary>The object type the company created the object as.</summary>
        internal BoObjectTypes ObjectType { get; set; }

        /// <summary>The properties forming the key; the last one is numbered by the company when AutoKey is set.</summary>
        protected virtual string[] KeyProperties => new[] { "DocEntry" };

        protected virtual bool AutoKey => true;

        private string TableName => ObjectType.ToString();

        private string KeyOf(object[] values)
        {
            return string.Join("\u0001", Array.ConvertAll(values, v => Convert.ToString(v, CultureInfo.InvariantCulture)));
        }

        protected object[] CurrentKey()
        {
            return Array.ConvertAll(KeyProperties, p =>
            {
                object value;
                return Values.TryGetValue(p, out value) ? value : null;
            });
        }

        /// <summary>Called before the object is stored by Add (numbering lines, defaults).</summary>
        protected virtual void OnAdding()
        {
        }

        public int Add()
        {
            if (InDatabase)
            {
                return DbAdd();
            }
            var keyProperties = KeyProperties;
            if (AutoKey)
            {
                Values[keyProperties[keyProperties.Length - 1]] = Company.NextNumber(TableName);
            }
            var key = CurrentKey();
            if (Array.Exists(key, v => v == null || (v as string) == string.Empty))
            {
                return Company.SetError(-5002, "The key (" + string.Join(", ", keyProperties) + ") of the " + ObjectType + " object is not set.");
            }
            var table = Company.Table(TableName);
            var keyString = KeyOf(key);
            if (table.ContainsKey(keyString))
            {
                return Company.SetError(-2035, "This entry already exists in the " + ObjectType + " table.");
            }
            OnAdding();
            table[keyString] = Clone();
            Company.SetNewObject(ObjectType, key[key.Length - 1]);
            return Company.SetError(0, string.Empty);
        }

        public int Update()
        {
            if (InDatabase)
            {
                return DbUpdate();
            }
            var table = Company.Table(TableName);
            var keyString = KeyOf(CurrentKey());
            if (!table.ContainsKey(keyString))
            {
                return Company.SetError(-2028, "No matching records found.");
            }
            table[keyString] = Clone();
            return Company.SetError(0, string.Empty);
        }

        public int Remove()
        {
            if (InDatabase)
            {
                return DbRemove();
            }
            if (!Company.Table(TableName).Remove(KeyOf(CurrentKey())))
            {
                return Company.SetError(-2028, "No matching records found.");
            }
            return Company.SetError(0, string.Empty);
        }

        /// <summary>The stored copy of this object (by its current key), or null.</summary>
        protected DiObject Stored()
        {
            if (InDatabase)
            {
                return DbExists() ? this : null;
            }
            DiObject stored;
            return Company.Table(TableName).TryGetValue(KeyOf(CurrentKey()), out stored) ? stored : null;
        }

        /// <summary>Numbers the lines of a collection 0, 1, ... and gives them the document's key.</summary>
        protected static void NumberLines(DiLines lines, string numberProperty, int documentKey)
        {
            var current = lines.CurrentIndex;
            for (int i = 0; i < lines.Count; i++)
            {
                lines.SetCurrentLine(i);
                lines.Values[numberProperty] = i;
                lines.Values["DocEntry"] = documentKey;
            }
            lines.SetCurrentLine(current);
        }

        /// <summary>
        /// The object as the DI API's XML: BOM/BO with AdmInfo/Object, a table named as the object with its
        /// values, and a table per line collection, named as its property.
        /// </summary>
        public string GetAsXML()
        {
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("BOM");
                writer.WriteStartElement("BO");
                writer.WriteStartElement("AdmInfo");
                writer.WriteElementString("Object", ((int)ObjectType).ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
                writer.WriteStartElement(InterfaceName(this));
                WriteRow(writer, Values);
                writer.WriteEndElement();
                foreach (var pair in Values)
                {
                    var lines = pair.Value as DiLines;
                    if (lines == null)
                    {
                        continue;
                    }
                    writer.WriteStartElement(InterfaceName(lines));
                    var current = lines.CurrentIndex;
                    for (int i = 0; i < lines.Count; i++)
                    {
                        lines.SetCurrentLine(i);
                        WriteRow(writer, lines.Values);
                    }
                    lines.SetCurrentLine(current);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        /// <summary>The name of the DI API's interface an object stands for (its XML table name).</summary>
        internal static string InterfaceName(DiObject value)
        {
            var name = value.GetType().Name;
            return name.EndsWith("Object", StringComparison.Ordinal) ? name.Substring(0, name.Length - "Object".Length) : name;
        }

        /// <summary>Numbers the lines of every line collection the object holds and gives them its key.</summary>
        protected void NumberAllLines(string numberProperty, int documentKey)
        {
            foreach (var value in new List<object>(Values.Values))
            {
                var lines = value as DiLines;
                if (lines != null)
                {
                    NumberLines(lines, numberProperty, documentKey);
                }
            }
        }

        private static void WriteRow(XmlWriter writer, Dictionary<string, object> values)
        {
            writer.WriteStartElement("row");
            foreach (var pair in values)
            {
                if (pair.Value is DiObject)
                {
                    var userFields = pair.Value as UserFieldsObject;
                    if (userFields != null)
                    {
                        foreach (Field field in userFields.Fields)
                        {
                            writer.WriteElementString(field.Name, Text(field.Value));
                        }
                    }
                    continue;
                }
                writer.WriteElementString(pair.Key, Text(pair.Value));
            }
            writer.WriteEndElement();
        }

        private static string Text(object value)
        {
            return value is DateTime ? ((DateTime)value).ToString("yyyyMMdd", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Loads the stored object with the key values, in the order of KeyProperties.</summary>
        protected bool Load(params object[] key)
        {
            if (InDatabase)
            {
                return DbLoad(key);
            }
            DiObject stored;
            if (!Company.Table(TableName).TryGetValue(KeyOf(key), out stored))
            {
                Company.SetError(-2028, "No matching records found.");
                return false;
            }
            CopyFrom(stored);
            Company.SetError(0, string.Empty);
            return true;
        }
    }
}
