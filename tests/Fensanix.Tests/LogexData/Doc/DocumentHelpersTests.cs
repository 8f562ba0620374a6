/*
 * Tests document helpers: merging line values into one stock transfer row, the query for
 * containers that share base lines, and the rule for whether a business partner is active. All of
 * them work on objects built in memory or on SQL text, with no database.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.Common.Providers;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Utilities;
using Xunit;

namespace Fensanix.Tests.LogexData.Doc
{
    public class DocumentHelpersTests
    {
        [Fact]
        public void SpecialValuesOfAStockTransferRowGetOneSegmentPerMergedEntry()
        {
            var row = new TordeniaStockTransferBOMBOLinesRow();
            var first = new DocumentLineInfo { BatchNumber1 = "B1", Quantity = 5, QuantityPerUom = 1, SourceStorageLocationCode = "A-01" };
            var second = new DocumentLineInfo { BatchNumber1 = "B2", Quantity = 3, QuantityPerUom = 1, LogisticUnitIdentKey = 7 };

            // Each call appends one entry to every special column of the same row, so two calls
            // give two segments per column.
            DocumentInfoHelperBase.AddDocumentLineInfoSpecialValuesToBOMBOLine(row, first, null, CultureInfo.InvariantCulture);
            DocumentInfoHelperBase.AddDocumentLineInfoSpecialValuesToBOMBOLine(row, second, null, CultureInfo.InvariantCulture);

            // Segment i of every column belongs to entry i, also where an entry has no value.
            Assert.Equal("B1|B2", row.U_TORDENIA_BATC);
            Assert.Equal("5|3", row.U_TORDENIA_QUAN);
            // The first entry has no logistic unit, so its segment is empty and the value starts
            // with the separator, "|7".
            Assert.Equal("|7", row.U_TORDENIA_LUID);
            // Likewise the second entry has no source location, giving "A-01|" with an empty
            // segment at the end.
            Assert.Equal("A-01|", row.U_TORDENIA_SLOC);
            // Splitting the joined quantities gives back one string per entry, in the order the
            // entries were added.
            Assert.Equal(new[] { "5", "3" }, DocumentInfoHelperBase.SeparatorDefinition.Split(row.U_TORDENIA_QUAN));
            // An empty column has no segment, so the next entry starts the column afresh.
            Assert.Empty(DocumentInfoHelperBase.SeparatorDefinition.Split(null));
        }

        [Fact]
        public void RouteContainerQueryLooksForTheGivenBaseLinesInOtherOpenContainersOnly()
        {
            var baseLines = new TordeniaDictionary<int, Collection<int>> { { 10, new Collection<int> { 1, 2 } } };
            string query = SboCommands.GetQueryGetContainersWithSameBaseEntry(5, baseLines, "TORDENIA_RTHE", CultureInfo.InvariantCulture);

            Assert.Contains(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseEntry") + " = 10 AND "
                + SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "BaseLine") + " IN (1, 2)", query);
            // The container with DocEntry 5 is excluded, so only other containers are found.
            Assert.Contains(SqlCommandHelper.EscapeTableColumnName("TORDENIA_COHE", "DocEntry") + " <> 5", query);
            // Without base lines nothing can match.
            Assert.EndsWith("1 = 0", SboCommands.GetQueryGetContainersWithSameBaseEntry(null, new TordeniaDictionary<int, Collection<int>>(), "TORDENIA_RTHE", CultureInfo.InvariantCulture));
        }

        [Fact]
        public void BusinessPartnerIsInactiveWhileFrozenOrOutsideItsValidPeriod()
        {
            DateTime today = DateTime.Today;
            // A partner with no frozen or valid settings at all is active.
            Assert.True(TordeniaBusinessPartnerProviderCommon.IsBusinessPartnerCurrentlyActive(new TordeniaBusinessPartnerInfo()));
            // Frozen without a period: frozen for good.
            Assert.False(TordeniaBusinessPartnerProviderCommon.IsBusinessPartnerCurrentlyActive(new TordeniaBusinessPartnerInfo { FrozenFor = true }));
            // A frozen period that ended yesterday no longer counts; today is inside a period ending today.
            Assert.True(TordeniaBusinessPartnerProviderCommon.IsBusinessPartnerCurrentlyActive(new TordeniaBusinessPartnerInfo { FrozenFor = true, FrozenTo = today.AddDays(-1) }));
            // The frozen period from three days ago to today includes today, so the partner is
            // inactive.
            Assert.False(TordeniaBusinessPartnerProviderCommon.IsBusinessPartnerCurrentlyActive(new TordeniaBusinessPartnerInfo { FrozenFor = true, FrozenFrom = today.AddDays(-3), FrozenTo = today }));
            // Active only for a period that has not started yet.
            Assert.False(TordeniaBusinessPartnerProviderCommon.IsBusinessPartnerCurrentlyActive(new TordeniaBusinessPartnerInfo { ValidFor = true, ValidFrom = today.AddDays(1) }));
            // A valid period that starts today counts as current, so the partner is active.
            Assert.True(TordeniaBusinessPartnerProviderCommon.IsBusinessPartnerCurrentlyActive(new TordeniaBusinessPartnerInfo { ValidFor = true, ValidFrom = today, ValidTo = today.AddDays(5) }));
        }
    }
}
