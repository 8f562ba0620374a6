using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.BelriLor
{
    /// <summary>
    /// Queries of the BelriLor extension: its pick list types, priorities and the SSCC double check.
    /// Values are escaped into the text, as the callers run the text without parameters.
    /// </summary>
    public static class SboCommands
    {
        #region - Pick list types and priorities -

        /// <summary>
        /// Code and minimum wave value of every pick list type.
        /// </summary>
        public static string GetPickListTypes(CultureInfo cultureInfo)
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("Code"));
            sb.Append(", ");
            sb.Append(SqlCommandHelper.EscapeColumnName(TordeniaPickListTypeTableSOLMEREX.Columns.MinimumWaveValue.NAME));
            sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaPickListTypeTable.NAME));
            return sb.ToString();
        }

        /// <summary>
        /// Codes of the pick list types used for the export zone.
        /// </summary>
        public static string GetPickListTypesForExportZone(CultureInfo cultureInfo)
        {
            return GetPickListTypesWithFlag(TordeniaPickListTypeTableSOLMEREX.Columns.UseForExportZone.NAME, cultureInfo);
        }

        /// <summary>
        /// Codes of the pick list types used for the special operations zone.
        /// </summary>
        public static string GetPickListTypesForSpecialOperationsZone(CultureInfo cultureInfo)
        {
            return GetPickListTypesWithFlag(TordeniaPickListTypeTableSOLMEREX.Columns.UseForSpecialOperationsZone.NAME, cultureInfo);
        }

        private static string GetPickListTypesWithFlag(string flagColumn, CultureInfo cultureInfo)
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("Code"));
            sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaPickListTypeTable.NAME));
            sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeColumnName(flagColumn), SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
            return sb.ToString();
        }

        /// <summary>
        /// Sequence of the priority marked for back orders on the pick list robot.
        /// </summary>
        public static string GetPriorityForBackOrder(CultureInfo cultureInfo)
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_SEQU"));
            sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaPriorityTable.NAME));
            sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeColumnName(TordeniaPriorityTableSOLMEREX.Columns.UseOnPickListRobotForBackOrder.NAME), SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
            return sb.ToString();
        }

        #endregion

        #region - Pick list robot -

        /// <summary>The value as the host's SQL literal.</summary>
        private static string V(object value, CultureInfo cultureInfo)
        {
            return SqlCommandHelper.FormatAndEscapeColumnValue(value, cultureInfo ?? CultureInfo.InvariantCulture);
        }

        /// <summary>" AND column = value" when a value is given, else nothing.</summary>
        private static string AndIfGiven(string column, string value, CultureInfo cultureInfo)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : "\r\n AND " + column + " = " + V(value, cultureInfo);
        }

        private static string Number(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Open sales orders marked to keep no back order (U_MRELIQUAT 'Non') once part of them is delivered,
        /// with their open proposals and the open pick lists made from those, one row per document to close.
        /// </summary>
        public static string GetAllOpenSalesOrdersThatNeedToBeClosed(string cardCode, CultureInfo cultureInfo)
        {
            return "SELECT T0.\"DocEntry\" AS \"SalesOrderDocEntry\", P0.\"DocEntry\" AS \"ProposalDocEntry\", H0.\"DocEntry\" AS \"PickListDocEntry\"" +
                "\r\n FROM \"ORDR\" T0" +
                "\r\n LEFT JOIN (SELECT DISTINCT PH.\"DocEntry\", PL.\"BaseEntry\" FROM \"TORDENIA_PLPH\" PH INNER JOIN \"TORDENIA_PLPL\" PL ON PL.\"DocEntry\" = PH.\"DocEntry\"" +
                " WHERE PH.\"DocStatus\" = 'O' AND PL.\"BaseType\" = '17') P0 ON P0.\"BaseEntry\" = T0.\"DocEntry\"" +
                "\r\n LEFT JOIN \"TORDENIA_PLHE\" H0 ON H0.\"PickListProposalEntry\" = P0.\"DocEntry\" AND H0.\"DocStatus\" = 'O'" +
                "\r\n WHERE T0.\"DocStatus\" = 'O' AND T0.\"U_MRELIQUAT\" = 'Non'" +
                "\r\n AND EXISTS (SELECT 1 FROM \"RDR1\" L WHERE L.\"DocEntry\" = T0.\"DocEntry\" AND (L.\"TrgetEntry\" IS NOT NULL OR L.\"OpenQty\" < L.\"Quantity\"))" +
                AndIfGiven("T0.\"CardCode\"", cardCode, cultureInfo) +
                "\r\n ORDER BY T0.\"DocEntry\"";
        }

        /// <summary>The production orders of the view the robot's parameter names (ObjType, DocEntry, TordeniaWhsCode, ProductionLine).</summary>
        public static string GetAllOpenProductionOrders(string viewName, DbTool dbTool, CultureInfo cultureInfo)
        {
            return "SELECT * FROM " + SqlCommandHelper.EscapeTableName(viewName) + "\r\n ORDER BY \"TordeniaWhsCode\", \"ProductionLine\", \"DocEntry\"";
        }

        /// <summary>
        /// The open sales orders whose stock is there, as TORDENIA_SP_GetOpenSalesOrdersWithStockStatus_SOLMEREXRobot
        /// left them (the robot calls it just before), with the product warehouse as Code: due within the given days,
        /// of the given customer; without one, the listed customers' orders are left to be proposed by hand; at most
        /// maxNumberOfOrders rows.
        /// </summary>
        public static string GetAllOpenSalesOrders(int dueDateThresholdInDays, int? maxNumberOfOrders, string cardCode, List<string> cardCodesLeftOut, DbTool dbTool)
        {
            CultureInfo cultureInfo = dbTool.CultureInfo;
            var sb = new StringBuilder(maxNumberOfOrders.HasValue ? "SELECT TOP " + Number(maxNumberOfOrders.Value) : "SELECT");
            sb.Append(" DISTINCT \"ObjType\", \"DocEntry\", \"TordeniaWhsCode\" AS \"Code\", \"DocDueDate\"");
            sb.Append("\r\n FROM \"TORDENIA_SOLMEREX_OPEN_SO_TMP\"");
            sb.Append("\r\n WHERE \"StockStatus\" = 'Y' AND \"DocDueDate\" <= ADD_DAYS(CURRENT_DATE, " + Number(dueDateThresholdInDays) + ")");
            sb.Append(AndIfGiven("\"CardCode\"", cardCode, cultureInfo));
            if (string.IsNullOrEmpty(cardCode) && cardCodesLeftOut != null && cardCodesLeftOut.Count > 0)
            {
                sb.Append("\r\n AND \"CardCode\" NOT IN (" + string.Join(", ", cardCodesLeftOut.Select(c => V(c, cultureInfo))) + ")");
            }
            sb.Append("\r\n ORDER BY \"DocDueDate\", \"DocEntry\"");
            return sb.ToString();
        }

        /// <summary>
        /// The open lines of open stock transfer requests that no open proposal holds yet, due within the given
        /// days, with the product warehouse they are taken from as Code; at most maxNumberOfLines rows.
        /// </summary>
        public static string GetAllOpenStockTransfers(int dueDateThresholdInDays, int? maxNumberOfLines, CultureInfo cultureInfo)
        {
            return (maxNumberOfLines.HasValue ? "SELECT TOP " + Number(maxNumberOfLines.Value) : "SELECT") +
                " T0.\"ObjType\", T0.\"DocEntry\", T1.\"LineNum\", W.\"Code\"" +
                "\r\n FROM \"OWTQ\" T0 INNER JOIN \"WTQ1\" T1 ON T1.\"DocEntry\" = T0.\"DocEntry\" AND T1.\"LineStatus\" = 'O'" +
                "\r\n INNER JOIN \"TORDENIA_OSWH\" W ON W.\"SboWhsCode\" = IFNULL(T1.\"FromWhsCod\", T0.\"Filler\")" +
                "\r\n WHERE T0.\"DocStatus\" = 'O' AND T0.\"DocDueDate\" <= ADD_DAYS(CURRENT_DATE, " + Number(dueDateThresholdInDays) + ")" +
                "\r\n AND NOT EXISTS (SELECT 1 FROM \"TORDENIA_PLPL\" PL INNER JOIN \"TORDENIA_PLPH\" PH ON PH.\"DocEntry\" = PL.\"DocEntry\" AND PH.\"DocStatus\" = 'O'" +
                " WHERE PL.\"BaseType\" = T0.\"ObjType\" AND PL.\"BaseEntry\" = T1.\"DocEntry\" AND PL.\"BaseLine\" = T1.\"LineNum\")" +
                "\r\n ORDER BY W.\"Code\", T0.\"DocEntry\", T1.\"LineNum\"";
        }

        /// <summary>
        /// The open lines (PL) of open proposals (P) on documents of the base type that no pick list was made from,
        /// with their pick list type (PT), its priority (PR), the item (I) and the joins given.
        /// </summary>
        private static string OpenProposalLinesWithoutPickList(string baseType, string joins)
        {
            return "\r\n FROM \"TORDENIA_PLPH\" P INNER JOIN \"TORDENIA_PLPL\" PL ON PL.\"DocEntry\" = P.\"DocEntry\" AND PL.\"LineStatus\" = 'O' AND PL.\"BaseType\" = '" + baseType + "'" +
                "\r\n LEFT JOIN \"@TORDENIA_PLTY\" PT ON PT.\"Code\" = P.\"PickListType\"" +
                "\r\n LEFT JOIN \"@TORDENIA_PRIO\" PR ON PR.\"Code\" = PT.\"U_TORDENIA_SOLMEREX_PRIO\"" +
                "\r\n LEFT JOIN \"OITM\" I ON I.\"ItemCode\" = PL.\"ItemCode\"" + joins +
                "\r\n WHERE P.\"DocStatus\" = 'O' AND NOT EXISTS (SELECT 1 FROM \"TORDENIA_PLHE\" H WHERE H.\"PickListProposalEntry\" = P.\"DocEntry\")";
        }

        /// <summary>The sales order (O) and order line (OL) of a proposal or pick list line, its sales BOM parent line (SI) and warehouse (W).</summary>
        private static string OrderLineJoins(string line)
        {
            return "\r\n INNER JOIN \"ORDR\" O ON O.\"DocEntry\" = " + line + ".\"BaseEntry\"" +
                "\r\n INNER JOIN \"RDR1\" OL ON OL.\"DocEntry\" = " + line + ".\"BaseEntry\" AND OL.\"LineNum\" = " + line + ".\"BaseLine\"" +
                "\r\n LEFT JOIN \"RDR1\" SI ON SI.\"DocEntry\" = OL.\"DocEntry\" AND OL.\"TreeType\" = 'I' AND SI.\"LineNum\" = (SELECT MAX(S.\"LineNum\") FROM \"RDR1\" S" +
                " WHERE S.\"DocEntry\" = OL.\"DocEntry\" AND S.\"TreeType\" = 'S' AND S.\"VisOrder\" < OL.\"VisOrder\")" +
                "\r\n LEFT JOIN \"TORDENIA_OSWH\" W ON W.\"SboWhsCode\" = OL.\"WhsCode\"";
        }

        private const string GroupColumns = "P.\"DocEntry\", P.\"CardCode\", P.\"CardName\", P.\"ShipToCode\", P.\"PickListType\", IFNULL(PR.\"U_TORDENIA_SEQU\", 0) AS \"U_TORDENIA_SEQU\", I.\"U_TORDENIA_PITY\", I.\"U_TORDENIA_PTY2\", W.\"Code\" AS \"TordeniaWhsCode\"";

        /// <summary>
        /// The lines of open sales order proposals no pick list was made from, with what the robot groups them by
        /// (customer, ship-to, pick list type, the item's pick list types, whether the order has a delivery) and
        /// the order lines' amounts (a sales BOM component's parent line under the prefix); a priority of at least
        /// the given sequence; without the override only orders and pick list types marked to create their pick
        /// lists automatically.
        /// </summary>
        public static string GetAllProposalsNotLinkedToPickListForAutoCreationOfPickList(int minimumSequence, string cardCode, bool overrideAutoCreatePickList,
            string salesOrderDocEntryAlias, string salesOrderQuantityAlias, string prefix, CultureInfo cultureInfo)
        {
            return "SELECT " + GroupColumns + ", PL.\"Quantity\", O.\"DocEntry\" AS \"" + salesOrderDocEntryAlias + "\", OL.\"Quantity\" AS \"" + salesOrderQuantityAlias + "\"," +
                " OL.\"TreeType\", OL.\"LineTotal\", OL.\"Price\", SI.\"LineNum\" AS \"" + prefix + "LineNum\", SI.\"LineTotal\" AS \"" + prefix + "LineTotal\"," +
                " CASE WHEN EXISTS (SELECT 1 FROM \"RDR1\" D WHERE D.\"DocEntry\" = O.\"DocEntry\" AND D.\"TrgetEntry\" IS NOT NULL) THEN 'Y' ELSE 'N' END AS \"TrgetEntry\"" +
                OpenProposalLinesWithoutPickList("17", OrderLineJoins("PL")) +
                "\r\n AND IFNULL(PR.\"U_TORDENIA_SEQU\", 0) >= " + Number(minimumSequence) +
                AndIfGiven("P.\"CardCode\"", cardCode, cultureInfo) +
                (overrideAutoCreatePickList ? string.Empty : "\r\n AND O.\"U_TORDENIA_SOLMEREX_APLC\" = 'Y' AND IFNULL(PT.\"U_TORDENIA_SOLMEREX_APLC\", 'Y') = 'Y'") +
                "\r\n ORDER BY P.\"CardCode\", P.\"CardName\", P.\"ShipToCode\", P.\"PickListType\", I.\"U_TORDENIA_PITY\", I.\"U_TORDENIA_PTY2\", \"TrgetEntry\", P.\"DocEntry\", PL.\"LineNum\"";
        }

        /// <summary>As for sales orders, the lines of stock transfer request proposals no pick list was made from, with the request's total.</summary>
        public static string GetAllProposalsForStockTransfersNotLinkedToPickListForAutoCreationOfPickList(int minimumSequence, bool overrideAutoCreatePickList, CultureInfo cultureInfo)
        {
            return "SELECT " + GroupColumns + ", R.\"DocTotal\"" +
                OpenProposalLinesWithoutPickList("1250000001", "\r\n INNER JOIN \"OWTQ\" R ON R.\"DocEntry\" = PL.\"BaseEntry\"" +
                    "\r\n INNER JOIN \"WTQ1\" RL ON RL.\"DocEntry\" = PL.\"BaseEntry\" AND RL.\"LineNum\" = PL.\"BaseLine\"" +
                    "\r\n LEFT JOIN \"TORDENIA_OSWH\" W ON W.\"SboWhsCode\" = IFNULL(RL.\"FromWhsCod\", R.\"Filler\")") +
                "\r\n AND IFNULL(PR.\"U_TORDENIA_SEQU\", 0) >= " + Number(minimumSequence) +
                (overrideAutoCreatePickList ? string.Empty : "\r\n AND IFNULL(PT.\"U_TORDENIA_SOLMEREX_APLC\", 'Y') = 'Y'") +
                "\r\n ORDER BY P.\"CardCode\", P.\"CardName\", P.\"ShipToCode\", P.\"PickListType\", I.\"U_TORDENIA_PITY\", I.\"U_TORDENIA_PTY2\", P.\"DocEntry\", PL.\"LineNum\"";
        }

        /// <summary>The open production proposals no pick list was made from, by production order (ProductionDocEntry).</summary>
        public static string GetAllProposalsForProductionNotLinkedToPickListForAutoCreationOfPickList(CultureInfo cultureInfo)
        {
            return "SELECT DISTINCT P.\"DocEntry\", PL.\"BaseEntry\" AS \"ProductionDocEntry\"" +
                OpenProposalLinesWithoutPickList("202", string.Empty) +
                "\r\n ORDER BY \"ProductionDocEntry\", P.\"DocEntry\"";
        }

        /// <summary>
        /// The open lines of open sales order proposals that hold free items (order lines of no amount),
        /// each with every other line of its proposal (LineStatus, Quantity) and what of its order was shipped or
        /// delivered already (TordeniaSalesShippingDocEntry, SalesDeliveryNoteLineDocEntry).
        /// </summary>
        public static string GetOpenProposalsWithFreeItems(string cardCode, CultureInfo cultureInfo)
        {
            return "SELECT PL.\"DocEntry\", PL.\"LineNum\", OTHER.\"LineStatus\", OTHER.\"Quantity\", DL.\"TordeniaSalesShippingDocEntry\", DL.\"SalesDeliveryNoteLineDocEntry\"" +
                "\r\n FROM \"TORDENIA_PLPH\" P INNER JOIN \"TORDENIA_PLPL\" PL ON PL.\"DocEntry\" = P.\"DocEntry\" AND PL.\"LineStatus\" = 'O' AND PL.\"BaseType\" = '17'" +
                "\r\n INNER JOIN \"RDR1\" OL ON OL.\"DocEntry\" = PL.\"BaseEntry\" AND OL.\"LineNum\" = PL.\"BaseLine\" AND IFNULL(OL.\"LineTotal\", 0) = 0" +
                "\r\n LEFT JOIN (SELECT X.\"DocEntry\", X.\"LineStatus\", X.\"Quantity\" FROM \"TORDENIA_PLPL\" X INNER JOIN \"RDR1\" XL ON XL.\"DocEntry\" = X.\"BaseEntry\" AND XL.\"LineNum\" = X.\"BaseLine\"" +
                " WHERE X.\"BaseType\" = '17' AND IFNULL(XL.\"LineTotal\", 0) <> 0) OTHER ON OTHER.\"DocEntry\" = PL.\"DocEntry\"" +
                "\r\n LEFT JOIN (SELECT PLL.\"BaseEntry\", D.\"TordeniaSalesShippingDocEntry\", D.\"SalesDeliveryNoteLineDocEntry\" FROM \"TORDENIA_DLPL\" D" +
                " INNER JOIN \"TORDENIA_PLLI\" PLL ON PLL.\"DocEntry\" = D.\"PickListLineDocEntry\" AND PLL.\"LineNum\" = D.\"PickListLineLineNum\" WHERE PLL.\"BaseType\" = '17') DL ON DL.\"BaseEntry\" = PL.\"BaseEntry\"" +
                "\r\n WHERE P.\"DocStatus\" = 'O'" + AndIfGiven("P.\"CardCode\"", cardCode, cultureInfo) +
                "\r\n ORDER BY PL.\"DocEntry\", PL.\"LineNum\"";
        }

        /// <summary>The open sales order proposals whose open lines are all free of charge, of orders nothing was delivered of yet.</summary>
        public static string GetAllProposalsWithNoBackOrderAndNoTotalPrice(CultureInfo cultureInfo)
        {
            return "SELECT P.\"DocEntry\"" +
                "\r\n FROM \"TORDENIA_PLPH\" P INNER JOIN \"TORDENIA_PLPL\" PL ON PL.\"DocEntry\" = P.\"DocEntry\" AND PL.\"LineStatus\" = 'O' AND PL.\"BaseType\" = '17'" +
                "\r\n INNER JOIN \"RDR1\" OL ON OL.\"DocEntry\" = PL.\"BaseEntry\" AND OL.\"LineNum\" = PL.\"BaseLine\"" +
                "\r\n WHERE P.\"DocStatus\" = 'O'" +
                "\r\n AND NOT EXISTS (SELECT 1 FROM \"RDR1\" D WHERE D.\"DocEntry\" = OL.\"DocEntry\" AND D.\"TrgetEntry\" IS NOT NULL)" +
                "\r\n GROUP BY P.\"DocEntry\" HAVING SUM(ABS(IFNULL(OL.\"LineTotal\", 0))) = 0" +
                "\r\n ORDER BY P.\"DocEntry\"";
        }

        /// <summary>The pick lists of the view the robot's parameter names, of the given customer, in the order the robot groups them.</summary>
        public static string GetAllPickListToGroup(string viewName, string cardCode, CultureInfo cultureInfo)
        {
            return "SELECT * FROM " + SqlCommandHelper.EscapeTableName(viewName) +
                (string.IsNullOrEmpty(cardCode) ? string.Empty : "\r\n WHERE \"CardCode\" = " + V(cardCode, cultureInfo)) +
                "\r\n ORDER BY \"CardCode\", \"CardName\", \"ShipToCode\", \"PickListType\", \"TordeniaWhsCode\", \"U_TORDENIA_PITY\", \"U_TORDENIA_PTY2\", \"ShipToAddress\", \"WaveKey\", \"DocEntry\"";
        }

        /// <summary>The pick lists of the wave other than those given.</summary>
        public static string GetOtherPickListsInWave(int waveKey, ICollection<int> pickListDocEntries, CultureInfo cultureInfo)
        {
            return "SELECT \"DocEntry\" FROM \"TORDENIA_PLHE\" WHERE \"WaveKey\" = " + Number(waveKey) +
                (pickListDocEntries == null || pickListDocEntries.Count == 0 ? string.Empty : " AND \"DocEntry\" NOT IN (" + string.Join(", ", pickListDocEntries.Select(Number)) + ")");
        }

        /// <summary>
        /// The sales order line of each line (LineNum) of a pick list: TrgetEntry, TreeType, Quantity, LineTotal and,
        /// for a sales BOM component, its parent line's LineNum and LineTotal under the prefix.
        /// </summary>
        public static string GetSalesOrderInfoFromPickList(int pickListDocEntry, string prefix, DbTool dbTool)
        {
            return "SELECT L.\"LineNum\", OL.\"TrgetEntry\", OL.\"TreeType\", OL.\"Quantity\", OL.\"LineTotal\", SI.\"LineNum\" AS \"" + prefix + "LineNum\", SI.\"LineTotal\" AS \"" + prefix + "LineTotal\"" +
                "\r\n FROM \"TORDENIA_PLLI\" L" + OrderLineJoins("L") +
                "\r\n WHERE L.\"DocEntry\" = " + Number(pickListDocEntry) + " AND L.\"BaseType\" = '17'" +
                "\r\n ORDER BY L.\"LineNum\"";
        }

        /// <summary>The open pick lists of stock transfer requests, by the warehouse and location they move to, then wave.</summary>
        public static string GetAllPickListFromStockTransfersToGroup(CultureInfo cultureInfo)
        {
            return "SELECT H.\"DocEntry\", H.\"MoveToWarehouse\", H.\"MoveToLocationCode\", IFNULL(H.\"WaveKey\", -1) AS \"WaveKey\"" +
                "\r\n FROM \"TORDENIA_PLHE\" H" +
                "\r\n WHERE H.\"DocStatus\" = 'O' AND EXISTS (SELECT 1 FROM \"TORDENIA_PLLI\" L WHERE L.\"DocEntry\" = H.\"DocEntry\" AND L.\"BaseType\" = '1250000001')" +
                "\r\n ORDER BY H.\"MoveToWarehouse\", H.\"MoveToLocationCode\", \"WaveKey\", H.\"DocEntry\"";
        }

        #endregion

        #region - SSCC double check -

        /// <summary>
        /// Internal key of the double check record of an SSCC on a base document.
        /// </summary>
        public static string GetSSCCDoubleCheckInternalKeyForSsccAndDocNum(string sscc, int docEntry, CultureInfo cultureInfo)
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(SqlCommandHelper.EscapeColumnName(TordeniaDoubleCheckSSCCTable.Columns.InternalKey.NAME));
            sb.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(TordeniaDoubleCheckSSCCTable.NAME));
            sb.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeColumnName(TordeniaDoubleCheckSSCCTable.Columns.SSCC.NAME), SqlCommandHelper.FormatAndEscapeColumnValue(sscc, cultureInfo));
            sb.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeColumnName(TordeniaDoubleCheckSSCCTable.Columns.BaseEntry.NAME), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));
            return sb.ToString();
        }

        #endregion
    }
}
