/*
 * Serializable BOM document for production issues. XmlRoot names its root element BOM, and the
 * constructor stamps AdmInfo with object 60 and version 2.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing
{
	[XmlRootAttribute(ElementName="BOM")]
    public class TordeniaXmlProductionIssue : TordeniaBOMDocument<TordeniaXmlProductionIssue, TordeniaBOMBODocumentRow, TordeniaBOMBODocumentLinesRow>
	{
		public TordeniaXmlProductionIssue()
		{
            BO.AdmInfo.Object = 60;
            BO.AdmInfo.Version = 2;
		}
	}
}
