using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    /// <summary>
    /// The BO of a stock transfer or transfer request in the DI API XML: the header row, the lines
    /// and the serial numbers of the lines.
    /// </summary>
    public class TordeniaStockTransferBOMBO
    {
        private TordeniaBOMBODocumentAdmInfo admInfoField;

        private List<TordeniaStockTransferBOMBORow> stockTransferField;

        private List<TordeniaStockTransferBOMBOLinesRow> stockTransfer_LinesField;

        private List<TordeniaStockTransferBOMBOSerialNumbersRow> serialNumbersField;

        public TordeniaBOMBODocumentAdmInfo AdmInfo
        {
            get
            {
                if (this.admInfoField == null) admInfoField = new TordeniaBOMBODocumentAdmInfo();
                return this.admInfoField;
            }
            set
            {
                this.admInfoField = value;
            }
        }

        [XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaStockTransferBOMBORow> StockTransfer
        {
            get
            {
                if (this.stockTransferField == null) stockTransferField = new List<TordeniaStockTransferBOMBORow>();
                return this.stockTransferField;
            }
            set
            {
                this.stockTransferField = value;
            }
        }

        [XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaStockTransferBOMBOLinesRow> StockTransfer_Lines
        {
            get
            {
                if (this.stockTransfer_LinesField == null) stockTransfer_LinesField = new List<TordeniaStockTransferBOMBOLinesRow>();
                return this.stockTransfer_LinesField;
            }
            set
            {
                this.stockTransfer_LinesField = value;
            }
        }

        [XmlArrayItem("row", IsNullable = false)]
        public List<TordeniaStockTransferBOMBOSerialNumbersRow> SerialNumbers
        {
            get
            {
                if (this.serialNumbersField == null) serialNumbersField = new List<TordeniaStockTransferBOMBOSerialNumbersRow>();
                return this.serialNumbersField;
            }
            set
            {
                this.serialNumbersField = value;
            }
        }

        /// <summary>
        /// The one header row; created on first use, as callers fill it without adding it.
        /// </summary>
        [XmlIgnore]
        public TordeniaStockTransferBOMBORow Head
        {
            get
            {
                if (this.StockTransfer.Count == 0) this.StockTransfer.Add(new TordeniaStockTransferBOMBORow());
                return this.StockTransfer[0];
            }
        }

        /// <summary>
        /// Adds a line whose LineNum is its position in StockTransfer_Lines.
        /// </summary>
        public TordeniaStockTransferBOMBOLinesRow GetNewAddedStockTransferLine()
        {
            TordeniaStockTransferBOMBOLinesRow line = new TordeniaStockTransferBOMBOLinesRow();
            line.LineNum = this.StockTransfer_Lines.Count;
            this.StockTransfer_Lines.Add(line);
            return line;
        }

        public virtual bool ShouldSerializeAdmInfo()
        {
            return this.admInfoField != null;
        }

        public virtual bool ShouldSerializeStockTransfer()
        {
            return this.stockTransferField != null && this.stockTransferField.Count > 0;
        }

        public virtual bool ShouldSerializeStockTransfer_Lines()
        {
            return this.stockTransfer_LinesField != null && this.stockTransfer_LinesField.Count > 0;
        }

        public virtual bool ShouldSerializeSerialNumbers()
        {
            return this.serialNumbersField != null && this.serialNumbersField.Count > 0;
        }
    }

    /// <summary>
    /// The "BOM" envelope of a stock transfer or transfer request. T is the derived envelope, which
    /// names the root element and sets the object type in BO.AdmInfo.
    /// </summary>
    public class TordeniaStockTransferBOM<T>
    {
        private static XmlSerializer s_serializer;

        private TordeniaStockTransferBOMBO boField;

        public TordeniaStockTransferBOMBO BO
        {
            get
            {
                if (this.boField == null) boField = new TordeniaStockTransferBOMBO();
                return this.boField;
            }
            set
            {
                this.boField = value;
            }
        }

        private static XmlSerializer Serializer
        {
            get
            {
                if (s_serializer == null)
                {
                    s_serializer = new XmlSerializerFactory().CreateSerializer(typeof(T));
                }
                return s_serializer;
            }
        }

        /// <summary>
        /// The XML of the whole envelope, with the characters XML cannot hold removed from every
        /// text and the user fields of the header row written into it.
        /// </summary>
        public virtual string Serialize(Encoding encoding)
        {
            TordeniaXmlBOHelper.RemoveInvalidXmlCharactersInProperties(BO);

            XDocument document = new XDocument();
            using (XmlWriter writer = document.CreateWriter())
            {
                Serializer.Serialize(writer, this);
            }

            TordeniaBOMSerializing.SetUserFields(document.Root.Element("BO"), "StockTransfer", BO.StockTransfer, row => row.UserFields);

            return TordeniaBOMSerializing.ToString(document, encoding);
        }

        public virtual string Serialize()
        {
            return this.Serialize(Encoding.Unicode);
        }
    }
}
