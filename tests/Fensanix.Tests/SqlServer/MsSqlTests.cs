using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Npgsql;
using Xunit;

namespace Fensanix.Tests.SqlServer
{
    /// <summary>
    /// The T-SQL rules of the SQL Server stand-in (MsSql.Rewrite with the catalogue of the up-to-date test company,
    /// FENSANIX_COMPANY_DB) on the batches of mssql-sql-pairs.txt: each gives its PostgreSQL text, which runs on the
    /// company in a transaction that is rolled back.
    /// </summary>
    public class MsSqlTests
    {
        /// <summary>The test company's database as its own role, as the DI API stand-in opens it.</summary>
        internal static NpgsqlConnection OpenCompany()
        {
            // The setting is "host:port". For example, "db:6000" gives host db and port 6000,
            // while "db" alone falls back to port 5432.
            var server = SqlServerCompany.Setting("FENSANIX_COMPANY_SERVER", "127.0.0.1:5432").Split(':');
            var company = SqlServerCompany.Setting("FENSANIX_COMPANY_DB", "SBOTEST");
            // The user name is the database's own name. Pooling is off, so disposing the
            // connection closes it for real.
            var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder
            {
                Host = server[0],
                Port = server.Length > 1 ? int.Parse(server[1]) : 5432,
                Database = company,
                Username = company,
                Password = SqlServerCompany.Setting("FENSANIX_DB_PASSWORD", "fensanix"),
                Pooling = false,
            }.ConnectionString);
            connection.Open();
            return connection;
        }

        internal static string Rewrite(string batch, IDictionary<string, object> parameters, NpgsqlConnection connection, IDictionary<string, string> outputs = null)
        {
            var assembly = typeof(SAPbobsCOM.Company).Assembly;
            // The catalogue is built again from the connection on every call, so each rewrite sees
            // the current schema.
            var catalog = assembly.GetType("SAPbobsCOM.MsSqlCatalog").GetMethod("Of", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { connection });
            return (string)assembly.GetType("SAPbobsCOM.MsSql").GetMethod("Rewrite", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { batch, parameters, catalog, outputs });
        }

        private static string Normalized(string sql)
        {
            // Makes comparisons ignore \r\n against \n and any blank lines or spaces at either
            // end.
            return sql.Replace("\r\n", "\n").Trim();
        }

        private sealed class Pair
        {
            public string Batch;
            public string Postgres;
            public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
            public readonly Dictionary<string, string> Outputs = new Dictionary<string, string>();
        }

        /// <summary>The pairs of mssql-sql-pairs.txt beside this file.</summary>
        private static List<Pair> Pairs([CallerFilePath] string here = null)
        {
            // Parser state: current points at the builder being filled. That is the batch until
            // "=>", then the PostgreSQL part until "----".
            var pairs = new List<Pair>();
            var pair = new Pair();
            var batch = new StringBuilder();
            var postgres = new StringBuilder();
            StringBuilder current = batch;
            foreach (var line in File.ReadAllLines(Path.Combine(Path.GetDirectoryName(here), "mssql-sql-pairs.txt")))
            {
                // "#" lines are skipped only before any batch text; later they are kept as SQL.
                if (current == batch && batch.Length == 0 && line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                if (current == batch && batch.Length == 0 && line.StartsWith("@", StringComparison.Ordinal) && line.Contains(": "))
                {
                    // An input parameter such as "@Code: A1" is stored as key "@Code" with the
                    // string value "A1". Values are always strings.
                    pair.Parameters[line.Substring(0, line.IndexOf(": ", StringComparison.Ordinal))] = line.Substring(line.IndexOf(": ", StringComparison.Ordinal) + 2);
                }
                else if (current == batch && batch.Length == 0 && line.StartsWith("@", StringComparison.Ordinal) && line.EndsWith(" OUTPUT", StringComparison.Ordinal))
                {
                    // An output parameter such as "@n int OUTPUT" goes in as DBNull. Its type is
                    // every word between the name and OUTPUT, here "int".
                    string[] words = line.Split(' ');
                    pair.Parameters[words[0]] = DBNull.Value;
                    pair.Outputs[words[0]] = string.Join(" ", words, 1, words.Length - 2);
                }
                else if (line == "=>")
                {
                    current = postgres;
                }
                else if (line == "----")
                {
                    // A pair is added only when "----" closes it, so text after the last separator
                    // is not collected.
                    pair.Batch = Normalized(batch.ToString());
                    pair.Postgres = Normalized(postgres.ToString());
                    pairs.Add(pair);
                    pair = new Pair();
                    batch.Clear();
                    postgres.Clear();
                    current = batch;
                }
                else if (current.Length > 0 || line.Trim().Length > 0)
                {
                    // Blank lines are dropped until the current part has text; after that they are
                    // kept.
                    current.Append(line).Append('\n');
                }
            }
            return pairs;
        }

        [Fact]
        public void TheRulesTakeTheProductsBatchesAsThePairsSayAndPostgreSqlRunsThem()
        {
            var wrong = new List<string>();
            using (var connection = OpenCompany())
            {
                foreach (var pair in Pairs())
                {
                    // The product sends its batches with \r\n line ends.
                    var result = Normalized(Rewrite(pair.Batch.Replace("\n", "\r\n"), pair.Parameters.Count > 0 ? pair.Parameters : null, connection, pair.Outputs));
                    // A mismatching batch is recorded and not executed.
                    if (result != pair.Postgres)
                    {
                        wrong.Add(pair.Batch + "\n gives " + result + "\n not " + pair.Postgres);
                        continue;
                    }
                    try
                    {
                        using (var transaction = connection.BeginTransaction())
                        {
                            // The reader is opened right away and every further result is stepped
                            // through, so an error in any later statement of the batch is raised
                            // here.
                            using (var command = new NpgsqlCommand(result, connection, transaction))
                            using (var reader = command.ExecuteReader())
                            {
                                while (reader.NextResult())
                                {
                                }
                            }
                            // Rolling back leaves the company's data as it was before each batch.
                            transaction.Rollback();
                        }
                    }
                    catch (PostgresException e)
                    {
                        // Only PostgreSQL errors are collected; any other exception ends the test.
                        wrong.Add(pair.Batch + "\n fails: " + e.Message);
                    }
                }
            }
            Assert.True(wrong.Count == 0, string.Join("\n----\n", wrong));
            // Requires at least ten pairs, so a file that parses to few or none cannot pass the
            // first check trivially.
            Assert.True(Pairs().Count >= 10);
        }
    }
}
