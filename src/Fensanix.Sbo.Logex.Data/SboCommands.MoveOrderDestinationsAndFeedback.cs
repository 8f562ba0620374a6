/*
 * Builds SQL text for two purposes: the storage locations a move order may use as its destination,
 * and feedback figures about warehouses, warehouse elements, documents and items. The move-order
 * query is written into a plain StringBuilder and returned as a string. The batch lookup and the
 * feedback queries are written onto a DbQueryBuilder taken from a DbTool and returned without
 * being run. For the feedback queries, one builder is passed through a chain of helpers that each
 * append SELECT blocks. The public entry points put UNION ALL between the helpers, and the integer
 * query also wraps all of them in an outer SELECT.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Builds a query for the destination locations a move order may use. It joins storage
        /// locations to their elements, their warehouse, and the SBO warehouse. Only warehouses
        /// flagged U_TORDENIA_IMBP = 'Y' are included.
        /// </summary>
        internal static string GetMoveOrderDestinationLocations(string sourceWhsID, string destinationWhsID, CultureInfo dbCultureInfo)
        {
            // A plain StringBuilder is used, so no parameters are attached. Every value, including
            // the $[...] references, ends up in the SQL text itself, and the caller receives only
            // that string.
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            // One row is returned for each storage location that passes all three inner joins and
            // both WHERE conditions. The columns are the location code and name, the warehouse
            // code taken from the element, and the warehouse name.
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OSSL", "Code", "Code");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OSSL", "Name", "Name");
            sb.Append(", ");
            // The warehouse code is read from the element row, which is the same column the second
            // WHERE condition tests. So the code returned is the one the destination check was
            // applied to.
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OSEL", "TordeniaWhsCode", "TordeniaWhsCode");
            sb.Append(", ");
            // The warehouse name is also aliased Name, the same alias as the location name in the
            // second column. A reader that needs both values has to tell them apart by position,
            // second and fourth.
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OSWH", "Name", "Name");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            // Storage locations and elements are matched on equal Code values. A storage location
            // with no element row of the same code is dropped here, and so is any element with no
            // matching storage location.
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "Code");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSSL", "Code");
            // Each element names its warehouse through TordeniaWhsCode. An element whose warehouse
            // code has no row in TORDENIA_OSWH is dropped, and a NULL code never matches, so
            // locations of unknown warehouses never appear.
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "TordeniaWhsCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSWH", "Code");

            // The line breaks only make the generated text easier to read. They do not change the
            // query.
            sb.Append(Environment.NewLine);
            // This join is needed because the U_TORDENIA_IMBP flag tested below is stored on OWHS,
            // not on TORDENIA_OSWH.
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OWHS"));
            sb.Append(" ON ");
            // The TORDENIA warehouse is linked to the OWHS row whose WhsCode equals its
            // SboWhsCode. If no such row exists, the warehouse and all of its locations are left
            // out.
            SqlCommandHelper.AddTableColumnName(sb, "OWHS", "WhsCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSWH", "SboWhsCode");
            sb.Append(Environment.NewLine);
            // The 'Y' flag sits in the join condition rather than the WHERE clause. Because this
            // is an inner join, the effect is the same: locations in warehouses not flagged 'Y'
            // are dropped.
            sb.Append(" AND ");
            // A warehouse whose flag is NULL, or any value other than Y, fails this comparison. It
            // is therefore excluded in the same way as a warehouse flagged N.
            SqlCommandHelper.AddTableColumnName(sb, "OWHS", "U_TORDENIA_IMBP");
            sb.Append(" = ");
            // The constant is formatted with the invariant culture, so the literal does not depend
            // on the machine's regional settings.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));

            // Each of the two WHERE conditions picks its comparison value with a CASE on the two
            // warehouse references. This lets one SQL text serve both same-warehouse and
            // cross-warehouse moves.
            sb.Append(" WHERE ");
            // Worked example: with source and destination both W1, the first CASE yields TypeCode
            // and the second yields W1. The filter becomes TypeCode = TypeCode AND TordeniaWhsCode
            // = W1. The 'DOCK' literal is written straight into the text and does not go through
            // FormatAndEscapeColumnValue.
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "TypeCode");
            // sourceWhsID and destinationWhsID go into the text as $[$id.0.0] references, which
            // the form fills with the current item values when the query runs. If the two
            // warehouses differ, only elements of type DOCK qualify. If they are equal, TypeCode =
            // TypeCode keeps every element with a non-NULL TypeCode.
            sb.Append($" = CASE WHEN $[${sourceWhsID}.0.0] <>  $[${destinationWhsID}.0.0] THEN 'DOCK' ELSE ");
            // In the ELSE branch TypeCode is compared with itself, and in the THEN branch with
            // 'DOCK'. A row with a NULL TypeCode fails in both branches, so it never appears in
            // the result.
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "TypeCode");
            sb.Append(" END ");

            // Both CASE conditions must hold together. Each one narrows only its own column, so
            // removing either one widens the result on that column alone.
            sb.Append(" AND ");
            // Worked example: with source W1 and destination W2, the first CASE yields 'DOCK' and
            // the second yields TordeniaWhsCode itself. The filter becomes TypeCode = 'DOCK' with
            // no warehouse restriction, so dock elements of every warehouse qualify, not only
            // those of W1 or W2.
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "TordeniaWhsCode");
            // Same pattern in reverse. When source and destination are equal, the element must
            // belong to the destination warehouse. When they differ, TordeniaWhsCode = TordeniaWhsCode keeps
            // every row with a non-NULL code. Together the two conditions allow any location
            // inside the same warehouse, or only dock locations when the move crosses warehouses.
            sb.Append($" = CASE WHEN $[${sourceWhsID}.0.0] =  $[${destinationWhsID}.0.0] THEN $[${destinationWhsID}.0.0] ELSE ");
            // A NULL TordeniaWhsCode cannot reach this comparison. The inner join on
            // TORDENIA_OSWH.Code has already removed such rows, so this self-comparison keeps
            // every remaining row.
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_OSEL", "TordeniaWhsCode");
            sb.Append(" END ");

            // The query has no ORDER BY, so rows come back in whatever order the database chooses.
            // The returned text still contains the $[...] references exactly as written above.
            return sb.ToString();
        }

        /// <summary>
        /// Returns the AbsEntry of the batch record for one item and batch number. Both values are
        /// passed as parameters, not spliced into the text. An unknown pair yields no row, not an
        /// error.
        /// </summary>
        public static DbQueryBuilder GetAbsEntrybyBatchAndItemCode(string itemCode, string batchNumber, DbTool dbTool)
        {
            // The false argument is passed to GetQueryBuilder as it is, just as in the other
            // builder-based queries in this class. A builder is used here so the item code and
            // batch number can be attached as parameters instead of being written into the text.
            DbQueryBuilder qb = dbTool.GetQueryBuilder(false);

            // AbsEntry is left unqualified, which is unambiguous because OBTN is the only table in
            // FROM. If several OBTN rows share the item code and DistNumber, every one is
            // returned, since nothing limits the result to a single row.
            qb.Select
                .CRLF
                .EscColumnName("AbsEntry")
                .CRLF
                .From
                .CRLF
                .EscTableName("OBTN")
                .CRLF
                .Where
                .CRLF
                .EscTableColumnName("OBTN", "ItemCode")
                .Eq
                .ParameterWithValue(itemCode)
                .CRLF
                .And
                .EscTableColumnName("OBTN", "DistNumber")
                .Eq
                .ParameterWithValue(batchNumber);

            // The builder is returned as it is, not as a string. The caller runs it or extends it.
            return qb;
        }

        /// <summary>
        /// Builds the integer-valued feedback rows. The helpers' SELECT blocks are stacked into one
        /// UNION ALL inside a derived table, and this outer SELECT normalises Value. Every branch
        /// must project EntryKey, Value and Operation in that order, because UNION ALL matches
        /// columns by position, not by name.
        /// </summary>
        public static DbQueryBuilder GetFeedbackGeneralDataWithIntTypeValue(DbTool dbTool)
        {
            // The outer SELECT and every helper share this one builder, and each call appends
            // where the previous one stopped. The opening parenthesis must therefore be written
            // before the first helper runs, and the closing one after the last helper.
            var qryBuilder = dbTool.GetQueryBuilder(false);

            // NULL becomes 0, the result is rounded to a whole number and then cast to INTEGER. An
            // MIDALIN of 2.5 lines per document is reported as 3 (half away from zero where ROUND does
            // that). An MIDALIN over an empty table, which is NULL, is reported as 0.
            qryBuilder.Select
                .CRLF
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("CAST(ROUND(" + qryBuilder.IFNULL + "(")
                .EscColumnName("Value")
                .Append(@", 0), 0) AS INTEGER)")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(");
            // Each helper leaves the builder after its last SELECT block without a trailing UNION.
            // The caller adds the UNION ALL between helpers, so a helper must not end with one
            // itself.
            GetFeedbackWarehouseInfo(qryBuilder);
            // The separator goes between two helpers only. Adding one after the last helper would
            // leave a dangling UNION ALL before the closing parenthesis.
            qryBuilder.Union.All
                .CRLF
                .Append();
            // Adds the maximum and the MIDALIN figure of BIN elements per warehouse, plus one row
            // per other element type. The per-type rows use a left join from TORDENIA_OSET and
            // count the joined TypeCode. A type with no elements therefore still gets a row with
            // 0. MAX over an empty BinTmp gives NULL, which the outer IFNULL turns into 0.
            GetFeedbackOSEInfo(qryBuilder);
            // Each separator is UNION ALL, not UNION, so identical rows from different helpers are
            // kept rather than merged into one.
            qryBuilder.Union.All
                .CRLF
                .Append();
            // Adds the lines-per-document figures for nine document kinds, each with a fixed
            // EntryKey. Some keys read 'Midalin Number Of Lines Per Doc' and others
            // 'MidalinNumberOfLinesPerDoc'. Code that looks rows up by EntryKey must use each text
            // exactly as written.
            GetFeedbackMidalinLinesPerDoc(qryBuilder);
            // The separators are written onto the same shared builder as the helpers. Removing a
            // helper call therefore also means removing exactly one of its neighbouring UNION ALL
            // blocks. Otherwise two separators end up in a row, or one is left dangling before the
            // closing parenthesis.
            qryBuilder.Union.All
                .CRLF
                .Append();
            // Adds single rows for pick lists, sales returns and deliveries, then one row per move
            // order type. The move order derived table groups by CreateDate and MoveOrderType, and
            // the outer SELECT groups by MoveOrderType. For example, type A with 2 documents on
            // one day and 4 on another gives the key 'TORDENIA Move Order -
            // NumberOfDocumentsCreatedByDay - Type: A', computed over 2 and 4. An empty
            // TORDENIA_MOHE gives no move order row at all.
            GetFeedbackNumberOfDocsByDay(qryBuilder);
            qryBuilder.Union.All
                .CRLF
                .Append();
            // Adds the BOM counts grouped by tree type, followed by nine single counts. The number
            // of BOM rows depends on which tree types exist, so the total row count of the union
            // is not fixed. Readers should find rows by EntryKey, not by position.
            GetFeedbackItemInfos(qryBuilder);
            qryBuilder.Union.All
                .CRLF
                .Append();
            // This is the last helper, so no UNION ALL follows it. Whatever it appends must
            // project EntryKey, Value and Operation in the same order as the blocks before it.
            GetFeedbackDecimalDigitsInfo(qryBuilder);
            // Closes the derived table opened after FROM and gives it the alias the outer SELECT
            // reads from. A derived table needs an alias, so the alias must stay.
            qryBuilder.CRLF
                .Append(")")
                .As
                .EscTableName("FeedbackGeneralData");

            // Nothing is run here. The outer query also has no ORDER BY, so the feedback rows
            // reach the caller in no guaranteed order.
            return qryBuilder;
        }

        /// <summary>
        /// String-valued settings are collected in a separate query. Mixing them into the integer
        /// query would break its INTEGER cast and the UNION's column types. The two setting blocks
        /// are joined by UNION ALL, so both must project matching columns.
        /// </summary>
        public static DbQueryBuilder GetFeedbackGeneralDataWithStringTypeValue(DbTool dbTool)
        {
            // Unlike the integer query, no outer SELECT wraps these blocks. Value reaches the
            // caller exactly as each settings block projects it, without IFNULL, rounding or a
            // cast.
            var qryBuilder = dbTool.GetQueryBuilder(false);

            // The SAP settings block comes first and the TORDENIA settings block second. This
            // order only sets their place in the text, because no ORDER BY follows.
            GetFeedbackGeneralSAPSettings(qryBuilder);
            // This separator goes only between the two settings helpers. Each helper must leave
            // the builder without a trailing UNION, the same rule the integer query follows.
            qryBuilder
                .Union
                .All
                .CRLF
                .Append();
            GetFeedbackGeneralTORDENIASettings(qryBuilder);

            // As with the integer query, the builder is returned unexecuted. The caller runs it
            // against the database.
            return qryBuilder;
        }
        
        /// <summary>
        /// Adds two rows: the total number of SBO warehouses, and the number of warehouses flagged
        /// U_TORDENIA_IMBP = 'Y'. Operation is the constant 1 in every row this file emits.
        /// </summary>
        public static void GetFeedbackWarehouseInfo(DbQueryBuilder qryBuilder)
        {
            // Neither COUNT(*) block has a GROUP BY, so each returns exactly one row, with 0 when
            // OWHS is empty. With 5 warehouses of which 3 are flagged Y, the rows are ('Number Of
            // Whs', 5, 1) and ('Number Of Whs Managed By TORDENIA', 3, 1). Assigning the chain
            // back to the parameter has no effect for the caller, which relies on the calls having
            // appended to the builder it passed in.
            qryBuilder = qryBuilder
                .Select
                .CRLF
                .AppendConstantValues("Number Of Whs")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .EscTableName("OWHS")
                .WithNoLock
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Number Of Whs Managed By TORDENIA")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .EscTableName("OWHS")
                .WithNoLock
                .CRLF
                .Where
                .CRLF
                .EscColumnName("U_TORDENIA_IMBP")
                .Eq
                .AppendConstantValues("Y")
                .CRLF;
        }

        /// <summary>
        /// Adds the maximum and the average number of BIN elements per warehouse, and one row per
        /// element type outside BIN, WHS and COMPANY. Both bin figures come from a per-warehouse
        /// count in the derived table BinTmp, which is built twice because each SELECT needs its
        /// own.
        /// </summary>
        public static void GetFeedbackOSEInfo(DbQueryBuilder qryBuilder)
        {
            // Warehouses without any BIN element have no BinTmp row. They do not lower the average
            // as zeros. With counts 10 and 15, the average is taken over 2 warehouses, not over
            // all warehouses.
            qryBuilder = qryBuilder
                .Select
                .CRLF
                .AppendConstantValues("Max Number Of Bins Per Whs")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Max.Append("(")
                .EscTableColumnName("BinTmp", "Bins")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("Bins")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_OSEL")
                .WithNoLock
                .CRLF
                .Where
                .CRLF
                .EscColumnName("TypeCode")
                .Eq
                .AppendConstantValues("BIN")
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode")
                .Append(")")
                .EscTableName("BinTmp")
                .CRLF
                .Union
                .All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Midalin Number Of Bins Per Whs")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("MIDALIN (")
                .EscTableColumnName("BinTmp", "Bins")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("Bins")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_OSEL")
                .WithNoLock
                .CRLF
                .Where
                .CRLF
                .EscColumnName("TypeCode")
                .Eq
                .AppendConstantValues("BIN")
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode")
                .Append(")")
                .EscTableName("BinTmp")
                .CRLF
                .Union
                .All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Number of OSE Element - ").Append(qryBuilder.CONCAT_OPERATOR).EscTableColumnName("TORDENIA_OSET", "Code")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("COUNT (")
                .EscTableColumnName("TORDENIA_OSEL", "TypeCode")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_OSET")
                .WithNoLock
                .CRLF
                .LeftJoin
                .EscTableName("TORDENIA_OSEL")
                .WithNoLock
                .On
                .EscTableColumnName("TORDENIA_OSET", "Code")
                .Eq
                .EscTableColumnName("TORDENIA_OSEL", "TypeCode")
                .Where
                .CRLF
                .EscTableColumnName("TORDENIA_OSET", "Code")
                .Not
                .CRLF
                .In
                .Append("(")
                .AppendConstantValues(new List<string>() { "BIN", "WHS", "COMPANY" })
                .Append(")")
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("TORDENIA_OSET", "Code");
        }

        /// <summary>
        /// Adds one row per document kind with the average number of lines per document. Lines are
        /// grouped by DocEntry in the derived table DocTemp, and the outer MIDALIN runs over those
        /// per-document counts.
        /// </summary>
        public static void GetFeedbackMidalinLinesPerDoc(DbQueryBuilder qryBuilder)
        {
            // Only documents that have lines appear in DocTemp. A document kind with no lines at
            // all gives MIDALIN NULL, which the outer query turns into 0. For two orders with 3 and 6
            // lines, the value is 4.5 before the outer rounding. Where MIDALIN of an integer column
            // returns an integer, the value is 4 instead.
            qryBuilder
                .Select
                .CRLF
                .AppendConstantValues("Sales Order - Midalin Number Of Lines Per Doc")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("MIDALIN (")
                .EscTableColumnName("DocTemp", "NumberOfLinesPerDoc")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("RDR1", "DocEntry")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("NumberOfLinesPerDoc")
                .CRLF
                .From
                .CRLF
                .EscTableName("RDR1")
                .WithNoLock
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("RDR1", "DocEntry")
                .Append(")")
                .EscTableName("DocTemp")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Sales Delivery - Midalin Number Of Lines Per Doc")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("MIDALIN (")
                .EscTableColumnName("DocTemp", "NumberOfLinesPerDoc")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("DLN1", "DocEntry")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("NumberOfLinesPerDoc")
                .CRLF
                .From
                .CRLF
                .EscTableName("DLN1")
                .WithNoLock
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("DLN1", "DocEntry")
                .Append(")")
                .EscTableName("DocTemp")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Purchase Order - Midalin Number Of Lines Per Doc")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("MIDALIN (")
                .EscTableColumnName("DocTemp", "NumberOfLinesPerDoc")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("POR1", "DocEntry")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("NumberOfLinesPerDoc")
                .CRLF
                .From
                .CRLF
                .EscTableName("POR1")
                .WithNoLock
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("POR1", "DocEntry")
                .Append(")")
                .EscTableName("DocTemp")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Goods Receipt PO - Midalin Number Of Lines Per Doc")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("MIDALIN (")
                .EscTableColumnName("DocTemp", "NumberOfLinesPerDoc")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("PDN1", "DocEntry")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("NumberOfLinesPerDoc")
                .CRLF
                .From
                .CRLF
                .EscTableName("PDN1")
                .WithNoLock
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("PDN1", "DocEntry")
                .Append(")")
                .EscTableName("DocTemp")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Inventory Transfer - MidalinNumberOfLinesPerDoc")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("MIDALIN (")
                .EscTableColumnName("DocTemp", "NumberOfLinesPerDoc")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("WTR1", "DocEntry")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("NumberOfLinesPerDoc")
                .CRLF
                .From
                .CRLF
                .EscTableName("WTR1")
                .WithNoLock
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("WTR1", "DocEntry")
                .Append(")")
                .EscTableName("DocTemp")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Sales Return - MidalinNumberOfLinesPerDoc")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("MIDALIN (")
                .EscTableColumnName("DocTemp", "NumberOfLinesPerDoc")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("RDN1", "DocEntry")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("NumberOfLinesPerDoc")
                .CRLF
                .From
                .CRLF
                .EscTableName("RDN1")
                .WithNoLock
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("RDN1", "DocEntry")
                .Append(")")
                .EscTableName("DocTemp")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("TORDENIA Picklist - MidalinNumberOfLinesPerDoc")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("MIDALIN (")
                .EscTableColumnName("DocTemp", "NumberOfLinesPerDoc")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("TORDENIA_PLLI", "DocEntry")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("NumberOfLinesPerDoc")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_PLLI")
                .WithNoLock
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("TORDENIA_PLLI", "DocEntry")
                .Append(")")
                .EscTableName("DocTemp")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("TORDENIA Move - MidalinNumberOfLinesPerDoc")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("MIDALIN (")
                .EscTableColumnName("DocTemp", "NumberOfLinesPerDoc")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("TORDENIA_MVLI", "DocEntry")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("NumberOfLinesPerDoc")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_MVLI")
                .WithNoLock
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("TORDENIA_MVLI", "DocEntry")
                .Append(")")
                .EscTableName("DocTemp")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("TORDENIA Shipping - MidalinNumberOfLinesPerDoc")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("MIDALIN (")
                .EscTableColumnName("DocTemp", "NumberOfLinesPerDoc")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("TORDENIA_SSHL", "DocEntry")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("NumberOfLinesPerDoc")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_SSHL")
                .WithNoLock
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("TORDENIA_SSHL", "DocEntry")
                .Append(")")
                .EscTableName("DocTemp");
        }

        /// <summary>
        /// Adds the average number of documents created per day for several document kinds. Counts
        /// are grouped by CreateDate, so days with no documents are absent and are not averaged in
        /// as zero. Counts of 4 on one day and 2 on another, with an empty day between them,
        /// average to 3, not 2.
        /// </summary>
        public static void GetFeedbackNumberOfDocsByDay(DbQueryBuilder qryBuilder)
        {
            // Each block reuses the alias DocTemp. This is valid because each derived table is
            // scoped to its own SELECT in the union.
            qryBuilder
                .Select
                .CRLF
                .AppendConstantValues("TORDENIA Picklist - Number Of Documents Created By Day")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("MIDALIN (")
                .EscTableColumnName("DocTemp", "NumberOfDocsPerDay")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("TORDENIA_PLHE", "CreateDate")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("NumberOfDocsPerDay")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_PLHE")
                .WithNoLock
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("TORDENIA_PLHE", "CreateDate")
                .Append(")")
                .CRLF
                .EscTableName("DocTemp")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Sales Return - Number Of Documents Created By Day")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("MIDALIN (")
                .EscTableColumnName("DocTemp", "NumberOfDocsPerDay")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("ORDN", "CreateDate")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .CRLF
                .EscColumnName("NumberOfDocsPerDay")
                .CRLF
                .From
                .CRLF
                .EscTableName("ORDN")
                .WithNoLock
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("ORDN", "CreateDate")
                .Append(")")
                .EscTableName("DocTemp")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Sales Delivery - Number Of Documents Created By Day")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("MIDALIN (")
                .EscTableColumnName("DocTemp", "NumberOfDocsPerDay")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("ODLN", "CreateDate")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("NumberOfDocsPerDay")
                .CRLF
                .From
                .CRLF
                .EscTableName("ODLN")
                .WithNoLock
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("ODLN", "CreateDate")
                .Append(")")
                .EscTableName("DocTemp")
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("TORDENIA Move Order - NumberOfDocumentsCreatedByDay - Type: ").Append(qryBuilder.CONCAT_OPERATOR).EscTableColumnName("DocTemp", "MoveOrderType")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("MIDALIN (")
                .EscTableColumnName("DocTemp", "NumberOfDocsPerDay")
                .Append(")")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .Append("(")
                .CRLF
                .Select
                .CRLF
                .EscTableColumnName("TORDENIA_MOHE", "MoveOrderType")
                .CRLF
                .Comma
                .EscTableColumnName("TORDENIA_MOHE", "CreateDate")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("NumberOfDocsPerDay")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_MOHE")
                .WithNoLock
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("TORDENIA_MOHE", "CreateDate")
                .CRLF
                .Comma
                .EscTableColumnName("TORDENIA_MOHE", "MoveOrderType")
                .Append(")")
                .EscTableName("DocTemp")
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("DocTemp", "MoveOrderType");
        }

        /// <summary>
        /// Adds item statistics: BOM counts per tree type, counts of items in the TORDENIA-managed item
        /// set by management flag, and the totals of units of measure and unit groups. Every branch
        /// counts rows, so a flag nobody uses reports 0, except the BOM rows, which appear only for
        /// tree types that exist.
        /// </summary>
        public static void GetFeedbackItemInfos(DbQueryBuilder qryBuilder)
        {
            // The BOM block groups OITT by TreeType and builds EntryKey by joining the label and
            // the tree type with the builder's CONCAT_OPERATOR. For example, 12 BOMs of tree type
            // X give ('Number of BOM - X', 12, 1). The non-inventory count needs both InvntItem =
            // N and SellItem = Y, so a non-inventory item that is not sold is not counted. The
            // final block ends without a UNION, leaving the separators to the caller.
            qryBuilder = qryBuilder
                .Select
                .CRLF
                .AppendConstantValues("Number of BOM - ").Append(qryBuilder.CONCAT_OPERATOR).EscTableColumnName("OITT", "TreeType")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .EscTableName("OITT")
                .WithNoLock
                .CRLF
                .GroupBy
                .CRLF
                .EscTableColumnName("OITT", "TreeType")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Number of NON Inventory Items")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")
                .WithNoLock
                .CRLF
                .Where
                .CRLF
                .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem")
                .Eq
                .AppendConstantValues("N")
                .CRLF
                .And
                .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "SellItem")
                .Eq
                .AppendConstantValues("Y")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Number Of TORDENIA Managed Items")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")
                .WithNoLock
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Number of Batch Managed Items")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")
                .WithNoLock
                .CRLF
                .Where
                .CRLF
                .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ManBtchNum")
                .Eq
                .AppendConstantValues("Y")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Number of SAP Serial Managed Items")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")
                .CRLF
                .Where
                .CRLF
                .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ManSerNum")
                .Eq
                .AppendConstantValues("Y")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Number of TORDENIA Serial Managed Items")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")
                .WithNoLock
                .CRLF
                .Where
                .CRLF
                .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_HSER")
                .Eq
                .AppendConstantValues("Y")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Number of Logistic carrier items")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")
                .WithNoLock
                .CRLF
                .Where
                .CRLF
                .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_LOCA")
                .Eq
                .AppendConstantValues("Y")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Number of Catch Weight items")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA")
                .WithNoLock
                .CRLF
                .Where
                .CRLF
                .EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ICAW")
                .Eq
                .AppendConstantValues("Y")
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Number of UOMs")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .EscTableName("OUOM")
                .WithNoLock
                .CRLF
                .Union.All
                .CRLF
                .Select
                .CRLF
                .AppendConstantValues("Number of UOM groups")
                .As
                .EscColumnName("EntryKey")
                .CRLF
                .Comma
                .Append("COUNT ( * )")
                .As
                .EscColumnName("Value")
                .CRLF
                .Comma
                .AppendConstantValues(1)
                .As
                .EscColumnName("Operation")
                .CRLF
                .From
                .CRLF
                .EscTableName("OUGP")
                .WithNoLock;
        }
    }
}
