/*
 * Tests the import of organisational structure (OSE) elements. SeedWarehouse clears every IT-
 * element with its child rows and rebuilds a test warehouse element IT_WH linked to company
 * warehouse 01. SeedStorageLocation adds an element under IT_WH, together with its
 * storage-location row and the row of its own type table. Import is called with the file path and
 * the answers to give, in order, to each conflict dialog. The tests compare the dialogs shown, the
 * status line with its counts, and the stored rows; the item, settings and route tests share Stamp
 * and StampValues, and the route tests also call both seed methods.
 */
using System;
using Fensanix.Sbo.Logex.Tools.ImportTool;
using Xunit;

namespace Fensanix.Tests.ImportTool
{
    /// <summary>
    /// The import tool's OSE element imports: a record that differs from the stored one is a
    /// conflict the user resolves in AskForResolveConflict (override or skip, once or for all).
    /// </summary>
    [Collection("ImportTool")]
    public class OseImportTests
    {
        /// <summary>
        /// Namespace prefix of the business object types, used to build the assembly-qualified type
        /// name that the structure view reports.
        /// </summary>
        private const string Bo = "Fensanix.Sbo.Logex.Data.BusinessObjects.";
        // The columns every product master-data row has.
        internal const string Stamp = "\"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", ";
        /// <summary>
        /// Values in the order of Stamp: user 1, today's date, time 0 and version 1; the trailing
        /// comma and space let the next column's value follow directly.
        /// </summary>
        internal const string StampValues = "1, CURRENT_DATE, 0, 1, ";

        internal static void SeedWarehouse()
        {
            // The connection is disposed when the using block ends.
            using (var company = Company.Open())
            {
                // The warehouse user field the product's update adds to the host's warehouses.
                var field = (SAPbobsCOM.UserFieldsMD)company.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserFields);
                field.TableName = "OWHS";
                field.Name = "TORDENIA_IMBP";
                field.Description = "Managed by the add-on";
                field.Type = SAPbobsCOM.BoFieldTypes.db_Alpha;
                field.EditSize = 1;
                // The result is not checked, so the seed goes on whether the field is added now or
                // was there already.
                field.Add();   // refused once the company has it
            }
            // Rows that point to others are removed first: route lines before headers, and
            // put-away zones, item lines and type rows before the elements. The zone and warehouse
            // references on TORDENIA_OSEL are set to NULL before the zone and warehouse rows are
            // deleted. TORDENIA_OSML is emptied without a filter, so every moveable location goes.
            // The warehouse is then rebuilt in reverse order: element, warehouse row, then the
            // element's link to it.
            Company.Run(
                "DELETE FROM \"TORDENIA_RTTL\" WHERE \"ParentCode\" LIKE 'IT-%'", "DELETE FROM \"TORDENIA_RTTH\" WHERE \"Code\" LIKE 'IT-%'",
                "DELETE FROM \"TORDENIA_LLPZ\" WHERE \"ParentCode\" LIKE 'IT-%'",
                // The cache of locations not picked from, which holds the moveable locations (type MOVLOC).
                "DELETE FROM \"TORDENIA_CDLP\" WHERE \"Code\" LIKE 'IT-%'",
                "DELETE FROM \"TORDENIA_SLIT\" WHERE \"ParentCode\" LIKE 'IT-%'",
                "DELETE FROM \"TORDENIA_OSBI\" WHERE \"Code\" LIKE 'IT-%'",
                "DELETE FROM \"TORDENIA_OSDO\" WHERE \"Code\" LIKE 'IT-%'", "DELETE FROM \"TORDENIA_OSML\"",
                "UPDATE \"TORDENIA_OSEL\" SET \"TordeniaZoneCode\" = NULL WHERE \"Code\" LIKE 'IT-%'", "DELETE FROM \"TORDENIA_OSZO\" WHERE \"Code\" LIKE 'IT-%'", "DELETE FROM \"TORDENIA_OSSL\" WHERE \"Code\" LIKE 'IT-%'",
                "DELETE FROM \"TORDENIA_OSEL\" WHERE \"Code\" LIKE 'IT-%'",
                "UPDATE \"TORDENIA_OSEL\" SET \"TordeniaWhsCode\" = NULL WHERE \"Code\" = 'IT_WH'",
                "DELETE FROM \"TORDENIA_OSWH\" WHERE \"Code\" = 'IT_WH'", "DELETE FROM \"TORDENIA_OSEL\" WHERE \"Code\" = 'IT_WH'",
                // The element types are those the update tool makes (WHS, ZONE, BIN, MOVLOC, DOCK).
                "DELETE FROM \"TORDENIA_OSET\" WHERE \"Code\" IN ('IT_WH', 'IT_ML', 'IT_ZO', 'IT_BI', 'IT_DO')",
                "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", " + Stamp + "\"TypeCode\", \"IsWarehouse\") VALUES ('IT_WH', 'Test warehouse', " + StampValues + "'WHS', 'Y')",
                "INSERT INTO \"TORDENIA_OSWH\" (\"Code\", \"Name\", " + Stamp + "\"SboWhsCode\") VALUES ('IT_WH', 'Test warehouse', " + StampValues + "'01')",
                "UPDATE \"TORDENIA_OSEL\" SET \"TordeniaWhsCode\" = 'IT_WH' WHERE \"Code\" = 'IT_WH'");
        }

