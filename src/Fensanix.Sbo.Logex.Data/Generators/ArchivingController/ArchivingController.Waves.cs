/*
 * Moves waves that have DocStatus 'C', were last updated before a cutoff and have no TORDENIA_PLHE
 * row with a RouteKey into archive tables, together with the picklists, proposals, moves,
 * inventory details and shipping rows reached from them, and then deletes those rows from the live
 * tables. ArchiveWaves first counts the qualifying waves and then works in batches of at most
 * m_defaultMaxObjectsPerTransaction, each inside its own transaction scope. Within a batch it
 * gathers related keys through one join and a repeated move lookup, copies rows into the archive
 * schema, and deletes child rows before their parents. Several copy and delete steps are handed to
 * ArchiveWaves_ helper methods, which all share one command and one query builder. After each
 * committed batch, progress is reported with an estimate from RemainingTime, and a batch that
 * fails with one recognised message text is undone and run again.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Timers;
using System.Transactions;
using System.Windows.Forms;
using Convertors = Fensanix.Foundation.Convertors;

namespace Fensanix.Sbo.Logex.Data.Generators.ArchivingController
{
    public partial class ArchivingController : IArchivingController, IDisposable
    {
        #region Methods
        /// <summary>
        /// Runs the whole wave archiving pass synchronously, using m_companyDbConn,
        /// m_companyTableDefs, m_maxDateSql, m_archiveSchemaSql and m_progressReport. It returns
        /// only when no full batch is left, or rethrows any exception whose message lacks the
        /// recognised text.
        /// </summary>
        private void ArchiveWaves()
        {
            // One command and one query builder are reused for every statement below. This is why
            // qb.Clear() comes before nearly every Append: without it, the new SQL would be
            // appended to the previous text.
            var cmd = m_companyDbConn.CreateCommand();
            var qb = m_companyDbConn.DbTool.GetQueryBuilder(false);

            int processedWaves = 0;
            int processedPicklists = 0;
            int processedMoves = 0;

            var sourceWaveTable = m_companyTableDefs["TORDENIA_WAVE"];
            // The column list comes from the table definition, and the same string is used on both
            // sides of each INSERT ... SELECT. Source and archive columns therefore line up by
            // position, so an archive table must have every column of its live table.
            string sourceWaveColumnSql = string.Join(", ", sourceWaveTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            #region Prepare the source for selecting the values
            var sourcePicklistProposalTable = m_companyTableDefs["TORDENIA_PLHE"];
            string sourcePicklistProposalColumnSql = string.Join(", ", sourcePicklistProposalTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            var sourcePicklistTable = m_companyTableDefs["TORDENIA_PLDD"];
            string sourcePicklistColumnSql = string.Join(", ", sourcePicklistTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            var sourcePicklistNumberingTable = m_companyTableDefs["TORDENIA_PLLI"];
            string sourcePicklistNumberingColumnSql = string.Join(", ", sourcePicklistNumberingTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            var sourcePicklistCorrectionTable = m_companyTableDefs["TORDENIA_PLLO"];
            string sourcePicklistCorrectionColumnSql = string.Join(", ", sourcePicklistCorrectionTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            var sourceHandlingunitContentTable = m_companyTableDefs["TORDENIA_PIOP"];
            string sourceHandlingunitContentColumnSql = string.Join(", ", sourceHandlingunitContentTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            var sourcePicklistHandlingunitTable = m_companyTableDefs["TORDENIA_PLPH"];
            string sourcePicklistHandlingunitColumnSql = string.Join(", ", sourcePicklistHandlingunitTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            var sourcePicklistIssuedHandlingunitTable = m_companyTableDefs["TORDENIA_PLPL"];
            string sourcePicklistIssuedHandlingunitColumnSql = string.Join(", ", sourcePicklistIssuedHandlingunitTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            var sourceMoveTable = m_companyTableDefs["TORDENIA_MVHE"];
            string sourceMoveColumnSql = string.Join(", ", sourceMoveTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            var sourceInventoryMoveRowTable = m_companyTableDefs["TORDENIA_MVLI"];
            string sourceInventoryMoveRowColumnSql = string.Join(", ", sourceInventoryMoveRowTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            var sourceInventoryDetailTable = m_companyTableDefs["TORDENIA_INVD"];
            string sourceInventoryDetailColumnSql = string.Join(", ", sourceInventoryDetailTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            var sourceSalesHandlingunitHeaderTable = m_companyTableDefs["TORDENIA_SSHH"];
            string sourceSalesHandlingunitHeaderColumnSql = string.Join(", ", sourceSalesHandlingunitHeaderTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            var sourceSalesHandlingunitLinesTable = m_companyTableDefs["TORDENIA_SSHL"];
            string sourceSalesHandlingunitLinesColumnSql = string.Join(", ", sourceSalesHandlingunitLinesTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            var sourcePicklistToHmMoveTable = m_companyTableDefs["TORDENIA_LPLM"];
            string sourcePicklistToHmMoveColumnSql = string.Join(", ", sourcePicklistToHmMoveTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            var sourceDocumentLineToPicklistTable = m_companyTableDefs["TORDENIA_DLPL"];
            string sourceDocumentLineToPicklistColumnSql = string.Join(", ", sourceDocumentLineToPicklistTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());

            var sourceWaveDetailTable = m_companyTableDefs["TORDENIA_WDET"];
            string sourceWaveDetailColumnSql = string.Join(", ", sourceWaveDetailTable.Columns.Select(c => qb.AsIdentifier(c.Name)).ToArray());
            #endregion

            var waveKeysToArchive = new List<int>();
            bool firstRun = true;

            #region Count the exisiting rows
            // Counts the waves that qualify under the same filter the batch query uses later, so
            // this number is the denominator for the progress percentage and the time estimate.
            qb.Clear();

            cmd.CommandText = qb.Append("SELECT  COUNT(",
                qb.AsIdentifier("InternalKey"), ")", @"
 FROM ",
                qb.AsIdentifier("TORDENIA_WAVE"), qb.WITH_NOLOCK, @"
 WHERE ",
                qb.AsIdentifier("TORDENIA_WAVE", "UpdateDate"), " < ", this.m_maxDateSql, " AND ", qb.AsIdentifier("TORDENIA_WAVE", "DocStatus"), " = ", qb.AsString('C'), @" AND NOT EXISTS (
    SELECT *
    FROM ", qb.AsIdentifier("TORDENIA_PLHE"), qb.WITH_NOLOCK, @"
    WHERE ", qb.AsIdentifier("TORDENIA_PLHE", "WaveKey"), " = ", qb.AsIdentifier("TORDENIA_WAVE", "InternalKey"), " AND ", qb.AsIdentifier("TORDENIA_PLHE", "RouteKey"), @" IS NOT NULL
 )");

            // The count can scan a large wave table, so on MSSQL the timeout is raised to 900
            // seconds. The same command object, with this timeout, is used for all later
            // statements.
            if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
            {
                cmd.CommandTimeout = 900;
            }

            m_progressReport(@"Checking the exisiting records...", true, 1);
            // Pumps the Windows Forms message queue so the UI keeps repainting during this long
            // synchronous work. The same call appears after most statements below for the same
            // reason.
            Application.DoEvents();

            // These collections hold the related keys of the current batch only, and the finally
            // block empties them. The sets drop duplicate keys, because the join repeats a
            // picklist once for each move or inventory row it matches.
            var uniquePickListProposalKeys = new HashSet<int>();
            var uniquePickListKeys = new HashSet<int>();
            var uniqueMoveKeys = new HashSet<int>();
            var inventoryKeys = new List<string>();

            var allPickListKeysToArchive = new HashSet<int>();

            // The scalar COUNT result is converted to an int, and only a value above zero starts
            // the batch loop.
            int archivableRows = Convertors.SystemInt32Convertor.ObjectToInt(cmd.ExecuteScalar(), 0, -1);
            #endregion

            if (archivableRows > 0)
            {
                // Declared outside the loop so that the percentage from the last batch is still
                // available for the final report after the loop.
                int percent = 0;
                var moveRows = true;
                // The timer from Archive_TimerInitializing is started when each batch begins and
                // stopped after the batch commits.
                var moveRowsTimer = Archive_TimerInitializing();
                int run = 0;

                while (moveRows)
                {
                    try
                    {
                        #region Archive the wave records
                        // Each batch runs in its own transaction scope. If anything throws before
                        // tScope.Complete(), disposing the scope rolls back every copy and delete
                        // of that batch, so the archive and live tables never keep half of a
                        // batch.
                        using (var tScope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            // Enlists the company connection in the ambient transaction and binds
                            // the command to its local transaction, so every statement in this
                            // batch is part of the scope.
                            m_companyDbConn.EnlistTransaction(Transaction.Current);
                            cmd.Transaction = m_companyDbConn.LocalTransaction;

                            moveRowsTimer.Start();

                            qb.Clear();

                            //WAVE ALAPJÁN RENDEZÉS (WAVEKEY TORDENIA_WAVE.INTERNALKEY!!!!)
                            cmd.CommandText = qb.Append("SELECT TOP ", this.m_defaultMaxObjectsPerTransaction, " ", qb.AsIdentifier("InternalKey"), @"
 FROM ",
                                qb.AsIdentifier("TORDENIA_WAVE"), qb.WITH_NOLOCK, @"
 WHERE ",
                                qb.AsIdentifier("TORDENIA_WAVE", "UpdateDate"), " < ", this.m_maxDateSql, " AND ", qb.AsIdentifier("TORDENIA_WAVE", "DocStatus"), " = ", qb.AsString('C'), @" AND NOT EXISTS (
    SELECT *
    FROM ", qb.AsIdentifier("TORDENIA_PLHE"), qb.WITH_NOLOCK, @"
    WHERE ", qb.AsIdentifier("TORDENIA_PLHE", "WaveKey"), " = ", qb.AsIdentifier("TORDENIA_WAVE", "InternalKey"), " AND ", qb.AsIdentifier("TORDENIA_PLHE", "RouteKey"), @" IS NOT NULL)
 ORDER BY ",
                                qb.AsIdentifier("InternalKey"));

                            using (var r = cmd.ExecuteReader())
                            {
                                while (r.Read())
                                {
                                    waveKeysToArchive.Add(Convert.ToInt32(r["InternalKey"]));
                                }
                            }

                            // The loop goes on only while a batch comes back full. With a size of
                            // 500, a batch of 500 leads to another pass and a batch of 320 ends
                            // the loop. If the total is an exact multiple of the size, one last
                            // pass finds no waves, skips all the work and stops.
                            moveRows = waveKeysToArchive.Count == this.m_defaultMaxObjectsPerTransaction;
                            processedWaves = processedWaves + waveKeysToArchive.Count;
                            Application.DoEvents();

                            if (waveKeysToArchive.Count > 0)
                            {
                                // The keys are ints read from the database, so they are joined
                                // straight into the IN list as literal numbers.
                                string waveKeys = string.Join(", ", waveKeysToArchive.ToArray());

                                qb.Clear();
                                // One join collects every related key for the batch's waves. It
                                // finds the picklist headers of those waves and their proposal
                                // through PickListProposalEntry. It also finds move lines whose
                                // BaseType is 'TORDENIA_PLHE' and BaseEntry is the picklist,
                                // TORDENIA_DLPL rows matched on that move line's BaseEntry and
                                // BaseLine, and TORDENIA_INVD rows with TransType 'TORDENIA_MVHE'
                                // matched on move entry and line. Because of the LEFT JOINs, these
                                // last columns can be NULL.
                                cmd.CommandText = qb.Append(
                                    "SELECT ", qb.AsIdentifier("TORDENIA_PLPH", "DocEntry"), " AS ", qb.AsIdentifier("TORDENIA_PLPH.DocEntry"), ", ",
                                        qb.AsIdentifier("TORDENIA_PLHE", "DocEntry"), " AS ", qb.AsIdentifier("TORDENIA_PLHE.DocEntry"), ", ",
                                        qb.AsIdentifier("TORDENIA_MVLI", "DocEntry"), " AS ", qb.AsIdentifier("TORDENIA_MVLI.DocEntry"), ", ",
                                        qb.AsIdentifier("TORDENIA_INVD", "InternalKey"), " AS ", qb.AsIdentifier("TORDENIA_INVD.InternalKey"), ", ",
                                        qb.AsIdentifier("TORDENIA_DLPL", "TordeniaSalesShippingDocEntry"), " AS ", qb.AsIdentifier("TORDENIA_DLPL.TordeniaSalesShippingDocEntry"), @"
 FROM ",
                                    qb.AsIdentifier("TORDENIA_PLHE"), qb.WITH_NOLOCK, @"
 INNER JOIN ",
                                    qb.AsIdentifier("TORDENIA_PLPH"), qb.WITH_NOLOCK, " ON ", qb.AsIdentifier("TORDENIA_PLPH", "DocEntry"), " = ", qb.AsIdentifier("TORDENIA_PLHE", "PickListProposalEntry"), @"
 LEFT JOIN ",
                                    qb.AsIdentifier("TORDENIA_MVLI"), qb.WITH_NOLOCK, " ON ", qb.AsIdentifier("TORDENIA_MVLI", "BaseType"), " = ", qb.AsString("TORDENIA_PLHE"), " AND ", qb.AsIdentifier("TORDENIA_MVLI", "BaseEntry"), " = ", qb.AsIdentifier("TORDENIA_PLHE", "DocEntry"), @"
 LEFT JOIN ",
                                    qb.AsIdentifier("TORDENIA_DLPL"), qb.WITH_NOLOCK, " ON ", qb.AsIdentifier("TORDENIA_DLPL", "PickListLineDocEntry"), " = ", qb.AsIdentifier("TORDENIA_MVLI", "BaseEntry"), " AND ", qb.AsIdentifier("TORDENIA_DLPL", "PickListLineLineNum"), " = ", qb.AsIdentifier("TORDENIA_MVLI", "BaseLine"), @"
 LEFT JOIN ",
                                    qb.AsIdentifier("TORDENIA_INVD"), qb.WITH_NOLOCK, " ON ", qb.AsIdentifier("TORDENIA_INVD", "TransType"), " = ", qb.AsString("TORDENIA_MVHE"), " AND ", qb.AsIdentifier("TORDENIA_INVD", "DocEntry"), " = ", qb.AsIdentifier("TORDENIA_MVLI", "DocEntry"), " AND ", qb.AsIdentifier("TORDENIA_INVD", "DocLineNum"), " = ", qb.AsIdentifier("TORDENIA_MVLI", "LineNum"), @"
 WHERE ",
                                    qb.AsIdentifier("TORDENIA_PLHE", "WaveKey"), " IN ( ", waveKeys, " )");

                                using (var r = cmd.ExecuteReader())
                                {
                                    while (r.Read())
                                    {
                                        // Each column is read as a nullable int, so a NULL from a
                                        // LEFT JOIN that found no match adds nothing to its set.
                                        int? value = Convertors.SystemInt32Convertor.ObjectToIntOrNull(r["TORDENIA_PLPH.DocEntry"]);
                                        if (value.HasValue && !uniquePickListProposalKeys.Contains(value.Value))
                                        {
                                            uniquePickListProposalKeys.Add(value.Value);
                                        }

                                        value = Convertors.SystemInt32Convertor.ObjectToIntOrNull(r["TORDENIA_PLHE.DocEntry"]);
                                        if (value.HasValue && !uniquePickListKeys.Contains(value.Value))
                                        {
                                            uniquePickListKeys.Add(value.Value);
                                        }

                                        value = Convertors.SystemInt32Convertor.ObjectToIntOrNull(r["TORDENIA_MVLI.DocEntry"]);
                                        if (value.HasValue && !uniqueMoveKeys.Contains(value.Value))
                                        {
                                            uniqueMoveKeys.Add(value.Value);
                                        }

                                        value = Convertors.SystemInt32Convertor.ObjectToIntOrNull(r["TORDENIA_INVD.InternalKey"]);
                                        if (value.HasValue)
                                        {
                                            // Inventory keys are kept in a list of strings without
                                            // removing duplicates. An inventory detail that
                                            // matches more than one joined row therefore appears
                                            // more than once.
                                            inventoryKeys.Add(value.Value.ToString());
                                        }

                                        value = Convertors.SystemInt32Convertor.ObjectToIntOrNull(r["TORDENIA_DLPL.TordeniaSalesShippingDocEntry"]);
                                        if (value.HasValue && !allPickListKeysToArchive.Contains(value.Value))
                                        {
                                            allPickListKeysToArchive.Add(value.Value);
                                        }
                                    }
                                }

                                Application.DoEvents();
                                // Widens uniqueMoveKeys level by level. The current level's keys
                                // are sent in chunks to ArchiveWaves_SelectDocEntries, and each
                                // DocEntry returned becomes part of the next level. The loop stops
                                // when a level returns no rows.
                                var list = new HashSet<int>(uniqueMoveKeys);
                                var newList = new HashSet<int>();
                                while (list.Count > 0)
                                {
                                    qb.Clear();
                                    // Chunks keep each IN list at IN_CLAUSE_LENGTH keys at most.
                                    // For example, 2,500 keys with a length of 1,000 gives i = 0,
                                    // 1000 and 2000, which means three queries of 1,000, 1,000 and
                                    // 500 keys.
                                    for (int i = 0; i < list.Count; i = i + IN_CLAUSE_LENGTH)
                                    {
                                        string s = String.Join(",", list.Skip(i).Take(IN_CLAUSE_LENGTH).ToArray());

                                        // The helper only sets cmd.CommandText for this chunk. The
                                        // reader below then executes that text, which must return
                                        // a DocEntry column.
                                        this.ArchiveWaves_SelectDocEntries(s, cmd, qb);

                                        using (var r = cmd.ExecuteReader())
                                        {
                                            while (r.Read())
                                            {
                                                var move = Convert.ToInt32(r["DocEntry"]);
                                                if (!newList.Contains(move))
                                                {
                                                    newList.Add(move);
                                                    uniqueMoveKeys.Add(move);
                                                }
                                            }
                                        }
                                        Application.DoEvents();
                                    }
                                    // The level is swapped once all its chunks are queried.
                                    list = newList;
                                    newList = new HashSet<int>();
                                }

                                qb.AsOwnType(uniquePickListProposalKeys);
                                // The key sets are turned into the builder's own representation
                                // for later SQL. Their Length values act as emptiness tests for
                                // the steps below.
                                var pickListKeys = qb.AsOwnType(uniquePickListKeys);
                                var moveKeys = qb.AsOwnType(uniqueMoveKeys);
                                var allInventoryKeys = String.Join(", ", inventoryKeys.ToArray());
                                var allPickListToHandlingunitKeys = qb.AsOwnType(allPickListKeysToArchive);

                                // The counters add up over all batches. The catch block subtracts
                                // this batch's share again if the batch is rolled back.
                                processedPicklists = processedPicklists + uniquePickListKeys.Count;
                                processedMoves = processedMoves + uniqueMoveKeys.Count;



                                #region Copy the header rows
                                qb.Clear();
                                // The NOT IN guard skips waves already present in TORDENIA_AR_WAVE, so
                                // running a wave again does not insert a duplicate archive row.
                                cmd.CommandText = qb.Append(
                                    "INSERT INTO ", m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_WAVE"), " ( ", sourceWaveColumnSql, " )", @"
 SELECT ",
                                        sourceWaveColumnSql, @"
 FROM ",
                                    qb.AsIdentifier("TORDENIA_WAVE"), qb.WITH_NOLOCK, "  WHERE ", qb.AsIdentifier("InternalKey"), " IN ( ", waveKeys, " )", " AND ",
                                        qb.AsIdentifier("InternalKey"), " NOT IN ( SELECT ", qb.AsIdentifier("InternalKey"), " FROM ", m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_WAVE"), ")", "  ORDER BY ",
                                    qb.AsIdentifier("InternalKey"));

                                cmd.ExecuteNonQuery();
                                Application.DoEvents();
                                #endregion

                                // Picklist, move, inventory and shipping archiving runs only when
                                // the batch has picklists. Waves without any still have their
                                // TORDENIA_WALO and TORDENIA_WAVE rows deleted below.
                                if (pickListKeys.Length > 0)
                                {
                                    qb.Clear();
                                    // All archive copies are made before any live delete, so every
                                    // row a later step removes has already been written to the
                                    // archive tables inside the same transaction.
                                    this.ArchiveWaves_ArchivePickListPropsalRows(uniquePickListProposalKeys, sourcePicklistHandlingunitColumnSql, sourcePicklistIssuedHandlingunitColumnSql, cmd, qb);

                                    this.ArchiveWaves_ArchivePickListRows(uniquePickListKeys, sourcePicklistProposalColumnSql, sourcePicklistColumnSql, sourcePicklistNumberingColumnSql, sourcePicklistCorrectionColumnSql, cmd, qb);

                                    Application.DoEvents();

                                    #region ARCHIVE THE MOVE FOR MM
                                    if (moveKeys.Length > 0)
                                    {
                                        qb.Clear();
                                        this.ArchiveWaves_ArchiveMoves(uniqueMoveKeys, cmd, qb, sourceMoveColumnSql, sourceInventoryMoveRowColumnSql);
                                    }
                                    #endregion ARCHIVE THE MOVE FOR MM

                                    #region ARCHIVE FROM TORDENIA_INVD
                                    // The joined string is only used to test whether any inventory
                                    // key exists. The helper receives the list itself.
                                    if (allInventoryKeys.Length > 0)
                                    {
                                        qb.Clear();
                                        this.ArchiveWaves_ArchiveInventoryDetails(inventoryKeys, cmd, qb, sourceInventoryDetailColumnSql);
                                    }
                                    #endregion ARCHIVE FROM TORDENIA_INVD

                                    #region Ship header rows
                                    // Shipping headers and lines are picked by the
                                    // TordeniaSalesShippingDocEntry values taken from
                                    // TORDENIA_DLPL. They are copied only when at least one such
                                    // value was found.
                                    if (allPickListToHandlingunitKeys.Length > 0)
                                    {
                                        #region Copy the ship header rows
                                        qb.Clear();
                                        cmd.CommandText = qb.Append(
                                          "INSERT INTO ", m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_SSHH"), " ( ", sourceSalesHandlingunitHeaderColumnSql, " )", @"
 SELECT ", sourceSalesHandlingunitHeaderColumnSql, @"
 FROM ",
                                          qb.AsIdentifier("TORDENIA_SSHH"), qb.WITH_NOLOCK, "  WHERE ", qb.AsIdentifier("DocEntry"), " IN ( ", allPickListToHandlingunitKeys, " )", "  ORDER BY ",
                                          qb.AsIdentifier("DocEntry"));

                                        cmd.ExecuteNonQuery();
                                        Application.DoEvents();
                                        #endregion

                                        #region Copy the ship line rows
                                        qb.Clear();
                                        // The lines are copied in DocEntry, then LineNum order,
                                        // matching the ordering used for the header copy above.
                                        cmd.CommandText = qb.Append(
                                          "INSERT INTO ", m_archiveSchemaSql, qb.AsIdentifier("TORDENIA_AR_SSHL"), " ( ", sourceSalesHandlingunitLinesColumnSql, " )", @"
 SELECT ", sourceSalesHandlingunitLinesColumnSql, @"
 FROM ",
                                          qb.AsIdentifier("TORDENIA_SSHL"), qb.WITH_NOLOCK, "  WHERE ", qb.AsIdentifier("DocEntry"), " IN ( ", allPickListToHandlingunitKeys, " )", "  ORDER BY ",
                                          qb.AsIdentifier("DocEntry"), ", ", qb.AsIdentifier("LineNum"));

                                        cmd.ExecuteNonQuery();
                                        Application.DoEvents();
                                        #endregion
                                    }
                                    #endregion Ship header rows

                                    #region Wave detail rows
                                    qb.Clear();
                                    // The remaining tables tied to the batch's picklists are
                                    // archived by the helper before the live picklist rows are
                                    // deleted further down.
                                    this.ArchiveWaves_ArchiveLeaftables(uniquePickListKeys, sourceHandlingunitContentColumnSql, sourcePicklistToHmMoveColumnSql, sourceDocumentLineToPicklistColumnSql, sourceWaveDetailColumnSql, cmd, qb);
                                    Application.DoEvents();
                                    #endregion Wave detail rows


                                    #region Remove the logged rows from THE LIVE tables
                                    // Lines are deleted before their header rows, which is the
                                    // reverse of the copy order above.
                                    if (allPickListToHandlingunitKeys.Length > 0)
                                    {
                                        #region Remove the ship line rows from the live table
                                        qb.Clear();
                                        cmd.CommandText = qb.Append(
                                          "DELETE FROM ", qb.AsIdentifier("TORDENIA_SSHL"), "  WHERE ", qb.AsIdentifier("DocEntry"), " IN ( ", allPickListToHandlingunitKeys, " )");
                                        cmd.ExecuteNonQuery();
                                        Application.DoEvents();
                                        #endregion

                                        #region Remove the ship header rows from the live table
                                        qb.Clear();
                                        cmd.CommandText = qb.Append(
                                          "DELETE FROM ", qb.AsIdentifier("TORDENIA_SSHH"), "  WHERE ", qb.AsIdentifier("DocEntry"), " IN ( ", allPickListToHandlingunitKeys, " )");
                                        cmd.ExecuteNonQuery();
                                        Application.DoEvents();
                                        #endregion
                                    }

                                    #region Remove the move rows from the live table
                                    if (moveKeys.Length > 0)
                                    {

                                        // On MSSQL2005, TORDENIA_LPLM and TORDENIA_DLPL constraints are
                                        // switched off only around the TORDENIA_MVLI delete and
                                        // switched back on straight after. If the delete throws,
                                        // the CHECK statements are not run.
                                        if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
                                        {
                                            qb.Clear();
                                            cmd.CommandText = qb.Append(
                                                "ALTER TABLE ", qb.AsIdentifier("TORDENIA_LPLM"), " NOCHECK CONSTRAINT ALL ");
                                            cmd.ExecuteNonQuery();

                                            qb.Clear();
                                            cmd.CommandText = qb.Append(
                                                "ALTER TABLE ", qb.AsIdentifier("TORDENIA_DLPL"), " NOCHECK CONSTRAINT ALL ");
                                            cmd.ExecuteNonQuery();
                                        }

                                        // Move lines are deleted in IN_CLAUSE_LENGTH chunks, in
                                        // the same way as the lookup above, while the two tables'
                                        // constraints are switched off.
                                        for (int i = 0; i < uniqueMoveKeys.Count; i = i + IN_CLAUSE_LENGTH)
                                        {
                                            string s = String.Join(",", uniqueMoveKeys.Skip(i).Take(IN_CLAUSE_LENGTH).ToArray());

                                            qb.Clear();
                                            cmd.CommandText = qb.Append(
                                                "DELETE FROM ", qb.AsIdentifier("TORDENIA_MVLI"), "  WHERE ", qb.AsIdentifier("DocEntry"), " IN (", s, ")");
                                            cmd.ExecuteNonQuery();
                                        }

                                        Application.DoEvents();

                                        if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
                                        {
                                            qb.Clear();
                                            cmd.CommandText = qb.Append(
                                                "ALTER TABLE ", qb.AsIdentifier("TORDENIA_LPLM"), " CHECK CONSTRAINT ALL ");
                                            cmd.ExecuteNonQuery();

                                            qb.Clear();
                                            cmd.CommandText = qb.Append(
                                                "ALTER TABLE ", qb.AsIdentifier("TORDENIA_DLPL"), " CHECK CONSTRAINT ALL ");
                                            cmd.ExecuteNonQuery();
                                        }

                                        // Move headers are deleted only after their lines are gone
                                        // and the constraints on TORDENIA_LPLM and TORDENIA_DLPL
                                        // have been checked again.
                                        for (int i = 0; i < uniqueMoveKeys.Count; i = i + IN_CLAUSE_LENGTH)
                                        {
                                            string s = String.Join(",", uniqueMoveKeys.Skip(i).Take(IN_CLAUSE_LENGTH).ToArray());

                                            qb.Clear();
                                            cmd.CommandText = qb.Append(
                                                "DELETE FROM ", qb.AsIdentifier("TORDENIA_MVHE"), "  WHERE ", qb.AsIdentifier("DocEntry"), " IN (", s, ")");
                                            cmd.ExecuteNonQuery();
                                            Application.DoEvents();
                                        }
                                    }
                                    #endregion

                                    #region Remove the picklist rows from the live table
                                    qb.Clear();
                                    // Picklists are removed before the proposals they point to
                                    // through PickListProposalEntry, so no remaining picklist
                                    // refers to a deleted proposal.
                                    this.ArchiveWaves_ClearPicklistRowsFromLiveDb(uniquePickListKeys, cmd, qb);
                                    #endregion

                                    #region Remove the picklist proposal rows from the live table
                                    this.ArchiveWaves_ClearPicklistProposalRowsFromLiveDb(uniquePickListProposalKeys, cmd, qb);
                                    #endregion
                                    #endregion
                                }

                                #region Remove the rows from wave
                                qb.Clear();
                                // The TORDENIA_WALO rows keyed by WaveKey are removed before the
                                // TORDENIA_WAVE rows they belong to.
                                cmd.CommandText = qb.Append(
                                    "DELETE FROM ", qb.AsIdentifier("TORDENIA_WALO"), "  WHERE ", qb.AsIdentifier("WaveKey"), " IN ( ", waveKeys, " )");
                                cmd.ExecuteNonQuery();
                                Application.DoEvents();
                                #endregion

                                #region Remove the rows from live table
                                qb.Clear();
                                cmd.CommandText = qb.Append(
                                    "DELETE FROM ", qb.AsIdentifier("TORDENIA_WAVE"), "  WHERE ", qb.AsIdentifier("InternalKey"), " IN ( ", waveKeys, " )");
                                cmd.ExecuteNonQuery();
                                Application.DoEvents();
                                #endregion
                            }

                            // Commits the batch. Without this call the scope rolls back when it is
                            // disposed, even if every statement succeeded.
                            tScope.Complete();

                            moveRowsTimer.Stop();

                            // The estimate uses the cumulative wave count, so batches rolled back
                            // by the catch block are not counted in it.
                            var remainingTime = RemainingTime(processedWaves, archivableRows);

                            percent = 0;
                            if (processedWaves != 0)
                            {
                                // Integer division rounds down. For example, 250 of 1,000 waves
                                // gives 25, and 999 of 1,000 gives 99, so 100 is reached only when
                                // every counted wave is processed.
                                percent = processedWaves * 100 / archivableRows;
                            }

                            // Below 100 percent the report shows the estimated time left. At 100
                            // percent it shows the time elapsed since s_currentTime.
                            if (percent < 100)
                            {
                                m_progressReport(string.Format(@"Archivable wave records: {0} / {1} ({2}%), processed picklists: {3}, processed moves: {4}
			Estimated time to complete: {5}", processedWaves.ToString(), archivableRows.ToString(), percent.ToString(), processedPicklists.ToString(), processedMoves.ToString(), DisplayEstimatedTime(remainingTime)), false, firstRun ? 1 : 2);
                            }
                            else
                            {
                                m_progressReport(string.Format(@"Archivable wave records: {0} / {1} ({2}%), processed picklists: {3}, processed moves: {4}
			Consumed time to complete: {5}", processedWaves.ToString(), archivableRows.ToString(), percent.ToString(), processedPicklists.ToString(), processedMoves.ToString(), DisplayEstimatedTime(new TimeSpan(DateTime.Now.Ticks - s_currentTime.Ticks))), false, firstRun ? 1 : 2);
                            }


                            qb.Clear();
                            cmd.ExecuteNonQuery();
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // Only an exception whose message contains this exact text is absorbed.
                        // All others go to the caller, after the scope has already rolled the
                        // batch back.
                        if (ex.Message.Contains(@"462 "))
                        {
                            m_progressReport("Constraint correction", false, 1);

                            // The batch's rows were rolled back, so its counts are taken back to
                            // keep the progress figures right. This must happen here, before the
                            // finally block clears the key collections these counts come from.
                            processedWaves = processedWaves - waveKeysToArchive.Count;
                            processedPicklists = processedPicklists - uniquePickListKeys.Count;
                            processedMoves = processedMoves - uniqueMoveKeys.Count;
                        }
                        else
                        {
                            throw;
                        }
                    }
                    finally
                    {
                        // Runs after every pass, whether it committed, was absorbed or is being
                        // rethrown. It clears the per-batch collections so the next pass starts
                        // empty, and run counts every pass, including failed ones.
                        firstRun = false;
                        run++;
                        Application.DoEvents();
                        uniquePickListProposalKeys.Clear();
                        uniquePickListKeys.Clear();
                        uniqueMoveKeys.Clear();
                        inventoryKeys.Clear();
                        waveKeysToArchive.Clear();
                    }
                }

                // If the last batch left the percentage below 100, a final report with the elapsed
                // time since s_currentTime is still given. This report puts run in the first slot.
                if (percent < 100)
                {
                    m_progressReport(string.Format(@"Archivable records: {0} / {1} ({2}%), processed picklists: {3}, processed moves: {4}
			Consumed time to complete: {5}", run.ToString(), archivableRows.ToString(), percent.ToString(), processedPicklists.ToString(), processedMoves.ToString(), DisplayEstimatedTime(new TimeSpan(DateTime.Now.Ticks - s_currentTime.Ticks))), false, firstRun ? 1 : 2);
                }
            }
            else
            {
                // Nothing qualified in the count, so no transaction is opened and no row is
                // touched.
                m_progressReport(@"No records found to be archived!", false, 1);
            }

            Application.DoEvents();
        }

        /// <summary>
        /// Projects the time left from the average time per processed item. For example, 60 seconds
        /// elapsed for 200 of 1,000 items gives 60 × 800 / 200 = 240 seconds. currentlyProcessed
        /// must be above zero, because integer division by zero throws.
        /// </summary>
        private static TimeSpan RemainingTime(int currentlyProcessed, int objectsToBeArchived)
        {
            return new TimeSpan((DateTime.Now.Ticks - s_currentTime.Ticks) * (objectsToBeArchived - currentlyProcessed) / currentlyProcessed);
        }
        #endregion
    }
}
