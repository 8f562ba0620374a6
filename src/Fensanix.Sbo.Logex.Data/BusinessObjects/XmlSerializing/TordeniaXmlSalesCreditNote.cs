/*
 * BOM document for sales credit notes, serialized under a BOM root. Construction writes object 14
 * and version 2 into AdmInfo.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing
{
	[XmlRootAttribute(ElementName="BOM")]
    public class TordeniaXmlSalesCreditNote : TordeniaBOMDocument<TordeniaXmlSalesCreditNote, TordeniaBOMBODocumentRow, TordeniaBOMBODocumentLinesRow>
	{
		public TordeniaXmlSalesCreditNote()
		{
            BO.AdmInfo.Object = 14;
            BO.AdmInfo.Version = 2;
		}
	}
}
