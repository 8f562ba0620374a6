/*
 * Exposes an SBO recordset as a forward-only DbDataReader. Assign stores the recordset and calls
 * FillFields, which pairs each value column with an optional companion column flagging null;
 * ordinals count only the value columns. Read keeps m_Bof so the first call stays on the
 * recordset's current row and later calls advance it. Values come only through GetValue, GetValues
 * and the indexers, which return null when the companion flag is set; the typed getters throw
 * NotSupportedException. Assign must run before any member that touches the fields or the
 * recordset, and Close releases the COM recordset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;

using System.Globalization;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Wraps the contents of the IRecordSet6 object into a read only
    /// DbDataReader used as a return value for executing a query.
    /// </summary>
    public class SboDataReader : DbDataReader
    {
        #region Internal Fields

        /// <summary>
        /// One logical column: its value field, an optional field flagging null, and its position
        /// in m_fields. Ordinal stays -1 and Name stays unset while only the null-flag column has
        /// been seen.
        /// </summary>
        private class FieldInfo
        {
            public string Name;
            public Field ValueField;
            public Field NullField;
            public int Ordinal = -1;
        }

        #endregion

        #region Private Fields

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private IRecordset m_recordset;

        /// <summary>
        /// m_fields, indexed by ordinal, holds only entries that have a value column;
        /// m_fieldsByName also holds entries known only through a null-flag column.
        /// </summary>
        private List<FieldInfo> m_fields;
        private TordeniaDictionary<string, FieldInfo> m_fieldsByName;

        private DataTable m_schemaTable;
        /// <summary>
        /// True until the first Read, so that call reports the current row instead of moving past
        /// it.
        /// </summary>
        private bool m_Bof = true;

        #endregion

        /// <summary>
        /// Walks the recordset's columns in order. The entry for a name is created by whichever of
        /// its two columns comes first, so the null-flag column may come before or after its value
        /// column. Example: columns A, the flag column for B, then B give A ordinal 0 and B ordinal
        /// 1 with a NullField, so FieldCount is 2, while the logged count is 3 because
        /// numberOfFields counts both kinds.
        /// </summary>
        private void FillFields()
        {
            Stopwatch timer = null;
            if (s_log.IsDebugEnabled)
            {
                timer = Stopwatch.StartNew();
            }

            int numberOfFields = 0;
            m_fields = new List<FieldInfo>();
            // Case-insensitive, so GetOrdinal("code") finds a column named "Code".
            m_fieldsByName = new TordeniaDictionary<string, FieldInfo>(StringComparer.InvariantCultureIgnoreCase);

            foreach (Field field in m_recordset.Fields)
            {
                FieldInfo fieldInfo;
                string fieldName = field.Name;

                if (SboRecordsetHelper.IsColumnThatChecksNullValue(fieldName))
                {
                    fieldName = SboRecordsetHelper.GetColumnNameFromSpecialColumnName(fieldName);

                    if (!m_fieldsByName.TryGetValue(fieldName, out fieldInfo))
                    {
                        fieldInfo = new FieldInfo();
                        m_fieldsByName.Add(fieldName, fieldInfo);
                    }

                    fieldInfo.NullField = field;
                }
                else
                {
                    if (!m_fieldsByName.TryGetValue(fieldName, out fieldInfo))
                    {
                        fieldInfo = new FieldInfo();
                        m_fieldsByName.Add(fieldName, fieldInfo);
                    }

                    // The ordinal is the list size before the add, so ordinals run 0..n-1 without
                    // gaps.
                    fieldInfo.Ordinal = m_fields.Count;
                    fieldInfo.Name = fieldName;
                    fieldInfo.ValueField = field;

                    m_fields.Add(fieldInfo);
                }

                numberOfFields++;
            }

            if (s_log.IsDebugEnabled)
            {
                timer.Stop();

                s_log.Debug($"FillFields() - Execution Time: {timer.Elapsed} Number of fields: {numberOfFields}");
            }
        }

        #region Constructor

        /// <summary>
        /// Leaves the reader unassigned; m_fields is null until Assign runs, so FieldCount, Close
        /// and the value getters need Assign first.
        /// </summary>
        public SboDataReader()
        {
            m_recordset = null;

            m_fields = null;

            m_schemaTable = null;
        }

        #endregion

        #region API

        /// <summary>
        /// Rebuilds both field tables from the new recordset and resets m_Bof, so the next Read
        /// reports that recordset's current row.
        /// </summary>
        internal void Assign(IRecordset recordset)
        {
            m_recordset = recordset;

            FillFields();

            m_Bof = true;
        }

        #endregion

        #region DbDataReader Specific

        /// <summary>
        /// After the release m_recordset is null, which makes IsClosed true and stops a second
        /// Close from releasing the recordset again.
        /// </summary>
        public override void Close()
        {
            m_fields.Clear();

            if (m_recordset != null)
            {
                Marshal.ReleaseComObject(m_recordset);

                m_recordset = null;

                // Force a garbage collection.
                GC.Collect();
            }
        }

        public override int Depth
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public override int FieldCount
        {
            get { return m_fields.Count; }
        }

        public override bool GetBoolean(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override byte GetByte(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            throw new NotSupportedException();
        }

        public override char GetChar(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            throw new NotSupportedException();
        }

        public override string GetDataTypeName(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override DateTime GetDateTime(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override decimal GetDecimal(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override double GetDouble(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override IEnumerator GetEnumerator()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The current row's value is checked first, so a byte[] value overrides the declared type
        /// and the answer can depend on which row is current. Declared types not listed below throw
        /// MemberAccessException.
        /// </summary>
        public override Type GetFieldType(int ordinal)
        {
            // A binary column holds the bytes the host gives for it.
            if (m_fields[ordinal].ValueField.Value is byte[])
            {
                return typeof(byte[]);
            }
            switch (m_fields[ordinal].ValueField.Type)
            {
                case BoFieldTypes.db_Alpha:
                    return typeof(string);
                case BoFieldTypes.db_Date:
                    return typeof(DateTime);
                case BoFieldTypes.db_Float:
                    return typeof(double);
                case BoFieldTypes.db_Memo:
                    return typeof(string);
                case BoFieldTypes.db_Numeric:
                    return typeof(int);
            }

            throw new MemberAccessException();
        }

        public override float GetFloat(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override Guid GetGuid(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override short GetInt16(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override int GetInt32(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override long GetInt64(int ordinal)
        {
            throw new NotSupportedException();
        }

        public override string GetName(int ordinal)
        {
            return m_fields[ordinal].Name;
        }

        /// <summary>
        /// Returns -1 instead of throwing for an unknown name, and also for a name seen only
        /// through its null-flag column, whose Ordinal is still -1.
        /// </summary>
        public override int GetOrdinal(string name)
        {
            FieldInfo field;
            if (!m_fieldsByName.TryGetValue(name, out field))
            {
                return -1;
            }

            return field.Ordinal;
        }

        /// <summary>
        /// Built on the first call and cached. ColumnSize is the field size for Alpha, -1 for Memo,
        /// and DBNull for the other types; the byte[] check uses whatever row is current at that
        /// first call.
        /// </summary>
        public override DataTable GetSchemaTable()
        {
            if (m_schemaTable == null)
            {
                m_schemaTable = new DataTable();

                m_schemaTable.Columns.Add("ColumnName", typeof(string));
                m_schemaTable.Columns.Add("ColumnOrdinal", typeof(int));
                m_schemaTable.Columns.Add("ColumnSize", typeof(int));
                m_schemaTable.Columns.Add("DataType", typeof(Type));

                for (int index = 0; index < m_fields.Count; index++)
                {
                    FieldInfo field = m_fields[index];

                    Type dataType = null;
                    object columnSize = DBNull.Value;

                    switch (field.ValueField.Type)
                    {
                        case BoFieldTypes.db_Alpha:
                            dataType = typeof(string);
                            columnSize = field.ValueField.Size;
                            break;
                        case BoFieldTypes.db_Date:
                            dataType = typeof(DateTime);
                            break;
                        case BoFieldTypes.db_Float:
                            dataType = typeof(double);
                            break;
                        case BoFieldTypes.db_Memo:
                            dataType = typeof(string);
                            columnSize = -1;
                            break;
                        case BoFieldTypes.db_Numeric:
                            dataType = typeof(int);
                            break;
                    }

                    if (field.ValueField.Value is byte[])
                    {
                        dataType = typeof(byte[]);
                    }
                    m_schemaTable.Rows.Add(new object[] { field.Name, index, columnSize, dataType });
                }
            }

            return m_schemaTable;
        }

        public override string GetString(int ordinal)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns null, not DBNull.Value, when a null-flag column exists and its value is 1;
        /// otherwise returns the raw value of the value column for the current row.
        /// </summary>
        public override object GetValue(int ordinal)
        {
            FieldInfo field = m_fields[ordinal];
            if (field.NullField != null &&
                IsSpecialColumnValueNull(field.NullField))
            {
                return null;
            }

            return field.ValueField.Value;
        }

        /// <summary>
        /// Looks the name up in m_fieldsByName instead of going through an ordinal; any exception
        /// from the lookup or the read is logged with the name and rethrown unchanged.
        /// </summary>
        public object GetValue(string name)
        {
            try
            {
                FieldInfo field = m_fieldsByName[name];

                if (field.NullField != null &&
                    IsSpecialColumnValueNull(field.NullField))
                {
                    return null;
                }

                return field.ValueField.Value;
            }
            catch (Exception)
            {
                s_log.ErrorFormat("Error when getting value for name: {0}", name);
                throw;
            }
        }

        /// <summary>
        /// Only a flag value that converts to exactly 1 means null; 0 or any other number means a
        /// value is present. Convert.ToInt32 turns a null object into 0, so a null flag counts as
        /// not null.
        /// </summary>
        private static bool IsSpecialColumnValueNull(Field field)
        {
            return Convert.ToInt32(field.Value, CultureInfo.InvariantCulture) == 1;
        }

        /// <summary>
        /// Copies min(FieldCount, values.Length) values. Example: 5 fields and an array of length 3
        /// fill ordinals 0 to 2 and return 3. Walking downwards gives the same result as walking
        /// upwards.
        /// </summary>
        public override int GetValues(object[] values)
        {
            int valuesCopied = Math.Min(m_fields.Count, values.Length);
            for (int index = valuesCopied - 1; index >= 0; index--)
            {
                values[index] = this.GetValue(index);
            }

            return valuesCopied;
        }

        /// <summary>
        /// Reads RecordCount from the recordset, so the answer does not depend on how far Read has
        /// advanced.
        /// </summary>
        public override bool HasRows
        {
            get { return m_recordset.RecordCount > 0; }
        }

        public override bool IsClosed
        {
            get { return m_recordset == null; }
        }

        public override bool IsDBNull(int ordinal)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A recordset holds one result set, so there is never a next one.
        /// </summary>
        public override bool NextResult()
        {
            return false;
        }

        /// <summary>
        /// The first call does not move: it stores EoF in m_Bof, so an empty recordset keeps m_Bof
        /// true and every later Read returns false without calling MoveNext. Example with two rows:
        /// true on row 1, true after MoveNext to row 2, then false once MoveNext reaches EoF.
        /// </summary>
        public override bool Read()
        {
            if (m_Bof)
            {
                m_Bof = m_recordset.EoF;
                return !m_Bof;
            }

            m_recordset.MoveNext();

            return !m_recordset.EoF;
        }

        public override int RecordsAffected
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Both indexers go through GetValue, so a set null flag gives null here as well.
        /// </summary>
        public override object this[string name]
        {
            get { return GetValue(name); }
        }

        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        #endregion
    }
}
