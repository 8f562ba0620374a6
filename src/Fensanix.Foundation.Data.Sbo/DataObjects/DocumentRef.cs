/*
 * Identifies a whole document by type text and entry number, and gives it a sort order, equality
 * and a readable form. Equality goes through CompareTo on type and entry only, so the IsDraft flag
 * never affects equality, ordering or hashing.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
    [Serializable]
    public class DocumentRef : IComparable<DocumentRef>, IEquatable<DocumentRef>
    {
        public string DocType { get; set; }

        public int DocEntry { get; set; }

        public bool IsDraft { get; set; }

        public DocumentRef(string docType, int docEntry)
        {
            this.DocType = docType;
            this.DocEntry = docEntry;
        }

        public DocumentRef(SboObjectType docType, int docEntry)
        {
            // Stores the enum's numeric value as decimal text.
            this.DocType = ((int)docType).ToString();
            this.DocEntry = docEntry;
        }

        public override string ToString()
        {
            var docTypeName = this.DocType;
            switch (this.DocType)
            {
                case SboObjectTypeValues.PurchaseOrder:
                    docTypeName = "PurchaseOrder";
                    break;
                case SboObjectTypeValues.PurchaseInvoice:
                    docTypeName = "PurchaseInvoice";
                    break;
                case SboObjectTypeValues.StockTransfer:
                    docTypeName = "StockTransfer";
                    break;
                case SboObjectTypeValues.SalesOrder:
                    docTypeName = "SalesOrder";
                    break;
                case SboObjectTypeValues.SalesInvoice:
                    docTypeName = "SalesInvoice";
                    break;
            }
            
            // Five known types print as their names, so a sales order with entry 7 gives
            // "SalesOrder 7"; any other type prints its raw text.
            return String.Format("{0} {1}", docTypeName, this.DocEntry);
        }

        public override bool Equals(object obj)
        {
            var otherDocRef = (DocumentRef)obj;
            return this.Equals(otherDocRef);
        }

        public override int GetHashCode()
        {
            // An entry-only hash is consistent with equality, because equal refs share an entry.
            return this.DocEntry;
        }

        public int CompareTo(DocumentRef other)
        {
            // Types compare as ordinal text, not as numbers, so type "13" sorts before "2". The
            // entry decides only when the types match.
            var typeComparison = String.Compare(this.DocType, other.DocType, StringComparison.Ordinal);
            if (typeComparison == 0)
                return this.DocEntry.CompareTo(other.DocEntry);
            return typeComparison;
        }

        public bool Equals(DocumentRef other)
        {
            return this.CompareTo(other) == 0;
        }

        public bool Matches(string docType, int? docEntry)
        {
            // A null docEntry never matches, because comparing an int with a null int? yields
            // false.
            return this.DocType == docType && this.DocEntry == docEntry;
        }
    }
}
