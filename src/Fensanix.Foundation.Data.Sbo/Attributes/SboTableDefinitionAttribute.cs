using System;

using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    /// <summary>
    /// Attribute for defining sbo table name and description
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SboTableDefinitionAttribute : Attribute
    {
        /// <summary>
        /// name of the table
        /// </summary>
        private string m_tableName;

        /// <summary>
        /// description of the table
        /// </summary>
        private string m_tableDescription;

        /// <summary>
        /// if true - tableName will be user table name
        /// </summary>
        private bool m_isSboUserTable;

        /// <summary>
        /// if IsSboUserTable is true - this is Sbo user table type
        /// </summary>
        private SboUserTableType m_sboUserTableType;

        /// <summary>
        /// Constructs the sbo table definition attribute
        /// </summary>
        /// <param name="tableName">name of the table</param>
        public SboTableDefinitionAttribute(string tableName)
        {
            m_tableName = tableName;
            m_isSboUserTable = false;
            m_sboUserTableType = SboUserTableType.NoObject;
        }

        /// <summary>
        /// Constructs the sbo user table definition attribute
        /// </summary>
        /// <param name="tableName">name of the table without @ prefix</param>
        /// <param name="tableDescription">description of the table</param>
        /// <param name="sboUserTableType">Sbo user table type</param>
        public SboTableDefinitionAttribute(string tableName, string tableDescription, SboUserTableType sboUserTableType)
        {
            m_tableName = tableName;
            m_tableDescription = tableDescription;
            m_isSboUserTable = true;
            m_sboUserTableType = sboUserTableType;
        }

        /// <summary>
        /// Gets the sbo table name
        /// </summary>
        public string TableName
        {
            get { return m_tableName; }
        }

        /// <summary>
        /// Gets the description of the table
        /// </summary>
        public string TableDescription
        {
            get { return m_tableDescription; }
            set { m_tableDescription = value; }
        }

        /// <summary>
        /// Gets if the table should be treated as an Sbo user table
        /// </summary>
        public bool IsSboUserTable
        {
            get { return m_isSboUserTable; }
            set { m_isSboUserTable = value;}
        }

        /// <summary>
        /// Gets the Sbo user table type
        /// </summary>
        public SboUserTableType SboUserTableType
        {
            get { return m_sboUserTableType; }
            set { m_sboUserTableType = value; }
        }

        /// <summary>
        /// Type of row definition
        /// </summary>
        public Type TableDefType { get; set; }
    }
}
