/*
 * Stock transfer request document that shares the stock transfer BOM base and its BOM root. The
 * constructor sets AdmInfo to object 1250000001 and version 2.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing
{
    [XmlRootAttribute(ElementName = "BOM")]
    public class TordeniaXmlStockTransferRequest : TordeniaStockTransferBOM<TordeniaXmlStockTransferRequest>
    {
        public TordeniaXmlStockTransferRequest()
        {
            BO.AdmInfo.Object = 1250000001;
            BO.AdmInfo.Version = 2;
        }
    }
}
