/*
 * Records one audited change: the table, the primary key as text, the column, the old and new
 * values as strings, the operation type, the user sign, the database user and host, and when it
 * happened. InternalKey is declared as an auto-increment primary key with an assembly-restricted
 * setter. CreateDate and CreateTime are two views over the single field m_createDateTime. Each
 * getter extracts its part through an SboHelperBase converter, and each setter merges only its
 * part into the current value, so the date and time can be assigned separately in either order.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboObjectType("TORDENIA_HIST")]
    [SboTableDefinition("TORDENIA_HIST")]
    [SboBusinessObject(typeof (TordeniaHistoryProvider), false)]
    public class TordeniaHistory : TordeniaBusinessObject
    {
        private int m_internalKey;
        private string m_tableName;
        private string m_columnName;
        private int m_userSign;
        /// <summary>
        /// Backs both CreateDate and CreateTime, so setting one keeps the part that the other
        /// supplied.
        /// </summary>
        private DateTime m_createDateTime;
        private string m_oldValue;
        private string m_newValue;
        private string m_primaryKey;
        private TordeniaOperationType m_operationType;
        private string m_databaseUserName;
        private string m_hostName;

        public TordeniaHistory() : base() { }

        /// <summary>
        /// Declared as the primary key and auto-increment, and its setter is protected internal, so
        /// callers outside the assembly cannot choose the key.
        /// </summary>
        [SboColumnDefinition(CanBeNull = false, IsPrimaryKey = true, IsAutoIncrement = true)]
        public int InternalKey
        {
            get { return m_internalKey; }
            protected internal set { m_internalKey = value; }
        }

        [SboColumnDefinition(CanBeNull = false)]
        public string TableName
        {
            get { return m_tableName; }
            set { m_tableName = value; }
        }

        [SboColumnDefinition(CanBeNull = false)]
        public string PrimaryKey
        {
            get { return m_primaryKey; }
            set { m_primaryKey = value; }
        }

        /// <summary>
        /// NewValue and OldValue are the only text columns here not declared CanBeNull = false, so
        /// either may be null.
        /// </summary>
        [SboColumnDefinition]
        public string NewValue
        {
            get { return m_newValue; }
            set { m_newValue = value; }
        }

        [SboColumnDefinition]
        public string OldValue
        {
            get { return m_oldValue; }
            set { m_oldValue = value; }
        }

        [SboColumnDefinition(CanBeNull = false, CanBeUpdated = false, FieldFunctionType = TordeniaFieldFunctionType.CreateDate)]
        public DateTime CreateDate
        {
            // The getter returns the SBO date form of the stored value. The setter passes the
            // existing value in, so the time of day already stored is kept while the date part is
            // replaced.
            get { return SboHelperBase.ConvertDateToSboDate(m_createDateTime); }
            set { m_createDateTime = SboHelperBase.GetDateTimeWithSboDate(m_createDateTime, value); }
        }

        [SboColumnDefinition(CanBeNull = false, CanBeUpdated = false, FieldFunctionType = TordeniaFieldFunctionType.CreateTime)]
        public int CreateTime
        {
            // Exposes the time as an int through ConvertTimeToSboTime. Unlike CreateDate, its
            // setter is protected internal, and it likewise keeps the stored date.
            get { return SboHelperBase.ConvertTimeToSboTime(m_createDateTime); }
            protected internal set { m_createDateTime = SboHelperBase.GetDateTimeWithSboTime(m_createDateTime, value); } 
        }
    
        [SboColumnDefinition(CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.UserSign)]
        public int UserSign
        {
            get { return m_userSign; }
            set { m_userSign = value; }
        }

        [SboColumnDefinition(CanBeNull = false)]
        public string ColumnName
        {
            get { return m_columnName; }
            set { m_columnName = value; }
        }

        /// <summary>
        /// Mapped through TordeniaOperationTypeConvertor to translate between the enum and its
        /// column representation.
        /// </summary>
        [SboColumnDefinition(CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaOperationTypeConvertor))]
        public TordeniaOperationType OperationType
        {
            get { return m_operationType; }
            set { m_operationType = value; }
        }

        [SboColumnDefinition(CanBeNull = false)]
        public string DatabaseUserName
        {
            get { return m_databaseUserName; }
            set { m_databaseUserName = value; }
        }

        [SboColumnDefinition(CanBeNull = false)]
        public string HostName
        {
            get { return m_hostName; }
            set { m_hostName = value; }
        }
    }
}
