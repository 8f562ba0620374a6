using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Deletes the weight registrations of a document, of one line when
        /// <paramref name="lineNum"/> is given, of all its lines otherwise.
        /// </summary>
        public static DbQueryBuilder GetQueryDeleteAllWeightRegistrations(string objType, int docEntry, int? lineNum, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.DeleteFrom.EscTableName("TORDENIA_WREG")
                .CRLF.Where.EscColumnName("ObjType").Eq.ParameterWithValue(objType)
                .CRLF.And.EscColumnName("DocEntry").Eq.ParameterWithValue(docEntry);
            if (lineNum.HasValue)
            {
                qryBuilder.CRLF.And.EscColumnName("LineNum").Eq.ParameterWithValue(lineNum.Value);
            }
            return qryBuilder;
        }

        /// <summary>
        /// Code, name, instance and settings of one scale definition.
        /// </summary>
        public static DbQueryBuilder GetQueryGetScaleDefinition(string scaleCode, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.Select.EscColumnName("Code").Comma.EscColumnName("Name").Comma
                .EscColumnName("U_TORDENIA_INID").Comma.EscColumnName("U_TORDENIA_SETT")
                .CRLF.From.EscTableName("@TORDENIA_SCLD")
                .CRLF.Where.EscColumnName("Code").Eq.ParameterWithValue(scaleCode);
            return qryBuilder;
        }

        /// <summary>
        /// Codes of the scales linked to a document, to one of its lines when
        /// <paramref name="lineNum"/> is given; <paramref name="scaleCode"/>, when given, narrows
        /// it to that scale.
        /// </summary>
        public static DbQueryBuilder GetQueryGetScales(string objType, int docEntry, int? lineNum, string scaleCode, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.Select.EscColumnName("Code")
                .CRLF.From.EscTableName("@TORDENIA_SCLD")
                .CRLF.Where.EscColumnName("U_TORDENIA_LOBJ").Eq.ParameterWithValue(objType)
                .CRLF.And.EscColumnName("U_TORDENIA_LDOC").Eq.ParameterWithValue(docEntry);
            if (lineNum.HasValue)
            {
                qryBuilder.CRLF.And.EscColumnName("U_TORDENIA_LLIN").Eq.ParameterWithValue(lineNum.Value);
            }
            if (!string.IsNullOrEmpty(scaleCode))
            {
                qryBuilder.CRLF.And.EscColumnName("Code").Eq.ParameterWithValue(scaleCode);
            }
            return qryBuilder;
        }

        /// <summary>
        /// The quantity locked for one order line and item, as "Quantity" (0 when nothing is
        /// locked).
        /// </summary>
        public static DbQueryBuilder GetQueryGetSumOfLockedStockForOrder(string itemCode, string objType, int docEntry, int lineNum, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.Select.Append("COALESCE( SUM( ").EscColumnName("Quantity").Append(" ), 0 )").As.EscColumnName("Quantity")
                .CRLF.From.EscTableName("TORDENIA_INLD")
                .CRLF.Where.EscColumnName("ItemCode").Eq.ParameterWithValue(itemCode)
                .CRLF.And.EscColumnName("BaseType").Eq.ParameterWithValue(objType)
                .CRLF.And.EscColumnName("BaseEntry").Eq.ParameterWithValue(docEntry)
                .CRLF.And.EscColumnName("BaseLine").Eq.ParameterWithValue(lineNum);
            return qryBuilder;
        }

        /// <summary>
        /// The DocEntry of the production order with the given DocNum.
        /// </summary>
        public static DbQueryBuilder GetQueryGetProductionOrderDocEntryForDocNum(int docNum, DbTool dbTool)
        {
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.Select.EscColumnName("DocEntry")
                .CRLF.From.EscTableName("OWOR")
                .CRLF.Where.EscColumnName("DocNum").Eq.ParameterWithValue(docNum);
            return qryBuilder;
        }
    }
}
