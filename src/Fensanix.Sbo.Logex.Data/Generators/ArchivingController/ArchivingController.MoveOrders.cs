/*
 * Archives closed TORDENIA_MOHE headers whose UpdateDate is before m_maxDateSql, together with
 * their TORDENIA_MOLI lines, the linked TORDENIA_MVHE/TORDENIA_MVLI documents and the related
 * TORDENIA_INVD rows. It copies those rows into the TORDENIA_AR_ tables under m_archiveSchemaSql
 * and then deletes them from the live tables. A first query only checks whether any candidates
 * exist. After that, batches of up to m_defaultMaxObjectsPerTransaction headers are handled, each
 * in its own transaction scope. Within a batch, the rows are copied before they are deleted, and
 * child tables are emptied before their headers. The batch loop ends when a batch returns fewer
 * headers than the batch size.
 */
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Messages;
using SAPbobsCOM;
using SevenZip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Transactions;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Data.Generators.ArchivingController
{
    public partial class ArchivingController : IArchivingController, IDisposable
    {
	    #region Archiving

	    /// <summary>
	    /// Runs until every matching header has been archived. Because each committed batch deletes
	    /// its headers, the same TOP query returns the next batch on the next pass. If a batch
	    /// throws before scope.Complete, disposing the scope rolls back only that batch, and
	    /// earlier batches stay committed.
	    /// </summary>
	    private void ArchiveMoveOrders()
	    {
		    // One command object serves every statement in this method. Its timeout, transaction
		    // and text are set on it again and again rather than on new commands.
		    System.Data.Common.DbCommand cmd = m_companyDbConn.CreateCommand();
		    DbQueryBuilder builder = m_companyDbConn.DbTool.GetQueryBuilder();

            // The column lists are read from m_companyTableDefs, and the same list serves both the
            // INSERT column list and the SELECT list. The TORDENIA_AR_ tables must therefore have
            // columns with these names, or the copy statements fail.
            DbmUtil.TableDef tableDef = m_companyTableDefs["TORDENIA_MOHE"];
		    string mohe_cols = String.Join(", ", tableDef.Columns.Select(c => builder.AsIdentifier(c.Name)).ToArray());

		    tableDef = m_companyTableDefs["TORDENIA_MOLI"];
		    string moli_cols = String.Join(", ", tableDef.Columns.Select(c => builder.AsIdentifier(c.Name)).ToArray());
            
            tableDef = m_companyTableDefs["TORDENIA_MVHE"];
            string mvhe_cols = String.Join(", ", tableDef.Columns.Select(c => builder.AsIdentifier(c.Name)).ToArray());

            tableDef = m_companyTableDefs["TORDENIA_MVLI"];
		    string mvli_cols = String.Join(", ", tableDef.Columns.Select(c => builder.AsIdentifier(c.Name)).ToArray());

		    tableDef = m_companyTableDefs["TORDENIA_INVD"];
		    string invd_cols = String.Join(", ", tableDef.Columns.Select(c => builder.AsIdentifier(c.Name)).ToArray());
		    	
		    // Holds the distinct header keys of the current batch. It is cleared at the end of
		    // every pass, so its Count is always a per-batch figure.
		    HashSet<int> moheDocEntries = new HashSet<int>();
		    // Holds the distinct TORDENIA_MVLI DocEntry values found through the
		    // BaseType/BaseEntry link. The same keys select rows from both TORDENIA_MVHE and
		    // TORDENIA_MVLI.
		    HashSet<int> mviDocEntries = new HashSet<int>();
		    // Collects TORDENIA_INVD InternalKey values as strings. It is a plain list with no
		    // duplicate check, unlike the two sets above.
		    List<string> invdInternalKeys = new List<string>();
		    // Counts joined result rows, not headers. For example, one header with three linked
		    // lines yields at least three rows. The count is only tested against zero.
		    int eligibleRecords = 0;

			// The first half of the UNION reaches TORDENIA_INVD through TORDENIA_MVLI lines
			// (matching TransType, DocEntry and DocLineNum). The second half matches TORDENIA_INVD
			// rows with TransType "67" whose BaseType and BaseEntry point straight at the header.
			// Both halves restrict headers to the same TOP subquery over closed (DocStatus 'C')
			// headers older than m_maxDateSql. The aliases keep the two DocEntry columns apart for
			// the reader.
			cmd.CommandText = builder.Append("SELECT ", builder.AsIdentifier("TORDENIA_MOHE", "DocEntry"), " AS ", builder.AsIdentifier("TORDENIA_MOHE.DocEntry"), ", ",
					builder.AsIdentifier("TORDENIA_MVLI", "DocEntry"), " AS ", builder.AsIdentifier("TORDENIA_MVLI.DocEntry"), ", ",
					builder.AsIdentifier("TORDENIA_INVD", "InternalKey"), "\r\n",
				" FROM ", builder.AsIdentifier("TORDENIA_MOHE"), builder.WITH_NOLOCK, "\r\n",
				" LEFT JOIN ", builder.AsIdentifier("TORDENIA_MVLI"), builder.WITH_NOLOCK,
					" ON ", builder.AsIdentifier("TORDENIA_MVLI", "BaseType"), " = ", builder.AsString("TORDENIA_MOHE"),
					" AND ", builder.AsIdentifier("TORDENIA_MVLI", "BaseEntry"), " = ", builder.AsIdentifier("TORDENIA_MOHE", "DocEntry"), "\r\n",
				" LEFT JOIN ", builder.AsIdentifier("TORDENIA_INVD"), builder.WITH_NOLOCK,
					  " ON ( ", builder.AsIdentifier("TORDENIA_INVD", "TransType"), " = ", builder.AsString("TORDENIA_MVHE"),
					  " AND ", builder.AsIdentifier("TORDENIA_INVD", "DocEntry"), " = ", builder.AsIdentifier("TORDENIA_MVLI", "DocEntry"),
					  " AND ", builder.AsIdentifier("TORDENIA_INVD", "DocLineNum"), " = ", builder.AsIdentifier("TORDENIA_MVLI", "LineNum"), " )\r\n",
                " WHERE ", builder.AsIdentifier("TORDENIA_MOHE", "DocEntry"), " IN (", "\r\n",
                "     SELECT TOP ", m_defaultMaxObjectsPerTransaction, " ", builder.AsIdentifier("DocEntry"), "\r\n",
                "     FROM ", builder.AsIdentifier("TORDENIA_MOHE"), builder.WITH_NOLOCK, "\r\n",
                "     WHERE ", builder.AsIdentifier("UpdateDate"), " < ", m_maxDateSql,
                    " AND ", builder.AsIdentifier("DocStatus"), " = ", builder.AsString('C'), "\r\n",
                "     ORDER BY ", builder.AsIdentifier("DocEntry"), "\r\n",
                " )\r\n", " UNION\r\n", "SELECT ", builder.AsIdentifier("TORDENIA_MOHE", "DocEntry"), " AS ", builder.AsIdentifier("TORDENIA_MOHE.DocEntry"), ", ",
					builder.AsIdentifier("TORDENIA_MVLI", "DocEntry"), " AS ", builder.AsIdentifier("TORDENIA_MVLI.DocEntry"), ", ",
					builder.AsIdentifier("TORDENIA_INVD", "InternalKey"), "\r\n",
				" FROM ", builder.AsIdentifier("TORDENIA_MOHE"), builder.WITH_NOLOCK, "\r\n",
				" LEFT JOIN ", builder.AsIdentifier("TORDENIA_MVLI"), builder.WITH_NOLOCK,
					" ON ", builder.AsIdentifier("TORDENIA_MVLI", "BaseType"), " = ", builder.AsString("TORDENIA_MOHE"),
					" AND ", builder.AsIdentifier("TORDENIA_MVLI", "BaseEntry"), " = ", builder.AsIdentifier("TORDENIA_MOHE", "DocEntry"), "\r\n",
				" LEFT JOIN ", builder.AsIdentifier("TORDENIA_INVD"), builder.WITH_NOLOCK,
					  " ON ( ", builder.AsIdentifier("TORDENIA_INVD", "TransType"), " = ", builder.AsString("67"),
					  " AND ", builder.AsIdentifier("TORDENIA_INVD", "BaseType"), " = ", builder.AsString("TORDENIA_MOHE"),
					  " AND ", builder.AsIdentifier("TORDENIA_INVD", "BaseEntry"), " = ", builder.AsIdentifier("TORDENIA_MOHE", "DocEntry"), " )\r\n",
                " WHERE ", builder.AsIdentifier("TORDENIA_MOHE", "DocEntry"), " IN (", "\r\n",
                "     SELECT TOP ", m_defaultMaxObjectsPerTransaction, " ", builder.AsIdentifier("DocEntry"), "\r\n",
                "     FROM ", builder.AsIdentifier("TORDENIA_MOHE"), builder.WITH_NOLOCK, "\r\n",
                "     WHERE ", builder.AsIdentifier("UpdateDate"), " < ", m_maxDateSql,
                    " AND ", builder.AsIdentifier("DocStatus"), " = ", builder.AsString('C'), "\r\n",
                "     ORDER BY ", builder.AsIdentifier("DocEntry"), "\r\n",
                " )"
		    );

            // The timeout is set on the shared command, so it also applies to every later SELECT,
            // INSERT and DELETE in the loop.
            if (m_companyDbConn.DbTool.DbServerType == DbServerType.MSSQL)
		    {
			    // Set a longer time-out for SQL Server
			    cmd.CommandTimeout = 900;
		    }

            // Count the exisiting records
            m_progressReport("Checking the exisiting records...", true, 1);
            // Processes pending window messages so the progress text can paint before the
            // long-running query blocks the thread.
            Application.DoEvents();

            // Reads every row just to count it. Since the query is capped by the TOP subquery,
            // this only tells whether at least one candidate header exists.
            using (var rs = cmd.ExecuteReader())
		    {
			    while (rs.Read())
			    {
				    eligibleRecords++;
			    }
		    }

		    // With no candidates, no timer is created and no transaction is opened.
		    if (eligibleRecords > 0)
		    {
			    // Starts true so that the first batch always runs. After each batch it is
			    // recomputed from that batch's distinct header count.
			    bool recordsNotProcessed = true;
			    int processedRecords = 0;

                // The timer returned here is started at the beginning of each batch and stopped
                // after the commit.
                System.Timers.Timer archivingTimer = Archive_TimerInitializing();
			
				while (recordsNotProcessed == true)
				{
                    // Each pass gets its own scope, so every batch commits or rolls back on its
                    // own.
                    using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        // The connection must be enlisted in the ambient transaction before the
                        // command is bound to its local transaction. Otherwise the copy and delete
                        // statements below would run outside the batch scope.
                        m_companyDbConn.EnlistTransaction(Transaction.Current);
                        cmd.Transaction = m_companyDbConn.LocalTransaction;

                        //Start timer
                        archivingTimer.Start();


                        builder.Clear();
                        // Repeats the candidate query with a final ORDER BY on the header key.
                        // Because the previous batch's headers were deleted inside its committed
                        // scope, TOP now selects the next lowest keys.
                        cmd.CommandText = builder.Append("SELECT ", builder.AsIdentifier("TORDENIA_MOHE", "DocEntry"), " AS ", builder.AsIdentifier("TORDENIA_MOHE.DocEntry"), ", ",
                                    builder.AsIdentifier("TORDENIA_MVLI", "DocEntry"), " AS ", builder.AsIdentifier("TORDENIA_MVLI.DocEntry"), ", ",
                                    builder.AsIdentifier("TORDENIA_INVD", "InternalKey"), "\r\n",
                                " FROM ", builder.AsIdentifier("TORDENIA_MOHE"), builder.WITH_NOLOCK, "\r\n",
                                " LEFT JOIN ", builder.AsIdentifier("TORDENIA_MVLI"), builder.WITH_NOLOCK,
                                    " ON ", builder.AsIdentifier("TORDENIA_MVLI", "BaseType"), " = ", builder.AsString("TORDENIA_MOHE"),
                                    " AND ", builder.AsIdentifier("TORDENIA_MVLI", "BaseEntry"), " = ", builder.AsIdentifier("TORDENIA_MOHE", "DocEntry"), "\r\n",
                                " LEFT JOIN ", builder.AsIdentifier("TORDENIA_INVD"), builder.WITH_NOLOCK,
                                      " ON (  ", builder.AsIdentifier("TORDENIA_INVD", "TransType"), " = ", builder.AsString("TORDENIA_MVHE"),
                                      " AND ", builder.AsIdentifier("TORDENIA_INVD", "DocEntry"), " = ", builder.AsIdentifier("TORDENIA_MVLI", "DocEntry"),
                                      " AND ", builder.AsIdentifier("TORDENIA_INVD", "DocLineNum"), " = ", builder.AsIdentifier("TORDENIA_MVLI", "LineNum"), "  )\r\n",
                                " WHERE ", builder.AsIdentifier("TORDENIA_MOHE", "DocEntry"), " IN ( ", "\r\n",
                                "     SELECT TOP ", m_defaultMaxObjectsPerTransaction, " ", builder.AsIdentifier("DocEntry"), "\r\n",
                                "     FROM ", builder.AsIdentifier("TORDENIA_MOHE"), builder.WITH_NOLOCK, "\r\n",
                                "     WHERE ", builder.AsIdentifier("UpdateDate"), " < ", m_maxDateSql,
                                    " AND ", builder.AsIdentifier("DocStatus"), " = ", builder.AsString('C'), "\r\n",
                                "     ORDER BY ", builder.AsIdentifier("DocEntry"), "\r\n",
                                "  )\r\n", " UNION\r\n", "SELECT ", builder.AsIdentifier("TORDENIA_MOHE", "DocEntry"), " AS ", builder.AsIdentifier("TORDENIA_MOHE.DocEntry"), ", ",
                                    builder.AsIdentifier("TORDENIA_MVLI", "DocEntry"), " AS ", builder.AsIdentifier("TORDENIA_MVLI.DocEntry"), ", ",
                                    builder.AsIdentifier("TORDENIA_INVD", "InternalKey"), "\r\n",
                                " FROM ", builder.AsIdentifier("TORDENIA_MOHE"), builder.WITH_NOLOCK, "\r\n",
                                " LEFT JOIN ", builder.AsIdentifier("TORDENIA_MVLI"), builder.WITH_NOLOCK,
                                    " ON ", builder.AsIdentifier("TORDENIA_MVLI", "BaseType"), " = ", builder.AsString("TORDENIA_MOHE"),
                                    " AND ", builder.AsIdentifier("TORDENIA_MVLI", "BaseEntry"), " = ", builder.AsIdentifier("TORDENIA_MOHE", "DocEntry"), "\r\n",
                                " LEFT JOIN ", builder.AsIdentifier("TORDENIA_INVD"),
                                      " ON (  ", builder.AsIdentifier("TORDENIA_INVD", "TransType"), " = ", builder.AsString("67"),
                                      " AND ", builder.AsIdentifier("TORDENIA_INVD", "BaseType"), " = ", builder.AsString("TORDENIA_MOHE"),
                                      " AND ", builder.AsIdentifier("TORDENIA_INVD", "BaseEntry"), " = ", builder.AsIdentifier("TORDENIA_MOHE", "DocEntry"), "  )\r\n",
                                " WHERE ", builder.AsIdentifier("TORDENIA_MOHE", "DocEntry"), " IN ( ", "\r\n",
                                "     SELECT TOP ", m_defaultMaxObjectsPerTransaction, " ", builder.AsIdentifier("DocEntry"), "\r\n",
                                "     FROM ", builder.AsIdentifier("TORDENIA_MOHE"), builder.WITH_NOLOCK, "\r\n",
                                "     WHERE ", builder.AsIdentifier("UpdateDate"), " < ", m_maxDateSql,
                                    " AND ", builder.AsIdentifier("DocStatus"), " = ", builder.AsString('C'), "\r\n",
                                "     ORDER BY ", builder.AsIdentifier("DocEntry"), "\r\n",
                                "  )", "\r\n",
                                " ORDER BY ", builder.AsIdentifier("TORDENIA_MOHE.DocEntry"));

                        using (var rs = cmd.ExecuteReader())
                        {
                            int docsToProcess = 0;

                            while (rs.Read())
                            {
                                // The same header appears on many joined rows, one for each line
                                // or inventory match. The set check counts each header once toward
                                // docsToProcess.
                                int moheDocEntry = Convert.ToInt32(rs["TORDENIA_MOHE.DocEntry"]);
                                if (!moheDocEntries.Contains(moheDocEntry))
                                {
                                    moheDocEntries.Add(moheDocEntry);
                                    docsToProcess++;
                                }

                                // MVLI can be null!
                                int? mviDocEntry = SystemInt32Convertor.ObjectToIntOrNull(rs["TORDENIA_MVLI.DocEntry"]);
                                // Rows with no linked TORDENIA_MVLI line come back as null from
                                // the left join and are skipped.
                                if (mviDocEntry != null && !mviDocEntries.Contains(mviDocEntry.Value))
                                {
                                    mviDocEntries.Add(mviDocEntry.Value);
                                }

                                // A null InternalKey means the row had no matching TORDENIA_INVD
                                // record in either UNION half.
                                int? invdIK = SystemInt32Convertor.ObjectToIntOrNull(rs["InternalKey"]);
                                if (invdIK != null)
                                {
                                    invdInternalKeys.Add(invdIK.Value.ToString());
                                }
                            }

                            // A full batch means more headers may remain, so the loop continues.
                            // For example, with a batch size of 100: 100 headers run another pass
                            // and 37 stop the loop. If exactly 100 were left, one extra pass finds
                            // no rows and commits an empty scope.
                            recordsNotProcessed = false;
                            if(docsToProcess >= m_defaultMaxObjectsPerTransaction)
                            {
                                recordsNotProcessed = true;
                            }
                        }

                        // This is added before the empty check, so an empty final pass adds zero.
                        processedRecords = processedRecords + moheDocEntries.Count;

                        // The key lists below are inserted into IN ( ... ) clauses. They are built
                        // only when the batch has headers.
                        if (moheDocEntries.Count > 0)
                        {
                            // These are formatted by the query builder from the collected values
                            // and placed directly into the SQL text, not passed as parameters.
                            string mohKeys = builder.AsOwnType(moheDocEntries);
                            string mviKeys = builder.AsOwnType(mviDocEntries);
                            string invdKeys = builder.AsOwnType(invdInternalKeys);

                            #region TORDENIA_MOHE and TORDENIA_MOLI

                            builder.Clear();
                            // Copies headers and then lines into the archive schema using the same
                            // column list on both sides. Both copies must finish before the
                            // deletes at the end of the batch remove the source rows.
                            cmd.CommandText = builder.Append("INSERT INTO ", m_archiveSchemaSql, builder.AsIdentifier("TORDENIA_AR_MOHE"), " ( ", mohe_cols, " )",
                                                            "\r\n SELECT ", mohe_cols,
                                                            "\r\n FROM ", builder.AsIdentifier("TORDENIA_MOHE"), builder.WITH_NOLOCK,
                                                            "\r\n WHERE ", builder.AsIdentifier("DocEntry"), " IN ( ", mohKeys, " )",
                                                            "\r\n ORDER BY ", builder.AsIdentifier("DocEntry"));
                            cmd.ExecuteNonQuery();

                            builder.Clear();
                            cmd.CommandText = builder.Append("INSERT INTO ", m_archiveSchemaSql, builder.AsIdentifier("TORDENIA_AR_MOLI"), " ( ", moli_cols, " )",
                                                            "\r\n SELECT ", moli_cols,
                                                            "\r\n FROM ", builder.AsIdentifier("TORDENIA_MOLI"), builder.WITH_NOLOCK,
                                                            "\r\n WHERE ", builder.AsIdentifier("DocEntry"), " IN ( ", mohKeys, " )",
                                                            "\r\n ORDER BY ", builder.AsIdentifier("DocEntry"));
                            cmd.ExecuteNonQuery();

                            #endregion

                            #region TORDENIA_MVHE and dependent tables

                            // The TORDENIA_MVHE and TORDENIA_MVLI copies and deletes run only when
                            // at least one linked line was found. Headers without linked lines
                            // still go through the TORDENIA_MOHE and TORDENIA_MOLI steps below.
                            if (mviDocEntries.Count > 0)
                            {
                                builder.Clear();
                                // Archives the TORDENIA_MVHE headers and TORDENIA_MVLI lines whose
                                // DocEntry appears among the linked line keys gathered from the
                                // read.
                                cmd.CommandText = builder.Append("INSERT INTO ", m_archiveSchemaSql, builder.AsIdentifier("TORDENIA_AR_MVHE"), " ( ", mvhe_cols, " )",
                                                                "\r\n SELECT ", mvhe_cols,
                                                                "\r\n FROM ", builder.AsIdentifier("TORDENIA_MVHE"), builder.WITH_NOLOCK,
                                                                "\r\n WHERE ", builder.AsIdentifier("DocEntry"), " IN ( ", mviKeys, " )",
                                                                "\r\n ORDER BY ", builder.AsIdentifier("DocEntry"));
                                cmd.ExecuteNonQuery();

                                builder.Clear();
                                cmd.CommandText = builder.Append("INSERT INTO ", m_archiveSchemaSql, builder.AsIdentifier("TORDENIA_AR_MVLI"), " ( ", mvli_cols, " )",
                                                                "\r\n SELECT ", mvli_cols,
                                                                "\r\n FROM ", builder.AsIdentifier("TORDENIA_MVLI"), builder.WITH_NOLOCK,
                                                                "\r\n WHERE ", builder.AsIdentifier("DocEntry"), " IN ( ", mviKeys, " )",
                                                                "\r\n ORDER BY ", builder.AsIdentifier("DocEntry"));
                                cmd.ExecuteNonQuery();

                                // The test is on the formatted key string, but the helper gets the
                                // raw list together with the shared command and builder. The
                                // helper therefore writes the command text and runs inside this
                                // same transaction. This step sits inside the linked-line branch,
                                // so it is skipped whenever no TORDENIA_MVLI line was found.
                                if (invdKeys.Length > 0)
                                {
                                    builder.Clear();
                                    ArchiveWaves_ArchiveInventoryDetails(invdInternalKeys, cmd, builder, invd_cols);
                                }

                                // delete rows from TORDENIA_MVLI, TORDENIA_MVHE
                                builder.Clear();
                                // Lines are deleted before their headers, after all copies for
                                // this batch have run.
                                cmd.CommandText = builder.Append("DELETE FROM ", builder.AsIdentifier("TORDENIA_MVLI"),
                                "\r\n WHERE ", builder.AsIdentifier("DocEntry"), " IN ( ", mviKeys, " )");
                                cmd.ExecuteNonQuery();

                                builder.Clear();
                                cmd.CommandText = builder.Append("DELETE FROM ", builder.AsIdentifier("TORDENIA_MVHE"),
                                                            "\r\n WHERE ", builder.AsIdentifier("DocEntry"), " IN ( ", mviKeys, " )");
                                cmd.ExecuteNonQuery();
                            }

                            #endregion

                            // delete rows from TORDENIA_MOLI, TORDENIA_MOHE
                            builder.Clear();
                            // The header-level rows are deleted last, once every dependent table
                            // for these keys has been archived and cleared.
                            cmd.CommandText = builder.Append("DELETE FROM ", builder.AsIdentifier("TORDENIA_MOLI"),
                                                        "\r\n WHERE ", builder.AsIdentifier("DocEntry"), " IN ( ", mohKeys, " )");
                            cmd.ExecuteNonQuery();

                            builder.Clear();
                            cmd.CommandText = builder.Append("DELETE FROM ", builder.AsIdentifier("TORDENIA_MOHE"),
                                                        "\r\n WHERE ", builder.AsIdentifier("DocEntry"), " IN ( ", mohKeys, " )");
                            cmd.ExecuteNonQuery();
                        }

                        // Marks the batch for commit. The actual commit happens when the using
                        // block disposes the scope.
                        scope.Complete();

                        archivingTimer.Stop();
                        // Elapsed time is measured from s_currentTime, not from this batch's
                        // start, so the figure grows across batches. processedRecords is a running
                        // total of distinct headers.
                        m_progressReport($"Currently processed records: {processedRecords.ToString()}, consumed time: {DisplayEstimatedTime(new TimeSpan(DateTime.Now.Ticks - s_currentTime.Ticks))}" , false, 1);
                        Application.DoEvents();
                    }

				    // Clearing the collections after the scope closes keeps the next batch's key
				    // lists and counts from including rows that were already archived.
				    moheDocEntries.Clear();
				    mviDocEntries.Clear();
				    invdInternalKeys.Clear();

                }
		    }
		    else
		    {
                m_progressReport("No records found to be archived!", false, 1);
            }
	    }

	    #endregion

    }
}
