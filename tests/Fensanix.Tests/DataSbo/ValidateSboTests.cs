/*
 * Checks ValidateSbo's input rules and their messages. A POI number must be one to five digits;
 * "00012" passes and leaves the key null, while six digits, letters or empty text fail with
 * MSG_INVALID_POI_NUMBER. In a folio range the start may be empty text but not zero or negative,
 * and the end may not fall below the start.
 */
using Fensanix.Foundation.Data.Sbo;
using Xunit;

namespace Fensanix.Tests.DataSbo
{
    [Collection("DataSbo")]
    public class ValidateSboTests
    {
        [Fact]
        public void PoiNumberIsOneToFiveDigits()
        {
            Assert.True(ValidateSbo.IsValidPoiNumber("00012", out string key));
            Assert.Null(key);
            Assert.False(ValidateSbo.IsValidPoiNumber("123456", out key));
            Assert.Equal(ValidateSbo.MSG_INVALID_POI_NUMBER, key);
            Assert.False(ValidateSbo.IsValidPoiNumber("12a", out key));
            Assert.False(ValidateSbo.IsValidPoiNumber("", out key));
        }

        [Fact]
        public void FolioRangeAllowsEmptyTextButNotZeroOrAReversedRange()
        {
            // Empty text passes and gives 0 as the start, yet the int overload below refuses 0
            // itself.
            Assert.True(ValidateSbo.IsValidFolioNumberFrom("", out int from, out string key));
            Assert.Equal(0, from);
            Assert.True(ValidateSbo.IsValidFolioNumberFrom("7", out from, out key));
            Assert.True(ValidateSbo.IsValidFolioNumberTo(from, "7", out int to, out key));
            Assert.Equal(7, to);
            Assert.False(ValidateSbo.IsValidFolioNumberTo(from, "6", out to, out key));
            Assert.Equal(ValidateSbo.MSG_INVALID_FOLIO_NUMBER_TO, key);
            Assert.False(ValidateSbo.IsValidFolioNumberFrom(0, out key));
            Assert.Equal(ValidateSbo.MSG_INVALID_FOLIO_NUMBER_FROM, key);
            Assert.False(ValidateSbo.IsValidFolioNumberFrom("-3", out from, out key));
        }
    }
}
