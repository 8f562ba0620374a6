/*
 * Checks XML serialization of business-object envelopes: a document with head and line rows, and a
 * stock transfer with a head and numbered lines. The two subclasses set the root element to BOM
 * and put the object code into AdmInfo in their constructors. Serialize output is parsed with
 * XDocument and read element by element.
 */
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Xunit;

namespace Fensanix.Tests.DataSbo
{
    [XmlRoot(ElementName = "BOM")]
    public class TestXmlOrder : TordeniaBOMDocument<TestXmlOrder, TordeniaBOMBODocumentRow, TordeniaBOMBODocumentLinesRow>
    {
        public TestXmlOrder()
        {
            // Object 17 is written into AdmInfo, and the envelope test reads it back.
            BO.AdmInfo.Object = 17;
            BO.AdmInfo.Version = 2;
        }
    }

    [XmlRoot(ElementName = "BOM")]
    public class TestXmlTransfer : TordeniaStockTransferBOM<TestXmlTransfer>
    {
        public TestXmlTransfer()
        {
            // The transfer's object code is 67.
            BO.AdmInfo.Object = 67;
        }
    }

    [Collection("DataSbo")]
    public class BOMDocumentTests
    {
        [Fact]
        public void DocumentEnvelopeWritesRowsUserFieldsAndCleanText()
        {
            var order = new TestXmlOrder();
            var head = order.GetNewAddedDocument();
            head.CardCode = "C\u00011";
            // A user field set through the indexer becomes its own element in the row.
            head["U_TORDENIA_REF"] = "R9";
            order.BO.Document_Lines.Add(new TordeniaBOMBODocumentLinesRow { ItemCode = "I1" });

            XElement bo = XDocument.Parse(order.Serialize()).Root.Element("BO");

            Assert.Equal("17", bo.Element("AdmInfo").Element("Object").Value);
            XElement row = bo.Element("Documents").Elements("row").Single();
            Assert.Equal("C1", row.Element("CardCode").Value);
            Assert.Equal("R9", row.Element("U_TORDENIA_REF").Value);
            Assert.Equal("I1", bo.Element("Document_Lines").Element("row").Element("ItemCode").Value);
        }

        [Fact]
        public void DocumentRowWritesTheTrailerNumberOnceAndKeepsCharactersBeyondTheBasicPlane()
        {
            var order = new TestXmlOrder();
            var head = order.GetNewAddedDocument();
            head.CardCode = "C1";
            // The trailer number is written only as the U_TORDENIA_TRNR user field; no
            // TrailerNumber element appears.
            head.TrailerNumber = "TR-7";
            // The emoji is a surrogate pair and must come through whole.
            head.Comments = "Pallets \U0001F4E6 2";

            XElement row = XDocument.Parse(order.Serialize()).Root.Element("BO").Element("Documents").Elements("row").Single();

            Assert.Equal("TR-7", row.Element("U_TORDENIA_TRNR").Value);
            Assert.Null(row.Element("TrailerNumber"));
            Assert.Equal("Pallets \U0001F4E6 2", row.Element("Comments").Value);
        }

        [Fact]
        public void StockTransferEnvelopeHasOneHeadAndNumberedLines()
        {
            var transfer = new TestXmlTransfer();
            transfer.BO.Head.FromWarehouse = "01";
            transfer.BO.Head.ToWarehouse = "02";
            // Lines get LineNum 0 and 1 in the order they are added.
            transfer.BO.GetNewAddedStockTransferLine().ItemCode = "A";
            transfer.BO.GetNewAddedStockTransferLine().ItemCode = "B";

            XElement bo = XDocument.Parse(transfer.Serialize()).Root.Element("BO");

            Assert.Equal("01", bo.Element("StockTransfer").Elements("row").Single().Element("FromWarehouse").Value);
            Assert.Equal(new[] { "0", "1" }, bo.Element("StockTransfer_Lines").Elements("row").Select(r => r.Element("LineNum").Value));
        }
    }
}
