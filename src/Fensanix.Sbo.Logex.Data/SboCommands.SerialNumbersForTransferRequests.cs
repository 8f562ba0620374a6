/*
 * Builds SQL query text for serial-number, branch, sequence and warehouse lookups, without running
 * any of it. Each method gets a new DbQueryBuilder from the DbTool it is passed, appends clauses
 * in order and returns qb.ToString(). Names go through SqlCommandHelper's escape methods, and
 * literal values through FormatAndEscapeColumnValue with the tool's CultureInfo. The first two
 * serial queries share one join chain (OITL, ITL1, OSRN, OSRQ, WTQ1). The first and third share a
 * derived list of serials taken from open TORDENIA_ASND lines. The file-local Consts class
 * supplies some of the table and column names these joins use.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// This class contains the general static SQL commands using in the SBO DI API and 
    /// DB addon.
    /// </summary>
    public static partial class SboCommands
	{       
        /// <summary>
        /// Creates the Get SAP serial number from stock in warehouse not managed by Fensanix for warehouse transfer request query.
        /// </summary>
        /// <param name="serialNumbers">The serial numbers.</param>
        /// <param name="itemCode">The item code.</param>
        /// <param name="ignoreSerialNumbers">The ignore serial numbers.</param>
        /// <param name="docEntry">The document entry of the warehouse transfer request.</param>
        /// <param name="lineNum">The line number of the concrete row.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>
        /// The retrieved query.
        /// </returns>
        public static string GetSAPSerialNumbersFromStockInWhsNotManagedByTordeniaForWhsTransferRequest(Collection<string> serialNumbers,
                             string itemCode, List<string> ignoreSerialNumbers, int docEntry, int lineNum, DbTool dbTool)
        {
            // Each call gets its own builder, so dialect details such as the qb.IFNULL function
            // name used further down come from that builder.
            DbQueryBuilder qb = dbTool.GetQueryBuilder();

            // Each result row carries the OSRN key, item and serial text, plus the SerialNumber
            // from the ASN derived table joined below; that last column is null when the serial is
            // not on an open ASN line.
            qb.Append("SELECT ",
                        SqlCommandHelper.EscapeTableColumnName("OSRN", "AbsEntry"), ", ",
                        SqlCommandHelper.EscapeTableColumnName("OSRN", "ItemCode"), ", ",
                        SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"), ", ",
                        SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "SerialNumber"));
            // The log header drives the query; its LocCode is what ties a movement to the
            // request's source warehouse in the WTQ1 join.
            qb.Append("\r\n  FROM ", SqlCommandHelper.EscapeTableName(Consts.Tables.OITL));
            // Each log header fans out into its ITL1 lines, and their Quantity values are what the
            // HAVING clause sums.
            qb.Append("\r\n INNER JOIN ", SqlCommandHelper.EscapeTableName(Consts.Tables.ITL1), " ON ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.OITL, Consts.OITL.LogEntry), " = ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.ITL1, Consts.ITL1.LogEntry));
            // The serial row must match the log line on both MdAbsEntry and SysNumber.
            qb.Append("\r\n INNER JOIN ", SqlCommandHelper.EscapeTableName(Consts.Tables.OSRN), " ON ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.OSRN, Consts.OSRN.AbsEntry), " = ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.ITL1, "MdAbsEntry"), " AND ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.OSRN, Consts.OSRN.SysNumber), " = ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.ITL1, Consts.ITL1.SysNumber));

			// OSRQ rows are matched by item and SysNumber; together with the later filter
			// OSRQ.Quantity > 0, only serials with a positive OSRQ row are kept.
			qb.Append("\r\n INNER JOIN ", SqlCommandHelper.EscapeTableName(Consts.Tables.OSRQ), " ON ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.OSRQ, Consts.OSRQ.ItemCode), " = ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.OSRN, Consts.OSRN.ItemCode), " AND ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.OSRQ, Consts.OSRQ.SysNumber),
                " = ", SqlCommandHelper.EscapeTableColumnName(Consts.Tables.OSRN, Consts.OSRN.SysNumber));

            //WhsTranferRequest join
            qb.Append("\r\n INNER JOIN ", SqlCommandHelper.EscapeTableName("WTQ1"), " ON ",
                SqlCommandHelper.EscapeTableColumnName("WTQ1", "FromWhsCod"), " = ",
                SqlCommandHelper.EscapeTableColumnName("OITL", "LocCode"), " AND ",
                SqlCommandHelper.EscapeTableColumnName("WTQ1", "DocEntry"),
                " = ", SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo), " AND ",
                SqlCommandHelper.EscapeTableColumnName("WTQ1", "LineNum"),
                " = ", SqlCommandHelper.FormatAndEscapeColumnValue(lineNum, dbTool.CultureInfo));

            // A left join keeps serials that have no link to an open ASN line; for those rows the
            // selected TORDENIA_SENU.SerialNumber is null.
            qb.Append(" LEFT JOIN ( ");

            // DISTINCT lists each serial text once. Without it, a serial linked to several ASN
            // lines would repeat every matching outer log row and inflate the HAVING sum.
            qb.Append("\r\n " +
                         "\r\n  SELECT DISTINCT ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "SerialNumber"));
            qb.Append("\r\n  FROM ", SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));
            qb.Append("\r\n INNER JOIN ", SqlCommandHelper.EscapeTableName("TORDENIA_SELD"), " ON ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", "SerialKey"), " = ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "InternalKey"));
            // BaseType on TORDENIA_SELD is compared with the table name 'TORDENIA_ASND', so only serial
            // links whose base document is an ASN line take part.
            qb.Append("\r\n INNER JOIN ", SqlCommandHelper.EscapeTableName("TORDENIA_ASND"), " ON ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", "BaseEntry"), " = ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "InternalKey"), " AND ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", "BaseType"),
                " = ", SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_ASND", dbTool.CultureInfo));
            // Only ASN lines in status 'O' whose BaseType equals
            // SboObjectTypes.InventoryTransferRequest contribute serials to the derived table.
            qb.Append("\r\n  WHERE ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "LineStatus"),
                        " = ", SqlCommandHelper.FormatAndEscapeColumnValue('O', dbTool.CultureInfo));
            qb.Append("\r\n  AND ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseType"),
                                " = ", SqlCommandHelper.FormatAndEscapeColumnValue(SboObjectTypes.InventoryTransferRequest, dbTool.CultureInfo));
            // The alias reuses the name TORDENIA_SENU, so the outer column references
            // TORDENIA_SENU.SerialNumber refer to this derived table and not to the base table.
            qb.AppendFormat(" ) AS {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));

            // The serial text is compared with IFNULL(DistNumber, '') rather than with DistNumber
            // itself, using the function name the builder supplies in qb.IFNULL.
            qb.AppendFormat(" ON {0}( {1}, '') ", qb.IFNULL, SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"));
            qb.Append(" = ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "SerialNumber"));

            // The item filter is applied to the log header, so only movements of this item feed
            // the grouping.
            qb.Append("\r\n  WHERE ", SqlCommandHelper.EscapeTableColumnName("OITL", "ItemCode"),
                 " = ", SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));

            // A null list and an empty list both skip the clause, so no empty NOT IN ( ) list is
            // ever emitted.
            if (!(ignoreSerialNumbers == null || ignoreSerialNumbers.Count == 0))
            {
                qb.AppendFormat("\r\n  AND {0}({1},'') ", qb.IFNULL, SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"));
                // The whole list is formatted and escaped by one FormatAndEscapeColumnValue call
                // into a comma-separated value list.
                qb.Append(" NOT IN ( ",
                    SqlCommandHelper.FormatAndEscapeColumnValue(ignoreSerialNumbers, dbTool.CultureInfo),
                    " ) ");
            }

            // When serialNumbers is null or empty, no IN filter is added and every serial of the
            // item in the source warehouse is a candidate. A serial present in both lists is still
            // removed by the NOT IN clause above.
            if (!((serialNumbers == null) || (serialNumbers.Count == 0)))
            {
                qb.AppendFormat("\r\n  AND {0}({1},'') ", qb.IFNULL, SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"));
                qb.Append(" IN ( ",
                    SqlCommandHelper.FormatAndEscapeColumnValue(serialNumbers, dbTool.CultureInfo),
                    " ) ");                
            }

            // This filter runs before grouping, so a serial whose OSRQ rows all have Quantity 0 or
            // less never reaches the HAVING step.
            qb.Append("\r\n  AND ", SqlCommandHelper.EscapeTableColumnName("OSRQ", "Quantity"),
                        " > 0");
            // Grouping keeps one row per serial across its many transaction log lines, so the
            // HAVING sum covers the whole movement history. TORDENIA_SENU.SerialNumber must be grouped
            // too because it is selected.
            qb.Append("\r\n  GROUP BY ", SqlCommandHelper.EscapeTableColumnName("OSRN", "AbsEntry"),
            ", ", SqlCommandHelper.EscapeTableColumnName("OSRN", "ItemCode"),
            ", ", SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"),
            ", ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "SerialNumber"));
            // The net log quantity in the source warehouse decides whether a serial is in stock.
            // For example, lines of +1 and -1 sum to 0 and the serial is dropped; a further +1
            // brings the sum to 1 and it is returned.
            qb.Append("\r\n  HAVING SUM( ", SqlCommandHelper.EscapeTableColumnName("ITL1", "Quantity"),
                " ) > 0 ");

            // Only the text is returned; executing it and reading the four columns is left to the
            // caller.
            return qb.ToString();
        }

        /// <summary>
        /// Creates the Get number of empty SAP serial numbers from stock in warehouse not managed by Fensanix for warehouse transfer request query.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        /// <param name="docEntry">The document entry of the warehouse transfer request.</param>
        /// <param name="lineNum">The line number of the conrete row.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>
        /// The retrieved query.
        /// </returns>
        public static string GetNumberOfEmptySAPSerialNumbersFromStockInWhsNotManagedByTordeniaForWhsTransferRequest(string itemCode, int docEntry, int lineNum, DbTool dbTool)
        {
            // Counts serial rows with a null DistNumber for the item in the request's source
            // warehouse. It reuses the first query's joins and stock rule but has no ASN derived
            // table.
            DbQueryBuilder qb = dbTool.GetQueryBuilder();

            // COUNT is evaluated per GROUP BY group, so the result has one row per
            // ItemCode/DistNumber group that passes HAVING. When nothing qualifies, the result is
            // no row at all rather than a row holding 0.
            qb.Append("SELECT COUNT(", SqlCommandHelper.EscapeTableColumnName("OSRN", "AbsEntry"), ") ");
            qb.Append("\r\n  FROM ", SqlCommandHelper.EscapeTableName(Consts.Tables.OITL));
            qb.Append("\r\n INNER JOIN ", SqlCommandHelper.EscapeTableName(Consts.Tables.ITL1), " ON ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.OITL, Consts.OITL.LogEntry), " = ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.ITL1, Consts.ITL1.LogEntry));
            qb.Append("\r\n INNER JOIN ", SqlCommandHelper.EscapeTableName(Consts.Tables.OSRN), " ON ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.OSRN, Consts.OSRN.AbsEntry), " = ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.ITL1, "MdAbsEntry"), " AND ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.OSRN, Consts.OSRN.SysNumber), " = ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.ITL1, Consts.ITL1.SysNumber));

            qb.Append("\r\n INNER JOIN ", SqlCommandHelper.EscapeTableName(Consts.Tables.OSRQ), " ON ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.OSRQ, Consts.OSRQ.ItemCode), " = ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.OSRN, Consts.OSRN.ItemCode), " AND ",
                SqlCommandHelper.EscapeTableColumnName(Consts.Tables.OSRQ, Consts.OSRQ.SysNumber),
                " = ", SqlCommandHelper.EscapeTableColumnName(Consts.Tables.OSRN, Consts.OSRN.SysNumber));

            //WhsTranferRequest join
            qb.Append("\r\n INNER JOIN ", SqlCommandHelper.EscapeTableName("WTQ1"), " ON ",
                SqlCommandHelper.EscapeTableColumnName("WTQ1", "FromWhsCod"), " = ",
                SqlCommandHelper.EscapeTableColumnName("OITL", "LocCode"), " AND ",
                SqlCommandHelper.EscapeTableColumnName("WTQ1", "DocEntry"),
                " = ", SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo), " AND ",
                SqlCommandHelper.EscapeTableColumnName("WTQ1", "LineNum"),
                " = ", SqlCommandHelper.FormatAndEscapeColumnValue(lineNum, dbTool.CultureInfo));
            qb.Append("\r\n  WHERE ", SqlCommandHelper.EscapeTableColumnName("OITL", "ItemCode"),
                    " = ", SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));

            // DistNumber is tested with IS NULL directly here, not through IFNULL as in the first
            // query, so only null serial texts are counted.
            qb.Append("\r\n  AND ", SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"),
                       " IS NULL ");

            qb.Append("\r\n  AND ", SqlCommandHelper.EscapeTableColumnName("OSRQ", "Quantity"),
                        " > 0");
            qb.Append("\r\n  GROUP BY ", SqlCommandHelper.EscapeTableColumnName("OSRN", "ItemCode"),
            ", ", SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"));
            // A group is counted only when its summed ITL1 quantity is positive; the sum covers
            // every log line in that group.
            qb.Append("\r\n  HAVING SUM( ", SqlCommandHelper.EscapeTableColumnName("ITL1", "Quantity"),
                " ) > 0 ");
            return qb.ToString();
        }

        /// <summary>
        /// Creates the Get number of ASN serial numbers not known by SAP from stock in warehouse not managed by Fensanix for warehouse transfer request query.
        /// </summary>
        /// <param name="itemCode">The item code.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>The retrieved query.</returns>
        public static string GetNumberOfASNSerialNumbersNotKnownBySAPFromStockInWhsNotManagedByTordeniaForWhsTransferRequest(string itemCode, DbTool dbTool)
        {
            // GetQueryBuilder is called with false here, unlike the other methods; what that
            // argument changes is decided inside DbTool.
            DbQueryBuilder qb = dbTool.GetQueryBuilder(false);

            // Counts ASN serials for the item that have no OSRN row. For example, if open ASN
            // lines carry S1 and S2 for item A and OSRN holds only S1 for item A, the count is 1.
            qb.Append("SELECT COUNT(", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "SerialNumber"), ") ");
            qb.Append("\r\n  FROM (");
            // ItemCode stays in the DISTINCT list, so the same serial text under two items forms
            // two rows, and each can be matched against OSRN by its own item.
            qb.Append("\r\n " +
                         "\r\n  SELECT DISTINCT ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "SerialNumber"),
                                     ", ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "ItemCode"));
            qb.Append("\r\n  FROM ", SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));
            qb.Append("\r\n INNER JOIN ", SqlCommandHelper.EscapeTableName("TORDENIA_SELD"), " ON ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", "SerialKey"), " = ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "InternalKey"));
            qb.Append("\r\n INNER JOIN ", SqlCommandHelper.EscapeTableName("TORDENIA_ASND"), " ON ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", "BaseEntry"), " = ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "InternalKey"), " AND ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", "BaseType"),
                " = ", SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_ASND", dbTool.CultureInfo));
            qb.Append("\r\n  WHERE ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "LineStatus"),
                        " = ", SqlCommandHelper.FormatAndEscapeColumnValue('O', dbTool.CultureInfo));
            qb.Append("\r\n  AND ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ASND", "BaseType"),
                            " = ", SqlCommandHelper.FormatAndEscapeColumnValue(SboObjectTypes.InventoryTransferRequest, dbTool.CultureInfo));
            // The alias shadows the TORDENIA_SENU table name so that the later outer join and filters
            // read from the distinct ASN serial list.
            qb.AppendFormat(" ) AS {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));

            // A left join followed by the OSRN.AbsEntry IS NULL test below keeps only the ASN
            // serials that found no OSRN match.
            qb.Append("\r\n LEFT JOIN ", SqlCommandHelper.EscapeTableName("OSRN"));
            qb.AppendFormat(" ON {0}({1}, '')", qb.IFNULL,  SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"));
            qb.Append(" = ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "SerialNumber"));

            // A match also requires the same item, so a serial text that OSRN holds only for
            // another item still counts as unknown for this one.
            qb.Append(" AND ", SqlCommandHelper.EscapeTableColumnName("OSRN", "ItemCode"), " = ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "ItemCode"));

            // The item filter works on the derived table's ItemCode, after DISTINCT has already
            // merged duplicates.
            qb.Append("\r\n  WHERE ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "ItemCode"),
                    " = ", SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));

            // AbsEntry is tested because it is null only when no OSRN row was joined.
            qb.Append("\r\n  AND ", SqlCommandHelper.EscapeTableColumnName("OSRN", "AbsEntry"),
                       " IS NULL ");
            return qb.ToString();
        }

        /// <summary>
        /// Creates the Get branch list for a user.
        /// </summary>
        /// <param name="userSign">The user sign.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>The retrieved query.</returns>
        public static string GetBranchesOfUser(int userSign, DbTool dbTool)
        {
            // Resolves the user's internal key to a user code through OUSR, then to branches
            // through USR6. The result has one BPLId/BPLName row per USR6 assignment.
            DbQueryBuilder qb = dbTool.GetQueryBuilder();

            qb.Append("SELECT ", SqlCommandHelper.EscapeTableColumnName("OBPL", "BPLId"), ", ", 
                SqlCommandHelper.EscapeTableColumnName("OBPL", "BPLName"));
            qb.Append("\r\n  FROM ", SqlCommandHelper.EscapeTableName("OBPL"));
            qb.Append("\r\n INNER JOIN ", SqlCommandHelper.EscapeTableName("USR6"), " ON ",
                SqlCommandHelper.EscapeTableColumnName("USR6", "BPLId"),
                 " = ", SqlCommandHelper.EscapeTableColumnName("OBPL", "BPLId"));
            qb.Append("\r\n INNER JOIN ", SqlCommandHelper.EscapeTableName("OUSR"), " ON ",
                SqlCommandHelper.EscapeTableColumnName("OUSR", "USER_CODE"),
                 " = ", SqlCommandHelper.EscapeTableColumnName("USR6", "UserCode"));
            // userSign is compared with OUSR.INTERNAL_K; a key that matches no user gives an empty
            // result.
            qb.Append("\r\n  WHERE ", SqlCommandHelper.EscapeTableColumnName("OUSR", "INTERNAL_K"),
                    " = ", SqlCommandHelper.FormatAndEscapeColumnValue(userSign, dbTool.CultureInfo));
            
            return qb.ToString();
        }
        
        /// <summary>
        /// Creates the Get sequences query.
        /// </summary>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>The retrieved query.</returns>
        public static string GetSequences(DbTool dbTool)
        {
            // No filter is applied, so the query returns every row of @TORDENIA_SECO with its
            // branch, document type and sequence code.
            DbQueryBuilder qb = dbTool.GetQueryBuilder();

            qb.Append("SELECT ", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_SECO", "U_BranchID"),
                 ", ", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_SECO", "U_DocumentType"),
                  ", ", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_SECO", "U_SequenceCode"));
            qb.Append("\r\n  FROM ", SqlCommandHelper.EscapeTableName("@TORDENIA_SECO"));

            return qb.ToString();
        }

        /// <summary>
        /// Creates the Get SAP warehouse information query.
        /// </summary>
        /// <param name="whsCode">The warehouse code.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>The retrieved query.</returns>
        public static string GetSAPWhsInfo(string whsCode, DbTool dbTool)
        {
            DbQueryBuilder qb = dbTool.GetQueryBuilder();

            qb.Append("SELECT ", SqlCommandHelper.EscapeTableColumnName("OWHS", "WhsCode"),
                   ", ", SqlCommandHelper.EscapeTableColumnName("OWHS", "WhsName"),
                    ", ", SqlCommandHelper.EscapeTableColumnName("OWHS", "BPLid"));
            qb.Append("\r\n  FROM ", SqlCommandHelper.EscapeTableName("OWHS"));
            // A null or empty whsCode leaves out the WHERE clause, so the query then returns every
            // warehouse rather than none.
            if (!String.IsNullOrEmpty(whsCode))
            {
                qb.Append("\r\n  WHERE ", SqlCommandHelper.EscapeTableColumnName("OWHS", "WhsCode"),
                        " = ", SqlCommandHelper.FormatAndEscapeColumnValue(whsCode, dbTool.CultureInfo));
            }

            return qb.ToString();
        }
	}

    // Names of the tables and columns the queries above are built from.
    file static class Consts
    {
        /// <summary>
        /// Column names are grouped under one nested class per table, so the joins read as
        /// Consts.Table.Column; each value equals its member name.
        /// </summary>
        public static class ITL1
        {
            public const string LogEntry = "LogEntry";
            public const string SysNumber = "SysNumber";
        }
        public static class OITL
        {
            public const string LogEntry = "LogEntry";
        }
        public static class OSRN
        {
            public const string AbsEntry = "AbsEntry";
            public const string ItemCode = "ItemCode";
            public const string SysNumber = "SysNumber";
        }
        public static class OSRQ
        {
            public const string ItemCode = "ItemCode";
            public const string SysNumber = "SysNumber";
        }
        /// <summary>
        /// Many table and column names in the methods above are written as literals rather than
        /// taken from here, so changing a value in Consts affects only the references made through
        /// Consts.
        /// </summary>
        public static class Tables
        {
            public const string ITL1 = "ITL1";
            public const string OITL = "OITL";
            public const string OSRN = "OSRN";
            public const string OSRQ = "OSRQ";
        }
    }
}
