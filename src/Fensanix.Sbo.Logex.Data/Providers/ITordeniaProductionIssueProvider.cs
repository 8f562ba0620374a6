using System.Collections.Generic;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Books a production issue from document info (the cycle count books its count
    /// differences through it).
    /// </summary>
    public interface ITordeniaProductionIssueProvider
    {
        TordeniaXmlProductionIssue ConvertDocumentInfoToTordeniaBOM(DocumentInfo docInfo, out TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum);

        DocumentRef AddProductionIssue(TordeniaXmlProductionIssue prodIssue, List<DocumentRef> prodIssueDocRefs);
    }
}
