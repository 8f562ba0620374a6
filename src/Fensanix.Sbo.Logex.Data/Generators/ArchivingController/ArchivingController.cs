/*
 * Moves aged rows out of the live company tables and into matching archive tables, batch by batch,
 * and also creates or updates columns and indexes on those archive tables. Each archive method
 * first counts the rows that qualify against the cutoff in m_maxDateSql. It then loops, and on
 * each pass it picks up to m_defaultMaxObjectsPerTransaction keys, copies their rows into the
 * archive schema, deletes them from the live tables and commits that pass in its own transaction
 * scope. The shared connection, command, model lookups in m_companyTableDefs and the progress
 * callback m_progressReport are common to all three archive methods. Archive_TimerInitializing
 * must run before the summary methods, because it resets the static start time those summaries use
 * to report the time consumed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.DatabaseModeling;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Timer = System.Timers.Timer;
namespace Fensanix.Sbo.Logex.Data.Generators.ArchivingController
{
    public partial class ArchivingController : IArchivingController, IDisposable
    {
        /// <summary>
        /// Adds or updates one column of an archive table. The type and length come from the
        /// archive model, and the default value is taken from the base table whose model names this
        /// table as its archive.
        /// </summary>
        private static void AddUpdateArchiveTableColumn(ArchiveTableAction action)
        {
            // Nullability of the column is already defined in the model of the archive table (the column in the archive table may not be null if the base table has not-null value for it)
            var columnIsNullable = action.ColumnDef.Nullable.HasValue && action.ColumnDef.Nullable.Value;
            // Stays at this initial value when no base-table model has a column of the same name,
            // and is then passed unchanged to AddUpdateColumn.
            var columnDefaultValue = "";

            //get the default value of the column from the model of the base table
            var columnModelFound = false;
            // The scan rebuilds this dictionary on every call, so adding many columns repeats the
            // assembly scan once per column.
            var externalModel = new TordeniaSortedDictionary<string, DbmUtil.TableDef>(StringComparer.InvariantCultureIgnoreCase);
            // Only the assembly that holds FensanixErrors is scanned for table models.
            System.Reflection.Assembly usedFensanixAssembly = typeof(FensanixErrors).Assembly;
            DbmUtil.ScanAssembly(usedFensanixAssembly, externalModel);
            // The match on ArchiveName and the later match on column name both use ordinal ==, so
            // they are case-sensitive, even though the dictionary keys ignore case.
            foreach (var otherDef in externalModel)
                if (!string.IsNullOrEmpty(otherDef.Value.ArchiveName) && otherDef.Value.ArchiveName == action.TableDef.Name)
                {
                    // FlattenInheritance is requested so that columns declared on base model
                    // classes are searched as well.
                    foreach (var column in DbmTool.GetTableDef(otherDef.Value.TableDefClass, TableDefLayout.FlattenInheritance).ColumnDefs)
                    {
                        // The first column that matches wins. The inner break leaves the column
                        // loop, and the check after it stops the scan of any further models.
                        if (column.Name == action.ColumnDef.Name)
                        {
                            columnModelFound = true;
                            columnDefaultValue = column.Default;
                            break;
                        }
                    }

                    if (columnModelFound)
                        break;
                }

            // Length null maps to Length 0 with LengthSpecified false, while Length 50 maps to 50
            // with LengthSpecified true, so the type definition only carries a length when the
            // model gave one.
            action.DbTool.AddUpdateColumn(
                action.TableDef.Name,
                action.ColumnDef.Name,
                new DbTypeDef(new ColumnDefXml
                {
                    Type = action.ColumnDef.DataType,
                    Length = action.ColumnDef.Length ?? 0,
                    LengthSpecified = action.ColumnDef.Length != null
                }),
                columnIsNullable ? ColumnFlags.Nullable : ColumnFlags.NotNullable,
                columnDefaultValue);
        }

        /// <summary>
        /// Creates or updates one index on an archive table from the index definition in the
        /// action, passing the key columns and the included columns by name.
        /// </summary>
        private static void AddUpdateArchiveTableIndex(ArchiveTableAction action)
        {
            // A flag counts only when both its Specified marker and its value are true. For
            // example, Unique set and Clustered left unspecified gives Unique | NonClustered, and
            // with neither set only NonClustered remains.
            action.DbTool.AddUpdateIndex(action.TableDef.Name,
                (action.IndexDef.UniqueSpecified && action.IndexDef.Unique ? IndexFlags.Unique : 0) |
                (action.IndexDef.ClusteredSpecified && action.IndexDef.Clustered ? IndexFlags.Clustered : IndexFlags.NonClustered),
                action.IndexDef.Columns.Select(c => c.Name).ToArray(),
                action.IndexDef.IncludeColumns.Select(c => c.Name).ToArray());
        }

        /// <summary>
        /// A header qualifies when any of its lines has no BaseType or a BaseType of TORDENIA_CYCO or
        /// 202, and the header was updated before the cutoff. All lines of that header are then
        /// archived, not only the matching ones.
        /// </summary>
        private void ArchiveBareAndCycleCountMoves()
        {
            // One command object is reused for the count, the batch selects, the copies and the
            // deletes. Its Transaction property is reassigned on every pass.
            DbCommand dbCmd = m_companyDbConn.CreateCommand();

            var queryBuilder = m_companyDbConn.DbTool.GetQueryBuilder(false);

            DbmUtil.TableDef tableDef;
            tableDef = m_companyTableDefs["TORDENIA_MVHE"];
            // The same quoted column list is used both as the INSERT target list and as the SELECT
            // list, so values line up by name. The archive table must therefore have every column
            // the live model lists.
            var mvhelist = string.Join(", ", tableDef.Columns.Select(c => queryBuilder.AsIdentifier(c.Name)).ToArray());
            tableDef = m_companyTableDefs["TORDENIA_MVLI"];
            var mvlilist = string.Join(", ", tableDef.Columns.Select(c => queryBuilder.AsIdentifier(c.Name)).ToArray());
            tableDef = m_companyTableDefs["TORDENIA_INVD"];
            var invdlist = string.Join(", ", tableDef.Columns.Select(c => queryBuilder.AsIdentifier(c.Name)).ToArray());

            // Holds the header keys of the current batch only. It is cleared at the end of each
            // pass.
            HashSet<int> cycleCountIDs = new HashSet<int>();
            bool firstTime = true;

            // Distinct DocEntry is counted so the total uses the same unit as the batches
            // (headers). The join to TORDENIA_INVD has no condition in WHERE, so it does not change the
            // count.
            dbCmd.CommandText = queryBuilder.Append(
                "SELECT COUNT( distinct ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "DocEntry"), ") AS ", queryBuilder.AsIdentifier("TORDENIA_MVLI.DocEntry"), "\r\n" +
                " FROM ", queryBuilder.AsIdentifier("TORDENIA_MVHE"), queryBuilder.WITH_NOLOCK, "\r\n" +
                " INNER JOIN ", queryBuilder.AsIdentifier("TORDENIA_MVLI"), queryBuilder.WITH_NOLOCK, " ON ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "DocEntry"), " = ", queryBuilder.AsIdentifier("TORDENIA_MVHE", "DocEntry"), "\r\n" +
                " LEFT JOIN ", queryBuilder.AsIdentifier("TORDENIA_INVD"), queryBuilder.WITH_NOLOCK, " ON ", queryBuilder.AsIdentifier("TORDENIA_INVD", "TransType"), " = ", queryBuilder.AsString("TORDENIA_MVHE"), " AND ", queryBuilder.AsIdentifier("TORDENIA_INVD", "DocEntry"), " = ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "DocEntry"), " AND ", queryBuilder.AsIdentifier("TORDENIA_INVD", "DocLineNum"), " = ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "LineNum"), "\r\n" +
                " WHERE ", queryBuilder.AsIdentifier("TORDENIA_MVHE", "UpdateDate"), " < ", m_maxDateSql, " AND ( ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "BaseType"), " IS NULL ", " OR ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "BaseType"), " IN ( ", queryBuilder.AsString("TORDENIA_CYCO"), ", ", queryBuilder.AsString("202"), " ) )");

            // On SQL Server the timeout is raised to 900 seconds, because the count and the batch
            // statements can scan large tables. Other servers keep the command's default.
            if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
                dbCmd.CommandTimeout = 900;
            m_progressReport("Checking the exisiting records...", true, 1);
            // Lets the Windows Forms message loop handle pending messages, so the progress text
            // can be painted while this long job runs on the calling thread.
            Application.DoEvents();
            // The total is counted once, before any batch runs, and it is the denominator for
            // every later percentage.
            var totalObjectsToBeArchived = SystemInt32Convertor.ObjectToInt(dbCmd.ExecuteScalar(), 0, -1);
            if (totalObjectsToBeArchived > 0)
            {
                bool transaction = true;
                int countArchivedObjects = 0;
                int actualPercent = 0;
                var timer = Archive_TimerInitializing();
                // Each pass deletes what it has copied and commits it, so the next pass's SELECT
                // returns the next remaining keys.
                while (transaction)
                {
                    // Each batch gets a fresh scope. A failure rolls back only the current batch,
                    // and earlier batches stay archived.
                    using (var tordeniaTransactionScope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        // The shared connection joins the ambient transaction the new scope has
                        // just created. The command is then bound to the connection's
                        // LocalTransaction so that every statement of this pass runs inside it.
                        m_companyDbConn.EnlistTransaction(System.Transactions.Transaction.Current);
                        dbCmd.Transaction = m_companyDbConn.LocalTransaction;
                        timer.Start();
                        queryBuilder.Clear();
                        // Keys are taken in ascending DocEntry order, at most
                        // m_defaultMaxObjectsPerTransaction distinct headers per pass, under the
                        // same filter as the count.
                        dbCmd.CommandText = queryBuilder.SelectDistinctTop(m_defaultMaxObjectsPerTransaction)
                            .Append(queryBuilder.AsIdentifier("TORDENIA_MVLI", "DocEntry"), " AS ", queryBuilder.AsIdentifier("TORDENIA_MVLI.DocEntry"), "\r\n" +
                            " FROM ", queryBuilder.AsIdentifier("TORDENIA_MVHE"), queryBuilder.WITH_NOLOCK, "\r\n" +
                            " INNER JOIN ", queryBuilder.AsIdentifier("TORDENIA_MVLI"), queryBuilder.WITH_NOLOCK, " ON ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "DocEntry"), " = ", queryBuilder.AsIdentifier("TORDENIA_MVHE", "DocEntry"), "\r\n" +
                            " LEFT JOIN ", queryBuilder.AsIdentifier("TORDENIA_INVD"), queryBuilder.WITH_NOLOCK, " ON ", queryBuilder.AsIdentifier("TORDENIA_INVD", "TransType"), " = ", queryBuilder.AsString("TORDENIA_MVHE"), " AND ", queryBuilder.AsIdentifier("TORDENIA_INVD", "DocEntry"), " = ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "DocEntry"), " AND ", queryBuilder.AsIdentifier("TORDENIA_INVD", "DocLineNum"), " = ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "LineNum"), "\r\n" +
                            " WHERE ", queryBuilder.AsIdentifier("TORDENIA_MVHE", "UpdateDate"), " < ", m_maxDateSql, " AND ( ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "BaseType"), " IS NULL ", " OR ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "BaseType"), " IN ( ", queryBuilder.AsString("TORDENIA_CYCO"), ", ", queryBuilder.AsString("202"), " ) )", "\r\n" +
                            " ORDER BY ", queryBuilder.AsIdentifier("TORDENIA_MVLI", "DocEntry"));
                        using (DbDataReader objectReader = dbCmd.ExecuteReader())
                        {
                            while (objectReader.Read())
                            {
                                // The value is read through the alias built above, which
                                // AsIdentifier quotes as one name, so the reader column is
                                // literally named TORDENIA_MVLI.DocEntry.
                                int mvheDocKey = Convert.ToInt32(objectReader["TORDENIA_MVLI.DocEntry"]);
                                if (!cycleCountIDs.Contains(mvheDocKey))
                                    cycleCountIDs.Add(mvheDocKey);
                            }

                            // The loop goes on only while a batch is full. With a batch size of
                            // 500 and 1200 headers, the passes take 500, 500 and 200, and then
                            // stop. With exactly 1000 headers, a third pass finds none and commits
                            // nothing.
                            transaction = cycleCountIDs.Count == m_defaultMaxObjectsPerTransaction;
                            countArchivedObjects += cycleCountIDs.Count;
                        }

                        // An empty batch skips all statements, but the scope is still completed
                        // and a progress line is still reported.
                        if (cycleCountIDs.Count > 0)
                        {
                            // This one key list is built once and used inside IN ( ) by all three
                            // copies and all three deletes, so each statement works on the same
                            // header set.
                            string mvheDocEntry = queryBuilder.AsOwnType(cycleCountIDs);
                            queryBuilder.Clear();
                            //It is important that the copy is first and the delete is after that (because of the external keys between tables)
                            dbCmd.CommandText = queryBuilder.Append(
                                "INSERT INTO ", m_archiveSchemaSql, queryBuilder.AsIdentifier("TORDENIA_AR_MVHE"), " ( ", mvhelist, " )", "\r\n" +
                                " SELECT ", mvhelist, "\r\n" +
                                " FROM ", queryBuilder.AsIdentifier("TORDENIA_MVHE"), queryBuilder.WITH_NOLOCK, "\r\n" +
                                " WHERE ", queryBuilder.AsIdentifier("DocEntry"), " IN ( ", mvheDocEntry, " )", "\r\n" +
                                " ORDER BY ", queryBuilder.AsIdentifier("DocEntry"));
                            dbCmd.ExecuteNonQuery();

                            queryBuilder.Clear();
                            dbCmd.CommandText = queryBuilder.Append(
                                "INSERT INTO ", m_archiveSchemaSql, queryBuilder.AsIdentifier("TORDENIA_AR_MVLI"), " ( ", mvlilist, " )", "\r\n" +
                                " SELECT ", mvlilist, "\r\n" +
                                " FROM ", queryBuilder.AsIdentifier("TORDENIA_MVLI"), queryBuilder.WITH_NOLOCK, "\r\n" +
                                " WHERE ", queryBuilder.AsIdentifier("DocEntry"), " IN ( ", mvheDocEntry, " )", "\r\n" +
                                " ORDER BY ", queryBuilder.AsIdentifier("DocEntry"));
                            dbCmd.ExecuteNonQuery();

                            // Only inventory lines with TransType TORDENIA_MVHE are taken, so lines of
                            // other transaction types that share a DocEntry stay in place.
                            queryBuilder.Clear();
                            dbCmd.CommandText = queryBuilder.Append(
                                "INSERT INTO ", m_archiveSchemaSql, queryBuilder.AsIdentifier("TORDENIA_AR_INVD"), " ( ", invdlist, " )", "\r\n" +
                                " SELECT ", invdlist, "\r\n" +
                                " FROM ", queryBuilder.AsIdentifier("TORDENIA_INVD"), queryBuilder.WITH_NOLOCK, "\r\n" +
                                " WHERE ", queryBuilder.AsIdentifier("TransType"), " = ", queryBuilder.AsString("TORDENIA_MVHE"), " AND ", queryBuilder.AsIdentifier("DocEntry"), " IN ( ", mvheDocEntry, " )", "\r\n" +
                                " ORDER BY ", queryBuilder.AsIdentifier("InternalKey"));
                            dbCmd.ExecuteNonQuery();

                            // Deletes run child-first (TORDENIA_INVD, then TORDENIA_MVLI, then TORDENIA_MVHE),
                            // the reverse of the copy order, so no row is removed while another
                            // row still refers to it.
                            queryBuilder.Clear();
                            dbCmd.CommandText = queryBuilder.Append(
                                "DELETE FROM ", queryBuilder.AsIdentifier("TORDENIA_INVD"), "\r\n" +
                                " WHERE ", queryBuilder.AsIdentifier("TransType"), " = ", queryBuilder.AsString("TORDENIA_MVHE"), " AND ", queryBuilder.AsIdentifier("DocEntry"), " IN ( ", mvheDocEntry, " )");
                            dbCmd.ExecuteNonQuery();

                            queryBuilder.Clear();
                            dbCmd.CommandText = queryBuilder.Append(
                                "DELETE FROM ", queryBuilder.AsIdentifier("TORDENIA_MVLI"), "\r\n" +
                                " WHERE ", queryBuilder.AsIdentifier("DocEntry"), " IN ( ", mvheDocEntry, " )");
                            dbCmd.ExecuteNonQuery();

                            queryBuilder.Clear();
                            dbCmd.CommandText = queryBuilder.Append(
                                "DELETE FROM ", queryBuilder.AsIdentifier("TORDENIA_MVHE"), "\r\n" +
                                " WHERE ", queryBuilder.AsIdentifier("DocEntry"), " IN ( ", mvheDocEntry, " )");
                            dbCmd.ExecuteNonQuery();
                        }

                        // Complete is reached only when every statement above succeeded. If any of
                        // them throws, disposing the scope without it rolls back this batch's
                        // copies and deletes together.
                        tordeniaTransactionScope.Complete();
                        timer.Stop();
                        // The timer runs only while a batch is active. It is started at the top of
                        // each pass and stopped here, before the estimate is taken.
                        var estimatedCompletition = RemainingTime(countArchivedObjects, totalObjectsToBeArchived);
                        // Integer division truncates the percentage. For example, 700 of 1200
                        // archived gives 70000 / 1200 = 58.
                        actualPercent = countArchivedObjects == 0 ? 0 : countArchivedObjects * 100 / totalObjectsToBeArchived;
                        // The first report of a section passes 1 as the last argument to
                        // m_progressReport, and later reports pass 2.
                        Archive_SectionPartialSummary(actualPercent, countArchivedObjects, totalObjectsToBeArchived, estimatedCompletition, firstTime);
                        firstTime = false;
                        Application.DoEvents();
                        // Clearing the set here keeps the next pass's count and its full-batch
                        // test limited to the keys that pass reads.
                        cycleCountIDs.Clear();
                    }
                }
                
                // Called once after the loop. It reports only when the last percentage stayed
                // below 100, because a 100% pass has already reported the time consumed.
                Archive_SectionFinalSummary(actualPercent, countArchivedObjects, totalObjectsToBeArchived, firstTime);
            }
            else
            {
                m_progressReport("No records found to be archived!", false, 1);
            }

            Application.DoEvents();
        }

        /// <summary>
        /// Initialize the timer using for the remaining time calculation.
        /// </summary>
        private static Timer Archive_TimerInitializing()
        {
            // A System.Timers.Timer that ticks every 1000 ms. It is not started here, and each
            // archive method starts and stops it around every batch.
            var timer = new Timer();
            timer.BeginInit();
            timer.Interval = 1000;
            // ElapsedTime runs on every tick. AutoReset keeps the ticks repeating while the timer
            // is started, instead of firing once.
            timer.Elapsed += ElapsedTime;
            timer.AutoReset = true;
            timer.EndInit();
            // s_currentTime is static and is reset at the start of every archive section, so the
            // time consumed is measured from the start of the current section only.
            s_currentTime = DateTime.Now;
            return timer;
        }

        /// <summary>
        /// Below 100% it prints the estimate from RemainingTime. At 100% it prints the time since
        /// s_currentTime instead, so the last full pass shows the actual duration.
        /// </summary>
        private void Archive_SectionPartialSummary(int actualPercent, int currentlyProcessed, int objectsToBeArchived, TimeSpan estimatedCompletition, bool firstTime)
        {
            // With 1000 headers in batches of 500, the third, empty pass still reports 100% here,
            // so the time consumed can be printed more than once.
            if (actualPercent < 100)
                m_progressReport(
                    $"Archivable records: {currentlyProcessed.ToString()} / {objectsToBeArchived.ToString()} ({actualPercent.ToString()}%){"\r\n\t\t\t"}Estimated time to complete: {DisplayEstimatedTime(estimatedCompletition)}",
                    false, firstTime ? 1 : 2);
            else
                //it means 100%, the last round
                m_progressReport(
                    $"Archivable records: {currentlyProcessed.ToString()} / {objectsToBeArchived.ToString()} ({actualPercent.ToString()}%){"\r\n\t\t\t"}Consumed time to complete: {DisplayEstimatedTime(new TimeSpan(DateTime.Now.Ticks - s_currentTime.Ticks))}",
                    false, firstTime ? 1 : 2);
        }

        /// <summary>
        /// Prints the time consumed only when the section ended below 100%. A section that reached
        /// 100% was already reported by the partial summary.
        /// </summary>
        private void Archive_SectionFinalSummary(int actualPercent, int currentlyProcessed, int objectsToBeArchived, bool firstTime)
        {
            if (actualPercent < 100)
                m_progressReport(
                    $"Archivable records: {currentlyProcessed.ToString()} / {objectsToBeArchived.ToString()} ({actualPercent.ToString()}%){"\r\n\t\t\t"}Consumed time to complete: {DisplayEstimatedTime(new TimeSpan(DateTime.Now.Ticks - s_currentTime.Ticks))}",
                    false, firstTime ? 1 : 2);
        }

        /// <summary>
        /// Archives container headers whose DocStatus is 'C' and whose UpdateDateTime is before the
        /// cutoff, together with all of their lines. It uses the same batch loop as the movement
        /// archiving.
        /// </summary>
        private void ArchiveContainers()
        {
            DbCommand dbCmd = m_companyDbConn.CreateCommand();
            var queryBuilder = m_companyDbConn.DbTool.GetQueryBuilder(false);

            DbmUtil.TableDef tableDef;
            tableDef = m_companyTableDefs["TORDENIA_COHE"];
            var cohelist = string.Join(", ", tableDef.Columns.Select(c => queryBuilder.AsIdentifier(c.Name)).ToArray());
            tableDef = m_companyTableDefs["TORDENIA_COLI"];
            var colilist = string.Join(", ", tableDef.Columns.Select(c => queryBuilder.AsIdentifier(c.Name)).ToArray());

            // Holds the current batch's keys as text, taken from ToString of each DocEntry value,
            // and is cleared at the end of every pass.
            List<string> totalContainers = new List<string>();

            bool transaction = true;

            // The count uses the same status and date filter as the batch select, so the
            // percentage compares like with like.
            dbCmd.CommandText = queryBuilder.Append(
                "SELECT COUNT(", queryBuilder.AsIdentifier("DocEntry"), ")", "\r\n" +
                " FROM ", queryBuilder.AsIdentifier("TORDENIA_COHE"), queryBuilder.WITH_NOLOCK, "\r\n" +
                " WHERE ", queryBuilder.AsIdentifier("DocStatus"), " = ", queryBuilder.AsString('C'), " AND ", queryBuilder.AsIdentifier("UpdateDateTime"), " < ", m_maxDateSql);
            if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
                dbCmd.CommandTimeout = 900;
            m_progressReport("Checking the exisiting records...", true, 1);
            Application.DoEvents();
            var totalObjectsToBeArchived = SystemInt32Convertor.ObjectToInt(dbCmd.ExecuteScalar(), 0, -1);
            if (totalObjectsToBeArchived > 0)
            {
                bool firstTime = true;
                int countObjectsToBeArchived = 0;
                int actualPercent = 0;
                var timer = Archive_TimerInitializing();

                while (transaction)
                {
                    using (var tordeniaTransactionScope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        m_companyDbConn.EnlistTransaction(System.Transactions.Transaction.Current);
                        dbCmd.Transaction = m_companyDbConn.LocalTransaction;
                        timer.Start();
                        queryBuilder.Clear();
                        // Keys are read in ascending DocEntry order. Committed batches have been
                        // deleted, so each pass reaches the next remaining headers.
                        dbCmd.CommandText = queryBuilder.Append("SELECT TOP ",m_defaultMaxObjectsPerTransaction," ", queryBuilder.AsIdentifier("DocEntry"), "\r\n" +
                                                                " FROM ", queryBuilder.AsIdentifier("TORDENIA_COHE"), queryBuilder.WITH_NOLOCK, "\r\n" +
                                                                " WHERE ", queryBuilder.AsIdentifier("DocStatus"), " = ", queryBuilder.AsString('C'), " AND ", queryBuilder.AsIdentifier("UpdateDateTime"), " < ", m_maxDateSql,"\r\n"+
                                                                " ORDER BY ", queryBuilder.AsIdentifier("DocEntry"));

                        using (DbDataReader objectReader = dbCmd.ExecuteReader())
                        {
                            while (objectReader.Read())
                            {
                                totalContainers.Add(objectReader["DocEntry"].ToString());
                            }
                        }

                        // A pass that returns fewer keys than the batch size is the last one.
                        transaction = totalContainers.Count == m_defaultMaxObjectsPerTransaction;
                        countObjectsToBeArchived += totalContainers.Count;
                        if (totalContainers.Count > 0)
                        {
                            // The keys are joined unquoted, as their ToString text, into the IN
                            // list shared by all four statements below.
                            string lMultiplePickListDocKeys = string.Join(", ", totalContainers.ToArray());
                            queryBuilder.Clear();
                            // Only this header copy repeats the DocStatus 'C' filter. The line
                            // copy and both deletes select by key alone.
                            dbCmd.CommandText = queryBuilder.Append(
                                "INSERT INTO ", m_archiveSchemaSql, queryBuilder.AsIdentifier("TORDENIA_AR_COHE"), " ( ", cohelist, " )", "\r\n" +
                                " SELECT ", cohelist, "\r\n" +
                                " FROM ", queryBuilder.AsIdentifier("TORDENIA_COHE"), queryBuilder.WITH_NOLOCK, "\r\n" +
                                " WHERE ", queryBuilder.AsIdentifier("DocStatus"), " = ", queryBuilder.AsString('C'), " AND ", queryBuilder.AsIdentifier("DocEntry"), " IN ( ", lMultiplePickListDocKeys, " )", "\r\n" +
                                " ORDER BY ", queryBuilder.AsIdentifier("DocEntry"));
                            dbCmd.ExecuteNonQuery();

                            queryBuilder.Clear();
                            dbCmd.CommandText = queryBuilder.Append(
                                "INSERT INTO ", m_archiveSchemaSql, queryBuilder.AsIdentifier("TORDENIA_AR_COLI"), " ( ", colilist, " )", "\r\n" +
                                " SELECT ", colilist, "\r\n" +
                                " FROM ", queryBuilder.AsIdentifier("TORDENIA_COLI"), queryBuilder.WITH_NOLOCK, "\r\n" +
                                " WHERE ", queryBuilder.AsIdentifier("DocEntry"), " IN ( ", lMultiplePickListDocKeys, " )", "\r\n" +
                                " ORDER BY ", queryBuilder.AsIdentifier("DocEntry"));
                            dbCmd.ExecuteNonQuery();

                            queryBuilder.Clear();
                            // Lines are deleted before headers, the reverse of the copy order, in
                            // the same way as the movement archiving.
                            dbCmd.CommandText = queryBuilder.Append(
                                "DELETE FROM ", queryBuilder.AsIdentifier("TORDENIA_COLI"), "\r\n" +
                                " WHERE ", queryBuilder.AsIdentifier("DocEntry"), " IN ( ", lMultiplePickListDocKeys, " )");
                            dbCmd.ExecuteNonQuery();

                            queryBuilder.Clear();
                            dbCmd.CommandText = queryBuilder.Append(
                                "DELETE FROM ", queryBuilder.AsIdentifier("TORDENIA_COHE"), "\r\n" +
                                " WHERE ", queryBuilder.AsIdentifier("DocEntry"), " IN ( ", lMultiplePickListDocKeys, " )");
                            dbCmd.ExecuteNonQuery();
                        }

                        tordeniaTransactionScope.Complete();
                        timer.Stop();
                        var estimatedCompletition = RemainingTime(countObjectsToBeArchived, totalObjectsToBeArchived);
                        actualPercent = countObjectsToBeArchived == 0 ? 0 : countObjectsToBeArchived * 100 / totalObjectsToBeArchived;
                        Archive_SectionPartialSummary(actualPercent, countObjectsToBeArchived, totalObjectsToBeArchived, estimatedCompletition, firstTime);
                        firstTime = false;
                        Application.DoEvents();
                        totalContainers.Clear();
                    }
                }

                Archive_SectionFinalSummary(actualPercent, countObjectsToBeArchived, totalObjectsToBeArchived, firstTime);
            }
            else
            {
                m_progressReport("No records found to be archived!", false, 1);
            }

            Application.DoEvents();
        }

        /// <summary>
        /// Archives TORDENIA_DSST rows whose UpdateDateTime is before the cutoff, keyed by
        /// InternalKey. It uses the same batch loop, with constraints switched off around each
        /// batch on SQL Server.
        /// </summary>
        private void ArchiveDocStartStopTimes()
        {
            DbCommand dbCmd = m_companyDbConn.CreateCommand();
            var queryBuilder = m_companyDbConn.DbTool.GetQueryBuilder(false);

            DbmUtil.TableDef tableDef;
            tableDef = m_companyTableDefs["TORDENIA_DSST"];
            var dsstlist = string.Join(", ", tableDef.Columns.Select(c => queryBuilder.AsIdentifier(c.Name)).ToArray());

            // Despite its name, this holds the current batch's InternalKey values as text, and it
            // is cleared at the end of every pass.
            List<string> totalContainers = new List<string>();

            bool transaction = true;

            dbCmd.CommandText = queryBuilder.Append(
                "SELECT COUNT(", queryBuilder.AsIdentifier("InternalKey"), ")", "\r\n" +
                " FROM ", queryBuilder.AsIdentifier("TORDENIA_DSST"), queryBuilder.WITH_NOLOCK, "\r\n" +
                " WHERE ", queryBuilder.AsIdentifier("UpdateDateTime"), " < ", m_maxDateSql);
            if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
                dbCmd.CommandTimeout = 900;
            m_progressReport("Checking the exisiting records...", true, 1);
            Application.DoEvents();
            // If the count is zero or less, no transaction, constraint change or copy is made, and
            // only the "No records" line is reported.
            var totalObjectsToBeArchived = SystemInt32Convertor.ObjectToInt(dbCmd.ExecuteScalar(), 0, -1);
            if (totalObjectsToBeArchived > 0)
            {
                bool firstTime = true;
                int countObjectsToBeArchived = 0;
                int actualPercent = 0;
                var timer = Archive_TimerInitializing();

                while (transaction)
                {
                    using (var tordeniaTransactionScope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        m_companyDbConn.EnlistTransaction(System.Transactions.Transaction.Current);
                        dbCmd.Transaction = m_companyDbConn.LocalTransaction;
                        timer.Start();
                        queryBuilder.Clear();
                        // Rows are read in ascending InternalKey order. Each committed pass has
                        // removed its rows, so the next pass reads onward from there.
                        dbCmd.CommandText = queryBuilder.Append("SELECT TOP ", m_defaultMaxObjectsPerTransaction, " ", queryBuilder.AsIdentifier("InternalKey"), "\r\n" +
                                                                " FROM ", queryBuilder.AsIdentifier("TORDENIA_DSST"), queryBuilder.WITH_NOLOCK, "\r\n" +
                                                                " WHERE ", queryBuilder.AsIdentifier("UpdateDateTime"), " < ", m_maxDateSql, "\r\n" +
                                                                " ORDER BY ", queryBuilder.AsIdentifier("InternalKey"));

                        using (DbDataReader objectReader = dbCmd.ExecuteReader())
                        {
                            while (objectReader.Read())
                            {
                                totalContainers.Add(objectReader["InternalKey"].ToString());
                            }
                        }

                        // On SQL Server all constraints of TORDENIA_DSST are switched off inside this
                        // batch's transaction, so deleting rows that other rows still point to
                        // does not fail. It runs on every pass, even when the batch is empty.
                        if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
                        {
                            queryBuilder.Clear();
                            dbCmd.CommandText = queryBuilder.Append("ALTER TABLE ", queryBuilder.AsIdentifier("TORDENIA_DSST"), " NOCHECK CONSTRAINT ALL ");
                            dbCmd.ExecuteNonQuery();
                        }

                        // The full-batch test is made after the constraint change, so even the
                        // last, partial batch runs between the NOCHECK and the CHECK statements.
                        transaction = totalContainers.Count == m_defaultMaxObjectsPerTransaction;
                        countObjectsToBeArchived += totalContainers.Count;
                        if (totalContainers.Count > 0)
                        {
                            string lMultiplePickListDocKeys = string.Join(", ", totalContainers.ToArray());
                            queryBuilder.Clear();
                            dbCmd.CommandText = queryBuilder.Append(
                                "INSERT INTO ", m_archiveSchemaSql, queryBuilder.AsIdentifier("TORDENIA_AR_DSST"), " ( ", dsstlist, " )", "\r\n" +
                                " SELECT ", dsstlist, "\r\n" +
                                " FROM ", queryBuilder.AsIdentifier("TORDENIA_DSST"), queryBuilder.WITH_NOLOCK, "\r\n" +
                                " WHERE ", queryBuilder.AsIdentifier("InternalKey"), " IN ( ", lMultiplePickListDocKeys, " )", "\r\n" +
                                " ORDER BY ", queryBuilder.AsIdentifier("InternalKey"));
                            dbCmd.ExecuteNonQuery();

                            queryBuilder.Clear();
                            // GroupDSST is cleared only after the rows have been copied, so the
                            // archive copies keep their original GroupDSST values. The change is
                            // made on the same rows the next statement deletes, within one
                            // transaction.
                            dbCmd.CommandText = queryBuilder.Append(
                                "UPDATE ", queryBuilder.AsIdentifier("TORDENIA_DSST"), " SET ", queryBuilder.AsIdentifier("GroupDSST"), " = NULL", "\r\n" +
                                " WHERE ", queryBuilder.AsIdentifier("InternalKey"), " IN ( ", lMultiplePickListDocKeys, " )");
                            dbCmd.ExecuteNonQuery();
                            
                            queryBuilder.Clear();
                            // Removes exactly the keys that were copied, in the same transaction
                            // as the copy, so a failure leaves both the live table and the archive
                            // unchanged for this batch.
                            dbCmd.CommandText = queryBuilder.Append(
                                "DELETE FROM ", queryBuilder.AsIdentifier("TORDENIA_DSST"), "\r\n" +
                                " WHERE ", queryBuilder.AsIdentifier("InternalKey"), " IN ( ", lMultiplePickListDocKeys, " )");
                            dbCmd.ExecuteNonQuery();
                        }

                        // Constraints are switched back on before the scope completes, so they are
                        // active again when the batch commits. This step is skipped if an earlier
                        // statement throws.
                        if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
                        {
                            queryBuilder.Clear();
                            dbCmd.CommandText = queryBuilder.Append("ALTER TABLE ", queryBuilder.AsIdentifier("TORDENIA_DSST"), " CHECK CONSTRAINT ALL ");
                            dbCmd.ExecuteNonQuery();
                        }

                        // On servers other than SQL Server, neither constraint statement runs, and
                        // the copy, update and delete rely on the table's constraints as they are.
                        tordeniaTransactionScope.Complete();
                        timer.Stop();
                        var estimatedCompletition = RemainingTime(countObjectsToBeArchived, totalObjectsToBeArchived);
                        actualPercent = countObjectsToBeArchived == 0 ? 0 : countObjectsToBeArchived * 100 / totalObjectsToBeArchived;
                        Archive_SectionPartialSummary(actualPercent, countObjectsToBeArchived, totalObjectsToBeArchived, estimatedCompletition, firstTime);
                        firstTime = false;
                        Application.DoEvents();
                        // Clearing the list keeps the next pass's full-batch test and key list
                        // limited to that pass's rows.
                        totalContainers.Clear();
                    }
                }

                Archive_SectionFinalSummary(actualPercent, countObjectsToBeArchived, totalObjectsToBeArchived, firstTime);
            }
            else
            {
                m_progressReport("No records found to be archived!", false, 1);
            }

            Application.DoEvents();
        }
    }
}
