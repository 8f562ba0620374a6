/*
 * Builds SQL text that reads the item code and ask diversion flag from OITM for the given item
 * codes.
 */
using System.Collections.Generic;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Sbo.Logex.QualaRex.BusinessObjects;
using Fensanix.Sbo.Logex.QualaRex.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.QualaRex
{
    public static class SboCommands
    {
        public static string GetAskDiversionsByItemCodes(List<string> itemCodes, DbTool dbTool)
        {
            // Each code goes through AsStringS and the codes are joined with commas, so two codes
            // give ( c1 , c2 ); an empty list gives empty parentheses, and the text is returned
            // without being run.
            return (dbTool.GetQueryBuilder()
                .Select.EscColumnName("ItemCode").Comma.EscColumnName(TordeniaItemTable.Columns.AskDiversion.NAME)
                .From.EscTableName("OITM")
                .Where.EscColumnName("ItemCode").In.Append(" ( " + string.Join(" , ", itemCodes.Select(DbQueryBuilder.AsStringS)) + " ) ")).ToString();
        }
    }
}
