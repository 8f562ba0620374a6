using System;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// The interface exposes DI API types that are not CLS-compliant, so the attribute is required
    /// for the assembly to build with CLS checks on.
    /// </summary>
    [System.CLSCompliant(false)]
    public interface ISboDocument
    {
        /// <summary>
        /// This gives direct access to the underlying DI API document for fields the interface does
        /// not wrap.
        /// </summary>
        SAPbobsCOM.IDocuments SboObject { get; }

        /// <summary>
        /// DocEntry is the internal key and DocNumber is the number shown to users; the two can
        /// differ for the same document.
        /// </summary>
        int DocEntry { get; }

        int DocNumber { get; }

        /// <summary>
        /// Reference to business partner - object is bound to this business partner.
        /// </summary>
        string CardCode { get; set; }

        /// <summary>
        /// This holds the employee code of the document owner.
        /// </summary>
        int DocumentsOwner { get; set; }

        /// <summary>
        /// Standard document field of SAP Business One. Document date.
        /// </summary>
        DateTime DocDate { get; set; }

        /// <summary>
        /// Document due date field.
        /// </summary>
        DateTime DocDueDate { get; set; }

        /// <summary>
        /// Document currency field.
        /// Defaults to system currency
        /// </summary>
        string DocCurrency { get; set; }

        /// <summary>
        /// Document exchange rate field.
        /// RATE = 0
        ///  Click OK to update the currency rates according to the document date.
        /// RATE has any value other than 0 (for example, 1.5)
        ///  The value in the RATE field is used for the exchange rate.
        /// DocumentDate, DocCurrency, DocRate
        /// </summary>
        double DocRate { get; set; }

        /// <summary>
        /// This is the code of the payment terms applied to the document.
        /// </summary>
        int PaymentGroupCode { get; set; }

        /// <summary>
        /// Both addresses are codes of the business partner's addresses, so they only make sense
        /// after CardCode is set.
        /// </summary>
        string DocObjectCodeEx { get; set; }

        string PayToCode { get; set; }

        string ShipToCode { get; set; }

        /// <summary>
        /// Specifies comments for the document.
        /// </summary>
        string Comments { get; set; }

        /// <summary>
        /// Support for user fields (UDFs).
        /// </summary>
        object this[String name] { get; set; }
    }
}
