/*
 * Update-info tests read a small update XML written to a temporary file and addressed through a
 * file Uri, then check the version window it describes, the handling of missing and incomplete
 * files, and the MD5 formatting of the hash helper.
 */
using System;
using System.IO;
using Fensanix.Foundation.Updater;
using Xunit;

namespace Fensanix.Tests.Services
{
    public class UpdaterTests
    {
        /// <summary>
        /// Writes content to a GUID-named file in the temp folder and returns it as a file Uri;
        /// each caller deletes the file in finally.
        /// </summary>
        private static Uri WriteTemp(string content)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(path, content);
            return new Uri(path);
        }

        [Fact]
        public void UpdateInfo_IsReadFromFileAndMatchedAgainstVersion()
        {
            var location = WriteTemp("<TordeniaUpdateInfo><Update><MinVersion>1.0</MinVersion><MaxVersion>2.0</MaxVersion>"
                + "<Url>http://127.0.0.1/u.zip</Url><MD5>ABC</MD5><Description>fixes</Description></Update></TordeniaUpdateInfo>");
            try
            {
                Assert.True(TordeniaXmlUpdateInfo.ExistsOnServer(location));
                var updates = TordeniaXmlUpdateInfo.Parse(location);
                var update = Assert.Single(updates);
                Assert.Equal("http://127.0.0.1/u.zip", update.Url);
                Assert.Equal("ABC", update.MD5);

                // MinVersion 1.0 and MaxVersion 2.0 admit 1.5 but not 2.0, so the upper bound is
                // exclusive.
                Assert.True(update.IsPossibleUpdate(new Version(1, 5)));
                Assert.False(update.IsPossibleUpdate(new Version(2, 0)));
                // IsHigherUpdate holds for 0.9, which lies below MinVersion, and not for 1.5,
                // which lies inside the window.
                Assert.True(update.IsHigherUpdate(new Version(0, 9)));
                Assert.False(update.IsHigherUpdate(new Version(1, 5)));
            }
            finally { File.Delete(location.LocalPath); }
        }

        [Fact]
        public void UpdateInfo_MissingOrIncompleteFile()
        {
            var missing = new Uri(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml"));
            Assert.False(TordeniaXmlUpdateInfo.ExistsOnServer(missing));

            var incomplete = WriteTemp("<TordeniaUpdateInfo><Update><MinVersion>1.0</MinVersion></Update></TordeniaUpdateInfo>");
            // An Update with only MinVersion, lacking MaxVersion, Url and the rest, makes Parse
            // return null rather than a partial list.
            try { Assert.Null(TordeniaXmlUpdateInfo.Parse(incomplete)); }
            finally { File.Delete(incomplete.LocalPath); }
        }

        [Fact]
        public void HashBuffer_GivesUpperCaseHexMd5()
        {
            // The expected value is the MD5 digest of ASCII "abc", written as 32 upper-case hex
            // digits.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", TordeniaUpdaterHelper.HashBuffer(System.Text.Encoding.ASCII.GetBytes("abc")));
        }
    }
}
