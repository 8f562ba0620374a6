using System;
using System.IO;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Tools.Robot;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The wave workload's functions, as the update tool makes them: a wave the pick-list robot groups is not
    /// started (N) and locked by nobody; once the manager locks it and a second picker locks an item of it (the
    /// providers' lock rows, each in the picker's own process) and a line is picked in part, it is in progress (I)
    /// and locked by both.
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class WaveFunctionsJobTests
    {
        [Fact]
        public void WaveStatusAndLockingUsers_FollowItsPickListsAndLocks()
        {
            using (var job = new ToolJob())
            {
                string company = ToolJob.UpToDateCompany;
                string code = "WVF" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
                string picker = "picker" + code.Substring(3).ToLowerInvariant();
                int wave = MakeWave(job, company, code, picker);
                using (SboConnection connection = ToolJob.OpenCompany(company))
                    Assert.Equal("N|", StatusAndLockers(connection, wave));

                string script = Path.Combine(job.Folder, "locks.cs");
                File.WriteAllText(script, LockScript);
                string output = job.Run(typeof(RobotToolCommandLineSettings).Assembly, company, null, "-t:csscript", "-a1:" + script, "-a2:" + wave + "|" + code + "|" + picker);
                Assert.True(output.Contains("LOCKED"), output);

                using (SboConnection connection = ToolJob.OpenCompany(company))
                    Assert.Equal("I|manager, " + picker, StatusAndLockers(connection, wave));
            }
        }

        /// <summary>
        /// A customer, a structure warehouse with stock of an item and two orders of it (2 and 3 pieces at a price of
        /// 2), which the pick-list robot's steps make into pick lists and group into one wave; with a picker, a second
        /// user of the company (unless null); the order lines due on shipDate when given. Gives the wave.
        /// </summary>
        internal static int MakeWave(ToolJob job, string company, string code, string picker, DateTime? shipDate = null)
        {
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                partner.CardCode = code;
                partner.CardName = "Wave customer";
                partner.Addresses.AddressName = "SHIP1";
                partner.Addresses.AddressType = SAPbobsCOM.BoAddressType.bo_ShipTo;
                Assert.Equal(0, partner.Add());
                InterfacingStockImportsTests.AddStructureWarehouse(connection, code, true);
                var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = code;
                item.ItemName = "Wave item";
                Assert.Equal(0, item.Add());
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") " +
                    "SELECT \"TORDENIA_INVT_S\".NEXTVAL, @1, @2, 10, 'RELEASED', '' FROM DUMMY", code, code + "B");
                for (int i = 0; i < 2; i++)
                {
                    var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                    order.CardCode = code;
                    order.DocDueDate = DateTime.Today;
                    order.ShipToCode = "SHIP1";
                    order.Lines.ItemCode = code;
                    order.Lines.Quantity = 2 + i;
                    order.Lines.WarehouseCode = code;
                    order.Lines.Price = 2;
                    Assert.Equal(0, order.Add());
                }
                // the lines' delivery date, as the order form's line takes it (the DI API stand-in gives them the order's due date)
                if (shipDate != null)
                    ToolJob.Run(connection, "UPDATE \"RDR1\" SET \"ShipDate\" = @1 WHERE \"ItemCode\" = @2", shipDate.Value, code);
                // the second picker, a user of the company as its administrator adds one
                if (picker != null)
                    ToolJob.Run(connection, "INSERT INTO \"OUSR\" (\"INTERNAL_K\", \"USERID\", \"USER_CODE\", \"U_NAME\", \"SUPERUSER\", \"Language\") " +
                        "SELECT MAX(\"INTERNAL_K\") + 1, MAX(\"INTERNAL_K\") + 1, @1, @1, 'N', 3 FROM \"OUSR\"", picker);
                RobotTasksJobTests.SwitchOn(connection, true);
            }
            try
            {
                job.Run(typeof(RobotToolCommandLineSettings).Assembly, company, null, "-t:picklist", "-a1:" + code);
            }
            finally
            {
                using (SboConnection connection = ToolJob.OpenCompany(company))
                    RobotTasksJobTests.SwitchOn(connection, false);
            }

            using (SboConnection connection = ToolJob.OpenCompany(company))
                return Convert.ToInt32(ToolJob.Query(connection, "SELECT MAX(\"WaveKey\") FROM \"TORDENIA_PLHE\" WHERE \"DestStorLocCode\" = '" + code + "D'").Fields.Item(0).Value);
        }

        private static string StatusAndLockers(SboConnection connection, int wave)
        {
            var rs = ToolJob.Query(connection, "SELECT \"TORDENIA_FN_GetWaveWorkLoadStatusFunction\"(" + wave + ") AS \"S\", \"TORDENIA_FN_GetAllUsersLockingWave\"(" + wave + ", ', ') AS \"U\" FROM DUMMY");
            return rs.Fields.Item("S").Value + "|" + rs.Fields.Item("U").Value;
        }

        /// <summary>
        /// The locks as the pickers' sessions take them through the providers: the manager locks the wave, the second
        /// picker (signed in as such) an item on the wave's bin; then a pick-list line of the wave is picked in part.
        /// </summary>
        internal const string LockScript =
            "using System;\n" +
            "using Fensanix.Foundation.Data.Sbo;\n" +
            "using Fensanix.Foundation.Data.Sbo.Utilities;\n" +
            "using Fensanix.Sbo.Logex.Data.BusinessObjects;\n" +
            "using Fensanix.Sbo.Logex.Data.DataObjects;\n" +
            "using Fensanix.Sbo.Logex.Data.Providers;\n" +
            "class Program\n{\n    static string CONNECTION_STRING;\n\n" +
            "    static void Main(string[] args)\n    {\n" +
            "        string[] a = args[0].Split('|');\n" +
            "        int wave = int.Parse(a[0]);\n" +
            "        TordeniaDbConnectionMgr.GI.SetConnectionSource(CONNECTION_STRING);\n" +
            "        using (var sbo = new SboConnection(CONNECTION_STRING)) { sbo.Open(); SboHelper.SboUsername = sbo.SboUserName; }\n" +
            "        using (var scope = TordeniaDbConnection.GetNewTransactionScope())\n" +
            "        using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection())\n        {\n" +
            "            new TordeniaWaveProvider(conn).LockWave(wave);\n" +
            "            var pickLists = new TordeniaPickListProvider(conn);\n" +
            "            int pickList = Convert.ToInt32(conn.CreateCommand(\"SELECT MIN(\\\"DocEntry\\\") FROM \\\"TORDENIA_PLHE\\\" WHERE \\\"WaveKey\\\" = \" + wave).ExecuteScalar());\n" +
            "            using (var pl = pickLists.GetBO(pickList, true)) { pl.Lines[0].PickListLineStatus = TordeniaPickListStatus.PartiallyPicked; pickLists.UpdatePickListStatus(pl); }\n" +
            "            scope.Complete();\n        }\n" +
            "        SboHelper.SboUsername = a[2];\n" +
            "        string picker = System.Text.RegularExpressions.Regex.Replace(CONNECTION_STRING, \"(^|;)UserName=[^;]*\", \"$1UserName=\" + a[2]);\n" +
            "        using (var scope = TordeniaDbConnection.GetNewTransactionScope())\n" +
            "        using (var conn = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(picker, true)))\n        {\n" +
            "            conn.Open();\n" +
            "            new TordeniaWaveLockProvider(conn).LockWaveItem(wave, new PickingItemInfo { ItemCode = a[1], LocationCode = a[1] + \"B\", QualityStatusCode = \"RELEASED\" });\n" +
            "            scope.Complete();\n        }\n" +
            "        Console.WriteLine(\"LOCKED\");\n" +
            "    }\n}\n";
    }
}
