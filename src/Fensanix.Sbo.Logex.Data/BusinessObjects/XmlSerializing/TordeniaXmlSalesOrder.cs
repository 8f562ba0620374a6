/*
 * Serializable sales order document under a BOM root element. The constructor sets AdmInfo to
 * object 17 and version 2.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing
{
	[XmlRootAttribute(ElementName="BOM")]
    public class TordeniaXmlSalesOrder : TordeniaBOMDocument<TordeniaXmlSalesOrder, TordeniaBOMBODocumentRow, TordeniaBOMBODocumentLinesRow>
	{
		public TordeniaXmlSalesOrder()
		{
            BO.AdmInfo.Object = 17;
            BO.AdmInfo.Version = 2;
		}
	}
}
