/*
 * Moves closed routes whose last update is older than a cutoff out of the live tables, together
 * with the proposals, pick lists, movements, shipping documents, inventory details and side rows
 * reached from them. Each live table's rows go into its AR_ counterpart under the archive schema
 * text, and the originals are then deleted. ArchiveRoutes first turns each live table definition
 * into a quoted column list, then reads every qualifying route key, and then handles routes one at
 * a time. For each route it gathers dependent keys with one joined query and a level-by-level walk
 * over chained movements, and those keys drive a fixed run of INSERT ... SELECT copies and
 * child-before-parent deletes. One command, one query builder, one timer, the counters and the key
 * collections are shared by all routes, so the keys are cleared after each route and a progress
 * report follows every route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data.Generators.ArchivingController
{
    public partial class ArchivingController : IArchivingController, IDisposable
    {
        /// <summary>
        /// Archives each closed, aged route with its dependent pick and movement data, one
        /// transaction per route. A route that fails anywhere is rolled back and counted as
        /// skipped, and the loop goes on with the next route.
        /// </summary>
        private void ArchiveRoutes()
        {
            // A single command runs every query, insert and delete in this method, and each step
            // replaces its CommandText. Its Transaction property is set per route inside the loop,
            // so the route selection before the loop runs without any route transaction.
            System.Data.Common.DbCommand companyDbCommand = m_companyDbConn.CreateCommand();
            // The builder is shared by every statement, which is why each statement starts with
            // Clear before Append. That keeps the text of one statement from running into the
            // next. The column lists below use it only to quote identifiers.
            DbQueryBuilder builderComp = m_companyDbConn.DbTool.GetQueryBuilder(false);

            // Counts routes whose transaction committed. It rises only after scope.Complete and
            // the disposal of the scope have both run without an exception.
            int archivedEntryCount = 0;
            // Counts routes whose work threw at any step, including enlistment or the commit
            // itself. Together with archivedEntryCount it always equals the number of routes
            // already handled in the loop.
            int archivingErrorCount = 0;

            // Column lists are built once from the live table definitions and reused for every
            // route. Each archive table is filled by column name, so it must have these same
            // column names.
            DbmUtil.TableDef tableDef = m_companyTableDefs["TORDENIA_RTHE"];
            // Example: a definition with the columns DocEntry and DocStatus gives the two names
            // quoted by AsIdentifier and joined as "DocEntry, DocStatus" in quoted form. The same
            // string is used as the INSERT column list and as the SELECT list, so source and
            // target columns pair up by position. An exception while these lists are built happens
            // outside the per-route try and ends the whole method before any route is read.
            string commaSeparatedColumnsToCopy_Rouh = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());
            // tableDef is only a scratch variable here. Nothing but the joined string of each step
            // is kept, so reassigning it does not affect the earlier lists.
            tableDef = m_companyTableDefs["TORDENIA_RTLI"];
            string commaSeparatedColumnsToCopy_Routl = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());

            // PLDD, PLHE, PLLI, PLLO and PIOP are all filtered by pick list entries in the
            // statements below, so these five lists go with the pick list key set.
            tableDef = m_companyTableDefs["TORDENIA_PLDD"];
            string commaSeparatedColumnsToCopy_Pldd = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());
            tableDef = m_companyTableDefs["TORDENIA_PLHE"];
            string commaSeparatedColumnsToCopy_Plhe = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());
            tableDef = m_companyTableDefs["TORDENIA_PLLI"];
            string commaSeparatedColumnsToCopy_Plli = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());
            tableDef = m_companyTableDefs["TORDENIA_PLLO"];
            string commaSeparatedColumnsToCopy_Pllo = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());
            tableDef = m_companyTableDefs["TORDENIA_PIOP"];
            string commaSeparatedColumnsToCopy_Piop = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());

            // PLPH and PLPL are filtered by proposal entries, while MVHE and MVLI are filtered by
            // movement entries, which include the chained movements found by the walk.
            tableDef = m_companyTableDefs["TORDENIA_PLPH"];
            string commaSeparatedColumnsToCopy_Plph = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());
            tableDef = m_companyTableDefs["TORDENIA_PLPL"];
            string commaSeparatedColumnsToCopy_Plpl = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());
            tableDef = m_companyTableDefs["TORDENIA_MVHE"];
            string commaSeparatedColumnsToCopy_Mvhe = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());
            tableDef = m_companyTableDefs["TORDENIA_MVLI"];
            string commaSeparatedColumnsToCopy_Mvli = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());

            // The INVD list is passed to the inventory detail helper rather than used here. SSHH
            // and SSHL are filtered by the shipping document entries collected from DLPL.
            tableDef = m_companyTableDefs["TORDENIA_INVD"];
            string commaSeparatedColumnsToCopy_Invd = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());
            tableDef = m_companyTableDefs["TORDENIA_SSHH"];
            string commaSeparatedColumnsToCopy_Sshh = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());
            tableDef = m_companyTableDefs["TORDENIA_SSHL"];
            string commaSeparatedColumnsToCopy_Sshl = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());

            // LPLM is filtered by its PickListDocEntry column and DLPL by its PickListLineDocEntry
            // column, both against the pick list key set.
            tableDef = m_companyTableDefs["TORDENIA_LPLM"];
            string commaSeparatedColumnsToCopy_Lplm = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());
            tableDef = m_companyTableDefs["TORDENIA_DLPL"];
            string commaSeparatedColumnsToCopy_Dlpl = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());

            // WDET rows are moved only when ObjType equals the pick list table name, so this
            // column list serves only those rows.
            tableDef = m_companyTableDefs["TORDENIA_WDET"];
            string commaSeparatedColumnsToCopy_Wdet = String.Join(", ", tableDef.Columns.Select(c => builderComp.AsIdentifier(c.Name)).ToArray());

            // Filled once from the selection below and only read afterwards. Routes are handled in
            // the order the reader returns them, because the selection has no ORDER BY.
            List<int> routesToArchive = new List<int>();
            // Makes the first progress report use Info severity. Every later report uses Warning.
            bool checkHeaderMessageAppearedAlready = true;

            // First Clear of the method: the builder has only quoted identifiers so far, and this
            // statement must start from an empty text.
            builderComp.Clear();
            // Selects routes that are closed and were last updated before the cutoff. A route is
            // excluded while any of its pick lists belongs to a wave that is not closed, so open
            // wave work is never moved.
            companyDbCommand.CommandText = builderComp
                .Append("SELECT ", builderComp.AsIdentifier("DocEntry"), Environment.NewLine
                    , " FROM ", builderComp.AsIdentifier("TORDENIA_RTHE"), builderComp.WITH_NOLOCK, Environment.NewLine
                    , " WHERE ", builderComp.AsIdentifier("TORDENIA_RTHE", "UpdateDate"), " < ", m_maxDateSql, " AND "
                    , builderComp.AsIdentifier("TORDENIA_RTHE", "DocStatus"), " = ", builderComp.AsString('C'), " AND NOT EXISTS ("
                    , Environment.NewLine, "    SELECT *"
                    , Environment.NewLine, "    FROM ", builderComp.AsIdentifier("TORDENIA_PLHE"), builderComp.WITH_NOLOCK
                    , Environment.NewLine, "    INNER JOIN ", builderComp.AsIdentifier("TORDENIA_WAVE"), builderComp.WITH_NOLOCK, " ON "
                    , builderComp.AsIdentifier("TORDENIA_WAVE", "InternalKey"), " = ", builderComp.AsIdentifier("TORDENIA_PLHE", "WaveKey")
                    , Environment.NewLine, "    WHERE ", builderComp.AsIdentifier("TORDENIA_PLHE", "RouteKey"), " = ", builderComp.AsIdentifier("TORDENIA_RTHE", "DocEntry")
                    , " AND ", builderComp.AsIdentifier("TORDENIA_WAVE", "DocStatus"), " <> ", builderComp.AsString('C')
                    , Environment.NewLine, " )"
                    );

            // On HANA this selection can run long, so the timeout is raised to 900 seconds, which
            // is 15 minutes. Other servers keep the command's default timeout.
            if (m_companyDbConn.DbTool.DbServerType == DbServerType.HANA) companyDbCommand.CommandTimeout = 900; //because it is a slow query, 15 minutes timeout is necessary

            // DoEvents lets the form repaint and show the message before the long selection
            // starts.
            m_progressReport("Checking the exisiting records...", true, (Int32)TordeniaMessageSeverity.Info);
            // The selection and every later statement run on the calling thread. The DoEvents
            // calls spread through the method are what let the window process messages between
            // statements.
            Application.DoEvents();

            // All route keys are read and the reader is closed before the loop. The same command
            // object is reused for every statement afterwards, and it cannot be while a reader is
            // open on it.
            using (System.Data.Common.DbDataReader routeReader = companyDbCommand.ExecuteReader())
            {
                // Every qualifying key is held in memory before any route is touched, one int per
                // route.
                while (routeReader.Read())
                {
                    // A DBNull DocEntry makes Convert.ToInt32 throw here, outside the per-route
                    // try, so the whole method ends before any route is archived.
                    routesToArchive.Add(Convert.ToInt32(routeReader["DocEntry"]));
                }
            }

            // These collections live outside the loop and are cleared at its end. Each route
            // therefore starts with empty key sets.
            HashSet<int> plphDocEntriesToArchive = new HashSet<int>();
            // Holds pick list entries of PLHE rows whose proposal belongs to the current route. It
            // drives the copies and deletes of the pick list tables, DLPL, LPLM, PIOP and the pick
            // list WDET rows.
            HashSet<int> pllhDocEntriesToArchive = new HashSet<int>();
            // Starts with the movement entries of lines based directly on this route's pick lists.
            // The walk below then adds the chained movements.
            HashSet<int> mvhe_DocEntriesToArchive = new HashSet<int>();
            // Keeps the inventory detail keys as text because the helper takes this list itself.
            // The joined string made from it is only tested for length.
            List<string> invdKeysToArchive = new List<string>();
            // Holds the shipping document entries taken from DLPL rows that match this route's
            // movement lines by base entry and base line.
            HashSet<int> dlplTordeniaDocEntriesToArchive = new HashSet<int>();

            // With no qualifying route, the timer is never created, no transaction is opened and
            // no per-route report is sent.
            if (routesToArchive.Count > 0)
            {
                // Declared outside the loop so the summary after the loop can read the value from
                // the last iteration.
                Int32 globalPercent = 0;
                // One timer serves all routes. It is started inside each route's work and stopped
                // after it, whether that route succeeded or failed.
                System.Timers.Timer archive_timer = Archive_TimerInitializing();
                // Counts each handled route, committed or skipped. It is raised only after that
                // route's report, so it ends equal to maximum.
                Int32 processed = 0;
                // It cannot be zero inside this branch, so the percentage division below never
                // divides by zero.
                Int32 maximum = routesToArchive.Count;

                // Each route key is handled on its own. A failure in one route is caught inside
                // the loop, so the loop still goes on to the remaining keys.
                foreach (Int32 routeToArchive in routesToArchive)
                {
                    // The try spans scope creation, enlistment, every query and the commit. An
                    // exception from any of them leaves this route's changes uncommitted and sends
                    // control to the catch below.
                    try
                    {
                        // Each route gets its own transaction scope, so one bad route cannot undo
                        // routes that were already committed.
                        using (System.Transactions.TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            // The connection must join the ambient transaction, and the command
                            // must use its local transaction. Without this, the inserts and
                            // deletes would run outside the scope and could not be rolled back.
                            m_companyDbConn.EnlistTransaction(System.Transactions.Transaction.Current);
                            // Set again for every route, because each route has its own scope and
                            // its own enlisted transaction.
                            companyDbCommand.Transaction = m_companyDbConn.LocalTransaction;

                            //loading the timer
                            archive_timer.Start();

                            //collecting the foreign keys
                            builderComp.Clear();
                            // Left joins keep route lines that have no proposal, pick list,
                            // movement, shipping link or inventory detail. Those empty columns
                            // come back as null and are skipped below. The join fans out, so one
                            // key can appear on many rows.
                            companyDbCommand.CommandText = builderComp
                             .Append("SELECT ", builderComp.AsIdentifierWithAlias("TORDENIA_PLPH", "DocEntry", "TORDENIA_PLPH.DocEntry"), ", "
                                , builderComp.AsIdentifierWithAlias("TORDENIA_PLHE", "DocEntry", "TORDENIA_PLHE.DocEntry"), ", "
                                , builderComp.AsIdentifierWithAlias("TORDENIA_MVLI", "DocEntry", "TORDENIA_MVLI.DocEntry"), ", "
                                , builderComp.AsIdentifierWithAlias("TORDENIA_INVD", "InternalKey", "TORDENIA_INVD.InternalKey"), ", "
                                , builderComp.AsIdentifierWithAlias("TORDENIA_DLPL", "TordeniaSalesShippingDocEntry", "TORDENIA_DLPL.TordeniaSalesShippingDocEntry"), Environment.NewLine
                                , " FROM ", builderComp.AsIdentifier("TORDENIA_RTLI"), builderComp.WITH_NOLOCK
                                , Environment.NewLine, " LEFT JOIN ", builderComp.AsIdentifier("TORDENIA_PLPH"), builderComp.WITH_NOLOCK
                                , " ON ", builderComp.AsIdentifier("TORDENIA_PLPH", "RouteLineDocEntry"), " = ", builderComp.AsIdentifier("TORDENIA_RTLI", "DocEntry")
                                , " AND ", builderComp.AsIdentifier("TORDENIA_PLPH", "RouteLineLineNum"), " = ", builderComp.AsIdentifier("TORDENIA_RTLI", "LineNum")
                                , Environment.NewLine, " LEFT JOIN ", builderComp.AsIdentifier("TORDENIA_PLHE"), builderComp.WITH_NOLOCK
                                , " ON ", builderComp.AsIdentifier("TORDENIA_PLHE", "PickListProposalEntry"), " = ", builderComp.AsIdentifier("TORDENIA_PLPH", "DocEntry")
                                , Environment.NewLine, " LEFT JOIN ", builderComp.AsIdentifier("TORDENIA_MVLI"), builderComp.WITH_NOLOCK
                                , " ON ", builderComp.AsIdentifier("TORDENIA_MVLI", "BaseType"), " = ", builderComp.AsString("TORDENIA_PLHE")
                                , " AND ", builderComp.AsIdentifier("TORDENIA_MVLI", "BaseEntry"), " = ", builderComp.AsIdentifier("TORDENIA_PLHE", "DocEntry")
                                , Environment.NewLine, " LEFT JOIN ", builderComp.AsIdentifier("TORDENIA_DLPL"), builderComp.WITH_NOLOCK
                                , " ON ", builderComp.AsIdentifier("TORDENIA_DLPL", "PickListLineDocEntry"), " = ", builderComp.AsIdentifier("TORDENIA_MVLI", "BaseEntry")
                                , " AND ", builderComp.AsIdentifier("TORDENIA_DLPL", "PickListLineLineNum"), " = ", builderComp.AsIdentifier("TORDENIA_MVLI", "BaseLine")
                                , Environment.NewLine, " LEFT JOIN ", builderComp.AsIdentifier("TORDENIA_INVD"), builderComp.WITH_NOLOCK
                                , " ON ", builderComp.AsIdentifier("TORDENIA_INVD", "TransType"), " = ", builderComp.AsString("TORDENIA_MVHE")
                                , " AND ", builderComp.AsIdentifier("TORDENIA_INVD", "DocEntry"), " = ", builderComp.AsIdentifier("TORDENIA_MVLI", "DocEntry")
                                , " AND ", builderComp.AsIdentifier("TORDENIA_INVD", "DocLineNum"), " = ", builderComp.AsIdentifier("TORDENIA_MVLI", "LineNum")
                                , Environment.NewLine, " WHERE ", builderComp.AsIdentifier("TORDENIA_RTLI", "DocEntry"), " = ", routeToArchive
                                );

                            // Every statement goes through the same command. This reader is
                            // therefore closed by its using block before the walk and the inserts
                            // reuse the command.
                            using (System.Data.Common.DbDataReader forKeyReader = companyDbCommand.ExecuteReader())
                            {
                                // One joined row can carry several keys at once. Each column is
                                // checked on its own, so a null from one missing join does not
                                // drop keys found in the other columns of the same row.
                                while (forKeyReader.Read())
                                {
                                    // A null result, tested with HasValue below, means that this
                                    // row has no proposal in that column.
                                    Int32? plph_docEntry_whereTheResultIsNull = Foundation.Convertors.SystemInt32Convertor.ObjectToIntOrNull(forKeyReader["TORDENIA_PLPH.DocEntry"]);
                                    // The sets drop keys repeated by the join fan-out. Each
                                    // document is then copied and deleted once.
                                    if (plph_docEntry_whereTheResultIsNull.HasValue && !plphDocEntriesToArchive.Contains(plph_docEntry_whereTheResultIsNull.Value)) plphDocEntriesToArchive.Add(plph_docEntry_whereTheResultIsNull.Value);

                                    // The pick list header entry goes into
                                    // pllhDocEntriesToArchive, which every pick list table filter
                                    // below uses.
                                    Int32? plhe_docEntry_whereTheResultIsNull = Foundation.Convertors.SystemInt32Convertor.ObjectToIntOrNull(forKeyReader["TORDENIA_PLHE.DocEntry"]);
                                    if (plhe_docEntry_whereTheResultIsNull.HasValue && !pllhDocEntriesToArchive.Contains(plhe_docEntry_whereTheResultIsNull.Value)) pllhDocEntriesToArchive.Add(plhe_docEntry_whereTheResultIsNull.Value);

                                    // The DocEntry of a movement line is the entry of its movement
                                    // header. That is why it goes into the movement header set,
                                    // and why MVHE is later filtered by these values.
                                    Int32? mvhe_docEntry_whereTheResultIsNull = Foundation.Convertors.SystemInt32Convertor.ObjectToIntOrNull(forKeyReader["TORDENIA_MVLI.DocEntry"]);
                                    if (mvhe_docEntry_whereTheResultIsNull.HasValue && !mvhe_DocEntriesToArchive.Contains(mvhe_docEntry_whereTheResultIsNull.Value)) mvhe_DocEntriesToArchive.Add(mvhe_docEntry_whereTheResultIsNull.Value);

                                    // These keys come from INVD rows whose TransType is the
                                    // movement table name and whose entry and line number match
                                    // the movement line.
                                    Int32? invd_key_whereTheResultIsNull = Foundation.Convertors.SystemInt32Convertor.ObjectToIntOrNull(forKeyReader["TORDENIA_INVD.InternalKey"]);
                                    // This is a list, so a key reached through several joined rows
                                    // is kept each time it appears.
                                    if (invd_key_whereTheResultIsNull.HasValue) invdKeysToArchive.Add(invd_key_whereTheResultIsNull.Value.ToString());

                                    // These entries come from DLPL rows matched by the movement
                                    // line's BaseEntry and BaseLine, so shipping documents are
                                    // reached only through movements.
                                    Int32? dlpl_tordeniaDocEntry_whereTheResultIsNull = Foundation.Convertors.SystemInt32Convertor.ObjectToIntOrNull(forKeyReader["TORDENIA_DLPL.TordeniaSalesShippingDocEntry"]);
                                    if (dlpl_tordeniaDocEntry_whereTheResultIsNull.HasValue && !dlplTordeniaDocEntriesToArchive.Contains(dlpl_tordeniaDocEntry_whereTheResultIsNull.Value)) dlplTordeniaDocEntriesToArchive.Add(dlpl_tordeniaDocEntry_whereTheResultIsNull.Value);
                                }
                            }
                            // DoEvents runs between statements while this route's transaction is
                            // still open, so the window keeps processing messages during the
                            // route.
                            Application.DoEvents();

                            //collecting the recursive document connections
                            HashSet<int> mvheDocEntriesChildToArchive = new HashSet<int>(mvhe_DocEntriesToArchive);
                            // Collects only the children found in the current level. It is swapped
                            // in as the next level's parents and then replaced with a new empty
                            // set.
                            HashSet<int> mvheTempHashSet = new HashSet<int>();

                            // Example: if pick list 8 has movement 30, movement 31 is based on 30
                            // and movement 32 is based on 31, the levels are {30}, then {31}, then
                            // {32}, then empty. The loop stops on the empty level, and the
                            // movement set ends as {30, 31, 32}.
                            while (mvheDocEntriesChildToArchive.Count > 0)
                            {
                                builderComp.Clear();
                                // Finds movement lines whose base document is a movement of the
                                // current level. The DocEntry returned is the entry of the chained
                                // movement itself.
                                companyDbCommand.CommandText = builderComp
                                    .Append("SELECT ", builderComp.AsIdentifier("DocEntry"), Environment.NewLine
                                    , " FROM ", builderComp.AsIdentifier("TORDENIA_MVLI"), builderComp.WITH_NOLOCK, Environment.NewLine
                                    , " WHERE ", builderComp.AsIdentifier("BaseType"), " = ", builderComp.AsString("TORDENIA_MVHE")
                                    , " AND ", builderComp.AsIdentifier("BaseEntry"), " IN ( ", mvheDocEntriesChildToArchive, " )"
                                    );
                                using (System.Data.Common.DbDataReader forKeyReader = companyDbCommand.ExecuteReader())
                                {
                                    while (forKeyReader.Read())
                                    {
                                        // DocEntry comes from matched rows rather than from a left
                                        // join, so it is converted directly instead of through the
                                        // nullable conversion.
                                        Int32 mvhe_docEntryChild = Convert.ToInt32(forKeyReader["DocEntry"]);
                                        if (!mvheTempHashSet.Contains(mvhe_docEntryChild))
                                        {
                                            mvheTempHashSet.Add(mvhe_docEntryChild);
                                            // Adding to the HashSet leaves it unchanged when the
                                            // entry is already there, for example when a chained
                                            // movement was also based directly on one of the pick
                                            // lists.
                                            mvhe_DocEntriesToArchive.Add(mvhe_docEntryChild);
                                        }
                                    }
                                }
                                // The next query looks only for children of this level's findings,
                                // not of the whole collected set.
                                mvheDocEntriesChildToArchive = mvheTempHashSet;
                                // A fresh set is needed because the previous one now serves as the
                                // level being queried.
                                mvheTempHashSet = new HashSet<int>();
                            }
                            Application.DoEvents();

                            // Builds the IN lists from the collected keys. The Length checks below
                            // treat an empty string as nothing to copy or delete for that group.
                            string commaSeparatedPlphDocEntriesToArchive = builderComp.AsOwnType(plphDocEntriesToArchive);
                            string commaSeparatedPllhDocEntriesToArchive = builderComp.AsOwnType(pllhDocEntriesToArchive);
                            string commaSeparatedMvheDocEntriesToArchive = builderComp.AsOwnType(mvhe_DocEntriesToArchive);
                            // Joined only so that the Length test further down can tell whether
                            // any inventory detail key was found.
                            string commaSeparatedInvdKeysToArchive = String.Join(", ", invdKeysToArchive.ToArray());
                            string commaSeparatedDlplTordeniaDocEntriesToArchive = builderComp.AsOwnType(dlplTordeniaDocEntriesToArchive);

                            builderComp.Clear();
                            // Header rows are copied before their lines, and every copy runs
                            // before any delete of the same data in this transaction.
                            companyDbCommand.CommandText = builderComp
                            .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_RTHE"), " ( ", commaSeparatedColumnsToCopy_Rouh, " )"
                            , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Rouh
                            , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_RTHE"), builderComp.WITH_NOLOCK, "  WHERE ", builderComp.AsIdentifier("DocEntry"), " = ", routeToArchive, "  ORDER BY ", builderComp.AsIdentifier("DocEntry")
                            );
                            // The number of affected rows is not checked, so a statement that
                            // matches no rows still counts as a success for the route.
                            companyDbCommand.ExecuteNonQuery();
                            Application.DoEvents();

                            builderComp.Clear();
                            companyDbCommand.CommandText = builderComp
                            .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_RTLI"), " ( ", commaSeparatedColumnsToCopy_Routl, " )"
                            , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Routl
                            , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_RTLI"), builderComp.WITH_NOLOCK, "  WHERE ", builderComp.AsIdentifier("DocEntry"), " = ", routeToArchive, "  ORDER BY ", builderComp.AsIdentifier("DocEntry"), ", ", builderComp.AsIdentifier("LineNum")
                            );
                            // Route lines are selected by the route's DocEntry alone, so they need
                            // no collected key set.
                            companyDbCommand.ExecuteNonQuery();
                            Application.DoEvents();

                            // Pick lists, movements, shipping documents and their details are only
                            // reached through proposals. A route without proposals archives just
                            // its header and lines.
                            if (commaSeparatedPlphDocEntriesToArchive.Length > 0)
                            {
                                // Proposal headers are copied first and proposal lines (PLPL)
                                // next, both filtered by the same proposal entries.
                                builderComp.Clear();
                                companyDbCommand.CommandText = builderComp
                                .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_PLPH"), " ( ", commaSeparatedColumnsToCopy_Plph, " )"
                                , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Plph
                                , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_PLPH"), builderComp.WITH_NOLOCK, "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedPlphDocEntriesToArchive, " )", "  ORDER BY ", builderComp.AsIdentifier("DocEntry")
                                );
                                companyDbCommand.ExecuteNonQuery();
                                Application.DoEvents();

                                builderComp.Clear();
                                companyDbCommand.CommandText = builderComp
                                .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_PLPL"), " ( ", commaSeparatedColumnsToCopy_Plpl, " )"
                                , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Plpl
                                , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_PLPL"), builderComp.WITH_NOLOCK, "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedPlphDocEntriesToArchive, " )", "  ORDER BY ", builderComp.AsIdentifier("DocEntry"), ", ", builderComp.AsIdentifier("LineNum")
                                );
                                // PLPL rows are filtered by DocEntry against the proposal entries,
                                // which matches them to their PLPH headers.
                                companyDbCommand.ExecuteNonQuery();
                                Application.DoEvents();

                                // The pick list work sits inside the proposal branch. A route that
                                // has proposals but no pick lists copies and deletes only its
                                // proposals, route lines and route header.
                                if (commaSeparatedPllhDocEntriesToArchive.Length > 0)
                                {
                                    builderComp.Clear();
                                    companyDbCommand.CommandText = builderComp
                                   .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_PLHE"), " ( ", commaSeparatedColumnsToCopy_Plhe, " )"
                                   , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Plhe
                                   , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_PLHE"), "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )", "  ORDER BY ", builderComp.AsIdentifier("DocEntry")
                                   );
                                    // Pick list headers are copied before PLDD, PLLI and PLLO,
                                    // which are filtered by the same pick list keys.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();
                                    Application.DoEvents();

                                    builderComp.Clear();
                                    companyDbCommand.CommandText = builderComp
                                    .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_PLDD"), " ( ", commaSeparatedColumnsToCopy_Pldd, " )"
                                    , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Pldd
                                    , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_PLDD"), builderComp.WITH_NOLOCK, "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )", "  ORDER BY ", builderComp.AsIdentifier("DocEntry")
                                    );
                                    // PLDD rows are matched by DocEntry against the pick list
                                    // entries.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();

                                    builderComp.Clear();
                                    companyDbCommand.CommandText = builderComp
                                    .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_PLLI"), " ( ", commaSeparatedColumnsToCopy_Plli, " )"
                                    , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Plli
                                    , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_PLLI"), builderComp.WITH_NOLOCK, "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )", "  ORDER BY ", builderComp.AsIdentifier("DocEntry"), ", ", builderComp.AsIdentifier("LineNum")
                                    );
                                    // Pick list lines are ordered by entry and then by line
                                    // number, the same ordering used for the other line tables.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();

                                    builderComp.Clear();
                                    companyDbCommand.CommandText = builderComp
                                    .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_PLLO"), " ( ", commaSeparatedColumnsToCopy_Pllo, " )"
                                    , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Pllo
                                    , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_PLLO"), builderComp.WITH_NOLOCK, "  WHERE ", builderComp.AsIdentifier("PickListDocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )", "  ORDER BY ", builderComp.AsIdentifier("PickListDocEntry")
                                    );
                                    // PLLO is filtered by its PickListDocEntry column instead of
                                    // DocEntry, and it is ordered by that same column.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();

                                    // Movement data is copied only when the walk found at least
                                    // one movement. Without pick lists this block is never
                                    // reached, so no movement is moved on its own.
                                    if (commaSeparatedMvheDocEntriesToArchive.Length > 0)
                                    {
                                        builderComp.Clear();
                                        companyDbCommand.CommandText = builderComp
                                        .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_MVHE"), " ( ", commaSeparatedColumnsToCopy_Mvhe, " )"
                                        , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Mvhe
                                        , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_MVHE"), builderComp.WITH_NOLOCK, "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedMvheDocEntriesToArchive, " )", "  ORDER BY ", builderComp.AsIdentifier("DocEntry")
                                        );
                                        // Movement headers are copied before movement lines, both
                                        // filtered by the full movement set including the chained
                                        // entries.
                                        companyDbCommand.ExecuteNonQuery();
                                        Application.DoEvents();

                                        builderComp.Clear();
                                        companyDbCommand.CommandText = builderComp
                                        .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_MVLI"), " ( ", commaSeparatedColumnsToCopy_Mvli, " )"
                                        , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Mvli
                                        , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_MVLI"), builderComp.WITH_NOLOCK, "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedMvheDocEntriesToArchive, " )", "  ORDER BY ", builderComp.AsIdentifier("DocEntry"), ", ", builderComp.AsIdentifier("LineNum")
                                        );
                                        // MVLI rows are matched by their DocEntry, which is the
                                        // movement header entry, and ordered by entry and then by
                                        // line number.
                                        companyDbCommand.ExecuteNonQuery();
                                        Application.DoEvents();
                                    }

                                    // The joined text is used only for this test. The helper
                                    // receives the original list and the prepared INVD column
                                    // list.
                                    if (commaSeparatedInvdKeysToArchive.Length > 0)
                                    {
                                        // The builder is cleared before the helper receives it, so
                                        // the helper starts with an empty statement text.
                                        builderComp.Clear();
                                        // Inventory details are copied by a shared helper, which
                                        // is given the key list and the prepared column list.
                                        ArchiveWaves_ArchiveInventoryDetails(invdKeysToArchive, companyDbCommand, builderComp, commaSeparatedColumnsToCopy_Invd);
                                    }

                                    // Shipping documents are copied here, headers (SSHH) before
                                    // lines (SSHL). Their deletes come later, after the DLPL rows
                                    // that point at them have been deleted.
                                    if (commaSeparatedDlplTordeniaDocEntriesToArchive.Length > 0)
                                    {
                                        builderComp.Clear();
                                        companyDbCommand.CommandText = builderComp
                                        .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_SSHH"), " ( ", commaSeparatedColumnsToCopy_Sshh, " )"
                                        , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Sshh
                                        , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_SSHH"), builderComp.WITH_NOLOCK, "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedDlplTordeniaDocEntriesToArchive, " )", "  ORDER BY ", builderComp.AsIdentifier("DocEntry")
                                        );
                                        // Shipping headers are matched by DocEntry against the
                                        // entries collected from DLPL.
                                        companyDbCommand.ExecuteNonQuery();
                                        Application.DoEvents();

                                        builderComp.Clear();
                                        companyDbCommand.CommandText = builderComp
                                        .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_SSHL"), " ( ", commaSeparatedColumnsToCopy_Sshl, " )"
                                        , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Sshl
                                        , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_SSHL"), "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedDlplTordeniaDocEntriesToArchive, " )", "  ORDER BY ", builderComp.AsIdentifier("DocEntry"), ", ", builderComp.AsIdentifier("LineNum")
                                        );
                                        // Shipping lines are filtered by the same shipping
                                        // document entries as their headers and ordered by entry
                                        // and then by line number.
                                        companyDbCommand.ExecuteNonQuery();
                                        Application.DoEvents();
                                    }

                                    builderComp.Clear();
                                    companyDbCommand.CommandText = builderComp
                                    .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_PIOP"), " ( ", commaSeparatedColumnsToCopy_Piop, " )"
                                    , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Piop
                                    , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_PIOP"), builderComp.WITH_NOLOCK, "  WHERE ", builderComp.AsIdentifier("PickListDocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )", "  ORDER BY ", builderComp.AsIdentifier("InternalKey")
                                    );
                                    // PIOP is filtered by PickListDocEntry and ordered by
                                    // InternalKey rather than by the pick list key.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();

                                    // These side tables are deleted right after being copied,
                                    // while the pick list keys are still in use.
                                    builderComp.Clear();
                                    companyDbCommand.CommandText = builderComp
                                    .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_PIOP"), "  WHERE ", builderComp.AsIdentifier("PickListDocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )"
                                    );
                                    // This delete and the matching deletes of LPLM, DLPL and WDET
                                    // each come right after their own copy, inside the same
                                    // transaction as the copy.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();

                                    builderComp.Clear();
                                    companyDbCommand.CommandText = builderComp
                                    .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_LPLM"), " ( ", commaSeparatedColumnsToCopy_Lplm, " )"
                                    , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Lplm
                                    , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_LPLM"), builderComp.WITH_NOLOCK, "  WHERE ", builderComp.AsIdentifier("PickListDocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )", "  ORDER BY ", builderComp.AsIdentifier("InternalKey")
                                    );
                                    // LPLM rows are filtered by PickListDocEntry against the pick
                                    // list entries.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();

                                    builderComp.Clear();
                                    companyDbCommand.CommandText = builderComp
                                    .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_LPLM"), "  WHERE ", builderComp.AsIdentifier("PickListDocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )"
                                    );
                                    // Removes the LPLM rows that were just copied, using the same
                                    // filter as the copy.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();

                                    builderComp.Clear();
                                    companyDbCommand.CommandText = builderComp
                                    .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_DLPL"), " ( ", commaSeparatedColumnsToCopy_Dlpl, " )"
                                    , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Dlpl
                                    , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_DLPL"), builderComp.WITH_NOLOCK, "  WHERE ", builderComp.AsIdentifier("PickListLineDocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )", "  ORDER BY ", builderComp.AsIdentifier("InternalKey")
                                    );
                                    // DLPL rows are filtered by PickListLineDocEntry, the same
                                    // column that the key query joined to the movement line's
                                    // BaseEntry.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();

                                    builderComp.Clear();
                                    companyDbCommand.CommandText = builderComp
                                    .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_DLPL"), "  WHERE ", builderComp.AsIdentifier("PickListLineDocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )"
                                    );
                                    // The DLPL rows that link pick list lines to shipping
                                    // documents are removed here, before the shipping documents
                                    // themselves are deleted further down.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();

                                    builderComp.Clear();
                                    // Only event rows of pick list type are copied and deleted,
                                    // matched by their pick list keys.
                                    companyDbCommand.CommandText = builderComp
                                    .Append("INSERT INTO ", m_archiveSchemaSql, builderComp.AsIdentifier("TORDENIA_AR_WDET"), " ( ", commaSeparatedColumnsToCopy_Wdet, " )"
                                    , Environment.NewLine, " SELECT ", commaSeparatedColumnsToCopy_Wdet
                                    , Environment.NewLine, " FROM ", builderComp.AsIdentifier("TORDENIA_WDET"), builderComp.WITH_NOLOCK, "  WHERE ", builderComp.AsIdentifier("ObjType"), " = ", builderComp.AsString("TORDENIA_PLHE"), " AND ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )"
                                    , "  ORDER BY ", builderComp.AsIdentifier("ObjType"), ", ", builderComp.AsIdentifier("DocEntry")
                                    );
                                    // The copy filters on both ObjType and DocEntry, so rows of
                                    // other object types that share an entry number stay in the
                                    // live table.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();

                                    builderComp.Clear();
                                    companyDbCommand.CommandText = builderComp
                                    .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_WDET"), "  WHERE ", builderComp.AsIdentifier("ObjType"), " = ", builderComp.AsString("TORDENIA_PLHE"), " AND ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )"
                                    );
                                    // Uses the same two conditions as the copy above, so exactly
                                    // the rows just copied are removed.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();

                                    // Shipping lines are removed before their headers.
                                    if (commaSeparatedDlplTordeniaDocEntriesToArchive.Length > 0)
                                    {
                                        // Removes the shipping lines of the documents collected
                                        // from DLPL. The SSHH delete that follows then finds no
                                        // remaining lines for those headers.
                                        builderComp.Clear();
                                        companyDbCommand.CommandText = builderComp
                                        .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_SSHL"), "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedDlplTordeniaDocEntriesToArchive, " )"
                                        );
                                        companyDbCommand.ExecuteNonQuery();
                                        Application.DoEvents();

                                        builderComp.Clear();
                                        companyDbCommand.CommandText = builderComp
                                        .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_SSHH"), "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedDlplTordeniaDocEntriesToArchive, " )"
                                        );
                                        // Removes the shipping headers once their lines are gone.
                                        companyDbCommand.ExecuteNonQuery();
                                        Application.DoEvents();
                                    }

                                    // Movement lines are removed before their headers. The
                                    // movement set includes the chained movements found above.
                                    if (commaSeparatedMvheDocEntriesToArchive.Length > 0)
                                    {
                                        // Movement lines of every collected movement are removed,
                                        // the chained ones included.
                                        builderComp.Clear();
                                        companyDbCommand.CommandText = builderComp
                                        .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_MVLI"), "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedMvheDocEntriesToArchive, " )"
                                        );
                                        companyDbCommand.ExecuteNonQuery();
                                        Application.DoEvents();

                                        builderComp.Clear();
                                        companyDbCommand.CommandText = builderComp
                                        .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_MVHE"), "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedMvheDocEntriesToArchive, " )"
                                        );
                                        // Removes the movement headers once no movement line in
                                        // the set remains.
                                        companyDbCommand.ExecuteNonQuery();
                                        Application.DoEvents();
                                    }

                                    // Pick list children go first, and the pick list headers are
                                    // deleted last in this group.
                                    builderComp.Clear();
                                    // PLLO rows are removed by their PickListDocEntry column,
                                    // matching the earlier copy.
                                    companyDbCommand.CommandText = builderComp
                                    .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_PLLO"), "  WHERE ", builderComp.AsIdentifier("PickListDocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )"
                                    );
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();

                                    builderComp.Clear();
                                    companyDbCommand.CommandText = builderComp
                                    .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_PLDD"), "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )"
                                    );
                                    // PLDD rows are removed by DocEntry against the pick list
                                    // entries.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();

                                    builderComp.Clear();
                                    companyDbCommand.CommandText = builderComp
                                    .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_PLLI"), "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )"
                                    );
                                    // Removes the pick list lines before their headers.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();

                                    builderComp.Clear();
                                    companyDbCommand.CommandText = builderComp
                                    .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_PLHE"), "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedPllhDocEntriesToArchive, " )"
                                    );
                                    // Runs after every table that was filtered by pick list keys
                                    // has been emptied of those keys.
                                    companyDbCommand.ExecuteNonQuery();
                                    Application.DoEvents();
                                }

                                // Proposal lines and headers are deleted only after the pick lists
                                // that point at them are gone.
                                builderComp.Clear();
                                // Sits outside the pick list check, so proposal rows are deleted
                                // even when no pick list was found for them.
                                companyDbCommand.CommandText = builderComp
                                .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_PLPL"), "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedPlphDocEntriesToArchive, " )"
                                );
                                companyDbCommand.ExecuteNonQuery();
                                Application.DoEvents();

                                builderComp.Clear();
                                companyDbCommand.CommandText = builderComp
                                .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_PLPH"), "  WHERE ", builderComp.AsIdentifier("DocEntry"), " IN ( ", commaSeparatedPlphDocEntriesToArchive, " )"
                                );
                                // Removes the proposal headers once their lines are gone.
                                companyDbCommand.ExecuteNonQuery();
                                Application.DoEvents();
                            }

                            // Route lines and then the route header are deleted last, after every
                            // row that references them.
                            builderComp.Clear();
                            // Runs for every route, with or without proposals, because the route
                            // lines need no collected keys.
                            companyDbCommand.CommandText = builderComp
                            .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_RTLI"), "  WHERE ", builderComp.AsIdentifier("DocEntry"), " = ", routeToArchive
                            );
                            companyDbCommand.ExecuteNonQuery();
                            Application.DoEvents();

                            builderComp.Clear();
                            companyDbCommand.CommandText = builderComp
                            .Append("DELETE FROM ", builderComp.AsIdentifier("TORDENIA_RTHE"), "  WHERE ", builderComp.AsIdentifier("DocEntry"), " = ", routeToArchive
                            );
                            // The route header goes last. After this, the live tables hold no row
                            // of this route that the statements above cover.
                            companyDbCommand.ExecuteNonQuery();
                            Application.DoEvents();

                            // Commits only after every copy and delete for this route has run. An
                            // exception before this point disposes the scope uncommitted, so the
                            // route stays in the live tables and nothing of it stays in the
                            // archive.
                            scope.Complete();
                        }
                        // Counted only after the commit, so the archived count covers fully moved
                        // routes only.
                        archivedEntryCount = archivedEntryCount + 1;
                    }
                    catch
                    {
                        // Any failure in this route's work lands here. The route is left in place
                        // and reported as skipped.
                        archivingErrorCount = archivingErrorCount + 1;
                    }

                    // Runs after both the success path and the catch, so the timer never keeps
                    // running into the handling of the next route.
                    archive_timer.Stop();

                    // processed is still the count before this route, so inside the loop the value
                    // stays below 100. For example, with 4 routes the last iteration shows 3 * 100
                    // / 4 = 75%. The summary after the loop then prints the elapsed time.
                    globalPercent = processed == 0 ? 0 : (processed * 100) / maximum;
                    // The message labels archivedEntryCount as processed routes and
                    // archivingErrorCount as skipped routes, while {0} is processed. Example: if
                    // the third of 4 routes fails after two commits, the report reads 2 / 4 (50%),
                    // processed routes: 2, skipped routes: 1.
                    if (globalPercent < 100)
                    {
                        // The second argument is false here, while the report before the route
                        // selection passes true.
                        m_progressReport(String.Format("Archivable records: {0} / {1} ({2}%), processed routes: {3}, skipped routes: {4}", processed.ToString(), maximum.ToString(), globalPercent.ToString(), archivedEntryCount.ToString(), archivingErrorCount.ToString())
                        , false, checkHeaderMessageAppearedAlready ? (Int32)TordeniaMessageSeverity.Info : (Int32)TordeniaMessageSeverity.Warning);
                    }
                    else
                    {
                        // Elapsed time is measured from s_currentTime, not from the start of this
                        // method.
                        m_progressReport(String.Format("Archivable records: {0} / {1} ({2}%), processed routes: {3}, skipped routes: {4}\r\n\t\t\tConsumed time to complete: {5}", processed.ToString(), maximum.ToString(), globalPercent.ToString(), archivedEntryCount.ToString(), archivingErrorCount.ToString(), DisplayEstimatedTime(new TimeSpan(DateTime.Now.Ticks - s_currentTime.Ticks)))
                        , false, checkHeaderMessageAppearedAlready ? (Int32)TordeniaMessageSeverity.Info : (Int32)TordeniaMessageSeverity.Warning);
                    }
                    // Cleared after the first report, so only that report uses Info.
                    checkHeaderMessageAppearedAlready = false;

                    // Raised after the report, which is why each report shows the count from
                    // before the current route.
                    processed = processed + 1;
                    Application.DoEvents();

                    // Clears the keys so the next route collects its own documents only.
                    plphDocEntriesToArchive.Clear();
                    // These Clear calls run after the catch as well, so keys collected by a failed
                    // route never carry into the next route.
                    pllhDocEntriesToArchive.Clear();
                    mvhe_DocEntriesToArchive.Clear();
                    invdKeysToArchive.Clear();
                    dlplTordeniaDocEntriesToArchive.Clear();
                }

                // Reports the final totals and the elapsed time when the last in-loop report did
                // not reach 100%.
                if (globalPercent < 100)
                {
                    // By now processed equals maximum. The flag is false after the first in-loop
                    // report, so this summary is sent with Warning severity.
                    m_progressReport(String.Format("Archivable records: {0} / {1} ({2}%), processed routes: {3}, skipped routes: {4}\r\n\t\t\tConsumed time to complete: {5}", processed.ToString(), maximum.ToString(), globalPercent.ToString(), archivedEntryCount.ToString(), archivingErrorCount.ToString(), DisplayEstimatedTime(new TimeSpan(DateTime.Now.Ticks - s_currentTime.Ticks)))
                        , false, checkHeaderMessageAppearedAlready ? (Int32)TordeniaMessageSeverity.Info : (Int32)TordeniaMessageSeverity.Warning);
                }
            }
            else
            {
                // Nothing met the criteria, so no transaction is opened and the counts stay at
                // zero.
                m_progressReport("No records found to be archived!", false, (Int32)TordeniaMessageSeverity.Info);
            }

            // Runs after either branch, so the last report can be shown before control returns to
            // the caller.
            Application.DoEvents();
        }
    }
}
