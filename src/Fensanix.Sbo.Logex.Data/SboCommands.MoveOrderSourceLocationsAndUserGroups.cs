/*
 * Builds SQL for move orders, pick lists, storage elements, screen customisation and user groups,
 * one static method per query on the partial SboCommands class. Every method assembles its text
 * either with a StringBuilder and SqlCommandHelper escaping or with the fluent DbQueryBuilder
 * obtained from dbTool, and then returns the finished string or the builder itself. None of the
 * methods reads or writes a field; each works only from its arguments and the builder it creates
 * or obtains. The two GetWhereClause methods yield only a condition rather than a full statement.
 * The constant classes at the end are declared with the file modifier, so names such as
 * TORDENIA_OSEL used here resolve to them only inside this file.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {

        /// <summary>
        /// Maps each move line of document moveDocEntry to a base line number. Lines without a base
        /// type are excluded; undefLineNum stands for any base line that cannot be resolved.
        /// </summary>
        internal static string GetQueryGetBeasLinesToMoveLines(int moveDocEntry, int undefLineNum, DbTool dbTool)
        {
            // The CASE takes the first WHEN that matches. A move line whose BaseType equals the
            // first constant uses its own BaseLine. A line based on TORDENIA_PLHE uses the
            // TORDENIA_PLPL BaseLine when that row's BaseType equals the same constant. Anything
            // else takes WTQ1.U_TORDENIA_PRDL, reached through TORDENIA_PLLI, TORDENIA_PLPL and
            // WTQ1. Each branch wraps its column in COALESCE, so a NULL becomes undefLineNum. All
            // joins are left joins. Example: a move line with another BaseType matches no
            // TORDENIA_PLLI row, because that join tests for TORDENIA_PLHE, so every later join is
            // NULL and the row gets undefLineNum.
            return
                  dbTool.GetQueryBuilder()
                    .Select
                        .EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.LineNum)
                        .Comma
                    .CRLF.Case
                        .When.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.BaseType).Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("2147483000", dbTool.CultureInfo))
                            .Then.Append(" COALESCE( ").EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.BaseLine).AppendFormat("  , {0} ) " , SqlCommandHelper.FormatAndEscapeColumnValue(undefLineNum, dbTool.CultureInfo))
                        .CRLF.When.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.BaseType).Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLHE", dbTool.CultureInfo))
                            .And.EscTableColumnName(TORDENIA_PLPL.TableName, TORDENIA_PLPL.BaseType).Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("2147483000", dbTool.CultureInfo))
                            .Then.Append(" COALESCE( ").EscTableColumnName(TORDENIA_PLPL.TableName, TORDENIA_PLPL.BaseLine).AppendFormat("  , {0} ) ", SqlCommandHelper.FormatAndEscapeColumnValue(undefLineNum, dbTool.CultureInfo))
                        .CRLF.Else.Append(" COALESCE( ").EscTableColumnName("WTQ1", "U_TORDENIA_PRDL").AppendFormat("  , {0} ) ", SqlCommandHelper.FormatAndEscapeColumnValue(undefLineNum, dbTool.CultureInfo))
                    .CRLF.End.As.EscColumnName("BaseLine")
                    .CRLF.From.EscTableName(TORDENIA_MVLI.TableName)
                    .CRLF.LeftJoin.EscTableName(TORDENIA_PLLI.TableName).WithNoLock
                        .On.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.BaseType).Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLHE", dbTool.CultureInfo))
                            .And.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.BaseEntry).Eq.EscTableColumnName(TORDENIA_PLLI.TableName, TORDENIA_PLLI.DocEntry)
                            .And.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.BaseLine).Eq.EscTableColumnName(TORDENIA_PLLI.TableName, TORDENIA_PLLI.LineNum)
                    .CRLF.LeftJoin.EscTableName(TORDENIA_PLPL.TableName).WithNoLock
                        .On.EscTableColumnName(TORDENIA_PLLI.TableName, TORDENIA_PLLI.BaseType).Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", dbTool.CultureInfo))
                            .And.EscTableColumnName(TORDENIA_PLLI.TableName, TORDENIA_PLLI.BaseEntry).Eq.EscTableColumnName(TORDENIA_PLPL.TableName, TORDENIA_PLPL.DocEntry)
                            .And.EscTableColumnName(TORDENIA_PLLI.TableName, TORDENIA_PLLI.BaseLine).Eq.EscTableColumnName(TORDENIA_PLPL.TableName, TORDENIA_PLPL.LineNum)                    
                    .CRLF.LeftJoin.EscTableName("WTQ1").WithNoLock
                        .On.EscTableColumnName(TORDENIA_PLPL.TableName, TORDENIA_PLPL.BaseType).Eq.EscTableColumnName("WTQ1", "ObjType")
                            .And.EscTableColumnName(TORDENIA_PLPL.TableName, TORDENIA_PLPL.BaseEntry).Eq.EscTableColumnName("WTQ1", "DocEntry")
                            .And.EscTableColumnName(TORDENIA_PLPL.TableName, TORDENIA_PLPL.BaseLine).Eq.EscTableColumnName("WTQ1", "LineNum")                    
                    .CRLF.Where.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.BaseType).IsNotNull
                                                    .And.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.DocEntry).Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveDocEntry, dbTool.CultureInfo))
                    .ToString();
        }
        /// <summary>
        /// Lists the serial numbers for one move line, taken from three places in order: serials on
        /// the destination logistic unit, serial links recorded against the move line itself, and
        /// serial links recorded against the move line's base line.
        /// </summary>
        internal static string GetQueryGetSerialNumbersForMoveLine(int moveDocEntry, int moveLineNum, DbTool dbTool)
        {
            // Every join is a left join, so the move line survives with no serial, and the joins
            // multiply: each row pairs one destination-unit serial with one move-line link and one
            // base-line link. COALESCE keeps the first non-null serial column in that order.
            // Example: destination unit serials A and B plus move-line link serial C give rows (A,
            // C) and (B, C), which COALESCE and DISTINCT reduce to A and B; C appears only when
            // the destination unit has no serial row. Because TORDENIA_SENU and TORDENIA_SELD are
            // each joined more than once, every alias must stay distinct.
            return (string)
                    dbTool.GetQueryBuilder()
                    .Select.Distinct
                    .Append(" COALESCE( ").EscTableColumnName("TORDENIA_SENU", TORDENIA_SENU.SerialNumber).Comma
                                            .EscTableColumnName("TORDENIA_SENU1", TORDENIA_SENU.SerialNumber).Comma
                                            .EscTableColumnName("TORDENIA_SENU2", TORDENIA_SENU.SerialNumber).Comma
                                            .Append(SqlCommandHelper.FormatAndEscapeColumnValue(string.Empty, dbTool.CultureInfo))                                            
                    .Append(" ) ").As.EscColumnName("SerialNumber")
                    .CRLF.From.EscTableName(TORDENIA_MVLI.TableName).WithNoLock
                    .CRLF.LeftJoin.EscTableNameWithAlias("TORDENIA_SENU", "TORDENIA_SENU").WithNoLock
                                .On.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.ItemCode).Eq.EscTableColumnName("TORDENIA_SENU", TORDENIA_SENU.ItemCode)
                                    .And.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.DestLogUnitIdentKey).Eq.EscTableColumnName("TORDENIA_SENU", TORDENIA_SENU.LUID)    
                    .CRLF.LeftJoin.EscTableNameWithAlias("TORDENIA_SELD", "TORDENIA_SELD1").WithNoLock
                                .On.EscTableColumnName("TORDENIA_SELD1", TORDENIA_SELD.BaseType).Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_MVHE", dbTool.CultureInfo))
                                    .And.EscTableColumnName("TORDENIA_SELD1", TORDENIA_SELD.BaseEntry).Eq.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.DocEntry)
                                    .And.EscTableColumnName("TORDENIA_SELD1", TORDENIA_SELD.BaseLine).Eq.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.LineNum)
                    .CRLF.LeftJoin.EscTableNameWithAlias("TORDENIA_SENU", "TORDENIA_SENU1").WithNoLock
                                .On.EscTableColumnName("TORDENIA_SENU1", TORDENIA_SENU.InternalKey).Eq.EscTableColumnName("TORDENIA_SELD1", TORDENIA_SELD.SerialKey)
                    .CRLF.LeftJoin.EscTableNameWithAlias("TORDENIA_SELD", "TORDENIA_SELD2").WithNoLock
                                .On.EscTableColumnName("TORDENIA_SELD2", TORDENIA_SELD.BaseType).Eq.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.BaseType)
                                    .And.EscTableColumnName("TORDENIA_SELD2", TORDENIA_SELD.BaseEntry).Eq.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.BaseEntry)
                                    .And.EscTableColumnName("TORDENIA_SELD2", TORDENIA_SELD.BaseLine).Eq.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.BaseLine)
                    .CRLF.LeftJoin.EscTableNameWithAlias("TORDENIA_SENU", "TORDENIA_SENU2").WithNoLock
                                .On.EscTableColumnName("TORDENIA_SENU2", TORDENIA_SENU.InternalKey).Eq.EscTableColumnName("TORDENIA_SELD2", TORDENIA_SELD.SerialKey)                    
                    .CRLF.Where.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.DocEntry).Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveDocEntry, dbTool.CultureInfo))
                        .CRLF.And.EscTableColumnName(TORDENIA_MVLI.TableName, TORDENIA_MVLI.LineNum).Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveLineNum, dbTool.CultureInfo));
        }        
        
        /// <summary>
        /// Returns the reasons allowed for picking (UseForPicking = 'Y'), with columns aliased to
        /// the names the reason data set expects.
        /// </summary>
        public static string GetPickReasons()
        {
            StringBuilder sQuery = new StringBuilder();
            sQuery.Append("SELECT  ");
            SqlCommandHelper.AddTableColumnNameWithAs(sQuery, TORDENIA_REAS.TableName, TORDENIA_REAS.Code, ReasonDataSet.Columns.REASON_CODE.Name);
            sQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sQuery, TORDENIA_REAS.TableName, TORDENIA_REAS.Name, ReasonDataSet.Columns.REASON_NAME.Name);
            sQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sQuery, TORDENIA_REAS.TableName, TORDENIA_REAS.RequiresFreeText, ReasonDataSet.Columns.REASON_REQUIRES_FREE_TEXT.Name);
            sQuery.Append(" FROM ");
            sQuery.Append(SqlCommandHelper.EscapeTableName(TORDENIA_REAS.TableName));
            sQuery.Append(" WHERE ");
            // UseForPicking has no table prefix, which resolves only because TORDENIA_REAS is the
            // single table in the FROM clause.
            sQuery.Append(SqlCommandHelper.EscapeColumnName("UseForPicking"));
            sQuery.Append(" = ");
            // This method takes no culture, so the flag constant is formatted with the invariant
            // culture.
            sQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            // Reasons without a sequence number are sorted after all numbered ones; within each
            // group the order is by SequenceNumber ascending.
            sQuery.AppendFormat(" ORDER BY CASE WHEN {0} IS NULL THEN 1 ELSE 0 END, {0} ", SqlCommandHelper.EscapeTableColumnName(TORDENIA_REAS.TableName, "SequenceNumber"));
            // Example: sequence numbers 2, NULL and 1 give CASE keys 0, 1 and 0, so the rows come
            // out as 1, 2, then the unnumbered reason; several NULL rows have no defined order
            // among themselves.
            return sQuery.ToString();
        }
        /// <summary>
        /// Returns the pick list's DocEntry only when its pick list type has U_PrintAftItemPicked =
        /// 'Y'; an empty result means no print is wanted, including when the pick list type is
        /// missing, because of the inner join.
        /// </summary>
        public static string GetPrintAfterItemPicked(int docEntry)
        {
            StringBuilder sQuery = new StringBuilder();
            sQuery.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sQuery, TORDENIA_PLHE.TableName, TORDENIA_PLHE.DocEntry);
            sQuery.Append(" FROM ");
            sQuery.Append(SqlCommandHelper.EscapeTableName(TORDENIA_PLHE.TableName));
            sQuery.Append(" INNER JOIN ");
            // The table name keeps its leading @ and is escaped by EscapeTableName like every
            // other table here.
            sQuery.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            sQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sQuery, "@TORDENIA_PLTY", "Code");
            sQuery.Append(" = ");
            // Each pick list header joins to the type row whose Code equals its PickListType.
            SqlCommandHelper.AddTableColumnName(sQuery, TORDENIA_PLHE.TableName, TORDENIA_PLHE.PickListType);
            sQuery.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sQuery, TORDENIA_PLHE.TableName, TORDENIA_PLHE.DocEntry);
            sQuery.Append(" = ");
            // No culture parameter exists, so docEntry is formatted with the invariant culture.
            sQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, CultureInfo.InvariantCulture));
            sQuery.Append(" AND ");
            // Only a stored Y on the pick list type passes; N, NULL or any other value gives no
            // row.
            SqlCommandHelper.AddTableColumnName(sQuery, "@TORDENIA_PLTY", "U_PrintAftItemPicked");
            sQuery.Append(" = ");
            sQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            return sQuery.ToString();
        }
        /// <summary>
        /// Lists active storage locations that are movable, optionally narrowed to one warehouse
        /// and/or one location code, sorted by name.
        /// </summary>
        public static string GetMovableLocations(string moveableLocationCode, string tordeniaWarehouseCode)
        {
            // Output columns are aliased to LocationDataSet.Columns names, and all three joins are
            // inner joins, so a location lacking its element, warehouse or movable-location row is
            // not listed.
            string result;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, TORDENIA_OSSL.TableName, TORDENIA_OSSL.Code, LocationDataSet.Columns.CODE.Name);
            stringBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, TORDENIA_OSSL.TableName, TORDENIA_OSSL.Name, LocationDataSet.Columns.DESCRIPTION.Name);
            stringBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, TORDENIA_OSEL.TableName, TORDENIA_OSEL.TordeniaWhsCode, LocationDataSet.Columns.WAREHOUSECODE.Name);
            stringBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, TORDENIA_OSWH.TableName, TORDENIA_OSWH.Name, LocationDataSet.Columns.WAREHOUSENAME.Name);
            stringBuilder.Append(" FROM ");
            stringBuilder.Append(SqlCommandHelper.EscapeTableName(TORDENIA_OSSL.TableName));
            stringBuilder.Append(" INNER JOIN ");
            stringBuilder.Append(SqlCommandHelper.EscapeTableName(TORDENIA_OSEL.TableName));
            stringBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, TORDENIA_OSEL.TableName, TORDENIA_OSEL.Code);
            stringBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, TORDENIA_OSSL.TableName, TORDENIA_OSSL.Code);
            stringBuilder.Append(" INNER JOIN ");
            stringBuilder.Append(SqlCommandHelper.EscapeTableName(TORDENIA_OSWH.TableName));
            stringBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, TORDENIA_OSEL.TableName, TORDENIA_OSEL.TordeniaWhsCode);
            stringBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, TORDENIA_OSWH.TableName, TORDENIA_OSWH.Code);
            stringBuilder.Append(" INNER JOIN ");
            // This inner join keeps only elements that also have a row in TORDENIA_OSML, which is what
            // limits the list to movable locations.
            stringBuilder.Append(SqlCommandHelper.EscapeTableName(TORDENIA_OSML.TableName));
            stringBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, TORDENIA_OSEL.TableName, TORDENIA_OSEL.Code);
            stringBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, TORDENIA_OSML.TableName, TORDENIA_OSML.Code);
            stringBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, TORDENIA_OSSL.TableName, TORDENIA_OSSL.IsActive);
            stringBuilder.Append(" = ");
            stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            // A null or blank warehouse code adds no filter, so locations of all warehouses are
            // returned; the same rule applies to the location code below.
            if (tordeniaWarehouseCode != null && tordeniaWarehouseCode.Trim() != "")
            {
                // The blank test trims, but the code is appended untrimmed, so a warehouse code
                // with a leading space is compared with that space still in it.
                stringBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(stringBuilder, TORDENIA_OSEL.TableName, TORDENIA_OSEL.TordeniaWhsCode);
                stringBuilder.Append(" = ");
                stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, CultureInfo.InvariantCulture));
            }
            // Both filters are ANDed after the IsActive test. With warehouse W1 and location L5,
            // the WHERE reads IsActive = Y AND TordeniaWhsCode = W1 AND Code = L5.
            if (moveableLocationCode != null && moveableLocationCode.Trim() != "")
            {
                stringBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(stringBuilder, TORDENIA_OSEL.TableName, TORDENIA_OSEL.Code);
                stringBuilder.Append(" = ");
                stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveableLocationCode, CultureInfo.InvariantCulture));
            }
            stringBuilder.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, TORDENIA_OSSL.TableName, TORDENIA_OSSL.Name);
            result = stringBuilder.ToString();
            return result;
        }

        internal static DbQueryBuilder GetCompanyPutAwayOrderGeneratorCode(DbTool dbTool)
        {
            // No WHERE clause is added, so PutAwayOrderGeneratorCode comes from every row of
            // TORDENIA_OSCO, and the builder is returned without being turned into a string.
            var sQuery = dbTool.GetQueryBuilder()
                               .Select
                                    .EscTableColumnName("TORDENIA_OSCO", "PutAwayOrderGeneratorCode")
                                .From
                                    .EscTableName("TORDENIA_OSCO");
            return sQuery;
        }

        static internal string GetWhereClauseGetOseAttribute(string oseCode, string oseAttributeCode, DbTool dbTool)
        {
            var dbQueryBuilder = dbTool.GetQueryBuilder();

            // Produces only a WHERE condition with no leading WHERE keyword. A null or empty
            // attribute code matches all attributes of the element.
            dbQueryBuilder.EscTableColumnName("TORDENIA_OSAV", "OseCode").Eq.String_(oseCode);
            
            // Example: element E1 with no attribute code gives only the OseCode test; with
            // attribute A2 the text becomes OseCode equals E1 AND AttributeCode equals A2. And is
            // emitted only together with the second condition, so the text never ends in a lone
            // AND.
            if (!string.IsNullOrEmpty(oseAttributeCode))
            {
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_OSAV", "AttributeCode").Eq.String_(oseAttributeCode);
            }
            return dbQueryBuilder.ToString();
        }

        /// <summary>
        /// Produces only a WHERE condition for TORDENIA_CUHE. A null or empty screen or control ID is
        /// matched with IS NULL, not treated as "any"; with forScreen the control ID is not
        /// filtered at all, so every control row of the screen matches.
        /// </summary>
        internal static string GetWhereClauseGetCustiomization(string workFlowID, string screenID, string controlID, DbTool dbTool, bool forScreen = false)
        {
            // The conditions are chained in a fixed order, WorkflowID, ScreenID, then ControlID,
            // each joined by And, so no leading or trailing AND appears.
            var dbQueryBuilder = dbTool.GetQueryBuilder();
            
            // WorkflowID has no IS NULL branch: it is compared with Eq even when workFlowID is
            // null or empty.
            dbQueryBuilder.EscTableColumnName("TORDENIA_CUHE", "WorkflowID").Eq.String_(workFlowID);
            dbQueryBuilder.And.EscTableColumnName("TORDENIA_CUHE", "ScreenID");
            // Example: workflow W, an empty screenID, controlID C1 and forScreen false give
            // WorkflowID equals W AND ScreenID IS NULL AND ControlID equals C1.
            if (string.IsNullOrEmpty(screenID))
            {
                dbQueryBuilder.IsNull.Append();
            }
            else
            {
                dbQueryBuilder.Eq.String_(screenID);
            }
            if (!forScreen)
            {
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_CUHE", "ControlID");
                if (string.IsNullOrEmpty(controlID))
                {
                    dbQueryBuilder.IsNull.Append();
                }
                else
                {
                    dbQueryBuilder.Eq.String_(controlID);
                }
            }
            
            return dbQueryBuilder.ToString();
        }

        internal static DbQueryBuilder GetAllOseAttributeValidValues(DbTool dbTool)
        {
            // There is no WHERE, so every valid value is returned, sorted only by
            // U_OseAttributeType; rows of one type come back in no order the query guarantees.
            var sQuery = dbTool.GetQueryBuilder()
                               .Select
                                    .EscTableColumnName("@TORDENIA_OAVV", "U_OseAttributeType")
                                .CRLF
                                    .Comma.EscTableColumnName("@TORDENIA_OAVV", "U_Value")
                                .CRLF
                                .From.EscTableName("@TORDENIA_OAVV").WithNoLock
                                .CRLF
                                .OrderBy.EscTableColumnName("@TORDENIA_OAVV", "U_OseAttributeType");
            return sQuery;
        }

        internal static DbQueryBuilder GetQueryGetAllOseAttributeTypes(DbTool dbTool)
        {
            // Every attribute type is returned with its U_Convertor column, ordered by U_Sequence
            // rather than by Code or Name.
            var sQuery = dbTool.GetQueryBuilder()
                        .Select
                            .EscTableColumnName("@TORDENIA_OSAT", "Code")
                            .CRLF
                            .Comma.EscTableColumnName("@TORDENIA_OSAT", "Name")
                            .CRLF
                            .Comma.EscTableColumnName("@TORDENIA_OSAT", "U_Convertor")
                            .CRLF
                        .From.EscTableName("@TORDENIA_OSAT").WithNoLock
                        .CRLF
                        .OrderBy.EscTableColumnName("@TORDENIA_OSAT", "U_Sequence");
            return sQuery;
        }

        internal static DbQueryBuilder GetQueryGetAllOseChild(string parentZoneCode, DbTool dbTool)
        {
            // The zone code is passed through ParameterWithValue, whereas the other methods here
            // use String_ or FormatAndEscapeColumnValue. Example: zone Z1's own row has Code Z1
            // and TordeniaZoneCode Z1 and is excluded, while an element B4 with TordeniaZoneCode
            // Z1 is returned with its TypeCode.
            var sQuery = dbTool.GetQueryBuilder()
                          .Select
                              .EscTableColumnName(TORDENIA_OSEL.TableName, TORDENIA_OSEL.Code)
                              .CRLF
                              .Comma.EscTableColumnName(TORDENIA_OSEL.TableName, TORDENIA_OSEL.TypeCode)
                              .CRLF
                          .From.EscTableName(TORDENIA_OSEL.TableName).WithNoLock
                          .CRLF
                          .Where.EscTableColumnName(TORDENIA_OSEL.TableName, TORDENIA_OSEL.TordeniaZoneCode).Eq.ParameterWithValue(parentZoneCode) // Gets only children for the current Zone in session.
                          .CRLF
                          .And.EscTableColumnName(TORDENIA_OSEL.TableName, TORDENIA_OSEL.TordeniaZoneCode).NotEq.EscTableColumnName(TORDENIA_OSEL.TableName, TORDENIA_OSEL.Code); // We must exclude Zone-self records;
            return sQuery;
        }

        /// <summary>
        /// Returns the distinct parent types of elements whose type is in oseTypes, leaving out
        /// parents whose type is also in that list. An empty list gives an empty IN list, which the
        /// database may reject.
        /// </summary>
        internal static DbQueryBuilder GetQueryGetSpecialParentTypesForZonesAndBins(List<string> oseTypes, DbTool dbTool)
        {
            var sQuery = dbTool.GetQueryBuilder();
            // The same list text is used for both IN and NOT IN, so a type is returned only when
            // it is the parent type of a listed type and is not listed itself.
            string oseTypeColumns = " (" + sQuery.AsOwnType(oseTypes) + ") ";
            // TORDENIA_OSEL_2 is left joined, but the NOT IN test on its TypeCode is not true for
            // NULL, so elements without a parent row drop out. Example: with types T1 and T2, a T1
            // element whose parent has type P yields P, and a T1 element under a T2 parent yields
            // nothing.
            sQuery.Select
                        .Distinct
                        .EscTableColumnName("TORDENIA_OSEL_2", TORDENIA_OSEL.TypeCode)
                        .CRLF
                        .From.EscTableNameWithAlias( TORDENIA_OSEL.TableName, "TORDENIA_OSEL_1").WithNoLock
                        .CRLF
                        .LeftJoin.EscTableNameWithAlias(TORDENIA_OSEL.TableName, "TORDENIA_OSEL_2").WithNoLock
                           .On.EscTableColumnName("TORDENIA_OSEL_1", TORDENIA_OSEL.ParentCode).Eq.EscTableColumnName("TORDENIA_OSEL_2", TORDENIA_OSEL.Code)
                        .Where.EscTableColumnName("TORDENIA_OSEL_1", TORDENIA_OSEL.TypeCode).In.Append(oseTypeColumns)
                            .And.EscTableColumnName("TORDENIA_OSEL_2",TORDENIA_OSEL.TypeCode).Not.In.Append(oseTypeColumns);
            return sQuery;
        }

        /// <summary>
        /// Lists users with their group IDs, one row per current membership, and users with no
        /// current membership once with a NULL group. Users whose GROUPS value is 99 are excluded.
        /// </summary>
        internal static DbQueryBuilder GetQueryGetGroupUserAssociation(DbTool dbTool)
        {
            // The derived table USR7_1 keeps only memberships whose USR7 dates and whose group's
            // OUGR dates both include the current time; a NULL start or due date leaves that side
            // open.
            var sQuery = dbTool.GetQueryBuilder();
            // The final Append of two closing parentheses ends both the DueDate test and the
            // derived table opened by LeftJoin.Append, so the alias USR7_1 follows directly. The
            // NotEq 99 test also drops users whose GROUPS is NULL, since NULL compared with 99 is
            // not true. Example: a user whose only group has a DueDate before now gets one row
            // with GroupId NULL.
            sQuery.
                Select
                    .CRLF.EscTableColumnName("OUSR", "USERID")
                    .CRLF.Comma.EscTableColumnName("OUSR", "USER_CODE")
                    .CRLF.Comma.EscTableColumnName("OUSR", "SUPERUSER")
                    .CRLF.Comma.EscTableColumnName("USR7_1", "GroupId")
                .CRLF.From
                    .CRLF.EscTableName("OUSR")
                    .CRLF.LeftJoin.Append("(")
                         .CRLF.Select
                             .CRLF.EscColumnName("UserId")
                             .CRLF.Comma.EscTableColumnName("USR7", "GroupId")
                             .CRLF.Comma.EscTableColumnName("OUGR", "GroupName")
                         .CRLF.From
                             .CRLF.EscTableName("USR7")
                         .CRLF.InnerJoin.EscTableName("OUGR")
                             .On.CRLF.EscTableColumnName("USR7", "GroupId").Eq.EscTableColumnName("OUGR", "GroupId")
                             .CRLF.And.Append("(").EscTableColumnName("OUGR", "StartDate").IsNull.CRLF.Or.EscTableColumnName("OUGR", "StartDate").LtEq.CurrentDateTime.Append(")")
                             .CRLF.And.Append("(").EscTableColumnName("OUGR", "DueDate").IsNull.CRLF.Or.CurrentDateTime.LtEq.EscTableColumnName("OUGR", "DueDate").Append(")")
                         .CRLF.Where
                             .CRLF.Append("(").EscTableColumnName("USR7", "StartDate").IsNull.CRLF.Or.EscTableColumnName("USR7", "StartDate").LtEq.CurrentDateTime.Append(")")
                             .CRLF.And.Append("(").EscTableColumnName("USR7", "DueDate").IsNull.CRLF.Or.CurrentDateTime.LtEq.EscTableColumnName("USR7", "DueDate").Append("))")
                    .CRLF.EscTableName("USR7_1")
                    .On.CRLF.EscTableColumnName("OUSR", "USERID").Eq.EscTableColumnName("USR7_1", "UserId")
               .CRLF.Where
                   .CRLF.EscTableColumnName("OUSR", "GROUPS").NotEq.AppendConstantValues(99)
               .CRLF.OrderBy
                   .CRLF.EscTableColumnName("OUSR", "USER_CODE");
            return sQuery;
        }

        internal static DbQueryBuilder GetQueryGetUserGroups(DbTool dbTool)
        {
            // Unlike GetQueryGetGroupUserAssociation, this lists every OUGR group with no
            // StartDate or DueDate test, sorted by GroupName.
            var sQuery = dbTool.GetQueryBuilder();
            sQuery.
               Select
                    .CRLF.EscTableColumnName("OUGR", "GroupId")
                    .CRLF.Comma.EscTableColumnName("OUGR", "GroupName")
               .CRLF.From
                   .CRLF.EscTableName("OUGR")
               .CRLF.OrderBy
                   .CRLF.EscTableColumnName("OUGR", "GroupName");
            return sQuery;
        }

        /// <summary>
        /// Moves the select-wave-view setting from the multi-picking group to the
        /// not-ad-hoc-picking group. The Grouping test makes a second run a no-op, and a setting
        /// already moved elsewhere is left untouched.
        /// </summary>
        internal static DbQueryBuilder GetQueryChangeSelectWaveViewNameGroup(DbTool dbTool)
        {
            var sQuery = dbTool.GetQueryBuilder();
            // Only rows whose Code is DPLCONTR.PC-SWVN can change, and the builder is returned
            // without being executed.
            sQuery.               
               Update
                   .CRLF.EscTableName("TORDENIA_EXPA")
               .CRLF.Set
                   .CRLF.EscColumnName("Grouping").Eq.String_("NotAdHocPicking")
               .CRLF.Where
                   .CRLF.EscColumnName("Code").Eq.String_("DPLCONTR.PC-SWVN")
                   .CRLF.And.CRLF.EscColumnName("Grouping").Eq.String_("PickingMultiPicking");
            return sQuery;
        }

        /// <summary>
        /// Builds the source-location list for a move order: active-looking storage locations
        /// joined to their Fensanix warehouse and its Business One warehouse. dbCultureInfo is not
        /// used; constants are formatted with the invariant culture.
        /// </summary>
        internal static string GetMoveOrderSourceLocations(string sourceWhsID, CultureInfo dbCultureInfo)
        {
            // Three inner joins chain storage location to element, element to warehouse, and
            // warehouse to its OWHS row by SboWhsCode, so a location missing any link is not
            // listed.
            StringBuilder primaryLocationQuery = new StringBuilder();
            primaryLocationQuery.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(primaryLocationQuery, TORDENIA_OSSL.TableName, TORDENIA_OSSL.Code, "Code");
            primaryLocationQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(primaryLocationQuery, TORDENIA_OSSL.TableName, TORDENIA_OSSL.Name, "Name");
            primaryLocationQuery.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(primaryLocationQuery, TORDENIA_OSEL.TableName, TORDENIA_OSEL.TordeniaWhsCode, "TordeniaWhsCode");
            primaryLocationQuery.Append(", ");
            // Two columns share the alias "Name" (location name and warehouse name), so a reader
            // keyed by column name sees only one of them; read by position if both are needed.
            SqlCommandHelper.AddTableColumnNameWithAs(primaryLocationQuery, TORDENIA_OSWH.TableName, TORDENIA_OSWH.Name, "Name");
            primaryLocationQuery.Append(" FROM ");
            primaryLocationQuery.Append(SqlCommandHelper.EscapeTableName(TORDENIA_OSSL.TableName));
            primaryLocationQuery.Append(" INNER JOIN ");
            primaryLocationQuery.Append(SqlCommandHelper.EscapeTableName(TORDENIA_OSEL.TableName));
            primaryLocationQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(primaryLocationQuery, TORDENIA_OSEL.TableName, TORDENIA_OSEL.Code);
            primaryLocationQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(primaryLocationQuery, TORDENIA_OSSL.TableName, TORDENIA_OSSL.Code);
            primaryLocationQuery.Append(" INNER JOIN ");
            primaryLocationQuery.Append(SqlCommandHelper.EscapeTableName(TORDENIA_OSWH.TableName));
            primaryLocationQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(primaryLocationQuery, TORDENIA_OSEL.TableName, TORDENIA_OSEL.TordeniaWhsCode);
            primaryLocationQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(primaryLocationQuery, TORDENIA_OSWH.TableName, TORDENIA_OSWH.Code);
            // The \r\n only breaks the generated text onto new lines; SQL treats it as whitespace.
            primaryLocationQuery.Append("\r\n INNER JOIN ");
            primaryLocationQuery.Append(SqlCommandHelper.EscapeTableName(OWHS.TableName));
            primaryLocationQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(primaryLocationQuery, OWHS.TableName, "WhsCode");
            primaryLocationQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(primaryLocationQuery, TORDENIA_OSWH.TableName, TORDENIA_OSWH.SboWhsCode);
            // The U_TORDENIA_IMBP = 'Y' test sits in the join condition, so with this inner join a
            // warehouse not flagged 'Y' drops all its locations from the result.
            primaryLocationQuery.Append("\r\n AND ");
            SqlCommandHelper.AddTableColumnName(primaryLocationQuery, OWHS.TableName, OWHS.U_TORDENIA_IMBP);
            primaryLocationQuery.Append(" = ");
            primaryLocationQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));
            // The only WHERE test is the source warehouse; unlike GetMovableLocations there is no
            // IsActive test, so every location of the warehouse is listed.
            primaryLocationQuery.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(primaryLocationQuery, TORDENIA_OSEL.TableName, TORDENIA_OSEL.TordeniaWhsCode);
            // The source warehouse is spliced in raw as a SAP Business One formatted-search token
            // ($[$<item>.0.0]) rather than as an escaped value, so this text only works where the
            // client substitutes the current form field before running it; sourceWhsID must be the
            // form item ID, not a warehouse code.
            primaryLocationQuery.AppendFormat(" =  $[${0}.0.0] ", sourceWhsID);
            // Example: a sourceWhsID of 38 makes the text end with TordeniaWhsCode = $[$38.0.0].
            return primaryLocationQuery.ToString();
        }
    }

    // Names of the tables and columns the queries above are built from.
    file static class OWHS
    {
        /// <summary>
        /// U_TORDENIA_IMBP is the OWHS flag that GetMoveOrderSourceLocations requires to be Y in
        /// its join.
        /// </summary>
        public const string TableName = "OWHS";
        public const string U_TORDENIA_IMBP = "U_TORDENIA_IMBP";
    }
    file static class TORDENIA_MVLI
    {
        /// <summary>
        /// These constants serve the base line and serial number queries; TableName qualifies every
        /// column, so a change to it must match the real move line table.
        /// </summary>
        public const string BaseEntry = "BaseEntry";
        public const string BaseLine = "BaseLine";
        public const string BaseType = "BaseType";
        public const string DestLogUnitIdentKey = "DestLogUnitIdentKey";
        public const string DocEntry = "DocEntry";
        public const string ItemCode = "ItemCode";
        public const string LineNum = "LineNum";
        public const string TableName = "TORDENIA_MVLI";
    }
    file static class TORDENIA_OSEL
    {
        /// <summary>
        /// The same constants supply column names under the aliases TORDENIA_OSEL_1 and
        /// TORDENIA_OSEL_2 in GetQueryGetSpecialParentTypesForZonesAndBins, as well as the plain
        /// table name elsewhere.
        /// </summary>
        public const string Code = "Code";
        public const string ParentCode = "ParentCode";
        public const string TableName = "TORDENIA_OSEL";
        public const string TordeniaWhsCode = "TordeniaWhsCode";
        public const string TordeniaZoneCode = "TordeniaZoneCode";
        public const string TypeCode = "TypeCode";
    }
    file static class TORDENIA_OSML
    {
        /// <summary>
        /// Joined only in GetMovableLocations, where its Code limits the result to movable
        /// locations.
        /// </summary>
        public const string Code = "Code";
        public const string TableName = "TORDENIA_OSML";
    }
    file static class TORDENIA_OSSL
    {
        /// <summary>
        /// Used by GetMovableLocations and GetMoveOrderSourceLocations; IsActive is tested only by
        /// GetMovableLocations.
        /// </summary>
        public const string Code = "Code";
        public const string IsActive = "IsActive";
        public const string Name = "Name";
        public const string TableName = "TORDENIA_OSSL";
    }
    file static class TORDENIA_OSWH
    {
        /// <summary>
        /// SboWhsCode links a warehouse to its OWHS row in GetMoveOrderSourceLocations, and Code
        /// links it to element rows through TordeniaWhsCode.
        /// </summary>
        public const string Code = "Code";
        public const string Name = "Name";
        public const string SboWhsCode = "SboWhsCode";
        public const string TableName = "TORDENIA_OSWH";
    }
    file static class TORDENIA_PLHE
    {
        public const string DocEntry = "DocEntry";
        public const string PickListType = "PickListType";
        public const string TableName = "TORDENIA_PLHE";
    }
    file static class TORDENIA_PLLI
    {
        /// <summary>
        /// These columns carry the pick list line's link to a TORDENIA_PLPL line in the base line
        /// query.
        /// </summary>
        public const string BaseEntry = "BaseEntry";
        public const string BaseLine = "BaseLine";
        public const string BaseType = "BaseType";
        public const string DocEntry = "DocEntry";
        public const string LineNum = "LineNum";
        public const string TableName = "TORDENIA_PLLI";
    }
    file static class TORDENIA_PLPL
    {
        /// <summary>
        /// BaseType here is compared both with the constant in the CASE and with WTQ1.ObjType in
        /// the join.
        /// </summary>
        public const string BaseEntry = "BaseEntry";
        public const string BaseLine = "BaseLine";
        public const string BaseType = "BaseType";
        public const string DocEntry = "DocEntry";
        public const string LineNum = "LineNum";
        public const string TableName = "TORDENIA_PLPL";
    }
    file static class TORDENIA_REAS
    {
        /// <summary>
        /// Used only by GetPickReasons; the selected columns are re-aliased to ReasonDataSet names.
        /// </summary>
        public const string Code = "Code";
        public const string Name = "Name";
        public const string RequiresFreeText = "RequiresFreeText";
        public const string TableName = "TORDENIA_REAS";
    }
    file static class TORDENIA_SELD
    {
        /// <summary>
        /// No TableName constant is defined; the serial query writes the table name and the aliases
        /// TORDENIA_SELD1 and TORDENIA_SELD2 as literals.
        /// </summary>
        public const string BaseEntry = "BaseEntry";
        public const string BaseLine = "BaseLine";
        public const string BaseType = "BaseType";
        public const string SerialKey = "SerialKey";
    }
    file static class TORDENIA_SENU
    {
        /// <summary>
        /// No TableName constant is defined; the serial query writes TORDENIA_SENU and its three
        /// aliases as literals and uses these names only for columns.
        /// </summary>
        public const string InternalKey = "InternalKey";
        public const string ItemCode = "ItemCode";
        public const string LUID = "LUID";
        public const string SerialNumber = "SerialNumber";
    }
}
