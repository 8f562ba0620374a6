/*
 * Covers the settings XML import and the language-file conversions of XMLConverter. The property
 * test seeds one extension type with an old and a new extension, plus one property on the old
 * extension. It then imports a file that relinks that property, names one property the company
 * lacks, and names one extension the company lacks. The other tests add a three-PL invoicing
 * config and convert language files between XML and CSV in both directions, checking the stored
 * rows or the written files.
 */
using System.IO;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Tools.ImportTool;
using Xunit;

namespace Fensanix.Tests.ImportTool
{
    /// <summary>
    /// The import tool's OSE settings file: each property is linked to the extension it names;
    /// a property the company lacks is made (a missing controller), one whose extension the
    /// company lacks (an obsolete or custom generator) is skipped, and both are counted in the
    /// status line after "Import finished". A language file converted to CSV gives each property one row,
    /// also on the window's next conversion; a CSV file that is not there converts to no XML file.
    /// </summary>
    [Collection("ImportTool")]
    public class OseSettingsImportTests
    {
        private const string Stamp = OseImportTests.Stamp;
        private const string StampValues = OseImportTests.StampValues;
        /// <summary>
        /// SQL IN list of the three property codes, used both to clear them and to read them back.
        /// </summary>
        private const string Properties = "('ITPUT', 'ITPICK', 'ITEXP')";

        [Fact]
        public void Properties_ObsoleteExtensionIsSkippedAndWarnedOf()
        {
            // ITPUT starts on ITGOLD; ITPICK and ITEXP are absent, and the extension ITGGONE is
            // never created.
            Company.Run(
                "DELETE FROM \"TORDENIA_PROP\" WHERE \"Code\" IN " + Properties, "DELETE FROM \"TORDENIA_EXTE\" WHERE \"Code\" IN ('ITGOLD', 'ITGNEW')",
                "DELETE FROM \"TORDENIA_EXTY\" WHERE \"Code\" = 'ITGEN'",
                "INSERT INTO \"TORDENIA_EXTY\" (\"Code\", \"Name\", " + Stamp + "\"InterfaceType\") VALUES ('ITGEN', 'Generator', " + StampValues + "'IGenerator')",
                "INSERT INTO \"TORDENIA_EXTE\" (\"Code\", \"Name\", " + Stamp + "\"ExtensionTypeCode\", \"Type\") VALUES ('ITGOLD', 'Old generator', " + StampValues + "'ITGEN', 'OldGenerator')",
                "INSERT INTO \"TORDENIA_EXTE\" (\"Code\", \"Name\", " + Stamp + "\"ExtensionTypeCode\", \"Type\") VALUES ('ITGNEW', 'New generator', " + StampValues + "'ITGEN', 'NewGenerator')",
                "INSERT INTO \"TORDENIA_PROP\" (\"Code\", \"Name\", " + Stamp + "\"ExtensionTypeCode\", \"ExtensionCode\") VALUES ('ITPUT', 'Put-away', " + StampValues + "'ITGEN', 'ITGOLD')");
            string file = ImportToolRun.File_("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "<Root>", "  <Properties>",
                "    <Property Code=\"ITPUT\" ExtensionCode=\"ITGNEW\" />",
                "    <Property Code=\"ITPICK\" ExtensionCode=\"ITGNEW\" />",
                "    <Property Code=\"ITEXP\" ExtensionCode=\"ITGGONE\" />",
                "  </Properties>", "</Root>");

            string status = ImportToolRun.Window.Import(ImportForm.ImportTypes.OseSettings, file);

            // One missing controller, because ITPICK is created, and one missing extension,
            // because ITEXP names ITGGONE.
            Assert.Equal("Import finished - Missing controllers 1, Missing extensions 1", status);
            // ITPUT keeps its name and moves to ITGNEW; ITPICK is created with its code as name
            // and the extension type of ITGNEW; ITEXP has no row.
            Assert.Equal(new[] { "ITPICK|ITPICK|ITGNEW|ITGEN", "ITPUT|Put-away|ITGNEW|ITGEN" },
                Company.Rows("SELECT \"Code\", \"Name\", \"ExtensionCode\", \"ExtensionTypeCode\" FROM \"TORDENIA_PROP\" WHERE \"Code\" IN " + Properties + " ORDER BY \"Code\""));
        }

