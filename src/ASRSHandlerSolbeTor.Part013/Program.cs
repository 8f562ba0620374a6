/*
 * Reads the rows of a picklist export view and groups their DocEntry numbers by storage location
 * code. It hands each group to a warehouse automation provider for export, then runs an import of
 * warehouse automation text messages through a provider of the same type. Main calls Execute,
 * which always runs export before import. Each step opens its own direct connection from the
 * shared connection string, and each catches and logs its own exceptions, so a failed export does
 * not stop the import. Only exceptions that escape those handlers reach Main.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ASRSHandlerSolbeTor
{
    class Program
    {
        /// <summary>
        /// logger instance
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The export and import steps both parse this one string, and each opens its own direct
        /// connection from it.
        /// </summary>
        private static string CONNECTION_STRING = "Server=NDB@hana-server.example:30013;ServerType=HANA;CompanyDB=DEMO_COMPANY;UseTrusted=False;DbUserName=<db-user>;DbPassword=<db-password>;UserName=<user>;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;DBCultureInfo=en-US;LicenseServer=hana-server.example:40000";
        static void Main(string[] args)
        {
            try
            {
                Console.WriteLine(s_log.ToString());
                Execute();
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                Console.WriteLine(ex);
                // After a failure the console stays open until Enter is pressed, so the printed
                // exception can be read.
                Console.ReadLine();
            }
        }

        private static void Execute()
        {
            Console.WriteLine("Exporting picklists");
            ExportPicklists();
            Console.WriteLine("Importing files");
            // Import runs even when the export failed, because ExportPicklists catches and logs
            // its exceptions instead of rethrowing them.
            Import();
        }

        private static void ExportPicklists()
        {
            try
            {
                s_log.Info($"Start Kardex picking request - exporting picklists");

                using (TordeniaDbConnectionDirect conn = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(CONNECTION_STRING, true)))
                {
                    conn.Open();

                    string pickListExportTableName = "SVE_TORDENIA_PICKLIST_EXPORT";

                    DbQueryBuilder queryBuilder = conn.DbTool.GetQueryBuilder(false);
                    // The query selects DocEntry and StorLocCode from the export view, ordered by
                    // DocEntry, so each location's list below is filled in ascending DocEntry
                    // order.
                    queryBuilder
                        .Select
                        .EscColumnName("DocEntry")
                        .Comma
                        .EscColumnName("StorLocCode")
                        .CRLF
                    .From
                        .EscTableName(pickListExportTableName)
                    .OrderBy
                        .EscColumnName("DocEntry");

                    // The map has one key per distinct storage location code, and each value holds
                    // the DocEntry numbers read for that code.
                    TordeniaDictionary<string, List<int>> connectedPicklists = new TordeniaDictionary<string, List<int>>();
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryBuilder, conn))
                    {
                        while (!rs.EoF)
                        {
                            int docEntry = rs.GetTypedValue<int>("DocEntry");
                            string storageLocationCode = rs.GetTypedValue<string>("StorLocCode");
                            // A list is created the first time a code is seen. For example, rows
                            // (10,A), (11,B), (12,A) give A → [10, 12] and B → [11].
                            if (!connectedPicklists.ContainsKey(storageLocationCode))
                            {
                                connectedPicklists.Add(storageLocationCode, new List<int>());
                            }
                            connectedPicklists[storageLocationCode].Add(docEntry);

                            // Without MoveNext the recordset never reaches EoF and the loop would
                            // not end.
                            rs.MoveNext();
                        }
                    }

                    TordeniaOseWarehouseAutomationProvider warehouseAutomationProvider = new TordeniaOseWarehouseAutomationProvider(conn);
                    // Each location gets one export call, which passes all of its picklists
                    // together along with true as the third argument.
                    foreach (KeyValuePair<string, List<int>> connectedPicklist in connectedPicklists)
                    {
                        s_log.Info($"Start Kardex picking request - exporting picklist for {connectedPicklist.Key}");
                        s_log.Info($"Connected picklists: {string.Join(", ", connectedPicklist.Value)}");
                        warehouseAutomationProvider
                            .ExportPickListsForWarehouseAutomation(
                                connectedPicklist.Value,
                                connectedPicklist.Key,
                                true);
                        s_log.Info($"Stop Kardex picking request - exporting picklist for {connectedPicklist.Key}");
                    }

                    s_log.Info($"Stop Kardex picking request - exporting picklists");
                }
            }
            catch (Exception ex)
            {
                // The catch sits outside the loop, so an exception for one location skips the
                // export of every location after it.
                s_log.Error($"Stop Kardex picking request - exporting picklists with error: ", ex);
            }
        }
        private static void Import()
        {
            try
            {
                s_log.Info($"Start Kardex import");

                using (TordeniaDbConnectionDirect conn = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(CONNECTION_STRING, true)))
                {
                    conn.Open();

                    TordeniaOseWarehouseAutomationProvider warehouseAutomationProvider = new TordeniaOseWarehouseAutomationProvider(conn);
                    // The import is called with null as its only argument.
                    warehouseAutomationProvider.ImportWarehouseAutomationTextMessage(null);

                    s_log.Info($"Stop Kardex import - importing files");
                }
            }
            catch (Exception ex)
            {
                s_log.Error($"Stop Kardex picking request - exporting picklists with error: ", ex);
            }
        }
    }
}
