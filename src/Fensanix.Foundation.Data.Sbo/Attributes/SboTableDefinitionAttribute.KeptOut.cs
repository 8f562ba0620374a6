/*
 * Attribute for classes that names a table. The one-argument form describes a non-user table of
 * type NoObject with no description. The three-argument form sets IsSboUserTable to true and
 * stores the given description and user table type. Every property except TableName has a setter,
 * so named arguments can make IsSboUserTable and SboUserTableType disagree with the constructor
 * chosen. TableDefType is only stored, and it is null unless it is set.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class SboTableDefinitionAttribute : System.Attribute
    {
        private string m_tableName;
        private string m_tableDescription;
        private bool m_isSboUserTable;
        private SboUserTableType m_sboUserTableType;

        /// <summary>
        /// The table name is stored exactly as given, without passing through SboUserMDHelper as
        /// the user-defined object code does.
        /// </summary>
        public SboTableDefinitionAttribute(String tableName)
        {
            m_tableName = tableName;
            m_isSboUserTable = false;
            m_sboUserTableType = SboUserTableType.NoObject;
        }

        public SboTableDefinitionAttribute(String tableName, string tableDescription, SboUserTableType sboUserTableType)
        {
            m_tableName = tableName;
            m_tableDescription = tableDescription;
            m_isSboUserTable = true;
            m_sboUserTableType = sboUserTableType;
        }

        public String TableName
        {
            get
            {
                return m_tableName;
            }
        }

        public String TableDescription
        {
            get
            {
                return m_tableDescription;
            }
            set
            {
                m_tableDescription = value;
            }
        }

        public bool IsSboUserTable
        {
            get
            {
                return m_isSboUserTable;
            }
            set
            {
                m_isSboUserTable = value;
            }
        }

        public SboUserTableType SboUserTableType
        {
            set
            {
                m_sboUserTableType = value;
            }
            get
            {
                return m_sboUserTableType;
            }
        }

        public Type TableDefType { set; get; }
    }
}
