using System;
using System.IO;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.TalvaDex.Extensions.Interfacing;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// TalvaDex's sales order import: which files it takes from the input folder, and a missing file.
    /// </summary>
    public class TalvaDexTests
    {
        [Fact]
        public void OnlyOrderXmlFilesAreImportedAndAMissingFileIsRefused()
        {
            string folder = Path.Combine(Path.GetTempPath(), "talvadex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "ORDR_1.xml"), "<Document/>");
                File.WriteAllText(Path.Combine(folder, "ODLN_1.xml"), "<Document/>");

                var import = new SboSalesOrderInterface();

                Assert.Equal(new[] { Path.Combine(folder, "ORDR_1.xml") }, import.GetFiles(folder));
                Assert.Throws<FensanixException>(() => import.ImportSalesOrder(Path.Combine(folder, "ORDR_2.xml"), null));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
