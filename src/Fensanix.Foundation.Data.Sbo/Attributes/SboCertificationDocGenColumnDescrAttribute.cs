/*
 * Attribute for classes that stores one or two Type arguments as an array for ColumnsToInclude.
 * Each constructor builds a new array sized to its argument count. A null argument is stored as an
 * element without any check.
 */
namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class SboCertificationDocGenColumnDescrAttribute : System.Attribute
    {
        private System.Type[] m_columnsToInclude;

        /// <summary>
        /// The getter returns the stored array itself, so changing its elements changes what every
        /// later read sees.
        /// </summary>
        public System.Type[] ColumnsToInclude
        {
            get { return m_columnsToInclude; }
        }

        public SboCertificationDocGenColumnDescrAttribute(System.Type columnsToInclude)
        {
            m_columnsToInclude = new System.Type[] { columnsToInclude };
        }

        public SboCertificationDocGenColumnDescrAttribute(System.Type columnsToIncludeA, System.Type columnsToIncludeB)
        {
            m_columnsToInclude = new System.Type[] { columnsToIncludeA, columnsToIncludeB };
        }
    }
}
