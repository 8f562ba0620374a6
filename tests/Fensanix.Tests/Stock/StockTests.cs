using System;
using System.Collections.Generic;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Tests.Views;
using Xunit;

namespace Fensanix.Tests.Stock
{
    /// <summary>
    /// The product's stock per storage location (TORDENIA_INVT/INVD), kept by the transaction notification's
    /// stock procedure, as the product's providers add the ERP's stock documents with their lines' locations;
    /// on the test company's up-to-date twin (ToolJob.UpToDateCompany), whose structure has the element types
    /// a user defines (the structure tests define the same); the import tool's tests seed their own types on
    /// the test company itself.
    /// </summary>
    public class StockTests
    {
        private readonly string m_suffix = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();

        private static SboConnection Open()
        {
            return ToolsJobs.ToolJob.OpenCompany(ToolsJobs.ToolJob.UpToDateCompany);
        }

        /// <summary>
        /// A warehouse with two bins on an ERP warehouse of its own, set up through the structure's providers as
        /// its editor saves them; an item counted in pieces without a unit-of-measure group (the ERP's manual
        /// group, -1); the quality status RELEASED.
        /// </summary>
        private string Setup(SboConnection connection, out string item)
        {
            item = "STK" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            return Setup(connection, item, "RELEASED");
        }

