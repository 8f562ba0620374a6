/*
 * Key names for the header fields of an interface document, each a nested class that holds the
 * field NAME and a DESCR. BillTo and ShipTo are addresses. Besides NAME and DESCR, they list the
 * keys of their five address parts, which are the same strings as Address.Columns. The document
 * totals (TotalBruto, TotalDiscount, TotalNetto, TotalVAT) are kept at header level, apart from
 * the per-line LineTotal and LineVAT in DefaultDocumentLine.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing.Definitions
{
    public static class DefaultDocumentHeader
    {
        /// <summary>
        /// The address parts are plain constants, not nested classes, so they are read as STREET,
        /// CITY, ZIPCODE, COUNTY_CODE and GLN. COUNTY_CODE holds the key "CountryCode".
        /// </summary>
        public static class BillTo
        {
            public const string NAME = "BillTo";
            public const string DESCR = "Bill to address";
            public const string STREET = "Street";
            public const string CITY = "City";
            public const string ZIPCODE = "ZipCode";
            public const string COUNTY_CODE = "CountryCode";
            public const string GLN = "GLN";
        }
        /// <summary>
        /// CardCode and CardName name the business partner of the header. Their keys match the
        /// class names exactly.
        /// </summary>
        public static class CardCode
        {
            public const string NAME = "CardCode";
            public const string DESCR = "Card code";
        }
        public static class CardName
        {
            public const string NAME = "CardName";
            public const string DESCR = "Card name";
        }
        public static class Comments
        {
            public const string NAME = "Comments";
            public const string DESCR = "Comments";
        }
        public static class DocumentCurrency
        {
            public const string NAME = "DocumentCurrency";
            public const string DESCR = "Currency of the document";
        }
        public static class DocumentDate
        {
            public const string NAME = "DocumentDate";
            public const string DESCR = "Document date";
        }
        public static class DocumentDueDate
        {
            public const string NAME = "DocumentDueDate";
            public const string DESCR = "Document due date";
        }
        public static class DocumentNumber
        {
            public const string NAME = "DocumentNumber";
            public const string DESCR = "Document number";
        }
        public static class FederalTaxID
        {
            public const string NAME = "FederalTaxID";
            public const string DESCR = "Federal Tax ID";
        }
		/// <summary>
		/// This is a header-level GLN, separate from the GLN part inside BillTo and ShipTo. All
		/// three use the key "GLN", so only the enclosing element tells them apart.
		/// </summary>
		public static class GLN
		{
			public const string NAME = "GLN";
			public const string DESCR = "GLN";
		}
		public static class NumAtCard
        {
            public const string NAME = "NumAtCard";
            public const string DESCR = "Number at card";
        }
        public static class ObjectType
        {
            public const string NAME = "ObjectType";
            public const string DESCR = "Object type";
        }
        /// <summary>
        /// ShipTo uses the same part keys as BillTo, under the element name ShipTo.
        /// </summary>
        public static class ShipTo
        {
            public const string NAME = "ShipTo";
            public const string DESCR = "Ship to address";
            public const string STREET = "Street";
            public const string CITY = "City";
            public const string ZIPCODE = "ZipCode";
            public const string COUNTY_CODE = "CountryCode";
            public const string GLN = "GLN";
        }
        /// <summary>
        /// The four totals have only a key and a label here. No type or precision is set for them.
        /// </summary>
        public static class TotalBruto
        {
            public const string NAME = "TotalBruto";
            public const string DESCR = "Total Bruto";
        }
        public static class TotalDiscount
        {
            public const string NAME = "TotalDiscount";
            public const string DESCR = "Total discount";
        }
        public static class TotalNetto
        {
            public const string NAME = "TotalNetto";
            public const string DESCR = "Total netto";
        }
        public static class TotalVAT
        {
            public const string NAME = "TotalVAT";
            public const string DESCR = "Total VAT";
        }
    }
}
