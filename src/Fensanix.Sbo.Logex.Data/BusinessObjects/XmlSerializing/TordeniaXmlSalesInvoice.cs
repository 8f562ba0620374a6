/*
 * Serializable sales invoice document under a BOM root element. The constructor sets AdmInfo to
 * object 13 and version 2.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing
{
	[XmlRootAttribute(ElementName="BOM")]
    public class TordeniaXmlSalesInvoice : TordeniaBOMDocument<TordeniaXmlSalesInvoice, TordeniaBOMBODocumentRow, TordeniaBOMBODocumentLinesRow>
	{
		public TordeniaXmlSalesInvoice()
		{
            BO.AdmInfo.Object = 13;
            BO.AdmInfo.Version = 2;
		}
	}
}
