/*
 * Checks that the version updater's script preprocessing keeps only the block written for the
 * connection's server type and fills in the schema placeholder.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.Providers;
using Xunit;

namespace Fensanix.Tests.LogexData.Dbv
{
    public class DbVersionUpdaterTests
    {
        /// <summary>
        /// One script holds a {DB-SCHEMA} placeholder and a HANA block and an MSSQL block, each
        /// opened by "--&lt;?DB:" and closed by "--?&gt;".
        /// </summary>
        private const string Script = "SELECT 1 FROM {DB-SCHEMA}.\"T\"--<?DB:HANA WHERE HANA--?>--<?DB:MSSQL WHERE MSSQL--?> ORDER BY 1";

        private static string Preprocess(SboServerType serverType)
        {
            var connectionString = new SboConnectionString { ServerType = serverType, Server = "db", CompanyDB = "SBODEMO", DbUserName = "u", DbPassword = "p" };
            // The connection is disposed as soon as the script text is returned.
            using (var connection = TordeniaDbConnectionMgr.GetDirectConnection(connectionString))
            {
                return new TordeniaDbVersionUpdaterProvider(connection).PreprocessSqlScript(Script);
            }
        }

        [Fact]
        public void ScriptsKeepOnlyTheBlocksOfTheServerType()
        {
            string hana = Preprocess(SboServerType.HANA);
            Assert.Contains(" WHERE HANA", hana);
            Assert.DoesNotContain("MSSQL", hana);
            Assert.DoesNotContain("{DB-SCHEMA}", hana);
            Assert.EndsWith(" ORDER BY 1", hana);

            string msSql = Preprocess(SboServerType.MSSQL2016);
            // On MSSQL the HANA block disappears entirely, so " WHERE MSSQL" runs straight into "
            // ORDER BY 1".
            Assert.Contains(" WHERE MSSQL ORDER BY 1", msSql);
            Assert.DoesNotContain("HANA", msSql);
            Assert.DoesNotContain("--<?DB:", msSql);
        }
    }
}
