/*
 * Serializable BOM document for production receipts. It is written under a BOM root element, and
 * construction sets AdmInfo to object 59, version 2.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing
{
	[XmlRootAttribute(ElementName="BOM")]
    public class TordeniaXmlProductionReceipt : TordeniaBOMDocument<TordeniaXmlProductionReceipt, TordeniaBOMBODocumentRow, TordeniaBOMBODocumentLinesRow>
	{
		public TordeniaXmlProductionReceipt()
		{
            BO.AdmInfo.Object = 59;
            BO.AdmInfo.Version = 2;
		}
	}
}
