/*
 * Stock transfer document built on TordeniaStockTransferBOM instead of the shared row types. It is
 * rooted at BOM and preset to object 67, version 2.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing
{
    [XmlRootAttribute(ElementName = "BOM")]
    public class TordeniaXmlStockTransfer : TordeniaStockTransferBOM<TordeniaXmlStockTransfer>
    {
        public TordeniaXmlStockTransfer()
        {
            BO.AdmInfo.Object = 67;
            BO.AdmInfo.Version = 2;
        }
    }
}
