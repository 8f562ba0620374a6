/*
 * Checks ArchivingInfo and the ArchiveUse flags. Set turns an archive database name (SQL Server,
 * adding .dbo.) or schema name (HANA) into a quoted table prefix, and null clears it. Derive
 * copies the prefix under a new use. Has tests whether one composite flag includes another. The
 * class is in the "DataSbo" xUnit collection, so it does not run in parallel with the other tests
 * of that collection.
 */
using System.Globalization;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Xunit;

namespace Fensanix.Tests.DataSbo
{
    [Collection("DataSbo")]
    public class ArchivingInfoTests
    {
        [Fact]
        public void SetPrefixesTheArchiveDatabaseOrSchemaAndDeriveKeepsIt()
        {
            var info = new ArchivingInfo();
            // On SQL Server the whole name is quoted as one database name and followed by .dbo.
            info.Set("DB.TORDENIA_AR", new SqlTool(null, CultureInfo.InvariantCulture));
            Assert.Equal("\"DB.TORDENIA_AR\".dbo.", info.TablePrefix);
            // A later Set replaces the prefix; HANA needs only the quoted schema.
            info.Set("AR", new HanaTool(null, CultureInfo.InvariantCulture));
            Assert.Equal("\"AR\".", info.TablePrefix);

            // Derive keeps the prefix but takes the new use, here one that includes archive data
            // and excludes standard-only reading.
            var derived = info.Derive(ArchiveUse.ArchiveOnly);
            Assert.Equal("\"AR\".", derived.TablePrefix);
            Assert.True(derived.Use.Has(ArchiveUse.IncludeArchiveData));
            Assert.False(derived.Use.Has(ArchiveUse.StandardOnly));

            // A null name empties the prefix.
            info.Set(null, new SqlTool(null, CultureInfo.InvariantCulture));
            Assert.Equal(string.Empty, info.TablePrefix);
        }

        [Fact]
        public void ArchivingSetUpLooksInLiveThenArchiveTables()
        {
            Assert.True(ArchiveUse.HeaderOnly.Has(ArchiveUse.StandardOnly));
            // without the general look-up the forms read the live tables only (the company may have no archive tables)
            Assert.False(ArchiveUse.HeaderOnly.Has(ArchiveUse.ArchivedTables));
            // These composites include the other flags they are checked against.
            Assert.True(ArchiveUse.HeaderAndLine.Has(ArchiveUse.ArchiveOnly));
            Assert.True(ArchiveUse.TraceabilityLog.Has(ArchiveUse.ScanForArchivedDocuments));
            Assert.False(ArchiveUse.NonArchivedOnly.Has(ArchiveUse.ArchivedTables));
            Assert.False(ArchiveUse.None.Has(ArchiveUse.Reading));
            // A new ArchivingInfo starts with Live use.
            Assert.Equal(ArchiveUse.Live, new ArchivingInfo().Use);
        }
    }
}
