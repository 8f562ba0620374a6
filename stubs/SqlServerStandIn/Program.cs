// Stand-in for the ERP host's SQL Server, the server that the product's SQL Server side reaches through
// System.Data.SqlClient: a TDS endpoint over this machine's PostgreSQL company databases (stubs/db/setup.sh).
// Written from what Mono's SqlClient sends and reads, not from any server's code:
//   pre-login        answered without encryption (the client then sends its login in the clear)
//   LOGIN7           the login is a PostgreSQL role and its password (sa is FENSANIX_DB_ADMIN), checked by
//                    connecting as it; the database is the PostgreSQL database of that name (none: master,
//                    else postgres while no master database exists); 18456 for a failed login, 4060 for a
//                    missing database
//   SQL batch, RPC   each batch (an RPC's: sp_executesql's statement with its typed parameters, a named
//                    procedure as EXEC name @p = @p, …) goes through the T-SQL rules (MsSql.Rewrite, shared with
//                    the DI API stand-in) and runs as one PostgreSQL command; its result sets come back with SQL
//                    Server's types, one row count per statement; a leading USE <db> switches the database; an
//                    RPC's output parameters come back with the values the batch or procedure set
//   transactions     the transaction manager's begin, commit, rollback and save point are PostgreSQL's; each
//                    batch inside a transaction runs under a save point, so that a failed statement leaves the
//                    transaction usable, as on SQL Server
//   attention        cancels the running command
//   redirect         FENSANIX_MSSQL_REDIRECT (database names, or * for any this server lacks) serves the databases
//                    the customer programs name as this machine's company FENSANIX_COMPANY_DB, as FENSANIX_DI_REDIRECT
//                    does for the DI API
// Errors are SQL Server numbers where the product checks them (SqlStateNumber), else 50000, with PostgreSQL's text.
// Usage: SqlServerStandIn.exe [--port 1433]   (FENSANIX_MSSQL_PORT; PostgreSQL at FENSANIX_COMPANY_SERVER,
// default 127.0.0.1:5432). It listens on 127.0.0.1 only, runs until killed and logs one line per login and error.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port;
            if (!int.TryParse(Environment.GetEnvironmentVariable("FENSANIX_MSSQL_PORT"), out port))
            {
                port = 1433;
            }
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] != "--port" || i + 1 == args.Length || !int.TryParse(args[++i], out port))
                {
                    Console.Error.WriteLine("Usage: SqlServerStandIn.exe [--port 1433]");
                    return 1;
                }
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SqlServerStandIn listening on 127.0.0.1:{0}, databases of PostgreSQL at {1}", port, TdsSession.PostgresServer);
            for (int id = 51; ; id++)
            {
                TcpClient client = listener.AcceptTcpClient();
                var session = new TdsSession(client, id);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}
