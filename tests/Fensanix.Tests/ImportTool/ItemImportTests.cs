/*
 * Checks the import tool's item link imports against a live company database. SeedItems clears
 * every row with an IT- item code and the ITZ/ITQ codes, then inserts two items, one customer, two
 * zone types and two quality statuses. Each test imports small files through ImportToolRun.Window
 * and reads the status string that Import returns. It then compares the stored rows, read back as
 * pipe-joined column strings, with the expected ones. Together the tests pin down that links are
 * added without duplicates, updated per item and partner, and replaced per item, and that nothing
 * is written when the file lacks its ItemCode column.
 */
using System.Linq;
using Fensanix.Sbo.Logex.Tools.ImportTool;
using Xunit;

namespace Fensanix.Tests.ImportTool
{
    /// <summary>
    /// The import tool's item imports (zone types, shelf life and quality status per business
    /// partner), each file imported in one transaction.
    /// </summary>
    [Collection("ImportTool")]
    public class ItemImportTests
    {
        /// <summary>
        /// The stamp column list and its values are shared with OseImportTests, so every seeded
        /// master-data row gets the same UserSign, dates and Version.
        /// </summary>
        private const string Stamp = OseImportTests.Stamp;
        private const string StampValues = OseImportTests.StampValues;

        /// <summary>
        /// Link tables are emptied before the zone types, quality statuses, items and partners they
        /// name, so each test starts from the same rows whatever an earlier run left; batch
        /// attributes are not cleared here, and that test clears them itself.
        /// </summary>
        private static void SeedItems()
        {
            Company.Run(
                "DELETE FROM \"TORDENIA_ITZT\" WHERE \"ItemCode\" LIKE 'IT-%'", "DELETE FROM \"TORDENIA_ICSL\" WHERE \"ItemCode\" LIKE 'IT-%'",
                "DELETE FROM \"TORDENIA_IBPQ\" WHERE \"ItemCode\" LIKE 'IT-%'", "DELETE FROM \"TORDENIA_ZOTY\" WHERE \"Code\" IN ('ITZ1', 'ITZ2')",
                "DELETE FROM \"TORDENIA_QYST\" WHERE \"Code\" IN ('ITQ1', 'ITQ2')",
                "DELETE FROM \"OITM\" WHERE \"ItemCode\" LIKE 'IT-%'", "DELETE FROM \"OCRD\" WHERE \"CardCode\" LIKE 'IT-%'",
                "INSERT INTO \"OITM\" (\"ItemCode\", \"ItemName\") VALUES ('IT-ITEM1', 'Item 1')",
                "INSERT INTO \"OITM\" (\"ItemCode\", \"ItemName\") VALUES ('IT-ITEM2', 'Item 2')",
                "INSERT INTO \"OCRD\" (\"CardCode\", \"CardName\") VALUES ('IT-C1', 'Customer 1')",
                "INSERT INTO \"TORDENIA_ZOTY\" (\"Code\", \"Name\", " + Stamp + "\"Canceled\") VALUES ('ITZ1', 'Cold', " + StampValues + "'N')",
                "INSERT INTO \"TORDENIA_ZOTY\" (\"Code\", \"Name\", " + Stamp + "\"Canceled\") VALUES ('ITZ2', 'Dry', " + StampValues + "'N')",
                "INSERT INTO \"TORDENIA_QYST\" (\"Code\", \"Name\", " + Stamp + "\"Canceled\") VALUES ('ITQ1', 'Released', " + StampValues + "'N')",
                "INSERT INTO \"TORDENIA_QYST\" (\"Code\", \"Name\", " + Stamp + "\"Canceled\") VALUES ('ITQ2', 'Quarantine', " + StampValues + "'N')");
        }

        [Fact]
        public void ZoneTypes_OnlyTheMissingLinksAreAdded()
        {
            SeedItems();
            ImportToolRun window = ImportToolRun.Window;
            // The first import stores IT-ITEM1/ITZ1, so the second file repeats one existing link
            // next to two new ones.
            Assert.Equal("Import finished", window.Import(ImportForm.ImportTypes.ItemZoneTypes, ImportToolRun.File_("ItemCode,ZoneTypeCode", "IT-ITEM1,ITZ1")));

            string status = window.Import(ImportForm.ImportTypes.ItemZoneTypes, ImportToolRun.File_("ItemCode,ZoneTypeCode", "IT-ITEM1,ITZ1", "IT-ITEM1,ITZ2", "IT-ITEM2,ITZ1"));

            Assert.Equal("Import finished", status);
            // Three rows, not four: the repeated pair is not added a second time.
            Assert.Equal(new[] { "IT-ITEM1|ITZ1", "IT-ITEM1|ITZ2", "IT-ITEM2|ITZ1" },
                Company.Rows("SELECT \"ItemCode\", \"ZoneTypeCode\" FROM \"TORDENIA_ITZT\" WHERE \"ItemCode\" LIKE 'IT-%' ORDER BY 1, 2"));
        }

