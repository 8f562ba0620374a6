/*
 * XML BOM document for purchase credit notes, built on the shared row types. Its constructor fixes
 * AdmInfo.Object at 19 and AdmInfo.Version at 2.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing
{
    [XmlRootAttribute(ElementName = "BOM")]
    public class TordeniaXmlPurchaseCreditNote : TordeniaBOMDocument<TordeniaXmlPurchaseCreditNote, TordeniaBOMBODocumentRow, TordeniaBOMBODocumentLinesRow>
    {
        public TordeniaXmlPurchaseCreditNote()
        {
            BO.AdmInfo.Object = 19;
            BO.AdmInfo.Version = 2;
        }
    }
}
