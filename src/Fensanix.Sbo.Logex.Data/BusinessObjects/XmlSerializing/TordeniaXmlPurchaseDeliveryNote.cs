/*
 * XML BOM document for purchase delivery notes, using the common header and lines row types. A new
 * instance carries AdmInfo object 20 with version 2.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing
{
    [XmlRootAttribute(ElementName = "BOM")]
    public class TordeniaXmlPurchaseDeliveryNote : TordeniaBOMDocument<TordeniaXmlPurchaseDeliveryNote, TordeniaBOMBODocumentRow, TordeniaBOMBODocumentLinesRow>
    {
        public TordeniaXmlPurchaseDeliveryNote()
        {
            BO.AdmInfo.Object = 20;
            BO.AdmInfo.Version = 2;
        }
    }
}
