/*
 * Sets up the database schema for the QualaRex add-on in a console run. Main sends logging to the
 * console at WARN level and then calls Execute. Execute first adds or updates the item user fields
 * declared on TordeniaItem, then creates or updates the revision numbers table. Each step opens
 * its own connection from the same connection string. An exception from either step ends the run,
 * is logged by Main, and skips the "Done" message.
 */
using System;
using System.Data.Common;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.QualaRex.BusinessObjects;
using Fensanix.Sbo.Logex.QualaRex.BusinessObjects.Definitions.Tables;

namespace AddUpdateScript
{
    class Program
    {
        /// <summary>
        /// Both steps use this string, once for an SBO connection and once for a SQL connection.
        /// </summary>
        private static String CONNECTION_STRING = "Server=dbserver.example;CompanyDB=SBODemo_US_64;ExtraDb=TORDENIA_SBODemo_US_64;UseTrusted=False;DbUserName=<db-user>;DbPassword=<db-password>;UserName=<sbo-user>;Password=<sbo-password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2008;DBCultureInfo=en-US;LicenseServer=localhost:30000";
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        static void Main(string[] args)
        {
            try
            {
                // The appender is set before Execute, so errors raised inside it are written,
                // because Error passes the WARN threshold.
                LogProvider.SetConsoleAppender("WARN");
                Execute();
            }
            catch (Exception e)
            {
                s_log.Error("", e);
            }

            // Pauses only under a debugger, so runs without one exit at once.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine("Press <Enter>");
                Console.ReadLine();
            }
        }

        static void Execute()
        {
            // Field setup comes first; if it throws, the table step is never reached.
            CreatingUDF();
            CreatingTables();
            Console.WriteLine("Done ...");
        }

        private static void CreatingTables()
        {
            using (TordeniaDbConnectionSql conn = new TordeniaDbConnectionSql(CONNECTION_STRING))
            {
                conn.Open();

                Console.WriteLine("Connection is open to database");
                Console.WriteLine("Creating tables");

                // No transaction scope is open around this call.
                conn.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaRevisionNumbersTable));
            }
        }

        private static void CreatingUDF()
        {
            // Complete is reached only after the field update returns; an exception skips it and
            // leaves the scope through Dispose alone.
            using (var t = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (SboConnection conn = new SboConnection(CONNECTION_STRING))
                {
                    conn.Open();

                    Console.WriteLine("Connection is open to database");
                    Console.WriteLine("Creating UDFs");

                    // Adds or updates the user fields declared by column attributes on TordeniaItem,
                    // such as the ask diversion flag.
                    AddUpdateUserFieldsNotInTransaction(conn, typeof(TordeniaItem));
                }

                t.Complete();
            }
        }

        /// <summary>
        /// A new field metadata provider is built on the given connection for each call and gets
        /// all the types at once.
        /// </summary>
        private static void AddUpdateUserFieldsNotInTransaction(SboConnection conn, params Type[] types)
        {
            new Fensanix.Foundation.Data.Sbo.Providers.SboUserFieldMDProvider(conn).AddUpdateUserFields(types);
        }
    }
}
