using System;

using SAPbobsCOM;

using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// Internal implementation of batch number.
	/// </summary>
	internal class SboBatchNumberAdd : SboBatchNumber
	{
		#region Fields and constructors

		/// <summary>
		/// The DI batch collection belongs to one line collection. Only one of m_docLines and
		/// m_stockTransferLines is ever set, according to the constructor used.
		/// </summary>
		private IBatchNumbers m_batchNumbers;
		private IDocument_Lines m_docLines;
		private IStockTransfer_Lines m_stockTransferLines;
		
		/// <summary>
		/// Positions of this wrapper inside the shared DI collections. They are re-applied before
		/// every access.
		/// </summary>
		private int m_docLineNumber;
		private int m_batchLineNumber;

		/// <summary>
		/// Initializes a new instance of the SboBatchNumberAdd class.
		/// </summary>
		/// <param name="lines">The document lines.</param>
		/// <param name="docLineNumber">The current document line number.</param>
		/// <param name="batchLineNumber">The current batch line number.</param>
		[CLSCompliant(false)]
		protected internal SboBatchNumberAdd(IDocument_Lines lines, int docLineNumber, int batchLineNumber)
		{			
			// Fails early on null, because lines.BatchNumbers is read right after.
			Validate.IsNotNull(lines, "SboDocumentLines");

			m_docLines = lines;
			m_batchNumbers = lines.BatchNumbers;
			m_docLineNumber = docLineNumber;
			m_batchLineNumber = batchLineNumber;
		}

		/// <summary>
		/// Initializes a new instance of the SboBatchNumberAdd class.
		/// </summary>
		/// <param name="lines">The stock transfer lines.</param>
		/// <param name="docLineNumber">The current stock transfer line number.</param>
		/// <param name="batchLineNumber">The current batch line number.</param>
		[CLSCompliant(false)]
		protected internal SboBatchNumberAdd(IStockTransfer_Lines lines, int docLineNumber, int batchLineNumber)
		{
			Validate.IsNotNull(lines, "SboDocumentLines");

			m_stockTransferLines = lines;
			m_batchNumbers = m_stockTransferLines.BatchNumbers;
			m_docLineNumber = docLineNumber;
			m_batchLineNumber = batchLineNumber;
		}

		/// <summary>
		/// Sets the current line numbers
		/// </summary>
		private void SetLineNumbers()
		{
			// The DI line collections act like cursors that other wrappers may move. The document
			// line is positioned first, because BatchNumbers belongs to the current line. The move
			// is skipped when the line number already matches.
			if (m_docLines != null && m_docLines.LineNum != m_docLineNumber)
				m_docLines.SetCurrentLine(m_docLineNumber);
			if (m_stockTransferLines != null && m_stockTransferLines.LineNum != m_docLineNumber)
				m_stockTransferLines.SetCurrentLine(m_docLineNumber);
			// The batch line is always positioned again, since moving the document line can leave
			// the batch cursor somewhere else.
			m_batchNumbers.SetCurrentLine(m_batchLineNumber);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets and sets the admission date.
		/// </summary>
		public override DateTime AdmisionDate
		{
			get
			{
				// Every accessor repositions the cursors first; otherwise it would read or write
				// another line's batch.
				this.SetLineNumbers();
				return m_batchNumbers.AddmisionDate;
			}
			set
			{
				this.SetLineNumbers();
				// The date is converted through SboHelper before it is handed to DI.
				m_batchNumbers.AddmisionDate = SboHelper.ConvertDateToSboDate(value);
			}
		}

		/// <summary>
		/// Gets and sets the base line number.
		/// </summary>
		public override int BaseLineNumber
		{
			get
			{
				this.SetLineNumbers();
				return m_batchNumbers.BaseLineNumber;
			}
			set
			{
				this.SetLineNumbers();
				m_batchNumbers.BaseLineNumber = value;
			}
		}

		/// <summary>
		/// Gets and sets the batch number.
		/// </summary>
		public override string BatchNumber
		{
			get
			{
				this.SetLineNumbers();
				return m_batchNumbers.BatchNumber;
			}
			set
			{
				this.SetLineNumbers();
				// Batch numbers are stored in upper case using the invariant culture, so casing
				// cannot make two numbers differ. Null is passed through unchanged.
				if (value != null)
					m_batchNumbers.BatchNumber = value.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
				else
					m_batchNumbers.BatchNumber = null;
			}
		}

		/// <summary>
		/// Gets and sets the expiry date.
		/// </summary>
		public override DateTime? BestBeforeDate
		{
			get
			{
				this.SetLineNumbers();
				return m_batchNumbers.ExpiryDate;
			}
			set
			{
				this.SetLineNumbers();
				// value.Value throws InvalidOperationException when null is assigned. A nullable
				// date still needs a real value here.
				m_batchNumbers.ExpiryDate = SboHelper.ConvertDateToSboDate(value.Value);
			}
		}

		/// <summary>
		/// Gets and sets the internal serial number.
		/// </summary>
		public override string InternalSerialNumber
		{
			get
			{
				this.SetLineNumbers();
				return m_batchNumbers.InternalSerialNumber;
			}
			set
			{
				this.SetLineNumbers();
				m_batchNumbers.InternalSerialNumber = value;
			}
		}

		/// <summary>
		/// Gets and sets the location.
		/// </summary>
		public override string Location
		{
			get
			{
				this.SetLineNumbers();
				return m_batchNumbers.Location;
			}
			set
			{
				this.SetLineNumbers();
				m_batchNumbers.Location = value;
			}
		}

		/// <summary>
		/// Gets and sets the serial number.
		/// </summary>
		public override string ManufacturerSerialNumber
		{
			get
			{
				this.SetLineNumbers();
				return m_batchNumbers.ManufacturerSerialNumber;
			}
			set
			{
				this.SetLineNumbers();
				m_batchNumbers.ManufacturerSerialNumber = value;
			}
		}

		/// <summary>
		/// Gets and sets the manufacturing date.
		/// </summary>
		public override DateTime? ManufacturingDate
		{
			get
			{
				this.SetLineNumbers();
				return m_batchNumbers.ManufacturingDate;
			}
			set
			{
				this.SetLineNumbers();
				// Like BestBeforeDate, assigning null throws at value.Value.
				m_batchNumbers.ManufacturingDate = SboHelper.ConvertDateToSboDate(value.Value);
			}
		}

		/// <summary>
		/// Gets and sets the quantity of batches.
		/// </summary>
		public override double Quantity
		{
			get
			{
				this.SetLineNumbers();
				return m_batchNumbers.Quantity;
			}
			set
			{
				this.SetLineNumbers();
				// The quantity is written to DI exactly as given, with no check on the range or
				// the sign.
				m_batchNumbers.Quantity = value;
			}
		}

		#endregion
	}
}
