/*
 * Holds the history configuration for one table: the table name plus a collection of per-column
 * lines. The constructor creates the collection, and the property only exposes it without a
 * setter. Dispose clears the lines with item disposal before base disposal runs.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// The object type code TORDENIA_LOKY differs from the table name TORDENIA_HCOH.
    /// </summary>
    [SboObjectType("TORDENIA_LOKY")]
    [SboTableDefinition("TORDENIA_HCOH")]
    [SboBusinessObject(typeof(TordeniaHistoryConfigProvider), true)]
    public class TordeniaHistoryConfig : TordeniaDataInternalKey
    {
        private string m_tableName;
        private CollectionWithDispose<TordeniaHistoryConfigLine> m_lines;

        public TordeniaHistoryConfig() 
            : base()
        {
            m_lines = new CollectionWithDispose<TordeniaHistoryConfigLine>();
        }

        [SboColumnDefinition(CanBeNull = false)]
        public string TableName
        {
            get { return m_tableName; }
            set { m_tableName = value; }
        }

        /// <summary>
        /// Get-only, so callers add or remove lines but cannot replace the collection instance that
        /// Dispose clears.
        /// </summary>
        [TordeniaLines]
        public CollectionWithDispose<TordeniaHistoryConfigLine> Lines
        {
            get { return m_lines; }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Runs whether disposing is true or false. The finally block still reaches
                // base.Dispose if disposing a line throws.
                m_lines.ClearItemsWithDispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