        [Fact]
        public void ShelfLifeAndQualityStatus_AreAddedThenUpdatedPerItemAndPartner()
        {
            SeedItems();
            ImportToolRun window = ImportToolRun.Window;

            window.Import(ImportForm.ImportTypes.ItemCardCodeShelfLife, ImportToolRun.File_("ItemCode,CardCode,CountryCode,ShelfLifeInDays", "IT-ITEM1,IT-C1,BE,30"));
            string shelfLife = window.Import(ImportForm.ImportTypes.ItemCardCodeShelfLife, ImportToolRun.File_("ItemCode,CardCode,CountryCode,ShelfLifeInDays", "IT-ITEM1,IT-C1,BE,45", "IT-ITEM2,IT-C1,NL,10"));
            window.Import(ImportForm.ImportTypes.ItemCardCodeQualityStatus, ImportToolRun.File_("ItemCode,CardCode,QualityStatusCode", "IT-ITEM1,IT-C1,ITQ1"));
            // This file uses semicolons and a different column order, so the import must find its
            // columns by header name; its single row replaces ITQ1 with ITQ2 for the same item and
            // partner.
            string quality = window.Import(ImportForm.ImportTypes.ItemCardCodeQualityStatus, ImportToolRun.File_("QualityStatusCode;CardCode;ItemCode", "ITQ2;IT-C1;IT-ITEM1"));

            Assert.Equal(new[] { "Import finished", "Import finished" }, new[] { shelfLife, quality });
            // IT-ITEM1/IT-C1 keeps one row with the 45 days of the second file instead of 30, and
            // IT-ITEM2 is added with its own country.
            Assert.Equal(new[] { "IT-ITEM1|IT-C1|BE|45", "IT-ITEM2|IT-C1|NL|10" },
                Company.Rows("SELECT \"ItemCode\", \"CardCode\", \"CountryCode\", \"ShelfLife\" FROM \"TORDENIA_ICSL\" WHERE \"ItemCode\" LIKE 'IT-%' ORDER BY 1"));
            Assert.Equal(new[] { "IT-ITEM1|IT-C1|ITQ2" },
                Company.Rows("SELECT \"ItemCode\", \"CardCode\", \"QualityStatusCode\" FROM \"TORDENIA_IBPQ\" WHERE \"ItemCode\" LIKE 'IT-%'"));
        }

        [Fact]
        public void BatchAttributes_ACodeListedForOneItemIsStillDeletedFromAnother()
        {
            SeedItems();
            // TORDENIA_IBAT is not part of SeedItems, so its IT- rows are removed here.
            Company.Run("DELETE FROM \"TORDENIA_IBAT\" WHERE \"ItemCode\" LIKE 'IT-%'");
            ImportToolRun window = ImportToolRun.Window;
            window.Import(ImportForm.ImportTypes.ItemBatchAttributes, ImportToolRun.File_("ItemCode,BatchAttributeCode,ValueEntryOption", "IT-ITEM1,LOT,OPTIONAL", "IT-ITEM2,LOT,OPTIONAL"));

            string status = window.Import(ImportForm.ImportTypes.ItemBatchAttributes, ImportToolRun.File_("ItemCode,BatchAttributeCode,ValueEntryOption", "IT-ITEM1,LOT,OPTIONAL", "IT-ITEM2,COLOR,OPTIONAL"));

            Assert.Equal("Import finished", status);
            // IT-ITEM2 had LOT from the first file, but the second file lists only COLOR for it,
            // so LOT is gone for IT-ITEM2 even though LOT is still listed for IT-ITEM1.
            Assert.Equal(new[] { "IT-ITEM1|LOT", "IT-ITEM2|COLOR" },
                Company.Rows("SELECT \"ItemCode\", \"BatchAttributeCode\" FROM \"TORDENIA_IBAT\" WHERE \"ItemCode\" LIKE 'IT-%' ORDER BY 1, 2"));
        }

        [Fact]
        public void FileWithoutItemCodeColumn_StopsWithItsMessageAndWritesNothing()
        {
            SeedItems();
            ImportToolRun window = ImportToolRun.Window;

            // The header has Item instead of ItemCode, so the import fails before storing
            // anything.
            string status = window.Import(ImportForm.ImportTypes.ItemZoneTypes, ImportToolRun.File_("ZoneTypeCode,Item", "ITZ1,IT-ITEM1"));

            Assert.Equal("Error", status);
            // Exactly one dialog is shown, and it holds the exception text.
            Assert.StartsWith("System.Exception: ItemCode column not found !", window.Dialogs.Single());
            Assert.Empty(Company.Rows("SELECT \"ItemCode\" FROM \"TORDENIA_ITZT\" WHERE \"ItemCode\" LIKE 'IT-%'"));
        }
    }
}
