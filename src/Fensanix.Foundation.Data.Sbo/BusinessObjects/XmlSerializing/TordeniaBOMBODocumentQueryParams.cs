/*
 * Carries one query parameter, DocEntry, as a plain string; unlike the row classes, it has no
 * nullable storage, Specified property or ShouldSerialize method.
 */
using System.Xml.Serialization;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    public class TordeniaBOMBODocumentQueryParams {
        private string docEntryField;
        
        public string DocEntry {
            get {
                return this.docEntryField;
            }
            set {
                this.docEntryField = value;
            }
        }
    }
}
