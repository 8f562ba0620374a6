using System;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Tests.Views;
using Xunit;

namespace Fensanix.Tests.Stock
{
    /// <summary>
    /// The product's stock per storage location (TORDENIA_INVT/INVD), kept by the transaction notification's
    /// stock procedure, as the product's providers add the ERP's stock documents with their lines' locations;
    /// on the test company (FENSANIX_COMPANY_DB, else SBOTEST) brought up to date by the update tool.
    /// </summary>
    public class StockTests
    {
        private readonly string m_suffix = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();

        private static SboConnection Open()
        {
            var connection = new SboConnection(ImportTool.ImportToolRun.ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>A warehouse on ERP warehouse 01 with two storage locations, an item and the quality status RELEASED.</summary>
        private string Setup(SboConnection connection, out string item)
        {
            item = ViewsCompany.AddItem(connection, "STK");
            ViewsCompany.AddLocations(connection, "SW" + m_suffix, "STKLOC", "SA" + m_suffix, "SB" + m_suffix);
            ViewsCompany.Exec(connection, "INSERT INTO \"TORDENIA_QYST\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") " +
                "SELECT 'RELEASED', 'Released', 1, CURRENT_DATE, 0, 1 FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_QYST\" WHERE \"Code\" = 'RELEASED')");
            return "SW" + m_suffix;
        }

        private static DocumentLineInfo Line(string item, double quantity, string location)
        {
            return new DocumentLineInfo { ItemCode = item, Quantity = quantity, QuantityPerUom = 1, WarehouseCode = "01", StorageLocationCode = location, QualityStatusCode = "RELEASED" };
        }

        private static double Stock(SboConnection connection, string item, string location)
        {
            using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, "SELECT IFNULL(SUM(\"Quantity\"), 0) AS \"Q\" FROM \"TORDENIA_INVT\" WHERE \"ItemCode\" = '" + item + "' AND \"StorLocCode\" = '" + location + "'", connection))
            {
                return rs.GetTypedValue<double>("Q");
            }
        }

        private static double FreeStock(SboConnection connection, string item, string warehouse, string location)
        {
            using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, SboCommands.GetFreeStockFromViewForMove(item, warehouse, location, null, null, "RELEASED", connection.DbTool), connection))
            {
                return rs.EoF ? 0 : rs.GetTypedValue<double>("FreeQuantityDetail");
            }
        }

        /// <summary>Adds a document as the product's jobs do: in a transaction the connection takes part in.</summary>
        private static void InTransaction(SboConnection connection, Action add)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                connection.EnlistTransaction(Transaction.Current);
                add();
                scope.Complete();
            }
        }

        [Fact]
        public void AGoodsReceiptIntoAStorageLocationGivesFreeStockThere()
        {
            using (var connection = Open())
            {
                string item, warehouse = Setup(connection, out item);
                var provider = new TordeniaProductionReceiptProvider(connection);
                InTransaction(connection, () =>
                {
                    using (TordeniaProductionReceipt receipt = provider.GetNewBO())
                    {
                        DocumentInfoHelper.AddDocumentLineInfoToBO(Line(item, 12, "SA" + m_suffix), receipt, provider);
                        provider.AddBO(receipt);
                    }
                });
                Assert.Equal(12.0, Stock(connection, item, "SA" + m_suffix));
                Assert.Equal(12.0, FreeStock(connection, item, warehouse, "SA" + m_suffix));
                using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, "SELECT \"TransType\", \"Quantity\", \"QualityStatusCode\" FROM \"TORDENIA_INVD\" WHERE \"ItemCode\" = '" + item + "'", connection))
                {
                    Assert.Equal("59", rs.GetTypedValue<string>("TransType"));
                    Assert.Equal(12.0, rs.GetTypedValue<double>("Quantity"));
                    Assert.Equal("RELEASED", rs.GetTypedValue<string>("QualityStatusCode"));
                }
            }
        }
    }
}
