using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    /// <summary>
    /// Specifies the table name to use and whether or not it should be created in sbo if it doesn't exist
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SboTableDefinitionAttribute : Attribute
    {
        #region Private members

        private string m_tableName;
        private string m_tableDescription;
        private bool m_isSboUserTable;
        private SboUserTableType m_sboUserTableType;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SboTableDefinitionAttribute"/> class.
        /// </summary>
        public SboTableDefinitionAttribute(string tableName)
        {
            // This single-argument form marks the table as not a user table, so a description is
            // never set here.
            m_tableName = tableName;
            m_isSboUserTable = false;
            m_sboUserTableType = SboUserTableType.NoObject;
        }        

        /// <summary>
        /// Initializes a new instance of the <see cref="SboTableDefinitionAttribute"/> class.
        /// </summary>
        public SboTableDefinitionAttribute(string tableName, string tableDescription, SboUserTableType sboUserTableType)
        {
            m_tableName = tableName;
            m_tableDescription = tableDescription;
            // Supplying a description and a user table type always marks the table as a user
            // table.
            m_isSboUserTable = true;
            m_sboUserTableType = sboUserTableType;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>The name of the table.</value>
        public string TableName
        {
            get
            {
                return m_tableName;
            }
        }
        /// <summary>
        /// Gets the table description
        /// </summary>
        public string TableDescription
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
        /// <summary>
        /// Gets a value indicating whether [create if not exists].
        /// </summary>
        /// <value><c>true</c> if [create if not exists]; otherwise, <c>false</c>.</value>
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
        /// <summary>
        /// Specifies the user table type
        /// </summary>
        public SboUserTableType SboUserTableType
        {
            get
            {
                return m_sboUserTableType;
            }
            set
            {
                m_sboUserTableType = value;
            }
        }

        /// <summary>
        /// Not set by either constructor, so it stays null unless given as a named argument.
        /// </summary>
        public Type TableDefType 
        { get; set; }

        #endregion
    }
}
