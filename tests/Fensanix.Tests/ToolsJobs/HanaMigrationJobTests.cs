using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Tools.HanaMigrationTool;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The HANA migration tool's job (what its window's Start runs on the chosen company): a product table
    /// that came over without its key sequence gets one that goes on after the highest key; the add-on's
    /// table loses the primary key an older version gave it.
    /// </summary>
    public class HanaMigrationJobTests
    {
        [Fact]
        public void UpdateDatabaseAfterMigration_MakesTheMissingSequenceAfterTheHighestKey()
        {
            using (var connection = ToolJob.OpenCompany())
            {
                connection.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaItemUdfAvailabilityTable));
                string item = "MIG" + Guid.NewGuid().ToString("N").Substring(0, 8);
                ToolJob.Query(connection, "INSERT INTO \"TORDENIA_ITUL\" (\"InternalKey\", \"CreateDateTime\", \"Version\", \"ItemCode\", \"UDFName\") " +
                    "SELECT IFNULL(MAX(\"InternalKey\"), 0) + 40, CURRENT_TIMESTAMP, 1, '" + item + "', 'U_X' FROM \"TORDENIA_ITUL\"");
                int highest = Convert.ToInt32(ToolJob.Query(connection, "SELECT MAX(\"InternalKey\") AS \"K\" FROM \"TORDENIA_ITUL\"").Fields.Item("K").Value);
                ToolJob.Query(connection, "DROP SEQUENCE IF EXISTS \"TORDENIA_ITUL_S\"");

                new TordeniaHanaMigrationProvider(connection).UpdateDatabaseAfterMigration();

                Assert.Equal(highest + 1, Convert.ToInt32(ToolJob.Query(connection, "SELECT \"TORDENIA_ITUL_S\".NEXTVAL AS \"N\" FROM DUMMY").Fields.Item("N").Value));
            }
        }

        [Fact]
        public void UpdateDatabaseAfterMigration_DropsTheAddOnTablesOldPrimaryKey()
        {
            // As the tool's Start: the company is the connection source of the direct connection that drops the key.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionStringOf(ToolJob.UpToDateCompany));
            using (var connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
            {
                // The key an older version gave the add-on's table, which the host reports in its CONSTRAINTS.
                string keys = "SELECT COUNT(*) AS \"N\" FROM \"CONSTRAINTS\" WHERE \"TABLE_NAME\" = 'TORDENIA_ADDON' AND \"COLUMN_NAME\" = 'DbUserName' AND \"SCHEMA_NAME\" = CURRENT_SCHEMA";
                if (Convert.ToInt32(ToolJob.Query(connection, keys).Fields.Item("N").Value) == 0)
                    ToolJob.Query(connection, "ALTER TABLE \"TORDENIA_ADDON\" ADD PRIMARY KEY (\"DbUserName\")");
                Assert.Equal(1, Convert.ToInt32(ToolJob.Query(connection, keys).Fields.Item("N").Value));

                new TordeniaHanaMigrationProvider(connection).UpdateDatabaseAfterMigration();

                Assert.Equal(0, Convert.ToInt32(ToolJob.Query(connection, keys).Fields.Item("N").Value));
            }
        }
    }
}
