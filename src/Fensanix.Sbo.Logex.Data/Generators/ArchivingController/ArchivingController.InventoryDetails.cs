/*
 * Moves aged rows from live tables into archive tables under m_archiveSchemaSql, for serial
 * numbers with their detail rows, interface monitor headers with their lines, and inventory detail
 * rows. Each method first counts the qualifying rows, then loops over batches of up to
 * m_defaultMaxObjectsPerTransaction keys. Within one transaction scope, each batch copies the rows
 * by column name into the archive tables and then deletes them from the live tables. The methods
 * share the connection, the table definitions, the cut-off date SQL and the progress callbacks,
 * and they report through them after every committed batch.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Timers;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.Generators.ArchivingController
{
    public partial class ArchivingController : IArchivingController
    {
        /// <summary>
        /// Moves serial numbers that are no longer in stock, last updated before the cut-off date
        /// and without detail rows of base type TORDENIA_LUID or TORDENIA_CCRE, together with all their
        /// detail rows, into the archive schema. The work runs in batches of
        /// m_defaultMaxObjectsPerTransaction keys, and each batch commits in its own transaction.
        /// </summary>
        void ArchiveSerialNumbers()
        {
            // One command object carries every statement of the run, so the timeout and
            // transaction assigned to it later apply to all of them.
            var cmd = m_companyDbConn.CreateCommand();
            // The builder is reused; every statement after the first calls Clear before Append so
            // text from the previous statement does not leak into the next.
            DbQueryBuilder qb = m_companyDbConn.DbTool.GetQueryBuilder(false);

            //get the column string "c1, c2, c3"
            DbmUtil.TableDef tordenia_senu_tabledef = m_companyTableDefs["TORDENIA_SENU"];
            // Every live column is copied by name, so the archive tables must have columns with
            // the same names as TORDENIA_SENU and TORDENIA_SELD.
            string tordeniaSenuColumnString = string.Join(", ", tordenia_senu_tabledef.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            // Detail columns are listed separately because TORDENIA_SELD rows go to their own
            // archive table, TORDENIA_AR_SELD.
            DbmUtil.TableDef tordenia_seld_tabledef = m_companyTableDefs["TORDENIA_SELD"];
            string tordeniaSeldColumnString = string.Join(", ", tordenia_seld_tabledef.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            // The key list is reused for every batch and emptied at the end of each pass.
            List<string> serialInternalKeys = new List<string>();

            //get the record set
            bool useLocks = true;

            // Uses the same filter as the batch query below, so the count is the total that the
            // progress percentage and remaining-time figures are measured against.
            cmd.CommandText = qb.Append(
            "SELECT COUNT(", qb.AsIdentifier("TORDENIA_SENU", "InternalKey"), ")", "\r\n",
            " FROM ", qb.AsIdentifier("TORDENIA_SENU"), qb.WITH_NOLOCK, "\r\n",
            " WHERE ", qb.AsIdentifier("TORDENIA_SENU", "InStock"), " = ", qb.AsString("N"), " AND ", qb.AsIdentifier("TORDENIA_SENU", "UpdateDateTime"),
            " < ", m_maxDateSql, " AND ",
            " NOT EXISTS (",
            " SELECT 1 FROM ", qb.AsIdentifier("TORDENIA_SELD"), qb.WITH_NOLOCK,
            " WHERE ", qb.AsIdentifier("TORDENIA_SELD", "SerialKey"), " = ", qb.AsIdentifier("TORDENIA_SENU", "InternalKey"),
            " AND (", qb.AsIdentifier("TORDENIA_SELD", "BaseType"),
            " = ", qb.AsString("TORDENIA_LUID"),
            " OR ", qb.AsIdentifier("TORDENIA_SELD", "BaseType"), " = ", qb.AsString("TORDENIA_CCRE"),
            ")",
            ") "
            );

            // The 900-second timeout is set only for MSSQL; other servers keep the provider's
            // default for this and every later statement.
            if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
            {
                cmd.CommandTimeout = 900;
            }

            // DoEvents lets the Windows Forms UI repaint the progress message before the possibly
            // long count query blocks the thread.
            m_progressReport("Checking the exisiting records...", true, 1);
            Application.DoEvents();

            // A count of zero or less goes to the else branch and nothing is archived.
            int totalRecords = SystemInt32Convertor.ObjectToInt(cmd.ExecuteScalar(), 0, -1);

            if (totalRecords > 0)
            {
                bool createArchive = true;
                int totalNumberOfArchivedRows = 0;
                int percentage = 0;
                // The timer is started at the start of each batch and stopped after each commit,
                // so it only runs while batch work is in progress.
                System.Timers.Timer archive_timer = Archive_TimerInitializing();

                // createArchive starts true, so at least one batch runs whenever the count is
                // positive.
                while (createArchive == true)
                {
                    // Each batch gets its own scope, so a failure rolls back only the current
                    // batch and leaves earlier committed batches archived.
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        // The connection is enlisted in the ambient transaction first, and its
                        // LocalTransaction is then assigned to the command so that the command's
                        // statements run inside that scope.
                        m_companyDbConn.EnlistTransaction(Transaction.Current);
                        cmd.Transaction = m_companyDbConn.LocalTransaction;
                        archive_timer.Start();

                        qb.Clear();
                        // No offset is needed: each committed batch deletes its rows, so the next
                        // pass's TOP with ORDER BY picks the smallest keys that still qualify.
                        cmd.CommandText = qb.Append(
                            "SELECT TOP ",
                            m_defaultMaxObjectsPerTransaction,
                            " ",
                            qb.AsIdentifier("TORDENIA_SENU", "InternalKey"), "\r\n",
                            " FROM ",
                            qb.AsIdentifier("TORDENIA_SENU"),
                            qb.WITH_NOLOCK, "\r\n",
                            " WHERE ",
                            qb.AsIdentifier("TORDENIA_SENU", "InStock"), " = ", qb.AsString("N"), " AND ", qb.AsIdentifier("TORDENIA_SENU", "UpdateDateTime"), " < ", m_maxDateSql, " AND ",
                            " NOT EXISTS (",
                            " SELECT 1 FROM ", qb.AsIdentifier("TORDENIA_SELD"), qb.WITH_NOLOCK,
                            " WHERE ", qb.AsIdentifier("TORDENIA_SELD", "SerialKey"), " = ", qb.AsIdentifier("TORDENIA_SENU", "InternalKey"),
                            " AND (", qb.AsIdentifier("TORDENIA_SELD", "BaseType"),
                            " = ", qb.AsString("TORDENIA_LUID"),
                            " OR ", qb.AsIdentifier("TORDENIA_SELD", "BaseType"), " = ", qb.AsString("TORDENIA_CCRE"),
                            ")",
                            ") ",
                            "\r\n",
                            " ORDER BY ", qb.AsIdentifier("TORDENIA_SENU", "InternalKey")
                            );

                        using (DbDataReader rd = cmd.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                // Keys are kept as text because they are pasted literally into the
                                // IN lists of the statements below.
                                serialInternalKeys.Add(rd["InternalKey"].ToString());
                            }
                        }

                        //no additional records to insert so we can end the loop
                        createArchive = (serialInternalKeys.Count == m_defaultMaxObjectsPerTransaction);
                        // A full batch means more rows may remain; a short batch ends the loop
                        // after this pass.
                        totalNumberOfArchivedRows = totalNumberOfArchivedRows + serialInternalKeys.Count;

                        // An empty batch occurs when the total is an exact multiple of the batch
                        // size, e.g. 1000 rows with 500 per batch: the third pass finds none,
                        // commits an empty scope and stops the loop.
                        if (serialInternalKeys.Count > 0)
                        {
                            // With keys 7, 12 and 30 this gives "7, 12, 30", which is used
                            // unchanged in all four statements of the batch.
                            string serialInternalKeysAsString = string.Join(", ", serialInternalKeys.ToArray());

                            qb.Clear();
                            // Copies the serial rows first; the copies must run before the deletes
                            // because they read from the live tables.
                            cmd.CommandText = qb.Append(
                                "INSERT INTO ",
                                m_archiveSchemaSql,
                                qb.AsIdentifier("TORDENIA_AR_SENU"), " ( ", tordeniaSenuColumnString, " )", "\r\n",
                                " SELECT ", tordeniaSenuColumnString, "\r\n",
                                " FROM ", qb.AsIdentifier("TORDENIA_SENU"), qb.WITH_NOLOCK, "\r\n",
                                " WHERE ", qb.AsIdentifier("InStock"), " = ", qb.AsString("N"), " AND ", qb.AsIdentifier("InternalKey"), " IN ( ", serialInternalKeysAsString, " )", "\r\n",
                                " ORDER BY ", qb.AsIdentifier("InternalKey")
                                );
                            cmd.ExecuteNonQuery();

                            qb.Clear();
                            // Copies every detail row of the selected serials, whatever its base
                            // type; the exclusion on base type applies only when the serials are
                            // selected.
                            cmd.CommandText = qb.Append(
                                "INSERT INTO ",
                                m_archiveSchemaSql,
                                qb.AsIdentifier("TORDENIA_AR_SELD"), " ( ", tordeniaSeldColumnString, " )", "\r\n",
                                " SELECT ", tordeniaSeldColumnString, "\r\n",
                                " FROM ", qb.AsIdentifier("TORDENIA_SELD"), qb.WITH_NOLOCK, "\r\n",
                                " WHERE ", qb.AsIdentifier("SerialKey"), " IN ( ", serialInternalKeysAsString, " )", "\r\n",
                                " ORDER BY ", qb.AsIdentifier("SerialKey"));
                            cmd.ExecuteNonQuery();

                            qb.Clear();
                            // Detail rows are deleted before their serial rows, so no detail row
                            // is left pointing at a serial that has already been removed.
                            cmd.CommandText = qb.Append(
                                "DELETE FROM ", qb.AsIdentifier("TORDENIA_SELD"), "\r\n",
                                " WHERE ", qb.AsIdentifier("SerialKey"), " IN ( ", serialInternalKeysAsString, " )");
                            cmd.ExecuteNonQuery();

                            qb.Clear();
                            cmd.CommandText = qb.Append(
                                "DELETE FROM ", qb.AsIdentifier("TORDENIA_SENU"), "\r\n",
                                " WHERE ", qb.AsIdentifier("InternalKey"), " IN ( ", serialInternalKeysAsString, " )");
                            cmd.ExecuteNonQuery();

                        }
                        // If any statement above throws, Complete is not reached and disposing the
                        // scope rolls back the inserts and deletes of this batch together.
                        scope.Complete();

                        archive_timer.Stop();

                        // RemainingTime receives the running archived count and the initial total.
                        TimeSpan remaining = RemainingTime(totalNumberOfArchivedRows, totalRecords);

                        // Integer percentage of the initial count; with 1200 rows and 500 per
                        // batch it reports 41, then 83, then 100.
                        percentage = (totalNumberOfArchivedRows == 0 ? 0 : totalNumberOfArchivedRows * 100 / totalRecords);

                        // useLocks is true only for the first partial summary and is cleared right
                        // after it.
                        Archive_SectionPartialSummary(percentage, totalNumberOfArchivedRows, totalRecords, remaining, useLocks);
                        useLocks = false;
                        Application.DoEvents();
                        // Without Clear the keys would accumulate, so the full-batch test and the
                        // IN lists of the next pass would be wrong.
                        serialInternalKeys.Clear(); //ensure enough memmory
                    }
                }

                // The loop always runs once and clears useLocks, so the final summary receives
                // false here.
                Archive_SectionFinalSummary(percentage, totalNumberOfArchivedRows, totalRecords, useLocks);
            }
            else
            {
                // Reached when the count is zero or not a positive number.
                m_progressReport("No records found to be archived!", false, 1);
            }

            // Gives the UI a last chance to process messages before control returns to the caller.
            Application.DoEvents();
        }

        /// <summary>
        /// Archives interface monitor headers from TORDENIA_IMHE whose UpdateDateTime is before the
        /// cut-off date, together with their TORDENIA_IMLI lines matched by DocEntry. Batches and
        /// transactions work the same way as in ArchiveSerialNumbers.
        /// </summary>
        void ArchiveInterfaceMonitor()
        {
            // The same command carries the count, every batch select, and every copy and delete
            // statement.
            var cmd = m_companyDbConn.CreateCommand();
            DbQueryBuilder qb = m_companyDbConn.DbTool.GetQueryBuilder(false);

            //get the column string "c1, c2, c3"
            DbmUtil.TableDef tordenia_imhe_tabledef = m_companyTableDefs["TORDENIA_IMHE"];
            // Every live column is copied by name, so TORDENIA_AR_IMHE and TORDENIA_AR_IMLI need the same
            // column names as TORDENIA_IMHE and TORDENIA_IMLI.
            string tordeniaImheColumnString = string.Join(", ", tordenia_imhe_tabledef.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            // Line columns are read separately because TORDENIA_IMLI rows are copied into
            // TORDENIA_AR_IMLI.
            DbmUtil.TableDef tordenia_imli_tabledef = m_companyTableDefs["TORDENIA_IMLI"];
            string tordeniaImliColumnString = string.Join(", ", tordenia_imli_tabledef.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            // Holds the DocEntry values of the current batch only.
            List<string> docEntryKeys = new List<string>();

            //get the record set
            bool useLocks = true;

            // Only the header date decides selection; lines follow their header regardless of
            // their own dates.
            cmd.CommandText = qb.Append(
            "SELECT COUNT(", qb.AsIdentifier("DocEntry"), ")", "\r\n",
            " FROM ", qb.AsIdentifier("TORDENIA_IMHE"), qb.WITH_NOLOCK, "\r\n",
            " WHERE ", qb.AsIdentifier("UpdateDateTime"), " < ", m_maxDateSql
            );

            // The timeout applies to this count and to all batch statements that reuse the
            // command.
            if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
            {
                cmd.CommandTimeout = 900;
            }

            m_progressReport("Checking the exisiting records...", true, 1);
            Application.DoEvents();

            // Zero or a negative result skips archiving and reports that nothing was found.
            int totalRecords = SystemInt32Convertor.ObjectToInt(cmd.ExecuteScalar(), 0, -1);

            if (totalRecords > 0)
            {
                bool createArchive = true;
                int totalNumberOfArchivedRows = 0;
                int percentage = 0;
                // The timer measures batch work between Start and Stop inside the loop.
                System.Timers.Timer archive_timer = Archive_TimerInitializing();

                while (createArchive == true)
                {
                    // A separate scope per batch keeps the amount of work that one rollback can
                    // undo to a single batch.
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        // The command must be tied to the connection's local transaction after the
                        // enlistment, or its statements would not run in the scope.
                        m_companyDbConn.EnlistTransaction(Transaction.Current);
                        cmd.Transaction = m_companyDbConn.LocalTransaction;
                        archive_timer.Start();

                        qb.Clear();
                        // Ordering by DocEntry with TOP gives the smallest remaining entries; rows
                        // archived by earlier batches are already deleted.
                        cmd.CommandText = qb.Append(
                            "SELECT TOP ",
                            m_defaultMaxObjectsPerTransaction,
                            " ",
                            qb.AsIdentifier("DocEntry"), "\r\n",
                            " FROM ",
                            qb.AsIdentifier("TORDENIA_IMHE"),
                            qb.WITH_NOLOCK, "\r\n",
                            " WHERE ",
                            qb.AsIdentifier("UpdateDateTime"), " < ", m_maxDateSql,
                            "\r\n",
                            " ORDER BY ", qb.AsIdentifier("DocEntry")
                            );

                        using (DbDataReader rd = cmd.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                docEntryKeys.Add(rd["DocEntry"].ToString());
                            }
                        }

                        //no additional records to insert so we can end the loop
                        createArchive = (docEntryKeys.Count == m_defaultMaxObjectsPerTransaction);
                        totalNumberOfArchivedRows = totalNumberOfArchivedRows + docEntryKeys.Count;

                        if (docEntryKeys.Count > 0)
                        {
                            // The DocEntry values are joined into one literal list used by both
                            // copies and both deletes.
                            string docEntriesAsString = string.Join(", ", docEntryKeys.ToArray());

                            qb.Clear();
                            // The header copy reads the live header rows, so it must run before
                            // the header delete.
                            cmd.CommandText = qb.Append(
                                "INSERT INTO ",
                                m_archiveSchemaSql,
                                qb.AsIdentifier("TORDENIA_AR_IMHE"), " ( ", tordeniaImheColumnString, " )", "\r\n",
                                " SELECT ", tordeniaImheColumnString, "\r\n",
                                " FROM ", qb.AsIdentifier("TORDENIA_IMHE"), qb.WITH_NOLOCK, "\r\n",
                                " WHERE ", qb.AsIdentifier("DocEntry"), " IN ( ", docEntriesAsString, " )", "\r\n",
                                " ORDER BY ", qb.AsIdentifier("DocEntry")
                                );
                            cmd.ExecuteNonQuery();

                            qb.Clear();
                            // All lines of the chosen headers are copied, keyed by DocEntry rather
                            // than by any line key.
                            cmd.CommandText = qb.Append(
                                "INSERT INTO ",
                                m_archiveSchemaSql,
                                qb.AsIdentifier("TORDENIA_AR_IMLI"), " ( ", tordeniaImliColumnString, " )", "\r\n",
                                " SELECT ", tordeniaImliColumnString, "\r\n",
                                " FROM ", qb.AsIdentifier("TORDENIA_IMLI"), qb.WITH_NOLOCK, "\r\n",
                                " WHERE ", qb.AsIdentifier("DocEntry"), " IN ( ", docEntriesAsString, " )", "\r\n",
                                " ORDER BY ", qb.AsIdentifier("DocEntry"));
                            cmd.ExecuteNonQuery();

                            qb.Clear();
                            // Lines are removed before their headers, so no line outlives its
                            // header at any point within the batch.
                            cmd.CommandText = qb.Append(
                                "DELETE FROM ", qb.AsIdentifier("TORDENIA_IMLI"), "\r\n",
                                " WHERE ", qb.AsIdentifier("DocEntry"), " IN ( ", docEntriesAsString, " )");
                            cmd.ExecuteNonQuery();

                            qb.Clear();
                            cmd.CommandText = qb.Append(
                                "DELETE FROM ", qb.AsIdentifier("TORDENIA_IMHE"), "\r\n",
                                " WHERE ", qb.AsIdentifier("DocEntry"), " IN ( ", docEntriesAsString, " )");
                            cmd.ExecuteNonQuery();

                        }
                        // Commits the copies and deletes of this batch as one unit.
                        scope.Complete();

                        archive_timer.Stop();

                        TimeSpan remaining = RemainingTime(totalNumberOfArchivedRows, totalRecords);

                        // Example: 250 archived of 1000 counted gives 25; the zero test returns 0
                        // for an empty first batch.
                        percentage = (totalNumberOfArchivedRows == 0 ? 0 : totalNumberOfArchivedRows * 100 / totalRecords);

                        // The first call passes useLocks as true; every later call passes false.
                        Archive_SectionPartialSummary(percentage, totalNumberOfArchivedRows, totalRecords, remaining, useLocks);
                        useLocks = false;
                        Application.DoEvents();
                        // The list is emptied so the next pass starts with only its own DocEntry
                        // values.
                        docEntryKeys.Clear(); //ensure enough memmory
                    }
                }

                // Reports the last percentage and totals once the loop has ended.
                Archive_SectionFinalSummary(percentage, totalNumberOfArchivedRows, totalRecords, useLocks);
            }
            else
            {
                // Shown when the count finds no headers older than the cut-off date.
                m_progressReport("No records found to be archived!", false, 1);
            }

            Application.DoEvents();
        }

        /// <summary>
        /// Moves inventory detail rows created before the cut-off date into TORDENIA_AR_INVD, except
        /// rows whose TransType or BaseType matches 'TORDENIA_%'. This table has no child rows, so each
        /// batch is one insert and one delete.
        /// </summary>
        private void ArchiveInventoryDetailsForSBO()
        {
            // The command is shared by the count and every batch statement, like in the other two
            // methods.
            var cmd = m_companyDbConn.CreateCommand();
            DbQueryBuilder qb = m_companyDbConn.DbTool.GetQueryBuilder(false);

            //get the column string "c1, c2, c3"
            DbmUtil.TableDef tordenia_invd_tabledef = m_companyTableDefs["TORDENIA_INVD"];
            // Every TORDENIA_INVD column is copied by name, so TORDENIA_AR_INVD must have columns
            // with the same names.
            string tordeniaInvdColumnString = string.Join(", ", tordenia_invd_tabledef.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            // Collects the InternalKey values of one batch at a time.
            List<string> invdInternalKeys = new List<string>();

            //get the record set
            bool useLocks = true;

            // BaseType IS NULL is tested explicitly because NOT LIKE on a NULL value is not true
            // in SQL, so without it rows with no base type would be left out.
            cmd.CommandText = qb.Append(
            "SELECT COUNT(", qb.AsIdentifier("InternalKey"), ")", "\r\n",
            " FROM ", qb.AsIdentifier("TORDENIA_INVD"), qb.WITH_NOLOCK, "\r\n",
            " WHERE ", qb.AsIdentifier("CreateDate"), " < ", m_maxDateSql,
            " AND ", qb.AsIdentifier("TransType"), " NOT LIKE 'TORDENIA_%'", " AND ( ", qb.AsIdentifier("BaseType"), " IS NULL", " OR ", qb.AsIdentifier("BaseType"), " NOT LIKE 'TORDENIA_%' ) "
            );

            // Only MSSQL gets the 900-second timeout.
            if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
            {
                cmd.CommandTimeout = 900;
            }

            m_progressReport("Checking the exisiting records...", true, 1);
            Application.DoEvents();

            // The count becomes the denominator of every progress percentage in this section.
            int totalRecords = SystemInt32Convertor.ObjectToInt(cmd.ExecuteScalar(), 0, -1);

            if (totalRecords > 0)
            {
                bool createArchive = true;
                int totalNumberOfArchivedRows = 0;
                int percentage = 0;
                // Created once per run and restarted for every batch.
                System.Timers.Timer archive_timer = Archive_TimerInitializing();

                while (createArchive == true)
                {
                    // Each batch commits independently; earlier batches stay archived if a later
                    // one fails.
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        // Enlistment comes first so that LocalTransaction is set before it is
                        // assigned to the command.
                        m_companyDbConn.EnlistTransaction(Transaction.Current);
                        cmd.Transaction = m_companyDbConn.LocalTransaction;
                        archive_timer.Start();

                        qb.Clear();
                        // Repeats the count filter so that only rows the count included are
                        // selected, oldest keys first.
                        cmd.CommandText = qb.Append(
                            "SELECT TOP ",
                            m_defaultMaxObjectsPerTransaction,
                            " ",
                            qb.AsIdentifier("InternalKey"), "\r\n",
                            " FROM ",
                            qb.AsIdentifier("TORDENIA_INVD"),
                            qb.WITH_NOLOCK, "\r\n",
                            " WHERE ",
                            qb.AsIdentifier("CreateDate"), " < ", m_maxDateSql,
                            " AND ", qb.AsIdentifier("TransType"), " NOT LIKE 'TORDENIA_%'", " AND ( ", qb.AsIdentifier("BaseType"), " IS NULL", " OR ", qb.AsIdentifier("BaseType"), " NOT LIKE 'TORDENIA_%' ) ",
                            "\r\n",
                            " ORDER BY ", qb.AsIdentifier("InternalKey")
                            );

                        using (DbDataReader rd = cmd.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                // Keys are stored as strings for the IN list that follows.
                                invdInternalKeys.Add(rd["InternalKey"].ToString());
                            }
                        }

                        //no additional records to insert so we can end the loop
                        createArchive = (invdInternalKeys.Count == m_defaultMaxObjectsPerTransaction);
                        totalNumberOfArchivedRows = totalNumberOfArchivedRows + invdInternalKeys.Count;

                        if (invdInternalKeys.Count > 0)
                        {
                            // One literal list shared by the copy and the delete.
                            string invdInternalKeysAsString = string.Join(", ", invdInternalKeys.ToArray());

                            qb.Clear();
                            // The copy must come before the delete, because it selects from the
                            // live table.
                            cmd.CommandText = qb.Append(
                                "INSERT INTO ",
                                m_archiveSchemaSql,
                                qb.AsIdentifier("TORDENIA_AR_INVD"), " ( ", tordeniaInvdColumnString, " )", "\r\n",
                                " SELECT ", tordeniaInvdColumnString, "\r\n",
                                " FROM ", qb.AsIdentifier("TORDENIA_INVD"), qb.WITH_NOLOCK, "\r\n",
                                " WHERE ", qb.AsIdentifier("InternalKey"), " IN ( ", invdInternalKeysAsString, " )", "\r\n",
                                " ORDER BY ", qb.AsIdentifier("InternalKey")
                                );
                            cmd.ExecuteNonQuery();

                            qb.Clear();
                            // Deletes exactly the keys just copied, inside the same transaction.
                            cmd.CommandText = qb.Append(
                                "DELETE FROM ", qb.AsIdentifier("TORDENIA_INVD"), "\r\n",
                                " WHERE ", qb.AsIdentifier("InternalKey"), " IN ( ", invdInternalKeysAsString, " )");
                            cmd.ExecuteNonQuery();
                        }
                        // Without Complete, disposing the scope would undo both the copy and the
                        // delete.
                        scope.Complete();

                        archive_timer.Stop();

                        TimeSpan remaining = RemainingTime(totalNumberOfArchivedRows, totalRecords);

                        // Example: 700 archived of 1400 counted gives 50.
                        percentage = (totalNumberOfArchivedRows == 0 ? 0 : totalNumberOfArchivedRows * 100 / totalRecords);

                        // The first partial summary passes useLocks as true, and every later one
                        // passes false.
                        Archive_SectionPartialSummary(percentage, totalNumberOfArchivedRows, totalRecords, remaining, useLocks);
                        useLocks = false;
                        Application.DoEvents();
                        // Clearing the list keeps the next batch's full-batch test and IN list
                        // limited to its own keys.
                        invdInternalKeys.Clear(); //ensure enough memmory
                    }
                }

                // Reached after the first batch that returns fewer keys than the batch size.
                Archive_SectionFinalSummary(percentage, totalNumberOfArchivedRows, totalRecords, useLocks);
            }
            else
            {
                // Shown when no inventory detail rows meet the date and type conditions.
                m_progressReport("No records found to be archived!", false, 1);
            }

            // Lets the form process pending messages before the method returns.
            Application.DoEvents();
        }
    }
}
