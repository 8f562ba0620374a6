/*
 * Attribute for properties that describes a database column: its name, description, SBO field
 * type, subtype and size, nullability, key and update flags, a converter type, valid values and a
 * BoStyle version range. The other two constructors chain into the five-argument one, which sets
 * the defaults: updatable, nullable, not auto-increment, user field, function type None and both
 * version bounds 0. Those two then adjust FieldSize or IsUserField afterwards. The settable
 * properties let named arguments in the attribute usage override any of these defaults.
 * ValidColumnValues is worked out from the converter type on each read unless it was assigned.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Reflection;
using System;
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public sealed class SboColumnDefinitionAttribute : System.Attribute
    {
        private string m_columnName;

        private bool m_canBeNull;

        private bool m_isPrimaryKey;
        private System.Type m_converterType;
        private bool m_isUserField;
        private string m_columnDescr;
        private SboFieldType m_fieldType;
        private SboFieldSubType m_fieldSubType;
        private int m_fieldSize;
        private bool m_isMandatory;
        /// <summary>
        /// The lower and upper BoStyle version bounds both start at 0 and change only through the
        /// UsedFromBoStyleVersion and UsedUpToBoStyleVersion named arguments.
        /// </summary>
        private int m_usedFromBoStyleVersion;
        private int m_usedUpToBoStyleVersion;
        private bool canBeUpdated;
        private TordeniaFieldFunctionType m_fieldFunctionType;
        private string m_linkedTable;
        private bool isAutoIncrement;
        private string defaultValue;
        /// <summary>
        /// Null means no list was assigned, which makes ValidColumnValues build one from the
        /// converter type.
        /// </summary>
        private SboValidValue[] m_validColumnValues;

        //user defined column
        public SboColumnDefinitionAttribute(string columnName, string columnDescr, SboFieldType fieldType, int fieldSize, SboFieldSubType fieldSubType = SboFieldSubType.None)
        {
            m_columnName = columnName;
            m_columnDescr = columnDescr;
            m_fieldType = fieldType;
            m_fieldSubType = fieldSubType;
            m_fieldSize = fieldSize;
            m_isUserField = true;
            this.canBeUpdated = true;
            this.isAutoIncrement = false;
            this.m_canBeNull = true;
            this.m_fieldFunctionType = TordeniaFieldFunctionType.None;
            this.m_usedFromBoStyleVersion = 0;
            this.m_usedUpToBoStyleVersion = 0;
        }

        //user defined column
        public SboColumnDefinitionAttribute(string columnName, string columnDescr, SboFieldType fieldType)
            : this(columnName, columnDescr, fieldType, 0, SboFieldSubType.None)
        {
            // This body runs after the chained constructor has stored size 0, so only Numeric
            // columns get DEFAULT_FIELD_SIZE_NUMERIC (10). For example, an Alpha column keeps size
            // 0 and a Numeric column ends up with size 10.
            if (fieldType == SboFieldType.Numeric)
            {
                FieldSize = Definitions.DEFAULT_FIELD_SIZE_NUMERIC;
            }
        }

        // Default constructor if FieldSubType and FieldSize properties need to be defined later.
        public SboColumnDefinitionAttribute([System.Runtime.CompilerServices.CallerMemberName] string columnName = null)
            : this(columnName, null, SboFieldType.Alpha, 0, SboFieldSubType.None)
        {
            // The chained constructor set IsUserField to true, so clearing it here makes this form
            // describe a non-user column. When no argument is given, CallerMemberName makes the
            // compiler pass the name of the property carrying the attribute.
            m_isUserField = false;
        }

        public string ColumnName
        {
            get
            {
                return m_columnName;
            }
        }

        public bool IsPrimaryKey
        {
            get
            {
                return m_isPrimaryKey;
            }
            set
            {
                m_isPrimaryKey = value;
            }
        }

        public bool IsAutoIncrement
        {
            get
            {
                return this.isAutoIncrement;
            }
            set
            {
                this.isAutoIncrement = value;
            }
        }

        public System.Type SboBOColumnConverterType
        {
            set
            {
                m_converterType = value;
            }
            get
            {
                return m_converterType;
            }
        }

        /// <summary>
        /// Each read creates a new converter through Activator.CreateInstance, so no state is
        /// shared between reads. The converter type needs a public parameterless constructor. A
        /// type that does not implement ISboBOPropertyColumnConvertor yields null through the as
        /// cast rather than an exception.
        /// </summary>
        public ISboBOPropertyColumnConvertor SboBOColumnConverter
        {
            get
            {
                if (m_converterType == null)
                    return null;

                return System.Activator.CreateInstance(m_converterType) as ISboBOPropertyColumnConvertor;
            }
        }

        public bool CanBeUpdated
        {
            get
            {
                return this.canBeUpdated;
            }
            set
            {
                this.canBeUpdated = value;
            }
        }

        public bool IsUserField
        {
            get
            {
                return m_isUserField;
            }
            set
            {
                m_isUserField = value;
            }
        }

        public bool IsMandatory
        {
            get
            {
                return m_isMandatory;
            }
            set
            {
                m_isMandatory = value;
            }
        }

        public int FieldSize
        {
            get
            {
                return m_fieldSize;
            }
            set
            {
                m_fieldSize = value;
            }
        }

        public SboFieldType FieldType
        {
            get
            {
                return m_fieldType;
            }
            set
            {
                m_fieldType = value;
            }
        }

        public SboFieldSubType FieldSubType
        {
            get
            {
                return m_fieldSubType;
            }
            set
            {
                m_fieldSubType = value;
            }
        }

        public string DefaultValue
        {
            get
            {
                return this.defaultValue;
            }
            set
            {
                this.defaultValue = value;
            }
        }

        public string ColumnDescription
        {
            get
            {
                return this.m_columnDescr;
            }
            set
            {
                this.m_columnDescr = value;
            }
        }

        public bool CanBeNull
        {
            get
            {
                return m_canBeNull;
            }
            set
            {
                m_canBeNull = value;
            }
        }

        public TordeniaFieldFunctionType FieldFunctionType
        {
            get
            {
                return this.m_fieldFunctionType;
            }
            set
            {
                this.m_fieldFunctionType = value;
            }
        }

        public SboValidValue[] ValidColumnValues
        {
            get
            {
                // An assigned array takes precedence over anything derived from the converter
                // type, even when it is empty.
                if (this.m_validColumnValues != null)
                    return this.m_validColumnValues;

                // With no converter type there is nothing to read values from, so a new empty
                // array is returned rather than null.
                if (this.SboBOColumnConverterType == null) return new SboValidValue[0];

                // GetField with only a name finds public fields. GetValue(null) reads the field
                // without an instance, so SboValidValues must be a static field holding an
                // SboValidValue[].
                FieldInfo fieldInfo = this.SboBOColumnConverterType.GetField("SboValidValues");

                if (fieldInfo != null)
                    return (SboValidValue[])fieldInfo.GetValue(null);

                //Legacy approach
                var attributes = (SboColumnValueAttribute[])this.SboBOColumnConverterType.GetCustomAttributes(typeof(SboColumnValueAttribute));
                // Attributes are ordered by sequence, so sequences 2, 0, 1 come out as 0, 1, 2.
                // Attributes that tie, such as several left at the default 0, have no guaranteed
                // order, because Array.Sort is not stable.
                Array.Sort(attributes, (x, y) => x.ColumnValueSequence.CompareTo(y.ColumnValueSequence));
                var result = new SboValidValue[attributes.Length];
                for (int i = 0; i < result.Length; i++)
                {
                    // SboValidValue is a struct, so assigning through result[i] writes straight
                    // into the array element rather than into a copy.
                    result[i].Value = attributes[i].ColumnValue;
                    result[i].Description = attributes[i].ColumnValueDescription;
                }

                // The derived array is built anew on every read and is never cached in
                // m_validColumnValues.
                return result;
            }
            set
            {
                this.m_validColumnValues = value;
            }
        }

        public int UsedFromBoStyleVersion
        {
            get
            {
                return this.m_usedFromBoStyleVersion;
            }
            set
            {
                this.m_usedFromBoStyleVersion = value;
            }
        }

        public int UsedUpToBoStyleVersion
        {
            get
            {
                return this.m_usedUpToBoStyleVersion;
            }
            set
            {
                this.m_usedUpToBoStyleVersion = value;
            }
        }

        public string LinkedTable
        {
            get
            {
                return this.m_linkedTable;
            }
            set
            {
                this.m_linkedTable = value;
            }
        }

        private static class Definitions
        {
            public const int DEFAULT_FIELD_SIZE = 0;
            public const int DEFAULT_FIELD_SIZE_NUMERIC = 10;
            public const int DEFAULT_FIELD_SIZE_FLOAT = 10;
            public const SboFieldSubType DEFAULT_FIELD_SUB_TYPE = SboFieldSubType.None;
        }
    }
}
