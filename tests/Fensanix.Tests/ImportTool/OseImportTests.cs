using System;
using Fensanix.Sbo.Logex.Tools.ImportTool;
using Xunit;

namespace Fensanix.Tests.ImportTool
{
    /// <summary>
    /// The import tool's OSE element imports: a record that differs from the stored one is a
    /// conflict the user resolves in AskForResolveConflict (override or skip, once or for all).
    /// </summary>
    public class OseImportTests
    {
        private const string Bo = "Fensanix.Sbo.Logex.Data.BusinessObjects.";
        // The columns every product master-data row has.
        internal const string Stamp = "\"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", ";
        internal const string StampValues = "1, CURRENT_DATE, 0, 1, ";

        internal static void SeedWarehouse()
        {
            Company.Open().Dispose();
            Company.Run(
                // The warehouse user field the product's update adds to the host's warehouses.
                "ALTER TABLE \"OWHS\" ADD COLUMN IF NOT EXISTS \"U_TORDENIA_IMBP\" CHAR(1) DEFAULT 'N'",
                "DELETE FROM \"TORDENIA_OSML\"", "DELETE FROM \"TORDENIA_OSZO\" WHERE \"Code\" LIKE 'IT-%'", "DELETE FROM \"TORDENIA_OSSL\" WHERE \"Code\" LIKE 'IT-%'",
                "DELETE FROM \"TORDENIA_OSEL\" WHERE \"Code\" LIKE 'IT-%'",
                "UPDATE \"TORDENIA_OSEL\" SET \"TordeniaWhsCode\" = NULL WHERE \"Code\" = 'IT_WH'",
                "DELETE FROM \"TORDENIA_OSWH\" WHERE \"Code\" = 'IT_WH'", "DELETE FROM \"TORDENIA_OSEL\" WHERE \"Code\" = 'IT_WH'",
                "DELETE FROM \"TORDENIA_OSET\" WHERE \"Code\" IN ('IT_WH', 'IT_ML', 'IT_ZO')",
                "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", " + Stamp + "\"BusinessObjectType\") VALUES ('IT_WH', 'Warehouse', " + StampValues + "'" + Bo + "TordeniaOseWarehouse, Fensanix.Sbo.Logex.Data')",
                "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", " + Stamp + "\"BusinessObjectType\") VALUES ('IT_ZO', 'Zone', " + StampValues + "'" + Bo + "TordeniaOseZone, Fensanix.Sbo.Logex.Data')",
                "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", " + Stamp + "\"BusinessObjectType\") VALUES ('IT_ML', 'Movable location', " + StampValues + "'" + Bo + "TordeniaOseMovableLocation, Fensanix.Sbo.Logex.Data')",
                "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", " + Stamp + "\"TypeCode\", \"IsWarehouse\") VALUES ('IT_WH', 'Test warehouse', " + StampValues + "'IT_WH', 'Y')",
                "INSERT INTO \"TORDENIA_OSWH\" (\"Code\", \"Name\", " + Stamp + "\"SboWhsCode\") VALUES ('IT_WH', 'Test warehouse', " + StampValues + "'01')",
                "UPDATE \"TORDENIA_OSEL\" SET \"TordeniaWhsCode\" = 'IT_WH' WHERE \"Code\" = 'IT_WH'");
        }

        /// <summary>
        /// A moveable location as the product's database keeps it: its element (with the warehouse
        /// the company's database procedures fill in from the parent), storage location and
        /// moveable-location rows.
        /// </summary>
        internal static void SeedMoveableLocation(string code, string name)
        {
            Company.Run(
                "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", " + Stamp + "\"TypeCode\", \"ParentCode\", \"TordeniaWhsCode\", \"IsStorageLocation\") VALUES ('" + code + "', '" + name + "', " + StampValues + "'IT_ML', 'IT_WH', 'IT_WH', 'Y')",
                "INSERT INTO \"TORDENIA_OSSL\" (\"Code\", \"Name\", " + Stamp + "\"Sequence\") VALUES ('" + code + "', '" + name + "', " + StampValues + "0)",
                "INSERT INTO \"TORDENIA_OSML\" (\"Code\", \"Name\", " + Stamp + "\"Canceled\") VALUES ('" + code + "', '" + name + "', " + StampValues + "'N')");
        }

