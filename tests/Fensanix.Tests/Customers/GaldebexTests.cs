/*
 * Checks the sales order file import without a company. GetFiles returns only the PICKING csv
 * files lying directly in the folder, and ImportSalesOrder throws FensanixException for a path
 * that does not exist, even when its second argument is null.
 */
using System;
using System.IO;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Galdebex.Extensions.Interfacing;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// Galdebex's picking import: which files it takes from the input folder, and a missing file.
    /// </summary>
    public class GaldebexTests
    {
        [Fact]
        public void OnlyPickingCsvFilesOfTheFolderItselfAreImported()
        {
            // A fresh temporary folder with a sub folder; the whole tree is deleted in finally.
            string folder = Path.Combine(Path.GetTempPath(), "galdebex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            try
            {
                File.WriteAllText(Path.Combine(folder, "PICKING_1.csv"), "1;0;1;");
                File.WriteAllText(Path.Combine(folder, "ORDERS_1.csv"), "1;0;1;");
                File.WriteAllText(Path.Combine(folder, "sub", "PICKING_2.csv"), "1;0;1;");

                var files = new SboSalesOrderInterface().GetFiles(folder);

                // ORDERS_1.csv is left out by its name, and sub/PICKING_2.csv by its depth.
                Assert.Equal(new[] { Path.Combine(folder, "PICKING_1.csv") }, files);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AMissingFileIsRefusedBeforeTheCompanyIsUsed()
        {
            Assert.Throws<FensanixException>(() => new SboSalesOrderInterface().ImportSalesOrder(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv"), null));
        }
    }
}