        /// <summary>
        /// A storage location (moveable location or bin) as the product's database keeps it: its element (with the warehouse
        /// the company's database procedures fill in from the parent), storage location and
        /// own rows.
        /// </summary>
        internal static void SeedStorageLocation(string code, string name, string type = "MOVLOC", string table = "TORDENIA_OSML")
        {
            // All three rows share code and name. The element is marked as a storage location with
            // IT_WH as both parent and warehouse, and the type table defaults to moveable
            // locations; bins pass TORDENIA_OSBI and docks pass TORDENIA_OSDO.
            Company.Run(
                "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", " + Stamp + "\"TypeCode\", \"ParentCode\", \"TordeniaWhsCode\", \"IsStorageLocation\") VALUES ('" + code + "', '" + name + "', " + StampValues + "'" + type + "', 'IT_WH', 'IT_WH', 'Y')",
                "INSERT INTO \"TORDENIA_OSSL\" (\"Code\", \"Name\", " + Stamp + "\"Sequence\") VALUES ('" + code + "', '" + name + "', " + StampValues + "0)",
                "INSERT INTO \"" + table + "\" (\"Code\", \"Name\", " + Stamp + "\"Canceled\") VALUES ('" + code + "', '" + name + "', " + StampValues + "'N')");
        }

        [Fact]
        public void MoveableLocations_ConflictsAreOverriddenOrSkippedAsAnswered()
        {
            SeedWarehouse();
            SeedStorageLocation("IT-ML1", "Trolley 1");
            SeedStorageLocation("IT-ML2", "Trolley 2");
            SeedStorageLocation("IT-ML3", "Trolley 3");
            SeedStorageLocation("IT-ML4", "Trolley 4");
            ImportToolRun window = ImportToolRun.Window;

            // The first two differ in name, the third only in a column the rule does not compare.
            string file = ImportToolRun.File_("Code,Name,ParentCode,IsActive,Sequence",
                "IT-ML1,Cart 1,IT_WH,Y,0", "IT-ML2,Cart 2,IT_WH,Y,0", "IT-ML3,Trolley 3,IT_WH,Y,7", "IT-ML4,Cart 4,IT_WH,Y,0");
            // The answers are used in the order the dialogs appear: IT-ML1 gets skip and IT-ML2
            // gets override all.
            string status = window.Import(ImportForm.ImportTypes.OseMoveableLocation, file, "skip", "override all");

            // Asked twice: once skipped, then overridden for all later conflicts (IT-ML4 unasked).
            Assert.Equal(new[] {
                "The moveable location IT-ML1 already exists!\r\nDo you wish to override its name/parent or skip it?",
                "The moveable location IT-ML2 already exists!\r\nDo you wish to override its name/parent or skip it?" }, window.Dialogs);
            // Updated 2 is IT-ML2 and IT-ML4, skipped 1 is IT-ML1, and ignored 1 is IT-ML3, whose
            // name matches the stored one.
            Assert.Equal("Import finished - Updated objects: 2 - Skipped objects: 1 - Ignored objects: 1", status);
            // IT-ML1 keeps Trolley 1 because it was skipped.
            Assert.Equal(new[] { "IT-ML1|Trolley 1", "IT-ML2|Cart 2", "IT-ML3|Trolley 3", "IT-ML4|Cart 4" },
                Company.Rows("SELECT \"Code\", \"Name\" FROM \"TORDENIA_OSEL\" WHERE \"Code\" LIKE 'IT-ML%' ORDER BY \"Code\""));
        }

