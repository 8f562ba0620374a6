/*
 * BOM document for purchase returns, serialized under a BOM root. A fresh instance holds AdmInfo
 * object 21, version 2.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing
{
	[XmlRootAttribute(ElementName="BOM")]
    public class TordeniaXmlPurchaseReturn : TordeniaBOMDocument<TordeniaXmlPurchaseReturn, TordeniaBOMBODocumentRow, TordeniaBOMBODocumentLinesRow>
	{
		public TordeniaXmlPurchaseReturn()
		{
            BO.AdmInfo.Object = 21;
            BO.AdmInfo.Version = 2;
		}
	}
}
