/*
 * Derives SboProductionIssueTable's definition without adding columns, so its inherited Columns
 * and other members apply unchanged under this name.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaProductionIssueTable : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboProductionIssueTable
    {
        #region Public Properties    
	        
        #endregion Public Properties
    } // Table.
} // Namespace.
