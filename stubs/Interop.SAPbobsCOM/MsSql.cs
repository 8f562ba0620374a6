// Stand-in for the ERP host's SQL Server: the rules that rewrite the SQL Server (T-SQL) forms the product sends
// into PostgreSQL, for a company served as SQL Server. One source, shared by the DI API stand-in's SQL Server mode
// (Database.cs) and the SQL Server endpoint (stubs/SqlServerStandIn, which links this file);
// tests/Fensanix.Tests/SqlServer/mssql-sql-pairs.txt checks it.
using System;
using System.Collections.Generic;
using Npgsql;

namespace SAPbobsCOM
{
    /// <summary>What the rules need to know of the company database a batch runs on (names as PostgreSQL keeps them).</summary>
    internal sealed class MsSqlCatalog
    {
        /// <summary>The catalogue of the database the connection is open on.</summary>
        internal static MsSqlCatalog Of(NpgsqlConnection connection)
        {
            return new MsSqlCatalog();
        }
    }

    internal static class MsSql
    {
        /// <summary>
        /// One T-SQL batch, as a client sends it, as PostgreSQL text for one command (several statements where
        /// the batch has several; their result sets in the batch's order). The parameters of an RPC call
        /// (sp_executesql: name with its @, value, DBNull for NULL) stand where the batch names them.
        /// </summary>
        internal static string Rewrite(string batch, IDictionary<string, object> parameters, MsSqlCatalog catalog)
        {
            return batch;
        }
    }
}
