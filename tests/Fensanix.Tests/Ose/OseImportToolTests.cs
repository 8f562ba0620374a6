using Fensanix.Sbo.Logex.Tools.ImportTool;
using Fensanix.Tests.ImportTool;
using Xunit;

namespace Fensanix.Tests.Ose
{
    /// <summary>
    /// The import tool's OSE imports of new storage locations on the test company (the import tool's
    /// seeded warehouse IT_WH): each location is added through its provider and takes its warehouse and zone.
    /// </summary>
    [Collection("ImportTool")]
    public class OseImportToolTests
    {
        [Fact]
        public void NewBinAndMoveableLocation_AreImportedIntoTheirWarehouse()
        {
            OseImportTests.SeedWarehouse();
            ImportToolRun window = ImportToolRun.Window;
            window.Import(ImportForm.ImportTypes.OseZone, ImportToolRun.File_("Code,Name,ParentCode", "IT-Z1,Zone cold,IT_WH"));

            string bin = window.Import(ImportForm.ImportTypes.OseBin, ImportToolRun.File_("Code,Name,ParentCode,IsActive,Sequence", "IT-B7,Bin 7,IT-Z1,Y,0"));
            string moveable = window.Import(ImportForm.ImportTypes.OseMoveableLocation, ImportToolRun.File_("Code,Name,ParentCode,IsActive,Sequence", "IT-ML7,Trolley 7,IT_WH,Y,0"));

            Assert.Equal(new[] { "Import finished", "Import finished - Inserted objects: 1" }, new[] { bin, moveable });
            Assert.Equal(new[] { "IT-B7|IT_WH|IT-Z1|Y", "IT-ML7|IT_WH||Y" }, Company.Rows("SELECT \"Code\", \"TordeniaWhsCode\", \"TordeniaZoneCode\", \"IsStorageLocation\" " +
                "FROM \"TORDENIA_OSEL\" WHERE \"Code\" IN ('IT-B7', 'IT-ML7') ORDER BY 1"));
        }
    }
}