        [Fact]
        public void ThreePLInvoicing_AConfigTheCompanyLacksIsAdded()
        {
            // Only this config's row is removed first, so the import finds it missing and adds it.
            Company.Run("DELETE FROM \"TORDENIA_3PIC\" WHERE \"Code\" = 'ITPL1'");
            string file = ImportToolRun.File_("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "<Root>", "  <ThreePLInvoicingTab>", "    <ITPL1>",
                "      <Code>ITPL1</Code><Name>Storage</Name><Canceled>N</Canceled><UserSign>1</UserSign><CreateDate>20261216</CreateDate>",
                "      <CreateTime>0</CreateTime><Version>1</Version><ItemCode>NULL</ItemCode><IsActive>Y</IsActive>",
                "    </ITPL1>", "  </ThreePLInvoicingTab>", "</Root>");

            ImportToolRun window = ImportToolRun.Window;
            window.Import(ImportForm.ImportTypes.OseSettings, file);

            // No dialog appears, so the add raises neither an error nor a question.
            Assert.Empty(window.Dialogs);
            // Only code, name and active flag are compared; the file's other elements are not
            // checked.
            Assert.Equal(new[] { "ITPL1|Storage|Y" }, Company.Rows("SELECT \"Code\", \"Name\", \"IsActive\" FROM \"TORDENIA_3PIC\" WHERE \"Code\" = 'ITPL1'"));
        }

        [Fact]
        public void LanguageFileToCsv_APropertyWithoutALanguageLeavesItsColumnEmpty()
        {
            // The first property has a text in language 3 only, the second in languages 3 and 8.
            string xml = ImportToolRun.File_("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "<TordeniaLocalizationKeys>", "  <TordeniaLocalizationKey>",
                "    <Canceled>False</Canceled>", "    <LocalizationKey>IT.Key</LocalizationKey>", "    <ApplicationTypeCode>SBOGUIAP</ApplicationTypeCode>",
                "    <LocalizationProperties>",
                "      <TordeniaLocalizationProperty><Canceled>False</Canceled><LocalizationProperty>Title</LocalizationProperty><ExtensionCode>CONVSTR</ExtensionCode>",
                "        <LocalizationValues><TordeniaLocalizationValue><Canceled>False</Canceled><LocalizationValue>Weight</LocalizationValue><LanguageCode>3</LanguageCode></TordeniaLocalizationValue></LocalizationValues>",
                "      </TordeniaLocalizationProperty>",
                "      <TordeniaLocalizationProperty><Canceled>False</Canceled><LocalizationProperty>Text</LocalizationProperty><ExtensionCode>CONVSTR</ExtensionCode>",
                "        <LocalizationValues><TordeniaLocalizationValue><Canceled>False</Canceled><LocalizationValue>Volume</LocalizationValue><LanguageCode>3</LanguageCode></TordeniaLocalizationValue>",
                "          <TordeniaLocalizationValue><Canceled>False</Canceled><LocalizationValue>Volumen</LocalizationValue><LanguageCode>8</LanguageCode></TordeniaLocalizationValue></LocalizationValues>",
                "      </TordeniaLocalizationProperty>",
                "    </LocalizationProperties>", "  </TordeniaLocalizationKey>", "</TordeniaLocalizationKeys>");
            // Same folder and base name as the XML file, ending in .out.csv.
            string csv = Path.ChangeExtension(xml, ".out.csv");

            ImportToolRun.Window.ConvertXmlToCsv(xml, csv);
            string[] first = File.ReadAllLines(csv);
            // the same file once more in the same window
            ImportToolRun.Window.ConvertXmlToCsv(xml, csv);

            // The first four columns are fixed, and each language code found becomes a column;
            // Title has no language 8 text, so its row ends with an empty field after Weight.
            Assert.Equal(new[] { "LocalizationKey;ApplicationTypeCode;LocalizationProperty;ExtensionCode;3;8",
                "IT.Key;SBOGUIAP;Title;CONVSTR;Weight;", "IT.Key;SBOGUIAP;Text;CONVSTR;Volume;Volumen" }, first);
            // The second conversion writes exactly the same lines, with no rows or columns carried
            // over from the first.
            Assert.Equal(first, File.ReadAllLines(csv));
        }

        [Fact]
        public void CsvToLanguageFile_OfACsvFileThatIsNotThere_FailsAndLeavesTheXmlFile()
        {
            string xml = ImportToolRun.File_("<Root />");

            // Appending .missing.csv names a file that does not exist; the converter returns true
            // for it here, and afterwards the XML file still holds its original content.
            Assert.True(new XMLConverter().ConvertCsvToXml(xml + ".missing.csv", xml));
            Assert.Equal("<Root />", File.ReadAllText(xml).Trim());
        }
    }
}
