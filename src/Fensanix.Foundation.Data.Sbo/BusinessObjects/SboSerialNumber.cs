using System;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
   using Fensanix.Foundation.Data.Sbo.Utilities;

   using SAPbobsCOM;

   #region Serial numbers

   /// <summary>
   /// SerialNumber business object.
   /// </summary>
   public class SboSerialNumber : SboBusinessObject
   {
      /// <summary>
      /// Only one of the two line sources is set, depending on which constructor ran; the other
      /// stays null and is skipped in SetLineNumbers.
      /// </summary>
      private SAPbobsCOM.IDocument_Lines m_docLines;
      private SAPbobsCOM.IStockTransfer_Lines m_stockTransferLines;
      private SAPbobsCOM.ISerialNumbers m_serialNumbers;
      private int m_docLineNumber;
      private int m_serialLineNumber;

      /// <summary>
      /// internal constructor for business object with document lines
      /// </summary>
      /// <param name="lines">the lines to be set for this business object</param>
      /// <param name="docLineNumber">the document line number</param>
      /// <param name="serialLineNumber">the serial number line</param>
      [CLSCompliant(false)]
      protected internal SboSerialNumber(SAPbobsCOM.IDocument_Lines lines, int docLineNumber, int serialLineNumber)
      {
         Fensanix.Foundation.Validate.IsNotNull(lines, "SboDocumentLines");
         m_docLines = lines;
         // The serial number collection belongs to the document lines object, so it follows
         // whichever document line is current.
         m_serialNumbers = m_docLines.SerialNumbers;
         m_docLineNumber = docLineNumber;
         m_serialLineNumber = serialLineNumber;
      }

      /// <summary>
      /// internal constructor for business object with stock transfer lines
      /// </summary>
      /// <param name="lines">the lines to be set for this business object</param>
      /// <param name="docLineNumber">the stock transfer line number</param>
      /// <param name="serialLineNumber">the serial number line</param>
      [CLSCompliant(false)]
      protected internal SboSerialNumber(SAPbobsCOM.IStockTransfer_Lines lines, int docLineNumber, int serialLineNumber)
      {
         Fensanix.Foundation.Validate.IsNotNull(lines, "SboStockTransferLines");
         m_stockTransferLines = lines;
         // Same as the document constructor, except that the serial numbers hang off the stock
         // transfer lines.
         m_serialNumbers = m_stockTransferLines.SerialNumbers;
         m_docLineNumber = docLineNumber;
         m_serialLineNumber = serialLineNumber;
      }

      /// <summary>
      /// this is the batch number for the serial number
      /// </summary>
      public string BatchID
      {
         get {
            SetLineNumbers();
            return m_serialNumbers.BatchID;
         }
         set {
            SetLineNumbers();
            m_serialNumbers.BatchID = value;
         }
      }

      /// <summary>
      /// this is the best before date for the serial number
      /// </summary>
      public DateTime BestBeforeDate
      {
         get
         {
            SetLineNumbers();
            return m_serialNumbers.ExpiryDate;
         }
         set
         {
            SetLineNumbers();
            // The value is converted to a form the business system accepts before it is assigned;
            // the getter returns the raw COM value with no reverse conversion.
            m_serialNumbers.ExpiryDate = SboHelper.ConvertDateToSboDate(value);
         }
      }

      /// <summary>
      /// this is the internal serial number for the serial number
      /// </summary>
      public string InternalSerialNumber
      {
         get {
            SetLineNumbers();
            return m_serialNumbers.InternalSerialNumber;
         }
         set {
            SetLineNumbers();
            m_serialNumbers.InternalSerialNumber = value;
         }
      }

      /// <summary>
      /// this is the location for the serial number
      /// </summary>
      public string Location
      {
         get {
            SetLineNumbers();
            return m_serialNumbers.Location;
         }
         set {
            SetLineNumbers();
            m_serialNumbers.Location = value;
         }
      }

      /// <summary>
      /// this is the manufacture date of the serial number
      /// </summary>
      public DateTime ManufactureDate
      {
         get
         {
            SetLineNumbers();
            return m_serialNumbers.ManufactureDate;
         }
         set
         {
            SetLineNumbers();
            m_serialNumbers.ManufactureDate = SboHelper.ConvertDateToSboDate(value);
         }
      }

      /// <summary>
      /// this is the manufacturer serial number for the serial number
      /// </summary>
      public string ManufacturerSerialNumber
      {
         get {
            SetLineNumbers();
            return m_serialNumbers.ManufacturerSerialNumber;
         }
         set {
            SetLineNumbers();
            m_serialNumbers.ManufacturerSerialNumber = value;
         }
      }

      /// <summary>
      /// this is the notes for the serial number
      /// </summary>
      public string Notes
      {
         get {
            SetLineNumbers();
            return m_serialNumbers.Notes;
         }
         set {
            SetLineNumbers();
            m_serialNumbers.Notes = value;
         }
      }

      /// <summary>
      /// this is the reception date of the serial number
      /// </summary>
      public DateTime ReceptionDate
      {
         get
         {
            SetLineNumbers();
            return m_serialNumbers.ReceptionDate;
         }
         set
         {
            SetLineNumbers();
            m_serialNumbers.ReceptionDate = SboHelper.ConvertDateToSboDate(value);
         }
      }

      /// <summary>
      /// this is the system serial number for the serial number
      /// </summary>
      public int SystemSerialNumber
      {
         get {
            SetLineNumbers();
            return m_serialNumbers.SystemSerialNumber;
         }
         set {
            SetLineNumbers();
            m_serialNumbers.SystemSerialNumber = value;
         }
      }

      /// <summary>
      /// this is the warranty end date for the serial number
      /// </summary>
      public DateTime WarrantyEnd
      {
         get
         {
            SetLineNumbers();
            return m_serialNumbers.WarrantyEnd;
         }
         set
         {
            SetLineNumbers();
            m_serialNumbers.WarrantyEnd = SboHelper.ConvertDateToSboDate(value);
         }
      }

      /// <summary>
      /// this is the warranty start date for the serial number
      /// </summary>
      public DateTime WarrantyStart
      {
         get
         {
            SetLineNumbers();
            return m_serialNumbers.WarrantyStart;
         }
         set
         {
            SetLineNumbers();
            m_serialNumbers.WarrantyStart = SboHelper.ConvertDateToSboDate(value);
         }
      }

      /// <summary>
      /// sets the currently referenced line to the passed one for the document lines
      /// </summary>
      private void SetLineNumbers()
      {
         // The parent line has to be selected first, because the SerialNumbers collection shows
         // the serials of whichever document line is current.
         if (m_docLines != null && m_docLines.LineNum != m_docLineNumber)
         {
            m_docLines.SetCurrentLine(m_docLineNumber);
         }
         // The cursor is moved only when it is on a different line, which saves a COM call on
         // repeated access to the same serial.
         if (m_stockTransferLines != null && m_stockTransferLines.LineNum != m_docLineNumber)
         {
            m_stockTransferLines.SetCurrentLine(m_docLineNumber);
         }
         // The serial line is always re-selected, because the serial cursor may have moved or may
         // have been reset when the parent line changed.
         m_serialNumbers.SetCurrentLine(m_serialLineNumber);
      }
   }
   #endregion
}
