/*
 * Builds a small organisation structure on the shared up-to-date company, with element codes made
 * unique per test instance. It then checks what the providers derive and refuse when elements are
 * added, moved and deleted, and when move orders are validated. Build first adds two ERP
 * warehouses through the company's SboConnection, then runs one Save that ensures the element
 * types and the company element and adds two warehouses, a zone and three bins. Every later step
 * also goes through Save, which points the shared connection manager at that company and, in a
 * finally block, back at ToolJob.ConnectionString. The last two tests cover provider updates of an
 * object added from a loaded row or whose update was rolled back.
 */
using System;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.Ose
{
    /// <summary>
    /// The organisation structure on the up-to-date company (ToolJob.UpToDateCompany), each element saved
    /// as the structure editor saves it (OseContainer: a transaction, the element type's provider): two
    /// warehouses on ERP warehouses of their own, a zone with bins in the first, a bin right under the second.
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class OseStructureTests
    {
        /// <summary>
        /// Seven upper-case hex characters from a new Guid. xUnit makes a new class instance per
        /// test method, so each test's codes differ from every other run on the shared company.
        /// </summary>
        private readonly string m_id = Guid.NewGuid().ToString("N").Substring(0, 7).ToUpperInvariant();

        /// <summary>
        /// With m_id "3F9C1D2", Code("B1") gives "B13F9C1D2".
        /// </summary>
        private string Code(string name) => name + m_id;

        /// <summary>Runs the saves on the up-to-date company in one transaction, as the editor's Save does.</summary>
        private static void Save(string company, Action<TordeniaDbConnection> save)
        {
            // The connection manager is a shared singleton, so switching its source affects every
            // later GetOpenDbConnection until the finally block resets it.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionStringOf(company));
            SboHelper.SboUsername = "manager";
            try
            {
                // The scope is opened before the connection. Complete is reached only when save
                // returns normally, so a throwing save (the Assert.Throws cases) never completes
                // its scope.
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {
                    save(connection);
                    scope.Complete();
                }
            }
            finally
            {
                // This runs even when save throws, so a refused save never leaves the manager on
                // the test company.
                TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionString);
            }
        }

        /// <summary>The element types a user defines first, where the company has none for them yet.</summary>
        private static void AddType(TordeniaDbConnection connection, string code, Type boType)
        {
            var types = new TordeniaOseTypeProvider(connection);
            // A type is added only if none exists yet for this business-object type. Repeated
            // Build calls on the same company therefore add no duplicates, and code is used only
            // on the first add.
            if (types.GetCodeForBOType(boType) == null)
            {
                TordeniaOseType type = types.GetNewBO();
                type.Code = code;
                type.Name = boType.Name;
                // The type is stored as its full name plus the assembly's simple name, without
                // version.
                type.BusinessObjectType = boType.FullName + ", " + boType.Assembly.GetName().Name;
                types.AddBO(type);
            }
        }

        private static void AddWarehouse(TordeniaDbConnection connection, string code, string parent, string sboWarehouse)
        {
            var warehouses = new TordeniaOseWarehouseProvider(connection);
            using (TordeniaOseWarehouse warehouse = warehouses.GetNewBO())
            {
                warehouse.Code = code;
                warehouse.Name = "Warehouse " + code;
                warehouse.ParentCode = parent;
                // This links the element to the ERP warehouse of that code. Build creates that
                // warehouse before calling this.
                warehouse.SboWarehouseCode = sboWarehouse;
                warehouses.AddBO(warehouse);
            }
        }

        private static void AddBin(TordeniaDbConnection connection, string code, string parent)
        {
            var bins = new TordeniaOseBinProvider(connection);
            using (TordeniaOseBin bin = bins.GetNewBO())
            {
                bin.Code = code;
                bin.Name = "Bin " + code;
                bin.ParentCode = parent;
                bin.IsActive = true;
                bins.AddBO(bin);
            }
        }

        /// <summary>The structure of this test, under the company's element (made when the company has none).</summary>
        private string Build()
        {
            string company = ToolJob.UpToDateCompany;
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                foreach (string warehouse in new[] { Code("A"), Code("B") })
                {
                    // The ERP warehouses are added outside the Save transaction, through the
                    // SboConnection, because the OSE warehouses refer to them.
                    var sboWarehouse = (SAPbobsCOM.Warehouses)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oWarehouses);
                    sboWarehouse.WarehouseCode = warehouse;
                    sboWarehouse.WarehouseName = "Warehouse " + warehouse;
                    // Add returns 0 on success, so any other value fails the test.
                    Assert.Equal(0, sboWarehouse.Add());
                }
            }
            Save(company, connection =>
            {
                AddType(connection, "COMPANY", typeof(TordeniaOseCompany));
                AddType(connection, "WHS", typeof(TordeniaOseWarehouse));
                AddType(connection, "ZONE", typeof(TordeniaOseZone));
                AddType(connection, "BIN", typeof(TordeniaOseBin));
                var companies = new TordeniaOseCompanyProvider(connection);
                // An existing company element is reused. Only a new one, recognised below by its
                // null Code, gets a code and is added. Either way, element.Code is the parent of
                // both warehouses.
                using (TordeniaOseCompany element = companies.GetCompany() ?? companies.GetNewBO())
                {
                    if (element.Code == null)
                    {
                        element.Code = "CO";
                        element.Name = "Company";
                        element.LanguageCode = 3;
                        companies.AddBO(element);
                    }
                    // Warehouse WA sits on ERP warehouse A, and WB on B.
                    AddWarehouse(connection, Code("WA"), element.Code, Code("A"));
                    AddWarehouse(connection, Code("WB"), element.Code, Code("B"));
                }
                var zones = new TordeniaOseZoneProvider(connection);
                using (TordeniaOseZone zone = zones.GetNewBO())
                {
                    zone.Code = Code("Z");
                    zone.Name = "Zone";
                    zone.ParentCode = Code("WA");
                    zones.AddBO(zone);
                }
                // B1 and B2 go under zone Z inside WA, while B3 goes straight under WB. The tests
                // rely on this difference.
                AddBin(connection, Code("B1"), Code("Z"));
                AddBin(connection, Code("B2"), Code("Z"));
                AddBin(connection, Code("B3"), Code("WB"));
            });
            return company;
        }

        [Fact]
        public void ElementsAddedThroughTheirProviders_TakeTheirKindWarehouseAndZone()
        {
            string company = Build();

            Save(company, connection =>
            {
                // A warehouse is its own warehouse code and has no zone.
                using (TordeniaOseWarehouse warehouse = new TordeniaOseWarehouseProvider(connection).GetBO(Code("WA")))
                {
                    Assert.True(warehouse.IsWarehouse);
                    Assert.False(warehouse.IsStorageLocation);
                    Assert.Equal(Code("WA"), warehouse.TordeniaWarehouseCode);
                    Assert.Null(warehouse.TordeniaZoneCode);
                }
                using (TordeniaOseZone zone = new TordeniaOseZoneProvider(connection).GetBO(Code("Z")))
                {
                    // A zone is neither a warehouse nor a storage location, yet carries its
                    // warehouse and itself as zone code.
                    Assert.False(zone.IsWarehouse || zone.IsStorageLocation);
                    Assert.Equal(Code("WA"), zone.TordeniaWarehouseCode);
                    Assert.Equal(Code("Z"), zone.TordeniaZoneCode);
                }
                var bins = new TordeniaOseBinProvider(connection);
                using (TordeniaOseBin inZone = bins.GetBO(Code("B1")))
                using (TordeniaOseBin inWarehouse = bins.GetBO(Code("B3")))
                {
                    // A bin in a zone takes both the zone's warehouse and the zone. The bin
                    // directly under WB takes WB and no zone.
                    Assert.True(inZone.IsStorageLocation);
                    Assert.False(inZone.IsWarehouse);
                    Assert.Equal(Code("WA"), inZone.TordeniaWarehouseCode);
                    Assert.Equal(Code("Z"), inZone.TordeniaZoneCode);
                    Assert.Equal(Code("WB"), inWarehouse.TordeniaWarehouseCode);
                    Assert.Null(inWarehouse.TordeniaZoneCode);
                }
                // The mapping back from the ERP warehouse code finds the OSE warehouse added on
                // it.
                Assert.Equal(Code("WA"), new TordeniaOseWarehouseProvider(connection).GetTordeniaWarehouseCodeForSboWarehouse(Code("A")));
            });

            // A bin outside any warehouse is refused.
            string parent = null;
            // The company element's code is read in a Save of its own, because the following Save
            // is expected to throw.
            Save(company, connection => parent = new TordeniaOseCompanyProvider(connection).GetCompany().Code);
            // A bin directly under the company element is refused, and the exception text must
            // carry the message below.
            var refused = Assert.Throws<FensanixException>(() => Save(company, connection => AddBin(connection, Code("BX"), parent)));
            Assert.Contains("can only exist under warehouse", refused.ToString());
        }

        [Fact]
        public void BinsMovedByDragAndDrop_TakeTheZoneOfTheirNewParent()
        {
            string company = Build();
            Save(company, connection =>
            {
                var zones = new TordeniaOseZoneProvider(connection);
                using (TordeniaOseZone zone = zones.GetNewBO())
                {
                    zone.Code = Code("Z2");
                    zone.Name = "Second zone";
                    zone.ParentCode = Code("WA");
                    zones.AddBO(zone);
                }
            });

            // The structure editor's drag and drop (OsMain): a bin of the zone into the second zone, the other
            // one out of the zone, right under its warehouse.
            Save(company, connection => new TordeniaOseProvider(connection).MoveOseItem(Code("B1"), Code("Z2")));
            // Moving B2 to WA takes it out of its zone, so it should keep WA but lose its zone
            // code.
            Save(company, connection => new TordeniaOseProvider(connection).MoveOseItem(Code("B2"), Code("WA")));

            Save(company, connection =>
            {
                var bins = new TordeniaOseBinProvider(connection);
                using (TordeniaOseBin intoZone = bins.GetBO(Code("B1")))
                using (TordeniaOseBin outOfZone = bins.GetBO(Code("B2")))
                {
                    // A move changes both the parent and the derived zone code.
                    Assert.Equal(Code("Z2"), intoZone.ParentCode);
                    Assert.Equal(Code("Z2"), intoZone.TordeniaZoneCode);
                    Assert.Equal(Code("WA"), outOfZone.ParentCode);
                    Assert.Null(outOfZone.TordeniaZoneCode);
                }
            });
        }

        [Fact]
        public void StorageLocationsAreDeletedThroughTheirProviders_UnlessInUse()
        {
            string company = Build();
            Save(company, connection =>
            {
                var docks = new TordeniaOseDockProvider(connection);
                using (TordeniaOseDock dock = docks.GetNewBO())
                {
                    dock.Code = Code("D");
                    dock.Name = "Dock";
                    // The dock sits directly under warehouse WA and is active.
                    dock.ParentCode = Code("WA");
                    dock.IsActive = true;
                    docks.AddBO(dock);
                }
            });

            // A fresh bin and dock, as the structure editor's Delete deletes them: the element, its location, its general record.
            Save(company, connection =>
            {
                var bins = new TordeniaOseBinProvider(connection);
                // Nothing refers to B3 or the new dock yet, so both deletes should go through.
                bins.DeleteBO(bins.GetBO(Code("B3")));
                var docks = new TordeniaOseDockProvider(connection);
                docks.DeleteBO(docks.GetBO(Code("D")));
            });
            Save(company, connection =>
            {
                // A deleted element can no longer be loaded, and GetBO returns null.
                Assert.Null(new TordeniaOseBinProvider(connection).GetBO(Code("B3")));
                Assert.Null(new TordeniaOseDockProvider(connection).GetBO(Code("D")));
            });

            // A bin a move order uses is refused.
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                // The move order line below needs an existing item, so one is added through the
                // SboConnection.
                var sboItem = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                sboItem.ItemCode = Code("I");
                sboItem.ItemName = "Moved item";
                Assert.Equal(0, sboItem.Add());
            }
            Save(company, connection =>
            {
                var orders = new TordeniaMoveOrderProvider(connection);
                using (TordeniaMoveOrder order = orders.CreateMoveOrder(Code("WA"), Code("WA"), 1, "Uses " + Code("B1"), DateTime.Today))
                {
                    TordeniaMoveOrderLine line = orders.GetNewAddedLine(order);
                    line.ItemCode = Code("I");
                    line.Quantity = 1;
                    line.QuantityPerUom = 1;
                    line.QualityStatusCode = "RELEASED";
                    // The line moves from B1 to B2, which puts B1 in use by the order.
                    line.SourceStorageLocationCode = Code("B1");
                    line.DestinationStorageLocationCode = Code("B2");
                    orders.AddBO(order);
                }
            });
            // Deleting B1 now throws, and only the code 3000129 is checked in its text.
            var refused = Assert.Throws<FensanixException>(() => Save(company, connection =>
            {
                var bins = new TordeniaOseBinProvider(connection);
                bins.DeleteBO(bins.GetBO(Code("B1")));
            }));
            Assert.Contains("3000129", refused.ToString());
        }

        /// <summary>Whether the cache of locations not to pick from (TORDENIA_CDLP) holds the location.</summary>
        private static bool CachedNotForPicking(string company, string location)
        {
            // Only a count of exactly one row for the code counts as true. The recordset field is
            // converted because its Value is an object.
            using (SboConnection connection = ToolJob.OpenCompany(company))
                return Convert.ToInt32(ToolJob.Query(connection, "SELECT COUNT(*) FROM \"TORDENIA_CDLP\" WHERE \"Code\" = '" + location + "'").Fields.Item(0).Value) == 1;
        }

        [Fact]
        public void ProductionLine_KeepsItsInputLocationFromPickingUntilItIsDeleted()
        {
            string company = Build();
            Save(company, connection =>
            {
                AddType(connection, "PRODLINE", typeof(TordeniaOseProductionLine));
                var lines = new TordeniaOseProductionLineProvider(connection);
                using (TordeniaOseProductionLine line = lines.GetNewBO())
                {
                    // The chained assignment gives the line the same string as code and name.
                    line.Code = line.Name = Code("PL");
                    line.ParentCode = Code("WA");
                    line.IsActive = true;
                    // B1 becomes the line's input location. The next assert shows that adding the
                    // line writes B1 to TORDENIA_CDLP.
                    line.InputLocationCode = Code("B1");
                    line.OutputLocationCode = Code("B2");
                    lines.AddBO(line);
                }
            });
            Assert.True(CachedNotForPicking(company, Code("B1")));

            // The structure editor's Delete (OsMain.DeleteOse): the element's cached row, then the element.
            Save(company, connection =>
            {
                // The cached rows go before the element, in the same order as the editor's Delete.
                // The check below confirms B1 is released.
                new TordeniaOseProvider(connection).DeleteCachedDisallowedLocationsForPicking(Code("PL"));
                var lines = new TordeniaOseProductionLineProvider(connection);
                lines.DeleteBaseBO(lines.GetBaseBO(Code("PL")));
            });
            Assert.False(CachedNotForPicking(company, Code("B1")));
        }

        private static void AddWarehouseAutomation(TordeniaDbConnection connection, string code, string parent, bool active)
        {
            var automations = new TordeniaOseWarehouseAutomationProvider(connection);
            using (TordeniaOseWarehouseAutomation automation = automations.GetNewBO())
            {
                automation.Code = code;
                automation.Name = "Automation " + code;
                automation.ParentCode = parent;
                automation.IsActive = active;
                automations.AddBO(automation);
            }
        }

        [Fact]
        public void InactiveWarehouseAutomations_AreSavedBeforeTheirLocationsAreSet()
        {
            string company = Build();
            // If the company already has a type for warehouse automations, the code "WA" is
            // ignored.
            Save(company, connection => AddType(connection, "WA", typeof(TordeniaOseWarehouseAutomation)));

            // Two new ones, inactive as a new one starts, without input, input-with-box or output location.
            Save(company, connection =>
            {
                // One automation goes under zone Z and one straight under warehouse WB.
                AddWarehouseAutomation(connection, Code("A1"), Code("Z"), false);
                AddWarehouseAutomation(connection, Code("A2"), Code("WB"), false);
            });
            // An active one still needs its locations.
            var refused = Assert.Throws<FensanixException>(() => Save(company, connection => AddWarehouseAutomation(connection, Code("A3"), Code("Z"), true)));
            // The active automation A3 has no input or output locations, so its Save throws.
            Assert.Contains("cannot be active because the input/output location(s) are not set", refused.ToString());

            Save(company, connection =>
            {
                var automations = new TordeniaOseWarehouseAutomationProvider(connection);
                // A1 and A2 were stored inactive.
                foreach (string code in new[] { Code("A1"), Code("A2") })
                {
                    using (TordeniaOseWarehouseAutomation automation = automations.GetBO(code))
                    {
                        Assert.NotNull(automation);
                        Assert.False(automation.IsActive);
                    }
                }
                // A3's Save threw before Complete, so nothing of it was written.
                Assert.Null(automations.GetBO(Code("A3")));
            });
        }

        [Fact]
        public void MoveOrder_TakesLocationsOfItsWarehouseOnly()
        {
            string company = Build();
            string item = Code("I");
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                var sboItem = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                sboItem.ItemCode = item;
                sboItem.ItemName = "Moved item";
                Assert.Equal(0, sboItem.Add());
            }

            // The same move order to a bin of its warehouse and to one of the other warehouse.
            foreach (string destination in new[] { Code("B2"), Code("B3") })
            {
                // Each destination gets its own Save, so the B3 case cannot affect the B2 order.
                Save(company, connection =>
                {
                    var orders = new TordeniaMoveOrderProvider(connection);
                    using (TordeniaMoveOrder order = orders.GetNewBO())
                    {
                        order.DueDate = DateTime.Today;
                        order.MoveOrderType = TordeniaMoveOrderType.Move;
                        order.FromTordeniaWhsCode = Code("WA");
                        order.ToTordeniaWhsCode = Code("WA");
                        TordeniaMoveOrderLine line = orders.GetNewAddedLine(order);
                        line.ItemCode = item;
                        line.Quantity = 2;
                        line.QuantityPerUom = 1;
                        line.QualityStatusCode = "RELEASED";
                        line.SourceStorageLocationCode = Code("B1");
                        line.DestinationStorageLocationCode = destination;

                        // Only the error codes are compared, so the test doesn't depend on the
                        // messages' wording.
                        var errors = orders.IsNewBOValid(order).Select(e => e.ErrorCode).ToList();
                        // B2 lies in zone Z of WA, the order's warehouse. B3 lies under WB.
                        if (destination == Code("B2"))
                        {
                            Assert.Empty(errors);
                            // AddBO must return a non-empty string for the valid order.
                            Assert.False(string.IsNullOrEmpty(orders.AddBO(order)));
                        }
                        else
                        {
                            // For B3 exactly one error is expected, and the order is never added.
                            Assert.Equal(new[] { Fensanix.Sbo.Logex.Data.FensanixErrorCodes.LocationNotAllowed }, errors);
                        }
                    }
                });
            }
        }

        [Fact]
        public void MoveOrder_RefusesLinesToDifferentDestinationLogisticUnits()
        {
            string company = Build();
            string item = Code("I");
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                var sboItem = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                sboItem.ItemCode = item;
                sboItem.ItemName = "Moved item";
                Assert.Equal(0, sboItem.Add());
            }

            // Two lines to the same bin, the first onto no logistic unit, the second onto a new one.
            Save(company, connection =>
            {
                var orders = new TordeniaMoveOrderProvider(connection);
                // A new logistic unit number is drawn for the second line's destination.
                int luid = new TordeniaLogisticUnitIDProvider(connection).GenerateNewLogisticUnit();
                using (TordeniaMoveOrder order = orders.GetNewBO())
                {
                    order.DueDate = DateTime.Today;
                    order.MoveOrderType = TordeniaMoveOrderType.Move;
                    order.FromTordeniaWhsCode = Code("WA");
                    order.ToTordeniaWhsCode = Code("WA");
                    // The first line gets null and the second the new number, so both lines go to
                    // B2 but onto different logistic units.
                    foreach (int? destinationLuid in new int?[] { null, luid })
                    {
                        TordeniaMoveOrderLine line = orders.GetNewAddedLine(order);
                        line.ItemCode = item;
                        line.Quantity = 2;
                        line.QuantityPerUom = 1;
                        line.QualityStatusCode = "RELEASED";
                        line.SourceStorageLocationCode = Code("B1");
                        line.DestinationStorageLocationCode = Code("B2");
                        line.DestinationLogisticUnitIdentKey = destinationLuid;
                    }

                    var errors = orders.IsNewBOValid(order).Select(e => e.ErrorCode).ToList();
                    // Exactly this one error is expected. The order is only validated, never
                    // added.
                    Assert.Equal(new[] { Fensanix.Sbo.Logex.Data.FensanixErrorCodes.AllDestinationLUIDsShouldBeTheSame }, errors);
                }
            });
        }

        /// <summary>
        /// What Copy OSE rests on: an object loaded from a stored row and added as a new one (as the copy
        /// adds the source's elements to the destination) is then updated against the row it was added as.
        /// </summary>
        [Fact]
        public void AnObjectAddedFromALoadedRow_IsUpdatedAgainstTheAddedRow()
        {
            // This test doesn't run Build and needs only the company and the zone type provider.
            Save(ToolJob.UpToDateCompany, connection =>
            {
                var types = new TordeniaZoneTypeProvider(connection);
                TordeniaZoneType type = types.GetNewBO();
                type.Code = Code("T");
                type.Name = "Zone type";
                type.NeedsReason = true;
                types.AddBO(type);

                // The copy is loaded from the stored row T. Only its code and NeedsReason change
                // before it is added as U.
                TordeniaZoneType copy = types.GetBO(Code("T"));
                copy.Code = Code("U");
                copy.NeedsReason = false;
                types.AddBO(copy);
                // Changing the flag back and updating the copy must reach row U, as the reload of
                // U below shows. If the update went to T, U would keep false.
                copy.NeedsReason = true;
                types.UpdateBO(copy);

                Assert.True(types.GetBO(Code("U")).NeedsReason);
            });
        }

        /// <summary>
        /// A Save whose transaction is rolled back (the object updated twice in it, as an editor's Save may
        /// do) leaves the object at the version it was loaded with, so the next Save of it goes through.
        /// </summary>
        [Fact]
        public void AnObjectWhoseUpdateWasRolledBack_IsSavedAgain()
        {
            Save(ToolJob.UpToDateCompany, connection =>
            {
                var types = new TordeniaZoneTypeProvider(connection);
                TordeniaZoneType type = types.GetNewBO();
                type.Code = Code("R");
                type.Name = "Zone type";
                types.AddBO(type);
            });

            // The object is loaded outside any transaction, on a connection closed again right
            // away, and is kept for both later Saves.
            TordeniaZoneType loaded;
            // This switches the manager by hand, like Save, because the scope here is deliberately
            // left incomplete.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionStringOf(ToolJob.UpToDateCompany));
            SboHelper.SboUsername = "manager";
            try
            {
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {
                    loaded = new TordeniaZoneTypeProvider(connection).GetBO(Code("R"));
                }
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
                {
                    var types = new TordeniaZoneTypeProvider(connection);
                    loaded.NeedsReason = true;
                    // Two updates run in the same scope before it is disposed without Complete.
                    types.UpdateBO(loaded);
                    loaded.Name = "Zone type with reason";
                    types.UpdateBO(loaded);
                    // not completed: the Save is rolled back
                }
            }
            finally
            {
                // The connection source is reset here as in Save, so the later Save and other
                // tests start from the default company.
                TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionString);
            }

            Save(ToolJob.UpToDateCompany, connection =>
            {
                var types = new TordeniaZoneTypeProvider(connection);
                // The object kept from the load is updated on a new provider in a completed Save.
                // Reading the name back confirms the update was stored.
                loaded.Name = "Zone type 2";
                types.UpdateBO(loaded);
                Assert.Equal("Zone type 2", types.GetBO(Code("R")).Name);
            });
        }
    }
}
