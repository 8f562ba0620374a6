/*
 * XML BOM document for sales delivery notes, sharing the row types of the sibling documents. It
 * starts with AdmInfo object 15, version 2.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing
{
	[XmlRootAttribute(ElementName="BOM")]
    public class TordeniaXmlSalesDeliveryNote : TordeniaBOMDocument<TordeniaXmlSalesDeliveryNote, TordeniaBOMBODocumentRow, TordeniaBOMBODocumentLinesRow>
	{
		public TordeniaXmlSalesDeliveryNote()
		{
            BO.AdmInfo.Object = 15;
            BO.AdmInfo.Version = 2;
		}
	}
}
