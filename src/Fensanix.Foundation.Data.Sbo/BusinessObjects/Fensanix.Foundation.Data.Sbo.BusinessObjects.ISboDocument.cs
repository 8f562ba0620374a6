/*
 * Declares the shape shared by document wrappers: the underlying SAP Business One IDocuments
 * object, read-only entry and number keys, editable header fields, and a string indexer for
 * user-defined fields.
 */
using System;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	[CLSCompliant(false)]
	public interface ISboDocument
	{
		IDocuments SboObject { get; }

		int DocEntry { get; }

		int DocNumber { get; }

		string CardCode { get; set; }

		int DocumentsOwner { get; set; }

		DateTime DocDate { get; set; }

		DateTime DocDueDate { get; set; }

		string DocCurrency { get; set; }

		double DocRate { get; set; }

		int PaymentGroupCode { get; set; }

		string DocObjectCodeEx { get; set; }

		string PayToCode { get; set; }

		string ShipToCode { get; set; }

		string Comments { get; set; }

		object this[string name] { get; set; }
	}
}
