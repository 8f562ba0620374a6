/*
 * Carries a single remarks string for one approval-request row, stored as given. XmlSerializer
 * omits it when null.
 */
using System.Xml.Serialization;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing
{
    public class TordeniaBOMBODocumentApprovalRequestsRow
    {
        private string remarksField;
        public string Remarks
        {
            get
            {
                return this.remarksField;
            }
            set
            {
                this.remarksField = value;
            }
        }
    }
}