        [Fact]
        public void MoveableLocations_ConflictsAreOverriddenOrSkippedAsAnswered()
        {
            SeedWarehouse();
            SeedMoveableLocation("IT-ML1", "Trolley 1");
            SeedMoveableLocation("IT-ML2", "Trolley 2");
            SeedMoveableLocation("IT-ML3", "Trolley 3");
            SeedMoveableLocation("IT-ML4", "Trolley 4");
            ImportToolRun window = ImportToolRun.Window;

            // The first two differ in name, the third only in a column the rule does not compare.
            string file = ImportToolRun.File_("Code,Name,ParentCode,IsActive,Sequence",
                "IT-ML1,Cart 1,IT_WH,Y,0", "IT-ML2,Cart 2,IT_WH,Y,0", "IT-ML3,Trolley 3,IT_WH,Y,7", "IT-ML4,Cart 4,IT_WH,Y,0");
            string status = window.Import(ImportForm.ImportTypes.OseMoveableLocation, file, "skip", "override all");

            // Asked twice: once skipped, then overridden for all later conflicts (IT-ML4 unasked).
            Assert.Equal(new[] {
                "The moveable location IT-ML1 already exists!\r\nDo you wish to override its name/parent or skip it?",
                "The moveable location IT-ML2 already exists!\r\nDo you wish to override its name/parent or skip it?" }, window.Dialogs);
            Assert.Equal("Import finished - Updated objects: 2 - Skipped objects: 1 - Ignored objects: 1", status);
            Assert.Equal(new[] { "IT-ML1|Trolley 1", "IT-ML2|Cart 2", "IT-ML3|Trolley 3", "IT-ML4|Cart 4" },
                Company.Rows("SELECT \"Code\", \"Name\" FROM \"TORDENIA_OSEL\" WHERE \"Code\" LIKE 'IT-ML%' ORDER BY \"Code\""));
        }

        [Fact]
        public void MoveableLocations_AbortStopsTheImportAtTheConflict()
        {
            SeedWarehouse();
            SeedMoveableLocation("IT-ML1", "Trolley 1");
            SeedMoveableLocation("IT-ML2", "Trolley 2");
            ImportToolRun window = ImportToolRun.Window;

            string file = ImportToolRun.File_("Code,Name,ParentCode,IsActive", "IT-ML1,Trolley 1,IT_WH,Y", "IT-ML2,Cart 2,IT_WH,Y");
            string status = window.Import(ImportForm.ImportTypes.OseMoveableLocation, file, "abort");

            Assert.Single(window.Dialogs);
            Assert.Equal("Import aborted - Ignored objects: 1", status);
            Assert.Equal(new[] { "IT-ML2|Trolley 2" }, Company.Rows("SELECT \"Code\", \"Name\" FROM \"TORDENIA_OSEL\" WHERE \"Code\" = 'IT-ML2'"));
        }

        [Fact]
        public void Zones_AreAddedFromCsvAndUpdatedFromOseObjectsXml()
        {
            SeedWarehouse();
            ImportToolRun window = ImportToolRun.Window;

            string csv = window.Import(ImportForm.ImportTypes.OseZone, ImportToolRun.File_("Code,Name,ParentCode", "IT-Z1,Zone cold,IT_WH", "IT-Z2,Zone dry,IT_WH"));
            string xml = window.Import(ImportForm.ImportTypes.OseObjects, ImportToolRun.File_("<?xml version=\"1.0\" encoding=\"utf-8\"?>",
                "<Root>", "  <TordeniaOseZone>", "    <Code>IT-Z2</Code>", "    <Name>Zone dry, renamed</Name>", "    <ParentCode>IT_WH</ParentCode>",
                "    <ZoneTypes />", "  </TordeniaOseZone>", "</Root>"));

            Assert.Equal(new[] { "Import finished", "Import finished" }, new[] { csv, xml });
            Assert.Equal(new[] { "IT-Z1|Zone cold|IT_WH|IT_ZO", "IT-Z2|Zone dry, renamed|IT_WH|IT_ZO" },
                Company.Rows("SELECT \"Code\", \"Name\", \"ParentCode\", \"TypeCode\" FROM \"TORDENIA_OSEL\" WHERE \"Code\" LIKE 'IT-Z%' ORDER BY 1"));
            Assert.Equal(new[] { "IT-Z1|Zone cold", "IT-Z2|Zone dry, renamed" },
                Company.Rows("SELECT \"Code\", \"Name\" FROM \"TORDENIA_OSZO\" WHERE \"Code\" LIKE 'IT-Z%' ORDER BY 1"));
        }
    }
}
