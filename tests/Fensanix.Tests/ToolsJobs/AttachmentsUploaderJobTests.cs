/*
 * The first test adds the Garritix fields, a supplier marked ECC and an item under a random code,
 * and three purchase orders that each get one attachment row written straight into the attachment
 * tables. It starts a local FTP server on a free port and runs the uploader through ToolJob, with
 * the config's FTP address rewritten to that port. It then reads each order's status and the
 * uploaded files. The second test runs the uploader with an unknown connection name. The helpers
 * at the end query the company through ToolJob.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Fensanix.Sbo.Logex.Garritix.AttachmentsUploader;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The Garritix attachments uploader from its start: the confirmed purchase orders of ECC partners get
    /// their transmission status, T when every attachment reached the order's FTP folder, E when one could
    /// not be sent.
    /// </summary>
    public class AttachmentsUploaderJobTests
    {
        [Fact]
        public void Run_SendsTheAttachmentsOfConfirmedOrdersToTheFtpServer()
        {
            // The Garritix fields the uploader selects on, as Garritix's set-up program adds them.
            Customers.CustomerProgramsTests.RunProgram("AddUpdateScript.Garritix", "AddUpdateScript.Program");

            // Eight hex digits of a Guid, e.g. ECC1a2b3c4d, give a fresh code on every run; the
            // same code also names the temp folder and the item.
            string partner = "ECC" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string files = Path.Combine(Path.GetTempPath(), partner);
            string ftpRoot = Path.Combine(files, "ftp");
            Directory.CreateDirectory(ftpRoot);
            File.WriteAllText(Path.Combine(files, "offer.pdf"), "offer");
            // Only two of the files are written: quote.pdf never exists, so the third order's
            // upload cannot succeed.
            File.WriteAllText(Path.Combine(files, "drawing.txt"), "drawing");
            int offer, drawing, missing;
            using (var connection = ToolJob.OpenCompany())
            {
                var bp = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                bp.CardCode = partner;
                bp.CardName = partner;
                bp.CardType = SAPbobsCOM.BoCardTypes.cSupplier;
                bp.UserFields.Fields.Item("U_IntegPar").Value = "ECC";
                // Add returns 0 on success, so any other code fails the test at this point.
                Assert.Equal(0, bp.Add());
                var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = partner;
                item.ItemName = partner;
                Assert.Equal(0, item.Add());
                // the attachments the user gave each order; the third one's file is gone from its folder
                offer = AddOrder(connection, partner, files, "offer", "pdf");
                drawing = AddOrder(connection, partner, files, "drawing", "txt");
                missing = AddOrder(connection, partner, files, "quote", "pdf");
            }

            // An FTP server on this machine (Debian's python3-pyftpdlib) with the sign-in of the uploader's config.
            int port;
            // Port 0 lets the system pick a free port; the listener is stopped at once so the FTP
            // server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i 127.0.0.1 -p " + port + " -w -d \"" + ftpRoot + "\" -u garritix -P garritix") { UseShellExecute = false }))
            {
                try
                {
                    // Tries up to 50 times at 100 ms intervals, about 5 s, and stops early once a
                    // connection succeeds; the test goes on either way.
                    for (int i = 0; i < 50 && !Listening(port); i++)
                        Thread.Sleep(100);
                    // The config transform swaps the shipped address on port 2121 for the port the
                    // server was started on.
                    using (var job = new ToolJob())
                        job.Run(typeof(FTPUploader).Assembly, config => config.Replace("ftp://127.0.0.1:2121/", "ftp://127.0.0.1:" + port + "/"));
                }
                finally
                {
                    // Kill in finally so the server never outlives the test, even when the run
                    // throws.
                    ftp.Kill();
                }
            }

            using (var connection = ToolJob.OpenCompany())
            {
                Assert.Equal("T", Status(connection, offer));
                // Each uploaded file lands in a subfolder of the FTP root named after its order's
                // DocNum.
                Assert.Equal("offer", File.ReadAllText(Path.Combine(ftpRoot, DocNum(connection, offer), "offer.pdf")));
                Assert.Equal("T", Status(connection, drawing));
                Assert.Equal("drawing", File.ReadAllText(Path.Combine(ftpRoot, DocNum(connection, drawing), "drawing.txt")));
                // The order whose file is absent gets E.
                Assert.Equal("E", Status(connection, missing));
            }
        }

        [Fact]
        public void Run_WithoutConnectionEntry_StopsWithItsMessage()
        {
            using (var job = new ToolJob())
            {
                // The null transform leaves the config as shipped, and -cs: names a connection
                // entry that does not exist.
                string output = job.Run(typeof(FTPUploader).Assembly, null, "-cs:NoSuchConnection");

                Assert.Contains("NoSuchConnection is not found in the ConnectionStrings section!", output);
                // The error is reported as a message, and no exception text reaches the output.
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>
        /// Adds a one-line order and then, outside the object API, an attachment header in OATC
        /// with the next free AbsEntry and one ATC1 line holding folder, name and extension. It
        /// links that attachment to the order through OPOR.AtcEntry and returns the order's
        /// DocEntry.
        /// </summary>
        private static int AddOrder(Fensanix.Foundation.Data.Sbo.SboConnection connection, string partner, string folder, string file, string extension)
        {
            var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oPurchaseOrders);
            order.CardCode = partner;
            order.DocDueDate = DateTime.Today;
            order.Lines.ItemCode = partner;
            order.Lines.Quantity = 1;
            order.Lines.WarehouseCode = "01";
            Assert.Equal(0, order.Add());
            // GetNewObjectKey gives, as a string, the key of the object just added, here the
            // order's DocEntry.
            int docEntry = int.Parse(connection.Company.GetNewObjectKey());
            // IFNULL makes an empty table give 1; otherwise the highest entry plus one, e.g. 17
            // gives 18.
            int atcEntry = Convert.ToInt32(ToolJob.Query(connection, "SELECT IFNULL(MAX(\"AbsEntry\"), 0) + 1 AS \"E\" FROM \"OATC\"").Fields.Item("E").Value);
            ToolJob.Query(connection, "INSERT INTO \"OATC\" (\"AbsEntry\") VALUES (" + atcEntry + ")");
            ToolJob.Query(connection, "INSERT INTO \"ATC1\" (\"AbsEntry\", \"Line\", \"trgtPath\", \"FileName\", \"FileExt\") VALUES (" + atcEntry + ", 1, '" + folder + "', '" + file + "', '" + extension + "')");
            ToolJob.Query(connection, "UPDATE \"OPOR\" SET \"AtcEntry\" = " + atcEntry + " WHERE \"DocEntry\" = " + docEntry);
            return docEntry;
        }

        /// <summary>
        /// Connects and closes at once; a SocketException means nothing accepts connections on the
        /// port yet.
        /// </summary>
        private static bool Listening(int port)
        {
            try
            {
                using (var client = new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static string DocNum(Fensanix.Foundation.Data.Sbo.SboConnection connection, int docEntry)
        {
            // DocNum is read as text because it names the order's folder on the FTP server.
            return Convert.ToString(ToolJob.Query(connection, "SELECT \"DocNum\" FROM \"OPOR\" WHERE \"DocEntry\" = " + docEntry).Fields.Item("DocNum").Value);
        }

        private static string Status(Fensanix.Foundation.Data.Sbo.SboConnection connection, int docEntry)
        {
            return Convert.ToString(ToolJob.Query(connection, "SELECT \"U_GT_TXStatus\" FROM \"OPOR\" WHERE \"DocEntry\" = " + docEntry).Fields.Item("U_GT_TXStatus").Value);
        }
    }
}
