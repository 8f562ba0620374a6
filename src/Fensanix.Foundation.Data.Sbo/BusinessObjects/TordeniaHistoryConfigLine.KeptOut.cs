/*
 * Defines one column entry of a history configuration: the column name plus three flags that
 * choose whether adds, updates and deletes of that column are logged. Each flag is stored through
 * SboBooleanConvertor and declared non-null.
 */
using Fensanix.Foundation.Data.Common.Convertor;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Carries only a table definition, unlike the header type, which also declares an object type
    /// and a business object provider.
    /// </summary>
    [SboTableDefinition("TORDENIA_HCOL")]
    public class TordeniaHistoryConfigLine : TordeniaDataLineInternalKey
    {
        private string m_columnName;
        private bool m_logWhenDelete;
        private bool m_logWhenUpdate;
        private bool m_logWhenAdd;

        /// <summary>
        /// A new line starts with all three flags false until they are set.
        /// </summary>
        [SboColumnDefinition(CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool LogWhenAdd
        {
            get { return m_logWhenAdd; }
            set { m_logWhenAdd = value; }
        }

        [SboColumnDefinition(CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool LogWhenUpdate
        {
            get { return m_logWhenUpdate; }
            set { m_logWhenUpdate = value; }
        }

        [SboColumnDefinition(CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool LogWhenDelete
        {
            get { return m_logWhenDelete; }
            set { m_logWhenDelete = value; }
        }

        [SboColumnDefinition(CanBeNull = false)]
        public string ColumnName
        {
            get { return m_columnName; }
            set { m_columnName = value; }
        }
    }
}
