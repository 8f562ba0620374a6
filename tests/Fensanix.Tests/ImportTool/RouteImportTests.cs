/*
 * Tests the route template import, where one ImportRoutes call takes a header file of templates
 * and a line file of stops. Both tests seed IT_WH and a dock under it, flagged as a picking
 * destination and as a loading dock, plus customers for the stops. They then check the template
 * table and the stop table.
 */
using Xunit;

namespace Fensanix.Tests.ImportTool
{
    /// <summary>
    /// The import tool's route templates: a header file of templates and a line file of their
    /// stops; an imported template holds only the stops of the line file.
    /// </summary>
    [Collection("ImportTool")]
    public class RouteImportTests
    {
        [Fact]
        public void RouteTemplates_AreStoredWithTheStopsOfTheLineFile()
        {
            OseImportTests.SeedWarehouse();
            // A loading dock of the warehouse, the templates' standard loading dock.
            OseImportTests.SeedStorageLocation("IT-DOCK", "Dock", "DOCK", "TORDENIA_OSDO");
            // The dock flags are set here because SeedStorageLocation does not set them; customers
            // IT-R1 and IT-R2 are recreated as stop partners.
            Company.Run(
                "UPDATE \"TORDENIA_OSEL\" SET \"IsDestinationForPicking\" = 'Y' WHERE \"Code\" = 'IT-DOCK'",
                "UPDATE \"TORDENIA_OSDO\" SET \"IsLoadingDock\" = 'Y' WHERE \"Code\" = 'IT-DOCK'",
                "DELETE FROM \"OCRD\" WHERE \"CardCode\" LIKE 'IT-R%'",
                "INSERT INTO \"OCRD\" (\"CardCode\", \"CardName\") VALUES ('IT-R1', 'Customer 1')",
                "INSERT INTO \"OCRD\" (\"CardCode\", \"CardName\") VALUES ('IT-R2', 'Customer 2')");
            ImportToolRun window = ImportToolRun.Window;

            string first = window.ImportRoutes(ImportToolRun.File_("Code,Name,Weekday,StandardLoadingDock", "IT-MON,Monday,1,IT-DOCK"),
                ImportToolRun.File_("ParentCode,CardCode,Sequence", "IT-MON,IT-R1,1"));
            // The second call renames IT-MON and lists IT-R2 first and IT-R1 second.
            string status = window.ImportRoutes(ImportToolRun.File_("Code,Name,Weekday,StandardLoadingDock", "IT-MON,Monday tour,1,IT-DOCK"),
                ImportToolRun.File_("ParentCode,CardCode,Sequence", "IT-MON,IT-R2,1", "IT-MON,IT-R1,2"));

            // The second import updates the template and replaces its stops.
            Assert.Equal(new[] { "Import finished", "Import finished" }, new[] { first, status });
            Assert.Equal(new[] { "IT-MON|Monday tour|1|IT-DOCK" }, Company.Rows("SELECT \"Code\", \"Name\", \"WeekDay\", \"StandardLoadingDock\" FROM \"TORDENIA_RTTH\" WHERE \"Code\" LIKE 'IT-%'"));
            // Only two stops remain: IT-R1 moves from sequence 1 to 2, IT-R2 takes 1, and no stop
            // is kept from the first line file.
            Assert.Equal(new[] { "IT-R2|1", "IT-R1|2" }, Company.Rows("SELECT \"CardCode\", \"Sequence\" FROM \"TORDENIA_RTTL\" WHERE \"ParentCode\" LIKE 'IT-%' ORDER BY \"Sequence\""));
        }

        [Fact]
        public void RouteTemplates_ALineOfATemplateNotInTheHeaderFileStoresNothing()
        {
            OseImportTests.SeedWarehouse();
            OseImportTests.SeedStorageLocation("IT-DOCK", "Dock", "DOCK", "TORDENIA_OSDO");
            Company.Run("UPDATE \"TORDENIA_OSEL\" SET \"IsDestinationForPicking\" = 'Y' WHERE \"Code\" = 'IT-DOCK'",
                "UPDATE \"TORDENIA_OSDO\" SET \"IsLoadingDock\" = 'Y' WHERE \"Code\" = 'IT-DOCK'",
                "DELETE FROM \"OCRD\" WHERE \"CardCode\" = 'IT-R1'", "INSERT INTO \"OCRD\" (\"CardCode\", \"CardName\") VALUES ('IT-R1', 'Customer 1')");

            // The second line names IT-WED, which the header file does not hold.
            string status = ImportToolRun.Window.ImportRoutes(ImportToolRun.File_("Code,Name,Weekday,StandardLoadingDock", "IT-TUE,Tuesday,2,IT-DOCK"),
                ImportToolRun.File_("ParentCode,CardCode,Sequence", "IT-TUE,IT-R1,1", "IT-WED,IT-R1,2"));

            Assert.Equal("Error", status);
            // IT-TUE is not stored either, although its header and first line are valid, so the
            // whole import writes nothing.
            Assert.Empty(Company.Rows("SELECT \"Code\" FROM \"TORDENIA_RTTH\" WHERE \"Code\" = 'IT-TUE'"));
        }
    }
}
