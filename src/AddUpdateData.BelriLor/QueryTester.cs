/*
 * Builds sample SQL text against a HANA query tool so the generated queries can be inspected.
 * GenerateTests creates the tool and passes it to GenerateQueries, which calls each SboCommands
 * query method once with fixed sample arguments and then assembles a two-part UNION query by hand
 * through one DbQueryBuilder. The builder is stateful: every Append adds to the end of the same
 * text, so the SELECT, joins, WHERE, second SELECT and ORDER BY must be appended in exactly this
 * order. The culture argument is passed through unchanged to every call that accepts one.
 */
using System;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables;
using SAPbobsCOM;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using Fensanix.Sbo.Logex.BelriLor;
using Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.HanaClient;

namespace AddUpdateData {
    /// <summary>
    /// Holds no state, so each run builds all of its queries from scratch.
    /// </summary>
    static internal class QueryTester {
        public static void GenerateTests() {
            // Both constructor arguments are null here; the tool is handed to the commands that
            // take one and supplies the query builder used further down.
            DbTool dbTool = new HanaTool(null, null);
            GenerateQueries(dbTool);
        }

        /// <summary>
        /// cultureInfo defaults to null and GenerateTests never supplies one, so every call below
        /// receives null for it.
        /// </summary>
        private static void GenerateQueries(DbTool dbTool, CultureInfo cultureInfo = null) {
            // This view name is the same string as
            // TordeniaOpenProductionOrdersViewDefinitionSOLMEREX.NAME, so both must change
            // together.
            SboCommands.GetAllOpenProductionOrders("TORDENIA_OPEN_PRODUCTION_ORDERS_SOLMEREX", dbTool, cultureInfo);
            // Sample arguments: 12 and 2 as the numeric inputs, one vendor name and a one-item
            // list.
            SboCommands.GetAllOpenSalesOrders(12, 2, "Vendor1", new List<string> {"TEST"}, dbTool);
            SboCommands.GetAllOpenSalesOrdersThatNeedToBeClosed("Vendor1", cultureInfo);
            SboCommands.GetAllOpenStockTransfers(12, 2, cultureInfo);
            SboCommands.GetAllPickListFromStockTransfersToGroup(cultureInfo);
            // This view name is the same string as
            // TordeniaOpenPicklistsToGroupViewDefinitonSOLMEREX.NAME.
            SboCommands.GetAllPickListToGroup("TORDENIA_OPEN_PICKLISTS_TO_GROUP_SOLMEREX", "Vendor1", cultureInfo);
            SboCommands.GetAllProposalsForProductionNotLinkedToPickListForAutoCreationOfPickList(cultureInfo);
            SboCommands.GetAllProposalsForStockTransfersNotLinkedToPickListForAutoCreationOfPickList(1, true, cultureInfo);
            // Sample alias names and a prefix, passed as plain strings to the proposal query
            // below.
            string SalesOrderDocEntryAlias = "ORDR_DocEntry";
            string SalesOrderQuantityAlias = "RDR1_Quantity";
            string prefix = "Prefix_";
            SboCommands.GetAllProposalsNotLinkedToPickListForAutoCreationOfPickList(
                0, 
                "Vendor1",
                false,
                SalesOrderDocEntryAlias,
                SalesOrderQuantityAlias,
                prefix, 
                cultureInfo);
            SboCommands.GetAllProposalsWithNoBackOrderAndNoTotalPrice(cultureInfo);
            SboCommands.GetOpenProposalsWithFreeItems("Vendor1", cultureInfo);
            // Sample wave arguments: 5, and a collection holding 5 and 6.
            SboCommands.GetOtherPickListsInWave(5, new Collection<int> {5, 6}, cultureInfo);
            SboCommands.GetPickListTypes(cultureInfo);
            SboCommands.GetPickListTypesForExportZone(cultureInfo);
            SboCommands.GetPickListTypesForSpecialOperationsZone(cultureInfo);
            SboCommands.GetPriorityForBackOrder(cultureInfo);
            string salesOrderItemOrdrPrefix = "SalesItem_";
            // Takes the db tool rather than a culture, like the open sales orders call above.
            SboCommands.GetSalesOrderInfoFromPickList(12, salesOrderItemOrdrPrefix, dbTool);
            SboCommands.GetSSCCDoubleCheckInternalKeyForSsccAndDocNum("123", 12, cultureInfo);

            // whereFilter is empty, so both IsNullOrEmpty checks below take the wais-join branch;
            // any non-empty value switches both halves to a fixed ItemCode filter instead, and the
            // filter's own text is never put into the SQL.
            string whereFilter = "";
            // One builder holds the whole statement; AsIdentifier and AsString render names and
            // literals for the builder, and Append concatenates its arguments onto the text in the
            // order given.
            DbQueryBuilder nameQuery = dbTool.GetQueryBuilder();
            // First half of the union: current item rows with their box layout from
            // @TORDENIA_BTIT, tagged with Action '-' and condition +1.
            nameQuery.Append("SELECT ",
                nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), ", ",
                nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars"), ", ",
                nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_GENCOD"), ", ",
                nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_BCTY"), ", ",
                nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UWAF"), ", ",
                nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"), ", ",
                nameQuery.AsIdentifier("U_TORDENIA_SOLMEREX_ROTC"), ", ",
                nameQuery.AsIdentifier("@TORDENIA_BTIT", "Code"), " AS ", nameQuery.AsIdentifier("TORDENIA_BTIT_Code"), ", ",
                nameQuery.AsIdentifier("@TORDENIA_BTIT", "U_BoxType"), ", ",
                nameQuery.AsIdentifier("@TORDENIA_BTIT", "U_DividerType"), ", ",
                nameQuery.AsIdentifier("@TORDENIA_BTIT", "U_CompartmentNr"), ", ",
                nameQuery.AsIdentifier("@TORDENIA_BTIT", "U_Quantity"), ", ",
                nameQuery.AsIdentifier("@TORDENIA_BTIT", "UpdateDate"), ", ",
                nameQuery.AsIdentifier("@TORDENIA_BTIT", "UpdateTime"), ", ",
                "'-' AS ", nameQuery.AsIdentifier("Action"), ", +1 AS ", nameQuery.AsIdentifier("condition"), "\r\n",
                " FROM ", nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA"), "\r\n",
                " LEFT JOIN ", nameQuery.AsIdentifier("@TORDENIA_BTIT"), " ON ", nameQuery.AsIdentifier("U_ItemCode"), " = ", nameQuery.AsIdentifier("ItemCode")
            );
            // Restricts the first half to items that have a wais row whose Action is not a single
            // space; because it is an INNER JOIN, items with no such row drop out of this half
            // entirely.
            if (string.IsNullOrEmpty(whereFilter)) {
                string waisTable = "wais";
                nameQuery.Append(
                    "\r\n INNER JOIN ",
                    nameQuery.AsIdentifier("TORDENIA_SOLMEREX_WAIS"),
                    " AS ",
                    nameQuery.AsIdentifier(waisTable),
                    " ON ",
                    nameQuery.AsIdentifier(waisTable, "ItemCode"),
                    " = ",
                    nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), "\r\n", 
                    " WHERE ", nameQuery.AsIdentifier(waisTable, "Action"), " <> ' '"
                );
            }
            else {
                // Filters this half on one literal item code instead of joining wais.
                nameQuery.Append(
                    "\r\n WHERE ",
                    nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"),
                    " = ",
                    nameQuery.AsString("test")
                );
            }
            // The second half must give the same 16 columns in the same order, since UNION matches
            // columns by position: ContainerType lands under U_BoxType, DividerType under
            // U_DividerType, LastTxTime under UpdateDate, and the three NULLs fill
            // U_CompartmentNr, U_Quantity and UpdateTime. A plain UNION also drops rows that are
            // equal in all 16 columns.
            nameQuery.Append("\r\n",
                "UNION SELECT ",
                nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), ", ",
                nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars"), ", ",
                nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_GENCOD"), ", ",
                nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_BCTY"), ", ",
                nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UWAF"), ", ",
                nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"), ", ",
                nameQuery.AsIdentifier("U_TORDENIA_SOLMEREX_ROTC"), ", ",
                nameQuery.AsIdentifier("TORDENIA_SOLMEREX_WAIS", "TORDENIA_BTIT_Code"), ", ",
                nameQuery.AsIdentifier("TORDENIA_SOLMEREX_WAIS", "ContainerType"), ", ",
                nameQuery.AsIdentifier("TORDENIA_SOLMEREX_WAIS", "DividerType"), ", ",
                "NULL", ", ",
                "NULL", ", ",
                nameQuery.AsIdentifier("TORDENIA_SOLMEREX_WAIS", "LastTxTime"), ", ",
                "NULL", ", ",
                nameQuery.AsIdentifier("TORDENIA_SOLMEREX_WAIS", "Action"), ", ",
                "-1 AS ", nameQuery.AsIdentifier("condition"), "\r\n",
                " FROM ", nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA"), "\r\n",
                " LEFT JOIN ", nameQuery.AsIdentifier("TORDENIA_SOLMEREX_WAIS"), " ON ", nameQuery.AsIdentifier("TORDENIA_SOLMEREX_WAIS", "ItemCode"), " = ", nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode")
            );
            // Same restriction as in the first half; here the LEFT JOIN above and this INNER JOIN
            // reference the same table twice, once unaliased and once as wais.
            if (string.IsNullOrEmpty(whereFilter)) {
                string waisTable = "wais";
                nameQuery.Append(
                    "\r\n INNER JOIN ",
                    nameQuery.AsIdentifier("TORDENIA_SOLMEREX_WAIS"),
                    " AS ",
                    nameQuery.AsIdentifier(waisTable),
                    " ON ",
                    nameQuery.AsIdentifier(waisTable, "ItemCode"),
                    " = ",
                    nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), "\r\n", 
                    " WHERE ", nameQuery.AsIdentifier(waisTable, "Action"), " <> ' '"
                );
            }
            else {
                // Uses a different literal than the first half's filter, so with a non-empty
                // filter the two halves would select different items.
                nameQuery.Append(
                    "\r\n WHERE ",
                    nameQuery.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"),
                    " = ",
                    nameQuery.AsString("test17")
                );
            }
            
            // ORDER BY names must be the first-half names (TORDENIA_BTIT_Code, U_BoxType, and so
            // on). Sorting condition ascending puts the -1 wais row before the +1 current row for
            // the same item and code.
            nameQuery.Append(
                "\r\n ORDER BY ",
                nameQuery.AsIdentifier("ItemCode"), ", ",
                nameQuery.AsIdentifier("U_TORDENIA_UWAF"), ", ",
                nameQuery.AsIdentifier("TORDENIA_BTIT_Code"), ",",
                nameQuery.AsIdentifier("condition"), ", ",
                nameQuery.AsIdentifier("U_BoxType"), ", ",
                nameQuery.AsIdentifier("U_DividerType"), ", ",
                nameQuery.AsIdentifier("U_CompartmentNr")
            );
            // Renders the finished statement as text.
            nameQuery.ToString();
        }

    }
}
