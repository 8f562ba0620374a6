using Fensanix.Foundation.Data.DbClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.SearchParams;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Queries the pick list proposal helper calls: the values go in as parameters, so the callers
    /// run the returned builder, reading the columns named here.
    /// </summary>
    public static partial class SboCommands
    {
        private const string BeasWorkOrderObjType = "2147483000";

        /// <summary>
        /// The inventory locks (TORDENIA_INLD) of one item in one warehouse that the given
        /// document line may use: the locks on that line (BaseType, BaseEntry, BaseLine), and,
        /// for a non-empty cardCode, the customer's reservations, which are tied to no base
        /// document. Only positive quantities are returned, with InternalKey, Quantity,
        /// QuantityUom2, ItemTransactionalInfoKey, QualityStatusCode, StorLocCode,
        /// LogUnitIdentKey, InvLockLevel, BaseType, BaseEntry, BaseLine and the BatchNumber and
        /// BestBeforeDate of the batch. The line's own locks come first, then the order named by
        /// inventoryLockingLevelInOrderBy (a PST-ORDB code): the FIFO orders take the oldest lock
        /// first, every other order the earliest best-before date first. customerNr changes no
        /// row: the caller then takes whole reservations, with their QuantityUom2.
        /// </summary>
        public static DbQueryBuilder GetQueryGetLockedStockForOrderCustomer(string itemCode, string cardCode, string tordeniaWarehouseCode,
            string objType, int docEntry, int lineNum, bool customerNr, string inventoryLockingLevelInOrderBy, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);
            AppendLockedStockSelectPart(qryBuilder);
            AppendLockedStockItemWarehouseFilter(qryBuilder, itemCode, tordeniaWarehouseCode);

            qryBuilder.CRLF.And.Append(" ( ( ").EscTableColumnName("TORDENIA_INLD", "BaseType").Eq.ParameterWithValue(objType)
                .And.EscTableColumnName("TORDENIA_INLD", "BaseEntry").Eq.ParameterWithValue(docEntry)
                .And.EscTableColumnName("TORDENIA_INLD", "BaseLine").Eq.ParameterWithValue(lineNum)
                .Append(" ) ");
            AppendLockedStockCustomerReservations(qryBuilder, cardCode);
            qryBuilder.Append(" ) ");

            AppendLockedStockOrderBy(qryBuilder, inventoryLockingLevelInOrderBy);
            return qryBuilder;
        }

        /// <summary>
        /// As <see cref="GetQueryGetLockedStockForOrderCustomer"/>, for a Beas work order line: a
        /// lock belongs to the line when its base type is the Beas work order type, its BaseEntry
        /// is the given Beas picking proposal (BEAS_WMS_PROPOSALPICKING.DocEntry) and the work
        /// order position it picks for has the given line number (BEAS_FTSTL.NUMMER).
        /// </summary>
        internal static DbQueryBuilder GetQueryGetBeasLockedStockForOrderCustomer(string itemCode, string cardCode, string tordeniaWarehouseCode,
            string objType, int docEntry, int lineNum, bool customerNr, string inventoryLockingLevelInOrderBy, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);
            AppendLockedStockSelectPart(qryBuilder);

            qryBuilder.CRLF.LeftJoin.EscTableName("BEAS_WMS_PROPOSALPICKING")
                .On.EscTableColumnName("BEAS_WMS_PROPOSALPICKING", "DocEntry").Eq.EscTableColumnName("TORDENIA_INLD", "BaseEntry")
                .CRLF.LeftJoin.EscTableName("BEAS_FTSTL")
                .On.EscTableColumnName("BEAS_WMS_PROPOSALPICKING", "WoDocEntry").Eq.EscTableColumnName("BEAS_FTSTL", "BELNR_ID")
                .And.EscTableColumnName("BEAS_WMS_PROPOSALPICKING", "WoLineNumber").Eq.EscTableColumnName("BEAS_FTSTL", "BELPOS_ID")
                .And.EscTableColumnName("BEAS_WMS_PROPOSALPICKING", "WoLineNumber2").Eq.EscTableColumnName("BEAS_FTSTL", "POS_ID");
            AppendLockedStockItemWarehouseFilter(qryBuilder, itemCode, tordeniaWarehouseCode);

            qryBuilder.CRLF.And.Append(" ( ( ").EscTableColumnName("TORDENIA_INLD", "BaseType").Eq.ParameterWithValue(BeasWorkOrderObjType)
                .And.EscTableColumnName("BEAS_WMS_PROPOSALPICKING", "DocEntry").Eq.ParameterWithValue(docEntry)
                .And.EscTableColumnName("BEAS_FTSTL", "NUMMER").Eq.ParameterWithValue(lineNum)
                .Append(" ) ");
            AppendLockedStockCustomerReservations(qryBuilder, cardCode);
            qryBuilder.Append(" ) ");

            AppendLockedStockOrderBy(qryBuilder, inventoryLockingLevelInOrderBy);
            return qryBuilder;
        }

        /// <summary>
        /// The batch numbers (OBTN.DistNumber, column DistNumber) allocated to one document line
        /// in the inventory transaction log, lowest first; a batch whose allocation adds up to
        /// zero or less is left out.
        /// </summary>
        public static DbQueryBuilder GetQueryGetBatchnumberForPicklistProposalNoMultipleBatchNumbers(string objType, int docEntry, int lineNum, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.Select.EscTableColumnNameWithAlias("OBTN", "DistNumber", "DistNumber")
                .CRLF.From.EscTableName("OITL")
                .CRLF.InnerJoin.EscTableName("ITL1")
                .On.EscTableColumnName("ITL1", "LogEntry").Eq.EscTableColumnName("OITL", "LogEntry")
                .CRLF.InnerJoin.EscTableName("OBTN")
                .On.EscTableColumnName("OBTN", "ItemCode").Eq.EscTableColumnName("ITL1", "ItemCode")
                .And.EscTableColumnName("OBTN", "SysNumber").Eq.EscTableColumnName("ITL1", "SysNumber")
                .CRLF.Where.EscTableColumnName("OITL", "DocType").Eq.ParameterWithValue(objType)
                .And.EscTableColumnName("OITL", "DocEntry").Eq.ParameterWithValue(docEntry)
                .And.EscTableColumnName("OITL", "DocLine").Eq.ParameterWithValue(lineNum)
                .CRLF.GroupBy.EscTableColumnName("OBTN", "DistNumber")
                .CRLF.Append(" HAVING SUM( ").EscTableColumnName("ITL1", "AllocQty").Append(" ) > 0 ")
                .CRLF.OrderBy.EscTableColumnName("OBTN", "DistNumber");
            return qryBuilder;
        }

        private static void AppendLockedStockSelectPart(DbQueryBuilder qryBuilder)
        {
            qryBuilder.Select.CRLF
                .EscTableColumnName("TORDENIA_INLD", "InternalKey").CRLF.Comma
                .EscTableColumnName("TORDENIA_INLD", "ItemCode").CRLF.Comma
                .EscTableColumnName("TORDENIA_INLD", "Quantity").CRLF.Comma
                .EscTableColumnNameAndIsNullColumn("TORDENIA_INLD", "QuantityUom2").CRLF.Comma
                .EscTableColumnNameAndIsNullColumn("TORDENIA_INLD", "ItemTransactionalInfoKey").CRLF.Comma
                .EscTableColumnName("TORDENIA_INLD", "QualityStatusCode").CRLF.Comma
                .EscTableColumnName("TORDENIA_INLD", "StorLocCode").CRLF.Comma
                .EscTableColumnNameAndIsNullColumn("TORDENIA_INLD", "LogUnitIdentKey").CRLF.Comma
                .EscTableColumnName("TORDENIA_INLD", "InvLockLevel").CRLF.Comma
                .EscTableColumnName("TORDENIA_INLD", "BaseType").CRLF.Comma
                .EscTableColumnNameAndIsNullColumn("TORDENIA_INLD", "BaseEntry").CRLF.Comma
                .EscTableColumnNameAndIsNullColumn("TORDENIA_INLD", "BaseLine").CRLF.Comma
                .EscTableColumnName("TORDENIA_ITRI", "BatchNumber").CRLF.Comma
                .EscTableColumnNameAndIsNullColumn("TORDENIA_ITRI", "BestBeforeDate")
                .CRLF.From.EscTableName("TORDENIA_INLD")
                .CRLF.LeftJoin.EscTableName("TORDENIA_ITRI")
                .On.EscTableColumnName("TORDENIA_INLD", "ItemTransactionalInfoKey").Eq.EscTableColumnName("TORDENIA_ITRI", "InternalKey");
        }

        private static void AppendLockedStockItemWarehouseFilter(DbQueryBuilder qryBuilder, string itemCode, string tordeniaWarehouseCode)
        {
            qryBuilder.CRLF.Where.EscTableColumnName("TORDENIA_INLD", "ItemCode").Eq.ParameterWithValue(itemCode)
                .CRLF.And.EscTableColumnName("TORDENIA_INLD", "TordeniaWhsCode").Eq.ParameterWithValue(tordeniaWarehouseCode)
                .CRLF.And.EscTableColumnName("TORDENIA_INLD", "Quantity").Gt.Append(0);
        }

        private static void AppendLockedStockCustomerReservations(DbQueryBuilder qryBuilder, string cardCode)
        {
            // Without a customer only the line's own locks qualify.
            if (!string.IsNullOrEmpty(cardCode))
            {
                qryBuilder.Or.Append(" ( ").EscTableColumnName("TORDENIA_INLD", "CardCode").Eq.ParameterWithValue(cardCode)
                    .And.EscTableColumnName("TORDENIA_INLD", "BaseEntry").IsNull.Append(" ) ");
            }
        }

        private static void AppendLockedStockOrderBy(DbQueryBuilder qryBuilder, string inventoryLockingLevelInOrderBy)
        {
            FreeStockOrderBy orderBy = TordeniaFreeStockOrderByConvertor.GetFreeStockOrderByParam(inventoryLockingLevelInOrderBy ?? string.Empty, FreeStockOrderBy.FEFO_PickLocation);

            qryBuilder.CRLF.OrderBy.Case.When.EscTableColumnName("TORDENIA_INLD", "BaseEntry").IsNull.Then.Append(1).Else.Append(0).End.Append(", ");
            if (orderBy != FreeStockOrderBy.FIFO && orderBy != FreeStockOrderBy.FIFO_Quantity_LUID && orderBy != FreeStockOrderBy.FIFO_Serial_Alphanumeric)
            {
                qryBuilder.EscTableColumnName("TORDENIA_ITRI", "BestBeforeDate").Append(", ");
            }
            qryBuilder.EscTableColumnName("TORDENIA_INLD", "InternalKey");
        }
    }
}
