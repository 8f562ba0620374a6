using System;
using System.IO;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Garritix.AttachmentsUploader;
using Xunit;

namespace Fensanix.Tests.ToolsJobs
{
    /// <summary>
    /// The Garritix attachments uploader from its start: the confirmed purchase orders of ECC partners get
    /// their transmission status, T when every attachment reached the FTP folder (none to send counts),
    /// E when the FTP server cannot be reached.
    /// </summary>
    public class AttachmentsUploaderJobTests
    {
        [Fact]
        public void Run_MarksOrdersTransmittedOrFailed()
        {
            string partner = "ECC" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int withAttachment, withoutAttachment;
            using (var connection = ToolJob.OpenCompany())
            {
                // The Garritix fields the uploader selects on (no setup program of the tree adds them).
                var fields = new SboUserFieldMDProvider(connection);
                fields.AddUpdateUserfield("OPOR", new SboColumnDefinitionAttribute("U_TXDate", "Transmission date", SboFieldType.Date));
                fields.AddUpdateUserfield("OPOR", new SboColumnDefinitionAttribute("U_GT_TXStatus", "Transmission status", SboFieldType.Alpha, 1));
                fields.AddUpdateUserfield("OPOR", new SboColumnDefinitionAttribute("U_TXStop", "Transmission stop", SboFieldType.Alpha, 1));
                fields.AddUpdateUserfield("OCRD", new SboColumnDefinitionAttribute("U_IntegPar", "Integrated partner", SboFieldType.Alpha, 50));

                var bp = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                bp.CardCode = partner;
                bp.CardName = partner;
                bp.CardType = SAPbobsCOM.BoCardTypes.cSupplier;
                bp.UserFields.Fields.Item("U_IntegPar").Value = "ECC";
                Assert.Equal(0, bp.Add());
                var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = partner;
                item.ItemName = partner;
                Assert.Equal(0, item.Add());
                withAttachment = AddOrder(connection, partner);
                withoutAttachment = AddOrder(connection, partner);

                // An attachment the user gave the first order (its file need not exist: the folder is made first).
                int atcEntry = Convert.ToInt32(ToolJob.Query(connection, "SELECT IFNULL(MAX(\"AbsEntry\"), 0) + 1 AS \"E\" FROM \"OATC\"").Fields.Item("E").Value);
                ToolJob.Query(connection, "INSERT INTO \"OATC\" (\"AbsEntry\") VALUES (" + atcEntry + ")");
                ToolJob.Query(connection, "INSERT INTO \"ATC1\" (\"AbsEntry\", \"Line\", \"trgtPath\", \"FileName\", \"FileExt\") VALUES (" + atcEntry + ", 1, '" + Path.GetTempPath() + "', 'offer', 'pdf')");
                ToolJob.Query(connection, "UPDATE \"OPOR\" SET \"AtcEntry\" = " + atcEntry + " WHERE \"DocEntry\" = " + withAttachment);
            }

            using (var job = new ToolJob())
            {
                // No FTP server listens on port 1.
                job.Run(typeof(FTPUploader).Assembly, config => config.Replace("ftp://127.0.0.1:2121/", "ftp://127.0.0.1:1/"));
            }

            using (var connection = ToolJob.OpenCompany())
            {
                Assert.Equal("E", Status(connection, withAttachment));
                Assert.Equal("T", Status(connection, withoutAttachment));
            }
        }

        [Fact]
        public void Run_WithoutConnectionEntry_StopsWithItsMessage()
        {
            using (var job = new ToolJob())
            {
                string output = job.Run(typeof(FTPUploader).Assembly, null, "-cs:NoSuchConnection");

                Assert.Contains("NoSuchConnection is not found in the ConnectionStrings section!", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        private static int AddOrder(Fensanix.Foundation.Data.Sbo.SboConnection connection, string partner)
        {
            var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oPurchaseOrders);
            order.CardCode = partner;
            order.DocDueDate = DateTime.Today;
            order.Lines.ItemCode = partner;
            order.Lines.Quantity = 1;
            order.Lines.WarehouseCode = "01";
            Assert.Equal(0, order.Add());
            return int.Parse(connection.Company.GetNewObjectKey());
        }

        private static string Status(Fensanix.Foundation.Data.Sbo.SboConnection connection, int docEntry)
        {
            return Convert.ToString(ToolJob.Query(connection, "SELECT \"U_GT_TXStatus\" FROM \"OPOR\" WHERE \"DocEntry\" = " + docEntry).Fields.Item("U_GT_TXStatus").Value);
        }
    }
}