        /// <summary>The same on a company given, with the item's code and the quality status given.</summary>
        private string Setup(SboConnection connection, string item, string qualityStatus)
        {
            string code = "SW" + m_suffix;
            var sboWarehouse = (SAPbobsCOM.Warehouses)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oWarehouses);
            sboWarehouse.WarehouseCode = code;
            sboWarehouse.WarehouseName = "Stock " + code;
            Assert.Equal(0, sboWarehouse.Add());
            AddItem(connection, item);
            ViewsCompany.Exec(connection,
                "INSERT INTO \"TORDENIA_QYST\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") " +
                "SELECT '" + qualityStatus + "', 'Status', 1, CURRENT_DATE, 0, 1 FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_QYST\" WHERE \"Code\" = '" + qualityStatus + "')");
            InTransaction(connection, () =>
            {
                AddType(connection, "COMPANY", typeof(TordeniaOseCompany));
                AddType(connection, "WHS", typeof(TordeniaOseWarehouse));
                AddType(connection, "BIN", typeof(TordeniaOseBin));
                var companies = new TordeniaOseCompanyProvider(connection);
                using (TordeniaOseCompany element = companies.GetCompany() ?? companies.GetNewBO())
                {
                    if (element.Code == null)
                    {
                        element.Code = "CO";
                        element.Name = "Company";
                        element.LanguageCode = 3;
                        companies.AddBO(element);
                    }
                    var warehouses = new TordeniaOseWarehouseProvider(connection);
                    using (TordeniaOseWarehouse warehouse = warehouses.GetNewBO())
                    {
                        warehouse.Code = code;
                        warehouse.Name = code;
                        warehouse.ParentCode = element.Code;
                        warehouse.SboWarehouseCode = code;
                        warehouses.AddBO(warehouse);
                    }
                }
                var bins = new TordeniaOseBinProvider(connection);
                foreach (string bin in new[] { "SA" + m_suffix, "SB" + m_suffix })
                {
                    using (TordeniaOseBin element = bins.GetNewBO())
                    {
                        element.Code = bin;
                        element.Name = bin;
                        element.ParentCode = code;
                        element.IsActive = true;
                        bins.AddBO(element);
                    }
                }
            });
            return code;
        }

        /// <summary>An item counted in pieces without a unit-of-measure group (the ERP's manual group, -1).</summary>
        private static void AddItem(SboConnection connection, string item)
        {
            var sboItem = (SAPbobsCOM.IItems)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            sboItem.ItemCode = item;
            sboItem.ItemName = "Stock " + item;
            Assert.Equal(0, sboItem.Add());
            ViewsCompany.Exec(connection, "UPDATE \"OITM\" SET \"UgpEntry\" = -1, \"InvntryUom\" = 'pc' WHERE \"ItemCode\" = '" + item + "'");
        }

        private static void AddType(TordeniaDbConnection connection, string code, Type boType)
        {
            var types = new TordeniaOseTypeProvider(connection);
            if (types.GetCodeForBOType(boType) == null)
            {
                TordeniaOseType type = types.GetNewBO();
                type.Code = code;
                type.Name = boType.Name;
                type.BusinessObjectType = boType.FullName + ", " + boType.Assembly.GetName().Name;
                types.AddBO(type);
            }
        }

        private DocumentLineInfo Line(string item, double quantity, string location)
        {
            return new DocumentLineInfo { ItemCode = item, Quantity = quantity, QuantityPerUom = 1, WarehouseCode = "SW" + m_suffix, StorageLocationCode = location, QualityStatusCode = "RELEASED" };
        }

        internal static double Stock(TordeniaDbConnection connection, string item, string location)
        {
            using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, "SELECT IFNULL(SUM(\"Quantity\"), 0) AS \"Q\" FROM \"TORDENIA_INVT\" WHERE \"ItemCode\" = '" + item + "' AND \"StorLocCode\" = '" + location + "'", connection))
            {
                return rs.GetTypedValue<double>("Q");
            }
        }

        /// <summary>The free stock a move from the location finds, on the batch of the item's stock there.</summary>
        private static double FreeStock(SboConnection connection, string item, string warehouse, string location)
        {
            int? batch;
            using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, "SELECT MAX(\"ItemTransactionalInfoKey\") AS \"K\" FROM \"TORDENIA_INVT\" WHERE \"ItemCode\" = '" + item + "' AND \"StorLocCode\" = '" + location + "'", connection))
            {
                batch = rs.GetTypedValue<int?>("K");
            }
            using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, SboCommands.GetFreeStockFromViewForMove(item, warehouse, location, null, batch, "RELEASED", connection.DbTool), connection))
            {
                return rs.EoF ? 0 : rs.GetTypedValue<double>("FreeQuantityDetail");
            }
        }

        /// <summary>Adds a document as the product's jobs do: in a transaction the connection takes part in.</summary>
        internal static void InTransaction(TordeniaDbConnection connection, Action add)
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
                        DocumentLineInfo line = Line(item, 12, "SA" + m_suffix);
                        line.BatchNumber1 = "B" + m_suffix;
                        line.BestBeforeDate = new DateTime(2027, 3, 31);
                        DocumentInfoHelper.AddDocumentLineInfoToBO(line, receipt, provider);
                        provider.AddBO(receipt);
                    }
                });
                Assert.Equal(12.0, Stock(connection, item, "SA" + m_suffix));
                Assert.Equal(12.0, FreeStock(connection, item, warehouse, "SA" + m_suffix));
                // the receipt's detail row, on the batch it made
                using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, "SELECT D.\"TransType\", D.\"Quantity\", D.\"QualityStatusCode\", B.\"BatchNumber\", " +
                    "TO_VARCHAR(B.\"BestBeforeDate\", 'YYYYMMDD') AS \"BBD\" FROM \"TORDENIA_INVD\" D INNER JOIN \"TORDENIA_ITRI\" B ON B.\"InternalKey\" = D.\"ItemTransactionalInfoKey\" " +
                    "WHERE D.\"ItemCode\" = '" + item + "'", connection))
                {
                    Assert.Equal("59", rs.GetTypedValue<string>("TransType"));
                    Assert.Equal(12.0, rs.GetTypedValue<double>("Quantity"));
                    Assert.Equal("RELEASED", rs.GetTypedValue<string>("QualityStatusCode"));
                    Assert.Equal("B" + m_suffix, rs.GetTypedValue<string>("BatchNumber"));
                    Assert.Equal("20270331", rs.GetTypedValue<string>("BBD"));
                }
            }
        }

        internal string Warehouse => "SW" + m_suffix;
        internal string LocationA => "SA" + m_suffix;
        internal string LocationB => "SB" + m_suffix;

        /// <summary>The warehouse and item of Setup, 12 received on the first location and 5 on the second.</summary>
        internal void Stocked(SboConnection connection, out string item)
        {
            Setup(connection, out item);
            Receive(connection, item);
            var info = new DocumentInfo { CardCode = "S" + m_suffix };
            info.DocumentLines.Add(Line(item, 5, LocationB));
            InTransaction(connection, () => new TordeniaPurchaseDeliveryNoteProvider(connection).AddBO(info));
        }

        /// <summary>12 received on the first location as a goods receipt PO from a supplier.</summary>
        private void Receive(SboConnection connection, string item)
        {
            var info = new DocumentInfo { CardCode = "S" + m_suffix };
            info.DocumentLines.Add(Line(item, 12, "SA" + m_suffix));
            InTransaction(connection, () => new TordeniaPurchaseDeliveryNoteProvider(connection).AddBO(info));
            Assert.Equal(12.0, Stock(connection, item, "SA" + m_suffix));
        }

        /// <summary>
        /// Each line of a document the provider writes gets its own stock fields, on the ERP's one lines cursor,
        /// so each line's stock goes to its own item and location.
        /// </summary>
        [Fact]
        public void AGoodsReceiptPoOfSeveralLinesPutsEachLinesStockOnItsItemAndLocation()
        {
            using (var connection = Open())
            {
                string first, second = "STK" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
                Setup(connection, out first);
                AddItem(connection, second);
                var info = new DocumentInfo { CardCode = "S" + m_suffix };
                info.DocumentLines.Add(Line(first, 3, LocationA));
                info.DocumentLines.Add(Line(first, 40, LocationB));
                info.DocumentLines.Add(Line(second, 12, LocationA));
                InTransaction(connection, () => new TordeniaPurchaseDeliveryNoteProvider(connection).AddBO(info));
                Assert.Equal(3.0, Stock(connection, first, LocationA));
                Assert.Equal(40.0, Stock(connection, first, LocationB));
                Assert.Equal(12.0, Stock(connection, second, LocationA));
            }
        }

        [Fact]
        public void ADeliveryTakesItsStockFromTheLocationAndIsRefusedWhatIsNotThere()
        {
            using (var connection = Open())
            {
                string item;
                Setup(connection, out item);
                Receive(connection, item);
                var provider = new TordeniaSalesDeliveryNoteProvider(connection);
                var delivery = new DocumentInfo { CardCode = "C" + m_suffix };
                delivery.DocumentLines.Add(Line(item, 5, "SA" + m_suffix));
                InTransaction(connection, () =>
                {
                    using (TordeniaSalesDeliveryNote note = provider.GetNewBO())
                    {
                        DocumentInfoHelper.ConvertDocumentInfoToNewBO(delivery, note, provider);
                        provider.AddBO(note);
                    }
                });
                Assert.Equal(7.0, Stock(connection, item, "SA" + m_suffix));

                delivery.DocumentLines[0].Quantity = 8;
                var refused = Assert.ThrowsAny<Exception>(() => InTransaction(connection, () =>
                {
                    using (TordeniaSalesDeliveryNote note = provider.GetNewBO())
                    {
                        DocumentInfoHelper.ConvertDocumentInfoToNewBO(delivery, note, provider);
                        provider.AddBO(note);
                    }
                }));
                Assert.Contains("Not enough stock of item " + item, refused.Message);
                Assert.Equal(7.0, Stock(connection, item, "SA" + m_suffix));
            }
        }

        [Fact]
        public void AGoodsIssueTakesItsStockFromTheLocation()
        {
            using (var connection = Open())
            {
                string item;
                Setup(connection, out item);
                Receive(connection, item);
                var provider = new TordeniaProductionIssueProvider(connection);
                var issue = new DocumentInfo();
                issue.DocumentLines.Add(Line(item, 12, "SA" + m_suffix));
                InTransaction(connection, () => provider.AddProductionIssue(provider.ConvertDocumentInfoToTordeniaBOM(issue), new List<DocumentRef>()));
                Assert.Equal(0.0, Stock(connection, item, "SA" + m_suffix));
                using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, "SELECT SUM(\"Quantity\") AS \"Q\", COUNT(*) AS \"N\" FROM \"TORDENIA_INVD\" WHERE \"ItemCode\" = '" + item + "' AND \"TransType\" = '60'", connection))
                {
                    Assert.Equal(-12.0, rs.GetTypedValue<double>("Q"));
                }
            }
        }

        [Fact]
        public void AnInventoryTransferMovesTheStockFromItsSourceLocationToItsDestination()
        {
            using (var connection = Open())
            {
                string item;
                Setup(connection, out item);
                Receive(connection, item);
                var provider = new TordeniaStockTransferProvider(connection);
                var transfer = new TordeniaXmlStockTransfer();
                var line = Line(item, 4, "SB" + m_suffix);
                line.SourceStorageLocationCode = "SA" + m_suffix;
                line.FromWarehouseCode = "SW" + m_suffix;
                TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> serials = null;
                TordeniaDictionary<int, TordeniaDictionary<string, System.Collections.ObjectModel.Collection<ReasonInfo>>> reasons = null;
                transfer.BO.Head.FromWarehouse = "SW" + m_suffix;
                DocumentInfoHelperBase.AddDocumentLineInfoToBOMBO(line, transfer.BO, null, connection, ref serials, ref reasons);
                // and 2 from the company's warehouse 01, where the product keeps no locations: only put
                var unmanaged = Line(item, 2, "SB" + m_suffix);
                unmanaged.FromWarehouseCode = "01";
                DocumentInfoHelperBase.AddDocumentLineInfoToBOMBO(unmanaged, transfer.BO, null, connection, ref serials, ref reasons);
                InTransaction(connection, () => provider.AddBOXml(transfer.BO.Head, transfer.BO.StockTransfer_Lines, "67", transfer.Serialize));
                Assert.Equal(8.0, Stock(connection, item, "SA" + m_suffix));
                Assert.Equal(6.0, Stock(connection, item, "SB" + m_suffix));
            }
        }

        [Fact]
        public void AMoveOfTheProductMovesPartOfAnInventoryRowToAnotherLocationOverEitherConnection()
        {
            string item;
            using (var connection = Open())
            {
                Stocked(connection, out item);
            }
            // over the direct connection, as the SlimScreen client's move screens do
            using (var direct = TordeniaDbConnectionMgr.GetDirectConnection(SboConnectionString.ParseStringToObject(ToolsJobs.ToolJob.ConnectionStringOf(ToolsJobs.ToolJob.UpToDateCompany), true)))
            {
                direct.Open();
                SboHelper.SboUsername = "manager";
                int key;
                using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, "SELECT \"InternalKey\" FROM \"TORDENIA_INVT\" WHERE \"ItemCode\" = '" + item + "' AND \"StorLocCode\" = '" + LocationA + "'", direct))
                {
                    key = rs.GetTypedValue<int>("InternalKey");
                }
                var moves = new TordeniaDictionary<int, MoveItemInfo> { { key, new MoveItemInfo { Quantity = 4 } } };
                InTransaction(direct, () => Assert.Single(new TordeniaMoveProvider(direct).MoveInventoryByKey(moves, LocationB)));
                Assert.Equal(8.0, Stock(direct, item, LocationA));
                Assert.Equal(9.0, Stock(direct, item, LocationB));

                // and over the DI API's connection, as the add-on's forms do (it reads the row's empty LUID as 0)
                using (var connection = Open())
                {
                    moves[key].Quantity = 3;
                    InTransaction(connection, () => Assert.Single(new TordeniaMoveProvider(connection).MoveInventoryByKey(moves, LocationB)));
                    Assert.Equal(5.0, Stock(connection, item, LocationA));
                    Assert.Equal(12.0, Stock(connection, item, LocationB));
                }
            }
        }

        [Fact]
        public void TheImportToolsCopyStockReceivesTheSourcesStockOnTheSameLocationsOfTheDestination()
        {
            string item = "STK" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant(), status = "Q" + m_suffix;
            using (var connection = Open())
            {
                Setup(connection, item, status);
                var info = new DocumentInfo { CardCode = "S" + m_suffix };
                info.DocumentLines.Add(Line(item, 12, "SA" + m_suffix));
                info.DocumentLines.Add(Line(item, 3, "SB" + m_suffix));
                info.DocumentLines[0].QualityStatusCode = info.DocumentLines[1].QualityStatusCode = status;
                InTransaction(connection, () => new TordeniaPurchaseDeliveryNoteProvider(connection).AddBO(info));
            }
            // The destination (the test company) has the item, the quality status, a price list (the company
            // stand-in makes none) and the warehouse and locations of the same codes, as Copy OSE leaves them.
            string destination = ToolsJobs.ToolJob.Company, warehouse = "SW" + m_suffix;
            using (var connection = ToolsJobs.ToolJob.OpenCompany(destination))
            {
                var sboWarehouse = (SAPbobsCOM.Warehouses)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oWarehouses);
                sboWarehouse.WarehouseCode = warehouse;
                sboWarehouse.WarehouseName = "Stock " + warehouse;
                Assert.Equal(0, sboWarehouse.Add());
                var sboItem = (SAPbobsCOM.IItems)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                sboItem.ItemCode = item;
                sboItem.ItemName = "Stock " + item;
                Assert.Equal(0, sboItem.Add());
                const string stamp = "\"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\"", values = "1, CURRENT_DATE, 0, 1";
                // the element types the update tool makes (one per business object type)
                var types = new TordeniaOseTypeProvider(connection);
                string warehouseType = types.GetCodeForBOType(typeof(TordeniaOseWarehouse)).Code, binType = types.GetCodeForBOType(typeof(TordeniaOseBin)).Code;
                ViewsCompany.Exec(connection, "UPDATE \"OITM\" SET \"UgpEntry\" = -1, \"InvntryUom\" = 'pc' WHERE \"ItemCode\" = '" + item + "'",
                    "INSERT INTO \"OPLN\" (\"ListNum\", \"ListName\") SELECT 1, 'Base price' FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"OPLN\")",
                    "INSERT INTO \"TORDENIA_QYST\" (\"Code\", \"Name\", " + stamp + ") VALUES ('" + status + "', 'Status', " + values + ")",
                    "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", " + stamp + ", \"TypeCode\", \"IsWarehouse\") VALUES ('" + warehouse + "', 'Stock', " + values + ", '" + warehouseType + "', 'Y')",
                    "INSERT INTO \"TORDENIA_OSWH\" (\"Code\", \"Name\", " + stamp + ", \"SboWhsCode\") VALUES ('" + warehouse + "', 'Stock', " + values + ", '" + warehouse + "')");
                foreach (string location in new[] { "SA" + m_suffix, "SB" + m_suffix })
                {
                    ViewsCompany.Exec(connection,
                        "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", " + stamp + ", \"TypeCode\", \"ParentCode\", \"TordeniaWhsCode\", \"IsStorageLocation\") VALUES ('" +
                            location + "', 'Bin', " + values + ", '" + binType + "', '" + warehouse + "', '" + warehouse + "', 'Y')",
                        "INSERT INTO \"TORDENIA_OSSL\" (\"Code\", \"Name\", " + stamp + ", \"Sequence\") VALUES ('" + location + "', 'Bin', " + values + ", 0)");
                }
            }

            var run = CopyStockRun.Open(ToolsJobs.ToolJob.ConnectionStringOf(ToolsJobs.ToolJob.UpToDateCompany), ToolsJobs.ToolJob.ConnectionStringOf(destination));
            string result = run.CopyStock(status);
            Assert.Empty(run.Dialogs);
            Assert.Equal("Stock copied", result);
            using (var connection = ToolsJobs.ToolJob.OpenCompany(destination))
            {
                Assert.Equal(12.0, Stock(connection, item, "SA" + m_suffix));
                Assert.Equal(3.0, Stock(connection, item, "SB" + m_suffix));
            }
        }
    }
}
