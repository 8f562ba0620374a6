/*
 * Builds SQL text for lookups and updates and returns it without running it. The lookups cover
 * production order status, pick list type settings, company settings, open ASN lines with their
 * batch data, picked locations, device users, pick list lines and serial number reservations. Each
 * public method gets a fresh query builder from the given DbTool, chains clauses onto it and
 * returns its ToString() result. Caller values are passed through SqlCommandHelper or the
 * builder's String_. The three ASN queries share one column list from GetAsnInfoSelectPart, so the
 * FROM and JOIN clauses each adds must match the table names that list uses. The file-scoped
 * constant classes at the end supply the table and column names, and no code outside this file can
 * see them.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Collection of queries and stored procedure calls
    /// </summary>
    public static partial class SboCommands
    {
        /// <summary>
        /// Maps a document object type to the name of its lines table. Only SalesInvoice,
        /// StockTransfer, SalesOrder and ProductionOrders return a name; for example, SalesOrder
        /// gives "RDR1". Every other value reaches the throw at the end, including the types listed
        /// before the default case.
        /// </summary>
        private static string GetLinesTableNameByObjectType(SboObjectType objType)
        {
            switch (objType)
            {
                case SboObjectType.SalesInvoice:
                    return "INV1";

                case SboObjectType.StockTransfer:
                    return "WTQ1";

                case SboObjectType.SalesOrder:
                    return "RDR1";

                case SboObjectType.ProductionOrders:
                    return "WOR1";

                // These cases share the default path: they leave the switch without a value and
                // end in the same exception as any unlisted type, so PurchaseOrder throws just as
                // an unknown type does.
                case SboObjectType.PurchaseOrder:
                case SboObjectType.PurchaseDelivery:
                case SboObjectType.PurchaseInvoice:
                case SboObjectType.SalesCreditNote:
                case SboObjectType.SalesReturn:
                case SboObjectType.SalesDelivery:
                case SboObjectType.oInventoryGenEntry:
                case SboObjectType.oItems:
                    break;

                default:
                    break;
            }

            // Reached by every object type that has no return inside the switch, so callers must
            // be ready for a FensanixException rather than an empty or null name.
            throw new FensanixException("LinesTableName is not defined for this object type");
        }

        /// <summary>
        /// Get status code of a production order
        /// </summary>
        /// <param name="docEntry"></param>
        /// <param name="dbCultureInfo"></param>
        /// <param name="dbTool"></param>
        /// <returns></returns>
        public static string GetStatusCodeProduction(int docEntry, CultureInfo dbCultureInfo, DbTool dbTool)
        {
            // Selects the one user field of OWOR for the row whose DocEntry equals docEntry. The
            // value is formatted with the dbCultureInfo argument rather than dbTool.CultureInfo. A
            // docEntry with no matching order gives an empty result set, not an error.
            var queryBuilder = dbTool.GetQueryBuilder();
            queryBuilder.Select.EscTableColumnNameWithAlias(SboTableNames.OWOR, "U_TORDENIA_QYSC", "U_TORDENIA_QYSC").CRLF
                        .From.EscTableName(SboTableNames.OWOR).CRLF
                        .Where.EscColumnName(SboColumnNames.DocEntry).Eq
                            .Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCultureInfo));

            // Debug.WriteLine is compiled only into DEBUG builds, so release builds do no logging
            // here.
            Debug.WriteLine($"{nameof(GetStatusCodeProduction)}: {queryBuilder}");

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the pick list type informaion like FullPalletPLTY and ItemPickPLTY from a picklist type code.
        /// </summary>
        /// <param name="pickListType">Picklist type string</param>
        /// <param name="dbTool">DB tool</param>
        /// <returns></returns>
        public static string GetPickListTypeInfo(string pickListType, DbTool dbTool)
        {
            var queryBuilder = dbTool.GetQueryBuilder();
            // Reads both pick list type columns of the @TORDENIA_PLTY row whose Code equals
            // pickListType. The aliases repeat the column names, so readers can look them up by
            // those names. A code with no row yields zero rows.
            queryBuilder.Select.EscTableColumnNameWithAlias("@TORDENIA_PLTY", "U_TORDENIA_FullPalletPLTY", "U_TORDENIA_FullPalletPLTY").Comma
                                .EscTableColumnNameWithAlias("@TORDENIA_PLTY", "U_TORDENIA_ItemPickPLTY", "U_TORDENIA_ItemPickPLTY").CRLF
                        .From.EscTableName("@TORDENIA_PLTY").CRLF
                        .Where.EscColumnName(SboColumnNames.Code).Eq
                            .Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListType, dbTool.CultureInfo));
            Debug.WriteLine($"Get pick list type info: {queryBuilder}");
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Selects two columns of CINF with no WHERE clause, so every row of that table is
        /// returned. The leading Comma after CRLF only places the comma at the start of the second
        /// select line.
        /// </summary>
        public static string GetSboCompanyInfo(DbTool dbTool)
        {
            var query = dbTool.GetQueryBuilder();
            query = query.Select.EscTableColumnName("CINF", "SPNEnabled").CRLF
                .Comma.EscTableColumnName("CINF", "LawsSet").CRLF
                .From.EscTableName("CINF").CRLF;
            return query.ToString();
        }

        #region ASN

        /// <summary>
        /// Returns open ASN lines (LineStatus "O") for one base document given by baseType and
        /// baseEntry. The same three-table shape is used by the other two ASN queries.
        /// </summary>
        public static string GetAsnInfo(string baseType, int baseEntry,
                                        int? userSign, DbTool dbTool)
        {
            var query = dbTool.GetQueryBuilder();
            // The inner join keeps only lines whose item appears in TORDENIA_OITM_MANAGED_BY_TORDENIA. The
            // left join keeps lines that have no transactional info row, and their batch and
            // best-before columns then come back empty.
            query.Append(GetAsnInfoSelectPart(dbTool))
                .From.EscTableName("TORDENIA_ASND").CRLF
                .InnerJoin.EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA").Append(query.WITH_NOLOCK)
                .On.EscTableColumnName("TORDENIA_ASND", Documents.ASN.ItemCode)
                .Eq.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", SboColumnNames.ItemCode).CRLF
                .LeftJoin.EscTableName("TORDENIA_ITRI")
                .On.EscTableColumnName("TORDENIA_ASND", "ItemTransactionalInfoKey").Eq
                .EscTableColumnName("TORDENIA_ITRI", ItriReader.InternalKey).CRLF
                .Where.EscColumnName(Documents.ASN.BaseType).Eq.Append(
                    SqlCommandHelper.FormatAndEscapeColumnValue(baseType,
                                                                dbTool.CultureInfo))
                .And.EscColumnName(Documents.ASN.BaseEntry).Eq.Append(
                    SqlCommandHelper.FormatAndEscapeColumnValue(
                        baseEntry, dbTool.CultureInfo))
                .And.EscColumnName(Documents.ASN.LineStatus).Eq.Append(
                        SqlCommandHelper.FormatAndEscapeColumnValue(
                            "O", dbTool.CultureInfo));

            // With userSign null, no user filter is added and the lines of all users come back.
            // With a value such as 7, AND TORDENIA_ASND.UserSign = 7 is added; here the column is
            // qualified with its table, unlike the other WHERE columns.
            if (userSign != null)
            {
                query.And.EscTableColumnName("TORDENIA_ASND", "UserSign").Eq.Append(
                    SqlCommandHelper.FormatAndEscapeColumnValue(
                        userSign, dbTool.CultureInfo));
            }

            // ORDER BY is appended only after the optional user filter. Adding it before the if
            // would put the AND after ORDER BY and produce invalid SQL. Sorting by master unit
            // key, then unit key, keeps the lines of one master unit next to each other.
            query.OrderBy.EscTableColumnName("TORDENIA_ASND", Documents.ASN.MasterLogUnitIdentKey)
                .Comma.EscTableColumnName("TORDENIA_ASND", Documents.ASN.LogUnitIdentKey);
            return query.ToString();
        }

        /// <summary>
        /// Select ASN filtered for PO and for the current user
        /// </summary>
        /// <param name="baseType"></param>
        /// <param name="cardCode"></param>
        /// <param name="usersign"></param>
        /// <param name="dbTool"></param>
        /// <returns></returns>
        public static string GetAsnInfoForAutoSelectPO(string baseType, string cardCode,
                                                       int usersign, DbTool dbTool)
        {
            // Uses the same joins and column list as GetAsnInfo, but filters by base type, user
            // and card code instead of base entry. It therefore returns open lines across every
            // base document of that type for one business partner and user. usersign is not
            // nullable here, so the user filter is always present.
            var query = dbTool.GetQueryBuilder();
            query.Append(GetAsnInfoSelectPart(dbTool))
                .From.EscTableName("TORDENIA_ASND").CRLF
                .InnerJoin.EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA").Append(query.WITH_NOLOCK)
                .On.EscTableColumnName("TORDENIA_ASND", Documents.ASN.ItemCode)
                .Eq.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", SboColumnNames.ItemCode).CRLF
                .LeftJoin.EscTableName("TORDENIA_ITRI")
                .On.EscTableColumnName("TORDENIA_ASND", "ItemTransactionalInfoKey").Eq
                .EscTableColumnName("TORDENIA_ITRI", ItriReader.InternalKey).CRLF
                .Where.EscColumnName(Documents.ASN.BaseType).Eq.Append(
                    SqlCommandHelper.FormatAndEscapeColumnValue(baseType, dbTool.CultureInfo))
                .And.EscTableColumnName("TORDENIA_ASND", "UserSign").Eq.Append(
                    SqlCommandHelper.FormatAndEscapeColumnValue(usersign, dbTool.CultureInfo))
                .And.EscTableColumnName("TORDENIA_ASND", Documents.ASN.CardCode).Eq.Append(
                    SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbTool.CultureInfo))
                .And.EscColumnName(Documents.ASN.LineStatus).Eq.Append(
                        SqlCommandHelper.FormatAndEscapeColumnValue("O", dbTool.CultureInfo))
                .OrderBy.EscTableColumnName("TORDENIA_ASND", Documents.ASN.MasterLogUnitIdentKey)
                .Comma.EscTableColumnName("TORDENIA_ASND", Documents.ASN.LogUnitIdentKey);
            return query.ToString();
        }

        /// <summary>
        /// Looks ASN lines up by their internal keys only. It has no LineStatus or user filter, so
        /// closed lines and lines of other users are returned as well. The helper's text for the
        /// whole asnKeys list is placed between the parentheses of the IN clause.
        /// </summary>
        public static string GetAsnInfo(List<int> asnKeys, DbTool dbTool)
        {
            var query = dbTool.GetQueryBuilder();
            query.Append(GetAsnInfoSelectPart(dbTool))
                .From.EscTableName("TORDENIA_ASND").CRLF
                .InnerJoin.EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA").Append(query.WITH_NOLOCK)
                .On.EscTableColumnName("TORDENIA_ASND", Documents.ASN.ItemCode)
                .Eq.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", SboColumnNames.ItemCode).CRLF
                .LeftJoin.EscTableName("TORDENIA_ITRI")
                .On.EscTableColumnName("TORDENIA_ASND", "ItemTransactionalInfoKey").Eq
                .EscTableColumnName("TORDENIA_ITRI", ItriReader.InternalKey).CRLF
                .Where.EscTableColumnName("TORDENIA_ASND", Documents.ASN.InternalKey)
                .In.AppendFormat("( {0} ) ", SqlCommandHelper.FormatAndEscapeColumnValue(asnKeys, dbTool.CultureInfo))
                .OrderBy.EscTableColumnName("TORDENIA_ASND", Documents.ASN.MasterLogUnitIdentKey)
                .Comma.EscTableColumnName("TORDENIA_ASND", Documents.ASN.LogUnitIdentKey);
            return query.ToString();
        }

        /// <summary>
        /// Shared column list for the ASN queries. It reads from TORDENIA_ITRI and
        /// TORDENIA_OITM_MANAGED_BY_TORDENIA, so every caller must join both tables under those exact names.
        /// </summary>
        public static string GetAsnInfoSelectPart(DbTool dbTool)
        {
            // Each helper call gets source table, column and alias. The three TORDENIA_ITRI
            // columns are aliased with the ASN names BatchNumber, InternalBatchNumber and
            // BestBeforeDate, so readers use one set of names whatever table a value comes from.
            // The list ends with CRLF, so the caller's FROM starts on a new line.
            var query = dbTool.GetQueryBuilder();
            query = query.Select.EscTableColumnName("TORDENIA_ASND", Documents.ASN.InternalKey).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.BaseEntry, Documents.ASN.BaseEntry)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.BaseLine, Documents.ASN.BaseLine)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.BaseType, Documents.ASN.BaseType)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.CardCode, Documents.ASN.CardCode)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.CardName, Documents.ASN.CardName)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.GroupBy, Documents.ASN.GroupBy)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.ItemCode, Documents.ASN.ItemCode)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", "ItemTransactionalInfoKey", "ItemTransactionalInfoKey")).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.LineStatus, Documents.ASN.LineStatus)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.LogisticCarrierCode, Documents.ASN.LogisticCarrierCode)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.LogUnitIdentKey, Documents.ASN.LogUnitIdentKey)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.MasterLogUnitIdentKey, Documents.ASN.MasterLogUnitIdentKey)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.MasterSSCC, Documents.ASN.MasterSSCC)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.Quantity, Documents.ASN.Quantity)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.QuantityPerUom, Documents.ASN.QuantityPerUom)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.QuantityUom2, Documents.ASN.QuantityUom2)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.ReasonCode, Documents.ASN.ReasonCode)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.ReasonFreeText, Documents.ASN.ReasonFreeText)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.SSCC, Documents.ASN.SSCC)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.StorLocCode, Documents.ASN.StorLocCode)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.UF1, Documents.ASN.UF1)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.UF2, Documents.ASN.UF2)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.UF3, Documents.ASN.UF3)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.Uom, Documents.ASN.Uom)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.Uom2, Documents.ASN.Uom2)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.Usage, Documents.ASN.Usage)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                         "TORDENIA_ITRI", ItriReader.BatchNumber,
                         Documents.ASN.BatchNumber)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                         "TORDENIA_ITRI", ItriReader.InternalBatchNumber,
                         Documents.ASN.InternalBatchNumber)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                         "TORDENIA_ITRI", ItriReader.BestBeforeDate,
                         Documents.ASN.BestBeforeDate)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.UnitPrice, Documents.ASN.UnitPrice)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.IsLogisticCarrier, Documents.ASN.IsLogisticCarrier)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_ASND", Documents.ASN.BeasItemVersion, Documents.ASN.BeasItemVersion)).Comma
                 .Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(
                     "TORDENIA_OITM_MANAGED_BY_TORDENIA", Item.U_TORDENIA_CSOR, Item.U_TORDENIA_CSOR))
                 .CRLF;

            // Returns only the SELECT part; on its own it is not a runnable statement until a
            // caller appends FROM and the joins.
            return query.ToString();
        }

        #endregion

        #region PL
        /// <summary>
        /// Returns each source location that movement log rows of type TORDENIA_PLHE record for the
        /// given pick lists, listed once. The list must not be empty.
        /// </summary>
        public static string GetPickedLocationsForPickLists(List<int> pickListDocEntries, DbTool dbTool)
        {
            // DISTINCT collapses repeated source locations, so a location picked from on several
            // pick lists appears once. BaseType is compared with the text "TORDENIA_PLHE" as a
            // quoted value, not as a table reference. For entries 10 and 11, the helper's text for
            // the list goes inside IN ( … ).
            var query = dbTool.GetQueryBuilder();
            query.Select.Distinct
                 .EscTableColumnName("TORDENIA_MVLI", MovementLog.SrcStorLocCode).From
                     .EscTableName("TORDENIA_MVLI").WithNoLock.CRLF
                 .Where.EscColumnName(MovementLog.BaseType).Eq.Append(
                     SqlCommandHelper.FormatAndEscapeColumnValue(
                         "TORDENIA_PLHE", dbTool.CultureInfo)).And
                 .EscTableColumnName("TORDENIA_MVLI",
                                     MovementLog.BaseEntry).In
                     .AppendFormat("( {0} ) ",
                                   SqlCommandHelper.FormatAndEscapeColumnValue(
                                       pickListDocEntries, dbTool.CultureInfo));
            return query.ToString();
        }

        #endregion

        #region Devices
        /// <summary>
        /// Returns each user code assigned to the device in TORDENIA_TCUS, matched on ParentCode
        /// equal to deviceID. DISTINCT removes duplicate assignment rows. An unknown device yields
        /// zero rows.
        /// </summary>
        public static string GetAllAssignedUserOfDevice(string deviceID, DbTool dbTool)
        {
            var query = dbTool.GetQueryBuilder();
            query.Select.Distinct
                .EscTableColumnName(SboTableNames.TORDENIA_TCUS, SboColumnNames.TordeniaUserCode).From
                .EscTableName(SboTableNames.TORDENIA_TCUS).CRLF
                .Where.EscColumnName(SboColumnNames.ParentCode).Eq.Append(
                              SqlCommandHelper.FormatAndEscapeColumnValue(
                                      deviceID, dbTool.CultureInfo));


            // Logs the query text in DEBUG builds only.
            Debug.WriteLine($"{nameof(GetAllAssignedUserOfDevice)}: {query}");
            return query.ToString();
        }
        #endregion

        #region force batch for PL

        /// <summary>
        /// Selects ForceBatch for one pick list line, but only where it equals "Y". A returned row
        /// therefore means the flag is set to "Y". No row means either another value or no such
        /// DocEntry/LineNum pair, so callers test for row presence.
        /// </summary>
        public static string GetQueryGetForceBatchPickListLine(int docEntry, int lineNum, DbTool dbTool)
        {

            var query = dbTool.GetQueryBuilder();
            query.Select.EscTableColumnName("TORDENIA_PLLI", Documents.PLLine.ForceBatch).From
                .EscTableName("TORDENIA_PLLI").Append(query.WITH_NOLOCK).CRLF
                .Where.EscColumnName(Documents.PLLine.ForceBatch).Eq.Append(
                                SqlCommandHelper.FormatAndEscapeColumnValue(
                                        "Y", dbTool.CultureInfo)).And
                .EscColumnName(SboColumnNames.DocEntry).Eq.Append(
                    SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo)).And
                .EscColumnName(SboColumnNames.LineNum).Eq.Append(
                    SqlCommandHelper.FormatAndEscapeColumnValue(lineNum, dbTool.CultureInfo));

            return query.ToString();
        }

        /// <summary>
        /// The last inserted LineNum can be an higher number
        /// </summary>
        /// <param name="docEntry"></param>
        /// <param name="originalLineNum"></param>
        /// <param name="dbTool"></param>
        /// <returns></returns>
        public static string GetActualPickListLineNum(int docEntry, int originalLineNum, DbTool dbTool)
        {
            // Finds the current LineNum of the line or lines whose OriginalPickListLineNum equals
            // originalLineNum within docEntry. The query has no ORDER BY or TOP, so every matching
            // line is returned in an order the database chooses.
            var query = dbTool.GetQueryBuilder();
            query.Select.EscTableColumnName("TORDENIA_PLLI", Documents.PLLine.LineNum).From
                .EscTableName("TORDENIA_PLLI").Append(query.WITH_NOLOCK).CRLF
                .Where.EscColumnName(SboColumnNames.DocEntry).Eq.Append(
                    SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo)).And
                .EscColumnName(Documents.PLLine.OriginalPickListLineNum).Eq
                .Append(SqlCommandHelper.FormatAndEscapeColumnValue(originalLineNum, dbTool.CultureInfo));

            return query.ToString();
        }
        #endregion

        #region Serial number methods

        /// <summary>
        /// Sets Status to "F" and clears both reservation columns on rows with Status "R" reserved
        /// for baseType and baseEntry. The WHERE tests the same columns that the SET clears, so
        /// running the statement a second time matches no rows.
        /// </summary>
        public static string ReleaseReservedSerialNumbers(DbTool dbTool, int userSign, string baseType, int baseEntry)
        {
            var query = dbTool.GetQueryBuilder();
            // The SET list is built first and the WHERE last, with the GetQueryUpdateBOClause call
            // between them, so anything it appends comes before the filter. Moving the WHERE above
            // that call would put those additions after the filter.
            query =
                query.Update.EscTableName("TORDENIA_SENU").Set.EscColumnName(
                           SerialNumberTransaction.Status).Eq.String_("F").Comma
                         .EscColumnName(SerialNumberTransaction.ReservationBaseType).Eq.NULL.Comma
                         .EscColumnName(SerialNumberTransaction.ReservationBaseEntry).Eq.NULL;

            // Add the fields for Business One
            GetQueryUpdateBOClause(userSign, dbTool.CultureInfo, query, true);

            // Add where to query
            query = query.Where.EscColumnName(SerialNumberTransaction.Status).Eq.String_("R")
                         .And.EscColumnName(SerialNumberTransaction.ReservationBaseType).Eq.String_(baseType).And
                         .EscColumnName(SerialNumberTransaction.ReservationBaseEntry).Eq.Append(baseEntry);
            // baseType goes through String_, while baseEntry is appended directly as an integer.
            return query.ToString();
        }

        /// <summary>
        /// Sets at most numberOfSerialNumbers rows reserved with Status "R" for the base document
        /// to Status "U" and InStock "Y". It also clears their reservation and writes LUID and
        /// ItriKey. The subquery chooses which serial numbers by pool SortingSequence, then pool
        /// CreateDateTime, then row InternalKey. For example, with five reserved rows and a count
        /// of 3, the first three in that order change and the other two keep Status "R". The outer
        /// WHERE repeats the reservation filter, so only rows of this reservation are updated.
        /// </summary>
        public static string TakeOnStockAndUnlinkSerialNumbers(CultureInfo dbCultureInfo, DbTool dbTool,
                                                               string baseType, int baseEntry, int? itri, int? luid, int numberOfSerialNumbers)
        {
            var query = dbTool.GetQueryBuilder();
            query =
                query.Update.EscTableName("TORDENIA_SENU").Set.EscColumnName(SerialNumberTransaction.Status).Eq.
                        String_("U").Comma.EscColumnName(SerialNumberTransaction.InStock).Eq.String_("Y").Comma
                        .EscColumnName(SerialNumberTransaction.ReservationBaseType).Eq.NULL.Comma
                        .EscColumnName(SerialNumberTransaction.ReservationBaseEntry).Eq.NULL;
            // A null luid writes NULL, so any existing LUID link is cleared rather than left in
            // place.
            if (luid != null)
            {
                query = query.Comma.EscColumnName(SerialNumberTransaction.LUID).Eq.Append(
                        SqlCommandHelper.FormatColumnValue(luid, dbCultureInfo));
            }
            else
            {
                query = query.Comma.EscColumnName(SerialNumberTransaction.LUID).Eq.NULL;
            }
            // Same rule for ItriKey: null clears the column, and a value replaces it.
            if (itri != null)
            {
                query = query.Comma.EscColumnName(SerialNumberTransaction.ItriKey).Eq.Append(
                        SqlCommandHelper.FormatColumnValue(itri, dbCultureInfo));
            }
            else
            {
                query = query.Comma.EscColumnName(SerialNumberTransaction.ItriKey).Eq.NULL;
            }

            // Add where to query
            query = query.Where.EscColumnName(SerialNumberTransaction.Status).Eq.String_("R").And
                         .EscColumnName(SerialNumberTransaction.ReservationBaseType).Eq.String_(baseType).And
                         .EscColumnName(SerialNumberTransaction.ReservationBaseEntry).Eq.Append(baseEntry).CRLF
                         .And.EscColumnName("SerialNumber").In.Append("(").SelectTop(numberOfSerialNumbers)
                         .EscColumnName("SerialNumber").From
                         .EscTableName("TORDENIA_SENU").InnerJoin.EscTableName("TORDENIA_SNPL").On
                         .EscTableColumnName("TORDENIA_SENU", "PoolCode").Eq
                         .EscTableColumnName("TORDENIA_SNPL", SerialNumberPoolType.Code).Where
                         .EscColumnName(SerialNumberTransaction.Status).Eq.String_("R").And
                         .EscColumnName(SerialNumberTransaction.ReservationBaseType).Eq.String_(baseType).And
                         .EscColumnName(SerialNumberTransaction.ReservationBaseEntry).Eq.Append(baseEntry)
                         .OrderBy.EscTableColumnName("TORDENIA_SNPL",
                                                     SerialNumberPoolType.SortingSequence)
                         .Comma.EscTableColumnName("TORDENIA_SNPL",
                                                     SerialNumberPoolType.CreateDateTime)
                         .Comma.EscTableColumnName("TORDENIA_SENU", SerialNumberTransaction.InternalKey)
                         .Append(")");

            return query.ToString();
        }

        /// <summary>
        /// With forCount true, it returns one row holding COUNT(*) as "Count". With forCount false,
        /// it returns SerialNumber and InternalKey per row. Both forms share the same WHERE, so the
        /// count equals the number of rows the list form returns for the same arguments.
        /// </summary>
        internal static string GetQueryGetReservedSerialNumbers(bool forCount, string poolCode, string itemCode,
                                                                string baseType, int baseEntry, CultureInfo dbCultureInfo, DbTool dbTool)
        {
            var query = dbTool.GetQueryBuilder();

            if (forCount)
            {
                // The alias is written literally in double quotes rather than through the
                // builder's escaping methods.
                query = query.Select.Append(" COUNT(*) AS \"Count\" ").CRLF;
            }
            else
            {
                query = query.Select.EscTableColumnName("TORDENIA_SENU", "SerialNumber")
                             .Comma.EscTableColumnName("TORDENIA_SENU", SerialNumberTransaction.InternalKey).CRLF;
            }

            query = query.From.EscTableName("TORDENIA_SENU").CRLF
                         .Where.EscColumnName(SerialNumberTransaction.Status).Eq.String_("R").And.CRLF
                         .EscColumnName(SerialNumberTransaction.ItemCode).Eq.String_(itemCode).And.CRLF
                         .EscTableColumnName("TORDENIA_SENU", SerialNumberTransaction.ReservationBaseType)
                         .Eq.String_(baseType).And.CRLF
                         .EscTableColumnName("TORDENIA_SENU", SerialNumberTransaction.ReservationBaseEntry).Eq
                         .Append(SqlCommandHelper.FormatColumnValue(baseEntry, dbCultureInfo));

            // string.IsNullOrEmpty treats null and "" alike, and either leaves out the pool filter
            // so rows from every pool are counted or listed.
            if (!string.IsNullOrEmpty(poolCode))
            {
                query = query.And.CRLF
                             .EscTableColumnName("TORDENIA_SENU", "PoolCode").Eq
                             .String_(poolCode);
            }

            return query.ToString();
        }
        /// <summary>
        /// Returns up to numberOfSerialNumbers serial numbers for itemCode. Rows must have Status
        /// "F" and InStock "N" and belong to a pool with DocStatus O. The optional pool filter
        /// follows the same null-or-empty rule as in GetQueryGetReservedSerialNumbers.
        /// </summary>
        internal static string GetQueryGetFreeSerialNumbers(int numberOfSerialNumbers, string poolCode, string itemCode, DbTool dbTool)
        {
            var query = dbTool.GetQueryBuilder();
            query = query.SelectTop(numberOfSerialNumbers)
                .EscTableColumnName("TORDENIA_SENU", "SerialNumber").CRLF
                .From.EscTableName("TORDENIA_SENU").CRLF
                .InnerJoin.EscTableName("TORDENIA_SNPL").On.EscTableColumnName("TORDENIA_SENU", "PoolCode")
                .Eq.EscTableColumnName("TORDENIA_SNPL", SerialNumberPoolType.Code).Where
                .EscTableColumnName("TORDENIA_SNPL", SerialNumberPoolType.DocStatus).Eq
                .Append('O').And.EscColumnName(SerialNumberTransaction.Status).Eq
                .String_("F").And.CRLF
                .EscColumnName(SerialNumberTransaction.InStock).Eq.String_("N").And.CRLF
                .EscTableColumnName("TORDENIA_SENU", SerialNumberTransaction.ItemCode).Eq.String_(itemCode);
            if (!string.IsNullOrEmpty(poolCode))
            {
                query = query.And.CRLF
                             .EscTableColumnName("TORDENIA_SENU", "PoolCode").Eq
                             .String_(poolCode);
            }
            // ORDER BY must come after the optional pool filter, so TOP takes rows by pool
            // SortingSequence. Only that one column is sorted, so the order of serial numbers
            // within a single pool is not fixed by the query.
            query = query.OrderBy.EscTableColumnName("TORDENIA_SNPL", SerialNumberPoolType.SortingSequence);
            return query.ToString();
        }
        #endregion
    }

    // Names of the tables and columns the queries above are built from.
    file static class Documents
    {
        /// <summary>
        /// Column names of TORDENIA_ASND, which double as the aliases the shared ASN select list
        /// returns. BatchNumber, InternalBatchNumber and BestBeforeDate are used only as aliases
        /// for TORDENIA_ITRI columns.
        /// </summary>
        public static class ASN
        {
            public const string BaseEntry = "BaseEntry";
            public const string BaseLine = "BaseLine";
            public const string BaseType = "BaseType";
            public const string BatchNumber = "BatchNumber";
            public const string BeasItemVersion = "BeasItemVersion";
            public const string BestBeforeDate = "BestBeforeDate";
            public const string CardCode = "CardCode";
            public const string CardName = "CardName";
            public const string GroupBy = "GroupBy";
            public const string InternalBatchNumber = "InternalBatchNumber";
            public const string InternalKey = "InternalKey";
            public const string IsLogisticCarrier = "IsLogisticCarrier";
            public const string ItemCode = "ItemCode";
            public const string LineStatus = "LineStatus";
            public const string LogUnitIdentKey = "LogUnitIdentKey";
            public const string LogisticCarrierCode = "LogisticCarrierCode";
            public const string MasterLogUnitIdentKey = "MasterLogUnitIdentKey";
            public const string MasterSSCC = "MasterSSCC";
            public const string Quantity = "Quantity";
            public const string QuantityPerUom = "QuantityPerUom";
            public const string QuantityUom2 = "QuantityUom2";
            public const string ReasonCode = "ReasonCode";
            public const string ReasonFreeText = "ReasonFreeText";
            public const string SSCC = "SSCC";
            public const string StorLocCode = "StorLocCode";
            public const string UF1 = "UF1";
            public const string UF2 = "UF2";
            public const string UF3 = "UF3";
            public const string UnitPrice = "UnitPrice";
            public const string Uom = "Uom";
            public const string Uom2 = "Uom2";
            public const string Usage = "Usage";
        }
        /// <summary>
        /// Columns of TORDENIA_PLLI used by the force-batch and line number lookups.
        /// </summary>
        public static class PLLine
        {
            public const string ForceBatch = "ForceBatch";
            public const string LineNum = "LineNum";
            public const string OriginalPickListLineNum = "OriginalPickListLineNum";
        }
    }
    /// <summary>
    /// Columns of TORDENIA_SENU used by the serial number updates and selects. The SerialNumber and
    /// PoolCode columns are written as literals in those queries instead.
    /// </summary>
    file static class SerialNumberTransaction
    {
        public const string InStock = "InStock";
        public const string InternalKey = "InternalKey";
        public const string ItemCode = "ItemCode";
        public const string ItriKey = "ItriKey";
        public const string LUID = "LUID";
        public const string ReservationBaseEntry = "ReservationBaseEntry";
        public const string ReservationBaseType = "ReservationBaseType";
        public const string Status = "Status";
    }
    /// <summary>
    /// Column names used across several tables. ItemCode is the join target in the managed-items
    /// table, Code filters the pick list type table, and ParentCode and TordeniaUserCode are read
    /// from TORDENIA_TCUS.
    /// </summary>
    file static class SboColumnNames
    {
        public const string Code = "Code";
        public const string DocEntry = "DocEntry";
        public const string ItemCode = "ItemCode";
        public const string LineNum = "LineNum";
        public const string ParentCode = "ParentCode";
        public const string TordeniaUserCode = "TordeniaUserCode";
    }
    /// <summary>
    /// Columns of TORDENIA_ITRI. InternalKey is the join target of
    /// TORDENIA_ASND.ItemTransactionalInfoKey.
    /// </summary>
    file static class ItriReader
    {
        public const string BatchNumber = "BatchNumber";
        public const string BestBeforeDate = "BestBeforeDate";
        public const string InternalBatchNumber = "InternalBatchNumber";
        public const string InternalKey = "InternalKey";
    }
    /// <summary>
    /// Columns of TORDENIA_MVLI read by the picked-locations query.
    /// </summary>
    file static class MovementLog
    {
        public const string BaseEntry = "BaseEntry";
        public const string BaseType = "BaseType";
        public const string SrcStorLocCode = "SrcStorLocCode";
    }
    /// <summary>
    /// The one column taken from TORDENIA_OITM_MANAGED_BY_TORDENIA as the last entry of the ASN
    /// select list.
    /// </summary>
    file static class Item
    {
        public const string U_TORDENIA_CSOR = "U_TORDENIA_CSOR";
    }
    /// <summary>
    /// Columns of TORDENIA_SNPL. Code is the join target of TORDENIA_SENU.PoolCode, DocStatus
    /// filters free serial numbers, and SortingSequence and CreateDateTime set the pick order.
    /// </summary>
    file static class SerialNumberPoolType
    {
        public const string Code = "Code";
        public const string CreateDateTime = "CreateDateTime";
        public const string DocStatus = "DocStatus";
        public const string SortingSequence = "SortingSequence";
    }
    /// <summary>
    /// Table names referenced through constants by the production order and device user queries.
    /// </summary>
    file static class SboTableNames
    {
        public const string OWOR = "OWOR";
        public const string TORDENIA_TCUS = "TORDENIA_TCUS";
    }
}
