/*
 * Fixes up a database after migration to HANA in three steps, in a fixed order. It first creates
 * sequences for identity columns of existing tables. Then it drops the primary key of
 * TORDENIA_ADDON when its DbUserName column has a constraint. Last, it creates indices and then
 * foreign keys for every table type. Progress goes through two events, or to the console when
 * nothing subscribes.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DatabaseModeling;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Tools.HanaMigrationTool
{
    public class TordeniaHanaMigrationProvider : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Raised on the thread that calls UpdateDatabaseAfterMigration; MainForm subscribes on its
        /// worker thread.
        /// </summary>
        public event EventHandler<StringFormatEventArgs> ConsoleWriteLineEvent;
        public event EventHandler<StringFormatEventArgs> ConsoleWriteEvent;

        public TordeniaHanaMigrationProvider(SboConnection conn)
        {
            // The caller owns the connection, which must already be open; the queries below run on
            // it directly.
            this.Connection = conn;
        }


        /// <summary>
        /// Sequences first, then the primary-key drop, then indices and foreign keys.
        /// </summary>
        public void UpdateDatabaseAfterMigration()
        {
            this.CreateSequences();
            this.DropPrimaryKeys();
            this.CreateTableIndicesAndForeignKeys();
        }

        /// <summary>
        /// Creates foreign keys and indices.
        /// </summary>
        private void CreateTableIndicesAndForeignKeys()
        {
            // Two separate passes, so every table gets its indices before any table gets foreign
            // keys.
            for (int i = 0; i < TordeniaDbVersionUpdaterProvider.TordeniaTables.Length; i++)
            {
                // Each table type must declare a public static NAME field. It is read outside the
                // try, so a missing field stops the whole run.
                string tableName = TordeniaDbVersionUpdaterProvider.TordeniaTables[i].GetField("NAME").GetValue(null).ToString();
                ConsoleWriteLine("Upgrading table {0,3}/{1} {2}          ", i + 1, TordeniaDbVersionUpdaterProvider.TordeniaTables.Length, tableName);
                try
                {
                    this.Connection.DbTool.CreateUpdateTableNotInTransaction(TordeniaDbVersionUpdaterProvider.TordeniaTables[i], DbTool.TableParts.Indices);
                }
                catch (Exception ex)
                {
                    // Failures are logged at debug level only, and the loop goes on with the next
                    // table.
                    s_log.Debug(ex);
                }
            }

            for (int i = 0; i < TordeniaDbVersionUpdaterProvider.TordeniaTables.Length; i++)
            {
                string tableName = TordeniaDbVersionUpdaterProvider.TordeniaTables[i].GetField("NAME").GetValue(null).ToString();
                ConsoleWriteLine("Upgrading table {0,3}/{1} {2} foreign keys          ", i + 1, TordeniaDbVersionUpdaterProvider.TordeniaTables.Length, tableName);
                try
                {
                    this.Connection.DbTool.CreateUpdateTableNotInTransaction(TordeniaDbVersionUpdaterProvider.TordeniaTables[i], DbTool.TableParts.ForeignKeys);
                }
                catch (Exception ex)
                {
                    s_log.Debug(ex);
                }
            }
        }

        private void DropPrimaryKeys()
        {
            ConsoleWriteLine("Dropping primary keys");
            DbCommand cmd = this.Connection.DbTool.DbConnection.CreateCommand();
            // Any constraint row on this column triggers the drop. The constraint name is read,
            // but it is not used in the ALTER statement.
            cmd.CommandText = "SELECT * FROM \"CONSTRAINTS\" WHERE \"TABLE_NAME\" = 'TORDENIA_ADDON' AND \"COLUMN_NAME\" = 'DbUserName' AND SCHEMA_NAME = CURRENT_SCHEMA";
            s_log.Debug(cmd.CommandText);

            string constraintName = null;
            using (DbDataReader dataReader = cmd.ExecuteReader())
            {
                while (dataReader.Read())
                {
                    constraintName = Convert.ToString(dataReader["CONSTRAINT_NAME"]);
                }
            }

            if (constraintName != null)
            {
                // The drop runs on a separate direct connection, opened only after the reader
                // above is disposed.
                using (TordeniaDbConnectionDirect connectionDirect = TordeniaDbConnectionMgr.GetDirectConnection(this.Connection.ConnectionStringObject))
                {
                    connectionDirect.Open();
                    DbCommand cmdDropPk = connectionDirect.DbTool.DbConnection.CreateCommand();
                    cmdDropPk.CommandText = "ALTER TABLE TORDENIA_ADDON DROP PRIMARY KEY";
                    s_log.Debug(cmdDropPk.CommandText);
                    cmdDropPk.ExecuteNonQuery();
                    constraintName = null;
                }
            }
        }

        private void CreateSequences()
        {
            ConsoleWriteLine("Creating sequences");
            HanaQueryBuilder cbuilder = new HanaQueryBuilder(this.Connection.DbTool);
            foreach (Type item in TordeniaDbVersionUpdaterProvider.TordeniaTables)
            {
                // The table definition includes inherited columns, so an identity column from a
                // base type is found too.
                TableDefXml tableDef = DbmTool.GetTableDef(item, TableDefLayout.FlattenInheritance);
                DbCommand cmd = this.Connection.DbTool.DbConnection.CreateCommand();
                // The name is upper-cased in SQL before being compared with SYS.TABLES; tables
                // that do not exist are skipped.
                cmd.CommandText = "SELECT COUNT(*) AS COUNT " +
                    " FROM SYS.TABLES WHERE SCHEMA_NAME = CURRENT_SCHEMA AND TABLE_NAME = UPPER( " + cbuilder.AsString(tableDef.Name) + " );";
                s_log.Debug(cmd.CommandText);

                bool tableExists = false;
                using (DbDataReader dataReader = cmd.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        tableExists = Convert.ToInt32(dataReader["COUNT"]) > 0;
                    }
                }

                if (tableExists)
                {
                    ConsoleWriteLine("Processing table " + tableDef.Name);

                    foreach (ColumnDefXml item2 in tableDef.ColumnDefs)
                    {
                        if (item2.Identity)
                        {
                            // The start value is the highest existing value plus one, or 1 for an
                            // empty table. For example, a highest id of 41 gives 42. The same
                            // SELECT text and the start value are passed on.
                            int identityColumnMaxValue = (int)this.Connection.CreateCommand("SELECT IFNULL( MAX( " + cbuilder.AsIdentifier(item2.Name) + " ) + 1, 1 ) FROM " + cbuilder.AsIdentifier(tableDef.Name)).ExecuteScalar();
                            (this.Connection.DbTool as HanaTool).AddUpdateSequence(tableDef.Name + "_S", "SELECT IFNULL( MAX( " + cbuilder.AsIdentifier(item2.Name) + " ) + 1, 1 ) FROM " + cbuilder.AsIdentifier(tableDef.Name), identityColumnMaxValue);
                            // Only the first identity column of a table gets a sequence, named
                            // after the table plus "_S".
                            break;
                        }
                    }
                }
            }
        }

        private void ConsoleWriteLine(string format, params object[] arg)
        {
            if (this.ConsoleWriteLineEvent != null)
            {
                StringFormatEventArgs e = new StringFormatEventArgs();
                e.Format = format;
                e.Arg = arg;
                this.ConsoleWriteLineEvent(this, e);
            }
            else
            {
                // Without a subscriber, output goes to the console with the same format and
                // arguments.
                Console.WriteLine(format, arg);
            }
        }

        private void ConsoleWrite(string format, params object[] arg)
        {
            if (this.ConsoleWriteEvent != null)
            {
                StringFormatEventArgs e = new StringFormatEventArgs();
                e.Format = format;
                e.Arg = arg;
                this.ConsoleWriteEvent(this, e);
            }
            else
            {
                Console.Write(format, arg);
            }
        }

    }
}