        [Fact]
        public void MoveableLocations_AbortStopsTheImportAtTheConflict()
        {
            SeedWarehouse();
            SeedStorageLocation("IT-ML1", "Trolley 1");
            SeedStorageLocation("IT-ML2", "Trolley 2");
            ImportToolRun window = ImportToolRun.Window;

            // IT-ML1 matches the stored row, so only IT-ML2 raises a conflict.
            string file = ImportToolRun.File_("Code,Name,ParentCode,IsActive", "IT-ML1,Trolley 1,IT_WH,Y", "IT-ML2,Cart 2,IT_WH,Y");
            string status = window.Import(ImportForm.ImportTypes.OseMoveableLocation, file, "abort");

            Assert.Single(window.Dialogs);
            // The one ignored object is IT-ML1, handled before the conflict; the abort leaves
            // IT-ML2 with its stored name.
            Assert.Equal("Import aborted - Ignored objects: 1", status);
            Assert.Equal(new[] { "IT-ML2|Trolley 2" }, Company.Rows("SELECT \"Code\", \"Name\" FROM \"TORDENIA_OSEL\" WHERE \"Code\" = 'IT-ML2'"));
        }

        [Fact]
        public void Zones_AreAddedFromCsvAndUpdatedFromOseObjectsXml()
        {
            SeedWarehouse();
            ImportToolRun window = ImportToolRun.Window;

            // The CSV import adds both zones under IT_WH, each with type ZONE and a TORDENIA_OSZO
            // row.
            string csv = window.Import(ImportForm.ImportTypes.OseZone, ImportToolRun.File_("Code,Name,ParentCode", "IT-Z1,Zone cold,IT_WH", "IT-Z2,Zone dry,IT_WH"));
            // The XML file names only IT-Z2, and its new name contains a comma that the XML
            // element carries as one value.
            string xml = window.Import(ImportForm.ImportTypes.OseObjects, ImportToolRun.File_("<?xml version=\"1.0\" encoding=\"utf-8\"?>",
                "<Root>", "  <TordeniaOseZone>", "    <Code>IT-Z2</Code>", "    <Name>Zone dry, renamed</Name>", "    <ParentCode>IT_WH</ParentCode>",
                "    <ZoneTypes />", "  </TordeniaOseZone>", "</Root>"));

            Assert.Equal(new[] { "Import finished", "Import finished" }, new[] { csv, xml });
            // IT-Z1 keeps its CSV values; IT-Z2 keeps its parent and type, and only its name
            // changes, in both the element table and the zone table.
            Assert.Equal(new[] { "IT-Z1|Zone cold|IT_WH|ZONE", "IT-Z2|Zone dry, renamed|IT_WH|ZONE" },
                Company.Rows("SELECT \"Code\", \"Name\", \"ParentCode\", \"TypeCode\" FROM \"TORDENIA_OSEL\" WHERE \"Code\" LIKE 'IT-Z%' ORDER BY 1"));
            Assert.Equal(new[] { "IT-Z1|Zone cold", "IT-Z2|Zone dry, renamed" },
                Company.Rows("SELECT \"Code\", \"Name\" FROM \"TORDENIA_OSZO\" WHERE \"Code\" LIKE 'IT-Z%' ORDER BY 1"));
        }

        [Fact]
        public void CopyOse_WalksTheStructureViewOfEachParent()
        {
            SeedWarehouse();
            SeedStorageLocation("IT-B1", "Bin 1", "BIN", "TORDENIA_OSBI");

            // What Copy OSE reads for each parent: its children with their type and own child count.
            var rows = new System.Collections.Generic.List<string>();
            // The provider is built on an opened connection, and both are disposed at the end of
            // the using statements.
            using (var connection = Company.Open())
            using (var view = new Fensanix.Sbo.Logex.Data.Providers.TordeniaOseProvider(connection).GetOrganizationalStructureView("IT_WH"))
            {
                // The end is tested before each read, so an empty view adds no row.
                for (; !view.EoF; view.MoveNext())
                {
                    rows.Add(view.Code + "|" + view.BusinessObjectType + "|" + view.NumberOfLeaves + "|" + view.IsStorageLocation);
                }
            }

            // IT-B1 is the only child of IT_WH: a bin with no children of its own, reported as a
            // storage location.
            Assert.Equal(new[] { "IT-B1|" + Bo + "TordeniaOseBin, Fensanix.Sbo.Logex.Data|0|True" }, rows);
        }

