/*
 * Attribute for classes, allowed several times on one class, that records a value code, its
 * description and a sort sequence. The two-argument forms set the sequence to 0. The char forms
 * turn the character into a one-character string, so 'P' and "P" store the same value.
 * SboColumnDefinitionAttribute reads these attributes from a converter type when that type has no
 * SboValidValues field, and orders them by ColumnValueSequence.
 */
namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public sealed class SboColumnValueAttribute : System.Attribute
    {
        private string m_columnValue;
        private string m_columnValueDescr;
        private int m_columnValueSequence;

        public string ColumnValue
        {
            get
            {
                return m_columnValue;
            }
        }

        public string ColumnValueDescription
        {
            get
            {
                return m_columnValueDescr;
            }
        }

        public int ColumnValueSequence
        {
            get
            {
                return m_columnValueSequence;
            }
        }

        /// <summary>
        /// Entries that all keep sequence 0 tie when sorted, so their order among the valid values
        /// is not fixed.
        /// </summary>
        public SboColumnValueAttribute(string columnValue, string columnValueDescr)
            : this(columnValue, columnValueDescr, 0)
        {
        }

        public SboColumnValueAttribute(string columnValue, string columnValueDescr, int columnValueSequence)
        {
            m_columnValue = columnValue;
            m_columnValueDescr = columnValueDescr;
            m_columnValueSequence = columnValueSequence;
        }

        public SboColumnValueAttribute(char columnValue, string columnValueDescr)
            : this(columnValue, columnValueDescr, 0)
        {
        }

        public SboColumnValueAttribute(char columnValue, string columnValueDescr, int columnValueSequence)
        {
            m_columnValue = System.Convert.ToString(columnValue);
            m_columnValueDescr = columnValueDescr;
            m_columnValueSequence = columnValueSequence;
        }
    }
}
