/*
 * Serializable purchase order document rooted at a BOM element. The constructor presets AdmInfo
 * with object 22 and version 2.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing
{
	[XmlRootAttribute(ElementName="BOM")]
    public class TordeniaXmlPurchaseOrder : TordeniaBOMDocument<TordeniaXmlPurchaseOrder, TordeniaBOMBODocumentRow, TordeniaBOMBODocumentLinesRow>
	{
		public TordeniaXmlPurchaseOrder()
		{
            BO.AdmInfo.Object = 22;
            BO.AdmInfo.Version = 2;
		}
	}
}