        /// <summary>A bin with one item line as the product writes it into an OSE objects file.</summary>
        private static string BinXml(string code, string itemCode, int minimum, int maximum, int replenish)
        {
            // The bin is placed under IT_WH with fixed flags and sequence 0, and holds a single
            // TordeniaOseStorageItem whose minimum, maximum and replenish quantities come from the
            // arguments.
            return "  <TordeniaOseBin><Code>" + code + "</Code><Name>Bin " + code + "</Name><ParentCode>IT_WH</ParentCode><Active>True</Active>" +
                "<IsPickLocation>False</IsPickLocation><Sequence>0</Sequence><IsFixedItem>False</IsFixedItem><CanBeReplenished>False</CanBeReplenished>" +
                "<BinItems><TordeniaOseStorageItem><ItemCode>" + itemCode + "</ItemCode><MinimumNumberOfItems>" + minimum + "</MinimumNumberOfItems>" +
                "<MaximumNumberOfItems>" + maximum + "</MaximumNumberOfItems><NumberOfItemsToReplenish>" + replenish + "</NumberOfItemsToReplenish>" +
                "</TordeniaOseStorageItem></BinItems></TordeniaOseBin>";
        }

        [Fact]
        public void Bins_FromOseObjectsXml_KeepTheReplenishQuantityOfTheirItems()
        {
            SeedWarehouse();
            SeedStorageLocation("IT-B2", "Bin 2", "BIN", "TORDENIA_OSBI");
            // A new item code for each run, since the item is not deleted afterwards: ITR plus the
            // first seven hex digits of a GUID, upper-cased, ten characters in all.
            string itemCode = "ITR" + Guid.NewGuid().ToString("N").Substring(0, 7).ToUpperInvariant();
            using (var company = Company.Open())
            {
                var item = (SAPbobsCOM.Items)company.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = itemCode;
                item.ItemName = "Replenished item";
                // Add returns 0 when the item is stored; otherwise the test stops here.
                Assert.Equal(0, item.Add());
            }
            ImportToolRun window = ImportToolRun.Window;

            // A new bin and one already stored, each with an item line that has a replenish quantity.
            string status = window.Import(ImportForm.ImportTypes.OseObjects, ImportToolRun.File_("<?xml version=\"1.0\" encoding=\"utf-8\"?>",
                "<Root>", BinXml("IT-B1", itemCode, 2, 10, 3), BinXml("IT-B2", itemCode, 1, 8, 4), "</Root>"));

            Assert.Equal("Import finished", status);
            // The CAST turns the quantities into integers so they print as whole numbers in the
            // compared strings; both bins keep the replenish quantity of their line, 3 and 4.
            Assert.Equal(new[] { "IT-B1|" + itemCode + "|2|10|3", "IT-B2|" + itemCode + "|1|8|4" },
                Company.Rows("SELECT \"ParentCode\", \"ItemCode\", CAST(\"MinNumberOfItems\" AS INTEGER), CAST(\"MaxNumberOfItems\" AS INTEGER), CAST(\"NumberOfItemsToReplenish\" AS INTEGER) " +
                    "FROM \"TORDENIA_SLIT\" WHERE \"ParentCode\" LIKE 'IT-B%' ORDER BY 1"));
        }

        [Fact]
        public void BinPutAwayZones_ReplaceTheBinsOwn()
        {
            SeedWarehouse();
            SeedStorageLocation("IT-B1", "Bin 1", "BIN", "TORDENIA_OSBI");
            ImportToolRun window = ImportToolRun.Window;
            // Both zones must exist before they can be used as put-away zones.
            window.Import(ImportForm.ImportTypes.OseZone, ImportToolRun.File_("Code,Name,ParentCode", "IT-Z1,Zone cold,IT_WH", "IT-Z2,Zone dry,IT_WH"));

            window.Import(ImportForm.ImportTypes.OseLocationPutAwayZones, ImportToolRun.File_("ParentCode,PutAwayZone,Sequence", "IT-B1,IT-Z1,1"));
            // IT-Z1 appears again with sequence 5, and IT-Z2 is new with sequence 2.
            string zones = window.Import(ImportForm.ImportTypes.OseLocationPutAwayZones, ImportToolRun.File_("ParentCode,PutAwayZone,Sequence", "IT-B1,IT-Z2,2", "IT-B1,IT-Z1,5"));

            Assert.Equal("Import finished", zones);
            // Two rows, ordered by zone code: IT-Z1's sequence changes from 1 to 5 rather than a
            // second IT-Z1 row being added.
            Assert.Equal(new[] { "IT-B1|IT-Z1|5", "IT-B1|IT-Z2|2" },
                Company.Rows("SELECT \"ParentCode\", \"PutAwayZone\", \"Sequence\" FROM \"TORDENIA_LLPZ\" WHERE \"ParentCode\" LIKE 'IT-%' ORDER BY 2"));
        }
    }
}
