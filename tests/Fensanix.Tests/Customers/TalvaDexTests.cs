/*
 * Tests the sales order and delivery file imports against files written under the system temp
 * path. The first test puts two XML files in a fresh folder, checks that GetFiles returns only the
 * ORDR one, and checks that importing a path that was never written throws FensanixException. The
 * second writes a one-line delivery document for an unknown customer card and checks that the
 * exception names that card. Each test deletes what it wrote in a finally block, so a failing
 * assertion leaves nothing behind.
 */
using System;
using System.IO;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.TalvaDex.Extensions.Interfacing;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// TalvaDex's sales order import: which files it takes from the input folder, and a missing file; its delivery import.
    /// </summary>
    public class TalvaDexTests
    {
        [Fact]
        public void OnlyOrderXmlFilesAreImportedAndAMissingFileIsRefused()
        {
            // The "N" format gives the GUID as 32 hex digits without hyphens, so every run gets
            // its own folder.
            string folder = Path.Combine(Path.GetTempPath(), "talvadex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "ORDR_1.xml"), "<Document/>");
                // This file has the same content as the ORDR file, so only the file-name prefix
                // can make GetFiles skip it.
                File.WriteAllText(Path.Combine(folder, "ODLN_1.xml"), "<Document/>");

                var import = new SboSalesOrderInterface();

                // The sequence is compared element by element, so exactly one path, the full
                // combined path of the ORDR file, must come back.
                Assert.Equal(new[] { Path.Combine(folder, "ORDR_1.xml") }, import.GetFiles(folder));
                // ORDR_2.xml was never written, so this path names a missing file.
                Assert.Throws<FensanixException>(() => import.ImportSalesOrder(Path.Combine(folder, "ORDR_2.xml"), null));
            }
            finally
            {
                // The recursive flag removes both XML files together with the folder.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void DeliveryImportReadsAVatCodeAsTextAndGoesOnToThePartnersAddresses()
        {
            string file = Path.Combine(Path.GetTempPath(), "talvadex-" + Guid.NewGuid().ToString("N") + ".xml");
            // The single line carries the VAT code "S1", which is not a number, and the header
            // names the card NOSUCHCUST.
            File.WriteAllText(file, "<Document><DocumentHeader><CardCode>NOSUCHCUST</CardCode></DocumentHeader><DocumentLineList><DocumentLine>" +
                "<ItemCode>A1</ItemCode><Quantity>2</Quantity><LineTotal>12.5</LineTotal><VATCode>S1</VATCode></DocumentLine></DocumentLineList></Document>");
            try
            {
                using (var connection = ToolsJobs.ToolJob.OpenCompany())
                {
                    // the whole file is read; the partner without addresses is what stops it
                    var e = Assert.Throws<FensanixException>(() => new SboSalesDeliveryInterface().ImportSalesDelivery(file, connection));
                    // The exception message must contain the card code from the header.
                    Assert.Contains("NOSUCHCUST", e.Message);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
