/*
 * Identifies one line of a document by type text, entry number and line number. Equality goes
 * through CompareTo, so two refs are equal exactly when all three agree. The optional inventory
 * quantity never affects equality, ordering or hashing. Matches ties a line to its DocumentRef by
 * type and entry, ignoring the line number.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
    [Serializable]
    public class DocumentLineRef : IComparable<DocumentLineRef>, IEquatable<DocumentLineRef>
    {
        public string DocType { get; set; }
        public int DocEntry { get; set; }
        public int LineNum { get; set; }
        /// <summary>
        /// Payload only: two refs that differ just in this value still compare equal.
        /// </summary>
        public double? InventoryQuantity { get; set; }

        public DocumentLineRef(string docType, int docEntry, int lineNum)
        {
            this.DocType = docType;
            this.DocEntry = docEntry;
            this.LineNum = lineNum;
        }

        public DocumentLineRef(SboObjectType docType, int docEntry, int lineNum)
        {
            // Stores the enum's numeric value as decimal text, so this ref equals one built from
            // the same number given as a string.
            this.DocType = ((int)docType).ToString();
            this.DocEntry = docEntry;
            this.LineNum = lineNum;
        }

        public override string ToString()
        {
            var docTypeName = this.DocType;
            switch (this.DocType)
            {
                case SboObjectTypeValues.PurchaseOrder:
                    docTypeName = "order";
                    break;
                case SboObjectTypeValues.PurchaseInvoice:
                    docTypeName = "invoice";
                    break;
            }

            return String.Format("{0} {1}.{2}", docTypeName, this.DocEntry, this.LineNum);
        }

        public override bool Equals(object obj)
        {
            var otherDocLineRef = (DocumentLineRef)obj;
            return this.Equals(otherDocLineRef);
        }

        public override int GetHashCode()
        {
            // Hashing by entry alone stays consistent with equality, since equal refs always share
            // an entry.
            return this.DocEntry;
        }

        public int CompareTo(DocumentLineRef other)
        {
            var docTypeComparison = String.Compare(this.DocType, other.DocType, StringComparison.Ordinal);
            if (docTypeComparison != 0)
                return docTypeComparison;

            var docEntryComparison = this.DocEntry.CompareTo(other.DocEntry);
            if (docEntryComparison != 0)
                return docEntryComparison;

            return this.LineNum.CompareTo(other.LineNum);
        }

        public bool Equals(DocumentLineRef other)
        {
            return this.CompareTo(other) == 0;
        }

        public bool Matches(DocumentRef docRef)
        {
            return this.DocType == docRef.DocType && this.DocEntry == docRef.DocEntry;
        }
    }
}
