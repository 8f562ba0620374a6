/*
 * Minimal DbParameter implementation that stores name, value, type, direction, size and
 * nullability in private fields and hands them back unchanged. The fields are not linked: setting
 * Value changes neither DbType nor Size, so callers must set the type themselves when String does
 * not fit. A new parameter is a String input with size 0 that is not nullable and has a null name
 * and value.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Fensanix.Foundation.Data.Sbo
{
    public class SboParameter : DbParameter
    {
        /// <summary>
        /// Set to String in the constructor, and changes only when a caller assigns DbType.
        /// </summary>
        private DbType m_dbType;
        private ParameterDirection m_parameterDirection;
        private bool m_isNullable;
        private string m_name;
        private int m_size;
        private object m_value;

        /// <summary>
        /// The other constructor chains here, so each parameter begins as a String input.
        /// </summary>
        public SboParameter()
        {
            this.m_dbType = DbType.String;
            this.m_parameterDirection = ParameterDirection.Input;
        }

        public SboParameter(string parameterName, object value)
            : this()
        {
            this.ParameterName = parameterName;
            this.Value = value;
        }


        public override DbType DbType
        {
            get
            {
                return this.m_dbType;
            }
            set
            {
                this.m_dbType = value;
            }
        }

        public override ParameterDirection Direction
        {
            get
            {
                return this.m_parameterDirection;
            }
            set
            {
                this.m_parameterDirection = value;
            }
        }

        public override bool IsNullable
        {
            get
            {
                return this.m_isNullable;
            }
            set
            {
                this.m_isNullable = value;
            }
        }

        public override string ParameterName
        {
            get
            {
                return this.m_name;
            }
            set
            {
                this.m_name = value;
            }
        }

        public override void ResetDbType()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Size is whatever the caller last set, 0 by default; it is not computed from Value.
        /// </summary>
        public override int Size
        {
            get
            {
                return this.m_size;
            }
            set
            {
                this.m_size = value;
            }
        }

        public override string SourceColumn
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override bool SourceColumnNullMapping
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override DataRowVersion SourceVersion
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Stores the object as it is, including null or DBNull.Value, with no type inference.
        /// </summary>
        public override object Value
        {
            get
            {
                return this.m_value;
            }
            set
            {
                this.m_value = value;
            }
        }

        private void SetLengthFromValue(object value)
        {
            if (value is string)
                this.Size = ((string)value).Length;
            else
                this.Size = 0;
        }

        private void SetTypeFromValue(object value)
        {
            if (value == null || value == DBNull.Value)
                return;
            switch (System.Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Boolean:
                    this.DbType = System.Data.DbType.Boolean;
                    break;
                case TypeCode.SByte:
                    this.DbType = System.Data.DbType.SByte;
                    break;
                case TypeCode.Byte:
                    this.DbType = System.Data.DbType.Byte;
                    break;
                case TypeCode.Int16:
                    this.DbType = System.Data.DbType.Int16;
                    break;
                case TypeCode.UInt16:
                    this.DbType = System.Data.DbType.UInt16;
                    break;
                case TypeCode.Int32:
                    this.DbType = System.Data.DbType.Int32;
                    break;
                case TypeCode.UInt32:
                    this.DbType = System.Data.DbType.UInt32;
                    break;
                case TypeCode.Int64:
                    this.DbType = System.Data.DbType.Int64;
                    break;
                case TypeCode.UInt64:
                    this.DbType = System.Data.DbType.UInt64;
                    break;
                case TypeCode.DateTime:
                    this.DbType = System.Data.DbType.DateTime;
                    break;
                case TypeCode.String:
                    this.DbType = System.Data.DbType.String;
                    break;
                case TypeCode.Single:
                    this.DbType = System.Data.DbType.Single;
                    break;
                case TypeCode.Double:
                    this.DbType = System.Data.DbType.Double;
                    break;
                case TypeCode.Decimal:
                    this.DbType = System.Data.DbType.Decimal;
                    break;
                case TypeCode.Object:
                default:
                    this.DbType = System.Data.DbType.Object;
                    break;
            }
        }
    }
}
