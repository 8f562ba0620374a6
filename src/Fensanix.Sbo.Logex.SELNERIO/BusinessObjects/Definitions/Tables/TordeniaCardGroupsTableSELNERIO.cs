/*
 * Declares the name, length and description constants for a user-defined business partner group
 * name column, nested inside the column definitions inherited from the base card groups table.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.SELNERIO.BusinessObjects.Definitions.Tables
{
    public class TordeniaCardGroupsTableSELNERIO : SboCardGroupsTable
    {
		public class Columns : SboCardGroupsTable.Columns
        {
            public static class BpGroupName
            {
                public const string NAME = "U_TORDENIA_SELNERIO_NAME";
                public const int LENGTH = 50;
                public const string DESCRIPTION = "Klant-/leveranciersgroepnaam";
            }
		}
	}
}
