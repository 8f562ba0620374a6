/*
 * Wraps an SAP Business One IDocuments object as a typed document. Its header properties read and
 * write the COM object directly, and its lines, special lines and additional expenses are exposed
 * as wrapper collections. InitDocument must be called before any member is used: it stores the COM
 * object and builds the collections, and for an existing document it fills them with one wrapper
 * per SDK row. Special lines and additional expenses stay null for the inventory goods issue and
 * goods receipt types. Dispose releases the COM object and clears the reference.
 */
using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
	public abstract class SboDocument<T> : SboBusinessObject, ISboDocument where T : SboDocumentLine, new()
	{
		private IDocuments m_documents;

		private SboDocumentLineCollection<T> m_documentLines;

		private SboDocumentSpecialLineCollection<SboDocumentSpecialLine> m_documentSpecialLines;

		private SboDocumentAdditionalExpensesCollection<SboDocumentAdditionalExpenses> m_documentAdditionalExpenses;

		/// <summary>
		/// Set by InitDocument; when true, the collections start empty instead of being filled from
		/// the SDK rows.
		/// </summary>
		private bool m_isNewDocument;

		/// <summary>
		/// Read-only here; the attribute marks it as the primary key column DocEntry.
		/// </summary>
		[SboColumnDefinition("DocEntry", IsPrimaryKey = true)]
		public int DocEntry => m_documents.DocEntry;

		public int DocNumber => m_documents.DocNum;

		public double DocTotal => m_documents.DocTotal;

		public int ContactPersonCode
		{
			get
			{
				return m_documents.ContactPersonCode;
			}
			set
			{
				m_documents.ContactPersonCode = value;
			}
		}

		public string CardCode
		{
			get
			{
				return m_documents.CardCode;
			}
			set
			{
				m_documents.CardCode = value;
			}
		}

		public string CardName
		{
			get
			{
				return m_documents.CardName;
			}
			set
			{
				m_documents.CardName = value;
			}
		}

		public string FederalTaxID
		{
			get
			{
				return m_documents.FederalTaxID;
			}
			set
			{
				m_documents.FederalTaxID = value;
			}
		}

		public int DocumentsOwner
		{
			get
			{
				return m_documents.DocumentsOwner;
			}
			set
			{
				m_documents.DocumentsOwner = value;
			}
		}

		public DateTime DocDate
		{
			get
			{
				return m_documents.DocDate;
			}
			set
			{
				m_documents.DocDate = value;
			}
		}

		public DateTime DocDueDate
		{
			get
			{
				return m_documents.DocDueDate;
			}
			set
			{
				m_documents.DocDueDate = value;
			}
		}

		public string DocCurrency
		{
			get
			{
				return m_documents.DocCurrency;
			}
			set
			{
				m_documents.DocCurrency = value;
			}
		}

		public double DocRate
		{
			get
			{
				return m_documents.DocRate;
			}
			set
			{
				m_documents.DocRate = value;
			}
		}

		public int PaymentGroupCode
		{
			get
			{
				return m_documents.PaymentGroupCode;
			}
			set
			{
				m_documents.PaymentGroupCode = value;
			}
		}

		public string DocObjectCodeEx
		{
			get
			{
				return m_documents.DocObjectCodeEx;
			}
			set
			{
				m_documents.DocObjectCodeEx = value;
			}
		}

		public string PayToCode
		{
			get
			{
				return m_documents.PayToCode;
			}
			set
			{
				m_documents.PayToCode = value;
			}
		}

		public string ShipToCode
		{
			get
			{
				return m_documents.ShipToCode;
			}
			set
			{
				m_documents.ShipToCode = value;
			}
		}

		public int Series
		{
			get
			{
				return m_documents.Series;
			}
			set
			{
				m_documents.Series = value;
			}
		}

		public string Address2
		{
			get
			{
				return m_documents.Address2;
			}
			set
			{
				m_documents.Address2 = value;
			}
		}

		/// <summary>
		/// Maps the SDK yes/no enum to a bool: only tYES reads as true, and writing false stores
		/// tNO.
		/// </summary>
		public bool PartialSupply
		{
			get
			{
				return m_documents.PartialSupply == BoYesNoEnum.tYES;
			}
			set
			{
				m_documents.PartialSupply = (value ? BoYesNoEnum.tYES : BoYesNoEnum.tNO);
			}
		}

		public string Comments
		{
			get
			{
				return m_documents.Comments;
			}
			set
			{
				m_documents.Comments = value;
			}
		}

		public string NumAtCard
		{
			get
			{
				return m_documents.NumAtCard;
			}
			set
			{
				m_documents.NumAtCard = value;
			}
		}

		public int TransportationCode
		{
			get
			{
				return m_documents.TransportationCode;
			}
			set
			{
				m_documents.TransportationCode = value;
			}
		}

		/// <summary>
		/// Second name for PaymentGroupCode; both properties read and write the same SDK field.
		/// </summary>
		public int GroupNum
		{
			get
			{
				return m_documents.PaymentGroupCode;
			}
			set
			{
				m_documents.PaymentGroupCode = value;
			}
		}

		public int LanguageCode
		{
			get
			{
				return m_documents.LanguageCode;
			}
			set
			{
				m_documents.LanguageCode = value;
			}
		}

		public DateTime TaxDate
		{
			get
			{
				return m_documents.TaxDate;
			}
			set
			{
				m_documents.TaxDate = value;
			}
		}

		public string TrackingNumber
		{
			get
			{
				return m_documents.TrackingNumber;
			}
			set
			{
				m_documents.TrackingNumber = value;
			}
		}

		/// <summary>
		/// Reads and writes the SDK field BPL_IDAssignedToInvoice.
		/// </summary>
		public int BranchID
		{
			get
			{
				return m_documents.BPL_IDAssignedToInvoice;
			}
			set
			{
				m_documents.BPL_IDAssignedToInvoice = value;
			}
		}

		[CLSCompliant(false)]
		public DocumentPackages Packages => m_documents.Packages;

		[TordeniaLines]
		public SboDocumentLineCollection<T> Lines => m_documentLines;

		/// <summary>
		/// Null when the document type cannot have special lines; see InitDocument.
		/// </summary>
		[TordeniaLines]
		public SboDocumentSpecialLineCollection<SboDocumentSpecialLine> SpecialLines => m_documentSpecialLines;

		/// <summary>
		/// Null when the document type cannot have additional expenses.
		/// </summary>
		[TordeniaLines]
		public SboDocumentAdditionalExpensesCollection<SboDocumentAdditionalExpenses> AdditionalExpenses => m_documentAdditionalExpenses;

		/// <summary>
		/// Gets or sets the Value of the user-defined field with the given name in the SDK
		/// UserFields collection.
		/// </summary>
		public object this[string name]
		{
			get
			{
				return m_documents.UserFields.Fields.Item(name).Value;
			}
			set
			{
				m_documents.UserFields.Fields.Item(name).Value = value;
			}
		}

		[CLSCompliant(false)]
		public IDocuments SboObject => m_documents;

		/// <summary>
		/// Same object as SboObject, made available to subclasses.
		/// </summary>
		[CLSCompliant(false)]
		protected IDocuments InternalSboDocument => m_documents;

		/// <summary>
		/// Order matters here. m_documents is set first because both IsDocumentAllowed checks read
		/// its DocObjectCodeEx, and the collections must exist before the fill methods add to them.
		/// </summary>
		internal void InitDocument(IDocuments doc, bool isNewDocument)
		{
			m_documents = doc;
			m_isNewDocument = isNewDocument;
			m_documentLines = new SboDocumentLineCollection<T>(doc.Lines);

			// For example, a goods issue (oInventoryGenExit) makes this false, so SpecialLines
			// stays null.
			if (IsDocumentAllowedToHaveSpecialLines())
			{
				m_documentSpecialLines = new SboDocumentSpecialLineCollection<SboDocumentSpecialLine>(doc.SpecialLines);
			}
			else
			{
				m_documentSpecialLines = null;
			}

			if (IsDocumentAllowedToHaveAdditionalExpenses())
			{
				m_documentAdditionalExpenses = new SboDocumentAdditionalExpensesCollection<SboDocumentAdditionalExpenses>(doc.Expenses);
			}
			else
			{
				m_documentAdditionalExpenses = null;
			}

			// Only an existing document is loaded from the SDK; for a new one, the collections
			// start empty.
			if (!m_isNewDocument)
			{
				AddAllDocumentLinesToList(m_documents);
				AddAllDocumentSpecialLinesToList(m_documents);
				AddAllDocumentAdditionalExpensesToList(m_documents);
			}
		}

		/// <summary>
		/// True unless DocObjectCodeEx matches goods issue or goods receipt, which is the same test
		/// used for special lines.
		/// </summary>
		private bool IsDocumentAllowedToHaveAdditionalExpenses()
		{
			return !SboHelper.IsSameObjectType(SboObjectType.oInventoryGenExit, m_documents.DocObjectCodeEx) && !SboHelper.IsSameObjectType(SboObjectType.oInventoryGenEntry, m_documents.DocObjectCodeEx);
		}

		private bool IsDocumentAllowedToHaveSpecialLines()
		{
			return !SboHelper.IsSameObjectType(SboObjectType.oInventoryGenExit, m_documents.DocObjectCodeEx) && !SboHelper.IsSameObjectType(SboObjectType.oInventoryGenEntry, m_documents.DocObjectCodeEx);
		}

		/// <summary>
		/// For each SDK row index i, this selects that row, creates a wrapper, binds it to the
		/// lines object with line number i and adds it. With three rows, the wrappers get 0, 1 and
		/// 2. Add goes through InsertItem at the end, so the append-only rule holds.
		/// </summary>
		private void AddAllDocumentLinesToList(IDocuments doc)
		{
			IDocument_Lines lines = doc.Lines;
			int count = lines.Count;
			for (int i = 0; i < count; i++)
			{
				lines.SetCurrentLine(i);
				T item = new T();
				item.SetObjectAndLineNum(lines, i, false);
				m_documentLines.Add(item);
			}
		}

		private void AddAllDocumentSpecialLinesToList(IDocuments doc)
		{
			// Rechecks the type and the null field, so calling this on a type without special
			// lines does nothing.
			if (IsDocumentAllowedToHaveSpecialLines() && m_documentSpecialLines != null)
			{
				IDocument_SpecialLines specialLines = doc.SpecialLines;
				int count = specialLines.Count;
				for (int i = 0; i < count; i++)
				{
					specialLines.SetCurrentLine(i);
					SboDocumentSpecialLine item = new SboDocumentSpecialLine();
					item.SetObjectAndLineNum(specialLines, i, false);
					m_documentSpecialLines.Add(item);
				}
			}
		}

		private void AddAllDocumentAdditionalExpensesToList(IDocuments doc)
		{
			// Uses the same guards as for special lines; with zero expenses the loop does not run.
			if (IsDocumentAllowedToHaveAdditionalExpenses() && m_documentAdditionalExpenses != null)
			{
				IDocumentsAdditionalExpenses expenses = doc.Expenses;
				int count = expenses.Count;
				for (int i = 0; i < count; i++)
				{
					expenses.SetCurrentLine(i);
					SboDocumentAdditionalExpenses item = new SboDocumentAdditionalExpenses();
					item.SetObjectAndLineNum(expenses, i, false);
					m_documentAdditionalExpenses.Add(item);
				}
			}
		}

		/// <summary>
		/// Releases the COM object before base disposal runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			ReleaseManagedResources();
			base.Dispose(disposing);
		}

		private void ReleaseManagedResources()
		{
			// The null check and the reset make a second Dispose call skip the release.
			if (m_documents != null)
			{
				Marshal.ReleaseComObject(m_documents);
				m_documents = null;
			}
		}
	}
}
