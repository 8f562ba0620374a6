/*
 * Console job that creates sales deliveries for packed pick lists. CreateSalesDeliveries opens a
 * connection from fixed settings and reads each pick list DocEntry and package count from a
 * database view. For each row it ships all items of that pick list, passing two user-defined field
 * values with the delivery. Each pick list runs in its own transaction; a failure is logged and
 * the loop moves on, while errors outside that loop reach Main.
 */
using System;
using System.Transactions;
using System.Collections.ObjectModel;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.Providers;

namespace TordeniaCreatingSalesDeliveriesGardavia
{
    class Program
    {
        /// <summary>
        /// The view and column names must match the database view exactly, as they go straight into
        /// the query text.
        /// </summary>
        private static class Definitions
        {
            public const string ViewName = "TORDENIA_PACKED_PICKLISTS_FOR_CREATING_SALES_DELIVERY_GARDAVIA";
            public const string ViewColumn_DocEntry = "PicklistDocEntry";
            public const string ViewColumn_NumOfPackages = "NumOfPackages";

            public const string UDF1 = "U_QuantityLB";
            public const string UDF2 = "U_MIT_PickTable";
            public const string VALUE_FOR_UDF2 = "Background_Table";
        }

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static string CONNECTION_STRING = "Server=localhost;CompanyDB=SBODemo_US_314;ExtraDb=TORDENIA_SBODemo_US_314;UseTrusted=False;DbUserName=sa;DbPassword=YOUR_DB_PASSWORD;UserName=manager;Password=YOUR_PASSWORD;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2005;DBCultureInfo=en-US;LicenseServer=localhost:30000";

        static void Main(string[] args)
        {
            try
            {
                Console.WriteLine(s_log.ToString());
                Console.WriteLine("Connecting to the company database");
                Program.CreateSalesDeliveries();
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
                Console.WriteLine(ex);
                // Waits for Enter only after an error; a successful run exits without pausing.
                Console.ReadLine();
            }
        }

        static void CreateSalesDeliveries()
        {
            using (var sboConnection = new SboConnection(Program.CONNECTION_STRING))
            {
                sboConnection.Open();
                Console.Write("Connection is open");
                var tordeniaSalesDeliveryNoteProvider = new TordeniaSalesDeliveryNoteProvider(sboConnection);
                // One dictionary is reused for every pick list: the UDF1 entry is overwritten per
                // row before shipping, and UDF2 stays constant.
                var udfs = new TordeniaDictionary<string, object>();

                // The initial 0 only reserves the UDF1 key; each row replaces it before the
                // dictionary is used.
                int numOfPackages = 0;
                udfs.Add(Definitions.UDF1, numOfPackages);
                udfs.Add(Definitions.UDF2, Definitions.VALUE_FOR_UDF2);

                string queryToGetSaleDeliveryInfo = String.Format("SELECT {0},{1} FROM {2}", Definitions.ViewColumn_DocEntry, Definitions.ViewColumn_NumOfPackages, Definitions.ViewName);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryToGetSaleDeliveryInfo, sboConnection))
                {
                    while (!rs.EoF)
                    {
                        try
                        {
                            // A separate scope per pick list means a failure rolls back only that
                            // pick list's delivery.
                            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                            {
                                sboConnection.EnlistTransaction(Transaction.Current);
                                int docEntry = rs.GetTypedValue<int>(Definitions.ViewColumn_DocEntry);
                                numOfPackages = rs.GetTypedValue<int>(Definitions.ViewColumn_NumOfPackages);

                                Collection<int> picklists = new Collection<int>();
                                picklists.Add(docEntry);

                                udfs[Definitions.UDF1] = numOfPackages;

                                // Ships every item of the single pick list in the collection. For
                                // example, a row (DocEntry 17, NumOfPackages 3) ships pick list 17
                                // with U_QuantityLB set to 3.
                                tordeniaSalesDeliveryNoteProvider.ShipAllItemsForPickList(picklists, udfs, null);

                                scope.Complete();
                            }
                        }
                        catch (Exception ex)
                        {
                            s_log.Error("", ex);
                            Console.WriteLine(ex);
                        }

                        // Outside the try block, so a failing row is still skipped instead of
                        // being read again forever.
                        rs.MoveNext();
                    }
                }
            }
        }
    }
}
