/*
 * Serializable purchase invoice document rooted at a BOM element. Each new instance starts with
 * AdmInfo object 18 and version 2.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing
{
	[XmlRootAttribute(ElementName="BOM")]
    public class TordeniaXmlPurchaseInvoice : TordeniaBOMDocument<TordeniaXmlPurchaseInvoice, TordeniaBOMBODocumentRow, TordeniaBOMBODocumentLinesRow>
	{
		public TordeniaXmlPurchaseInvoice()
		{
            BO.AdmInfo.Object = 18;
            BO.AdmInfo.Version = 2;
		}
	}
}
