/*
 * Serializable sales return document under a BOM root element. The constructor sets AdmInfo to
 * object 16 and version 2.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing
{
	[XmlRootAttribute(ElementName="BOM")]
    public class TordeniaXmlSalesReturn : TordeniaBOMDocument<TordeniaXmlSalesReturn, TordeniaBOMBODocumentRow, TordeniaBOMBODocumentLinesRow>
	{
		public TordeniaXmlSalesReturn()
		{
            BO.AdmInfo.Object = 16;
            BO.AdmInfo.Version = 2;
		}
	}
}
