/*
 * Builds the SQL text for the pick list robot's picking requirements status change step, which
 * selects every column of the configured view.
 */
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;

using Fensanix.Sbo.Logex.MelroLor.BusinessObjects.Definitions;
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.MelroLor
{
    public static class SboCommands
    {
        public static string GetQueryGetPickListRobotPickingRequirementsStatusChange(string viewName, DbTool dbTool)
        {
            DbQueryBuilder sb = dbTool.GetQueryBuilder();

            // The view name is inserted unquoted, so it must already be a valid table or view
            // expression for the target database.
            sb.AppendFormat("SELECT * FROM {0}", viewName);

            return sb.ToString();
        }
    }
}
