using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Data class for the table which contains Document draft lines.
    /// </summary>
    public class TordeniaDocumentDraftLineTable : SboDocumentDraftLineTable
    {
        #region columns

        /// <summary>
        /// Adds no columns. The nested class is declared with "new" so that references go through
        /// this table type.
        /// </summary>
        new public class Columns : SboDocumentDraftLineTable.Columns
        {
           
        }
        #endregion
    }
}
